/*
 * Gift point reward IDs, from Char_B_Grade at 0 to Stamina at 6.
 */
namespace DaltaRio
{
    public enum eGiftPointRewardID
    {
        Char_B_Grade,
        Char_C_Grade,
        Equip_B_Grade,
        Equip_C_grade,
        GameMoney,
        Cash,
        Stamina,
    }
}
