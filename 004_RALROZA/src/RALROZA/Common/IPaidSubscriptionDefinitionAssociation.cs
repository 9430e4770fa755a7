/*
 * Links a product id string to a paid subscription definition id.
 */
using Common.Utility;

namespace RALROZA.Common;

public interface IPaidSubscriptionDefinitionAssociation {
    string ProductId { get; set; }
    long PaidSubscriptionDefinitionId { get; set; }
}
