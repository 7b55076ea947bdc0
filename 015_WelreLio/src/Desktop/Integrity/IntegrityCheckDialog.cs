/*
 * Runs an integrity check on a brain in the background and shows the issues and warnings it
 * reports in a dialog. RunCheck starts when the dialog is shown and again on each click of the
 * check button. It resets the UI, runs the checker on a worker task and pads the run to a minimum
 * duration. It then posts the results back to the UI thread, which fills the list store, the
 * status labels and the warnings. Selecting a real issue fills the details pane and builds buttons
 * for that issue's actions; when a window is known, it also moves that window's view to the
 * issue's source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Integrity;
using WelreLio.Client.Navigation;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Sources;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Integrity
{
    /// <summary>
    /// Both public constructors forward to the private one; only the window-based one supplies a
    /// window, and a null window turns off navigation from the details pane.
    /// </summary>
    internal sealed class IntegrityCheckDialog : DialogBase
    {
        /// <summary>
        /// Each row holds the issue, its display title and a flag that tells real issues apart from
        /// the in-progress placeholder row.
        /// </summary>
        readonly ListStore issueStore;
        readonly VBox mainBox;
        readonly ActionButton checkButton;
        readonly BusySpinner spinner;
        readonly ListView issueList;
        readonly TextLabel lastCheckLabel;
        readonly TextLabel issueCountLabel;
        readonly TextLabel statusTitleLabel;
        readonly TextLabel statusTextLabel;
        readonly TextLabel issueTitleLabel;
        readonly TextLabel issueDescriptionLabel;
        readonly HBox actionBox;
        readonly TextLabel warningsTitleLabel;
        readonly TextLabel warningsLabel;
        readonly IIntegrityChecker checker;
        /// <summary>
        /// Null when the dialog was built from a bare Brain; OnSelectionChanged then stops after
        /// building the action buttons.
        /// </summary>
        readonly BrainWindow window;
        readonly Brain brain;
        /// <summary>
        /// True from the start of RunCheck until the worker's finally block, so a click or Shown
        /// event during a run returns at once.
        /// </summary>
        bool isChecking;

        readonly DataField<IntegrityIssue> issueField = new DataField<IntegrityIssue>();
        readonly DataField<string> titleField = new DataField<string>();
        /// <summary>
        /// False only on the placeholder row added at the start of a check, so selecting that row
        /// shows no details.
        /// </summary>
        readonly DataField<bool> isIssueField = new DataField<bool>();

        /// <summary>
        /// Takes the brain from the window's active view, which must be a BrainView or the cast
        /// throws.
        /// </summary>
        public IntegrityCheckDialog(BrainWindow window) : this(window, ((BrainView)window.ActiveView).Brain) { }

        public IntegrityCheckDialog(Brain brain) : this(null, brain) { }

        IntegrityCheckDialog(BrainWindow window, Brain brain)
        {
            this.window = window;
            this.brain = brain;
            // The checker comes from the service locator rather than from a caller, so both
            // constructors share one lookup.
            checker = ServiceLocator.Current.GetInstance<IIntegrityChecker>();


            // The store's fields must be listed here before rows can be set with them in RunCheck
            // and read in OnSelectionChanged.
            issueStore = new ListStore(issueField, titleField, isIssueField);

            issueList = new ListView();
            issueList.DataSource = issueStore;
            // Only the title is shown; the issue object and flag stay hidden in the store for
            // selection handling.
            issueList.Columns.Add(new ListViewColumn("", new TextCellView(titleField)));
            issueList.SelectionChanged += OnSelectionChanged;
            issueList.HeadersVisible = false;
            issueList.HeightRequest = 200;
            issueList.WidthRequest = 400;

            checkButton = new ActionButton();
            checkButton.Clicked += (sender, args) => RunCheck();

            spinner = new BusySpinner();

            lastCheckLabel = new TextLabel();
            lastCheckLabel.TextAlignment = Alignment.End;

            issueCountLabel = new TextLabel();

            var toolbarBox = new HBox();
            toolbarBox.PackStart(checkButton);
            toolbarBox.PackStart(spinner);
            toolbarBox.PackStart(lastCheckLabel, true);

            issueTitleLabel = new TextLabel();
            issueTitleLabel.Wrap = WrapMode.Word;
            issueTitleLabel.Font = issueTitleLabel.Font.WithWeight(FontWeight.Bold);
            issueTitleLabel.MarginBottom = 5;

            issueDescriptionLabel = new TextLabel();
            issueDescriptionLabel.Wrap = WrapMode.Word;

            actionBox = new HBox();

            var detailsBox = new VBox();
            detailsBox.WidthRequest = 200;
            detailsBox.PackStart(issueTitleLabel);
            detailsBox.PackStart(issueDescriptionLabel);
            detailsBox.PackStart(actionBox);

            var issuesBox = new HBox();
            issuesBox.PackStart(issueList);
            // The details pane is packed with expansion, so it takes the width left over after the
            // fixed-size list.
            issuesBox.PackStart(detailsBox, true);

            mainBox = new VBox();
            mainBox.PackStart(toolbarBox);
            mainBox.PackStart(issueCountLabel);
            mainBox.PackStart(issuesBox);

            var statusBox = new VBox();
            mainBox.PackStart(statusBox);

            statusTitleLabel = new TextLabel();
            statusTitleLabel.Font = statusTitleLabel.Font.WithWeight(FontWeight.Bold);
            statusTitleLabel.MarginBottom = 5;

            statusTextLabel = new TextLabel();

            statusBox.PackStart(statusTitleLabel);
            statusBox.PackStart(statusTextLabel);

            warningsTitleLabel = new TextLabel();
            warningsTitleLabel.Text = Localization.GetText(DecodeString("", ";\u0004½g!>"), 0, false);
            warningsTitleLabel.Font = warningsTitleLabel.Font.WithWeight(FontWeight.Bold);
            // Both warning labels stay hidden until a finished check returns at least one warning.
            warningsTitleLabel.Visible = false;
            warningsTitleLabel.MarginTop = 10;

            warningsLabel = new TextLabel();
            warningsLabel.Visible = false;

            statusBox.PackStart(warningsTitleLabel);
            statusBox.PackStart(warningsLabel);

            Width = 650;
            Content = mainBox;
            Resizable = true;
            // The localized title is formatted with the brain's name as its single argument.
            Title = Localization.GetText(DecodeString("aERV./a\u0012<\u0010\n;\u0017ôâéçõ×ÓâÛÞ¨ã\u0080²\u0096\u0085\u0095", "djãr~\u0018~FòÊR\u009A"), new[] { brain.Name });
            // Showing the dialog starts a check at once, so the user sees results without pressing
            // the button.
            Shown += (sender, args) => RunCheck();
        }

        void RunCheck()
        {
            if (isChecking)
            {
                return;
            }

            isChecking = true;

            // Old results are dropped, and one non-issue row marks the list as busy until the
            // worker replaces it.
            issueStore.Clear();
            var placeholderRow = issueStore.AddRow();
            issueStore.SetValue(placeholderRow, titleField, Localization.GetText(DecodeString("¾kh|xy\u000BhRN \u0001!\"8\u0003\u0019\u001B\rùÔíôò\u008DùÒÙÑ\u008F¾\u009Dµ²\u009B\u009F\u0090\u008Cc~g", "\u0082ÝÆÓ\u007F"), 0, false));
            issueStore.SetValue(placeholderRow, isIssueField, false);

            spinner.Visible = true;

            // Every text label that describes a previous run is blanked so stale counts never sit
            // beside the new status.
            lastCheckLabel.Text = "";
            issueCountLabel.Text = "";
            issueTitleLabel.Text = "";
            issueDescriptionLabel.Text = "";

            actionBox.Clear();
            statusTitleLabel.Text = Localization.GetText(DecodeString("", "\t¨7p"), 0, false);
            statusTextLabel.Text = Localization.GetText(DecodeString("y-*>6\u0007I*\u0014\u0008âÃÿìúÁßÝÏ»\u009A³¶°Ë»\u009B\u009FlZsvpl_pU,8#3)\u0001", "{DÔ¨,ù9ø"), 0, false);

            checkButton.Label = Localization.GetText(DecodeString("", ""), 0, false);
            // The button stays disabled until the UI callback re-enables it, in both the success
            // and the error path.
            checkButton.Sensitive = false;

            warningsTitleLabel.Visible = false;
            warningsLabel.Visible = false;

            Task.Run(
                () =>
                {
                    // Starts as empty lists, so if the checker throws, the UI callback adds no
                    // rows and shows no warnings.
                    Tuple<List<IntegrityIssue>, List<string>> result = Tuple.Create(new List<IntegrityIssue>(), new List<string>());
                    Exception error = null;
                    // Measured in UTC so the elapsed time is not affected by local clock shifts.
                    var startTime = DateTime.UtcNow;

                    try
                    {
                        result = checker.Check(brain);
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged here and kept in error, which the UI callback
                        // checks before it writes any results.
                        Log.Write(LogMessage.Format(DecodeString("", "") + $"{ex}"), 190);

                        error = ex;
                    }
                    finally
                    {
                        // For example, a check that takes 0.3 seconds is followed by a 0.7 second
                        // sleep, so the spinner is visible for at least one second.
                        var elapsed = DateTime.UtcNow - startTime;
                        if (elapsed < MinimumCheckDuration)
                        {
                            Thread.Sleep(MinimumCheckDuration - elapsed);
                        }

                        // Reset in finally, so a failed check also allows the next run.
                        isChecking = false;
                        // Widget updates must happen on the UI thread, so all result handling is
                        // queued through Application.Invoke.
                        Application.Invoke(
                            () =>
                            {
                                // Clearing again removes the placeholder row before the real
                                // issues are added.
                                issueStore.Clear();
                                foreach (var issue in result.Item1)
                                {
                                    var row = issueStore.AddRow();
                                    issueStore.SetValue(row, issueField, issue);
                                    issueStore.SetValue(row, titleField, issue.Title);
                                    issueStore.SetValue(row, isIssueField, true);
                                }

                                spinner.Visible = false;
                                checkButton.Sensitive = true;
                                checkButton.Label = Localization.GetText(DecodeString(",\u0006\u0017\u0011ëì¼ÝÁÓÏüÒ·¯¶ª¶\u0092\u0094§\u0098bd?JzUYUI6\u001A360", "\u0088\u0090öXþ$"), 0, false);

                                // On error, only the status title changes; the status text keeps
                                // its in-progress wording, and the count and last-check labels
                                // stay empty.
                                if (error != null)
                                {
                                    statusTitleLabel.Text = Localization.GetText(DecodeString("þ¨©£¹ºÊ¯\u0093\u008D`AabxCY[M9\u0014-42M-\u0014\u0016\u001Aôä÷ÞÐÛßÅòª«´¿\u0085¥\u008A\u0085\u008Edkv", ""), 0, false);
                                    return;
                                }

                                // The timestamp uses local time, unlike the UTC time used for
                                // measuring duration.
                                lastCheckLabel.Text = Localization.GetText(DecodeString("¨\u009A\u009Bnfw9ZDXRs/<*1/\r\u001F\u000B*ãæà»ßÌÇÁÔÚ²¨°\u008F\u008B\u0084\u0095", "cÎáØõ·ãÐü5G"), new[] { DateTime.Now.ToString(DecodeString("ö", "RQòùùì-\u008C0*¸Ø\u0083_")) });
                                issueCountLabel.Text = Localization.GetText(DecodeString("", ""), new[] { result.Item1.Count.ToString() });
                                statusTitleLabel.Text = Localization.GetText(DecodeString("", ".(Ô¤{\u008Dî\u0088\u000C\u008ASKþ"), 0, false);

                                // Zero issues and some issues get different status texts, while
                                // the count label is set in both cases.
                                if (result.Item1.Count == 0)
                                {
                                    statusTextLabel.Text = Localization.GetText(DecodeString("", "\u000CÕ±ú¸\u001AÐá^¥\u0006"), 0, false);
                                }
                                else
                                {
                                    statusTextLabel.Text = Localization.GetText(DecodeString("\u001B\u000F\u000C\u0018\u0014å§ÔöêÄåÝÎ¤¯½¿©\u009D¸\u0091\u0098o&\\sqAHFx.\u000E=&)\u0006", "SbcFÈ÷Ä:\u009A°ðq"), 0, false);
                                }

                                if (result.Item2.Count > 0)
                                {
                                    warningsTitleLabel.Visible = true;
                                    warningsLabel.Visible = true;
                                    // Each warning becomes one line with a fixed prefix, joined
                                    // with the platform newline.
                                    warningsLabel.Text = string.Join(Environment.NewLine, result.Item2.Select(warning => DecodeString("‟d", "ý\u0012êB\u0088") + warning));
                                }
                            },
                            true
                        );
                    }
                }
            );
        }

        void OnSelectionChanged(object sender, EventArgs e)
        {
            var selectedRow = issueList.SelectedRow;
            // A value of -1 means nothing is selected, for example after the store is cleared.
            if (selectedRow == -1)
            {
                return;
            }

            // Placeholder rows carry no issue object, so reading issueField on them is skipped.
            if (!issueStore.GetValue(selectedRow, isIssueField))
            {
                return;
            }

            var issue = issueStore.GetValue(selectedRow, issueField);

            issueTitleLabel.Text = issue.Title;
            issueDescriptionLabel.Text = issue.Description;

            // Buttons from the previously selected issue are removed before the new ones are
            // added.
            actionBox.Clear();

            if (issue.PrimaryAction != null)
            {
                var primaryButton = new Button();
                primaryButton.Label = issue.PrimaryAction.Caption;
                // The handler captures this issue, so the button keeps acting on it even after the
                // selection changes.
                primaryButton.Clicked +=
                    (sender2, args) => issue.PrimaryAction.Execute();

                actionBox.PackStart(primaryButton);
            }

            if (issue.SecondaryAction != null)
            {
                var secondaryButton = new Button();
                secondaryButton.Label = issue.SecondaryAction.Caption;
                secondaryButton.Clicked +=
                    (sender2, args) => issue.SecondaryAction.Execute();

                actionBox.PackStart(secondaryButton);
            }

            if (window == null)
            {
                return;
            }

            // Chooses by the source's runtime type; a source that matches no case leaves the view
            // where it is. Both attachment types are cast to IAttachmentSource to reach the same
            // Navigate overload, and link sources are shown through the window instead of the
            // view.
            switch (issue.Source)
            {
                case ThoughtSource thoughtSource:
                    ((BrainView)window.ActiveView).Navigate(
                        new NavigationRequest(thoughtSource.SourceId, thoughtSource.SourceType, NavigationOrigin.None));
                    break;
                case AttachmentFileSource fileSource:
                    ((BrainView)window.ActiveView).Navigate((IAttachmentSource)fileSource);
                    break;
                case AttachmentUrlSource urlSource:
                    ((BrainView)window.ActiveView).Navigate((IAttachmentSource)urlSource);
                    break;
                case LinkSource linkSource:
                    window.ShowSource(linkSource);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Turns an encoded string and a key into plain text; every localized key, format and
        /// logger name in this class passes through it.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            // Adds the first four key characters and casts the sum to char, so a sum above 65535
            // wraps around.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var charArray = encoded.ToCharArray();
            for (var i = 0; i < charArray.Length; i++)
                charArray[i] = (char)(charArray[i] ^ (seed + (i * 7)) % 255);
            return new string(charArray);
        }

        static readonly ILogger Log = LogManager.GetLogger(DecodeString("gR$\n=74\nE6\u001Cóìúúì\u008DîØÙÓ©ª§õ¦\u0088\u0084\u0096·hyq|P@DNz,-?5\u0006", "\u0005ì8\tÔ"));
        /// <summary>
        /// Short checks are padded to this length in RunCheck's finally block.
        /// </summary>
        static readonly TimeSpan MinimumCheckDuration = TimeSpan.FromSeconds(1);
    }
}
