/*
 * Request and response contracts for a tax calculation: the request sends billing details and a
 * product id, and the response returns a status, a notification value and the taxes for each
 * jurisdiction type.
 */
using RALROZA.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace Common.Communication
{
    // Termianl Request
    public interface ICalculateTaxes : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }
        /// <summary>
        /// Free-form string pairs; this contract fixes no key names.
        /// </summary>
        public Dictionary<String, String> BillingInfo { get; set; }
        public String ProductId { get; set; }
    }

    public interface ICalculateTaxesResponse
    {
        StatusCode Status { get; set; }

        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        long Notification { get; set; }

        // Key = tax jurisdiction type. Values = amount
        public Dictionary<String, Int64> Taxes { get; set; }
    }
}
