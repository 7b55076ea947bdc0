/*
 * Brain-related applets, each registered under an App attribute, decide through CanBeRun and
 * CanBeDisabled when they are offered and do their work in OnClick. Most derive from BaseApplet,
 * which resolves the target brain from the current controller or the library selection. The icon
 * and statistics applets open a BrainFileSession on that brain and close it when they are done.
 * AssignGuid shows a wizard, then runs the GUID assignment on a pool thread under a busy marker
 * and a SyncLock, posting progress notifications as it goes. CreateBrain creates a brain from a
 * wizard-chosen name, shows it and may present a random tip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;

using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Sys;


namespace WelreLio.MasterController.Applets{

  [App("Brain.AssignGuid")]
  public class AssignGuid : BaseApplet{
    /// <summary>
    /// The session check runs before the wizard opens, so a brain with any open session at its
    /// location gets only a message. After the user confirms, the work runs in Task.Run and that
    /// task is passed to EnableExceptionLogging.
    /// </summary>
    protected override void OnClick(EventSource source){
      BrainInfo brain = Brain;
      if(WelreLioAPP.Sessions.FindByLocation(brain.Location).Count() > 0){
        WelreLioAPP.Notifications.ShowMessage(brain.Name, Local.Get(Decode("±axaxGB\0wN\"#?\u001113\u001E\u0011", "÷Xm?ã"), 0, false));
        return;
      }

      // The second argument tells the wizard whether the brain uses the legacy format.
      var wizard = new AssignGuidWizard(Brain.Name, Brain.Format == BrainFormat.Legacy);

      if(wizard.ShowModal(View) == Local.Get(Decode("", ""), 0, false)){
        WelreLioLauncher.EnableExceptionLogging(Task.Run(() => {
          // The id returned here is handed back to Busy.End only after the using block has
          // released the lock.
          Guid busyId = WelreLioAPP.Busy.Begin(Local.Get(Decode("ÙÍÊÞÖ§é\u008F¦¯\u008A\u008D\u009Fºrfg{[VCU\u0016~5>=<\u000C\0\u001E\u0010", "lºq\u0005$µRùá÷Æé¯"), 0, false));
          // The lock is held for the whole assignment and released when the using block disposes
          // it.
          using(WelreLioAPP.Services.Create<SyncLock>().Acquire((Tuple<Guid, Guid>)null)){
            var notifications = WelreLioAPP.Notifications;
            // The brain name is the single argument for the localized progress text.
            var progress = ProgressInfo.Create(
              Local.Get(Decode(",\u0006\u0017\u0011ëì¼ØÓÔÇÒÒ\u0081¸°±±¡\u0098\u009D\u009F-KbkvAC]U%", ""), new string[]{ brain.Name }),
              ProgressInfo.ProgressStatus.Running, ProgressKind.Percentage);
            notifications.Post(progress);

            // The callback updates the one shared progress object and posts it again for every
            // percentage it receives.
            var result = WelreLioAPP.Brains.AssignNewGuid(brain.Location, new Action<int>((int percent) => {
              progress.Percent = percent;
              WelreLioAPP.Notifications.Post(progress);
            }));
            // The progress is marked Done before the result is checked, so the notification
            // finishes on failure as well.
            progress.Status = ProgressInfo.ProgressStatus.Done;
            notifications.Post(progress);

            // Only the first error chooses the message: BrainOpen and Locked have their own texts,
            // and any other error keeps the default.
            if(result.HasErrors()){
              string message = Decode("eANZR#e\u0013*\u0013\u000E\t\u001B>ñëøöØÓÄÐ\u0095\u0097§»¹±\u0092\u0082¶\u0088pfb", "\u001Ac.uj¼Ï");
              if(result.Errors[0] == AssignGuidError.BrainOpen){
                message = Decode("ÈúûÍÇÈ\u0098ü·¸»¾\u008E¥\u009C\u0094\u0095jLgpD\t`ZH\u0002.<11", "ÔÒ\u0013Ñn#\u0010");
              }else if(result.Errors[0] == AssignGuidError.Locked){
                message = Decode("", "·\nÙ\u009C¦~¬\u007F*ÜÌ");
              }
              WelreLioAPP.Notifications.ShowMessage(brain.Name, Local.Get(message, 0, false));
            }
          }
          WelreLioAPP.Busy.End(busyId);
        }));
      }
    }

    /// <summary>
    /// The applet is offered only for an existing local brain whose format is Current or Legacy.
    /// </summary>
    public override bool CanBeRun(EventSource source){
      return HasBrain && IsLocalBrain
        && (Brain.Format == BrainFormat.Current || Brain.Format == BrainFormat.Legacy);
    }
    public override bool PermanentInChooser => false;

    public override bool DisabledForSession => false;

    /// <summary>
    /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the first four
    /// key characters. For example, with seed 100 the character at index 2 is XORed with 114.
    /// Applying the same key twice restores the input.
    /// </summary>
    private static string Decode(string text, string key){
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for(int i = 0; i < chars.Length; i++){
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }
  }

  [App("Brain.BackupToBrainArchive")]
  public class BackupToBrainArchive : BaseApplet{
    public override bool CanBeRun(EventSource source){
      return HasBrain && !Brain.FileNotFound && IsLocalBrain;
    }

    /// <summary>
    /// The applet can be shown disabled whenever a brain exists, even if it is not local.
    /// </summary>
    public override bool CanBeDisabled(EventSource source){
      return HasBrain;
    }

    protected override void OnClick(EventSource source){
      var dialog = new BackupToArchiveDialog(Brain);
      dialog.ShowModal(View);
    }
  }

  /// <summary>
  /// Base class for applets that require an active brain.
  /// </summary>
  public abstract class BaseApplet : App{
    /// <summary>
    /// Each read resolves the brain again and prefers the current controller's brain over the
    /// library selection, which is why the click handlers copy it into a local first.
    /// </summary>
    protected BrainInfo Brain => CurrentController?.Brain ?? BrainLibrary.SelectedBrain;

    protected bool HasBrain => Brain != null;

    /// <summary>
    /// This is false when there is no brain or when its file is missing, so callers do not need a
    /// separate null check.
    /// </summary>
    protected bool IsLocalBrain{
      get{
        if(!HasBrain || Brain.FileNotFound){
          return false;
        }
        return Brain.Location.Kind == BrainLocation.StorageKind.Local;
      }
    }
  }

  [App("Brain.SetBrainIcon")]
  public class SetBrainIcon : BaseApplet{
    protected override void OnClick(EventSource source){
      var brain = Brain;

      // The dialog allows one file, and a platform-specific filter is set as the active filter.
      var od = new OpenFileDialog(Local.Get(Decode(":ìíÿõÆ\u0086üÓÑ¡¨¦\u009B\u0092\u0086\u0087\u009Bµgd|7tNZYY", ""), 0, false));
      od.Multiselect = false;

        FileDialogFilter ao;
      if(ApplicationService.IsRunningOnWindows){
        ao = new FileDialogFilter(Decode("¹\u009A\u009Fahg", "Úæ0þ"),
          Decode("º§¹", ""), Decode("<-\u0001\u000C", "ïFi¶aêE»\u0010!Y4"), Decode("DU%", ""));
      }
      else{
        ao = new FileDialogFilter(Decode("Áâ÷úÁØ", "I4Ü.dt~\u0099t\u009C"),
          Decode("^Uèù÷", "ÐEC\u001BÜÕÙ\u0094Ù§Ì"), Decode("C^\u001D\u000Eàë", ""), Decode("ÍÀ\u0085\u0092c", ""));
      }

      od.Filters.Add(ao);
      od.ActiveFilter = ao;

        string file = null;
      if(od.Run()){
        file = od.FileName;
      }
      // The file stays null when the dialog is cancelled, and then no session is opened.
      if(!string.IsNullOrEmpty(file)){
        var session = WelreLioAPP.Services.Create<BrainFileSession>();
        session.Open(brain);
        session.SetBrainIcon(file);
        // Close is called with false after the icon is set.
        session.Close(false);
      }
    }

    private static string Decode(string text, string key){
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for(int i = 0; i < chars.Length; i++){
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }

    public override bool CanBeRun(EventSource source){
      return HasBrain && !Brain.FileNotFound && IsLocalBrain;
    }

    public override bool CanBeDisabled(EventSource source){
      return HasBrain;
    }
  }

  [App("Brain.RemoveBrainIcon")]
  public class RemoveBrainIcon : BaseApplet{
    protected override void OnClick(EventSource source){
        var session = WelreLioAPP.Services.Create<BrainFileSession>();
        session.Open(Brain);
        session.RemoveBrainIcon();
        session.Close(false);
    }

    public override bool CanBeRun(EventSource source){
      return HasBrain && !Brain.FileNotFound && IsLocalBrain;
    }

    /// <summary>
    /// A session is opened only to read the icon file id. The applet is enabled only when the brain
    /// can run and already has an icon.
    /// </summary>
    public override bool CanBeDisabled(EventSource source){
      if(!CanBeRun(source)) return false;
      var session = WelreLioAPP.Services.Create<BrainFileSession>();
      session.Open(Brain);
      bool hasIcon = !string.IsNullOrEmpty(session.GetBrainIconFileId());
      session.Close(false);
      return hasIcon;
    }
  }

  [App("Brain.Statistics")]
  public class Statistics : BaseApplet{
    /// <summary>
    /// Keyed by brain id so that each brain has at most one statistics window. The Closed handler
    /// removes the entry.
    /// </summary>
    private Dictionary<Guid, StatisticWindow> openWindows = new Dictionary<Guid, StatisticWindow>();
    protected override void OnClick(EventSource source){
      var brain = Brain;
      if(openWindows.ContainsKey(brain.Id)){
        // A brain that already has a window gets that window shown again instead of a new session.
        openWindows[brain.Id].Show();
      }
      else{
        var session = WelreLioAPP.Services.Create<BrainFileSession>();
        session.Open(brain);

        var window = new StatisticWindow(session);
        openWindows.Add(brain.Id, window);
        // The handler captures this brain and session, so closing the window frees its entry and
        // closes the session it was using.
        window.Closed += (sender, e) => {
          openWindows.Remove(brain.Id);
          session.Close(false);
        };
        window.Present(Desktop.MainWindow);
      }
    }
    
    public override bool CanBeRun(EventSource source){
      return HasBrain && !Brain.FileNotFound;
    }

    public override bool CanBeDisabled(EventSource source){
      return HasBrain;
    }
  }

  [App("Brain.CopyId")]
  public class CopyId : App{
    public override bool CanBeRun(EventSource source){
      // Runnable while at least one statistics window is open. OnClick's Single expects exactly
      // one and throws if there are more.
      return AppWindow.GetOpenWindows().OfType<StatisticWindow>().Any();
    }

    protected override void OnClick(EventSource source){
      Clipboard.SetText(AppWindow.GetOpenWindows().OfType<StatisticWindow>().Single().BrainId.ToString());
    }
  }

  [App("Brain.CreateBrain")]
  public class CreateBrain : App{
    CreateBrainWizard dialog;

    public override bool CanBeRun(EventSource source){
      // Brain creation is offered only in serve mode.
      return WelreLioAPP.IsServeMode;
    }

    protected override void OnClick(EventSource source){
      string name = null;
      // The wizard reports the chosen name through the callback. If it never calls back, name
      // stays null and nothing is created.
      dialog = new CreateBrainWizard((chosenname) => { name = chosenname; });
      dialog.ShowModal(View);

      if(!string.IsNullOrWhiteSpace(name)){
        var brain = WelreLioAPP.Brains.CreateBrain(WelreLioAPP.DataFolder, name);
        if(brain != null){
          // The new brain goes to the archive-load handler if one is set, otherwise to the current
          // view, otherwise to a newly opened view.
          if(Desktop.LoadBrainArchiveAction != null){
            Desktop.LoadBrainArchiveAction.Handler.Invoke(brain);
          }else if(View != null){
            View.ShowBrain(brain, true);
          }else{
            Desktop.OpenNewView(brain, null, null);
          }
        }

        // Tips are handled whenever a non-blank name was entered, even if CreateBrain returned
        // null. A random tip is marked as seen, and the tip window opens only when more than one
        // tip exists.
        Tip[] tips = Tip.GetTips(null);
        if(tips.Length != 0){
          Tip tip = tips[new Random().Next(tips.Length)];
          tip.MarkAsSeen();
          if(tips.Length > 1){
            WelreLioAPP.TipWindow = new TipWindow(CurrentController, TipWindow.DisplayMode.Random, tip);
            WelreLioAPP.TipWindow.Present(View);
            WelreLioAPP.TipWindow.Start();
          }
        }
      }
    }
  }
}
