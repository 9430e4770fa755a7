/*
 * Asks for active licences; the request holds nothing beyond protocol id and session, and the
 * response returns a status, both ids and a sequence of ILicenceTitles entries.
 */
using Common.StoreFront;
using RALROZA.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace Common.Communication
{
    public interface IGetActiveLicences : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }
    }

    public interface IGetActiveLicencesResponse
    {
        StatusCode Status { get; set; }

        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        IEnumerable<ILicenceTitles> LicenceTitles { get; set; }
    }
}
