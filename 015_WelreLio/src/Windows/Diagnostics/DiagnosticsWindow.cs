/*
 * Shows diagnostic reports for a parent menu: it fetches them from a diagnostics service on a
 * background task and lists them beside a details panel. The constructor builds the layout and
 * starts a load every time the window is shown or the refresh button is clicked. LoadReports puts
 * the view into a loading state, fetches the reports off the UI thread, then returns to the UI
 * thread to fill the list, status, summary and feedback text. Selecting a report fills the details
 * panel and rebuilds its action buttons. When a shared resource is present, selecting a report
 * also opens the report's source in the main window. Most shown text is passed through Unscramble
 * and then the localizer.
 */
namespace WelreLio.Windows.Diagnostics;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Desktop;
using WelreLio.Desktop.Attachments;
using WelreLio.Desktop.Diagnostics;
using WelreLio.Logging;
using WelreLio.Services;
using Xwt;

internal sealed class DiagnosticsWindow : WindowBase
{
    /// <summary>
    /// Takes the parent menu from the shared resource's main window, which must be a MainWindow, so
    /// that selecting a report can also open its source.
    /// </summary>
    public DiagnosticsWindow(ISharedResource resource)
        : this(resource, ((MainWindow)resource.MainWindow).MainMenu)
    {
    }

    /// <summary>
    /// With no shared resource, selecting a report only fills the details panel, because
    /// OnReportSelected returns before navigating.
    /// </summary>
    public DiagnosticsWindow(IParentMenu parent)
        : this(null, parent)
    {
    }

    private readonly DataField<DiagnosticReport> _reportField = new DataField<DiagnosticReport>();
    private readonly DataField<string> _titleField = new DataField<string>();
    /// <summary>
    /// Marks whether a row holds a real report: the placeholder row added during loading is false,
    /// so OnReportSelected ignores it.
    /// </summary>
    private readonly DataField<bool> _selectableField = new DataField<bool>();
    private readonly ListStore _dataSource;
    private readonly VBox _contentBox;
    private readonly Button _refreshButton;
    private readonly LoadingSpinner _spinner;
    private readonly ListView _listView;
    private readonly Label _lastUpdatedLabel;
    private readonly Label _summaryLabel;
    private readonly Label _statusTitleLabel;
    private readonly Label _statusLabel;
    private readonly Label _reportTitleLabel;
    private readonly Label _reportDescriptionLabel;
    private readonly HBox _actionsBox;
    private readonly Label _feedbackTitleLabel;
    private readonly Label _feedbackLabel;
    private readonly IDiagnosticsService _diagnosticsService;
    private readonly ISharedResource _resource;
    private readonly IParentMenu _parent;
    /// <summary>
    /// Stops a second load from starting while one is still running; the background task clears it.
    /// </summary>
    private bool _isLoading;
    
