/*
 * Creates a new brain, prefilled with the current brain's name, and fills it from a template
 * package embedded in the assembly. Execute reads the selected tab's brain record to supply the
 * default name and asks for a name. It then does the work on a background task while a progress
 * dialog is shown. Every UI action inside that task is marshalled back through
 * Xwt.Application.Invoke. CreateFromTemplate imports the package into the new brain's store,
 * restores its local-file attachments and saves. The Decrypt helper turns encoded string literals
 * into log, resource and setting text.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Xwt;

using WelreLio.Brains;
using WelreLio.Brains.Records;
using WelreLio.Common;
using WelreLio.Common.Logging;

using WelreLio.Core.Data;
using WelreLio.Core.Data.Exchange;
using WelreLio.Core.Localization;
using WelreLio.Core.Storage;

namespace WelreLio.Desktop.Commands
{
    [Export("Brain.CreateBrainWithHelp")]
    public class CreateBrainWithHelp : BaseWelreLioCommand
    {
        private static readonly ILogger Logger = LoggerFactory.GetLogger(Decrypt("QdvXSIFX\u0013\0.!2\u0014\u0008\u001E[?ìçüùñÂÞ\u009Aø°¬±£»§\u009E\u0092\u0093l^ycvmI_J\u0002'\";<\n\u000F", ""));

        /// <summary>
        /// Returns null for the empty id without a lookup. SingleOrDefault returns null when no
        /// record matches, which is logged, and throws if several records share the id.
        /// </summary>
        private BrainRecord FindBrainRecord(System.Guid brainId)
        {
            if (brainId == BrainRecord.EmptyId)
            {
                return null;
            }
            BrainRecord record = Services.BrainManager.Records.SingleOrDefault((BrainRecord item) => item.Id == brainId);
            if (record == null)
            {
                Logger.LogWarning(LogFormat.Format(Decrypt("ñØ®©¡¡ü\u008F\u0085\u0092\u0099tb.t\u007F@EDVKf+;)B\u0012@\nP", "\u008Ej|=ÙeÑ"), new object[] { brainId }), 29);
            }
            return record;
        }

        /// <summary>
        /// Sums the first four key characters into one char b, so the key needs at least four
        /// characters. Each character is XORed with (b + 7·i) % 255. With b = 10, position 0 uses
        /// 10 and position 1 uses 17. XOR is its own inverse, so the same call encodes and decodes.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char b = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((b + i * 7) % 255));
            }
            return new string(array);
        }

        protected override void Execute(CommandContext context)
        {
            // The selected tab's brain only supplies the default name; a missing record leaves the
            // field empty.
            BrainPage page = BrainApp.MainWindow.Workspace.SelectedTab.Content as BrainPage;
            BrainRecord record = FindBrainRecord(page.BrainId);
            string defaultName = null;
            if (record != null)
            {
                defaultName = record.Name;
            }
            string text = null;
            new TextInputDialog(Localizer.GetText(Decrypt("aERV./a\u0015/\u0001\n\u0006\u001CÂõïüò\u008DþØÌÓ£", ""), 0, false), Localizer.GetText(Decrypt("", "H\u0016´«¿J-Ç\u001C"), 0, false), defaultName, 140, (string name) =>
            {
                text = name;
            }, false)
            {
                Placeholder = Localizer.GetText(Decrypt("", "\u0005¸mn®¢\u0083"), 0, false)
            }.Run(ActiveWindow);
            BrainEntry brain = null;
            // Nothing happens for a blank or cancelled name.
            if (!string.IsNullOrWhiteSpace(text))
            {
                ProgressDialog progressDialog = new ProgressDialog(Localizer.GetText(Decrypt("*\u001C\u001Dïåö¶ÜÔÈÕÏ§\u008B¢¶·\u008B»\u009A\u008EjAu{n\u000BoA_ <&8:5\u001E\u001B\u001AëÔúôî×èÃÙÖ¨", "\u001EZ\u0002óë¤"), 0, false));
                // Runs on a thread-pool task so brain creation and import do not block the UI;
                // exceptions from the task are routed to logging.
                TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    // Opens the progress dialog on the UI thread, since this code runs off it.
                    Xwt.Application.Invoke(() => progressDialog.Run(BrainApp.MainWindow), true);
                    brain = Services.BrainManager.CreateBrain(Services.Account, text);
                    if (brain != null)
                    {
                        // The template import runs on the background thread before the brain is
                        // opened, so it opens already populated.
                        CreateFromTemplate(brain);
                        Xwt.Application.Invoke(() =>
                        {
                            if (BrainApp.Shell != null)
                            {
                                BrainApp.Shell.OpenBrain(brain);
                                return;
                            }
                            BrainApp.OpenBrainWindow(brain, null, null);
                        }, true);
                    }
                    // Closes the progress dialog whether or not a brain was created.
                    Xwt.Application.Invoke(() => progressDialog.Close(), true);
                }));
            }
        }

        public CreateBrainWithHelp()
        {
        }

        /// <summary>
        /// Does nothing beyond a warning when the brains folder is missing. Otherwise it opens the
        /// store for the new brain and calls Reset on its database before importing. It loads the
        /// embedded resource fully into memory as a BrainPackage and imports it without allowing
        /// existing data.
        /// </summary>
        private static void CreateFromTemplate(BrainEntry brain)
        {
            string text = Services.Paths.GetBrainsFolder();
            if (!Directory.Exists(text))
            {
                Logger.LogWarning(LogFormat.Format(Decrypt("bGZZYd%=-@\u0004\u001C\u0010\u001D÷ï±ìêÒÂÆÒ£¥ð£¶\u008A\u0099\u0094\u0092vz0u{FMFI$h;>8D\u0019\u0017\u0008õîüðø\u0083ÌØÔÚµí°´Â\u0087\u009F\u0083Þcu}hV\tQC\u001E", "\u0006\u0014U±v9cQ\u0095üzQZX") + text + Decrypt("ü", "\t´¡sE¨\u001A\u00AD<"), System.Array.Empty<object>()), 89);
                return;
            }
            BrainStore store = Services.Locator.Get<BrainStore>();
            store.Open(brain, (string)null, false);
            store.Reset(brain.DatabaseId);
            using (Stream stream = typeof(CreateBrainWithHelp).Assembly.GetManifestResourceStream(Decrypt("", "ãYË\u009Cb\rÛ×\u000F·Õp")))
            {
                using MemoryStream memoryStream = new MemoryStream();
                stream.CopyTo(memoryStream);
                byte[] buffer = memoryStream.ToArray();
                BrainPackage package = BrainPackage.Load(buffer);
                // Registers the brains folder under the package's own brain id before Import runs.
                Services.Locator.Get<IBrainFilePathResolverFactory>().SetBrainFolder(package.Header.BrainId, text);
                store.Import(brain.DatabaseId, package, allowExisting: false, false);
            }
            // Records that this brain came from the template.
            store.SetSetting(BrainSettingKey.CreatedFromTemplate, Decrypt(">ääÝóä", "5áå}F~\u009F8\u00AD"));
            // Only attachments of kind LocalFile are restored; other kinds are left as imported.
            foreach (Attachment attachment in store.GetAttachments().GetAll().Where((Attachment item) => item.Kind == AttachmentKind.LocalFile))
            {
                AttachmentFiles.Restore(store, attachment);
            }
            // Saves the store without clearing dirty learning flags.
            store.Save(clearDirtyLearningFlags: false);
        }

        /// <summary>
        /// Also requires an active window, since Execute reads the main window's selected tab.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            if (NoteGenerationStatus.IsNoteGenerationInProgress || NoteGenerationStatus.IsNoteGenerationPendingConfirmation)
            {
                return false;
            }
            return Services.IsReady && ActiveWindow != null;
        }
    }
}
