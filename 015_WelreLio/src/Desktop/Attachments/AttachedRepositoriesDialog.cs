/*
 * A dialog that lists the repositories discovered for a brain and shows details for the selected
 * one. Each time the dialog is shown, and each time the refresh button is clicked, Refresh fills
 * the list with a placeholder row and runs discovery on a worker thread. It then posts the results
 * back to the UI thread, which rebuilds the rows, the summary, the status and the warnings.
 * Selecting a real row fills the detail pane with that entry's actions and, when a parent window
 * exists, opens its source there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

using WelreLio.Client;
using WelreLio.Client.Attachments;
using WelreLio.Client.Sources;
using WelreLio.Core;
using WelreLio.Core.Sources;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Attachments {
    internal sealed class AttachedRepositoriesDialog : DesktopDialog {
        // Fields -----------------------------------------------------------------

        readonly ListStore Repositories;
        readonly VBox MainView;
        readonly Button RefreshButton;
        readonly LoadingIndicator BusyIndicator;
        readonly ListView RepositoryList;

        readonly Label LastRefreshedLabel;
        readonly Label SummaryLabel;
        readonly Label StatusHeader;
        readonly Label StatusText;
        readonly Label DetailTitle;
        readonly Label DetailDescription;
        readonly HBox ActionButtonBox;
        readonly Label WarningsHeader;
        readonly Label WarningsText;

        readonly IRepositoryDiscovery Discovery;
        /// <summary>
        /// Null when the dialog was built from a Brain alone; selection then only updates the
        /// detail pane and opens nothing.
        /// </summary>
        readonly BrainWindow? ParentBrainWindow;
        readonly Brain CurrentBrain;

        static readonly ILogger Logger = LogManager.GetLogger(Unscramble("", "c}\u0005\"{º\u001B"));
        /// <summary>
        /// Refresh pads each discovery run to at least this long, so the busy indicator never just
        /// flickers.
        /// </summary>
        static readonly TimeSpan MinimumRefreshDuration = TimeSpan.FromSeconds(1);

        readonly DataField<AttachedRepository> RepoField = new DataField<AttachedRepository>();
        readonly DataField<string> NameField = new DataField<string>();
        /// <summary>
        /// False only for the placeholder row that Refresh adds, which lets OnRepositorySelected
        /// ignore clicks on it.
        /// </summary>
        readonly DataField<bool> IsRepoField = new DataField<bool>();

        // Constructors -----------------------------------------------------------

        public AttachedRepositoriesDialog(BrainWindow brainWindow) : this(
            brainWindow,
            brainWindow.Controller.Brain) { }

        /// <summary>
        /// Builds the dialog without a parent window, so selecting an entry shows its details but
        /// opens no source.
        /// </summary>
        public AttachedRepositoriesDialog(Brain brain) : this(
            null,
            brain) {
            }

        /// <summary>
        /// Both public constructors end here; the discovery service is resolved once and reused by
        /// every refresh.
        /// </summary>
        AttachedRepositoriesDialog(BrainWindow? brainWindow, Brain brain) {
            ParentBrainWindow = brainWindow;
            CurrentBrain = brain;
            Discovery = ServiceLocator.Current.Resolve<IRepositoryDiscovery>();

            Repositories = new ListStore(RepoField, NameField, IsRepoField);
            RepositoryList = new ListView { DataSource = Repositories };
            RepositoryList.Columns.Add(new ListViewColumn("", new TextCellView(NameField)));
            RepositoryList.SelectionChanged += OnRepositorySelected;
            RepositoryList.HeadersVisible = false;
            RepositoryList.HeightRequest = 200;
            RepositoryList.WidthRequest = 400;

            RefreshButton = new FlatButton();
            RefreshButton.Clicked += (object sender, EventArgs e) => Refresh();

            BusyIndicator = new LoadingIndicator();

            LastRefreshedLabel = new DesktopLabel();
            LastRefreshedLabel.TextAlignment = Alignment.End;

            SummaryLabel = new DesktopLabel();

            var headerBox = new HBox();
            headerBox.PackStart(RefreshButton);
            headerBox.PackStart(BusyIndicator);
            headerBox.PackStart(LastRefreshedLabel, true);

            DetailTitle = new DesktopLabel();
            DetailTitle.Wrap = WrapMode.Word;
            DetailTitle.Font = DetailTitle.Font.WithWeight(FontWeight.Bold);
            DetailTitle.MarginBottom = 5;

            DetailDescription = new DesktopLabel();
            DetailDescription.Wrap = WrapMode.Word;

            ActionButtonBox = new HBox();

            var detailBox = new VBox();
            detailBox.WidthRequest = 200;
            detailBox.PackStart(DetailTitle);
            detailBox.PackStart(DetailDescription);
            detailBox.PackStart(ActionButtonBox);

            var bodyBox = new HBox();
            bodyBox.PackStart(RepositoryList);
            bodyBox.PackStart(detailBox, true);

            MainView = new VBox();
            MainView.PackStart(headerBox);
            MainView.PackStart(SummaryLabel);
            MainView.PackStart(bodyBox);

            var statusBox = new VBox();
            MainView.PackStart(statusBox);

            StatusHeader = new DesktopLabel();
            StatusHeader.Font = StatusHeader.Font.WithWeight(FontWeight.Bold);
            StatusHeader.MarginBottom = 5;

            StatusText = new DesktopLabel();

            statusBox.PackStart(StatusHeader);
            statusBox.PackStart(StatusText);

            WarningsHeader = new DesktopLabel();
            WarningsHeader.Text = Localizer.Translate(Unscramble("\u0005!.:2\u0003E6\u0018ôæÇûèÆÍÃÑË¿\u009E·º\u008CÇ±\u0093\u009Aoy}tLH\\z[6?2=\u0004\u001B", "\u000B)ÈDrúón<OW"), 0, false);
            WarningsHeader.Font = WarningsHeader.Font.WithWeight(FontWeight.Bold);
            WarningsHeader.Visible = false;
            WarningsHeader.MarginTop = 10;

            WarningsText = new DesktopLabel();
            WarningsText.Visible = false;

            statusBox.PackStart(WarningsHeader);
            statusBox.PackStart(WarningsText);

            Width = 650;
            Content = MainView;
            Resizable = true;
            Title = Localizer.Translate(Unscramble("\u0005!.:2\u0003E6\u0018ôæÇûèÆÍÃÑË¿\u009E·º\u008CÇ¤\u009E\u008Ajh", "Á\u0097l\u0006©µCfÀÿê©xh\u000B"), new[] { brain.Name });

            // Refresh runs on every Shown event, so reopening the dialog always triggers a new
            // discovery.
            Shown += (object sender, EventArgs e) => Refresh();
        }

        // Methods ----------------------------------------------------------------

        void Refresh() {
            // Replaces the old rows with one non-repository placeholder row shown while discovery
            // runs; any earlier detail, summary and warnings are blanked below.
            Repositories.Clear();
            var placeholderRow = Repositories.AddRow();
            Repositories.SetValue(placeholderRow, NameField, Localizer.Translate(Unscramble("", "R³[ \u0018¾ég|"), 0, false));
            Repositories.SetValue(placeholderRow, IsRepoField, false);

            BusyIndicator.Visible = true;
            LastRefreshedLabel.Text = "";
            SummaryLabel.Text = "";
            DetailTitle.Text = "";
            DetailDescription.Text = "";
            ActionButtonBox.Clear();
            StatusHeader.Text = Localizer.Translate(Unscramble("ÜöÇÁÛÜì\u008D±£¿¬\u0082\u0087\u009Fe{ycgvORTo\u000C.\"<-\u0005\u0006\u001CçõçáåðÉÐÖ", "ÇìkxÜ\u0089 \t\u009D5maÕú×"), 0, false);
            StatusText.Text = Localizer.Translate(Unscramble("", "¿\u0090u\u008C¬«¼xlÖ¦\u001C\u0083ÖJQ?"), 0, false);
            RefreshButton.Label = Localizer.Translate(Unscramble("", ""), 0, false);
            // Disabling the button keeps a second discovery from starting until the UI-thread
            // callback turns it back on.
            RefreshButton.Sensitive = false;
            WarningsHeader.Visible = false;
            WarningsText.Visible = false;
            // Discovery runs off the UI thread, and every widget update inside is posted back
            // through Application.Invoke.
            Task.Run(() => {
                // Starts as two empty lists so the finally block can still build an empty list if
                // discovery throws.
                Tuple<List<AttachedRepository>, List<string>> result = new Tuple<List<AttachedRepository>, List<string>>(new List<AttachedRepository>(), new List<string>());
                Exception? error = null;

                DateTime started = DateTime.UtcNow;
                try {
                    result = Discovery.DiscoverRepositories(CurrentBrain);
                }
                catch (Exception exception) {
                    Logger.Error(LogMessage.Create(Unscramble("", "") + $"{exception}"));
                    error = exception;
                }
                finally {
                    // Pads a fast run up to the minimum: a discovery taking 300 ms sleeps another
                    // 700 ms, while one taking 1.5 s sleeps not at all.
                    TimeSpan elapsed = DateTime.UtcNow - started;
                    if (elapsed < MinimumRefreshDuration) {
                        Thread.Sleep(MinimumRefreshDuration - elapsed);
                    }

                    // Runs on the UI thread whether discovery succeeded or failed, so the
                    // placeholder row is always removed and the button re-enabled.
                    Application.Invoke(() => {
                        Repositories.Clear();
                        // Item1 holds the discovered entries; each becomes a real row whose entry
                        // is kept in RepoField for the selection handler.
                        foreach (var repository in result.Item1) {
                            var row = Repositories.AddRow();
                            Repositories.SetValue(row, RepoField, repository);
                            Repositories.SetValue(row, NameField, repository.Name);
                            Repositories.SetValue(row, IsRepoField, true);
                        }

                        BusyIndicator.Visible = false;
                        RefreshButton.Sensitive = true;
                        RefreshButton.Label = Localizer.Translate(Unscramble("y-*>6\u0007I*\u0014\u0008âÃÿìúÁßÝÏ»\u009A³¶°Ë¾\u0096\u0089vhbcMFM]", "\u0003ÖË\u0097\u001B"), 0, false);

                        // On failure only the status header changes, so the last-refreshed time,
                        // the summary and the warnings stay empty, and the rows come from the
                        // empty default lists.
                        if (error != null) {
                            StatusHeader.Text = Localizer.Translate(Unscramble("", "l\u000C1TA!j\"\u001F"), 0, false);
                            return;
                        }

                        LastRefreshedLabel.Text = Localizer.Translate(Unscramble("", "\u0097Ç\rpuÒ\u0083e"), new[] { DateTime.Now.ToString(Unscramble("º", "")) });
                        // The count of discovered entries is passed to the translated text as its
                        // only argument.
                        SummaryLabel.Text = Localizer.Translate(Unscramble("\0\"35\u000F\0@1\u001D÷ëØöëÃÊÆÒ¶°\u0083´¿\u008BÂ½\u008FokueQCe@I4-<\u00102\u0011\u0005\u0016+åöûüîÊÄÖõÞ¨¸µ·°\u008C\u0083\u0098\u0092sy}tL", ""), new[] { result.Item1.Count.ToString() });
                        StatusHeader.Text = Localizer.Translate(Unscramble("\u00173\0\u0004\0\u0011SÀêæøéÉÚÐÛ±£¥¡\u008C\u0085\u008C\u009AÕGkeyVHYQ\\0 $.\r\u0006\r\u001D9îåÿúøÐÎ", "\u0017 d·×\u001C\r\u000C2"), 0, false);
                        // The status text differs between an empty result and a non-empty one.
                        if (result.Item1.Count == 0) {
                            StatusText.Text = Localizer.Translate(Unscramble("4!&NàÙÛÏÜ\u001BÝöÒÞÁÒÜÕ¦ÝÀË", "Ýè\u008F\u008A »Â"), 0, false);
                        }
                        else {
                            StatusText.Text = Localizer.Translate(Unscramble("_KH\\XYk\u00082.\0!\u0001\u0002\u0018ãùûíÙôÍÔÒí\u0099´´º\u0085\u0099µ\u0095Jybmz", "\u0016^RTÝëb"), 0, false);
                        }

                        // Item2 holds warning strings; the warning labels stay hidden unless at
                        // least one is present, and each warning gets the same prefix on its own
                        // line.
                        if (result.Item2.Count > 0) {
                            WarningsHeader.Visible = true;
                            WarningsText.Visible = true;
                            WarningsText.Text = String.Join(Environment.NewLine,
                                                            result.Item2
                                                            .Select(warning => Unscramble("⁂G", "") + warning));
                        }
                    }, true);
                }
            });
        }

        void OnRepositorySelected(object sender, EventArgs e) {
            // SelectedRow is -1 when nothing is selected, which happens after the list is cleared.
            int selectedRow = RepositoryList.SelectedRow;
            if (selectedRow == -1) {
                return;
            }

            // Skips the placeholder row, which has no entry stored in RepoField.
            if (!Repositories.GetValue(selectedRow, IsRepoField)) {
                return;
            }

            AttachedRepository repository = Repositories.GetValue(selectedRow, RepoField);

            DetailTitle.Text = repository.Name;
            DetailDescription.Text = repository.Description;

            // The action buttons are rebuilt on each selection so they match the entry now
            // selected; an entry with neither action leaves the box empty.
            ActionButtonBox.Clear();
            if (repository.PrimaryAction != null) {
                var primaryButton = new Button { Label = repository.PrimaryAction.Title };
                // The handler captures this entry, so the button keeps acting on it even after the
                // selection changes.
                primaryButton.Clicked += (object buttonSender, EventArgs args) =>
                    repository.PrimaryAction.Execute();
                ActionButtonBox.PackStart(primaryButton);
            }

            if (repository.SecondaryAction != null) {
                var secondaryButton = new Button { Label = repository.SecondaryAction.Title };
                secondaryButton.Clicked += (object buttonSender, EventArgs args) =>
                    repository.SecondaryAction.Execute();
                ActionButtonBox.PackStart(secondaryButton);
            }

            if (ParentBrainWindow == null) {
                return;
            }

            // Picks the first matching source kind, so the order of these checks decides which
            // path a source that implements more than one interface takes; any other kind opens
            // nothing.
            ISourceDescriptor source = repository.Source;
            if (source is IRepositorySource repositorySource) {
                // A repository source is opened through a new reference built from its id and
                // type, with an unknown scope.
                ParentBrainWindow.Controller.OpenSource(new SourceReference(
                    repositorySource.SourceId,
                    repositorySource.SourceType,
                    SourceScope.Unknown));
            }
            else if (source is IFolderSource folderSource) {
                ParentBrainWindow.Controller.OpenSource(folderSource);
            }
            else if (source is IDocumentSource documentSource) {
                ParentBrainWindow.Controller.OpenSource(documentSource);
            }
            else if (source is IVirtualFolderSource virtualFolderSource) {
                // Virtual folders go through the window itself rather than through its controller.
                ParentBrainWindow.OpenVirtualFolder(virtualFolderSource);
            }
        }

        /// <summary>
        /// Builds its result by XOR-ing each character of text with a mask taken from key; applying
        /// the same key a second time gives back the input.
        /// </summary>
        static string Unscramble(string text, string key) {
            // The seed is the sum of the first four characters of key as a char, so the sum wraps
            // at 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // The remainder is taken before the XOR, so each mask is below 255: with seed 100,
                // position 2 uses (100 + 14) % 255 = 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
