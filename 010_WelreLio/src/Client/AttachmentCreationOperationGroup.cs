/*
 * Builds one AttachmentCreationOperation per input path. Unless the disposition is Link, it also
 * adds one for each file and subfolder beneath an attached folder. A Move request is first turned
 * into Copy, with a user alert and a log entry, at the first existing item whose move check is not
 * Ok. Each root path gets a new destination from the delegate, and its sub-operations share it.
 * CanContinue and Alerts sum up all of the operations.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Sys.Logging;
using PlatformInfo = WelreLio.Common.PlatformInfo;

namespace WelreLio.Client
{
    public enum AttachmentConflictResolution
    {
        AskUser = 0,
        Replace = 1,
        KeepBoth = 2,
        Skip = 3
    }
}

namespace WelreLio.Client.AttachmentCreation
{
    public sealed class AttachmentCreationOperationGroup
    {
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.AttachmentCreationOperationGroup");

        private readonly List<AttachmentCreationOperation> operations = new List<AttachmentCreationOperation>();

        public AttachmentCreationOperationGroup(IEnumerable<string> paths, AttachmentDisposition attachmentDisposition, AttachmentConflictResolution attachmentConflictResolution, CoreFilePathResolver coreFilePathResolver, NotificationManager notificationManager, 
            System.Func<IAttachmentDestination> destinationCreationDelegate, UrlUpdateType urlUpdateType = UrlUpdateType.SourceUrl, string proposedName = null)
        {
            AttachmentDisposition = attachmentDisposition;
            AttachmentConflictResolution = attachmentConflictResolution;
            UrlUpdateType = urlUpdateType;

            // Stops at the first blocked item, so one locked file makes the whole group Copy;
            // paths that are neither files nor folders are passed over.
            if (attachmentDisposition == AttachmentDisposition.Move)
                foreach (var path in paths.Select(StripFileUrl))
                    if (File.Exists(path))
                    {
                        if (CoreUtilities.CheckFileMoveOrDeleteState(path) != MoveOrDeleteState.Ok)
                        {
                            notificationManager.RaiseAlert(Localization.GetText("Error.WarningTitle"),
                                Localization.GetText("Error.CopiedInsteadOfMovedFileMaybeLocked"));
                            AttachmentDisposition = AttachmentDisposition.Copy;

                            logger.Error(st => st("Unexpected exception while deleting {0}. File may be read-only or in use by another application",
                                path));
                            break;
                        }
                    }
                    else
                    {
                        if (Directory.Exists(path))
                        {
                            string details;
                            if (CoreUtilities.CheckFolderMoveOrDeleteState(path, out details) != MoveOrDeleteState.Ok)
                            {
                                notificationManager.RaiseAlert(Localization.GetText("Error.WarningTitle"),
                                    Localization.GetText("Error.CopiedInsteadOfMovedFileMaybeLocked"));
                                AttachmentDisposition = AttachmentDisposition.Copy;

                                // Logs the details text from the folder check rather than the
                                // path.
                                logger.Error(st => st("Unexpected exception while deleting {0}. File may be read-only or in use by another application",
                                    details));
                                break;
                            }
                        }
                    }

            foreach (var path in paths)
            {
                var newPath = StripFileUrl(path);

                // Created once per root path; that root's sub-operations reuse it.
                var destination = destinationCreationDelegate();

                // Every disposition except Link counts as internal, which turns on 150-character
                // name clipping.
                var root = new AttachmentCreationOperation(newPath, AttachmentDisposition != AttachmentDisposition.Link, urlUpdateType, proposedName) {Destination = destination};
                operations.Add(root);

                // Only usable folder roots are expanded; files, web pages and failed paths stay as
                // single operations.
                if (!root.CanContinue || AttachmentDisposition == AttachmentDisposition.Link || root.BasicAttachmentType != BasicAttachmentType.Folder)
                    continue;

                // Locations are relative to the folder above the root, so C:\Docs\Proj\a.txt under
                // root C:\Docs\Proj becomes Proj\a.txt and then Proj/a.txt.
                var parent = new DirectoryInfo(newPath).Parent.FullName;
                // Breadth-first walk: a folder's files are added before its subfolders, which are
                // queued for later levels.
                var queue = new Queue<string>();
                queue.Enqueue(newPath);
                while (queue.Count > 0)
                {
                    var current = queue.Dequeue();
                    // A folder that disappeared before its visit is logged and skipped, so
                    // enumeration does not fail on it.
                    if (!Directory.Exists(current))
                    {
                        logger.Warn(st => st("Missing directory will be skipped: " + current));
                        continue;
                    }

                    foreach (var file in Directory.EnumerateFiles(current))
                    {
                        // Dot-named files are left out.
                        if (Path.GetFileName(file)[0] == '.') continue;
                        // Drops the parent prefix plus one separator, unless the parent already
                        // ends with one, as a drive root like C:\ does.
                        var attachmentLocation = file.Substring((parent.EndsWith($"{Path.DirectorySeparatorChar}") ? parent.Length : parent.Length + 1));
                        if (Path.DirectorySeparatorChar == '\\')
                            attachmentLocation = attachmentLocation.Replace('\\', '/');
                        // Sub-items pass true for internal; the location set next replaces the one
                        // the constructor derived.
                        var operation = new AttachmentCreationOperation(file, true, urlUpdateType, proposedName);
                        operation.AttachmentLocation = attachmentLocation;
                        operation.IsSubOperation = true;
                        operation.Destination = destination;
                        if (attachmentLocation.Length > 150)
                            operation.FlagForExeedingMaxInternalFileNameLength();
                        operations.Add(operation);
                    }

                    foreach (var folder in Directory.EnumerateDirectories(current))
                    {
                        // Dot-named folders are skipped and never queued, so nothing beneath them
                        // is added.
                        if (Path.GetFileName(folder)[0] == '.') continue;
                        var attachmentLocation = folder.Substring((parent.EndsWith($"{Path.DirectorySeparatorChar}")
                            ? parent.Length
                            : parent.Length + 1));
                        if (Path.DirectorySeparatorChar == '\\')
                            attachmentLocation = attachmentLocation.Replace('\\', '/');
                        var operation = new AttachmentCreationOperation(folder, true, urlUpdateType, proposedName);
                        operation.AttachmentLocation = attachmentLocation;
                        operation.IsSubOperation = true;
                        operation.Destination = destination;
                        if (attachmentLocation.Length > 150)
                            operation.FlagForExeedingMaxInternalFileNameLength();
                        operations.Add(operation);
                        // Queued after its own operation, so its contents follow it in the list.
                        queue.Enqueue(folder);
                    }
                }
            }
        }

        private static string StripFileUrl(string path)
        {
            if (!path.StartsWith("file://", System.StringComparison.InvariantCultureIgnoreCase))
                return path;
            var newPath = path.Substring(7);
            if (PlatformInfo.IsWindows && newPath.StartsWith("/", System.StringComparison.InvariantCultureIgnoreCase))
                newPath = newPath.Substring(1);
            return newPath;
        }

        public IReadOnlyCollection<AttachmentCreationOperation> Operations
        {
            get { return operations.AsReadOnly(); }
        }

        public AttachmentDisposition AttachmentDisposition { get; private set; }
        public AttachmentConflictResolution AttachmentConflictResolution { get; private set; }

        public bool CanContinue
        {
            // An empty group also reports true here.
            get { return operations.Count(o => !o.CanContinue) == 0; }
        }

        public IEnumerable<AttachmentOperationAlert> Alerts
        {
            get { return operations.SelectMany(o => o.Alerts); }
        }

        public UrlUpdateType UrlUpdateType { get; private set; }
    }
}
