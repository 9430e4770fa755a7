/*
 * Permission names valued 0 to 8. After ManagePublishers, ManageTitles comes before
 * ManageProducts, unlike IPermission, so positions do not line up.
 */
namespace Common.Utility
{
    public enum Permissions
    {
        ManageSystem,

        ManagePublishers,

        ManageTitles,

        ManageProducts,

        ManageSubscriptions,

        ManageAccounts,

        ManageBulletins,

        ManageTips,

        ManageFeedback,
    }
}
