/*
 * Defines the request and response messages passed between terminal and server, serialized with
 * protobuf-net. Each request carries a protocol id, and most also carry a session reference. Most
 * responses echo both back alongside a status code, and many add a notification value. The
 * ProtoMember numbers, not the property names, identify each field on the wire, so renumbering or
 * reusing a number breaks compatibility with peers built against the old layout. Where an
 * interface exposes a collection of interface types, the class serializes a list of the concrete
 * type and wraps it in an interface-typed property that filters on write and casts on read.
 */
using ProtoBuf;
using System;
using RALROZA.Common;
using Common.Communication;
using Common.StoreFront;
using System.Collections.Generic;
using Common.Announcement;
using System.Security.Cryptography;
using System.Linq;
using RALROZA.Model;
using RALROZA.Common.Professor;
using RALROZA.Model.Professor;


namespace Communication.DTO
{
	/// <summary>
	/// Asks for the taxes on one product under the given billing details; protobuf-net builds the
	/// object through the parameterless constructor and then fills tags 1 to 4.
	/// </summary>
	[ProtoContract]
	public class CalculateTaxes : ICalculateTaxes, ITerminalRequest
	{
		public CalculateTaxes() { }

		public CalculateTaxes(int protocolId, Guid sessionRef, Dictionary<string,string> billingInfo, string productId)
		{
			ProtocolId = protocolId;
			SessionRef = sessionRef;
			BillingInfo = billingInfo;
			ProductId = productId;
		}

		[ProtoMember(1)]
		public int ProtocolId { get; set; }

		[ProtoMember(2)]
		public Guid SessionRef { get; set; }

		/// <summary>
		/// The dictionary reference passed in is stored as is, not copied, so later changes by the
		/// caller are visible in the message until it is serialized.
		/// </summary>
		[ProtoMember(3)]
		public Dictionary<string,string> BillingInfo { get; set; }

		[ProtoMember(4)]
		public string ProductId { get; set; }

		

	}

	/// <summary>
	/// Reply to CalculateTaxes; Status takes tag 1 here, so the response layout is not
	/// interchangeable with the request layout even where the property names match.
	/// </summary>
	[ProtoContract]
	public class CalculateTaxesResponse : ICalculateTaxesResponse
	{



		public CalculateTaxesResponse() { }

		public CalculateTaxesResponse(StatusCode status, 
			int protocolId, 
			Guid sessionRef, 
			long notification, 
		    Dictionary<string, long> taxes)
		{
			Status = status;
			SessionRef = sessionRef;
			ProtocolId = protocolId;
			Notification = notification;
			Taxes = taxes;
			
		}

		[ProtoMember(1)]
		public StatusCode Status { get; set; }
		[ProtoMember(2)]
		public int ProtocolId { get; set; }
		[ProtoMember(3)]
		public Guid SessionRef { get; set; }
		[ProtoMember(4)]
		public long Notification { get; set; }

		/// <summary>
		/// Holds the constructor's dictionary by reference, like BillingInfo on the request; the
		/// class gives no meaning to the long values beyond storing them.
		/// </summary>
		[ProtoMember(5)]
		public Dictionary<string,long> Taxes { get; set; }
		
		
	}

	[ProtoContract]
	public class CreateUserAccountRequest : ICreateUserAccountRequest, ITerminalRequest
	{
		public CreateUserAccountRequest() { }

		/// <summary>
		/// Every argument is stored exactly as given, the password string included; nothing in this
		/// class validates, trims or transforms any of them.
		/// </summary>
		public CreateUserAccountRequest(int protocolId, Guid sessionRef, string email, string password, bool promoConsent, bool privacyConsent)
		{
			ProtocolId = protocolId;
			SessionRef = sessionRef;
			Email = email;
			Password = password;
			PromoConsent = promoConsent;
			PrivacyConsent = privacyConsent;
		}

		[ProtoMember(1)]
		public int ProtocolId { get; set; }