    private DiagnosticsWindow(ISharedResource resource, 
                              IParentMenu parent)
    {
        _resource = resource;
        _parent = parent;
        // Takes the service from the service locator, so a registration for IDiagnosticsService
        // must already exist when the window is built.
        _diagnosticsService = ServiceLocator.Resolve<IDiagnosticsService>();
        // Column order matches the three fields; each row carries the report, its displayed title
        // and its selectable flag.
        _dataSource = new ListStore(_reportField, _titleField, _selectableField);
        
        _listView = new ListView
        {
            DataSource = _dataSource,
            Columns = { new ListViewColumn("", new TextCellView(_titleField)) },
        };

        _listView.SelectionChanged += OnReportSelected;
        _listView.HeadersVisible = false;
        _listView.HeightRequest = 200d;
        _listView.WidthRequest = 400d;
        
        _refreshButton = new ToolbarButton();
        _refreshButton.Clicked += (_, _) => LoadReports();

        _spinner = new LoadingSpinner();
        
        _lastUpdatedLabel = new TextLabel
        {
            TextAlignment = Alignment.End,
        };

        _summaryLabel = new TextLabel();
        var headerButtons = new HBox();
        headerButtons.PackStart(_refreshButton);
        headerButtons.PackStart(_spinner);
        headerButtons.PackStart(_lastUpdatedLabel, expand:true);

        _reportTitleLabel = new TextLabel { Wrap = WrapMode.Word };
        _reportTitleLabel.Font = _reportTitleLabel.Font.WithWeight(FontWeight.Bold);
        _reportTitleLabel.MarginBottom = 5;

        _reportDescriptionLabel = new TextLabel { Wrap = WrapMode.Word };

        _actionsBox = new HBox();

        // The details column holds the bold title, the wrapped description and the action buttons
        // for the selected report.
        var left = new VBox { WidthRequest = 200 };
        left.PackStart(_reportTitleLabel);
        left.PackStart(_reportDescriptionLabel);
        left.PackStart(_actionsBox);

        var node = new HBox();
        node.PackStart(_listView);
        node.PackStart(left, true);

        _contentBox = new VBox();
        _contentBox.PackStart(headerButtons);
        _contentBox.PackStart(_summaryLabel);
        _contentBox.PackStart(node);

        // Status and feedback labels sit under the list; the feedback pair stays hidden until a
        // load returns feedback lines.
        var stack = new VBox();
        _contentBox.PackStart(stack);

        _statusTitleLabel = new TextLabel();
        _statusTitleLabel.Font = _statusTitleLabel.Font.WithWeight(FontWeight.Bold);
        _statusTitleLabel.MarginBottom = 5;
        
        _statusLabel = new TextLabel();
        stack.PackStart(_statusTitleLabel);
        stack.PackStart(_statusLabel);
        
        _feedbackTitleLabel = new TextLabel{
            Text = Localizer.GetText(
                Unscramble("uQ^*\"3u&\u0008\u0004\u00167ëøöýÓÁÛÏî§ª¼÷¡\u0083\u008A\u009C\u0088md|xLjKFO\"-4+", "hêÞþáòÈ>O²\u000FÉâ"), 0, false)
        };
        _feedbackTitleLabel.Font = _feedbackTitleLabel.Font.WithWeight(FontWeight.Bold);
        _feedbackTitleLabel.Visible = false;
        _feedbackTitleLabel.MarginTop = 10;
        
        _feedbackLabel = new TextLabel{ Visible = false };
        stack.PackStart(_feedbackTitleLabel);
        stack.PackStart(_feedbackLabel);

        Width = 650;
        Content = _contentBox;
        Resizable = true;
        // Formats the window title with the parent's DisplayName, so _parent must not be null
        // here.
        Title = Localizer.GetText(
            Unscramble("\u0082¤µ·\u008D\u008EÞ³\u009Frl]uVLWEW15\09\0\u0006A\"\u0014ðç÷", ""),
            new[] { _parent.DisplayName });
        // Reloads on every show, so reopening the window refreshes its reports.
        Shown += (_, _) => LoadReports();
    }

    
    /// <summary>
    /// Resets the UI on the calling thread, then runs the fetch on a background task. Every control
    /// change after the fetch goes through Application.Invoke.
    /// </summary>
    private void LoadReports()
    {
        if (_isLoading) return;
        _isLoading = true;
        _dataSource.Clear();
        
        // A single non-selectable row shows a loading message in the list until the real rows
        // replace it.
        var switchRow = _dataSource.AddRow();
        _dataSource.SetValue(switchRow, _titleField, 
                             Localizer.GetText(
            Unscramble("", ""), 0, false));
        _dataSource.SetValue(switchRow, _selectableField, false);
        _spinner.Visible = true;
        _lastUpdatedLabel.Text = "";
        _summaryLabel.Text = "";
        _reportTitleLabel.Text  = "";
        _reportDescriptionLabel.Text  = "";
        _actionsBox.Clear();
        _statusTitleLabel.Text = Localizer.GetText(
            Unscramble("ßËÈÜØÙë\u0088²®\u0080¡\u0081\u0082\u0098b~znX{LWSj\u000F3-\u0001.\0\u0001\u0019äøøìæõÎÕÕ", "£Ìó7j\u0015¼I[kõÊG\u0005\u0097àI"),
            0, false);
        
        _statusLabel.Text = Localizer.GetText(
            Unscramble("ZLM_U&f\u000B7)\u0005\"\u001C\råàüüèÚùÒÙÑè\u009A¼¾\u008Cº\u0093\u0096\u0090O~WtOY\\RJ ", "l©\tþÎ\u0092Òô\u001D"),
            0, false);
        
        _refreshButton.Label = Localizer.GetText(
            Unscramble("\u0004./93\u0004D5\u0019\u000BçÄúïÇÎÂÞÊ¼\u009F°»\u008FÆ¼\u0095\u009CkbztF", "s§(ü²Ù"),
            0, false);
        // The button is disabled, and _isLoading is set, until the results are applied.
        _refreshButton.Sensitive = false;
        _feedbackTitleLabel.Visible = false;
        _feedbackLabel.Visible = false;
        
        Task.Run(() =>
        {
            // Starts with empty lists so the UI update below has something to iterate over when
            // GetReports throws.
            Tuple<List<DiagnosticReport>, List<string>> data =
                new Tuple<List<DiagnosticReport>, List<string>>(new List<DiagnosticReport>(), new List<string>());
            Exception ex = null;
            DateTime now = DateTime.UtcNow;

            try {
                data = _diagnosticsService.GetReports(_parent);
            }
            catch (Exception e)
            {
                Logger.Error(LogMessage.Format(string.Concat(Unscramble("", "\u000EWwf\u008Cc(»¸@:"),"" + e)));
                ex = e;
            }
            finally
            {
                var time = DateTime.UtcNow - now;
                // Pads short loads up to MinimumLoadDuration, so the spinner stays visible: a
                // fetch of 0.3 s sleeps another 0.7 s before the results are shown.
                if (time < MinimumLoadDuration) Thread.Sleep(MinimumLoadDuration - time);
                // Cleared before the UI update is queued, so a refresh click may start a new load
                // while this update is still pending.
                _isLoading = false;
                
                Application.Invoke(() =>
                {
                    // Removes the placeholder row; on failure the list stays empty.
                    _dataSource.Clear();
                    foreach (var report in data.Item1)
                    {
                        var newRow = _dataSource.AddRow();
                        _dataSource.SetValue(newRow, _reportField, report);
                        _dataSource.SetValue(newRow, _titleField, report.Title);
                        _dataSource.SetValue(newRow, _selectableField, true);

                    }

                    _spinner.Visible = false;
                    _refreshButton.Sensitive = true;

                    _refreshButton.Label = Localizer.GetText(
                        Unscramble("", "Ï0\u0091æ³Ëîþð\u0087|$®"), 0, false);

                    // On failure only the status title changes; the summary, last-updated time and
                    // feedback stay blank from the reset.
                    if (ex != null)
                    {
                        _statusTitleLabel.Text = Localizer.GetText(
                            Unscramble("\u0081¥²¶\u008E\u008FÁ²\u009CqmZtUMHDT02\u0001:\u0001\t@2\u0019íïãñüãßÆÔ°\u0085¿°¹\u0080\u0088¾\u009Fqzqp{", ""), 0, false);
                        return;
                    }

                    // Uses local time for display, while the load timing above uses UTC.
                    _lastUpdatedLabel.Text = Localizer.GetText(
                        Unscramble("", "[\u0016<µ\u009F[ª,BßË"), new[] { DateTime.Now.ToString(Unscramble("R", "l\u0096>ò}à")) });
                    
                    _summaryLabel.Text = Localizer.GetText(
                        Unscramble("\u008D¹¶²\u008A\u008BÝ¾c}q^pQITH(<6\u0005>\u0005\u0005\\7õêìðîìÌøËÌ³¨§\u009D\u008D\u009C\u009E\u0093¬c|arP@^Ps$\"&;\r:\n\u0005\u0012èþæðÏÉ", ""), 
                        new[] { data.Item1.Count.ToString() });
                    
                    _statusTitleLabel.Text = Localizer.GetText(
                        Unscramble("\u0008:;\r\u0007\u0008X9åÿóÐÎÓËÒÎª¾¨\u008B¼\u0087\u0083Ú¿b~pQqRHSI+=)\u0004=\u0004\u00020\u0015ìøãóéÁ", "l vI\u008E"), 0, false);
                    
                    // The status text depends only on whether any reports came back, not on their
                    // content.
                    if (data.Item1.Count == 0)
                    {
                        _statusLabel.Text = Localizer.GetText(
                            Unscramble("\u00173\0\u0004\0\u0011SÀêæøéÉÚÐÛ±£¥¡\u008C\u0085\u008C\u009AÕMeXklSHG}-<>3\u000C\0\u001D\u0006\u0013óááñÐÅÅÇØ¬\u0095«¦³\u008F\u009F\u0085\u0091oi", "CéâCÑ\u009A³\u0089"), 0, false);
                    }
                    else
                    {
                        _statusLabel.Text = Localizer.GetText(
                            Unscramble("i]Z.&7y\u001A\u0004\u0018\u00123ïüêñïÍßËê£¦\u00A0û\u008F\u0086\u0086\u0094\u009BtF`\\oP_T", ""), 0, false);
                    }

                    // Each feedback string goes on its own line, prefixed with a fixed marker.
                    if (data.Item2.Count > 0)
                    {
                        _feedbackTitleLabel.Visible = true;
                        _feedbackLabel.Visible = true;
                        _feedbackLabel.Text = string.Join(Environment.NewLine, data.Item2
                            .Select(x => Unscramble("₄\u008D", "ýÂ3²ú\u0081Tw") + x));
                    }
                }, true);
            }
        });
    }

