/*
 * Builds an export dialog for one or more thoughts of a brain and writes them as PDF, HTML,
 * Markdown or plain text. The constructor builds the option controls and two read-only previews;
 * each option writes straight into App.ExportSettings and then rebuilds a preview or toggles which
 * controls show. RefreshPreviewAsync fills the rich preview document from each thought's title,
 * label, notes and rendered attachments. UpdateFormatView derives the plain-text preview from that
 * document for Markdown and Text. OnExport asks for a file name, then ExportAsync can rewrite
 * links in the rich document into thought names before handing off to the format's writer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using WelreLio.Brains;
using WelreLio.Core;
using WelreLio.Core.Links;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using Ixlerio;
using Ixlerio.Documents;
using Ixlerio.Views;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.NexusLocalGraph {
    /// <summary>
    /// Dialog whose state is held in App.ExportSettings, so choices made here are still set the
    /// next time the dialog opens.
    /// </summary>
    public class ExportTextForm : DialogBase {
        /// <summary>
        /// Thoughts to export, in order; a count above one adds the multi-thought options and
        /// decides section layout.
        /// </summary>
        private IReadOnlyList<Guid> _thoughtIds;
        private Brain _brain;
        /// <summary>
        /// Rich preview; its document is the source for the PDF and HTML exports and for the
        /// Markdown and Text previews.
        /// </summary>
        private IIxlerioWrapperView _htmlView;
        /// <summary>
        /// Plain-text preview; the Markdown and Text exports write its current text to disk.
        /// </summary>
        private IIxlerioWrapperView _textView;
        private FrameBox _previewFrame;
        private FrameBox _textPreviewFrame;
        private Widget _previewWidget;
        private Widget _textPreviewWidget;
        private VBox _previewBox;
        private VBox _textPreviewBox;
        private ViewTheme _theme;
        private ListBox _formatList;
        private ComboBox _fontCombo;
        private ComboBox _fontVariantCombo;
        private CheckBox _attachmentsCheck;
        /// <summary>
        /// Remembers the attachments choice while the Markdown or Text format forces that box off,
        /// so it can be restored when PDF or HTML is picked again.
        /// </summary>
        private bool _attachmentsWasChecked;
        private const int PreviewHeight = 600;
        private IconButton _zoomButton;
        private CheckBox _separatorCheck;
        private string _title = Localizer.GetText(Decode("", ""), 0, false);
        private ThemedLabel _zoomLabel;
        /// <summary>
        /// Controls shown only while PDF is selected; UpdateFormatView toggles them as a group.
        /// </summary>
        private List<Widget> _pdfWidgets = new List<Widget>();
        /// <summary>
        /// Controls shown only while Markdown is selected.
        /// </summary>
        private List<Widget> _markdownWidgets = new List<Widget>();
        /// <summary>
        /// The rich preview's document, which every preview rebuild clears and refills.
        /// </summary>
        private EditorDocument Document {
            get {
                return _htmlView.Editor.Document;
            }
        }
        /// <summary>
        /// Only stores its arguments and builds the controls; the first preview is filled by the
        /// UpdateFormatView call at the end of BuildUi.
        /// </summary>
        public ExportTextForm(Brain brain, IReadOnlyList<Guid> thoughtIds, ViewTheme theme) {
            _brain = brain;
            _thoughtIds = thoughtIds;
            _theme = theme;
            BuildUi();
        }
        /// <summary>
        /// Makes a 24 by 24 icon button whose tooltip key is localized here, so callers pass the
        /// key rather than the displayed text.
        /// </summary>
        private static IconButton CreateIconButton(string icon, string tooltip) {
            return new IconButton(icon, null){ TooltipText = Localizer.GetText(tooltip, 0, false), WidthRequest = 24, HeightRequest = 24 };
        }
        /// <summary>
        /// Label text for the current zoom: a localized prefix, a separator, the rich editor's zoom
        /// number, then a suffix.
        /// </summary>
        private string ZoomText {
            get {
                return Localizer.GetText(Decode("7\u0013àäàñ³çÙ×Ø´¢\u008Aº¿\u0096\u0087\u0094\u0096t)ZpdWyXBZ", ""), 0, false) + Decode("\u0084å", "öÀà&ã") + _htmlView.Editor.Zoom.ToString() + Decode("º", "");
            }
        }
        /// <summary>
        /// Looks the font up by the saved name and variant and applies the same family to all four
        /// font slots, so the preview uses one face for all text.
        /// </summary>
        private void ApplyFont() {
            FontInfo font = FontCatalog.Get(App.ExportSettings.FontName, App.ExportSettings.UseAlternateFont);
            _htmlView.Editor.SetFonts(font.Family, font.Family, font.Family, font.Family);
        }
        private void OnFontChanged() {
            ApplyFont();
        }
        /// <summary>
        /// Lays out an options column on the left and a preview column on the right. Each checkbox
        /// copies its saved setting on creation and writes back on toggle. Most then rebuild the
        /// preview, but the link-resolution and page-number boxes only affect the exported file, so
        /// they do not.
        /// </summary>
        private void BuildUi() {
            Title = _title;
            HBox root = new();
            Content = root;
            VBox options = new();
            root.PackStart(options);
            VBox previews = new(){ Spacing = 0 };
            root.PackStart(previews);
            // The note about exporting several thoughts, and the separator, combine and numbering
            // boxes below, exist only when more than one thought is given.
            if (_thoughtIds.Count > 1) {
                ThemedLabel multipleLabel = new(Localizer.GetText(Decode("½hicyz\nh@\\!3+\u00113\0\u001F\u001C\u001D\u0011ò£ÝõÑÝÂÂÝ±¥¼´\u0092", "Í\u0018Ø;*ðÙ«A"), 0, false)) {
                    MarginBottom = 20
                };
                options.PackStart(multipleLabel);
            }
            ThemedLabel contentLabel = new(Localizer.GetText(Decode("\u0008:;\r\u0007\u0008X>öîóíÅãÁÖÉ®¯¿¬ñ©\u009D\u0080\u0092ldb", ""), 0, false));
            contentLabel.Font = contentLabel.Font.WithWeight(FontWeight.Bold);
            options.PackStart(contentLabel);
            CheckBox titleCheck = new ThemedCheckBox(Localizer.GetText(Decode("SwD@\\]o\u000B=3<\u0010\u000E6\u0016ãòãðò×\u0084åÐÐ³ª¼¯¶\u0080\u0084\u009B\u009Bu", "M¼Í?\u001BÃçB"), 0, false));
            options.PackStart(titleCheck);
            titleCheck.State = App.ExportSettings.IncludeTitle ? CheckBoxState.On : CheckBoxState.Off;
            titleCheck.Toggled += (sender, e) => {
                App.ExportSettings.IncludeTitle = titleCheck.State == CheckBoxState.On;
                RefreshPreviewAsync();
            };
            CheckBox labelCheck = new ThemedCheckBox(Localizer.GetText(Decode("", "$b êgÅz\u009F"), 0, false));
            options.PackStart(labelCheck);
            labelCheck.State = App.ExportSettings.IncludeLabel ? CheckBoxState.On : CheckBoxState.Off;
            labelCheck.Toggled += (sender, e) => {
                App.ExportSettings.IncludeLabel = labelCheck.State == CheckBoxState.On;
                RefreshPreviewAsync();
            };
            _attachmentsCheck = new ThemedCheckBox(Localizer.GetText(Decode("\u0096°\u0081\u008B\u0081\u0092ÒGywxTBjZ_6'46+H!\u001D\u0015éúÑùúèÉÝÎ¨§¡¥", "Ï\u0088È±ê"), 0, false));
            options.PackStart(_attachmentsCheck);
            _attachmentsCheck.State = App.ExportSettings.IncludeAttachments ? CheckBoxState.On : CheckBoxState.Off;
            _attachmentsCheck.Toggled += (sender, e) => {
                App.ExportSettings.IncludeAttachments = _attachmentsCheck.State == CheckBoxState.On;
                RefreshPreviewAsync();
            };
            // _separatorCheck is created under the same condition as the numbering box, so the
            // numbering handler can always reach it.
            if (_thoughtIds.Count > 1) {
                _separatorCheck = new ThemedCheckBox(Localizer.GetText(Decode("û¯¬¸´\u0085Ç³\u0085\u009Bgyq_MJEZ[+8}\u0012\u000E\u001A\u0006\u000C\u0012êÿóõòÒÂÐÏ", "{DÊ5ôåÇä2¥Òd"), 0, false));
                options.PackStart(_separatorCheck);
                _separatorCheck.State = App.ExportSettings.SectionSeparators ? CheckBoxState.On : CheckBoxState.Off;
                _separatorCheck.Toggled += (sender, e) => {
                    App.ExportSettings.SectionSeparators = _separatorCheck.State == CheckBoxState.On;
                    RefreshPreviewAsync();
                };
            }
            CheckBox resolveLinksCheck = new ThemedCheckBox(Localizer.GetText(Decode(",\u0006\u0017\u0011ëì¼ÚÒÂÏÁÙ\u0087¥²\u00AD²\u0083\u0083\u0080ÕVytOzDy\\T7.8#\u000B7 \0", "©@Ý\u00A0}Þ\u0089¿y"), 0, false));
            options.PackStart(resolveLinksCheck);
            resolveLinksCheck.State = App.ExportSettings.ResolveBelleRens ? CheckBoxState.On : CheckBoxState.Off;
            resolveLinksCheck.Toggled += (sender, e) => {
                App.ExportSettings.ResolveBelleRens = resolveLinksCheck.State == CheckBoxState.On;
            };
            // Switching the theme re-themes both editors and repaints their surrounding boxes with
            // the new background, without rebuilding the text.
            CheckBox themeCheck = new ThemedCheckBox(Localizer.GetText(Decode("1\u0015âæþÿ±åßÑÚ¶¬\u0094¸½\u0090\u0081\u0096\u0094v'G\u007FwQIc[&-", ""), 0, false));
            options.PackStart(themeCheck);
            themeCheck.State = App.ExportSettings.UseBrainTheme ? CheckBoxState.On : CheckBoxState.Off;
            themeCheck.Toggled += (sender, e) => {
                App.ExportSettings.UseBrainTheme = themeCheck.State == CheckBoxState.On;
                _htmlView.Editor.ApplyTheme(_theme, App.ExportSettings.UseBrainTheme);
                _textView.Editor.ApplyTheme(_theme, App.ExportSettings.UseBrainTheme);
                _previewBox.BackgroundColor = ColorUtil.ToXwt(_htmlView.Editor.Style.BackgroundColor);
                _textPreviewBox.BackgroundColor = ColorUtil.ToXwt(_textView.Editor.Style.BackgroundColor);
            };
            if (_thoughtIds.Count > 1) {
                CheckBox combineCheck = new ThemedCheckBox(Localizer.GetText(Decode("ÁåòöÎÏ\u0081õÏ¡ª¦¼¤\u0088\u008D\u0080\u0091aef7mRBAU\u0017\">-8\u000E\u0019 \u001AàåõØøæÃÝÎ¤¦»¥", "4Y¡Vð¿kÄWØË"), 0, false));
                options.PackStart(combineCheck);
                combineCheck.State = App.ExportSettings.CombineSections ? CheckBoxState.On : CheckBoxState.Off;
                combineCheck.Toggled += (sender, e) => {
                    App.ExportSettings.CombineSections = combineCheck.State == CheckBoxState.On;
                    RefreshPreviewAsync();
                };
            }
            ThemedLabel formatLabel = new(Localizer.GetText(Decode("ÈúûÍÇÈ\u0098þ¶®³\u00AD\u0085£\u0081\u0096\u0089in|m\u000EaAGQ\">", "\u0017\u00AD(\u009F?"), 0, false)) {
                MarginTop = 20
            };
            formatLabel.Font = formatLabel.Font.WithWeight(FontWeight.Bold);
            options.PackStart(formatLabel);
            _formatList = new ThemedListBox();
            _formatList.WidthRequest = 200;
            _formatList.HeightRequest = 80;
            // The list is 80 high on macOS and 108 elsewhere.
            if (!Platform.IsMac) {
                _formatList.HeightRequest = 108;
            }
            _formatList.Items.Add(ExportFormat.Pdf, Localizer.GetText(Decode("¿jk}wx\u0008nF^#=5\u00131\u0006\u0019\u001E\u001Fïü¡ÆÙâ", "`\u0019R0´\u008A£¯×ô\u000B¯s"), 0, false));
            _formatList.Items.Add(ExportFormat.Html, Localizer.GetText(Decode("\u0004./93\u0004D2\n\u001AçùñßÍÊÅÚÛ«¸ý\u0092µ¥£", ""), 0, false));
            _formatList.Items.Add(ExportFormat.Markdown, Localizer.GetText(Decode("(\u001A\u001Bíçè¸ÞÖÎÓÍ¥\u0083¡¶©\u008E\u008F\u009F\u008C.JogwGEFV", ""), 0, false));
            _formatList.Items.Add(ExportFormat.Text, Localizer.GetText(Decode("ý©¦¢º»Í©\u0083\u009DaskQs@_\\]Q2c\0>\u001A\u001D", "Æöy\u0082\r>Èoã;»!ÃWm"), 0, false));
            // Assigned before SelectionChanged is hooked, so restoring the saved format does not
            // run the handler during construction.
            _formatList.SelectedItem = App.ExportSettings.Format;
            _formatList.SelectionChanged += OnFormatSelectionChanged;
            options.PackStart(_formatList);
            ThemedLabel fontHeading = new(Localizer.GetText(Decode("\u001B\u000F\u000C\u0018\u0014å§ÓåûÄØÖþ®«º»¸\u008A\u009FÜ©EN@fiMD\\J", "\u001B[\u0019ÏÐ#\u0003"), 0, false)) {
                MarginTop = 30
            };
            fontHeading.Font = fontHeading.Font.WithWeight(FontWeight.Bold);
            options.PackStart(fontHeading);
            HBox fontRow = new();
            ThemedLabel fontLabel = new(Localizer.GetText(Decode("+\u001F\u001Cèäõ·ðÕËÓÙ±¯¿»º\u0095Ã¤\u009AdoBqeC", "v\u0004\u0081s&"), 0, false) + Decode("ø", ""));
            fontRow.PackStart(fontLabel);
            _fontCombo = new ThemedComboBox();
            // The list holds display names, and the chosen display name is stored as FontName and
            // looked up again in ApplyFont.
            foreach (string fontName in FontCatalog.All.Select(font => font.DisplayName)) {
                _fontCombo.Items.Add(fontName);
            }
            _fontCombo.SelectedItem = App.ExportSettings.FontName;
            _fontCombo.SelectionChanged += (sender, e) => {
                App.ExportSettings.FontName = _fontCombo.SelectedText;
                OnFontChanged();
            };
            fontRow.PackStart(_fontCombo);
            options.PackStart(fontRow);
            HBox fontVariantRow = new();
            ThemedLabel fontVariantLabel = new(Localizer.GetText(Decode("(\u001A\u001BíçèÍÖÎÔÜ²¢\u00A0¶¹\u0090Ä¡\u0099gbAguFDEYK/\":", "Òí¨\u0003ê¥"), 0, false) + Decode("¡", ""));
            fontVariantRow.PackStart(fontVariantLabel);
            _fontVariantCombo = new ThemedComboBox();
            _fontVariantCombo.Items.Add(Localizer.GetText(Decode("#\u0007\u0014\u0010ìí¿ÈíÃËÑÉ§§³²\u00ADË¼\u009C\u0088v{q~j", "×\u0096`\u0098Þ¯1/"), 0, false));
            _fontVariantCombo.Items.Add(Localizer.GetText(Decode("", "W=øLYà\u001Fêà"), 0, false));
            _fontVariantCombo.SelectedItem = App.ExportSettings.UseAlternateFont ? Localizer.GetText(Decode("¦äîìË×Â\u008F¯¯¦¬\u008A¡²§«¬¼©\u00AD«º±¡¿÷·ÆÆÉÊÌ¸ïñôø", "Z\u001F#-*î\u000ENe\u00AD"), 0, false) : Localizer.GetText(Decode("ÃçôðÌÍ\u009FèÍ£«±©\u0087\u0087\u0093\u0092\u008D(]{iV[Q^J", ""), 0, false);
            _fontVariantCombo.SelectionChanged += (sender, e) => {
                // The variant is stored as a flag that is true only when the chosen text equals
                // this localized string; any other entry counts as the default variant.
                App.ExportSettings.UseAlternateFont = _fontVariantCombo.SelectedText == Localizer.GetText(Decode("R\u0016¯zÁ¹«Û7SC`ÛãÊÿÓÖìÀåßíÌßÝðÍß", "Ñ\u0001\u0096i"), 0, false);
                OnFontChanged();
            };
            fontVariantRow.PackStart(_fontVariantCombo);
            options.PackStart(fontVariantRow);
            HBox zoomRow = new();
            _zoomLabel = new ThemedLabel("");
            // The button opens a zoom popup below itself and so is drawn with a drop-down marker.
            _zoomButton = CreateIconButton(Decode("i,.\u0010+\u0001\u000E\0[8æùúìðÖ\u0083ýÖ£®µ¤ð±\u0083\u009C\u0096`hb9HLID\u0014\u0011$*.\t\u0001\u0013\u0006*éýë»ìÍÍ", "Ôýë~Oc\u0095ÜmIh"), Decode("z,-?5\u0006F,\u0004\u0018åÿ÷ÝÏÄÛØÙ\u00AD¾ÿ\u008Cº\u009E\u0099§\u0092yo", "\u0001¥\u001B|Ãé\u0086gmk"));
            _zoomButton.ShowsDropDown = true;
            _zoomButton.Pressed += OnZoomClicked;
            zoomRow.PackStart(_zoomLabel);
            zoomRow.PackStart(_zoomButton);
            options.PackStart(zoomRow);
            // Font, variant, zoom, numbering and page-number controls form the PDF-only group.
            _pdfWidgets.Add(fontHeading);
            _pdfWidgets.Add(fontRow);
            _pdfWidgets.Add(fontVariantRow);
            _pdfWidgets.Add(zoomRow);
            if (_thoughtIds.Count > 1) {
                CheckBox numberCheck = new ThemedCheckBox(Localizer.GetText(Decode("", ""), 0, false));
                options.PackStart(numberCheck);
                _pdfWidgets.Add(numberCheck);
                numberCheck.State = App.ExportSettings.NumberSections ? CheckBoxState.On : CheckBoxState.Off;
                // Numbered sections disable the separator box, because RefreshPreviewAsync already
                // adds the separator line whenever numbering is on.
                numberCheck.Toggled += (sender, e) => {
                    App.ExportSettings.NumberSections = numberCheck.State == CheckBoxState.On;
                    _separatorCheck.Sensitive = !App.ExportSettings.NumberSections;
                    RefreshPreviewAsync();
                };
            }
            CheckBox pageNumbersCheck = new ThemedCheckBox(Localizer.GetText(Decode("", ""), 0, false));
            options.PackStart(pageNumbersCheck);
            _pdfWidgets.Add(pageNumbersCheck);
            pageNumbersCheck.State = App.ExportSettings.ShowPageNumbers ? CheckBoxState.On : CheckBoxState.Off;
            pageNumbersCheck.Toggled += (sender, e) => {
                App.ExportSettings.ShowPageNumbers = pageNumbersCheck.State == CheckBoxState.On;
            };
            ThemedLabel markdownHeading = new(Localizer.GetText(Decode("Ò²³¿³ÀÀå>Jp,$Ô", "ÝÐ£;óH"), 0, false)) {
                MarginTop = 30
            };
            markdownHeading.Font = markdownHeading.Font.WithWeight(FontWeight.Bold);
            options.PackStart(markdownHeading);
            CheckBox selectionCheck = new ThemedCheckBox(Localizer.GetText(Decode("(\u001A\u001Bíçè¸ÞÖÎÓÍ¥\u0083¡¶©\u008E\u008F\u009F\u008C.Da{jFXElP\u0005\"96\r\u0007=\u0016\u000Cî", "õyr\u008A¦NNþP«ç\u0010"), 0, false));
            options.PackStart(selectionCheck);
            selectionCheck.State = App.ExportSettings.UseSelection ? CheckBoxState.On : CheckBoxState.Off;
            // Switching between selection and whole text only changes the Markdown preview, so it
            // calls UpdateFormatView rather than only the refresh.
            selectionCheck.Toggled += (sender, e) => {
                App.ExportSettings.UseSelection = selectionCheck.State == CheckBoxState.On;
                UpdateFormatView();
            };
            _markdownWidgets.Add(markdownHeading);
            _markdownWidgets.Add(selectionCheck);
            // The rich preview is set up as a read-only, non-editable rich-target editor using the
            // saved zoom and the export font.
            _previewWidget = App.UI.CreateEditorView(EditorKind.Standard, true, out _htmlView);
            _htmlView.Editor.ApplyTheme(_theme, App.ExportSettings.UseBrainTheme);
            _htmlView.Editor.Document.Target = ExportTarget.Rich;
            _htmlView.Editor.Document.ReadOnly = true;
            _htmlView.Editor.ShowHeader = true;
            _htmlView.Editor.Editable = false;
            _htmlView.Editor.Zoom = App.ExportSettings.Zoom;
            // Both previews share this width: 612 plus the padding on each side; e.g. a padding of
            // 10 gives 632.
            double previewWidth = 612 + 2 * UiMetrics.Padding;
            _previewWidget.WidthRequest = previewWidth;
            _previewWidget.HeightRequest = 600;
            ApplyFont();
            _previewBox = new VBox { BackgroundColor = ColorUtil.ToXwt(_htmlView.Editor.Style.BackgroundColor) };
            _previewBox.PackStart(_previewWidget);
            _previewFrame = new(_previewBox) { BorderWidth = 1, BorderColor = UiColors.Border };
            previews.PackStart(_previewFrame, true, true);
            _zoomLabel.Text = ZoomText;
            // The plain preview is a plain-text editor fixed at zoom 80 that is not affected by
            // the zoom setting.
            _textPreviewWidget = App.UI.CreateEditorView(EditorKind.Standard, true, out _textView);
            _textView.Editor.ApplyTheme(_theme, App.ExportSettings.UseBrainTheme);
            _textView.Editor.Document.Target = ExportTarget.Plain;
            _textView.Editor.Document.ReadOnly = true;
            _textView.Editor.ShowHeader = true;
            _textView.Editor.Editable = false;
            _textView.Editor.PlainText = true;
            _textView.Editor.Zoom = 80;
            _textPreviewWidget.WidthRequest = previewWidth;
            _textPreviewWidget.HeightRequest = 600;
            _textPreviewBox = new VBox { BackgroundColor = ColorUtil.ToXwt(_textView.Editor.Style.BackgroundColor) };
            _textPreviewBox.PackStart(_textPreviewWidget);
            _textPreviewFrame = new(_textPreviewBox) { BorderWidth = 1, BorderColor = UiColors.Border };
            previews.PackStart(_textPreviewFrame, true, true);
            AddDefaultButton(Localizer.GetText(Decode("WiW^^V\u0011\u0015,\">", "\u00AD|~lº\u0082Ó"), 0, false), OnExport);
            AddCancelButton(Localizer.GetText(Decode("°24¼»«º¸¤é¶§ö", "¦07D\u001B"), 0, false), () => {
                Close();
            });
            // Sets the first visibility state and triggers the first preview build.
            UpdateFormatView();
            Shown += OnShown;
        }
        /// <summary>
        /// Saves the chosen format, then updates which preview and options are shown.
        /// </summary>
        private void OnFormatSelectionChanged(object sender, EventArgs e) {
            App.ExportSettings.Format = (ExportFormat)_formatList.SelectedItem;
            UpdateFormatView();
        }
        private ExportFormat SelectedFormat => (ExportFormat)_formatList.SelectedItem;
        /// <summary>
        /// Keeps the attachments box in step with the format, rebuilds the rich preview, and for
        /// Markdown or Text copies text from it into the plain preview. It then shows exactly one
        /// of the two previews and the option group for the format.
        /// </summary>
        private void UpdateFormatView() {
            if (SelectedFormat == ExportFormat.Markdown || SelectedFormat == ExportFormat.Text)
            {
                // Checking Sensitive makes the save-and-disable step run once per switch into a
                // text format, so switching from Markdown to Text does not overwrite the saved
                // choice with the forced off state.
                if (_attachmentsCheck.Sensitive)
                {
                    _attachmentsWasChecked = _attachmentsCheck.State == CheckBoxState.On;
                    _attachmentsCheck.State = CheckBoxState.Off;
                    _attachmentsCheck.Sensitive = false;
                }
            }
            else if (!_attachmentsCheck.Sensitive)
            {
                _attachmentsCheck.Sensitive = true;
                _attachmentsCheck.State = _attachmentsWasChecked ? CheckBoxState.On : CheckBoxState.Off;
            }
            bool showPdfOptions = false, showMarkdownOptions = false, showText = false;

            RefreshPreviewAsync();

            switch (SelectedFormat)
            {
                // HTML has no case, so it shows the rich preview with neither option group.
                case ExportFormat.Pdf:
                    showPdfOptions = true;
                    break;
                case ExportFormat.Markdown:
                    showMarkdownOptions = true;
                    string markdown;
                    // With selection on, only the range between the selection ends in the rich
                    // document's first section goes into the preview; otherwise that whole section
                    // does.
                    if (App.ExportSettings.UseSelection)
                    {
                        DocumentPosition first, last;
                        Document.GetSelection(Document.FirstSectionId, false, out first, out last);
                        markdown = Document.GetRangeText(first.Offset, last.Offset, null);
                    }
                    else
                        markdown = Document.GetText(Document.FirstSectionId);
                    SetTextPreview(markdown);
                    showText = true;
                    break;
                // Plain text is made in two passes: links are stripped from the first section's
                // text, then the remaining Markdown is turned into plain text.
                case ExportFormat.Text:
                    {
                        var plainText = Document.GetText(Document.FirstSectionId);
                        plainText = TextUtil.StripLinks(plainText);
                        plainText = MarkdownConverter.ToPlainText(plainText, true, false);
                        SetTextPreview(plainText);
                        showText = true;
                        break;
                    }
            }

            // The hidden preview also gets zero height and no border, so it takes no room in the
            // preview column; the shown one gets 600 and a one-pixel border.
            if (showText)
            {
                _previewWidget.HeightRequest = 0;
                _textPreviewWidget.HeightRequest = 600;
                _previewFrame.BorderWidth = 0;
                _textPreviewFrame.BorderWidth = 1;
            }
            else
            {
                _previewWidget.HeightRequest = 600;
                _textPreviewWidget.HeightRequest = 0;
                _previewFrame.BorderWidth = 1;
                _textPreviewFrame.BorderWidth = 0;
            }
            _textPreviewWidget.Visible = showText;
            _previewWidget.Visible = !showText;
            foreach (Widget w in _pdfWidgets)
            {
                w.Visible = showPdfOptions;
            }
            foreach (Widget w in _markdownWidgets)
            {
                w.Visible = showMarkdownOptions;
            }

        }
        /// <summary>
        /// Turns each character of text with a mask from the first four characters of key. Their
        /// sum is the seed, and character i is XORed with (seed + 7·i) mod 255, since % binds
        /// tighter than ^. For a seed of 100, index 2 uses (100 + 14) mod 255 = 114. Applying it
        /// twice with the same key returns the input.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Replaces the plain preview's first section, which is the only section that preview uses.
        /// </summary>
        private void SetTextPreview(string text) {
            _textView.Editor.Document.SetText(_textView.Editor.Document.FirstSectionId, text);
        }
        /// <summary>
        /// The popup works on a value half a unit below the zoom divided by 100, so zoom 100 opens
        /// at 0.5. A chosen value v becomes (v + 0.5) × 100 truncated: 0.5 gives 100, and 1.0 gives
        /// 150, which is capped at 140.
        /// </summary>
        private void OnZoomClicked(object sender, EventArgs e) {
            WindowFrame popup = new ZoomPopup(_zoomButton, _htmlView.Editor.Zoom * 0.01 - 0.5, value => {
                int zoom = (int)((value + 0.5) * 100);
                if (zoom > 140) {
                    zoom = 140;
                }
                // The new zoom goes to the preview, the settings and the label, and the font is
                // applied again with it.
                _htmlView.Editor.Zoom = zoom;
                App.ExportSettings.Zoom = zoom;
                _zoomLabel.Text = ZoomText;
                OnFontChanged();
            });
            // Places the popup just below the button in screen coordinates.
            Point location = App.UI.GetScreenLocation(_zoomButton);
            location.Y = location.Y + _zoomButton.ScreenBounds.Height;
            popup.Location = location;
            popup.Show();
        }
        /// <summary>
        /// Rebuilds the rich preview from scratch for every thought in order. When sections are not
        /// combined and the format is PDF or HTML, each thought fills its own section, the first
        /// reusing the existing one. Otherwise all text builds up in one buffer that goes into the
        /// first section at the end.
        /// </summary>
        private async Task RefreshPreviewAsync()
        {
            Document.Clear();
            _htmlView.Editor.Reset();
            // numstyle is only used inside the separator line, which is added when separators or
            // numbering are on.
            string numstyle = App.ExportSettings.NumberSections ? TextUtil.NumberStyle : Decode("õòË", "");
            bool isFile = !App.ExportSettings.CombineSections && (SelectedFormat == ExportFormat.Pdf || SelectedFormat == ExportFormat.Html);
            // Starts true so no separator comes before the first thought; a thought that adds a
            // title, label or notes sets it false, which puts a separator before the next thought.
            bool notesOnly = true;
            System.Text.StringBuilder strlabel = new System.Text.StringBuilder();
            int i = 0;

            HtmlExporter exporter = null;

            // One exporter is shared for all thoughts and exists only when attachments are
            // included; the loop uses it under the same setting.
            if (App.ExportSettings.IncludeAttachments)
            {
                exporter = new HtmlExporter(_brain, null, ExportTarget.Rich, EditorKind.Standard, false, false, false);
            }
            foreach (var thoughtId in _thoughtIds)
            {
                var headId = Guid.Empty;

                // In per-thought mode the buffer is cleared for each thought, so each section
                // holds only its own thought; a separator from the previous thought's content
                // still opens the new section.
                if (isFile)
                {
                    if (i == 0)
                    {
                        headId = Document.FirstSectionId;
                    }
                    else
                    {
                        headId = Document.AddSection(0, null);
                    }
                    strlabel.Clear();
                }
                // E.g. with two titled thoughts, the second gets the separator before its title,
                // while the first gets none because the flag is still true on the first pass.
                if (!notesOnly)
                {
                    if (App.ExportSettings.SectionSeparators || App.ExportSettings.NumberSections)
                    {
                        strlabel.Append(Decode("\u001B", ">pÕ\u008C´åú\u0011Ð\"O") + numstyle + Decode("øó", "x?«\u008F«x"));
                    }
                }
                // Reset so the next thought's separator depends only on what this thought adds.
                notesOnly = true;
                string str;
                Thought head;
                if (App.ExportSettings.IncludeTitle)
                {
                    // Titles are added only for entries whose thought is found; a missing one adds
                    // nothing and leaves the flag unchanged.
                    head = ((IBrain)_brain).GetThoughtEntry(thoughtId).Thought;
                    if (head is not null)
                    {
                        strlabel.Append(Decode("8\u0002", "Ò£SQ~²\u0083ïH\u0098\u008Bò·") + TextUtil.Escape(head.Name, false) + Decode("I", "<w\u00A0î\u0014²:\u0086o"));
                        notesOnly = false;
                    }
                }
                Thought thought;
                if (App.ExportSettings.IncludeLabel)
                {
                    thought = ((IBrain)_brain).GetThoughtEntry(thoughtId).Thought;
                    // A label is added only when the thought has one, escaped like the title.
                    if (thought.Label != null)
                    {
                        strlabel.Append(Decode("\u009Eçèò", "R5Qä\u0017T") + TextUtil.Escape(thought.Label, false) + Decode("\u001D", ""));
                        notesOnly = false;
                    }
                }
                string notesFile;
                DateTime modified;
                // Reads the thought's notes text; the attachments appended later are rendered
                // separately.
                str = ((IBrain)_brain).ReadNotes(thoughtId, Attachment.ContentKind.Notes, out notesFile, out modified, true);
                // Rewrites a fixed marker built from Tokens.Start and Tokens.End into one that
                // also holds the thought's folder path with backslashes turned to forward slashes.
                str = str.Replace(Decode("I3", "\u000CÖ\u009B\u0095Ó©") + Tokens.Start + Decode("Ä", "þòÅa") + Tokens.End + Decode("å", "aäÜ§\tR\u009E´þ\u001E´kªà"), Decode("\u001A", "0fyº\u009D\u0084¼#ïÓ4") + _brain.GetThoughtFolder(thoughtId).Replace('\\', '/') + Decode("Ç", "=d?\u0008") + Tokens.Start + Decode("¯", "\u0002à×Ópá") + Tokens.End + Decode("ê", "h7®w:Ý#\u0089½ªf§"));

                // Blank or whitespace-only notes add nothing and keep the separator flag as the
                // title and label left it.
                if (!string.IsNullOrWhiteSpace(str))
                {
                    strlabel.Append(str);
                    // Makes the notes end with the given terminator before attachments or the next
                    // thought's text follow.
                    if (!str.EndsWith(Decode("æ", "nÛàÁò¦\u000B§^")))
                    {
                        strlabel.Append(Decode("X", "+_\u0088?OÎ%)\u009B"));
                    }
                    notesOnly = false;
                }

                if (App.ExportSettings.IncludeAttachments)
                {
                    // The thought's notes are registered and rendered, and the resulting HTML is
                    // appended after the notes text.
                    exporter.AddItem(thoughtId, Attachment.ContentKind.Notes, false);
                    await exporter.Renderer.RenderAsync(thoughtId, Attachment.ContentKind.Notes, false, false);
                    string html = exporter.Renderer.GetHtml();
                    strlabel.Append(html);
                }
                // Per-thought mode writes this thought's section right away; combined mode waits
                // until after the loop.
                if (isFile)
                {
                    Document.SetText(headId, strlabel.ToString());
                }
                i++;
            }
            if (!isFile)
            {
                Document.SetText(Document.FirstSectionId, strlabel.ToString());
            }
        }

        private void OnShown(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Picks the extension and filter text for the format and proposes a file name, the
        /// thought's name when exactly one thought is exported. After the dialog it adds the
        /// extension if missing, and refuses an existing file that is not writable. It then starts
        /// the export and closes the dialog in either case.
        /// </summary>
        private void OnExport()
        {
            string ext = null;
            string desc = null;

            switch (_formatList.SelectedItem)
            {
                case ExportFormat.Pdf:
                    ext = Decode("ü©\u0084\u0081", "Ð+E\u0091");
                    desc = Decode("+ÆÏ°Ñ÷ÉÉ", "\"µ%~\u00ADn\u0015}±úNÜ\\N\u0097");
                    break;
                case ExportFormat.Html:
                    ext = Decode(" }hNF", "Çf½\"\u0005öà¤Ýª,Å×°");
                    desc = Decode("¦¡±H+TpLB", "pëµÜ&¦\">");
                    break;
                case ExportFormat.Markdown:
                    ext = Decode("K\u0001\u0017", "´\u0087Bæ?¿¤Èq\r u\u008A«¬");
                    desc = Decode("bWO//=.\u000EG(\u001C\u0010æ", "\u0099n¼j²x");
                    break;
                case ExportFormat.Text:
                    ext = Decode("\u000BXKN", "9¦hÜæÒ");
                    desc = Decode("Tbva<eC]]", "\u0088ö×¨Þ\u0087å");
                    break;
            }

            SaveFileDialog saveDialog = new(Localizer.GetText(Decode("mWFR6?\u00160\u0001\u000B\u0001\u0012RÐïýýüÒëÝ×§\u008D¹¶²\u008A\u008B§\u0093veu", "\u0005'Á:\n\u0013ôYv"), 0, false));
            string initialName = Localizer.GetText(Decode("9íêþöÇ\u0089íÇÙ¢¾´\u009C°\u0085\u0098\u0099\u009Em~?MqRD@W'-", "qé3î£\u0083"), 0, false);
            // With several thoughts the proposed name stays the localized default.
            if (_thoughtIds.Count == 1)
            {
                initialName = ((IBrain)_brain).GetThoughtEntry(_thoughtIds[0]).Thought.Name;
            }
            saveDialog.InitialFileName = initialName + ext;
            FileDialogFilter filterTxt = new(desc, new string[]{ Decode("\u001C", "Ì\u008Evd;*rËÕ\u0099Ý\u0084ÛÑl") + ext });
            saveDialog.Filters.Add(filterTxt);
            saveDialog.ActiveFilter = filterTxt;
            if (saveDialog.Run(MainWindow.Current))
            {
                var filename = saveDialog.FileName;
                // The comparison ignores case, so a name the user already ended with the extension
                // in any case is not extended again.
                if (!filename.EndsWith(ext, StringComparison.InvariantCultureIgnoreCase))
                {
                    filename += ext;
                }
                // Only existing files are checked for writability; a new path goes straight to the
                // export.
                if (File.Exists(filename) && CoreUtil.GetPathStatus(filename) != PathStatus.Writable)
                {
                    App.Messages.ShowError(Localizer.GetText(Decode("¨\u0086\u0089lx?]mTBFo+=<2", "\u00130ÑØ(ö\u0083"), 0, false), Localizer.GetText(Decode("`E_LZ(9\u00022\u0007\u001E^1\u0017ééßõÂÃÊÒ", "i\u0083¸}\u008AÖ,"), new string[]{ filename }));
                }
                else
                {
                    var filelabel = Path.GetFileNameWithoutExtension(filename);
                    ExportAsync(_formatList.SelectedItem, filename, filelabel);
                }

                Close();
            }
        }

        /// <summary>
        /// When link resolution is on, every link in each rich-document section is replaced by the
        /// linked thought's name, and failed lookups are counted and reported. The file is then
        /// written in the chosen format; a format value that is not an ExportFormat writes nothing.
        /// </summary>
        private async Task ExportAsync(object format, string fileName, string fileLabel)
        {
            int cptlabel = 0;
            int resolved = 0;
            // Only the rich document is rewritten, so resolved names reach the PDF and HTML files
            // but not Markdown or Text, which write the plain preview's text.
            if (App.ExportSettings.ResolveBelleRens)
            {
                foreach (var sectionId in Document.SectionIds)
                {
                    string strContent = Document.GetText(sectionId);
                    var foundMatches = TextUtil.LinkRegex.Matches(strContent);
                    // Sections with no match are left as they are and not written back.
                    if (foundMatches.Count > 0)
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        int lastEndMatch = 0;
                        foreach (Match m in foundMatches)
                        {
                            // Copies the text between the end of the last match and this one; e.g.
                            // a match at index 10 of length 12 copies from the previous end up to
                            // 10, takes the 10 characters from 11 to 20 as the link, and moves the
                            // next copy start to 22.
                            sb.Append(strContent.Substring(lastEndMatch, m.Index - lastEndMatch));
                            string mat = strContent.Substring(m.Index + 1, m.Length - 2);
                            Guid brainId, thoughtId;
                            CoreUtil.ParseBrainLink(mat, out brainId, out thoughtId);
                            // A link without a brain part is resolved in the default brain.
                            if (brainId == Guid.Empty) brainId = ((IBrain)_brain).DefaultBrainId;
                            string replparam = mat;
                            Result<string> thoughtName = await ((IBrain)_brain).Services.Thoughts.GetFieldAsync(brainId, thoughtId, ThoughtField.Name);
                            // If the lookup fails or returns no name, the link text itself is kept
                            // and the failure is counted for the message below.
                            if (((IResult<Result<string>>)thoughtName).IsSuccess() && thoughtName.Item != null)
                            {
                                replparam = thoughtName.Item;
                            }
                            else
                                cptlabel++;

                            // The name or kept link text is wrapped in a pair of delimiters in
                            // place of the whole match.
                            sb.Append(Decode("y", "«¬î:YL÷") + replparam + Decode("Z", "\u0097¡_Ú Û»"));

                            lastEndMatch = m.Index + m.Length;
                            resolved++;
                        }
                        // Appends the text after the last match.
                        sb.Append(strContent.Substring(lastEndMatch));

                        Document.SetText(sectionId, sb.ToString());
                    }

                }
            }
            // The failure count is passed twice, each time with its own format string, for the
            // localized message.
            if (cptlabel > 0)
            {
                App.Messages.ShowError(Localizer.GetText(Decode("ð±¾Ä", "ößÙ"), 0, false), Localizer.GetText(Decode("\u008C¦·±\u008B\u008CÜºsmnbx`DQL-\" !r%\u000B\u0018\u0014\u001AâÙûÜÇÝäßÑ°«»®¶\u008D\u008D£\u008Fi\u007F", "Ï¿þ:´C\u0019"), 1, new string[]{ cptlabel.ToString(Decode("?H", "Ü1¼¦§mìF")), cptlabel.ToString(Decode("«Ü", "\n#ßØ:x§\"")) }));
            }

            if (format is ExportFormat)
            {
                switch ((ExportFormat)format)
                {
                    case ExportFormat.Pdf:
                        ExportPdf(fileLabel, fileName);
                        break;
                    case ExportFormat.Html:
                        ExportHtml(fileLabel, fileName);
                        break;
                    case ExportFormat.Markdown:
                        ExportMarkdown(fileLabel, fileName);
                        break;
                    case ExportFormat.Text:
                        ExportText(fileLabel, fileName);
                        break;
                }
            }
        }

        /// <summary>
        /// The PDF is drawn from the rich document with its per-document PDF flag, the export
        /// theme, saved font, preview zoom and page-number setting. A progress notification is
        /// updated by the callbacks, and the finished file is opened.
        /// </summary>
        internal void ExportPdf(string fileLabel, string fileName)
        {
            PdfExporter pdfExporter = PdfExporter.Create(Document);
            ((IPdfExporter)pdfExporter).IndividualPdf = _htmlView.Editor.IndividualPdf;
            ((IPdfExporter)pdfExporter).ApplyTheme(_theme, App.ExportSettings.UseBrainTheme);
            ProgressNotification notification = ProgressNotification.Create(Localizer.GetText(Decode("", ""), 0, false), ((IBrain)_brain).Id, ProgressNotification.ProgressState.Running, NotificationKind.Export);
            App.Messages.ShowNotification(notification);
            FontInfo font = FontCatalog.Get(App.ExportSettings.FontName, App.ExportSettings.UseAlternateFont);
            pdfExporter.Export(fileName, fileLabel, PageSettings.Current, font, _htmlView.Editor.Zoom, App.ExportSettings.ShowPageNumbers, new Action<int, float>((page, progress) =>
            {
                // Progress comes as a fraction; e.g. 0.25 becomes 25 percent on the notification
                // and in the console line.
                notification.Percent = (int)(progress * 100);
                App.Messages.ShowNotification(notification);
                Console.WriteLine(Decode("å°«¤§", "\u0005Â\ns0Ãþ") + page + Decode("\u0017N$+6)A@", "") + (progress * 100).ToString(Decode("ì\u0098", "")) + Decode("12", "D\u007FÚuX\u001E,;µP{ñÁX^"));
            }), () =>
            {
                notification.State = ProgressNotification.ProgressState.Completed;
                App.Messages.ShowNotification(notification);
                Shell.OpenFile(fileName);
            });

        }
        /// <summary>
        /// Images for every thought go into the HTML file's folder, navigation links for the rich
        /// document are built for that folder, and both are passed to the document's HTML writer.
        /// The result is opened in the browser.
        /// </summary>
        internal void ExportHtml(string fileLabel, string fileName)
        {
            var dirname = Path.GetDirectoryName(fileName);
            var lst = new List<ExportSource.Entry>();

            foreach (var thoughtId in _thoughtIds)
            {
                // Each thought adds one entry with all options, so images from every exported
                // thought are included.
                lst.Add(new ExportSource.Entry(thoughtId, Attachment.ContentKind.Notes, ExportSource.EntryOptions.All));
            }

            var imageLinks = HtmlExporter.ExportImages(_brain, false, _htmlView.Editor.Document, lst, dirname);
            var navigationLinks = HtmlExporter.CreateNavigationLinks(_htmlView.Editor.Options.NavigationStyle, _brain, Document, dirname);

            Document.ExportHtml(
                fileName,
                fileLabel,
                _htmlView.Editor.Style,
                navigationLinks, imageLinks);

            Shell.OpenUrl(Decode("", "V¸^\u000BD:LZý4\u0080Ø") + fileName, true);
        }

        /// <summary>
        /// Writes the plain preview's current text, the Markdown or the selection shown, as UTF-8
        /// with a byte-order mark, then opens the file.
        /// </summary>
        internal void ExportMarkdown(string fileLabel, string fileName)
        {
            string text = _textView.Editor.Document.GetText(_textView.Editor.Document.FirstSectionId);
            File.WriteAllText(fileName, text, new UTF8Encoding(true));
            Shell.OpenFile(fileName);
        }

        /// <summary>
        /// Writes the plain preview's text as UTF-8 with a byte-order mark and opens it; apart from
        /// its name it matches the Markdown writer.
        /// </summary>
        internal void ExportText(string fileLabel, string fileName)
        {
            string text = _textView.Editor.Document.GetText(_textView.Editor.Document.FirstSectionId);
            File.WriteAllText(fileName, text, new UTF8Encoding(true));
            Shell.OpenFile(fileName);
        }
    }
}
