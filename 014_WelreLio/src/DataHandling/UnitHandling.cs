/*
 * Applies display configuration for a brain and its meetings: colours, font, wallpaper alignment
 * and notes style become Setting records, a configuration stream is kept as a brain attachment,
 * and meeting colours are set or cleared. Each setting write goes through UpdatePlexSetting, which
 * finds or creates the Setting in the caller's list, brackets the edit with the unit's
 * ChangeTracker, persists it through the Repository and forces a sync for synchable keys.
 * UpdateMeetingColor follows the same begin-change, update, force-sync, end-change order for a
 * meeting thought. ClearMeetingSettings drives UpdateMeetingColor twice per meeting and removes
 * attachment-based configuration. The read methods open a database for the request and build
 * responses from its Setting table.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio.Drawing;
using WelreLio.DataHandling.Data;
using WelreLio.DataHandling.Database;
using WelreLio.DataHandling.Responses;
using WelreLio.DataHandling.Utility;
using WelreLio.Shared;
using WelreLio.Shared.Logging;

namespace WelreLio.DataHandling
{
    public partial class UnitHandling
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeText(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Applies a Plex configuration to the settings and stores, replaces or removes its configuration file.
        /// </summary>
        /// <param name="thisUnit">The unit context for the update.</param>
        /// <param name="plexSettingList">The list of Plex settings to update.</param>
        /// <param name="plexConfig">Plex configuration settings.</param>
        /// <param name="configStream">An optional file stream holding the configuration.</param>
        /// <returns>The result of the update operation.</returns>
        public PlexSettingsHandlingMessage UpdatePlexSettingsFromConfig(
            Unit thisUnit, List<Setting> plexSettingList,
            PlexConfig plexConfig, FileStream configStream)
        {
            thisUnit.LogMessage(DecodeText(";\u001B\u0018ì¤ÂýëäßÕÒ¬\u009D¸²³\u0080", "Â£DÃ\u0094\u008A"), Array.Empty<string>());

            // Update or create settings
            foreach (var colorEntry in plexConfig.ColorDict)
            {
                // Each ColorDict key is used directly as a BrainSettingKey, and the colour is
                // stored as the decimal text of its ToArgb value.
                UpdatePlexSetting(
                    thisUnit, plexSettingList,
                    colorEntry.Key, colorEntry.Value.ToArgb().ToString());
            }

            // The messages these calls return are not inspected; the method's own result is
            // Success either way.
            UpdatePlexSetting(thisUnit, plexSettingList,
                BrainSettingKey.Plex_Font_Name, plexConfig.FontName);
            UpdatePlexSetting(thisUnit, plexSettingList,
                BrainSettingKey.WallpaperImageLocation, plexConfig.WallpaperAlignment.ToString());
            UpdatePlexSetting(thisUnit, plexSettingList,
                BrainSettingKey.Markdown_Notes_Style, plexConfig.MarkdownNotesStyle);

            // A brain-level configuration file is recognised by its fixed Location,
            // PlexConfigLocation; the result is null when none is stored.
            var existingPlexAttachment = GetAttachments(thisUnit.Session, thisUnit.BrainId, Attachment.AttachmentOwner.Brain)
                .Data.Attachments.FirstOrDefault(attachment => attachment.Location == Attachment.PlexConfigLocation);

            // Four cases: stream and no attachment adds one, stream and an attachment replaces its
            // content, no stream with an attachment deletes it, and neither does nothing.
            if (configStream != null)
            {
                if (existingPlexAttachment == null)
                {
                    // PlexConfigLocation serves as both name and location, the brain id as both
                    // ids, and the size is taken from the stream's length.
                    Attachment attachment = new(thisUnit.BrainId, thisUnit.BrainId, Attachment.AttachmentOwner.Brain,
                        Attachment.PlexConfigLocation, Attachment.PlexConfigLocation,
                        configStream.Length, DateTime.UtcNow, AttachmentFormat.Normal, 0d);

                    AddAttachment(thisUnit, attachment,
                        true, configStream, false, "");
                }
                else
                {
                    UpdatePlexConfigFile(thisUnit, configStream);
                }
            }
            else if (existingPlexAttachment != null)
            {
                DeleteAttachment(thisUnit, existingPlexAttachment.Id, true);
            }
            return PlexSettingsHandlingMessage.Success(null);
        }

        /// <summary>
        /// Upserts one setting. Setting ids derive from brain id and key, so the lookup is by id,
        /// and a new setting is appended to the caller's list so later calls with the same list
        /// update it instead of inserting again.
        /// </summary>
        public PlexSettingsHandlingMessage UpdatePlexSetting(
            Unit thisUnit,
            List<Setting> plexSettingList,
            BrainSettingKey key,
            string value)
        {
            if (!thisUnit.Session.IsAuthorized)
            {
                return ResponseFactory<PlexSettingsHandlingMessage>.NotAuthorized();
            }

            Guid settingId =
                 Setting.GetId(thisUnit.BrainId, key);

            // SingleOrDefault throws if the list holds two settings with the same id, so the list
            // must keep ids unique.
            Setting? handlePlexSetting = plexSettingList.SingleOrDefault(setting => setting.Id == settingId);

            bool isNew = handlePlexSetting == null;


            if (handlePlexSetting == null)
            {
                handlePlexSetting = Setting.
                    Create(thisUnit.BrainId, key);

                plexSettingList.Add(handlePlexSetting);
            }

            thisUnit.LogMessage(DecodeText("", ""), Array.Empty<string>());
            // Clears the tracker's affected ids so the change recorded next concerns only this
            // setting.
            thisUnit.ChangeTracker.AffectedIds.Reset();

            // Captured before any assignment so ForceSync receives the previous value; for a new
            // setting it is whatever Setting.Create left.
            string originalValue = handlePlexSetting.Value;

            if (isNew)
            {
                thisUnit.ChangeTracker.BeginChange(handlePlexSetting, DbActionType.Delete);
            }
            else
            {
                thisUnit.ChangeTracker.BeginChange(handlePlexSetting, DbActionType.Update);
            }

            // An identical value leaves the timestamp and both sync ids untouched, yet the setting
            // is still written and synced below.
            if (value != handlePlexSetting.Value)
            {
                handlePlexSetting.Value = value;
                handlePlexSetting.ModificationDateTime = DateTime.UtcNow;
                handlePlexSetting.SyncReceivedId = null;
                handlePlexSetting.SyncSentId = null;
            }

            if (isNew)
            {
                // EndChange follows the mutation, pairing the BeginChange above so the tracker
                // sees the states before and after.
                thisUnit.ChangeTracker.EndChange(handlePlexSetting, DbActionType.Insert);
            }
            else
            {
                thisUnit.ChangeTracker.EndChange(handlePlexSetting, DbActionType.Update);
            }

            if (isNew)
            {
                thisUnit.Repository.Insert(handlePlexSetting);
            }
            else
            {
                // forceSync is false here because syncing is done explicitly by the ForceSync call
                // below, and only for synchable keys.
                thisUnit.Repository.Update(handlePlexSetting, forceSync: false, logEffect: false);
            }

            if (IsBrainSettingSynchable(key))
            {
                // The sync code distinguishes a new setting from an updated one, and both old and
                // new values travel with it.
                ForceSync(thisUnit, (HasSyncableId)handlePlexSetting,
                    isNew ? SyncPackage.ForcedSyncCode.ForceSync_BrainSetting_New : SyncPackage.ForcedSyncCode.ForceSync_BrainSetting_Updated, originalValue, value);
            }


            thisUnit.BrainSettings.BeginCheckForChanges();

            // These four keys also bump the ThumbnailDate setting to the current UTC time.
            if (key == BrainSettingKey.Plex_Color_BackgroundCenter || key == BrainSettingKey.Plex_Color_BackgroundTopBottom
|| key == BrainSettingKey.Plex_Color_ThoughtText || key == BrainSettingKey.Plex_Font_Name)
            {
                UpdateBackgroundRefreshDate(thisUnit);
            }
            // A Visibility change makes the brain settings re-evaluate fast working mode.
            if (key == BrainSettingKey.Visibility)
            {
                thisUnit.BrainSettings.CheckForFastWorkingMode();
            }
            return PlexSettingsHandlingMessage.Success(null);
        }

        private void UpdateBackgroundRefreshDate(Unit thisUnit)
        {
            // The date is stored as SQL-formatted text of the current UTC time.
            UpdatePlexSetting(thisUnit, BrainSettingKey.ThumbnailDate, UtilityShared.GetSQLDateTime(DateTime.UtcNow));
        }


        /// <summary>
        /// The response is built inside the using block, while the database is still open, from the
        /// settings matching the request's MeetingId.
        /// </summary>
        public PlexMeetingSettingsResponse GetPlexMeetingSettings(MeetingSettingsRequest request)
        {
            if (!request.IsAuthorized)
            {
                return ResponseFactory<PlexMeetingSettingsResponse>.NotAuthorized();
            }

            using (BrainDatabase database = _xx_x_x__x___xx_____x_x.GetDatabase(request))
            {
                return PlexMeetingSettingsResponse.FromSettings(
                    SettingQueries.ForMeeting(database.GetTable<Setting>(), request.MeetingId));
            }
        }

        public PlexSettingsResponse GetPlexSettings(MeetingSettingsRequest request)
        {
            if (!request.IsAuthorized)
            {
                return ResponseFactory<PlexSettingsResponse>.NotAuthorized();
            }

            using (BrainDatabase database = _xx_x_x__x___xx_____x_x.GetDatabase(request))
            {
                // Unlike the meeting variant, the whole Setting table is passed without a meeting
                // filter.
                return PlexSettingsResponse.FromSettings(database.GetTable<Setting>());
            }
        }




        /// <summary>
        /// Sets the global or the specific colour of a meeting and syncs the change.
        /// </summary>
        /// <param name="thisUnit">The unit context.</param>
        /// <param name="meetingId">The ID of the meeting.</param>
        /// <param name="color">The new colour, or null to clear it.</param>
        /// <param name="isGlobalUpdate">Whether to update the global colour.</param>
        /// <returns>The updated meeting thought.</returns>
        public ThoughtResponse UpdateMeetingColor(Unit thisUnit, Guid meetingId,
            BrainColor? color, bool isGlobalUpdate)
        {
            if (!thisUnit.Session.IsAuthorized)
            {
                return ResponseFactory<ThoughtResponse>.NotAuthorized();
            }

            // A failed lookup is returned unchanged to the caller.
            ThoughtResponse response = GetThought(thisUnit, meetingId);

            if (!response.IsSuccess())
            {
                return response;
            }

            Thought meeting = response.Thought;


            if (isGlobalUpdate)
            {
                thisUnit.LogMessage(DecodeText("tt~xpwns:ÜøàèÚàÅÖ¿¹Ä?0:6>ì¹áâÄøé´¨§Å", "ÝÓ\u007Fé\u0089}"), new string[] { meeting.Name });
            }
            else
            {
                thisUnit.LogMessage(DecodeText("¥\u0099\u009Ai#G~V}XXK\"$'\u0018\0\u000B\u0004\u0011\u000FëþüýãÈÂÚÎ", "YìÆãCÈÕG\u0094!\u000F°`"), new string[] { meeting.Name });
            }

            // The meeting's sync id is registered as affected before the change begins.
            thisUnit.ChangeTracker.AffectedIds.Register(GuidHelper.ToSyncId(meeting.Id));

            thisUnit.ChangeTracker.BeginChange(meeting, DbActionType.Update);

            string preValue;

            // The old colour is kept as text before being overwritten, for the ForceSync call; a
            // null color clears the chosen colour.
            if (isGlobalUpdate)
            {
                preValue = ColorToString(meeting.GlobalMeetingColor);
                meeting.GlobalMeetingColor = color;
            }
            else
            {
                preValue = ColorToString(meeting.MeetingColor);
                meeting.MeetingColor = color;
            }

            try
            {
                // Unlike settings, meetings are updated with forceSync true and are additionally
                // force-synced with a colour-specific code.
                thisUnit.Repository.Update(meeting, forceSync: true, logEffect: false);


                ForceSync(thisUnit, (HasSyncableId)meeting,
                      isGlobalUpdate ? SyncPackage.ForcedSyncCode.ForceSync_MeetingGlobalColor : SyncPackage.ForcedSyncCode.ForceSync_MeetingColor, preValue, ColorToString(color));
                // EndChange and the meeting refresh are reached only if the update and sync did
                // not throw.
                thisUnit.ChangeTracker.EndChange(meeting, DbActionType.Update);

                // Refreshes the brain settings' view of just this meeting.
                thisUnit.BrainSettings.RefreshMeetings(new Guid[] { meetingId });

                return ThoughtResponse.FromThought(meeting);
            }
            catch (Exception ex)
            {
                // Any exception is logged; with a debugger attached it is rethrown, otherwise
                // control falls through to the Failed response.
                __xx_x_xxx_xxx___xx_x__x.LogError(LogFormatter.Format(DecodeText(",n\u0018", ""), new object[] { ex }), 1354);
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }
            // Reached only after a caught exception, returning Failed with a null message list.
            return ResponseFactory<ThoughtResponse>.Failed((List<string>)null);
        }




        /// <summary>
        /// Clears the meeting colours and Plex configuration of the given meetings.
        /// </summary>
        /// <param name="thisUnit">The unit context.</param>
        /// <param name="meetingIds">The IDs of the meetings.</param>
        /// <returns>The result of the operation.</returns>
        public PlexSettingsHandlingMessage ClearMeetingSettings(Unit thisUnit, List<Guid> meetingIds)
        {
            // Several meetings get one general log entry; otherwise the single meeting's name is
            // logged.
            if (meetingIds.Count > 1)
            {
                thisUnit.LogMessage(DecodeText("äÖÛ©ã\u0097·\u0087\u0088\u0082¤\u009BjhwoKF^~P-)!3\u0015\t\r\u001A\u0018ÔùýéÅÕÚÜÙ°", "\u0001\u0015¶äÂ"), Array.Empty<string>());
            }
            else
            {
                var firstMeeting = GetMeetingThought(thisUnit.Session, meetingIds.FirstOrDefault()).Thought;

                thisUnit.LogMessage(DecodeText("Vduw1eAQZ0\0>?;\u0017\u0005\u0007\u001BãäêÆïËÛ×Ë´®«¦", "\u0010?ÆìÅ\u001BÁ¾M~\u0093$"), new string[] { firstMeeting.Name });

            }

            foreach (var id in meetingIds)
            {
                var meeting = GetMeetingThought(thisUnit.Session, id).Thought;

                // Both the global and the meeting-specific colours are cleared; each call does its
                // own tracking, persisting and sync.
                UpdateMeetingColor(thisUnit, meeting.Id, null, true);
                UpdateMeetingColor(thisUnit, meeting.Id, null, false);

                // An empty string is passed as the meeting's Plex setting value.
                SetPlexMeetingSetting(thisUnit, meeting.Id, "");

                // Only meetings whose configuration came from an attachment have one to delete; it
                // is found among ThoughtAdditional attachments by Type, not by Location as at
                // brain level.
                if (meeting.Properties.PlexConfigSource == PlexConfigSource.Attachment)
                {
                    Attachment plexAttachment = GetAttachments(thisUnit.Session,
                         meeting.Id,
                         Attachment.AttachmentOwner.ThoughtAdditional).Data.Attachments.Find(attachment => attachment.Type == AttachmentFormat.PlexConfig);

                    DeleteAttachment(thisUnit, plexAttachment.Id, true);
                }
            }
            // Success is reported once every listed meeting has been processed.
            return PlexSettingsHandlingMessage.Success(null);
        }
    }

}
