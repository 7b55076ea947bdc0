/*
 * Builds an export dialog that collects a set of thoughts into a read-only preview document and
 * writes it out as PDF, HTML, Markdown or plain text. BuildContent creates option widgets on the
 * left and two stacked preview views on the right. Each option writes straight into
 * AppServices.ExportSettings and usually triggers RefreshPreviewAsync, which rebuilds the
 * formatted preview from each thought's name, label, notes and properties. UpdateFormat picks
 * which preview and which option group is visible, and fills the text preview for Markdown and
 * plain text. OnExportClicked asks for a file and hands off to ExportAsync, which can first
 * replace link markup and then calls the exporter for the chosen format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using Ixlerio.Model;
using Ixlerio.Views;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Data;
using WelreLio.Data.Export;

namespace WelreLio.Export
{
	/// <summary>
	/// Dialog window whose state lives mostly in the shared export settings, so choices made here
	/// carry over to the next time it opens.
	/// </summary>
	public class ExportWindow : ButtonDialogWindow
	{
		private IReadOnlyList<Guid> _thoughtIds;
		private IBrain _brain;
		private IIxlerioWrapperView _previewView;
		private IIxlerioWrapperView _textPreviewView;
		private FrameBox _previewFrame;
		private FrameBox _textPreviewFrame;
		private Widget _previewWidget;
		private Widget _textPreviewWidget;
		private VBox _previewBox;
		private VBox _textPreviewBox;
		private ColorScheme _colorScheme;
		private ListBox _formatList;
		private ComboBox _fontCombo;
		private ComboBox _styleCombo;
		private CheckBox _includePropertiesCheckBox;
		/// <summary>
		/// Remembers the properties checkbox value while the box is forced off and disabled for
		/// Markdown and plain text, so it can be restored when a rich format is chosen again.
		/// </summary>
		private bool _includePropertiesState;
		/// <summary>
		/// Height given to whichever preview is showing; the hidden one gets 0, so only one preview
		/// takes up the column.
		/// </summary>
		private const int PreviewHeight = 600;
		private IconButton _zoomButton;
		private CheckBox _separatorCheckBox;
		private StyledLabel _zoomLabel;
		/// <summary>
		/// The formatted preview's document. RefreshPreviewAsync fills it, and PDF, HTML and link
		/// resolution read from it.
		/// </summary>
		private IxlerioDocument ActiveDocument {
			get { return _previewView.Wrapper.Document; }
		}
		private string _title = Localizer.GetText(Unscramble("\u0087£°´°\u0081Ã·\u0089fke}[INAV''$y\n\u000C\u0018\u001F\u001F", "¶mc<Ì\u0005ýÝ"), 0, false);
		/// <summary>
		/// Widgets shown only when PDF is the selected format; UpdateFormat toggles their
		/// visibility as a group.
		/// </summary>
		private System.Collections.Generic.List<Xwt.Widget> _pdfOnlyWidgets = new System.Collections.Generic.List<Xwt.Widget>();
		/// <summary>
		/// Widgets shown only when Markdown is the selected format.
		/// </summary>
		private System.Collections.Generic.List<Xwt.Widget> _markdownOnlyWidgets = new System.Collections.Generic.List<Xwt.Widget>();
		#pragma warning disable CS8618 // Non-nullable field must contain a non-null value when exiting constructor. Consider declaring as nullable.
		/// <summary>
		/// Stores the arguments before BuildContent runs, because building reads the thought count
		/// and the color scheme.
		/// </summary>
		public ExportWindow(IBrain brain, IReadOnlyList<Guid> thoughtIds, ColorScheme colorScheme)
		#pragma warning restore CS8618 // Non-nullable field must contain a non-null value when exiting constructor. Consider declaring as nullable.
		{
			_brain = brain;
			_thoughtIds = thoughtIds;
			_colorScheme = colorScheme;
			BuildContent();
		}

		/// <summary>
		/// Makes a fixed 24 by 24 icon button. The tooltip key is passed through the localizer, but
		/// the button's own label is left null.
		/// </summary>
		private static IconButton CreateIconButton(string icon, string tooltip)
		{
			var button = new IconButton(icon, (string)null);
			button.TooltipText = Localizer.GetText(tooltip, 0, false);
			button.WidthRequest = 24d;
			button.HeightRequest = 24d;
			return button;
		}

		/// <summary>
		/// Joins a localized prefix, a separator, the preview's current zoom percent and a suffix.
		/// It is read again after every zoom change to refresh the label.
		/// </summary>
		private string ZoomText { get {
			return Localizer.GetText(Unscramble("\u0098\u008A\u008B\u009D\u0097g)MgyB^T|P%89>\u000C\u001D^#\u001BýøÀóÛÍ", "༻ཀྀྉ՟ܶܝ"), 0, false) + Unscramble("l}", "?®ç\u0080\u001D]\u000CÜqØ³") + _previewView.Wrapper.ZoomPercent.ToString() + Unscramble("¾", "\u008C>oaÜ´");
		} }

		/// <summary>
		/// Looks up the preset from the saved font name and compact flag, then passes its single
		/// font to all four font slots of the formatted preview.
		/// </summary>
		private void ApplyFonts()
		{
			var fontPreset = FontPresets.GetPreset(AppServices.ExportSettings.FontName, AppServices.ExportSettings.CompactStyle);
			_previewView.Wrapper.SetFonts(fontPreset.Font, fontPreset.Font, fontPreset.Font, fontPreset.Font);
		}

		private void OnStyleChanged()
		{
			ApplyFonts();
		}

		/// <summary>
		/// Lays out an options column beside a preview column. Each checkbox is seeded from the
		/// export settings and writes back to them when toggled. Widgets that only matter for
		/// several thoughts are created only when more than one id was passed in. The method ends
		/// by calling UpdateFormat so the first preview and option visibility match the saved
		/// format.
		/// </summary>
		private void BuildContent()
		{
			Title = _title;
			var root = new HBox();
			Content = root;
			var optionsBox = new VBox();
			root.PackStart(optionsBox);
			var previewColumn = new VBox();
			previewColumn.Spacing = 0;
			root.PackStart(previewColumn);
			if (_thoughtIds.Count > 1)
			{
				var countLabel = new StyledLabel(Localizer.GetText(Unscramble("", "$s\u001Aù´\u0086"), 0, false));
				countLabel.MarginBottom = 20;
				optionsBox.PackStart(countLabel);
			}
			var contentHeading = new StyledLabel(Localizer.GetText(Unscramble("±\u0095eg}~\u000Ed\\P]7/\u00157<\u0013\0\u0011\u0015ö§ßçêÌÃÝÉ", "S.U\u001FÉU×\u0015ú"), 0, false));
			contentHeading.Font = contentHeading.Font.WithWeight(FontWeight.Bold);
			optionsBox.PackStart(contentHeading);
			CheckBox nameCheckBox = new StyledCheckBox(Localizer.GetText(Unscramble("", "ÅÌv\u008Ci:"), 0, false));
			optionsBox.PackStart(nameCheckBox);
			nameCheckBox.State = AppServices.ExportSettings.IncludeThoughtName ? CheckBoxState.On : CheckBoxState.Off;
			// Changing what goes into each thought's text rebuilds the preview from scratch.
			nameCheckBox.Toggled += (sender, args) =>
			{
				AppServices.ExportSettings.IncludeThoughtName = nameCheckBox.State == CheckBoxState.On;
				RefreshPreviewAsync();
			};
			CheckBox labelCheckBox = new StyledCheckBox(Localizer.GetText(Unscramble("{/,84\u0005G3\u0005\u001BäøöÞÎËÚÛØª¿ü\u008D\u0088\u0088\u009B\u0092\u0094pGs{EK]", "9\\=l@"), 0, false));
			optionsBox.PackStart(labelCheckBox);
			labelCheckBox.State = AppServices.ExportSettings.IncludeThoughtLabel ? CheckBoxState.On : CheckBoxState.Off;
			labelCheckBox.Toggled += (sender, args) =>
			{
				AppServices.ExportSettings.IncludeThoughtLabel = labelCheckBox.State == CheckBoxState.On;
				RefreshPreviewAsync();
			};
			_includePropertiesCheckBox = new StyledCheckBox(Localizer.GetText(Unscramble("|V'!;<L*\u0002\u0012\u001Fñé×õÂÝÂÓÓ°å\u009E°\u008E\u008C\u009D´\u0092`FwwTNA[O", ""), 0, false));
			optionsBox.PackStart(_includePropertiesCheckBox);
			_includePropertiesCheckBox.State = AppServices.ExportSettings.IncludeProperties ? CheckBoxState.On : CheckBoxState.Off;
			_includePropertiesCheckBox.Toggled += (sender, args) =>
			{
				AppServices.ExportSettings.IncludeProperties = _includePropertiesCheckBox.State == CheckBoxState.On;
				RefreshPreviewAsync();
			};
			if (_thoughtIds.Count > 1)
			{
				_separatorCheckBox = new StyledCheckBox(Localizer.GetText(Unscramble("_KH\\XYk\u000F!?\0\u001C\n2\u0012çþÿüÎÓ\u0080ýÓ±£«·±\u0092\u008C\u0098©vftk", "RÅ\u0019éÚþu\u009A»é"), 0, false));
				optionsBox.PackStart(_separatorCheckBox);
				_separatorCheckBox.State = AppServices.ExportSettings.InsertSeparators ? CheckBoxState.On : CheckBoxState.Off;
				_separatorCheckBox.Toggled += (sender, args) =>
				{
					AppServices.ExportSettings.InsertSeparators = _separatorCheckBox.State == CheckBoxState.On;
					RefreshPreviewAsync();
				};
			}
			CheckBox resolveLinksCheckBox = new StyledCheckBox(Localizer.GetText(Unscramble("[OLXT%g\u0013%;\u0004\u0018\u0016>îëúûøÊß\u009Cì³¢\u0099°¾·\u0082\u009E\u008Dgoz@NoY", ""), 0, false));
			optionsBox.PackStart(resolveLinksCheckBox);
			resolveLinksCheckBox.State = AppServices.ExportSettings.ResolveBelleRens ? CheckBoxState.On : CheckBoxState.Off;
			// No preview refresh here, because links are only resolved in ExportAsync at export
			// time.
			resolveLinksCheckBox.Toggled += (sender, args) =>
			{
				AppServices.ExportSettings.ResolveBelleRens = resolveLinksCheckBox.State == CheckBoxState.On;
			};
			CheckBox darkModeCheckBox = new StyledCheckBox(Localizer.GetText(Unscramble("\u0085¡®º²\u0083Å±\u008Bdi{sYKHGT%):{\u000B\u000B\u0003\u0005\u001D/çêñ", "ÖBAgiç$½n"), 0, false));
			optionsBox.PackStart(darkModeCheckBox);
			darkModeCheckBox.State = AppServices.ExportSettings.DarkMode ? CheckBoxState.On : CheckBoxState.Off;
			// Dark mode changes colors only, not content. Both previews get the scheme again, and
			// their backing boxes copy the new background so no edge shows the old color.
			darkModeCheckBox.Toggled += (sender, args) =>
			{
				AppServices.ExportSettings.DarkMode = darkModeCheckBox.State == CheckBoxState.On;
				_previewView.Wrapper.ApplyColorScheme(_colorScheme, AppServices.ExportSettings.DarkMode);
				_textPreviewView.Wrapper.ApplyColorScheme(_colorScheme, AppServices.ExportSettings.DarkMode);
				_previewBox.BackgroundColor = SkiaColors.ToXwtColor(_previewView.Wrapper.Colors.Background);
				_textPreviewBox.BackgroundColor = SkiaColors.ToXwtColor(_textPreviewView.Wrapper.Colors.Background);
			};
			if (_thoughtIds.Count > 1)
			{
				CheckBox singleDocumentCheckBox = new StyledCheckBox(Localizer.GetText(Unscramble("", "ý\u0005^XúÈ"), 0, false));
				optionsBox.PackStart(singleDocumentCheckBox);
				singleDocumentCheckBox.State = AppServices.ExportSettings.SingleDocument ? CheckBoxState.On : CheckBoxState.Off;
				singleDocumentCheckBox.Toggled += (sender, args) =>
				{
					AppServices.ExportSettings.SingleDocument = singleDocumentCheckBox.State == CheckBoxState.On;
					RefreshPreviewAsync();
				};
			}

			var formatHeading = new StyledLabel(Localizer.GetText(Unscramble("¾kh|xy\u000BoA_ <*\u00122\u0007\u001E\u001F\u001Cîó\u00A0ÓóÑÇÐÌ", "EZzà\u0088rûÊ"), 0, false));
			formatHeading.MarginTop = 20;
			formatHeading.Font = formatHeading.Font.WithWeight(FontWeight.Bold);
			optionsBox.PackStart(formatHeading);

			_formatList = new StyledListBox();
			_formatList.WidthRequest = 200;
			_formatList.HeightRequest = 80;
			if (!Platform.IsMac)
			{
				// Off macOS the list is 28 units taller (108 instead of 80).
				_formatList.HeightRequest = 80 + 28;
			}
			_formatList.Items.Add(Ixlerio.ExportFormat.Pdf, Localizer.GetText(Unscramble("", "6\u009DTêjô2"), 0, false));
			_formatList.Items.Add(Ixlerio.ExportFormat.Html, Localizer.GetText(Unscramble("", ""), 0, false));
			_formatList.Items.Add(Ixlerio.ExportFormat.Markdown, Localizer.GetText(Unscramble("¢\u0084\u0095\u0097lm?[mCL@^\u0006&3\"3\0\u0002\u0007TÌéýýùËÜÜ", ""), 0, false));
			_formatList.Items.Add(Ixlerio.ExportFormat.PlainText, Localizer.GetText(Unscramble("\u0098\u008A\u008B\u009D\u0097g)MgyB^T|P%89>\u000C\u001D^#\u001Býø", "7³\u0007ê!\u009AÞÅ7iÏ%M\u0098N%¡\u0019sä¾"), 0, false));

			// The saved format selects the initial item. The handler is attached afterwards, so
			// this first assignment does not go through OnFormatSelectionChanged.
			_formatList.SelectedItem = AppServices.ExportSettings.Format;
			_formatList.SelectionChanged += OnFormatSelectionChanged;

			optionsBox.PackStart(_formatList);

			var styleHeading = new StyledLabel(Localizer.GetText(Unscramble("", "\u000C`Ì½(æÐ"), 0, false));
			styleHeading.MarginTop = 30;
			styleHeading.Font = styleHeading.Font.WithWeight(FontWeight.Bold);
			optionsBox.PackStart(styleHeading);

			var fontRow = new HBox();
			Label fontLabel = new StyledLabel(Localizer.GetText(Unscramble("ÜöÇÁÛÜì\u0099¢²¸\u0080\u009E\u0096\u0094alc9NDKVi(2*", "\u0008~¬eY"), 0, false) + Unscramble("F", "x÷JÁÕjR"));
			fontRow.PackStart(fontLabel);
			_fontCombo = new StyledComboBox();
			foreach (var fontName in FontPresets.All.Select(preset => preset.Name))
			{
				_fontCombo.Items.Add(fontName);
			}
			_fontCombo.SelectedItem = AppServices.ExportSettings.FontName;
			// Font and style changes only reapply fonts to the formatted preview; the content
			// stays as it is.
			_fontCombo.SelectionChanged += (sender, args) =>
			{
				AppServices.ExportSettings.FontName = _fontCombo.SelectedText;
				OnStyleChanged();
			};
			fontRow.PackStart(_fontCombo);
			optionsBox.PackStart(fontRow);

			var styleRow = new HBox();
			Label styleLabel = new StyledLabel(Localizer.GetText(Unscramble("¤\u008E\u008F\u0099\u0093c%BkEAKGY-)4+q6\u000C\u0013\u001EÍûùòðÑÍÇÓ®¦", ""), 0, false) + Unscramble("Ñ", "ëBðÌÄ¾ó"));
			styleRow.PackStart(styleLabel);
			_styleCombo = new StyledComboBox();
			_styleCombo.Items.Add(Localizer.GetText(Unscramble("´\u009E\u009Fjbs5r[UQ[7)=9\u0004\u001BA&\u0012öÿàøÉÓ", "!£ÜO¸\u0008Bäª{\u009By\"O\u0091¢"), 0, false));
			_styleCombo.Items.Add(Localizer.GetText(Unscramble("I}zNFW\u0019n7)5?\u0013\r\u0001\u0015\u0018÷¥ÞøÎÃÝÖÝ³¯", "Ë\u0001[ä³(ÌI\u0099"), 0, false));
			_styleCombo.SelectedItem = AppServices.ExportSettings.CompactStyle ? Localizer.GetText(Unscramble("", "ØÃ\u0092¬J\u0001úæ½\u0099¸Y\"¯CNÑ>"), 0, false) : Localizer.GetText(Unscramble("", ""), 0, false);
			_styleCombo.SelectionChanged += (sender, args) =>
			{
				// Compact mode is set by comparing the selected text with a localized string, so
				// the items and this comparison must use the same localized text.
				AppServices.ExportSettings.CompactStyle = _styleCombo.SelectedText == Localizer.GetText(Unscramble("±\u0095eg}~\u000Ew\\PZ&846<\u0003\u001EZ7ãçôäýÄÜÖ", ""), 0, false);
				OnStyleChanged();
			};
			styleRow.PackStart(_styleCombo);
			optionsBox.PackStart(styleRow);

			var zoomRow = new HBox();
			_zoomLabel = new StyledLabel("");
			// The button opens ZoomSliderPopup; the menu indicator marks it as opening a popup.
			_zoomButton = CreateIconButton(Unscramble("", "ùþËQo"), Unscramble("æÀÑÛÑ¢â\u0090¨\u0084\u0089\u009B\u0093¹jofwDF[\u0018i!3&\n\t\u001D\u000B", "\u0010\u0003DKô"));
			_zoomButton.ShowMenuIndicator = true;
			_zoomButton.Activated += OnZoomButtonActivated;
			zoomRow.PackStart(_zoomLabel);
			zoomRow.PackStart(_zoomButton);
			optionsBox.PackStart(zoomRow);

			_pdfOnlyWidgets.Add(styleHeading);
			_pdfOnlyWidgets.Add(fontRow);
			_pdfOnlyWidgets.Add(styleRow);
			_pdfOnlyWidgets.Add(zoomRow);

			if (_thoughtIds.Count > 1)
			{
				// Only added with several thoughts; it is kept in the PDF-only group, so it hides
				// with the other PDF options.
				CheckBox pageBreakCheckBox = new StyledCheckBox(Localizer.GetText(Unscramble("\\vGA[\\l\n\"2?\u0011\t7\u0015âýâóóÐ\u0085âØ§¢\u008C§¹\u0082\u0081\u0082", ")Y\u008D\u0008"), 0, false));
				optionsBox.PackStart(pageBreakCheckBox);
				_pdfOnlyWidgets.Add(pageBreakCheckBox);
				pageBreakCheckBox.State = AppServices.ExportSettings.PageBreakBetweenThoughts ? CheckBoxState.On : CheckBoxState.Off;
				pageBreakCheckBox.Toggled += (sender, args) =>
				{
					AppServices.ExportSettings.PageBreakBetweenThoughts = pageBreakCheckBox.State == CheckBoxState.On;
					// A page break replaces the separator line, so the separator checkbox is
					// disabled while page breaks are on. Both checkboxes exist only in this
					// multi-thought branch.
					_separatorCheckBox.Sensitive = !AppServices.ExportSettings.PageBreakBetweenThoughts;
					RefreshPreviewAsync();
				};
			}
			CheckBox pageNumbersCheckBox = new StyledCheckBox(Localizer.GetText(Unscramble("", "a?\u0017Å¡¬ ö\u0006s\u001DEK"), 0, false));
			optionsBox.PackStart(pageNumbersCheckBox);
			_pdfOnlyWidgets.Add(pageNumbersCheckBox);
			pageNumbersCheckBox.State = AppServices.ExportSettings.ShowPageNumbers ? CheckBoxState.On : CheckBoxState.Off;
			// Page numbers affect only the PDF exporter, so no preview refresh is needed.
			pageNumbersCheckBox.Toggled += (sender, args) =>
			{
				AppServices.ExportSettings.ShowPageNumbers = pageNumbersCheckBox.State == CheckBoxState.On;
			};

			var markdownHeading = new StyledLabel(Localizer.GetText(Unscramble("]IFBZ[m\t#=>\u0012\u00080\u0014áüýòðÑ\u0082þÛ³£«¹ª\u008A¤\u0082\u008Dhgae", "10\u00861ï\u001E"), 0, false));
			markdownHeading.MarginTop = 30;
			markdownHeading.Font = markdownHeading.Font.WithWeight(FontWeight.Bold);
			optionsBox.PackStart(markdownHeading);

			CheckBox frontMatterCheckBox = new StyledCheckBox(Localizer.GetText(Unscramble("O{xLHI\u001B\u007F1/0,:\"\u0002\u0017\u000Eïìþã°æÃÝÌ¤º»\u0082²§\u0084\u009F\u0094nfBwoO", ""), 0, false));
			optionsBox.PackStart(frontMatterCheckBox);
			frontMatterCheckBox.State = AppServices.ExportSettings.MarkdownFrontMatter ? CheckBoxState.On : CheckBoxState.Off;
			frontMatterCheckBox.Toggled += (sender, args) =>
			{
				AppServices.ExportSettings.MarkdownFrontMatter = frontMatterCheckBox.State == CheckBoxState.On;
				// Front matter changes the Markdown text preview, which UpdateFormat rebuilds.
				UpdateFormat();
			};
			_markdownOnlyWidgets.Add(markdownHeading);
			_markdownOnlyWidgets.Add(frontMatterCheckBox);

			// Formatted, read-only preview with spell check off and the saved zoom; this is the
			// view the PDF and HTML export paths read from.
			_previewWidget = AppServices.Views.CreateWrapperView(Ixlerio.ViewKind.Standard, true, out _previewView);
			_previewView.Wrapper.ApplyColorScheme(_colorScheme, AppServices.ExportSettings.DarkMode);
			_previewView.Wrapper.Document.DisplayMode = DisplayMode.Formatted;
			_previewView.Wrapper.Document.ReadOnly = true;
			_previewView.Wrapper.IsPreview = true;
			_previewView.Wrapper.SpellCheckEnabled = false;
			_previewView.Wrapper.ZoomPercent = AppServices.ExportSettings.ZoomPercent;

			// Width is a 600-unit page plus 12 plus a page margin on each side.
			var previewWidth = 600 + 12 + 2 * ViewMetrics.PageMargin;
			_previewWidget.WidthRequest = previewWidth;
			_previewWidget.HeightRequest = PreviewHeight;
			ApplyFonts();

			_previewBox = new Xwt.VBox();
			_previewBox.BackgroundColor = SkiaColors.ToXwtColor(_previewView.Wrapper.Colors.Background);
			_previewBox.PackStart(_previewWidget);
			_previewFrame = new FrameBox(_previewBox) { BorderWidth = 1, BorderColor = Palette.Border };
			previewColumn.PackStart(_previewFrame, true, true);

			_zoomLabel.Text = ZoomText;

			// Second wrapper shows raw text (Markdown or plain text) with word wrap at a fixed 80%
			// zoom. It is stacked under the formatted preview, and UpdateFormat shows only one of
			// the two.
			_textPreviewWidget = AppServices.Views.CreateWrapperView(Ixlerio.ViewKind.Standard, true, out _textPreviewView);
			_textPreviewView.Wrapper.ApplyColorScheme(_colorScheme, AppServices.ExportSettings.DarkMode);
			_textPreviewView.Wrapper.Document.DisplayMode = DisplayMode.PlainText;
			_textPreviewView.Wrapper.Document.ReadOnly = true;
			_textPreviewView.Wrapper.IsPreview = true;
			_textPreviewView.Wrapper.SpellCheckEnabled = false;
			_textPreviewView.Wrapper.WordWrap = true;
			_textPreviewView.Wrapper.ZoomPercent = 80;
			_textPreviewWidget.WidthRequest = previewWidth;
			_textPreviewWidget.HeightRequest = PreviewHeight;

			_textPreviewBox = new Xwt.VBox();
			_textPreviewBox.BackgroundColor = SkiaColors.ToXwtColor(_textPreviewView.Wrapper.Colors.Background);
			_textPreviewBox.PackStart(_textPreviewWidget);
			_textPreviewFrame = new FrameBox(_textPreviewBox) { BorderWidth = 1, BorderColor = Palette.Border };
			previewColumn.PackStart(_textPreviewFrame, true, true);

			AddActionButton(Localizer.GetText(Unscramble("&\u001E\u0006\rïé\u00A0ÆýÕÏ", "ï\u000F\u0008]§¼º°é"), 0, false),
				OnExportClicked);
			AddCancelButton(Localizer.GetText(Unscramble("", "1ëMòÕ±\u008Eé"), 0, false),
				new System.Action(() =>
				{
					Close();
				}));

			UpdateFormat();
			// OnShown is attached here; its body is empty.
			Shown += OnShown;
		}

		/// <summary>
		/// Saves the new format to the settings before UpdateFormat reads it back through
		/// SelectedFormat.
		/// </summary>
		private void OnFormatSelectionChanged(object sender, System.EventArgs args)
		{
			AppServices.ExportSettings.Format = (Ixlerio.ExportFormat)_formatList.SelectedItem;
			UpdateFormat();
		}

		private Ixlerio.ExportFormat SelectedFormat { get { return (Ixlerio.ExportFormat)_formatList.SelectedItem; } }

		/// <summary>
		/// Rebuilds the preview for the current format and switches the visible preview and option
		/// groups. For Markdown and plain text, the text preview is derived from the root section
		/// of the formatted document.
		/// </summary>
		private void UpdateFormat()
		{
			if (SelectedFormat == Ixlerio.ExportFormat.Markdown || SelectedFormat == Ixlerio.ExportFormat.PlainText)
			{
				// Sensitive works as a flag, so repeated calls do not overwrite the saved state.
				// Example: with the box On under PDF, switching to Markdown saves true, turns it
				// Off and disables it. A later switch to plain text leaves the saved true alone,
				// and going back to HTML restores On.
				if (_includePropertiesCheckBox.Sensitive)
				{
					_includePropertiesState = _includePropertiesCheckBox.State == CheckBoxState.On;
					_includePropertiesCheckBox.State = CheckBoxState.Off;
					_includePropertiesCheckBox.Sensitive = false;
				}
			}
			else
			{
				if (!_includePropertiesCheckBox.Sensitive)
				{
					_includePropertiesCheckBox.Sensitive = true;
					_includePropertiesCheckBox.State = _includePropertiesState ? CheckBoxState.On : CheckBoxState.Off;
				}
			}
			var showPdfOptions = false;
			var showMarkdownOptions = false;
			var showTextPreview = false;
			// Without IncludeProperties the refresh has no await, so it runs to the end before
			// returning and the switch below reads the rebuilt document.
			RefreshPreviewAsync();
			switch (SelectedFormat)
			{
				case Ixlerio.ExportFormat.Pdf:
					showPdfOptions = true;
					break;
				case Ixlerio.ExportFormat.Markdown:
					showMarkdownOptions = true;
					string markdown;
					if (AppServices.ExportSettings.MarkdownFrontMatter)
					{
						// With front matter, the root section is exported as separate body and
						// front-matter parts, and the two are joined with no extra values.
						ActiveDocument.ExportMarkdown(ActiveDocument.RootSectionId, false, out MarkdownPart body, out MarkdownPart frontMatter);
						markdown = ActiveDocument.CombineMarkdown(body.Text, frontMatter.Text, (Dictionary<string, string>)null);
					}
					else
					{
						markdown = ActiveDocument.GetSectionText(ActiveDocument.RootSectionId);
					}
					SetTextPreview(markdown);
					showTextPreview = true;
					break;
				case Ixlerio.ExportFormat.PlainText:
					{
						// Plain text is the root section's Markdown converted to plain text and
						// then tidied.
						var text = ActiveDocument.GetSectionText(ActiveDocument.RootSectionId);
						text = MarkdownText.ToPlainText(text);
						text = Ixlerio.TextCleanup.Tidy(text, true, false);
						SetTextPreview(text);
						showTextPreview = true;
						break;
					}
			}
			// The hidden preview also drops its height and border, so the visible one fills the
			// frame alone.
			if (showTextPreview)
			{
				_previewWidget.HeightRequest = 0;
				_textPreviewWidget.HeightRequest = PreviewHeight;

				_previewFrame.BorderWidth = 0;
				_textPreviewFrame.BorderWidth = 1;
			}
			else
			{
				_previewWidget.HeightRequest = PreviewHeight;
				_textPreviewWidget.HeightRequest = 0;

				_previewFrame.BorderWidth = 1;
				_textPreviewFrame.BorderWidth = 0;
			}
			_textPreviewWidget.Visible = showTextPreview;
			_previewWidget.Visible = !showTextPreview;
			foreach (var item in _pdfOnlyWidgets)
			{
				item.Visible = showPdfOptions;
			}
			foreach (var item in _markdownOnlyWidgets)
			{
				item.Visible = showMarkdownOptions;
			}
		}

		/// <summary>
		/// Replaces the whole root section of the text preview; the Markdown and plain-text
		/// exporters write exactly this text.
		/// </summary>
		private void SetTextPreview(string text)
		{
			_textPreviewView.Wrapper.Document.SetSectionText(_textPreviewView.Wrapper.Document.RootSectionId, text);
		}

		private void OnZoomButtonActivated(object sender, System.EventArgs args)
		{
			// The slider works on an offset scale: a zoom of 100 opens it at 0.5, and a returned
			// value of 0.5 maps back to (0.5 + 0.5) × 100 = 100. Results above 140 are capped, so
			// a value of 1.0 (150) gives 140. Each change updates the preview, the saved setting
			// and the label.
			var popup = new ZoomSliderPopup(_zoomButton, _previewView.Wrapper.ZoomPercent * 0.01 - 0.5, (double value) =>
			{
				var zoom = (int)((value + 0.5) * 100);
				if (zoom > 140) zoom = 140;
				_previewView.Wrapper.ZoomPercent = zoom;
				AppServices.ExportSettings.ZoomPercent = zoom;
				_zoomLabel.Text = ZoomText;
				OnStyleChanged();
			});

			// Places the popup just below the button by adding the button's height to its screen
			// position.
			var location = AppServices.Views.GetScreenLocation(_zoomButton);
			location.Y = location.Y + _zoomButton.ScreenBounds.Height;
			popup.Location = location;
			popup.Show();
		}

		/// <summary>
		/// Clears the formatted document and refills it from each thought in order. PDF and HTML
		/// without the single-document option get one section per thought: the first thought reuses
		/// the root section and the others get new sections. Every other case collects all text in
		/// one builder and writes it to the root at the end.
		/// </summary>
		private async Task RefreshPreviewAsync()
		{
			ActiveDocument.Clear();

			_previewView.Wrapper.Refresh();

			// The text between thoughts is a page break when page breaks are on, and otherwise a
			// fixed separator string.
			var separator = AppServices.ExportSettings.PageBreakBetweenThoughts ? MarkdownText.PageBreak : Unscramble("eb{", "ó¡\u008C&\u000BÊ¶ý\u0083");

			var separateSections = !AppServices.ExportSettings.SingleDocument && (SelectedFormat == Ixlerio.ExportFormat.Pdf || SelectedFormat == Ixlerio.ExportFormat.Html);

			var isEmpty = true;
			var builder = new System.Text.StringBuilder();
			var index = 0;

			ThoughtEditorController controller = null;
			// The properties controller is only created when properties are included; the loop
			// only uses it under the same setting.
			if (AppServices.ExportSettings.IncludeProperties)
			{
				controller = new ThoughtEditorController(_brain, null, DisplayMode.Formatted, Ixlerio.ViewKind.Standard, false, false, false);
			}

			foreach (var thoughtId in _thoughtIds)
			{
				var sectionId = Guid.Empty;
				if (separateSections)
				{
					// The first thought reuses the root section, so a cleared document never keeps
					// an empty leading section.
					if (index == 0)
					{
						sectionId = ActiveDocument.RootSectionId;
					}
					else
					{
						sectionId = ActiveDocument.AddSection(0, null);
					}
					builder.Clear();
				}

				// A separator goes before a thought only if the previous thought added a name,
				// label or notes. Clearing the builder above does not reset isEmpty, so in
				// per-section mode the separator starts the next section instead.
				if (!isEmpty)
				{
					if (AppServices.ExportSettings.InsertSeparators || AppServices.ExportSettings.PageBreakBetweenThoughts)
					{
						builder.Append(Unscramble("l", "\u009F{®\u009CÅü¤×\\") + separator + Unscramble("\u001A\u001D", "Þ®ö\u008BÒ4txj®wìæ\u0098\u0018"));
					}
				}
				isEmpty = true;

				if (AppServices.ExportSettings.IncludeThoughtName)
				{
					var thought = ((Brain)_brain).GetThoughtInfo(thoughtId).Thought;
					if (thought is not null)
					{
						builder.Append(Unscramble("ÿÃ", "ö\u0003£?;|") + MarkdownText.EscapeText(thought.Name, false) + Unscramble("£", ""));
						isEmpty = false;
					}
				}
				if (AppServices.ExportSettings.IncludeThoughtLabel)
				{
					var thought = ((Brain)_brain).GetThoughtInfo(thoughtId).Thought;
					if (thought.Label != null)
					{
						builder.Append(Unscramble("×Ø *", "") + MarkdownText.EscapeText(thought.Label, false) + Unscramble("x", "\u000B\u0083}f8"));
						isEmpty = false;
					}
				}

				// Notes are read with the same file-path token pattern replaced, so that
				// references point into this thought's folder. Backslashes in the folder path are
				// turned into forward slashes.
				var notes = ((Brain)_brain).GetNotes(thoughtId, SubNameType.Notes, out string _, out DateTime _, true);
				notes = notes
				.Replace(Unscramble("\u0008t", "y%ª\u000C\u000E") + WelreLio.Core.Constants.Paths.FolderToken + Unscramble("\u0002", "\u0016îàGhkV®ÀË") + WelreLio.Core.Constants.Paths.FileToken + Unscramble("w", "t_§Ü}"), Unscramble("dh!'99YE^", "oÉ½B$.Ô\u009D") + _brain.GetThoughtFolder(thoughtId).Replace('\\', '/') + Unscramble("ë", "") + WelreLio.Core.Constants.Paths.FolderToken + Unscramble("¶", "\tÞêÆî`\u0011Ä\u0012í") + WelreLio.Core.Constants.Paths.FileToken + Unscramble("\u008A", "Ïgî\u007Fe¢"))
				;
				if (!string.IsNullOrWhiteSpace(notes))
				{
					builder.Append(notes);
					// Notes that do not end with the expected terminator get one appended, so the
					// properties that follow start apart from them.
					if (!notes.EndsWith(Unscramble("\u0017", "à]\u0099EÏ\u0090 u")))
					{
						builder.Append(Unscramble("\"", ""));
					}
					isEmpty = false;
				}

				if (AppServices.ExportSettings.IncludeProperties)
				{
					controller.Load(thoughtId, SubNameType.Notes, false);
					// The properties load is the only await in the loop. When it is reached, the
					// rest of the refresh continues after the calling handler has already
					// returned.
					await controller.Properties.LoadAsync(thoughtId, SubNameType.Notes, false, false);
					var properties = controller.Properties.ToMarkdown();
					builder.Append(properties);
				}

				if (separateSections)
				{
					ActiveDocument.SetSectionText(sectionId, builder.ToString());
				}

				index++;
			}

			// Single-builder mode writes everything once, into the root section.
			if (!separateSections)
			{
				ActiveDocument.SetSectionText(ActiveDocument.RootSectionId, builder.ToString());
			}
		}

		private void OnShown(object sender, System.EventArgs args)
		{
		}

		/// <summary>
		/// Picks an extension and file filter for the selected format and proposes a default file
		/// name. When exactly one thought is exported, its name is used. The extension is appended
		/// if the chosen name lacks it, compared case-insensitively. An existing file that is not
		/// writable shows an error instead of exporting. The window closes in both cases, but stays
		/// open if the dialog is cancelled.
		/// </summary>
		private void OnExportClicked()
		{
			string extension = null;
			string filterName = null;
			switch (_formatList.SelectedItem)
			{
				case Ixlerio.ExportFormat.Pdf:
					extension = Unscramble("u\u0012\r\u0016", "\u0005°r3\u000E×Àú");
					filterName = Unscramble("", "§Ù\u009B\"");
					break;
				case Ixlerio.ExportFormat.Html:
					extension = Unscramble("Ómx~v", "CÅæ\u000E\u000F,");
					filterName = Unscramble("", "");
					break;
				case Ixlerio.ExportFormat.Markdown:
					extension = Unscramble("\u008CÄÔ", "ùn}¼ÌÎ\\\u0010zN");
					filterName = Unscramble("ÿØ²¬ªº«\u008DÊ·\u0091lb", "Ä¢¦¤öÇ\u00030«\u00A0A");
					break;
				case Ixlerio.ExportFormat.PlainText:
					extension = Unscramble("\u0095¶±¤", "³¤\u0014O^\u008DO¤");
					filterName = Unscramble("", "\"^ÚõæÒ¨`®_:");
					break;
			}
			var dialog = new Xwt.SaveFileDialog(Localizer.GetText(Unscramble("¦\u0092\u0081\u0097rsJ|}OEV\u0016l#!18\u0016/\u0019\u001B\u001BÁåòöÎÏûßÉ¨®", ""), 0, false));
			var defaultName = Localizer.GetText(Unscramble("\u000B?<\u0008\u0004\u0015WÃõëôèÆîÞÛÊ«¨º¯Ì¼\u009E\u0083\u0097raq\u007F", ""), 0, false);
			if (_thoughtIds.Count == 1)
			{
				defaultName = ((Brain)_brain).GetThoughtInfo(_thoughtIds[0]).Thought.Name;
			}
			dialog.InitialFileName = defaultName + extension;
			var filter = new Xwt.FileDialogFilter(filterName, new string[] { Unscramble("Y", "") + extension });
			dialog.Filters.Add(filter);
			dialog.ActiveFilter = filter;

			if (dialog.Run((WindowFrame)MainWindow.Current))
			{
				var fileName = dialog.FileName;
				if (!fileName.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase))
				{
					fileName += extension;
				}
				if (File.Exists(fileName) && FileHelper.GetAccessState(fileName) != FileAccessState.Writable)
				{
					AppServices.Notifications.ShowError(Localizer.GetText(Unscramble("", "\u000B\u0015qwOßj"), 0, false), Localizer.GetText(Unscramble("\u0086£½®\u0084\u0086\u009B\u00A0\u0094`{=\\HDJzR' 7=", "lÎÃÆÒÆ\u0004¬\u0093Á¯"), new string[] { fileName }));
				}
				else
				{
					var documentName = System.IO.Path.GetFileNameWithoutExtension(fileName);
					ExportAsync(_formatList.SelectedItem, fileName, documentName);
				}
				Close();
			}
		}

		/// <summary>
		/// When link resolution is on, each match in every section of the formatted document is
		/// replaced by the linked thought's full name. If the lookup fails, the raw link text is
		/// kept and counted as unresolved, and a single error then reports that count. The format
		/// is checked by type before dispatching to the matching exporter.
		/// </summary>
		private async System.Threading.Tasks.Task ExportAsync(object format, string path, string name)
		{
			var unresolvedCount = 0;
			var resolvedCount = 0;
			if (AppServices.ExportSettings.ResolveBelleRens)
			{
				foreach (var sectionId in ActiveDocument.SectionIds)
				{
					var sectionText = ActiveDocument.GetSectionText(sectionId);
					MatchCollection matches = MarkdownText.BelleRenRegex.Matches(sectionText);
					if (matches.Count > 0)
					{
						System.Text.StringBuilder resolvedText = new System.Text.StringBuilder();
						var position = 0;
						foreach (Match match in matches)
						{
							// Copies the text between the previous match and this one, then
							// removes one delimiter character from each end of the match. Example:
							// a match at index 10 with length 8 gives a 6-character link starting
							// at 11, and the next copy starts at 18.
							resolvedText.Append(sectionText.Substring(position, match.Index - position));
							var link = sectionText.Substring(match.Index + 1, match.Length - 2);
							FileHelper.ParseBelleRen(link, out Guid brainId, out Guid thoughtId);
							// A link without a brain id is looked up in the current brain.
							if (brainId == Guid.Empty)
							{
								brainId = ((Brain)_brain).CurrentBrainId;
							}
							string replacement = link;
							var result = await ((Brain)_brain).Services.ThoughtService.GetThoughtNameAsync(brainId, thoughtId, NameFormat.Full);
							if (((IResultState<Result<string>>)result).IsSuccess() && result.Item != null)
							{
								replacement = result.Item;
							}
							else
							{
								unresolvedCount++;
							}

							resolvedText.Append(Unscramble("t", "") + replacement + Unscramble("Ü", ""));
							position = match.Index + match.Length;
							resolvedCount++;
						}
						// The tail after the last match is appended, so text following the final
						// link is kept.
						resolvedText.Append(sectionText.Substring(position));
						ActiveDocument.SetSectionText(sectionId, resolvedText.ToString());
					}
				}
			}

			if (unresolvedCount > 0)
			{
				AppServices.Notifications.ShowError(Localizer.GetText(Unscramble("", ""), 0, false), Localizer.GetText(Unscramble("«\u009F\u009Cict4bZJWI!\u000F=:\u0015\n\u000B\u001B\u0008\u00ADÌðñóÃÉàÔ\u0085¬¤\u0083¶\u008A\u0099\u0094\u0092v^uuKW@@", "ý\u0001É'á\u001AMñw+"), 1, new string[] { unresolvedCount.ToString(Unscramble("ø\u008D", "ô°ä,\u009A#\u0097G")), unresolvedCount.ToString(Unscramble("pu", "çË¿Ê\u0012aó\u009AÎè")) }));
			}

			if (format is Ixlerio.ExportFormat)
			{
				switch ((Ixlerio.ExportFormat)format)
				{
					case Ixlerio.ExportFormat.Pdf:
						ExportPdf(name, path);
						break;
					case Ixlerio.ExportFormat.Html:
						ExportHtml(name, path);
						break;
					case Ixlerio.ExportFormat.Markdown:
						ExportMarkdown(name, path);
						break;
					case Ixlerio.ExportFormat.PlainText:
						ExportPlainText(name, path);
						break;
				}
			}
		}

		internal void ExportPdf(string name, string path)
		{
			// The PDF renderer takes the formatted preview's layout and color scheme, so the
			// output matches what the preview shows.
			var exporter = PdfExporter.Create(ActiveDocument);
			((DocumentRenderer)exporter).Layout = _previewView.Wrapper.Layout;
			((DocumentRenderer)exporter).ApplyColorScheme(_colorScheme, AppServices.ExportSettings.DarkMode);
			// Registers a running export task so progress can be shown while the exporter works.
			var task = BackgroundTask.Create(Localizer.GetText(Unscramble("", "ÜSË\u0083m\u008C"), 0, false), ((Brain)_brain).Id, BackgroundTask.TaskStatus.Running, TaskKind.Export);
			AppServices.Notifications.ReportTask(task);
			var fontPreset = FontPresets.GetPreset(AppServices.ExportSettings.FontName, AppServices.ExportSettings.CompactStyle);
			exporter.Export(path, name, PaperFormat.Standard, fontPreset, _previewView.Wrapper.ZoomPercent, AppServices.ExportSettings.ShowPageNumbers, (int page, float progress) =>
			{
				// Progress arrives between 0 and 1 and is turned into an integer percent, so 0.42
				// becomes 42.
				task.Percent = (int)(progress * 100f);
				AppServices.Notifications.ReportTask(task);
				Console.WriteLine(string.Concat(new string[] { Unscramble("", "\u0010\u0016NHO{Txvªg"), $"{page}", Unscramble("\u001F6,3>\u0011IX", ""), (progress * 100f).ToString(Unscramble("\u0084à", "\u0019|ZÚ")), Unscramble("ÉÚ", "") }));
			}, () =>
			{
				// On completion the task is marked done and the written file is opened.
				task.Status = BackgroundTask.TaskStatus.Completed;
				AppServices.Notifications.ReportTask(task);
				FileLauncher.Open(path);
			});
		}

		internal void ExportHtml(string name, string path)
		{
			// Attachments and styles are written into the folder of the target file before the
			// HTML itself is written, using every selected thought with all content parts.
			var directory = Path.GetDirectoryName(path);
			var targets = new List<ExtendedThoughtId>();
			foreach (var thoughtId in _thoughtIds)
			{
				targets.Add(new ExtendedThoughtId(thoughtId, SubNameType.Notes, ContentParts.All));
			}
			var attachments = ThoughtEditorController.ExportAttachments(_brain, false, _previewView.Wrapper.Document, targets, directory);
			var styles = ThoughtEditorController.ExportStyles(_previewView.Wrapper.Options.Theme, _brain, ActiveDocument, directory);

			ActiveDocument.ExportHtml(path, name, _previewView.Wrapper.Colors, styles, attachments);

			FileLauncher.OpenLink(Unscramble("\\($*lrK", "") + path, true);
		}

		internal void ExportMarkdown(string name, string path)
		{
			// Writes the text preview's root section as UTF-8 with a byte order mark, then opens
			// the file. Any link replacement done in ExportAsync changed only the formatted
			// document, not this text.
			var text = _textPreviewView.Wrapper.Document.GetSectionText(_textPreviewView.Wrapper.Document.RootSectionId);
			File.WriteAllText(path, text, new System.Text.UTF8Encoding(true));
			FileLauncher.Open(path);
		}

		internal void ExportPlainText(string name, string path)
		{
			// Same output path as Markdown: the tidied plain text already prepared in the text
			// preview is written as UTF-8 with a byte order mark.
			var text = _textPreviewView.Wrapper.Document.GetSectionText(_textPreviewView.Wrapper.Document.RootSectionId);
			File.WriteAllText(path, text, new System.Text.UTF8Encoding(true));
			FileLauncher.Open(path);
		}

		/// <summary>
		/// Reverses a per-character XOR. The seed is the sum of the key's first four characters
		/// truncated to a char, so the key needs at least four characters. Character i is XORed
		/// with (seed + 7i) mod 255. Example: a seed of 100 XORs index 0 with 100 and index 1 with
		/// 107. Applying the same key twice gives back the input.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