		[ProtoMember(2)]
		public Guid SessionRef { get; set; }

		[ProtoMember(3)]
		public string Email { get; set; }

		[ProtoMember(4)]
		public string Password { get; set; }

		[ProtoMember(5)]
		public bool PromoConsent { get; set; }

		[ProtoMember(6)]
		public bool PrivacyConsent { get; set; }

	}

	[ProtoContract]
	public class CreateUserAccountResponse : ICreateUserAccountResponse
	{



		public CreateUserAccountResponse() { }

		public CreateUserAccountResponse(StatusCode status, int protocolId, Guid sessionRef, long notification)
		{
			Status = status;
			ProtocolId = protocolId;
			SessionRef = sessionRef;
			Notification = notification;
		}

		[ProtoMember(1)]
		public StatusCode Status { get; set; }
		[ProtoMember(2)]
		public int ProtocolId { get; set; }
		[ProtoMember(3)]
		public Guid SessionRef { get; set; }
		[ProtoMember(4)]
		public long Notification { get; set; }
		
	}

	[ProtoContract]
	public class DeleteHistory : IDeleteHistory, ITerminalRequest
	{

		[ProtoMember(1)]
		public int ProtocolId { get; set; }

		[ProtoMember(2)]
		public Guid SessionRef { get; set; }

		/// <summary>
		/// Second identifier besides the session, telling the receiver which version's history is
		/// meant.
		/// </summary>
		[ProtoMember(3)]
		public Guid VersionRef { get; set; }

		public DeleteHistory() { }

		public DeleteHistory(int protocolId, Guid sessionRef, Guid versionRef)
		{
			ProtocolId = protocolId;
			SessionRef = sessionRef;
			VersionRef = versionRef;
		}
	}

	[ProtoContract]
	public class DeleteHistoryResponse : IDeleteHistoryResponse
	{
		public DeleteHistoryResponse() { }

		public DeleteHistoryResponse(StatusCode status, int protocolId, Guid sessionRef, long notification)
		{
			Status = status;
			ProtocolId = protocolId;
			SessionRef = sessionRef;
			Notification = notification;
		}

		[ProtoMember(1)]
		public StatusCode Status { get; set; }
		[ProtoMember(2)]
		public int ProtocolId { get; set; }
		[ProtoMember(3)]
		public Guid SessionRef { get; set; }
		[ProtoMember(4)]
		public long Notification { get; set; }
	}

	[ProtoContract]
	public class DeleteLicence : IDeleteLicence, ITerminalRequest
	{
		public DeleteLicence() { }

		/// <summary>
		/// Int64 and long are the same type, so LicenceId serializes identically to the long fields
		/// elsewhere in this file.
		/// </summary>
		public DeleteLicence(int protocolId, Guid sessionRef, Int64 licenceId)
		{
			ProtocolId = protocolId;
			SessionRef = sessionRef;
			LicenceId = licenceId;	
		}

		[ProtoMember(1)]
		public int ProtocolId { get; set; }
		[ProtoMember(2)]
		public Guid SessionRef { get; set; }
		[ProtoMember(3)]
		public Int64 LicenceId { get; set; }
	}


	[ProtoContract]
	public class DeleteLicenceResponse : IDeleteLicenceResponse
	{
		public DeleteLicenceResponse() { }

		public DeleteLicenceResponse(StatusCode status, int protocolId, Guid sessionRef, long notification)
		{
			Status = status;
			SessionRef = sessionRef;
			ProtocolId = protocolId;
			Notification = notification;
		}

		[ProtoMember(1)]
		public StatusCode Status { get; set; }
		[ProtoMember(2)]
		public int ProtocolId { get; set; }
		[ProtoMember(3)]
		public Guid SessionRef { get; set; }
		[ProtoMember(4)]
		public long Notification { get; set; }
		
	}

