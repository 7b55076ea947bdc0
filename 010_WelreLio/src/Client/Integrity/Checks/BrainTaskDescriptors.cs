using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Model;

namespace WelreLio.Client.Integrity.Checks
{
    /// <summary>
    /// Checks an attachment's stored file name. For local files only, it first makes Name match the
    /// file name at the end of Location. It then reports an issue if that name would change under
    /// sanitizing, offering two fixes: one deletes the attachment and the other renames it.
    /// </summary>
    internal sealed class AttachmentNameCheck : IntegrityCheck<Attachment>
    {
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("", ""));

        private readonly IDependencyResolver _dependencyResolver;
        private readonly UserNotifier _notifier;
        private readonly BrainService _brainService;
        private readonly IBrainFilePathResolverFactory _pathResolverFactory;

        public AttachmentNameCheck(IDependencyResolver dependencyResolver, UserNotifier notifier, BrainService brainService, IBrainFilePathResolverFactory pathResolverFactory)
        {
            _dependencyResolver = dependencyResolver;
            _notifier = notifier;
            _brainService = brainService;
            _pathResolverFactory = pathResolverFactory;
        }

        /// <summary>
        /// Attachments that are not local files are skipped with no log and no issue. The sync step
        /// must run before the sanitize test, so the test judges the name taken from Location
        /// rather than a stale one.
        /// </summary>
        public override void Check(IntegrityCheckContext context, Attachment attachment)
        {
            if (attachment.IsLocalFile())
            {
                Logger.Info(LogMessage.Format(Decode("\u0088¼°\u0086Ê\u0097\u0097r'OahBIYUZ(9t", "¨>óó") + $"{((EntityBase)attachment).Id}" + Decode("", "") + attachment.Location, Array.Empty<object>()), 33);

                SyncNameWithLocation(context, attachment);

                // The same Sanitize call, with the same flags, is used for this test and for the
                // suggested path. A name that is already clean produces no issue.
                if (attachment.Name != FileNameHelper.Sanitize(attachment.Name, false, true))
                {
                    // The suggested value is a full path: the directory of the attachment's
                    // resolved path joined with the sanitized name. So SecondaryFix receives a
                    // path, not a bare file name.
                    string sanitizedPath = PathHelper.Combine(Path.GetDirectoryName(_pathResolverFactory.Create(context.Brain).GetAttachmentPath(attachment))!, FileNameHelper.Sanitize(attachment.Name, false, true));

                    List<IntegrityIssue> issues = context.Issues;
                    // Both fixes share one class. The empty newName given to PrimaryFix makes it
                    // delete the attachment, while SecondaryFix renames the attachment to
                    // sanitizedPath.
                    IntegrityIssue issue = new()
                    {
                        Title = Localizer.GetText(Decode("nPL^\u000F# >\u0005\u001B\u0019\u0003\u0007«ÅÿöÄÏÎÚþ¬ª\u00A0¸\u0083\u0093\u008B\u0087\u008FMeSmTFM]Q&$%\u000B7\t\u001F\0", ")sp\u001D\u0019Å"), attachment.Name),
                        Description = Localizer.GetText(Decode("×ûÕÉæØÉ¡¬\u00A0°\u0094\u009EÀ¼\u0090hnuxLdFTN\")%=-\u0015$\u001A:öýñôöÈÉÝÎ\u008D§¡±", ""), attachment.Name, sanitizedPath),
                        Entity = attachment,
                        PrimaryFix = new AttachmentNameCheck.AttachmentFix(_notifier, _dependencyResolver, context.Modificator, ((EntityBase)attachment).Id, ""),
                        SecondaryFix = new AttachmentNameCheck.AttachmentFix(_notifier, _dependencyResolver, context.Modificator, ((EntityBase)attachment).Id, sanitizedPath)
                    };
                    issues.Add(issue);
                }
            }
        }

