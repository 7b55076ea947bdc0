// Gaps of the attachment creation group (Client/AttachmentCreationOperationGroup.cs), declared nowhere; written from it
// and from the brain context that takes the same names (Client/BrainContext.4/.5/.6.cs, not built yet).
using System;
using System.IO;

namespace WelreLio.Client
{
    // Gap: what is done with a dropped file or folder as it becomes an attachment. The group takes it and switches Move to
    // Copy for a locked path; the brain context, the brain logic connectors (Client/Connectors) and the plex drop helper
    // (Client/Plex/PlexUiHelper.cs) hand it on. The members are those the files name; their order is chosen here.
    public enum AttachmentDisposition
    {
        Copy,
        Move,
        Link,
        CopyInPlace,
        MoveToAttachmentFolder,
        MoveFile
    }
}

namespace WelreLio.Core
{
    // Gap: whether a dropped path can be moved away (the group reads Ok; the brain context's messages name a locked and
    // a read-only file).
    public enum MoveOrDeleteState
    {
        Ok,
        FileLocked,
        ReadOnlyFile
    }

    // Gap: the core utilities' move checks that the group calls before it moves dropped paths; the rest of the class
    // stands only in a scrambled copy (014 _x_xx__xx_____xxx___x__x/__xxxxxx___________xxx/CoreUtilities.cs, not built).
    public static partial class CoreUtilities
    {
        /// <summary>
        /// A read-only file cannot be moved; nor can one that another program holds open.
        /// </summary>
        public static MoveOrDeleteState CheckFileMoveOrDeleteState(string path)
        {
            if (new FileInfo(path).IsReadOnly)
                return MoveOrDeleteState.ReadOnlyFile;
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                }
            }
            catch (IOException)
            {
                return MoveOrDeleteState.FileLocked;
            }
            return MoveOrDeleteState.Ok;
        }

        /// <summary>
        /// The state of the first file below the folder that cannot be moved, with its path in details.
        /// </summary>
        public static MoveOrDeleteState CheckFolderMoveOrDeleteState(string path, out string details)
        {
            details = null;
            foreach (var file in Directory.EnumerateFiles(path, "*", SearchOption.AllDirectories))
            {
                var state = CheckFileMoveOrDeleteState(file);
                if (state != MoveOrDeleteState.Ok)
                {
                    details = file;
                    return state;
                }
            }
            return MoveOrDeleteState.Ok;
        }
    }
}

namespace WelreLio.Sys.Logging
{
    // Gap: the group logs through a callback that is handed the formatter (logger.Warn(st => st(format, args))); the
    // logger (014 Sys/Logging/ILogger.cs) takes only finished messages.
    public delegate string FormatMessageHandler(string format, params object[] args);

    public static class LoggerCallbackGaps
    {
        public static void Warn(this ILogger logger, Action<FormatMessageHandler> formatMessageCallback)
        {
            formatMessageCallback((format, args) =>
            {
                var message = args.Length == 0 ? format : string.Format(format, args);
                logger.Warn(message);
                return message;
            });
        }

        public static void Error(this ILogger logger, Action<FormatMessageHandler> formatMessageCallback)
        {
            formatMessageCallback((format, args) =>
            {
                var message = args.Length == 0 ? format : string.Format(format, args);
                logger.Error(message);
                return message;
            });
        }
    }
}
