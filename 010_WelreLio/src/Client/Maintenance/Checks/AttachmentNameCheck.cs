/*
 * Flags file attachments whose names have leading or trailing whitespace and queues a repair
 * action that renames each one to its trimmed name. Check only inspects and records. Nothing
 * changes on disk until the queued TrimAttachmentNameFix is applied: it resolves a
 * RenameAttachmentCommand, gives it the brain and target path, executes it, and then shows an
 * information dialog. The target path is built when the check runs, from the attachment's file
 * path as resolved at that moment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Files;

namespace WelreLio.Client.Maintenance.Checks
{
    internal sealed class AttachmentNameCheck : IntegrityCheck<Attachment>
    {
        /// <summary>
        /// The logger is created once per class, and its name is produced by Decode.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("", ""));

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255. The seed is the sum of the key's
        /// first four characters, cast to char. Because % binds tighter than ^, the modulus applies
        /// to the mask, not to the result. For example, with a seed of 10 the character at index 2
        /// is XORed with 24.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var charArray = value.ToCharArray();

            for (int i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ (seed + (i * 7)) % 255);
            }

            return new string(charArray);
        }

        /// <summary>
        /// The dependency resolver and dialog service are not used by Check itself; they are handed
        /// to each queued fix.
        /// </summary>
        private readonly IDependencyResolver dependencyResolver;
        private readonly IDialogService dialogService;
        private readonly ThoughtManager thoughtManager;
        private readonly IBrainFilePathResolverFactory filePathResolverFactory;

        public AttachmentNameCheck(IDependencyResolver dependencyResolver, IDialogService dialogService, ThoughtManager thoughtManager, IBrainFilePathResolverFactory filePathResolverFactory)
        {
            this.dependencyResolver = dependencyResolver;
            this.dialogService = dialogService;
            this.thoughtManager = thoughtManager;
            this.filePathResolverFactory = filePathResolverFactory;
        }

        /// <summary>
        /// Attachments that are not files are skipped, and file attachments whose names are already
        /// trimmed add nothing.
        /// </summary>
        public override void Check(IntegrityCheckContext context, Attachment attachment)
        {
            if (attachment.IsFile)
            {
                // Trim removes whitespace at both ends only. For example, " a.txt " becomes
                // "a.txt", while "a .txt" is left unchanged, so it is not flagged.
                string trimmedName = attachment.Name.Trim();
                if (attachment.Name != trimmedName)
                {
                    Log.Warn(LogFormat.Format(Decode("", "|ø¨\u0085\\1?²¨1") + string.Format("{0}", attachment.Id) + Decode("ÿ\u008E\u008C\u0087ÛjdgysOI\u0014L* $2-\u0015\r\u0010\u001Fò¨æø½ÍßÁ\u0099®¦£°æÃ", "ø¸:óÞ\u001F") + attachment.Name, Array.Empty<object>()), 49);
                    // The directory of the current attachment path is kept and only the file name
                    // is replaced. For a file " a.txt " in folder D, this gives D combined with
                    // "a.txt".
                    string newPath = PathUtil.Combine(Path.GetDirectoryName(filePathResolverFactory.Create(context.Brain).GetAttachmentPath(attachment)), trimmedName);
                    // The action is appended to the context's pending list, so the user can review
                    // it before anything is renamed.
                    List<RepairAction> actions = context.PendingActions;
                    // The title is formatted with the current name, and the description with both
                    // the current name and the target path.
                    var action = new RepairAction
                    {
                        Title = Localizer.GetText(Decode("åÉÛ×ôª¿·¾\u0092\u008E\u009A\u008CÒMg~|GFBvT\"80;+\u0003\u001F\u00072ìÈäãÿÆÄÞß¯¼\u009C¾²\u0096\u009F", "'\u0001Ò¦\\þÔ"), new string[] { attachment.Name }),
                        Description = Localizer.GetText(Decode("aMG[\u0008&;3:\u0016\u0002\u0006\0®ÎâùùÄËÝû×§¿µ¸\u0096\u008C\u0082\u0084·hL`oCJXZ[+8\u001F5\u000F\u000F", ""), new string[] { attachment.Name, newPath }),
                        Item = attachment,
                        Fix = new TrimAttachmentNameFix(dialogService, dependencyResolver, context.BrainInfo, attachment.Id, newPath)
                    };
                    actions.Add(action);
                }
            }
        }

        /// <summary>
        /// Holds only the attachment id, the brain info and the target path. The attachment is
        /// looked up again by id when the rename runs.
        /// </summary>
        private sealed class TrimAttachmentNameFix : RepairFix
        {
            private readonly IDialogService dialogService;
            private readonly IDependencyResolver dependencyResolver;
            private readonly BrainInfo brainInfo;
            private readonly Guid attachmentId;

            public override string Name
            {
                get { return Localizer.GetText(Decode("ÙÅßÓð®³«²®\u008A\u009E\u0088ÖRb`tqF", "¼?\u0083\u001EQ?³+p\ré"), 0, false); }
            }
            private readonly string newPath = "";

            public TrimAttachmentNameFix(IDialogService dialogService, IDependencyResolver dependencyResolver, BrainInfo brainInfo, Guid attachmentId, string newPath)
                : base(dialogService)
            {
                this.dialogService = dialogService;
                this.dependencyResolver = dependencyResolver;
                this.brainInfo = brainInfo;
                this.attachmentId = attachmentId;
                this.newPath = newPath;
            }

            /// <summary>
            /// The command is told which brain and which target to use before Execute is called.
            /// The confirmation dialog is reached only if Execute returns without throwing.
            /// </summary>
            protected override void Apply()
            {
                var command = dependencyResolver.Resolve<RenameAttachmentCommand>();

                command.SetBrain(brainInfo);
                command.SetTarget(newPath, attachmentId);
                command.Execute(true);

                dialogService.ShowInformation(
                    Localizer.GetText(Decode("S\u007FQMzT5-($4\u0010\u0012\\8ôóïöôÎÏßÌí££µ¶\u0087\u008D", "àqh\\_IÜà\u009AÏOd"), 0, false), 
                    Localizer.GetText(Decode("=áóïÜò×ÏÖÊÖ²´ú\u009A\u0096\u009D\u0091\u0094\u0096khzopL^VS (\u0017?\u0012\u000B\u001D\u001F\rðâý÷", ""), 0, false));
            }

            /// <summary>
            /// Applies the same per-character XOR scheme as the outer Decode.
            /// </summary>
            private static string Decode(string value, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var charArray = value.ToCharArray();

                for (int i = 0; i < charArray.Length; i++)
                {
                    charArray[i] = (char)(charArray[i] ^ (seed + (i * 7)) % 255);
                }

                return new string(charArray);
            }
        }
    }
}
