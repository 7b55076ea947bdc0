/*
 * A dialog that looks for attachments connected to one Thought through AttachmentSearchService,
 * lists them and shows details and action buttons for the selected one. A search starts when the
 * dialog is shown and again on each click of the search button. It runs in a background task that
 * takes at least one second, then fills the list on the UI thread through Application.Invoke.
 * While it runs, a placeholder row flagged as a non-result stands in the list, and the selection
 * handler ignores it. Picking a real result also opens it in the main window's BrainView, but only
 * when the dialog was built with a main window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Model;
using WelreLio.Model.AttachmentSearch;
using WelreLio.Model.Navigation;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Attachments;

/// <summary>
/// Searches for attachments related to one thought and offers actions for each hit.
/// </summary>
internal sealed class AttachmentSearchDialog : DialogWindow
{
    /// <summary>
    /// Takes the thought from the window's active view, which this cast requires to be a BrainView.
    /// </summary>
    public AttachmentSearchDialog(MainWindow mainWindow)
        : this(mainWindow, ((BrainView)mainWindow.CurrentView).ActiveThought)
    {
    }

    /// <summary>
    /// With no main window, selecting a result only fills the detail area and never opens the
    /// attachment.
    /// </summary>
    public AttachmentSearchDialog(Thought thought)
        : this(null, thought)
    {
    }

    private static readonly ILogger Log = LogManager.GetLogger(Decode("ú\u0083zlã\u00ad¥²êËá©¾·»®¾âÖ·Ñ¢¨¹\u0086ººË\0½\u009A\u009D¢¦!//+-%\u0002", "þ\u0083z\u0019éñ££×ªk"));
    /// <summary>
    /// The shortest time a search appears to take, so the busy indicator does not just flicker.
    /// </summary>
    private static readonly TimeSpan MinimumSearchDuration = TimeSpan.FromSeconds(1);
    private readonly DataField<AttachmentSearchResult> _resultField = new DataField<AttachmentSearchResult>();
    private readonly DataField<string> _titleField = new DataField<string>();
    /// <summary>
    /// False only for the placeholder row added while a search runs, so that row carries no
    /// AttachmentSearchResult.
    /// </summary>
    private readonly DataField<bool> _isResultField = new DataField<bool>();
    private readonly ListStore _resultsStore;
    private readonly VBox _mainBox;
    private readonly Button _searchButton;
    private readonly BusyIndicator _busyIndicator;
    private readonly ListView _resultsList;
    private readonly Label _statusLabel;
    private readonly Label _summaryLabel;
    private readonly Label _infoTitleLabel;
    private readonly Label _infoTextLabel;
    private readonly Label _detailTitleLabel;
    private readonly Label _detailDescriptionLabel;
    private readonly HBox _detailButtonsBox;
    private readonly Label _errorTitleLabel;
    private readonly Label _errorListLabel;
    private readonly AttachmentSearchService _searchService;
    private readonly MainWindow _mainWindow;
    private readonly Thought _thought;
    /// <summary>
    /// Stops a second search from starting while one is still running; it is cleared at the end of
    /// the background task.
    /// </summary>
    private bool _isSearching;

    /// <summary>
    /// Builds the layout from top to bottom: toolbar, summary, then the list with the detail pane
    /// beside it, then the info and error labels. The error labels stay hidden until a search
    /// reports errors.
    /// </summary>
    private AttachmentSearchDialog(MainWindow mainWindow, Thought thought)
    {
        _mainWindow = mainWindow;
        _thought = thought;
        _searchService = ServiceLocator.Current.Resolve<AttachmentSearchService>();
        _resultsStore = new ListStore(_resultField, _titleField, _isResultField);
        _resultsList = new ListView
        {
            DataSource = _resultsStore,
        };
        // A single column with an empty header shows only the title field, and the header row
        // itself is hidden below.
        _resultsList.Columns.Add(new ListViewColumn(string.Empty, new TextCellView(_titleField)));
        _resultsList.SelectionChanged += OnResultSelectionChanged;
        _resultsList.HeadersVisible = false;
        _resultsList.HeightRequest = 200;
        _resultsList.WidthRequest = 400;
        _searchButton = new FlatButton();
        // The discard parameters ignore the event's sender and arguments.
        _searchButton.Clicked += (_, _) => StartSearch();
        _busyIndicator = new BusyIndicator();
        _statusLabel = new SelectableText { TextAlignment = Alignment.End };
        _summaryLabel = new SelectableText();
        HBox toolbarBox = new HBox();
        toolbarBox.PackStart(_searchButton);
        toolbarBox.PackStart(_busyIndicator);
        toolbarBox.PackStart(_statusLabel, true);
        _detailTitleLabel = new SelectableText { Wrap = WrapMode.Word, MarginBottom = 5 };
        _detailTitleLabel.Font = _detailTitleLabel.Font.WithWeight(FontWeight.Bold);
        _detailDescriptionLabel = new SelectableText { Wrap = WrapMode.Word };
        _detailButtonsBox = new HBox();
        VBox detailBox = new VBox
        {
            WidthRequest = 200,
        };
        detailBox.PackStart(_detailTitleLabel);
        detailBox.PackStart(_detailDescriptionLabel);
        detailBox.PackStart(_detailButtonsBox);
        HBox contentBox = new HBox();
        contentBox.PackStart(_resultsList);
        contentBox.PackStart(detailBox, true);
        _mainBox = new VBox();
        _mainBox.PackStart(toolbarBox);
        _mainBox.PackStart(_summaryLabel);
        _mainBox.PackStart(contentBox);
        VBox infoBox = new VBox();
        _mainBox.PackStart(infoBox);
        _infoTitleLabel = new SelectableText { MarginBottom = 5 };
        _infoTitleLabel.Font = _infoTitleLabel.Font.WithWeight(FontWeight.Bold);
        _infoTextLabel = new SelectableText();
        infoBox.PackStart(_infoTitleLabel);
        infoBox.PackStart(_infoTextLabel);
        _errorTitleLabel = new SelectableText
        {
            Text = Localization.GetText(Decode("Error", ""), 0, false),
            Visible = false,
            MarginTop = 10,
        };
        _errorTitleLabel.Font = _errorTitleLabel.Font.WithWeight(FontWeight.Bold);
        _errorListLabel = new SelectableText
        {
            Visible = false,
        };
        infoBox.PackStart(_errorTitleLabel);
        infoBox.PackStart(_errorListLabel);

        Width = 650;
        Content = _mainBox;
        Resizable = true;
        // The localized title text is filled with the thought's name.
        Title = Localization.GetText(Decode("\u0083§´°\u008C\u008Dß¼aso\\rWOVJV24\u00078\u0003\u0007^#\u0017ñàö", "ó\u0090qÑá0"), new[] { thought.Name });
        // Shown fires when the dialog opens, so the first search needs no click.
        Shown += (_, _) => StartSearch();
    }

    /// <summary>
    /// Resets the UI to its busy state on the calling thread, then runs the search off the UI
    /// thread. Every later change to widgets goes back through Application.Invoke.
    /// </summary>
    private void StartSearch()
    {
        if (_isSearching)
        {
            return;
        }

        _isSearching = true;
        _resultsStore.Clear();
        // The placeholder row gets a title and a false result flag but no result value.
        int row = _resultsStore.AddRow();
        _resultsStore.SetValue(row, _titleField, Localization.GetText(Decode("\u008B¿¼\u0088\u0084\u0095×Ei{wTJ_W^2.:,\u000F\0\u000B\u001FV,åìúÒÑàÞçÌª«¡¿\u0092\u009B", "\u00a2"), 0, false));
        _resultsStore.SetValue(row, _isResultField, false);
        _busyIndicator.Visible = true;
        _statusLabel.Text = "";
        _summaryLabel.Text = "";
        _detailTitleLabel.Text = "";
        _detailDescriptionLabel.Text = "";
        // Removes any action buttons left over from an earlier selection.
        _detailButtonsBox.Clear();
        _infoTitleLabel.Text = Localization.GetText(Decode("", ",#\u0013#5l¼Û7ü-ÃË"), 0, false);
        _infoTextLabel.Text = Localization.GetText(Decode("Ws@D@Q\u0013\0*&8)\t\u001A\u0010\u001BñãåáÌÅÌÚ\u0095\u0095¡µ¹\u008D\u0086\u008D\u009D³qJ\u007FznIIG_", "7²'\u0002ÏÆ"), 0, false);
        _searchButton.Label = Localization.GetText(Decode("", ""), 0, false);
        // The button stays disabled until the background task re-enables it, which is a second
        // guard alongside _isSearching.
        _searchButton.Sensitive = false;
        _errorTitleLabel.Visible = false;
        _errorListLabel.Visible = false;

        Task.Run(() =>
        {
            // Starts with two empty lists, so a failed search still has results to iterate: Item1
            // holds the hits and Item2 holds error messages.
            var results = new Tuple<List<AttachmentSearchResult>, List<string>>(new List<AttachmentSearchResult>(), new List<string>());
            Exception exception = null;
            var startedAt = DateTime.UtcNow;
            try
            {
                results = _searchService.FindAttachments(_thought);
            }
            catch (Exception ex)
            {
                Log.Error(LogFormatter.Format(string.Concat(Decode("¾{ithkOBZ\u001B!(%06\u0011L\u0004\u0012èäê¶øÜÎÑÌ´®\u00A0²ü\u0087\u008B\u0085\u0099 n`ayDXXLFf95(\t\u001AJW", "5\u0085\u0012/FWÖOY¥My"), $"{ex}"), Array.Empty<object>()), 190);
                exception = ex;
            }
            finally
            {
                // Pads short searches up to MinimumSearchDuration. If the search took 0.3 s, the
                // task sleeps 0.7 s; if it took 1.5 s, there is no sleep.
                TimeSpan elapsed = DateTime.UtcNow - startedAt;
                if (elapsed < MinimumSearchDuration)
                {
                    Thread.Sleep(MinimumSearchDuration - elapsed);
                }

                // Cleared before the UI update is queued, so a click that the re-enabled button
                // lets through can start a new search.
                _isSearching = false;
                Application.Invoke(() =>
                {
                    // Clearing first removes the placeholder row before the real results are
                    // added.
                    _resultsStore.Clear();
                    foreach (AttachmentSearchResult item in results.Item1)
                    {
                        int row = _resultsStore.AddRow();
                        _resultsStore.SetValue(row, _resultField, item);
                        _resultsStore.SetValue(row, _titleField, item.Title);
                        _resultsStore.SetValue(row, _isResultField, true);
                    }

                    _busyIndicator.Visible = false;
                    _searchButton.Sensitive = true;
                    _searchButton.Label = Localization.GetText(Decode("Search", ""), 0, false);

                    // After an exception, only the info title changes, and the status and summary
                    // stay blank from the reset in StartSearch.
                    if (exception is not null)
                    {
                        _infoTitleLabel.Text = Localization.GetText(Decode("ª\u009C\u009Dhdu7dFZTu->4?-\u000F\u0019\r(áèþ¹ÙÀÂÖÈ¨«\u008A¤¯\u008B\u0099¾\u0096fojrPAXAX'\"", " B\u0019s]át57Á["), 0, false);
                        return;
                    }

                    // The status shows the local completion time, formatted with the decoded
                    // format string.
                    _statusLabel.Text = Localization.GetText(Decode("Completed at ", "^ây¨I~"), new[] { DateTime.Now.ToString(Decode("æ", "")) });
                    // The summary reports how many results were found, as a string argument to the
                    // localized text.
                    _summaryLabel.Text = Localization.GetText(Decode("¨\u009A\u009Bnfw9ZDXRs/<*1/\r\u001F\u000B*ãæà»ÒÖÇÓÝÍ\u0089«\u009D¨\u0091\u009C\u0095\u0084¸ixz\u007FpLABW7%==,\t\u0001\u0003\u001CèÙ÷êÏËÛÁÕ¬¤", "\u009A5 üq"), new[] { results.Item1.Count.ToString() });
                    _infoTitleLabel.Text = Localization.GetText(Decode("\u0097³\u0080\u0084\u0080\u0091ÓAmg{hF[SZ6\"& 3\u0004\u000F\u001BRÇëåùÖÈÙÑÜ°\u00A0¤®\u008D\u0086\u008D\u009D¹md`{{QI", "í;n<N¥_"), 0, false);

                    // The info text differs depending on whether there are no results or at least
                    // one.
                    if (results.Item1.Count == 0)
                    {
                        _infoTextLabel.Text = Localization.GetText(Decode("5\u0011\u001EêâóµæÈÄÖ÷«¸¶½\u0093\u0081\u009B\u008F®fm}4oGfEN1.!\u001F\u000F\u0012\0\u0011.æûäñíÏÃÓö£§¥¶²·\u0089\u0080\u0095n|d~qK", "¤\u0011\u008B0ã"), 0, false);
                    }
                    else
                    {
                        _infoTextLabel.Text = Localization.GetText(Decode("", "w_(\u0016¯äUê·"), 0, false);
                    }

                    // Errors from the service do not stop the results from showing. Each error is
                    // prefixed and placed on its own line.
                    if (results.Item2.Count > 0)
                    {
                        _errorTitleLabel.Visible = true;
                        _errorListLabel.Visible = true;
                        _errorListLabel.Text = string.Join(
                            Environment.NewLine,
                            results.Item2.Select(error => Decode("\u202C5", "") + error)
                        );
                    }
                }, true);
            }
        });
    }

    /// <summary>
    /// Fills the detail pane for the selected row and, when there is a main window, opens the
    /// attachment.
    /// </summary>
    private void OnResultSelectionChanged(object sender, EventArgs e)
    {
        int row = _resultsList.SelectedRow;
        // SelectedRow is -1 when nothing is selected, for example after the store is cleared.
        if (row == -1)
        {
            return;
        }

        // Skips the placeholder row, whose result field was never set.
        if (!_resultsStore.GetValue(row, _isResultField))
        {
            return;
        }

        AttachmentSearchResult result = _resultsStore.GetValue(row, _resultField);
        _detailTitleLabel.Text = result.Title;
        _detailDescriptionLabel.Text = result.Description;
        _detailButtonsBox.Clear();
        if (result.OpenParentAction is not null)
        {
            Button btnOpenParent = new Button();
            btnOpenParent.Label = result.OpenParentAction.Label;
            // The lambda captures this result, so each button acts on the row it was built for
            // even if the selection changes later.
            btnOpenParent.Clicked += (_, _) => result.OpenParentAction.Execute();
            _detailButtonsBox.PackStart(btnOpenParent);
        }

        if (result.OpenLinkAction is not null)
        {
            Button btnOpenLink = new Button();
            btnOpenLink.Label = result.OpenLinkAction.Label;
            btnOpenLink.Clicked += (_, _) => result.OpenLinkAction.Execute();
            _detailButtonsBox.PackStart(btnOpenLink);
        }

        // Dialogs built from a thought alone stop here, after the detail pane is filled.
        if (_mainWindow is null)
        {
            return;
        }

        // Only these four source types open anything; any other source leaves just the detail pane
        // filled.
        switch (result.Source)
        {
            // A thought source is turned into an AttachmentLocator from its id and type with kind
            // None.
            case ThoughtAttachmentSource thoughtSource:
                ((BrainView)_mainWindow.CurrentView).OpenAttachment(new AttachmentLocator(thoughtSource.SourceId, thoughtSource.SourceType, AttachmentLocatorKind.None));
                break;
            case FileAttachmentSource fileSource:
                ((BrainView)_mainWindow.CurrentView).OpenAttachment((IAttachmentSource)fileSource);
                break;
            case LinkAttachmentSource linkSource:
                ((BrainView)_mainWindow.CurrentView).OpenAttachment((IAttachmentSource)linkSource);
                break;
            case NoteAttachmentSource noteSource:
                // Note attachments go through the main window rather than the BrainView.
                _mainWindow.OpenNoteAttachment(noteSource);
                break;
        }
    }

    /// <summary>
    /// Returns text with each character XORed by a mask that starts at a seed and grows by 7 per
    /// position, modulo 255. The seed is the sum of the key's first four characters. For example,
    /// with a seed of 100, position 0 uses mask 100, position 1 uses 107, and position 40 uses 380
    /// % 255 = 125. XOR with the same mask undoes itself, so running the function twice with the
    /// same key gives back the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        return new string(chars);
    }
}
