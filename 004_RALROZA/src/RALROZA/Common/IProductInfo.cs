/*
 * Partial contract for product display data: a description, product codes and a thumbnail image as
 * raw bytes.
 */
using System.Collections.Generic;

namespace RALROZA.Common;

public partial interface IProductInfo {
    string ProductDescription { get; set; }
    IEnumerable<string> ProductCodes { get; set; }
    byte[] ImageThumbnail { get; set; }
}
