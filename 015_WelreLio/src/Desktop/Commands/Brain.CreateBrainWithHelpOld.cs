/*
 * Asks the user for a brain name, prefilled with the default name of the template selected on the
 * start page, and then creates a brain under that name. The brain is filled with help content from
 * a package embedded in the assembly. Creating the brain, importing and opening it all run on a
 * background task. Dialog and window calls go back to the UI thread through
 * Xwt.Application.Invoke. ImportHelpContent opens a session on the new brain and works in this
 * order: import the package, set the startup thought, restore internal-file attachments, then
 * commit.
 */
namespace WelreLio.Desktop.Commands;

using System.Linq;

[Command("Brain.CreateBrainWithHelp")]
public class CreateBrainWithHelpCommand : DesktopCommand
{
  private static readonly WelreLio.Common.Logging.ILogger Logger = WelreLio.Common.Logging.LogManager.GetLogger(DecryptString("", "\u0098ÄH\u001F\u000BÇM"));
  /// <summary>
  /// Returns null for the blank template and also when no template has the id; only the second case
  /// is logged. SingleOrDefault throws if two templates share the id.
  /// </summary>
  private WelreLio.Client.Templates.BrainTemplate FindTemplate(
    System.Guid templateId)
  {
    if (templateId == WelreLio.Client.Templates.BrainTemplate.BlankTemplateId)
    {
      return null;
    }
    WelreLio.Client.Templates.BrainTemplate template = App.BrainManager.Templates.SingleOrDefault(candidate =>
    {
      return candidate.Id == templateId;
    });
    if (template == null)
    {
      Logger.Error(WelreLio.Common.Logging.LogText.Format(DecryptString("cF@[S7j=7<\u0007\u0019\u0011[ãêóøëËØ\u0093Ü®ºï\u00ADí\u0099Å", ""), new object[] { templateId }), 29);
    }
    return template;
  }
  private static string DecryptString(string text, string key)
  {
    // The first four key characters are summed and truncated to 16 bits, so any key shorter than
    // four characters cannot be used.
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = text.ToCharArray();
    for (int index = 0; index < chars.Length; index++)
    {
      // The mask is (seed + 7 × index) mod 255 for each position. With a seed of 400, index 0 uses
      // 145 and index 1 uses 152. Applying the same XOR again gives back the input.
      chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
    }
    return new string(chars);
  }

