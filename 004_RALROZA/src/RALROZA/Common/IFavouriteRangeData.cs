/*
 * Range inside a document tied to a favourite, which it references both by FavoId and by
 * FavoRowUID.
 */
using System.Security.Cryptography.X509Certificates;

namespace RALROZA.Common;

public interface IFavouriteRangeData : IRangeData, IUserContentData {
    int Id { get; set; }
    int FavoId { get; set; }
    string FavoRowUID { get; set; }
    int DocId { get; set; }

}
