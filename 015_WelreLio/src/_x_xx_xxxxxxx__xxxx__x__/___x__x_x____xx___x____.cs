/*
 * A dialog for editing the ten color slots of an editor theme, with a list of stored themes and a
 * live preview editor. BuildUi lays out the swatch rows and theme list on the left and the preview
 * on the right, seeds the preview from the current document's block, and loads saved settings into
 * an override object. ApplyToCurrentTheme then builds the current theme from those overrides,
 * using palette defaults for unset slots. Picking a color, choosing a list entry, pasting or
 * importing all update the overrides first, then call ApplyTheme to rewrite the settings segment
 * on themeLineIndex, then call LoadThemeList to find a stored theme that matches or add a custom
 * entry. Three objects carry the state: the overrides, the current theme and a base theme whose
 * colors the picker starts from.
 */
using System;
using System.Text;
using SkiaSharp;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
	public class ___x__x_x____xx___x____ : _xx___xxx_xx____xx_x_xx
	{
		/// <summary>
		/// Output of the preview factory in BuildUi; its Organizer owns the preview document whose
		/// settings line every rewrite targets.
		/// </summary>
		Ixlerio.IIxlerioWrapperView wrapperView;
		/// <summary>
		/// Preview editor control, framed and packed into the right-hand column.
		/// </summary>
		Widget previewWidget;
		/// <summary>
		/// Holds null rows as category headers and theme objects as selectable rows, so any code
		/// reading SelectedItem has to allow for null.
		/// </summary>
		ListBox themeList;

		/// <summary>
		/// One swatch per ColorSlot, assigned only inside AddColorRow; UpdateSwatches dereferences
		/// all ten, so every row must be built first.
		/// </summary>
		__xxx___xx_x_x__ swatch1;
		__xxx___xx_x_x__ swatch2;
		__xxx___xx_x_x__ swatch3;
		__xxx___xx_x_x__ swatch4;
		__xxx___xx_x_x__ swatch5;
		__xxx___xx_x_x__ swatch6;
		__xxx___xx_x_x__ swatch7;
		__xxx___xx_x_x__ swatch8;
		__xxx___xx_x_x__ swatch9;
		__xxx___xx_x_x__ swatch10;

		/// <summary>
		/// Button in the theme-list header row that opens popupMenu.
		/// </summary>
		_x__xxxx_x____xx_____x menuButton;
		/// <summary>
		/// Rebuilt on every menu-button click.
		/// </summary>
		Menu popupMenu;
		/// <summary>
		/// True only while popupMenu is open, and set only on platforms that report accessible-text
		/// support; it drives the overridden property near the end of the class.
		/// </summary>
		bool menuOpen;
		/// <summary>
		/// At most one picker at a time: each swatch click disposes the previous one before making
		/// a new one.
		/// </summary>
		_x_____x___x__x___x_____ colorPicker;

		/// <summary>
		/// Set once in the constructor from the provider and passed to the preview organizer in
		/// BuildUi.
		/// </summary>
		public Ixlerio._x_xx___x_xxx_x_x___xxx_.IPrintSheet _xxx___x_x__xx__x_xxx__{get;private set;}

		/// <summary>
		/// Current theme: its name selects the list row, its colors come from ApplyToCurrentTheme,
		/// and copy serializes it.
		/// </summary>
		public Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__ _______xx_x_xx_xxxxx__x_{get;private set;}

		/// <summary>
		/// Base theme: the picker starts from its colors, and a pick that returns that start color
		/// stores this theme's value back into the override.
		/// </summary>
		public Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__ _x_x_xxx____xx_xxx___x__{get;private set;}

		/// <summary>
		/// Sums the first four key characters into one char seed, then XORs each text character
		/// with (seed + 7·i) % 255, i being its index; % binds tighter than ^. For a seed of 300,
		/// index 2 gets mask (300 + 14) % 255 = 59. Key characters past the fourth are ignored, the
		/// output is as long as the text, and running it again with the same key gives the text
		/// back, since each mask depends only on seed and index.
		/// </summary>
		static string Decode (string text, string key)
		{
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}

		/// <summary>
		/// Per-slot nullable color overrides; a null slot means the palette default applies in
		/// ApplyToCurrentTheme and the swatch keeps its shown color in UpdateSwatches.
		/// </summary>
		public Ixlerio.___xxx________xx_xxx___._xxx__xxx_x____xx__xx__x __x_xxxx_xx_xxx_x__xx_x{get;private set;}

		/// <summary>
		/// Set true by the reset method and cleared whenever a picked color is applied.
		/// </summary>
		public bool _xx_xxx_________x_x_xxxx{get;private set;}

		/// <summary>
		/// Read from the saved settings in BuildUi and written back as the value of the one entry
		/// the reset method creates.
		/// </summary>
		public string _x_x_x__xxxx_xx___xxx_x_{get;private set;}

		/// <summary>
		/// Its editor's selection start picks the block that supplies both the saved settings and
		/// the preview lines.
		/// </summary>
		__xx_xxx_____xx___xxxxxx context = _xxxx__x__x___xx_xxx____.___x________x____xxx__x_.__x_xx____xxxx_________;

		/// <summary>
		/// Gives the list of stored theme paths and loads a theme object from each path.
		/// </summary>
		Ixlerio._x_xx___x_xxx_x_x___xxx_._xx___x__x_x_xxxxx___x__ themeStore = new Ixlerio._x_xx___x_xxx_x_x___xxx_._xx___x__x_x_xxxxx___x__ ();

		/// <summary>
		/// Preview line holding the serialized settings segment; BuildUi, ApplyTheme and the reset
		/// method all find and rewrite the segment on this line.
		/// </summary>
		int themeLineIndex = 1;

		/// <summary>
		/// Used by the import method to show the parse-failure message.
		/// </summary>
		protected readonly WelreLio._xx__xx___xxxx_x___x____.GuiEvents _xx_x_____xxxx_x_xxxxxx = _x__x_x__x_xxxx________x.__x___xx__xx_________x_;

		/// <summary>
		/// A null provider is replaced by a fresh instance. Both theme objects and the overrides
		/// are created before BuildUi, because BuildUi reads all of them.
		/// </summary>
		public ___x__x_x____xx___x____ (Ixlerio._x_xx___x_xxx_x_x___xxx_.IPrintSheet provider)
		{
			if (provider == null) {
				provider = new Ixlerio._x_xx___x_xxx_x_x___xxx_.IPrintSheet ();
			}
			_xxx___x_x__xx__x_xxx__ = provider.___xx__x__xx__x__x_x_x_ ();
			_______xx_x_xx_xxxxx__x_ = new Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__ ();
			_x_x_xxx____xx_xxx___x__ = new Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__ ();
			__x_xxxx_xx_xxx_x__xx_x = new Ixlerio.___xxx________xx_xxx___._xxx__xxx_x____xx__xx__x ();
			BuildUi ();
		}

		/// <summary>
		/// Fixed 24×24 button whose tooltip is the localized text for tooltipKey; the second
		/// constructor argument is passed as null.
		/// </summary>
		static _x__xxxx_x____xx_____x CreateIconButton (string icon, string tooltipKey)
		{
			return new _x__xxxx_x____xx_____x (icon, (string)null) {
				TooltipText = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (tooltipKey, 0, false),
				WidthRequest = 24,
				HeightRequest = 24
			};
		}

		/// <summary>
		/// Order matters: the swatch rows must exist before UpdateSwatches, and the preview text
		/// must be in the document before its settings line is parsed and rewritten.
		/// </summary>
		private void BuildUi ()
		{
			// The factory returns the widget and hands back its view through the out parameter;
			// every later Organizer call goes through wrapperView.
			previewWidget = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.___xx__x___xxxx____x____ (default (Ixlerio.DocumentKind), true, out wrapperView);
			wrapperView.Organizer._xxxxx___xx__xxx_x_xx___ (_xxx___x_x__xx__x_xxx__, false);
			// Routes the view's click event to the public handler whose body is empty.
			wrapperView.__x_x__xx_____xx___x____ += new Ixlerio._x_xx___x_xxx_x_x___xxx_.ClickHandler (_x____x____xx_x_x___x_xx);
			// Every mouse-down in the preview reaches OnWrapperRequest.
			wrapperView.EditorMouseDown += OnWrapperRequest;
			wrapperView.Organizer.__x____x__xx__xx_xxx = 140;

			base.Title = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (Decode ("", ""), 0, false);
			__x_x____xxx_xxx_x__xx_ (
				WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (Decode ("JzbiKE\u001Cx07\",", ""), 0, false),
				new string[] {
					WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (Decode ("!\u001F\u0005\u000C\u0010è£×úÌÊÕÛ", "o¯Ìw3\n\u0018\tãÎõ"), 0, false)
				});

			// Two columns: the left holds the labels, swatch rows and theme list, the right holds
			// the framed preview.
			HBox root = new HBox ();
			Content = root;

			VBox vbox = new VBox () {
			};

			(root as Box).PackStart (vbox);

			VBox previewBox = new VBox () {
			};

			(root as Box).PackStart (previewBox);

			// Bold section heading; its font is later reused for label1.
			____xx_x______x_xx__x_ label = new ____xx_x______x_xx__x_ (
				WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (Decode ("ó×¤\u00A0¼½Ï¼\u008E\u0094\u0091`X{\u007FLM\u0001uR($ *", ""), 0, false));
			(label as Widget).Font = (label as Widget).Font.WithWeight (FontWeight.Bold);
			(label as Widget).MarginTop = 20;

			(vbox as Box).PackStart (label);

			VBox generalVbox = new VBox () {
				MarginLeft = 20,
				MarginRight = 20,
			};

			(vbox as Box).PackStart (generalVbox);

			// One row per slot, packed in this call order, so the order here is the on-screen
			// order; each call also stores its swatch field.
			this.AddColorRow (ColorSlot.Color1, generalVbox);
			this.AddColorRow (ColorSlot.Color2, generalVbox);
			this.AddColorRow (ColorSlot.Color3, generalVbox);
			this.AddColorRow (ColorSlot.Color4, generalVbox);
			this.AddColorRow (ColorSlot.Color5, generalVbox);
			this.AddColorRow (ColorSlot.Color6, generalVbox);
			this.AddColorRow (ColorSlot.Color7, generalVbox);
			this.AddColorRow (ColorSlot.Color8, generalVbox);
			this.AddColorRow (ColorSlot.Color9, generalVbox);
			this.AddColorRow (ColorSlot.Color10, generalVbox);

			____xx_x______x_xx__x_ label1 = new ____xx_x______x_xx__x_ (
				WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (Decode (".\u0018\u0019\u0013éêºÏÃËÜÒê\u00AD©¾¿Ï¸\u009D\u0093\u009Fpe\u007Fnu@J[X7", "6y\u00846(Hý\u0005"), 0, false));
			(label1 as Widget).Font = (label as Widget).Font.WithWeight (FontWeight.Bold);

			HBox hbox = new HBox () {
				MarginTop = 10,
			};

			(hbox as Box).PackStart (label1);

			// The button goes at the far end of the header row, across from label1.
			menuButton = CreateIconButton (
				Decode ("", "£Þ¼ÖÉÝdÙ("),
				Decode ("MyvrJK\u001Dn)':15\u0010;\0\u0016ðâüáõÆÙ\u009FùÜ²¤»µ\u0091", "ëzr0âú"));
			menuButton._____xx_x_xxxxxx_xxx__xx = true;
			menuButton._xx__xxxxxxxx_xx_x_xxx__ += OnMenuButtonClicked;

			(hbox as Box).PackEnd (menuButton);

			(vbox as Box).PackStart (hbox);

			// The concrete list type is created here and held through the ListBox field.
			themeList = new _x____x_xx_x__x_x____x () {
				WidthRequest = 150,
				HeightRequest = 180
			};

			// The list is filled before SelectionChanged is subscribed, so the selection
			// LoadThemeList makes here does not run OnThemeSelectionChanged. The overrides are
			// still empty at this point.
			LoadThemeList ();

			// From here on, any selection change, including the one made by the second
			// LoadThemeList below, runs OnThemeSelectionChanged.
			themeList.SelectionChanged += OnThemeSelectionChanged;
			(vbox as Box).PackStart (themeList);

			wrapperView.Organizer._____x____xx_xxxx__xxx_ ();
			previewWidget.WidthRequest = 800;
			previewWidget.HeightRequest = 291;

			// One-pixel border around the preview; the frame fills and expands inside previewBox.
			FrameBox frameBox = new FrameBox (previewWidget) {
				BorderWidth = 1,
				BorderColor = _xxxxx_x_x_xx___xxxx._xx_xxxxx___xx_x______xx,
			};

			(previewBox as Box).PackStart (frameBox, true, true);

			// The preview text has to be in the document before the settings line is parsed below.
			string previewText = BuildPreviewText ();
			wrapperView.Organizer.Document.__xxx____xx_____x_______ (wrapperView.Organizer.Document.__x__xxx_x_x__x____x__, previewText);

			// Settings stored for the block at the selection start are copied into a fresh object,
			// so later edits do not touch savedSettings.
			Ixlerio.___xxx________xx_xxx___._xxx__xxx_x____xx__xx__x savedSettings = context._xx_x_x_xx____xxx_x____.__xx_xxxx_x_xx_xx_xx__xx (
				context._xx_x_x_xx____xxx_x____.Selection.Start._x_x__xxx___xx____xxx_x)._xx__xx_xxx_x____xx_xx_x ();
			Ixlerio.___xxx________xx_xxx___.______x_xx_____x__xx_x__ settings = new Ixlerio.___xxx________xx_xxx___.______x_xx_____x__xx_x__ ();
			savedSettings._xx___x_x_x__x__x____xx (settings, true);
			// Reads one named value, passing a second string that the settings call receives
			// alongside the key.
			_x_x_x__xxxx_xx___xxx_x_ = settings.__xx___xx________x_x_xx (Decode ("\u008D`jcs", ""), Decode ("\u00ADº°\u0096\u0087\u009FÕwnjatP", ""));
			// The overrides now hold the saved colors, and ApplyToCurrentTheme resolves them into
			// the current theme.
			__x_xxxx_xx_xxx_x__xx_x.____x_x_x_x__xx___xx_x__ (settings);
			ApplyToCurrentTheme (__x_xxxx_xx_xxx_x__xx_x);

			// Runs again now that the overrides are loaded, so a stored theme matching them can be
			// found, or a custom entry added and selected.
			LoadThemeList ();

			// The selected row becomes the base theme the picker starts from.
			Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__ selectedTheme = (Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__)themeList.SelectedItem;
			_x_x_xxx____xx_xxx___x__.__xxx__xxx_xxxx__xxxxx_ (selectedTheme);

			// Finds the settings segment on themeLineIndex; start and length mark the span that
			// gets replaced.
			int start, length;
			Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.__x_xx_x__x_x____xx___ (
				wrapperView.Organizer.Document._xxx_xx_x_xx_x_xx____x_x (themeLineIndex), out start, out length);
			Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ rangeStart = new Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ (themeLineIndex, start);
			Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ rangeEnd = new Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ (themeLineIndex, start + length);

			// The segment is rewritten with the loaded settings only while this flag on the
			// overrides is false.
			if (!__x_xxxx_xx_xxx_x__xx_x.__x__xxx__xxxx_x____x___) {
				bool changed;
				wrapperView.Organizer.ReplaceText (settings.ToString (), rangeStart, rangeEnd, out changed, true);
			}

			// Last step: the swatch fields are set and the overrides are final.
			UpdateSwatches ();
		}

		/// <summary>
		/// The menu is rebuilt on every click. The open state is tracked only on platforms that
		/// report accessible-text support, and the Closed handler clears it.
		/// </summary>
		void OnMenuButtonClicked (object sender, EventArgs e)
		{
			popupMenu = __x___xxxxxxxxx___xxx_xx.___x_x_xx__xx__xxx__xxxx (menuButton);

			if (WelreLio.Common.PlatformInfo.SupportsAccessibleText) {
				menuButton.___xxx_xx__xxx__xxxx_xx_ = true;
				menuOpen = true;

				popupMenu.Closed += (closedSender, args) => {
					menuButton.___xxx_xx__xxx__xxxx_xx_ = false;
					menuOpen = false;
				};
			}
		}

		/// <summary>
		/// Sets the flag on every mouse-down in the preview, whatever the position or button.
		/// </summary>
		void OnWrapperRequest (object sender, Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorMouseEventArgs args)
		{
			args.__x_xx____xx_xx_x_xxx__ = true;
		}

		/// <summary>
		/// Builds one label-plus-swatch row and stores the swatch in the field for slot. Clicks on
		/// the row open the picker; on GTK the swatch and the label get their own handlers as well.
		/// Each subscription makes a separate delegate, and all of them share the single
		/// colorPicker field.
		/// </summary>
		void AddColorRow (ColorSlot slot, VBox container)
		{
			HBox hbox = new HBox ();

			// Each slot has its own localized label; a slot with no case here would leave text1
			// null.
			string text1 = null;
			switch (slot) {
			case ColorSlot.Color1:
				text1 = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (
					Decode ("äÎÏÙÓ¤ä\u0085¹½\u008A\u0088\u00A0\u0093fgt6YI_Q\\0&%9:&\u0003\u001F\u0015ó", "\u001AX\u0087¦ic»;rTùg"), 0, false);
				break;
			case ColorSlot.Color2:
				text1 = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (
					Decode ("vP!+!2r7\u000B\u0013\u0014\u001AÒåñöÇ\u0087òÖÝ®«¡µ\u0094\u0086\u008Bµ\u0092ica", ""), 0, false);
				break;
			case ColorSlot.Color3:
				text1 = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (
					Decode ("Kw", ""), 0, false);
				break;
			case ColorSlot.Color4:
				text1 = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (
					Decode ("öÐ¡«¡²ò·\u008B\u0093\u0094eSfpqF\u0004}QQ#\u000E;7\r\u001B", "ÔÒù\u0011\u0017vºÞI"), 0, false);
				break;
			case ColorSlot.Color5:
				text1 = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (
					Decode ("·\u0093ce\u007Fp0qMQV$\u001C'30\u0001E4\u0010òôúÇóÔìÞÊÚ¡¿»®\u008C\u008D³\u0098\u0092i\u007F", ""), 0, false);
				break;
			case ColorSlot.Color6:
				text1 = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (
					Decode ("t^_)#4t5\t\r\u001A\u0018Ðã÷ôÅ\u0089èÜÎ°¾\u0083·¨¤\u008C\u0097\u0090dx~mqBn[W-;", "åõòaÝã\u0013º¿¹"), 0, false);
				break;
			case ColorSlot.Color7:
				text1 = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (
					Decode ("( m $,4\u00184T%kA", ""), 0, false);
				break;
			case ColorSlot.Color8:
				text1 = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (
					Decode ("J|}OEV\u0016k'/8>6\u0001\u0015\u001A\u001B«ÊúèÒÜìÙÑ±¦¼\u009F\u008F\u0095\u008B\u0092\u008Ek~|}cHBZN", "R¶¢b:\u0003÷\u0004¶"), 0, false);
				break;
			case ColorSlot.Color9:
				text1 = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (
					Decode ("ÙÍÊÞÖ§é\u009A´¾\u008F\u008F¥\u0090ejk;ZJXBL|)!!6\u000C+\u0011\u0014\u0015âþüïÏÌìÙÑ«¹", "@¸#\u0081Ø"), 0, false);
				break;
			case ColorSlot.Color10:
				text1 = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (
					Decode ("¦\u0080\u0091\u009B\u0091a#@z@EUcV !6t'\u0001\u001D\u0005\tÇäþìÍÉâÜÒ¦\u0089¾´°\u0094", "ÊE«'JýÎfi\u0018\u0093®$ S"), 0, false);
				break;
			}

			// The fixed width keeps all swatches in one column.
			____xx_x______x_xx__x_ label4 = new ____xx_x______x_xx__x_ (text1) {
				WidthRequest = 150,
			};

			(hbox as Box).PackStart (label4);

			// Starts empty; UpdateSwatches sets real colors once the overrides are loaded.
			__xxx___xx_x_x__ widget2 = CreateSwatch (SKColor.Empty);

			(hbox as Box).PackStart (widget2);

			(container as Box).PackStart (hbox);

			// The handler always goes on the row box; CreateSwatchClickHandler later casts the
			// swatch's parent to HBox, which this packing makes true.
			hbox.ButtonReleased += CreateSwatchClickHandler (widget2, slot);

			if (WelreLio.Common.PlatformInfo.IsGtk) {
				(widget2 as Widget).ButtonReleased += CreateSwatchClickHandler (widget2, slot);
				(label4 as Widget).ButtonReleased += CreateSwatchClickHandler (widget2, slot);
			}

			// Must match the CreateSwatchClickHandler and UpdateSwatches cases, or the slot's
			// swatch field stays null.
			switch (slot) {
			case ColorSlot.Color1:
				swatch1 = widget2;
				break;
			case ColorSlot.Color2:
				swatch2 = widget2;
				break;
			case ColorSlot.Color3:
				swatch3 = widget2;
				break;
			case ColorSlot.Color4:
				swatch4 = widget2;
				break;
			case ColorSlot.Color5:
				swatch5 = widget2;
				break;
			case ColorSlot.Color6:
				swatch6 = widget2;
				break;
			case ColorSlot.Color7:
				swatch7 = widget2;
				break;
			case ColorSlot.Color8:
				swatch8 = widget2;
				break;
			case ColorSlot.Color9:
				swatch9 = widget2;
				break;
			case ColorSlot.Color10:
				swatch10 = widget2;
				break;
			}
		}

		/// <summary>
		/// For each slot with an override, clears the swatch flag and shows the color with alpha
		/// forced to 255, so an override with alpha 0x80 still shows fully opaque. A slot without
		/// one only gets its flag set, and its shown color stays the same.
		/// </summary>
		void UpdateSwatches ()
		{
			if (__x_xxxx_xx_xxx_x__xx_x.___xxx___x____xxx___xxx_.HasValue) {
				swatch1._xxxxxx_x__xx_______xx__ = false;
				swatch1.__x_x__x__xx_xxx_xx__ = ________xxxxx_x__xx__xx._xxxx___x__xxxx__xx_x_x_ (__x_xxxx_xx_xxx_x__xx_x.___xxx___x____xxx___xxx_.Value.WithAlpha (255));
			} else {
				swatch1._xxxxxx_x__xx_______xx__ = true;
			}

			if (__x_xxxx_xx_xxx_x__xx_x._xx_x_x_xxx_________x_xx.HasValue) {
				swatch2._xxxxxx_x__xx_______xx__ = false;
				swatch2.__x_x__x__xx_xxx_xx__ = ________xxxxx_x__xx__xx._xxxx___x__xxxx__xx_x_x_ (__x_xxxx_xx_xxx_x__xx_x._xx_x_x_xxx_________x_xx.Value.WithAlpha (255));
			} else {
				swatch2._xxxxxx_x__xx_______xx__ = true;
			}

			if (__x_xxxx_xx_xxx_x__xx_x.__________x_xxx___x_.HasValue) {
				swatch3._xxxxxx_x__xx_______xx__ = false;
				swatch3.__x_x__x__xx_xxx_xx__ = ________xxxxx_x__xx__xx._xxxx___x__xxxx__xx_x_x_ (__x_xxxx_xx_xxx_x__xx_x.__________x_xxx___x_.Value.WithAlpha (255));
			} else {
				swatch3._xxxxxx_x__xx_______xx__ = true;
			}

			if (__x_xxxx_xx_xxx_x__xx_x.__x_____x_x_x_x_xxx_x__.HasValue) {
				swatch4._xxxxxx_x__xx_______xx__ = false;
				swatch4.__x_x__x__xx_xxx_xx__ = ________xxxxx_x__xx__xx._xxxx___x__xxxx__xx_x_x_ (__x_xxxx_xx_xxx_x__xx_x.__x_____x_x_x_x_xxx_x__.Value.WithAlpha (255));
			} else {
				swatch4._xxxxxx_x__xx_______xx__ = true;
			}

			if (__x_xxxx_xx_xxx_x__xx_x.__xxxxxx__x__x__xxx__x_.HasValue) {
				swatch5._xxxxxx_x__xx_______xx__ = false;
				swatch5.__x_x__x__xx_xxx_xx__ = ________xxxxx_x__xx__xx._xxxx___x__xxxx__xx_x_x_ (__x_xxxx_xx_xxx_x__xx_x.__xxxxxx__x__x__xxx__x_.Value.WithAlpha (255));
			} else {
				swatch5._xxxxxx_x__xx_______xx__ = true;
			}

			if (__x_xxxx_xx_xxx_x__xx_x.__x___xx_x__xx__x_x_xx_x.HasValue) {
				swatch6._xxxxxx_x__xx_______xx__ = false;
				swatch6.__x_x__x__xx_xxx_xx__ = ________xxxxx_x__xx__xx._xxxx___x__xxxx__xx_x_x_ (__x_xxxx_xx_xxx_x__xx_x.__x___xx_x__xx__x_x_xx_x.Value.WithAlpha (255));
			} else {
				swatch6._xxxxxx_x__xx_______xx__ = true;
			}

			if (__x_xxxx_xx_xxx_x__xx_x.__xx__xx___x___xx_xxx___.HasValue) {
				swatch7._xxxxxx_x__xx_______xx__ = false;
				swatch7.__x_x__x__xx_xxx_xx__ = ________xxxxx_x__xx__xx._xxxx___x__xxxx__xx_x_x_ (__x_xxxx_xx_xxx_x__xx_x.__xx__xx___x___xx_xxx___.Value.WithAlpha (255));
			} else {
				swatch7._xxxxxx_x__xx_______xx__ = true;
			}

			if (__x_xxxx_xx_xxx_x__xx_x.__xx_x___x_xxxxx_xx__x__.HasValue) {
				swatch8._xxxxxx_x__xx_______xx__ = false;
				swatch8.__x_x__x__xx_xxx_xx__ = ________xxxxx_x__xx__xx._xxxx___x__xxxx__xx_x_x_ (__x_xxxx_xx_xxx_x__xx_x.__xx_x___x_xxxxx_xx__x__.Value.WithAlpha (255));
			} else {
				swatch8._xxxxxx_x__xx_______xx__ = true;
			}

			if (__x_xxxx_xx_xxx_x__xx_x._x_x_x__xx___xx_xx_xxx_.HasValue) {
				swatch9._xxxxxx_x__xx_______xx__ = false;
				swatch9.__x_x__x__xx_xxx_xx__ = ________xxxxx_x__xx__xx._xxxx___x__xxxx__xx_x_x_ (__x_xxxx_xx_xxx_x__xx_x._x_x_x__xx___xx_xx_xxx_.Value.WithAlpha (255));
			} else {
				swatch9._xxxxxx_x__xx_______xx__ = true;
			}

			if (__x_xxxx_xx_xxx_x__xx_x._x_xxx_xx__xxxxxxx__.HasValue) {
				swatch10._xxxxxx_x__xx_______xx__ = false;
				swatch10.__x_x__x__xx_xxx_xx__ = ________xxxxx_x__xx__xx._xxxx___x__xxxx__xx_x_x_ (__x_xxxx_xx_xxx_x__xx_x._x_xxx_xx__xxxxxxx__.Value.WithAlpha (255));
			} else {
				swatch10._xxxxxx_x__xx_______xx__ = true;
			}
		}

		/// <summary>
		/// The color is converted before it is passed in; the swatch is 12 wide and 14 high.
		/// </summary>
		__xxx___xx_x_x__ CreateSwatch (SKColor color)
		{
			return new __xxx___xx_x_x__ (________xxxxx_x__xx__xx._xxxx___x__xxxx__xx_x_x_ (color), 6, 6, 8) {
				HeightRequest = 14,
				WidthRequest = 12
			};
		}

		/// <summary>
		/// Builds a click handler bound to one swatch and slot. On a click it disposes any open
		/// picker and seeds a new one with the base theme's opaque color for the slot. It
		/// highlights the row while the picker lives and restores the old background when the
		/// picker is disposed.
		/// </summary>
		EventHandler<ButtonEventArgs> CreateSwatchClickHandler (__xxx___xx_x_x__ swatch, ColorSlot slot)
		{
			return delegate (object colorSender, ButtonEventArgs evt) {
				WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x pickerColor;

				if (colorPicker != null)
					colorPicker.Dispose ();

				// Stays at the default only if slot has no case below.
				pickerColor = default (WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x);

				switch (slot) {
				case ColorSlot.Color1:
					pickerColor = ToPickerColor (_x_x_xxx____xx_xxx___x__.___xxx__x__x____xx_x_xx);
					break;
				case ColorSlot.Color2:
					pickerColor = ToPickerColor (_x_x_xxx____xx_xxx___x__.__xx__xx____xxx___x_);
					break;
				case ColorSlot.Color3:
					pickerColor = ToPickerColor (_x_x_xxx____xx_xxx___x__.__x__xxxx_______x____);
					break;
				case ColorSlot.Color4:
					pickerColor = ToPickerColor (_x_x_xxx____xx_xxx___x__.___xx__x__xx_xxx__xx__);
					break;
				case ColorSlot.Color5:
					pickerColor = ToPickerColor (_x_x_xxx____xx_xxx___x__._x_____xx__x_x_xxx_xxx_x);
					break;
				case ColorSlot.Color6:
					pickerColor = ToPickerColor (_x_x_xxx____xx_xxx___x__._x_x_xxxxx______xxx_x__);
					break;
				case ColorSlot.Color7:
					pickerColor = ToPickerColor (_x_x_xxx____xx_xxx___x__.__xx__xxx_x__x__x_x_x___);
					break;
				case ColorSlot.Color8:
					pickerColor = ToPickerColor (_x_x_xxx____xx_xxx___x__.___x_________x__xxx_x_x);
					break;
				case ColorSlot.Color9:
					pickerColor = ToPickerColor (_x_x_xxx____xx_xxx___x__.__xx_x_xxxxxx__xx_x_x_xx);
					break;
				case ColorSlot.Color10:
					pickerColor = ToPickerColor (_x_x_xxx____xx_xxx___x__.__x__x__x_xxxxxx_x_);
					break;
				}

				// Receives the swatch's current color as a nullable value plus the base color as
				// the start. The constant arguments go straight to the picker's constructor.
				colorPicker = new _x_____x___x__x___x_____ (
					swatch,
					(WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x?)_x_xx_xxx_xxx_____x__xxx._x_x__xx_x__x__xx_xx___x (swatch.__x_x__x__xx_xxx_xx__),
					pickerColor,
					true,
					0,
					-8);

				// When the picker reports a color: the swatch shows it, the slot's override is
				// set, then ApplyTheme rewrites the preview settings and LoadThemeList re-matches
				// the list.
				colorPicker.__x____xx_____xx_x__x__ += () => {
					_xx_xxx_________x_x_xxxx = false;

					swatch._xxxxxx_x__xx_______xx__ = false;
					swatch.__x_x__x__xx_xxx_xx__ = _x_xx_xxx_xxx_____x__xxx._x__xxx___xxx_____xx_xx_ (colorPicker.__xxx__xx_xx___xxx___xx_);

					// Compares against the opaque seed color, so only an untouched pick or a pick
					// back to that same color counts as the original.
					bool isOriginal = colorPicker.__xxx__xx_xx___xxx___xx_ == pickerColor;

					// An original pick stores the base theme's own value, alpha included; any
					// other pick stores the color converted back from the swatch.
					switch (slot) {
					case ColorSlot.Color1:
						if (isOriginal) {
							__x_xxxx_xx_xxx_x__xx_x.___xxx___x____xxx___xxx_ = _x_x_xxx____xx_xxx___x__.___xxx__x__x____xx_x_xx;
						} else {
							__x_xxxx_xx_xxx_x__xx_x.___xxx___x____xxx___xxx_ = ________xxxxx_x__xx__xx.____x____xx___xx__xx (swatch.__x_x__x__xx_xxx_xx__);
						}
						break;
					case ColorSlot.Color2:
						if (isOriginal) {
							__x_xxxx_xx_xxx_x__xx_x._xx_x_x_xxx_________x_xx = _x_x_xxx____xx_xxx___x__.__xx__xx____xxx___x_;
						} else {
							__x_xxxx_xx_xxx_x__xx_x._xx_x_x_xxx_________x_xx = ________xxxxx_x__xx__xx.____x____xx___xx__xx (swatch.__x_x__x__xx_xxx_xx__);
						}
						break;
					case ColorSlot.Color3:
						if (isOriginal) {
							__x_xxxx_xx_xxx_x__xx_x.__________x_xxx___x_ = _x_x_xxx____xx_xxx___x__.__x__xxxx_______x____;
						} else {
							__x_xxxx_xx_xxx_x__xx_x.__________x_xxx___x_ = ________xxxxx_x__xx__xx.____x____xx___xx__xx (swatch.__x_x__x__xx_xxx_xx__);
						}
						break;
					case ColorSlot.Color4:
						if (isOriginal) {
							__x_xxxx_xx_xxx_x__xx_x.__x_____x_x_x_x_xxx_x__ = _x_x_xxx____xx_xxx___x__.___xx__x__xx_xxx__xx__;
						} else {
							__x_xxxx_xx_xxx_x__xx_x.__x_____x_x_x_x_xxx_x__ = ________xxxxx_x__xx__xx.____x____xx___xx__xx (swatch.__x_x__x__xx_xxx_xx__);
						}
						break;
					case ColorSlot.Color5:
						if (isOriginal) {
							__x_xxxx_xx_xxx_x__xx_x.__xxxxxx__x__x__xxx__x_ = _x_x_xxx____xx_xxx___x__._x_____xx__x_x_xxx_xxx_x;
						} else {
							__x_xxxx_xx_xxx_x__xx_x.__xxxxxx__x__x__xxx__x_ = ________xxxxx_x__xx__xx.____x____xx___xx__xx (swatch.__x_x__x__xx_xxx_xx__);
						}
						break;
					case ColorSlot.Color6:
						if (isOriginal) {
							__x_xxxx_xx_xxx_x__xx_x.__x___xx_x__xx__x_x_xx_x = _x_x_xxx____xx_xxx___x__._x_x_xxxxx______xxx_x__;
						} else {
							__x_xxxx_xx_xxx_x__xx_x.__x___xx_x__xx__x_x_xx_x = ________xxxxx_x__xx__xx.____x____xx___xx__xx (swatch.__x_x__x__xx_xxx_xx__);
						}
						break;
					case ColorSlot.Color7:
						if (isOriginal) {
							__x_xxxx_xx_xxx_x__xx_x.__xx__xx___x___xx_xxx___ = _x_x_xxx____xx_xxx___x__.__xx__xxx_x__x__x_x_x___;
						} else {
							__x_xxxx_xx_xxx_x__xx_x.__xx__xx___x___xx_xxx___ = ________xxxxx_x__xx__xx.____x____xx___xx__xx (swatch.__x_x__x__xx_xxx_xx__);
						}
						break;
					case ColorSlot.Color8:
						if (isOriginal) {
							__x_xxxx_xx_xxx_x__xx_x.__xx_x___x_xxxxx_xx__x__ = _x_x_xxx____xx_xxx___x__.___x_________x__xxx_x_x;
						} else {
							__x_xxxx_xx_xxx_x__xx_x.__xx_x___x_xxxxx_xx__x__ = ________xxxxx_x__xx__xx.____x____xx___xx__xx (swatch.__x_x__x__xx_xxx_xx__);
						}
						break;
					case ColorSlot.Color9:
						if (isOriginal) {
							__x_xxxx_xx_xxx_x__xx_x._x_x_x__xx___xx_xx_xxx_ = _x_x_xxx____xx_xxx___x__.__xx_x_xxxxxx__xx_x_x_xx;
						} else {
							__x_xxxx_xx_xxx_x__xx_x._x_x_x__xx___xx_xx_xxx_ = ________xxxxx_x__xx__xx.____x____xx___xx__xx (swatch.__x_x__x__xx_xxx_xx__);
						}
						break;
					case ColorSlot.Color10:
						if (isOriginal) {
							__x_xxxx_xx_xxx_x__xx_x._x_xxx_xx__xxxxxxx__ = _x_x_xxx____xx_xxx___x__.__x__x__x_xxxxxx_x_;
						} else {
							__x_xxxx_xx_xxx_x__xx_x._x_xxx_xx__xxxxxxx__ = ________xxxxx_x__xx__xx.____x____xx___xx__xx (swatch.__x_x__x__xx_xxx_xx__);
						}
						break;
					}

					// ApplyTheme has to run before LoadThemeList, because the list matches stored
					// themes against the overrides and names the current theme after the match.
					ApplyTheme ();
					LoadThemeList ();
				};

				// A direct cast, so the swatch must sit directly in an HBox; AddColorRow packs it
				// that way.
				HBox parent = (HBox)(swatch as Widget).Parent;
				Color previousBackground = parent.BackgroundColor;

				parent.BackgroundColor = _xxxxx_x_x_xx___xxxx._x_x_xxx_xxx__x__xx_xxx;

				// previousBackground is captured when the picker opens, so disposing it, including
				// the dispose at the next click, puts the row's color back.
				colorPicker.Disposed += (sender, e) => {
					parent.BackgroundColor = previousBackground;
				};

				colorPicker.Show ();
			};
		}

		/// <summary>
		/// Header rows carry null items and are skipped. For a theme row, its colors always load
		/// into the overrides, and it becomes the base theme unless its name equals the one fixed
		/// name checked here.
		/// </summary>
		void OnThemeSelectionChanged (object sender, EventArgs args)
		{
			Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__ value = themeList.SelectedItem as Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__;
			if (value != null) {
				if (value.___x_____xxx____x___xxx != Decode ("uH7?=4", "")) {
					_x_x_xxx____xx_xxx___x__.__xxx__xxx_xxxx__xxxxx_ (value);
				}

				LoadFromTheme (value);
			}
		}

		public void _x____x____xx_x_x___x_xx (float distanceFromLeft, float distanceFromTop, Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ anchoredLocation)
		{
		}

		/// <summary>
		/// Rebuilds the list under three category headers, each showing localized text. For each
		/// category, every stored path is loaded again, so four files mean twelve loads, and a
		/// theme is listed only under the category it reports. When a listed theme matches the
		/// overrides, its name becomes the current theme's name; with several matches the last one
		/// wins.
		/// </summary>
		void LoadThemeList ()
		{
			themeList.Items.Clear ();

			// Stays true only if no stored theme matches the overrides.
			bool isCustomTheme = true;

			string[] data = themeStore.___x_x__xxxxxx__xx_x____ ();

			foreach (string catName in new string[] {
				Decode ("Û÷ÂÄÇ", ""),
				Decode ("{'??", ";p¥í"),
				Decode (".\u001A\u0018", "\u0088\u0097÷P\"é\n")
			}) {
				string dn = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (Decode ("BrowserTheme#", "xÔÀR\u009DH\u0005Þ") + catName, 0, false);

				themeList.Items.Add (null, dn);

				foreach (string dataPath in data) {
					Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__ obj = themeStore.___xx_______xxx_xx______ (dataPath);

					if (obj._xx__x____xx___x____xx == catName) {
						themeList.Items.Add (obj, Decode ("\u000B\u0012\u0019`", "f\u001AÒ×\u009Eù0ÐH") + dataPath);

						if (obj.______xx_xxxxx__x_xxx_x_ (__x_xxxx_xx_xxx_x__xx_x)) {
							isCustomTheme = false;

							_______xx_x_xx_xxxxx__x_.___x_____xxx____x___xxx = obj.___x_____xxx____x___xxx;
						}
					}
				}
			}

			// With no match, the current theme gets a localized name and is put at row 0, above
			// the first header.
			if (isCustomTheme) {
				_______xx_x_xx_xxxxx__x_.___x_____xxx____x___xxx = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (
					Decode ("rpkFj", "é\u0094rqQrm"), 0, false);

				themeList.Items.Insert (0, _______xx_x_xx_xxxxx__x_,
					_______xx_x_xx_xxxxx__x_.___x_____xxx____x___xxx);
			}

			// Runs after the list is complete, so the custom entry at row 0 is found before any
			// stored theme with the same name.
			SelectCurrentTheme ();
		}

		/// <summary>
		/// Selects and scrolls to the first non-null row whose name equals the current theme's
		/// name. If nothing matches, the selection stays as it was.
		/// </summary>
		private void SelectCurrentTheme ()
		{
			var enumerator = themeList.Items.GetEnumerator ();

			while (enumerator.MoveNext ()) {
				Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__ obj = enumerator.Current as Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__;

				if (obj != null) {
					if (obj.___x_____xxx____x___xxx == _______xx_x_xx_xxxxx__x_.___x_____xxx____x___xxx) {
						themeList.SelectedItem = obj;
						themeList.ScrollToRow (themeList.SelectedRow);

						return;
					}
				}
			}
		}

		/// <summary>
		/// False while the popup menu is open; on platforms where menuOpen is never set, it stays
		/// true.
		/// </summary>
		public override bool _xxxx_xx_x__xxx__xx_xx_ {
			get {
				return !menuOpen;
			}
		}

		/// <summary>
		/// Drops the color's own alpha and always gives a fully opaque value.
		/// </summary>
		static WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x ToPickerColor (SKColor color)
		{
			return WelreLio.__x__xxxxx_x_xx__x______.___x_xx__x__xxx_xxx_x__x.____x_xx_x______xx_x__ (255, color.Red,
				color.Green, color.Blue);
		}

		/// <summary>
		/// Serializes the overrides and writes them into the preview's settings line. An existing
		/// segment is replaced in place; with no segment, the text is inserted at the end of that
		/// line. Then the current theme is recomputed and the organizer is called.
		/// </summary>
		private void ApplyTheme ()
		{
			int start;
			int length;
			Ixlerio.___xxx________xx_xxx___.______x_xx_____x__xx_x__ existing = Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.__x_xx_x__x_x____xx___ (
				wrapperView.Organizer.Document._xxx_xx_x_xx_x_xx____x_x (themeLineIndex), out start, out length);

			Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ rangeStart = new Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ (themeLineIndex, start);
			Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ rangeEnd = new Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ (themeLineIndex, start + length);

			Ixlerio.___xxx________xx_xxx___.______x_xx_____x__xx_x__ settings = new Ixlerio.___xxx________xx_xxx___.______x_xx_____x__xx_x__ ();
			__x_xxxx_xx_xxx_x__xx_x._xx___x_x_x__x__x____xx (settings, true);

			bool changed;
			// start and length are used only when a segment was found; with none, the insert point
			// comes from the line's length.
			if (existing != null) {
				wrapperView.Organizer.ReplaceText (settings.ToString (), rangeStart, rangeEnd, out changed, true);
			} else {
				Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ lineEnd = new Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ (
					themeLineIndex, wrapperView.Organizer.Document._xxx_xx_x_xx_x_xx____x_x (themeLineIndex).Length);
				wrapperView.Organizer.ReplaceText (settings.ToString (), lineEnd, lineEnd, out changed, true);
			}

			// Runs after the document edit, so the current theme reflects the overrides that were
			// just written.
			ApplyToCurrentTheme (__x_xxxx_xx_xxx_x__xx_x);

			wrapperView.Organizer.___x_xxxxx__xxxx_xx_x__x ();
		}

		/// <summary>
		/// Copies all ten theme colors into the overrides, so afterwards every slot has a value.
		/// The current theme is replaced by what the theme's method returns, and then the swatches
		/// and preview are refreshed.
		/// </summary>
		private void LoadFromTheme (Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__ theme)
		{
			__x_xxxx_xx_xxx_x__xx_x.___xxx___x____xxx___xxx_ = theme.___xxx__x__x____xx_x_xx;
			__x_xxxx_xx_xxx_x__xx_x._xx_x_x_xxx_________x_xx = theme.__xx__xx____xxx___x_;
			__x_xxxx_xx_xxx_x__xx_x.__________x_xxx___x_ = theme.__x__xxxx_______x____;
			__x_xxxx_xx_xxx_x__xx_x.__x_____x_x_x_x_xxx_x__ = theme.___xx__x__xx_xxx__xx__;
			__x_xxxx_xx_xxx_x__xx_x.__x___xx_x__xx__x_x_xx_x = theme._x_x_xxxxx______xxx_x__;
			__x_xxxx_xx_xxx_x__xx_x.__xxxxxx__x__x__xxx__x_ = theme._x_____xx__x_x_xxx_xxx_x;
			__x_xxxx_xx_xxx_x__xx_x.__xx__xx___x___xx_xxx___ = theme.__xx__xxx_x__x__x_x_x___;
			__x_xxxx_xx_xxx_x__xx_x._x_x_x__xx___xx_xx_xxx_ = theme.__xx_x_xxxxxx__xx_x_x_xx;
			__x_xxxx_xx_xxx_x__xx_x.__xx_x___x_xxxxx_xx__x__ = theme.___x_________x__xxx_x_x;
			__x_xxxx_xx_xxx_x__xx_x._x_xxx_xx__xxxxxxx__ = theme.__x__x__x_xxxxxx_x_;

			_______xx_x_xx_xxxxx__x_ = theme._xx_x_x__x____x____xx_x ();

			// UpdateSwatches before ApplyTheme: the swatches show the new colors, then the preview
			// settings and the current theme follow.
			UpdateSwatches ();
			ApplyTheme ();
		}

		/// <summary>
		/// For each slot, takes the override when it is set and the organizer's default palette
		/// entry otherwise. Slots 8, 9 and 10 fall back to the same palette entries as slots 1, 2
		/// and 4.
		/// </summary>
		private void ApplyToCurrentTheme (Ixlerio.___xxx________xx_xxx___._xxx__xxx_x____xx__xx__x x)
		{
			Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorPalette defaults = wrapperView.Organizer.____xx____xxxx_x_x__x_xx;

			_______xx_x_xx_xxxxx__x_.___xxx__x__x____xx_x_xx = !x.___xxx___x____xxx___xxx_.HasValue ? defaults._x__xxxxxxxx___xx____x : x.___xxx___x____xxx___xxx_.Value;

			_______xx_x_xx_xxxxx__x_.__xx__xx____xxx___x_ = !x._xx_x_x_xxx_________x_xx.HasValue ? defaults.______xxx__xx__x_x_x____ : x._xx_x_x_xxx_________x_xx.Value;

			_______xx_x_xx_xxxxx__x_.__x__xxxx_______x____ = !x.__________x_xxx___x_.HasValue ? defaults.__xxx__x____xxx_________ : x.__________x_xxx___x_.Value;

			_______xx_x_xx_xxxxx__x_.___xx__x__xx_xxx__xx__ = !x.__x_____x_x_x_x_xxx_x__.HasValue ? defaults.___x__xxx____x___xxx_x_ : x.__x_____x_x_x_x_xxx_x__.Value;

			_______xx_x_xx_xxxxx__x_._x_x_xxxxx______xxx_x__ = !x.__x___xx_x__xx__x_x_xx_x.HasValue ? defaults.___xxxxx____x_x_____xxxx : x.__x___xx_x__xx__x_x_xx_x.Value;

			_______xx_x_xx_xxxxx__x_._x_____xx__x_x_xxx_xxx_x = !x.__xxxxxx__x__x__xxx__x_.HasValue ? defaults.___xxx__x__x___x___x_x_x : x.__xxxxxx__x__x__xxx__x_.Value;

			_______xx_x_xx_xxxxx__x_.__xx__xxx_x__x__x_x_x___ = !x.__xx__xx___x___xx_xxx___.HasValue ? defaults.___x_x_xxxxx_______x_xxx : x.__xx__xx___x___xx_xxx___.Value;

			_______xx_x_xx_xxxxx__x_.__xx_x_xxxxxx__xx_x_x_xx = !x._x_x_x__xx___xx_xx_xxx_.HasValue ? defaults.______xxx__xx__x_x_x____ : x._x_x_x__xx___xx_xx_xxx_.Value;

			_______xx_x_xx_xxxxx__x_.___x_________x__xxx_x_x = !x.__xx_x___x_xxxxx_xx__x__.HasValue ? defaults._x__xxxxxxxx___xx____x : x.__xx_x___x_xxxxx_xx__x__.Value;

			_______xx_x_xx_xxxxx__x_.__x__x__x_xxxxxx_x_ = !x._x_xxx_xx__xxxxxxx__.HasValue ? defaults.___x__xxx____x___xxx_x_ : x._x_xxx_xx__xxxxxxx__.Value;
		}

		/// <summary>
		/// Clears all overrides and the swatch flags; the colors already shown stay as they were.
		/// If the preview line has no settings segment, it only loads a one-entry settings object
		/// into the overrides and returns without editing the document. Otherwise it writes that
		/// entry over the segment and calls the organizer.
		/// </summary>
		public void _x__xxx____x____xx_xx__x ()
		{
			_xx_xxx_________x_x_xxxx = true;

			// A fresh override object, so all ten slots are null until something sets them.
			__x_xxxx_xx_xxx_x__xx_x = new Ixlerio.___xxx________xx_xxx___._xxx__xxx_x____xx__xx__x ();

			UpdateSwatches ();

			int start;
			int length;

			if (Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.__x_xx_x__x_x____xx___ (
				wrapperView.Organizer.Document._xxx_xx_x_xx_x_xx____x_x (themeLineIndex), out start, out length) == null) {

				var data2 = new Ixlerio.___xxx________xx_xxx___.______x_xx_____x__xx_x__ ();
				data2._x____xx_x_xx__x_xx__x_x (
					Decode ("ùõùÎÌ", ""),
					Decode ("/'1*$!2:p$/w)fw3'()4 </9#0&79", "éìH\u001F¨r¦\u000EÎ"),
					_x_x_x__xxxx_xx___xxx_x_);
				__x_xxxx_xx_xxx_x__xx_x.____x_x_x_x__xx___xx_x__ (
					data2);

				// This early return skips ApplyToCurrentTheme and the organizer call.
				return;
			}

			Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ rangeStart = new Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ (themeLineIndex, start);
			Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ rangeEnd = new Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ (themeLineIndex, start + length);

			// The same one-entry shape as above, with a different key, loaded into the overrides
			// and then written over the segment.
			var data = new Ixlerio.___xxx________xx_xxx___.______x_xx_____x__xx_x__ ();
			data._x____xx_x_xx__x_xx__x_x (
				Decode ("Ãß§\u00A0¶", "/Ó\u008D'm·Å6\n;\u0001"),
				Decode ("", ""),
				_x_x_x__xxxx_xx___xxx_x_);
			__x_xxxx_xx_xxx_x__xx_x.____x_x_x_x__xx___xx_x__ (data);

			bool changed;
			wrapperView.Organizer.ReplaceText (data.ToString (), rangeStart, rangeEnd, out changed, true);
			wrapperView.Organizer.___x_xxxxx__xxxx_xx_x__x ();
		}

		/// <summary>
		/// Puts the current theme's serialized text on the clipboard.
		/// </summary>
		public void _x_xxx__x__x__x_x___x_xx ()
		{
			Clipboard.SetText (_x_xx___x____x___xxx__xx ());
		}

		/// <summary>
		/// Returns the theme parsed from clipboard text, or null when the clipboard has no text or
		/// parsing throws; the exception is logged together with the text.
		/// </summary>
		public Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__ __x_x__x___xx_x_xxx__x_ ()
		{
			if (Clipboard.ContainsText ()) {
				string text = Clipboard.GetText ();
				Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__ theme = null;
				try {
					theme = Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__.__x_x_x_xx__xxxx_x__xx_x (text);
				} catch (Exception e) {
					_xxxx_x__x____x____x___x._xxxx_xx_x_x__x_x (
						WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__ (
							string.Concat (Decode ("", "g\u009D&\u0006\\î¢"), $"{e}", Decode ("÷(!>\u0010", "÷û\u008Fz©à\u0019"), text),
							Array.Empty<object> ()),
						658);
				}
				return theme;
			}

			return null;
		}

		/// <summary>
		/// Applies a pasted theme: its colors go into the overrides, it becomes the base theme, and
		/// the list is re-matched so the right row is selected.
		/// </summary>
		public void _______x__xxx_x___xxx_ ()
		{
			Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__ theme = __x_x__x___xx_x_xxx__x_ ();
			if (theme != null) {
				LoadFromTheme (theme);
				_x_x_xxx____xx_xxx___x__.__xxx__xxx_xxxx__xxxxx_ (theme);
				LoadThemeList ();
			}
		}

		/// <summary>
		/// The text the copy method puts on the clipboard.
		/// </summary>
		public string _x_xx___x____x___xxx__xx ()
		{
			return _______xx_x_xx_xxxxx__x_._x_x__xxx_xx_xx_xxx___ ();
		}

		/// <summary>
		/// Parses the text into a theme. On failure it shows a localized message, logs the
		/// exception with the text, and leaves all state as it was.
		/// </summary>
		public void _x_xxx_xx__xxx_xx_x_ (string themeText)
		{
			Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__ theme = null;
			try {
				theme = Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__.__x_x_x_xx__xxxx_x__xx_x (themeText);
			} catch (Exception e) {
				_xx_x_____xxxx_x_xxxxxx._x_xx_xxx__x__x_xxxxxxxx (
					WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (Decode ("", "2/\u00A0Z\u00ADmj"), 0, false),
					WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText (Decode (" \u0002\u0013\u0015ïà\u00A0ÁýÁÆÔì×£\u00A0±õ«\u0084\u0080\u0098\u008Cr]uiQL`EQ' 67", ""), 1, false));
				_xxxx_x__x____x____x___x.__xx_xxx_x_xxxxx__xxxx (
					WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__ (
						string.Concat (Decode ("", "rl\u009BÉ\u008Dúq"), $"{e}", Decode ("ýÓ+ \u001E", "¹\u009B0rr\u008D"), themeText),
						Array.Empty<object> ()),
					686);
			}

			if (theme != null) {
				// Parses the text a second time, so the current theme and the base theme are
				// separate instances.
				_______xx_x_xx_xxxxx__x_ = Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____x_x__x___x_x__x__.__x_x_x_xx__xxxx_x__xx_x (themeText);
				_x_x_xxx____xx_xxx___x__.__xxx__xxx_xxxx__xxxxx_ (theme);
				LoadFromTheme (theme);
				LoadThemeList ();
			}
		}

		/// <summary>
		/// Builds the preview document from the block at the selection start. The first output line
		/// is a fixed prefix, then the header, or only the part from the first '|' on when the
		/// header fails to parse: for "abc|def" the separator is at 3 and the tail is "|def", four
		/// characters. Each later line of the block follows, each with the same appended text.
		/// </summary>
		private string BuildPreviewText ()
		{
			StringBuilder builder = new StringBuilder ();
			Ixlerio._x_xx___x_xxx_x_x___xxx_.__x____xxx_xxxxx_x_xx document = context._xx_x_x_xx____xxx_x____.__xx_xxxx_x_xx_xx_xx__xx (
				context._xx_x_x_xx____xxx_x____.Selection.Start._x_x__xxx___xx____xxx_x);
			int firstLine = document._xxxxx_xx_xx_xxx_xx__x_;
			int lastLine = document._xx____xx_xx__x__x_x_xx;
			string header = context._xx_x_x_xx____xxx_x____.Document._xxx_xx_x_xx_x_xx____x_x (firstLine);

			string parsed;
			if (Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_._x_x__xxxx__xxxx__x____x (header, out parsed) != Ixlerio._xxx___x_xxxx_xxxxx_.Success) {
				int separator = header.IndexOf ('|');
				string tail = header.Substring (separator, header.Length - separator);
				builder.Append (Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_._____xxxxx_x___x_x____x_);
				builder.Append (tail + Decode ("[", "R«ßsÔ°wè"));
			} else {
				builder.Append (Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_._____xxxxx_x___x_x____x_);
				builder.Append (header + Decode ("Æ", ""));
			}

			// Starts after the first line, which was already written, and runs through lastLine
			// inclusive.
			for (int line = firstLine + 1; line <= lastLine; line++) {
				builder.Append (context._xx_x_x_xx____xxx_x____.Document._xxx_xx_x_xx_x_xx____x_x (line));
				builder.Append (Decode ("&", ""));
			}

			return builder.ToString ();
		}

		/// <summary>
		/// Shared logger for the clipboard and import parse failures.
		/// </summary>
		protected static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger _xxxx_x__x____x____x___x =
			WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger (
				Decode ("9\u001C\u001EÀûñþð\u008BèÖÉª¼\u00A0¦óª\u0084\u0086\u009Cr\\gspAo[X,()", ""));

		/// <summary>
		/// Row and switch key for the ten colors. A new slot needs cases in AddColorRow's two
		/// switches and in CreateSwatchClickHandler, plus matching lines in UpdateSwatches,
		/// LoadFromTheme and ApplyToCurrentTheme.
		/// </summary>
		private enum ColorSlot : int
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
	}
}
