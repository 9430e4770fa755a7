/*
 * Protobuf message for one licence: its titles, visibility and free flags, id and expiry. Titles
 * is an unserialized view over the _Titles list.
 */
using RALROZA.Common;
using Common.StoreFront;
using Common.Utility;
using RALROZA.Model;
using ProtoBuf;

namespace Communication.DTO
{
    [ProtoContract]
    public class LicenceTitles : ILicenceTitles
    {
        /// <summary>
        /// Assigning null stores an empty list, so the getter then yields an empty sequence. Null
        /// entries are dropped on both get and set.
        /// </summary>
        public IEnumerable<string>? Titles
        {
            get => _Titles?.OfType<string>() ?? null;
            set => _Titles = value == null ? new List<string>() : value.ToList().OfType<string>().ToList();
        }

        [ProtoMember(1)]
        public List<string>? _Titles { get; set; } = null;
        [ProtoMember(2)]
        public bool? IsHidden { get; set; } = null;
        [ProtoMember(3)]
        public bool IsFree { get; set; } = false;
        [ProtoMember(4)]
        public long LicenceId { get; set; } = 0;
        [ProtoMember(5)]
        public DateTime ExpiryDate { get; set; }
    }
}
