/*
 * Flags file attachments whose names carry leading or trailing whitespace and offers a deferred
 * rename instead of changing anything during the check. Check compares the name with its trimmed
 * form. On a mismatch it logs a warning and builds the target path: the directory of the
 * attachment's current path joined with the trimmed name. It then appends an issue to the shared
 * context.Issues list. The issue's RenameAttachmentFix holds only the brain entry, the attachment
 * id and that path. Only when the fix is applied does it open an AttachmentStore, rename, close
 * and show a message.
 */
namespace WelreLio.Client.Integrity.Checkers { using System.Reflection; using System.Runtime.CompilerServices; using System.Diagnostics.CodeAnalysis; internal sealed class AttachmentNameWhitespaceChecker : EntityChecker<WelreLio.Core.Model.Attachment> {
        private readonly WelreLio.Core.IDependencyResolver _resolver;
        private readonly WelreLio.Core.IMessageService _messageService;
        private readonly WelreLio.Core.IStorageService _storageService;
        private readonly WelreLio.Core.Files.IBrainFilePathResolverFactory _filePathResolverFactory;
        public AttachmentNameWhitespaceChecker(WelreLio.Core.IDependencyResolver resolver, WelreLio.Core.IMessageService messageService, WelreLio.Core.IStorageService storageService, WelreLio.Core.Files.IBrainFilePathResolverFactory filePathResolverFactory) {
            _resolver = resolver;
            _messageService = messageService;
            _storageService = storageService;
            _filePathResolverFactory = filePathResolverFactory;
        }
        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
        /// first four characters cast to char. For example, index 0 uses seed % 255 and index 1
        /// uses (seed + 7) % 255. Since XOR with the same mask is its own inverse, running the
        /// result through again restores the input.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Folder or link attachments are skipped. A null name trims to null, which equals the
        /// original, so it raises no issue.
        /// </summary>
        public override void Check(CheckContext context, WelreLio.Core.Model.Attachment attachment) {
            if (attachment.IsFile) {
                string trimmedName = attachment.Name?.Trim();
                // For example, " report.pdf " trims to "report.pdf" and is flagged, while
                // "report.pdf" is left alone.
                if (attachment.Name != trimmedName) {
                    Log.Warn(WelreLio.Sys.Logging.LogMessage.Create(string.Concat(Decode("ìØÔÚæ«»©Â¨\u0084\u0083\u009Feey~L]\u0010", ""), $"{((WelreLio.Core.Model.Entity)attachment).Id}", Decode("[êèã·÷ËÚÒÖ¨¬ï¡µ\u008D\u009F\u0097\u008Aqilsn\u0004B\\\u0019)3=u2\u0002\u0007\u0014B_", "Ù*\u0085ñ\u0017«ö"), attachment.Name), System.Array.Empty<object>()), 49);
                    // The path is computed once, at check time, from the attachment's current
                    // location, so applying the fix later renames to this stored path even if the
                    // attachment has moved since.
                    string newPath = WelreLio.Sys.PathUtil.Combine(System.IO.Path.GetDirectoryName(_filePathResolverFactory.Create(context.BrainId).GetAttachmentPath(attachment)), trimmedName);
                    System.Collections.Generic.List<IntegrityIssue> issues = context.Issues;
                    IntegrityIssue issue = new IntegrityIssue();
                    issue.Title = WelreLio.Core.Strings.Get(Decode("", ""), new string[]{attachment.Name});
                    issue.Description = WelreLio.Core.Strings.Get(Decode("Npl~oC@^%;9#'K%\u001F\u0016äïîúÞÌÊÀØ£³«§¯ª\u0084°\u008Ctfm}qFDEtP(*", "jE\u0019Aq\t"), new string[]{attachment.Name, newPath});
                    issue.Entity = attachment;
                    // The fix captures the id rather than the attachment object, so Apply works
                    // against the store and not this in-memory instance.
                    issue.Fix = new AttachmentNameWhitespaceChecker.RenameAttachmentFix(_messageService, _resolver, context.BrainEntry, ((WelreLio.Core.Model.Entity)attachment).Id, newPath);
                    issues.Add(issue);
                }
            }
        }
        /// <summary>
        /// A single static logger shared by all instances, initialised when the class is first
        /// used.
        /// </summary>
        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("[~xfYSP.i\r:.\u0006D5\u0019\u000BçÄúïÇÎÂÞÊ¼â\u0087»\u0092\u0083\u009CØ´kzrvHLx^T0.!)\u0001\u0004\u000B6\u0014âøðûëÃßÇÿ£½±\u009E°\u0091\u0089\u0094\u0088k}iC\u007FVG", ""));
        /// <summary>
        /// An issue fix that performs the rename only when Apply is invoked by the IssueFix base.
        /// </summary>
        private sealed class RenameAttachmentFix : IssueFix {
            private readonly WelreLio.Core.IMessageService _messageService;
            private readonly WelreLio.Core.IDependencyResolver _resolver;
            private readonly BrainEntry _brainEntry;
            private readonly System.Guid _attachmentId;
            public override string Caption {
                get {
                    return WelreLio.Core.Strings.Get(Decode("", ""), 0, false);
                }
            }
            /// <summary>
            /// The empty default is always replaced by the constructor argument.
            /// </summary>
            private readonly string _newPath = "";
            public RenameAttachmentFix(WelreLio.Core.IMessageService messageService, WelreLio.Core.IDependencyResolver resolver, BrainEntry brainEntry, System.Guid attachmentId, string newPath) : base(messageService) {
                _messageService = messageService;
                _resolver = resolver;
                _brainEntry = brainEntry;
                _attachmentId = attachmentId;
                _newPath = newPath;
            }
            /// <summary>
            /// The store is opened for the brain entry before renaming and closed afterwards. The
            /// confirmation message is shown only after Close, so it follows the completed store
            /// operation.
            /// </summary>
            protected override void Apply() {
                AttachmentStore store = _resolver.Resolve<AttachmentStore>();
                store.Open(_brainEntry, null, false);
                store.RenameAttachment(_newPath, _attachmentId);
                store.Close(true);
                _messageService.ShowMessage(WelreLio.Core.Strings.Get(Decode("", ""), 0, false), WelreLio.Core.Strings.Get(Decode("", "5Ç\u000CÐzÀ:÷¨ÙÂ"), 0, false));
            }
            private static string Decode(string text, string key) {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++) {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }
        }
    } }
