/*
 * Review row tied to a listing by numeric StoreListingId, storing the reviewer's id and name, the
 * date, the text and the rating.
 */
namespace Common.StoreFront
{
    public interface IStoreListingReview
    {
        long TableId { get; set; }

        Guid TableGuid { get; set; }

        long StoreListingId { get; set; }

        long UserId { get; set; }

        string UserName { get; set; }

        DateTime ReviewDate { get; set; }

        string ReviewText { get; set; }

        int Rating { get; set; }
    }
}
