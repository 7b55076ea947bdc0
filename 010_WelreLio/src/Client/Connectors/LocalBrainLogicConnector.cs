/*
 * Adapts the abstract connector operations to an in-process BrainLogic instance, resolving a brain
 * id into either a writable transaction or a read access context through BrainTransactionProvider.
 * Reads call GetAccessContext and hand that context straight to brainLogic, with no commit and no
 * disposal here. Writes go through UseTransaction, which creates a transaction, runs one
 * brainLogic call, commits only when the returned response reports success, logs failures and
 * exceptions, and disposes the transaction on every path. InitializeNewBrain and
 * MergeSelectedThoughts manage their own transactions without that logging. Undo/redo requests go
 * to UndoRedoManager rather than to brainLogic.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Model;
using static WelreLio.Core.Model.Attachment; // its nested types
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Response;
using WelreLio.Core.Undo;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Color = WelreLio.Graphics.Color;

namespace WelreLio.Client.Connectors
{
    /// <summary>
    /// Almost every public override takes a brain id and forwards to one brainLogic or undoRedo
    /// call. SetAccountInfo takes no brain id, GetThoughtListRange works from a list id alone, and
    /// SaveBrainUser reads the brain id from the user object.
    /// </summary>
    public class LocalBrainLogicConnector : BrainLogicConnector
    {
        /// <summary>
        /// Static, so every connector instance shares it; it is written only from UseTransaction,
        /// for thrown exceptions and for unsuccessful responses.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Client.Connectors.LocalBrainLogicConnector");

        /// <summary>
        /// The three collaborators are assigned once in the constructor and never replaced; nothing
        /// checks them for null, so a null argument only shows up as a NullReferenceException at
        /// the first call that uses it.
        /// </summary>
        private readonly BrainLogic brainLogic;
        private readonly BrainTransactionProvider txProvider;
        private readonly UndoRedoManager undoRedo;

        /// <summary>
        /// Stores the collaborators as given and performs no setup of its own; account details
        /// arrive separately through SetAccountInfo.
        /// </summary>
        public LocalBrainLogicConnector( BrainLogic brainLogic, BrainTransactionProvider txProvider, UndoRedoManager undoRedo )
        {
            this.brainLogic = brainLogic;
            this.txProvider = txProvider;
            this.undoRedo = undoRedo;
        }

        /// <summary>
        /// Forwards the account details unchanged to the transaction provider and opens no
        /// transaction. The two delegates are handed over, not invoked here; when and how they are
        /// called is up to SetupAccessContext.
        /// </summary>
        public void SetAccountInfo( List<Guid> groupIds, Guid userId, AccountType accountType, string userKey, Func<Guid, string> brainKeyDelegate, Func<Guid, Guid, List<Guid>, CoreBrainAccessEntry> brainAccessEntryDelegate )
        {
            txProvider.SetupAccessContext( groupIds, userId, accountType, userKey, brainKeyDelegate, brainAccessEntryDelegate );
        }

        /// <summary>
        /// Convenience overload for the common case: it fixes the change reason to
        /// DataChangeReason.Normal, which every write in this class uses except ForgetThoughts.
        /// </summary>
        private T UseTransaction<T>( Guid brainId, Func<BrainTransaction, T> func ) where T : Response<T>, new()
        {
            return UseTransaction( brainId, DataChangeReason.Normal, func );
        }

        /// <summary>
        /// Core write path shared by most mutating methods. The constraint on T is what lets the
        /// code call IsSuccess and read Errors on whatever response type the lambda returns.
        /// </summary>
        private T UseTransaction<T>( Guid brainId, DataChangeReason dataChangeReason, Func<BrainTransaction, T> func ) where T : Response<T>, new()
        {
            // The using block disposes the transaction whether the call succeeds, fails or throws,
            // so an uncommitted transaction is still released; Commit is the only step that makes
            // the work permanent.
            using( BrainTransaction tx = txProvider.Create( brainId, dataChangeReason ) )
            {
                T res;
                try
                {
                    // The lambda receives the transaction and must do all its work through it;
                    // anything it does outside tx is not covered by the commit below.
                    res = func( tx );
                }
                catch( Exception ex )
                {
                    // Logs the full exception text, stack included, before it leaves the method;
                    // Commit is never reached on this path.
                    logger.Error( LogMessage.Create( ex.ToString() ) );
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // callers see the brainLogic failure rather than one raised here.
                    throw;
                }

                // Success is decided solely by the response object, not by the absence of
                // exceptions; a lambda that returns a failed response without throwing still skips
                // the commit.
                if( res.IsSuccess() )
                {
                    tx.Commit();
                }
                else
                {
                    // Failures are logged and then returned to the caller, not thrown. For errors
                    // "A" and "B" the log entry reads "Error: A; B".
                    logger.Error( LogMessage.Create( "Error: " + String.Join( "; ", res.Errors ) ) );
                }

                // The same response object the lambda produced is returned, in both the committed
                // and uncommitted cases.
                return res;
            }
        }

        /// <summary>
        /// Does not use UseTransaction, so neither exceptions nor failed responses are logged here;
        /// it also uses the provider's Create overload without a DataChangeReason.
        /// </summary>
        public override BasicResponse InitializeNewBrain( Guid brainId, string name )
        {
            using( BrainTransaction tx = txProvider.Create( brainId ) )
            {
                // The response is returned as produced whether or not the commit happened.
                var r = brainLogic.InitializeNewBrain( tx, name );
                if( r.IsSuccess() )
                {
                    // Clears the undo/redo action recorded in this transaction before the commit,
                    // so that creating welrelio is not committed with that action. This call must
                    // come before Commit to take effect.
                    tx.ClearUndoRedoAction();
                    tx.Commit();
                }

                return r;
            }
        }

        /// <summary>
        /// A read through an access context: nothing is committed, and the context is not disposed
        /// here.
        /// </summary>
        public override bool NeedsSearchTokensRebuilt( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.NeedsSearchTokensRebuilt( tx );
        }

        /// <summary>
        /// Runs the rebuild through an access context rather than a transaction, so this method
        /// commits nothing itself. The status callback is passed straight through and its three
        /// arguments are supplied by brainLogic.
        /// </summary>
        public override void RebuildSearchTokens( Guid brainId, Action<int, int, string> statusCallback )
        {
            var tx = txProvider.GetAccessContext( brainId );
            brainLogic.RebuildSearchTokens( tx, statusCallback );
        }

        /// <summary>
        /// The rename is committed only if brainLogic reports success; otherwise the error is
        /// logged by UseTransaction and the response still comes back.
        /// </summary>
        public override BasicResponse SetBrainName( Guid brainId, string name )
        {
            return UseTransaction( brainId, tx => brainLogic.SetBrainName( tx, name ) );
        }

        /// <summary>
        /// Same commit-on-success pattern as SetBrainName, with the new home thought id passed
        /// unchanged.
        /// </summary>
        public override BasicResponse SetHomeThought( Guid brainId, Guid homeId )
        {
            return UseTransaction( brainId, tx => brainLogic.SetHomeThought( tx, homeId ) );
        }

        /// <summary>
        /// All four flags pass through unchanged; any filtering of siblings, forgotten or private
        /// thoughts happens inside brainLogic.
        /// </summary>
        public override ThoughtGraphResponse GetThoughtGraph( Guid brainId, Guid thoughtId, bool includeSiblings, bool includeForgottenThoughts, bool shouldExcludePrivateThoughts, bool shouldValidateVisibleParentTypes )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetThoughtGraph( tx, thoughtId, includeSiblings, includeForgottenThoughts, shouldExcludePrivateThoughts, shouldValidateVisibleParentTypes );
        }

        /// <summary>
        /// The three booleans select which relation kinds are collected; the ids come back as a
        /// set, so a thought reachable through more than one relation appears once.
        /// </summary>
        public override GenericResponse<HashSet<Guid>> GetRelatedThoughtIds( Guid brainId, Guid thoughtId, bool child, bool parent, bool jump )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetRelatedThoughtIds( tx, thoughtId, child, parent, jump );
        }

        /// <summary>
        /// Read-only; sourceType tells brainLogic which kind of entity sourceId refers to.
        /// </summary>
        public override NotesResponse GetNotes( Guid brainId, Guid sourceId, EntityType sourceType )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetNotes( tx, sourceId, sourceType );
        }

        /// <summary>
        /// Top-level and full attachment lookups differ only in the brainLogic method called; both
        /// read through an access context.
        /// </summary>
        public override AttachmentsResponse GetTopLevelAttachments( Guid brainId, Guid sourceId, EntityType sourceType )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetTopLevelAttachments( tx, sourceId, sourceType );
        }

        public override AttachmentsResponse GetAllAttachments( Guid brainId, Guid sourceId, EntityType sourceType )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetAllAttachments( tx, sourceId, sourceType );
        }

        /// <summary>
        /// noteType and the note text are forwarded unchanged and committed together on success.
        /// </summary>
        public override BasicResponse SaveNotes( Guid brainId, Guid sourceId, EntityType sourceType, string notes, NoteType noteType )
        {
            return UseTransaction( brainId, tx => brainLogic.SaveNotes( tx, sourceId, sourceType, notes, noteType ) );
        }

        /// <summary>
        /// The brain is chosen by targetBrainId; sourceThoughtId and thoughtTypeId may be null and
        /// are passed on as such.
        /// </summary>
        public override ThoughtListResponse CreateThought( Guid targetBrainId, string name, LinkRelation linkDirection, ThoughtKind thoughtKind, Guid? sourceThoughtId, Guid? thoughtTypeId, bool autoCapitalize, bool processForMultiplesAndLabels )
        {
            return UseTransaction( targetBrainId, tx => brainLogic.CreateThought( tx, name, linkDirection, thoughtKind, sourceThoughtId, thoughtTypeId, autoCapitalize, processForMultiplesAndLabels ) );
        }

        /// <summary>
        /// The only call in this class that passes a change reason other than Normal, tagging the
        /// transaction as ForgetThought.
        /// </summary>
        public override BasicResponse ForgetThoughts( Guid brainId, List<Guid> thoughtIds )
        {
            return UseTransaction( brainId, DataChangeReason.ForgetThought, tx => brainLogic.ForgetThoughts( tx, thoughtIds ) );
        }

        /// <summary>
        /// Manages its own transaction like InitializeNewBrain: it commits on success but logs
        /// nothing for failures or exceptions, and an exception simply propagates after the using
        /// block disposes the transaction.
        /// </summary>
        public override ThoughtListResponse MergeSelectedThoughts( Guid brainId, List<Guid> thoughtIds, Guid primaryThoughtId, Dictionary<Guid, Guid> PrimaryLinkTypeId, Func<Guid, string> convertHtmlToMarkdownFunc )
        {
            using( BrainTransaction tx = txProvider.Create( brainId ) )
            {
                // The conversion delegate is handed to brainLogic rather than used here; the
                // dictionary parameter keeps its capitalised name as declared.
                var r = brainLogic.MergeSelectedThoughts( tx, thoughtIds, primaryThoughtId, PrimaryLinkTypeId, convertHtmlToMarkdownFunc );
                if( r.IsSuccess() )
                {
                    tx.Commit();
                }

                return r;
            }
        }

        /// <summary>
        /// A point-in-time lookup: dateTime is passed as given, with no conversion between local
        /// and universal time here.
        /// </summary>
        public override GenericResponse<string> GetHistoricalName( Guid brainId, Guid entityId, DateTime dateTime )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetHistoricalName( tx, entityId, dateTime );
        }

        /// <summary>
        /// Read-only; the result may hold a null DateTime, which the response type allows.
        /// </summary>
        public override GenericResponse<DateTime?> GetLatestRelatedModificationDateTime( Guid brainId, Guid entityId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetLatestRelatedModificationDateTime( tx, entityId );
        } 

        public override ThoughtResponse GetThought( Guid brainId, Guid thoughtId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetThought( tx, thoughtId );
        }

        /// <summary>
        /// includeForgotten is forwarded unchanged; the requested ids are a set, so duplicates
        /// cannot be asked for twice.
        /// </summary>
        public override ThoughtListResponse GetThoughts( Guid brainId, HashSet<Guid> guids, bool includeForgotten )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetThoughts( tx, guids, includeForgotten );
        }

        /// <summary>
        /// Each report query below reads through an access context and commits nothing; they differ
        /// only in which brainLogic method runs and which filter arguments it takes.
        /// </summary>
        public override ReportResultResponse GetThoughtsByFilter( Guid brainId, Guid reportId, List<Guid> selectedTypes, List<Guid> tags, List<Guid> excludeTags, DateTime startTime, DateTime endTime, ReportTimeFilterType timeFilterType, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter, HashSet<Guid> thoughtsWithEventsInRange )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetThoughtsByFilter( tx, reportId, selectedTypes, tags, excludeTags, startTime, endTime, timeFilterType, maxResult, sorting, reportThoughtAccessType, searchFilter, thoughtsWithEventsInRange );
        }

        public override ReportResultResponse GetThoughtTypesByFilter( Guid brainId, Guid reportId, DateTime startTime, DateTime endTime, ReportTimeFilterType timeFilterType, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter, HashSet<Guid> thoughtsWithEventsInRange )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetThoughtTypesByFilter( tx, reportId, startTime, endTime, timeFilterType, maxResult, sorting, reportThoughtAccessType, searchFilter, thoughtsWithEventsInRange );
        }

        public override ReportResultResponse GetThoughtTagsByFilter( Guid brainId, Guid reportId, DateTime startTime, DateTime endTime, ReportTimeFilterType timeFilterType, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter, HashSet<Guid> thoughtsWithEventsInRange )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetThoughtTagsByFilter( tx, reportId, startTime, endTime, timeFilterType, maxResult, sorting, reportThoughtAccessType, searchFilter, thoughtsWithEventsInRange );
        }

        public override ReportResultResponse GetForgottenThoughtsByFilter( Guid brainId, Guid reportId, DateTime startTime, DateTime endTime, ReportTimeFilterType timeFilterType, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter, HashSet<Guid> thoughtsWithEventsInRange )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetForgottenThoughtsByFilter( tx, reportId, startTime, endTime, timeFilterType, maxResult, sorting, reportThoughtAccessType, searchFilter, thoughtsWithEventsInRange );
        }

        public override ReportResultResponse GetThoughtsByAttachments( Guid brainId, Guid reportId, AttachmentFilterType attachmentsFilter, string query, int minLength, DateTime startTime, DateTime endTime, ReportTimeFilterType timeFilterType, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter, HashSet<Guid> thoughtsWithEventsInRange )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetThoughtsByAttachments( tx, reportId, attachmentsFilter, query, minLength, startTime, endTime, timeFilterType, maxResult, sorting, reportThoughtAccessType, searchFilter, thoughtsWithEventsInRange );
        }

        public override ReportResultResponse GetParentlessThoughtsByFilter( Guid brainId, Guid reportId, DateTime startTime, DateTime endTime, ReportTimeFilterType timeFilterType, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter, HashSet<Guid> thoughtsWithEventsInRange )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetParentlessThoughtsByFilter( tx, reportId, startTime, endTime, timeFilterType, maxResult, sorting, reportThoughtAccessType, searchFilter, thoughtsWithEventsInRange );
        }

        /// <summary>
        /// Unlike the neighbouring report queries, this one takes no set of thoughts with events in
        /// range.
        /// </summary>
        public override ReportResultResponse GetOrphanThoughtsByFilter( Guid brainId, Guid reportId, DateTime startTime, DateTime endTime, ReportTimeFilterType timeFilterType, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetOrphanThoughtsByFilter( tx, reportId, startTime, endTime, timeFilterType, maxResult, sorting, reportThoughtAccessType, searchFilter );
        }

        /// <summary>
        /// This report has no time window at all, only the result cap, sort order, access type and
        /// search text.
        /// </summary>
        public override ReportResultResponse GetDuplicateNameThoughtsByFilter( Guid brainId, Guid reportId, int maxResult, ReportSortOrder sorting, ReportThoughtAccessType reportThoughtAccessType, string searchFilter )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetDuplicateNameThoughtsByFilter( tx, reportId, maxResult, sorting, reportThoughtAccessType, searchFilter );
        }

        /// <summary>
        /// The whole list of links is deleted in one transaction, so the change is committed only
        /// if brainLogic reports success for the call as a whole.
        /// </summary>
        public override BasicResponse DeleteLinks( Guid brainId, List<Guid> linkIds )
        {
            return UseTransaction( brainId, tx => brainLogic.DeleteLinks( tx, linkIds ) );
        }

        public override BasicResponse DeleteLinkType( Guid brainId, Guid linkTypeId )
        {
            return UseTransaction( brainId, tx => brainLogic.DeleteLinkType( tx, linkTypeId ) );
        }

        /// <summary>
        /// The disposition enum is reduced to one flag for AttachInternalFile: only
        /// AttachmentDisposition.Move gives true, and every other value is treated as not moving.
        /// The stream defaults to null and the source to an empty string.
        /// </summary>
        public override AttachmentsResponse CreateAttachment( Guid brainId, Attachment attachment, bool isUserAction, AttachmentDisposition disposition, Stream fileStream = null, string source = "" )
        {
            bool isMove = disposition == AttachmentDisposition.Move;
            return UseTransaction( brainId, tx => brainLogic.AttachInternalFile( tx, attachment, isUserAction, fileStream, isMove, source ) );
        }

        public override AttachmentsResponse RemoveAttachment( Guid brainId, Guid attachmentId, bool isUserAction )
        {
            return UseTransaction( brainId, tx => brainLogic.RemoveAttachment( tx, attachmentId, isUserAction ) );
        }

        /// <summary>
        /// All removals share one transaction; the progress callback is passed through and invoked
        /// by brainLogic, not here.
        /// </summary>
        public override AttachmentsResponse RemoveAttachments( Guid brainId, List<Guid> attachmentIds, bool isUserAction, Action<int> updateProgress )
        {
            return UseTransaction( brainId, tx => brainLogic.RemoveAttachments( tx, attachmentIds, isUserAction, updateProgress ) );
        }

        /// <summary>
        /// Returns an id response, committed only when the pin is created successfully.
        /// </summary>
        public override IdResponse CreatePin( Guid brainId, Guid thoughtId )
        {
            return UseTransaction( brainId, tx => brainLogic.CreatePin( tx, thoughtId ) );
        }

        public override BasicResponse RemovePin( Guid brainId, Guid thoughtId )
        {
            return UseTransaction( brainId, tx => brainLogic.RemovePin( tx, thoughtId ) );
        }

        /// <summary>
        /// Settings and the setting list are both plain reads through an access context.
        /// </summary>
        public override BrainSettingsResponse GetBrainSettings( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetBrainSettings( tx );
        }

        public override BrainSettingListResponse GetBrainSettingList( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetBrainSettingList( tx );
        }

        /// <summary>
        /// Every search option is forwarded unchanged to brainLogic's token search.
        /// </summary>
        public override SearchableEntityListResponse TokenSearch( Guid brainId, string query, bool searchLabel, bool includeForgottenThoughts, bool shouldExcludePrivateThoughts, bool searchLinks, bool searchCalendarEvents )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.TokenSearch( tx, query, searchLabel, includeForgottenThoughts, shouldExcludePrivateThoughts, searchLinks, searchCalendarEvents );
        }

        /// <summary>
        /// searchInternal and searchExternal are forwarded as given; this method adds no check on
        /// the two flags.
        /// </summary>
        public override GenericResponse<List<SearchResult>> AttachmentSearch( Guid brainId, string query, bool searchInternal, bool searchExternal )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.AttachmentSearch( tx, query, searchInternal, searchExternal );
        }

        /// <summary>
        /// A null colour is passed through as null; isForegroundColor chooses which of the
        /// thought's two colours brainLogic sets.
        /// </summary>
        public override ThoughtResponse SetThoughtColor( Guid brainId, Guid thoughtId, Color? color, bool isForegroundColor )
        {
            return UseTransaction( brainId, tx => brainLogic.SetThoughtColor( tx, thoughtId, color, isForegroundColor ) );
        }

        /// <summary>
        /// Applies to every thought in the list inside a single transaction.
        /// </summary>
        public override BasicResponse ClearInheritableProperties( Guid brainId, List<Guid> thoughtIdList )
        {
            return UseTransaction( brainId, tx => brainLogic.ClearInheritableProperties( tx, thoughtIdList ) );
        }

        /// <summary>
        /// acType is an int forwarded unchanged; this method does no range check on it.
        /// </summary>
        public override BasicResponse SetThoughtACType( Guid brainId, List<Guid> thoughtIds, int acType )
        {
            return UseTransaction( brainId, tx => brainLogic.SetThoughtACType( tx, thoughtIds, acType ) );
        }

        /// <summary>
        /// The name, kind, activation time and label setters below all follow the same pattern: one
        /// brainLogic call in one transaction, returning the thought response produced by
        /// brainLogic.
        /// </summary>
        public override ThoughtResponse SetThoughtName( Guid brainId, Guid thoughtId, string newName )
        {
            return UseTransaction( brainId, tx => brainLogic.SetThoughtName( tx, thoughtId, newName ) );
        }

        public override ThoughtResponse SetThoughtKind( Guid brainId, Guid thoughtId, ThoughtKind kind )
        {
            return UseTransaction( brainId, tx => brainLogic.SetThoughtKind( tx, thoughtId, kind ) );
        }

        public override ThoughtResponse SetThoughtActivated( Guid brainId, Guid thoughtId, DateTime activated )
        {
            return UseTransaction( brainId, tx => brainLogic.SetThoughtActivated( tx, thoughtId, activated ) );
        }

        public override ThoughtResponse SetThoughtLabel( Guid brainId, Guid thoughtId, string label )
        {
            return UseTransaction( brainId, tx => brainLogic.SetThoughtLabel( tx, thoughtId, label ) );
        }

        /// <summary>
        /// Always wraps the stack in a success response; this method never returns a failed
        /// response, and an exception from GetStack propagates.
        /// </summary>
        public override GenericResponse<UndoRedoStack> GetUndoRedoStack( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return GenericResponse<UndoRedoStack>.CreateSuccess( undoRedo.GetStack( tx ) );
        }

        /// <summary>
        /// Uses an access context, not a transaction, so this method commits nothing; steps is
        /// passed as given, and any persistence of the shift is left to UndoRedoManager.
        /// </summary>
        public override GenericResponse<UndoRedoResult> UndoRedoShift( Guid brainId, int steps )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return undoRedo.UndoRedoShift( tx, steps );
        }

        /// <summary>
        /// This overload identifies the tag by name with an auto-capitalise flag; the next one
        /// takes an existing tag id instead.
        /// </summary>
        public override IdResponse SetTag( Guid brainId, List<Guid> thoughtIds, string tagName, bool autoCap )
        {
            return UseTransaction( brainId, tx => brainLogic.SetThoughtTag( tx, thoughtIds, tagName, autoCap ) );
        }

        public override IdResponse SetTag( Guid brainId, List<Guid> thoughtIds, Guid tagId )
        {
            return UseTransaction( brainId, tx => brainLogic.SetThoughtTag( tx, thoughtIds, tagId ) );
        }

        public override BasicResponse RemoveTag( Guid brainId, List<Guid> thoughtIds, Guid tagId )
        {
            return UseTransaction( brainId, tx => brainLogic.RemoveThoughtTag( tx, thoughtIds, tagId ) );
        }

        /// <summary>
        /// Tags and types are read as flat lists here; the tree methods below return the same kinds
        /// of thought as hierarchies.
        /// </summary>
        public override ThoughtListResponse GetTags( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetTags( tx );
        }

        public override ThoughtListResponse GetTypes( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetTypes( tx );
        }

        /// <summary>
        /// Type and tag trees come from the same brainLogic call and differ only in the ThoughtKind
        /// passed, Type here and Tag in the next method.
        /// </summary>
        public override GenericResponse<KeyedTreeNode<Thought, Guid>> GetThoughtTypeTree( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetThoughtTree( tx, ThoughtKind.Type );
        }

        public override GenericResponse<KeyedTreeNode<Thought, Guid>> GetThoughtTagTree( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetThoughtTree( tx, ThoughtKind.Tag );
        }

        /// <summary>
        /// Link types use their own tree method, keyed by Guid like the thought trees.
        /// </summary>
        public override GenericResponse<KeyedTreeNode<Link, Guid>> GetLinkTypeTree( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetLinkTypeTree( tx );
        }

        /// <summary>
        /// As with SetTag, one overload takes a type name and auto-capitalise flag and the other an
        /// existing type id.
        /// </summary>
        public override IdResponse SetType( Guid brainId, List<Guid> thoughtIds, string typeName, bool autoCap )
        {
            return UseTransaction( brainId, tx => brainLogic.SetThoughtType( tx, thoughtIds, typeName, autoCap ) );
        }

        public override IdResponse SetType( Guid brainId, List<Guid> thoughtIds, Guid typeId )
        {
            return UseTransaction( brainId, tx => brainLogic.SetThoughtType( tx, thoughtIds, typeId ) );
        }

        public override BasicResponse ClearThoughtType( Guid brainId, List<Guid> thoughtIds )
        {
            return UseTransaction( brainId, tx => brainLogic.ClearThoughtType( tx, thoughtIds ) );
        }

        /// <summary>
        /// The last argument to brainLogic is fixed at false, so callers of this method cannot
        /// choose it.
        /// </summary>
        public override AttachPathResponse AttachExternalPath( Guid brainId, EntityType sourceType, Guid sourceId, string title, string path, BasicAttachmentType basicAttachmentType, bool createChild, UrlUpdateType urlUpdateType )
        {
            return UseTransaction( brainId, tx => brainLogic.AttachExternalPath( tx, sourceType, sourceId, title, path, basicAttachmentType, createChild, urlUpdateType, false ) );
        }

        /// <summary>
        /// Resolves conflicts by operation id, in a separate transaction from the one that produced
        /// them.
        /// </summary>
        public override AttachmentsResponse ResolveAttachPathConflicts( Guid brainId, Guid operationId )
        {
            return UseTransaction( brainId, tx => brainLogic.ResolveAttachPathConflicts( tx, operationId ) );
        }

        /// <summary>
        /// Deletion of the whole list runs in one transaction and commits only if brainLogic
        /// reports success.
        /// </summary>
        public override BasicResponse DeleteThoughts( Guid brainId, List<Guid> thoughtIds )
        {
            return UseTransaction( brainId, tx => brainLogic.DeleteThoughts( tx, thoughtIds ) );
        }

        /// <summary>
        /// The theme, settings and wallpaper stream are saved in one transaction; the stream is
        /// passed on and is not closed here.
        /// </summary>
        public override BasicResponse SetBrainTheme( Guid brainId, List<BrainSetting> settings, ThemeData theme, FileStream wallPaperFileStream )
        {
            return UseTransaction( brainId, tx => brainLogic.SetBrainTheme( tx, settings, theme, wallPaperFileStream ) );
        }

        public override BasicResponse SetBrainSetting( Guid brainId, List<BrainSetting> settings, BrainSettingKey key, string value )
        {
            return UseTransaction( brainId, tx => brainLogic.SetBrainSetting( tx, settings, key, value ) );
        }

        /// <summary>
        /// The response from UseTransaction is discarded, so callers get no result; a failure is
        /// still logged and left uncommitted, but is not reported back.
        /// </summary>
        public override void ChangeWallpaper( Guid brainId, FileStream fileStream )
        {
            UseTransaction( brainId, tx => brainLogic.ChangeWallpaper( tx, fileStream ) );
        }

        /// <summary>
        /// Like ChangeWallpaper, the response is dropped after UseTransaction has committed or
        /// logged it.
        /// </summary>
        public override void ChangeBrainIcon( Guid brainId, FileStream fileStream )
        {
            UseTransaction( brainId, tx => brainLogic.ChangeBrainIcon( tx, fileStream ) );
        }

        /// <summary>
        /// The brain id is also passed to brainLogic alongside the access context, so the bundle
        /// can record which brain it came from.
        /// </summary>
        public override GenericResponse<ThoughtClipboardBundle> GetThoughtClipboardBundle( Guid brainId, List<Guid> thoughtIds, bool onlyTagAndTypeLinks )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetThoughtClipboardBundle( tx, brainId, thoughtIds, onlyTagAndTypeLinks );
        }

        /// <summary>
        /// A paste may produce conflicts that ResolvePasteConflicts later settles by bundle id in
        /// its own transaction.
        /// </summary>
        public override GenericResponse<ThoughtPasteResponseData> PasteThoughts( Guid brainId, Guid targetThoughtId, ThoughtClipboardBundle bundle, bool pasteFromTextOutline )
        {
            return UseTransaction( brainId, tx => brainLogic.PasteThoughts( tx, targetThoughtId, bundle, pasteFromTextOutline ) );
        }

        public override BasicResponse ResolvePasteConflicts( Guid brainId, Guid targetThoughtId, Guid bundleId, PasteConflictResponse pasteConflictResponse, bool pasteFromTextOutline )
        {
            return UseTransaction( brainId, tx => brainLogic.ResolvePasteConflicts( tx, targetThoughtId, bundleId, pasteConflictResponse, pasteFromTextOutline ) );
        }

        /// <summary>
        /// The only method here with no brain id and no access context: it goes straight to
        /// brainLogic with the list id and a range given by start index and count.
        /// </summary>
        public override ThoughtListRangeResponse GetThoughtListRange( Guid listId, int startIndex, int count )
        {
            return brainLogic.GetThoughtListRange( listId, startIndex, count );
        }

        /// <summary>
        /// Returns nothing, like the wallpaper and brain icon methods; any Stream is accepted, not
        /// only a FileStream.
        /// </summary>
        public override void ChangeThoughtIcon( Guid brainId, Guid thoughtId, Stream fileStream )
        {
            UseTransaction( brainId, tx => brainLogic.ChangeThoughtIcon( tx, thoughtId, fileStream ) );
        }

        public override GenericResponse<List<Guid>> GetPinIds( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetPinIds( tx );
        }

        /// <summary>
        /// The link setters below each change one property in one transaction and return the link
        /// response produced by brainLogic.
        /// </summary>
        public override LinkResponse SetLinkName( Guid brainId, Guid linkId, string name )
        {
            return UseTransaction( brainId, tx => brainLogic.SetLinkName( tx, linkId, name ) );
        }

        public override LinkResponse SetLinkColor( Guid brainId, Guid linkId, Color? color )
        {
            return UseTransaction( brainId, tx => brainLogic.SetLinkColor( tx, linkId, color ) );
        }

        public override LinkResponse SetLinkThickness( Guid brainId, Guid linkId, int thick )
        {
            return UseTransaction( brainId, tx => brainLogic.SetLinkThickness( tx, linkId, thick ) );

        }

        /// <summary>
        /// Forwards to SetLinkDirVal; dirVal is an int passed through without checks.
        /// </summary>
        public override LinkResponse SetLinkDirValue( Guid brainId, Guid linkId, int dirVal )
        {
            return UseTransaction( brainId, tx => brainLogic.SetLinkDirVal( tx, linkId, dirVal ) );
        }

        public override LinkResponse SetLinkType( Guid brainId, Guid linkId, Guid typeId )
        {
            return UseTransaction( brainId, tx => brainLogic.SetLinkType( tx, linkId, typeId ) );
        }

        public override LinkResponse CreateLinkType( Guid brainId, string typeName )
        {
            return UseTransaction( brainId, tx => brainLogic.CreateLinkType( tx, typeName ) );
        }

        public override LinkResponse GetLink( Guid brainId, Guid linkId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetLink( tx, linkId );
        }

        /// <summary>
        /// Accepts any enumerable of ids and passes it on without materialising it here.
        /// </summary>
        public override LinkListResponse GetLinks( Guid brainId, IEnumerable<Guid> linkIds )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetLinks( tx, linkIds );
        }

        /// <summary>
        /// thoughtA and thoughtB are passed in the order given, together with the relation.
        /// </summary>
        public override LinkResponse MoveLink( Guid brainId, Guid linkId, Guid thoughtA, Guid thoughtB, LinkRelation relation )
        {
            return UseTransaction( brainId, tx => brainLogic.MoveLink( tx, linkId, thoughtA, thoughtB, relation ) );
        }

        public override AttachmentsResponse SetAttachmentName( Guid brainId, Guid attId, string name )
        {
            return UseTransaction( brainId, tx => brainLogic.SetAttachmentName( tx, attId, name ) );
        }

        /// <summary>
        /// position is a double forwarded unchanged; any ordering meaning is applied inside
        /// brainLogic.
        /// </summary>
        public override AttachmentsResponse SetAttachmentPosition( Guid brainId, Guid attId, double position )
        {
            return UseTransaction( brainId, tx => brainLogic.SetAttachmentPosition( tx, attId, position ) );
        }

        public override BasicResponse SetAttachmentLocation( Guid brainId, Guid attachmentId, AttachmentType newType, string newLocation )
        {
            return UseTransaction( brainId, tx => brainLogic.SetAttachmentLocation( tx, attachmentId, newType, newLocation ) );
        }

        /// <summary>
        /// Records a file's modification time and length on the attachment, committed on success.
        /// </summary>
        public override BasicResponse SetAttachmentFileInfo( Guid brainId, Guid attachmentId, DateTime fileModTime, long fileLength )
        {
            return UseTransaction( brainId, tx => brainLogic.SetAttachmentFileInfo( tx, attachmentId, fileModTime, fileLength ) );
        }

        /// <summary>
        /// The list order is the new pin order, and the whole reorder is committed in one
        /// transaction.
        /// </summary>
        public override BasicResponse SetPinOrder( Guid brainId, List<Guid> sortedPinIds )
        {
            return UseTransaction( brainId, tx => brainLogic.SetPinOrder( tx, sortedPinIds ) );
        }

        public override BasicResponse RememberThoughts( Guid brainId, List<Guid> thoughtIds )
        {
            return UseTransaction( brainId, tx => brainLogic.RememberThoughts( tx, thoughtIds ) );
        }

        /// <summary>
        /// Returns the affected link ids; every source thought is handled in the same transaction.
        /// </summary>
        public override GenericResponse<List<Guid>> CreateOrMoveLinks( Guid brainId, List<Guid> sourceThoughts, Guid targetThought, LinkRelation relation )
        {
            return UseTransaction( brainId, tx => brainLogic.CreateOrMoveLinks( tx, sourceThoughts, targetThought, relation ) );
        }

        /// <summary>
        /// The write goes through a transaction and is committed only on success; the stream is not
        /// closed here.
        /// </summary>
        public override BlobWriteResponse WriteAttachmentFile( Guid brainId, Guid attachmentId, FileStream fileStream )
        {
            return UseTransaction( brainId, tx => brainLogic.WriteAttachmentFile( tx, attachmentId, fileStream ) );
        }

        /// <summary>
        /// Reading attachment data needs only an access context.
        /// </summary>
        public override BlobReadResponse ReadAttachmentFile( Guid brainId, Guid attachmentId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.ReadAttachmentFile( tx, attachmentId );
        }

        public override AttachmentsResponse GetAttachmentsByLocation( Guid brainId, AttachmentType type, string location )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetAttachmentsByLocation( tx, type, location );
        }

        public override AttachmentsResponse GetAttachment( Guid brainId, Guid attachmentId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetAttachment( tx, attachmentId );
        }

        /// <summary>
        /// Removal of a notes asset attachment commits only on success, like the other attachment
        /// writes.
        /// </summary>
        public override AttachmentsResponse RemoveNotesAssetAttachment( Guid brainId, Guid attachmentId )
        {
            return UseTransaction( brainId, tx => brainLogic.RemoveNotesAssetAttachment( tx, attachmentId ) );
        }

        /// <summary>
        /// Restores an attachment with a caller-chosen id, type and file path, all forwarded
        /// unchanged.
        /// </summary>
        public override AttachmentsResponse RestoreAttachment( Guid brainId, Guid sourceId, EntityType sourceType, string filePath, Guid attachmentId, AttachmentType attachmentType )
        {
            return UseTransaction( brainId, tx => brainLogic.RestoreAttachment( tx, sourceId, sourceType, filePath, attachmentId, attachmentType ) );
        }

        /// <summary>
        /// The notes indicator and event count setters store values the caller has already worked
        /// out; no counting happens here.
        /// </summary>
        public override BasicResponse SetThoughtNotesIndicator( Guid brainId, Guid sourceId, bool hasNotes )
        {
            return UseTransaction( brainId, tx => brainLogic.SetThoughtNotesIndicator( tx, sourceId, hasNotes ) );
        }

        public override BasicResponse SetThoughtEventCount( Guid brainId, Guid sourceId, int eventCount )
        {
            return UseTransaction( brainId, tx => brainLogic.SetThoughtEventCount( tx, sourceId, eventCount ) );
        }

        /// <summary>
        /// Maps to CalculateThoughtIcon with the flag true and runs in a transaction, so whatever
        /// that call records is committed when it succeeds.
        /// </summary>
        public override GenericResponse<ThoughtIconInfo> VerifyThoughtIcon( Guid brainId, Guid thoughtId )
        {
            return UseTransaction( brainId, tx => brainLogic.CalculateThoughtIcon( tx, thoughtId, true ) );
        }

        public override GenericResponse<int> CountThoughts( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.CountThoughts( tx );
        }

        public override GenericResponse<int> CountLinks( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.CountLinks( tx );
        }

        public override GenericResponse<int> CountForgottenThoughts( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.CountForgottenThoughts( tx );
        }

        /// <summary>
        /// Wraps the single type in a one-element set and then follows the same path as the set
        /// overload, so both overloads count the same way.
        /// </summary>
        public override GenericResponse<int> CountAttachments( Guid brainId, AttachmentType attachmentType )
        {
            var types = new HashSet<AttachmentType>();
            types.Add( attachmentType );
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.CountAttachments( tx, types );
        }

        public override GenericResponse<int> CountAttachments( Guid brainId, HashSet<AttachmentType> attachmentTypes )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.CountAttachments( tx, attachmentTypes );
        }

        public override GenericResponse<int> CountInternalAttachments( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.CountInternalAttachments( tx );
        }

        public override GenericResponse<int> CountNotesAttachments( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.CountNotesAttachments( tx );
        }

        /// <summary>
        /// The internal file and icon file totals are returned as long values from brainLogic
        /// without conversion.
        /// </summary>
        public override GenericResponse<long> GetInternalFilesSize( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetInternalFilesSize( tx );
        }

        public override GenericResponse<long> GetIconFilesSize( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetIconFilesSize( tx );
        }

        /// <summary>
        /// Runs in a transaction so that a sync point, if brainLogic creates one, is committed on
        /// success; if none is needed there may be nothing to commit.
        /// </summary>
        public override BasicResponse CreateSyncPointIfNeeded( Guid brainId )
        {
            return UseTransaction( brainId, tx => brainLogic.CreateSyncPointIfNeeded( tx ) );
        }

        /// <summary>
        /// One overload selects logs by entity id, optionally with related logs; the other by a
        /// time window. Both are capped by maxLogs.
        /// </summary>
        public override GenericResponse<List<ModificationLog>> GetModificationLogs( Guid brainId, Guid id, int maxLogs, bool includeRelatedLogs )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetModificationLogs( tx, id, maxLogs, includeRelatedLogs );
        }

        public override GenericResponse<List<ModificationLog>> GetModificationLogs( Guid brainId, DateTime startTime, DateTime endTime, int maxLogs )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetModificationLogs( tx, startTime, endTime, maxLogs );
        }

        /// <summary>
        /// The brain id is read from the user before any transaction exists, so a null user throws
        /// NullReferenceException without reaching UseTransaction's logging.
        /// </summary>
        public override BasicResponse SaveBrainUser( BrainUser user )
        {
            return UseTransaction( user.BrainId, tx => brainLogic.SaveBrainUser( tx, user ) );
        }

        public override GenericResponse<BrainUser> GetBrainUser( Guid brainId, Guid userId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetBrainUser( tx, userId );
        }

        public override CalendarEventResponse GetCalendarEvent( Guid brainId, Guid eventId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetCalendarEvent( tx, eventId );
        }

        /// <summary>
        /// The created event comes back in the response, and it is committed only on success.
        /// </summary>
        public override CalendarEventResponse CreateCalendarEvent( Guid brainId, CalendarEvent calEvent )
        {
            return UseTransaction( brainId, tx => brainLogic.CreateCalendarEvent( tx, calEvent ) );
        }

        /// <summary>
        /// localStartTime may be null; howToHandleEvent tells brainLogic how a recurring series is
        /// treated and is forwarded unchanged.
        /// </summary>
        public override BasicResponse SaveCalendarEvent( Guid brainId, Guid calEventId, DateTime? localStartTime, CalendarEventUpdateInfo updateData, RecurringEventHandling howToHandleEvent )
        {
            return UseTransaction( brainId, tx => brainLogic.SaveCalendarEvent( tx, calEventId, localStartTime, updateData, howToHandleEvent ) );
        }

        /// <summary>
        /// Returns a count in a generic response; all deletions share one transaction, with
        /// progress reported through the callback.
        /// </summary>
        public override GenericResponse<int> DeleteCalendarEvents( Guid brainId, List<CalendarEvent> calendarEvents, Action<int> updateProgress )
        {
            return UseTransaction( brainId, tx => brainLogic.DeleteCalendarEvents( tx, calendarEvents, updateProgress ) );
        }

        public override CalendarEventListResponse GetCalendarEvents( Guid brainId, DateTime startTime, DateTime endTime )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetCalendarEvents( tx, startTime, endTime );
        }

        /// <summary>
        /// The second argument to brainLogic is fixed at true for every caller.
        /// </summary>
        public override CalendarEventListResponse GetCalendarEventsFor( Guid brainId, Guid sourceId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetCalendarEventsFor( tx, sourceId, true );
        }

        public override GenericResponse<List<Guid>> GetRecurringInstancesForCalendarEvent( Guid brainId, Guid calendarEventId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetRecurringInstancesForCalendarEvent( tx, calendarEventId );
        }

        public override CalendarEventListResponse GetRecurringCalendarEvents( Guid brainId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetRecurringCalendarEvents( tx );
        }

        /// <summary>
        /// Paths and the in/out operation are forwarded unchanged; the attachment record change
        /// commits only on success.
        /// </summary>
        public override AttachmentsResponse MoveAttachmentInOrOutOfBrain( Guid brainId, Guid attachmentId, string originalPath, string newAttachmentPath, InOutBrainOperation operation )
        {
            return UseTransaction( brainId, tx => brainLogic.MoveAttachmentInOrOutOfBrain( tx, attachmentId, originalPath, newAttachmentPath, operation ) );
        }

        /// <summary>
        /// The two dictionaries are keyed by attachment id and passed through; progress is reported
        /// through the callback.
        /// </summary>
        public override AttachmentsResponse MoveAttachmentsIntoBrain( Guid brainId, List<Guid> attachmentIds, Dictionary<Guid, string> fileOrDirectoryNames, Dictionary<Guid, string> fileOrDirectoryOriginalPaths, InOutBrainOperation operation, Action<int> updateProgress )
        {
            return UseTransaction( brainId, tx => brainLogic.MoveAttachmentsIntoBrain( tx, attachmentIds, fileOrDirectoryNames, fileOrDirectoryOriginalPaths, operation, updateProgress ) );
        }

        /// <summary>
        /// The preview runs through UseTransaction like the write methods, so it is committed when
        /// brainLogic reports success.
        /// </summary>
        public override GenericResponse<List<FindAndReplaceResult>> PreviewFindAndReplace( Guid brainId, FindAndReplaceType type, string find, string replace, bool ignoreCase, bool isRegex )
        {
            return UseTransaction( brainId, tx => brainLogic.PreviewFindAndReplace( tx, type, find, replace, ignoreCase, isRegex ) );
        }

        /// <summary>
        /// Applies the given preview results in one transaction, with progress reported through the
        /// callback.
        /// </summary>
        public override BasicResponse ExecuteFindAndReplace( Guid brainId, List<FindAndReplaceResult> previewResults, Action<int> progressCallback )
        {
            return UseTransaction( brainId, tx => brainLogic.ExecuteFindAndReplace( tx, previewResults, progressCallback ) );
        }

        /// <summary>
        /// Reads a title for any attachment source through an access context.
        /// </summary>
        public override GenericResponse<string> GetContentTitle( Guid brainId, IAttachmentSource attachmentSource )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetContentTitle( tx, attachmentSource );
        }

        public override GenericResponse<string> GetLinkContentTitleFromThoughtIds( Guid brainId, Guid thoughtIdA, Guid thoughtIdB )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetLinkContentTitleFromThoughtIds( tx, thoughtIdA, thoughtIdB );
        }

        /// <summary>
        /// Field instances and field definitions each have save, get and delete here; saves and
        /// deletes commit on success, while gets only read.
        /// </summary>
        public override BasicResponse SaveFieldInstance( Guid brainId, FieldInstance fieldInstance )
        {
            return UseTransaction( brainId, tx => brainLogic.SaveFieldInstance( tx, fieldInstance ) );
        }

        public override GenericResponse<FieldInstance> GetFieldInstance( Guid brainId, Guid fieldInstanceId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetFieldInstance( tx, fieldInstanceId );
        }

        public override GenericResponse<FieldInstance> GetFieldInstanceFromSource( Guid brainId, Guid sourceId, Guid fieldDefinitionId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetFieldInstanceFromSource( tx, sourceId, fieldDefinitionId );
        }

        public override BasicResponse DeleteFieldInstance( Guid brainId, Guid fieldInstanceId )
        {
            return UseTransaction( brainId, tx => brainLogic.DeleteFieldInstance( tx, fieldInstanceId ) );
        }

        public override BasicResponse SaveFieldDefinition( Guid brainId, FieldDefinition fieldDefinition )
        {
            return UseTransaction( brainId, tx => brainLogic.SaveFieldDefinition( tx, fieldDefinition ) );
        }

        public override GenericResponse<FieldDefinition> GetFieldDefinition( Guid brainId, Guid fieldDefinitionId )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetFieldDefinition( tx, fieldDefinitionId );
        }

        public override BasicResponse DeleteFieldDefinition( Guid brainId, Guid fieldDefinitionId )
        {
            return UseTransaction( brainId, tx => brainLogic.DeleteFieldDefinition( tx, fieldDefinitionId ) );
        }

        /// <summary>
        /// The private-thought flag here is named shouldHidePrivateThoughts and is passed in the
        /// same position as the exclude flag in the other search methods.
        /// </summary>
        public override ThoughtResponse GetFirstThoughtStartingWith( Guid brainId, string query, bool includeForgottenThoughts, bool shouldHidePrivateThoughts )
        {
            var tx = txProvider.GetAccessContext( brainId );
            return brainLogic.GetFirstThoughtStartingWith( tx, query, includeForgottenThoughts, shouldHidePrivateThoughts );
        }
    }
}
