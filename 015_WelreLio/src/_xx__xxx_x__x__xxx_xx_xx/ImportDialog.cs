/*
 * Runs a dialog that imports a file or folder, either into a new brain or into the current one,
 * through one of a fixed list of importer objects. The constructor builds the widgets and the
 * importer list, and UpdateState shows or hides controls according to _state. Picking an importer
 * shows its description. Choosing a file, or calling OpenFile, starts ParseFile on a worker
 * thread, which fills _importResult and moves _state to Ready or Failed. The import button then
 * calls either ConnectionImport or LocalImport, which also run in the background and report
 * through the shared _progressTask identified by _taskId. Closing cancels both token sources and
 * ends the progress task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using WelreLio._xx__xxx_x__x__xxx_xx_xx;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xx__x___x_xxxx____x_x;
using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class ImportDialog : __x_x_xxxxxxxxx__xxx_x_x {
        /// <summary>
        /// Parse result produced by ParseFile; LocalImport reads its root id and other members, so
        /// it must be set before the import button is used.
        /// </summary>
        WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_._x__xx_x___x_x_x__xx_xxx _importResult;
        /// <summary>
        /// Fixed importer instances, where row i of _importerList describes _importers[i], because
        /// the rows are added in this list's order.
        /// </summary>
        readonly List<WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_._xx__xx_xx__xx_xxx_xxx> _importers;
        /// <summary>
        /// Importer used for parsing and importing, set by OnChooseFileClicked from the selected
        /// row or by OpenFile to a fresh instance of the first importer type.
        /// </summary>
        WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_._xx__xx_xx__xx_xxx_xxx _selectedImporter;
        /// <summary>
        /// True when the "current brain" radio button is active; it decides the parse targets, the
        /// confirmation prompt and which import path runs.
        /// </summary>
        bool _importIntoCurrent;
        /// <summary>
        /// Progress entry shown while parsing or importing; null when none is active, and
        /// ReportProgress then does nothing.
        /// </summary>
        WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx _progressTask;
        WelreLio.__xx__x___x_xxxx____x_x._x__xxx__xx_xxxx_x_x__x _importService;
        string _descriptions;
        WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____ _viewConnection;
        /// <summary>
        /// Cancelled only in OnClosed and never recreated, so after closing no further parse run
        /// starts with this token.
        /// </summary>
        CancellationTokenSource _parseCancellation;
        CancellationTokenSource _importCancellation;
        /// <summary>
        /// Drives which widgets UpdateState shows; written by the constructor and by ParseFile, the
        /// latter from a worker thread before UpdateState runs on the UI thread.
        /// </summary>
        ImportState _state;
        /// <summary>
        /// Identifier shared by the progress task, the parse call and both import paths; ParseFile
        /// assigns a new one and EndProgressTask resets it to Guid.Empty.
        /// </summary>
        Guid _taskId;
        readonly Guid _brainId;
        readonly string _brainPath;
        Guid _targetThoughtId;
        TextEntry _fileEntry;
        ListBox _importerList;
        Button _chooseButton;
        Button _importButton;
        Button _closeButton;
        Ixlerio.IIxlerioWrapperView _descriptionView;
        HBox _descriptionBox;
        RadioButton _newBrainRadio;
        RadioButton _currentBrainRadio;
        WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_.______xxxx__xxxx__ _preview;
        HBox _fileBox;
        /// <summary>
        /// Time of the previous button press on the importer list, used to treat two presses within
        /// half a second as a double click.
        /// </summary>
        DateTime? _lastClick;
        /// <summary>
        /// Empty means no file has been chosen yet; the radio-group handler checks this before
        /// reparsing.
        /// </summary>
        string _filePath = "";
                                
        /// <summary>
        /// Builds the whole dialog, so every widget field is non-null once construction finishes;
        /// viewConnection may be null, which only disables importing into the current brain.
        /// </summary>
        public ImportDialog(WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____ viewConnection)
        {
            _viewConnection = viewConnection;

            // The order here fixes the row order of the importer list, and the second importer is
            // the one that receives the view connection.
            _importers = new List<WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_._xx__xx_xx__xx_xxx_xxx> {
                new WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_._x_x__xx_xx_xx_xxx___xxx(),
                new WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_.__xx___xx_x_xxx_xxxxxxx(_viewConnection), 
                new WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_._x___xx___xxxx___(),
                new WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_.__xxx_xx_xx_x_xx___xxxx_(),
                new WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_._x___x_xx_xx_x_x__xx_xxx(),
                new WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_._x_____x_x____xx__x(),
                new WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_.__xxxxx_x__x__xxxx_xx__()
            };

            // The brain id and its path are read once here and are used by the parser, the preview
            // and LocalImport for the dialog's whole lifetime.
            _brainId = __x____x__x_xx_xxxx_xxx._x___x_xxxx___xx__x__x_;
            _brainPath = __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_.___x_xxxxxx_x__x__xxxxx_(_brainId);
            _importIntoCurrent = false;
            _importService = __x____x__x_xx_xxxx_xxx._xxxxx__xx_x___x_xxx__x_._x__x_xxxxx___x_x__xx_xx<WelreLio.__xx__x___x_xxxx____x_x._x__xxx__xx_xxxx_x_x__x>();
            _parseCancellation = new CancellationTokenSource();
            _importCancellation = new CancellationTokenSource();

            // Descriptions for all importers are loaded once from an embedded resource into a
            // single string, which OnImporterSelectionChanged later searches for each importer's
            // section.
            using (var stream = Assembly.GetAssembly(typeof(ImportDialog)).GetManifestResourceStream(Unscramble("", "\u0005OSÀfñ\u001B"))) {
                using (var sr = new StreamReader(stream)) {
                    _descriptions = sr.ReadToEnd();
                }
            }

            _state = ImportState.SelectType;

            Title = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(UnscrambleLabel("hE_YO0\u000F;8\u000C\u0008\t[(êþýý", "ôúZÖ¤\u0096:´¡"), 0, false);
            Width = 550;
            Padding = 0;

            var viewContainer = new VBox();
            Content = viewContainer;

            var vbox = new VBox();
            vbox.Margin = 15;
            vbox.MarginBottom = 0;
            viewContainer.PackStart(vbox);

            _newBrainRadio = new _xxxx__xxxxx_x__x___x__(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(UnscrambleLabel("QrVBFO\u0006 1;1\u0002B0\u0008äéûóÓÁÜðË¡®\u00A0", ""), 0, false));

            var currentBrainLabel = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(UnscrambleLabel("¦\u009B\u008Dj~g^HICYZj\n6=4\u0008,\u0007\u001Dêäß÷ÝÔÌÝÕ", ""), 0, false);
            // Importing into the current brain needs a connection, both of its members, and the
            // static flag; if any of these is missing, the second radio button is disabled.
            bool canImportIntoCurrent = _viewConnection != null &&
                _viewConnection.___x__x______x_____xx___ != null &&
                _viewConnection._____x_x__x__x_x_xx___x_ != null &&
                __x____x__x_xx_xxxx_xxx._x__x_x__xxx_x_xx______;
            // When available, the label is replaced by a formatted text that includes the
            // connection's two values.
            if (canImportIntoCurrent) {
                currentBrainLabel = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(UnscrambleLabel("", "\u009A>\tf\u009EP7ssç\u000B"),
                        new[] {
                            _viewConnection.___x__x______x_____xx___._xxx____x_x__xxxx___xx,
                            _viewConnection._____x_x__x__x_x_xx___x_.Name
                        }
                        );
            }
            // When the static flag is false, extra text is appended to the label, so the disabled
            // option carries an explanation.
            if (!__x____x__x_xx_xxxx_xxx._x__x_x__xxx_x_xx______)
            {
                currentBrainLabel = currentBrainLabel + UnscrambleLabel("U", "") + WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(UnscrambleLabel("#\u001E\u0016\u001FÄìæâôËÅ\u009Cö®«·\u009C²·\u0082\u0094ºrfg{LQE", ""), 0, false);
            }

            _newBrainRadio.Active = true;
            _currentBrainRadio =
                new _xxxx__xxxxx_x__x___x__(currentBrainLabel)
                {
                    WidthRequest = 500
                };
            _currentBrainRadio.Sensitive = canImportIntoCurrent;
            _currentBrainRadio.Active = false;
            // Sharing the group makes the two buttons mutually exclusive, which lets the single
            // handler below react to either one.
            _currentBrainRadio.Group = _newBrainRadio.Group;

            vbox.PackStart(_newBrainRadio);
            vbox.PackStart(_currentBrainRadio);

            // Switching the target ends any running progress entry and reparses an already chosen
            // file, because ParseFile uses _importIntoCurrent to pick the target ids.
            _newBrainRadio.Group.ActiveRadioButtonChanged += delegate
                                                                 {
                                                                     EndProgressTask();
                                                                     _importIntoCurrent = _newBrainRadio.Group.ActiveRadioButton == _currentBrainRadio;
                                                                     if (_filePath != "")
                                                                         ParseFile();
                                                                 };

            var hbox = new HBox();
            viewContainer.PackStart(hbox);

            var hbox1 = new VBox();
            // With Width set to 550 above, each column requests 275 pixels.
            hbox1.WidthRequest = Width / 2;
            hbox1.Margin = 15;
            hbox.PackStart(hbox1);

            var hbox2 = new VBox();
            hbox2.WidthRequest = Width / 2;
            hbox2.Margin = 15;
            hbox2.MarginLeft = 0;
            hbox.PackStart(hbox2);

            _importerList = new _x_x_xxxxxx_x__x___xx__x();
            _importerList.HeightRequest = 220;
            // Each row text is the importer's name followed by a separator and, when it has
            // extensions, its joined extension list; with none, the extension part is empty.
            for (int importerIndex = 0; importerIndex < _importers.Count; importerIndex++) {
                string extensionsText = _importers[importerIndex]._xx__xxxx_xx_xxx_x__.Length != 0
                                              ? UnscrambleLabel("\u0090\u0091", "\u0098y,z¬") + string.Join(UnscrambleLabel("¾¹", ":¶ÝÃál\u009A"), _importers[importerIndex]._xx__xxxx_xx_xxx_x__) + UnscrambleLabel("\\", "å[ÅnØèRÀ *\u009E\u009A")
                                              : "";
                var itemText = _importers[importerIndex].___xxx__xxx___x__xx__x_ + UnscrambleLabel("Q", "¬>í\u0098\u001D%ò") + extensionsText;
                _importerList.Items.Add(itemText);
            }

            hbox1.PackStart(_importerList, true);
            // This handler updates the description and the choose-button label whenever the row
            // changes.
            _importerList.SelectionChanged += OnImporterSelectionChanged;
            // Emulates a double click: a press counts when the toolkit reports a second press, or
            // when it comes under 0.5 s after the last one; for example, presses at 0.0 s and 0.3
            // s open the file chooser, while presses at 0.0 s and 0.7 s do not.
            _importerList.ButtonPressed += delegate (object sender, ButtonEventArgs args)
                                                 {
                                                     // The list is made insensitive outside SelectType,
                                                     // so presses are ignored once a file is being parsed
                                                     // or imported.
                                                     if (!_importerList.Sensitive)
                                                         return;
                                                     if (args.MultiplePress == 2 || (_lastClick.HasValue && DateTime.Now - _lastClick.Value < TimeSpan.FromSeconds(0.5)))
                                                     {
                                                         if (_chooseButton.Sensitive)
                                                         {
                                                             OnChooseFileClicked(null, null);
                                                         }
                                                         // The press is marked handled so the toolkit does
                                                         // not process it further.
                                                         args.Handled = true;
                                                     }
                                                     // Updated on every press, including the one that
                                                     // just triggered, so a third quick press also
                                                     // counts.
                                                     _lastClick = DateTime.Now;
                                                 };

            _fileBox = new HBox();
            hbox2.PackStart(_fileBox);

            var fileLabel = new _xxx__xxx__x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(UnscrambleLabel("", "/:\u0091\u0082Ô"), 0, false));
            _fileBox.PackStart(fileLabel);

            _fileEntry = new _xxx__x___xxxx__x_xxx_x();
            _fileEntry.PlaceholderText = UnscrambleLabel("", "Á\u0014?\u00ADcáç");

            if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) {
                _fileEntry.MarginTop = 5;
                _fileEntry.MarginBottom = 7;
            }
            // The entry only displays the chosen file name; the path itself is kept in _filePath.
            _fileEntry.ReadOnly = true;

            _fileBox.PackStart(_fileEntry, true);

            // The preview is built for the same brain and connection as the import, and it stays
            // hidden until a file is parsed.
            _preview = new WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_.______xxxx__xxxx__(_brainId, _viewConnection,
                                                       false, false, 8, null);
            _preview.HeightRequest = 178;
            _preview.WidthRequest = 225;

            hbox2.PackStart(_preview, true, false);

            var buttonBox = new HBox {
                MarginRight = 15,
                MarginBottom = 15
            };
            viewContainer.PackStart(buttonBox);

            _closeButton = new __xxx_____x___x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(UnscrambleLabel("¶\u008Ew~~v1eLZX'%", "rÞ\n\u0099\u009B> *¿5Ï\u0014Ö"), 0, false));
            _importButton = new __xxx_____x___x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(UnscrambleLabel("C|hpTYpR#%?0p,\u0001\u0003\u0015óüÍãéÐÄÜ", "\u0090\týrHsõ,{L¶Ù6U"), 0, false));
            _chooseButton = new __xxx_____x___x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(UnscrambleLabel("", ""), 0, false));
            __x_x_xxxxxxxxx__xxx_x_x.__x_x___xx_______x_xxx_x(new Widget[] { _closeButton, _importButton, _chooseButton });
            // PackEnd places the first packed widget at the far end, so on macOS the import button
            // sits rightmost, while elsewhere the close button does.
            if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs)
            {
                buttonBox.PackEnd(_importButton);
                buttonBox.PackEnd(_chooseButton);
                buttonBox.PackEnd(_closeButton);
            }
            else
            {
                buttonBox.PackEnd(_closeButton);
                buttonBox.PackEnd(_chooseButton);
                buttonBox.PackEnd(_importButton);
            }
            _closeButton.Clicked += OnCloseClicked;
            _importButton.Clicked += OnImportClicked;
            _chooseButton.Clicked += OnChooseFileClicked;
            // The import button stays hidden until a parse starts; UpdateState below keeps it
            // hidden for SelectType.
            _importButton.Visible = false;

            // The description view is created read-only inside a scroll container, and its inner
            // widget is then styled with margins.
            var scroll = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x_x__xx_xx_x___xxxxx(Ixlerio._xxx_xxxxxx_xx_xx____x_.ReadOnly, true, out _descriptionView);
            __x__xxx_x___xx__x__xx.__x__xxxx___xx_xx_xxx_xx(_descriptionView._xx_x__xx_xx_x__x__x__xx);
            _descriptionView._xx_x__xx_xx_x__x__x__xx._xxxx_x_____xx_xxx____xx(5, 5, 5, 5);
            _descriptionView._xx_x__xx_xx_x__x__x__xx._xx__xx__xxxx_xxxx_x_x_x();
            _descriptionView._xx_x__xx_xx_x__x__x__xx.____xxxx_xxxxxx____x__x = 90;

            scroll.HeightRequest = 270;
            scroll.Margin = 1;

            _descriptionBox = new HBox { BackgroundColor = _x__x_xx__xxx_x_xx___._x_x_xxx__xx_xx_x__x};
            _descriptionBox.PackStart(scroll, true);

            hbox2.PackStart(_descriptionBox);

            // Selecting the first row gives the choose button and the description an initial
            // importer.
            _importerList.SelectRow(0);

            UpdateState();
        }

        /// <summary>
        /// Maps _state to widget visibility and list sensitivity: SelectType shows the list, the
        /// choose button and the description, while every later state shows the file box and the
        /// preview and locks the list.
        /// </summary>
        void UpdateState()
        {
            switch (_state)
            {
                case ImportState.SelectType:
                    _importButton.Visible = false;
                    _chooseButton.Visible = true;
                    _preview.Visible = false;
                    _descriptionBox.Visible = true;
                    _fileBox.Visible = false;
                    _importerList.Sensitive = true;
                    break;
                // Parsing and Ready share one layout; the import button's sensitivity, not its
                // visibility, tells them apart in ParseFile.
                case ImportState.Parsing:
                    _importButton.Visible = true;
                    _chooseButton.Visible = false;
                    _preview.Visible = true;
                    _descriptionBox.Visible = false;
                    _fileBox.Visible = true;
                    _importerList.Sensitive = false;
                    break;
                case ImportState.Ready:
                    _importButton.Visible = true;
                    _chooseButton.Visible = false;
                    _preview.Visible = true;
                    _descriptionBox.Visible = false;
                    _fileBox.Visible = true;
                    _importerList.Sensitive = false;
                    break;
                // Both action buttons are hidden, so only the close button remains.
                case ImportState.Importing:
                    _importButton.Visible = false;
                    _chooseButton.Visible = false;
                    _preview.Visible = true;
                    _descriptionBox.Visible = false;
                    _fileBox.Visible = true;
                    _importerList.Sensitive = false;
                    break;
                // A failed parse leaves no way to retry within the dialog except by changing the
                // radio selection, which reparses.
                case ImportState.Failed:
                    _importButton.Visible = false;
                    _chooseButton.Visible = false;
                    _preview.Visible = true;
                    _descriptionBox.Visible = false;
                    _fileBox.Visible = true;
                    _importerList.Sensitive = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds a string by XOR-ing each character with a per-position value derived from the
        /// key.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four characters, cast to char, which keeps it
            // in 16 bits.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Because % binds tighter than ^, each character is XOR-ed with (seed + 7·index)
                // mod 255; for example, with a seed of 100, index 2 uses (100 + 14) % 255 = 114.
                chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Same transformation as Unscramble, applied to the strings used for widget labels.
        /// </summary>
        static string UnscrambleLabel(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Entry point for opening a known path directly; it skips the chooser and the list
        /// selection and parses at once.
        /// </summary>
        public void OpenFile(string path) {
            _filePath = path;
            _fileEntry.Text = Path.GetFileName(_filePath);
            // A new instance of the first importer type is used rather than the list entry, and
            // the selected row is not changed.
            _selectedImporter = new WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_._x_x__xx_xx_xx_xxx___xxx();
            ParseFile();
        }

        /// <summary>
        /// Keeps the choose button usable only while a row is selected, then shows that importer's
        /// section of _descriptions and sets the button label.
        /// </summary>
        void OnImporterSelectionChanged (object sender, EventArgs e)
        {
            _chooseButton.Sensitive = _importerList.SelectedRow != -1;
            if (_importerList.SelectedRow != -1) {
                // The section start is found by ordinal search for the importer's name wrapped in
                // two marker strings; if it is not found, the description view is left unchanged.
                int x = _descriptions.IndexOf (Unscramble("\u0013j", "\u0010ìÔgmqú%q©") + _importers [_importerList.SelectedRow].___xxx__xxx___x__xx__x_ + Unscramble("éà", ""), 
                                                          StringComparison.Ordinal);
                if (x != -1) {
                    // The text runs from the start marker to the end of _descriptions, unless the
                    // following search finds an end marker.
                    string pageCode = _descriptions.Substring (x);
                    // When the end marker occurs, the text is cut just before its first occurrence
                    // after the section start.
                    if (pageCode.IndexOf (Unscramble("þçÜÅ", ""), 
                                          StringComparison.Ordinal) != -1)
                        pageCode = pageCode.Substring (0, pageCode.IndexOf (Unscramble("ÆÏÄ,", "ÌQ³\u001Aq#·»Vù"), 
                                                                            StringComparison.Ordinal));
                    // Trailing newlines are removed before the text is passed to the description
                    // view.
                    pageCode = pageCode.TrimEnd ('\n');
                    _descriptionView._xx_x__xx_xx_x__x__x__xx._x___xxxxxx_xx_xxx_x_x._xx_x_xx__xx_xx_xx_x____
                        (_descriptionView._xx_x__xx_xx_x__x__x__xx._x___xxxxxx_xx_xxx_x_x.
                         __xxxxxxxx__x______xx___,
                         pageCode);
                }

                // One importer type gets its own button label and returns early, matching
                // OnChooseFileClicked, which opens a folder picker for that type.
                if (_importers[_importerList.SelectedRow] is WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_._x___xx___xxxx___) {
                    _chooseButton.Label = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "j\u008Cðã"), 0, false);
                    return;
                }

                _chooseButton.Label = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ÌáãõÓÜëßÜ¨¤µ÷³\u0082\u0082\u0090\u009FpM{uE", ""), 0, false);
            }
        }

        /// <summary>
        /// Confirms an import into the current brain, locks the target controls, and then starts
        /// one of the two background import paths.
        /// </summary>
        void OnImportClicked(object sender, EventArgs e)
        {
            // Only imports into the current brain ask for confirmation; a new-brain import starts
            // right away.
            if (_importIntoCurrent) {
                string cancelText = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "]¬°\"DR¹\u0097"), 0, false);

                string answer;
                // The macOS and other branches pass different texts and reverse the button order,
                // placing cancel second on macOS and first elsewhere.
                if( WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs )
                {
                    answer = __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx(
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("qR6\"&/&\0\u0011\u001B\u0011â¢ÇóÕÄÊ", ""), 0, false),
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ÙúîÊÞÇþ¨©£¹ºÊ¼\u0093\u008BoaaqTI[]K4. 2\u0008\u000C/\t\u0011\u000CòäúüàÛÑÞÐ", ""),
                                          new[] {
                                              Path.GetFileName(_filePath),
                                              _viewConnection.___x__x______x_____xx___._xxx____x_x__xxxx___xx
                                          }),
                        new[] {
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("µi{}kTcGTP,-\u007F\u00112\u0016\u0002\u0006\u000FÀüäãñË", ""), 0, false),
                            cancelText
                        });
                }
                else
                {
                    answer = __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx(
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ÌáãõÓÜëßÜ¨¤µ÷´\u008E\u009A\u0099\u0099", "\u000E|ñ\tk"), 0, false),
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "\u0001LÛ¢Åjù$+"),
                                          new[] {
                                              Path.GetFileName(_filePath),
                                              _viewConnection.___x__x______x_____xx___._xxx____x_x__xxxx___xx
                                          }),
                        new[] {
                            cancelText,
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("dYK-;$\u00137\u0004\0\u001C\u001D¯ÁâæòÖßðÌ´³¡»", "A\u0081c\u0007Íí¦q?"), 0, false)
                        });
                }

                // A null answer and the cancel text both abort, leaving all controls as they were.
                if (answer == null || answer == cancelText)
                    return;
            }

            // The radio buttons are disabled so the target cannot change, and no reparse can
            // start, while the import runs.
            _importButton.Sensitive = false;
            _newBrainRadio.Sensitive = false;
            _currentBrainRadio.Sensitive = false;
            ReportProgress(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("7èüüèÕìÆ×Ñ«¬ü\u008A\u0094\u0086\u009C\u0081\u0095jl[tPH\\A", "1L\u0097i\u007FBÁý"), 0, false), 0);
            // The connection path is used only for the importer that was constructed with
            // _viewConnection and only when importing into the current brain; every other
            // combination goes through LocalImport.
            if (_importIntoCurrent && _selectedImporter is WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_.__xx___xx_x_xxx_xxxxxxx) {
                ConnectionImport();
            } else {
                LocalImport();
            }
        }

        /// <summary>
        /// Imports through the view connection on a worker thread, then finishes on the UI thread
        /// with an optional follow-up dialog and closes the window.
        /// </summary>
        void ConnectionImport()
        {
            // The task is passed to EnableExceptionLogging and not awaited, so this method returns
            // before the import finishes.
            WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.EnableExceptionLogging(Task.Run(() =>
            {
                // The entity is built from the parse task id and a fresh Guid, so it depends on
                // ParseFile having set _taskId.
                var entity = _viewConnection._x_xx_x_xxx____xx____x_(_taskId, Guid.NewGuid());
                var result = _viewConnection.__xxxx___xx__xxxxx___x(_viewConnection._____x_x__x__x_x_xx___x_.Id, entity, true, false);

                // When this check on the result is true, a message is reported and the method
                // returns without closing the dialog.
                if (result.__x__xx_x_xxx___xx____xx())
                {
                    ReportProgress(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "$\nT\u0005²\u0007\\%["), 0, false), 0);
                    return;
                }

                // Dialog and widget work must happen on the UI thread, so the rest runs through
                // ExecuteOnApplicationThread.
                Xwt.Application.ExecuteOnApplicationThread(() =>
                {
                    if (result.Item.__xx__x___x_x__x_xx___x) {
                        var dialog = new __xxxxx____x____xxx__xxx(result.Item);
                        dialog.__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow);
                        // The follow-up call runs only when the dialog's value is non-null;
                        // otherwise nothing more is reported before closing.
                        if (dialog._x_xxx_x_xxxxxx_xxx_x___ != null) {
                            if (_viewConnection._x_x_x__x__x_xx_xxxx__x(result.Item._xx_x____x___x__xxx__, dialog._x_xxx_x_xxxxxx_xxx_x___, true).__x__xx_x_xxx___xx____xx()) {
                                ReportProgress(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("³oy\u007Fej\u000By]_98*5)\u0001\u000F4\u0018éëûçù", ""), 0, false), 0);
                            } else {
                                ReportProgress(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble(";\u0014ðèüá²àÅÜÈÓ£¹±", ""), 0, false), 0);
                            }
                        }
                    } else {
                        ReportProgress(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("AbfrV_\u001Cz/*>99\u0017\u000F", "|«S\u008CÓù\u008DÆ="), 0, false), 0);
                    }
                    // Close is reached in every UI-thread branch, and it triggers OnClosed, which
                    // cancels the tokens and ends the progress entry.
                    Close();
                }, true);
            }, _importCancellation.Token));
        }

        /// <summary>
        /// Imports through _importService on a worker thread, writes a log of the imported items,
        /// then closes the dialog and offers follow-up steps on the UI thread.
        /// </summary>
        void LocalImport()
        {
            WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.EnableExceptionLogging(Task.Run(() =>
            {
                WelreLio.____x___xxxxx_x_xx_xxxx.__x_x_xxxxxxxxx_xxx__x_? targetBrain = null;
                // The target brain stays null for a new-brain import, and the service receives
                // that null.
                if (_importIntoCurrent) {
                    targetBrain = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x.___x__x______x_____xx___._x___x__x___xx__x____x_;
                }

                // The service receives the parse results, the cancellation token and
                // ReportProgress as its progress callback, so progress updates arrive from the
                // worker thread.
                var result = _importService.__x__x_x__xxxxxx__x____x(
                    _taskId, _importResult.___x_xx______x____xx_x_x, _brainId, _brainPath, targetBrain,
                    _importResult.__x_x__xx_____x_________, _selectedImporter._x__xxx_____x____x__x__x,
                    _importResult._xxx__x__x___xxx__xxx__x, _importCancellation.Token, ReportProgress);

                // On failure, only the first error is reported, or an empty message when there are
                // none, and the dialog stays open.
                if (result.__x__xx_x_xxx___xx____xx()) {
                    ReportProgress(result.Errors.FirstOrDefault() ?? "", 0);
                    return;
                }

                ReportProgress(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ó¬¸\u00A0¤©Ê¨\u009D\u0094qdjbx", "ÒÜ\u0005\u0006ÉW"), 0, false), 0);
                // The log file is written only when at least one item was imported.
                if (result.Item.Count > 0) {
                    WriteImportLog(result.Item, _filePath);
                }

                // Values are copied into locals before Close so the rest of the callback works
                // from these captured values.
                Xwt.Application.Invoke(() =>
                {
                    Guid rootId = _importResult.___x_xx______x____xx_x_x;
                    Guid brainId = _brainId;
                    var importedItems = result.Item;
                    Close();

                    // The information message receives the item count as a formatted string
                    // argument.
                    if (importedItems.Count > 0) {
                        __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("qR6\"&/&\0\u0011\u001B\u0011â¢ÖèÓÇÝÅù¡¿·º\u0094\u0082\u008A±\u0089vb|~iJ^ZN7", "_Â\u001Bú´\u008EìâÓ¿O\u0004¢×"), 0, false),
                            WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("¼\u0091td`mdNOYS$d\u0014*-\t\u001F\u0007?çýõôêÀÈ÷Ï³¡¡±\u0094\u0089\u009B\u009D\u008Bu", "äWÕãk\u001B\u0096"), 1,
                                new[] { importedItems.Count.ToString(Unscramble("F?", "TÓ+´ê")) }));
                    }

                    // Opening the result is offered only for a new-brain import, since an import
                    // into the current brain is already open.
                    if (!_importIntoCurrent) {
                        var openText = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "\u001Få1\u008DÑøÒ"), 0, false);
                        var laterText = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ðÌ´³¡»ò\u00A0\u008B\u009F\u009Bek", "\u00ADü¥bè\u0081-"), 0, false);

                        // The result is compared with openText, so any other answer, including
                        // closing the prompt, skips opening.
                        if (__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx(
                                WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "¸ú\u0088tÇ^xôRï"), 0, false),
                                WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ÖËÝÛÉ¶\u008D¹¶²\u008A\u008BÝ¾mP\u007FbIDBGn.\u0007?33&\u0019\u0013\u0010î", "¸\u0014\u0011Áñvú:"), 0, false),
                                new[] {
                                    openText,
                                    laterText
                                }) == openText) {
                            // The new brain's entry is found by matching the root id from the
                            // parse result against the brain list.
                            var brainEntry = __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._x__xx_x_x_xxx_xx__xx___(brainId, true, true, false)
                                .Find(entry => entry.___xxxxxxx_xx_x__x__x_xx == rootId);
                            // If no entry matches, nothing is opened and no message is shown.
                            if (brainEntry != null) {
                                // With a main window present, the entry is opened through it by
                                // one of two calls, depending on whether the second static member
                                // is set; without a main window, a separate static call opens it.
                                if (_x__x__x___x_x__xxxx_x.MainWindow != null) {
                                    if (_x__x__x___x_x__xxxx_x.__x__x_x_x__x__x__x_x != null) {
                                        _x__x__x___x_x__xxxx_x.MainWindow._xx___x_x____x_____xxxxx(brainEntry);
                                        return;
                                    }
                                    _x__x__x___x_x__xxxx_x.MainWindow._xxxx______xxxx__xxxxxx_(brainEntry, null, brainId, true);
                                    return;
                                }
                                _x__x__x___x_x__xxxx_x._x_xx__x_x_x_xx___x_x__x(brainEntry, null, null);
                            }
                        }
                    }
                }, true);
            }, _importCancellation.Token));
        }

        /// <summary>
        /// Writes a plain-text log: header lines with version, platform and time, the source path,
        /// then one line per imported item.
        /// </summary>
        void WriteImportLog(List<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___x_xxxxxx__xxxxx> importedItems, string sourcePath)
        {
            var log = new StringBuilder();
            // Picks one of two platform strings depending on IsWindows.
            string platform = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows ? Unscramble("", "\u0097\u000EbÏ^x¿[") : Unscramble("\u009B\u009CfC@", "Ç\u0098¤ñü>«ÅÔ$³");
            // The null-conditional on Version leaves an empty version part when the entry assembly
            // has no version.
            log.Append(Unscramble("òÅÑù°¨¹¹þ", "") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + Unscramble("M", "Ø°\u0007Ü¯¦¯ª") + platform + Unscramble("\u0017\u0013e", "Ó«^Y\u009C¢àÇ") + _x_x_x___x__x_xx__xx__x._x____x__x__xx__xxxxx_x_ + Environment.NewLine);
            // The timestamp uses UTC and a fixed format string.
            log.Append(DateTime.UtcNow.ToString(Unscramble("", "á]fÑ8,f³\u000FL?\u009C")) + Environment.NewLine);
            log.Append(Unscramble("\u00019 6\u0012\u0014N\u0011\tñãÿÿ¿ÏÀÄÔ°½ð±¬\u008A\u0081Ó", "") + sourcePath + Environment.NewLine);
            log.Append(Unscramble("", "") + Environment.NewLine);
            foreach (var item in importedItems) {
                string name = "";
                // A name is taken from either of the two item types that expose one; items of any
                // other type are logged without a name.
                if (item is WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ namedItem) {
                    name = namedItem.Name;
                } else if (item is WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_ otherNamedItem) {
                    name = otherNamedItem.Name;
                }
                string typeName = item.GetType().Name;
                string id = item.Id.ToString();
                string line;
                // Items with a null or empty name get a shorter line of id and type name; the
                // others also carry the name.
                if (string.IsNullOrEmpty(name)) {
                    line = id + Unscramble("\u009F\u009A", "") + typeName;
                } else {
                    line = id + Unscramble("±\u0084", "ænè_\u009FcP\u0007") + typeName + Unscramble(">9\u0002", "\u0007NÕæ\u0008Phµ£õ³") + name + Unscramble("b", "x\\\r^5Íémdô");
                }
                log.Append(line + Environment.NewLine);
            }
            string logDirectory = __x____x__x_xx_xxxx_xxx._x__x_xxxxx__xx_x__x___x.____x_xx___xx______x();
            // The directory is created if it is missing, which CreateDirectory does without error
            // when it already exists.
            Directory.CreateDirectory(logDirectory);
            // The file name is formatted from UtcNow, so imports made at different times produce
            // different log files.
            File.WriteAllText(Path.Combine(logDirectory, string.Format(Unscramble("\u0005>*\u000E\u001A\u001B3\u000FöäàêÿÜ\u009E\u008FÅº³¨õ\u0092«À\u0090\u009F\\BY5rK\0GH?g<89", "åõ(H\u0001®}¡"), DateTime.UtcNow)), log.ToString());
        }

        /// <summary>
        /// Opens a file or folder chooser for the selected importer and, once the user confirms,
        /// parses the chosen path.
        /// </summary>
        void OnChooseFileClicked(object sender, EventArgs e)
        {
            // The importer is taken by row index, which relies on the rows matching _importers
            // order; the button is only sensitive while a row is selected.
            _selectedImporter = _importers [_importerList.SelectedRow];
            List<string> patterns = new List<string> ();
            foreach (var extension in _selectedImporter._xx__xxxx_xx_xxx_x__) {
                // On macOS the bare extension is used as the pattern, while other platforms get a
                // prefix added to it.
                string pattern = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? extension :
                                                                    Unscramble("àÿ", "\u0007õ!¬ NìV\u0006çÊ") + extension;
                patterns.Add (pattern);
            }
            // Clearing the path first means a cancelled chooser leaves _filePath empty, so a later
            // radio change does not reparse a stale file.
            _filePath = "";
            
            // This importer type takes a folder, so a folder picker is used and the extension
            // patterns are ignored.
            if( _selectedImporter is WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_._x___xx___xxxx___)
            {
                var dialog = new SelectFolderDialog(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("¸\u0095ph|aXJK]WXh\u001E17\u0007\n\u00041\u0011éèöèåÁÎÚÒ£\u009F»\u00AD\u008C\u0082", "=\u0002ÛÖ.s"), 0, false));
                dialog.Multiselect = false;
                if (!dialog.Run(_x__x__x___x_x__xxxx_x.MainWindow))
                    return;
                _filePath = dialog.Folder;
            } else {
                OpenFileDialog dialog = new OpenFileDialog (WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText (Unscramble("_pTD@M\u0004./93\u0004D\"\u001D\u0013ãîàÝËÅÕó×¤\u00A0¼½µ\u0081\u009B\u009A\u0098", ""), 0, false));
                // A single filter built from all extensions is added and made active.
                dialog.Filters.Add (new FileDialogFilter (Unscramble("Czn\u007FsW", ""), patterns.ToArray ()));
                dialog.ActiveFilter = dialog.Filters[0];
                dialog.Multiselect = false;
                if (!dialog.Run (_x__x__x___x_x__xxxx_x.MainWindow))
                    return;
                _filePath = dialog.FileName;
            }
            // Only the file name is shown; the full path stays in _filePath for parsing.
            _fileEntry.Text = Path.GetFileName (_filePath);
            ParseFile ();
        }

        /// <summary>
        /// Starts a background parse of _filePath with _selectedImporter, creating a new progress
        /// entry and ending in Ready or Failed.
        /// </summary>
        void ParseFile()
        {
            // The UI switches to Parsing and the import button stays disabled until the worker
            // finishes.
            _state = ImportState.Parsing;
            UpdateState();
            _importButton.Sensitive = false;
            // Any earlier progress entry is completed first, so each parse has its own entry and
            // task id.
            EndProgressTask();
            // Parsing runs on a worker thread with the parse token; the UI updates at the end go
            // back through Application.Invoke.
            WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.EnableExceptionLogging(Task.Run(() =>
            {
                try {
                    Guid targetBrainId;
                    // Targets come from the main window's current view only when importing into
                    // the current brain; otherwise both ids are Guid.Empty.
                    if (_importIntoCurrent) {
                        _targetThoughtId = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x.___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx;
                        targetBrainId = _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x._____x_x__x__x_x_xx___x_.Id;
                    } else {
                        _targetThoughtId = Guid.Empty;
                        targetBrainId = Guid.Empty;
                    }
                    _taskId = Guid.NewGuid();
                    // The progress entry starts with an empty message and the Running state, and
                    // it is tied to the new task id before parsing begins.
                    _progressTask = WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx.__xx_x_xxxx___xx_x____("",
                        WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.Running,
                        WelreLio.____x___xxxxx_x_xx_xxxx._xxxx__xxx__x__xxxx_xxxx.None);
                    _progressTask._x_x_x___xxxx_x_____ = _taskId;
                    // The parser service receives the importer, the path, both targets and a
                    // callback that reports each message with progress -1.
                    _importResult = __x____x__x_xx_xxxx_xxx._xxxxx__xx_x___x_xxx__x_._x__x_xxxxx___x_x__xx_xx<WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_.___x_x_xxx__xx_x___x__x>()
                        .____xxxx__x__xx_x__x_xxx(_selectedImporter, _filePath, _taskId, _brainId, _importIntoCurrent, _targetThoughtId, targetBrainId,
                            _parseCancellation.Token, message => ReportProgress(message, -1));
                    ReportProgress(_importResult.__xxx_x_x_x_xxxx_x_x_x_, -1);
                } catch (Exception ex) {
                    // Exceptions are logged with the full exception text and reported to the user
                    // with only ex.Message appended.
                    Logger.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("2\0\u0010\u0004óïòìúÂ\u008DÒÚ«¥¥¥»Å\u0088\u0086\u0088kgw7wH\\\\H5h,93\u0012\u000E\0\néèà¯¼", "") + string.Format("{0}", ex)), 383);
                    ReportProgress(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ô©»½«\u0094É»\u009B\u0099|{wzTBJs]*&$*:", "\\òM!£è%ûòð;\u0010\u008AO"), 0, false) + Environment.NewLine + ex.Message, -1);
                }
                // Ready requires a non-null _importResult whose flag is true; a null result or a
                // false flag gives Failed.
                _state = (_importResult?.____x__x____xx__xxx__ ?? false) ? ImportState.Ready : ImportState.Failed;
                // Re-enabling the import button and redrawing the state happen on the UI thread
                // once parsing ends.
                Xwt.Application.Invoke(() =>
                {
                    _importButton.Sensitive = true;
                    UpdateState();
                }, true);
            }, _parseCancellation.Token));
        }

        /// <summary>
        /// Cancels any parse or import still running, completes the progress entry and releases the
        /// description view before the base close logic runs.
        /// </summary>
        protected override void OnClosed()
        {
            // Cancelling here makes running tasks see the request and keeps any not yet started
            // from running.
            _parseCancellation.Cancel();
            _importCancellation.Cancel();
            EndProgressTask();
            // Called on the description view's object during close, before base.OnClosed runs.
            _descriptionView.__x__xx___xxx__x_xx_x__x();
            base.OnClosed();
        }

        void OnCloseClicked(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Marks the current progress entry Completed, publishes it and drops it, so later
        /// ReportProgress calls do nothing; calling it again is harmless.
        /// </summary>
        void EndProgressTask()
        {
            // The task id is cleared even when no entry exists, so nothing keeps using an id from
            // an ended parse.
            _taskId = Guid.Empty;
            if (_progressTask != null) {
                _progressTask._xxxx_x_xxxx_xxxx_x_xx__ = WelreLio.____x___xxxxx_x_xx_xxxx._x__xx_x_xx_x__xx_x__xx.____xxx_x__xx__xxxx_x_xx.Completed;
                __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(_progressTask);
                // Setting the field to null makes a second call skip the completion step.
                _progressTask = null;
            }
        }

        /// <summary>
        /// Updates the message and progress value of the active entry and publishes it; it may be
        /// called from worker threads.
        /// </summary>
        void ReportProgress(string message, int progress)
        {
            // Messages that arrive after EndProgressTask, or before any parse, are dropped.
            if (_progressTask == null)
                return;
            _progressTask.__xxxx_x_x___x_xx___x___ = message;
            _progressTask.__x_xxx_xx__x__xxxx_ = progress;
            __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_xx_____xxxxx_x___(_progressTask);
        }

        /// <summary>
        /// States of the dialog used by UpdateState; the constructor sets SelectType and ParseFile
        /// sets Parsing, Ready or Failed.
        /// </summary>
        enum ImportState { SelectType, Parsing, Ready, Importing, Failed }

        /// <summary>
        /// Class-wide logger used by ParseFile to record parse exceptions.
        /// </summary>
        static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Logger =
            WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.
                GetLogger(Unscramble(";\u001E\u0018ÆùóðÎ\u0089êÐÏ¨¾¾¨ñ¯\u0080\u0084\u0094q~Uq~JBS", ""));

    }

}
