namespace RALROZA.Utility.Enums
{
    /// <summary>
    /// Kind of a store product.
    /// </summary>
    public enum PurchaseType
    {
        Consumable,
        NonConsumable,
        Subscription,
    }
}
