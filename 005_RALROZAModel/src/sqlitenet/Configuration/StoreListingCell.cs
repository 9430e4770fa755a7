using Interfaces.Model.Configuration;
using SQLite;
using System;

namespace RALROZA.Model.sqlitenet.Configuration
{
    /// <summary>
    /// A store listing as the storefront shows it. Index, IndexFirst and IndexLast place it in the
    /// flowed list; they are not stored.
    /// </summary>
    public class StoreListingCell : IStoreListingCell
    {
        [PrimaryKey]
        public Guid StoreListingRef { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public byte[] Thumbnail { get; set; }
        [Ignore]
        public int Index { get; set; }
        [Ignore]
        public int IndexFirst { get; set; }
        [Ignore]
        public int IndexLast { get; set; }
        [Ignore]
        public bool IsFirst => Index == IndexFirst;
        [Ignore]
        public bool IsLast => Index == IndexLast;
    }
}
