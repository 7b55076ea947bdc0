/*
 * Shows a resizable window that runs a health check on one brain in a background task and lists
 * the issues it finds. The constructor builds the layout and hooks both the window's Shown event
 * and the check button to RunCheck, so a check starts on first display and again on each click.
 * RunCheck puts the UI in a busy state, calls the checker off the UI thread, then marshals back to
 * fill the issue store, summary, status and warnings. Selecting a real issue row fills the details
 * pane with its text and action buttons. When the window was opened from a brain view, selection
 * also navigates that view to the issue's source.
 */
namespace WelreLio.Desktop.HealthCheck {
  using WelreLio.Client;
  using WelreLio.Client.IssueSources;
  using WelreLio.Model;
  using WelreLio.Model.Diagnostics;
  using WelreLio.Model.Navigation;
  using WelreLio.Sys;
  using WelreLio.Sys.Logging;
  using Xwt;
  using Xwt.Drawing;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading;
  using System.Threading.Tasks;

  internal sealed class BrainHealthCheckWindow : AppWindow {
    private readonly ListStore issueStore;
    private readonly VBox mainBox;
    private readonly Button checkButton;
    private readonly BusyIndicator progressIndicator;
    private readonly ListView issueList;
    private readonly Label lastCheckLabel;
    private readonly Label summaryLabel;
    private readonly Label statusTitleLabel;
    private readonly Label statusTextLabel;
    private readonly Label issueTitleLabel;
    private readonly Label issueDescriptionLabel;
    private readonly HBox issueActionsBox;
    private readonly Label warningsTitleLabel;
    private readonly Label warningsLabel;
    private readonly IBrainHealthChecker healthChecker;
    /// <summary>
    /// Null when the window is built from a Brain alone; selection then still shows details and
    /// actions but never navigates.
    /// </summary>
    private readonly BrainView brainView;
    private readonly Brain brain;
    /// <summary>
    /// Holds the issue object for each real row; the placeholder row added during a check leaves it
    /// unset.
    /// </summary>
    private readonly DataField<HealthIssue> issueField = new DataField<HealthIssue>();
    private readonly DataField<string> titleField = new DataField<string>();
    /// <summary>
    /// False only for the placeholder row, so OnIssueSelectionChanged ignores it and never reads
    /// its unset issue; true for every issue row.
    /// </summary>
    private readonly DataField<bool> selectableField = new DataField<bool>();
    /// <summary>
    /// Takes the brain from the view's controller and keeps the view, which enables navigation from
    /// selected issues.
    /// </summary>
    public BrainHealthCheckWindow(BrainView brainView) : this(brainView, brainView.Controller.Brain) {
      return;
    }
    public BrainHealthCheckWindow(Brain brain) : this(null, brain) {
      return;
    }
    private BrainHealthCheckWindow(BrainView brainView, Brain brain) {
      this.brainView = brainView;
      this.brain = brain;
      // Resolved once per window and reused by every RunCheck call.
      healthChecker = ServiceLocator.Current.Resolve<IBrainHealthChecker>();
      issueStore = new ListStore(issueField, titleField, selectableField);
      issueList = new ListView();
      issueList.DataSource = issueStore;
      // A single untitled text column bound to titleField; headers are hidden below, so the title
      // is the only visible content.
      issueList.Columns.Add(new ListViewColumn("", new TextCellView(titleField)));
      issueList.SelectionChanged += OnIssueSelectionChanged;
      issueList.HeadersVisible = false;
      issueList.HeightRequest = 200d;
      issueList.WidthRequest = 400d;
      checkButton = new AppButton();
      checkButton.Clicked += delegate (object sender, EventArgs e) {
        RunCheck();
        return;
      };
      progressIndicator = new BusyIndicator();
      lastCheckLabel = new AppLabel();
      lastCheckLabel.TextAlignment = Alignment.End;
      summaryLabel = new AppLabel();
      HBox headerBox = new HBox();
      headerBox.PackStart(checkButton);
      headerBox.PackStart(progressIndicator);
      // Only the timestamp label expands, and its end alignment keeps it at the far right of the
      // header row.
      headerBox.PackStart(lastCheckLabel, true);
      issueTitleLabel = new AppLabel();
      issueTitleLabel.Wrap = WrapMode.Word;
      issueTitleLabel.Font = issueTitleLabel.Font.WithWeight(FontWeight.Bold);
      issueTitleLabel.MarginBottom = 5d;
      issueDescriptionLabel = new AppLabel();
      issueDescriptionLabel.Wrap = WrapMode.Word;
      issueActionsBox = new HBox();
      VBox detailsBox = new VBox();
      detailsBox.WidthRequest = 200d;
      detailsBox.PackStart(issueTitleLabel);
      detailsBox.PackStart(issueDescriptionLabel);
      detailsBox.PackStart(issueActionsBox);
      HBox contentBox = new HBox();
      contentBox.PackStart(issueList);
      // The details pane takes the spare width, while the list keeps its requested 400 by 200
      // size.
      contentBox.PackStart(detailsBox, true);
      mainBox = new VBox();
      mainBox.PackStart(headerBox);
      mainBox.PackStart(summaryLabel);
      mainBox.PackStart(contentBox);
      VBox statusBox = new VBox();
      mainBox.PackStart(statusBox);
      statusTitleLabel = new AppLabel();
      statusTitleLabel.Font = statusTitleLabel.Font.WithWeight(FontWeight.Bold);
      statusTitleLabel.MarginBottom = 5d;
      statusTextLabel = new AppLabel();
      statusBox.PackStart(statusTitleLabel);
      statusBox.PackStart(statusTextLabel);
      warningsTitleLabel = new AppLabel();
      warningsTitleLabel.Text = Localizer.GetText(DecryptString("\ud55b\udfbe\ue8cd\uf1a6\ubb47\uae2d\u01d1\u21b1\u2c34\u245e\u9e61\u9bbf\u8f95\u9013\u6fdf\u7efa\u8d63\u86d1\uedcc\ue3f9\uf09b\ubd3e\ubcce\u72ef\u6fcf\u7ac8\u7aea\u89a8\u806d\u6bad\u674a\uf106\uf6d4\uf184\uf4a7\ue449\ue8e6\ufd38\uf1e0\u02d6\u34e9\uf339\uf134\uf676\ufc37\uf09c\u9818\u9311\u95f1\u8114\u8d33\uec4e\u6a38\u7301\u0176\uf385\uf67a\uf182\uf02e\u9c19\ue35b\uf8ed\uff29\ufe5d\u52d2\u874f\u76db\u7e51\ue1b6\uef47\uf6ef\u218a\u7e2e\u6988\u6bd7\u62d8\u64c0\u568d\u7e79\u624d\u7d72\u7d69\u440f\u03fc\u44d8\ue6fa\ubb4a\ubdcb\ua3ac\u07c3\u007f\uf8bd\u446a\ub384\udfef\u9f2a\u5702\u1866\ube19\ub8d4\ue6f9\u213d\u4c84", "~+íÅ?ð,\u0088.@"), 0, false);
      warningsTitleLabel.Font = warningsTitleLabel.Font.WithWeight(FontWeight.Bold);
      // Stays hidden until a successful check returns at least one warning.
      warningsTitleLabel.Visible = false;
      warningsTitleLabel.MarginTop = 10d;
      warningsLabel = new AppLabel();
      warningsLabel.Visible = false;
      statusBox.PackStart(warningsTitleLabel);
      statusBox.PackStart(warningsLabel);
      Width = 650d;
      Content = mainBox;
      Resizable = true;
      // The brain's name is passed as the single argument of the localized title.
      Title = Localizer.GetText(DecryptString("üÖ§¡»¼Ì\u00AD\u0091\u0083\u009FOc`~E[YCG\u0016/24O<\u0006\u0002\u0011á", "8:*-\a\"+8\"l\u0003\u003a\u0001h*;5=5?>\u0014\u002b\u002b"), new string[] { brain.Name });
      // Starts the first check when the window appears, so the list is never empty of feedback on
      // open.
      Shown += delegate (object sender, EventArgs e) {
        RunCheck();
        return;
      };
    }
    private void RunCheck() {
      // Drops previous results and inserts one non-selectable placeholder row that stands in the
      // list while the check runs.
      issueStore.Clear();
      int row = issueStore.AddRow();
      issueStore.SetValue(row, titleField, Localizer.GetText(DecryptString("o[X,(){\u0018\u0002\u001E\u00101\u0011òèóéËÝÉäÝ¤¢ý\u0089\u0082\u0089\u0081¿\u008ELbChNO]SN7", "l9(]\u0005zÍí\u0088bë"), 0, false));
      issueStore.SetValue(row, selectableField, false);
      progressIndicator.Visible = true;
      lastCheckLabel.Text = "";
      summaryLabel.Text = "";
      issueTitleLabel.Text = "";
      issueDescriptionLabel.Text = "";
      // Removes action buttons left from the previously selected issue, since their issues are no
      // longer listed.
      issueActionsBox.Clear();
      statusTitleLabel.Text = Localizer.GetText(DecryptString("\ud55b\udfbe\ue8cd\uf1a6\ubb47\uae09\u02cd\u25ac\u279b\u207f\u245e\u9e58\u9710\u95c6\u8032\u8b5e\u8864\ud5ca\ud2fd\ud6e4\udc1a\u8e95\u8b52\u8e20\u889a\u0571\u0339\u0857\u0200\u3d2d\u4a09\u41c1\u454b\u9c24\u9903\u9355\u9535\u2011\u297f\u294c\u2168\u855a\u8507\u87ed\u85b1\u6308\u75d2\u75eb\u2310\u751f\u76fa\u7705\u3c16\ue6e8\uf2f6\ue6b2\uea08\u39e9\u349a\u3c8a\u30ec\u80c5\u8767\u87a1\u8094\u6ebe\u75da\u74f5\u720b\u5ce1\u6252\u6143\u6224\u4215\ud3cd\udc76\ud0f7\uc7d6\u3b2e\ud656\udf58\uc7dd\ue951\udec1\udb5f\ue574\ue22f\ud8c0\udd93\u0771\u8392\u8303\u82e5\u6ffc\u76b0\u8c12\u833f\u2a0a\u30e8\u2ed6\u27a9\u7225\u49dd\u37d5\u431d\u1450\u3360\u3655\u35c8\u3659\u8052\ue6d7\ue5f3\ueb1d\uf488\ud921", "\u0086ö¬ÎJX\u009FO\u00ADÒ{"), 0, false);
      statusTextLabel.Text = Localizer.GetText(DecryptString("\u0007#040\u0001C0\u001AöèÙùêÀËÁÓµ±\u009Cµ¼\u008AÅ¥\u0091df\\u|JbAz/*>99\u0017\u000F", "¯+Û\u008C¨#\u0017§Ë¸"), 0, false);
      checkButton.Label = Localizer.GetText(DecryptString("\u0003'40\u000C\r_<\u001EòìÝõÖÌ×Å×±µ\u0080¹\u0080\u0086Á¥\u009Edb}sOO", "ÞÍ«î\u0012x$"), 0, false);
      // The button stays insensitive until the UI callback re-enables it, so it cannot start a
      // second check while one is running.
      checkButton.Sensitive = false;
      warningsTitleLabel.Visible = false;
      warningsLabel.Visible = false;
      Task.Run(delegate () {
        // Starts as two empty lists, so when Check throws, the finally block still has a non-null
        // result and shows an empty issue list.
        Tuple<List<HealthIssue>, List<string>> result = new Tuple<List<HealthIssue>, List<string>>(new List<HealthIssue>(), new List<string>());
        Exception error = null;
        DateTime startTime = DateTime.UtcNow;
        try {
          result = healthChecker.Check(brain);
          // Returning from try still runs finally, which performs every UI update for both the
          // success and the failure path.
          return;
        } catch (Exception ex) {
          Logger.Error(LogText.Format(DecryptString("\u00A0\u0094\u0090\u009Fr}yxp\u0005ORO& ;v*\u000C\u0002\u001E\u001C\u00A0âöðÿÖÞØÖØæ©µ¯\u0083É\u0099\u0099\u008AcjfrVP\u0010C_6' `A", "\u0089Æô\u00A0") + string.Format("{0}", ex), Array.Empty<object>()), 182);
          error = ex;
          return;
        } finally {
          TimeSpan elapsed = DateTime.UtcNow - startTime;
          // Pads the run to at least MinimumCheckDuration: a check taking 300 ms sleeps another
          // 700 ms. The sleep blocks only the task's thread, not the UI.
          if (elapsed < MinimumCheckDuration) {
            Thread.Sleep(MinimumCheckDuration - elapsed);
          }
          // Runs the callback on the UI thread, because widgets and the list store are changed
          // there.
          Application.Invoke(delegate () {
            // Removes the placeholder row before adding one selectable row per issue, keeping each
            // issue object alongside its title.
            issueStore.Clear();
            foreach (HealthIssue issue in result.Item1) {
              int issueRow = issueStore.AddRow();
              issueStore.SetValue(issueRow, issueField, issue);
              issueStore.SetValue(issueRow, titleField, issue.Title);
              issueStore.SetValue(issueRow, selectableField, true);
            }
            progressIndicator.Visible = false;
            checkButton.Sensitive = true;
            checkButton.Label = Localizer.GetText(DecryptString("\ud55b\udfbe\ue8cd\uf1a6\ubb47\uae09\u02cd\u25ac\u2790\u2164\u20e8\u91bd\u990b\u9220\u80a1\u8bb1\u8ff7\ud4e4\ud45e\ud7e1\udcc4\u8fe6\u8935\u89ae\u8956\u040a\u00ab\u0bef\u02fc\u3d17\u4ad5\u41bb\u446d\u9c04\u9862\u9355\u94ec\u2030\u2910\u298e\u21bb\u85fc\u8594\u876b\u858b\u62c8\u7475\u75ff\u23a6\u74e7\u76af\u775c\u3ddb\ue74b\uf21c\ue6d5\ueb9d\u39a5\u34f5\u3cc1\u303c\u8039\u84dc\u8656\u80f0\u6e8c\u75df\u75dd\u72cf\u5cc3\u6236\u6163\u6201\u4e3c\ud3c4\udc7c\ud0e2\uc788\u3b5c\ud686\udf68\uc788\ue95c\udea4\udbbd\ue519\ue2da\ud8d2\udd8f\u071d\u832a\u8345\u8208\u6f40\u75ea\u8ceb\u8305\u2a0f\u306c", "\u0083ý\t|\u0088Ú"), 0, false);
            // On failure only the status title changes; the status text set at the start of the
            // run, the empty summary and the empty timestamp stay as they are.
            if (error != null) {
              statusTitleLabel.Text = Localizer.GetText(DecryptString("ãÇÔÐ¬\u00ADÿ\u009C¾\u0092\u008C½\u0095wovjvRTgX#'~\u0010;\u000B\t\u0001\u0013âÍýäòÖçÝÞ§¢ª\u0098¹\u0090\u0099\u0090\u009Fe", "FyP\u00972"), 0, false);
            } else {
              // Uses local time for display, while startTime above uses UTC only to measure
              // elapsed time.
              lastCheckLabel.Text = Localizer.GetText(DecryptString("ª\u009C\u009Dhdu7dFZTu->4?-\u000F\u0019\r(áèþ¹ÝÊÁÃÖ¤¼ª²\u0089\u008D\u0086\u0097", "\u0091¹j9ÈÄ\u0086ójhtÒ"), new string[] { DateTime.Now.ToString(DecryptString("{", "ù>\u000BÙ\u0093")) });
              // The issue count is passed as the localized summary's single argument.
              summaryLabel.Text = Localizer.GetText(DecryptString("/\u001B\u0018ìèé»ØÂÞÐñÑ²¨³©\u008B\u009D\u0089¤\u009Dgc:UWDRRL\n*\u001A)\u0012\u001D\n\u0005;ëþüýòÂßÀÕ±£¿¿\u0092\u0087\u0083\u0081\u009AoXtkpJX@R-'", "¿ô¬Ü"), new string[] { result.Item1.Count.ToString() });
              statusTitleLabel.Text = Localizer.GetText(DecryptString(" \u0002\u0013\u0015ïà\u00A0Ñý×ËøÖË£ª¦²\u0096\u0090£\u0094\u009Fh#PzVHyYJ +!3\u0015\u0011<\u0015\u001CêÈýôÐËËÁÙ", "\u0094S¬ÏYÕþg\u0018"), 0, false);
              // Picks one status text for a run with zero issues and another for one or more.
              if (result.Item1.Count == 0) {
                statusTextLabel.Text = Localizer.GetText(DecryptString("O{xLHI\u001Bx\">0\u00111\u0012\u0008\u0013\tëýéÄýÄÂ\u009Dô®\u0081¼¥¨\u0081\u0098´\u0096tfkDxU^[K)))\u0018=\r\u001F\u0010\u0014-ãþû÷×ÝÙØÐ", "Æ7\u0097u¯\u008C¿"), 0, false);
              } else {
                statusTextLabel.Text = Localizer.GetText(DecryptString("©\u009D\u009Aoev6[GYUr,=50,\u000C\u0018\n)âéá¸ÎÁÇ×Ú´\u0086\u00A0\u009C¯\u0090\u009F\u0094", "[c2ü.®"), 0, false);
              }
              // Warnings appear only after a successful run that returned at least one; each goes
              // on its own line after a fixed prefix.
              if (result.Item2.Count > 0) {
                warningsTitleLabel.Visible = true;
                warningsLabel.Visible = true;
                warningsLabel.Text = string.Join(Environment.NewLine, from warning in result.Item2 select DecryptString("‧,", "") + warning);
              }
            }
            return;
          }, true);
        }
      });
    }
    private void OnIssueSelectionChanged(object sender, EventArgs e) {
      int selectedRow = issueList.SelectedRow;
      // A value of -1 means no row is selected, for example after the store has just been cleared.
      if (selectedRow == -1) {
        return;
      }
      // Skips the placeholder row, whose issue cell was never set.
      if (!issueStore.GetValue(selectedRow, selectableField)) {
        return;
      }
      HealthIssue issue = issueStore.GetValue(selectedRow, issueField);
      issueTitleLabel.Text = issue.Title;
      issueDescriptionLabel.Text = issue.Description;
      // Clears buttons from the prior selection; each new button's handler captures this issue, so
      // it acts on the issue shown when it was created.
      issueActionsBox.Clear();
      if (issue.PrimaryAction != null) {
        Button primaryButton = new Button();
        primaryButton.Label = issue.PrimaryAction.Label;
        primaryButton.Clicked += delegate (object buttonSender, EventArgs buttonArgs) {
          issue.PrimaryAction.Execute();
          return;
        };
        issueActionsBox.PackStart(primaryButton);
      }
      if (issue.SecondaryAction != null) {
        Button secondaryButton = new Button();
        secondaryButton.Label = issue.SecondaryAction.Label;
        secondaryButton.Clicked += delegate (object buttonSender, EventArgs buttonArgs) {
          issue.SecondaryAction.Execute();
          return;
        };
        issueActionsBox.PackStart(secondaryButton);
      }
      // Without a brain view the details are shown but no navigation happens.
      if (brainView == null) {
        return;
      }
      // Source types are tested in order and the first match wins; a null source or any other type
      // leaves the view where it is.
      IIssueSource source = issue.Source;
      ItemIssueSource itemSource = source as ItemIssueSource;
      if (itemSource != null) {
        // Item sources become a navigation target built from their id and type, with an
        // unspecified target kind.
        brainView.Controller.Navigate(new NavigationTarget(itemSource.SourceId, itemSource.SourceType, NavigationTargetKind.Unspecified));
        return;
      }
      ThoughtAttachmentIssueSource thoughtSource = source as ThoughtAttachmentIssueSource;
      if (thoughtSource != null) {
        brainView.Controller.Navigate(thoughtSource);
        return;
      }
      LinkAttachmentIssueSource linkSource = source as LinkAttachmentIssueSource;
      if (linkSource != null) {
        brainView.Controller.Navigate(linkSource);
        return;
      }
      FileIssueSource fileSource = source as FileIssueSource;
      if (fileSource != null) {
        // File sources are opened through the view itself rather than through controller
        // navigation.
        brainView.OpenIssueSource(fileSource);
      }
    }
    /// <summary>
    /// XORs each character with a mask from the key: seed is the sum of the first four key
    /// characters as a char, and character i uses (seed + i*7) % 255. With seed 100, index 2 uses
    /// mask 114. The key needs at least four characters or indexing throws. The mask is below 255,
    /// so only the low byte of each character changes. Because XOR is its own inverse, applying the
    /// same key twice returns the input.
    /// </summary>
    private static string DecryptString(string text, string key) {
      char seed = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++) {
        chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
      }
      return new string(chars);
    }
    private static readonly ILogger Logger = LogManager.GetLogger(DecryptString("ùðçìùðçìùðçì", "Ð\u009B>0ñ\u000E]"));
    /// <summary>
    /// Lower bound on the time a check appears to take, enforced by the sleep in RunCheck's finally
    /// block.
    /// </summary>
    private static readonly TimeSpan MinimumCheckDuration = TimeSpan.FromSeconds(1d);
  }
}
