/*
 * Describes one store listing shown as a list cell: index, read-only first and last flags, listing
 * reference, name, description and thumbnail bytes.
 */
using System;
namespace Interfaces.Model.Configuration;
public interface IStoreListingCell
{
    public int Index { get; set; }
    public bool IsFirst { get; }
    public bool IsLast { get; }
    public Guid StoreListingRef { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public byte[] Thumbnail { get; set; }
}
