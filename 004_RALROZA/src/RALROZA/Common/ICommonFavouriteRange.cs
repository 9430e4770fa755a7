/*
 * A range belonging to favourite FavoId within document DocId, with its own Id.
 */
namespace RALROZA.Common
{ 
    public interface ICommonFavouriteRange : IRange, IModel
    {
        int Id { get; set; }
        int FavoId { get; set; }
        int DocId { get; set; }
    }
}
