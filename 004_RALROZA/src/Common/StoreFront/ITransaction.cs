/*
 * Base transaction row: table ids, user, date, an integer amount, a short type and a separate long
 * TransactionId.
 */
namespace Common.StoreFront
{
    public interface ITransaction
    {
        long TableId { get; set; }

        Guid TableGuid { get; set; }

        long UserId { get; set; }

        DateTime TransactionDate { get; set; }

        int TransactionAmount { get; set; }

        short TransactionType { get; set; }

        long TransactionId { get; set; }
    }
}
