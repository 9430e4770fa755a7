/*
 * Declares a product entry with a string master code, name and description, plus Thumbnail bytes;
 * every member is settable.
 */
using RALROZA.Common;
using RALROZA.Utility.Enums;

namespace RALROZA.Model.Interfaces.Configuration
{
    public interface IProductCell
    {
        string MasterCode { get; set; }
        string ProductName { get; set; }
        string ProductDescription { get; set; }
        byte[] Thumbnail { get; set; }
    }
}
