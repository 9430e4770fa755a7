/*
 * Pack with a string Id, a coin count, a long Price and a currency code.
 */
namespace Common.StoreFront
{
    public interface ICreditPack
    {
        string Id { get; set; }

        int Coins { get; set; }

        long Price { get; set; }

        string CurrencyCode { get; set; }
    }
}
