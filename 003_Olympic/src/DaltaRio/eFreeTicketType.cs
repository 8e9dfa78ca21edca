/*
 * Free ticket kinds: GachaEquip is 0 and GachaChar is 1.
 */
namespace DaltaRio
{
    public enum eFreeTicketType
    {
        GachaEquip,
        GachaChar,
    }
}
