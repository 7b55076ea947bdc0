/*
 * Builds a resizable dialog that runs a brain's diagnostics on a background task and lists each
 * result in a one-column list. The dialog runs the diagnostics when it is shown and when the
 * refresh button is clicked. During a run, a placeholder row, a spinner and a disabled refresh
 * button show that work is in progress. When the run ends, the UI thread fills the list, count,
 * timestamp, summary and any service messages. Selecting a result row fills a detail pane with its
 * title, description and up to two action buttons. When the dialog has an owner, the selection
 * also navigates the owner to the result's source.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_._xxx____x___xxxxxx_xx_x_
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Xwt;
    using Xwt.Drawing;
    using Localizer = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx;
    using DiagnosticResult = WelreLio._xx_xx_x__xx______x____x._x____xxxxxx____xxx___._x__xx__x_xxxxx_______xx;
    using DiagnosticService = WelreLio._xx_xx_x__xx______x____x._x____xxxxxx____xxx___._x_x__x_xxx_xx_x___xxxx_;
    using BrainModel = WelreLio._xx_xx_x__xx______x____x._________x__x__xx__x_x_x;
    using RecordLocation = WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____;
    using LogManager = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__;
    using LogFormat = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x;
    using ILogger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger;
    using IAttachmentSource = WelreLio.Core.Model.IAttachmentSource;
    using RecordSource = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______;
    using AttachmentSource = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx;
    using AlternateAttachmentSource = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x;
    using OtherSource = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx;
    
    // Dialog that runs the diagnostics of a brain and lists the results.
    // Selecting a result shows its details and actions, and navigates to its source.
    internal sealed class _____xx_xx_x_x___x___x_ : __x_x_x_xxxx________x_xx
    {
        /// <summary>
        /// Opens the dialog for an owner and takes the brain from a property of that owner; the
        /// owner is kept so that selecting a result can navigate to its source.
        /// </summary>
        public _____xx_xx_x_x___x___x_(__x_x_x__x__xxx_xxxx__x owner)
            : this(owner, owner.____x_xx___xxx____x__x__._x_x___xx__x__x__xxx__x)
        {
        }
        
        /// <summary>
        /// Turns an encoded literal into text by XOR-ing each character with a mask built from the
        /// key. The seed is the char-wrapped sum of the key's first four characters. The mask for
        /// position i is (seed + i * 7) mod 255, because the uint cast binds before the modulo. For
        /// example, with a seed of 300, index 2 gets a mask of (300 + 14) % 255 = 59. Characters
        /// are treated one by one, so the output has the same length as the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char) ((uint) chars[i] ^ (uint) (seed + i * 7) % 255U);
            return new string(chars);
        }
        
        /// <summary>
        /// Opens the dialog for a brain alone; with no owner, selecting a result shows its details
        /// but navigates nowhere.
        /// </summary>
        public _____xx_xx_x_x___x___x_(BrainModel brain)
            : this(null, brain)
        {
        }
        
        // Create data model for the diagnostic content
        private readonly DataField<DiagnosticResult> _diagnosticField = new DataField<DiagnosticResult>();

        /// <summary>
        /// Holds the text shown in the list's single column, for both result rows and the
        /// placeholder row.
        /// </summary>
        private readonly DataField<string> _titleField = new DataField<string>();

        /// <summary>
        /// Marks rows that hold a real diagnostic. The placeholder row added while a run is in
        /// progress has false here, so OnSelectionChanged ignores it.
        /// </summary>
        private readonly DataField<bool> _isDiagnosticField = new DataField<bool>();
        
        private _____xx_xx_x_x___x___x_(__x_x_x__x__xxx_xxxx__x owner, BrainModel brain)
        {
            _owner = owner;
            _brain = brain;
            // Resolves the diagnostic service once, through the static Services member, and reuses
            // it for every run.
            _diagnosticService = _xxxxx_____x_xxxx___x.Services.__xxxxx_x_xx_x_x_x___<DiagnosticService>();

            // The store's columns are the result object, its title and the is-diagnostic flag;
            // reads and writes elsewhere go through these same field objects.
            _store = new ListStore(_diagnosticField, _titleField, _isDiagnosticField);
            
            _listView = new ListView {
                DataSource = _store
            };
            // Only the title is displayed; the header text is empty and headers are hidden below.
            _listView.Columns.Add(new ListViewColumn("", new TextCellView(_titleField)));
            _listView.SelectionChanged += OnSelectionChanged;
            _listView.HeadersVisible = false;
            _listView.HeightRequest = 200;
            _listView.WidthRequest = 400;
            
            // Clicking the button starts another run; RunDiagnostics disables it until the run
            // completes, so runs do not overlap from the UI.
            _refreshButton = new _x_x__xx_xxx_xx__x___x_();
            _refreshButton.Clicked += (sender, args) => RunDiagnostics();
            
            _spinner = new _x__xxx__x_x__x__xx__xx();
            
            _lastRunLabel = new _x_x__xxxx_x_xx_xx_x____();
            // The last-run label is packed with expand set, so end alignment puts the timestamp at
            // the right of the header row.
            _lastRunLabel.TextAlignment = Alignment.End;
            
            _countLabel = new _x_x__xxxx_x_xx_xx_x____();
            
            var headerBox = new HBox();
            headerBox.PackStart(_refreshButton);
            headerBox.PackStart(_spinner);
            headerBox.PackStart(_lastRunLabel, true);
            
            _detailTitleLabel = new _x_x__xxxx_x_xx_xx_x____();
            _detailTitleLabel.Wrap = WrapMode.Word;
            _detailTitleLabel.Font = _detailTitleLabel.Font.WithWeight(FontWeight.Bold);
            _detailTitleLabel.MarginBottom = 5;
            
            _detailDescriptionLabel = new _x_x__xxxx_x_xx_xx_x____();
            _detailDescriptionLabel.Wrap = WrapMode.Word;
            
            _actionsBox = new HBox();
            
            var detailBox = new VBox();
            detailBox.WidthRequest = 200;
            detailBox.PackStart(_detailTitleLabel);
            detailBox.PackStart(_detailDescriptionLabel);
            detailBox.PackStart(_actionsBox);
            
            var contentBox = new HBox();
            contentBox.PackStart(_listView);
            // The detail pane expands to take the width left over beside the 400-wide list.
            contentBox.PackStart(detailBox, true);
            
            _mainBox = new VBox();
            _mainBox.PackStart(headerBox);
            _mainBox.PackStart(_countLabel);
            _mainBox.PackStart(contentBox);
            
            var summaryBox = new VBox();
            // The summary box is packed now and filled with its labels further down.
            _mainBox.PackStart(summaryBox);
            
            _summaryTitleLabel = new _x_x__xxxx_x_xx_xx_x____();
            _summaryTitleLabel.Font = _summaryTitleLabel.Font.WithWeight(FontWeight.Bold);
            _summaryTitleLabel.MarginBottom = 5;
            
            _summaryTextLabel = new _x_x__xxxx_x_xx_xx_x____();
            
            summaryBox.PackStart(_summaryTitleLabel);
            summaryBox.PackStart(_summaryTextLabel);
            
            _messagesTitleLabel = new _x_x__xxxx_x_xx_xx_x____();
            // The title for service messages stays hidden until a completed run returns at least
            // one message.
            _messagesTitleLabel.Text = Localizer.GetText(Unscramble("", "1à\u008AmãñÎ·\"Ë¾0"), 0, false);
            _messagesTitleLabel.Font = _messagesTitleLabel.Font.WithWeight(FontWeight.Bold);
            _messagesTitleLabel.Visible = false;
            _messagesTitleLabel.MarginTop = 10;
            
            _messagesLabel = new _x_x__xxxx_x_xx_xx_x____();
            _messagesLabel.Visible = false;
            
            summaryBox.PackStart(_messagesTitleLabel);
            summaryBox.PackStart(_messagesLabel);
            
            Width = 650;
            Content = _mainBox;
            Resizable = true;
            
            // The window title is localized text formatted with one value taken from the brain.
            Title = Localizer.GetText(Unscramble("\"\u0004\u0015\u0017íî¾ÓÿÑÍúÔµ\u00AD¨¤´\u0090\u0092¡\u009A`f!BtPGW", "tPÜÄ&\u008D0ª\u0016"), new[] { brain.__xx_xxx_xx_x__x___xxx_x });
            // Each time the dialog is shown, a new run starts, so the list is never left empty on
            // first display.
            Shown += (sender, args) => RunDiagnostics();
        }
        
        /// <summary>
        /// Resets the UI to a running state, then calls the service on a thread-pool task. It
        /// marshals the outcome back to the UI thread, where the list and labels are rebuilt.
        /// </summary>
        private void RunDiagnostics()
        {
            _store.Clear();
            var row = _store.AddRow();
            // A single non-selectable placeholder row tells the user a run is in progress; it is
            // cleared when the results arrive.
            _store.SetValue(row, _titleField, Localizer.GetText(Unscramble("\u0007#040\u0001C0\u001AöèÙùêÀËÁÓµ±\u009Cµ¼\u008AÅ¡\u009A`fFeTJ{@V'5+&/", "0Q\u009E#ã"), 0, false));
            _store.SetValue(row, _isDiagnosticField, false);

            _spinner.Visible = true;
            _lastRunLabel.Text = "";
            _countLabel.Text = "";
            _detailTitleLabel.Text = "";
            _detailDescriptionLabel.Text = "";
            // Stale detail text and action buttons from an earlier selection are removed, because
            // the rows they belonged to are about to be replaced.
            _actionsBox.Clear();

            _summaryTitleLabel.Text = Localizer.GetText(Unscramble("®\u0098\u0099lhi;XB^PqQ2(3)\u000B\u001D\t$\u001Däâ½ÞÀÜÎÿÓ°®µ«\u0089\u0093\u0097¦\u009Fee", "Á\u0095\u009Cöú|hUt"), 0, false);
            _summaryTextLabel.Text = Localizer.GetText(Unscramble("ÅáîúòÃ\u0085öØ´¦\u0087»¨\u0086\u008D\u0083\u0091t~]v}M\u0004fPZ(\u001E7:\u000C \u00034\u0011èüÿÿÕÍ", "?)ÉO§"), 0, false);
            _refreshButton.Label = Localizer.GetText(Unscramble("±\u0095eg}~\u000EcOA]\n$%=8\u0014\u0004\0\u0002Ñêñù°öÏÒÔ¯¡¡±", "HÞìá\u000C\u001E\u00A0É?0R\u000E£"), 0, false);
            // The button stays disabled for the whole run and is re-enabled only in the UI
            // callback, on both the success and error paths.
            _refreshButton.Sensitive = false;
            _messagesTitleLabel.Visible = false;
            _messagesLabel.Visible = false;

            Task.Run(
                () =>
                    {
                        // The default is a pair of empty lists, so if the service throws, the UI
                        // callback still finds something to iterate and shows no rows.
                        var result = new Tuple<List<DiagnosticResult>, List<string>>(new List<DiagnosticResult>(), new List<string>());
                        Exception error = null;
                        var start = DateTime.UtcNow;
                        try
                        {
                            // The service returns the results in Item1 and free-text messages in
                            // Item2; both are read in the UI callback.
                            result = _diagnosticService._xxx_xxx_xx_xxx_x__x_xx(_brain);
                        }
                        catch (Exception ex)
                        {
                            // A failure is logged with the full exception text and kept for the
                            // callback, which then shows the error summary instead of results.
                            Logger._____xx___xx_x_x_xx_x_x_(LogFormat._____x__xxx_xx_xxxx_xx__(Unscramble("", "¢°ô|\ro") + string.Format("{0}", ex)));
                            error = ex;
                        }
                        finally
                        {
                            var elapsed = DateTime.UtcNow - start;
                            // Pads each run to at least MinimumRunDuration, so the spinner does
                            // not just flicker. For example, a run that takes 0.3 s sleeps another
                            // 0.7 s on the worker thread.
                            if (elapsed < MinimumRunDuration)
                                Thread.Sleep(MinimumRunDuration - elapsed);
                            
                            // Widgets are only touched inside this callback, which
                            // Application.Invoke runs on the UI thread, not on the worker task.
                            Application.Invoke(
                                () =>
                                    {
                                        // Clearing removes the placeholder row before the results
                                        // are added.
                                        _store.Clear();
                                        foreach (var diagnostic in result.Item1)
                                        {
                                            var diagnosticRow = _store.AddRow();
                                            _store.SetValue(diagnosticRow, _diagnosticField, diagnostic);
                                            _store.SetValue(diagnosticRow, _titleField, diagnostic._xx_x_xxxx________x_xxxx);
                                            _store.SetValue(diagnosticRow, _isDiagnosticField, true);
                                        }

                                        _spinner.Visible = false;
                                        _refreshButton.Sensitive = true;
                                        _refreshButton.Label = Localizer.GetText(Unscramble("pR#%?0p!\r\u0007\u001BÈæûóúÖÂÆÀ\u0093¤¯»ò±\u008F\u0082\u008CauzF\u007FBD", ""), 0, false);
                                        // On error the callback stops here. The list stays empty,
                                        // the timestamp and count stay blank, and the messages
                                        // section stays hidden.
                                        if (error != null)
                                        {
                                            _summaryTitleLabel.Text = Localizer.GetText(Unscramble("ÆàñûñÂ\u0082÷Ûµ©\u0086¸©\u0081\u008C\u0080\u0090uq\\u|J\u0005u\\.\"<<?&\u0018\u0003\u0017\rÊâóüÇÍýÒÍ¶\u00AD´¿", "\u0094ëLµÔ2"), 0, false);
                                            return;
                                        }

                                        // The timestamp uses local time and a format string taken
                                        // from the encoded literals.
                                        _lastRunLabel.Text = Localizer.GetText(Unscramble("òÔ¥§½¾Î£\u008F\u0081\u009DMef|GUGAE\u0010)06q%\u0002\u0019\u000BîìäòúñÅÞß", "üóº\u000BÄ'Ô\u0090"), new[] { DateTime.Now.ToString(Unscramble("\u0080", "úYÍÄÚ\u000BRÑH\u0010\u009B§r")) });
                                        // The number of results is passed as a formatting argument
                                        // to the localized count text.
                                        _countLabel.Text = Localizer.GetText(
                                                                       Unscramble(
                                                                                           "gCPTP!c\u0010:\u0016\u00089\u0019\nàëáó" +
                                                                                           "ÕÑüÕÜªå\u009C¬\u008D\u0085\u008B\u0087³bBajUB]sS6$" + "5\n:\u0017\u0018\u001D\tëç÷ÚÿËÙÒÖ\u0093\u00AD¼¹±\u0091\u009F\u009B\u0096o", ""), new[] { result.Item1.Count.ToString() });
                                        _summaryTitleLabel.Text = Localizer.GetText(Unscramble("", "C\u008A6\u0087(hFßÖØM"), 0, false);
                                        // With zero results the summary explains that nothing was
                                        // found; otherwise it shows different text.
                                        if (result.Item1.Count == 0)
                                            _summaryTextLabel.Text =
                                                Localizer.GetText(
                                                 Unscramble(
                                                                     "¸mj~vG\tjTH\"\u0003?,:\u0001\u001F\u001D\u000F" + "ûÚóöð\u008BâÜó²»º³®¢\u0084\u0087\u0097eZjghMY" +
                                                                     "[W'\n/;)\u0002\u0006#\u001D\u000CéááïËÆÞ", "4ãP\u0094¦±HÅ4w&"), 0, false);
                                        else
                                            _summaryTextLabel.Text = Localizer.GetText(Unscramble("", ""), 0, false);

                                        // Service messages are shown even when there are results.
                                        // Each message gets a fixed prefix, and they are joined
                                        // with the platform newline.
                                        if (result.Item2.Count > 0)
                                        {
                                            _messagesTitleLabel.Visible = true;
                                            _messagesLabel.Visible = true;
                                            _messagesLabel.Text = string.Join(
                                                                           Environment.NewLine,
                                                                           result.Item2.Select(
                                                                                                                 message =>
                                                                                                                     Unscramble("₱º", "<Ðé\u009CªE¦¬6") +
                                                                                                                     message));
                                        }
                                    },
                                true);
                        }
                    });
        }
        
        /// <summary>
        /// Fills the detail pane for the selected diagnostic, rebuilds its action buttons, and then
        /// asks the owner to navigate to the result's source.
        /// </summary>
        private void OnSelectionChanged(object sender, System.EventArgs e)
        {
            var selectedRow = _listView.SelectedRow;
            // SelectedRow is -1 when nothing is selected, for example right after the store is
            // cleared.
            if (selectedRow == -1)
                return;
            
            // The placeholder row has no result object, so it is skipped before any value is read.
            if (!_store.GetValue(selectedRow, _isDiagnosticField))
                return;

            var diagnostic = _store.GetValue(selectedRow, _diagnosticField);
            _detailTitleLabel.Text = diagnostic._xx_x_xxxx________x_xxxx;
            _detailDescriptionLabel.Text = diagnostic.__x_xx__xxx__x__x_xxx_x;
            // Old buttons are removed first, so each selection shows only the actions of the
            // current result.
            _actionsBox.Clear();
            
            // Each of the two optional actions becomes a button only when present. The button
            // shows the action's label and invokes the action when clicked.
            if (diagnostic.__xx_xxx_xx_x__xxx_xxx__ != null)
            {
                var primaryButton = new Button { Label = diagnostic.__xx_xxx_xx_x__xxx_xxx__.___xxxx_x_xxx_xx__xx_xx };
                primaryButton.Clicked += (buttonSender, args) => diagnostic.__xx_xxx_xx_x__xxx_xxx__.____x___xx___xx__xxxxx_();
                _actionsBox.PackStart(primaryButton);
            }

            if (diagnostic.__x_xxxxx___x_xxx__x_xx != null)
            {
                var secondaryButton = new Button { Label = diagnostic.__x_xxxxx___x_xxx__x_xx.___xxxx_x_xxx_xx__xx_xx };
                secondaryButton.Clicked += (buttonSender, args) => diagnostic.__x_xxxxx___x_xxx__x_xx.____x___xx___xx__xxxxx_();
                _actionsBox.PackStart(secondaryButton);
            }

            // Without an owner there is nowhere to navigate, so only the details are shown.
            if (_owner == null)
                return;
            
            var source = diagnostic.__x_xx___xx__x_xx_xx_;
            // The source's runtime type picks the navigation. A record source becomes a location
            // built from its id and type. Both attachment source types go through the
            // IAttachmentSource overload. The other source type goes to a separate owner method.
            // Any other type does nothing.
            if (source is RecordSource recordSource)
                _owner.____x_xx___xxx____x__x__._xx___xx__x_xx__x_x_x(new RecordLocation(recordSource.SourceId, recordSource.SourceType));
            else if (source is AttachmentSource attachmentSource)
                _owner.____x_xx___xxx____x__x__._xx___xx__x_xx__x_x_x((IAttachmentSource) attachmentSource);
            else if (source is AlternateAttachmentSource alternateAttachmentSource)
                _owner.____x_xx___xxx____x__x__._xx___xx__x_xx__x_x_x((IAttachmentSource) alternateAttachmentSource);
            else if (source is OtherSource otherSource)
                _owner._xx__x____x_____xxx____x(otherSource);
        }

        /// <summary>
        /// One logger, created from an encoded name, is shared by every instance of the dialog.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("üÇÓÿ¶ª»·Î£\u008B\u0086\u0097pdb7dNOYS$9\u007F\u001C>\u0012\u000C=\u0015öì÷å÷ÑÕ÷Ó\u00A0¤\u00A0±", ""));
        
        /// <summary>
        /// Backs the list view; RunDiagnostics clears and refills it, and OnSelectionChanged reads
        /// it by row index.
        /// </summary>
        private readonly ListStore _store;
        
        private readonly VBox _mainBox;
        private readonly Button _refreshButton;
        /// <summary>
        /// Visible only between the start of a run and the UI callback that ends it.
        /// </summary>
        private readonly _x__xxx__x_x__x__xx__xx _spinner;
        private readonly ListView _listView;
        private readonly Label _lastRunLabel;
        private readonly Label _countLabel;
        private readonly Label _summaryTitleLabel;
        private readonly Label _summaryTextLabel;
        private readonly Label _detailTitleLabel;
        private readonly Label _detailDescriptionLabel;
        private readonly HBox _actionsBox;
        private readonly Label _messagesTitleLabel;
        private readonly Label _messagesLabel;

        private readonly DiagnosticService _diagnosticService;
        /// <summary>
        /// Null when the dialog was opened with a brain only, which turns off source navigation.
        /// </summary>
        private readonly __x_x_x__x__xxx_xxxx__x _owner;
        private readonly BrainModel _brain;

        /// <summary>
        /// The shortest time a run appears to take, enforced by the sleep in RunDiagnostics.
        /// </summary>
        private static readonly System.TimeSpan MinimumRunDuration = System.TimeSpan.FromSeconds(1);
    }
}
