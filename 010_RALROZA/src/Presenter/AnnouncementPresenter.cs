/*
 * Pulls announcements for one publisher from the sync manager, mirrors them into local
 * configuration storage, and then serves reads and user actions from that store.
 * DownloadNewAnnouncements drives the sync. It downloads, stamps each announcement with the
 * publisher, saves announcements, tags and comments, removes rejections, refreshes scores and
 * requests attachments per announcement. SaveComment and MarkAnnouncementAsRead call the sync
 * manager before touching the store, while SubmitRating checks the store first. The remaining read
 * methods query configuration only.
 */
using Common.Announcement;
using Common.Communication;
using Communication;
using RALROZA;
using RALROZA.Common;
using RALROZA.Communication;
using static RALROZA.Interfaces.Service;
using RALROZA.Model.Interfaces.Configuration;
using RALROZA.Utility.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Presenter
{
    public class AnnouncementPresenter
    {
        IConfiguration configuration;
        ISyncManager syncManager;

        public AnnouncementPresenter(IConfiguration config, ISyncManager sync)
        {
            this.configuration = config;
            this.syncManager = sync;
        }

        /// <summary>
        /// Returns the downloaded announcements that configuration selects for notification. The
        /// download goes through the syncManager parameter, not the field. Failures produce
        /// different results: a null response gives an empty list, a non-success status gives null,
        /// and any exception along the way is logged and gives an empty list. Callers must
        /// therefore handle both null and empty.
        /// </summary>
        public IEnumerable<IAnnouncement> DownloadNewAnnouncements(ISyncManager syncManager, Guid publisher)
        {
            try
            {
                // The last announcement-sync time from configuration sets the window, so only
                // announcements the server reports after it come back for this publisher; a
                // publisher with none stored yet is synced from the start.
                DateTime lastSync = configuration.GetAllAnnouncements(publisher).Any() ? configuration.GetLastAnnouncementSync() : DateTime.MinValue;
                IGetAnnouncementsResponse response = syncManager.DownloadAnnouncements(lastSync, publisher);

                if (response == null)
                {
                    Log.Error($"Could not download announcements. Response was null.");
                    return new List<IAnnouncement>();
                }

                // Null collections become empty lists, so the loops and the rejection removal
                // below run without null checks.
                if (response.Announcements == null) response.Announcements = new List<IAnnouncement>();
                if (response.Rejections == null) response.Rejections = new List<IAnnouncement>();

                if (response.Status != RALROZA.Common.StatusCode.Success)
                {
                    Log.Error($"Could not download announcements. Comm status was {response.Status}");
                    return null;
                }
                // This runs before SaveAnnouncements, so configuration picks what to notify while
                // the store still holds its state from before this batch.
                IEnumerable<IAnnouncement> notify = GetAnnouncementsToNotify(response.Announcements);
                // The loop casts each item to the concrete RALROZA.Model.Announcement to set
                // PublisherRef. Any other implementation throws InvalidCastException, which the
                // outer catch turns into an empty result before anything is saved.
                foreach (RALROZA.Model.Announcement announcement in response.Announcements)
                {
                    announcement.PublisherRef = publisher;
                }
                configuration.SaveAnnouncements(response.Announcements);
                // Stamps the parse time as the current UTC time in round-trip ("o") format.
                configuration.UpdateAnnouncementConfig(AnnouncementConfigKey.LastParsedDate, DateTime.UtcNow.ToString("o"));

                // Remove rejected announcements
                configuration.RemoveRejectedAnnouncements(response.Rejections);

                // Save tags
                if (response.Tags != null)
                {
                    configuration.SaveTags(response.Tags);
                }

                if (response.Comments != null)
                {
                    configuration.SaveComments(response.Comments);
                    // All comments are saved first, then those whose CommentState equals 2 are
                    // handed to RemoveRejectedComments.
                    configuration.RemoveRejectedComments(response.Comments.Where(c => c.CommentState == 2));
                }

                // FetchScores throws on a non-success status; that failure is logged here so the
                // attachment downloads and notifications still go ahead.
                try
                {
                    FetchScores(publisher);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }

                // Each announcement gets its own attachment request. DownloadAttachments catches
                // its own failures, so one failing announcement stops neither the rest nor the
                // return of notify.
                foreach (IAnnouncement announcement in response.Announcements)
                {
                    DownloadAttachments(announcement.TableGuid);
                }

                return notify;
            }
            catch (Exception e)
            {
                Log.Error(e);
                return new List<IAnnouncement>();
            }
        }

        public IEnumerable<IAnnouncement> GetAnnouncementsToNotify(IEnumerable<IAnnouncement> announcements)
        {
            return configuration.GetAnnouncementsToNotify(announcements);
        }

        public IEnumerable<Interfaces.Model.Announcement.IAnnouncementViewModel> GetAllAnnouncements(Guid publisherRef)
        {
            // ToList materializes the stored announcements, then OfType keeps only
            // AnnouncementViewModel instances, dropping any other IAnnouncement implementation
            // without throwing.
            return configuration.GetAllAnnouncements(publisherRef).ToList().OfType<Model.Announcement.AnnouncementViewModel>();
        }

        public IEnumerable<IAnnouncementComment> GetComments(long announcementId)
        {
            return configuration.GetAnnouncementComments(announcementId).ToList().OfType<IAnnouncementComment>();
        }

        /// <summary>
        /// Stores the comment object from the server's response, not the raw text passed in.
        /// </summary>
        public void SaveComment(string comment, long announcementId)
        {
            var response = syncManager.SaveComment(comment, announcementId);
            configuration.SaveComment(response.Comment);
        }

        /// <summary>
        /// When configuration's SubmitAnnouncementRating returns false, this returns false without
        /// contacting the server. Otherwise the rating goes to the server, the local score for that
        /// announcement and publisher is updated, and true is returned.
        /// </summary>
        public bool SubmitRating(short rating, Guid announcementRef, string userUID, Guid publisherRef)
        {
            if (!configuration.SubmitAnnouncementRating(userUID, announcementRef)) return false;
            syncManager.SubmitAnnouncementRating(rating, announcementRef);
            configuration.UpdateAnnouncementScore(rating, announcementRef, publisherRef);
            return true;
        }

        public IEnumerable<IAnnouncementAttachment> GetAttachments(Guid announcementRef)
        {
            return configuration.GetAttachments(announcementRef);
        }
        
        /// <summary>
        /// Unlike DownloadAttachments, this throws on a non-success status rather than logging. A
        /// null score map is saved as an empty dictionary, so SaveScores always receives a non-null
        /// map.
        /// </summary>
        public void FetchScores(Guid publisherRef)
        {
            IGetAnnouncementScoresResponse response = syncManager.FetchAnnouncementScores(publisherRef);

            if (response.Status != RALROZA.Common.StatusCode.Success)
            {
                throw new Exception($"Could not download scores. Comm status was {response.Status}");
            }

            if (response.AnnouncementScores == null)
            {
                response.AnnouncementScores = new Dictionary<Guid, int>();
            }
            configuration.SaveScores(response.AnnouncementScores, publisherRef);
        }

        public void DownloadAttachments(Guid announcementRef)
        {
            try
            {
                IGetAnnouncementAttachmentsResponse response = syncManager.DownloadAnnouncementAttachments(announcementRef);

                if (response.Status != RALROZA.Common.StatusCode.Success)
                {
                    throw new Exception($"Could not download attachments. Comm status was {response.Status}");
                }

                if (response.Attachments == null)
                {
                    response.Attachments = new List<IAnnouncementAttachment>();
                }
                configuration.SaveAttachments(response.Attachments, announcementRef);
            }
            catch (Exception e)
            {
                Log.Warn("Could not fetch announcement attachments.", e);
            }
        }

        /// <summary>
        /// The read receipt is uploaded before the local flag is set. If the upload throws, the
        /// announcement stays unread locally and the error is only logged.
        /// </summary>
        public void MarkAnnouncementAsRead(Guid announcementRef)
        {
            try
            {
                syncManager.UploadAnnouncementReadReceipt(announcementRef);
                configuration.MarkAnnouncementAsRead(announcementRef);
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
        }

        public IAnnouncementAttachment GetAttachment(Guid attachmentRef)
        {
            return configuration.GetAttachment(attachmentRef);
        }
    }
}