        /// <summary>
        /// The file name is the text after the last '/' in Location. For "files/a.txt", slashIndex
        /// is 5 and fileName is "a.txt". With no '/', LastIndexOf gives -1, so Substring(0) returns
        /// the whole Location. Backslashes are not treated as separators.
        /// </summary>
        private void SyncNameWithLocation(IntegrityCheckContext context, Attachment attachment)
        {
            int slashIndex = attachment.Location.LastIndexOf('/');
            string fileName = attachment.Location.Substring(slashIndex + 1);
            if (attachment.Name == fileName)
                return;

            Logger.Info(LogMessage.Format(Decode("9\u000Bòì÷óÏÌÞÃ\u009E", "L\u0012ÇRì\u0088$ù") + $"{((EntityBase)attachment).Id}" + Decode("", "") + attachment.Name + Decode("ª¯âò\u0084\u0089", "ñ ù|\u0001\\\u0011áwL{T") + fileName + Decode("\u0088", "ùÞ\u0010Á\u0082"), Array.Empty<object>()), 67);

            // The rename is written through BrainService, and the in-memory Name is then updated
            // to match. The later sanitize test in Check reads that in-memory Name.
            _brainService.RenameAttachment(context.BrainId, ((EntityBase)attachment).Id, fileName, false);
            attachment.Name = fileName;
        }

        /// <summary>
        /// Sums the first four key chars into a 16-bit seed. It then XORs each text char with (seed
        /// + 7 * index) % 255, since % binds tighter than ^. For a seed of 10, the char at index 2
        /// is XORed with 24. Because XOR undoes itself, running the routine twice with the same key
        /// restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Carries the attachment Id rather than the entity, and resolves its own editor when run.
        /// The choice between delete and rename depends only on whether _newName is null or empty.
        /// </summary>
        private sealed class AttachmentFix : IntegrityFix
        {
            private readonly UserNotifier _notifier;
            private readonly IDependencyResolver _dependencyResolver;
            private readonly BrainModificator _modificator;
            private readonly Guid _attachmentId;

            /// <summary>
            /// Uses the same empty-name test as Execute, so the caption matches the action that
            /// will actually run.
            /// </summary>
            public override string Caption { get => string.IsNullOrEmpty(_newName) ? Localizer.GetText(Decode("DfztUM^T_M/9-u&\u000C\u001C\u0012\nà", "z!è{MU"), 0, false) : Localizer.GetText(Decode("ZDXRs/<*1/\r\u001F\u000BWÒâàôñÆ", ""), 0, false); }

            private readonly string _newName = "";

            public AttachmentFix(UserNotifier notifier, IDependencyResolver dependencyResolver, BrainModificator modificator, Guid attachmentId, string newName) : base(notifier)
            {
                _notifier = notifier;
                _dependencyResolver = dependencyResolver;
                _modificator = modificator;
                _attachmentId = attachmentId;
                _newName = newName;
            }

            /// <summary>
            /// Resolves a new AttachmentEditor on each run and binds it to the context's
            /// BrainModificator. The change is committed before the user sees the confirmation
            /// message.
            /// </summary>
            protected override void Execute()
            {
                AttachmentEditor remote = _dependencyResolver.Resolve<AttachmentEditor>();
                remote.Initialize(_modificator, null, false);
                if (string.IsNullOrEmpty(_newName))
                {
                    remote.DeleteAttachment(_attachmentId, true);
                    remote.Commit(true);
                    _notifier.ShowMessage(Localizer.GetText(Decode("\u008C®¢¼\u00AD\u0085\u0086\u009Cfzfbd\njFM!$&89\r\u001E5\u001D\u0013ãùñÿ", "\u0098·Ï¨nÐ\u00AD"), 0, false), Localizer.GetText(Decode("", "¼0\u0006\u0003~"), 0, false));
                    return;
                }
                remote.RenameAttachment(_newName, _attachmentId);
                remote.Commit(true);
                _notifier.ShowMessage(Localizer.GetText(Decode("", "[ò;T\u0019\u00AD"), 1, false), Localizer.GetText(Decode("pZ6(\u00199*\0\u000B\u0001\u0013õñ¡×éÐÊÑÑ\u00AD¢\u00A0¡\u008E\u0086\u0084\u0090\u0095ecJpo@XXHK/\":", "Ë±ÙÜ\"æé\u0005n\u0085²\u0014ý"), 0, false));
            }