    /// <summary>
    /// Runs on every selection change; a cleared selection (index -1) and the placeholder row are
    /// both ignored.
    /// </summary>
    private void OnReportSelected(object sender, EventArgs e)
    {
        var index = _listView.SelectedRow;
        if (index == -1) return;
        
        var isSelectable = _dataSource.GetValue(index, _selectableField);
        if (!isSelectable) return;

        var report = _dataSource.GetValue(index, _reportField);
        _reportTitleLabel.Text = report.Title;
        _reportDescriptionLabel.Text = report.Description;
        // Rebuilds the buttons for each selection, so buttons from the previous report never
        // remain; each button's handler keeps the report it was built for.
        _actionsBox.Clear();
        if (report.PrimaryAction != null)
        {
            var v = new Button();
            v.Label = report.PrimaryAction.Label;
            v.Clicked += (_, _) => report.PrimaryAction.Execute();
            _actionsBox.PackStart(v);
        }

        if (report.SecondaryAction != null)
        {
            var value = new Button();
            value.Label = report.SecondaryAction.Label;
            value.Clicked += (_, _) => report.SecondaryAction.Execute();
            _actionsBox.PackStart(value);
        }

        if (_resource == null) return;

        // Dispatches on the runtime type of Source; any other type, or null, opens nothing.
        switch (report.Source)
        {
            // An AttachmentId is rebuilt as a reference whose kind is Unknown, because the id
            // carries only the source id and type.
            case AttachmentId id:
                ((MainWindow)_resource.MainWindow).OpenAttachment(new AttachmentReference(
                    id.SourceId, id.SourceType, AttachmentKind.Unknown));
                break;

            case FileAttachmentSource fileSource:
                ((MainWindow)_resource.MainWindow).OpenAttachment((IAttachmentSource)fileSource);
                break;

            case UrlAttachmentSource urlSource:
                ((MainWindow)_resource.MainWindow).OpenAttachment((IAttachmentSource)urlSource);
                break;

            case ThoughtReference thought:
                _resource.OpenThought(thought);
                break;
        }
    }

    private static readonly ILogger Logger =
        LogManager.GetLogger(Unscramble("", "7ã\u0095Ý\u0085¹Lãü."));

    /// <summary>
    /// Lower bound on how long a load keeps the spinner visible, applied in LoadReports.
    /// </summary>
    private static readonly TimeSpan MinimumLoadDuration = TimeSpan.FromSeconds(1);
    
    /// <summary>
    /// Reads the first four characters of key, so key must hold at least four. XORs each character
    /// with (that sum plus 7 times its index) modulo 255; the modulo is applied before the XOR. For
    /// example, with a key sum of 100, the character at index 2 is XORed with 114. Because XOR with
    /// the same value undoes itself, a second call with the same key restores the input.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char xor_key = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (xor_key + i * 7) % 255);
        }
        return new string(chars);
    }
}
