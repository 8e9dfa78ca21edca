/*
 * Whether conditions combine with And or Or, and whether one is checked or ignored.
 */
namespace DaltaRio
{
    public enum eConditionLogic
    {
        And,
        Or,
    }

    public enum eConditionCheck
    {
        Check,
        Ignore,
    }
}
