/*
 * Declares, as an abstract class, the set of operations a client uses to read and change a stored
 * brain: thoughts, links, notes, attachments, pins, tags and types, reports, undo history,
 * calendar events, custom fields and settings. No member has a body, so each concrete connector
 * subclass decides how a call is carried out, and callers rely only on the signatures and response
 * types. The usings rename several types: Color means ArgbColor, NoteType means NoteFormat and
 * ModificationLog means Modification. NotesResponse, LinkListResponse and
 * CalendarEventListResponse stand for NoteResponse, LinksResponse and CalendarEventsResponse. Some
 * calls pair up, where one call's result type is another call's input, as with clipboard bundles
 * and find-and-replace previews.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Model;
using static WelreLio.Core.Model.Attachment;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Response;
using WelreLio.Core.Undo;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio.Collections;
using Color = WelreLio.Graphics.ArgbColor;
using NoteType = WelreLio.Core.Model.NoteFormat;
using ModificationLog = WelreLio.Core.Model.Modification;
using NotesResponse = WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.NoteResponse;
using LinkListResponse = WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.LinksResponse;
using CalendarEventListResponse = WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.CalendarEventsResponse;

namespace WelreLio.Client.Connectors
{
    /// <summary>
    /// Every operation on a stored brain takes welrelio's Guid first, and most report their outcome
    /// through a typed response instead of throwing. The exceptions are NeedsSearchTokensRebuilt,
    /// RebuildSearchTokens, ChangeWallpaper, ChangeBrainIcon and ChangeThoughtIcon, which return
    /// bool or void.
    /// </summary>
    public abstract class BrainLogicConnector
    {
        public abstract BasicResponse InitializeNewBrain(Guid brainId, string name);
        public abstract bool NeedsSearchTokensRebuilt(Guid brainId);
        /// <summary>
        /// The brain parameter is named id here rather than brainId. statusCallback has the shape
        /// Action&lt;int, int, string&gt;, so an implementation can report two integers and a text
        /// message while it runs. NeedsSearchTokensRebuilt answers for the same brain with a plain
        /// bool.
        /// </summary>
        public abstract void RebuildSearchTokens(Guid id, Action<int, int, string> statusCallback);
        public abstract BasicResponse SetBrainName(Guid brainId, string name);
        public abstract BasicResponse SetHomeThought(Guid brainId, Guid homeId);
        /// <summary>
        /// The four bool flags are positional and independent: siblings, forgotten thoughts,
        /// private-thought exclusion and parent-type validation, in that order. Swapping any two
        /// still compiles, so callers must keep this order.
        /// </summary>
        public abstract ThoughtGraphResponse GetThoughtGraph(Guid brainId, Guid thoughtId, bool includeSiblings, bool includeForgottenThoughts, bool shouldExcludePrivateThoughts, bool shouldValidateVisibleParentTypes);
        /// <summary>
        /// The three flags choose which relations are followed. The result is a HashSet, so an id
        /// reached through more than one relation appears only once.
        /// </summary>
        public abstract GenericResponse<HashSet<Guid>> GetRelatedThoughtIds(Guid brainId, Guid thoughtId, bool child, bool parent, bool jump);
        public abstract NotesResponse GetNotes(Guid brainId, Guid sourceId, EntityType sourceType);
        public abstract AttachmentsResponse GetTopLevelAttachments(Guid brainId, Guid sourceId, EntityType sourceType);
        public abstract AttachmentsResponse GetAllAttachments(Guid brainId, Guid sourceId, EntityType sourceType);
        public abstract BasicResponse SaveNotes(Guid brainId, Guid sourceId, EntityType sourceType, string notes, NoteType noteType);
        /// <summary>
        /// sourceThoughtId and thoughtTypeId are nullable, so a thought can be requested with
        /// neither a source nor a type. linkDirection goes with the source. The result is a
        /// ThoughtListResponse rather than a single ThoughtResponse.
        /// </summary>
        public abstract ThoughtListResponse CreateThought(Guid targetBrainId, string name, LinkRelation linkDirection, ThoughtKind thoughtKind, Guid? sourceThoughtId, Guid? thoughtTypeId, bool autoCapitalize, bool processForMultiplesAndLabels);
        public abstract BasicResponse ForgetThoughts(Guid brainId, List<Guid> thoughtIds);
        /// <summary>
        /// The primary thought is passed apart from thoughtIds. PrimaryLinkTypeId maps Guid to
        /// Guid. convertHtmlToMarkdownFunc is a caller-supplied function from a Guid to a string,
        /// so the conversion logic stays with the caller and not with the connector.
        /// </summary>
        public abstract ThoughtListResponse MergeSelectedThoughts(Guid brainId, List<Guid> thoughtIds, Guid primaryThoughtId, Dictionary<Guid, Guid> PrimaryLinkTypeId, Func<Guid, string> convertHtmlToMarkdownFunc);
        public abstract GenericResponse<string> GetHistoricalName(Guid brainId, Guid entityId, DateTime dateTime);
        public abstract GenericResponse<DateTime?> GetLatestRelatedModificationDateTime(Guid brainId, Guid entityId);
        public abstract ThoughtResponse GetThought(Guid brainId, Guid thoughtId);
        /// <summary>
        /// Color is the ArgbColor alias and the parameter is nullable, so a call may pass no color
        /// at all. isForegroundColor selects which of the thought's two colors the value applies
        /// to. SetLinkColor takes the same nullable form without that flag.
        /// </summary>
        public abstract ThoughtResponse SetThoughtColor(Guid brainId, Guid thoughtId, Color? color, bool isForegroundColor);
        public abstract BasicResponse ClearInheritableProperties(Guid brainId, List<Guid> thoughtIdList);
        public abstract BasicResponse SetThoughtACType(Guid brainId, List<Guid> thoughtIds, Int32 acType);
        public abstract ThoughtResponse SetThoughtName(Guid brainId, Guid thoughtId, string newName);
        public abstract ThoughtResponse SetThoughtKind(Guid brainId, Guid thoughtId, ThoughtKind kind);
        public abstract ThoughtResponse SetThoughtLabel(Guid brainId, Guid thoughtId, string label);
        public abstract ThoughtResponse SetThoughtActivated(Guid brainId, Guid thoughtId, DateTime activated);
        public abstract ThoughtListResponse GetThoughts(Guid brainId, HashSet<Guid> guids, bool includeForgotten);
        /// <summary>
        /// The report queries below share a parameter tail: reportId, a window from startTime to
        /// endModTime read through timeFilterType, maxResult, sorting, an access type, a text
        /// searchFilter and thoughtsWithEventsInRange. Only this query also takes a list of
        /// selected types plus separate include and exclude tag lists.
        /// </summary>
        public abstract ReportResultResponse GetThoughtsByFilter(Guid brainId, Guid reportId, List<Guid> selectedTypes, List<Guid> tags, List<Guid> excludeTags, DateTime startTime, DateTime endModTime, ReportTimeFilterType timeFilterType, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter, HashSet<Guid> thoughtsWithEventsInRange);
        public abstract ReportResultResponse GetThoughtTypesByFilter(Guid brainId, Guid reportId, DateTime startTime, DateTime endModTime, ReportTimeFilterType timeFilterType, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter, HashSet<Guid> thoughtsWithEventsInRange);
        public abstract ReportResultResponse GetThoughtTagsByFilter(Guid brainId, Guid reportId, DateTime startTime, DateTime endModTime, ReportTimeFilterType timeFilterType, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter, HashSet<Guid> thoughtsWithEventsInRange);
        public abstract ReportResultResponse GetForgottenThoughtsByFilter(Guid brainId, Guid reportId, DateTime startTime, DateTime endModTime, ReportTimeFilterType timeFilterType, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter, HashSet<Guid> thoughtsWithEventsInRange);
        public abstract ReportResultResponse GetThoughtsByAttachments(Guid brainId, Guid reportId, AttachmentFilterType attachmentsFilter, string query, int minLength, DateTime startTime, DateTime endModTime, ReportTimeFilterType timeFilterType, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter, HashSet<Guid> thoughtsWithEventsInRange);
        public abstract ReportResultResponse GetParentlessThoughtsByFilter(Guid brainId, Guid reportId, DateTime startTime, DateTime endModTime, ReportTimeFilterType timeFilterType, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter, HashSet<Guid> thoughtsWithEventsInRange);
        /// <summary>
        /// Duplicate-name reports take no time window and no event set, so only count, order,
        /// access and text filters are passed.
        /// </summary>
        public abstract ReportResultResponse GetDuplicateNameThoughtsByFilter(Guid brainId, Guid reportId, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter);
        /// <summary>
        /// The orphan report keeps the time window but, unlike the other dated reports, takes no
        /// thoughtsWithEventsInRange set.
        /// </summary>
        public abstract ReportResultResponse GetOrphanThoughtsByFilter(Guid brainId, Guid reportId, DateTime startTime, DateTime endModTime, ReportTimeFilterType timeFilterType, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter);
        public abstract BasicResponse DeleteLinks(Guid brainId, List<Guid> linkIds);
        public abstract BasicResponse DeleteLinkType(Guid brainId, Guid linkTypeId);
        public abstract SearchableEntityListResponse TokenSearch(Guid brainId, string query, bool searchLabel, bool includeForgottenThoughts, bool shouldExcludePrivateThoughts, bool searchLinks, bool searchCalendarEvents);
        /// <summary>
        /// Two overloads exist. This one selects by a single id, capped by maxLogs and optionally
        /// widened by includeRelatedLogs. The next one selects by a time window instead. For
        /// example, (brain, id, 20, false) and (brain, start, end, 20) pick different overloads by
        /// the second argument's type alone.
        /// </summary>
        public abstract GenericResponse<List<ModificationLog>> GetModificationLogs(Guid brainId, Guid id, int maxLogs, bool includeRelatedLogs);
        public abstract GenericResponse<List<ModificationLog>> GetModificationLogs(Guid brainId, DateTime startTime, DateTime endTime, int maxLogs);
        public abstract GenericResponse<List<SearchResult>> AttachmentSearch(Guid brainId, string query, bool searchInternal, bool searchExternal);
        /// <summary>
        /// fileStream and source are optional. Defaults on an abstract member are bound at the call
        /// site from the declared type, so a caller holding a BrainLogicConnector gets null and ""
        /// even if an override declares other defaults.
        /// </summary>
        public abstract AttachmentsResponse CreateAttachment(Guid brainId, Attachment attachment, bool isUserAction, AttachmentDisposition disposition, Stream fileStream = null, string source = "");
        public abstract AttachmentsResponse RemoveAttachment(Guid brainId, Guid attachmentId, bool isUserAction);
        /// <summary>
        /// updateProgress receives one int per report. The same Action&lt;int&gt; shape is used by
        /// MoveAttachmentsIntoBrain, DeleteCalendarEvents and ExecuteFindAndReplace.
        /// </summary>
        public abstract AttachmentsResponse RemoveAttachments(Guid brainId, List<Guid> attachmentIds, bool isUserAction, Action<int> updateProgress);
        public abstract IdResponse CreatePin(Guid brainId, Guid thoughtId);
        public abstract BasicResponse RemovePin(Guid brainId, Guid thoughtId);
        public abstract BrainSettingsResponse GetBrainSettings(Guid brainId);
        public abstract BrainSettingListResponse GetBrainSettingList(Guid brainId);
        /// <summary>
        /// SetTag has two overloads. One names the tag as a string with autoCap; the other points
        /// to an existing tag by Guid. Both apply to a list of thoughts at once and return
        /// IdResponse, and SetType follows the same split.
        /// </summary>
        public abstract IdResponse SetTag(Guid brainId, List<Guid> thoughtIds, string tagName, bool autoCap);
        public abstract IdResponse SetTag(Guid brainId, List<Guid> thoughtIds, Guid tagId);
        public abstract BasicResponse RemoveTag(Guid brainId, List<Guid> thoughtIds, Guid tagId);
        /// <summary>
        /// thoughtId is a List here despite its singular name, as it also is in ClearThoughtType.
        /// </summary>
        public abstract IdResponse SetType(Guid brainId, List<Guid> thoughtId, string typeName, bool autoCap);
        public abstract IdResponse SetType(Guid brainId, List<Guid> thoughtId, Guid typeId);
        public abstract BasicResponse ClearThoughtType(Guid brainId, List<Guid> thoughtId);
        public abstract ThoughtListResponse GetTags(Guid brainId);
        public abstract ThoughtListResponse GetTypes(Guid brainId);
        public abstract GenericResponse<KeyedTreeNode<Thought, Guid>> GetThoughtTypeTree(Guid brainId);
        public abstract GenericResponse<KeyedTreeNode<Thought, Guid>> GetThoughtTagTree(Guid brainId);
        public abstract GenericResponse<KeyedTreeNode<Link, Guid>> GetLinkTypeTree(Guid brainId);
        public abstract GenericResponse<UndoRedoStack> GetUndoRedoStack(Guid brainId);
        /// <summary>
        /// steps is a plain int count applied to the history that GetUndoRedoStack returns for the
        /// same brain.
        /// </summary>
        public abstract GenericResponse<UndoRedoResult> UndoRedoShift(Guid brainId, int steps);
        /// <summary>
        /// Returns AttachPathResponse rather than AttachmentsResponse. ResolveAttachPathConflicts
        /// later takes only a brain and an operation Guid, so anything it resolves must be
        /// reachable from that id alone.
        /// </summary>
        public abstract AttachPathResponse AttachExternalPath(Guid brainId, EntityType sourceType, Guid sourceId, string title, string path, BasicAttachmentType basicAttachmentType, bool createChild, UrlUpdateType urlUpdateType);
        public abstract AttachmentsResponse ResolveAttachPathConflicts(Guid brainId, Guid operationId);
        public abstract BasicResponse DeleteThoughts(Guid brainId, List<Guid> thoughtIds);
        /// <summary>
        /// wallPaperFileStream is a FileStream, as in ChangeWallpaper, ChangeBrainIcon and
        /// WriteAttachmentFile, so these accept only file-backed streams. ChangeThoughtIcon and
        /// CreateAttachment take any Stream. Both this call and SetBrainSetting receive the
        /// caller's settings list along with the change.
        /// </summary>
        public abstract BasicResponse SetBrainTheme(Guid brainId, List<BrainSetting> settings, ThemeData theme, FileStream wallPaperFileStream);
        public abstract BasicResponse SetBrainSetting(Guid brainId, List<BrainSetting> settings, BrainSettingKey key, string value);
        public abstract void ChangeWallpaper(Guid brainId, FileStream fileStream);
        public abstract void ChangeBrainIcon(Guid brainId, FileStream fileStream);
        /// <summary>
        /// Takes the ThoughtClipboardBundle type that GetThoughtClipboardBundle produces.
        /// ResolvePasteConflicts then names a bundle by bundleId, with the same target thought and
        /// pasteFromTextOutline flag plus a PasteConflictResponse answer.
        /// </summary>
        public abstract GenericResponse<ThoughtPasteResponseData> PasteThoughts(Guid brainId, Guid targetThoughtId, ThoughtClipboardBundle bundle, bool pasteFromTextOutline);
        public abstract BasicResponse ResolvePasteConflicts(Guid brainId, Guid targetThoughtId, Guid bundleId, PasteConflictResponse pasteConflictResponse, bool pasteFromTextOutline);
        public abstract GenericResponse<ThoughtClipboardBundle> GetThoughtClipboardBundle(Guid brainId, List<Guid> thoughtIds, bool onlyTagAndTypeLinks);
        /// <summary>
        /// Keyed by a list Guid instead of a brain Guid, and returns a window of that list. With
        /// startIndex 100 and count 50, the requested range is entries 100 through 149.
        /// </summary>
        public abstract ThoughtListRangeResponse GetThoughtListRange(Guid listId, int startIndex, int count);
        public abstract void ChangeThoughtIcon(Guid brainId, Guid thoughtId, Stream fileStream);
        public abstract GenericResponse<List<Guid>> GetPinIds(Guid brainId);
        public abstract LinkResponse SetLinkName(Guid brainId, Guid linkId, string newName);
        public abstract LinkResponse SetLinkColor(Guid brainId, Guid linkId, Color? color);
        public abstract LinkResponse SetLinkThickness(Guid brainId, Guid linkId, int thick);
        public abstract LinkResponse SetLinkDirValue(Guid brainId, Guid linkId, int dirVal);
        public abstract LinkResponse SetLinkType(Guid brainId, Guid linkId, Guid typeId);
        public abstract LinkResponse CreateLinkType(Guid brainId, string typeName);
        public abstract LinkResponse GetLink(Guid brainId, Guid linkId);
        /// <summary>
        /// Accepts any IEnumerable&lt;Guid&gt;, whereas GetThoughts needs a HashSet and the bulk
        /// thought calls need a List.
        /// </summary>
        public abstract LinkListResponse GetLinks(Guid brainId, IEnumerable<Guid> linkIds);
        public abstract LinkResponse MoveLink(Guid brainId, Guid linkId, Guid thoughtA, Guid thoughtB, LinkRelation relation);
        public abstract AttachmentsResponse SetAttachmentName(Guid brainId, Guid attId, string newName);
        /// <summary>
        /// Moves one attachment between inside and outside welrelio's storage. The
        /// InOutBrainOperation value sets the direction.
        /// </summary>
        public abstract AttachmentsResponse MoveAttachmentInOrOutOfBrain(Guid brainId, Guid attachmentId, string originalPath, string newAttachmentPath, InOutBrainOperation operation);
        /// <summary>
        /// Alongside attachmentIds, two Guid-keyed dictionaries supply a name and an original path
        /// for each item. The single-item MoveAttachmentInOrOutOfBrain takes the same two values as
        /// plain strings.
        /// </summary>
        public abstract AttachmentsResponse MoveAttachmentsIntoBrain(Guid brainId, List<Guid> attachmentIds, Dictionary<Guid, string> fileOrDirectoryNames, Dictionary<Guid, string> fileOrDirectoryOriginalPaths, InOutBrainOperation operation, Action<int> updateProgress);
        public abstract AttachmentsResponse SetAttachmentPosition(Guid brainId, Guid attId, double newPosition);
        public abstract BasicResponse SetPinOrder(Guid brainId, List<Guid> sortedPinIds);
        public abstract BasicResponse RememberThoughts(Guid brainId, List<Guid> thoughtIds);
        /// <summary>
        /// Many source thoughts go to one target with one relation, and the result is a list of
        /// Guids.
        /// </summary>
        public abstract GenericResponse<List<Guid>> CreateOrMoveLinks(Guid brainId, List<Guid> sourceThoughts, Guid targetThought, LinkRelation relation);
        public abstract BasicResponse SetAttachmentLocation(Guid brainId, Guid attachmentId, AttachmentType newType, string newLocation);
        public abstract BasicResponse SetAttachmentFileInfo(Guid brainId, Guid attachmentId, DateTime fileModTime, long fileLength);
        /// <summary>
        /// The write takes a FileStream and returns BlobWriteResponse. The matching read below
        /// needs only the brain and attachment ids.
        /// </summary>
        public abstract BlobWriteResponse WriteAttachmentFile(Guid brainId, Guid attachmentId, FileStream fileStream);
        public abstract BlobReadResponse ReadAttachmentFile(Guid brainId, Guid attachmentId);
        public abstract AttachmentsResponse GetAttachment(Guid brainId, Guid attachmentId);
        public abstract AttachmentsResponse GetAttachmentsByLocation(Guid brainId, AttachmentType type, string location);
        public abstract AttachmentsResponse RemoveNotesAssetAttachment(Guid brainId, Guid attachmentId);
        public abstract AttachmentsResponse RestoreAttachment(Guid brainId, Guid sourceId, EntityType sourceType, string filePath, Guid attachmentId, AttachmentType attachmentType);
        public abstract BasicResponse SetThoughtNotesIndicator(Guid brainId, Guid sourceId, bool hasNotes);
        public abstract GenericResponse<ThoughtIconInfo> VerifyThoughtIcon(Guid brainId, Guid thoughtId);
        public abstract BasicResponse SetThoughtEventCount(Guid brainId, Guid sourceId, int eventCount);
        public abstract GenericResponse<int> CountThoughts(Guid brainId);
        public abstract GenericResponse<int> CountLinks(Guid brainId);
        public abstract GenericResponse<int> CountForgottenThoughts(Guid brainId);
        public abstract GenericResponse<int> CountAttachments(Guid brainId, AttachmentType attachmentType);
        /// <summary>
        /// This overload takes a set of attachment types; the one above takes a single type.
        /// Because the argument is a HashSet, a type cannot appear twice in it.
        /// </summary>
        public abstract GenericResponse<int> CountAttachments(Guid brainId, HashSet<AttachmentType> attachmentTypes);
        public abstract GenericResponse<int> CountInternalAttachments(Guid brainId);
        public abstract GenericResponse<int> CountNotesAttachments(Guid brainId);
        public abstract GenericResponse<long> GetInternalFilesSize(Guid brainId);
        public abstract GenericResponse<long> GetIconFilesSize(Guid brainId);
        public abstract BasicResponse CreateSyncPointIfNeeded(Guid brainId);
        /// <summary>
        /// Takes no brain Guid of its own, so any brain association has to travel inside the
        /// BrainUser value. GetBrainUser needs both the brain id and the user id.
        /// </summary>
        public abstract BasicResponse SaveBrainUser(BrainUser brainUser);
        public abstract GenericResponse<BrainUser> GetBrainUser(Guid brainId, Guid userId);
        public abstract CalendarEventResponse GetCalendarEvent(Guid brainId, Guid eventId);
        public abstract CalendarEventListResponse GetCalendarEvents(Guid brainId, DateTime startTime, DateTime endTime);
        public abstract CalendarEventListResponse GetCalendarEventsFor(Guid brainId, Guid sourceId);
        public abstract GenericResponse<List<Guid>> GetRecurringInstancesForCalendarEvent(Guid brainId, Guid calendarEventId);
        public abstract CalendarEventListResponse GetRecurringCalendarEvents(Guid brainId);
        /// <summary>
        /// localStartTime is nullable, so a save may leave the start unset. howToHandleEvent is
        /// passed as a RecurringEventHandling value together with the update data.
        /// </summary>
        public abstract BasicResponse SaveCalendarEvent(Guid brainId, Guid calEventId, DateTime? localStartTime, CalendarEventUpdateInfo updateData, RecurringEventHandling howToHandleEvent);
        public abstract GenericResponse<int> DeleteCalendarEvents(Guid brainId, List<CalendarEvent> calendarEvents, Action<int> updateProgress);
        public abstract CalendarEventResponse CreateCalendarEvent(Guid brainId, CalendarEvent calEvent);
        /// <summary>
        /// Takes the search text, the replacement, and the case and regex choices, and returns
        /// FindAndReplaceResult items for review.
        /// </summary>
        public abstract GenericResponse<List<FindAndReplaceResult>> PreviewFindAndReplace(Guid brainId, FindAndReplaceType type, string find, string replace, bool ignoreCase, bool isRegex);
        /// <summary>
        /// Takes the preview's result list rather than the find and replace strings, so what is
        /// applied depends only on the entries passed in. A caller can therefore pass a filtered
        /// subset of a preview.
        /// </summary>
        public abstract BasicResponse ExecuteFindAndReplace(Guid brainId, List<FindAndReplaceResult> previewResults, Action<int> progressCallback);
        public abstract GenericResponse<string> GetContentTitle(Guid brainId, IAttachmentSource attachmentSource);
        public abstract GenericResponse<string> GetLinkContentTitleFromThoughtIds(Guid brainId, Guid thoughtIdA, Guid thoughtIdB);
        public abstract BasicResponse SaveFieldInstance(Guid brainId, FieldInstance fieldInstance);
        public abstract GenericResponse<FieldInstance> GetFieldInstance(Guid brainId, Guid fieldInstanceId);
        /// <summary>
        /// Finds an instance by its source id together with a field definition id, rather than by
        /// the instance's own id as GetFieldInstance does.
        /// </summary>
        public abstract GenericResponse<FieldInstance> GetFieldInstanceFromSource(Guid brainId, Guid sourceId, Guid fieldDefinitionId);
        public abstract BasicResponse DeleteFieldInstance(Guid brainId, Guid fieldInstanceId);
        public abstract BasicResponse SaveFieldDefinition(Guid brainId, FieldDefinition fieldDefinition);
        public abstract GenericResponse<FieldDefinition> GetFieldDefinition(Guid brainId, Guid fieldDefinitionId);
        public abstract BasicResponse DeleteFieldDefinition(Guid brainId, Guid fieldDefinitionId);
        /// <summary>
        /// Uses shouldHidePrivateThoughts where GetThoughtGraph and TokenSearch use
        /// shouldExcludePrivateThoughts. In each case it is a positional bool placed after
        /// includeForgottenThoughts.
        /// </summary>
        public abstract ThoughtResponse GetFirstThoughtStartingWith(Guid brainId, string query, bool includeForgottenThoughts, bool shouldHidePrivateThoughts);
    }
}
