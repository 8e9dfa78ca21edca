/*
 * Message kinds: None at 0 and Server_Examine at 1.
 */
namespace DaltaRio
{
	public enum eMessage
    {
        None,
        Server_Examine,
    }
}
