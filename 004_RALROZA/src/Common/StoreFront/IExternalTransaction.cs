/*
 * Has the same id, user, date, amount and short type fields as ITransaction without deriving from
 * it, and adds raw TransactionBytes.
 */
namespace Common.StoreFront
{
    public interface IExternalTransaction
    {
        long TableId { get; set; }

        Guid TableGuid { get; set; }

        long UserId { get; set; }

        DateTime TransactionDate { get; set; }

        int TransactionAmount { get; set; }

        short TransactionType { get; set; }

        byte[] TransactionBytes { get; set; }
    }
}
