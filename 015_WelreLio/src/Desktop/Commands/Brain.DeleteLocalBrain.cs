/*
 * Deletes the local copy of a brain after checking that no session has it open and after the user
 * confirms in a dialog. The deletion runs on a background task inside an activity. It removes the
 * database file, then has the brain manager delete the brain while holding a lock. The command is
 * offered only for brains that have a local copy, and it needs neither an open brain nor sign-in.
 */
namespace WelreLio.Desktop.Commands;
[Command("Brain.DeleteLocalBrain")]
public class DeleteLocalBrainCommand : BrainCommand
{
  protected override void ExecuteCore(CommandContext context)
  {
    WelreLio.Client.BrainInfo brain = Brain;
    // Any open session on the local id blocks deletion and shows a warning.
    if (System.Linq.Enumerable.Count(App.Sessions.GetSessions(brain.LocalId)) > 0)
    {
      App.Messages.ShowWarning(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("", ""), 0, false));
      return;
    }
    DeleteBrainDialog dialog = new DeleteBrainDialog(brain.Name, false);
    // The choice is detected by comparing the dialog's returned text with a localized string.
    if (dialog.Run(DesktopCommand.ParentWindow) == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("#\u001D\u001B\u0002\u0012ê¥ÖüÌÂÚÐ", "Re0y¶Æ"), 0, false))
    {
      WelreLio.Common.TaskExtensions.EnableExceptionLogging(System.Threading.Tasks.Task.Run(new System.Action(() =>
      {
        System.Guid activityId = App.Activities.Start(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecryptString("", "£ö÷\u0013gY\u0005Z"), 0, false));
        string databasePath = App.Paths.GetBrainDatabasePath(brain.DatabaseFileName);
        // The file is deleted only when it exists.
        if (System.IO.File.Exists(databasePath))
        {
          System.IO.File.Delete(databasePath);
        }
        WelreLio.Client.BrainLockManager lockManager = App.Services.Resolve<WelreLio.Client.BrainLockManager>();
        using (lockManager.Lock((System.Tuple<System.Guid, System.Guid>)null))
        {
          // The brain manager is given the lock manager and is called while the lock is held.
          App.BrainManager.DeleteBrain(brain.LocalId, brain.Name, lockManager, true);
        }
        App.Activities.End(activityId);
      })));
    }
  }
  public override bool CanExecute(
    CommandContext context)
  {
    // Server-only brains have nothing local to delete.
    return HasBrain && (Brain.Location == WelreLio.Client.BrainLocation.LocalAndServer || Brain.Location == WelreLio.Client.BrainLocation.LocalOnly);
  }
  /// <summary>
  /// Same XOR routine as in the brain-creation command. Each character is masked with (sum of first
  /// four key chars + 7 × index) mod 255.
  /// </summary>
  private static string DecryptString(string text, string key)
  {
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = text.ToCharArray();
    for (int index = 0; index < chars.Length; index++)
    {
      chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
    }
    return new string(chars);
  }
  public override bool RequiresOpenBrain
  {
    get
    {
      return false;
    }
  }
  public override bool RequiresSignIn
  {
    get
    {
      return false;
    }
  }
}
