/*
 * Builds and runs an export window for one or more thoughts of a brain, with export options in a
 * left column and a live preview on the right. BuildUi creates every control from persisted
 * Settings, and each toggle writes its flag back. Most toggles then call RefreshContentAsync,
 * which rebuilds the shared outline document from the thoughts' names, labels, notes and optional
 * content. UpdateFormat switches between the rich outline preview and a plain text preview and
 * shows the option widgets for the chosen format. Export asks for a file path, and ExportAsync can
 * rewrite links in the outline document before it hands off to the writer for the chosen format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	/// <summary>
	/// A dialog that holds two preview views side by side in one column, an outline view for PDF
	/// and HTML and a plain text view for Text and Markdown, and shows only one of them at a time.
	/// </summary>
	public class ExportWindow : _xx__x___xx____xx__x_x
	{
		/// <summary>
		/// The thoughts to export, in the order their sections appear. A count above one turns on
		/// the separator, combine and page-break options.
		/// </summary>
		private IReadOnlyList<Guid> thoughtIds;
		private WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain;
		private Ixlerio.IIxlerioWrapperView outlineView;
		private Ixlerio.IIxlerioWrapperView textView;
		private FrameBox outlineFrame;
		private FrameBox textFrame;
		private Widget outlineWidget;
		private Widget textWidget;
		private VBox outlineBox;
		private VBox textBox;
		/// <summary>
		/// The style passed at construction. It is reapplied to both views and to the PDF exporter
		/// whenever the color mode changes.
		/// </summary>
		private Ixlerio.______x_xx____xxx_xx_x_.__xxx_x_x_xx___xxxx_x_x viewStyle;
		private ListBox formatList;
		private CheckBox includeContentCheckBox;
		/// <summary>
		/// Holds the content checkbox state from before UpdateFormat disabled it for Text or
		/// Markdown, so that switching back to PDF or HTML can restore it.
		/// </summary>
		private bool includeContentWasChecked;
		private const int PreviewHeight = 600;
		private __xxxxxx_x__xxxx_xx___xx zoomButton;
		private CheckBox separatorCheckBox;
		private ______x_x_xxx______x__x zoomLabel;
		/// <summary>
		/// The document behind the outline preview. RefreshContentAsync writes into it, and
		/// UpdateFormat, ExportAsync and the exporters read from it, so all of them see the same
		/// generated content.
		/// </summary>
		private Ixlerio.______x__xx___xxx______._xxxxxxxx_x_xx___x_xxx__ outlineDocument
		{
			get
			{
				return outlineView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x;
			}
		}
		/// <summary>
		/// Localized once, when the instance field is initialised, before the constructor body
		/// runs.
		/// </summary>
		private string windowTitle = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("\u0008:;\r\u0007\u0008X>öîóíÅãÁÖÉ®¯¿¬ñ²\u0084\u0080\u0097f", ""), 0, false);
		/// <summary>
		/// Widgets that are visible only while PDF is the selected format. UpdateFormat flips them
		/// as a group.
		/// </summary>
		private List<Widget> pdfOptionWidgets = new List<Widget>();
		/// <summary>
		/// Widgets that are visible only while Text is the selected format.
		/// </summary>
		private List<Widget> textOptionWidgets = new List<Widget>();

		/// <summary>
		/// The fields must be assigned before BuildUi, because BuildUi reads thoughtIds.Count and
		/// viewStyle while it creates the controls.
		/// </summary>
		public ExportWindow(WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx brain, IReadOnlyList<Guid> thoughtIds, Ixlerio.______x_xx____xxx_xx_x_.__xxx_x_x_xx___xxxx_x_x viewStyle)
		{
			this.brain = brain;
			this.thoughtIds = thoughtIds;
			this.viewStyle = viewStyle;
			BuildUi();
		}

		/// <summary>
		/// Creates a fixed 24 by 24 image button and passes its tooltip through the localizer.
		/// </summary>
		private static __xxxxxx_x__xxxx_xx___xx CreateButton(string image, string tooltip)
		{
			return new __xxxxxx_x__xxxx_xx___xx(image, null) { TooltipText = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(tooltip, 0, false), WidthRequest = 24, HeightRequest = 24 };
		}

		/// <summary>
		/// Joins a localized caption with the outline view's current zoom value, for example a zoom
		/// of 120 gives the caption followed by "120" and the scrambled suffix. Call it again after
		/// each zoom change to keep the label current.
		/// </summary>
		private string ZoomText
		{
			get
			{
				return WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("\u001B\u000F\u000C\u0018\u0014å§ÓåûÄØÖþ®«º»¸\u008A\u009FÜ\u00ADdp{Et^N", "×¥\u000EÓ\u0017"), 0, false) + Unscramble("×Ô", "ë!\u0096JIÀÖ") + outlineView._xxx_xx__x___x_x_x____x._x_xx__x_x_x_xx_x_x_xxx.ToString() + Unscramble("ð", "w\u000Câo\u0004]\t");
			}
		}

		/// <summary>
		/// Pushes four fixed layout constants into the outline view. It runs once in BuildUi and
		/// again after every zoom change.
		/// </summary>
		private void ApplyPageLayout()
		{
			outlineView._xxx_xx__x___x_x_x____x.__xx_xxx__x_xx_xx_xx_x(Ixlerio.__xxx_xx_x_xxx_x_x_x_xx._x_____x__x_x_xx_x_x__x, Ixlerio.__xxx_xx_x_xxx_x_x_x_xx._x__x_xx___xx___x_xxxxx_, Ixlerio.__xxx_xx_x_xxx_x_x_x_xx.___xx_x_x_x_xxxxx_x_x, Ixlerio.__xxx_xx_x_xxx_x_x_x_xx._xxx_x__xxx_x__xx___x_x);
		}

		private void OnZoomChanged()
		{
			ApplyPageLayout();
		}

		/// <summary>
		/// Builds the options column and the preview column. Each option checkbox takes its initial
		/// state from Settings, and its Toggled handler writes the new state back. Options that
		/// change what is exported also rebuild the preview.
		/// </summary>
		private void BuildUi()
		{
			Title = windowTitle;
			HBox mainBox = new HBox();
			Content = mainBox;
			VBox optionsBox = new VBox();
			mainBox.PackStart(optionsBox);
			VBox previewBox = new VBox() { Spacing = 0 };
			mainBox.PackStart(previewBox);

			// The count label and the multi-thought options below (separator, combine, page break)
			// are created only when more than one thought is exported.
			if (thoughtIds.Count > 1)
			{
				______x_x_xxx______x__x countLabel = new ______x_x_xxx______x__x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", ""), 0, false)) { MarginBottom = 20 };
				optionsBox.PackStart(countLabel);
			}

			______x_x_xxx______x__x includeHeader = new ______x_x_xxx______x__x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("\u0014>?\t\u0003\u0014TÂúê÷éÁïÝÚµª«»¨Í¥\u0081\u008Cih`f", ""), 0, false));
			includeHeader.Font = includeHeader.Font.WithWeight(FontWeight.Bold);
			optionsBox.PackStart(includeHeader);

			CheckBox includeNameCheckBox = new _____x_xxx____x_xx___x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", "\u0008ËC_|nç"), 0, false));
			optionsBox.PackStart(includeNameCheckBox);
			includeNameCheckBox.State = _x_xx__xx__x_xxx___x_xx_.Settings._x__x_x_x_xxxx_xxx___x ? CheckBoxState.On : CheckBoxState.Off;
			includeNameCheckBox.Toggled += (sender, e) =>
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x__x_x_x_xxxx_xxx___x = includeNameCheckBox.State == CheckBoxState.On;
				RefreshContentAsync();
			};

			CheckBox includeLabelCheckBox = new _____x_xxx____x_xx___x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble(">èéãùú\u008AèÀÜ¡³«\u0091³\u0080\u009F\u009C\u009Dns AtL_VPK\n,6>\u000E\u001A", "&ç@,¼\u0011Ñð"), 0, false));
			optionsBox.PackStart(includeLabelCheckBox);
			includeLabelCheckBox.State = _x_xx__xx__x_xxx___x_xx_.Settings.________xx____x_xxx_x_x ? CheckBoxState.On : CheckBoxState.Off;
			includeLabelCheckBox.Toggled += (sender, e) =>
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.________xx____x_xxx_x_x = includeLabelCheckBox.State == CheckBoxState.On;
				RefreshContentAsync();
			};

			includeContentCheckBox = new _____x_xxx____x_xx___x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", "\u001AnÂJÎþlÊ\u001B\u0012\u000Fc]&"), 0, false));
			optionsBox.PackStart(includeContentCheckBox);
			includeContentCheckBox.State = _x_xx__xx__x_xxx___x_xx_.Settings._x__xx_xxx_x_xx_xx______ ? CheckBoxState.On : CheckBoxState.Off;
			includeContentCheckBox.Toggled += (sender, e) =>
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x__xx_xxx_x_xx_xx______ = includeContentCheckBox.State == CheckBoxState.On;
				RefreshContentAsync();
			};

			// separatorCheckBox is assigned only in this branch. The page-break handler further
			// down uses it under the same count condition, so it is never null there.
			if (thoughtIds.Count > 1)
			{
				separatorCheckBox = new _____x_xxx____x_xx___x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("¦\u0080\u0091\u009B\u0091a#WiGHDRz*/&7\u0004\u0006\u001BX5ëùûãÏÉÚÔÐ\u0091¿½½¬", "áü7ÌÉÕ;),\"D\u0091'6"), 0, false));
				optionsBox.PackStart(separatorCheckBox);
				separatorCheckBox.State = _x_xx__xx__x_xxx___x_xx_.Settings.__x__xxx__xx_________xx_ ? CheckBoxState.On : CheckBoxState.Off;
				separatorCheckBox.Toggled += (sender, e) =>
				{
					_x_xx__xx__x_xxx___x_xx_.Settings.__x__xxx__xx_________xx_ = separatorCheckBox.State == CheckBoxState.On;
					RefreshContentAsync();
				};
			}

			// The resolve-links toggle only stores its flag and does not refresh the preview. The
			// flag is read later, when ExportAsync runs.
			CheckBox resolveLinksCheckBox = new _____x_xxx____x_xx___x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("\n<=\u000F\u0005\u0016V<ôèõïÇíßÔË¨©½®Ï½\u009C\u0093ª`nGrN]H^I\u0011\u0019\u001E*", "L\u00A0dük\u0081"), 0, false));
			optionsBox.PackStart(resolveLinksCheckBox);
			resolveLinksCheckBox.State = _x_xx__xx__x_xxx___x_xx_.Settings.___x___xx_xxxxxxxxxx____ ? CheckBoxState.On : CheckBoxState.Off;
			resolveLinksCheckBox.Toggled += (sender, e) =>
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.___x___xx_xxxxxxxxxx____ = resolveLinksCheckBox.State == CheckBoxState.On;
			};

			CheckBox colorModeCheckBox = new _____x_xxx____x_xx___x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("ÁåòöÎÏ\u0081õÏ¡ª¦¼¤\u0088\u008D\u0080\u0091aef7wOGAY\u0013+6=", "a>\u008CYyÞ%"), 0, false));
			optionsBox.PackStart(colorModeCheckBox);
			colorModeCheckBox.State = _x_xx__xx__x_xxx___x_xx_.Settings.__x___x_______x_____ ? CheckBoxState.On : CheckBoxState.Off;
			// A color mode change reapplies the style to both views and recomputes both preview
			// backgrounds. The backgrounds come from each view's style, so they would otherwise
			// keep the previous mode's color.
			colorModeCheckBox.Toggled += (sender, e) =>
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__x___x_______x_____ = colorModeCheckBox.State == CheckBoxState.On;
				outlineView._xxx_xx__x___x_x_x____x.____xx______x_x_xx___x_x(viewStyle, _x_xx__xx__x_xxx___x_xx_.Settings.__x___x_______x_____);
				textView._xxx_xx__x___x_x_x____x.____xx______x_x_xx___x_x(viewStyle, _x_xx__xx__x_xxx___x_xx_.Settings.__x___x_______x_____);
				outlineBox.BackgroundColor = TitleBarLayoutHelper.___x_____xx_xx_x__x_x(outlineView._xxx_xx__x___x_x_x____x.__x__x___x______xx_x.__xxx_xxx_xx____xx__x__);
				textBox.BackgroundColor = TitleBarLayoutHelper.___x_____xx_xx_x__x_x(textView._xxx_xx__x___x_x_x____x.__x__x___x______xx_x.__xxx_xxx_xx____xx__x__);
			};

			// The combine option feeds separateSections in RefreshContentAsync. When it is on, all
			// thoughts go into a single section even for PDF and HTML.
			if (thoughtIds.Count > 1)
			{
				CheckBox combineCheckBox = new _____x_xxx____x_xx___x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("<\u0016çáûü\u008CêÂÒß±©\u0097µ\u0082\u009D\u0082\u0093\u0093q\"^oM\\FbU+>51\u00143\u000F\u0017\u0010æÅ÷ÛðÈÙÑÕ¶º", ""), 0, false));
				optionsBox.PackStart(combineCheckBox);
				combineCheckBox.State = _x_xx__xx__x_xxx___x_xx_.Settings._x__x____x_xx___xxxxx_x_ ? CheckBoxState.On : CheckBoxState.Off;
				combineCheckBox.Toggled += (sender, e) =>
				{
					_x_xx__xx__x_xxx___x_xx_.Settings._x__x____x_xx___xxxxx_x_ = combineCheckBox.State == CheckBoxState.On;
					RefreshContentAsync();
				};
			}

			______x_x_xxx______x__x formatHeader = new ______x_x_xxx______x__x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", "s7)Ö"), 0, false)) { MarginTop = 20 };
			formatHeader.Font = formatHeader.Font.WithWeight(FontWeight.Bold);
			optionsBox.PackStart(formatHeader);

			formatList = new _xx__xxxx_xx_x_________();
			formatList.WidthRequest = 200;
			formatList.HeightRequest = 80;
			// The list is made taller (108 instead of 80) on every platform except Mac.
			if (!WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac)
			{
				formatList.HeightRequest = 108;
			}
			// Items are keyed by the format enum value, so SelectedItem can be cast straight back
			// to the format in OnFormatSelectionChanged, SelectedFormat and Export.
			formatList.Items.Add(Ixlerio.__xx___xx_xx_x___x_____.Pdf, WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("ÏûøÌÈÉ\u009Bÿ±¯°¬º¢\u0082\u0097\u008Eno\u007Fl1vir", "ï\u0088AÑýÆ-n"), 0, false));
			formatList.Items.Add(Ixlerio.__xx___xx_xx_x___x_____.Html, WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", "@cÚ§°Ô\u001D"), 0, false));
			formatList.Items.Add(Ixlerio.__xx___xx_xx_x___x_____.Text, WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("^HICYZj\u0008 <\u0001\u0013\u000B1\u0013àÿüýñÒ\u0083ùÚ°¢´¸©\u008B", "If\u0011Yjêò\u00AD|"), 0, false));
			formatList.Items.Add(Ixlerio.__xx___xx_xx_x___x_____.Markdown, WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", "È\u001Dïï"), 0, false));
			// The saved format is selected before SelectionChanged is subscribed, so this initial
			// selection does not reach OnFormatSelectionChanged. UpdateFormat is called explicitly
			// at the end of BuildUi instead.
			formatList.SelectedItem = _x_xx__xx__x_xxx___x_xx_.Settings._x_x_xx__x__xxxxx_x___;
			formatList.SelectionChanged += OnFormatSelectionChanged;
			optionsBox.PackStart(formatList);

			______x_x_xxx______x__x pdfHeader = new ______x_x_xxx______x__x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("ÆàñûñÂ\u0082ðÈ¤©»³\u0099\u008B\u0088\u0087\u0094df{8M`m}I4.!;/", "ä-2>£\u009F\u0014"), 0, false)) { MarginTop = 30 };
			pdfHeader.Font = pdfHeader.Font.WithWeight(FontWeight.Bold);
			optionsBox.PackStart(pdfHeader);

			HBox zoomRow = new HBox();
			zoomLabel = new ______x_x_xxx______x__x("");
			// The zoom button opens a popup slider in OnZoomClicked, and zoomLabel shows the
			// resulting zoom value through ZoomText.
			zoomButton = CreateButton(Unscramble("½\u0098\u0092¼tl}u\u000CmUDU1##t(\u0005\u000E\u0011\u0018÷¥ÆöÏËÌÔÎí\u009C¸½¨È½\u0098\u009E{^t`kuDN^l9>0", "¥Pt\u007F\u0005¢X8f"), Unscramble("", "4Ý\t\u0017t!X\u0011û"));
			zoomButton.___xxxxxx____x______x___ = true;
			zoomButton.___xx___xx__xxx______x += OnZoomClicked;
			zoomRow.PackStart(zoomButton);
			zoomRow.PackStart(zoomLabel);
			optionsBox.PackStart(zoomRow);
			pdfOptionWidgets.Add(pdfHeader);
			pdfOptionWidgets.Add(zoomRow);

			if (thoughtIds.Count > 1)
			{
				CheckBox pageBreakCheckBox = new _____x_xxx____x_xx___x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", "R\u008AµÞàÖ \r\r!"), 0, false));
				optionsBox.PackStart(pageBreakCheckBox);
				pdfOptionWidgets.Add(pageBreakCheckBox);
				pageBreakCheckBox.State = _x_xx__xx__x_xxx___x_xx_.Settings._xx_x__xx_xxx___x_xxx_x ? CheckBoxState.On : CheckBoxState.Off;
				// When page breaks are on, the separator checkbox is disabled. RefreshContentAsync
				// inserts a separator whenever either flag is set, and it uses the page-break
				// marker in that case.
				pageBreakCheckBox.Toggled += (sender, e) =>
				{
					_x_xx__xx__x_xxx___x_xx_.Settings._xx_x__xx_xxx___x_xxx_x = pageBreakCheckBox.State == CheckBoxState.On;
					separatorCheckBox.Sensitive = !_x_xx__xx__x_xxx___x_xx_.Settings._xx_x__xx_xxx___x_xxx_x;
					RefreshContentAsync();
				};
			}

			// This flag is passed unchanged to the PDF writer in ExportPdf.
			CheckBox pdfOptionCheckBox = new _____x_xxx____x_xx___x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", ""), 0, false));
			optionsBox.PackStart(pdfOptionCheckBox);
			pdfOptionWidgets.Add(pdfOptionCheckBox);
			pdfOptionCheckBox.State = _x_xx__xx__x_xxx___x_xx_.Settings.__xxx_xxx__xxx__xxx_xx_x ? CheckBoxState.On : CheckBoxState.Off;
			pdfOptionCheckBox.Toggled += (sender, e) =>
			{
				_x_xx__xx__x_xxx___x_xx_.Settings.__xxx_xxx__xxx__xxx_xx_x = pdfOptionCheckBox.State == CheckBoxState.On;
			};

			______x_x_xxx______x__x textHeader = new ______x_x_xxx______x__x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("§\u0083\u0090\u0094o` VnFKE]{).!6\u0007\u0007\u0004Y3äþøþÎßÁùÍ°¢½·\u0093", "²\u001E\u000B\u0008"), 0, false)) { MarginTop = 30 };
			textHeader.Font = textHeader.Font.WithWeight(FontWeight.Bold);
			optionsBox.PackStart(textHeader);

			CheckBox textOptionCheckBox = new _____x_xxx____x_xx___x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("\u00160\u0001\u000B\u0001\u0012RÀøôùëÃéÛØ·¤µ¹ªË¯\u009C\u0094tlbcJJo\\W,'!\u001B<\u0016\0", ""), 0, false));
			optionsBox.PackStart(textOptionCheckBox);
			textOptionCheckBox.State = _x_xx__xx__x_xxx___x_xx_.Settings._x__xxxx_____xxxxx__x_ ? CheckBoxState.On : CheckBoxState.Off;
			// This flag selects the range-based text extraction in UpdateFormat, so a toggle
			// regenerates the text preview through UpdateFormat.
			textOptionCheckBox.Toggled += (sender, e) =>
			{
				_x_xx__xx__x_xxx___x_xx_.Settings._x__xxxx_____xxxxx__x_ = textOptionCheckBox.State == CheckBoxState.On;
				UpdateFormat();
			};
			textOptionWidgets.Add(textHeader);
			textOptionWidgets.Add(textOptionCheckBox);

			// The outline preview uses Rich mode and restores the persisted zoom. ApplyPageLayout
			// must run after the zoom is set and before the widget is packed.
			outlineWidget = _x_xx__xx__x_xxx___x_xx_.Platform._x_x_xx_x__xx_x___x_x(Ixlerio.__xx__xxxx_x_____xxxxxx.Default, true, out outlineView);
			outlineView._xxx_xx__x___x_x_x____x.____xx______x_x_xx___x_x(viewStyle, _x_xx__xx__x_xxx___x_xx_.Settings.__x___x_______x_____);
			outlineView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxx____xx____x__xxx_ = Ixlerio.______x__xx___xxx______._xx_xx_____x_xx_xx_xxxx_.Rich;
			outlineView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x.__x_x__xx_xx_xx_x_xx___ = true;
			outlineView._xxx_xx__x___x_x_x____x.__xxx_xxxxx__x__xxx__x = true;
			outlineView._xxx_xx__x___x_x_x____x.____xx_xxxx_____xx_xx___ = false;
			outlineView._xxx_xx__x___x_x_x____x._x_xx__x_x_x_xx_x_x_xxx = _x_xx__xx__x_xxx___x_xx_.Settings._x_x_____x__xx__x____x_x;
			// The preview width is the 612-unit page width that ExportPdf also passes to the PDF
			// writer, plus a fixed margin on each side. For a margin m the width is 612 + 2m.
			double previewWidth = 612 + 2 * Ixlerio.______x_xx____xxx_xx_x_.___xx_x_x_x____xx_xx_x_._xxxxxx__x__x____x_xxx;
			outlineWidget.WidthRequest = previewWidth;
			outlineWidget.HeightRequest = 600;
			ApplyPageLayout();
			outlineBox = new VBox() { BackgroundColor = TitleBarLayoutHelper.___x_____xx_xx_x__x_x(outlineView._xxx_xx__x___x_x_x____x.__x__x___x______xx_x.__xxx_xxx_xx____xx__x__) };
			outlineBox.PackStart(outlineWidget);
			outlineFrame = new FrameBox(outlineBox) { BorderWidth = 1, BorderColor = GuiColors.__xxx_____x_xx___x____xx };
			previewBox.PackStart(outlineFrame, true, true);
			zoomLabel.Text = ZoomText;

			// The text preview is set up like the outline preview, but with Plain mode, one extra
			// flag turned on and a fixed zoom of 80, which the zoom popup never changes.
			textWidget = _x_xx__xx__x_xxx___x_xx_.Platform._x_x_xx_x__xx_x___x_x(Ixlerio.__xx__xxxx_x_____xxxxxx.Default, true, out textView);
			textView._xxx_xx__x___x_x_x____x.____xx______x_x_xx___x_x(viewStyle, _x_xx__xx__x_xxx___x_xx_.Settings.__x___x_______x_____);
			textView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxx____xx____x__xxx_ = Ixlerio.______x__xx___xxx______._xx_xx_____x_xx_xx_xxxx_.Plain;
			textView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x.__x_x__xx_xx_xx_x_xx___ = true;
			textView._xxx_xx__x___x_x_x____x.__xxx_xxxxx__x__xxx__x = true;
			textView._xxx_xx__x___x_x_x____x.____xx_xxxx_____xx_xx___ = false;
			textView._xxx_xx__x___x_x_x____x.__x__x__x__x_xxx_x____x_ = true;
			textView._xxx_xx__x___x_x_x____x._x_xx__x_x_x_xx_x_x_xxx = 80;
			textWidget.WidthRequest = previewWidth;
			textWidget.HeightRequest = 600;
			textBox = new VBox() { BackgroundColor = TitleBarLayoutHelper.___x_____xx_xx_x__x_x(textView._xxx_xx__x___x_x_x____x.__x__x___x______xx_x.__xxx_xxx_xx____xx__x__) };
			textBox.PackStart(textWidget);
			textFrame = new FrameBox(textBox) { BorderWidth = 1, BorderColor = GuiColors.__xxx_____x_xx___x____xx };
			previewBox.PackStart(textFrame, true, true);

			// Export is passed as the callback for the first localized action, and the second
			// action closes the window without exporting.
			___x___xx____xxxx___x_(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", "ê¬\u0088CiT\u009D×Æ"), 0, false), Export);
			_xx_x_xx_x_x_x_x__xx_x_(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", "óc¨MS¬+Ãw£"), 0, false), () =>
			{
				Close();
			});
			// Applies the initially selected format: it fills the preview, picks which preview is
			// visible and shows the matching option widgets.
			UpdateFormat();
			Shown += OnShown;
		}

		/// <summary>
		/// Persists the newly chosen format before UpdateFormat reads SelectedFormat.
		/// </summary>
		private void OnFormatSelectionChanged(object sender, EventArgs e)
		{
			_x_xx__xx__x_xxx___x_xx_.Settings._x_x_xx__x__xxxxx_x___ = (Ixlerio.__xx___xx_xx_x___x_____)formatList.SelectedItem;
			UpdateFormat();
		}

		private Ixlerio.__xx___xx_xx_x___x_____ SelectedFormat
		{
			get { return (Ixlerio.__xx___xx_xx_x___x_____)formatList.SelectedItem; }
		}

		/// <summary>
		/// Makes the UI match the selected format. Text and Markdown disable the content checkbox
		/// and remember its state, then the document is rebuilt, the text preview is filled when
		/// needed, and the visible preview and option groups are switched.
		/// </summary>
		private void UpdateFormat()
		{
			if (SelectedFormat == Ixlerio.__xx___xx_xx_x___x_____.Text || SelectedFormat == Ixlerio.__xx___xx_xx_x___x_____.Markdown)
			{
				// Sensitive acts as a guard, so moving from Text to Markdown does not overwrite
				// the remembered state with the forced Off. For example: content is On and Text is
				// chosen, so true is remembered and the box goes Off. Then Markdown is chosen and
				// this branch is skipped. Then PDF is chosen and On is restored.
				if (includeContentCheckBox.Sensitive)
				{
					includeContentWasChecked = includeContentCheckBox.State == CheckBoxState.On;
					includeContentCheckBox.State = CheckBoxState.Off;
					includeContentCheckBox.Sensitive = false;
				}
			}
			else
			{
				if (!includeContentCheckBox.Sensitive)
				{
					includeContentCheckBox.Sensitive = true;
					includeContentCheckBox.State = includeContentWasChecked ? CheckBoxState.On : CheckBoxState.Off;
				}
			}

			bool showPdfOptions = false;
			bool showTextOptions = false;
			bool showTextPreview = false;

			// This call is not awaited. An async method runs synchronously until its first await,
			// so when no content export is awaited, the outline document is already rebuilt before
			// the preview text is read below.
			RefreshContentAsync();

			Ixlerio.__xx___xx_xx_x___x_____ format = SelectedFormat;
			switch (format)
			{
				case Ixlerio.__xx___xx_xx_x___x_____.Pdf:
					showPdfOptions = true;
					break;
				case Ixlerio.__xx___xx_xx_x___x_____.Text:
					showTextOptions = true;
					string txt;
					// With the text option on, two nodes are located from the document root and
					// the text between their positions is extracted. Without it, the plain text of
					// the whole root is used.
					if (_x_xx__xx__x_xxx___x_xx_.Settings._x__xxxx_____xxxxx__x_)
					{
						Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ thNode, pNode;
						outlineDocument.____xx___x_x_x_____x__xx(outlineDocument._xxxxx__x_x_xx_xx_, false, out thNode, out pNode);
						txt = outlineDocument.__xxxx_xx_xx_xxxx_x_x__(thNode.__xxx_x_xxx_xxx_x_____xx, pNode.__xxx_x_xxx_xxx_x_____xx, null);
					}
					else
					{
						txt = outlineDocument.__x_x_xxx_x__xx_x__xxx(outlineDocument._xxxxx__x_x_xx_xx_);
					}
					SetPreviewText(txt);
					showTextPreview = true;
					break;
				case Ixlerio.__xx___xx_xx_x___x_____.Markdown:
					{
						// Markdown starts from the same plain text as Text and then passes it
						// through two transformations in order, before it goes into the text
						// preview.
						string txt = outlineDocument.__x_x_xxx_x__xx_x__xxx(outlineDocument._xxxxx__x_x_xx_xx_);
						txt = Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__._xxx_x___x_____x_x_x___x(txt);
						txt = Ixlerio._xx_x_xxx__x___x_xxxx_x._xx_x_x_x__xx_xx___x__x(txt, true, false);
						SetPreviewText(txt);
						showTextPreview = true;
						break;
					}
			}

			// The hidden preview gets zero height and a zero-width border, so only the visible one
			// takes space in the preview column.
			if (showTextPreview)
			{
				outlineWidget.HeightRequest = 0;
				textWidget.HeightRequest = 600;
				outlineFrame.BorderWidth = 0;
				textFrame.BorderWidth = 1;
			}
			else
			{
				outlineWidget.HeightRequest = 600;
				textWidget.HeightRequest = 0;
				outlineFrame.BorderWidth = 1;
				textFrame.BorderWidth = 0;
			}

			textWidget.Visible = showTextPreview;
			outlineWidget.Visible = !showTextPreview;

			foreach (Widget w in pdfOptionWidgets)
			{
				w.Visible = showPdfOptions;
			}

			foreach (Widget w in textOptionWidgets)
			{
				w.Visible = showTextOptions;
			}
		}

		/// <summary>
		/// Replaces the content of the text view's root with the given text. ExportText and
		/// ExportMarkdown later read it back from there.
		/// </summary>
		private void SetPreviewText(string text)
		{
			textView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxx_xxxxx__xx_x_x_x___(textView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxxxx__x_x_xx_xx_, text);
		}

		/// <summary>
		/// Converts the zoom percent to the popup's value as zoom * 0.01 - 0.5 and converts it back
		/// with (value + 0.5) * 100, truncated and capped at 140. For example, 100 becomes 0.5, a
		/// value of 0.734 becomes 123, and 1.0 would be 150 but is capped at 140. The popup is
		/// placed directly below the button.
		/// </summary>
		private void OnZoomClicked(object sender, EventArgs e)
		{
			WindowFrame popup = new _x____xx____xx_x_xxx__(zoomButton, outlineView._xxx_xx__x___x_x_x____x._x_xx__x_x_x_xx_x_x_xxx * 0.01 - 0.5, (double value) =>
			{
				int zoom = (int)((value + 0.5) * 100);
				if (zoom > 140)
				{
					zoom = 140;
				}
				outlineView._xxx_xx__x___x_x_x____x._x_xx__x_x_x_xx_x_x_xxx = zoom;
				_x_xx__xx__x_xxx___x_xx_.Settings._x_x_____x__xx__x____x_x = zoom;
				zoomLabel.Text = ZoomText;
				OnZoomChanged();
			});
			Point location = _x_xx__xx__x_xxx___x_xx_.Platform._xxx_xx__x_____x_xx_xx(zoomButton);
			location.Y = location.Y + zoomButton.ScreenBounds.Height;
			popup.Location = location;
			popup.Show();
		}

		/// <summary>
		/// Rebuilds the outline document from the thoughts. It clears the document, resets the
		/// view, and then builds each thought's name, label, notes and optional exported content as
		/// text. The result goes either into one section per thought or into the root as a single
		/// block.
		/// </summary>
		private async Task RefreshContentAsync()
		{
			Guid targetId = default(Guid);
			outlineDocument._xxxx_x_xx_____xxx_xxxx_();
			outlineView._xxx_xx__x___x_x_x____x.___x_xxx_x__xxxxx__x__();
			// With page breaks on, the separator is the page-break marker. Otherwise a fixed
			// literal is used.
			string separator = _x_xx__xx__x_xxx___x_xx_.Settings._xx_x__xx_xxx___x_xxx_x ? Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__._x__xxx_xx_x_xxxx_xxx_xx : Unscramble("ÉÆß", "");
			// Separate sections are used only for PDF or HTML, and only when combining is off.
			// Text and Markdown always get one combined block.
			bool separateSections = !_x_xx__xx__x_xxx___x_xx_.Settings._x__x____x_xx___xxxxx_x_ && (SelectedFormat == Ixlerio.__xx___xx_xx_x___x_____.Pdf || SelectedFormat == Ixlerio.__xx___xx_xx_x___x_____.Html);
			// A separator is written before a thought only if the previous thought produced
			// output. For example, with A having notes, B being empty and C following, a separator
			// goes before B but none before C.
			bool previousWasEmpty = true;
			StringBuilder content = new StringBuilder();
			int index = 0;
			// Created once, before the loop, and only when the content option is on. The loop uses
			// it under the same flag, so it is non-null wherever it is used.
			_x_x_xx_xxxx__x___xx_xx_ contentExporter = null;
			if (_x_xx__xx__x_xxx___x_xx_.Settings._x__xx_xxx_x_xx_xx______)
			{
				contentExporter = new _x_x_xx_xxxx__x___xx_xx_(brain, null, Ixlerio.______x__xx___xxx______._xx_xx_____x_xx_xx_xxxx_.Rich, Ixlerio.__xx__xxxx_x_____xxxxxx.Default, false, false, false);
			}
			foreach (Guid thoughtId in thoughtIds)
			{
				if (separateSections)
				{
					// The first thought fills the existing root node. Each later thought gets a
					// new node, and the buffer is cleared so that each section holds only its own
					// thought.
					if (index == 0)
					{
						targetId = outlineDocument._xxxxx__x_x_xx_xx_;
					}
					else
					{
						targetId = outlineDocument.____xxxxx___xx__x____x_x(0, null);
					}
					content.Clear();
				}
				if (!previousWasEmpty)
				{
					if (_x_xx__xx__x_xxx___x_xx_.Settings.__x__xxx__xx_________xx_ || _x_xx__xx__x_xxx___x_xx_.Settings._xx_x__xx_xxx___x_xxx_x)
					{
						content.Append(Unscramble("O", "ì \u001F\u0019\u00A0\"Ü~") + separator + Unscramble("\u0099\u0090", "´@)u2ÑMOþ\u007F"));
					}
				}
				// Reset for this thought. Any of the name, label, notes or content steps below
				// sets it back to false when it appends something.
				previousWasEmpty = true;
				string notes;
				if (_x_xx__xx__x_xxx___x_xx_.Settings._x__x_x_x_xxxx_xxx___x)
				{
					WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought = brain.FindThought(thoughtId).Thought;
					if (thought != null)
					{
						content.Append(Unscramble("28", "") + Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__._xx_x__xxx_xxxx_xxx____(thought._xx__xxxxxx__x______xx, false) + Unscramble("q", "ßÎÒùãé`p"));
						previousWasEmpty = false;
					}
				}
				if (_x_xx__xx__x_xxx___x_xx_.Settings.________xx____x_xxx_x_x)
				{
					WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ thought = brain.FindThought(thoughtId).Thought;
					if (thought.Label != null)
					{
						content.Append(Unscramble("DMV\\", "\u001Fè^\u0001$") + Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__._xx_x__xxx_xxxx_xxx____(thought.Label, false) + Unscramble("¾", "g1ÉR'¡R'\u00A0"));
						previousWasEmpty = false;
					}
				}
				string notesPath;
				DateTime notesModified;
				// Notes are fetched as HTML. A fixed reference prefix built from two constants is
				// then rewritten to include a per-thought string from the brain, with backslashes
				// turned into forward slashes.
				notes = brain._x_x___xxxxxx__xxxx_xx__(thoughtId, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Html, out notesPath, out notesModified, true);
				notes = notes.Replace(Unscramble("n\u0012", "ð®S@Ò\u0080¦ê¤\u009F6Ì") + WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxxxx______xx_x_xx__x_ + Unscramble("\u0002", "\u009Dç»ëÍ}zàË") + WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxx___xxx_xxx_xx_x_xx_ + Unscramble("ç", "Yæ\u000B}.'\u008B±"), Unscramble("\u009Cà©¿±\u0081ÑÝÖ", "") + brain.__x_xx_xxxxx___x___xx_x_(thoughtId).Replace('\\', '/') + Unscramble("&", "") + WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxxxx______xx_x_xx__x_ + Unscramble("³", "") + WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_._xxx___xxx_xxx_xx_x_xx_ + Unscramble("»", "ÑÚÍ\u001A9"));
				if (!string.IsNullOrWhiteSpace(notes))
				{
					content.Append(notes);
					// Makes sure the notes end with the expected terminator before more text
					// follows.
					if (!notes.EndsWith(Unscramble("\u009E", "")))
					{
						content.Append(Unscramble("\0", "\u0083_HÞxôQ\u00A0#Û."));
					}
					previousWasEmpty = false;
				}
				if (_x_xx__xx__x_xxx___x_xx_.Settings._x__xx_xxx_x_xx_xx______)
				{
					contentExporter._____xx__xxx_x_x_xxxxx(thoughtId, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Html, false);
					// This await is the first point where the method can yield. After it, the rest
					// of the loop and the final write can run after UpdateFormat has already
					// returned.
					await contentExporter.__x__x_x__xx_x____x_x__x._____xxx____x_x_x__xxx__(thoughtId, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Html, false, false);
					string exported = contentExporter.__x__x_x__xx_x____x_x__x._xx__xx____xx_x_____xx();
					content.Append(exported);
				}
				if (separateSections)
				{
					// Writes this thought's section into its node. The combined case writes once
					// into the root after the loop.
					outlineDocument._xxx_xxxxx__xx_x_x_x___(targetId, content.ToString());
				}
				index++;
				// Cleared so that a later iteration never reuses this node id.
				targetId = default(Guid);
			}
			if (!separateSections)
			{
				outlineDocument._xxx_xxxxx__xx_x_x_x___(outlineDocument._xxxxx__x_x_xx_xx_, content.ToString());
			}
		}

		/// <summary>
		/// Reverses the string scrambling. The seed is the sum of the first four key characters,
		/// and each character i is XORed with (seed + 7i) % 255, because % binds tighter than ^.
		/// For a key summing to 300, the masks are 45, 52, 59 and so on. Since XOR undoes itself,
		/// the same routine also scrambles.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private void OnShown(object sender, EventArgs args)
		{
		}

		/// <summary>
		/// Chooses the file extension and filter for the format and offers the single thought's
		/// name, or a localized default, as the file name. It then checks the chosen path and
		/// starts the export.
		/// </summary>
		private void Export()
		{
			string extension = null;
			string filterName = null;
			object selected = formatList.SelectedItem;
			if (selected is Ixlerio.__xx___xx_xx_x___x_____)
			{
				switch ((Ixlerio.__xx___xx_xx_x___x_____)selected)
				{
					case Ixlerio.__xx___xx_xx_x___x_____.Pdf:
						extension = Unscramble("F\u001F\u0012\u001B", "");
						filterName = Unscramble("ÃÞç\u0088éßÑ¡", "Aü\u008FÅ\u0006V\u0081kÈðB¼ä1");
						break;
					case Ixlerio.__xx___xx_xx_x___x_____.Html:
						extension = Unscramble("8uPF^", "ìæ\u000F3;\u0011[¨");
						filterName = Unscramble("¡¤º²&K}wG", "¯n-\u009E´");
						break;
					case Ixlerio.__xx___xx_xx_x___x_____.Text:
						extension = Unscramble("J\u0006\u0016", "â¸l\\cË?\u0082");
						filterName = Unscramble("BwoOO]N.g\u0008<0\u0006", "^ê1\u0094U5o\u009Cß");
						break;
					case Ixlerio.__xx___xx_xx_x___x_____.Markdown:
						extension = Unscramble("=nY\\", "«XDÊø¬\u000Cµ\u009B\u0087³");
						filterName = Unscramble("", "¿I¹\u000EXÝ5Í");
						break;
				}
			}
			SaveFileDialog dialog = new SaveFileDialog(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", "úb-S\u001B"), 0, false));
			string fileName = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("\u009A\u008C\u008D\u009F\u0095e'Se{DXV~.+:;8\n\u001F\\,îóçáðÆÎ", "¾ÅvãÌ\u00A0.#B-À"), 0, false);
			// When only one thought is exported, its name becomes the suggested file name.
			if (thoughtIds.Count == 1)
			{
				fileName = brain.FindThought(thoughtIds[0]).Thought._xx__xxxxxx__x______xx;
			}
			dialog.InitialFileName = fileName + extension;
			FileDialogFilter filter = new FileDialogFilter(filterName, new string[] { Unscramble("ê", "o#7öe]ë\u0096e\u001D") + extension });
			dialog.Filters.Add(filter);
			dialog.ActiveFilter = filter;
			if (dialog.Run(DesktopMainWindow.Current))
			{
				string path = dialog.FileName;
				// The extension is appended unless the path already ends with it, compared without
				// regard to case.
				if (!path.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase))
				{
					path += extension;
				}
				// If the file exists and the path check does not return Ok, only a message is
				// shown and nothing is written.
				if (File.Exists(path) && WelreLio._____x__x__x__xxx_______._x_x_x_______x____x__xx.____x_x_xx___x_xxxx_xx_x(path) != WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_x_x_x_x_xxxx__x_x.Ok)
				{
					_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", "r:\u0092Ôy\u0004"), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("Af~c{KXeS$?a\u00104\u0008\u000E>\u0016ãìëñ", "¨\u008F-\u009CNÇÓÊ;ê·\u0089ã±§z\u009C"), new string[] { path }));
				}
				else
				{
					string title = Path.GetFileNameWithoutExtension(path);
					// ExportAsync is not awaited, so Close below runs as soon as the export
					// yields, while the export continues on its own.
					ExportAsync(formatList.SelectedItem, path, title);
				}
				Close();
			}
		}

		/// <summary>
		/// Optionally resolves links in the outline document to display text, reports how many
		/// stayed unresolved, and then calls the writer for the chosen format. Link resolution runs
		/// before the writers because they read the rewritten document.
		/// </summary>
		private async Task ExportAsync(object format, string fileName, string title)
		{
			int unresolvedCount = 0;
			if (_x_xx__xx__x_xxx___x_xx_.Settings.___x___xx_xxxxxxxxxx____)
			{
				string text = outlineDocument.__x_x_xxx_x__xx_x__xxx(outlineDocument._xxxxx__x_x_xx_xx_);
				MatchCollection matches = Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__._x_xxxx_x_xxx_x__x___x_x.Matches(text);
				if (matches.Count > 0)
				{
					StringBuilder result = new StringBuilder();
					int position = 0;
					// Copies the text between matches unchanged and strips the first and last
					// character of each match to get the link text. For a match at index 2 with
					// length 4, the code appends text[0..2], uses the link text Substring(3, 2)
					// and moves position to 6. The tail after the last match is appended at the
					// end.
					foreach (Match match in matches)
					{
						result.Append(text.Substring(position, match.Index - position));
						string linkText = text.Substring(match.Index + 1, match.Length - 2);
						Guid linkBrainId = default(Guid);
						Guid linkThoughtId = default(Guid);
						WelreLio._____x__x__x__xxx_______._x_x_x_______x____x__xx.__xx_x_x_x____xx__xxxxxx(linkText, ref linkBrainId, ref linkThoughtId);
						// A link that names no brain is looked up in the current brain.
						if (linkBrainId == default(Guid))
						{
							linkBrainId = brain.___x__x_xxxx__x__xxx__x_;
						}
						string replacement = linkText;
						WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<string> lookup = await brain._xx_x_xx___xx____xxxxx.__xxx_x_x_xxx__x_xx__x_x.___xxx_x__xx___________(linkBrainId, new Guid?(linkThoughtId), WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x__x_x_xxx_x___x__.Cached);
						// A failed or empty lookup keeps the original link text and counts it as
						// unresolved, so the output still has one wrapped entry for each match.
						if (lookup.IsSuccess() && lookup.Item != null)
						{
							replacement = lookup.Item;
						}
						else
						{
							unresolvedCount++;
						}
						result.Append(string.Concat(Unscramble("G", ""), replacement, Unscramble("]", "")));
						position = match.Index + match.Length;
					}
					result.Append(text.Substring(position));
					outlineDocument._xxx_xxxxx__xx_x_x_x___(outlineDocument._xxxxx__x_x_xx_xx_, result.ToString());
				}
			}
			if (unresolvedCount > 0)
			{
				// The unresolved count is passed twice, each time with its own format string, into
				// the localized message.
				_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("\u008C¦·±\u008B\u008CÜºsmnbx`DQL-\" !r%\u000B\u0018\u0014\u001AâÙûÜÇÝäßÑ°«»®¶\u008D\u008D£\u008Fi\u007F", ""), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("Uq~JBS\u0015\u0001;56*\0(\u001C\u0019ôåêøé\u008AíÓÐ¬¢ª\u0081³¤\u008F\u0085¬hh{rtW}TZj4!'", "FôÃ\u0012k2\u0089·# \u0091/±í"), 1, new string[] { unresolvedCount.ToString(Unscramble("i\u001E", "AcË¶zÀÂyQ")), unresolvedCount.ToString(Unscramble("Ô\u0091", "\n\u0087²V\u00056{ñ")) }));
			}
			if (format is Ixlerio.__xx___xx_xx_x___x_____)
			{
				switch ((Ixlerio.__xx___xx_xx_x___x_____)format)
				{
					case Ixlerio.__xx___xx_xx_x___x_____.Pdf:
						ExportPdf(title, fileName);
						break;
					case Ixlerio.__xx___xx_xx_x___x_____.Html:
						ExportHtml(title, fileName);
						break;
					case Ixlerio.__xx___xx_xx_x___x_____.Text:
						ExportText(title, fileName);
						break;
					case Ixlerio.__xx___xx_xx_x___x_____.Markdown:
						ExportMarkdown(title, fileName);
						break;
				}
			}
		}

		/// <summary>
		/// Builds a PDF exporter for the outline document with the preview's style, and shows a
		/// running progress notification. The writer uses a 612 by 792 page, the preview zoom and
		/// the PDF option flag. On completion the notification is marked Completed and the file is
		/// opened.
		/// </summary>
		internal void ExportPdf(string title, string fileName)
		{
			Ixlerio.______x_xx____xxx_xx_x_._xxx_xxx__xx___x__xxxx exporter = Ixlerio.______x_xx____xxx_xx_x_._xxx_xxx__xx___x__xxxx._xx_xxxxx__x_x__x__x__(outlineDocument);
			exporter._x_x__x_x_x_xx_xxxxxx___ = outlineView._xxx_xx__x___x_x_x____x._x_x__x_x_x_xx_xxxxxx___;
			exporter.____xx______x_x_xx___x_x(viewStyle, _x_xx__xx__x_xxx___x_xx_.Settings.__x___x_______x_____);
			WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_ progress = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.____x____xx_x_______xxx(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Unscramble("", "Rýl.o²\u0018\u0011ãj#§±y"), 0, false), brain.__x__xxxxxx_x_xx____x___, WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.Running, WelreLio._____x__x__x__xxx_______.NotificationPriority.Export);
			_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progress);
			exporter.__x__xx_x__xx_xx__x____(fileName, title, DesktopConstants.__xx_xx__x_________xxxx_, 612, 792, outlineView._xxx_xx__x___x_x_x____x._x_xx__x_x_x_xx_x_x_xxx, _x_xx__xx__x_xxx___x_xx_.Settings.__xxx_xxx__xxx__xxx_xx_x, (int page, float fraction) =>
			{
				// The fraction is turned into a whole percent, so 0.375 becomes 37, before the
				// notification is refreshed and the progress is logged.
				progress.__xxxx___x_x__xx_____x_x = (int)(fraction * 100);
				_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progress);
				Console.WriteLine(Unscramble("", "") + string.Format("{0}", page) + Unscramble("", "z¶òA\u0005\u0003p`/r-2!") + (fraction * 100).ToString(Unscramble("¶1", "\u009EçM%M¬")) + Unscramble("ýö", ""));
			}, () =>
			{
				progress._xxx___xx_xx_xxx___xx_xx = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.Completed;
				_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(progress);
				_xx_x_x______x____xx__.OpenPath(fileName);
			});
		}

		/// <summary>
		/// Lists every exported thought with HTML format and Unlimited scope. Attachments and
		/// images are copied relative to the target folder, and the document is written with the
		/// maps they return. The result is then launched as a URL made of a fixed prefix plus the
		/// path.
		/// </summary>
		internal void ExportHtml(string title, string fileName)
		{
			string folder = Path.GetDirectoryName(fileName);
			List<WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx> items = new List<WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx>();
			foreach (Guid thoughtId in thoughtIds)
			{
				items.Add(new WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx(thoughtId, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Html, WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_.Unlimited));
			}
			Dictionary<string, string> attachments = _x_x_xx_xxxx__x___xx_xx_._x__xxxxxxxxx__x_x_x_x(brain, false, outlineDocument, items, folder);
			Dictionary<string, string> images = _x_x_xx_xxxx__x___xx_xx_._______x_x_x_x___xxxxx__(outlineView._xxx_xx__x___x_x_x____x.______xxxxx__xxxxxx__x_.___x____xx_x___xx__x__x, brain, outlineDocument, folder);
			outlineDocument.____xxxxx_x_x_x____x_xx(fileName, title, outlineView._xxx_xx__x___x_x_x____x.__x__x___x______xx_x, images, attachments);
			_xx_x_x______x____xx__.LaunchUrl(Unscramble("", "µØ8\u001F)\u0097") + fileName, true);
		}

		/// <summary>
		/// Writes exactly what the text preview shows, encoded as UTF-8 with a byte-order mark, and
		/// then opens the file.
		/// </summary>
		internal void ExportText(string title, string fileName)
		{
			string txt = textView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x.__x_x_xxx_x__xx_x__xxx(textView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxxxx__x_x_xx_xx_);

			File.WriteAllText(fileName, txt, new UTF8Encoding(true));

			_xx_x_x______x____xx__.OpenPath(fileName);
		}

		/// <summary>
		/// The same as ExportText: the Markdown preview text is written as UTF-8 with a byte-order
		/// mark and then opened.
		/// </summary>
		internal void ExportMarkdown(string title, string fileName)
		{
			string txt = textView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x.__x_x_xxx_x__xx_x__xxx(textView._xxx_xx__x___x_x_x____x._x___x____x_xx__xx_xxx_x._xxxxx__x_x_xx_xx_);

			File.WriteAllText(fileName, txt, new UTF8Encoding(true));

			_xx_x_x______x____xx__.OpenPath(fileName);
		}
	}
}
