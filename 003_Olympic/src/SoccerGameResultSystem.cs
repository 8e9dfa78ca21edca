// Holds the soccer result judgement values. Only the enum is used: SoccerGameSystem.ConvertJudication
// maps a goal target to one of them.
public static class SoccerGameResultSystem
{
    public enum eFootballJudication
    {
        Left,
        Center,
        Right,
        AnyWhere,
    }
}
