/*
 * Looks for file attachments whose names have leading or trailing whitespace and offers a fix that
 * renames them to the trimmed name. Check logs a warning and works out the replacement path. It
 * then adds an issue to the context, and that issue carries a TrimAttachmentNameFix. The fix keeps
 * only the session, the attachment id and that path. When it is applied, it renames the attachment
 * through a freshly resolved AttachmentRenamer and then notifies the user.
 */
using System;
using System.IO;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Model;

namespace WelreLio.Client.Integrity.Checks
{
    sealed class AttachmentNameCheck : IntegrityCheck<Attachment>
    {
        readonly IDependencyResolver dependencyResolver;

        readonly UserNotifier notifier;

        readonly BrainService brainService;

        /// <summary>
        /// Used only during Check, to find where the attachment currently lives for the brain being
        /// checked.
        /// </summary>
        readonly IBrainFilePathResolverFactory filePathResolverFactory;

        public AttachmentNameCheck(IDependencyResolver dependencyResolver,UserNotifier notifier,BrainService brainService,IBrainFilePathResolverFactory filePathResolverFactory)
        {
            this.dependencyResolver = dependencyResolver;
            this.notifier = notifier;
            this.brainService = brainService;
            this.filePathResolverFactory = filePathResolverFactory;
        }

        static readonly ILogger Logger = LogManager.GetLogger(AttachmentNameCheck.Decode("ÈËÏóÊÞ¯£ú\u0098\u008D\u009B\u0095ÙºgyuRL]UPL,8*t5\t\u001C\u001D\u000EªÂüïÁËÇÑë«£¥½¬\u0096\u008C\u0097\u009E@bpj~EYQI1\r1#?,\u0002\u0007\u001FæúæâäðÊÁÒ",""));

        /// <summary>
        /// The seed is the sum of the key's first four characters, truncated to a char. Each text
        /// character is then XORed with (seed + 7*i) % 255, so the same text and key always give
        /// the same output.
        /// </summary>
        static string Decode(string text,string key)
        {
            char seed=(char)(key[0]+key[1]+key[2]+key[3]);
            char[] chars=text.ToCharArray();
            for(int i=0;i<chars.Length;i++)
            {
                // The % binds tighter than ^, so the mask is reduced before the XOR. For example,
                // seed 300 at i = 2 gives (300 + 14) % 255 = 59.
                chars[i]=(char)(chars[i]^(seed+i*7)%255);
            }
            return new string(chars);
        }

        public override void Check(IntegrityCheckContext context,Attachment attachment)
        {
            // Attachments that are not files are skipped entirely and produce no issue.
            if(attachment.IsFile)
            {
                string trimmedName=attachment.Name.Trim();
                // Trim removes whitespace at both ends, so " notes.txt " becomes "notes.txt" and
                // is flagged. A name that is already trimmed is left alone.
                if(attachment.Name!=trimmedName)
                {
                    AttachmentNameCheck.Logger.Warn(LogMessage.Format(AttachmentNameCheck.Decode("½jft8yI_\u0014z6=146\u0008\t\u001D\u000E¡","üHbT\u0085\u00AD")
                        +string.Format("{0}",attachment.Id)
                        +AttachmentNameCheck.Decode("½jft8yI_\u0014z6=146\u0008\t\u001D\u000E¡","= o¸\u0013h\u0083ø\u00AD\u00A0.ª\u0083¡£¯8")
                        +attachment.Name,Array.Empty<object>()),39);
                    // The new path keeps the directory of the attachment's current resolved path
                    // and swaps in only the trimmed file name.
                    string newPath=PathUtil.Combine(Path.GetDirectoryName(filePathResolverFactory.Create(context.Brain).GetAttachmentPath(attachment)),trimmedName);
                    // Nothing is renamed here. The change happens only if the fix attached to this
                    // issue is applied later, using the session captured now.
                    context.Issues.Add(new IntegrityIssue
                    {
                        Description = Localization.Get(AttachmentNameCheck.Decode("¸e\u007FsPNSKRN*>(v\u0016\n\u0001\u0011\u001CãåÓÿÿ×ÍÐÎ¤º¼\u009F³¥\u009F\u0086\u0098b`bssPxZV23","c9\u0018H\\\u0085"),new string[]
                        {
                            attachment.Name
                        }
                        ),
                        Resolution = Localization.Get(AttachmentNameCheck.Decode("ÇëåùÖÈÙÑÜ°\u00A0¤®ð¬\u0080\u009F\u009Feh|TvD^RY5-=%\u0014\n*\u0006\ráäæøùÍÞý×Ñ¡"," Y\u008D|\u009Fª"),new string[]
                        {
                            attachment.Name,
                            newPath
                        }
                        ),
                        Entity = attachment,
                        Fix = new TrimAttachmentNameFix(notifier,dependencyResolver,context.Session,attachment.Id,newPath)
                    });
                }
            }
        }

        /// <summary>
        /// Carries just enough state to redo the rename later, independent of the check that
        /// created it.
        /// </summary>
        sealed class TrimAttachmentNameFix : IntegrityFix
        {
            readonly UserNotifier notifier;

            readonly IDependencyResolver dependencyResolver;

            readonly BrainSession session;

            /// <summary>
            /// Only the id is kept, so the renamer finds the attachment itself when the fix runs.
            /// </summary>
            readonly Guid attachmentId;

            public override string Title
            {
                get
                {
                    return Localization.Get(TrimAttachmentNameFix.Decode("TvjDe]N$/=?)\u001DE \u001Cîæãð","\u008CW)\u0003ä"),0,false);
                }
            }

            readonly string newPath = "";

            public TrimAttachmentNameFix(UserNotifier notifier,IDependencyResolver dependencyResolver,BrainSession session,Guid attachmentId,string newPath)
                : base(notifier)
            {
                this.notifier = notifier;
                this.dependencyResolver = dependencyResolver;
                this.session = session;
                this.attachmentId = attachmentId;
                this.newPath = newPath;
            }

            static string Decode(string text,string key)
            {
                char seed=(char)(key[0]+key[1]+key[2]+key[3]);
                char[] chars=text.ToCharArray();
                for(int i=0;i<chars.Length;i++)
                {
                    chars[i]=(char)(chars[i]^(seed+i*7)%255);
                }
                return new string(chars);
            }

            /// <summary>
            /// The renamer must be opened on the session before Rename, and Commit follows the
            /// rename. The user is notified only after the commit call returns.
            /// </summary>
            protected override void Apply()
            {
                AttachmentRenamer renamer=dependencyResolver.Resolve<AttachmentRenamer>();
                renamer.Open(session);
                renamer.Rename(newPath,attachmentId);
                renamer.Commit(true);
                notifier.Notify(Localization.Get(TrimAttachmentNameFix.Decode("","76ÒíS²¿Jövæ\u0080\u0011\u0089"),0,false),Localization.Get(TrimAttachmentNameFix.Decode("ïÓÍ¡\u008E\u00A0¡¹\u0084\u0098\u0098\u008Cy)OahBIYUZ(9\u0006>\u000C\u0008\u001D\u0012\u001AÁéàùÓÁßÂÔ«¥",""),0,false));
            }
        }
    }
}