  protected override void ExecuteCore(CommandContext context)
  {
    NewBrainPage page = MainWindowController.MainWindow.StartPanel.Pages.CurrentPage as NewBrainPage;
    WelreLio.Client.Templates.BrainTemplate template = FindTemplate(page.SelectedTemplateId);
    string defaultName = null;
    if (template != null)
    {
      defaultName = template.DefaultName;
    }
    string brainName = null;
    // The callback stores the entered name in brainName, and the check below reads it straight
    // after Run.
    new TextInputDialog(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("", "j¼ið\u000CÍ\u007FkB"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("òÔ¥§½¾Î¤\u009C\u0090\u009DpnPkAN@\u001B~1+86\u0011\u0007\0\u0011", "öãÍ\u000E\n×=\u0090$"), 0, false), defaultName, 140, new System.Action<string>(name => brainName = name), false)
    {
      Description = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("äÎÏÙÓ¤ä\u0092ªº\u0087\u0099\u0091¹qkxvHOY\\s'% y\u0017\u000B\n\u001C\u0008ìéûÿòÊ", "Å\u0014çÞ¥H\u0097"), 0, false)
    }.Run(DesktopCommand.ParentWindow);
    WelreLio.Client.BrainInfo createdBrain = null;
    // An empty or whitespace-only name creates nothing.
    if (!string.IsNullOrWhiteSpace(brainName))
    {
      ProgressDialog progress = new ProgressDialog(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("«\u009F\u009Cict4bZJWI!\t 8\t\t9\u001C\u0008ëÂôôï\u0088îÆÞ£½¹¹¹´\u0099\u009A\u0099iZdvlQnA[(&", ""), 0, false));
      WelreLio.Common.TaskExtensions.EnableExceptionLogging(System.Threading.Tasks.Task.Run(new System.Action(() =>
      {
        // The progress dialog is started on the UI thread while the brain is created and filled on
        // this worker thread.
        Xwt.Application.Invoke(() => progress.Run(MainWindowController.MainWindow), true);
        // A null result skips the import and the open step, but the progress dialog is still
        // closed below.
        createdBrain = App.BrainManager.CreateBrain(App.CurrentUser, brainName);
        if (createdBrain != null)
        {
          ImportHelpContent(createdBrain);
          Xwt.Application.Invoke(() =>
          {
            // When an embedded host is present it opens the brain in place of the main window.
            if (MainWindowController.EmbeddedHost != null)
            {
              MainWindowController.EmbeddedHost.OpenBrain.Invoke(createdBrain);
              return;
            }
            MainWindowController.OpenBrain(createdBrain, default(System.Nullable<System.Guid>), default(System.Nullable<Xwt.Rectangle>));
          }, true);
        }
        Xwt.Application.Invoke(() => progress.Close(), true);
      })));
    }
  }
  private static void ImportHelpContent(WelreLio.Client.BrainInfo brain)
  {
    string helpFolder = App.Paths.GetHelpBrainFolder();
    // Without the help folder the brain stays created but empty.
    if (!System.IO.Directory.Exists(helpFolder))
    {
      Logger.Error(WelreLio.Common.Logging.LogText.Format(DecryptString("\u0083¨»¹¸Ã\u0084\u009E\u008C d|p}WO\u0011LJ2\"&2\u0003\u0005P\u0003\u0016êùôòÕÛ\u008FÔØ§ª§ª\u0085Ç\u009A\u009D\u0099$ywhUN\\PXc,84:\u0015M\u0010\u0014¢çÿã¾ÀÔÚÉµè®¢ý", "\tåT}\u0081Ç\u0097ù") + helpFolder + DecryptString("\u0018", "\u0081^¼\u0099q"), System.Array.Empty<object>()), 89);
      return;
    }
    WelreLio.Client.BrainSession session = App.Services.Resolve<WelreLio.Client.BrainSession>();
    // The session is initialized and attached to the new brain before anything is imported or set
    // through it.
    session.Initialize(brain);
    session.Attach(brain.BrainId);
    byte[] packageData;
    WelreLio.Core.Model.Serialization.BrainPackage package;
    System.Collections.Generic.List<WelreLio.Core.Model.EntityKey> keys;
    // The resource is copied into memory because Deserialize takes a byte array.
    using (System.IO.Stream resource = typeof(CreateBrainWithHelpCommand).Assembly.GetManifestResourceStream(DecryptString("", "5ºó»\u008D\u0019#Ö\u0083÷âåå")))
    {
      using (System.IO.MemoryStream buffer = new System.IO.MemoryStream())
      {
        resource.CopyTo(buffer);
        packageData = buffer.ToArray();
      }
    }
    package = WelreLio.Core.Model.Serialization.BrainPackage.Deserialize(packageData);
    // The help folder is registered under the package's own brain id, not the new brain's id, so
    // that file paths recorded in the package resolve there.
    App.Services.Resolve<WelreLio.Core.Files.IBrainFilePathResolverFactory>().RegisterFolder(package.Header.BrainId, helpFolder);
    session.Import(brain.BrainId, package, false, false);
    keys = session.GetBrainEntity().Keys;
    session.SetSetting(keys, WelreLio.Core.Model.BrainSettingKey.StartupThought, DecryptString("àÎÞë¥¾", "²qe\u001B${y\u0003\u00A0\tóoÅ"));
    // Only InternalFile attachments are restored from the imported content.
    foreach (WelreLio.Core.Model.Attachment attachment in ((WelreLio.Core.Model.Serialization.EntityList<WelreLio.Core.Model.Attachment>)session.GetAttachments()).Items().Where(item =>
    {
      return item.Kind == WelreLio.Core.Model.AttachmentKind.InternalFile;
    }))
    {
      AttachmentHelper.Restore(session, attachment);
    }
    // Commit comes last, so the import, setting and restored attachments are saved together.
    session.Commit(false);
  }
  public override bool CanExecute(
    CommandContext context)
  {
    // Requires a signed-in user and a parent window, because the name dialog is run on that
    // window.
    return App.IsSignedIn && DesktopCommand.ParentWindow != null;
  }
}
