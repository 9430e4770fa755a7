/*
 * Store listing row: name, description, tags, owning publisher and product ids, a date window, and
 * active and spotlight flags. StartDate is get-only, while EndDate is settable.
 */
namespace Common.StoreFront
{
    public interface IStoreListing
    {
        long TableId { get; set; }

        Guid TableGuid { get; set; }

        string Name { get; set; }

        string Description { get; set; }

        long PublisherId { get; set; }

        DateTime StartDate { get; }

        DateTime EndDate { get; set; }

        bool IsActive { get; set; }

        long ProductId { get; set; }

        bool IsSpotlight { get; set; }

        string[] Tags { get; set; }
    }
}
