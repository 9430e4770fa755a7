/*
 * Balance result made entirely of int fields: Balance, TitleSlots and SavvyQueries, plus
 * TitleSlotPrice and SavvyQueryPrice as separate price values.
 */
using RALROZA.Common;

namespace Common.Communication
{
    public interface IGetUserStoreBalanceResponse
    {
        StatusCode Status { get; set; }

        int ProtocolId {  get; set; }

        Guid SessionRef { get; set; }

        int Balance { get; set; }

        int TitleSlots { get; set; }

        int SavvyQueries { get; set; }

        int TitleSlotPrice { get; set; }

        int SavvyQueryPrice { get; set; }
    }
}