	[ProtoContract]
	public class DeleteUserTitle : IDeleteUserTitle, ITerminalRequest
	{
		public DeleteUserTitle() { }

		public DeleteUserTitle(int protocolId, Guid sessionRef, Guid userUploadedTitleRef)
		{
			ProtocolId = protocolId;
			SessionRef = sessionRef;
			UserUploadedTitleRef = userUploadedTitleRef;
		}

		[ProtoMember(1)]
		public int ProtocolId { get; set; }
		[ProtoMember(2)]
		public Guid SessionRef { get; set; }
		[ProtoMember(3)]
		public Guid UserUploadedTitleRef { get; set; }
	}



	/// <summary>
	/// Carries only status, protocol id and session, with no Notification member, unlike most other
	/// responses here.
	/// </summary>
	[ProtoContract]
	public class DeleteUserTitleResponse : IDeleteUserTitleResponse
	{
		public DeleteUserTitleResponse() { }

		/// <summary>
		/// Parameter order here is protocol id, session, status, while other responses take status
		/// first; a positional call copied from another response compiles only if the types line
		/// up, so check the order when editing callers.
		/// </summary>
		public DeleteUserTitleResponse(int protocolId, Guid sessionRef, StatusCode status)
		{
			ProtocolId = protocolId;
			SessionRef = sessionRef;
			Status = status;
		}

		[ProtoMember(1)]
		public StatusCode Status { get; set; }
		[ProtoMember(2)]
		public int ProtocolId { get; set; }
		[ProtoMember(3)]
		public Guid SessionRef { get; set; }
	}

	/// <summary>
	/// Tag 6 is not used by this class and the numbering continues at 7; a new member needs a
	/// number that peers do not already read with another meaning.
	/// </summary>
	[ProtoContract]
	public class ExecuteCreditPurchaseIntent : IExecuteCreditPurchaseIntent, ITerminalRequest
	{
		public ExecuteCreditPurchaseIntent() { }

		public ExecuteCreditPurchaseIntent(int protocolId, 
			Guid sessionRef, 
			string paymentMethod, 
			string paymentIntentId, 
			string creditPackId,
			string transactionId,
			Marketplace market)
		{
			ProtocolId = protocolId;
			SessionRef = sessionRef;
			PaymentMethod = paymentMethod;
			PaymentIntentId = paymentIntentId;
			CreditPackId = creditPackId;
			TransactionId = transactionId;
			Market = market;
		}

		[ProtoMember(1)]
		public int ProtocolId { get; set; }
		[ProtoMember(2)]
		public Guid SessionRef { get; set; }
		[ProtoMember(3)]
		public String PaymentMethod { get; set; }
		[ProtoMember(4)]
		public string PaymentIntentId { get; set; }
		[ProtoMember(5)]
		public string CreditPackId { get; set; }

		[ProtoMember(7)]
		public string TransactionId { get; set; }
		/// <summary>
		/// Marketplace is serialized as an enum value, so reordering or renumbering that enum
		/// changes what the receiver sees.
		/// </summary>
		[ProtoMember(8)]
		public Marketplace Market { get; set; }
	}



	[ProtoContract]
	public class ExecuteCreditPurchaseIntentResponse : IExecuteCreditPurchaseIntentResponse
	{
		public ExecuteCreditPurchaseIntentResponse() { }

		public ExecuteCreditPurchaseIntentResponse(StatusCode status, int protocolId, Guid sessionRef, long notification)
		{
			Status = status;
			SessionRef = sessionRef;
			ProtocolId = protocolId;
			Notification = notification;
		}

		[ProtoMember(1)]
		public StatusCode Status { get; set; }
		[ProtoMember(2)]
		public int ProtocolId { get; set; }
		[ProtoMember(3)]
		public Guid SessionRef { get; set; }
		[ProtoMember(4)]
		public long Notification { get; set; }
	}

	[ProtoContract]
	public class ForgotPasswordRequest : IForgotPasswordRequest, ITerminalRequest
	{
		public ForgotPasswordRequest() { }

