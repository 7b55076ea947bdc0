/*
 * Builds a dialog that exports one or more notes to PDF, Word, Markdown or plain text and shows a
 * read-only preview of the result. Every option is read from and written back to App.Settings, and
 * most changes rebuild the preview through RefreshPreviewAsync. That method concatenates each
 * thought's title, label, note and optional attachment text into the rendered preview editor. For
 * Markdown and plain text, UpdateFormatOptions copies or converts the preview's text into a second
 * plain editor, shows it instead of the preview, and those exporters write that editor's text. On
 * export, a save dialog picks the path, ExportAsync can replace link markup in the preview's
 * sections with target names, and then one of the four format writers runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Markdown;
using Ixlerio.Views;
using WelreLio.Common;
using WelreLio.Common.Model;
using WelreLio.Common.Results;
using WelreLio.Data;
using WelreLio.Data.Export;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Dialogs
{
	public class ExportNotesDialog : DialogBase
	{
		/// <summary>
		/// Thoughts to export, in output order. Several options are added only when this holds more
		/// than one id.
		/// </summary>
		private IReadOnlyList<Guid> thoughtIds;

		private Brain brain;

		/// <summary>
		/// Rendered editor that holds the assembled export. The PDF and Word writers read from it.
		/// </summary>
		private IIxlerioWrapperView previewView;

		/// <summary>
		/// Plain-text editor that is shown in place of the preview for Markdown and plain text.
		/// Those two exporters write its contents.
		/// </summary>
		private IIxlerioWrapperView sourceView;

		private FrameBox previewFrame;

		private FrameBox sourceFrame;

		private Widget previewWidget;

		private Widget sourceWidget;

		private VBox previewBox;

		private VBox sourceBox;

		private EditorTheme theme;

		private ListBox formatList;

		private ComboBox styleCombo;

		private ComboBox colorModeCombo;

		private CheckBox includeAttachmentsCheck;

		/// <summary>
		/// State of the attachments checkbox before a text-only format disabled it, so it can be
		/// restored when a richer format is chosen again.
		/// </summary>
		private bool savedIncludeAttachments;

		private const int PreviewHeight = 600;

		private IconButton fontSizeButton;

		private CheckBox separatorCheck;

		private TextLabel fontSizeLabel;

		private MarkdownEditor PreviewEditor
		{
			get
			{
				return previewView.Wrapper.Editor;
			}
		}

		private string dialogTitle = Localizer.GetText(DecodeString("", "}Ó\u001Ar\u0093\u000B0tü"), 0, false);

		/// <summary>
		/// Widgets shown only when PDF is selected. UpdateFormatOptions toggles their visibility as
		/// a group.
		/// </summary>
		private List<Widget> pdfOptionWidgets = new List<Widget>();

		/// <summary>
		/// Widgets shown only when Markdown is selected.
		/// </summary>
		private List<Widget> markdownOptionWidgets = new List<Widget>();

		public ExportNotesDialog(Brain brain, IReadOnlyList<Guid> thoughtIds, EditorTheme theme)
		{
			// Fields must be set before BuildUi, because it reads thoughtIds.Count to decide which
			// options exist and passes theme to both editors.
			this.brain = brain;
			this.thoughtIds = thoughtIds;
			this.theme = theme;
			BuildUi();
		}

		private static IconButton CreateIconButton(string icon, string tooltip)
		{
			return new IconButton(icon, null)
			{
				TooltipText = Localizer.GetText(tooltip, 0, false),
				WidthRequest = 24.0,
				HeightRequest = 24.0
			};
		}

		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
		/// key characters. Because % binds tighter than ^, the modulo applies to the mask, not to
		/// the result. Example: with seed 300, the character at index 2 is XORed with (300 + 14) %
		/// 255 = 59. The text itself is never part of the mask.
		/// </summary>
		private static string DecodeString(string text, string key)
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
		/// Read-only label text for the font-size row. It combines a localized caption with the
		/// preview's current FontSizePercent, so it needs previewView to exist and must be
		/// refreshed after every size change.
		/// </summary>
		private string FontSizeText => Localizer.GetText(DecodeString("\u00AD\u0099\u0096\u0092ij:XPLQC[\u0001#0/\u000C\r\u0001\u0002SÐîêíóÎÔÐ", ""), 0, false) + DecodeString("äÅ", "T\u0085Ñ3á5\u009EÎwãèoÐ") + previewView.Wrapper.FontSizePercent.ToString() + DecodeString("+", "íJ\u008BJ«]<\n");

		/// <summary>
		/// Looks up the document style from the saved style name and the dark-mode flag. The same
		/// CSS is passed for all four ApplyCss slots.
		/// </summary>
		private void ApplyStyle()
		{
			DocumentStyle style = DocumentStyles.Get(App.Settings.ExportStyleName, App.Settings.ExportDarkStyle);
			previewView.Wrapper.ApplyCss(style.Css, style.Css, style.Css, style.Css);
		}

		private void OnStyleChanged()
		{
			ApplyStyle();
		}

		/// <summary>
		/// Builds the options column and the two preview panes. Each checkbox starts from its
		/// App.Settings value and writes back on toggle. Options that change the content also call
		/// RefreshPreviewAsync. Resolve links and print backgrounds only matter at export time, so
		/// they do not refresh the preview.
		/// </summary>
		private void BuildUi()
		{
			base.Title = dialogTitle;
			HBox root = new HBox();
			Content = root;
			VBox optionsBox = new VBox();
			root.PackStart(optionsBox);
			VBox previewsBox = new VBox
			{
				Spacing = 0.0
			};
			root.PackStart(previewsBox);
			// Intro text is shown only when several thoughts are exported.
			if (thoughtIds.Count > 1)
			{
				TextLabel introLabel = new TextLabel(Localizer.GetText(DecodeString("ÿ«¨¼¸¹Ë¯\u0081\u009Fc}uSqFY^_/<a\u001F3\u0017\u001F\0\u000CãóçúòÐ", ""), 0, false))
				{
					MarginBottom = 20.0
				};
				optionsBox.PackStart(introLabel);
			}
			TextLabel optionsHeader = new TextLabel(Localizer.GetText(DecodeString("ôÞß©£´ô¢\u009A\u008A\u0097\u0089`H|yTEJXIj\u0004\"-\t\u0008\0\u0006", "\u001Dúd4¿É\u008D"), 0, false));
			optionsHeader.Font = optionsHeader.Font.WithWeight(FontWeight.Bold);
			optionsBox.PackStart(optionsHeader);
			CheckBox includeTitleCheck = new TextCheckBox(Localizer.GetText(DecodeString("\\vGA[\\l\n\"2?\u0011\t7\u0015âýâóóÐ\u0085æÑ¯²©½¨·\u0083\u0085\u0094et", ""), 0, false));
			optionsBox.PackStart(includeTitleCheck);
			includeTitleCheck.State = (App.Settings.ExportIncludeTitle ? CheckBoxState.On : CheckBoxState.Off);
			includeTitleCheck.Toggled += delegate
			{
				App.Settings.ExportIncludeTitle = (includeTitleCheck.State == CheckBoxState.On);
				RefreshPreviewAsync();
			};
			CheckBox includeLabelCheck = new TextCheckBox(Localizer.GetText(DecodeString("ÙÍÊÞÖ§é\u008D§¹\u0082\u009E\u0094¼od{xyM^\u001FlW)833\u0016%\u0011\u0015\u001Béÿ", "kØ\rL\u0099\u0086ôIè,\u0018À\u001B"), 0, false));
			optionsBox.PackStart(includeLabelCheck);
			includeLabelCheck.State = (App.Settings.ExportIncludeLabel ? CheckBoxState.On : CheckBoxState.Off);
			includeLabelCheck.Toggled += delegate
			{
				App.Settings.ExportIncludeLabel = (includeLabelCheck.State == CheckBoxState.On);
				RefreshPreviewAsync();
			};
			includeAttachmentsCheck = new TextCheckBox(Localizer.GetText(DecodeString("", ""), 0, false));
			optionsBox.PackStart(includeAttachmentsCheck);
			includeAttachmentsCheck.State = (App.Settings.ExportIncludeAttachments ? CheckBoxState.On : CheckBoxState.Off);
			includeAttachmentsCheck.Toggled += delegate
			{
				App.Settings.ExportIncludeAttachments = (includeAttachmentsCheck.State == CheckBoxState.On);
				RefreshPreviewAsync();
			};
			// Separators only make sense between thoughts, so this box exists only for multiple
			// ids. The page-break handler below relies on that, because it is created under the
			// same condition.
			if (thoughtIds.Count > 1)
			{
				separatorCheck = new TextCheckBox(Localizer.GetText(DecodeString("òÔ¥§½¾Î¤\u009C\u0090\u009DpnVvCRCPR7d\u00197-\u000F\u0017\u001B\u0015öèüÅëÉÉÀ", "¸).¦eI$"), 0, false));
				optionsBox.PackStart(separatorCheck);
				separatorCheck.State = (App.Settings.ExportAddSeparators ? CheckBoxState.On : CheckBoxState.Off);
				separatorCheck.Toggled += delegate
				{
					App.Settings.ExportAddSeparators = (separatorCheck.State == CheckBoxState.On);
					RefreshPreviewAsync();
				};
			}
			CheckBox resolveLinksCheck = new TextCheckBox(Localizer.GetText(DecodeString("", "\u0083,hû²ùWgë"), 0, false));
			optionsBox.PackStart(resolveLinksCheck);
			resolveLinksCheck.State = (App.Settings.ExportResolveLinks ? CheckBoxState.On : CheckBoxState.Off);
			resolveLinksCheck.Toggled += delegate
			{
				App.Settings.ExportResolveLinks = (resolveLinksCheck.State == CheckBoxState.On);
			};
			CheckBox themeColorsCheck = new TextCheckBox(Localizer.GetText(DecodeString("", "µdIÄí·H\u000C½\u0017æ´"), 0, false));
			optionsBox.PackStart(themeColorsCheck);
			themeColorsCheck.State = (App.Settings.ExportUseThemeColors ? CheckBoxState.On : CheckBoxState.Off);
			// Theme colors change how both editors draw, so both views are re-themed and their
			// container backgrounds are copied from the resulting theme. The document text is not
			// rebuilt.
			themeColorsCheck.Toggled += delegate
			{
				App.Settings.ExportUseThemeColors = (themeColorsCheck.State == CheckBoxState.On);
				previewView.Wrapper.SetTheme(theme, App.Settings.ExportUseThemeColors);
				sourceView.Wrapper.SetTheme(theme, App.Settings.ExportUseThemeColors);
				previewBox.BackgroundColor = ColorHelper.ToXwtColor(previewView.Wrapper.Theme.BackgroundColor);
				sourceBox.BackgroundColor = ColorHelper.ToXwtColor(sourceView.Wrapper.Theme.BackgroundColor);
			};
			if (thoughtIds.Count > 1)
			{
				CheckBox combineCheck = new TextCheckBox(Localizer.GetText(DecodeString("±\u0095eg}~\u000Ed\\P]7/\u00157<\u0013\0\u0011\u0015ö§ÝâòÑÅçÒ®½¨¾©°\u008A\u0090\u0095dGiUrJ_WW44", "Í)|\u0082\u009DPÐ§è\u00AD"), 0, false));
				optionsBox.PackStart(combineCheck);
				combineCheck.State = (App.Settings.ExportCombineThoughts ? CheckBoxState.On : CheckBoxState.Off);
				combineCheck.Toggled += delegate
				{
					App.Settings.ExportCombineThoughts = (combineCheck.State == CheckBoxState.On);
					RefreshPreviewAsync();
				};
			}
			TextLabel formatHeader = new TextLabel(Localizer.GetText(DecodeString("", ""), 0, false))
			{
				MarginTop = 20.0
			};
			formatHeader.Font = formatHeader.Font.WithWeight(FontWeight.Bold);
			optionsBox.PackStart(formatHeader);
			formatList = new ChoiceListBox();
			formatList.WidthRequest = 200.0;
			formatList.HeightRequest = 80.0;
			// Off macOS the list gets more height, so all four format rows fit.
			if (!Platform.IsMac)
			{
				formatList.HeightRequest = 108.0;
			}
			formatList.Items.Add(ExportFormat.Pdf, Localizer.GetText(DecodeString("Âäõ÷ÍÎ\u009EôÌ\u00A0\u00AD§¿¥\u0087\u008C\u0083\u0090`bg4qli", "\u0012öv\u0007\r5"), 0, false));
			formatList.Items.Add(ExportFormat.Word, Localizer.GetText(DecodeString("\u00102\u0003\u0005\u001F\u0010PÆþöûÕÍëÙÞ±¦··\u0094É¦¡±H", "o¾ù,X\u0019"), 0, false));
			formatList.Items.Add(ExportFormat.Markdown, Localizer.GetText(DecodeString("± ­»¨¯«IÂ¶T»¼Öºá²\u0086\u0090¶¿a`getpdba3X(9\u00136\u000E\u00120\u001C", "®ÌRÔ\u0019 \u001D\u0016BA7©Uõ"), 0, false));
			formatList.Items.Add(ExportFormat.PlainText, Localizer.GetText(DecodeString("\u0086\u009D¥©\u0083<\u007FçS\u0088SÀÍÎoÑÖff³³ÏÔ±³\u009BT7ì", "I£¥Co%'\u0018\u001Bñ_\u009A\u0096Ø"), 0, false));
			// Restores the last chosen format. The handler is attached after this assignment, so
			// the initial selection does not trigger it.
			formatList.SelectedItem = App.Settings.ExportFormat;
			formatList.SelectionChanged += OnFormatSelectionChanged;
			optionsBox.PackStart(formatList);
			TextLabel styleHeader = new TextLabel(Localizer.GetText(DecodeString("", "\u009Cwô5âµ³ò"), 0, false))
			{
				MarginTop = 30.0
			};
			styleHeader.Font = styleHeader.Font.WithWeight(FontWeight.Bold);
			optionsBox.PackStart(styleHeader);
			HBox styleRow = new HBox();
			Label styleLabel = new TextLabel(Localizer.GetText(DecodeString("GcptpA\u0003dI'/5%;\u000B\u000F\u0016\t¯Øîñø÷ÂÈÜ", "²\u008BéÚù\u0081"), 0, false) + DecodeString("\u0082", "!??\u0019L)\u008A\t"));
			styleRow.PackStart(styleLabel);
			styleCombo = new ChoiceComboBox();
			// The combo lists every registered style name. Changing it stores the name and
			// reapplies CSS through OnStyleChanged.
			foreach (string styleName in DocumentStyles.All.Select(style => style.Name))
			{
				styleCombo.Items.Add(styleName);
			}
			styleCombo.SelectedItem = App.Settings.ExportStyleName;
			styleCombo.SelectionChanged += delegate
			{
				App.Settings.ExportStyleName = styleCombo.SelectedText;
				OnStyleChanged();
			};
			styleRow.PackStart(styleCombo);
			optionsBox.PackStart(styleRow);
			HBox colorModeRow = new HBox();
			Label colorModeLabel = new TextLabel(Localizer.GetText(DecodeString("~()#9:J;\0\u001CæâüðòÀÏÂ\u0096ï§ª±\u0094\u0090\u0080\u0095\u0099\u008Agy}tL", "\nË\u0097Ì5\t¼\u0094÷2"), 0, false) + DecodeString("Í", "Ë;è\u0008\u000Bòl¬~"));
			colorModeRow.PackStart(colorModeLabel);
			colorModeCombo = new ChoiceComboBox();
			colorModeCombo.Items.Add(Localizer.GetText(DecodeString("", "íBõ¬\u00137Å`ö"), 0, false));
			colorModeCombo.Items.Add(Localizer.GetText(DecodeString("ÜöÇÁÛÜì\u0099¢²¸\u0080\u009E\u0096\u0094alc9RDBWI\")?3", "Ø\u008Eu»\u0093q"), 0, false));
			// The dark/light choice is stored as a bool, so the selected entry is picked by
			// comparing against the localized dark label.
			colorModeCombo.SelectedItem = (App.Settings.ExportDarkStyle ? Localizer.GetText(DecodeString("XJK]WXh\u001D&>\u0004\u000C\u0002\u0012\u0010æéà´íÉÁÒÎ§ª¢¼", "\u00964A\u0010¨ú"), 0, false) : Localizer.GetText(DecodeString("ÙÍÊÞÖ§é\u009E§¹\u0085\u008F\u0083\u009Dndkf2sECLM'$ ", ""), 0, false));
			colorModeCombo.SelectionChanged += delegate
			{
				App.Settings.ExportDarkStyle = (colorModeCombo.SelectedText == Localizer.GetText(DecodeString("ÝÉÆÂÚÛí\u009A£½¹\u0083\u009F\u0091\u0095`ob6SGCPH!( 2", "\u000CbDæìÕçõï"), 0, false));
				OnStyleChanged();
			};
			colorModeRow.PackStart(colorModeCombo);
			optionsBox.PackStart(colorModeRow);
			HBox fontSizeRow = new HBox();
			fontSizeLabel = new TextLabel("");
			fontSizeButton = CreateIconButton(DecodeString("", "ã·\u0006\u000F¦"), DecodeString("", "x\u0082®¿\"¢X¹þH"));
			fontSizeButton.ShowsDropDown = true;
			fontSizeButton.Activated += OnFontSizeClicked;
			fontSizeRow.PackStart(fontSizeLabel);
			fontSizeRow.PackStart(fontSizeButton);
			optionsBox.PackStart(fontSizeRow);
			pdfOptionWidgets.Add(styleHeader);
			pdfOptionWidgets.Add(styleRow);
			pdfOptionWidgets.Add(colorModeRow);
			pdfOptionWidgets.Add(fontSizeRow);
			if (thoughtIds.Count > 1)
			{
				CheckBox pageBreaksCheck = new TextCheckBox(Localizer.GetText(DecodeString("", "Ã`\u009CNßÃ"), 0, false));
				optionsBox.PackStart(pageBreaksCheck);
				pdfOptionWidgets.Add(pageBreaksCheck);
				pageBreaksCheck.State = (App.Settings.ExportPageBreaks ? CheckBoxState.On : CheckBoxState.Off);
				// When page breaks are on, they replace the separator in RefreshPreviewAsync, so
				// the separator checkbox is disabled to show it no longer applies.
				pageBreaksCheck.Toggled += delegate
				{
					App.Settings.ExportPageBreaks = (pageBreaksCheck.State == CheckBoxState.On);
					separatorCheck.Sensitive = !App.Settings.ExportPageBreaks;
					RefreshPreviewAsync();
				};
			}
			CheckBox printBackgroundsCheck = new TextCheckBox(Localizer.GetText(DecodeString("\u0087£°´°\u0081Ã·\u0089fke}[INAV''$y\u000E\u0004\u000B\u00164ôåíóïâÄÝÍ¥µ", "¿\u000C\u0099^vºM8â9ø¸\"\u009A1"), 0, false));
			optionsBox.PackStart(printBackgroundsCheck);
			pdfOptionWidgets.Add(printBackgroundsCheck);
			printBackgroundsCheck.State = (App.Settings.ExportPrintBackgrounds ? CheckBoxState.On : CheckBoxState.Off);
			printBackgroundsCheck.Toggled += delegate
			{
				App.Settings.ExportPrintBackgrounds = (printBackgroundsCheck.State == CheckBoxState.On);
			};
			TextLabel markdownHeader = new TextLabel(Localizer.GetText(DecodeString("ÚÌÍßÕ¦æ\u008C¤¸\u0085\u009F\u0097½nkz{xJ_\u001Ct!5%13\u0014\u0004>\u0008\u000Bïâúè", "¸$Ëõ°Ü\u0018í\u009DöÖ"), 0, false))
			{
				MarginTop = 30.0
			};
			markdownHeader.Font = markdownHeader.Font.WithWeight(FontWeight.Bold);
			optionsBox.PackStart(markdownHeader);
			CheckBox markdownCombinedCheck = new TextCheckBox(Localizer.GetText(DecodeString("äÎÏÙÓ¤ä\u0092ªº\u0087\u0099\u0091¿liduzHY\u001Ax-'&2,\u00118\u001C9îåâùóéÊÀÒ", "ä,\u0018wW°\u0013sê"), 0, false));
			optionsBox.PackStart(markdownCombinedCheck);
			markdownCombinedCheck.State = (App.Settings.ExportMarkdownCombined ? CheckBoxState.On : CheckBoxState.Off);
			// Switching combined Markdown changes how the source text is taken from the preview,
			// so the format options are re-evaluated rather than only refreshing.
			markdownCombinedCheck.Toggled += delegate
			{
				App.Settings.ExportMarkdownCombined = (markdownCombinedCheck.State == CheckBoxState.On);
				UpdateFormatOptions();
			};
			markdownOptionWidgets.Add(markdownHeader);
			markdownOptionWidgets.Add(markdownCombinedCheck);
			// The preview is created only here, after the option widgets, so their handlers must
			// not fire before this point: most of them touch previewView.
			previewWidget = App.ViewFactory.CreateEditorView(ViewKind.Default, true, out previewView);
			previewView.Wrapper.SetTheme(theme, App.Settings.ExportUseThemeColors);
			previewView.Wrapper.Editor.Mode = EditorMode.Rendered;
			previewView.Wrapper.Editor.IsExportView = true;
			previewView.Wrapper.ReadOnly = true;
			previewView.Wrapper.ShowToolbar = false;
			previewView.Wrapper.FontSizePercent = App.Settings.ExportFontSize;
			// Preview and source panes share this width. It is the fixed page width plus editor
			// padding on both sides.
			double previewWidth = 612 + 2 * EditorMetrics.Padding;
			previewWidget.WidthRequest = previewWidth;
			previewWidget.HeightRequest = 600.0;
			// CSS is applied once the preview exists and before it is first filled.
			ApplyStyle();
			previewBox = new VBox
			{
				BackgroundColor = ColorHelper.ToXwtColor(previewView.Wrapper.Theme.BackgroundColor)
			};
			previewBox.PackStart(previewWidget);
			previewFrame = new FrameBox(previewBox)
			{
				BorderWidth = 1.0,
				BorderColor = UiColors.Border
			};
			previewsBox.PackStart(previewFrame, true, true);
			// Set only now, because FontSizeText reads the preview's font size.
			fontSizeLabel.Text = FontSizeText;
			sourceWidget = App.ViewFactory.CreateEditorView(ViewKind.Default, true, out sourceView);
			sourceView.Wrapper.SetTheme(theme, App.Settings.ExportUseThemeColors);
			sourceView.Wrapper.Editor.Mode = EditorMode.Plain;
			sourceView.Wrapper.Editor.IsExportView = true;
			sourceView.Wrapper.ReadOnly = true;
			sourceView.Wrapper.ShowToolbar = false;
			sourceView.Wrapper.WrapLines = true;
			// The source pane uses a fixed 80 % size that is independent of the export font size.
			sourceView.Wrapper.FontSizePercent = 80;
			sourceWidget.WidthRequest = previewWidth;
			sourceWidget.HeightRequest = 600.0;
			sourceBox = new VBox
			{
				BackgroundColor = ColorHelper.ToXwtColor(sourceView.Wrapper.Theme.BackgroundColor)
			};
			sourceBox.PackStart(sourceWidget);
			sourceFrame = new FrameBox(sourceBox)
			{
				BorderWidth = 1.0,
				BorderColor = UiColors.Border
			};
			previewsBox.PackStart(sourceFrame, true, true);
			AddDefaultButton(Localizer.GetText(DecodeString("", "3M(\u0081=ô\u001DC"), 0, false), new Action(OnExportClicked));
			AddCancelButton(Localizer.GetText(DecodeString("®\u0086\u008Evf~9]IC@_", "À5\"Ô\u008D©Î.h\u008F\u00ADü@X"), 0, false), new Action(delegate
			{
				Close();
			}));
			// Runs last because it needs the attachments checkbox, both views and both frames. It
			// also fills the preview for the first time.
			UpdateFormatOptions();
			base.Shown += OnShown;
		}

		/// <summary>
		/// Persists the new format and then shows the matching options and pane.
		/// </summary>
		private void OnFormatSelectionChanged(object sender, EventArgs e)
		{
			App.Settings.ExportFormat = (ExportFormat)formatList.SelectedItem;
			UpdateFormatOptions();
		}

		private ExportFormat SelectedFormat => (ExportFormat)formatList.SelectedItem;

		/// <summary>
		/// Adjusts the dialog to the selected format. Markdown and plain text cannot carry
		/// attachments, so the attachments checkbox is saved, cleared and disabled. The Sensitive
		/// guard makes the save happen only on the transition into a text format, so switching
		/// Markdown to plain text does not overwrite the saved value with Off. It then rebuilds the
		/// preview, fills the source pane for text formats, and swaps which pane and which option
		/// group is visible.
		/// </summary>
		private void UpdateFormatOptions()
		{
			if (SelectedFormat == ExportFormat.Markdown || SelectedFormat == ExportFormat.PlainText)
			{
				if (includeAttachmentsCheck.Sensitive)
				{
					savedIncludeAttachments = (includeAttachmentsCheck.State == CheckBoxState.On);
					includeAttachmentsCheck.State = CheckBoxState.Off;
					includeAttachmentsCheck.Sensitive = false;
				}
			}
			else if (!includeAttachmentsCheck.Sensitive)
			{
				includeAttachmentsCheck.Sensitive = true;
				includeAttachmentsCheck.State = (savedIncludeAttachments ? CheckBoxState.On : CheckBoxState.Off);
			}
			bool showPdfOptions = false;
			bool showMarkdownOptions = false;
			bool showSource = false;
			RefreshPreviewAsync();
			switch (SelectedFormat)
			{
			case ExportFormat.Pdf:
				showPdfOptions = true;
				break;
			case ExportFormat.Markdown:
				{
					showMarkdownOptions = true;
					string text;
					if (App.Settings.ExportMarkdownCombined)
					{
						// Combined mode takes the main section's two parts and joins them with
						// CombineParts. Otherwise the main section text is used as is.
						PreviewEditor.GetSectionParts(PreviewEditor.MainSectionId, false, out SectionPart firstPart, out SectionPart secondPart);
						text = PreviewEditor.CombineParts(firstPart.Text, secondPart.Text, null);
					}
					else
					{
						text = PreviewEditor.GetSectionText(PreviewEditor.MainSectionId);
					}
					SetSourceText(text);
					showSource = true;
					break;
				}
			case ExportFormat.PlainText:
				{
					// Plain text strips link markup first and then converts the remaining Markdown
					// to plain text.
					string text = PreviewEditor.GetSectionText(PreviewEditor.MainSectionId);
					text = MarkdownText.RemoveLinks(text);
					text = MarkdownConverter.ToPlainText(text, true, false);
					SetSourceText(text);
					showSource = true;
					break;
				}
			}
			if (showSource)
			{
				// The hidden pane gets zero height and no border, so it takes no space in the
				// column.
				previewWidget.HeightRequest = 0.0;
				sourceWidget.HeightRequest = 600.0;
				previewFrame.BorderWidth = 0.0;
				sourceFrame.BorderWidth = 1.0;
			}
			else
			{
				previewWidget.HeightRequest = 600.0;
				sourceWidget.HeightRequest = 0.0;
				previewFrame.BorderWidth = 1.0;
				sourceFrame.BorderWidth = 0.0;
			}
			sourceWidget.Visible = showSource;
			previewWidget.Visible = !showSource;
			foreach (Widget item in pdfOptionWidgets)
			{
				item.Visible = showPdfOptions;
			}
			foreach (Widget item2 in markdownOptionWidgets)
			{
				item2.Visible = showMarkdownOptions;
			}
		}

		/// <summary>
		/// Replaces the source editor's main section. This is what ExportMarkdown and ExportText
		/// later write to disk.
		/// </summary>
		private void SetSourceText(string text)
		{
			sourceView.Wrapper.Editor.SetSectionText(sourceView.Wrapper.Editor.MainSectionId, text);
		}

		private void OnFontSizeClicked(object sender, EventArgs e)
		{
			// The popup works on an offset scale: percent * 0.01 - 0.5, so 100 % opens at 0.5. The
			// callback reverses it: a value of 0.9 gives (0.9 + 0.5) * 100 = 140, and anything
			// higher, such as 1.0 giving 150, is capped at 140. The new size goes to the preview
			// and to settings, and then the label and CSS are updated.
			WindowFrame popup = new FontSizePopup(fontSizeButton, previewView.Wrapper.FontSizePercent * 0.01 - 0.5, delegate(double value)
			{
				int size = (int)((value + 0.5) * 100.0);
				if (size > 140)
				{
					size = 140;
				}
				previewView.Wrapper.FontSizePercent = size;
				App.Settings.ExportFontSize = size;
				fontSizeLabel.Text = FontSizeText;
				OnStyleChanged();
			});
			// Places the popup directly below the button, in screen coordinates.
			Point position = App.ViewFactory.GetScreenPosition(fontSizeButton);
			position.Y += fontSizeButton.ScreenBounds.Height;
			popup.Location = position;
			popup.Show();
		}

		/// <summary>
		/// Rebuilds the preview from scratch. For PDF or Word with combining off, each thought gets
		/// its own section: the first reuses the main section, later ones are added, and the
		/// builder is cleared per thought. Otherwise all thoughts accumulate in one builder that is
		/// written to the main section at the end. previousEmpty records whether the previous
		/// thought produced any text, so a separator or page break is inserted only after a thought
		/// that added content.
		/// </summary>
		private async Task RefreshPreviewAsync()
		{
			PreviewEditor.Clear();
			previewView.Wrapper.Reload();
			// When page breaks are on, the page-break marker is used as the separator instead of
			// the plain one.
			string separator = (App.Settings.ExportPageBreaks ? MarkdownText.PageBreak : DecodeString("52\u000B", "¦_b¯:4\u0099Ä\u0088\\çU\u0081"));
			bool separateSections = !App.Settings.ExportCombineThoughts && (SelectedFormat == ExportFormat.Pdf || SelectedFormat == ExportFormat.Word);
			bool previousEmpty = true;
			StringBuilder builder = new StringBuilder();
			int index = 0;
			NoteExporter exporter = null;
			if (App.Settings.ExportIncludeAttachments)
			{
				// One exporter is created and reused for every thought. It exists only when
				// attachments are included, and that is the same condition under which it is used
				// below.
				exporter = new NoteExporter(brain, null, EditorMode.Rendered, ViewKind.Default, false, false, false);
			}
			foreach (Guid thoughtId in thoughtIds)
			{
				Guid sectionId = Guid.Empty;
				if (separateSections)
				{
					sectionId = ((index == 0) ? PreviewEditor.MainSectionId : PreviewEditor.AddSection(0, null));
					builder.Clear();
				}
				// The check reads previousEmpty from the previous thought before it is reset for
				// this one. In separate-section mode, the separator therefore starts the new
				// section.
				if (!previousEmpty && (App.Settings.ExportAddSeparators || App.Settings.ExportPageBreaks))
				{
					builder.Append(DecodeString("\u0098", " Ów'¢üí¿\u0013NÅw") + separator + DecodeString("z}", ""));
				}
				previousEmpty = true;
				if (App.Settings.ExportIncludeTitle)
				{
					Thought thought = brain.GetThoughtInfo(thoughtId).Thought;
					if (thought != null)
					{
						// The title is escaped so Markdown characters in the thought name are
						// shown literally.
						builder.Append(DecodeString("[_", "q^m;ÎZ`>") + MarkdownText.Escape(thought.Name, false) + DecodeString("ó", "ÄèÏ|yí¦\u0082\"m\r¥#"));
						previousEmpty = false;
					}
				}
				if (App.Settings.ExportIncludeLabel)
				{
					Thought thought2 = brain.GetThoughtInfo(thoughtId).Thought;
					if (thought2.Label != null)
					{
						builder.Append(DecodeString("ìõþÄ", "`\t\u0013S»ñ¦úB") + MarkdownText.Escape(thought2.Label, false) + DecodeString("®", ""));
						previousEmpty = false;
					}
				}
				// Attachment references in the note are rewritten. A prefix built from the brain
				// and attachment folder names is replaced by one rooted at this thought's folder
				// path, with backslashes turned into forward slashes so the rendered preview can
				// resolve the files.
				string note = brain.GetNote(thoughtId, Note.Format.Markdown, out _, out _, true);
				note = note.Replace(DecodeString("H4", "") + BrainPaths.FolderNames.Brain + DecodeString("\u0013", "î\u008EßÞ¾nÕ") + BrainPaths.FolderNames.Attachments + DecodeString("Ø", ""), DecodeString("", "") + brain.GetThoughtFolderPath(thoughtId).Replace('\\', '/') + DecodeString("\u001B", "è\u0083öÐÌÈû") + BrainPaths.FolderNames.Brain + DecodeString("\u008C", "eç÷^~ñª\u008FÌ(}ðH;") + BrainPaths.FolderNames.Attachments + DecodeString("´", ""));
				if (!string.IsNullOrWhiteSpace(note))
				{
					builder.Append(note);
					// Ensures the note ends with the terminator before anything else is appended
					// after it.
					if (!note.EndsWith(DecodeString("·", "zòhç¦ÛK§S")))
					{
						builder.Append(DecodeString("$", "5\u009Fjî=\u0083Bç"));
					}
					previousEmpty = false;
				}
				if (App.Settings.ExportIncludeAttachments)
				{
					// The exporter loads the thought into its own editor. That editor's full text
					// is appended after the note.
					exporter.Prepare(thoughtId, Note.Format.Markdown, false);
					await exporter.Editor.LoadAsync(thoughtId, Note.Format.Markdown, false, false);
					string exportedText = exporter.Editor.GetText();
					builder.Append(exportedText);
				}
				if (separateSections)
				{
					PreviewEditor.SetSectionText(sectionId, builder.ToString());
				}
				index++;
			}
			// In combined mode the single accumulated text replaces the main section only once,
			// after every thought has been processed.
			if (!separateSections)
			{
				PreviewEditor.SetSectionText(PreviewEditor.MainSectionId, builder.ToString());
			}
		}

		private void OnShown(object sender, EventArgs args)
		{
		}

		/// <summary>
		/// Chooses the file extension and filter name from the selected format, suggests a file
		/// name, and runs the save dialog. A single thought suggests its own name, and several
		/// thoughts use a localized default.
		/// </summary>
		private void OnExportClicked()
		{
			string extension = null;
			string filterName = null;
			object selected = formatList.SelectedItem;
			if (selected is ExportFormat)
			{
				switch ((ExportFormat)selected)
				{
				case ExportFormat.Pdf:
					extension = DecodeString("F\u001F\u0012\u001B", "Ãt¸w:o\u0018övye");
					filterName = DecodeString("H[`\rrR.,", "o¦7Êà+");
					break;
				case ExportFormat.Word:
					extension = DecodeString("f'\"0\u0008", "\u000BÊí\u0084»b\tE(");
					filterName = DecodeString("ïúøðã\u008C¸´º", "Hò\u0002j+1À\u0091");
					break;
				case ExportFormat.Markdown:
					extension = DecodeString("\u0010((", "");
					filterName = DecodeString("â×Ï¯¯½®\u008EÇ¨\u009C\u0090a", "$\u0013q\u0007?3±");
					break;
				case ExportFormat.PlainText:
					extension = DecodeString("¡âåÐ", "");
					filterName = DecodeString("", "");
					break;
				}
			}
			SaveFileDialog saveFileDialog = new SaveFileDialog(Localizer.GetText(DecodeString("\u000C('1\u0017\u00187\u0013àäàñ³÷ÎÞÜ£³\u0088¼°\u0086®\u0098\u0099lhiAuWFT", ""), 0, false));
			string initialName = Localizer.GetText(DecodeString(" \u0002\u0013\u0015ïà\u00A0ÖîÆËÅÝû©®¡¶\u0087\u0087\u0084Ù«hy}oNLT", "G f\u0096&Xò\u0018¿"), 0, false);
			if (thoughtIds.Count == 1)
			{
				initialName = brain.GetThoughtInfo(thoughtIds[0]).Thought.Name;
			}
			saveFileDialog.InitialFileName = initialName + extension;
			FileDialogFilter filter = new FileDialogFilter(filterName, new string[] { DecodeString("\0", "\u0082i×fãSä") + extension });
			saveFileDialog.Filters.Add(filter);
			saveFileDialog.ActiveFilter = filter;
			if (saveFileDialog.Run(WindowManager.MainWindow))
			{
				string path = saveFileDialog.FileName;
				// Appends the extension if the chosen name lacks it. The comparison ignores case,
				// so ".PDF" counts as present.
				if (!path.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase))
				{
					path += extension;
				}
				// An existing file that cannot be written is reported instead of exported. In both
				// cases the dialog closes after a path was accepted.
				if (File.Exists(path) && FileHelper.CheckWriteAccess(path) != FileWriteStatus.Writable)
				{
					App.Notifier.ShowMessage(Localizer.GetText(DecodeString("", "\r?\u0013Íº¢^"), 0, false), Localizer.GetText(DecodeString("", "z\u009CÒo·%"), new string[] { path }));
				}
				else
				{
					string exportName = Path.GetFileNameWithoutExtension(path);
					// Export is started without awaiting it, so the dialog closes while the export
					// continues.
					ExportAsync(formatList.SelectedItem, path, exportName);
				}
				Close();
			}
		}

		/// <summary>
		/// Optionally rewrites link markup in every preview section, then dispatches to the writer
		/// for the format. A format that is not an ExportFormat returns after link resolution and
		/// writes nothing.
		/// </summary>
		private async Task ExportAsync(object format, string path, string exportName)
		{
			int unresolvedLinks = 0;
			if (App.Settings.ExportResolveLinks)
			{
				// Sections without a match are left untouched. For the others, the text is rebuilt
				// piece by piece: the text between matches is copied, and each match is replaced
				// by its target name.
				foreach (Guid sectionId in PreviewEditor.SectionIds)
				{
					string text = PreviewEditor.GetSectionText(sectionId);
					MatchCollection matches = MarkdownText.LinkRegex.Matches(text);
					if (matches.Count <= 0)
					{
						continue;
					}
					StringBuilder builder = new StringBuilder();
					int position = 0;
					foreach (Match match in matches)
					{
						builder.Append(text.Substring(position, match.Index - position));
						// The link id is the match minus its first and last character. A match at
						// index 10 with length 12 yields Substring(11, 10).
						string linkId = text.Substring(match.Index + 1, match.Length - 2);
						FileHelper.ParseLinkId(linkId, out Guid brainId, out Guid thoughtId);
						// An empty brain id means the link points inside the current brain.
						if (brainId == Guid.Empty)
						{
							brainId = brain.Id;
						}
						string name = linkId;
						Result<string> result = await brain.Services.Links.GetTargetNameAsync(brainId, thoughtId, LinkDisplay.Name);
						// A failed or empty lookup keeps the raw link id as the name and counts it
						// as unresolved.
						if (result.IsSuccess() && result.Item != null)
						{
							name = result.Item;
						}
						else
						{
							unresolvedLinks++;
						}
						builder.Append(DecodeString("ÿ", "à}¤Ô\rî%ØiEð") + name + DecodeString("\u0099", "\u0010\u0003ÄØ"));
						// Moves the copy position past this match, so the next Substring starts
						// right after it.
						position = match.Index + match.Length;
					}
					builder.Append(text.Substring(position));
					PreviewEditor.SetSectionText(sectionId, builder.ToString());
				}
			}
			// The total of unresolved links across all sections is reported in one message, with
			// the count passed twice as format arguments.
			if (unresolvedLinks > 0)
			{
				App.Notifier.ShowMessage(Localizer.GetText(DecodeString("åÁÎÚÒ£å\u0091«\u0085\u0086\u009A\u0090¸khgtEIZ\u001Bz\"#==;2\u00023\u001EöÝøøëÂÄÇí¤ª\u009A¤±\u0097", "\u0081\u0016Ú/\"`P"), 0, false), Localizer.GetText(DecodeString("ÎøùóÉÊ\u009Aø°¬±£»¡\u0083\u0090\u008Fol~c0cMZV$,\u001B9\u001A\u0001\u001F&\u0011ïòéýèôÏÓíÍª¾", "ûY¿u\u0001õè>ò~"), 1, new string[] { unresolvedLinks.ToString(DecodeString("\u007F\u0008", "Z}zÞ")), unresolvedLinks.ToString(DecodeString("ê\u009B", "")) }));
			}
			if (!(format is ExportFormat))
			{
				return;
			}
			switch ((ExportFormat)format)
			{
			case ExportFormat.Pdf:
				ExportPdf(exportName, path);
				break;
			case ExportFormat.Word:
				ExportWord(exportName, path);
				break;
			case ExportFormat.Markdown:
				ExportMarkdown(exportName, path);
				break;
			case ExportFormat.PlainText:
				ExportText(exportName, path);
				break;
			}
		}

		internal void ExportPdf(string exportName, string path)
		{
			// The printer is built from the preview editor, so it prints the preview's text,
			// including any link names resolved just before.
			PdfPrinter printer = PdfPrinter.FromEditor(PreviewEditor);
			printer.RenderSettings = previewView.Wrapper.RenderSettings;
			printer.SetTheme(theme, App.Settings.ExportUseThemeColors);
			ProgressItem progress = ProgressItem.Create(Localizer.GetText(DecodeString("", "ÁÉ7©Õ\u0001uS"), 0, false), brain.Name, ProgressItem.ProgressState.Running, ProgressKind.Export);
			App.Notifier.UpdateProgress(progress);
			DocumentStyle style = DocumentStyles.Get(App.Settings.ExportStyleName, App.Settings.ExportDarkStyle);
			// The progress callback turns the fraction into a whole percent: 0.42 becomes 42. It
			// updates the notifier and logs the page. The completion callback marks the progress
			// item completed and opens the PDF.
			printer.PrintToPdf(path, exportName, PageSizes.Default, style, previewView.Wrapper.FontSizePercent, App.Settings.ExportPrintBackgrounds, delegate(int page, float fraction)
			{
				progress.Percent = (int)(fraction * 100f);
				App.Notifier.UpdateProgress(progress);
				Console.WriteLine(string.Concat(new string[]
				{
					DecodeString("", ""),
					$"{page}",
					DecodeString("K\u0002\u0018çâýµ´", "OäHî\u009Cí>á_`"),
					(fraction * 100f).ToString(DecodeString("é\u009F", "YÈ\u0015p4cé")),
					DecodeString("¡¢", "")
				}));
			}, delegate
			{
				progress.Status = ProgressItem.ProgressState.Completed;
				App.Notifier.UpdateProgress(progress);
				ShellHelper.OpenFile(path);
			});
		}

		/// <summary>
		/// Every selected thought is passed with unlimited depth. Attachments and embedded
		/// resources are collected into the target file's directory before the preview is saved as
		/// a document.
		/// </summary>
		internal void ExportWord(string exportName, string path)
		{
			string directory = Path.GetDirectoryName(path);
			List<ExportItem> items = new List<ExportItem>();
			foreach (Guid thoughtId in thoughtIds)
			{
				items.Add(new ExportItem(thoughtId, Note.Format.Markdown, ExportDepth.Unlimited));
			}
			Dictionary<string, string> attachments = NoteExporter.CollectAttachments(brain, false, previewView.Wrapper.Editor, items, directory);
			Dictionary<string, string> resources = NoteExporter.CollectResources(previewView.Wrapper.Resources.Items, brain, PreviewEditor, directory);
			PreviewEditor.SaveAsDocument(path, exportName, previewView.Wrapper.Theme, resources, attachments);
			ShellHelper.Log(DecodeString("#%??[G@", "Òh»N¤¢A($") + path, true);
		}

		/// <summary>
		/// Writes the source pane's text as UTF-8 with a byte-order mark, then opens the file.
		/// </summary>
		internal void ExportMarkdown(string exportName, string path)
		{
			string contents = sourceView.Wrapper.Editor.GetSectionText(sourceView.Wrapper.Editor.MainSectionId);
			File.WriteAllText(path, contents, new UTF8Encoding(encoderShouldEmitUTF8Identifier: true));
			ShellHelper.OpenFile(path);
		}

		/// <summary>
		/// Writes the plain-text conversion shown in the source pane, using the same UTF-8 with BOM
		/// encoding, then opens the file.
		/// </summary>
		internal void ExportText(string exportName, string path)
		{
			string contents = sourceView.Wrapper.Editor.GetSectionText(sourceView.Wrapper.Editor.MainSectionId);
			File.WriteAllText(path, contents, new UTF8Encoding(encoderShouldEmitUTF8Identifier: true));
			ShellHelper.OpenFile(path);
		}
	}
}
