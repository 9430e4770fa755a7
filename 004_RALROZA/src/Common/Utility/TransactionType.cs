/*
 * Kinds valued 0 to 8. StoreTransaction is 2 and ExternalTransaction is 3, named like the
 * IStoreTransaction and IExternalTransaction types.
 */
namespace Common.Utility
{
    public enum TransactionType
    {
        Currency,

        Subscription,

        StoreTransaction,

        ExternalTransaction,

        CreditCouponRedemption,

        AdminCreditAdjustment,

        SavvyQuery,

        UserTitleSlot,

        CasualSale,
    }
}
