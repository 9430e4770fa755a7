/*
 * Extends product info with list-cell data: its position index, first and last flags, and the
 * store product plans offered for that product.
 */
using RALROZA.Common;
using RALROZA.IAP.Interfaces;
using System.Collections.Generic;



namespace Interfaces.Model.Configuration
{
    public interface ILibraryProductCell : IProductInfo
    {
        int Index { get; set; }
        IEnumerable<IUnifiedProduct> ProductPlans { get; set; }
        bool IsFirst { get; set; }
        bool IsLast { get; set; }
    }
}
