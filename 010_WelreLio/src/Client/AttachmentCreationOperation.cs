/*
 * Inspects one source path and works out the attachment's type, name, location and proposed
 * thought name. When the source cannot be used it records alerts and clears CanContinue. Absolute
 * file URIs are resolved to local folders or files, retrying with a trailing space and then
 * URL-decoded. Any other absolute URI becomes a web page. The caller then assigns a Destination,
 * and PrepareDestination passes the stored proposed thought name to it. The alert enum lists the
 * reasons an operation can be stopped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Sys;

namespace WelreLio.Client
{
    public enum AttachmentOperationAlert
    {
        InternalPathExceedsMaximumLength,
        ExternalPathExceedsMaximumLength,
        FileNotFound
    }
}

namespace WelreLio.Client.AttachmentCreation
{
    using Utils = WelreLio.Core.Utils; // the namespace WelreLio.Client.Utils hides the class
    public sealed class AttachmentCreationOperation
    {
        /// <summary>
        /// Read by the group, which joins these alerts across all of its operations.
        /// </summary>
        private readonly List<AttachmentOperationAlert> alerts = new List<AttachmentOperationAlert>();
        /// <summary>
        /// Folder name, file name without extension, or web page name; it stays null when the path
        /// is not an absolute URI.
        /// </summary>
        private string proposedThoughtName;

        public AttachmentCreationOperation(string path, bool isDispositionInternal, UrlUpdateType urlUpdateType, string proposedName = null)
        {
            CanContinue = true;
            SourcePath = path;
            UrlUpdateType = urlUpdateType;
            // A path that is not an absolute URI stops here with CanContinue false, no alert and
            // no attachment type.
            if (!Uri.TryCreate(path, UriKind.Absolute, out var resultingUri))
            {
                CanContinue = false;
                return;
            }

            if (resultingUri.IsFile)
            {
                // Passed to NamingHelper.ClipName below: false for folders, true for files.
                var clipIfNeeded = true;
                SourcePath = path = resultingUri.LocalPath;

                // If we cannot find the path, it might be because it has trailing space at the end, try and use that
                if (!Directory.Exists(path) && !File.Exists(path))
                {
                    var searchAgain = path + " ";
                    if (Directory.Exists(searchAgain) || File.Exists(searchAgain))
                        SourcePath = path = searchAgain;
                    else
                    {
                        // Last fallback decodes escapes, so a name written with %20 is found as
                        // one containing a space.
                        var deUrlified = WebUtility.UrlDecode(path);
                        if (Directory.Exists(deUrlified) || File.Exists(deUrlified))
                            SourcePath = path = deUrlified;
                    }
                }

                if (Directory.Exists(path))
                {
                    BasicAttachmentType = BasicAttachmentType.Folder;
                    AttachmentName = new DirectoryInfo(path).Name;
                    AttachmentLocation = AttachmentName;
                    proposedThoughtName = AttachmentName;
                    clipIfNeeded = false;
                }
                else if (File.Exists(path))
                {
                    var fileInfo = new FileInfo(path);
                    BasicAttachmentType = BasicAttachmentType.File;
                    AttachmentName = Path.GetFileName(path);
                    AttachmentLocation = AttachmentName;
                    AttachmentLength = fileInfo.Length;
                    AttachmentLastWriteTimeUtc = fileInfo.LastWriteTimeUtc;
                    proposedThoughtName = Path.GetFileNameWithoutExtension(path);
                    clipIfNeeded = true;
                }
                else
                {
                    alerts.Add(AttachmentOperationAlert.FileNotFound);
                    CanContinue = false;
                }

                // Checked even after FileNotFound, so both alerts can be recorded; a
                // 1,100-character path adds ExternalPathExceedsMaximumLength.
                if (path.Length > 1024)
                {
                    alerts.Add(AttachmentOperationAlert.ExternalPathExceedsMaximumLength);
                    CanContinue = false;
                }

                // CanContinue is tested first because AttachmentName is still null when neither a
                // folder nor a file was found; names are clipped to 150 only for internal
                // dispositions.
                if (CanContinue && AttachmentName.Length > 150 && isDispositionInternal)
                {
                    AttachmentName = NamingHelper.ClipName(AttachmentName, 150, clipIfNeeded);
                    AttachmentLocation = AttachmentName;
                }

                return;
            }

            // An over-long web address is cut to its first 1024 characters, but CanContinue stays
            // true.
            BasicAttachmentType = BasicAttachmentType.WebPage;
            if (path.Length > 1024)
            {
                alerts.Add(AttachmentOperationAlert.ExternalPathExceedsMaximumLength);
                SourcePath = path.Substring(0, 1024);
                AttachmentLocation = SourcePath;
            }
            AttachmentLocation = SourcePath;

            // Name order: proposedName, then a title guessed from the URL, then the URL itself
            // when that guess is blank.
            AttachmentName = proposedName ?? Utils.GuessURLTitle(SourcePath);
            if (string.IsNullOrWhiteSpace(AttachmentName))
                AttachmentName = SourcePath;
            proposedThoughtName = AttachmentName;
        }

        public IAttachmentDestination Destination { get; set; }
        public BasicAttachmentType BasicAttachmentType { get; private set; }
        public string SourcePath { get; private set; }
        public string AttachmentName { get; set; }

        /// <summary>
        /// Computed from the current AttachmentName on each read, so later renames show up here.
        /// </summary>
        public string AttachmentNameWithIllegalCharactersFiltered
        {
            get { return Utils.FilterIllegalFilenameCharacters(AttachmentName, false, true); }
        }

        public string AttachmentLocation { get; set; }
        public DateTime AttachmentLastWriteTimeUtc { get; set; }
        public long AttachmentLength { get; set; }

        public bool IsSubOperation { get; set; }
        public bool WasSkipped { get; set; }
        public IEnumerable<AttachmentOperationAlert> Alerts
        {
            get { return alerts; }
        }

        public bool CanContinue { get; private set; }
        public UrlUpdateType UrlUpdateType { get; private set; }

        /// <summary>
        /// Called by the group when a sub-item's relative location is longer than 150 characters.
        /// </summary>
        internal void FlagForExeedingMaxInternalFileNameLength()
        {
            CanContinue = false;
            alerts.Add(AttachmentOperationAlert.InternalPathExceedsMaximumLength);
        }

        /// <summary>
        /// Destination must be set first.
        /// </summary>
        public bool PrepareDestination(BrainContext brainContext, bool activateLastCreatedThought)
        {
            return Destination.Prepare(brainContext, proposedThoughtName, activateLastCreatedThought);
        }
    }
}
