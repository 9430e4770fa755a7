/*
 * Forwards client requests for library configuration, permissions, global notes, user-uploaded
 * books, chat, announcements, the storefront and licences to the shared channel field. Each
 * request passes channel.ProtocolId and, for all but the chat title and model lookups, the Session
 * value. Each call runs between Stopwatch start and stop, most methods log the elapsed time
 * through Service.Log, and each method catches and logs exceptions instead of rethrowing them. The
 * earlier methods check both the channel's code and the response Status and fill null lists with
 * empty ones; most later ones hand back the channel's response unchecked and return null only on
 * an exception. Methods with an out StatusCode preset it to UNKOWN, so a thrown call still leaves
 * a defined value.
 */
using Common.Communication;
using RALROZA.Common;
using RALROZA.Common.Professor;
using RALROZA.Interfaces;
using RALROZA.Model;
using RALROZA.Communication;
using System.Diagnostics;
using Common.StoreFront;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace RALROZA.Presenters.Default
{
	public partial class SyncManager : ISyncManager
	{
		/// <summary>
		/// Returns the library configuration only when both the channel code and the response
		/// Status are SUCCESS, with its AboutInfos and internationalization lists filled in if they
		/// were null; any other outcome, including a thrown exception, returns null.
		/// </summary>
		public IGetLibraryConfigResponse GetLibraryConfig(string brandKey, DateTime lastUpdated)
		{
            // Stays null unless the success branch runs, so null is the single failure signal for
            // callers.
            global::Communication.DTO.GetLibraryConfigResponse response = null;

			try
			{
				// Only the channel call is timed, not the status checks that follow it.
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				// code is the channel's own result and is checked separately from r.Status; the
				// second out value is discarded.
				var r = this.channel.GetLibraryConfigRequest(channel.ProtocolId, Session, brandKey, lastUpdated, out var code, out _);
				stopWatch.Stop();

				Service.Log?.InfoFormat("GetLibraryConfig request took {0} ms", stopWatch.ElapsedMilliseconds);

				// Both checks must pass: a SUCCESS Status paired with a failing code still leaves
				// response null.
				if (code == StatCode.SUCCESS && r.Status == StatusCode.SUCCESS)
				{
					response = r as global::Communication.DTO.GetLibraryConfigResponse;

					// Null lists are swapped for empty ones so callers can enumerate AboutInfos
					// and the internationalizations without null checks.
					if (response.AboutInfos == null)
					{
						response._AboutInfos = new List<AboutInfoComm>();
                    }

					if (response.LibraryConfigInternationalizations == null)
					{
						response._LibraryConfigInternationalizations = new List<LibraryInternationalizationComm>();
					}
				}
				else if (r.Status != StatusCode.SUCCESS && r.Status != StatusCode.BCAST)
				{
					// A BCAST status is neither accepted nor logged as an error; the method just
					// returns null for it. A failing code with a SUCCESS Status matches neither
					// branch and also returns null without a message.
					Service.Log?.Error("Could not get the library configuration with the brand " + brandKey + ". Status was " + r.Status.ToString());
				}
			}
			catch (Exception ex)
			{
				// Any exception in the block ends here and leaves response null.
				Service.Log?.Error("Could not get the library configuration. Exception was: ", ex);
			}

			return response;
		}

		/// <summary>
		/// Follows the same pattern as GetLibraryConfig, but also reports the server Status through
		/// the out parameter, which the caller can read even when the return value is null.
		/// </summary>
		public IGetUserPermissionsResponse GetUserPermissions(int userId, out StatusCode status)
		{
			// Preset so that if the call throws before status is assigned below, the caller still
			// sees UNKOWN; C# requires out parameters to be set on every path.
			status = StatusCode.UNKOWN;

            global::Communication.DTO.GetUserPermissionResponse response = null;

			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var r = this.channel.GetUserPermissionsRequest(channel.ProtocolId, Session, out var code, out _);
				stopWatch.Stop();

				Service.Log?.InfoFormat("GetUserPermissions request took {0} ms", stopWatch.ElapsedMilliseconds);

				if (code == StatCode.SUCCESS && r.Status == StatusCode.SUCCESS)
				{
					response = r as global::Communication.DTO.GetUserPermissionResponse;

					// An empty list replaces a null UserPermissions so callers can enumerate it.
					if (response.UserPermissions == null)
					{
						response._UserPermissions = new List<PermissionComm>();
					}
				}
				else if (r.Status != StatusCode.SUCCESS && r.Status != StatusCode.BCAST)
				{
					Service.Log?.Error("Could not get the permission for the user with the id " + userId.ToString() + ". Status was " + r.Status.ToString());
				}
				// Assigned on success and on failure, so a BCAST or error status reaches the
				// caller even when the return value is null. Example: code SUCCESS with Status
				// ERROR returns null with status ERROR.
				status = r.Status;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not get the user permissions. Exception was: ", ex);
			}

			return response;
		}

		/// <summary>
		/// Fetches the global notes for one version since lastSync; on success both Notes and
		/// Ranges are non-null lists, and status carries the server Status.
		/// </summary>
		public IGetGlobalNotesForVersionResponse GetGlobalNotesForVersion(Guid versionRef, DateTime lastSync, out StatusCode status)
		{
			status = StatusCode.UNKOWN;

            global::Communication.DTO.GetGlobalNotesForVersionResponse response = null;

			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var r = this.channel.GetGlobalNotesForVersionRequest(channel.ProtocolId, Session, versionRef, lastSync, out var code, out _);
				stopWatch.Stop();

				Service.Log?.InfoFormat("GetGlobalNotesForVersion request took {0} ms", stopWatch.ElapsedMilliseconds);

				if (code == StatCode.SUCCESS && r.Status == StatusCode.SUCCESS)
				{
					response = r as global::Communication.DTO.GetGlobalNotesForVersionResponse;

					// Notes and Ranges are filled independently, so either may be empty while the
					// other holds data.
					if (response.Notes == null)
					{
                        response.Notes = new List<GlobalNote>();
					}

					if (response.Ranges == null)
					{
                        response.Ranges = new List<GlobalNoteRange>();
					}
				}
				else if (r.Status != StatusCode.SUCCESS && r.Status != StatusCode.BCAST)
				{
					Service.Log?.Error($"Could not get Global Notes for version {versionRef}. Status was {r.Status}");
				}

				status = r.Status;
			}
			catch (Exception ex)
			{
				Service.Log.Error($"Could not get Global Notes for version {versionRef}. Exception was: ", ex);
			}

			return response;
		}

		/// <summary>
		/// Uploads one note with its ranges for a version; unlike the getters, it returns a
		/// successful response without filling in any lists.
		/// </summary>
		public IPutGlobalNoteResponse PutGlobalNote(Guid versionRef, IGlobalNote note, IEnumerable<IGlobalNoteRange> ranges, out StatusCode status)
		{
			status = StatusCode.UNKOWN;

			global::Communication.DTO.PutGlobalNoteResponse response = null;

			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var r = this.channel.PutGlobalNoteRequest(channel.ProtocolId, Session, versionRef, note, ranges, out var code, out _);
				stopWatch.Stop();

				Service.Log?.InfoFormat("PutGlobalNote request took {0} ms", stopWatch.ElapsedMilliseconds);

				if (code == StatCode.SUCCESS && r.Status == StatusCode.SUCCESS)
				{
					response = r as global::Communication.DTO.PutGlobalNoteResponse;
				}
				else if (r.Status != StatusCode.SUCCESS && r.Status != StatusCode.BCAST)
				{
					Service.Log?.Error($"Could not upload Global Note for version {versionRef}. Status was {r.Status}");
				}

				status = r.Status;
			}
			catch (Exception ex)
			{
				Service.Log.Error($"Could not upload Global Note for version {versionRef}. Exception was: ", ex);
			}

			return response;
		}

		/// <summary>
		/// Sends the book bytes with its name and file name in one channel call; returns the
		/// response only when code and Status are both SUCCESS, otherwise null, with status set as
		/// in the other out-status methods.
		/// </summary>
		public IUploadUserBookResponse UploadUserBook(string dataBookName, byte[] dataBookBytes, string fileName, out StatusCode status)
		{
			status = StatusCode.UNKOWN;

			global::Communication.DTO.UploadUserBookResponse response = null;

			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var r = this.channel.UploadUserBook(channel.ProtocolId, Session, dataBookName, dataBookBytes, fileName, out var code, out _);
				stopWatch.Stop();

				Service.Log?.InfoFormat("UploadUserBook request took {0} ms", stopWatch.ElapsedMilliseconds);

				if (code == StatCode.SUCCESS && r.Status == StatusCode.SUCCESS)
				{
					response = r as global::Communication.DTO.UploadUserBookResponse;
				}
				else if (r.Status != StatusCode.SUCCESS && r.Status != StatusCode.BCAST)
				{
					Service.Log?.Error($"Could not upload User Book for version {dataBookName}. Status was {r.Status}");
				}

				status = r.Status;
			}
			catch (Exception ex)
			{
				Service.Log?.Error($"Could not upload User Book for version {dataBookName}. Exception was: ", ex);
			}

			return response;
		}

		public IGetProcessingUserTitlesResponse GetProcessingUserTitles(out StatusCode status)
		{
			status = StatusCode.UNKOWN;

			global::Communication.DTO.GetProcessingUserTitlesResponse response = null;

			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				// status is passed in while it still holds UNKOWN, since it is only overwritten
				// after this call returns.
				var r = this.channel.GetProcessingUserUploadedTitles(channel.ProtocolId, Session, status, out var code, out _);
				stopWatch.Stop();

				Service.Log?.InfoFormat("GetProcessingUserTitles request took {0} ms", stopWatch.ElapsedMilliseconds);

				if (code == StatCode.SUCCESS && r.Status == StatusCode.SUCCESS)
				{
					response = r as global::Communication.DTO.GetProcessingUserTitlesResponse;
				}
				else if (r.Status != StatusCode.SUCCESS && r.Status != StatusCode.BCAST)
				{
					Service.Log?.Error($"Could not GetProcessingUserTitles. Status was {r.Status}");
				}

				status = r.Status;
			}
			catch (Exception ex)
			{
				Service.Log?.Error($"Could not GetProcessingUserTitles. Exception was: ", ex);
			}

			return response;
		}

		public IDeleteUserTitleResponse DeleteUserTitle(Guid userUploadedTitleRef, out StatusCode status)
		{
			status = StatusCode.UNKOWN;

			global::Communication.DTO.DeleteUserTitleResponse response = null;

			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				// As in GetProcessingUserTitles, status goes to the channel while it is still
				// UNKOWN.
				var r = this.channel.DeleteUserTitle(channel.ProtocolId, Session, status, userUploadedTitleRef, out var code, out _);
				stopWatch.Stop();

				Service.Log?.InfoFormat("DeleteUserTitle request took {0} ms", stopWatch.ElapsedMilliseconds);

				if (code == StatCode.SUCCESS && r.Status == StatusCode.SUCCESS)
				{
					response = r as global::Communication.DTO.DeleteUserTitleResponse;
				}
				else if (r.Status != StatusCode.SUCCESS && r.Status != StatusCode.BCAST)
				{
					Service.Log?.Error($"Could not DeleteUserTitle. Status was {r.Status}");
				}

				status = r.Status;
			}
			catch (Exception ex)
			{
				Service.Log?.Error($"Could not DeleteUserTitle. Exception was: ", ex);
			}

			return response;
		}


		/// <summary>
		/// Unlike most requests here, this one carries no Session, only the protocol id; returns
		/// the titles only when code and Status are both SUCCESS.
		/// </summary>
		public IGetChatTitlesResponse GetChatTitles()
		{
			global::Communication.DTO.GetChatTitlesResponse response = null;

			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var r = this.channel.GetChatTitlesRequest(channel.ProtocolId, out var code, out _);
				stopWatch.Stop();

				Service.Log?.InfoFormat("GetChatTitles request took {0} ms", stopWatch.ElapsedMilliseconds);

				if (code == StatCode.SUCCESS && r.Status == StatusCode.SUCCESS)
				{
					response = r as global::Communication.DTO.GetChatTitlesResponse;
				}
				else if (r.Status != StatusCode.SUCCESS && r.Status != StatusCode.BCAST)
				{
					Service.Log?.Error("Could not get the chat titles. Status was " + r.Status.ToString());
				}
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not get the chat titles. Exception was: ", ex);
			}

			return response;
		}

		/// <summary>
		/// Also sent without Session; returns the models only when both the code and Status are
		/// SUCCESS.
		/// </summary>
		public IGetChatModelsResponse GetChatModels()
		{
            global::Communication.DTO.GetChatModelsResponse response = null;

			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var r = this.channel.GetChatModelsRequest(channel.ProtocolId, out var code, out _);
				stopWatch.Stop();

				Service.Log?.InfoFormat("GetChatModels request took {0} ms", stopWatch.ElapsedMilliseconds);

				if (code == StatCode.SUCCESS && r.Status == StatusCode.SUCCESS)
				{
					response = r as global::Communication.DTO.GetChatModelsResponse;
				}
				else if (r.Status != StatusCode.SUCCESS && r.Status != StatusCode.BCAST)
				{
					Service.Log?.Error("Could not get the chat models. Status was " + r.Status.ToString());
				}
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not get the chat models. Exception was: ", ex);
			}

			return response;            
		}

		/// <summary>
		/// Awaits the channel's stream and returns it with its status only when the stream is
		/// non-null and the status is SUCCESS. Every other outcome yields Stream.Null with ERROR,
		/// so callers always receive a non-null stream and must check the status.
		/// </summary>
		public async Task<(Stream, StatusCode)> PostChat(IChatRequest chatRequest, HttpClient professorClient)
		{
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				// The professorClient passed in goes straight to the channel; this method neither
				// creates nor disposes it.
				var (chatStream, statusCode) = await this.channel.PostChatRequest(channel.ProtocolId, Session, chatRequest, professorClient);
				stopWatch.Stop();

				Service.Log?.InfoFormat("PostChat request took {0} ms", stopWatch.ElapsedMilliseconds);

				if (chatStream != null && statusCode == StatusCode.SUCCESS)
				{
					return (chatStream, statusCode);
				}
				else if (statusCode != StatusCode.SUCCESS && statusCode != StatusCode.BCAST)
				{
					// A SUCCESS status with a null stream skips this log and falls through to the
					// ERROR result without any message.
					Service.Log?.Error("Could not get the chat messages for the chat with the id " + chatRequest.Id.ToString() + ". Status was " + statusCode.ToString());
				}
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not get the chat messages. Exception was: ", ex);
			}

			// Reached after a logged failure, a BCAST status, a null stream or an exception; the
			// returned status is ERROR whatever the server said. Example: server status BCAST
			// returns (Stream.Null, ERROR).
			return (Stream.Null, StatusCode.ERROR);
		}

		/// <summary>
		/// Asks the server to process the book for a version; returns the typed response only when
		/// code and Status are both SUCCESS, otherwise null, and has no status output.
		/// </summary>
		public IPostProcessBookR ProcessBook(Guid versionRef)
		{            
			global::Communication.DTO.PostProcessBookR response = null;

			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var r = this.channel.PostProcessBookRequest(channel.ProtocolId, Session, versionRef, out var code, out _);
				stopWatch.Stop();

				Service.Log?.InfoFormat("PostProcessBookRequest request took {0} ms", stopWatch.ElapsedMilliseconds);

				if (code == StatCode.SUCCESS && r.Status == StatusCode.SUCCESS)
				{
					response = r as global::Communication.DTO.PostProcessBookR;
				}
				else if (r.Status != StatusCode.SUCCESS && r.Status != StatusCode.BCAST)
				{
					Service.Log?.Error("Could not process book. Status was " + r.Status.ToString());
				}
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not process book. Exception was: ", ex);
			}

			return response;
		}

		/// <summary>
		/// Like most methods below, returns the channel response unchanged whatever its code or
		/// Status, so the caller must inspect Status itself; null comes back only when an exception
		/// is thrown.
		/// </summary>
		public IGetAnnouncementsResponse DownloadAnnouncements(DateTime lastSync, Guid publisherRef)
		{            
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				// lastSync comes before Session in this call's argument list, unlike the other
				// requests.
				var response = this.channel.GetAnnouncementsRequest(channel.ProtocolId, lastSync, Session, publisherRef, out var code, out _);
				stopWatch.Stop();

				Service.Log.InfoFormat("DownloadAnnouncements request took {0} ms", stopWatch.ElapsedMilliseconds);

				return response;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not download announcement(s). Exception was: ", ex);
				return null;
			}
		}

		public IGetAnnouncementAttachmentsResponse DownloadAnnouncementAttachments(Guid announcementRef)
		{			
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var response = this.channel.GetAnnouncementAttachments(channel.ProtocolId, Session, announcementRef, out var code, out _);
				stopWatch.Stop();

				return response;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not download announcement attachments. Exception was: ", ex);
				return null;
			}
		}

		public IGetAnnouncementScoresResponse FetchAnnouncementScores(Guid publisherRef)
		{
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var response = this.channel.GetAnnouncementScores(channel.ProtocolId, Session, publisherRef, out var code, out _);
				stopWatch.Stop();

				return response;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not download announcement scores. Exception was: ", ex);
				return null;
			}
		}

		/// <summary>
		/// Returns the server Status directly; any exception maps to HTTP_ERROR, so that value can
		/// also stand for a failure raised locally.
		/// </summary>
		public StatusCode UploadAnnouncementReadReceipt(Guid announcementRef)
		{
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var response = this.channel.PutAnnouncementReadReceiptUploadRequest(channel.ProtocolId, Session, announcementRef, out var code, out _);
				stopWatch.Stop();

				Service.Log.InfoFormat("UploadAnnouncementReadReceipts request took {0} ms", stopWatch.ElapsedMilliseconds);

				return response.Status;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not upload announcement read receipts. Exception was: ", ex);
				return StatusCode.HTTP_ERROR;
			}
		}

		/// <summary>
		/// Posts the comment against announcementId, a numeric id rather than a Guid ref; returns
		/// the raw response, or null on an exception.
		/// </summary>
		public IPutAnnouncementCommentUploadResponse SaveComment(string comment, long announcementId)
		{
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var response = this.channel.PutAnnouncementCommentUploadRequest(channel.ProtocolId, Session, comment, announcementId, out var code, out _);
				stopWatch.Stop();

				Service.Log.InfoFormat("SaveComment request took {0} ms", stopWatch.ElapsedMilliseconds);

				return response;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not upload announcement comments. Exception was: ", ex);
				return null;
			}
		}

		/// <summary>
		/// The rating is forwarded as given; no range check is made here.
		/// </summary>
		public IPutAnnouncementRatingResponse SubmitAnnouncementRating(short rating, Guid announcementRef)
		{
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var response = this.channel.PutAnnouncementRatingRequest(channel.ProtocolId, Session, rating, announcementRef, out var code, out _);
				stopWatch.Stop();

				Service.Log.InfoFormat("PutAnnouncementRating request took {0} ms", stopWatch.ElapsedMilliseconds);

				return response;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not submit announcement rating. Exception was: ", ex);
				return null;
			}
		}

		/// <summary>
		/// batchSize, index, sorting, filter and the optional publisherId go to the server
		/// unchanged; this method does no paging or validation of its own.
		/// </summary>
		public IGetStoreListingProductsResponse GetStoreListingProducts(long? publisherId, ObdevexAction action, int batchSize, int index, StorefrontSorting sorting, string filter)
		{
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var response = this.channel.GetStoreListingProductsRequest(channel.ProtocolId, Session, publisherId, action, batchSize, index, sorting, filter, out var code, out _);
				stopWatch.Stop();

				Service.Log.InfoFormat("GetStoreListingProducts request took {0} ms", stopWatch.ElapsedMilliseconds);
                
				return response;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not get store listing products. Exception was: ", ex);
				return null;
			}
		}

		/// <summary>
		/// Returns r even when the call failed, so callers get the server response rather than
		/// null; only when code and Status are both SUCCESS are the StoreListing lists filled in.
		/// </summary>
		public IGetStoreListingResponse GetStoreListing(Guid storeListingRef)
		{
			global::Communication.DTO.GetStoreListingResponse response = null;

			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var r = this.channel.GetStoreListingRequest(storeListingRef, channel.ProtocolId, Session, out var code, out _);
				stopWatch.Stop();

				Service.Log.InfoFormat("GetStoreListing request took {0} ms", stopWatch.ElapsedMilliseconds);

				if (code == StatCode.SUCCESS && r.Status == StatusCode.SUCCESS)
				{
					response = r as global::Communication.DTO.GetStoreListingResponse;

					// Each of the five StoreListing lists gets an empty list if it is null, so
					// callers can enumerate sales, terms, reviews, and owned or associated titles
					// directly.
					if (response.StoreListing.Sales == null)
					{
						response.StoreListing.Sales = new List<StoreListingTermSale>();
					}

					if (response.StoreListing.Terms == null)
					{
						response.StoreListing.Terms = new List<StoreListingTermLength>();
					}

					if (response.StoreListing.Reviews == null)
					{
						response.StoreListing.Reviews = new List<StoreListingReview>();
					}

					if (response.StoreListing.AlreadyOwnedTitles == null)
					{
						response.StoreListing.AlreadyOwnedTitles = new List<SubscribedInfo>();
					}

					if (response.StoreListing.AssociatedTitles == null)
					{
						response.StoreListing.AssociatedTitles = new List<SubscribedInfo>();
					}
				}
				// After a successful cast, r and response refer to the same object, so the lists
				// filled above are visible through r.
				return r;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not get store listing. Exception was: ", ex);
				return null;
			}
		}

		/// <summary>
		/// storeListingSaleRef and affiliateCodeId are optional and are forwarded as null when
		/// absent.
		/// </summary>
		public IPurchaseProductResponse PurchaseProduct(Guid storeListingRef, Guid storeListingTermRef, Guid? storeListingSaleRef, long? affiliateCodeId)
		{
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var response = this.channel.PurchaseProductRequest(channel.ProtocolId, Session, storeListingRef, storeListingTermRef, storeListingSaleRef, affiliateCodeId, out var code, out _);
				stopWatch.Stop();

				Service.Log.InfoFormat("PurchaseProductRequest request took {0} ms", stopWatch.ElapsedMilliseconds);

				return response;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not purchase product. Exception was: ", ex);
				return null;
			}
		}

		/// <summary>
		/// The review text and rating are forwarded unchanged; returns the raw response, or null on
		/// an exception.
		/// </summary>
		public ISubmitProductReviewResponse SubmitProductReview(Guid storeListingRef, string reviewText, int rating)
		{
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var response = this.channel.SubmitProductReviewRequest(channel.ProtocolId, Session, storeListingRef, reviewText, rating, out var code, out _);
				stopWatch.Stop();

				Service.Log.InfoFormat("SubmitProductReviewRequest request took {0} ms", stopWatch.ElapsedMilliseconds);

				return response;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Could not submit product review. Exception was: ", ex);
				return null;
			}
		}

		/// <summary>
		/// The query goes to the server as given; returns the raw search response, or null on an
		/// exception.
		/// </summary>
		public ISearchStoreListingsResponse SearchStoreListings(string query)
		{
			 try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var response = this.channel.SearchStoreListingsRequest(channel.ProtocolId, Session, query, out var code, out _);
				stopWatch.Stop();

				Service.Log.InfoFormat("SearchStoreListingsRequest request took {0} ms", stopWatch.ElapsedMilliseconds);

				return response;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Failed the search. Exception was: ", ex);
				return null;
			}
		}

		/// <summary>
		/// Returns the raw licence list response; callers check its Status, since null means only
		/// that an exception occurred.
		/// </summary>
		public IGetActiveLicencesResponse GetActiveLicences()
		{
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var response = this.channel.GetActiveLicencesRequest(channel.ProtocolId, Session, out var code, out _);
				stopWatch.Stop();

				Service.Log.InfoFormat("GetActiveLicencesRequest request took {0} ms", stopWatch.ElapsedMilliseconds);

				return response;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Failed getting active licences. Exception was: ", ex);
				return null;
			}
		}

		/// <summary>
		/// Takes a numeric licence id and returns the raw response, null only on an exception.
		/// </summary>
		public IHideLicenceResponse HideLicence(long licenceId)
		{
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var response = this.channel.HideLicenceRequest(channel.ProtocolId, Session, licenceId, out var code, out _);
				stopWatch.Stop();

				Service.Log.InfoFormat("HideLicenceRequest request took {0} ms", stopWatch.ElapsedMilliseconds);
				return response;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Failed to hide licence. Exception was: ", ex);
				return null;
			}
		}

		/// <summary>
		/// Mirrors HideLicence with the delete request: same id type, same null-only-on-exception
		/// result.
		/// </summary>
		public IDeleteLicenceResponse DeleteLicence(long licenceId)
		{
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var response = this.channel.DeleteLicenceRequest(channel.ProtocolId, Session, licenceId, out var code, out _);
				stopWatch.Stop();

				Service.Log.InfoFormat("DeleteLicenceRequest request took {0} ms", stopWatch.ElapsedMilliseconds);
				return response;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Failed to delete licence. Exception was: ", ex);
				return null;
			}
		}

		/// <summary>
		/// publisherId may be null and is forwarded as is.
		/// </summary>
		public IGetSpotlightProductsResponse GetSpotlightProducts(long? publisherId)
		{
			try
			{
				var stopWatch = new Stopwatch();
				stopWatch.Start();
				var response = this.channel.GetSpotlightProductsRequest(channel.ProtocolId, Session, publisherId, out var code, out _);
				stopWatch.Stop();

				Service.Log.InfoFormat("GetSpotlightProductsRequest request took {0} ms", stopWatch.ElapsedMilliseconds);
				return response;
			}
			catch (Exception ex)
			{
				Service.Log.Error("Failed to get spotlight products. Exception was: ", ex);
				return null;
			}
		}
	}
}
