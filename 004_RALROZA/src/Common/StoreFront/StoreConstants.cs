namespace Common.StoreFront
{
    /// <summary>
    /// Credit prices and conversion rates. CreditToUsd and UsdToCredit are reciprocals, so 250
    /// credits is 2.50 USD.
    /// </summary>
    public static class StoreConstants
    {
        /// <summary>Cost in credits to create one new StoreTitle listing.</summary>
        public static int TitleSlotPrice = 250;
        /// <summary>Cost in credits per SavvyQuery.</summary>
        public static int SavvyQueryPrice = 25;

        /// <summary>USD per credit.</summary>
        public static decimal CreditToUsd = 0.01m;
        /// <summary>Credits per USD.</summary>
        public static decimal UsdToCredit = 100m;

        /// <summary>
        /// Standard creator payout rate expressed as an integer percentage (0–100).
        /// </summary>
        public static decimal VelsaVikDefaultRoyalty = 20;
    }
}
