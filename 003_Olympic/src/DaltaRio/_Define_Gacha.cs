/*
 * Gacha grades for characters (0 to 4) and equipment (5 to 9), SS first, plus two single-draw
 * gacha kinds.
 */
namespace DaltaRio
{
    public enum eGachaItemGradeType
    {
        Char_SS,
        Char_S,
        Char_A,
        Char_B,
        Char_C,

        Equip_SS,
        Equip_S,
        Equip_A,
        Equip_B,
        Equip_C,
    }

    public enum eGachaType
    {
        Char_Once,
        Equip_Once,
    }
}
