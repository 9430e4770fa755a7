/*
 * Records a store transaction id together with its session reference, both as strings.
 */
namespace RALROZA
{
    public interface IIncompleteTransactionRecord
    {
        string TransactionId { get; set; }
        string SessionRef { get; set; }
    }
}
