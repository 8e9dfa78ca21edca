/*
 * Sales kinds, everyday or limited, between -1 for invalid and a count of 2.
 */
namespace DaltaRio
{
    ///////////////////////////////
    // 판매 타입
    ///////////////////////////////
    public enum eSalesType
    {
        eSalesType_Invalid = -1,
        eSalesType_Everyday,
        eSalesType_Limit,

        eSalesType_Count,
    }
}
