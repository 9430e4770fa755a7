using System.Collections.Generic;

namespace RALROZA.Common;

/// <summary>
/// Store product with a master code and several product codes.
/// </summary>
public interface IProductInfo {
    string ProductName { get; set; }
    string ProductDescription { get; set; }
    string MasterCode { get; set; }
    IEnumerable<string> ProductCodes { get; set; }
    byte[] ImageThumbnail { get; set; }
}
