/*
 * One permission grant to a user: who granted it, an optional publisher and subscription scope, a
 * creation date, an optional expiry date, and one flag for each manageable area.
 */
namespace Common.Communication
{
    public interface IPermission
    {
        long TableId { get; set; }

        long UserId { get; set; }

        long GrantedByUserId { get; }

        long? PublisherId { get; }

        long? SubscriptionId { get; }

        /// <summary>
        /// The grant metadata and the flags up to ManageSubscription are get-only. The flags from
        /// ManageAccounts onward also have setters.
        /// </summary>
        DateTime CreatedDate { get; }

        DateTime? ExpirationDate { get; }

        bool ManageSystem { get; }

        bool ManagePublishers { get; }

        bool ManageProducts { get; }

        bool ManageTitles { get; }

        bool ManageSubscription { get; }

        bool ManageAccounts { get; set; }

        bool ManageBulletins { get; set; }

        bool ManageFeedback { get; set; }

        bool ManageTips { get; set; }

        bool ManageOfflinePackages { get; set; }

        bool ManageReporting { get; set; }

        bool ManageContentReview { get; set; }

        bool ManageAnnouncements { get; set; }

        bool ManageStoreFront { get; set; }

        Guid PublisherRef { get; }
    }
}
