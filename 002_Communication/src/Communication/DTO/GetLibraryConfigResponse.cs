/*
 * Reply with a library configuration, its internationalizations and about entries, plus a status.
 * The concrete Comm types are the tagged members, and the interface properties are read-only views
 * over those same objects.
 */
using Common.Communication;
using Models;
using ProtoBuf;
using RALROZA.Common;
using RALROZA.Model;
using System.Collections.Generic;

namespace Communication.DTO
{
    [ProtoContract]
    public class GetLibraryConfigResponse : IGetLibraryConfigResponse
    {
        public GetLibraryConfigResponse()
        {
        }
        /// <summary>
        /// The lists are assigned directly rather than converted, so a null argument stays null,
        /// unlike the sibling responses that turn null into an empty list.
        /// </summary>
        public GetLibraryConfigResponse(StatusCode status, LibraryConfigComm libraryConfig, List<LibraryInternationalizationComm> internationalizations, List<AboutInfoComm> aboutInfos)
        {
            Status = status;
            _LibraryConfig = libraryConfig;
            _LibraryConfigInternationalizations = internationalizations;
            _AboutInfos = aboutInfos;
        }

        #region Mandatory
        [ProtoMember(1)]
        public StatusCode Status { get; set; }
        [ProtoMember(2)]
        public LibraryConfigComm _LibraryConfig { get; set; }
        [ProtoMember(3)]
        public List<LibraryInternationalizationComm> _LibraryConfigInternationalizations { get; set; }
        [ProtoMember(4)]
        public List<AboutInfoComm> _AboutInfos { get; set; }
        /// <summary>
        /// These have no setters, so the data can change only through the tagged members or the
        /// constructor.
        /// </summary>
        public ILibraryConfig LibraryConfig => _LibraryConfig;
        public IEnumerable<ILibraryInternationalization> LibraryConfigInternationalizations => _LibraryConfigInternationalizations;
        public IEnumerable<IAboutInfo> AboutInfos => _AboutInfos;

        #endregion
    }
}