		/// <summary>
		/// SessionRef is not set by this constructor and stays at its default unless the caller
		/// assigns it afterwards.
		/// </summary>
		public ForgotPasswordRequest(int protocolId, String email)
		{
			ProtocolId = protocolId;
			Email = email;
		}

		[ProtoMember(1)]
		public int ProtocolId { get; set; }

		[ProtoMember(2)]
		public string Email { get; set; }

		[ProtoMember(3)]
		public Guid SessionRef { get; set; }
	}

	[ProtoContract]
	public class ForgotPasswordResponse : IForgotPasswordResponse
	{
		public ForgotPasswordResponse() { }

		public ForgotPasswordResponse(StatusCode status, int protocolId, Guid sessionRef, long notification)
		{
			Status = status;
			ProtocolId = protocolId;
			SessionRef = sessionRef;
			Notification = notification;
		}

		[ProtoMember(1)]
		public StatusCode Status { get; set; }
		[ProtoMember(2)]
		public int ProtocolId { get; set; }
		[ProtoMember(3)]
		public Guid SessionRef { get; set; }
		[ProtoMember(4)]
		public long Notification { get; set; }
	}

	[ProtoContract]
	public class GetActiveLicences : IGetActiveLicences, ITerminalRequest
	{
		public GetActiveLicences() { }

		public GetActiveLicences(int protocolId, Guid sessionRef)
		{
			ProtocolId = protocolId;
			SessionRef = sessionRef;
		}

		[ProtoMember(1)]
		public int ProtocolId { get; set; }
		[ProtoMember(2)]
		public Guid SessionRef { get; set; }
	}

	[ProtoContract]
	public class GetActiveLicencesResponse : IGetActiveLicencesResponse
	{
		public GetActiveLicencesResponse() { }

		/// <summary>
		/// Chaining to the empty parameterless constructor adds no state; the work is done by the
		/// LicenceTitles setter below.
		/// </summary>
		public GetActiveLicencesResponse(StatusCode status, int protocolId, Guid sessionRef, IEnumerable<ILicenceTitles> licenceTitles)
			: this()
		{
			Status = status;
			SessionRef = sessionRef;
			ProtocolId = protocolId;
			LicenceTitles = licenceTitles;
		}

		[ProtoMember(1)]
		public StatusCode Status { get; set; }
		[ProtoMember(2)]
		public int ProtocolId { get; set; }
		[ProtoMember(3)]
		public Guid SessionRef { get; set; }
		/// <summary>
		/// Interface view over _LicenceTitles, which holds the wire data; the getter returns null
		/// only when the backing list is null, for example after the parameterless constructor with
		/// nothing assigned.
		/// </summary>
		public IEnumerable<ILicenceTitles> LicenceTitles
		{
			get
			{
				if (_LicenceTitles != null)
				{
					return _LicenceTitles.OfType<ILicenceTitles>();
				}
				else return null;
			}
			set
			{
				// Null becomes an empty list; otherwise only elements of the concrete
				// LicenceTitles type are kept, so passing one LicenceTitles plus one other
				// ILicenceTitles implementation stores a list of one.
				if (value == null) _LicenceTitles = new List<LicenceTitles>();
				else _LicenceTitles = value.OfType<LicenceTitles>().ToList();
			}
		}


		/// <summary>
		/// The concrete list is what goes on the wire as tag 4; code that fills it directly
		/// bypasses the filtering in the LicenceTitles setter.
		/// </summary>
		[ProtoMember(4)]
		public List<LicenceTitles> _LicenceTitles { get; set; }
	}


	[ProtoContract]
	public class GetAnnouncementAttachments : IGetAnnouncementAttachments, ITerminalRequest
	{
		public GetAnnouncementAttachments() { }

