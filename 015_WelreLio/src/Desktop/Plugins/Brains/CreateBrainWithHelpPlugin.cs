/*
 * Creates a new brain pre-filled with help content from the main menu. Execute asks for a name
 * (defaulting to the active brain's name), then on a background task creates the brain, calls
 * FillWithHelp and opens the result, with a progress window shown and closed through the UI
 * thread. FillWithHelp reads an embedded archive, registers the help folder against the archive's
 * brain id, imports the archive through a BrainController, sets the command tags setting and
 * installs every Exchange-kind plugin before closing the controller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Core.Brains;
using WelreLio.Core.Brains.Catalog;
using WelreLio.Core.Data;
using WelreLio.Core.Data.Exchange;
using WelreLio.Core.Data.Files;
using WelreLio.Desktop.Plugin;
using WelreLio.Desktop.Skia;
using WelreLio.Sys.Diagnostics;

namespace WelreLio.Desktop.Plugins.Brains
{
    /// <summary>The Plugin class for Create brains with help.</summary>
    [Export("Brain.CreateBrainWithHelp")]
    public class CreateBrainWithHelpPlugin : PluginForMainMenu
    {
        private static readonly ILogger logger = LogManager.GetLogger(DecodeString("vAUuL$%=t%\r\u001C\u001D\tëû¼ÚÏÊÃÔÒ§¹ÿ\u009B\u00AD\u0083\u008C\u0080\u009EAxpqqqD@S\n,<'\u001D\n\u0001\u001E\u001Bïì", "é¢\u000E\u0087_üþÈ\u000B"));

        /// <summary>
        /// Returns null without searching for UnsetId, and logs an error when no brain matches;
        /// SingleOrDefault throws if two brains share the id.
        /// </summary>
        private BrainEntry FindBrain(Guid id)
        {
          if (id == BrainEntry.UnsetId)
            return (BrainEntry) null;
          BrainEntry entry = App.Brains.All.SingleOrDefault<BrainEntry>((Func<BrainEntry, bool>) (m => m.Id == id));
          if (entry == null)
            CreateBrainWithHelpPlugin.logger.Error(LogText.Format(DecodeString("sVP+#'z\r\u0007\u000C\u0017\tá«óúÃÈÛÛÈã¬¾ªÿ\u009DÝ\u0089Õ", ""), new object[1]
            {
              (object) id
            }), 29);
          return entry;
        }

        /// <summary>
        /// The dialog's callback writes brainName, so a cancelled or blank input leaves it null or
        /// whitespace and nothing is created.
        /// </summary>
        protected override void Execute(PluginContext dataContext)
        {
          string brainName = (string) null;
          BrainViewState state = DesktopApp.MainWindow.Workspace.Session.ActiveBrain as BrainViewState;
          BrainEntry entry = FindBrain(state.BrainId);
          string defaultName = (string) null;
          // When the active brain is found, its name becomes the dialog's default text.
          if (entry != null)
            defaultName = entry.Name;
          new TextInputDialog(Localizer.GetText(DecodeString("", "Ú\u008EW\u009EÕ²áCg"), 0, false), Localizer.GetText(DecodeString("ßËÈÜØÙë\u008F¡¿\u0080\u009C\u008A´\u008Fde}4cZN_S\n*?<", "zD'µ%í"), 0, false), defaultName, 140, new Action<string>(s => brainName = s), false)
          {
            Placeholder = Localizer.GetText(DecodeString("\\vGA[\\l\n\"2?\u0011\t1\u0008àááÁôÐÃúÜ¬·à\u009C²\u0085\u0085\u0083\u0095asgzr", ")VMK\u0094\"J§ß"), 0, false)
          }.Run(ParentWindow);
          BrainInfo createdBrain = (BrainInfo) null;
          if (!string.IsNullOrWhiteSpace(brainName))
          {
            ProgressWindow progress = new ProgressWindow(Localizer.GetText(DecodeString("5\u0011\u001EêâóµáÛÕÖÊ\u00A0\u008E¡»\u0088\u0086¸\u009F\u0089mDvvQ\u0006lDX%?;7\u00076\u001B\u001C\u001FèÙåùíÒïÆÚ«§", "fm%x{`\u009A"), 0, false));
            // Creation and filling run off the UI thread, and exceptions from the task are logged;
            // every UI call inside goes through Application.Invoke.
            WelreLio.Sys.TaskHelper.EnableExceptionLogging(Task.Run(() =>
            {
              Application.Invoke(() => progress.Run(DesktopApp.MainWindow), true);
              // CreateBrain may return null, in which case no help is imported and nothing is
              // opened, but the progress window is still closed.
              createdBrain = App.Brains.CreateBrain(App.CurrentUser, brainName);
              if (createdBrain != null)
              {
                CreateBrainWithHelpPlugin.FillWithHelp(createdBrain);
                Application.Invoke(() =>
                {
                  // A registered BrainOpener takes precedence; otherwise a new brain window opens
                  // with no initial selection or bounds.
                  if (DesktopApp.BrainOpener != null)
                    DesktopApp.BrainOpener.OpenBrain.Invoke(createdBrain);
                  else
                    DesktopApp.OpenBrainWindow(createdBrain, new Guid?(), new Xwt.Rectangle?());
                }, true);
              }
              Application.Invoke(() => progress.Close(), true);
            }));
          }
        }

        /// <summary>
        /// The controller must be attached and opened on the new brain before Import, and is closed
        /// afterwards without further action on failure paths.
        /// </summary>
        private static void FillWithHelp(BrainInfo brainInfo)
        {
          string helpFolder = App.Paths.GetHelpBrainFolder();
          // A missing help folder is logged and the brain is left empty rather than failing the
          // creation.
          if (!Directory.Exists(helpFolder))
          {
            CreateBrainWithHelpPlugin.logger.Error(LogText.Format(DecodeString("¬\u0099\u0088ih3tN\\\u000FUO!*&<@\u0013\u001B\u0001\u0013ñãðô¿ÒÅÛÎ¥¡¤¤þ\u0087\u0089\u0090\u009Bwzu7jMI\u0013H$9:?/\u0001\u000FR\u001Féëëæ¼ÇÅ\u0091ÖÐ²í±£\u008B\u009A\u0084×\u009Fr-", "þ<\u001A\u009Aè´á;Ï") + helpFolder + DecodeString("´", "z½5-¦J!¨&}\u0094cÛ\u0088µ"), Array.Empty<object>()), 79);
            return;
          }
          BrainController controller = App.Services.Resolve<BrainController>();
          controller.Attach(brainInfo);
          controller.Open(brainInfo.Model);
          byte[] data;
          // The whole embedded resource is buffered into a byte array because Package.Load takes
          // bytes, not a stream.
          using (Stream manifestResourceStream = typeof (CreateBrainWithHelpPlugin).Assembly.GetManifestResourceStream(DecodeString("", "")))
          {
            using (MemoryStream destination = new MemoryStream())
            {
              manifestResourceStream.CopyTo((Stream) destination);
              data = destination.ToArray();
            }
          }
          BrainArchive.Package package = BrainArchive.Package.Load(data);
          // Maps the archive's own brain id to the help folder before Import, so file paths
          // resolved for that id point into the help folder.
          App.Services.Resolve<IBrainFilePathResolverFactory>().Register(package.Header.BrainId, helpFolder);
          controller.Import(brainInfo.Model, package, false, false);
          List<PluginSetting> plugins = controller.GetSettings().Plugins;
          controller.SetSetting(plugins, BrainSettingKey.CommandTags, DecodeString("äÂÂçÙº", ""));
          // Only plugin definitions of kind Exchange from the brain's registry are installed, one
          // at a time.
          foreach (PluginDefinition definition in ((BrainArchive.Registry<PluginDefinition>) controller.GetPluginRegistry()).GetItems().Where<PluginDefinition>((Func<PluginDefinition, bool>) (d => d.Kind == PluginKind.Exchange)))
            PluginInstaller.Install(controller, definition);
          controller.Close(false);
        }

        /// <summary>
        /// Enabled only once the app is initialized and a parent window exists for the name dialog.
        /// </summary>
        public override bool CanExecute(PluginContext dataContext)
        {
          return App.IsInitialized && ParentWindow != null;
        }

        /// <summary>
        /// XORs each character with (seed + i*7) % 255, where seed is the sum of the first four key
        /// characters; the key must hold at least four characters or indexing throws.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
          char seed = (char) (key[0] + key[1] + key[2] + key[3]);
          char[] chars = text.ToCharArray();
          for (int i = 0; i < chars.Length; i++)
            chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
          return new string(chars);
        }
    }
}
