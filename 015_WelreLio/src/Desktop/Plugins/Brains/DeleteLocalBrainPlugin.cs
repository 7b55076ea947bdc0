/*
 * Deletes a locally listed brain whose database is missing or corrupted. Execute refuses with a
 * warning while any controller has the brain open, otherwise asks for confirmation and, on a
 * background task, deletes the brain file if present and removes the brain's record inside a
 * database transaction, reporting progress on the status bar.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core.Brains;
using WelreLio.Core.Data;
using WelreLio.Desktop.Plugin;
using WelreLio.Desktop.Skia;

namespace WelreLio.Desktop.Plugins.Brains
{
  [Export("Brain.DeleteLocalBrain")]
  public class DeleteLocalBrainPlugin : PluginForList
  {
    protected override void Execute(PluginContext dataContext)
    {
      BrainInfo selectedBrainInfo = SelectedBrainInfo;
      // A brain held by any open controller cannot be deleted, so the user is warned instead.
      if (App.Controllers.FindByBrain(selectedBrainInfo.Id).Count<BrainController>() > 0)
      {
        App.Dialogs.ShowWarning(Localizer.GetText(DecodeString("6\u0010áëáò²çÏÝÝË£\u008F¦º\u008B\u0087Þ£\u0097raq", ""), 0, false), Localizer.GetText(DecodeString("", "ß¶´ç;Íû0<$\u001D\u008D"), 0, false));
      }
      else
      {
        DeleteBrainDialog messageDialog = new DeleteBrainDialog(selectedBrainInfo.Name, false);
        // Confirmation is detected by comparing the dialog's returned label with the localized
        // button text.
        if (messageDialog.Run(PluginForMainMenu.ParentWindow) == Localizer.GetText(DecodeString("Ìàè×Åß\u0096û£¡±¯\u0087", "4äõ\u007FîU\u001B"), 0, false))
        {
          WelreLio.Sys.TaskHelper.EnableExceptionLogging(Task.Run(() =>
          {
            Guid operationId = App.StatusBar.BeginOperation(Localizer.GetText(DecodeString("", ""), 0, false));
            string brainFilePath = App.Paths.GetBrainFilePath(selectedBrainInfo.FileName);
            // The file is removed first, and its absence is tolerated since the brain may already
            // lack its file.
            if (File.Exists(brainFilePath))
              File.Delete(brainFilePath);
            BrainsDbService brainsDbService = App.Services.Resolve<BrainsDbService>();
            using (brainsDbService.BeginTransaction((Tuple<Guid, Guid>) null))
              App.Brains.DeleteBrain(selectedBrainInfo.Id, selectedBrainInfo.Name, brainsDbService, true);
            App.StatusBar.EndOperation(operationId);
          }));
        }
      }
    }

    /// <summary>
    /// Offered only for one selected brain whose status is DBNotFound or Corrupted.
    /// </summary>
    public override bool CanExecute(PluginContext dataContext)
    {
      if (this.HasSingleSelection)
        return this.SelectedBrainInfo.Status == BrainStatus.DBNotFound || this.SelectedBrainInfo.Status == BrainStatus.Corrupted;
      return false;
    }

    /// <summary>
    /// The action appears only in the list's menu, not in the toolbar or context menu.
    /// </summary>
    public override bool ShowInToolbar
    {
      get
      {
        return false;
      }
    }

    public override bool ShowInContextMenu
    {
      get
      {
        return false;
      }
    }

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
