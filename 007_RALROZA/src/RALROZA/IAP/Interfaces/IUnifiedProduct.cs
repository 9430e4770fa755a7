using System;
namespace RALROZA.IAP.Interfaces;
public interface IUnifiedProduct
{
    string CurrencyCode { get; set; }                   // USD
    string Description { get; set; }                    // this book is awsome
    string FormattedPrice { get; set; }                 // $10
    /// <summary>
    /// Identifier may repeat across stores, so pair it with the store when matching.
    /// </summary>
    string Identifier { get; set; }                     // the fully qualified store id, not necesarily store unique (1)100032IAP.autoRenew.1month
    decimal Price { get; set; }                         // 10.000000
    string Title { get; set; }                          //"Book title"
    Utility.Enums.PurchaseType Type { get; set; }       // Consumable, NonConsumable, Subscription
    /// <summary>
    /// SubscriptionExpirationDate is DateTime.MinValue for anything but subscriptions.
    /// </summary>
    DateTime SubscriptionExpirationDate { get; set; }   // DateTime.MinValue if not a subscription
    /// <summary>
    /// GetNativeObject returns the platform store object behind this product.
    /// </summary>
    object GetNativeObject();


}