            /// <summary>
            /// Performs the same per-char XOR transform as the outer class's routine, so a given
            /// text and key give the same result here.
            /// </summary>
            private static string Decode(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                return new string(chars);
            }
        }
    }

    /// <summary>
    /// Brings back an entity that is missing from the repository but has a DeletedEntity record
    /// with the same Id. It reinserts the entity, removes that record and logs a report issue.
    /// Subclasses only supply the name shown in the issue title.
    /// </summary>
    internal abstract class RestoreDeletedEntityCheck<T> : IntegrityCheck<T>
        where T : SyncEntity
    {
        private static readonly ILogger Logger = LogManager.GetLogger(RestoreDeletedEntityCheck<T>.Decode("'\u0012äÊý÷ôÊ\u0085ñÖ²¢à\u0091½\u0097\u008B¸\u0096tbiguWS\u001Fl^5&'u+\u0007\u0006\u0016\u0012ìèÇõÌÊÜÂÒª®\u0096¸\u0094\u0086§\u009B\u0088al`pT^zTO(", "]\u0008²[Q0\u008C"));

        protected abstract string GetDisplayName(IntegrityCheckContext context, T entity);

        public override void Check(IntegrityCheckContext context, T entity)
        {
            // An entity that is already stored is left alone. An entity with no DeletedEntity
            // record is also left alone, so only entities that were deleted are restored.
            if (context.Repository.Exists<T>(((EntityBase)(object)entity).Id))
                return;

            DeletedEntity? deletedEntity = context.Repository.Find<DeletedEntity>(((EntityBase)(object)entity).Id);
            if (deletedEntity is null)
                return;

            Logger.Info(LogMessage.Format(typeof(T).Name + RestoreDeletedEntityCheck<T>.Decode("þ", "¢d¬+\\\u00124\u0097") + $"{((EntityBase)(object)entity).Id}" + RestoreDeletedEntityCheck<T>.Decode("", "Oäõb\u0086±YßÐy\u0001.À\u001B"), Array.Empty<object>()), 31);

            ((SyncEntity)entity).SyncUpdateDateTime = DateTime.UtcNow;
            // The sync update time is stamped with UtcNow just before this insert. Inserting
            // before removing the DeletedEntity record means that if Insert throws, the record is
            // still there.
            context.Repository.Insert<T>(entity, false, false);
            context.Repository.Delete<DeletedEntity>(deletedEntity);

            List<IntegrityIssue> issues = context.Issues;
            // The issue has no fix attached because the restore has already happened; it only
            // reports the change. The title combines the type name with the subclass's display
            // name.
            IntegrityIssue issue = new()
            {
                Title = Localizer.GetText(RestoreDeletedEntityCheck<T>.Decode("ÝÁÓÏüÒ·¯¶ª¶\u0092\u0094Ú²m|ptvBy[V :$80\0?\u001B\u0015óüËóîÇÙÛÉ´®¡»", ""), typeof(T).Name, GetDisplayName(context, entity)),
                Description = Localizer.GetText(RestoreDeletedEntityCheck<T>.Decode("fHDVw+86=\u0013\u0001\u001B\u000FSÍåäøÌÎÊáÓ®¨¢¬°\u0088\u0088¸\u0094mmU}lE_]K6 ?9", "#\u000B¬GK\u009CÒ\u008FZad£\u0019"), typeof(T).Name),
                Entity = (SyncEntity)entity
            };
            issues.Add(issue);
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }

    /// <summary>
    /// Names a restored note after the item it belongs to, reached through IAttachmentSource.Item.
    /// </summary>
    internal sealed class RestoreDeletedNoteCheck : RestoreDeletedEntityCheck<ThoughtNote>
    {
        private readonly BrainService _brainService;

        public RestoreDeletedNoteCheck(BrainService brainService)
        {
            _brainService = brainService;
        }

        protected override string GetDisplayName(IntegrityCheckContext context, ThoughtNote entity)
        {
            return _brainService.GetItemName(context.Brain, ((IAttachmentSource)entity).Item);
        }
    }

    /// <summary>
    /// Uses the attachment's own Name as its display name, without looking anything up.
    /// </summary>
    internal sealed class RestoreDeletedAttachmentCheck : RestoreDeletedEntityCheck<Attachment>
    {
        protected override string GetDisplayName(IntegrityCheckContext context, Attachment entity)
        {
            return entity.Name;
        }
    }

    /// <summary>
    /// Names a restored icon after its owning item, the same way as notes.
    /// </summary>
    internal sealed class RestoreDeletedIconCheck : RestoreDeletedEntityCheck<ThoughtIcon>
    {
        private readonly BrainService _brainService;

        public RestoreDeletedIconCheck(BrainService brainService)
        {
            _brainService = brainService;
        }

        protected override string GetDisplayName(IntegrityCheckContext context, ThoughtIcon entity)
        {
            return _brainService.GetItemName(context.Brain, ((IAttachmentSource)entity).Item);
        }
    }
}
