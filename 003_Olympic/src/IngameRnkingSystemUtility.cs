/// <summary>
/// Extension methods over Tournament keep its four lists in step. AddPlayer appends a player with
/// score 0, rank 0 and no win. The others read or write one entry by its position, so an index
/// outside the entries throws from the List indexer. Count reports the number of players.
/// </summary>
public static class IngameRnkingSystemUtility
{
    public static void AddPlayer(this IngameRankingSystem.Tournament tournament, IngameRankingSystem.GamePlayer gamePlayer)
    {
        // All four lists grow together here; this is the only place in the shown code that adds
        // entries to a tournament.
        tournament.players.Add(gamePlayer);
        tournament.scores.Add(0);
        tournament.ranks.Add(0);
        tournament.wins.Add(false);
    }

    public static void SetScore(this IngameRankingSystem.Tournament tournament, int score, int index)
    {
        // Writes in place; the entry must already exist from AddPlayer.
        tournament.scores[index] = score;
    }

    public static void SetRank(this IngameRankingSystem.Tournament tournament, int rank, int index)
    {
        tournament.ranks[index] = rank;
    }

    public static void SetWin(this IngameRankingSystem.Tournament tournament, bool win, int index)
    {
        tournament.wins[index] = win;
    }

    public static int GetScore(this IngameRankingSystem.Tournament tournament, int index)
    {
        return tournament.scores[index];
    }

    public static int GetRank(this IngameRankingSystem.Tournament tournament, int index)
    {
        return tournament.ranks[index];
    }

    public static bool IsWin(this IngameRankingSystem.Tournament tournament, int index)
    {
        return tournament.wins[index];
    }

    public static int Count(this IngameRankingSystem.Tournament tournament)
    {
        return tournament.players.Count;
    }
}
