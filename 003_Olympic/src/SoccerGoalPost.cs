/// <summary>
/// Plays the goal-post animations. PlayGoalAnimation plays the goal clip, and a hit clip plays
/// whenever any listed SoccerCollisionSound reports a collision through the callback set in Start.
/// </summary>
public class SoccerGoalPost : MonoBehaviourObject
{
    public SoccerCollisionSound[] goalPosts;

    void Start()
    {
        foreach (SoccerCollisionSound goalPost in goalPosts)
        {
            goalPost.onPlayGoalPostAnimation = PlayCollisionAnimation;
        }
    }

    public void PlayGoalAnimation()
    {
        _animation.Stop();
        _animation.Play("FootballGoalPostGoal");
    }

    private void PlayCollisionAnimation()
    {
        _animation.Stop();
        _animation.Play("FootballGoalPost");
    }
}
