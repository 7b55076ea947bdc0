/*
 * Builds a dialog for exporting the notes of one or more thoughts to PDF, HTML, Markdown or plain
 * text, with a live preview. Each option writes straight into App.Settings, and most of them then
 * rebuild the preview through UpdatePreviewAsync. That method assembles markdown for each thought
 * (name, label, notes, images) into a read-only rendered editor. UpdateFormatOptions chooses
 * between that rendered preview and a source-mode text preview, filling the text preview from the
 * rendered editor's markdown, and shows only the options that apply to the chosen format. On save,
 * OnSaveClicked asks for a path, and ExportAsync can rewrite links to thought names before handing
 * off to the writer for the chosen format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Editing;
using Ixlerio.Views;
using WelreLio.Brains;
using WelreLio.Brains.Export;
using WelreLio.Common;
using WelreLio.Common.Model;
using WelreLio.Common.Results;
using Xwt;
namespace WelreLio.Dialogs {
  /// <summary>
  /// Modal export dialog built in full at construction. It keeps no state of its own apart from the
  /// widgets and the per-format groups; every persistent choice lives in App.Settings.
  /// </summary>
  public class ExportNotesDialog : DialogBase {
    /// <summary>
    /// Thought ids in export order. A count above one adds the multi-thought options (intro label,
    /// separators, combine, page breaks).
    /// </summary>
    private IReadOnlyList<Guid> _thoughtIds = null;
    private IBrain _brain = null;
    /// <summary>
    /// Rendered, paged, read-only view that holds the assembled markdown. PDF and HTML export read
    /// from it, and the text preview is filled from its editor.
    /// </summary>
    private IIxlerioWrapperView _documentView = null;
    /// <summary>
    /// Source-mode, monospace view used only as the preview for Markdown and Text. Those two
    /// exports write its content as it stands.
    /// </summary>
    private IIxlerioWrapperView _textView = null;
    private FrameBox _documentFrame = null;
    private FrameBox _textFrame = null;
    private Widget _documentWidget = null;
    private Widget _textWidget = null;
    private VBox _documentBox = null;
    private VBox _textBox = null;
    private IxlerioTheme _theme = null;
    private ListBox _formatList = null;
    private ComboBox _pageSizeComboBox = null;
    private ComboBox _orientationComboBox = null;
    private CheckBox _includeImagesCheckBox = null;
    /// <summary>
    /// Remembers the images checkbox state while Markdown or Text forces it off, so
    /// UpdateFormatOptions can restore it when PDF or HTML is chosen again.
    /// </summary>
    private bool _includeImagesChecked = false;
    /// <summary>
    /// Height given to whichever preview is visible. The hidden preview gets zero.
    /// </summary>
    private const int PreviewHeight = 600;
    private ImageButton _zoomButton = null;
    private CheckBox _separatorCheckBox = null;
    private ThemedLabel _zoomLabel = null;
    /// <summary>
    /// Editor of the rendered document view. Preview assembly, the Markdown/Text preview source,
    /// link replacement and PDF/HTML export all go through it.
    /// </summary>
    private IxlerioEditor Editor {
      get {
        return _documentView.View.Editor;
      }
    }
    private string _title = Localizer.GetText(DecodeString("åÁÎÚÒ£å\u0091«\u0085\u0086\u009A\u0090¸khgtEIZ\u001Bh*>==", ""), 0, false);
    /// <summary>
    /// Option groups whose visibility UpdateFormatOptions switches according to the selected
    /// format.
    /// </summary>
    private List<Widget> _pdfWidgets = new List<Widget>();
    private List<Widget> _markdownWidgets = new List<Widget>();
    #region "Constructor"
    /// <summary>
    /// Fields are assigned before BuildContent because building the UI and the first preview read
    /// all three.
    /// </summary>
    public ExportNotesDialog(IBrain brain, IReadOnlyList<Guid> thoughtIds, IxlerioTheme theme) {
      _brain = brain;
      _thoughtIds = thoughtIds;
      _theme = theme;
      BuildContent();
    }
    #endregion
    #region "Common Code"
    /// <summary>
    /// Makes a 24x24 image button whose tooltip is localized from the given key.
    /// </summary>
    private static ImageButton CreateImageButton(string imageName, string tooltipKey) {
      return new ImageButton(imageName, (string)null) {
        TooltipText = Localizer.GetText(tooltipKey, 0, false),
        WidthRequest = 24,
        HeightRequest = 24
      };
    }
    /// <summary>
    /// Reverses a character XOR. The seed is the sum of the first four characters of key, and
    /// character i is XORed with (seed + 7*i) % 255, because % binds tighter than ^. For a seed of
    /// 10, index 2 is XORed with 24. Applying the same key again gives back the input.
    /// </summary>
    private static string DecodeString(string value, string key) { char seed = (char)(key[0x0] + key[0x1] + key[0x2] + key[0x3]); char[] chars = value.ToCharArray(); for (int i = 0x0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 0x7) % 0xff); } return new string(chars); }
    /// <summary>
    /// Label text: a localized prefix, a separator, the current zoom percent of the document view,
    /// then a suffix. It is reassigned whenever the zoom changes.
    /// </summary>
    private string ZoomText => Localizer.GetText(DecodeString("", ""), 0, false) + DecodeString("$\u0005", "") + _documentView.View.Zoom.ToString() + DecodeString("\u0012", "");
    /// <summary>
    /// Looks up the page size by stored name and orientation and applies its single margin value to
    /// all four sides of the preview. Only the margins reach the preview here; the full page size
    /// is passed to the PDF exporter at export time.
    /// </summary>
    private void ApplyPageSize() {
      PageSize pageSize = PageSizes.Find(App.Settings.ExportPageSize, App.Settings.ExportLandscape);
      _documentView.View.SetPageMargins(pageSize.Margin, pageSize.Margin, pageSize.Margin, pageSize.Margin);
    }
    /// <summary>
    /// Shared by the page size, orientation and zoom handlers. It updates layout only and does not
    /// rebuild preview content.
    /// </summary>
    private void OnPageLayoutChanged() {
      ApplyPageSize();
    }
    #endregion
    /// <summary>
    /// Order matters: the images checkbox, zoom label, both views and both widget groups must exist
    /// before UpdateFormatOptions runs at the end, because that call builds the first preview and
    /// sets visibility.
    /// </summary>
    private void BuildContent() {
      Title = _title;
      HBox mainBox = new HBox();
      Content = mainBox;
      VBox optionsBox = new VBox();
      mainBox.PackStart(optionsBox);
      VBox previewBox = new VBox() { Spacing = 0 };
      mainBox.PackStart(previewBox);
      #region "Content Options"
      // With several thoughts, an explanatory label goes above the content options.
      if (_thoughtIds.Count > 0x1) {
        var multipleLabel = new ThemedLabel(Localizer.GetText(DecodeString("", ""), 0, false)) { MarginBottom = 0x14 };
        optionsBox.PackStart(multipleLabel);
      }
      var contentLabel = new ThemedLabel(Localizer.GetText(DecodeString("", ""), 0, false));
      contentLabel.Font = contentLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
      optionsBox.PackStart(contentLabel);
      CheckBox includeNameCheckBox = new ThemedCheckBox(Localizer.GetText(DecodeString("´\u009E\u009Fjbs5a[UVJ \u0008<9\u0014\u0005\n\u0018\tªßúöÕÀÆÁèª¾½½¬", "·7\u008CuõIÐ¡"), 0, false));
      optionsBox.PackStart(includeNameCheckBox);
      includeNameCheckBox.State = App.Settings.ExportIncludeName ? CheckBoxState.On : CheckBoxState.Off;
      // Every content checkbox follows the same pattern: persist the new state, then rebuild the
      // preview.
      includeNameCheckBox.Toggled += new EventHandler((sender, e) => {
        App.Settings.ExportIncludeName = includeNameCheckBox.State == CheckBoxState.On;
        UpdatePreviewAsync();
      });
      CheckBox includeLabelCheckBox = new ThemedCheckBox(Localizer.GetText(DecodeString("wS $ 1s'\u0019\u0017\u0018ôâÊúÿÖÇÔÖËè\u0099¼´\u0097\u008E\u0098\u0083²goqwQ", "2ö¶Sµ"), 0, false));
      optionsBox.PackStart(includeLabelCheckBox);
      includeLabelCheckBox.State = App.Settings.ExportIncludeLabel ? CheckBoxState.On : CheckBoxState.Off;
      includeLabelCheckBox.Toggled += new EventHandler((sender, e) => {
        App.Settings.ExportIncludeLabel = includeLabelCheckBox.State == CheckBoxState.On;
        UpdatePreviewAsync();
      });
      _includeImagesCheckBox = new ThemedCheckBox(Localizer.GetText(DecodeString("åÁÎÚÒ£å\u0091«\u0085\u0086\u009A\u0090¸khgtEIZ\u001Bp*$:+\u001E\u0008\t9\u001EìýùøðÖ", ""), 0, false));
      optionsBox.PackStart(_includeImagesCheckBox);
      _includeImagesCheckBox.State = App.Settings.ExportIncludeImages ? CheckBoxState.On : CheckBoxState.Off;
      _includeImagesCheckBox.Toggled += new EventHandler((sender, e) => {
        App.Settings.ExportIncludeImages = _includeImagesCheckBox.State == CheckBoxState.On;
        UpdatePreviewAsync();
      });
      // _separatorCheckBox stays null for a single thought. The page-break handler that sets its
      // Sensitive is created under the same condition.
      if (_thoughtIds.Count > 0x1) {
        _separatorCheckBox = new ThemedCheckBox(Localizer.GetText(DecodeString("\u0089½º\u008E\u0086\u0097Ù½thuoGm_TK()=.O \0\u0004\u0014þäüíÁËüÀÐ¦¹", "\u00155;H:ÖJz"), 0, false));
        optionsBox.PackStart(_separatorCheckBox);
        _separatorCheckBox.State = App.Settings.ExportAddSeparators ? CheckBoxState.On : CheckBoxState.Off;
        _separatorCheckBox.Toggled += new EventHandler((sender, e) => {
          App.Settings.ExportAddSeparators = _separatorCheckBox.State == CheckBoxState.On;
          UpdatePreviewAsync();
        });
      }
      // No preview rebuild here, because link replacement is applied only in ExportAsync at save
      // time.
      CheckBox replaceLinksCheckBox = new ThemedCheckBox(Localizer.GetText(DecodeString("'\u0003\u0010\u0014\u0010á£×éÇÈÄÒúª¯¦·\u0084\u0086\u009BØ¨viD\u007FC|GYH##&\u000C2+\u001D", ""), 0, false));
      optionsBox.PackStart(replaceLinksCheckBox);
      replaceLinksCheckBox.State = App.Settings.ExportReplaceLinks ? CheckBoxState.On : CheckBoxState.Off;
      replaceLinksCheckBox.Toggled += new EventHandler((sender, e) => {
        App.Settings.ExportReplaceLinks = replaceLinksCheckBox.State == CheckBoxState.On;
      });
      CheckBox useThemeCheckBox = new ThemedCheckBox(Localizer.GetText(DecodeString("\n<=\u000F\u0005\u0016V<ôèõïÇíßÔË¨©½®Ï¿\u0087\u009F\u0089`\\r}D", "\u0011g0¥îH\u0092"), 0, false));
      optionsBox.PackStart(useThemeCheckBox);
      useThemeCheckBox.State = App.Settings.ExportUseTheme ? CheckBoxState.On : CheckBoxState.Off;
      // Re-themes both views and copies each view's background onto its surrounding box, without
      // rebuilding content.
      useThemeCheckBox.Toggled += new EventHandler((sender, e) => {
        App.Settings.ExportUseTheme = useThemeCheckBox.State == CheckBoxState.On;
        _documentView.View.ApplyTheme(_theme, App.Settings.ExportUseTheme);
        _textView.View.ApplyTheme(_theme, App.Settings.ExportUseTheme);
        _documentBox.BackgroundColor = XwtColors.FromColor(_documentView.View.Style.BackgroundColor);
        _textBox.BackgroundColor = XwtColors.FromColor(_textView.View.Style.BackgroundColor);
      });
      if (_thoughtIds.Count > 0x1) {
        // Combining only affects PDF and HTML. When it is off, UpdatePreviewAsync puts each
        // thought on its own editor page.
        CheckBox combineCheckBox = new ThemedCheckBox(Localizer.GetText(DecodeString("\u000C&71\u000B\u000C\\:òâïáùçÅÒÍÒ££\u00A0õ¯\u009C\u009C\u0083\u0097Re{nEADc_' 6\u0015\u0007+\0\u0018\táåæê", "\u0086\u0089Eò¨Tcø"), 0, false));
        optionsBox.PackStart(combineCheckBox);
        combineCheckBox.State = App.Settings.ExportCombineThoughts ? CheckBoxState.On : CheckBoxState.Off;
        combineCheckBox.Toggled += new EventHandler((sender, e) => {
          App.Settings.ExportCombineThoughts = combineCheckBox.State == CheckBoxState.On;
          UpdatePreviewAsync();
        });
      }
      #endregion
      #region "File Format"
      var formatLabel = new ThemedLabel(Localizer.GetText(DecodeString("", ""), 0, false)) { MarginTop = 0x14 };
      formatLabel.Font = formatLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
      optionsBox.PackStart(formatLabel);
      _formatList = new ThemedListBox();
      _formatList.WidthRequest = 200;
      _formatList.HeightRequest = 80;
      // The format list is given more height on non-Mac platforms.
      if (!SystemInfo.IsMac) {
        _formatList.HeightRequest = 108;
      }
      // Items are keyed by ExportFormat values, which SelectedFormat and OnSaveClicked cast back
      // from SelectedItem.
      _formatList.Items.Add(ExportFormat.Pdf, Localizer.GetText(DecodeString("f@Q[Q\"b\u0010(\u0004\t\u001B\u00139ëèçôÅÉÚ\u009Bì\u0087\u008C", "\u008A³Ä\u001FÚ"), 0, false));
      _formatList.Items.Add(ExportFormat.Html, Localizer.GetText(DecodeString("ù\u00ADª¾¶\u0087É\u00AD\u0087\u0099e\u007Fw]OD[XY->\u007F\u0010\u000B+!", ""), 0, false));
      _formatList.Items.Add(ExportFormat.Markdown, Localizer.GetText(DecodeString("\u000E893\t\nZ8ðìñãûáÃÐÏ¬\u00AD¡¢ó©\u008A\u0080\u0092egxx", ""), 0, false));
      _formatList.Items.Add(ExportFormat.Text, Localizer.GetText(DecodeString("]IFBZ[m\t#=>\u0012\u00080\u0014áüýòðÑ\u0082çß¹¼", "Ó\u0093%\u008C×ñ¤9\t§"), 0, false));
      // The stored format is selected before the handler is attached, so this initial selection
      // does not fire OnFormatSelectionChanged.
      _formatList.SelectedItem = App.Settings.ExportNotesFormat;
      _formatList.SelectionChanged += new EventHandler(OnFormatSelectionChanged);
      optionsBox.PackStart(_formatList);
      #endregion
      #region "PDF Options"
      var pageLabel = new ThemedLabel(Localizer.GetText(DecodeString("", ""), 0, false)) { MarginTop = 0x1E };
      pageLabel.Font = pageLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
      optionsBox.PackStart(pageLabel);
      var pageSizeRow = new HBox();
      Label pageSizeLabel = new ThemedLabel(Localizer.GetText(DecodeString("sW$ <=O8\u001D\u0013\u001Báù÷÷ÃÂÝ\u009Bì¢\u00AD´\u008B¶\u009C\u0088", "¾\u007FO©\u008E;"), 0, false) + DecodeString("ê", "³Y\u008A9¥u\u008FÔ³w"));
      pageSizeRow.PackStart(pageSizeLabel);
      _pageSizeComboBox = new ThemedComboBox();
      // Page sizes are listed and stored by name. PageSizes.Find later resolves the stored name
      // together with the orientation flag.
      foreach (string pageSizeName in PageSizes.All.Select((PageSize pageSize) => { return pageSize.Name; })) {
        _pageSizeComboBox.Items.Add(pageSizeName);
      }
      _pageSizeComboBox.SelectedItem = App.Settings.ExportPageSize;
      _pageSizeComboBox.SelectionChanged += new EventHandler((sender, e) => {
        App.Settings.ExportPageSize = _pageSizeComboBox.SelectedText;
        OnPageLayoutChanged();
      });
      pageSizeRow.PackStart(_pageSizeComboBox);
      optionsBox.PackStart(pageSizeRow);
      var orientationRow = new HBox();
      Label orientationLabel = new ThemedLabel(Localizer.GetText(DecodeString("\u001C6\u0007\u0001\u001B\u001C¬ÙâòøÀÞÖÔ¢\u00AD¼ø\u008D\u0085\u008C\u0097¶sajxiE_[V.", "{>þ\u009F\u0011Üò"), 0, false) + DecodeString("~", "wtW\u0001ì\u0002øF,Ü"));
      orientationRow.PackStart(orientationLabel);
      _orientationComboBox = new ThemedComboBox();
      _orientationComboBox.Items.Add(Localizer.GetText(DecodeString("YMJ^V'i\u001E'9\u0005\u000F\u0003\u001D\u0011åèçµòÆÂÃÌ¤¥§", ""), 0, false));
      _orientationComboBox.Items.Add(Localizer.GetText(DecodeString("f@Q[Q\"b\u0003(\u0004\u000E\n\u0004\u0018êè÷ê\u008EëÏÛØ°©°¨º", ""), 0, false));
      // Orientation is chosen and read back by comparing localized item text, not by index.
      _orientationComboBox.SelectedItem = App.Settings.ExportLandscape ? Localizer.GetText(DecodeString("BduwMN\u001EgL *6(\u0004\u0006\u000C\u0013\u000EªÇó÷ÄÔÍÔÌ¦", "\u00178X^å\u001E¾å"), 0, false) : Localizer.GetText(DecodeString("ÚÌÍßÕ¦æ\u009F¤¸\u0082\u008E\u0080\u009Cokje3tD@M2&'!", ""), 0, false);
      _orientationComboBox.SelectionChanged += new EventHandler((sender, e) => {
        App.Settings.ExportLandscape = _orientationComboBox.SelectedText == Localizer.GetText(DecodeString("", ""), 0, false);
        OnPageLayoutChanged();
      });
      orientationRow.PackStart(_orientationComboBox);
      optionsBox.PackStart(orientationRow);
      var zoomRow = new HBox();
      _zoomLabel = new ThemedLabel("");
      // Zoom control: a label showing the current percent and a drop-down button that opens
      // ZoomPopup in OnZoomButtonPressed.
      _zoomButton = CreateImageButton(DecodeString("wBTzM'$:u&\u000C\u0003\u001C\nêü½ÓÌÉÈÓÎê\u009F½¶\u008C\u0085\u008F\u0087ÒRbwn\u000EwBPD\u0017/),\u000C\u000F\u0017\u0011Uòç÷", "%m\u0011\u007F"), DecodeString("VpAKAR\u0012\0849+\u0003)\u001B\u0018÷äõùê\u008BøÖÂµ\u009B¦¬¸", "=\u009BÃuf"));
      _zoomButton.ShowsDropDownArrow = true;
      _zoomButton.Pressed += new EventHandler<EventArgs>(OnZoomButtonPressed);
      zoomRow.PackStart(_zoomLabel);
      zoomRow.PackStart(_zoomButton);
      optionsBox.PackStart(zoomRow);
      // Page, orientation, zoom, page-break and outline controls are shown only when PDF is
      // selected.
      _pdfWidgets.Add(pageLabel);
      _pdfWidgets.Add(pageSizeRow);
      _pdfWidgets.Add(orientationRow);
      _pdfWidgets.Add(zoomRow);
      if (_thoughtIds.Count > 0x1) {
        CheckBox pageBreakCheckBox = new ThemedCheckBox(Localizer.GetText(DecodeString("'\u0003\u0010\u0014\u0010á£×éÇÈÄÒúª¯¦·\u0084\u0086\u009BØ\u00ADdkvXSMN]N", "[æì4ÀMj]\u008CjH\u0082å^<<"), 0, false));
        optionsBox.PackStart(pageBreakCheckBox);
        _pdfWidgets.Add(pageBreakCheckBox);
        pageBreakCheckBox.State = App.Settings.ExportPageBreaks ? CheckBoxState.On : CheckBoxState.Off;
        // With page breaks on, UpdatePreviewAsync inserts the divider block between thoughts
        // whatever the separator setting is, so the separator checkbox is disabled.
        pageBreakCheckBox.Toggled += new EventHandler((sender, e) => {
          App.Settings.ExportPageBreaks = pageBreakCheckBox.State == CheckBoxState.On;
          _separatorCheckBox.Sensitive = !App.Settings.ExportPageBreaks;
          UpdatePreviewAsync();
        });
      }
      CheckBox pdfOutlineCheckBox = new ThemedCheckBox(Localizer.GetText(DecodeString("\u009B\u008F\u008C\u0098\u0094d$RjzGYQ\u007F-*%:;\u000B\u0018]*àïêØèÉÉ×Ë\u0086¨¡¡¹\u0091", "\u0083wøë}\\\u0006ùÜ¢å"), 0, false));
      optionsBox.PackStart(pdfOutlineCheckBox);
      _pdfWidgets.Add(pdfOutlineCheckBox);
      pdfOutlineCheckBox.State = App.Settings.ExportPdfOutline ? CheckBoxState.On : CheckBoxState.Off;
      // The outline flag is only passed to PdfExporter.Export and does not change the preview.
      pdfOutlineCheckBox.Toggled += new EventHandler((sender, e) => {
        App.Settings.ExportPdfOutline = pdfOutlineCheckBox.State == CheckBoxState.On;
      });
      #endregion
      #region "Markdown Options"
      var markdownLabel = new ThemedLabel(Localizer.GetText(DecodeString("ØÊËÝ×Øè\u008E¦¾\u0083\u009D\u0095³\u0091exy~L]\u001Ez_7'75\u0016\u0006 \u0006\tíäüê", "1û\u0007hÄNßÛ°\u001FCoý"), 0, false)) { MarginTop = 0x1E };
      markdownLabel.Font = markdownLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
      optionsBox.PackStart(markdownLabel);
      CheckBox standardMarkdownCheckBox = new ThemedCheckBox(Localizer.GetText(DecodeString("¥\u0081\u008E\u009A\u0092b\"PhDI[Sy+('4\u0005\t\u001A[?ìäçýíÒùÛø\u00AD¤½¸°¨\u008D\u0081\u0091", ""), 0, false));
      optionsBox.PackStart(standardMarkdownCheckBox);
      standardMarkdownCheckBox.State = App.Settings.ExportStandardMarkdown ? CheckBoxState.On : CheckBoxState.Off;
      // Calls UpdateFormatOptions rather than UpdatePreviewAsync alone, because the text preview
      // must be regenerated in the other markdown flavour.
      standardMarkdownCheckBox.Toggled += new EventHandler((sender, e) => {
        App.Settings.ExportStandardMarkdown = standardMarkdownCheckBox.State == CheckBoxState.On;
        UpdateFormatOptions();
      });
      _markdownWidgets.Add(markdownLabel);
      _markdownWidgets.Add(standardMarkdownCheckBox);
      #endregion
      #region "Document Preview"
      // Rendered preview: read-only, paged, no caret, and zoom restored from settings.
      _documentWidget = App.Views.CreateView(ViewKind.Notes, true, out _documentView);
      _documentView.View.ApplyTheme(_theme, App.Settings.ExportUseTheme);
      _documentView.View.Editor.Mode = EditorMode.Rendered;
      _documentView.View.Editor.ReadOnly = true;
      _documentView.View.ShowPages = true;
      _documentView.View.ShowCaret = false;
      _documentView.View.Zoom = App.Settings.ExportZoom;
      // Preview width is 612 plus the layout page margin on each side. With a margin of 20 that is
      // 652, and the text preview reuses the same width.
      double previewWidth = 612 + 2 * IxlerioLayout.PageMargin;
      _documentWidget.WidthRequest = previewWidth;
      _documentWidget.HeightRequest = PreviewHeight;
      ApplyPageSize();
      _documentBox = new VBox { BackgroundColor = XwtColors.FromColor(_documentView.View.Style.BackgroundColor) };
      _documentBox.PackStart(_documentWidget);
      _documentFrame = new FrameBox(_documentBox) {
        BorderWidth = 1,
        BorderColor = ThemeColors.Separator
      };
      previewBox.PackStart(_documentFrame, true, true);
      _zoomLabel.Text = ZoomText;
      #endregion
      #region "Text Preview"
      // Source-mode preview for Markdown and Text, shown in a monospace font at a fixed 80 percent
      // zoom.
      _textWidget = App.Views.CreateView(ViewKind.Notes, true, out _textView);
      _textView.View.ApplyTheme(_theme, App.Settings.ExportUseTheme);
      _textView.View.Editor.Mode = EditorMode.Source;
      _textView.View.Editor.ReadOnly = true;
      _textView.View.ShowPages = true;
      _textView.View.ShowCaret = false;
      _textView.View.MonospaceFont = true;
      _textView.View.Zoom = 80;
      _textWidget.WidthRequest = previewWidth;
      _textWidget.HeightRequest = PreviewHeight;
      _textBox = new VBox { BackgroundColor = XwtColors.FromColor(_textView.View.Style.BackgroundColor) };
      _textBox.PackStart(_textWidget);
      _textFrame = new FrameBox(_textBox) {
        BorderWidth = 1,
        BorderColor = ThemeColors.Separator
      };
      previewBox.PackStart(_textFrame, true, true);
      #endregion
      // The default button starts the save flow; the cancel button just closes the dialog.
      AddDefaultButton(Localizer.GetText(DecodeString("", "Ôõ\u009E»\u0008\u00A0\u000BÙc²Ã"), 0, false), new Action(OnSaveClicked));
      AddCancelButton(Localizer.GetText(DecodeString("\t'-\u0014\u0008\0[?ïåâý", "÷©.{Z\u008E\u0085º÷×Ú´À"), 0, false), new Action(() => { Close(); }));
      // First call fills both previews and sets which widgets are visible for the stored format.
      UpdateFormatOptions();
      Shown += new EventHandler(OnShown);
    }
    #region "Control Events & Events Triggered Code"
    /// <summary>
    /// Persists the chosen format, then refreshes options and previews.
    /// </summary>
    private void OnFormatSelectionChanged(object sender, EventArgs e) {
      App.Settings.ExportNotesFormat = (ExportFormat)_formatList.SelectedItem;
      UpdateFormatOptions();
    }
    private ExportFormat SelectedFormat {
      get {
        return (ExportFormat)_formatList.SelectedItem;
      }
    }
    /// <summary>
    /// Updates the images checkbox, rebuilds the rendered preview, fills the text preview for
    /// Markdown or Text, and swaps preview and option visibility. UpdatePreviewAsync is not
    /// awaited, so the text preview reads whatever markdown the document editor holds when that
    /// call first returns.
    /// </summary>
    private void UpdateFormatOptions() {
      if (SelectedFormat == ExportFormat.Markdown || SelectedFormat == ExportFormat.Text) {
        // Sensitive marks whether the no-images state is already in force. The user's choice is
        // saved only on the transition, so repeated calls don't overwrite it with the forced Off.
        if (_includeImagesCheckBox.Sensitive) {
          _includeImagesChecked = _includeImagesCheckBox.State == CheckBoxState.On;
          _includeImagesCheckBox.State = CheckBoxState.Off;
          _includeImagesCheckBox.Sensitive = false;
        }
      } else if (!_includeImagesCheckBox.Sensitive) {
        _includeImagesCheckBox.Sensitive = true;
        _includeImagesCheckBox.State = _includeImagesChecked ? CheckBoxState.On : CheckBoxState.Off;
      }
      bool showPdfOptions = false;
      bool showMarkdownOptions = false;
      bool showTextPreview = false;
      UpdatePreviewAsync();
      ExportFormat format = SelectedFormat;
      switch (format) {
        case ExportFormat.Pdf:
          showPdfOptions = true;
          break;
        case ExportFormat.Markdown:
          showMarkdownOptions = true;
          string markdown;
          // Standard markdown is produced over the whole document range, from its start offset to
          // its end offset.
          if (App.Settings.ExportStandardMarkdown) {
            Editor.GetDocumentRange(Editor.DocumentId, false, out TextPosition start, out TextPosition end);
            markdown = Editor.GetStandardMarkdown(start.Offset, end.Offset, null);
          } else {
            markdown = Editor.GetMarkdown(Editor.DocumentId);
          }
          SetPreviewText(markdown);
          showTextPreview = true;
          break;
        // Plain text is the document markdown, unescaped and then stripped of markdown syntax.
        case ExportFormat.Text: {
          string text = Editor.GetMarkdown(Editor.DocumentId);
          text = MarkdownHelper.Unescape(text);
          text = MarkdownStripper.ToPlainText(text, true, false);
          SetPreviewText(text);
          showTextPreview = true;
          break;
        }
      }
      // The hidden preview gets zero height and no border, so only one framed preview takes up
      // space.
      if (showTextPreview) {
        _documentWidget.HeightRequest = 0;
        _textWidget.HeightRequest = PreviewHeight;
        _documentFrame.BorderWidth = 0;
        _textFrame.BorderWidth = 1;
      } else {
        _documentWidget.HeightRequest = PreviewHeight;
        _textWidget.HeightRequest = 0;
        _documentFrame.BorderWidth = 1;
        _textFrame.BorderWidth = 0;
      }
      _textWidget.Visible = showTextPreview;
      _documentWidget.Visible = !showTextPreview;
      foreach (Widget widget in _pdfWidgets) {
        widget.Visible = showPdfOptions;
      }
      foreach (Widget widget in _markdownWidgets) {
        widget.Visible = showMarkdownOptions;
      }
    }
    /// <summary>
    /// Replaces the text preview's whole document with the given text.
    /// </summary>
    private void SetPreviewText(string text) {
      _textView.View.Editor.SetMarkdown(_textView.View.Editor.DocumentId, text);
    }
    private void OnZoomButtonPressed(object sender, EventArgs e) {
      // The popup works on zoom/100 - 0.5, so a zoom of 100 opens at 0.5. A returned 0.9 maps to
      // (0.9+0.5)*100 = 140, a returned 0.3 to 80, and anything above 140 is capped at 140.
      WindowFrame popup = new ZoomPopup(_zoomButton, _documentView.View.Zoom * 0.01 - 0.5, (double value) => {
        int zoom = (int)((value + 0.5) * 100d);
        if (zoom > 140) {
          zoom = 140;
        }
        _documentView.View.Zoom = zoom;
        App.Settings.ExportZoom = zoom;
        _zoomLabel.Text = ZoomText;
        OnPageLayoutChanged();
      });
      // Places the popup directly below the zoom button.
      Point location = App.Views.GetScreenLocation(_zoomButton);
      location.Y = location.Y + _zoomButton.ScreenBounds.Height;
      popup.Location = location;
      popup.Show();
    }
    /// <summary>
    /// Clears the document editor and refills it with markdown for each thought in order. With
    /// separate pages each thought gets its own editor page; otherwise everything goes into one
    /// document at the end. The only point where it can yield is the image collection.
    /// </summary>
    private async Task UpdatePreviewAsync() {
      Editor.Clear();
      _documentView.View.Refresh();
      string pageBreak = App.Settings.ExportPageBreaks ? MarkdownHelper.PageBreakMarker : DecodeString("", "");
      // Separate pages apply only to PDF and HTML with combining off. With a single thought the
      // combine box is not shown, but its stored setting still applies.
      bool separatePages = !App.Settings.ExportCombineThoughts && (SelectedFormat == ExportFormat.Pdf || SelectedFormat == ExportFormat.Html);
      bool isEmpty = true;
      StringBuilder markdown = new StringBuilder();
      int index = 0;
      HtmlExporter imageExporter = null;
      if (App.Settings.ExportIncludeImages) {
        imageExporter = new HtmlExporter(_brain, null, EditorMode.Rendered, ViewKind.Notes, false, false, false);
      }
      foreach (Guid thoughtId in _thoughtIds) {
        Guid pageId = Guid.Empty;
        // The first thought uses the existing document id and later thoughts add new pages. The
        // builder is cleared so each page holds only its own thought.
        if (separatePages) {
          if (index == 0) {
            pageId = Editor.DocumentId;
          } else {
            pageId = Editor.AddPage(0, null);
          }
          markdown.Clear();
        }
        // isEmpty still reflects the previous thought here. The divider is added only if that
        // thought produced a name, label or notes, and it is prefixed to this thought's text even
        // when this thought starts a new page.
        if (!isEmpty) {
          if (App.Settings.ExportAddSeparators || App.Settings.ExportPageBreaks) {
            markdown.Append(DecodeString("\u008A", "\u0094Øë'wö¢\u0085") + pageBreak + DecodeString("Ü×", "àJ¨\u0003\u008EfG`"));
          }
        }
        // Images do not clear isEmpty, so a thought that has only images does not cause a divider
        // before the next one.
        isEmpty = true;
        #region "Thought name"
        ThoughtInfo nameThought;
        // The escaped thought name is appended between two fixed strings. If the thought cannot be
        // found, nothing is added.
        if (App.Settings.ExportIncludeName) {
          nameThought = ((Brain)_brain).GetThoughtEntry(thoughtId).Thought;
          if (nameThought != null) {
            markdown.Append(DecodeString("\u0005\r", ",9üÃ¯4/R\u001Aq©") + MarkdownHelper.Escape(nameThought.Name, false) + DecodeString("ç", "`\\?ñàva\u009D\u0012¨\u000C\u0089;\u0011bv\\"));
            isEmpty = false;
          }
        }
        #endregion
        #region "Thought label"
        ThoughtInfo labelThought;
        // The label is added only when the thought exists and has a non-null label.
        if (App.Settings.ExportIncludeLabel) {
          labelThought = ((Brain)_brain).GetThoughtEntry(thoughtId).Thought;
          if (labelThought != null && labelThought.Label != null) {
            markdown.Append(DecodeString("\u0002\u000B\u000C\u0016", "ì.¦_\u0093Q\u0080Ó\u0086XAÈ{ÉÅ¥") + MarkdownHelper.Escape(labelThought.Label, false) + DecodeString("¹", "Rng\u008B"));
            isEmpty = false;
          }
        }
        #endregion
        #region "Notes"
        string notes;
        // Notes are read as markdown. A placeholder-delimited pattern is rewritten to include the
        // thought's folder path, with backslashes turned into forward slashes.
        notes = ((Brain)_brain).GetNotes(thoughtId, NoteContent.NoteKind.Markdown, out string notesPath, out DateTime modified, true);
        notes = notes.Replace(DecodeString("áë", "N\u0004¬½þ¹¬\u001E") + NoteTokens.Placeholders.Begin + DecodeString("^", "\u008Ep\u0016\\Ê,Ç!w)") + NoteTokens.Placeholders.End + DecodeString("Å", "|öñ\u0085\tÐ¼Éì"),
                              DecodeString("è\u0094¥£½½åÉÂ", "") + _brain.GetThoughtFolder(thoughtId).Replace('\\', '/') + DecodeString("Ã", "h¹M}\u008E£") + NoteTokens.Placeholders.Begin + DecodeString("\u008F", "") + NoteTokens.Placeholders.End + DecodeString("\u0086", "\n\u00AD\u0018Ù"));
        // Whitespace-only notes are skipped. Otherwise a fixed terminator string is appended if
        // the notes don't already end with it.
        if (!string.IsNullOrWhiteSpace(notes)) {
          markdown.Append(notes);
          if (!notes.EndsWith(DecodeString("P", ""))) {
            markdown.Append(DecodeString("\u0013", "©Qã:ï\u000B@;´\u008A!¡\u0098x"));
          }
          isEmpty = false;
        }
        #endregion
        #region "Images"
        // One HtmlExporter is reused across thoughts. Each thought is added, its images are
        // collected asynchronously, and their markdown is appended after the notes.
        if (App.Settings.ExportIncludeImages) {
          imageExporter.AddThought(thoughtId, NoteContent.NoteKind.Markdown, false);
          await imageExporter.Images.CollectAsync(thoughtId, NoteContent.NoteKind.Markdown, false, false);
          string imagesMarkdown = imageExporter.Images.ToMarkdown();
          markdown.Append(imagesMarkdown);
        }
        #endregion
        if (separatePages) {
          Editor.SetMarkdown(pageId, markdown.ToString());
        }
        index++;
      }
      // In combined mode the whole builder becomes the single document once all thoughts are
      // processed.
      if (!separatePages) {
        Editor.SetMarkdown(Editor.DocumentId, markdown.ToString());
      }
    }
    private void OnShown(object sender, EventArgs args) {
    }
    /// <summary>
    /// Picks an extension and filter name for the format, suggests a file name, and shows the save
    /// dialog. A locked existing file gets a message instead of an export. The dialog closes in
    /// either case, and ExportAsync is started without being awaited.
    /// </summary>
    private void OnSaveClicked() {
      string extension = null;
      string filterName = null;
      object selectedFormat = _formatList.SelectedItem;
      if (selectedFormat is ExportFormat) {
        switch ((ExportFormat)selectedFormat) {
          case ExportFormat.Pdf:
            extension = DecodeString("\u008CÙÔÑ", "¦X\u000B\u0098O");
            filterName = DecodeString("\u0008\u001B M2\u0012îì", "Ü>xÄS£Á\u0011\u0018a2û\nH");
            break;
          case ExportFormat.Html:
            extension = DecodeString("\u000EOZXP", "");
            filterName = DecodeString("", "");
            break;
          case ExportFormat.Markdown:
            extension = DecodeString(">zz", "Ä\u0080\u00964.");
            filterName = DecodeString("W@ZDRR3%r\u001F\t\u000B\u000B", "\u0088?{Öi");
            break;
          case ExportFormat.Text:
            extension = DecodeString("ºïÚÝ", "7\u0097ÛéöKWîö½\r\\Æ:");
            filterName = DecodeString("", "Ç_@á\u0095\u0005¦¼â");
            break;
        }
      }
      SaveFileDialog dialog = new SaveFileDialog(Localizer.GetText(DecodeString("$\u0010\u001F\u0019\u000FðÏûøÌÈÉ\u009Bï¦¦´»«\u00A0\u0084\u0098\u009EGcptpAy]O.,", ""), 0, false));
      string fileName = Localizer.GetText(DecodeString("ÿ«¨¼¸¹Ë¯\u0081\u009Fc}uSqFY^_/<a\u00033\u0010\u0002\u0006\u0015åã", ""), 0, false);
      // The suggested name is the thought's name only when exactly one thought is exported;
      // otherwise a localized default is used.
      if (_thoughtIds.Count == 1) {
        fileName = ((Brain)_brain).GetThoughtEntry(_thoughtIds[0]).Thought.Name;
      }
      dialog.InitialFileName = fileName + extension;
      // The filter pattern is a fixed prefix followed by the extension.
      FileDialogFilter filter = new FileDialogFilter(filterName, new string[] { DecodeString("ð", "÷åÖ&J\u0080ì") + extension });
      dialog.Filters.Add(filter);
      dialog.ActiveFilter = filter;
      if (dialog.Run(MainWindow.Instance)) {
        string path = dialog.FileName;
        // Appends the extension if the chosen path lacks it, compared case-insensitively.
        if (!path.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase)) {
          path += extension;
        }
        // An existing file that is not unlocked is reported with its path and is not exported.
        if (System.IO.File.Exists(path) && Utility.GetFileLockState(path) != FileLockState.Unlocked) {
          App.Notifications.ShowMessage(Localizer.GetText(DecodeString("", "Qù2I¾\u0002Âæ²õ"), 0, false), Localizer.GetText(DecodeString("ÏüôÕÍÁÂë\u00AD®¥÷¦\u008E\u0082\u0090°khy|D", "\u0094\u009CùaÙ%"), new string[] { path }));
        } else {
          string title = System.IO.Path.GetFileNameWithoutExtension(path);
          ExportAsync(_formatList.SelectedItem, path, title);
        }
        Close();
      }
    }
    /// <summary>
    /// Optionally rewrites links in the document editor to thought names, reports any that failed,
    /// then dispatches to the per-format writer. Link replacement changes only the document editor;
    /// Markdown and Text exports read the text view.
    /// </summary>
    private async Task ExportAsync(object format, string path, string title) {
      int failedLinks = 0;
      int replacedLinks = 0;
      #region "Replace links with thought names"
      if (App.Settings.ExportReplaceLinks) {
        string markdown = Editor.GetMarkdown(Editor.DocumentId);
        // Rebuilds the markdown around each match. For a match at index 5 with length 10, the text
        // before index 5 is copied, the link is the 8 characters from index 6, and copying resumes
        // at 15.
        MatchCollection matches = MarkdownHelper.LinkRegex.Matches(markdown);
        if (matches.Count > 0) {
          StringBuilder result = new StringBuilder();
          int position = 0;
          foreach (Match match in matches) {
            result.Append(markdown.Substring(position, match.Index - position));
            string link = markdown.Substring(match.Index + 1, match.Length - 2);
            // A link without a brain id is taken to point into the current brain.
            Utility.ParseBelleRen(link, out Guid brainId, out Guid thoughtId);
            if (brainId == default(Guid)) {
              brainId = ((Brain)_brain).Id;
            }
            string linkText = link;
            // The name is looked up in any brain. On failure the raw link text is kept and
            // failedLinks grows; replacedLinks counts every match either way.
            Result<string> nameResult = await ((Brain)_brain).Services.Thoughts.GetThoughtNameAsync(brainId, thoughtId, NameLookupMode.AnyBrain);
            if (nameResult.IsSuccess() && nameResult.Item != null) {
              linkText = nameResult.Item;
            } else {
              failedLinks++;
            }
            result.Append(DecodeString("G", "¿Û¼\u0017üñ0\u0085Gä") + linkText + DecodeString("\u0007", "ØpîõI¹[æ"));
            position = match.Index + match.Length;
            replacedLinks++;
          }
          result.Append(markdown.Substring(position));
          Editor.SetMarkdown(Editor.DocumentId, result.ToString());
        }
      }
      #endregion
      // A single message reports the number of links whose names could not be found, passing the
      // count formatted two ways.
      if (failedLinks > 0) {
        App.Notifications.ShowMessage(Localizer.GetText(DecodeString("\u008A¼½\u008F\u0085\u0096ÖCukthFn^[J+(:/L/\u0011\u001E\u0012àèÇõæÍÛâÕ«¾µ±\u0094°\u008B\u0097©vga", "¸,úîë²\n"), 0, false),
                                      Localizer.GetText(DecodeString("8êëý÷ø\u0088îÆÞ£½µ\u0093±\u0086\u0099\u009E\u009Fl}>Q\u007FL@V^\u0015'\u00083)0\u0003\u001D\u000CçïúÂùÁÿÃÔÌ", "\u0080TbE\u0004Ù{;"), 1, new string[] { failedLinks.ToString(DecodeString("\u0003d", "X\u0015.±°ü©")), failedLinks.ToString(DecodeString("J;", "Ã/AÏÂõW")) }));
      }
      #region "Save"
      // Format values other than ExportFormat are ignored, so nothing is written for them.
      if (format is ExportFormat) {
        switch ((ExportFormat)format) {
          case ExportFormat.Pdf:
            ExportPdf(title, path);
            break;
          case ExportFormat.Html:
            ExportHtml(title, path);
            break;
          case ExportFormat.Markdown:
            ExportMarkdown(title, path);
            break;
          case ExportFormat.Text:
            ExportText(title, path);
            break;
        }
      }
      #endregion
    }
    #endregion
    #region "Export Functions"
    /// <summary>
    /// Creates the exporter from the document editor and copies its page settings and theme choice.
    /// Progress is reported through a background operation; when export completes, the operation is
    /// marked done and the PDF is opened.
    /// </summary>
    internal void ExportPdf(string title, string path) {
      PdfExporter exporter = PdfExporter.Create(Editor);
      exporter.PageSettings = _documentView.View.PageSettings;
      exporter.ApplyTheme(_theme, App.Settings.ExportUseTheme);
      BackgroundOperation operation = BackgroundOperation.Create(Localizer.GetText(DecodeString("iAAY0\u000F51+\t\u001FZ>úùÿåêÌÂÔê¥®", "¯Yæ7\u0012\u00A0\u008B£A@"), 0, false), ((Brain)_brain).Name, BackgroundOperation.OperationState.Running, OperationPriority.Normal);
      App.Notifications.ReportProgress(operation);
      PageSize pageSize = PageSizes.Find(App.Settings.ExportPageSize, App.Settings.ExportLandscape);
      // Progress arrives as a fraction, so 0.42 becomes 42 percent. Each callback also writes the
      // page number and percent to the console.
      exporter.Export(path, title, PdfOptions.Standard, pageSize, _documentView.View.Zoom, App.Settings.ExportPdfOutline, (int page, float progress) => {
        operation.Percent = (int)(progress * 100f);
        App.Notifications.ReportProgress(operation);
        Console.WriteLine(string.Concat(new string[] { DecodeString("ÐÃÈµùÛÚÞÊË£©ô", "m\u0090\u009Bæe`Vã+"), $"{page}", DecodeString("ç¾´»\u0086\u0099ÑÐ", ""), (progress * 100f).ToString(DecodeString("\u0016n", "\u0098j\u00AD§O«i\u0093\u0003ÖcQÒw")), DecodeString("Yª", "ïué-¸=¥u") }));
      }, () => {
        operation.State = BackgroundOperation.OperationState.Completed;
        App.Notifications.ReportProgress(operation);
        Shell.OpenFile(path);
      });
    }
    /// <summary>
    /// Builds export items for every thought with all of its images, and collects images and
    /// stylesheet files into the output file's folder. It saves the HTML from the document editor,
    /// then opens the file as a URL made of a fixed prefix and the path.
    /// </summary>
    internal void ExportHtml(string title, string path) {
      string folder = System.IO.Path.GetDirectoryName(path);
      List<ExportItem> items = new List<ExportItem>();
      foreach (Guid thoughtId in _thoughtIds) {
        items.Add(new ExportItem(thoughtId, NoteContent.NoteKind.Markdown, ExportImageScope.All));
      }
      Dictionary<string, string> images = HtmlExporter.CollectImages(_brain, false, _documentView.View.Editor, items, folder);
      Dictionary<string, string> styles = HtmlExporter.CollectStyles(_documentView.View.Theme.Stylesheet, _brain, Editor, folder);
      Editor.SaveHtml(path, title, _documentView.View.Style, styles, images);
      Shell.OpenUrl(DecodeString("Úª¦´âðÉ", "") + path, true);
    }
    /// <summary>
    /// Writes the text preview's markdown as UTF-8 with a byte order mark and opens the file. This
    /// is the content UpdateFormatOptions last generated.
    /// </summary>
    internal void ExportMarkdown(string title, string path) {
      string markdown = _textView.View.Editor.GetMarkdown(_textView.View.Editor.DocumentId);
      System.IO.File.WriteAllText(path, markdown, new UTF8Encoding(true));
      Shell.OpenFile(path);
    }
    /// <summary>
    /// The text view already holds the stripped plain text from UpdateFormatOptions, so it is
    /// written unchanged as UTF-8 with a byte order mark.
    /// </summary>
    internal void ExportText(string title, string path) {
      string text = _textView.View.Editor.GetMarkdown(_textView.View.Editor.DocumentId);
      System.IO.File.WriteAllText(path, text, new UTF8Encoding(true));
      Shell.OpenFile(path);
    }
    #endregion
  }
}
