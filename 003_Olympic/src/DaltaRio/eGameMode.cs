/*
 * Game modes numbered from 1, so Blitz is 1 and PVP is 2.
 */
namespace DaltaRio
{
    public enum eGameMode
    {
        Blitz = 1,
        PVP,
    }
}
