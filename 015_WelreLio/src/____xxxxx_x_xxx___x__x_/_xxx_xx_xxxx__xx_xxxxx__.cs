/*
 * Runs a color-theme editor with two columns. The left column holds ten labeled color swatches and
 * a categorized list of library themes, and the right column holds a preview widget whose wrapper
 * owns an editable text document. Colors the user sets are kept as optional values on the settings
 * object `__xxx_x__xx__x_x_x_xxxxx`, and UpdateCurrentTheme lays them over the wrapper's standard
 * colors to produce `_xx__x__xxx__x_xxx___xx_`. ApplyToPreview writes the serialized settings back
 * into line `textLine` of the preview text. A swatch pick, a list choice, a text import or a
 * clipboard paste each update the settings first and then the swatches, the preview and the list.
 * The constructor runs BuildContent, so the widgets and wrapperView exist before any public member
 * can be called.
 */
using System;
using Ixlerio._x__x__x_x_xx_x_xxxx___;
using Ixlerio._xxxx_x___xxx_x__x_xx_xx;
using WelreLio.Core;
using WelreLio.Foundation;
using WelreLio.Windows;
using WelreLio.Internal;
using Xwt.Drawing;
using Ixlerio;

namespace WelreLio.____xxxxx_x_xxx___x__x_{
	/// <summary>
	/// The base type supplies Title and Content, which BuildContent fills; the override near the
	/// end tells it whether the palette menu is open.
	/// </summary>
	public class _xxx_xx_xxxx__xx_xxxxx__ : _x_x_x___xxxxx_x_xxx__x_
	{
		/// <summary>
		/// Obtained through an out parameter when the preview widget is created. Its
		/// `_x_x___xxx_xxxx_xxx_x_xx` member holds the preview text that BuildContent,
		/// ApplyToPreview and the reset method rewrite.
		/// </summary>
		IIxlerioWrapperView wrapperView;
		Xwt.Widget previewWidget;
		/// <summary>
		/// Theme rows are tagged with theme objects and category headings with null.
		/// SelectCurrentTheme and OnThemeSelectionChanged both rely on that null to skip headings.
		/// </summary>
		Xwt.ListBox themeList;

		/// <summary>
		/// One swatch per ColorSlot, stored by AddColorRow. UpdateColorButtons reads all ten, so
		/// every row must be built before it runs.
		/// </summary>
		__xxx___x__xxxx_xxxx___x colorButton1;
		__xxx___x__xxxx_xxxx___x colorButton2;
		__xxx___x__xxxx_xxxx___x colorButton3;
		__xxx___x__xxxx_xxxx___x colorButton4;
		__xxx___x__xxxx_xxxx___x colorButton5;
		__xxx___x__xxxx_xxxx___x colorButton6;
		__xxx___x__xxxx_xxxx___x colorButton7;
		__xxx___x__xxxx_xxxx___x colorButton8;
		__xxx___x__xxxx_xxxx___x colorButton9;
		__xxx___x__xxxx_xxxx___x colorButton10;
		_xx___x__xxx_______x__ menuButton;
		Xwt.Menu menu;

		/// <summary>
		/// Set once in the constructor from the source object, or from a fresh one when the caller
		/// passes null, and handed to the wrapper in BuildContent.
		/// </summary>
		public Ixlerio._xxxx_x___xxx_x__x_xx_xx._xx__x___xx_______ _xxx__x_xxx__xx_xx____ {get; private set;}
		/// <summary>
		/// The effective theme. UpdateCurrentTheme fills its ten colors, FillThemeList sets its
		/// name, and ApplyTheme or text import replace the whole object; the export method returns
		/// its serialized form.
		/// </summary>
		public Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x _xx__x__xxx__x_xxx___xx_ {get; private set;}
		/// <summary>
		/// Second theme object that receives the selected, pasted or imported theme. Its ten colors
		/// are the defaults the color picker compares against, so picking a color equal to one of
		/// them stores that theme color rather than the swatch's converted value.
		/// </summary>
		public Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x ___xxxxxx_x__x_xx___xx_ {get; private set;}
		/// <summary>
		/// Holds ten optional colors, one per slot. An empty slot falls back to the wrapper's
		/// standard color in UpdateCurrentTheme, and its swatch gets a flag instead of a new paint
		/// in UpdateColorButtons.
		/// </summary>
		public Ixlerio._x__x__x_x_xx_x_xxxx___.__xx___xx_x_xxx_xx______ __xxx_x__xx__x_x_x_xxxxx {get; private set;}

		/// <summary>
		/// Each character is XORed with (seed + 7*i) % 255, where i is its index and the seed is
		/// the sum of the key's first four character codes; % binds tighter than ^, and the key
		/// needs at least four characters. Example: key codes 1, 2, 3 and 4 give seed 10, so
		/// characters 0, 1 and 2 are XORed with 10, 17 and 24. The mask stays below 255, so only
		/// the low eight bits change, and applying the same key twice returns the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed=(char)(key[0]+key[1]+key[2]+key[3]);char[] chars=text.ToCharArray();for(int i=0;i<chars.Length;i++){chars[i]=(char)(chars[i]^(seed+i*7)%255);}return new string(chars);
		}
		/// <summary>
		/// Set true by the reset method and false by each change the color picker reports, so it
		/// records whether the settings were reset since the last manual pick.
		/// </summary>
		public bool _xx_xx__xx__x_x__x_xx_x_ {get; private set;}
		/// <summary>
		/// Read from the settings node in BuildContent; the reset method writes it into the node it
		/// rebuilds, so this one value survives a reset.
		/// </summary>
		public string _x___x__x__x_x__ {get; private set;}

		/// <summary>
		/// Source of the preview text and of the settings node; BuildContent and BuildPreviewText
		/// both read the same line range from it.
		/// </summary>
		_x____xxxxx__xxx____xxx brainContext=_xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_.__xx__xxx__x_xx_x_xxxx;
		Ixlerio._xxxx_x___xxx_x__x_xx_xx.___x_____x__x__xxxx_x themeLibrary = new Ixlerio._xxxx_x___xxx_x__x_xx_xx.___x_____x__x__xxxx_x ();
		/// <summary>
		/// Index of the preview line that holds the serialized settings; BuildContent,
		/// ApplyToPreview and the reset method all rewrite only this line.
		/// </summary>
		int textLine = 1;

		/// <summary>
		/// Used only by text import to show two localized strings when parsing fails.
		/// </summary>
		protected readonly WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_x____x_x_xxxxx__x_x __xx___x_x_x_x_x_x_xx___ = ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx;

		/// <summary>
		/// The settings and both theme objects are created before BuildContent runs, because it
		/// reads the settings and writes the current theme's name while filling the list.
		/// </summary>
		public _xxx_xx_xxxx__xx_xxxxx__(Ixlerio._xxxx_x___xxx_x__x_xx_xx._xx__x___xx_______ source)
			{if (source == null) {source = new Ixlerio._xxxx_x___xxx_x__x_xx_xx._xx__x___xx_______ ();}_xxx__x_xxx__xx_xx____ = source.__xxx_xx_xx_x___xxx_x_x (); _xx__x__xxx__x_xxx___xx_ = new Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x (); ___xxxxxx_x__x_xx___xx_ = new Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x (); __xxx_x__xx__x_x_x_xxxxx = new Ixlerio._x__x__x_x_xx_x_xxxx___.__xx___xx_x_xxx_xx______ ();BuildContent ();}