		/// <summary>
		/// LastAttachmentRequestDate is not taken by this constructor and stays at its default
		/// value unless set separately.
		/// </summary>
		public GetAnnouncementAttachments(int protocolId, Guid sessionRef, Guid announcementRef)
		{
			ProtocolId = protocolId;
			SessionRef = sessionRef;
			AnnouncementRef = announcementRef;
		}
		[ProtoMember(1)]
		public int ProtocolId { get; set; }
		[ProtoMember(2)]
		public Guid SessionRef { get; set; }
		[ProtoMember(3)]
		public Guid AnnouncementRef { get; set; }

		[ProtoMember(4)]
		public DateTime LastAttachmentRequestDate { get; set; }
	}

	[ProtoContract]
	public class GetAnnouncementAttachmentsResponse : IGetAnnouncementAttachmentsResponse
	{
		public GetAnnouncementAttachmentsResponse() { }

		public GetAnnouncementAttachmentsResponse(StatusCode status, int protocolId, Guid sessionRef, long notification, IEnumerable<IAnnouncementAttachment> attachments)
		{
			Status = status;
			SessionRef = sessionRef;
			ProtocolId = protocolId;
			Notification = notification;
			Attachments = attachments;
		}

		[ProtoMember(1)]
		public StatusCode Status { get; set; }
		[ProtoMember(2)]
		public int ProtocolId { get; set; }
		[ProtoMember(3)]
		public Guid SessionRef { get; set; }
		[ProtoMember(4)]
		public long Notification { get; set; }
		/// <summary>
		/// Same wrapper pattern as LicenceTitles: reads cast each stored AnnouncementAttachment to
		/// the interface lazily, and writes replace the backing list.
		/// </summary>
		public IEnumerable<IAnnouncementAttachment> Attachments
		{
			get
			{
				if (_Attachments != null)
				{
					return _Attachments.OfType<IAnnouncementAttachment>();
				}
				else return null;
			}
			set
			{
				// Items that are not the concrete AnnouncementAttachment type are dropped without
				// error, and a null assignment yields an empty list rather than null.
				if (value == null) _Attachments = new List<AnnouncementAttachment>();
				else _Attachments = value.OfType<AnnouncementAttachment>().ToList();
			}
		}

		[ProtoMember(5)]
		public List<AnnouncementAttachment> _Attachments { get; set; }
	}

	[ProtoContract]
	public class GetAnnouncements : IGetAnnouncements, ITerminalRequest
	{
		/// <summary>
		/// The constructor sits above the members here, but that has no effect on serialization;
		/// only the tag numbers matter.
		/// </summary>
		public GetAnnouncements(int protocolId, Guid sessionRef, DateTime serverTimeStamp, Guid publisherRef)
		{
			ProtocolId = protocolId;
			SessionRef = sessionRef;
			ServerTimeStamp = serverTimeStamp;
			PublisherRef = publisherRef;
		}

		[ProtoMember(1)]
		public int ProtocolId { get; set; }
		[ProtoMember(2)]
		public Guid SessionRef { get; set; }
		[ProtoMember(3)]
		public DateTime ServerTimeStamp { get; set; }
		[ProtoMember(4)]
		public Guid PublisherRef { get; set; }

		public GetAnnouncements() { }


	}

	[ProtoContract]
	public class GetAnnouncementScores : IGetAnnouncementScores, ITerminalRequest
	{
		[ProtoMember(1)]
		public int ProtocolId { get; set; }
		[ProtoMember(2)]
		public Guid SessionRef { get; set; }
		[ProtoMember(3)]
		public Guid PublisherRef { get; set; }

		public GetAnnouncementScores() { }

		public GetAnnouncementScores(int protocolId, Guid sessionRef, Guid publisherRef)
		{
			ProtocolId = protocolId;
			SessionRef = sessionRef;
			PublisherRef = publisherRef;
		}
	}

	[ProtoContract]
	public class GetAnnouncementScoresResponse : IGetAnnouncementScoresResponse
	{
		public GetAnnouncementScoresResponse() { }

