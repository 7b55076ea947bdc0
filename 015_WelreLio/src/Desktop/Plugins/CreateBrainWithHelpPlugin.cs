/*
 * Creates a new brain from a name the user enters, then fills it with the contents of a help
 * template and opens it. Execute proposes the selected catalog item's name as the default, and
 * work after the dialog runs on a thread-pool task; UI steps are marshalled back through
 * Application.Invoke. PopulateHelpBrain loads a JSON document embedded in the assembly and imports
 * it through a BrainCreationContext. That context must be given the brain before the import and
 * committed at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Files;
using WelreLio.Common.Model;
using WelreLio.Core;
using WelreLio.Core.Catalog;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Plugins
{
    [PluginDescription("Brain.CreateBrainWithHelp")]
    public class CreateBrainWithHelpPlugin : DesktopPlugin
    {
        /// <summary>
        /// The logger name is produced by DecodeString while the type initializes, so a failure in
        /// DecodeString surfaces as a type-initialization error for the plugin.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("\u000B\u000E\u00086\tãàþ¹ÚÀßØÎ®¸á\u0095²\u0089\u0086\u0093\u0097e{!UoAJF\\\u00025/<24\u0003\u0005\u00107ãáäØÍÄÝÖÐ¡", ""));

        /// <summary>
        /// Returns null without logging for BrainCatalogItem.NoneId, and returns null with a log
        /// entry when no catalog item matches; SingleOrDefault throws if two items share the id.
        /// </summary>
        private BrainCatalogItem FindCatalogItem(Guid catalogId)
        {
            if (catalogId == BrainCatalogItem.NoneId)
            {
                return null;
            }

            BrainCatalogItem item = BrainApp.Catalog.Items.SingleOrDefault(catalogItem => catalogItem.Id == catalogId);
            if (item == null)
            {
                Logger.Log(LogText.Format(DecodeString("Brain ({0}) not found in catalog", "·ã³/ Æ \nh\u0096"), new object[] { catalogId }), 29);
            }

            return item;
        }

        protected override void Execute(DesktopPluginContext context)
        {
            CatalogEntry entry = App.MainWindow.CatalogView.Selection.Current as CatalogEntry;
            BrainCatalogItem item = FindCatalogItem(entry.CatalogId);
            // Stays null when the selection has no catalog item, so the dialog then opens with no
            // prefilled name.
            string defaultName = null;
            if (item != null)
            {
                defaultName = item.Name;
            }

            // Set only by the dialog's value callback; if the dialog never reports a value, it
            // stays null and the whitespace check below skips creation entirely.
            string brainName = null;
            new TextInputDialog(Localizer.GetText(DecodeString("z,-?5\u0006F,\u0004\u0018åÿ÷ÛÒÆÇÛ\u0092\u0097£¥´º", "ÇÀY\\þ\u000F\u001B\u00A0a§"), 0, false),
                Localizer.GetText(DecodeString("ÒôÅÇÝÞî\u0084¼°½\u0097\u008F³\u008Aan`;^QKXVq' 1", "C°\u0013\u008F"), 0, false), defaultName, 140, value => brainName = value, false)
            {
                Placeholder = Localizer.GetText(DecodeString("", "ÉÞýîb\u001C]"), 0, false)
            }.Run(DesktopPlugin.OwnerWindow);
            // Declared outside the task lambda because the inner UI callback captures the same
            // variable.
            BrainInfo createdBrain = null;
            if (!string.IsNullOrWhiteSpace(brainName))
            {
                ProgressWindow progress = new ProgressWindow(Localizer.GetText(DecodeString("\u001D\t\u0006\u0002\u001A\u001B\u00ADÉãýþÒÈöÉ£\u00A0¾\u0080·\u0091\u0084»\u009Fny>Tl@MGS//\u001E#4\u0007\0!\ráõú×îÂÃß", "e+G\u0081\"\u008B¤Ì"), 0, false));
                TaskLoggingExtensions.EnableExceptionLogging(Task.Run(() =>
                {
                    // The task body runs off the UI thread, so the progress window is shown
                    // through Application.Invoke.
                    Application.Invoke(() => progress.Run(App.MainWindow), true);
                    // A null result skips population and opening, but execution still reaches the
                    // progress close below.
                    createdBrain = BrainApp.Catalog.CreateBrain(BrainApp.CurrentUser, brainName);
                    if (createdBrain != null)
                    {
                        // Runs on the background thread before the brain is opened, so the opened
                        // brain already contains the imported help content.
                        PopulateHelpBrain(createdBrain);
                        Application.Invoke(() =>
                        {
                            // When a brain host exists it receives the new brain through its
                            // handler; otherwise the app opens it directly with no target id and
                            // no window bounds.
                            if (App.BrainHost != null)
                            {
                                App.BrainHost.OpenBrainHandler.Invoke(createdBrain);
                                return;
                            }

                            App.OpenBrain(createdBrain, new Guid?(), new Rectangle?());
                        }, true);
                    }

                    Application.Invoke(() => progress.Close(), true);
                }));
            }
        }

        /// <summary>
        /// If the help folder does not exist, the brain is left as created and nothing is imported.
        /// Otherwise the folder is registered with the path resolver under the template header's
        /// brain id, the document is imported into the new brain's local id, and the SourceTemplate
        /// setting is written. Attachment links are then fixed and everything is committed in one
        /// step.
        /// </summary>
        private static void PopulateHelpBrain(BrainInfo brain)
        {
            string folder = BrainApp.Paths.GetHelpBrainFolder();
            if (!System.IO.Directory.Exists(folder))
            {
                Logger.Log(LogText.Format(DecodeString("qV5+*u2\u000C\u001EQ\u001B\rãìàþ\u0082ÝÅÃÑ·¥²¶Á\u009C\u0087\u0099\u0088bdgi\u0001JJU\\187y\u0014\u000F\u000BU\u000EæûäñíÃÉ\u0094Ý«¥µ¤þ\u0081\u0083Ó\u0094m}0rfL_G\u001A <o", "úkXs O.\u0007\u0094") + folder + DecodeString("H", ""), Array.Empty<object>()), 79);
                return;
            }

            BrainCreationContext brainCreationContext = BrainApp.Services.Resolve<BrainCreationContext>();
            brainCreationContext.SetBrain(brain);
            brainCreationContext.SetBrainId(brain.LocalId);
            // The whole embedded resource is buffered into memory because BrainJson.Document.Parse
            // takes a byte array.
            byte[] data;
            using (Stream manifestResourceStream = typeof(CreateBrainWithHelpPlugin).Assembly.GetManifestResourceStream(DecodeString(" \u0013çËâö÷Ë\u0082÷ß²£»¹\u00ADÊ¼\u0097\u0095bgbsOAX]L2$+&r4\u000F\u001D\u001B\u0010ëèÖéÃÀÞ\u0099Ô¶£½", "~]~\u001A0B\u0006")))
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    manifestResourceStream.CopyTo(memoryStream);
                    data = memoryStream.ToArray();
                }
            }

            BrainJson.Document brainJsonData = BrainJson.Document.Parse(data);
            BrainApp.Services.Resolve<IBrainFilePathResolverFactory>().RegisterFolder(brainJsonData.Header.BrainId, folder);
            brainCreationContext.Import(brain.LocalId, brainJsonData, false, false);
            List<BrainEntity> entities = brainCreationContext.GetBrainData().Entities;
            brainCreationContext.SetSetting(entities, BrainSettingKey.SourceTemplate, DecodeString("", "a\u000EÁ26î\u0083¡"));
            // Only attachment links go through BrainLinkFixer, and this happens after the import
            // so the links already exist in the context.
            foreach (BrainLink link in brainCreationContext.GetLinks().Snapshot().Where(brainLink => brainLink.Kind == BrainLinkKind.Attachment))
            {
                BrainLinkFixer.Fix(brainCreationContext, link);
            }

            // Nothing from the import, the setting or the link fixes is persisted until this
            // commit.
            brainCreationContext.Commit(false);
        }

        /// <summary>
        /// Requires an owner window because both the name dialog and the progress window are
        /// parented to it.
        /// </summary>
        public override bool CanExecute(DesktopPluginContext context)
        {
            return BrainApp.IsSignedIn && DesktopPlugin.OwnerWindow != null;
        }

        /// <summary>
        /// Sums the first four key characters into a 16-bit seed and XORs character i with (seed +
        /// 7·i) % 255. For a seed of 300, index 0 uses 45 and index 1 uses 52. XOR makes the same
        /// call reverse its own output.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)((uint)chars[i] ^ ((uint)seed + (uint)(i * 7)) % 255U);
            return new string(chars);
        }
    }
}
