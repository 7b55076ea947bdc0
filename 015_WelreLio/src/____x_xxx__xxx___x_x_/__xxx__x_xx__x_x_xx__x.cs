/*
 * Builds an export window for a set of thought IDs. The window has a left column of export options
 * and a right column holding two text views: a preview view in PNG mode and an editor view in SVG
 * mode. Each option writes a static flag and usually calls RefreshContentAsync, which rebuilds the
 * preview document from the brain's titles, labels, heads and notes. UpdateFormat chooses which
 * view and which option groups are visible for the selected format, and fills the editor for the
 * LIST and RADAR formats. The export button asks for a file path, then ExportAsync can resolve
 * links inside the document before handing off to one writer per format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Ixlerio._xx__xxxx_xxxxx_xxx_____;

using WelreLio.____xx_x_xxxxx_xxxxx___;

using Xwt;
using Ixlerio;

namespace WelreLio.____x_xxx__xxx___x_x_ {
	public class __xxx__x_xx__x_x_xx__x : _x___x___xx__xx__x_x__xx {
		/// <summary>
		/// When there is more than one ID, BuildUi adds the extra grouping checkboxes; with exactly
		/// one, OnExportClicked names the file after that thought.
		/// </summary>
		IReadOnlyList<System.Guid> thoughtIds;
		/// <summary>
		/// Supplies every thought title, label, head, path and linked item that the content refresh
		/// and the export read.
		/// </summary>
		_x_xxxx_xxxx_xxx__xxx_x_ brain;

		/// <summary>
		/// Owns the Document that RefreshContentAsync rewrites and that the PRETTY and ICON_LIST
		/// exports read; the zoom shown in the zoom label is also taken from this view.
		/// </summary>
		IIxlerioWrapperView previewView;
		/// <summary>
		/// Holds the plain text built for the LIST and RADAR formats; those exports write its first
		/// block to disk.
		/// </summary>
		IIxlerioWrapperView editorView;

		FrameBox previewFrame;
		FrameBox editorFrame;

		Widget previewWidget;
		Widget editorWidget;

		/// <summary>
		/// Each box's background follows its view's color scheme and is repainted when the theme
		/// checkbox toggles.
		/// </summary>
		VBox previewBox;
		VBox editorBox;

		ExportColors colorContext;

		ListBox formatList;

		ComboBox fontFamilyCombo;
		ComboBox fontStyleCombo;

		CheckBox notesCheckBox;
		/// <summary>
		/// Remembers the notes checkbox state while LIST or RADAR forces it off, so that it can be
		/// restored when another format is chosen.
		/// </summary>
		bool notesWereChecked;

		/// <summary>
		/// Given to whichever of the two views is visible; UpdateFormat gives the hidden one a
		/// height of 0.
		/// </summary>
		const int PreviewHeight = 600;

		_xxxxxx_x___xx_x___x_xx_ zoomButton;
		CheckBox separateCheckBox;

		_x____xxx__x_x__x__x_xx zoomLabel;

		/// <summary>
		/// The preview view's document. Content refreshes, the LIST editor text and the PRETTY and
		/// ICON_LIST exports all go through it, so it is valid only after BuildUi has created
		/// previewView.
		/// </summary>
		Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx Document {
			get {
				return previewView.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx;
			}
		}

		/// <summary>
		/// A field initializer, so it runs before the constructor body; this works because
		/// Unscramble is static.
		/// </summary>
		string windowTitle = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Unscramble("\u0005\u000F\u000FE\u0003EÈßöãïï¦¥æë¬©¿", "Ö\u008EÔ\"\u0013Ákù"), 0, false);

		/// <summary>
		/// UpdateFormat shows the first list only for PRETTY and the second only for LIST.
		/// </summary>
		List<Widget> previewOnlyWidgets = new List<Widget>();
		List<Widget> listOnlyWidgets = new List<Widget>();

		/// <summary>
		/// The fields are assigned before BuildUi because BuildUi reads thoughtIds.Count and
		/// colorContext straight away.
		/// </summary>
		public __xxx__x_xx__x_x_xx__x(
			_x_xxxx_xxxx_xxx__xxx_x_ brain,
			IReadOnlyList<System.Guid> thoughtIds,
			ExportColors colorContext
		) {
			this.brain = brain;
			this.thoughtIds = thoughtIds;
			this.colorContext = colorContext;
			BuildUi();
		}
		/// <summary>
		/// Makes a fixed 24 by 24 button whose tooltip key is passed through GetText for
		/// localization.
		/// </summary>
		static _xxxxxx_x___xx_x___x_xx_ CreateIconButton(string icon, string tooltip) {
			return new _xxxxxx_x___xx_x___x_xx_(icon, (string)null) {
				TooltipText = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(tooltip, 0, false),
				WidthRequest = 24,
				HeightRequest = 24,
			};
		}

		/// <summary>
		/// Joins a localized caption, a separator, the preview view's current zoom value and a
		/// suffix. It is recomputed after each zoom change because it reads the live value.
		/// </summary>
		string ZoomText {
			get {
				return WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("VV^^\u0012M", ":|\u0013Rv#¸w"), 0, false) +
					Unscramble("'\u0004", "\u000BMA\u0083¸") +
					previewView.__xxxxxx__x_xx_x_x___x_._x__x_x_x_x_x_x_xx__x_x.ToString() +
					Unscramble("\\", "RLtfWó\u008D¥\u000B");
			}
		}
		/// <summary>
		/// Builds font arguments from the stored family name and style flag, then passes the same
		/// member of those arguments for all four parameters of the preview view call.
		/// </summary>
		void ApplyFontSettings() {
			var args = Ixlerio._x__xx__xx__x_x___xx_x_x.__x_xxx____x_xxx____xx__.__xx___xxx_xx_xx_____x
				(___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx__x_x____x_____xxx__,
				___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___x_x__xx___x_xx_xx_x);

			previewView.__xxxxxx__x_xx_x_x___x_._______x______x_xx__x(
				args._xx_xxxx_xx_x_x___x___x_,
				args._xx_xxxx_xx_x_x___x___x_,
				args._xx_xxxx_xx_x_x___x___x_,
				args._xx_xxxx_xx_x_x___x___x_);
		}
		void RefreshPreviewFont() {
			ApplyFontSettings();
		}
		/// <summary>
		/// Packs option controls into v1 and the two framed views into v2. Some option handlers use
		/// previewView, editorView and the boxes, which are created further down; that works
		/// because handlers run only on later toggles. UpdateFormat is called last because it needs
		/// the document and all the widget lists.
		/// </summary>
		void BuildUi() {
			Title = windowTitle;

			var c = new HBox();
			Content = c;

			var v1 = new VBox();
			c.PackStart(v1);

			var v2 = new VBox { Spacing = 0 };
			c.PackStart(v2);

			// This note appears only when several thoughts are exported.
			if (thoughtIds.Count > 1) {
				var note = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("öÐ¡«¡²ò\u00A0\u0098\u0094\u0099tbJz\u007FVGTVKh\u0004:(\u0016\u001B\u0005\u0014\nìãýé", ";Yë2"), 0, false)) {
						MarginBottom = 20,
					};
				v1.PackStart(note);
			}

			{
				var label = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("YMJ^V'i\r'9\u0002\u001E\u0014<\u0010åøùþÌÝ\u009EøÎ±¥¼´\u0092", "Tæèüô©¢½3%\u0006¤"), 0, false));
				label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
				v1.PackStart(label);
			}

			{
				var checkBox = new __x__x_x_____xx____x___(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("\u009C¶\u0087\u0081\u009B\u009C-Ic}~RHpT!<=20\u0011B'\u0012îýèþéðÂÆÕ¥´", "\u009F}·\u0004p)¼Â}\u008C Â*"), 0, false));
				v1.PackStart(checkBox);

				// This flag is read in RefreshContentAsync to decide whether each thought's title
				// is appended, so toggling it rebuilds the content.
				checkBox.State = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxxx___xx_____x__xxxx__ ?
					CheckBoxState.On : CheckBoxState.Off;

				checkBox.Toggled += (sender, e) => {
					___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxxx___xx_____x__xxxx__ = checkBox.State == CheckBoxState.On;

					RefreshContentAsync();
				};
			}

			{
				var checkBox = new __x__x_x_____xx____x___(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble(" <&& %s\u0015]B°¨¿¦¥ÏÆ\u00A4\u00A0¾ª¸»¾¸\u00A4µÅºÔ", "²¼\n\u000E\rûDà`á\"¯"), 0, false));
				v1.PackStart(checkBox);

				// This flag controls whether each thought's label is appended during the refresh.
				checkBox.State = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxxx_xx_x__xxx_x____xx ?
					CheckBoxState.On : CheckBoxState.Off;

				checkBox.Toggled += (sender, e) => {
					___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxxx_xx_x__xxx_x____xx = checkBox.State == CheckBoxState.On;

					RefreshContentAsync();
				};
			}

			{
				// Kept as a field so that UpdateFormat can disable it and restore it for LIST and
				// RADAR.
				notesCheckBox = new __x__x_x_____xx____x___(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble(";<>\u000F\u0016<=Ýò¿éòûðÉÊÓÛÂÅä", "\u009F\rÑ_~ÄVfwf"), 0, false));
				v1.PackStart(notesCheckBox);

				// When this flag is on, RefreshContentAsync creates a note renderer and appends
				// each thought's rendered notes.
				notesCheckBox.State = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._____xx____xxx___xxxx ?
					CheckBoxState.On : CheckBoxState.Off;

				notesCheckBox.Toggled += (sender, e) => {
					___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._____xx____xxx___xxxx = notesCheckBox.State == CheckBoxState.On;

					RefreshContentAsync();
				};
			}

			if (thoughtIds.Count > 1) {
				// Kept as a field because the collapse checkbox further down changes its Sensitive
				// state.
				separateCheckBox = new __x__x_x_____xx____x___(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("sW$ <=O+\u001D\u0013\u001CðîÖöÃÒÃÐÒ·ä\u0099·\u00AD\u008F\u0097\u009B\u0095wk}JjJHG", "wÔ\u0097SjÚ\u0097Æ?à;"), 0, false));
				v1.PackStart(separateCheckBox);

				separateCheckBox.State = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xx__x____xxx________xx ?
					CheckBoxState.On : CheckBoxState.Off;

				separateCheckBox.Toggled += (sender, e) => {
					___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xx__x____xxx________xx = separateCheckBox.State == CheckBoxState.On;

					RefreshContentAsync();
				};
			}

			{
				var checkBox = new __x__x_x_____xx____x___(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("wS $ 1s'\u0019\u0017\u0018ôâÊúÿÖÇÔÖËè\u0098§¾µ\u008C\u0092£\u0096ixssV|b{M", "û\u0090eAËµÖ\"\u0083u"), 0, false));
				v1.PackStart(checkBox);

				// Does not refresh the content; ExportAsync reads this flag to decide whether
				// links in the document are resolved before writing.
				checkBox.State = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxx__x_x__xxx_x_xxxxxx ?
					CheckBoxState.On : CheckBoxState.Off;

				checkBox.Toggled += (sender, e) => {
					___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxx__x_x__xxx_x_xxxxxx = checkBox.State == CheckBoxState.On;
				};
			}

			{
				var checkBox = new __x__x_x_____xx____x___(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("ÃçôðÌÍ\u009FûÍ£¬\u00A0¾¦\u0086\u0093\u0082\u0093cc`5uAYC[\u0015-4?", "4å\u0004i¯«¯"), 0, false));
				v1.PackStart(checkBox);

				// Changes only colors: the scheme is reapplied to both views and both box
				// backgrounds are repainted from the views' new colors, with no content rebuild.
				checkBox.State = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x____xxxxx_x___xxxx_ ?
					CheckBoxState.On : CheckBoxState.Off;

				checkBox.Toggled += (sender, e) => {
					___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x____xxxxx_x___xxxx_ = checkBox.State == CheckBoxState.On;

					previewView.__xxxxxx__x_xx_x_x___x_.______xx___x_x____xxxx
						(colorContext, ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x____xxxxx_x___xxxx_);

					editorView.__xxxxxx__x_xx_x_x___x_.______xx___x_x____xxxx
						(colorContext, ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x____xxxxx_x___xxxx_);

					previewBox.BackgroundColor = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(previewView.__xxxxxx__x_xx_x_x___x_
						._xx__xxxx_xxxxxxx_xxxxxx._xx__x_xxx_xx_xx______);
					editorBox.BackgroundColor = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(editorView.__xxxxxx__x_xx_x_x___x_
						._xx__xxxx_xxxxxxx_xxxxxx._xx__x_xxx_xx_xx______);
				};
			}

			if (thoughtIds.Count > 1) {
				var checkBox = new __x__x_x_____xx____x___(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("àìèÙßà\u0091þô÷ô»÷åõ÷õé¥Û¨¬©¥\u00A5ªnv~BgbL\u007F\u001F#<(", "±lt\u0080ë("), 0, false));
				v1.PackStart(checkBox);

				// When this flag is off and the format is PRETTY or ICON_LIST, RefreshContentAsync
				// writes each thought to its own block.
				checkBox.State = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___x____xx____xxx_x_x_x ?
					CheckBoxState.On : CheckBoxState.Off;

				checkBox.Toggled += (sender, e) => {
					___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___x____xx____xxx_x_x_x = checkBox.State == CheckBoxState.On;

					RefreshContentAsync();
				};
			}

			{
				var label = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("Fk`t~WÔüÖ¨­¡±ª¹ÆÒî£üú®Úç\u00AD©«¨¤²£", "\u00BC"), 0, false)) {
						MarginTop = 20,
					};
				label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

				v1.PackStart(label);
			}

			{
				// The height grows from 80 to 108 when the ClientInfo flag is false.
				formatList = new __xx____xx__xxx_x_xxx__x
				{
					WidthRequest = 200,
					HeightRequest = 80,
				};

				if (!WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___)
				{
					formatList.HeightRequest = 108;
				}

				// Each item's value is a format enum member and its text is localized, so
				// SelectedItem can be cast straight back to the enum.
				formatList.Items.Add(Ixlerio.__xx_x_xxx_x___xx__xx_x.PRETTY, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("\u0096°\u0081\u008B\u0081\u0092ÒGywxTBjZ_6'46+H=0=", "Ë®%3k"), 0, false));
				formatList.Items.Add(Ixlerio.__xx_x_xxx_x___xx__xx_x.ICON_LIST, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("\u00173\0\u0004\0\u0011SÇù÷øÔÂêÚß¶§´¶«È¥\u00A0¶O", "ÙäW="), 0, false));
				formatList.Items.Add(Ixlerio.__xx_x_xxx_x___xx__xx_x.LIST, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble(")6\0\0\f\r$îì÷öÁíæßØÖØÚÇ®ÄÂáÂûÄÙá", "·ói#í(\u0090¼]"), 0, false));
				formatList.Items.Add(Ixlerio.__xx_x_xxx_x___xx__xx_x.RADAR, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("i]Z.&7y\u001D\u0017\t\u0012\u000EäÌàõèÉÎÜÍî\u0093«\u00AD¨", "õ["), 0, false));

				// The stored format is selected before the handler is attached, so this initial
				// selection cannot reach OnFormatChanged.
				formatList.SelectedItem = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx____x_x_xxxx_xx_x_;
				formatList.SelectionChanged += OnFormatChanged;

				v1.PackStart(formatList);
			}

			var l = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
				(Unscramble("ÊüýÏÅÖ\u0096ü´¨µ¯\u0087\u00AD\u009F\u0094\u008Bkhzo\u000Cytqq58:5\u000F\u001B", "TüØÕ?:ÍëÄ"), 0, false)) {
					MarginTop = 30,
				};
			l.Font = l.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			v1.PackStart(l);

			var hBox = new HBox();

			var label1 = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
				(Unscramble("¤\u008E\u008F\u0099\u0093c%BkEAKGY-)4+q6\u000C\u0013\u001EÑàêò", "É\u009D Y\u0090K"), 0, false)
				+ Unscramble("Ä", "2ÌÑ.m¦\t]"));
			hBox.PackStart(label1);

			fontFamilyCombo = new ______xxxxxxx__xxxxxx_();

			// Fills the family list with the name of each known font.
			foreach (var familyName in Ixlerio._x__xx__xx__x_x___xx_x_x.__x_xxx____x_xxx____xx__._x_x_xx__x_xxxxx_x_x_.Select(font => font._xx_xx__xx_xx_x_x_x____x))
				fontFamilyCombo.Items.Add(familyName);

			fontFamilyCombo.SelectedItem = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx__x_x____x_____xxx__;

			// Saves the chosen family and reapplies fonts to the preview without rebuilding the
			// content.
			fontFamilyCombo.SelectionChanged += (sender, e) => {
				___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx__x_x____x_____xxx__ = fontFamilyCombo.SelectedText;

				RefreshPreviewFont();
			};

			hBox.PackStart(fontFamilyCombo);

			v1.PackStart(hBox);


			var h2Box = new HBox();

			var label2 = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
				(Unscramble("2,1", "o\u0006\u0006\u00A0NR"), 0, false) + Unscramble("¬", "½(\u009E\u0012"));
			h2Box.PackStart(label2);

			fontStyleCombo = new ______xxxxxxx__xxxxxx_();
			fontStyleCombo.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
				(Unscramble("GcptpA\u0003dI'/5%;\u000B\u000F\u0016\t¯ØàäéÖÊÛÍ", "¤Ûk\u0017N\u001D"), 0, false));
			fontStyleCombo.Items.Add(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
				(Unscramble("ÅáîúòÃ\u0085âË¥¡«§¹\u008D\u0089\u0094\u008B.Ko{xPIPHZ", "\u001F\u0006ìo²Ù\u0007åÈç\tgÌÊ"), 0, false));
			// The stored flag is turned into one of two localized entries; the handler sets the
			// flag true only when the selected text equals the localized string it compares
			// against.
			fontStyleCombo.SelectedItem = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___x_x__xx___x_xx_xx_x ?
				WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
				(Unscramble("ØÊËÝ×Øè\u009D¦¾\u0084\u008C\u0082\u0092\u0090ehg5nH^SM&-#?", "\u009B*Á\u0015-Æ;"), 0, false) :
				WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
				(Unscramble("ñíñøü\u009CÀÀ×åúØÛâëýùàÌÕÚÒæ¬ÅìÏ", "C£iQA\u0094îW*`"), 0, false);

			fontStyleCombo.SelectionChanged += (sender, e) => {
				___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___x_x__xx___x_xx_xx_x = fontStyleCombo.SelectedText ==
					WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("t^_)#4t1\u001A\n\u0010\u0018öîüúÅÔ\u0080ùÝ\u00AD®¢»¾\u0096\u0088", "ÆÒLJELã½\r´Å"), 0, false);

				RefreshPreviewFont();
			};

			h2Box.PackStart(fontStyleCombo);

			v1.PackStart(h2Box);


			var h3Box = new HBox();

			// Starts empty; it gets its text once the preview view exists.
			zoomLabel = new _x____xxx__x_x__x__x_xx("");

			zoomButton = CreateIconButton
				(Unscramble("9Dî÷Ì\u0018l-8o7>si§\u00A49á\u0002â=\u0006Ùó", "hø7/ßè½\u000F"), Unscramble("\0\"35\u000F\0@6\u000EæëåýÛÉÎÁÖ§§¤ù\u008A\u0080\u0094\u0087©ksu", "n~\u0087ÏãíÎÉë2\u000By\u0096ò"));
			zoomButton._xxx_x_xxx_xx_xx_x_ = true;
			zoomButton._xx__x_xx__xx___xx_x___x += OnZoomClicked;

			h3Box.PackStart(zoomLabel);
			h3Box.PackStart(zoomButton);

			v1.PackStart(h3Box);

			// The section label, font rows and zoom row are shown only for the PRETTY format.
			previewOnlyWidgets.Add(l);
			previewOnlyWidgets.Add(hBox);
			previewOnlyWidgets.Add(h2Box);
			previewOnlyWidgets.Add(h3Box);

			// Both this checkbox and separateCheckBox are created under the same count check, so
			// separateCheckBox is never null in this handler. Turning the flag on makes
			// separateCheckBox insensitive.
			if (thoughtIds.Count > 1) {
				var checkBox = new __x__x_x_____xx____x___(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("ÕñþÊÂÓ\u0095\u0081»µ¶ª\u0080¨\u009C\u0099wduyj\u000B|R]$\n=3<\u000F\u0018", ")+]!XF\u00A5Ê"), 0, false));
				v1.PackStart(checkBox);

				previewOnlyWidgets.Add(checkBox);

				checkBox.State = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x_xxx__xxxxxx__xxx___x ?
					CheckBoxState.On : CheckBoxState.Off;

				checkBox.Toggled += (sender, e) => {
					___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x_xxx__xxxxxx__xxx___x = checkBox.State == CheckBoxState.On;

					separateCheckBox.Sensitive = !___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x_xxx__xxxxxx__xxx___x;

					RefreshContentAsync();
				};
			}

			{
				var checkBox = new __x__x_x_____xx____x___(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("àìèíÙØ·", "ewî²Ê\u00AB"), 0, false));
				v1.PackStart(checkBox);

				previewOnlyWidgets.Add(checkBox);

				// Not used by the refresh; the PRETTY export passes this flag to the exporter.
				checkBox.State = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxxx_____xx______x__xx_ ?
					CheckBoxState.On : CheckBoxState.Off;

				checkBox.Toggled += (sender, e) => {
					___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxxx_____xx______x__xx_ = checkBox.State == CheckBoxState.On;
				};
			}

			var l3 = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
				(Unscramble("\u0085¡®º²\u0083Å±\u008Bdi{sYKHGT%):{\u0011\u0002\u0018\u001A\u001C\u0010ñãÛëÖÀßÙÍ", "U\u0013:\u001F}í50~Åj»Ò j¥í"), 0, false)) {
					MarginTop = 30,
				};
			l3.Font = l3.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

			v1.PackStart(l3);

			{
				// Chooses between the whole block range and only the first block as the LIST
				// editor text. UpdateFormat is called because it is the method that rebuilds that
				// text.
				var checkBox = new __x__x_x_____xx____x___(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("\u0006= 5-:+<b9¡Ç­³¿³\u009C¯ÇºÁÇ¿»T.32çã×\u00AD\u00AF¨£¸", "DÀ'G·~}\u001FÒW"), 0, false));
				v1.PackStart(checkBox);

				checkBox.State = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x__x_xxx_xxx__x_xxxxx ?
					CheckBoxState.On : CheckBoxState.Off;

				checkBox.Toggled += (sender, e) => {
					___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x__x_xxx_xxx__x_xxxxx = checkBox.State == CheckBoxState.On;

					UpdateFormat();
				};

				listOnlyWidgets.Add(l3);
				listOnlyWidgets.Add(checkBox);
			}

			{
				// The preview uses PNG mode, and its zoom is restored from the stored setting.
				previewWidget = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__xxxxx_xx_x__xx_xx__xx
					(Ixlerio.___x___x_x___xx__xx_xxx.GraphvizDot, true, out previewView);
				previewView.__xxxxxx__x_xx_x_x___x_.______xx___x_x____xxxx
					(colorContext, ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x____xxxxx_x___xxxx_);
				previewView.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.Mode
					= Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.PNG;
				previewView.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.____x_____x__x____x___
					= true;
				previewView.__xxxxxx__x_xx_x_x___x_.__xx_____xxxx_x_xxx___x_
					= true;
				previewView.__xxxxxx__x_xx_x_x___x_.__xx_xx_xxx_xxx_x_x__x_x
					= false;
				previewView.__xxxxxx__x_xx_x_x___x_._x__x_x_x_x_x_x_xx__x_x
					= ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___x____x__xxx__x_______;

				// Both views share this width: 612 plus twice the layout metric.
				double imagePreviewWidthRequest = 612 + 2 * Ixlerio._xx__xxxx_xxxxx_xxx_____.MarkdownLayoutMetrics.__x_x_xxx__xx____xx_xxx;
				previewWidget.WidthRequest = imagePreviewWidthRequest;
				previewWidget.HeightRequest = PreviewHeight;

				// Called only here and later, because it needs previewView.
				ApplyFontSettings();

				previewBox = new VBox
				{
					BackgroundColor = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(previewView.__xxxxxx__x_xx_x_x___x_
						._xx__xxxx_xxxxxxx_xxxxxx._xx__x_xxx_xx_xx______),
				};
				previewBox.PackStart(previewWidget);

				previewFrame = new FrameBox(previewBox)
				{
					BorderWidth = 1,
					BorderColor = ___xx_xx_____x_x__x_x.___xxxx_x__x_____x_xx_,
				};
				v2.PackStart(previewFrame, true, true);

				// Set after the preview view exists, because ZoomText reads that view's zoom.
				zoomLabel.Text = ZoomText;

				// The editor uses SVG mode and a fixed zoom of 80 that the zoom popup never
				// changes.
				editorWidget = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__xxxxx_xx_x__xx_xx__xx
					(Ixlerio.___x___x_x___xx__xx_xxx.GraphvizDot, true, out editorView);
				editorView.__xxxxxx__x_xx_x_x___x_.______xx___x_x____xxxx
					(colorContext, ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x____xxxxx_x___xxxx_);
				editorView.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.Mode
					= Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.SVG;
				editorView.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.____x_____x__x____x___
					= true;
				editorView.__xxxxxx__x_xx_x_x___x_.__xx_____xxxx_x_xxx___x_
					= true;
				editorView.__xxxxxx__x_xx_x_x___x_.__xx_xx_xxx_xxx_x_x__x_x
					= false;
				editorView.__xxxxxx__x_xx_x_x___x_._x_x_x_xxx_xxx__x__xxx_
					= true;
				editorView.__xxxxxx__x_xx_x_x___x_._x__x_x_x_x_x_x_xx__x_x
					= 80;

				editorWidget.WidthRequest = imagePreviewWidthRequest;
				editorWidget.HeightRequest = PreviewHeight;

				editorBox = new VBox
				{
					BackgroundColor = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(editorView.__xxxxxx__x_xx_x_x___x_
						._xx__xxxx_xxxxxxx_xxxxxx._xx__x_xxx_xx_xx______),
				};
				editorBox.PackStart(editorWidget);

				editorFrame = new FrameBox(editorBox)
				{
					BorderWidth = 1,
					BorderColor = ___xx_xx_____x_x__x_x.___xxxx_x__x_____x_xx_,
				};
				v2.PackStart(editorFrame, true, true);
			}

			// Adds the export action, which goes to OnExportClicked, and a close action.
			_xxx__xxx_x__x_x_(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
				(Unscramble("OaoVF^\u0019m$:6", "§8ó9\u0001¥Áè<}%×"), 0, false), OnExportClicked);
			_xx_xxxxx_x__x_xxxxxxxxx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
				(Unscramble("7724w<,Ì\u009CÀ½ÂÏÍ¢<!«(ÈÔ", "ès'\u0000y;ÀÎ=9"), 0, false), () => { Close(); });

			// Sets the starting visibility for the stored format and loads the first content.
			UpdateFormat();

			Shown += OnShown;
		}

		/// <summary>
		/// Stores the new format so that the next window opens with it, then relayouts.
		/// </summary>
		void OnFormatChanged(object sender, EventArgs e)
		{
			___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx____x_x_xxxx_xx_x_ = (Ixlerio.__xx_x_xxx_x___xx__xx_x)formatList.SelectedItem;

			UpdateFormat();
		}
		Ixlerio.__xx_x_xxx_x___xx__xx_x SelectedFormat {
			get {
				return (Ixlerio.__xx_x_xxx_x___xx__xx_x)formatList.SelectedItem;
			}
		}
		/// <summary>
		/// LIST and RADAR force the notes option off and disable it; other formats enable it again
		/// and restore the remembered state.
		/// </summary>
		void UpdateFormat() {
			if (SelectedFormat == Ixlerio.__xx_x_xxx_x___xx__xx_x.LIST ||
				SelectedFormat == Ixlerio.__xx_x_xxx_x___xx__xx_x.RADAR
			) {
				// The Sensitive check stops a LIST to RADAR switch from overwriting
				// notesWereChecked with the forced off state.
				if (notesCheckBox.Sensitive) {
					notesWereChecked = notesCheckBox.State == CheckBoxState.On;

					notesCheckBox.State = CheckBoxState.Off;
					notesCheckBox.Sensitive = false;
				}
			} else {
				if (!notesCheckBox.Sensitive) {
					notesCheckBox.Sensitive = true;

					notesCheckBox.State = notesWereChecked ?
						CheckBoxState.On : CheckBoxState.Off;
				}
			}

			// PRETTY sets only the first flag, LIST sets the second and third, RADAR sets only the
			// third, and ICON_LIST sets none, so ICON_LIST shows the preview without its option
			// groups.
			var isPreview = false;
			var isEditing = false;
			var isEditorEmbedded = false;

			// Not awaited. The rebuild runs synchronously up to its first await, which is reached
			// only when notes are rendered, so only in that case can the switch below read a
			// Document that is still being rebuilt.
			RefreshContentAsync();

			switch (SelectedFormat) {
				case Ixlerio.__xx_x_xxx_x___xx__xx_x.PRETTY: {
					isPreview = true;

					break;
				}

				case Ixlerio.__xx_x_xxx_x___xx__xx_x.LIST: {
					isEditing = true;

					string text;

					// With the flag on, the editor gets the text of the whole range that starts at
					// the first block; with it off, only the first block's text.
					if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x__x_xxx_xxx__x_xxxxx) {
						Document.GetBlockRange(Document.FirstBlock, false, out var first, out var second);
						text = Document.___x____xx__xx____xx__x_(first.Line, second.Line, (Dictionary<string, string>)null);
					} else {
						text = Document._xxx_x_xx_x_x_xxx_____xx(Document.FirstBlock);
					}

					SetEditorText(text);

					isEditorEmbedded = true;

					break;
				}

				case Ixlerio.__xx_x_xxx_x___xx__xx_x.RADAR: {
					// RADAR passes the first block's text through a parser step and a regex step
					// before placing it in the editor.
					var text = Document._xxx_x_xx_x_x_xxx_____xx(Document.FirstBlock);
					text = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser._x____xxx_x__x_xxxx__x(text);
					text = Ixlerio.MarkdownRegexHelper._xx_x_xx__xx_xxx____(text, true, false);

					SetEditorText(text);

					isEditorEmbedded = true;

					break;
				}
			}

			// The hidden view's height is set to 0 and its frame border removed, so only one
			// framed view takes up space.
			if (isEditorEmbedded) {
				previewWidget.HeightRequest = 0;
				editorWidget.HeightRequest = PreviewHeight;

				previewFrame.BorderWidth = 0;
				editorFrame.BorderWidth = 1;
			} else {
				previewWidget.HeightRequest = PreviewHeight;
				editorWidget.HeightRequest = 0;

				previewFrame.BorderWidth = 1;
				editorFrame.BorderWidth = 0;
			}

			editorWidget.Visible = isEditorEmbedded;
			previewWidget.Visible = !isEditorEmbedded;

			foreach (var widget in previewOnlyWidgets)
			{
				widget.Visible = isPreview;
			}

			foreach (var widget in listOnlyWidgets)
			{
				widget.Visible = isEditing;
			}
		}

		/// <summary>
		/// Replaces the editor document's first block with the given text.
		/// </summary>
		void SetEditorText(string text) {
			editorView.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.__xx_x__x_xxx_x___x__xxx
				(editorView.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.FirstBlock, text);
		}
		/// <summary>
		/// Each character is XORed with (seed + 7i) mod 255, where the seed is the sum of the key's
		/// first four characters. The same call both scrambles and restores a string. For example,
		/// key "ABCD" gives a seed of 266, so character 0 is XORed with 11 and character 1 with 18.
		/// The unchecked block lets the character sum wrap.
		/// </summary>
		static string Unscramble(string text, string key) { char seed; char[] chars; unchecked { seed=((char)(key[0]+key[1]+key[2]+key[3])); chars=text.ToCharArray(); for(int i=0; i<chars.Length; i++) chars[i]=((char)(chars[i]^(char)(((seed+(i*7))%255))));return(new String(chars)); } }

		/// <summary>
		/// The popup works on zoom × 0.01 − 0.5, so a zoom of 100 opens at 0.5. The callback maps
		/// back with (value + 0.5) × 100, truncated and capped at 140: 0.456 gives 95, and 1.0
		/// gives 150, which becomes 140. The result updates the view, the stored setting and the
		/// label, then fonts are reapplied.
		/// </summary>
		void OnZoomClicked
			(object sender, EventArgs e) {
			var win = new ___x__xxx__x______xxxx_x
				(zoomButton, (previewView.__xxxxxx__x_xx_x_x___x_._x__x_x_x_x_x_x_xx__x_x * 0.01) - 0.5, (value) => {
					var v = (int)((value + 0.5) * 100);

					if (v > 140) v = 140;

					previewView.__xxxxxx__x_xx_x_x___x_._x__x_x_x_x_x_x_xx__x_x = v;

					___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___x____x__xxx__x_______ = v;

					zoomLabel.Text = ZoomText;

					RefreshPreviewFont();
				});

			// Moves the popup down by the button's height so that it opens below the button.
			var p = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__xx__x____xxx__xxxx___
				(zoomButton);
			p.Y += zoomButton.ScreenBounds.Height;
			win.Location = p;

			win.Show();
		}
		/// <summary>
		/// Clears the preview document and rebuilds it from the thoughts in thoughtIds order,
		/// appending a title, a label, a head and notes according to the flags. Output goes either
		/// to one block per thought or to one combined block.
		/// </summary>
		async Task RefreshContentAsync() {
			Document.Reset();

			previewView.__xxxxxx__x_xx_x_x___x_._xxxxxxx_x_x_xxxxx__x();

			// The collapse flag picks a parser constant as the text placed between thoughts;
			// otherwise a fixed literal is used.
			var collapseThoughtString = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x_xxx__xxxxxx__xxx___x ?
				Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser._x_xxxxxxxx_x___xxxxx : Unscramble("àùö", "î\u0096\u0088¿¹ÙíæYûrô\u0019A");

			// Per-thought blocks are used only for PRETTY and ICON_LIST with the cross-link flag
			// off; in every other case all thoughts share one builder.
			var removeCrossLinks = !___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___x____xx____xxx_x_x_x &&
				(SelectedFormat == Ixlerio.__xx_x_xxx_x___xx__xx_x.PRETTY ||
				SelectedFormat == Ixlerio.__xx_x_xxx_x___xx__xx_x.ICON_LIST);

			// Read at the top of the next pass, this is false only if the previous thought wrote a
			// title, label or head. The first thought therefore never gets a separator.
			var showAttachmentTitle = true;

			var b = new StringBuilder();

			var matchNum = 0;

			_______x__xx_x_xx______x noteRenderer = null;

			if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._____xx____xxx___xxxx) {
				noteRenderer = new _______x__xx_x_xx______x(brain, null, Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.PNG,
					Ixlerio.___x___x_x___xx__xx_xxx.GraphvizDot, false, false, false);
			}

			foreach (var thoughtId in thoughtIds) {
				var matchGuid = System.Guid.Empty;

				// The first thought reuses FirstBlock and each later one gets a new block from
				// InsertBlockLine(0, default). The builder is cleared so that every block holds
				// only its own thought.
				if (removeCrossLinks) {
					if (matchNum == 0)
						matchGuid = Document.FirstBlock;
					else
						matchGuid = Document.InsertBlockLine(0, default);

					b.Clear();
				}

				// The separator is added only when the previous thought produced output and either
				// the separate flag or the collapse flag is on.
				if (!showAttachmentTitle)
					if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xx__x____xxx________xx ||
						___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x_xxx__xxxxxx__xxx___x
					)
						b.Append(Unscramble("c", "") + collapseThoughtString + Unscramble("be", ""));

				// Reset here so that only output from this thought can clear it again for the next
				// pass.
				showAttachmentTitle = true;

				if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxxx___xx_____x__xxxx__) {
					var thought = brain._xx_xxxx_xx__x__x_xx_xx_(thoughtId).Thought;

					if (thought is not null) {
						// The title is escaped before it is placed between two fixed delimiters;
						// it is skipped when the lookup returns no thought.
						b.Append(Unscramble("CG", "ûw\u0084hñ") + Ixlerio._x__xx__xx__x_x___xx_x_x
							.MarkdownLineParser.Escape(thought.___x__xx____xxxxx_xxxx, false) + Unscramble("ú", ""));

						showAttachmentTitle = false;
					}
				}

				if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxxx_xx_x__xxx_x____xx) {
					var thought = brain._xx_xxxx_xx__x__x_xx_xx_(thoughtId).Thought;

					if (thought.Label != null) {
						b.Append(Unscramble("", "") +
							Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.Escape(thought.Label, false) +
							Unscramble("©", "£ôð\u001A²ýö\u0082å"));

						showAttachmentTitle = false;
					}
				}

				// Gets the head text for this thought; the two out values are discarded.
				var head = brain.____x____x_x_____x_x_xx_(thoughtId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.NAME, out string _, out DateTime _, true);

				// Replaces a pattern built from two shared constants with a version that carries
				// the thought's path, with backslashes turned into forward slashes.
				head = head.Replace(
					Unscramble("k\u0015", "Ð8CéËZÄ\u0012Ö\u0001\\") +
						WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._xxxxxxx_xx__xx___x__x_ +
					Unscramble("í", "ge\u0010å\u0015ã") +
						WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._xx_xx____xx_xxxx__xxxx_ +
					Unscramble("Å", "\u0091]|\u007F]»9â¥"),
					Unscramble("~\u0002WQS#w{t", "ºEô.òw\u009D¤\u0014\u0097Ô?ôB") +
						brain._xx__xx_xxxxx__x__xxx(thoughtId).Replace('\\', '/') +
					Unscramble("\u008D", "F¬þ°bÇ") +
						WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._xxxxxxx_xx__xx___x__x_ +
					Unscramble("o", "äùØ\u0088i½1:x`¼QG§G") +
						WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.___x_____x__x__xxxxx__xx._xx_xx____xx_xxxx__xxxx_ +
					Unscramble("ì", "dïb\rC4b&Ì\u008F"));

				// Whitespace-only heads are skipped; a non-empty head gets a terminator appended
				// when it does not already end with one.
				if (!string.IsNullOrWhiteSpace(head)) {
					b.Append(head);

					if (!head.EndsWith(Unscramble("Ü", "Á÷CÙ]¹5Â")))
						b.Append(Unscramble("Í", "\u001B\u0012æ³_Náò?»øø2"));

					showAttachmentTitle = false;
				}

				// Renders the thought's notes, waits for the renderer's asynchronous step, then
				// appends the HTML it produces. This is the only await in the method.
				if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._____xx____xxx___xxxx) {
					noteRenderer.__x_xx__x_xx_x_xxx_xx_xx(thoughtId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.NAME, false);

					await noteRenderer.___xxx_xx_xx__________.__x__xx__x___x__xx___x_(thoughtId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.NAME, false, false);

					var html = noteRenderer.___xxx_xx_xx__________._x_x___x_____xx_x_x_x_x_();

					b.Append(html);
				}

				// Writes this thought's builder contents into the block chosen at the start of the
				// pass.
				if (removeCrossLinks) {
					Document.__xx_x__x_xxx_x___x__xxx(matchGuid, b.ToString());
				}

				matchNum++;
			}

			// In combined mode the whole builder is written into the first block once, after the
			// loop.
			if (!removeCrossLinks) {
				Document.__xx_x__x_xxx_x___x__xxx
					(Document.FirstBlock, b.ToString());
			}
		}

		void OnShown(object sender, EventArgs args) { }

		/// <summary>
		/// Sets a default extension and filter name for the chosen format; if no format enum is
		/// selected, both stay null.
		/// </summary>
		void OnExportClicked() {
			string pickerDefaultFileExtension = null;
			string pickerDefaultFileName = null;

			var selectedItem = formatList.SelectedItem;

			if (selectedItem is Ixlerio.__xx_x_xxx_x___xx__xx_x exportType) {
				switch (exportType) {
					case Ixlerio.__xx_x_xxx_x___xx__xx_x.PRETTY: {
						pickerDefaultFileExtension = Unscramble("£äÿÄ", "êå\u007F0");
						pickerDefaultFileName = Unscramble("ÕÃ", "\u001C«\u001Dà¦%®öd");

						break;
					}

					case Ixlerio.__xx_x_xxx_x___xx__xx_x.ICON_LIST: {
						pickerDefaultFileExtension = Unscramble("1NYYW", "Ðv%²Í\u000C:Ò×");
						pickerDefaultFileName = Unscramble("BEUS\u0006k]W'", "]Ä=ª\u0016×Ú");

						break;
					}

					case Ixlerio.__xx_x_xxx_x___xx__xx_x.LIST: {
						pickerDefaultFileExtension = Unscramble("\u0080ØØ", "x«¥ä\t1\u0089");
						pickerDefaultFileName = Unscramble("", "\u0012_a\u0005Âí");

						break;
					}

					case Ixlerio.__xx_x_xxx_x___xx__xx_x.RADAR: {
						pickerDefaultFileExtension = Unscramble("GGMZo", "÷¹GÚÚÙµ¹");
						pickerDefaultFileName = Unscramble("mse|Zdvz", "çÓ®ázG$");

						break;
					}
				}
			}


			var dlg = new SaveFileDialog(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
				(Unscramble("ÜØ×ÁÇÈ\u0087£°´°\u0081Ã§\u009EoorlYOAQ\u007F+(<891\u0005\u0007\u0016ä", "´\u0097üP`jËG-"), 0, false));
			var name = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
				(Unscramble("\u0008:;\r\u0007\u0008X>öîóíÅãÁÖÉ®¯¿¬ñ³\u0083\u0080\u0092wft|", "\u0083¨H×?\u0080\"À"), 0, false);

			// With a single thought, the suggested name is that thought's title instead of the
			// localized default.
			if (thoughtIds.Count == 1)
				name = brain._xx_xxxx_xx__x__x_xx_xx_(thoughtIds[0]).Thought.___x__xx____xxxxx_xxxx;

			dlg.InitialFileName = name + pickerDefaultFileExtension;

			// The filter pattern is a fixed prefix plus the extension, and it is made the active
			// filter.
			FileDialogFilter filter = new(pickerDefaultFileName, new[] { Unscramble("\u0099", "óá\u0089ðÒÄãÓµó®") + pickerDefaultFileExtension });

			dlg.Filters.Add(filter);
			dlg.ActiveFilter = filter;

			if (dlg.Run(___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_))
			{
				var fileName = dlg.FileName;

				// The extension check ignores case, so a name that already ends with it in any
				// case is not given a second extension.
				if (!fileName.EndsWith(pickerDefaultFileExtension, StringComparison.InvariantCultureIgnoreCase))
					fileName += pickerDefaultFileExtension;

				// When the path exists but the path-type check does not report FILE, a message is
				// shown and nothing is exported; the window closes either way once the dialog is
				// accepted.
				if (File.Exists(fileName) &&
					WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_._xxxx_x__x_x__x_x_xx_x__(fileName)
					!= WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x__x__x_xx___xx_x_xxxx.FILE
				) {
					___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
						(Unscramble("%p¦\u0092¡\u009EÃ»Þæåéë¹", "|##¾q\u0098þ\u001C"), 0, false), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
						(Unscramble("åÂÚÏ§§¤\u0081·\u0080\u009BÝ¼keu[qFGV^", "àZ"), new[] { fileName }));
				} else {
					var title = Path.GetFileNameWithoutExtension(fileName);

					// Not awaited, so the Close call below runs as soon as ExportAsync reaches its
					// first await.
					ExportAsync(formatList.SelectedItem, fileName, title);
				}

				Close();
			}
		}
		/// <summary>
		/// Optionally resolves links in the preview document, counting the ones that fail, then
		/// calls the writer for the selected format.
		/// </summary>
		async Task ExportAsync
			(object selectedItem, string fileName, string title) {
			var unresolvedLinks = 0;

			if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxx__x_x__xxx_x_xxxxxx) {
				// Each section is rebuilt by copying the text between regex matches and splicing
				// in a replacement for each match; sections with no matches are left unchanged.
				foreach (var sectionId in Document._x_x_xx_____xx___xxx__x_) {
					var html = Document._xxx_x_xx_x_x_xxx_____xx(sectionId);
					var matches = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser._____xxxxxxx_x____xxx_x_.Matches(html);

					if (matches.Count <= 0)
						continue;

					var builder = new StringBuilder();
					var position = 0;

					foreach (Match match in matches) {
						builder.Append(html.Substring(position, match.Index - position));

						// Drops the first and last character of the match: a match at index 10
						// with length 8 gives Substring(11, 6).
						var link = html.Substring(match.Index + 1, match.Length - 2);

						Guid brainId = default;
						Guid linkedId = default;
						WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_.___xx__xx____xxx_x__xxxx(link, ref brainId, ref linkedId);

						// A link that carries no brain ID is resolved against the current brain.
						if (brainId == default)
							brainId = brain.__xx_xx_xxxxx___xx_xxx__;

						var replacement = link;

						var result = await brain._xxxxxx_x__xxxxxxxx_xxx_._xx_x_x__x_x_xx_x_xx_xx_._x___xx_x________x__xx
							(brainId, linkedId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___xx__x_xxx_x___x.Html);

						// A failed or empty result keeps the original link text and is counted in
						// unresolvedLinks.
						if (result.Succeeded() && result.Item != null)
							replacement = result.Item;
						else
							unresolvedLinks++;

						// The replacement is wrapped in two fixed delimiters, and position moves
						// past the match so that the next copy starts after it.
						builder.Append(Unscramble("\u0013", "øÂè\u0096%Æ\u0086\u0011§à(kóÒü") + replacement +
							Unscramble("·", "\u0083\u00135Ò(½m\u008AîPÑ>Î"));

						position = match.Index + match.Length;
					}

					builder.Append(html.Substring(position));

					Document.__xx_x__x_xxx_x___x__xxx(sectionId, builder.ToString());
				}
			}

			// Reports the count of unresolved links, formatted twice for the localized message,
			// before the file is written.
			if (unresolvedLinks > 0) {
				___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("ôÞß©£´ô¢\u009A\u008A\u0097\u0089`H|yTEJXIj\r30\u000C\u0002\n!\u0013ÄïåÌ÷ÉØÓÓ¶\u009Eµµ\u008B\u0097\u0080\u0080", "É½KÝ\n\n\u00A0òñ"), 0, false),
					WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("\r962\n\u000B]9óíîâøàÄÑÌ\u00AD¢\u00A0¡ò¥\u008B\u0098\u0094ecZz[F^ePP3*</5\u000C\u0012\"\u000Céÿ", ""), 1,
						new[] { unresolvedLinks.ToString(Unscramble("È½", "rjþª\u009C¬\u009A>1p")), unresolvedLinks.ToString(Unscramble("\u001Ak", "Ú\u0088÷øC¥")) }));
			}

			if (selectedItem is Ixlerio.__xx_x_xxx_x___xx__xx_x exportType) {
				switch (exportType) {
					case Ixlerio.__xx_x_xxx_x___xx__xx_x.PRETTY: {
						___xxxx___xx_x_______x__(title, fileName);

						break;
					}

					case Ixlerio.__xx_x_xxx_x___xx__xx_x.ICON_LIST: {
						__________xx_____xx_xxx(title, fileName);

						break;
					}

					case Ixlerio.__xx_x_xxx_x___xx__xx_x.LIST: {
						__x_xx___x_xx__xxx__x___(title, fileName);

						break;
					}

					case Ixlerio.__xx_x_xxx_x___xx__xx_x.RADAR: {
						__x_x____xxx__x__xxxxx(title, fileName);

						break;
					}
				}
			}
		}
		/// <summary>
		/// Writes the PRETTY format through an exporter built over Document, with the preview's
		/// colors, font settings, zoom and the stored page flag. The progress callback shows
		/// fraction × 100 truncated, so 0.375 shows as 37. The completion callback marks progress
		/// finished and passes the file name on.
		/// </summary>
		internal void ___xxxx___xx_x_______x__(string title, string fileName) {
			var exporter = Ixlerio._xx__xxxx_xxxxx_xxx_____.__x_x_x___x__x_xxx__x_.___x_x__xx_xx__xxxx_xxx(Document);
			exporter._xxxx_x_xx__x____x____ = previewView.__xxxxxx__x_xx_x_x___x_._xxxx_x_xx__x____x____;
			exporter.______xx___x_x____xxxx(colorContext, ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x____xxxxx_x___xxxx_);

			var progress = WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx.__x_x__x______x_x_xxxxxx(
				WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText
					(Unscramble("Mee}lcI]O-;~\u0012&\u0015\u0003\u0001\u000EèæèÆùÂ", "¤\u0081^~Äo;"), 0, false),
				brain.____x_xx___xx_xxx_xxxx_,
				WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.Running,
				WelreLio._xxxxxx___xxx____xx_x__x.___xxxx_xxx__x_xxx_x_xx.Determinate);
			___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__x__xx___xx______xx_x(progress);

			var fontArgs = Ixlerio._x__xx__xx__x_x___xx_x_x.__x_xxx____x_xxx____xx__.__xx___xxx_xx_xx_____x
				(___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx__x_x____x_____xxx__,
				___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___x_x__xx___x_xx_xx_x);

			exporter._x_xxx_xx___x___xx_xxx__(fileName, title, _x____x_x_xx____xx_xxx__.__xxx_x__x_x____xxx____x, fontArgs,
				previewView.__xxxxxx__x_xx_x_x___x_._x__x_x_x_x_x_x_xx__x_x,
				___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxxx_____xx______x__xx_,
				(page, fraction) => {
					progress.__xxxx_x_x___xxxx_xxx_ = (int)(fraction * 100f);
					___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__x__xx___xx______xx_x(progress);

					Console.WriteLine(Unscramble("", "F óTú") + page + Unscramble("\u0012I! +&|K", "N?\u001D\u0087ãüëÜ£JÊ") +
						(fraction * 100f).ToString(Unscramble("c\u0005", "")) + Unscramble("K\\", "Ð5\u000EZmÆ¤>,\u0007ù\u0087ç"));
				},
				() => {
					progress._x_x___xx_x_x________xx = WelreLio._xxxxxx___xxx____xx_x__x.______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.Finished;
					___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__x__xx___xx______xx_x(progress);

					_xx__x_x__xx_x_____x_x_._xxx____xxxx_xx_x___x___(fileName);
				});
		}
		/// <summary>
		/// Builds one NAME request with the Unlimited option for each thought, collects two lookup
		/// tables relative to the target folder, and has Document write the ICON_LIST file from
		/// them.
		/// </summary>
		internal void __________xx_____xx_xxx
			(string title, string fileName) {
			var string_directory_path = Path.GetDirectoryName(fileName);

			List<WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___._xxxxx_xxx__x_xxxx_xx> args = new();

			foreach (var thought_id in thoughtIds)
				args.Add(new(thought_id, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.NAME,
					WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.__x_x__x___xxx__xx__x_.Unlimited));

			Dictionary<string, string> html_header_title_link_value_item_value = _______x__xx_x_xx______x
				._x____xx_x_xxxx_xx_x_x_x(brain, false, previewView
					.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx, args, string_directory_path);

			Dictionary<string, string> valueItemValueLabelNotesNameType = _______x__xx_x_xx______x
				.___x_x___x__xx__x_xx_(previewView
					.__xxxxxx__x_xx_x_x___x_._x_x_xx____xx_xxx_x_xx__._xx__xxx__xx_xx_xx____x, brain,
						Document, string_directory_path);

			Document.__x_x__x_x_xxx_xxxxx_xx(fileName, title,
				previewView.__xxxxxx__x_xx_x_x___x_._xx__xxxx_xxxxxxx_xxxxxx,
				valueItemValueLabelNotesNameType, html_header_title_link_value_item_value);

			_xx__x_x__xx_x_____x_x_.___x__x_____xx__xxxxx_xx(Unscramble
				(";\r\u0007\u0017C¯¨", "s|¸´<¹òn+Àû\u0097[Wª") + fileName, true);
		}
		/// <summary>
		/// Writes the editor's first block to the file as UTF-8 with a byte order mark, replacing
		/// any existing file.
		/// </summary>
		internal void __x_xx___x_xx__xxx__x___(string title, string fileName) {
			var html = editorView.__xxxxxx__x_xx_x_x___x_
				._x__x_x____xxxx__x_xxxxx._xxx_x_xx_x_x_xxx_____xx(editorView.__xxxxxx__x_xx_x_x___x_
				._x__x_x____xxxx__x_xxxxx.FirstBlock);

			File.WriteAllText(fileName, html, new UTF8Encoding(true));

			_xx__x_x__xx_x_____x_x_._xxx____xxxx_xx_x___x___(fileName);
		}
		/// <summary>
		/// Writes the RADAR text already prepared in the editor, with the same encoding and
		/// replacement rules as the LIST writer.
		/// </summary>
		internal void __x_x____xxx__x__xxxxx(string title, string fileName) {
			var html = editorView.__xxxxxx__x_xx_x_x___x_
				._x__x_x____xxxx__x_xxxxx._xxx_x_xx_x_x_xxx_____xx(editorView.__xxxxxx__x_xx_x_x___x_
				._x__x_x____xxxx__x_xxxxx.FirstBlock);

			File.WriteAllText(fileName, html, new UTF8Encoding(true));

			_xx__x_x__xx_x_____x_x_._xxx____xxxx_xx_x___x___(fileName);
		}
	}
}