		/// <summary>
		/// Builds the 24x24 palette menu button and localizes the tooltip key through GetText.
		/// </summary>
		private static _xx___x__xxx_______x__ CreateMenuButton(string icon, string tooltip)
		{
			return new _xx___x__xxx_______x__ (icon, null) {
					TooltipText = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(tooltip, 0, false),
					WidthRequest = 24.0, HeightRequest=24.0,
					};
		}
		
		/// <summary>
		/// Builds the layout and then loads state in a fixed order: preview text, settings node,
		/// effective theme, list selection, preview line and swatches. The settings must be loaded
		/// before UpdateCurrentTheme and FillThemeList read them. UpdateColorButtons comes last
		/// because it needs both the loaded settings and all ten swatches.
		/// </summary>
		private void BuildContent()
		{
			// Creates the preview widget and returns its wrapper through the out parameter;
			// nothing below can touch wrapperView before this call.
			previewWidget = ___x__x___xxx__xxxx_____.WindowManager._____x_xxx__x_x___xx__x_(default(Ixlerio.____xx__xxx_x___x_xxx), true, out wrapperView);
			wrapperView._x_x___xxx_xxxx_xxx_x_xx.___xx_x_x_x_x__xx (_xxx__x_xxx__xx_xx____, false);
			// The handler attached here is empty; OnWrapperViewRequest, attached next, answers
			// every request.
			wrapperView.___x_______x_xx_x__x_x += _x_xx__x_____x__x___x_xx;
			wrapperView.____x_xxxx_x__x__xx__xxx += OnWrapperViewRequest;
			wrapperView._x_x___xxx_xxxx_xxx_x_xx._xxxx___x__xx_xx___x_x__ = 140;
			Title = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("ôÞß©£´ôµ\u0089\u008D\u009A\u0098QdvwD\u0006{_I(.", "\u0008¸^\u0091¸*"), 0, false);
			_x_x_x___xxxxx___(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "5Ä\u0096\u0090ÍüK?PÜE"), 0, false), new string[] { WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "Î·\u0001Ë¾"), 0, false), });

			var hbox = new Xwt.HBox();
			Content = hbox;
			Xwt.VBox vbox1 = new Xwt.VBox();
			Xwt.VBox vbox2 = new Xwt.VBox();

			hbox.PackStart(vbox1);
			hbox.PackStart(vbox2);

			// Bold section header with a 20-pixel top margin above the ten color rows.
			var headerLabel = new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("y-*>6\u0007I:\u0014\u001EïïÅðúËÈ\u009Aø\u00AD¥¿¥\u00AD", "\u008Bcaì>åÓ\u0008R"), 0, false));
			headerLabel.Font = headerLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			headerLabel.MarginTop = 20;
			vbox1.PackStart(headerLabel);

			Xwt.VBox optionsBox = new Xwt.VBox() {
				MarginLeft = 20,
				MarginRight = 20,
			};

			vbox1.PackStart(optionsBox);

			// Rows are added in slot order, so ColorSlot values 0 to 9 appear top to bottom; each
			// call also stores its swatch in the matching colorButtonN field.
			AddColorRow(_xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color1, optionsBox);
			AddColorRow(_xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color2, optionsBox);
			AddColorRow(_xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color3, optionsBox);
			AddColorRow(_xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color4, optionsBox);
			AddColorRow(_xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color5, optionsBox);
			AddColorRow(_xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color6, optionsBox);
			AddColorRow(_xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color7, optionsBox);
			AddColorRow(_xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color8, optionsBox);
			AddColorRow(_xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color9, optionsBox);
			AddColorRow(_xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color10, optionsBox);

			var paletteHeaderLabel = new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("z,-?5\u0006F;\u0017\u001FèîÆñÅÊË\u009Bì±¯³\u00AD¶\u008A\u0099\u00A0\u0093fgtk", ""), 0, false));
			// Takes its bold font from headerLabel's font rather than from its own.
			paletteHeaderLabel.Font = headerLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

			Xwt.HBox paletteHeaderBox = new Xwt.HBox() { MarginTop=10 };

			paletteHeaderBox.PackStart (paletteHeaderLabel);

			menuButton = CreateMenuButton (Decode("ÄÿûçÞÒÓ¯æ\u008B³®\u008F\u009F\u009D\u0089/AbwzAX\u001C{53::2\u0010D0\u001B\u000BïâúµÒÇ×", "(\u0081V\u00901KO¤ÞË8"), Decode("O{xLHI\u001Bh+%$?7\u0012=\u0006\u0014òìâã÷Àß\u009Dû¢¼¦¹³\u0097", "]\u008Cä<\u00AD"));
			menuButton.__x_xxxx_x_____xx_x_xx = true;
			// Clicks open the palette menu through OnMenuButtonClicked.
			menuButton.__________xx_____x_x__ += OnMenuButtonClicked;
			// PackEnd places the menu button at the right end of the palette header, opposite the
			// label.
			paletteHeaderBox.PackEnd (menuButton);
		
			vbox1.PackStart(paletteHeaderBox);

			themeList = new __xx_xx_xx__x_x_xxxxx__();
			themeList.WidthRequest = 150;
			themeList.HeightRequest = 180;
			// The list is filled before SelectionChanged is subscribed, so the selection made by
			// this first fill never reaches OnThemeSelectionChanged.
			FillThemeList();
			themeList.SelectionChanged += OnThemeSelectionChanged;
			vbox1.PackStart(themeList);

			wrapperView._x_x___xxx_xxxx_xxx_x_xx._x_xxxx_x____xxx_x___xxx();
			previewWidget.WidthRequest = 800.0;
			previewWidget.HeightRequest = 291.0;
			// Frames the 800x291 preview with a one-pixel border; it is packed into vbox2 with
			// expand and fill set so that it takes the spare space.
			Xwt.FrameBox abilityPreviewBox = new Xwt.FrameBox(previewWidget) {
					BorderWidth = 1,
					BorderColor = ___xxxxxx____x_x__xx_xxx.___xxxxx_x_x___xx_xxxx__ 
			};
			vbox2.PackStart(abilityPreviewBox, true, true);

			// The preview text comes from brainContext lines; the settings line is spliced into it
			// further down.
			string abilityId = BuildPreviewText();

			wrapperView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__.__xx__xx__x_xx_xx_x__x_(wrapperView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__.__xx____x______x___, abilityId);

			// Reads the settings for the same brainContext range and serializes them into a fresh
			// node.
			Ixlerio._x__x__x_x_xx_x_xxxx___.__xx___xx_x_xxx_xx______ brainSettings = brainContext.__xx__xxxxx_x__xx___xxx_.____xx_xxx_xxx___xxx___(brainContext.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___).____xxx___x____xx__xx_x();
			Ixlerio._x__x__x_x_xx_x_xxxx___._x_xx___x_xx__x_____ abilityNode = new Ixlerio._x__x__x_x_xx_x_xxxx___._x_xx___x_xx__x_____ (); 
			brainSettings.___x___x_x___x_x_x_xx___(abilityNode, true);

			// Keeps one value read from the node under two fixed keys; the reset method writes it
			// back later.
			_x___x__x__x_x__ = abilityNode._x_x__x__x___xxxx_x_x__x(Decode("×ËÓÔÚ", "-¬;\u008EÊºÆ\u0012"), Decode("", "'\u000Be\u0084ÚYABY"));

			// Hands the node to the settings object before UpdateCurrentTheme reads the settings.
			__xxx_x__xx__x_x_x_xxxxx.__x____xx__x_x_x____x_(abilityNode);
			
			UpdateCurrentTheme(__xxx_x__xx__x_x_x_xxxxx);

			// Refilled now that the settings are loaded, so the selection reflects the matching
			// theme row or the inserted current-theme row.
			FillThemeList();
			Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x selectedItem = ((Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x)themeList.SelectedItem);
			// Passes the row FillThemeList selected to the second theme object, so the picker
			// defaults start from it.
			___xxxxxx_x__x_xx___xx_._xxxxxxx___________x__x_(selectedItem);
			int startOffset, runeCount;
			// Finds where the settings span on line textLine starts and how many runes it covers,
			// and start and finish below bound that span. Example: startOffset 4 and runeCount 10
			// give the span from 4 to 14.
			Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx._xx_x_xxx_xx__x____x_(wrapperView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__._xx_xxx__x_xx_x_x___x_(textLine), out startOffset, out runeCount);
			Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx start = new Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx (textLine, startOffset);
			Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx finish = new Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx (textLine, startOffset + runeCount);
			// The preview line is rewritten only while the settings' `_x_x_xx_xx__xx__x_x____x`
			// flag is false; otherwise the text built above stays unchanged.
			if (__xxx_x__xx__x_x_x_xxxxx._x_x_xx_xx__xx__x_x____x == false) {
			wrapperView._x_x___xxx_xxxx_xxx_x_xx.__xxxxxxxx___x_xxxxx_x_(abilityNode.ToString(), start, finish, out bool replaced, true);
			}
			UpdateColorButtons();
		}
		/// <summary>
		/// Opens the palette menu at menuButton. Only when the `______x__x_xx_x_x______` flag is
		/// true is the button marked and menuOpen raised; the Closed handler then clears both, and
		/// the override further down returns !menuOpen.
		/// </summary>
		private void OnMenuButtonClicked(Object sender, EventArgs e) {menu = __x_x____xx_x_x_____x.____________x_x_x_x (menuButton);if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x .______x__x_xx_x_x______) {menuButton._x___xxx___x_x__xx__x_ = true;menuOpen = true;menu.Closed += (menuSender, menuArgs) => {menuButton._x___xxx___x_x__xx__x_ = false;menuOpen = false;};}}
		/// <summary>
		/// Sets the request's flag to true for every request, with no condition.
		/// </summary>
		private void OnWrapperViewRequest(Object sender, Ixlerio._xxxx_x___xxx_x__x_xx_xx.__x_xxxx_x____x_xxxxxx_x e) {e.__x___x__xxx_xxxx_x_x = true;}

		/// <summary>
		/// Builds one labeled swatch row, wires its clicks to a picker for the slot and stores the
		/// swatch in the slot's field. The swatch starts as SKColor.Empty, and UpdateColorButtons
		/// paints it later.
		/// </summary>
		private void AddColorRow(_xxx_xx_xxxx__xx_xxxxx__.ColorSlot slot, Xwt.VBox container)
		{
			var hbox = new Xwt.HBox ();

			string text = null;
			// Chooses the localized label text for the slot; a value outside Color1 to Color10
			// would leave text null.
			switch (slot) {
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color1: text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("µ\u0091akar2wKSTZ\u0012%16\u0007G6\u0018\u000CàëáõÔÆËõÒ¨¤\u00A0", "Åá^ëå\u0095©\u0004ð"), 0, false);break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color2: text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("\u000C&71\u000B\u000C\\-áåâðÈËÏÜÝ\u0091\u0084¬·°\u0085\u009B\u009F\u0082\u0090bN{wM[", "¶ \u008Eâï"), 0, false);break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color3: text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", ""), 0, false);break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color4: text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "¼ò\u0002+O"), 0, false);break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color5: text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("ðÒ£¥¿°ð±\u008D\u0091\u0096g]xrs@\u0002uS3;;\u00042\u0013-\u001D\u000BåàüúéÍÎò×Ó©¿", "ö+\u001DuÐ"), 0, false);break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color6: text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("~()#9:J?\u0013\u001BìâÚýùÎÏ\u009FþÖ´¾\u00A0\u0089\u008D\u009E²\u0096\u009DmjftWGTtQ)#!", "¶@k×ìð=c5"), 0, false);break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color7: text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "z_ì¹\u001DÍ¸\u0014]"), 0, false);break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color8: text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("XJK]WXh\u001959\u000E\u000C$\u001F\u001Bèé½ÜÈÚÜÂþ«§§´\u008E¡\u0081\u0087\u0099cy}lNCmZP,8", "\u0013MPkÚe=c¥9ªÊ"), 0, false);break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color9: text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("ËÿüÈÄÕ\u0097\u0094¦¬¹¹·\u0082\u0094\u0095e)H|nP^rWS3 :\u0019\u0003\n\u001B\u0010\u000CêùýþâÇÃÙÏ", "Åç\u0083^¿~e"), 0, false);break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color10: text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("\u008B¿¼\u0088\u0084\u0095×UimzxpCWT%i\u0008<.\u0010\u001E2\u0017\u0013óàú×ËÇÕôÑ©£¡", "8°¶0'"), 0, false);break;
			}
			var label = new __xx____x_x_xxx____x_xxx(text) {WidthRequest=150};

			var colorButton = CreateColorButton(SkiaSharp.SKColor.Empty);

			hbox.PackStart(label);
			hbox.PackStart(colorButton);
			
			container.PackStart(hbox);

			// A release anywhere on the row opens the picker. Each CreateColorClickHandler call
			// makes a separate closure over the same button and slot, so every registration opens
			// the same kind of picker.
			hbox.ButtonReleased += CreateColorClickHandler(colorButton, slot);

			// When this flag is true, the swatch and the label also get their own release
			// handlers.
			if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x ._xxxx__xx______x_xx_xxx_)
			{
				colorButton.ButtonReleased += CreateColorClickHandler(colorButton, slot);
				label.ButtonReleased += CreateColorClickHandler(colorButton, slot);
			}

			// Stores the swatch so that UpdateColorButtons can reach it by slot.
			switch (slot)
			{
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color1: this.colorButton1 = colorButton;
					break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color2: this.colorButton2 = colorButton;
					break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color3: this.colorButton3 = colorButton;
					break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color4: this.colorButton4 = colorButton;
					break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color5: this.colorButton5 = colorButton;
					break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color6: this.colorButton6 = colorButton;
					break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color7: this.colorButton7 = colorButton;
					break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color8: this.colorButton8 = colorButton;
					break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color9: this.colorButton9 = colorButton;
					break;
				case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color10: this.colorButton10 = colorButton;
					break;
			}
		}

		/// <summary>
		/// For each slot with a stored color, clears the swatch's `__xxx__x__x__x_x_____x_` flag
		/// and paints the swatch with that color made opaque. For an empty slot it only sets the
		/// flag and leaves the painted color as it was. Example: a stored color with alpha 128 is
		/// shown with alpha 255.
		/// </summary>
		private void UpdateColorButtons()
		{
			if (__xxx_x__xx__x_x_x_xxxxx._x_x_x_______xxx___.HasValue)
			{
				colorButton1.__xxx__x__x__x_x_____x_ = false;
				colorButton1.__x___xx_x_x_x_xx__x_xx = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(__xxx_x__xx__x_x_x_xxxxx._x_x_x_______xxx___.Value.WithAlpha(255));
			} else 
			{
				colorButton1.__xxx__x__x__x_x_____x_ = true;
			}

			if (__xxx_x__xx__x_x_x_xxxxx._xx__x__xx_xxxxxxx_x_x.HasValue)
			{
				colorButton2.__xxx__x__x__x_x_____x_ = false;
				colorButton2.__x___xx_x_x_x_xx__x_xx = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(__xxx_x__xx__x_x_x_xxxxx._xx__x__xx_xxxxxxx_x_x.Value.WithAlpha(255));
			} else 
			{
				colorButton2.__xxx__x__x__x_x_____x_ = true;
			}

			if (__xxx_x__xx__x_x_x_xxxxx._x_xx_xxx______xx_x____.HasValue)
			{
				colorButton3.__xxx__x__x__x_x_____x_ = false;
				colorButton3.__x___xx_x_x_x_xx__x_xx = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(__xxx_x__xx__x_x_x_xxxxx._x_xx_xxx______xx_x____.Value.WithAlpha(255));
			} else 
			{
				colorButton3.__xxx__x__x__x_x_____x_ = true;
			}

			if (__xxx_x__xx__x_x_x_xxxxx._x_x____xx_x_x___x_x_x.HasValue)
			{
				colorButton4.__xxx__x__x__x_x_____x_ = false;
				colorButton4.__x___xx_x_x_x_xx__x_xx = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(__xxx_x__xx__x_x_x_xxxxx._x_x____xx_x_x___x_x_x.Value.WithAlpha(255));
			} else 
			{
				colorButton4.__xxx__x__x__x_x_____x_ = true;
			}

			if (__xxx_x__xx__x_x_x_xxxxx.__x_xx_x_x__xx_x____xx_.HasValue)
			{
				colorButton5.__xxx__x__x__x_x_____x_ = false;
				colorButton5.__x___xx_x_x_x_xx__x_xx = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(__xxx_x__xx__x_x_x_xxxxx.__x_xx_x_x__xx_x____xx_.Value.WithAlpha(255));
			} else 
			{
				colorButton5.__xxx__x__x__x_x_____x_ = true;
			}

			if (__xxx_x__xx__x_x_x_xxxxx._xx__xxxx_x__xxxx_x_x_x.HasValue)
			{
				colorButton6.__xxx__x__x__x_x_____x_ = false;
				colorButton6.__x___xx_x_x_x_xx__x_xx = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(__xxx_x__xx__x_x_x_xxxxx._xx__xxxx_x__xxxx_x_x_x.Value.WithAlpha(255));
			} else 
			{
				colorButton6.__xxx__x__x__x_x_____x_ = true;
			}

			if (__xxx_x__xx__x_x_x_xxxxx._xxx___x___x_________x__.HasValue)
			{
				colorButton7.__xxx__x__x__x_x_____x_ = false;
				colorButton7.__x___xx_x_x_x_xx__x_xx = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(__xxx_x__xx__x_x_x_xxxxx._xxx___x___x_________x__.Value.WithAlpha(255));
			} else 
			{
				colorButton7.__xxx__x__x__x_x_____x_ = true;
			}

			if (__xxx_x__xx__x_x_x_xxxxx.__xxxx__xx_x____xxx.HasValue)
			{
				colorButton8.__xxx__x__x__x_x_____x_ = false;
				colorButton8.__x___xx_x_x_x_xx__x_xx = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(__xxx_x__xx__x_x_x_xxxxx.__xxxx__xx_x____xxx.Value.WithAlpha(255));
			} else 
			{
				colorButton8.__xxx__x__x__x_x_____x_ = true;
			}

			if (__xxx_x__xx__x_x_x_xxxxx.__xx_xxx__xx_xxx_xx____x.HasValue)
			{
				colorButton9.__xxx__x__x__x_x_____x_ = false;
				colorButton9.__x___xx_x_x_x_xx__x_xx = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(__xxx_x__xx__x_x_x_xxxxx.__xx_xxx__xx_xxx_xx____x.Value.WithAlpha(255));
			} else 
			{
				colorButton9.__xxx__x__x__x_x_____x_ = true;
			}

			if (__xxx_x__xx__x_x_x_xxxxx._xx_xxxx____x__x_xx_xxxx.HasValue)
			{
				colorButton10.__xxx__x__x__x_x_____x_ = false;
				colorButton10.__x___xx_x_x_x_xx__x_xx = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(__xxx_x__xx__x_x_x_xxxxx._xx_xxxx____x__x_xx_xxxx.Value.WithAlpha(255));
			} else 
			{
				colorButton10.__xxx__x__x__x_x_____x_ = true;
			}
		}

		/// <summary>
		/// Makes a 12x14 swatch from the converted color; the three numbers go to the button's
		/// constructor unchanged.
		/// </summary>
		__xxx___x__xxxx_xxxx___x CreateColorButton(SkiaSharp.SKColor color)
		{
			return new __xxx___x__xxxx_xxxx___x(____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(color), 6, 6, 8) { HeightRequest=14, WidthRequest=12 };
		}

		/// <summary>
		/// Returns a release handler for one slot. Each invocation disposes any open picker first,
		/// since the single colorPicker field tracks only one. It then opens a new picker anchored
		/// on the button, with the swatch's current color as the start and the slot's color from
		/// the second theme as the default.
		/// </summary>
		System.EventHandler<Xwt.ButtonEventArgs> CreateColorClickHandler( __xxx___x__xxxx_xxxx___x button, _xxx_xx_xxxx__xx_xxxxx__.ColorSlot slot)
		{
			return (sender, args) =>
			{
				// Disposing the previous picker also restores its row background through the
				// Disposed handler attached below.
				colorPicker?.Dispose();
				// The default is the second theme's color for this slot, made opaque by
				// ToPickerColor.
				WelreLio._xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx defaultColor = default;
				switch (slot)
				{
					case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color1: defaultColor = ToPickerColor(___xxxxxx_x__x_xx___xx_.___xxxx__x______xx__);
						break;
					case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color2: defaultColor = ToPickerColor(___xxxxxx_x__x_xx___xx_._x_xx_xxx__xxxxxx_xx__x);
						break;
					case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color3: defaultColor = ToPickerColor(___xxxxxx_x__x_xx___xx_._x_xx_xx____x__xxx_xxxx_);
						break;
					case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color4: defaultColor = ToPickerColor(___xxxxxx_x__x_xx___xx_._x___x_xx_x__xx__x_xx_);
						break;
					case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color5: defaultColor = ToPickerColor(___xxxxxx_x__x_xx___xx_.__xx_x___x____xx_xxx__x);
						break;
					case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color6: defaultColor = ToPickerColor(___xxxxxx_x__x_xx___xx_._xxxx_____xxx_xxxxxxx_x_);
						break;
					case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color7: defaultColor = ToPickerColor(___xxxxxx_x__x_xx___xx_.__xxxx___xxxx_xxxxxx_x_x);
						break;
					case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color8: defaultColor = ToPickerColor(___xxxxxx_x__x_xx___xx_._____x__xx__x___x_xx__xx);
						break;
					case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color9: defaultColor = ToPickerColor(___xxxxxx_x__x_xx___xx_._x_x___x_x__x_____xx_);
						break;
					case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color10: defaultColor = ToPickerColor(___xxxxxx_x__x_xx___xx_._____x_xxx____x___xxx_x_);
						break;
				}

				// Opens at an offset of 0, -8 from the button, starting from the swatch's current
				// color converted to the picker's type.
				colorPicker = new ___xxxxxxx___xx_xx_____(button, _xxx_xx____xx_xxx_xxxx_._xxxxx__x_x_x_xxx__xx_x_(button.__x___xx_x_x_x_xx__x_xx), defaultColor, true, 0, -8);

				// Runs on each change the picker reports. It marks the state as no longer reset,
				// repaints the swatch, stores the new color in the slot, and then refreshes the
				// preview and the list.
				colorPicker.___xxxxxxxxxx__x____xx_ += () =>
				{
					_xx_xx__xx__x_x__x_xx_x_ = false;
					button.__xxx__x__x__x_x_____x_ = false;
					button.__x___xx_x_x_x_xx__x_xx = _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x(colorPicker._xx__x___xxx__x_x__xx_);

					switch (slot)
					{
						case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color1:

							// Because the default was made opaque, this compares the pick against
							// the theme color's RGB. On a match, the theme's own color is stored,
							// alpha included; any other pick stores the swatch color converted
							// back.
							if (colorPicker._xx__x___xxx__x_x__xx_ == defaultColor)
							{
								__xxx_x__xx__x_x_x_xxxxx._x_x_x_______xxx___ = ___xxxxxx_x__x_xx___xx_.___xxxx__x______xx__;
							}
							else 
							{
								__xxx_x__xx__x_x_x_xxxxx._x_x_x_______xxx___ = ____xx____xx_x__xx_xxx_x.___x_xx___xxx_xx_x_xx_xx(button.__x___xx_x_x_x_xx__x_xx);
							}
							break;
						case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color2:

							if (colorPicker._xx__x___xxx__x_x__xx_ == defaultColor)
							{
								__xxx_x__xx__x_x_x_xxxxx._xx__x__xx_xxxxxxx_x_x = ___xxxxxx_x__x_xx___xx_._x_xx_xxx__xxxxxx_xx__x;
							}
							else 
							{
								__xxx_x__xx__x_x_x_xxxxx._xx__x__xx_xxxxxxx_x_x = ____xx____xx_x__xx_xxx_x.___x_xx___xxx_xx_x_xx_xx(button.__x___xx_x_x_x_xx__x_xx);
							}
							break;
						case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color3:
							if (colorPicker._xx__x___xxx__x_x__xx_ == defaultColor)
							{
								__xxx_x__xx__x_x_x_xxxxx._x_xx_xxx______xx_x____ = ___xxxxxx_x__x_xx___xx_._x_xx_xx____x__xxx_xxxx_;
							}
							else 
							{
								__xxx_x__xx__x_x_x_xxxxx._x_xx_xxx______xx_x____ = ____xx____xx_x__xx_xxx_x.___x_xx___xxx_xx_x_xx_xx(button.__x___xx_x_x_x_xx__x_xx);
							}
							break;
						case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color4:
							if (colorPicker._xx__x___xxx__x_x__xx_ == defaultColor)
							{
								__xxx_x__xx__x_x_x_xxxxx._x_x____xx_x_x___x_x_x = ___xxxxxx_x__x_xx___xx_._x___x_xx_x__xx__x_xx_;
							}
							else 
							{
								__xxx_x__xx__x_x_x_xxxxx._x_x____xx_x_x___x_x_x = ____xx____xx_x__xx_xxx_x.___x_xx___xxx_xx_x_xx_xx(button.__x___xx_x_x_x_xx__x_xx);
							}
							break;
						case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color5:
							if (colorPicker._xx__x___xxx__x_x__xx_ == defaultColor)
							{
								__xxx_x__xx__x_x_x_xxxxx.__x_xx_x_x__xx_x____xx_ = ___xxxxxx_x__x_xx___xx_.__xx_x___x____xx_xxx__x;
							}
							else 
							{
								__xxx_x__xx__x_x_x_xxxxx.__x_xx_x_x__xx_x____xx_ = ____xx____xx_x__xx_xxx_x.___x_xx___xxx_xx_x_xx_xx(button.__x___xx_x_x_x_xx__x_xx);
							}
							break;
						case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color6:
							if (colorPicker._xx__x___xxx__x_x__xx_ == defaultColor)
							{
								__xxx_x__xx__x_x_x_xxxxx._xx__xxxx_x__xxxx_x_x_x = ___xxxxxx_x__x_xx___xx_._xxxx_____xxx_xxxxxxx_x_;
							}
							else 
							{
								__xxx_x__xx__x_x_x_xxxxx._xx__xxxx_x__xxxx_x_x_x = ____xx____xx_x__xx_xxx_x.___x_xx___xxx_xx_x_xx_xx(button.__x___xx_x_x_x_xx__x_xx);
							}
							break;
						case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color7:
							if (colorPicker._xx__x___xxx__x_x__xx_ == defaultColor)
							{
								__xxx_x__xx__x_x_x_xxxxx._xxx___x___x_________x__ = ___xxxxxx_x__x_xx___xx_.__xxxx___xxxx_xxxxxx_x_x;
							}
							else 
							{
								__xxx_x__xx__x_x_x_xxxxx._xxx___x___x_________x__ = ____xx____xx_x__xx_xxx_x.___x_xx___xxx_xx_x_xx_xx(button.__x___xx_x_x_x_xx__x_xx);
							}
							break;
						case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color8:
							if (colorPicker._xx__x___xxx__x_x__xx_ == defaultColor)
							{
								__xxx_x__xx__x_x_x_xxxxx.__xxxx__xx_x____xxx = ___xxxxxx_x__x_xx___xx_._____x__xx__x___x_xx__xx;
							}
							else 
							{
								__xxx_x__xx__x_x_x_xxxxx.__xxxx__xx_x____xxx = ____xx____xx_x__xx_xxx_x.___x_xx___xxx_xx_x_xx_xx(button.__x___xx_x_x_x_xx__x_xx);
							}
							break;
						case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color9:
							if (colorPicker._xx__x___xxx__x_x__xx_ == defaultColor)
							{
								__xxx_x__xx__x_x_x_xxxxx.__xx_xxx__xx_xxx_xx____x = ___xxxxxx_x__x_xx___xx_._x_x___x_x__x_____xx_;
							}
							else 
							{
								__xxx_x__xx__x_x_x_xxxxx.__xx_xxx__xx_xxx_xx____x = ____xx____xx_x__xx_xxx_x.___x_xx___xxx_xx_x_xx_xx(button.__x___xx_x_x_x_xx__x_xx);
							}
							break;
						case _xxx_xx_xxxx__xx_xxxxx__.ColorSlot.Color10:
							if (colorPicker._xx__x___xxx__x_x__xx_ == defaultColor)
							{
								__xxx_x__xx__x_x_x_xxxxx._xx_xxxx____x__x_xx_xxxx = ___xxxxxx_x__x_xx___xx_._____x_xxx____x___xxx_x_;
							}
							else 
							{
								__xxx_x__xx__x_x_x_xxxxx._xx_xxxx____x__x_xx_xxxx = ____xx____xx_x__xx_xxx_x.___x_xx___xxx_xx_x_xx_xx(button.__x___xx_x_x_x_xx__x_xx);
							}
							break;
					}

					// ApplyToPreview recomputes the current theme's colors before FillThemeList
					// renames the current theme and reselects its row.
					ApplyToPreview();
					FillThemeList();
				};

				// Highlights the swatch's row while the picker is open. The cast relies on the
				// swatch sitting directly in an HBox, as AddColorRow arranges it.
				var parent = (Xwt.HBox)button.Parent;
				var previousColor = parent.BackgroundColor;
				parent.BackgroundColor = ___xxxxxx____x_x__xx_xxx.___x_x_x_xx__x_x_x_xxx_x;

				// Restores the saved row background when the picker is disposed, including when
				// the next click disposes it.
				colorPicker.Disposed += (disposedSender, disposedArgs) =>
				{
					parent.BackgroundColor = previousColor;
				};
				
				colorPicker.Show();
			};
		}
		
		/// <summary>
		/// Heading rows carry null and are ignored. A theme row goes to the second theme object
		/// unless its name equals one fixed string, and is applied by ApplyTheme in either case.
		/// </summary>
		private void OnThemeSelectionChanged(Object sender, EventArgs e)
		{
			Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x selected = ((Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x)themeList.SelectedItem);
			if (selected != null) {
				if (selected._x__x__xxxxxx_x_xx_x___x != Decode("", "\u0086\u0095òÓoj[")) {
					___xxxxxx_x__x_xx___xx_._xxxxxxx___________x__x_(selected);
				}
				ApplyTheme(selected);
			}
		}
		/// <summary>
		/// Handler for the wrapper event wired in BuildContent; it ignores its arguments and does
		/// nothing.
		/// </summary>
		public void _x_xx__x_____x__x___x_xx(float x, float y, Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx position){}

		/// <summary>
		/// Rebuilds the list. For each of three category strings it adds a null-tagged heading and
		/// then every library theme whose category equals that string, so the library names are
		/// walked once per category. A theme that matches the settings gives its name to the
		/// current theme, and if several match, the last one's name wins. If none matches, the
		/// current theme gets a localized name and is inserted at row 0. The row bearing the
		/// current theme's name is then selected.
		/// </summary>
		private void FillThemeList()
		{
			themeList.Items.Clear();
			bool isOneOfMy = true;

			var allAbilities = themeLibrary.__x_x___xx_xx____xxxx___(); 
			foreach (var abilityType in new string[]{ Decode("²oj|o", ""), Decode("Lndv", "\u0008ËIê\u00ADa\u00A0"), Decode("Ìäö", "7\u0085\u0011¼F·®") })
			{
				string heading = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "") + abilityType, 0, false);
				// The heading's null tag is what the selection handler and SelectCurrentTheme
				// skip.
				themeList.Items.Add(null, heading);

				foreach (string s in allAbilities) { 
					Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x tag = themeLibrary.___x_x__xx___________(s);
					if (tag._x_xx__xx__xxx_x_x_xxxx == abilityType) {
						themeList.Items.Add(tag, Decode("", "\u0018,Ð\u008F'>\u008Bã(9ÁÄó4S2") + s);

						// A matching theme clears isOneOfMy, which prevents the current-theme row
						// from being inserted at the top.
						if (tag._xx___x_xx_x_x_x_x__xxx_(__xxx_x__xx__x_x_x_xxxxx)) 
						{
							isOneOfMy = false;
							_xx__x__xxx__x_xxx___xx_._x__x__xxxxxx_x_xx_x___x = tag._x__x__xxxxxx_x_xx_x___x;
						}
					}
				}
			}

			if (isOneOfMy) 
			{
				_xx__x__xxx__x_xxx___xx_._x__x__xxxxxx_x_xx_x___x = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("\u00AD\u0099\u0096\u0092ij:OCK\\Rj-)>?O+\u001A\u0005\tëæ", "A\u001C\u0014x£"), 0, false);
				// Inserted at index 0, above the first heading, tagged with the current theme
				// object itself.
				themeList.Items.Insert(0, _xx__x__xxx__x_xxx___xx_, _xx__x__xxx__x_xxx___xx_._x__x__xxxxxx_x_xx_x___x);
			}

			SelectCurrentTheme();
		}

		/// <summary>
		/// Selects and scrolls to the first row whose tag is non-null and whose name equals the
		/// current theme's name. If no row matches, the selection is left alone; if two rows share
		/// a name, the first one listed wins.
		/// </summary>
		private void SelectCurrentTheme()
		{
			var iterator = themeList.Items.GetEnumerator();
			while (iterator.MoveNext()) {
				Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x rowData = (Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x)iterator.Current;
				if (rowData != null && rowData._x__x__xxxxxx_x_xx_x___x == _xx__x__xxx__x_xxx___xx_._x__x__xxxxxx_x_xx_x___x) {
					themeList.SelectedItem = rowData;
					themeList.ScrollToRow(themeList.SelectedRow);
					break;
				}
			}
		}
		
		/// <summary>
		/// Returns false while the palette menu is open, as tracked by menuOpen in
		/// OnMenuButtonClicked.
		/// </summary>
		public override bool ______x____x__x_xx__xx_ => !menuOpen;
		bool menuOpen=false;
		/// <summary>
		/// Holds at most one picker, since each click disposes the previous one before replacing
		/// this field.
		/// </summary>
		private ___xxxxxxx___xx_xx_____ colorPicker;

		/// <summary>
		/// Copies the RGB values and fixes alpha at 255. Example: an SKColor with red 10, green 20,
		/// blue 30 and alpha 128 becomes (255, 10, 20, 30).
		/// </summary>
		private static WelreLio._xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx ToPickerColor(SkiaSharp.SKColor color) {return WelreLio._xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx._______x_xx____x______(255, color.Red, color.Green, color.Blue);}

		/// <summary>
		/// Serializes the settings into a fresh node and writes its text into line textLine. When
		/// the line parses, the old span is replaced; when it does not, the text is inserted at the
		/// line's end, so a 30-character line gets it at offset 30. It then recomputes the current
		/// theme and calls the wrapper's `_x__xx_xx____x__x___x_`.
		/// </summary>
		void ApplyToPreview()
		{
			int startOffset, runeCount;
			Ixlerio._x__x__x_x_xx_x_xxxx___._x_xx___x_xx__x_____ r = Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx._xx_x_xxx_xx__x____x_(wrapperView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__._xx_xxx__x_xx_x_x___x_(textLine), out startOffset, out runeCount);
			Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx start = new Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx (textLine, startOffset);
			Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx finish = new Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx (textLine, startOffset + runeCount);
			Ixlerio._x__x__x_x_xx_x_xxxx___._x_xx___x_xx__x_____ abilityNode = new Ixlerio._x__x__x_x_xx_x_xxxx___._x_xx___x_xx__x_____ (); 
			__xxx_x__xx__x_x_x_xxxxx.___x___x_x___x_x_x_xx___(abilityNode, true);
			bool replaced;
			if (r != null)
			{
				wrapperView._x_x___xxx_xxxx_xxx_x_xx.__xxxxxxxx___x_xxxxx_x_(abilityNode.ToString(), start, finish, out replaced, true);
			} 
			else 
			{
				Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx finish2 = new Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx (textLine, wrapperView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__._xx_xxx__x_xx_x_x___x_(textLine).Length);
				wrapperView._x_x___xxx_xxxx_xxx_x_xx.__xxxxxxxx___x_xxxxx_x_(abilityNode.ToString(), finish2, finish2, out replaced, true);
			}
			UpdateCurrentTheme(__xxx_x__xx__x_x_x_xxxxx);
			wrapperView._x_x___xxx_xxxx_xxx_x_xx._x__xx_xx____x__x___x_();
		}

		/// <summary>
		/// Copies the theme's ten plain colors into the settings, so every slot then holds a value.
		/// It then replaces the current theme with the result of `_x_xxxxxxxx__xx_x__x_x_` and
		/// refreshes the swatches and the preview, and ApplyToPreview recomputes the new current
		/// theme's colors from these settings.
		/// </summary>
		void ApplyTheme(Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x theme)
		{
			__xxx_x__xx__x_x_x_xxxxx._x_x_x_______xxx___ = theme.___xxxx__x______xx__;
			__xxx_x__xx__x_x_x_xxxxx._xx__x__xx_xxxxxxx_x_x = theme._x_xx_xxx__xxxxxx_xx__x;
			__xxx_x__xx__x_x_x_xxxxx._x_xx_xxx______xx_x____ = theme._x_xx_xx____x__xxx_xxxx_;
			__xxx_x__xx__x_x_x_xxxxx._x_x____xx_x_x___x_x_x = theme._x___x_xx_x__xx__x_xx_;
			__xxx_x__xx__x_x_x_xxxxx._xx__xxxx_x__xxxx_x_x_x = theme._xxxx_____xxx_xxxxxxx_x_;
			__xxx_x__xx__x_x_x_xxxxx.__x_xx_x_x__xx_x____xx_ = theme.__xx_x___x____xx_xxx__x;
			__xxx_x__xx__x_x_x_xxxxx._xxx___x___x_________x__ = theme.__xxxx___xxxx_xxxxxx_x_x;
			__xxx_x__xx__x_x_x_xxxxx.__xx_xxx__xx_xxx_xx____x = theme._x_x___x_x__x_____xx_;
			__xxx_x__xx__x_x_x_xxxxx.__xxxx__xx_x____xxx = theme._____x__xx__x___x_xx__xx;
			__xxx_x__xx__x_x_x_xxxxx._xx_xxxx____x__x_xx_xxxx = theme._____x_xxx____x___xxx_x_;
			_xx__x__xxx__x_xxx___xx_ = theme._x_xxxxxxxx__xx_x__x_x_();
			UpdateColorButtons();
			ApplyToPreview();
		}

		/// <summary>
		/// Each color takes the settings value when present and otherwise a member of the wrapper's
		/// standard set. Example: with only slot 1 set, slot 1 takes that color and slots 2 to 10
		/// take standard colors. Three standard members each serve two slots: slots 1 and 8, slots
		/// 2 and 9, and slots 4 and 10.
		/// </summary>
		void UpdateCurrentTheme(Ixlerio._x__x__x_x_xx_x_xxxx___.__xx___xx_x_xxx_xx______ settings)
		{
			Ixlerio._xxxx_x___xxx_x__x_xx_xx._xx__xx___xx__xxxx_x___ standard = wrapperView._x_x___xxx_xxxx_xxx_x_xx.__xxxxx_x___xx_xxxx_____;
			_xx__x__xxx__x_xxx___xx_.___xxxx__x______xx__ = !settings._x_x_x_______xxx___.HasValue ? standard.___x____x__x___x_x_x : settings._x_x_x_______xxx___.Value;
			_xx__x__xxx__x_xxx___xx_._x_xx_xxx__xxxxxx_xx__x = !settings._xx__x__xx_xxxxxxx_x_x.HasValue ? standard._xx____xxxxxx__xxxx_x___ : settings._xx__x__xx_xxxxxxx_x_x.Value;
			_xx__x__xxx__x_xxx___xx_._x_xx_xx____x__xxx_xxxx_ = !settings._x_xx_xxx______xx_x____.HasValue ? standard._x_x_____x___x__x__xx_ : settings._x_xx_xxx______xx_x____.Value;
			_xx__x__xxx__x_xxx___xx_._x___x_xx_x__xx__x_xx_ = !settings._x_x____xx_x_x___x_x_x.HasValue ? standard._x_____x_xx__x_xxxxx___x : settings._x_x____xx_x_x___x_x_x.Value;
			_xx__x__xxx__x_xxx___xx_._xxxx_____xxx_xxxxxxx_x_ = !settings._xx__xxxx_x__xxxx_x_x_x.HasValue ? standard._xx__xx_x___xx_x__xxx__x : settings._xx__xxxx_x__xxxx_x_x_x.Value;
			_xx__x__xxx__x_xxx___xx_.__xx_x___x____xx_xxx__x = !settings.__x_xx_x_x__xx_x____xx_.HasValue ? standard.___x_x_xx_x__x__x_x__xx_ : settings.__x_xx_x_x__xx_x____xx_.Value;
			_xx__x__xxx__x_xxx___xx_.__xxxx___xxxx_xxxxxx_x_x = !settings._xxx___x___x_________x__.HasValue ? standard.__x_____xxx____x__x_x__x : settings._xxx___x___x_________x__.Value;
			_xx__x__xxx__x_xxx___xx_._x_x___x_x__x_____xx_ = !settings.__xx_xxx__xx_xxx_xx____x.HasValue ? standard._xx____xxxxxx__xxxx_x___ : settings.__xx_xxx__xx_xxx_xx____x.Value;
			_xx__x__xxx__x_xxx___xx_._____x__xx__x___x_xx__xx = !settings.__xxxx__xx_x____xxx.HasValue ? standard.___x____x__x___x_x_x : settings.__xxxx__xx_x____xxx.Value;
			_xx__x__xxx__x_xxx___xx_._____x_xxx____x___xxx_x_ = !settings._xx_xxxx____x__x_xx_xxxx.HasValue ? standard._x_____x_xx__x_xxxxx___x : settings._xx_xxxx____x__x_xx_xxxx.Value;
		}

		/// <summary>
		/// Replaces the settings with a fresh object, marks the state as reset and repaints the
		/// swatches. If line textLine does not parse, a node holding only the kept value goes to
		/// the settings and the method returns without editing the preview text. Otherwise a
		/// similar node, under different keys, goes to the settings and replaces the parsed span,
		/// and the wrapper's `_x__xx_xx____x__x___x_` is called.
		/// </summary>
		public void ___x_xxx__xxxxx_x_xx____()
		{
			_xx_xx__xx__x_x__x_xx_x_ = true;
			__xxx_x__xx__x_x_x_xxxxx = new Ixlerio._x__x__x_x_xx_x_xxxx___.__xx___xx_x_xxx_xx______();

			UpdateColorButtons();

			int startOffset, runeCount;
			Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx start, finish;
			Ixlerio._x__x__x_x_xx_x_xxxx___._x_xx___x_xx__x_____ r;
			if(Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx._xx_x_xxx_xx__x____x_(wrapperView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__._xx_xxx__x_xx_x_x___x_(textLine), out startOffset, out runeCount) == null)
			{
				r = new Ixlerio._x__x__x_x_xx_x_xxxx___._x_xx___x_xx__x_____ ();
				r._x___x_xxxx__xxx_x___xx(Decode("}qur@", "`\u00900çg"), Decode("ÃÈÂÀÑ\u00ADç¦±»\u0092\u0085\u0087", "ýÇvd\u0014NÅur\u001C"), _x___x__x__x_x__);
				__xxx_x__xx__x_x_x_xxxxx.__x____xx__x_x_x____x_(r);
				return;
			}
			start = new Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx (textLine, startOffset);
			finish = new Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx (textLine, startOffset + runeCount);
			r = new Ixlerio._x__x__x_x_xx_x_xxxx___._x_xx___x_xx__x_____ ();
			r._x___x_xxxx__xxx_x___xx(Decode("", ""), Decode("}J@FW/e8?9\u0010\u0003\u0001", "Ó\u009Cs:9¬ÜøEó$R1MÂ"), _x___x__x__x_x__);

			__xxx_x__xx__x_x_x_xxxxx.__x____xx__x_x_x____x_(r);

			wrapperView._x_x___xxx_xxxx_xxx_x_xx.__xxxxxxxx___x_xxxxx_x_(r.ToString(), start, finish, out bool result, true);

			wrapperView._x_x___xxx_xxxx_xxx_x_xx._x__xx_xx____x__x___x_();
		}

		/// <summary>
		/// Puts the current theme's serialized text, the same string the export method returns, on
		/// the clipboard.
		/// </summary>
		public void _xx_xx_x___xx__x_____x()
		{
			Xwt.Clipboard.SetText(_x_xx_x__xx_xx_x_x__x_xx());
		}

		/// <summary>
		/// Returns the theme parsed from the clipboard text, or null when the clipboard holds no
		/// text or parsing throws; in the throwing case the exception and the text are logged.
		/// </summary>
		public Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x _xxxxxxxx__x__x___x__()
		{
			if (Xwt.Clipboard.ContainsText())
			{
				string text = Xwt.Clipboard.GetText();
				Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x theme = null;
				try
				{
					theme = Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x._x_xx____x_xx_xxx___(text);
				} catch(Exception ex)
				{
					_xxxxxxxx_xx___xx__x_xx_._xxx_xx_x_xx_xxx_xxxx_x_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(string.Concat(Decode("", ""), $"{ex}", Decode("½\u0093èáÙ", "ìm~Þ$\u00ADàáÚ¶\u007Fdóa"), text), Array.Empty<object>()), 658);
				}
				return theme;
			}
			return null;
		}

		/// <summary>
		/// Applies the pasted theme, hands it to the second theme object and rebuilds the list; a
		/// null result changes nothing.
		/// </summary>
		public void _____x_xxx_xxxx____xxx_()
		{
			Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x theme;
			theme = _xxxxxxxx__x__x___x__();
			if(theme != null)
			{
				ApplyTheme(theme);
				___xxxxxx_x__x_xx___xx_._xxxxxxx___________x__x_(theme);
				FillThemeList();
			} 
		}

		public string _x_xx_x__xx_xx_x_x__x_xx()
		{
			return (_xx__x__xxx__x_xxx___xx_._x__x_xxx_x__x__x_x_xxx());
		}

		/// <summary>
		/// Imports a theme from text. If parsing throws, it shows two localized strings, logs the
		/// exception together with the text and changes nothing. On success it parses the text a
		/// second time to set the current theme, passes the first parse to the second theme object
		/// and to ApplyTheme, and then rebuilds the list.
		/// </summary>
		public void __x_xx______xxxx_x___x_(string text)
		{
			Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x theme = null;

			try
			{
				theme = Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x._x_xx____x_xx_xxx___(text);
			} catch(Exception ex)
			{
				__xx___x_x_x_x_x_x_xx___.___x_xx_x______xxx__xxx_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("ÞÈÉÃÙÚê\u009F³»\u008C\u0082º\u009D\u0099in<PMWAGH\u0013+#+:6\u001F\u001B\u0019îìý", ")Zì*\u0097ª²"), 0, false), WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("¡\u0085\u0092\u0096mn>C\u007FG@Vn)-\"3s-\u0006\u0002\u0016òóÞôîÐÏáÊÐ¤¡±¶", "\u0081ÆGVÞ\\\u009B¹õQ"), 1, false));
				_xxxxxxxx_xx___xx__x_xx_.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(string.Concat(Decode("", "\u001DdøÏÆä\u0094\u000Có¡F"), $"{ex}", Decode("+\u0005\u0002\u001B7", ",6\r±¤Ì\u0082§jøº©"), text), Array.Empty<object>()), 686);
			}

			if(theme!=null) {
				_xx__x__xxx__x_xxx___xx_ = Ixlerio._xxxx_x___xxx_x__x_xx_xx.__xx__xx_x____x_x_xx___x._x_xx____x_xx_xxx___(text);
				___xxxxxx_x__x_xx___xx_._xxxxxxx___________x__x_(theme);
				ApplyTheme(theme);
				FillThemeList();
			}
		}
		
		string BuildPreviewText()
		{
			var sb = new System.Text.StringBuilder();
			Ixlerio._xxxx_x___xxx_x__x_xx_xx._xx_x__x__xx_x_x____xx__ range = brainContext.__xx__xxxxx_x__xx___xxx_.____xx_xxx_xxx___xxx___(brainContext.__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx.____xx_x_x_x_x__x_xxx___);
			int n = range.__x_x__xx_xx_x__x_x____, last = range.___xxx__x_xx_xx_xxx___;
			var headerStr = brainContext.__xx__xxxxx_x__xx___xxx_.____xx___xx_x_xxx___xx__._xx_xxx__x_xx_x_x___x_(n);
			string m;

			// When the header's parse does not return 1, only the part from its first '|' onwards
			// is kept after the prefix; otherwise the whole header line is used.
			if (Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx.___xx_xx__xx_x__xx_xx_x_(headerStr, out m) != (Ixlerio._x____xx__x__xx_xxx_xxx)1) {
				var bar = headerStr.IndexOf('|');
				var tail = headerStr.Substring(bar, headerStr.Length - bar);
				sb.Append(Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx._xx____xxxxx__x_x__xxx__);
				sb.Append(tail + Decode("\u0095", "Ä¡ÆrÜ"));
			} else
			{
				sb.Append(Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx._xx____xxxxx__x_x__xxx__);
				sb.Append(headerStr + Decode("1", "ÉÎE]Þ\u001Dkï\u000B"));
			}

			// Starts after the header and includes last itself; when last equals n, no further
			// lines are added.
			for (int i=n+1; i<=last; i++)
			{
				sb.Append(brainContext.__xx__xxxxx_x__xx___xxx_.____xx___xx_x_xxx___xx__._xx_xxx__x_xx_x_x___x_(i));
				sb.Append(Decode("Û", "\u00AD¶¼°®C±N\u0005&¥\\5"));
			}
			return (sb.ToString());
		}

		/// <summary>
		/// One logger shared by all instances; the paste and text-import failure paths write to it.
		/// </summary>
		protected static readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger _xxxxxxxx_xx___xx__x_xx_ = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(Decode("\u008B\u008E\u0088¶\u0089bc\u007F6[C^_O-9~\u00191\u0011\t\0.éíâóÙÍÊÞÖ§", "\u0087å2@ë+>"));
		

		#region Nested type: ColorSlot

		/// <summary>
		/// Values 0 to 9 follow the order of the rows and of the ten settings slots; the switches
		/// in AddColorRow and CreateColorClickHandler map each value to its label, its field and
		/// its colors.
		/// </summary>
		enum ColorSlot
		{
			Color1 = 0,
			Color2 = 1,
			Color3 = 2,
			Color4 = 3,
			Color5 = 4,
			Color6 = 5,
			Color7 = 6,
			Color8 = 7,
			Color9 = 8,
			Color10 = 9,
		}

		#endregion

	}

}
