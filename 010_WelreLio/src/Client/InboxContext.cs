/*
 * Gives one user's inbox a client-side view. The inbox is a thought whose id is derived from the
 * brain's user id, and its attachments directory is resolved once at construction. Every
 * attachment operation passes straight to the BrainContext with that thought as the owner, and
 * GetAttachments returns the attachments newest first. Search combines a native file search over
 * the inbox directory, matched back to File attachments by local path, with a substring check on
 * the name and location of Url attachments. SearchAsync runs that search off the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Sys.Logging;
using WelreLio.Core;

using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Response;

namespace WelreLio.Client
{
    public sealed class InboxContext
    {
        private static readonly ILogger logger = LogManager.GetLogger( "WelreLio.Client.InboxContext" );

        public readonly string InboxDirectoryPath;
        public readonly BrainContext BrainContext;
        private readonly INativeClientUtilities nativeClientUtilities;

        public Guid UserMetaBrainId { get { return BrainContext.BrainId; } }
        public Guid InboxThoughtId { get; }
        public ExtendedBrainInfo Brain { get { return BrainContext.Brain; } }



        public InboxContext( IBrainFilePathResolverFactory brainFilePathResolverFactory, BrainContext brainContext, INativeClientUtilities nativeClientUtilities )
        {
            this.BrainContext = brainContext;
            this.nativeClientUtilities = nativeClientUtilities;
            // The inbox thought id is computed from the owning user's id, so it stays fixed for
            // the lifetime of this object.
            this.InboxThoughtId = UserMetaBrainHelper.GetInboxThoughtId( brainContext.Brain.UserId );
            // The resolver is built for the brain's access context and the directory is resolved
            // only here. Search scans this path and matches its hits against each attachment's
            // LocalFilePath, so files outside it are never found.
            this.InboxDirectoryPath = brainFilePathResolverFactory.CreateWithAccessContext( brainContext.Brain.AccessContext ).ResolveAttachmentsDirectory( InboxThoughtId );
        }

        #region Attachments

        public List<ResolvedAttachment> GetAttachments()
        {
            GenericResponse<List<ResolvedAttachment>> response = BrainContext.GetResolvedAttachments( InboxThoughtId, Attachment.SourceKind.Thought );

            // The comparator returns 1 when x is older, so the list ends up newest first: creation
            // times 09:00, 11:00, 10:00 sort to 11:00, 10:00, 09:00.
            if ( response.Item != null ) // OrderBy has problems with Visual Studio 2013 debugging, so we use Sort
                response.Item.Sort( (x, y) => (x.Attachment.CreationDateTime < y.Attachment.CreationDateTime) ? 1 : ((x.Attachment.CreationDateTime > y.Attachment.CreationDateTime) ? -1 : 0) );

            // A response with no Item still yields an empty list, so callers can iterate without a
            // null check.
            return response.Item ?? new List<ResolvedAttachment>();
        }

        public AttachmentsResponse SetAttachmentName( Guid attachmentId, string newName )
        {
            return BrainContext.SetAttachmentName( newName, attachmentId );
        }

        public BasicResponse SetAttachmentLocation( Guid attachmentId, AttachmentType attachmentType, string newLocation )
        {
            return BrainContext.SetAttachmentLocation( newLocation, attachmentType, attachmentId );
        }

        public AttachmentsResponse AddFiles( AttachmentDisposition attachmentDisposition, string[] filePaths )
        {
            // Files are attached to the inbox thought as a Thought source with layout Unknown, and
            // a name clash keeps both files instead of replacing one.
            return BrainContext.AttachPathsToExistingEntity( null, new Plex.AttachmentSourceInfo( this.InboxThoughtId, Attachment.SourceKind.Thought, Plex.LayoutType.Unknown ), attachmentDisposition, AttachmentConflictResolution.KeepBoth, filePaths );
        }

        public AttachmentsResponse RemoveAttachment( Guid attachmentId, bool isUserAction )
        {
            return BrainContext.RemoveAttachment( attachmentId, isUserAction );
        }

        public AttachmentsResponse RemoveAttachments( List<Guid> attachmentsIds, bool isUserAction, Action<int> updateProgress )
        {
            return BrainContext.RemoveAttachments( attachmentsIds, isUserAction, updateProgress );
        }

        public AttachmentsResponse AddUrl( string title, string url )
        {
            return BrainContext.AttachExternalUrlPath( InboxThoughtId, Attachment.SourceKind.Thought, title, url );
        }

        #endregion

        /// <summary>
        /// The search runs on the thread pool. The task result is null for a blank query and
        /// otherwise a possibly empty set of attachment ids.
        /// </summary>
        public async Task<HashSet<Guid>> SearchAsync( string query )
        {
            return await Task.Run( () => Search( query ) );
        }

        private HashSet<Guid> Search( string query )
        {
            // Null, empty or whitespace queries return null rather than an empty set, which lets
            // callers tell no search apart from no hits.
            if ( string.IsNullOrWhiteSpace( query ) )
                return null;

            HashSet<Guid> results = new HashSet<Guid>();

            // Get matching files first
            List<string> fileMatches = nativeClientUtilities.FileSearch( this.InboxDirectoryPath, query, trueFalsePath: true, trueFalseCase: false ).Select( r => r.ToLowerInvariant() ).ToList();
            List<ResolvedAttachment> attachments = this.GetAttachments();
            // Paths from the native search and each File attachment's LocalFilePath are both
            // lower-cased with the invariant culture, so a match is by whole path, ignoring case.
            foreach ( ResolvedAttachment attachment in attachments.Where( a => a.Type == AttachmentType.File ) )
            {
                if ( fileMatches.Contains( attachment.LocalFilePath.ToLowerInvariant() ) )
                    results.Add( attachment.Id );
            }

            // Then name and path
            string lowerQuery = query.ToLowerInvariant();
            // Url attachments have no file to scan, so they match when the lower-cased query
            // appears anywhere in their name or their location.
            foreach ( ResolvedAttachment attachment in attachments.Where( a => a.Type == AttachmentType.Url ) )
            {
                if ( attachment.Name.ToLowerInvariant().Contains( lowerQuery ) ||
                     attachment.Location.ToLowerInvariant().Contains( lowerQuery ) )
                    results.Add( attachment.Id );
            }

            return results;
        }
    }
}
