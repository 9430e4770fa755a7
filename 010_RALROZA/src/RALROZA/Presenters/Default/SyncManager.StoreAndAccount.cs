/*
 * Wraps store, purchase and account requests to the shared channel, each as one synchronous call
 * timed with a Stopwatch whose elapsed milliseconds are logged only when the call returns
 * normally. Every method passes channel.ProtocolId first, and the store and purchase calls also
 * pass the current Session, while account creation and password reset send none. Any exception is
 * logged and turned into a fallback value instead of being rethrown: null for methods that return
 * a response object, StatusCode.COMM_ERROR for the two that return a status. Callers therefore
 * check for null or COMM_ERROR rather than catch exceptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Common.Communication;
using RALROZA.Common;
using RALROZA.Communication;
using static RALROZA.Interfaces.Service;

namespace RALROZA.Presenters.Default
{
    public partial class SyncManager : ISyncManager
    {
        #region Requests

        /// <summary>
        /// Returns the channel's response object unchanged, or null if the call throws; a failed
        /// call logs only the error, never a timing line.
        /// </summary>
        public IGetPublisherInfoResponse GetPublisherInfo(int publisherId)
        {
            // The channel sets both locals, but this method never reads them afterwards.
            StatCode status = default;
            UserSessionStatusValues sessionValues = default;
            try
            {
                // The timer brackets only the channel call, so the logged time excludes logging
                // and exception handling.
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                var Response = channel.GetPublisherInfo(channel.ProtocolId, Session, publisherId, out status, out sessionValues);
                stopwatch.Stop();
                Log.InfoFormat("GetPublisherInfo request took {0} ms", stopwatch.ElapsedMilliseconds);
                return Response;
            }
            catch (Exception ex)
            {
                Log.Error("Failed to get publisher info. Exception was: ", ex);
                // Null stands for every kind of exception alike, so callers cannot tell one
                // failure cause from another through this return value.
                return null;
            }
        }

        /// <summary>
        /// Takes no arguments of its own; the balance request is tied to whatever Session holds at
        /// the moment of the call.
        /// </summary>
        public IGetUserStoreBalanceResponse GetUserStoreBalance()
        {
            StatCode status = default;
            UserSessionStatusValues sessionValues = default;
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                var Response = channel.GetUserStoreBalance(channel.ProtocolId, Session, out status, out sessionValues);
                stopwatch.Stop();
                Log.InfoFormat("GetUserStoreBalance request took {0} ms", stopwatch.ElapsedMilliseconds);
                return Response;
            }
            catch (Exception ex)
            {
                Log.Error("Failed to get User Store Balance. Exception was: ", ex);
                return null;
            }
        }

        /// <summary>
        /// Transaction type and quantity are forwarded without any check here, so a quantity of
        /// zero or less reaches the channel exactly as given.
        /// </summary>
        public IPurchaseUnitProductResponse PurchaseUnitProduct(global::Common.Utility.TransactionType dataTransactionType, int dataQuantity)
        {
            StatCode status = default;
            UserSessionStatusValues sessionValues = default;
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                var Response = channel.PurchaseUnitProduct(channel.ProtocolId, Session, dataTransactionType, dataQuantity, out status, out sessionValues);
                stopwatch.Stop();
                Log.InfoFormat("PurchaseUnitProduct request took {0} ms", stopwatch.ElapsedMilliseconds);
                return Response;
            }
            catch (Exception ex)
            {
                Log.Error("Failed to purchase unit product. Exception was: ", ex);
                return null;
            }
        }

        /// <summary>
        /// The marketplace is passed through unchanged, and failure yields null just as in the
        /// other response-returning methods.
        /// </summary>
        public IGetCreditPacksResponse GetCreditPacks(Marketplace targetMarketplace)
        {
            StatCode status = default;
            UserSessionStatusValues sessionValues = default;
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                var Response = channel.GetCreditPacks(channel.ProtocolId, Session, targetMarketplace, out status, out sessionValues);
                stopwatch.Stop();
                Log.InfoFormat("GetCreditPacks request took {0} ms", stopwatch.ElapsedMilliseconds);
                return Response;
            }
            catch (Exception ex)
            {
                Log.Error("Failed to get credit packs. Exception was: ", ex);
                return null;
            }
        }

        /// <summary>
        /// The billing dictionary and product id go to CalculateTaxesRequest as they are; no keys
        /// are checked here, so null or missing entries are left to the channel.
        /// </summary>
        public ICalculateTaxesResponse CalculateTaxes(Dictionary<string,string> billingInfo, string productId)
        {
            StatCode status = default;
            UserSessionStatusValues sessionValues = default;
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                var Response = channel.CalculateTaxesRequest(channel.ProtocolId, Session, billingInfo, productId, out status, out sessionValues);
                stopwatch.Stop();
                Log.InfoFormat("Calculate taxes request took {0} ms", stopwatch.ElapsedMilliseconds);
                return Response;
            }
            catch (Exception ex)
            {
                Log.Error("Failed to calculate taxes. Exception was: ", ex);
                return null;
            }
        }

        /// <summary>
        /// The publisher id is a long here but an int in GetPublisherInfo; it is passed on without
        /// conversion.
        /// </summary>
        public IValidateAffiliateCodeResponse ValidateAffiliateCode(string affiliateCode, long publisherId)
        {
            StatCode status = default;
            UserSessionStatusValues sessionValues = default;
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                var Response = channel.ValidateAffiliateCodeRequest(channel.ProtocolId, Session, affiliateCode, publisherId, out status, out sessionValues);
                stopwatch.Stop();
                Log.InfoFormat("Validate affiliate code request took {0} ms", stopwatch.ElapsedMilliseconds);
                return Response;
            }
            catch (Exception ex)
            {
                Log.Error("Failed to validate affiliate code. Exception was: ", ex);
                return null;
            }
        }

        /// <summary>
        /// Unlike the store requests, no Session is sent; only the response's status is returned
        /// and the rest of the response is dropped.
        /// </summary>
        public StatusCode CreateUserAccount(string email, string password, bool promoConsent, bool privacyConsent)
        {
            StatCode status = default;
            UserSessionStatusValues sessionValues = default;
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                var Response = channel.CreateUserAccountRequest(channel.ProtocolId, email, password, promoConsent, privacyConsent, out status, out sessionValues);
                stopwatch.Stop();
                Log.InfoFormat("Create User Account request took {0} ms", stopwatch.ElapsedMilliseconds);
                // If the channel returns a null response, reading Status throws a
                // NullReferenceException that the catch below turns into COMM_ERROR.
                return Response.Status;
            }
            catch (Exception ex)
            {
                Log.Error("Failed to Create User Account. Exception was: ", ex);
                // COMM_ERROR covers every exception, including the one raised by a null response,
                // so it does not by itself mean the request never reached the channel.
                return StatusCode.COMM_ERROR;
            }
        }

        /// <summary>
        /// Like account creation, sends only the email with no Session and reports the outcome
        /// solely as a status code.
        /// </summary>
        public StatusCode ForgotPasswordReset(string email)
        {
            StatCode status = default;
            UserSessionStatusValues sessionValues = default;
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                var Response = channel.ForgotPasswordReset(channel.ProtocolId, email, out status, out sessionValues);
                stopwatch.Stop();
                Log.InfoFormat("Forgot Password Reset request took {0} ms", stopwatch.ElapsedMilliseconds);
                // A null response ends in COMM_ERROR here as well, through the exception its
                // Status read raises.
                return Response.Status;
            }
            catch (Exception ex)
            {
                Log.Error("Failed to Forgot Password Reset. Exception was: ", ex);
                return StatusCode.COMM_ERROR;
            }
        }
        #endregion
    }
}
