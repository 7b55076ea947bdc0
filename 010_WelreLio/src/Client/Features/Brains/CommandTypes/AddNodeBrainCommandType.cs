/*
 * Follow-up handlers for brain commands: each Apply runs the base behaviour first and then does
 * extra work. The add-node and add-note handlers invalidate blobs for the brain when the command
 * id equals Guid.Empty. The set-note-text handler reloads note text and logs a warning when
 * loading fails. A separate observer handles copied set-note-text commands: it aligns the note
 * name with its location, and if that name is not a valid file name it queues a pending file
 * action that can open the note in two ways.
 */
using System;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Commands;
using WelreLio.Core.Files;
using WelreLio.Core.Results;
using WelreLio.Core.Storage;

namespace WelreLio.Client.Features.Brains.CommandTypes
{
    /// <summary>
    /// Invalidation runs only when the command id equals Guid.Empty, and that same id is passed as
    /// the blob key.
    /// </summary>
    sealed class AddNodeBrainCommandType : BrainCommandType<AddNodeBrainCommand>
    {
        private readonly ICoreBlobStore _blobStore;
        public AddNodeBrainCommandType(ICoreBlobStore blobStore) => _blobStore = blobStore;
        public override void Apply(IBrainContent content, AddNodeBrainCommand command)
        {
            // The base application comes first, so the blob store is touched only after the
            // content has taken the command.
            base.Apply(content, command);
            if (command.Id == Guid.Empty)
            {
                _blobStore.InvalidateBlobs(content.Brain, command.Id);
            }
        }
    }
    /// <summary>
    /// Follows the same pattern as AddNodeBrainCommandType, applied to add-note commands.
    /// </summary>
    sealed class AddNoteBrainCommandType : BrainCommandType<AddNoteBrainCommand>
    {
        private readonly ICoreBlobStore _blobStore;
        public AddNoteBrainCommandType(ICoreBlobStore blobStore) => _blobStore = blobStore;
        public override void Apply(IBrainContent content, AddNoteBrainCommand command)
        {
            base.Apply(content, command);
            if (command.Id == Guid.Empty)
            {
                _blobStore.InvalidateBlobs(content.Brain, command.Id);
            }
        }
    }
    sealed class SetNoteTextBrainCommandType : BrainCommandType<SetNoteTextBrainCommand>
    {
        private readonly NoteService _noteService;
        public SetNoteTextBrainCommandType(NoteService noteService) => _noteService = noteService;
        public override void Apply(IBrainContent content, SetNoteTextBrainCommand command)
        {
            base.Apply(content, command);
            // The text is reloaded only when SourceId is empty, and the loaded text itself is
            // dropped; only the success check is used.
            if (command.SourceId == Guid.Empty)
            {
                NoteTextResult result = _noteService.LoadNoteText(content.DataStore, command.Id, true);
                if (!result.IsSuccess())
                {
                    // The message is built from a decoded prefix, the note id, a decoded infix and
                    // the result errors joined with a decoded separator.
                    Log.Warn(WelreLio.Sys.Logging.LogMessage.Format(Decode("´\u0098hdjr=PD\u0012K%*!#9C\u000B\u0005\u000C\u001EååùþÌÝ\u0090", "") + string.Format("{0}", command.Id) + Decode(";<fXCWM|m", "ì\u0019\u0002\rjwÕÈ") + string.Join(Decode("¯ê½", "5ã\u008Cé\u0086o¬RÜ«KÅ%i´"), result.Errors), System.Array.Empty<object>()), 94);
                }
            }
        }
        /// <summary>
        /// The seed is the sum of the first four key characters, so the key needs at least four.
        /// Because % binds tighter than ^, each character is XORed with (seed + i*7) % 255. For a
        /// seed of 300 the masks are 45, 52, 59, and so on. Masks stay in 0..254 and XOR undoes
        /// itself, so the same call both encodes and decodes.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// The logger name is decoded once, during type initialization.
        /// </summary>
        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("fQ%\u0005<45\rD2\u0017\rã£ÐúÖÈùÙÊ\u00A0«¡³\u0095\u0091Á¢\u009Cvg`4dE_BD\u0005?&8\u0003\u000F\u0003\u0010\u0012÷ÃõÜþÒÌýÕ¶¬·¥·\u0091\u0095§\u009Bqb", "yåS\u007F²\u0018éÉí"));
    }
    /// <summary>
    /// This observer listens for SetNoteTextBrainCommand and never calls base.Apply. All its work
    /// is gated on IsCopy.
    /// </summary>
    sealed class CopyNoteBrainCommandType : BrainCommandObserver<SetNoteTextBrainCommand>
    {
        private readonly IDependencyResolver _resolver;
        private readonly NotificationCenter _notifications;
        private readonly NoteService _noteService;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        public CopyNoteBrainCommandType(IDependencyResolver resolver, NotificationCenter notifications, NoteService noteService, IBrainFilePathResolverFactory filePathResolverFactory)
        {
            _resolver = resolver;
            _notifications = notifications;
            _noteService = noteService;
            _filePathResolverFactory = filePathResolverFactory;
        }
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        public override void Apply(IBrainContent content, SetNoteTextBrainCommand command)
        {
            if (command.IsCopy())
            {
                Log.Info(WelreLio.Sys.Logging.LogMessage.Format(Decode("¸oaq;DFB\u0017\u007F1829\t\u0005\n\u0018\t¤", "\u009Cæ/Lí") + string.Format("{0}", command.Id) + Decode("U\u0014âù±ñóÊÈÓÚ®é³¿¿\u0097\u008D\u0090\u008Eg{c7wK\u000CZN2h!70\u0001QR", "#6À[") + command.Location, System.Array.Empty<object>()), 43);
                // The sync runs before the validity check, so the check and the target path see
                // the name taken from the location.
                SyncNameWithLocation(content, command);
                // The name counts as invalid exactly when MakeValid would change it. Only then is
                // an action queued.
                if (command.Name != WelreLio.Sys.FileNameUtil.MakeValid(command.Name, false, true))
                {
                    // The target keeps the directory of the note's resolved path and swaps in the
                    // made-valid file name.
                    string targetPath = WelreLio.Sys.PathUtil.Combine(System.IO.Path.GetDirectoryName(_filePathResolverFactory.Create(content.Brain).GetNotePath(command)), WelreLio.Sys.FileNameUtil.MakeValid(command.Name, false, true));
                    // The action goes into the content's PendingActions list rather than running
                    // here.
                    System.Collections.Generic.List<BrainFileAction> actions = content.PendingActions;
                    BrainFileAction action = new BrainFileAction();
                    action.Title = WelreLio.Core.ResourceStrings.Get(Decode("", ""), new string[] {
                        command.Name
                    });
                    action.Message = WelreLio.Core.ResourceStrings.Get(Decode(" \n\u0006\u0018ÉéúðûÑÃÅÁ\u0091\u008F¡¸¾\u0085\u0088\u009C´\u0096g\u007FuxVLBDw+\r'.\0\u000B\u0007\u001B\u0018êÿÞöÎÀ", ""), new string[] {
                        command.Name,
                        targetPath
                    });
                    action.Command = command;
                    // The empty path makes this action select the note by id in the viewer.
                    action.PrimaryAction = new OpenNoteAction(_notifications, _resolver, content.Session, command.Id, "");
                    // Passing targetPath makes this action open the file at the new valid location
                    // instead.
                    action.SecondaryAction = new OpenNoteAction(_notifications, _resolver, content.Session, command.Id, targetPath);
                    actions.Add(action);
                }
            }
        }
        /// <summary>
        /// The name is taken from the text after the last '/'. For "a/b/c.md" the slash sits at
        /// index 3, so fileName is "c.md". With no slash LastIndexOf returns -1, so the whole
        /// location is used. A trailing slash gives an empty name.
        /// </summary>
        private void SyncNameWithLocation(IBrainContent content, SetNoteTextBrainCommand note)
        {
            int slashIndex = note.Location.LastIndexOf('/');
            string fileName = note.Location.Substring(slashIndex + 1);
            // When the names already match, nothing is logged or renamed.
            if (note.Name == fileName)
            {
                return;
            }
            Log.Info(WelreLio.Sys.Logging.LogMessage.Format(Decode("", "à·\u000E\u0014½ô¤ç") + string.Format("{0}", note.Id) + Decode("\u0087ÆÔÏã«ñ¶¾\u008B\u0088Û\u0097liplvIC\u0014_+:3%;\u0015\r\u001D\u0019ø¦¯ÕõÅÅÕÐ®\u00A0î»½\u008E\u008FÑ\u009Erhc5>", "ÈXÒ³¤\u0019") + note.Name + Decode("¶»ÖÆ\u0090\u0095", "") + fileName + Decode("ô", ""), System.Array.Empty<object>()), 77);
            // The note is renamed in the data store first, and then the command's Name is updated
            // so the caller's later checks use the new name.
            _noteService.RenameNote(content.DataStore, note.Id, fileName);
            note.Name = fileName;
        }
        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("+îèÖéÃÀÞ\u0099ýª¾¶ô¥\u0089\u009B\u0097´kxv}SA[O\u0013\u0010*!2\u0013I'\u0019\u0010æíðôÞÒÙÕØª¤µ¹ª«\u008D\u009E\u009FFhdvWKXV]3!;/\t\u0005\u0018\u0019", ""));
        /// <summary>
        /// A brain action that shows the note in a NoteViewer. Whether _filePath is empty decides
        /// between selecting the note by id and opening a file.
        /// </summary>
        private sealed class OpenNoteAction : BrainAction
        {
            private readonly NotificationCenter _notifications;
            private readonly IDependencyResolver _resolver;
            private readonly BrainSession _session;
            private readonly System.Guid _noteId;
            /// <summary>
            /// The label resource is chosen by the same empty-path test that OnExecute uses, so the
            /// label matches the branch that will run.
            /// </summary>
            public override string Label
            {
                get
                {
                    if (string.IsNullOrEmpty(_filePath))
                    {
                        return WelreLio.Core.ResourceStrings.Get(Decode("", "\u000Bg;\u009D7u\u0008ø["), 0, false);
                    }
                    return WelreLio.Core.ResourceStrings.Get(Decode("ÜþÒÌýÕ¶¬·¥·\u0091\u0095Ý¨ggqz{", "Ôu;\u0013EÕµ\u001C"), 0, false);
                }
            }
            private static string Decode(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }
            /// <summary>
            /// The constructor always overwrites this initializer. A null path takes the same
            /// branches as an empty one through IsNullOrEmpty.
            /// </summary>
            private readonly string _filePath = "";
            public OpenNoteAction(NotificationCenter notifications, IDependencyResolver resolver, BrainSession session, System.Guid noteId, string filePath) : base(notifications)
            {
                _notifications = notifications;
                _resolver = resolver;
                _session = session;
                _noteId = noteId;
                _filePath = filePath;
            }
            /// <summary>
            /// The viewer is resolved on each execution, and its session is set before any note is
            /// selected or opened.
            /// </summary>
            protected override void OnExecute()
            {
                NoteViewer viewer = _resolver.Resolve<NoteViewer>();
                viewer.SetSession(_session);
                // In the empty-path branch the note is selected by id and the method returns
                // early. Otherwise the file at _filePath is opened with the note id. Each branch
                // shows the viewer and then sends its own notification.
                if (string.IsNullOrEmpty(_filePath))
                {
                    viewer.SelectNote(_noteId, true);
                    viewer.Show(true);
                    _notifications.Notify(global::WelreLio.Core.ResourceStrings.Get(Decode("", "ÒÓ<IÝT\u0013r_"), 0, false), global::WelreLio.Core.ResourceStrings.Get(Decode("", ""), 0, false));
                    return;
                }
                viewer.OpenFile(_filePath, _noteId);
                viewer.Show(true);
                _notifications.Notify(global::WelreLio.Core.ResourceStrings.Get(Decode("", "0â\u000C\u0013?j~à"), 1, false), global::WelreLio.Core.ResourceStrings.Get(Decode("", ":Å \u00A0a_Ë\u0097"), 0, false));
            }
        }
    }
}
