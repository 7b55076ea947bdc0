/*
 * Runs a file search over a brain's directory using the native file search and maps the hits back
 * to SearchResult items. Internal searches parse each hit's path into an id and a path relative to
 * its folder. Note files become notes results, and other files become attachment results found by
 * comparing normalized locations. External searches look attachments up by the hit's full path. A
 * data connection is opened per hit for these lookups, and notes results and attachment results
 * are gathered in separate lists that are joined at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Newtonsoft.Json;

using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;
using NoteType = WelreLio.Core.Model.NoteFormat;

namespace WelreLio.Client
{
    internal sealed class ClientAttachmentSearchLogic : IAttachmentSearchLogic
    {
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Client.ClientAttachmentSearchLogic");

        private readonly IBrainDataConnectionManager brainDataConnectionManager;
        private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;
        private readonly INativeClientUtilities nativeClientUtilities;
        private readonly ClientLogic clientLogic;

        public ClientAttachmentSearchLogic(IBrainDataConnectionManager brainDataConnectionManager, IBrainFilePathResolverFactory brainFilePathResolverFactory, INativeClientUtilities nativeClientUtilities, ClientLogic clientLogic)
        {
            this.brainDataConnectionManager = brainDataConnectionManager;
            this.brainFilePathResolverFactory = brainFilePathResolverFactory;
            this.nativeClientUtilities = nativeClientUtilities;
            this.clientLogic = clientLogic;
        }

        public List<SearchResult> AttachmentSearch(AccessContext accessContext, string query, bool searchInternal, bool searchExternal)
        {
            // Only one mode may be asked for: both true throws, and with both false every hit goes
            // down the external branch.
            if (searchInternal & searchExternal)
            {
                throw new Exception("Cannot search both internal and external files at once.");
            }

            if (string.IsNullOrWhiteSpace(query))
            {
                return new List<SearchResult>();
            }

            var searchResults = new List<SearchResult>();
            var notesFileSearchResults = new List<SearchResult>();
            var brainDir = brainFilePathResolverFactory.ResolveBrainDirectory(accessContext);
            foreach (var result in nativeClientUtilities.FileSearch(brainDir, query, searchInternal, searchExternal))
            {
                // Ensure the result exists.
                try
                {
                    // A hit that no longer exists, or whose existence check throws, is skipped;
                    // the throw is logged as a warning first.
                    if (!File.Exists(result))
                    {
                        continue;
                    }
                }
                catch (Exception e)
                {
                    logger.Warn(LogMessage.Create("Caught exception while checking if file exists:\n   Message:" + e.Message + "\n   filePath:" + result));
                    continue;
                }

                var fileName = Path.GetFileName(result);

                if (searchInternal)
                {
                    string attachmentParentDirPath;
                    Guid brainId;
                    string pathRelativeToSource;
                    if (!this.clientLogic.TryParseAttachmentPath(result, out attachmentParentDirPath, out _, out brainId, out pathRelativeToSource))
                    {
                        logger.Warn(LogMessage.Create("Failed to parse attachment path for internal attachment: " + result));
                    }
                    else if (brainId != accessContext.BrainId && !pathRelativeToSource.StartsWith(".data", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Reached only when the parsed id differs from the context's brain id and
                        // the relative path does not start with .data, ignoring case; other parsed
                        // hits are dropped without a log entry.
                        var isHtmlNote = pathRelativeToSource.StartsWith(Path.Combine("Notes", "Notes."), StringComparison.InvariantCultureIgnoreCase);
                        // Welrelio folder is found by cutting the relative part off the end of the
                        // full path, and an HTML note is dropped when a Markdown note sits beside
                        // it.
                        if (isHtmlNote && File.Exists(Path.Combine(result.Remove(result.Length - pathRelativeToSource.Length), FileManager.GetNotesFileName(NoteType.Markdown))))
                        {
                            logger.Info(LogMessage.Create("Ignoring search result from Notes.html file since Notes.md exists."));
                            continue;
                        }

                        // The Markdown check needs the whole relative path to be Notes.md, while
                        // the HTML check above matches any name starting with Notes. inside a
                        // Notes folder. Either kind yields a notes result for the parsed id and
                        // skips the attachment lookup.
                        var isMarkdownNote = pathRelativeToSource.Equals("Notes.md", StringComparison.InvariantCultureIgnoreCase);

                        if (isHtmlNote || isMarkdownNote)
                        {
                            notesFileSearchResults.Add(SearchResult.FromNotesFile(brainId));
                            continue;
                        }

                        using (var connection = this.brainDataConnectionManager.GetConnection(accessContext))
                        {
                            // Locations match after NormalizePathForAttachment, so a stored
                            // location and the hit's relative path that differ only in slash
                            // direction or letter case still pair up. The first match wins, and no
                            // match is logged as an error.
                            var attachment = connection.GetAllAttachments(brainId).Where(a => this.NormalizePathForAttachment(a.Location) == this.NormalizePathForAttachment(pathRelativeToSource)).FirstOrDefault();
                            if (attachment != null)
                            {
                                searchResults.Add(SearchResult.FromAttachmentFile(brainId, fileName, attachment.Id));
                            }
                            else
                            {
                                logger.Error(LogMessage.Create($"Attachment for {brainId} with path {pathRelativeToSource} could not be found."));
                            }
                        }
                    }
                }
                else
                {
                    using (var connection = this.brainDataConnectionManager.GetConnection(accessContext))
                    {
                        // An external hit can yield several results, one per file attachment
                        // recorded at that full path, each tied to the attachment's SourceId.
                        foreach (var attachment in connection.GetAttachments(AttachmentType.File, result))
                        {
                            searchResults.Add(SearchResult.FromAttachmentFile(attachment.SourceId, fileName, attachment.Id));
                        }
                    }
                }
            }

            // Move notes files search results to the bottom of the list since they could be obsolete.
            var combinedSearchResults = new List<SearchResult>();
            // Notes results are added first, so they lead the returned list ahead of the
            // attachment results.
            combinedSearchResults.AddRange(notesFileSearchResults);
            combinedSearchResults.AddRange(searchResults);

            return combinedSearchResults;
        }

        /// <summary>
        /// For example, "Files\Report.PDF" becomes "files/report.pdf".
        /// </summary>
        private string NormalizePathForAttachment(string path)
        {
            path = path.Replace('\\', '/');
            return path.ToLowerInvariant();
        }
    }
}
