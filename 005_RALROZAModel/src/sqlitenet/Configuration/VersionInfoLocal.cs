/*
 * Row type for a version in the local library, with two computed views that are not columns: the
 * raw VersionStatus short read as the VersionStatus enum, and the MetaData bytes deserialized into
 * version metadata.
 */
using RALROZA.Common;
using RALROZA.Model.Interfaces.Configuration;
using SQLite;
using System;

namespace RALROZA.Model.sqlitenet.Configuration
{
    /// <summary>
    /// A version stored in the device's library under its local id.
    /// </summary>
    public class VersionInfoLocal : IVersionInfoLocal
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int PublisherId { get; set; }
        [Indexed]
        public int TitleId { get; set; }
        [Indexed]
        public Guid VersionRef { get; set; }
        public short VersionStatus { get; set; }
        public byte[] MetaData { get; set; }
        public bool IsDownloaded { get; set; }
        public string MoreInfo { get; set; }
        public string Location { get; set; }
        public Guid TitleRef { get; set; }
        public Guid PublisherRef { get; set; }

        [Ignore]
        public IVersionMeta MetaInfo => MetaData == null ? null : (IVersionMeta)new RowSerializer().Deserialize(TableRef.VersionMeta, MetaData);

        [Ignore]
        public RALROZA.Common.VersionStatus VersionState => (RALROZA.Common.VersionStatus)VersionStatus;
    }
}
