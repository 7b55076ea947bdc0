/*
 * After an attachment is deleted, checks whether its file ought to exist and, if so but the file
 * is absent on disk, logs a warning and reports it to the file tracker. The shared-storage client
 * setting picks which attachment flag decides whether a file is expected. A resolver built from
 * the delete context's brain turns the attachment into a path. The injected dependencies are held
 * read-only, and the handler keeps no other state.
 */
using System;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
namespace WelreLio.Client.Sync.DeleteHandlers
{

    /// <summary>
    /// After deleting an attachment
    /// </summary>
    internal sealed class AttachmentDeleteHandler : AfterDeleteHandler<Attachment>
    {
        /// <summary>
        /// One logger is shared by every instance, and its name is built once when the type is
        /// first used.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(DecryptString("_z|bUO\\Rm\t>*:H)\u0015\u000FãÀþãûÂÞÚÎ¸æ\u009B·®\u008F\u0098Ü´h{|\u007FsCm[U%\u0006:!=\0\u0002\u001C\u001D\u0011òÉõïÃàÞÃÛ¢¾º®\u0098¼\u008E\u0085\u0096", "\u0006\u00138¹»¶ÃJ}Ë§"));

        /// <summary>
        /// Stores the dependencies as given, without checking them for null.
        /// </summary>
        public AttachmentDeleteHandler(IBrainFilePathResolverFactory filePathResolverFactory, AttachmentFileTracker fileTracker, ClientSettings settings)
        {
            this._filePathResolverFactory = filePathResolverFactory;
            this._fileTracker = fileTracker;
            this._settings = settings;
        }

        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        private readonly AttachmentFileTracker _fileTracker;
        private readonly ClientSettings _settings;

        /// <summary>
        /// Execeute a handler
        /// </summary>
        public override void Execute(DeleteContext context, Attachment attachment)
        {
            bool hasFile;
            // Only one flag counts, depending on the setting. An attachment that fails the chosen
            // flag gets no disk check at all.
            if (_settings.UseSharedStorage)
            {
                hasFile
                    = attachment.IsInSharedStorage;
            }
            else
            {
                hasFile
                    = attachment.IsLocalFile;
            }
            if (hasFile)
            {
                // A new resolver is created from the context's brain on each call, so paths follow
                // whichever brain the delete belongs to.
                string path = _filePathResolverFactory
                    .Create(context.Brain)
                    .GetFilePath(attachment);
                // Only an absent file leads to action. An existing file is left as it is, because
                // this handler never deletes anything.
                if (!System.IO.File.Exists(path))
                {
                    Logger.Warn(LogMessage.Create(DecryptString("", "¿m\u000B\u008Cáü") + $"{attachment.Id}" + DecryptString(":OG[\u0016[+><=@\u0006\u001AU\u0010ìéðìöÉÃ\u0094", "") + path, Array.Empty<object>()));
                    // Reports the brain's storage id together with the attachment's brain id and
                    // its own id.
                    _fileTracker.ReportMissingFile(context.Brain.StorageId, attachment.BrainId, attachment.Id);
                }
            }
        }

        /// <summary>
        /// Each char is XORed with (seed + 7·i) mod 255, where seed is the sum of the first four
        /// key chars truncated to a char. For example, with a seed of 100, index 3 uses (100 + 21)
        /// % 255 = 121.
        /// </summary>
        private static string DecryptString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
