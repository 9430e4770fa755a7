using System.Collections.Generic;

namespace Common.Utility
{
    /// <summary>
    /// Data used to generate a publisher payout invoice.
    /// </summary>
    public class PublisherPayoutPayload
    {
        public string   PublisherName     { get; set; }
        public string   PublisherEmail    { get; set; }
        public long     InvoiceId         { get; set; }
        public string   InvoiceDate       { get; set; }
        public string   InvoiceMonth      { get; set; }
        public string   InvoiceYear       { get; set; }
        public decimal  SubTotal          { get; set; }
        /// <summary>
        /// This presumably holds a percentage, like VelsaVikDefaultRoyalty.
        /// </summary>
        public decimal  RoyaltyRate       { get; set; }
        public decimal  RoyaltyTotal      { get; set; }
        public decimal  GrandTotal        { get; set; }
        public int      TransactionCount  { get; set; }

        /// <summary>
        /// One line per store listing; TransactionCount is stored separately from this list.
        /// </summary>
        public List<PublisherPayoutLine> LineItems { get; set; }
    }

    /// <summary>
    /// A single line on the payout invoice.
    /// </summary>
    public class PublisherPayoutLine
    {
        public string  StoreListingName { get; set; }
        public int     Quantity         { get; set; }
        public decimal AverageSalePrice { get; set; }
        public decimal TotalSales       { get; set; }
    }
}
