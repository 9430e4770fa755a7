/*
 * Account sign-up exchange: the request carries email, password and two consent flags with the
 * protocol id and session, and the response returns those ids with a status and a notification
 * value.
 */
using System;
using System.Diagnostics.Contracts;
using RALROZA.Common;

namespace Common.Communication
{
    public interface ICreateUserAccountRequest : ITerminalRequest
    {
        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        String Email { get; set; }

        String Password { get; set; }

        Boolean PromoConsent { get; set; }

        Boolean PrivacyConsent { get; set; }
    }

    public interface ICreateUserAccountResponse
    {
        StatusCode Status { get; set; }

        Int32 ProtocolId { get; set; }

        Guid SessionRef { get; set; }

        long Notification { get; set; }
    }
}