		/// <summary>
		/// The scores dictionary is stored by reference under the property AnnouncementScores, so
		/// the name in the constructor differs from the property it fills.
		/// </summary>
		public GetAnnouncementScoresResponse(StatusCode status, int protocolId, Guid sessionRef, long notification, Dictionary<Guid, int> scores)
		{
			Status = status;
			SessionRef = sessionRef;
			ProtocolId = protocolId;
			Notification = notification;
			AnnouncementScores = scores;
		}

		[ProtoMember(1)]
		public StatusCode Status { get; set; }
		[ProtoMember(2)]
		public int ProtocolId { get; set; }
		[ProtoMember(3)]
		public Guid SessionRef { get; set; }
		[ProtoMember(4)]
		public long Notification { get; set; }

		[ProtoMember(5)]
		public Dictionary<Guid, int> AnnouncementScores { get; set; }
	}




	[ProtoContract]
	public class GetAnnouncementsResponse : IGetAnnouncementsResponse
	{
		public GetAnnouncementsResponse() { }

		public GetAnnouncementsResponse(StatusCode status, 
			int protocolId, 
			Guid sessionRef, 
			long notification, 
			IEnumerable<IAnnouncement> announcements, 
			IEnumerable<IAnnouncement> rejections,
			IEnumerable<IAnnouncementComment> comments,
			Dictionary<Guid, IEnumerable<ITag>> tags)

		{
			Status = status;
			SessionRef = sessionRef;
			ProtocolId = protocolId;
			Notification = notification;
			Announcements = announcements;
			Rejections = rejections;
			Comments = comments;
			Tags = tags;
		}

		[ProtoMember(1)]
		public StatusCode Status { get; set; }
		[ProtoMember(2)]
		public int ProtocolId { get; set; }
		[ProtoMember(3)]
		public Guid SessionRef { get; set; }
		[ProtoMember(4)]
		public long Notification { get; set; }

		/// <summary>
		/// Wraps _Announcements; each call to the getter returns a new lazy OfType sequence over
		/// the same list, so changes to the list show through to callers still enumerating it.
		/// </summary>
		public IEnumerable<IAnnouncement> Announcements
		{
			get
			{
				if(_Announcements != null)
				{ 
					return _Announcements.OfType<IAnnouncement>(); 
				}
				else return null;
			}
			set
			{
				if (value == null) _Announcements = new List<Announcement>();
				else _Announcements = value.OfType<Announcement>().ToList();
			}
		}

		/// <summary>
		/// Uses the same concrete Announcement type as Announcements but a separate list and tag 6,
		/// so rejected and accepted items never share storage.
		/// </summary>
		public IEnumerable<IAnnouncement> Rejections
		{
			get
			{
				if(_Rejections != null) return _Rejections.OfType<IAnnouncement>();
				else return null;
			}
			set
			{
				if (value == null) _Rejections = new List<Announcement>();
				else _Rejections = value.OfType<Announcement>().ToList();
			}
		}

		/// <summary>
		/// Same filter-on-write pattern for comments; non-AnnouncementComment items are discarded
		/// when assigned.
		/// </summary>
		public IEnumerable<IAnnouncementComment> Comments
		{
			get
			{
				if(_Comments != null)
				{
					return _Comments.OfType<IAnnouncementComment>();
				}
				else return null;
			}
			set
			{
				if (value == null) _Comments = new List<AnnouncementComment>();
				else _Comments = value.OfType<AnnouncementComment>().ToList();
			}
		}

