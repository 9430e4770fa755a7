/*
 * Pairs a user id with a title id to record a favourite.
 */
namespace Interfaces.Model.UserContent
{
    public interface IFavouriteTitle
    {
        int UserId { get; set; }
        int TitleId { get; set; }
    }
}
