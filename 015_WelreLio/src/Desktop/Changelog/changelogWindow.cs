/*
 * Shows the changelog for one application version in a resizable window: a list of entry titles on
 * the left, details and action buttons for the selected entry on the right, and a status and
 * message area below. Loading starts when the window is shown or the refresh button is clicked,
 * runs the service call on a background task, and then hands the results back to the UI thread to
 * refill the list and labels. Selecting an entry fills the details pane. When the window was
 * opened from a brain window, selecting an entry also opens its link target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Core;
using WelreLio.Core.Release;
using WelreLio.Core.Attachments;
using WelreLio.Common;
using WelreLio.Common.Links;
using System.Threading.Tasks;
using System.Threading;
using WelreLio.Sys.Logs;

namespace WelreLio.Desktop.Changelog
{
    /// <summary>
    /// Built entirely in code, with no markup. Every widget is created in the private constructor
    /// and kept in a readonly field so that loading and selection can update it later.
    /// </summary>
    sealed class ChangelogWindow : WindowEx
    {
        private readonly ListStore listStore;
        private readonly VBox mainBox;
        private readonly Button refreshButton;
        private readonly LoadingSpinner spinner;
        private readonly ListView entryList;
        private readonly Label statusLabel;
        private readonly Label countLabel;
        private readonly Label headerLabel;
        private readonly Label messageLabel;
        private readonly Label titleLabel;
        private readonly Label descriptionLabel;
        private readonly HBox actionsBox;
        private readonly Label warningsHeaderLabel;
        private readonly Label warningsLabel;
        private readonly BrainWindow brainWindow;
        private readonly IChangelogService changelogService;
        private readonly AppVersionInfo version;
        /// <summary>
        /// These three fields are the columns of listStore. entryField holds the entry itself,
        /// titleField is the only column shown, and selectableField marks rows that the selection
        /// handler should act on.
        /// </summary>
        private readonly DataField<ChangelogEntry> entryField = new DataField<ChangelogEntry>();
        private readonly DataField<string> titleField = new DataField<string>();
        private readonly DataField<bool> selectableField = new DataField<bool>();
        /// <summary>
        /// Guards against overlapping loads. It is set on the UI thread in LoadChangelog and
        /// cleared on the background task just before the UI update is queued.
        /// </summary>
        private bool isLoading;

        /// <summary>
        /// Takes the version from the brain, which must be a BrainModel or the cast throws, and
        /// keeps the brain window so that selections can open link targets.
        /// </summary>
        public ChangelogWindow(BrainWindow brainWindow)
            : this(brainWindow, ((BrainModel)brainWindow.Brain).CurrentVersion)
        {
        }

        /// <summary>
        /// With no brain window, selecting an entry only fills the details pane and never opens its
        /// target.
        /// </summary>
        public ChangelogWindow(AppVersionInfo version)
            : this(null, version)
        {
        }

        private ChangelogWindow(BrainWindow brainWindow, AppVersionInfo version)
        {
            this.brainWindow = brainWindow;
            this.version = version;
            // The changelog service is resolved once, here, and reused for every load.
            changelogService = ServiceLocator.Current.Get<IChangelogService>();

            listStore = new ListStore(entryField, titleField, selectableField);
            entryList = new ListView();
            entryList.DataSource = listStore;
            // A single untitled column showing only titleField; headers are hidden below.
            entryList.Columns.Add(new ListViewColumn("", new TextCellView(titleField)));
            entryList.SelectionChanged += OnEntrySelectionChanged;
            entryList.HeadersVisible = false;
            entryList.HeightRequest = 200;
            entryList.WidthRequest = 400;

            refreshButton = new ButtonEx();
            refreshButton.Clicked += (sender, e) => LoadChangelog();

            spinner = new LoadingSpinner();
            statusLabel = new LabelEx();
            statusLabel.TextAlignment = Alignment.End;
            countLabel = new LabelEx();

            HBox toolbar = new HBox();
            toolbar.PackStart(refreshButton);
            toolbar.PackStart(spinner);
            toolbar.PackStart(statusLabel, true);

            titleLabel = new LabelEx();
            titleLabel.Wrap = WrapMode.Character;
            titleLabel.Font = titleLabel.Font.WithWeight(FontWeight.Bold);
            titleLabel.MarginBottom = 5;
            descriptionLabel = new LabelEx();
            descriptionLabel.Wrap = WrapMode.Character;
            actionsBox = new HBox();

            VBox detailsBox = new VBox();
            detailsBox.WidthRequest = 200;
            detailsBox.PackStart(titleLabel);
            detailsBox.PackStart(descriptionLabel);
            detailsBox.PackStart(actionsBox);

            HBox entriesBox = new HBox();
            entriesBox.PackStart(entryList);
            entriesBox.PackStart(detailsBox, true);

            mainBox = new VBox();
            mainBox.PackStart(toolbar);
            mainBox.PackStart(countLabel);
            mainBox.PackStart(entriesBox);

            // The message area is packed into mainBox before its labels exist; they are added to
            // it just after.
            VBox messageBox = new VBox();
            mainBox.PackStart(messageBox);

            headerLabel = new LabelEx();
            headerLabel.Font = headerLabel.Font.WithWeight(FontWeight.Bold);
            headerLabel.MarginBottom = 5;
            messageLabel = new LabelEx();
            messageBox.PackStart(headerLabel);
            messageBox.PackStart(messageLabel);

            warningsHeaderLabel = new LabelEx();
            warningsHeaderLabel.Text = Localizer.GetText(Decrypt("\u0007#040\u0001C0\u001AöèÙùêÀËÁÓµ±\u009Cµ¼\u008AÅ³\u009Dea{\u007FrJJ^t%4=4;\u0006\u0019", "\u0008åK\n§µe6"), 0, false);
            warningsHeaderLabel.Font = warningsHeaderLabel.Font.WithWeight(FontWeight.Bold);
            // The warning widgets stay hidden until a load returns at least one warning.
            warningsHeaderLabel.Visible = false;
            warningsHeaderLabel.MarginTop = 10;
            warningsLabel = new LabelEx();
            warningsLabel.Visible = false;
            messageBox.PackStart(warningsHeaderLabel);
            messageBox.PackStart(warningsLabel);

            Width = 650;
            Content = mainBox;
            Resizable = true;
            Title = Localizer.GetText(Decrypt("9íêþöÇ\u0089êÔÈ¢\u0083¿¬º\u0081\u009F\u009D\u008FzYryq\u0008y]O.,", "ÞXUðÍW0|,\u0095×tÍ³¨"), new[] { version.VersionName });
            // Each time the window is shown a load is attempted, and the isLoading guard drops the
            // call if a load is still running.
            Shown += (sender, e) => LoadChangelog();
        }

        /// <summary>
        /// Transforms a string by XORing each character with a value derived from its position and
        /// from the first four characters of key. With key characters summing to 300, character 2
        /// is XORed with (300 + 14) % 255 = 59. Because % binds tighter than ^, the modulo applies
        /// before the XOR.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Resets the UI into a loading state synchronously, then fetches on a thread-pool task and
        /// applies the result through Application.Invoke. It must be called on the UI thread
        /// because it touches widgets directly before the task starts.
        /// </summary>
        private void LoadChangelog()
        {
            if (isLoading)
            {
                return;
            }
            isLoading = true;

            listStore.Clear();
            // A placeholder row with selectableField false, so that clicking it is ignored by
            // OnEntrySelectionChanged.
            int loadingRow = listStore.AddRow();
            listStore.SetValue(loadingRow, titleField, Localizer.GetText(Decrypt("\u00137\u0004\0\u001C\u001D¯ÌîâüíÅÆÜ§µ§¡¥°\u0089\u0090\u0096.TmtrjYxVo4\"3)\u0007\u001A\u0003", ""), 0, false));
            listStore.SetValue(loadingRow, selectableField, false);

            spinner.Visible = true;
            statusLabel.Text = "";
            countLabel.Text = "";
            titleLabel.Text = "";
            descriptionLabel.Text = "";
            actionsBox.Clear();
            headerLabel.Text = Localizer.GetText(Decrypt("7\u0013àäàñ³àÊÆØ\u0089©º°»\u0091\u0083\u0085\u0081Sdo{2gKEYv(91<\u0010\0\u0004\u000E-æíý", ""), 0, false);
            messageLabel.Text = Localizer.GetText(Decrypt("", ""), 0, false);
            refreshButton.Label = Localizer.GetText(Decrypt("GcptpA\u0003pZ6(\u00199*\0\u000B\u0001\u0013õñÜõüÊ\u0085áÚ¡©\u00A0¼²\u0084", "&\u000Fkbàù"), 0, false);
            // Disabling the button while loading is a second guard against repeat loads, alongside
            // isLoading.
            refreshButton.Sensitive = false;
            warningsHeaderLabel.Visible = false;
            warningsLabel.Visible = false;

            Task.Run(() =>
            {
                // Starts with empty lists so that, if the service throws, the UI update below
                // simply adds no rows and shows no warnings.
                var result = new Tuple<List<ChangelogEntry>, List<string>>(new List<ChangelogEntry>(), new List<string>());
                Exception error = null;
                // Timing uses UtcNow so that local clock changes cannot distort the measured
                // elapsed time.
                DateTime started = DateTime.UtcNow;
                try
                {
                    result = changelogService.GetChangelog(version);
                }
                catch (Exception ex)
                {
                    Log.Error(LogMessage.Format(Decrypt("Frr}oRD[Ub*1\"9\r\u0018S\réáãó½ÁÓ×Úµ³§»»Ã\u008E\u0090\u008Ca'g{hFMCQK?m :\u0011\u0002\u0003M^", "") + ex, Array.Empty<object>()), 200);
                    error = ex;
                }
                finally
                {
                    TimeSpan elapsed = DateTime.UtcNow - started;
                    // Pads fast loads up to MinimumLoadTime. A call that takes 0.3 s sleeps a
                    // further 0.7 s, so the spinner is visible for at least a second.
                    if (elapsed < MinimumLoadTime)
                    {
                        Thread.Sleep(MinimumLoadTime - elapsed);
                    }
                    // Cleared before the UI work is queued, so a refresh that arrives at this
                    // point can start even though the list has not yet been refilled.
                    isLoading = false;

                    // Widget updates are marshalled back to the UI thread. Running them inside
                    // finally means the spinner and button are restored even when the service call
                    // failed.
                    Application.Invoke(() =>
                    {
                        // Removes the loading placeholder before adding the real entries, each
                        // marked as selectable.
                        listStore.Clear();
                        foreach (ChangelogEntry entry in result.Item1)
                        {
                            int row = listStore.AddRow();
                            listStore.SetValue(row, entryField, entry);
                            listStore.SetValue(row, titleField, entry.Title);
                            listStore.SetValue(row, selectableField, true);
                        }

                        spinner.Visible = false;
                        refreshButton.Sensitive = true;
                        refreshButton.Label = Localizer.GetText(Decrypt("", "C±!\u0001>"), 0, false);

                        // On failure, only the header changes. The status, count and warning
                        // labels keep the values cleared at the start of the load, and
                        // messageLabel keeps its loading text.
                        if (error != null)
                        {
                            headerLabel.Text = Localizer.GetText(Decrypt("\u007F+(<89K(\u0012\u000EàÁáâøÃÙÛÍ¹\u0094\u00AD´²Í\u00AD\u0094\u0096eugvYQX^Js)*3>\u0006$\u0015\u0004\räëö", ""), 0, false);
                            return;
                        }

                        statusLabel.Text = Localizer.GetText(Decrypt("\"\u0004\u0015\u0017íî¾ÓÿÑÍúÔµ\u00AD¨¤´\u0090\u0092¡\u009A`f!UrI[^\\4\"*\u00015\u000E\u000F", "\nãÃ´48\u000Eï\u0006P\u0095± "), new[] { DateTime.Now.ToString(Decrypt("¹", "")) });
                        countLabel.Text = Localizer.GetText(Decrypt("GcptpA\u0003pZ6(\u00199*\0\u000B\u0001\u0013õñÜõüÊ\u0085üÌ\u00AD¥«§\u0093\u0085£\u0082\u008Bub}SsVDUjZ78=)\u000B\u0007\u0017:\u001FëùòöóÍÜÙÑ±¿»¶\u008E", ""), new[] { result.Item1.Count.ToString() });
                        headerLabel.Text = Localizer.GetText(Decrypt("", ""), 0, false);

                        // The message depends on whether the version has any entries at all.
                        if (result.Item1.Count == 0)
                        {
                            messageLabel.Text = Localizer.GetText(Decrypt("wS $ 1s \n\u0006\u0018ÉéúðûÑÃÅÁì¥¬ºõ¬\u0086¹\u0084\u008Dshg]M\\^Sl =&3\u0013\u0001\u0001\u00110ååçøÌõËÆÓ¯¿¥±°\u0088", ""), 0, false);
                        }
                        else
                        {
                            messageLabel.Text = Localizer.GetText(Decrypt("\u008F»¸\u008C\u0088\u0089Û¸e\u007FsPNSKRN*>(\u000B<\u0007\u0003Z(çåõôêäÂúÉ²½ª", "0ÁùßÖd"), 0, false);
                        }

                        if (result.Item2.Count > 0)
                        {
                            warningsHeaderLabel.Visible = true;
                            warningsLabel.Visible = true;
                            // Warnings are shown one per line, each with the same prefix.
                            warningsLabel.Text = string.Join(Environment.NewLine, result.Item2.Select(warning => Decrypt("„c", "") + warning));
                        }
                    }, true);
                }
            });
        }

        /// <summary>
        /// Fills the details pane from the row's entry and rebuilds up to two action buttons. When
        /// a brain window exists, it then opens the entry's target.
        /// </summary>
        private void OnEntrySelectionChanged(object sender, EventArgs e)
        {
            int row = entryList.SelectedRow;
            // -1 means that no row is selected, for example after listStore.Clear().
            if (row == -1)
            {
                return;
            }
            // This skips the loading placeholder, which has no entry in entryField.
            if (!listStore.GetValue(row, selectableField))
            {
                return;
            }

            ChangelogEntry selectedEntry = listStore.GetValue(row, entryField);
            titleLabel.Text = selectedEntry.Title;
            descriptionLabel.Text = selectedEntry.Description;
            // Removes the buttons of the previously selected entry before adding those of this
            // one.
            actionsBox.Clear();

            if (selectedEntry.PrimaryAction != null)
            {
                Button primaryButton = new Button();
                primaryButton.Label = selectedEntry.PrimaryAction.Label;
                // The handler captures this entry, so the button keeps acting on it even after the
                // selection moves on.
                primaryButton.Clicked += (s, args) => selectedEntry.PrimaryAction.Execute();
                actionsBox.PackStart(primaryButton);
            }

            if (selectedEntry.SecondaryAction != null)
            {
                Button secondaryButton = new Button();
                secondaryButton.Label = selectedEntry.SecondaryAction.Label;
                secondaryButton.Clicked += (s, args) => selectedEntry.SecondaryAction.Execute();
                actionsBox.PackStart(secondaryButton);
            }

            // Without a brain window there is nothing to open targets in, so selection stops at
            // the details pane.
            if (brainWindow == null)
            {
                return;
            }

            LinkTarget target = selectedEntry.Target;
            // The target is dispatched by its runtime type. A source target is wrapped in an
            // AttachmentReference with an unknown attachment type, file and web targets are passed
            // straight to OpenAttachment, and any other target type is ignored.
            if (target is SourceLinkTarget sourceTarget)
            {
                ((BrainModel)brainWindow.Brain).OpenAttachment(new AttachmentReference(sourceTarget.SourceId, sourceTarget.SourceType, AttachmentType.Unknown));
            }
            else if (target is FileLinkTarget fileTarget)
            {
                ((BrainModel)brainWindow.Brain).OpenAttachment(fileTarget);
            }
            else if (target is WebLinkTarget webTarget)
            {
                ((BrainModel)brainWindow.Brain).OpenAttachment(webTarget);
            }
            else if (target is BelleRenTarget thoughtTarget)
            {
                // This target type is shown as a thought in the brain window rather than opened as
                // an attachment.
                brainWindow.ShowThought(thoughtTarget);
            }
        }

        private static readonly ILogger Log = LogManager.GetLogger(Decrypt("5\0\n4\u000Fåâü·äÂÝÞÈ¬ºÿ\u009C¶\u0087\u0081\u009B\u009Cp$UykGdZO'.\">*\u001C(\u001A\u001Bíçè", "yáé¡"));
        /// <summary>
        /// The lower bound on how long a load appears to take, enforced in the finally block of
        /// LoadChangelog.
        /// </summary>
        private static readonly TimeSpan MinimumLoadTime = TimeSpan.FromSeconds(1);
    }
}