		/// <summary>
		/// Per-announcement tag lists, keyed by Guid; unlike the list wrappers, the getter rebuilds
		/// a fresh dictionary on every call, so adding or removing keys in the returned dictionary
		/// does not change _Tags.
		/// </summary>
		public Dictionary<Guid, IEnumerable<ITag>> Tags
		{
			get
			{
				// Each returned value is a lazy OfType view over the stored List<Tag>, so the keys
				// are copied but the lists behind the values are still shared.
				if(_Tags !=null) return _Tags.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.OfType<ITag>());
				else return null;
			}
			set
			{
				// Null stays null here, unlike the list wrappers above which turn null into an
				// empty list; on assignment every entry value must be non-null, because OfType
				// throws on a null source.
				if(value == null) _Tags = null;
				else _Tags = value.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.OfType<Tag>().ToList());
			}
		}

		[ProtoMember(5)]
		public List<Announcement> _Announcements { get; set; }

		[ProtoMember(6)]
		public List<Announcement> _Rejections { get; set; }

		[ProtoMember(7)]
		public List<AnnouncementComment> _Comments { get; set; }

		/// <summary>
		/// Serialized as a map from Guid to a list of Tag, which is why the interface-typed Tags
		/// property has to convert in both directions.
		/// </summary>
		[ProtoMember(8)]
		public Dictionary<Guid,List<Tag>> _Tags { get; set; }
	}

	/// <summary>
	/// Carries only a protocol id, with no session reference member.
	/// </summary>
	[ProtoContract]
	public class GetChatModelsRequest : IGetChatModelsRequest, ITerminalRequest
	{
		[ProtoMember(1)]
		public int ProtocolId { get; set; }

		public GetChatModelsRequest() { }

		public GetChatModelsRequest(int protocolId)
		{
			ProtocolId = protocolId;
		}
	}

	/// <summary>
	/// Has neither ProtocolId nor SessionRef, so a receiver cannot match this reply to a session by
	/// its own fields.
	/// </summary>
	[ProtoContract]
	public class GetChatModelsResponse : IGetChatModelsResponse
	{
		[ProtoMember(1)]
		public StatusCode Status { get; set; }

		[ProtoMember(2)]
		public List<ChatModel> _ChatModels { get; set; }

		/// <summary>
		/// Read-only and unfiltered: returns the stored list itself through covariance, so null
		/// comes back as null and a caller who casts back to List&lt;ChatModel&gt; can mutate the
		/// message.
		/// </summary>
		public IEnumerable<IChatModel> ChatModels
		{
			get
			{
				return _ChatModels;
			}
		}

		public GetChatModelsResponse() { }

		/// <summary>
		/// The list passed in is stored without copying or null replacement, unlike the
		/// setter-based wrappers above.
		/// </summary>
		public GetChatModelsResponse(StatusCode status, List<ChatModel> ChatModels)
		{
			Status = status;
			_ChatModels = ChatModels;
		}
	}

	[ProtoContract]
	public class GetChatTitlesRequest : IGetChatTitlesRequest, ITerminalRequest
	{
		[ProtoMember(1)]
		public int ProtocolId { get; set; }


		public GetChatTitlesRequest() { }

		public GetChatTitlesRequest(int protocolId)
		{
			ProtocolId = protocolId;
		}
	}

	[ProtoContract]
	public class GetChatTitlesResponse : IGetChatTitlesResponse
	{
		[ProtoMember(1)]
		public StatusCode Status { get; set; }

		/// <summary>
		/// Tag 2 holds the concrete ChatTitle list; ChatTitles below only exposes it and is not
		/// serialized.
		/// </summary>
		[ProtoMember(2)]
		public List<ChatTitle> _chatTitles { get; set; }

		/// <summary>
		/// Returns the backing list directly, null included, with no OfType filtering and no
		/// setter.
		/// </summary>
		public IEnumerable<IChatTitle> ChatTitles { get => _chatTitles; }

		public GetChatTitlesResponse() { }

		/// <summary>
		/// Stores the caller's list reference; changes the caller makes to that list before
		/// serialization end up on the wire.
		/// </summary>
		public GetChatTitlesResponse(StatusCode status, List<ChatTitle> chatTitles)
		{
			Status = status;
			_chatTitles = chatTitles;
		}
	}



}
