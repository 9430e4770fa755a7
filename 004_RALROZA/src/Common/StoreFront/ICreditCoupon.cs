/*
 * Credit coupon record: a code, an integer amount, a start and end date window and an active flag.
 */
namespace Common.StoreFront
{
    public interface ICreditCoupon
    {
        long TableId { get; set; }

        Guid TableGuid { get; set; }

        string CouponCode { get; set; }

        int CouponAmount { get; set; }

        DateTime StartDate { get; set; }

        DateTime EndDate { get; set; }

        bool IsActive { get; set; } 
    }
}
