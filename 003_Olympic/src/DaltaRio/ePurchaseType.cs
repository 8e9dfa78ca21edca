/*
 * Purchase targets, self or gift, between -1 for invalid and a count of 2.
 */
namespace DaltaRio
{
    ///////////////////////////////
    // 구매하기 타입
    ///////////////////////////////
    public enum ePurchaseType
    {
        ePurchaseType_Invaild = -1,
        ePurchaseType_Me,
        ePurchaseType_Gift,

        ePurchaseType_Count,
    }
}
