/*
 * Builds and runs a dialog that exports one or more thoughts from a brain as a web page, an
 * archive, HTML or plain text. BuildUi lays out an options column and a preview column, seeding
 * every control from the shared static setting it mirrors and writing that setting back when the
 * control changes. Changes flow into UpdatePreview and RefreshNotesAsync, which rebuild the notes
 * text in the notes view's document and choose which of two preview views is shown. OnExport asks
 * for a target file and starts ExportAsync. ExportAsync can rewrite links in the document, then
 * hands off to the exporter for the chosen format.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using Ixlerio;
using Ixlerio._xxxx_x___xxx_x__x_xx_xx;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using ExportFormat = Ixlerio._x_x___x_xx__x___x_____x;
using SaveFormat = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
	/// <summary>
	/// The constructor's arguments must all be stored before BuildUi runs, because building the
	/// layout reads thoughtIds and appearance immediately.
	/// </summary>
	public class ExportWindow : _xx__x_x_x__xx__xx_xx__x
	{
		/// <summary>
		/// The thoughts being exported, in export order. A count above one adds the multi-thought
		/// options, and a count of exactly one supplies the default file name.
		/// </summary>
		IReadOnlyList<Guid> thoughtIds;
		_x_x__x_xxxx___x_x__xxx brain;
		/// <summary>
		/// Rich-text preview view; its document is the working document that RefreshNotesAsync
		/// fills and the exporters read.
		/// </summary>
		IIxlerioWrapperView notesView;
		/// <summary>
		/// Source preview used for the HTML and text formats; ExportHtml and ExportText save its
		/// document text verbatim.
		/// </summary>
		IIxlerioWrapperView htmlView;
		FrameBox notesFrame;
		FrameBox htmlFrame;
		Widget notesWidget;
		Widget htmlWidget;
		VBox notesBox;
		VBox htmlBox;
		_xx__x___xx_______ appearance;
		ListBox formatList;
		ComboBox fontCombo;
		ComboBox fontStyleCombo;
		CheckBox indexCheck;
		/// <summary>
		/// State of the index checkbox before a format that cannot use it disabled the box, so it
		/// can be restored when such a format is left.
		/// </summary>
		bool indexCheckWasOn;
		const int PreviewHeight = 600;
		_xx___x__xxx_______x__ zoomButton;
		CheckBox separatorCheck;
		__xx____x_x_xxx____x_xxx zoomLabel;

		/// <summary>
		/// Shortcut to the notes view's document. It is only valid after BuildUi has created
		/// notesView.
		/// </summary>
		Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___ Document {
			get {
				return notesView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__;
			}
		}

		string windowTitle = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("\u008B¿¼\u0088\u0084\u0095×BzjwiAo]Z5*+;(M>\u0018\u000C\u0013ã", "]\u008B¸.èx"), 0, false);
		List<Widget> settingsWidgets = new List<Widget> ();
		List<Widget> searchWidgets = new List<Widget> ();

		public ExportWindow (_x_x__x_xxxx___x_x__xxx brain, IReadOnlyList<Guid> thoughtIds, _xx__x___xx_______ appearance) 
		{
			this.brain = brain;
			this.thoughtIds = thoughtIds;
			this.appearance = appearance;
			BuildUi ();
		}

		/// <summary>
		/// Fixed 24 by 24 button whose tooltip goes through the same localisation call as every
		/// other label.
		/// </summary>
		static _xx___x__xxx_______x__ CreateToolButton (string text, string tooltip)
		{
			return new _xx___x__xxx_______x__ (text, null)
				{
					TooltipText = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (tooltip, 0, false),
					WidthRequest = 24,
					HeightRequest = 24,
				};
		}

		/// <summary>
		/// Combines each character with a position-dependent value. The seed is the sum of the
		/// key's first four characters, and character i is XORed with (seed + 7i) mod 255. For a
		/// key starting "ABCD" the seed is 65+66+67+68 = 266, so character 0 is XORed with 11 and
		/// character 1 with 18. XOR masks always lie in 0 to 254, and applying the same key twice
		/// restores the input.
		/// </summary>
		static string Decode (string text, string key)
		{
			var seed = (char)(key [0] + key [1] + key [2] + key [3]);

			var chars = text.ToCharArray ();
			for (var i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ ((seed + i * 7) % 255));
			}
			return new string (chars);
		}

		/// <summary>
		/// Label text for the zoom row: a localised prefix, a separator and the notes view's
		/// current zoom value. It must only be read after notesView exists.
		/// </summary>
		string ZoomText {
			get {
				return __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("_KH\\XYk\u000F!?\0\u001C\n2\u0012çþÿüÎÓ\u0080áÙ»¾\u0082±¥\u0083", "«\u00A0Ôù±Ê?\u0093"), 0, false) + Decode ("ËØ", "Z¸\u0090Nl") + notesView._x_x___xxx_xxxx_xxx_x_xx._xxxx___x__xx_xx___x_x__.ToString () + Decode ("¯", "");
			}
		}

		/// <summary>
		/// Builds the font from the stored font name and style flag and passes the same member of
		/// it four times to the notes view. Both font combo changes and zoom changes come through
		/// here.
		/// </summary>
		void ApplyFont ()
		{
			var font = Ixlerio._x__x__x_x_xx_x_xxxx___.__x___x__x__x_xxxx_xxx.__x_xxx_x___x_x_________ (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx____x_x__x__x_____, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x__x_x__x_x__xxx____);
			notesView._x_x___xxx_xxxx_xxx_x_xx._x_x__x_xx___x__x___ (font._x__xx_xx___x__x, font._x__xx_xx___x__x, font._x__xx_xx___x__x, font._x__xx_xx___x__x);
		}

		void OnFontChanged ()
		{
			ApplyFont ();
		}

		/// <summary>
		/// The order of construction matters. notesView must exist before ApplyFont and ZoomText,
		/// which read it. indexCheck, formatList and both preview widgets and frames must exist
		/// before the final UpdatePreview call, which touches all of them.
		/// </summary>
		void BuildUi ()
		{
			Title = windowTitle;

			var mainBox = new HBox ();
			Content = mainBox;

			var optionsBox = new VBox ();
			mainBox.PackStart (optionsBox);

			var previewBox = new VBox () {
				Spacing = 0,
			};
			mainBox.PackStart (previewBox);

			// The count label, separator, combine and page-break options exist only when several
			// thoughts are exported. Code that touches separatorCheck must therefore stay inside a
			// Count > 1 branch.
			if (thoughtIds.Count > 1) {
				var countLabel = new __xx____x_x_xxx____x_xxx (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("Âäõ÷ÍÎ\u009EôÌ\u00A0\u00AD§¿¥\u0087\u008C\u0083\u0090`bg4hF\\BO1(&0\u000F\t\u001D", "*°iB\u0002"), 0, false)) {
					MarginBottom = 20,
				};
				optionsBox.PackStart (countLabel);
			}

			var contentHeader = new __xx____x_x_xxx____x_xxx (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("", ""), 0, false));
			contentHeader.Font = contentHeader.Font.WithWeight (FontWeight.Bold);
			optionsBox.PackStart (contentHeader);

			var includeNameCheck = new _xx__x_x__xxxxx_x_xx_x_ (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("©\u009D\u009Aoev6\\THUO'\r?4+\u0008\t\u001D\u000E¯ÜçùèÃÃÆí©³¢°¯", ""), 0, false));
			optionsBox.PackStart (includeNameCheck);
			includeNameCheck.State = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__xx__xxxxx_xxxx__xxxx__ ? CheckBoxState.On : CheckBoxState.Off;
			// Each content option follows the same pattern: write the setting, then rebuild the
			// preview text so the preview matches what will be exported.
			includeNameCheck.Toggled += (sender, e) => {
				___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__xx__xxxxx_xxxx__xxxx__ = includeNameCheck.State == CheckBoxState.On;
				RefreshNotesAsync ();
			};

			var includeLabelCheck = new _xx__x_x__xxxxx_x_xx_x_ (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("åÁÎÚÒ£å\u0091«\u0085\u0086\u009A\u0090¸khgtEIZ\u001Bh+%$?7\u0012!\u0015\u0019çåã", ""), 0, false));
			optionsBox.PackStart (includeLabelCheck);
			includeLabelCheck.State = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_xxx_xxxxx__x__x__xxx ? CheckBoxState.On : CheckBoxState.Off;
			includeLabelCheck.Toggled += (sender, e) => {
				___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_xxx_xxxxx__x__x__xxx = includeLabelCheck.State == CheckBoxState.On;
				RefreshNotesAsync ();
			};

			indexCheck = new _xx__x_x__xxxxx_x_xx_x_ (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("", "k¡ß>ÐU\u0005\u009Fþ"), 0, false));
			optionsBox.PackStart (indexCheck);
			// The box starts from the stored setting. UpdatePreview may immediately force it off
			// and disable it if the stored format is HTML or text.
			indexCheck.State = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx_x____xx_______xx_ ? CheckBoxState.On : CheckBoxState.Off;
			indexCheck.Toggled += (sender, e) => {
				___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx_x____xx_______xx_ = indexCheck.State == CheckBoxState.On;
				RefreshNotesAsync ();
			};

			if (thoughtIds.Count > 1) {
				separatorCheck = new _xx__x_x__xxxxx_x_xx_x_ (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("\u0081¥²¶\u008E\u008FÁµ\u008F`mg\u007FeGLCP!%&w(\u0008\u001C\u001C\u0006ìäåùóôØØÞ±", ""), 0, false));
				optionsBox.PackStart (separatorCheck);
				separatorCheck.State = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.____xxx__xx_x_x_x___x__x ? CheckBoxState.On : CheckBoxState.Off;
				separatorCheck.Toggled += (sender, e) => {
					___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.____xxx__xx_x_x_x___x__x = separatorCheck.State == CheckBoxState.On;
					RefreshNotesAsync ();
				};
			}

			var resolveLinksCheck = new _xx__x_x__xxxxx_x_xx_x_ (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("\u001C6\u0007\u0001\u001B\u001C¬ÊâòÿÑÉ÷Õ¢½¢³³\u0090Å§\u008Ad_jtILDG^(3\u001B\u0007\u0010\u0010", "Ïôë§£¦"), 0, false));
			optionsBox.PackStart (resolveLinksCheck);
			resolveLinksCheck.State = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_x__xxxx__x____x ? CheckBoxState.On : CheckBoxState.Off;
			// This setting only changes export behaviour in ExportAsync, so toggling it does not
			// refresh the preview.
			resolveLinksCheck.Toggled += (sender, e) => {
				___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_x__xxxx__x____x = resolveLinksCheck.State == CheckBoxState.On;
			};

			var darkModeCheck = new _xx__x_x__xxxxx_x_xx_x_ (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("+\u001F\u001Cèäõ·ãÕËÔÈ¦\u008E¾»ª\u008B\u0088\u009A\u008F-]yqkC}U\\'", ""), 0, false));
			optionsBox.PackStart (darkModeCheck);
			darkModeCheck.State = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_xxxxx______x__xxxx_x ? CheckBoxState.On : CheckBoxState.Off;
			// Dark mode re-applies the appearance to both previews. It then repaints each
			// container from its own view's resulting colour, because the containers do not follow
			// the views' colours by themselves.
			darkModeCheck.Toggled += (sender, e) => {
				___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_xxxxx______x__xxxx_x = darkModeCheck.State == CheckBoxState.On;

				notesView._x_x___xxx_xxxx_xxx_x_xx.___xx_x_x_x_x__xx (appearance, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_xxxxx______x__xxxx_x);
				htmlView._x_x___xxx_xxxx_xxx_x_xx.___xx_x_x_x_x__xx (appearance, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_xxxxx______x__xxxx_x);

				notesBox.BackgroundColor = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx (notesView._x_x___xxx_xxxx_xxx_x_xx._x__xxxx___xxx_x_x__x_._xx_x___xxx_xxx_x_xxx__);
	
				htmlBox.BackgroundColor = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx (htmlView._x_x___xxx_xxxx_xxx_x_xx._x__xxxx___xxx_x_x__x_._xx_x___xxx_xxx_x_xxx__);
			};

			if (thoughtIds.Count > 1) {
				var combineCheck = new _xx__x_x__xxxxx_x_xx_x_ (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("", "b\u0018ºhò0º\u00906"), 0, false));
				optionsBox.PackStart (combineCheck);
				combineCheck.State = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__xxx_xxx__xx_xxxx_xx__ ? CheckBoxState.On : CheckBoxState.Off;
				combineCheck.Toggled += (sender, e) => {
					___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__xxx_xxx__xx_xxxx_xx__ = combineCheck.State == CheckBoxState.On;
					RefreshNotesAsync ();
				};
			}

			var formatHeader = new __xx____x_x_xxx____x_xxx (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("ÊüýÏÅÖ\u0096ü´¨µ¯\u0087\u00AD\u009F\u0094\u008Bkhzo\u000Co_ES$8", ""), 0, false)) { 
				MarginTop = 20,
			};
			formatHeader.Font = formatHeader.Font.WithWeight (FontWeight.Bold);
			optionsBox.PackStart (formatHeader);

			formatList = new __xx_xx_xx__x_x_xxxxx__ {
				WidthRequest = 200,
				HeightRequest = 80,
			};

			// The list needs more height when this platform flag is off: 108 instead of 80.
			if (!__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_) {
				formatList.HeightRequest = 108d;
			}

			// Items are keyed by ExportFormat values, so SelectedItem can be cast straight back to
			// ExportFormat in SelectedFormat and OnFormatSelectionChanged.
			formatList.Items.Add (ExportFormat.WebPage, __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("\u0088º»\u008D\u0087\u0088Ø¾wirnDl@UH).<-N7*3", ""), 0, false));
			formatList.Items.Add (ExportFormat.Archive, __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("¸mj~vG\tmGY\">4\u001C0\u0005\u0018\u0019\u001Eìý¾ßÊèà", ""), 0, false));
			formatList.Items.Add (ExportFormat.Html, __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("\u0008:;\r\u0007\u0008X>öîóíÅãÁÖÉ®¯¿¬ñ«\u008C\u0086\u0090gefv", ""), 0, false));
			formatList.Items.Add (ExportFormat.Text, __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("", "\u0081*IeÕ"), 0, false));

			// The stored format is selected before the handler is attached, so restoring it does
			// not fire OnFormatSelectionChanged during construction.
			formatList.SelectedItem = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x__xx_x__xx____xx__xxxx;
			formatList.SelectionChanged += OnFormatSelectionChanged;

			optionsBox.PackStart (formatList);

			var webHeader = new __xx____x_x_xxx____x_xxx (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("", ""), 0, false)) {
				MarginTop = 30,
			};
			webHeader.Font = webHeader.Font.WithWeight (FontWeight.Bold);
			optionsBox.PackStart (webHeader);

			var fontRow = new HBox ();

			var fontLabel = new __xx____x_x_xxx____x_xxx (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("\u0083§´°\u008C\u008Dß¨rbhpnFDR]Lh\u001D5<\u0007:\u0019\r\u001B", "ià\u0001|[aýââ\u0007H#"), 0, false) + Decode ("I", "©|\u00149¿"));
			fontRow.PackStart (fontLabel);

			fontCombo = new _xx__x_x_xxxxx_xxx__ ();
			// The combo lists the names of every font the library offers. The selected text is
			// stored directly as the font name setting.
			foreach (var fontName in Ixlerio._x__x__x_x_xx_x_xxxx___.__x___x__x__x_xxxx_xxx._xxx_xxx_____xxx_x__xx_.Select (font => font.___xx___xx_xxx_xx___xx__)) {
				fontCombo.Items.Add (fontName);
			}
			fontCombo.SelectedItem = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx____x_x__x__x_____;
			fontCombo.SelectionChanged += (sender, e) => {
				___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx____x_x__x__x_____ = fontCombo.SelectedText;
				OnFontChanged ();
			};
			fontRow.PackStart (fontCombo);

			optionsBox.PackStart (fontRow);

			var fontStyleRow = new HBox ();

			var fontStyleLabel = new __xx____x_x_xxx____x_xxx (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("/\u001B\u0018ìèé»ÌÑÏ×ÝÍ££·¾\u0091Ç\u00A0\u0096\u0099cBfrGGDVJ,#=", "Ä3[\u0018Ç8"), 0, false) + Decode (")", "\u009CüH1ª\u0003Ò¶"));
			fontStyleRow.PackStart (fontStyleLabel);

			fontStyleCombo = new _xx__x_x_xxxxx_xxx__ ();
			fontStyleCombo.Items.Add (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("§\u0083\u0090\u0094o` EnFLTJZ(.1(L9\u001F\u0005\n÷íúî", "Å\u0012'ä»Ë£0\u008D"), 0, false));
			fontStyleCombo.Items.Add (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("ÿ«¨¼¸¹Ë¼\u0081\u009FdlbrpFI@\u0014\r)!2.\u0007\n\u0002\u001C", "¹p¼ÔÅq1"), 0, false));

			fontStyleCombo.SelectedItem = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x__x_x__x_x__xxx____ ? __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("", "M[@ö/E]ÎY"), 0, false) : __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("²\u0094d`|}\u000Fx]S[!977\u0003\u0002\u001D[,ìøåêþÏÙ", "h$/;\u0097¨\u007F/"), 0, false);
			fontStyleCombo.SelectionChanged += (sender, e) => {
				// The style flag is true only when the selected text equals that one localised
				// entry. Any other choice, including a mismatch in translation, stores false.
				___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x__x_x__x_x__xxx____ =
					fontStyleCombo.SelectedText == __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (
						Decode ("AervNO\u0001fO!-7+\u0005\t\r\u0010\u000F\u00ADÆðöûÕÎÕË§",
							"îÕ\t76\u0098\t±"), 0, false);
				OnFontChanged ();
			};

			fontStyleRow.PackStart (fontStyleCombo);

			optionsBox.PackStart (fontStyleRow);

			var zoomRow = new HBox ();

			zoomLabel = new __xx____x_x_xxx____x_xxx ("");
			zoomButton = CreateToolButton (Decode ("\r\u0008\u0002,\u0007\u001Dêä¿ÜúÕÆÀÔ²ç\u0099º¿\u0082\u0089\u0080ÔVf\u007F{|D^\u001Dl(-8x\r\u0008\u000E\n-åÿúÆõÙÏ\u009FÈÑ¡", "äq\u0010ò¦{"), Decode ("", ""));
			// The zoom button opens a popup slider (OnZoomClicked) rather than changing the zoom
			// directly.
			zoomButton.__x_xxxx_x_____xx_x_xx = true;
			zoomButton.__________xx_____x_x__ += OnZoomClicked;
			zoomRow.PackStart (zoomLabel);
			zoomRow.PackStart (zoomButton);

			optionsBox.PackStart (zoomRow);

			// These rows are web-page-only settings; UpdatePreview shows them only while WebPage
			// is selected.
			settingsWidgets.Add (webHeader);
			settingsWidgets.Add (fontRow);
			settingsWidgets.Add (fontStyleRow);
			settingsWidgets.Add (zoomRow);

			if (thoughtIds.Count > 1) {
				var pageBreakCheck = new _xx__x_x__xxxxx_x_xx_x_ (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("ËÿüÈÄÕ\u0097\u0083µ«´¨\u0086®\u009E\u009Bujk{h\rzP_Z\u0004?1:\t\u001A", ""), 0, false));
				optionsBox.PackStart (pageBreakCheck);
				settingsWidgets.Add (pageBreakCheck);
				pageBreakCheck.State = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx__x____xx__xx_xxxxx ? CheckBoxState.On : CheckBoxState.Off;
				pageBreakCheck.Toggled += (sender, e) => {
					___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx__x____xx__xx_xxxxx = pageBreakCheck.State == CheckBoxState.On;
					// While page breaks are on, the separator checkbox is disabled, since
					// RefreshNotesAsync already inserts a separator whenever page breaks are set.
					// separatorCheck is never null here because both boxes are created only when
					// Count > 1.
					separatorCheck.Sensitive = !___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx__x____xx__xx_xxxxx;
					RefreshNotesAsync ();
				};
			}
			var webOptionCheck = new _xx__x_x__xxxxx_x_xx_x_ (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("", ""), 0, false));
			optionsBox.PackStart (webOptionCheck);
			settingsWidgets.Add (webOptionCheck);
			webOptionCheck.State = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx_x__x__x_xxx___x_x_ ? CheckBoxState.On : CheckBoxState.Off;
			// Stored only; ExportWebPage reads this setting when it writes the file.
			webOptionCheck.Toggled += (sender, e) => {
				___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx_x__x__x_xxx___x_x_ = webOptionCheck.State == CheckBoxState.On;
			};

			var htmlHeader = new __xx____x_x_xxx____x_xxx (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("µ\u0091akar2`XTYK#\t;8\u0017\u0004\u0015\u0019\n«ÁòèÊÌÀÁÓ\u008B»¦°\u008F\u0089\u009D", ",\u0086\u0089µËIFi°¯"), 0, false)) { 
				MarginTop = 30,
			};
			htmlHeader.Font = htmlHeader.Font.WithWeight (FontWeight.Bold);
			optionsBox.PackStart (htmlHeader);

			var htmlResourcesCheck = new _xx__x_x__xxxxx_x_xx_x_ (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("ÎøùóÉÊ\u009Aø°¬±£»¡\u0083\u0090\u008Fol~c0fC]L$:;\u00022'\u0004\u001F\u0014ïéÃôîÈ", "1½\u0092\tÌ\u0007÷\rÒ"), 0, false));
			optionsBox.PackStart (htmlResourcesCheck);
			htmlResourcesCheck.State = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_x_x____x_xx_x__x__xx ? CheckBoxState.On : CheckBoxState.Off;
			// The HTML preview text depends on this setting, so toggling it reruns UpdatePreview
			// rather than only refreshing the notes.
			htmlResourcesCheck.Toggled += (sender, e) => {
				___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_x_x____x_xx_x__x__xx = htmlResourcesCheck.State == CheckBoxState.On;
				UpdatePreview ();
			};

			// HTML-only controls, shown by UpdatePreview only while Html is selected.
			searchWidgets.Add (htmlHeader);
			searchWidgets.Add (htmlResourcesCheck);

			// The notes preview renders rich text, and its zoom comes from the stored zoom
			// setting, which OnZoomClicked keeps in sync.
			notesWidget = ___x__x___xxx__xxxx_____.WindowManager._____x_xxx__x_x___xx__x_ (Ixlerio.____xx__xxx_x___x_xxx.None, true, out notesView);
			notesView._x_x___xxx_xxxx_xxx_x_xx.___xx_x_x_x_x__xx (appearance, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_xxxxx______x__xxxx_x);
			notesView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__._x_x___xx____xxxxx_xx__ = Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__.RichText;
			notesView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__._x_x____xxxxxxxx_x_x___x = true;
			notesView._x_x___xxx_xxxx_xxx_x_xx.____xxx__xxx_xx__xxxx = true;
			notesView._x_x___xxx_xxxx_xxx_x_xx.___x_xxxxx_xx________x_ = false;
			notesView._x_x___xxx_xxxx_xxx_x_xx._xxxx___x__xx_xx___x_x__ = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx_x_xx______xxx_xx_xxx;

			// Both previews use the same width: 612 plus twice a margin constant from the export
			// library, so switching between them does not change the window width.
			var previewWidth = 612d + 2 * Ixlerio._xxxx_x___xxx_x__x_xx_xx.___xx__x__xx_x_x_xxxxxx_._xx__xx__x_x___x_x_x_xx_;
			notesWidget.WidthRequest = previewWidth;
			notesWidget.HeightRequest = 600;

			ApplyFont ();

			// Wraps the notes view in a box painted with the view's own background colour, which
			// the dark-mode handler later repaints.
			notesBox = new VBox () {
				BackgroundColor = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx (notesView._x_x___xxx_xxxx_xxx_x_xx._x__xxxx___xxx_x_x__x_._xx_x___xxx_xxx_x_xxx__),
			};
			notesBox.PackStart (notesWidget);
			notesFrame = new FrameBox (notesBox) {
				BorderWidth = 1,
				BorderColor = ___xxxxxx____x_x__xx_xxx.___xxxxx_x_x___xx_xxxx__,
			};
			previewBox.PackStart (notesFrame, true, true);

			zoomLabel.Text = ZoomText;
			// The source preview uses a fixed zoom of 80, independent of the user's zoom setting.
			htmlWidget = ___x__x___xxx__xxxx_____.WindowManager._____x_xxx__x_x___xx__x_ (Ixlerio.____xx__xxx_x___x_xxx.None, true, out htmlView);
			htmlView._x_x___xxx_xxxx_xxx_x_xx.___xx_x_x_x_x__xx (appearance, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_xxxxx______x__xxxx_x);
			htmlView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__._x_x___xx____xxxxx_xx__ = Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__.HtmlSource;
			htmlView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__._x_x____xxxxxxxx_x_x___x = true;
			htmlView._x_x___xxx_xxxx_xxx_x_xx.____xxx__xxx_xx__xxxx = true;
			htmlView._x_x___xxx_xxxx_xxx_x_xx.___x_xxxxx_xx________x_ = false;
			htmlView._x_x___xxx_xxxx_xxx_x_xx._xx_____x_x____xx__xxx = true;
			htmlView._x_x___xxx_xxxx_xxx_x_xx._xxxx___x__xx_xx___x_x__ = 80;

			htmlWidget.WidthRequest = previewWidth;
			htmlWidget.HeightRequest = 600;

			htmlBox = new VBox {
				BackgroundColor = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx (htmlView._x_x___xxx_xxxx_xxx_x_xx._x__xxxx___xxx_x_x__x_._xx_x___xxx_xxx_x_xxx__),
			};
			htmlBox.PackStart (htmlWidget);
			htmlFrame = new FrameBox (htmlBox) {
				BorderWidth = 1,
				BorderColor = ___xxxxxx____x_x__xx_xxx.___xxxxx_x_x___xx_xxxx__,
			};
			previewBox.PackStart (htmlFrame, true, true);

			// The first button runs OnExport; the second closes the window without exporting.
			______xxx_x__xxxx__x_xx (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("ø´¼»¹³Ê¸\u0093\u008Fd", ""), 0, false), OnExport);
			_x__xxxxx____x__x___xx (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("ø´¼»¹³Ê¨\u009E\u0096rm", "I÷À¸®;\u0094b1ª¸"), 0, false), () => Close ());

			// Runs once at the end of construction so the initial format's preview, visibility and
			// index-box state are applied before the window is shown.
			UpdatePreview ();
			Shown += OnShown;
		}
		
		void OnFormatSelectionChanged (object sender, EventArgs e)
		{
			// Persists the new format, then lets UpdatePreview rebuild the preview and switch the
			// visible option groups.
			___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x__xx_x__xx____xx__xxxx = (ExportFormat)formatList.SelectedItem;
			UpdatePreview ();
		}
		
		ExportFormat SelectedFormat {
			get {
				return (ExportFormat)formatList.SelectedItem;
			}
		}

		/// <summary>
		/// Disables the index box for Html and Text and restores it for the other formats.
		/// Sensitive acts as the guard, so the state is saved only on the first switch away. For
		/// example, going WebPage (on) to Html to Text keeps indexCheckWasOn true, and returning to
		/// Archive turns the box back on.
		/// </summary>
		void UpdatePreview ()
		{
			if (SelectedFormat == ExportFormat.Html || SelectedFormat == ExportFormat.Text) {
				if (indexCheck.Sensitive) {
					indexCheckWasOn = indexCheck.State == CheckBoxState.On;
					indexCheck.State = CheckBoxState.Off;
					indexCheck.Sensitive = false;
				}
			} else if (!indexCheck.Sensitive) {
				indexCheck.Sensitive = true;
				indexCheck.State = indexCheckWasOn ? CheckBoxState.On : CheckBoxState.Off;
			}

			bool showSettings = false;
			bool showSearch = false, loadThought = false;

			// Started without awaiting, so the notes document may still be filling when the switch
			// below reads it for the HTML or text preview.
			RefreshNotesAsync ();

			switch (SelectedFormat) {
				case ExportFormat.WebPage:
					showSettings = true;
					break;

				// With the resources setting on, the preview shows the document rendered using two
				// profile ids it fetches from the document. Otherwise it shows the raw document
				// text for the main id.
				case ExportFormat.Html:
					{
						showSearch = true;

						string relative;
						if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_x_x____x_xx_x__x__xx) {
							Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx profileGuid, debugProfileGuid;
							Document.___x__xx_x___x_xxxxx____ (Document.__xx____x______x___, false, out profileGuid, out debugProfileGuid);
							relative = Document.__xxxx_x_x_xxx__x___x___ (profileGuid.____xx_x_x_x_x__x_xxx___, debugProfileGuid.____xx_x_x_x_x__x_xxx___, null);
						} else {
							relative = Document._____xxxx__x_xx__x_x_x (Document.__xx____x______x___);
						}

						ShowHtml (relative);
						loadThought = true;
					}
					break;

				// The text preview is derived in two steps from the raw document text, and the
				// result is displayed in the source view.
				case ExportFormat.Text:
					{
						var relative = Document._____xxxx__x_xx__x_x_x (Document.__xx____x______x___);
						relative = Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx.___x_____x______x__x__x_ (relative);
						relative = Ixlerio.__x_x___xx__x_x_x__x___.__x_x_x_x_x_xx__xxxx__ (relative, true, false);

						ShowHtml (relative);
						loadThought = true;
						break;
					}
			}

			// Only one preview occupies space at a time. The hidden one gets height 0 and no
			// border, and the shown one gets height 600 and a 1-pixel frame. For HTML and text the
			// source view is shown; for WebPage and Archive the notes view is shown.
			if (loadThought) {
				notesWidget.HeightRequest = 0;
				htmlWidget.HeightRequest = 600;
				notesFrame.BorderWidth = 0;
				htmlFrame.BorderWidth = 1;
			} else {
				notesWidget.HeightRequest = 600;
				htmlWidget.HeightRequest = 0;
				notesFrame.BorderWidth = 1;
				htmlFrame.BorderWidth = 0;
			}
			htmlWidget.Visible = loadThought;
			notesWidget.Visible = !loadThought;

			foreach (var settingsWidget in settingsWidgets) {
				settingsWidget.Visible = showSettings;
			}
			foreach (var searchWidget in searchWidgets) {
				searchWidget.Visible = showSearch;
			}
		}

		/// <summary>
		/// Replaces the source view's document text for its own main id; the notes document is left
		/// untouched.
		/// </summary>
		void ShowHtml (string html)
		{
			htmlView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__.__xx__xx__x_xx_xx_x__x_ (htmlView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__.__xx____x______x___, html);
		}

		void OnZoomClicked (object sender, EventArgs e)
		{
			// The slider works in a shifted scale, value = zoom/100 - 0.5, so zoom 100 opens the
			// slider at 0.5. The callback reverses this: a slider value of 1.0 gives 150, which is
			// capped to 140. The result goes to both the view and the setting, and the label and
			// font are then refreshed.
			var zoomWindow = new _x_xxx___x_x_x_xx__x_xx (zoomButton, notesView._x_x___xxx_xxxx_xxx_x_xx._xxxx___x__xx_xx___x_x__ * 0.01 - 0.5, (double value) => {
				var zoom = (int)((value + 0.5) * 100);
				if (zoom > 140) {
					zoom = 140;
				}

				notesView._x_x___xxx_xxxx_xxx_x_xx._xxxx___x__xx_xx___x_x__ = zoom;
				___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx_x_xx______xxx_xx_xxx = zoom;
				zoomLabel.Text = ZoomText;

				OnFontChanged ();
			});

			// Places the popup at the button's screen position, moved down by the button's height
			// so it opens just below it.
			Point p = ___x__x___xxx__xxxx_____.WindowManager._x___xx_xxx___x__xxxx_ (zoomButton);

			p.Y += zoomButton.ScreenBounds.Height;
			zoomWindow.Location = p;
			zoomWindow.Show ();
		}

		/// <summary>
		/// Rebuilds the notes document from the thoughts in thoughtIds, according to the current
		/// settings. Callers start it without awaiting. It can yield while building the index, so
		/// the document is written only after all thoughts are processed, or once per thought in
		/// the split mode.
		/// </summary>
		async Task RefreshNotesAsync ()
		{
			Document._xxx__xxx____xxx__x_x_ ();

			notesView._x_x___xxx_xxxx_xxx_x_xx._x_xxx_x_xxx__xx___xxx ();

			// With page breaks on, the separator is a library constant. Otherwise a fixed text is
			// used, and it is inserted only when the separator setting is on.
			var separator = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx__x____xx__xx_xxxxx ? Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx.__x__xx__x_x_x_xxx____x_ : Decode ("\u0099\u0096ï", "õÃ\u009F[?\n\nd");
			// Split mode applies when combining is off and the format is WebPage or Archive. Each
			// thought then gets its own entry in the document instead of one combined text.
			bool onlySearch = !___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__xxx_xxx__xx_xxxx_xx__
				&& (SelectedFormat == ExportFormat.WebPage || SelectedFormat == ExportFormat.Archive);

			bool firstThought = true;

			var builder = new StringBuilder ();

			int count = 0;
			_x____xxxxx__xxx____xxx indexer = null;
			if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx_x____xx_______xx_) {
				indexer = new _x____xxxxx__xxx____xxx (brain, null, Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__.RichText, Ixlerio.____xx__xxx_x___x_xxx.None, false, false, false);
			}
			// In split mode the first thought reuses the document's main id and each later one
			// takes an id from the document call. The builder is cleared so each entry holds only
			// its own thought.
			foreach (var guid in thoughtIds) {
				Guid guidToUse = Guid.Empty;
				if (onlySearch) {
					if (count == 0) {
						guidToUse = Document.__xx____x______x___;
					} else {
						guidToUse = Document._x__x___x__xx_x_x_xxx___ (0, null);
					}
					builder.Clear ();
				}

				// A separator goes in only if the previous thought produced content. firstThought
				// carries that fact from the previous iteration and is reset right after, so a
				// thought that adds nothing suppresses the next separator.
				if (!firstThought) {
					if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.____xxx__xx_x_x_x___x__x || ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx__x____xx__xx_xxxxx) {
						builder.Append (Decode ("½", "Eù\u0086ñãx/\u008Eä") + separator + Decode ("\u0016)", "\rÓ\u0082¸\u008F/2]Ú"));
					}
				}
				firstThought = true;

				// The name and label are each looked up separately and appended escaped. A missing
				// thought, or a null label, simply adds nothing.
				if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__xx__xxxxx_xxxx__xxxx__) {
					var thought = ((_xxx_xxxxxxxx____xx___x)brain)._x__xxx_x_x__x_xxxx_xx_ (guid).Thought;
					if (thought != null) {
						builder.Append (Decode ("¥\u00AD", "®àZ\u009CiÐ") + Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx.___x_xx___x_x___x_xx____ (thought.__xxxx_xx_xxxx__xx__x_, false) + Decode ("\r", "ª\u0094G\u0080?n'ª`b>Ö\u0082"));
						firstThought = false;
					}
				}

				if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_xxx_xxxxx__x__x__xxx) {
					var thought = ((_xxx_xxxxxxxx____xx___x)brain)._x__xxx_x_x__x_xxxx_xx_ (guid).Thought;
					if (thought != null && thought.Label != null) {
						builder.Append (Decode ("\u0016\u001F`j", "") + Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx.___x_xx___x_x___x_xx____ (thought.Label, false) + Decode ("\u009B", "<1È[\u0087\u0014¼Í"));
						firstThought = false;
					}
				}

				// Loads the thought's notes in DataSaveFormat4. The replacement rewrites a marker
				// built from two constants into one that also carries this thought's path from the
				// brain, with backslashes turned into forward slashes.
				var notes = ((_xxx_xxxxxxxx____xx___x)brain)._xx_x_xxx_x_xxx__xxxx (guid, SaveFormat.DataSaveFormat4, out _, out _, true);
				notes = notes.Replace (Decode (",P", "Ò¥1ÇÃ_¡¬\u0089[}f\u0093ç") + __xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__xxx_xx__xx___x__x_x__ + Decode ("i", "º\nµËÍÇÎ\u00948") + __xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x_x_xx_xx_x_x_xx__ + Decode ("Ö", ""), Decode ("P<}KEU\r\u0011j", "^Ù?\u0095Æ\u0091E3sgn2") + brain._xx___x____xxx_xx__xx__x (guid).Replace ('\\', '/') + Decode ("2", "¬5vÄ!\u0008¶") + __xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__xxx_xx__xx___x__x_x__ + Decode ("µ", "&\u0018I\u0013kü=¼At") + __xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x_x_xx_xx_x_x_xx__ + Decode ("ã", "\u0080Å?G\\z\u0008"));
				// Whitespace-only notes are skipped entirely, so they do not count as content for
				// separators. Non-empty notes get a terminator appended when they don't already
				// end with it, so the next block starts on its own.
				if (!string.IsNullOrWhiteSpace (notes)) {
					builder.Append (notes);
					if (!notes.EndsWith (Decode ("Z", "\u008EÑ<³éqÞÙ"))) {
						builder.Append (Decode ("F", "\u0092Ú\rÑÓ\u0012â"));
					}
					firstThought = false;
				}

				// The indexer exists only when the index setting is on, and that same setting
				// guards its use here. The index is built per thought and appended after that
				// thought's notes.
				if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx_x____xx_______xx_) {
					indexer.___x__xxxx_xx_x_xxx_xxxx (guid, SaveFormat.DataSaveFormat4, false);
					await indexer.____xxxx___xx._x_xx_x_x___x_x__xx__ (guid, SaveFormat.DataSaveFormat4, false, false);
					var index = indexer.____xxxx___xx._x_x_xxxx___x____xx_x__ ();
					builder.Append (index);
				}

				if (onlySearch) {
					Document.__xx__xx__x_xx_xx_x__x_ (guidToUse, builder.ToString ());
				}

				count++;
			}
			// In combined mode all accumulated text is written once, to the document's main id.
			if (!onlySearch) {
				Document.__xx__xx__x_xx_xx_x__x_ (Document.__xx____x______x___, builder.ToString ());
			}
		}

		void OnShown (object sender, EventArgs args)
		{
		}

		/// <summary>
		/// Picks the extension and filter name for the selected format and proposes a file name.
		/// The name is a localised default, or the single thought's name when exactly one thought
		/// is exported.
		/// </summary>
		void OnExport ()
		{
			string ext = null;
			string filterName = null;
			var itemToSave = formatList.SelectedItem;
			if (itemToSave is ExportFormat itemToSaveCast) {
				switch (itemToSaveCast) {
					case ExportFormat.WebPage:
						ext = Decode ("\\\täá", "");
						filterName = Decode ("ÝÐÝ\u0082ïÙÛÛ", "");
						break;
					case ExportFormat.Archive:
						ext = Decode ("\u0082ÛÎ¬¤", "±1$¥\u000Bµ\u0018ÄR«WBljc\n");
						filterName = Decode ("dgw\rh\t?1\u0001", "p©JÇ\\¥\u008AQÀ}¹");
						break;
					case ExportFormat.Html:
						ext = Decode ("_\u0015\u001B", "\u00A0ÑW§¡Ë/ù");
						filterName = Decode ("èÍÁÑ¥§¸¸ý¢\u0082\u009E\u009C", "\u008C§ó}ìUÚ");
						break;
					case ExportFormat.Text:
						ext = Decode ("¸éÜß", "");
						filterName = Decode (";\u0013\u0005ð«ÔðÌÂ", "\u0088Þ\u0011ö!.ÅEÌ~");
						break;
				}
			}

			var dlg = new SaveFileDialog (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("", "\u009AK\u00A0,\u007Fg"), 0, false));
			var initialFileName = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("¿jk}wx\u0008nF^#=5\u00131\u0006\u0019\u001E\u001Fïü¡ÃóÐÂÆÕ¥£", "ÓÞZîÄ$wóÌ\u0083¨%£.k\u001E"), 0, false);
			if (thoughtIds.Count == 1) {
				initialFileName = ((_xxx_xxxxxxxx____xx___x)brain)._x__xxx_x_x__x_xxxx_xx_ (thoughtIds [0]).Thought.__xxxx_xx_xxxx__xx__x_;
			}
			dlg.InitialFileName = initialFileName + ext;
			var filter = new FileDialogFilter (filterName, Decode ("&", "") + ext);
			dlg.Filters.Add (filter);
			dlg.ActiveFilter = filter;
			if (dlg.Run (_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__)) { 
				string fileName = dlg.FileName;
				// The extension is appended when the typed name lacks it, compared
				// case-insensitively, so "Notes.HTML" is kept as is.
				if (!fileName.EndsWith (ext, StringComparison.InvariantCultureIgnoreCase)) {
					fileName = fileName + ext;
				}
				// An existing file whose status is anything other than Writable is not touched; a
				// message naming the file is shown instead. In both branches the window closes
				// once the dialog is accepted.
				if (File.Exists (fileName) && __xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___.__xx_xxxxx_x_x_xxxx_xxxx (fileName) != __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x__xx____xxx__xx____x_x.Writable) {
					___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_ (
						__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode (
							"[W^\\Ho\r=$2\u0016?\u001B\rìâ", "ýÅ\u0002X\u008EÌ)'A:@"), 0, false), 
						__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode (
							"vS->46+0\u0004\u0011\u000C¬ÏùûûéÃÐÑ¤¬", "'\u0005³UÊT"), new string [] { fileName }));
				} else {
					string sheetName = Path.GetFileNameWithoutExtension (fileName);
					// The export starts without awaiting, so it keeps running after Close on the
					// next line.
					_ = ExportAsync (formatList.SelectedItem, fileName, sheetName);
				}
				Close ();
			}
		}

		/// <summary>
		/// With the resolve-links setting on, link matches in each thought's text are rewritten
		/// before the format-specific exporter runs. Every match that cannot be resolved is counted
		/// and left as its original link text, and a nonzero count is reported once.
		/// </summary>
		async Task ExportAsync (object format, string fileName, string name)
		{
			int unresolvedCount = 0;
			if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_x__xxxx__x____x) {
				foreach (var thoughtId in Document._____x_x__xxxx__x__xx_xx) {
					string notes = Document._____xxxx__x_xx__x_x_x (thoughtId);
					var matches = Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx._xx__xxxx__xx___x__x_xxx.Matches (notes);
					if (matches.Count > 0) {
						var builder = new StringBuilder ();
						int position = 0;
						foreach (Match match in matches) {
							// Copies the text between the previous match and this one, then takes
							// the match without its first and last characters as the link. For a
							// match at index 10 with length 8, characters 0 to 9 are copied, the
							// link is the 6 characters starting at 11, and position becomes 18.
							builder.Append (notes.Substring (position, match.Index - position));
							string link = notes.Substring (match.Index + 1, match.Length - 2);
							Guid brainId = Guid.Empty, linkedThoughtId = Guid.Empty;
							__xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___.____x_xxxxx__xxx___x__x (link, ref brainId, ref linkedThoughtId);
							// A link that names no brain is resolved against the current brain's
							// id.
							if (brainId == Guid.Empty) {
								brainId = ((_xxx_xxxxxxxx____xx___x)brain).___x___xxxx___xx_xx____;
							}
							string replacement = link;
							var result = await ((_xxx_xxxxxxxx____xx___x)brain)._xxxx____x__x_xxx_x_x__.___xx___xxxx_xxx____xx_x._____xx____xxx__xxx_x__x (brainId, linkedThoughtId, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x_x_______x_x__xx___xx.Url);
							if (result._xxx__xx__x____x_x_ () && result.Item != null) {
								replacement = result.Item;
							} else {
								unresolvedCount++;
							}
							// The replacement, either the resolved URL or the original link, is
							// wrapped in fixed delimiters in place of the matched text.
							builder.Append (Decode ("ë", "(ÅÂ\u0013*\\ä(P©\u001F¶") + replacement + Decode ("\u009F", "®>cf=ëðÏQ¶Æ~"));
							position = match.Index + match.Length;
						}
						// The tail after the last match is appended before the rebuilt text
						// replaces the thought's text in the document.
						builder.Append (notes.Substring (position));
						Document.__xx__xx__x_xx_xx_x__x_ (thoughtId, builder.ToString ());
					}
				}
			}

			if (unresolvedCount > 0) {
				// The count is passed in two formats along with a plural selector of 1 for the
				// localised message.
				___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_ (
					__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("]IFBZ[m\t#=>\u0012\u00080\u0014áüýòðÑ\u0082õÛ¨¤ª²\u0089\u008B¬\u0097\u008DU``czL_e\\\"\u0012<9/", ""), 0, false),
					__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("\u00124\u0005\u0007\u001D\u001E®Äüðý×Ïõ×Ü³\u00A0±µ\u0096Ç¶\u0096\u0097jhpOMnUCj-#&=\t\u001C8\u0013\u001FÑùþê", "ËÁ1\u0097ïôCºJÚ\u0088\u0015B"), 1, new string [] { unresolvedCount.ToString (Decode ("}\n", "")), unresolvedCount.ToString (Decode ("¦ß", "úûH©\u009F\u000EÌ(")) }));
			}

			// format comes from formatList.SelectedItem. Anything that is not an ExportFormat
			// value exports nothing.
			if (format is ExportFormat outputCast) {
				switch (outputCast) {
					case ExportFormat.WebPage:
						ExportWebPage (name, fileName);
						break;
					case ExportFormat.Archive:
						ExportArchive (name, fileName);
						break;
					case ExportFormat.Html:
						ExportHtml (name, fileName);
						break;
					case ExportFormat.Text:
						ExportText (name, fileName);
						break;
				}
			}
		}

		/// <summary>
		/// Configures a web page exporter on the working document with the notes view's setting,
		/// appearance and dark mode. It then reports progress as a published Running item. The
		/// callbacks update the percentage (fraction 0.25 becomes 25), then mark it Completed and
		/// pass the file on.
		/// </summary>
		internal void ExportWebPage (string name, string fileName)
		{
			var exporter = Ixlerio._xxxx_x___xxx_x__x_xx_xx.___x__x_xx_xx__xxx___xx_.__x_xx__x___x_xx_x_x__xx (Document);
			exporter.__xxxx_xxx__x_xxx__x_ = notesView._x_x___xxx_xxxx_xxx_x_xx.__xxxx_xxx__x_xxx__x_;
			exporter.___xx_x_x_x_x__xx (appearance, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_xxxxx______x__xxxx_x);
			var progress = __xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x._xxxx___xxx_x__xx__xx_xx (__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText (Decode ("", ""), 0, false), ((_xxx_xxxxxxxx____xx___x)brain).__________x_x_______x_, __xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Running, __xx__x__x_x__xxxxxx_x_x._x___xx_x_x_x_x___x_xxx.Export);
			___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x (progress);
			var font = Ixlerio._x__x__x_x_xx_x_xxxx___.__x___x__x__x_xxxx_xxx.__x_xxx_x___x_x_________ (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx____x_x__x__x_____, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x__x_x__x_x__xxx____);
			// The export uses the current notes zoom and font, so the output matches the preview
			// rather than the source view's fixed zoom of 80.
			exporter._xx__x______x_xx_xxxxx_x (fileName, name, _xx____x_xx_x__x_x_x_x_x.__xxxxx_x___xx__xxxxx_xx, font, notesView._x_x___xxx_xxxx_xxx_x_xx._xxxx___x__xx_xx___x_x__, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx_x__x__x_xxx___x_x_, (int index, float fraction) => {
				progress._____xx___xx___xxxxxx__ = (int)(fraction * 100f);
				___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x (progress);
				Console.WriteLine (Decode ("", "ãfc\u008E:\u0097î\r") + $"{index}" + Decode ("\u0091ÈÞ¡¨§ûÊ", "¹Þ+íräPf1\u008A") + (fraction * 100f).ToString (Decode ("Ë½", "åf/\nÒ1\u0099")) + Decode ("¼\u0089", ">Ñ\u0086\u0003¢Â¦c{°2ç)}®´H"));
			}, () => {
				progress._x______x__xx_xx_x__xx_ = __xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Completed;
				___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x (progress);
				_xxx_xx____xx_xxx_xxxx_.___xx__x__x___x__xx_xx (fileName);
			});
		}
		
		/// <summary>
		/// Packs each exported thought in DataSaveFormat4 with the All option, alongside the graph
		/// choices and settings prepared for the target directory. The document then writes the
		/// archive file.
		/// </summary>
		internal void ExportArchive (string name, string fileName)
		{
			var dir = Path.GetDirectoryName (fileName);

			var items = new List<_______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____> ();
			foreach (var guid in thoughtIds) {
				items.Add (new _______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____ (guid, SaveFormat.DataSaveFormat4, _______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._xx___x___x___x__x__xx.All));
			}
			var graphChoices = _x____xxxxx__xxx____xxx.__xxxxxxx___xx__x_xx_x (brain, false, Document, items, dir);
			var settings = _x____xxxxx__xxx____xxx.__xxx_xxxxx_xx_xx_x__x (notesView._x_x___xxx_xxxx_xxx_x_xx.__xxxxx_x___xx_xxxx_____.___x____x__x___x_x_x, brain, Document, dir);

			Document._x_x_xxx_xx_xxx_x_x_xx_ (fileName, name, notesView._x_x___xxx_xxxx_xxx_x_xx._x__xxxx___xxx_x_x__x_, settings, graphChoices);
			_xxx_xx____xx_xxx_xxxx_.__xx___x_xxxx_x______x__ (Decode ("", "") + fileName, true);
		}

		/// <summary>
		/// Writes the source preview's document text exactly as displayed, as UTF-8 with a byte
		/// order mark. It then passes the file to the same call used after a web page export.
		/// </summary>
		internal void ExportHtml (string name, string fileName)
		{
			var fileTxt = htmlView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__._____xxxx__x_xx__x_x_x (htmlView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__.__xx____x______x___);
			File.WriteAllText (fileName, fileTxt, new UTF8Encoding (true));
			_xxx_xx____xx_xxx_xxxx_.___xx__x__x___x__xx_xx (fileName);
		}

		/// <summary>
		/// Identical to ExportHtml: the text conversion already happened in UpdatePreview, so the
		/// displayed source text is saved as is.
		/// </summary>
		internal void ExportText (string name, string fileName)
		{
			var fileTxt = htmlView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__._____xxxx__x_xx__x_x_x (htmlView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__.__xx____x______x___);
			File.WriteAllText (fileName, fileTxt, new UTF8Encoding (true));
			_xxx_xx____xx_xxx_xxxx_.___xx__x__x___x__xx_xx (fileName);
		}
	}
}
