/*
 * Records one user's use of a coupon, linked by numeric CouponId, with the date and the amount
 * redeemed.
 */
namespace Common.StoreFront
{
    public interface ICreditCouponRedemption
    {
        long TableId { get; set; }

        Guid TableGuid { get; set; }

        long UserId { get; set; }

        long CouponId { get; set; }

        DateTime RedemptionDate { get; set; }

        int RedemptionAmount { get; set; }
    }
}
