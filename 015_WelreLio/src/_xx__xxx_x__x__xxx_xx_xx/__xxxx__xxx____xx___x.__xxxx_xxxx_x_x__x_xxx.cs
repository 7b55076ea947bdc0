/*
 * Builds and runs an editor window for one style object. The left column holds six color rows, a
 * size list and a style list, and the right column holds a framed preview view that renders the
 * style. The constructor keeps the value returned by a method on the passed style, and
 * BuildContent lays out the widgets, wires the handlers and loads a script resource into the
 * preview. User actions (color pickers, the size and style lists, and a context menu opened on the
 * preview) write into that held style and then call ReloadCurrentStyle, which pushes the style to
 * the preview and rebuilds the style list. The public clipboard and json methods read or replace
 * the same held style. On Windows, menuOpen and menuClosedTime keep the window from closing and
 * block a second context menu while a menu is showing.
 */
using System;
using System.Reflection;
using System.Text;
using WelreLio._x__x___x_xx__x_x_x__xxxx.__xxxx_xxxxxx_xxx;
using WelreLio.______xx_x__x_x_xx_____x.Resources;
using WelreLio._x__x___x_xx__x_x_x__xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx.__xxxx_xxxx_xxx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.___xxxxxxx_xx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using ___xxx______x_xx_xxxxx;
using WelreLio;
using WelreLio._x_x__xx__x_x_x__xxxx_xx;
using System.IO;
using Xwt;

#nullable enable

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
	/// <summary>
	/// A class to edit the current style.
	/// </summary>
	public class __xxxx_xxxx_x_x__x_xxx : _x___x_xx_x_xxxxx_xx_xx
	{
		/// <summary>
		/// Preview view handed back through an out parameter by the call in BuildContent. Every
		/// later method that shows or queries the preview goes through it, so it must not be used
		/// before BuildContent has run.
		/// </summary>
		private Ixlerio.IIxlerioWrapperView wrapperView;

		/// <summary>
		/// Gets the current style.
		/// </summary>
		public Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x _x__xxx_xx_xxxxxx__xxx_ { get; private set; }

		/// <summary>
		/// Widget that shows the preview. It is framed in the right column, and it anchors both the
		/// font dialog and the context-menu color chooser.
		/// </summary>
		private Widget ContentWidget;

		/// <summary>
		/// List of sizes. Its items are the float values inserted in BuildContent, and
		/// SelectSizeItem and StyleSelectionChanged cast them back to float.
		/// </summary>
		private ListBox StyleComboBox;

		/// <summary>
		/// List of styles grouped under category headers. Header rows carry a null item and style
		/// rows carry a style object, which is why readers of SelectedItem test for null or for the
		/// style type.
		/// </summary>
		private ListBox FontComboBox;

		/// <summary>
		/// One color button per ColorSetting row. AddColorRow assigns each of these fields and
		/// Initializecolors fills them from the held style, so AddColorRow must have run for all
		/// six settings before Initializecolors.
		/// </summary>
		private _xxx__xx_xx___x___xx_x_ BgColor;

		private _xxx__xx_xx___x___xx_x_ FontBgColor;

		private _xxx__xx_xx___x___xx_x_ ForeColor;

		private _xxx__xx_xx___x___xx_x_ FontForeColor;

		private _xxx__xx_xx___x___xx_x_ FrameLinkForeColor;

		private _xxx__xx_xx___x___xx_x_ LinkForeColor;

		/// <summary>
		/// Set to DateTime.MaxValue while a context menu is shown on Windows, and to the close time
		/// when it closes. OnContextMenuRequested refuses to open another menu while this value
		/// lies in the future.
		/// </summary>
		private DateTime menuClosedTime;

		/// <summary>
		/// Toggle beside the style-list heading. Clicking it opens a menu anchored to the toggle.
		/// </summary>
		private _x___xxx____xxxx__x_x__x FontToggle;

		/// <summary>
		/// The open menu.
		/// </summary>
		private Menu? openMenu;
		/// <summary>
		/// True while a menu opened on Windows is showing; CanClose reports false for that whole
		/// time.
		/// </summary>
		private bool menuOpen;
		/// <summary>
		/// At most one picker is kept, because each new picker disposes the previous one before
		/// replacing this field.
		/// </summary>
		private _x_xx_xx_x__xxxxxxxx_? colorPicker;
		/// <summary>
		/// Source of the named styles shown in the style list. LoadStyleList reads its names and
		/// loads each style from it.
		/// </summary>
		private readonly Ixlerio._x_xxx__xxx___x_x._xxx___xx_x_xxx__x___x styleLibrary = new Ixlerio._x_xxx__xxx___x_x._xxx___xx_x_xxx__x___x();

		/// <summary>
		/// Shared instance taken from a static member. The json import uses it in its failure path
		/// with two localized texts.
		/// </summary>
		protected readonly WelreLio.____x___xxxxx_x_xx_xxxx._xxx_x_xxxxx_xx_xx__x__ _xx_x_x_xxxx_x__x_x__xx = __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_;

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="__xxxx_xxxx_x_x__x_xxx"/> class.
		/// </summary>
		/// <param name="style">The style to edit.</param>
		public __xxxx_xxxx_x_x__x_xxx(Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x style) {
			// A null argument is replaced by a newly constructed style, so the rest of the editor
			// always has a style to work on.
			style ??= new Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x();

			// The held style is the value returned by this method on the argument, not the
			// argument itself, and every later edit goes to that held value.
			_x__xxx_xx_xxxxxx__xxx_ = style._x__xx_xx_x___x_x__xx__();

			BuildContent();
		}

		/// <summary>
		/// Builds a 24 by 24 toggle with the given image and a localized tooltip.
		/// </summary>
		private static _x___xxx____xxxx__x_x__x CreateToggle(
			string image,
			string tooltip
		) {
			return new _x___xxx____xxxx__x_x__x(image, (string?)null) {
				TooltipText = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(tooltip, 0, false),
				WidthRequest = 24,
				HeightRequest = 24
			};
		}

		/// <summary>
		/// Builds the whole window in a fixed order. The preview comes first because later steps
		/// call wrapperView. The color rows come before Initializecolors, which reads the button
		/// fields. Each list is filled and selected before its SelectionChanged handler is
		/// attached, so the initial selection does not write back into the style.
		/// </summary>
		private void BuildContent() {
			// Creates the preview widget and receives its view through the out parameter; the view
			// is loaded with the held style on the next line.
			ContentWidget = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x_x__xx_xx_x___xxxxx(Ixlerio._xxx_xxxxxx_xx_xx____x_.ULVG, true, out wrapperView);
			wrapperView._xx_x__xx_xx_x__x__x__xx._____xx__xx_x__x___x_xx_(_x__xxx_xx_xxxxxx__xxx_, false);
			// Gives the view this class's (x, y, location) method as its callback.
			wrapperView._xxx_xx___xx_xxx_x___xx_ = _x_xx__xx_x_x__x_xxxx__;
			wrapperView.______x__x_xxx_x__xxxxx += OnWrapperClick;

			base.Title = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("áÅÒÖ®¯á\u0098²\u0090\u008E\u0081\u00ADimbs3pBFU%", ""), 0, false);
			___x__x___x_x_xx__x__(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ÂòúáóÍ\u0084ðÈÏª´", "Ñg\t>.\u0019½"), 0, false), new string[] {
				____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("uK18<4O+\u000E\u0018\u001Eáç", "U¹\u007F¨IW\u0089gT"), 0, false)
			});

			// Two columns side by side: controls on the left, the framed preview on the right.
			HBox hbox6 = new HBox();
			Content = hbox6;

			VBox vbox12 = new VBox();
			hbox6.PackStart(vbox12);

			VBox vbox13 = new VBox();
			hbox6.PackStart(vbox13);

			vbox12.PackStart(new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("§\u0083\u0090\u0094o` [sWOBlW# 1u+\u0007\u0003\u0003\u000CðïçóÎÆÜ", "ù\u000F\u001D½"), 0, false)));

			_xxx__xxx__x_xx_xx_x lblStyles = new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "ß:Uù "), 0, false));
			lblStyles.Font = lblStyles.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			lblStyles.MarginTop = 20;
			vbox12.PackStart(lblStyles);

			VBox vboxStyles = new VBox {
				MarginLeft = 20,
				MarginRight = 20
			};
			vbox12.PackStart(vboxStyles);

			// Rows are stacked in this call order, which differs from the enum order. Each call
			// also stores its button in the matching field.
			AddColorRow(ColorSetting.Foreground, vboxStyles);
			AddColorRow(ColorSetting.FontBackground, vboxStyles);
			AddColorRow(ColorSetting.Background, vboxStyles);
			AddColorRow(ColorSetting.FontForeground, vboxStyles);
			AddColorRow(ColorSetting.FrameLinkForeground, vboxStyles);
			AddColorRow(ColorSetting.LinkForeground, vboxStyles);

			Initializecolors();

			_xxx__xxx__x_xx_xx_x lblSize = new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", ""), 0, false)) { MarginTop = 20 };
			lblSize.Font = lblStyles.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			vbox12.PackStart(lblSize);

			StyleComboBox = new _x_x_xxxxxx_x__x___xx__x();
			StyleComboBox.WidthRequest = 150;
			// Height differs by platform: 74 on macOS, 77 elsewhere.
			StyleComboBox.HeightRequest = 
				WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 
				74 : 77;

			// Each entry is inserted at index 0. Inserting the third, second and first values of
			// the static array in that order therefore leaves the list as first, second, third.
			StyleComboBox.Items.Insert(0, Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x.___xxx_xxx__xxx_x______x[2], ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("!\u0005\u0012\u0016îï¡ØòÐÎÁí¨¢£°ò°\u0083\u008B\u009DLf|ry", ""), 0, false));
			StyleComboBox.Items.Insert(0, Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x.___xxx_xxx__xxx_x______x[1], ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "a2(uVÚ\u001FñEL\u009D"), 0, false));
			StyleComboBox.Items.Insert(0, Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x.___xxx_xxx__xxx_x______x[0], ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("VpAKAR\u0012\r%%=,2\u0005\u0011\u0016ç§ÃþäÀÿÞÛ\u00AD¤", "=.g?"), 0, false));
			// Runs before the handler below is attached, so this selection does not trigger
			// StyleSelectionChanged.
			SelectSizeItem();
			StyleComboBox.SelectionChanged += StyleSelectionChanged;
			vbox12.PackStart(StyleComboBox);

			_xxx__xxx__x_xx_xx_x lblFonts = new _xxx__xxx__x_xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", ""), 0, false));
			lblFonts.Font = lblStyles.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

			HBox hFonts = new HBox {
				MarginTop = 30
			};
			hFonts.PackStart(lblFonts);

			FontToggle = CreateToggle(
				Unscramble("", ""),
				Unscramble("ÕñþÊÂÓ\u0095\u0096¡¿¢¹\u008D\u0098£\u0088myuejLI@\u0014\0+;?2\n\u0018", "B-ÝD"));

			FontToggle._x_xx___x_x_____xx_x_x__ = true;
			FontToggle._xx__xxxx_xxx_x_xxxx__x += OnFontToggleClicked;

			hFonts.PackEnd(FontToggle);

			vbox12.PackStart(hFonts);

			FontComboBox = new _x_x_xxxxxx_x__x___xx__x();
			FontComboBox.WidthRequest = 150;
			FontComboBox.HeightRequest = 180;

			// Fills and selects the style list while SelectionFontChanged is not yet attached, so
			// the initial selection does not reload the preview.
			LoadStyleList();

			FontComboBox.SelectionChanged += SelectionFontChanged;
			vbox12.PackStart(FontComboBox);

			wrapperView._xx_x__xx_xx_x__x__x__xx._xx__xx__xxxx_xxxx_x_x_x();

			wrapperView._xx_x__xx_xx_x__x__x__xx._xx_xxxx__x___x___x__x_ = true;

			wrapperView._xx_x__xx_xx_x__x__x__xx._x_x__xx_x___xxxx_ = true;

			// Right-click requests from the preview open the editing menu built in
			// OnContextMenuRequested.
			wrapperView._x__x_x_x__xxx_x__xxx_xx += OnContextMenuRequested;

			// The preview is 600 wide and is packed with expand and fill, so it takes the
			// remaining space of the right column.
			ContentWidget.WidthRequest = 600;
			FrameBox frame = new FrameBox(ContentWidget) {
				BorderWidth = 1,
				BorderColor = _x__x_xx__xxx_x_xx___.Separator
			};
			vbox13.PackStart(frame, true, true);

			// The script is read from a resource embedded in this class's own assembly. The
			// null-forgiving operators take both the assembly and the resource as present.
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(typeof(__xxxx_xxxx_x_x__x_xxx))!;
			string resourceName = Unscramble("\t\u000C\u000E0\u000Báîà»ØÆÙÚÌÐ¶ã\u0087´\u0097\u009B\u0093\u0092ÐBduwMNC\u0019p*86)5\0\n\u001B\u0018×êÿéÌÂ\u0080ØØ", "");

			string script;
			using (Stream? stream = assembly.GetManifestResourceStream(resourceName)!)
			{
				// Read whole as UTF-8 text. Both using blocks release the reader and stream before
				// the script is passed on.
				using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
				{
					script = reader.ReadToEnd();
				}
			}

			// Passes the script text to the preview, together with a value read from the same
			// member of the view.
			wrapperView._xx_x__xx_xx_x__x__x__xx._x___xxxxxx_xx_xxx_x_x._xx_x_xx__xx_xx_xx_x____(wrapperView._xx_x__xx_xx_x__x__x__xx._x___xxxxxx_xx_xxx_x_x.__xxxxxxxx__x______xx___, script);
		}

		/// <inheritdoc/>
		public override bool CanClose => ! menuOpen;

		/// <summary>
		/// Sets a flag on every click event from the preview, whatever was clicked.
		/// </summary>
		private void OnWrapperClick(object sender, Ixlerio._x_xxx__xxx___x_x.______xxx__x_xx_xxx__xx args) {
			args._x_xxxxxxxxxxxxx__xxxx_ = true;
		}

		public void _x_xx__xx_x_x__x_xxxx__(float x, float y, Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ location) {
		}

		/// <summary>
		/// Opens a menu for the toggle and keeps the reference in openMenu.
		/// </summary>
		private void OnFontToggleClicked(object sender, EventArgs args) {
			openMenu = _xx_xxxx_x_xxxxxxx___x._x_xxxx____x______xxx_xx(FontToggle);

			// Only on Windows is the toggle held in its set state and closing blocked through
			// menuOpen; the menu's Closed handler clears both.
			if (
				WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows
				)
			{
				FontToggle.___x______xxxx_xx_xxx_ = true;
				menuOpen = true;

				openMenu!.Closed += (menuSender, menuArgs) => {
					FontToggle.___x______xxxx_xx_xxx_ = false;
					menuOpen = false;
				};
			}
		}

		/// <summary>
		/// Selects the first size entry equal to the held style's size. With no exact float match
		/// the current selection is left as it was. Every item is cast to float, so the list must
		/// hold only floats.
		/// </summary>
		private void SelectSizeItem()
		{
			foreach (object item in StyleComboBox.Items)
			{
				if (((float) item) == _x__xxx_xx_xxxxxx__xxx_._x__x__xx_xx_xx__xxx__xx)
				{
					StyleComboBox.SelectedItem = item;
					return;
				}
			}
		}

		/// <summary>
		/// Returns text with each character XORed by a mask. k is the sum of the first four
		/// characters of key, and the mask at position i is (k + 7i) mod 255, which is always 0 to
		/// 254. For example, if the four key characters sum to 300, position 0 uses 300 mod 255 =
		/// 45 and position 1 uses 307 mod 255 = 52. Because XOR undoes itself, applying the method
		/// twice with the same key gives the input back.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char k = (char)(key[0] + key[1] + key[2] + key[3]);
			var charray = text.ToCharArray();
			for (int i = 0; i < charray.Length; i++)
			{
				charray[i] = (char)(charray[i] ^ ((k + i * 7) % 255));
			}
			return new string(charray);
		}

		/// <summary>
		///	Adds a setting row for a style.
		/// </summary>
		/// <param name="setting">Settign row.</param>
		/// <param name="parent">Parent to add to.</param>
		private void AddColorRow(ColorSetting setting, VBox parent)
		{
			// Builds one row with a 90-wide localized label and a color button, then stores the
			// button in the field for this setting.
			HBox hbox = new HBox();
			// Stays null for a value outside the six named settings.
			string? as_what = null;
			switch (setting)
			{
				case ColorSetting.Background:
					as_what = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("©\u009D\u009Aoev6QIYQH\u0016!5:;K<\u0012\u001Dä", ""), 0, false);
					break;
				case ColorSetting.Foreground:
					as_what = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\u0084®¯¹³\u0084Ä¿\u0097tb}AtFGT\u0016k#5 ", "U)\u001D%ô\u0010@SÈ>Ùë"), 0, false);
					break;
				case ColorSetting.FontBackground:
					as_what = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("9íêþöÇ\u0089àÚÈ¦¹\u0085°º\u008B\u0088Ú·jdz", ""), 0, false);
					break;
				case ColorSetting.FontForeground:
					as_what = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\0\"35\u000F\0@;\u0013÷ïâÌ÷ÃÀÑ\u0095\u0081¼¢¤±\u0097", "ÁU:òÃ\u000ET\u0084"), 0, false);
					break;
				case ColorSetting.LinkForeground:
					as_what = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("CgtpLM\u001FvP2('\u000F\n\u000C\u001D\u0012PÁéàñÕÇß", ""), 0, false);
					break;
				case ColorSetting.FrameLinkForeground:
					as_what = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("¬\u0086\u0097\u0091jk=TN\\JEi,.?<N7\u000F\u0012\u0019Æîöý", ""), 0, false);
					break;
			}
			_xxx__xxx__x_xx_xx_x lbl = new _xxx__xxx__x_xx_xx_x(as_what) {
				WidthRequest = 90
			};
			hbox.PackStart(lbl);

			// The button starts with SKColor.Empty; Initializecolors gives it the style's color
			// afterwards.
			_xxx__xx_xx___x___xx_x_ btn = CreateColorButton(SkiaSharp.SKColor.Empty);

			hbox.PackStart(btn);

			parent.PackStart(hbox);

			// A release anywhere in the row opens the picker. On macOS the button and the label
			// get their own handlers as well, each a separate delegate from the same factory.
			hbox.ButtonReleased += CreateColorPickerHandler(btn, setting);

			if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs)
			{
				btn.ButtonReleased += CreateColorPickerHandler(btn, setting);
				lbl.ButtonReleased += CreateColorPickerHandler(btn, setting);
			}

			switch (setting)
			{
				case ColorSetting.Background:
					BgColor = btn;
					break;
				case ColorSetting.Foreground:
					ForeColor = btn;
					break;
				case ColorSetting.FontBackground:
					FontBgColor = btn;
					break;
				case ColorSetting.FontForeground:
					FontForeColor = btn;
					break;
				case ColorSetting.LinkForeground:
					LinkForeColor = btn;
					break;
				case ColorSetting.FrameLinkForeground:
					FrameLinkForeColor = btn;
					break;
			}
		}

		/// <summary>
		///	Assigns colors to the buttons.
		/// </summary>
		private void Initializecolors()
		{
			// Each button shows the style color with its alpha forced to 255, so a fully
			// transparent style color still appears solid.
			BgColor.__x_xx_____x_xx__xx_xxxx =
				____x_xxxx_x____xx_x.__xxxx__xxx__x_x___x_xxx
				(
					_x__xxx_xx_xxxxxx__xxx_.__xx___x_x_x___xx.WithAlpha(255)
				);
			ForeColor.__x_xx_____x_xx__xx_xxxx =
				____x_xxxx_x____xx_x.__xxxx__xxx__x_x___x_xxx
				(
					_x__xxx_xx_xxxxxx__xxx_._x_x__x___xx____xxx_xx_x.WithAlpha(255)
				);
			FontBgColor.__x_xx_____x_xx__xx_xxxx =
				____x_xxxx_x____xx_x.__xxxx__xxx__x_x___x_xxx
				(
					_x__xxx_xx_xxxxxx__xxx_.___xx_x_____x_x_x_xxx_xx.WithAlpha(255)
				);
			FontForeColor.__x_xx_____x_xx__xx_xxxx =
				____x_xxxx_x____xx_x.__xxxx__xxx__x_x___x_xxx
				(
					_x__xxx_xx_xxxxxx__xxx_._xxxx____xxxxxxx__x____x.WithAlpha(255)
				);
			LinkForeColor.__x_xx_____x_xx__xx_xxxx =
				____x_xxxx_x____xx_x.__xxxx__xxx__x_x___x_xxx
				(
					_x__xxx_xx_xxxxxx__xxx_._xx_xx_x____x_xxxxxxx_x_.WithAlpha(255)
				);
			FrameLinkForeColor.__x_xx_____x_xx__xx_xxxx =
				____x_xxxx_x____xx_x.__xxxx__xxx__x_x___x_xxx
				(
					_x__xxx_xx_xxxxxx__xxx_.______x__x_x_x__x_____x.WithAlpha(255)
				);
		}

		/// <summary>
		/// Small 12 by 14 button showing the converted color. The three numbers are passed straight
		/// to the button's constructor.
		/// </summary>
		private _xxx__xx_xx___x___xx_x_ CreateColorButton(SkiaSharp.SKColor color)
		{
			return new _xxx__xx_xx___x___xx_x_(____x_xxxx_x____xx_x.__xxxx__xxx__x_x___x_xxx(color), 6, 6, 8) {
				HeightRequest = 14,
				WidthRequest = 12
			};
		}

		/// <summary>
		/// Callback to open the color picker.
		/// </summary>
		/// <param name="button">The button to set the color.</param>
		/// <param name="setting">The style color the button edits.</param>
		private EventHandler<ButtonEventArgs> CreateColorPickerHandler(_xxx__xx_xx___x___xx_x_ button, ColorSetting setting){
			// The returned handler disposes any earlier picker and opens a new one anchored to the
			// button, starting from the button's color. It also highlights the button's row until
			// the picker is disposed.
			return (sender, args) => {
				if (colorPicker != null)
				{
					colorPicker.Dispose();
				}

				colorPicker = new _x_xx_xx_x__xxxxxxxx_(
					button,
					_x_x_x___x__x_xx__xx__x._x_x____xxx_xx_x_xxx___x(button.__x_xx_____x_xx__xx_xxxx),
					WelreLio._x_x__xx__x_x_x__xxxx_xx
					.___x__xx_xxxx___x_xx___
					._x_xxxxx_xxx_x_x_x_x____, false, 0, -8);

				// Try to get a color from the picker and set it on our button.
				colorPicker.__x_xx______x_x_xxx__x__ += () => {
					// Nothing changes when the picker reports no color. The lambda reads the
					// colorPicker field at event time, so it sees whichever picker is current
					// then.
					if (colorPicker._xx_x____xx_x_xxxxx_xxxx != null)
					{
						// The picked color is set on the button first, then converted back from
						// the button into the style color named by setting, so button and style
						// hold the same value.
						button.__x_xx_____x_xx__xx_xxxx =
							_x_x_x___x__x_xx__xx__x
							.____x_______xx__x_x_xx_
							(
								colorPicker._xx_x____xx_x_xxxxx_xxxx.Value
							);

						switch (setting)
						{
							case ColorSetting.Background:
								_x__xxx_xx_xxxxxx__xxx_.__xx___x_x_x___xx = ____x_xxxx_x____xx_x.__x_x______x___xxx_xx_x(button.__x_xx_____x_xx__xx_xxxx);
								break;
							case ColorSetting.Foreground:
								_x__xxx_xx_xxxxxx__xxx_._x_x__x___xx____xxx_xx_x = ____x_xxxx_x____xx_x.__x_x______x___xxx_xx_x(button.__x_xx_____x_xx__xx_xxxx);
								break;
							case ColorSetting.FontBackground:
								_x__xxx_xx_xxxxxx__xxx_.___xx_x_____x_x_x_xxx_xx = ____x_xxxx_x____xx_x.__x_x______x___xxx_xx_x(button.__x_xx_____x_xx__xx_xxxx);
								break;
							case ColorSetting.FontForeground:
								_x__xxx_xx_xxxxxx__xxx_._xxxx____xxxxxxx__x____x = ____x_xxxx_x____xx_x.__x_x______x___xxx_xx_x(button.__x_xx_____x_xx__xx_xxxx);
								break;
							case ColorSetting.LinkForeground:
								_x__xxx_xx_xxxxxx__xxx_._xx_xx_x____x_xxxxxxx_x_ = ____x_xxxx_x____xx_x.__x_x______x___xxx_xx_x(button.__x_xx_____x_xx__xx_xxxx);
								break;
							case ColorSetting.FrameLinkForeground:
								_x__xxx_xx_xxxxxx__xxx_.______x__x_x_x__x_____x = ____x_xxxx_x____xx_x.__x_x______x___xxx_xx_x(button.__x_xx_____x_xx__xx_xxxx);
								break;
						}

						// Pushes the edited style to the preview and rebuilds the style list.
						ReloadCurrentStyle();
					}
				};

				// The cast holds because AddColorRow packs every button into an HBox.
				Xwt.HBox row = (Xwt.HBox)button.Parent;
				// The row's previous background is captured per picker. The Disposed handler
				// restores it, including when the next picker disposes this one.
				var originalColor = row.BackgroundColor;
				row.BackgroundColor = _x__x_xx__xxx_x_xx___._____x_xxxxx____xx_x_xxx;

				colorPicker.Disposed += (disposedSender, disposedArgs) => {
					row.BackgroundColor = originalColor;
				};

				colorPicker.Show();
			};
		}

		/// <summary>
		/// Writes the selected float into the held style's size and reloads. The reload rebuilds
		/// only the style list, so the size list keeps its selection.
		/// </summary>
		private void StyleSelectionChanged(object sender, EventArgs args)
		{
			_x__xxx_xx_xxxxxx__xxx_._x__x__xx_xx_xx__xxx__xx = (float) StyleComboBox.SelectedItem;
			ReloadCurrentStyle();
		}

		// Whenever the font selection changes
		private void SelectionFontChanged(object sender, EventArgs args)
		{
			// Header rows carry a null item, so selecting a header does nothing.
			Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x? item = 
				(Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x?)FontComboBox.SelectedItem;
			if (item != null)
			{
				// The preview gets the listed style itself, while the held style becomes the value
				// returned by the same method the constructor uses, so later edits go to that
				// value.
				wrapperView._xx_x__xx_xx_x__x__x__xx._____xx__xx_x__x___x_xx_(item, false);
				_x__xxx_xx_xxxxxx__xxx_ = item._x__xx_xx_x___x_x__xx__();

				// Buttons and size list are refreshed from the new held style. The style list is
				// not rebuilt, so the selection just made stays.
				Initializecolors();
				SelectSizeItem();
			}
		}

		// Load style
		private void LoadStyleList()
		{
			// Rebuilds the list from scratch on every call. For each of three categories it adds a
			// header row with a null item, followed by every library style whose category equals
			// that category.
			FontComboBox.Items.Clear();

			// Stays true until some library style matches the held style under the comparison
			// method below.
			bool SelectItemForNextRun = true;

			string[] panos = styleLibrary.___x_x__x_xxxx__xx___xx();
			// Each library style's category is compared with these three strings, so a style whose
			// category is none of them is never listed.
			string[] categories = new string[] { Unscramble("õ©\u00A0¦¡", ""), Unscramble("\0* 2", "ë\u0098'\u0098\u0091î &7'M(=9"), Unscramble("<ôæ", "Õæ¾þµ[çhËÂ^\u0006þU\u0017") };

			foreach (var category in categories)
			{
				// A non selectable item
				string sing = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "") + category, 0, false);
				// A null item makes this row a header that SelectionFontChanged ignores.
				FontComboBox.Items.Add(null, sing);

				foreach (string name in panos)
				{
					// Each name is loaded once per category, so every library style is loaded
					// three times per rebuild.
					Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x style =
						styleLibrary._x_x_xxx_xx__x____xx_x_(name);

					if (style._xx___x_xxxx_x__x____x_x == category)
					{
						// Row text is a fixed prefix followed by the library name.
						FontComboBox.Items.Add(style, Unscramble("«²¹\u0080", "ËÂ\u001BáDÐ") + name);

						// When a listed style matches the held one, the held style takes that
						// style's name so SelectFont can find the row by name. For example, a held
						// style matching library entry "A" is renamed "A", and row "A" is
						// selected.
						if (style._x_x_xxxxxx____x_xx_xxx(_x__xxx_xx_xxxxxx__xxx_))
						{
							SelectItemForNextRun = false;
							_x__xxx_xx_xxxxxx__xxx_.__x__x_x____x_x___xxxxx_ = style.__x__x_x____x_x___xxxxx_;
						}
					}
				}
			}

			// With no match, the held style gets a localized name and is inserted at the top of
			// the list as its own row, above every header.
			if (SelectItemForNextRun)
			{
				_x__xxx_xx_xxxxxx__xxx_.__x__x_x____x_x___xxxxx_ = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "öhýüz'£hµ"), 0, false);

				FontComboBox.Items.Insert(0, _x__xxx_xx_xxxxxx__xxx_, _x__xxx_xx_xxxxxx__xxx_.__x__x_x____x_x___xxxxx_);
			}

			SelectFont();
		}

		/// <summary>
		/// Ensures that the correct font is selected.
		/// </summary>
		private void SelectFont()
		{
			// Selects the first style row whose name equals the held style's name and scrolls it
			// into view. Header rows fail the type test and are skipped, and with no match the
			// selection is left unchanged.
			foreach (object? it in FontComboBox.Items)
			{
				if (it is Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x style &&
					style.__x__x_x____x_x___xxxxx_ ==
					_x__xxx_xx_xxxxxx__xxx_.__x__x_x____x_x___xxxxx_)
				{
					FontComboBox.SelectedItem = style;
					FontComboBox.ScrollToRow(FontComboBox.SelectedRow);
					break;
				}
			}
		}

		// The preview wants to open a popup menu.
		private void OnContextMenuRequested(object sender, Ixlerio._x_xxx__xxx___x_x._______x____xx_xx_x_x___ args)
		{
			// The event flag is set first, so it is set even when no menu ends up being shown.
			args._x___xx_x_x____x__x_x_ = true;

			// On Windows, menuClosedTime is DateTime.MaxValue while a menu is open, so this test
			// blocks a second menu. Once the menu closes, the value becomes its close time, which
			// is never later than a later request's UtcNow.
			if (
				WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo
				.IsWindows &&
				menuClosedTime >
				DateTime.UtcNow)
			{
				return;
			}

			// Converts the pointer position to a location in the preview, then asks the preview
			// which attribute lies there; size is a ref argument the query may fill.
			Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ location =
				wrapperView
				._xx_x__xx_xx_x__x__x__xx
				._xxx_xxxx_____x_x_xx_x(new SkiaSharp.SKPoint(
					args.____x_x__xxx_x__xx_____x,
					args._xxx__xxxx__xxxx_x___xx_), true);

			Ixlerio._xx_x_xxx___xx____xxxxxx size = default;

			Ixlerio.__x_xxxx_xx__x attribute =
				wrapperView
				._xx_x__xx_xx_x__x__x__xx
				._x___xxxxxx_xx_xxx_x_x
				.__x_______xx___x_x__xxx_
				(location, location, ref size, false);

			// Any attribute below 2 or above 7 falls back to 1, so the rest of the method only
			// ever sees values 1 through 7.
			if (attribute < (Ixlerio.__x_xxxx_xx__x)2
				|| attribute > (Ixlerio.__x_xxxx_xx__x)7
				)
			{
				attribute = (Ixlerio.__x_xxxx_xx__x)1;
			}

			Menu popup = _xx_xxxx_x_xxxxxxx___x
				.__x_x_xxx_x_x__x______x_();

			string title = "";
			// The title text depends on the attribute; a value without a case keeps the empty
			// title.
			switch (attribute)
			{
				case Ixlerio.__x_xxxx_xx__x._______x___xxx_x__xx:
					title = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", ""), 0, false);
					break;

				case Ixlerio.__x_xxxx_xx__x.__x___x_x_xxx____xx:
					title = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble(".\u0018\u0019\u0013éêºÕÍÝÕÄê\u00AD©¾¿Ï¼\u0086\u0082\u0091`\\rh@O]WM,", "ôÅ<sãØ"), 0, false);
					break;

				case Ixlerio.__x_xxxx_xx__x._______x___xxx____x:
					title = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("[OLXT%g\u001E8*\0\u001F'\u0012äåê¸ÎÑÉÆÐ´««", "ÆÁIM\n\u001F"), 0, false);
					break;

				case Ixlerio.__x_xxxx_xx__x.____x__xxx_xxxxx_x:
					title = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ïÛØ¬¨©û\u0092\u008C\u009E\u0094\u008BTokxy\rbTY[/#3j", ""), 0, false);
					break;

				case Ixlerio.__x_xxxx_xx__x._______x__xxxxxxxx___:
					title = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("o[X,(){\u0012\u000C\u001E\u0014\u000B+îèùþ\u008CáÕÖÚ¬¢´è", "}RØ\u0082ø¦\u00AD\u0005"), 0, false);
					break;

				case (Ixlerio.__x_xxxx_xx__x)6:
					title = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "ýNx\u009B÷Ðßzy"), 0, false);
					break;

				case Ixlerio.__x_xxxx_xx__x.___xx__xx__xx__xx:
					title = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("i]Z.&7y\u0010\n\u0018\u0016\tÕàêûø\u008Aã×Ø¤®\u00A0²è", "T:ÏÎG]m\u0004{PçË¸"), 0, false);
					break;
			}

			// The title row is disabled so it only labels the menu, and a separator follows it.
			MenuItem misc = new MenuItem(title)
			{
				Sensitive = false
			};
			popup.Items.Add(misc);
			popup.Items.Add(_xx_xxxx_x_xxxxxxx___x._xx__x____xxxxxxx__xx_x());

			// Label shows a localized prefix followed by the style's current value for this
			// attribute.
			misc = new MenuItem(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ÊüýÏÅÖ\u0096ñ©¹±¨¶\u0081\u0095\u009A\u009B(K{uV", ""), 0, false) +
					Unscramble("Â ", "") + _x__xxx_xx_xxxxxx__xxx_._x___x_x__xx_x_x___x_x_x(attribute));

			// Opens a dialog at the click position, starting from the current value. When the
			// dialog raises its event, its value is written into the held style for this attribute
			// and the preview reloads.
			misc.Clicked += (itemSender, itemArgs) => {
				___xxxx____xx____xxx_x dialog =
					new ___xxxx____xx____xxx_x(ContentWidget, _x__xxx_xx_xxxxxx__xxx_._x___x_x__xx_x_x___x_x_x(attribute), null, new Xwt.Point(args.____x_x__xxx_x__xx_____x, args._xxx__xxxx__xxxx_x___xx_));

				dialog._xxx_x_xxx__xx_xxxxx___x += (dialogSender, dialogArgs) =>
				{
					_x__xxx_xx_xxxxxx__xxx_.__xxxxxx_xxxx_x_x__xx___(attribute, dialog._xx____x_x__xxx__xx___);
					ReloadCurrentStyle();
				};

				dialog.Show();
			};

			popup.Items.Add(misc);

			misc = new MenuItem(
			____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("gCPTP!c\u001A4\u0016\u000C\u0003#\u0016àáö´öÍÆÑÕ°", "\n\\\u009B!-"), 0, false)
			);
			misc.SubMenu = new _____x_______xxx_xx___x_();
			popup.Items.Add(misc);

			// Nine weights, 100 through 900 in steps of 100.
			MenuItemCollection weightItems = misc.SubMenu.Items;
			for (int i = 100; i <= 900; i += 100)
			{
				// Copied into a local because the for variable i is shared by every iteration.
				// Without the copy, each click handler would read the value i holds after the
				// loop, 1000.
				int weight = i;
				CheckBoxMenuItem weightItem = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(weight.ToString(), false);
				weightItem.Clicked += (itemSender, itemArgs) => {
					_x__xxx_xx_xxxxxx__xxx_._____xxx____xxxxx____(attribute, weight);
					ReloadCurrentStyle();
				};
				// Checked when the style's weight for this attribute equals this entry.
				weightItem.Checked = _x__xxx_xx_xxxxxx__xxx_.__xxx_x_x___x_xxxxx(attribute) == weight;
				weightItems.Add(weightItem);
			}
			// Called on each submenu once its items are added.
			____x_xxxx_x____xx_x._xx___x_xx____x_xxx_x_x_(misc.SubMenu);

			// Color, spacing and the two flag options exist only for attributes 2 through 7; the
			// fallback value 1 gets none of them.
			if (attribute >= (Ixlerio.__x_xxxx_xx__x)2 && attribute <= (Ixlerio.__x_xxxx_xx__x)7)
			{
				misc = new MenuItem(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ÆàñûñÂ\u0082ýÕµ\u00AD¼\u0082µ\u0081\u0086\u0097×Bgcyo", ""), 0, false));
				misc.SubMenu = new _____x_______xxx_xx___x_();
				popup.Items.Add(misc);

				MenuItemCollection colorItems = misc.SubMenu.Items;

				CheckBoxMenuItem defaultColorItem = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble(";ïìøôÅ\u0087þØÊ\u00A0¿\u0087²\u0084\u0085\u008AØ¹`jroM\\lYQ+9", "êTÍr\u00164n\u0098 í¤åxæ"), 0, false), false);
				// Choosing default writes a null color, which the check below reads back as having
				// no value.
				defaultColorItem.Clicked += (itemSender, itemArgs) => {
					_x__xxx_xx_xxxxxx__xxx_.___xxx___x__x__xxx_x_xxx(attribute, (SkiaSharp.SKColor?)null);
					ReloadCurrentStyle();
				};
				// Exactly one of the two entries is checked: default when the attribute has no
				// color, custom otherwise.
				bool isDefaultColor = !_x__xxx_xx_xxxxxx__xxx_.__x______x____x_______xx(attribute).HasValue;
				defaultColorItem.Checked = isDefaultColor;
				colorItems.Add(defaultColorItem);

				CheckBoxMenuItem customColorItem = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", ""), 0, false), false);
				customColorItem.Clicked += (itemSender, itemArgs) => { ShowColorChooser(attribute); };
				customColorItem.Checked = !isDefaultColor;
				colorItems.Add(customColorItem);

				____x_xxxx_x____xx_x._xx___x_xx____x_xxx_x_x_(misc.SubMenu);

				misc = new MenuItem(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", ""), 0, false));
				string defaultLabel = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "\u0006\ruDò\u0018±LÎÃËB"), 0, false);
				misc.SubMenu = new _____x_______xxx_xx___x_();
				popup.Items.Add(misc);

				MenuItemCollection spacingItems = misc.SubMenu.Items;
				// Steps are hundredths, so -6 becomes -0.06 and 14 becomes 0.14. Only step 0 gets
				// the default label appended to its text.
				foreach (int step in new int[] { -6, -4, -2, -1, 0, 1, 2, 4, 6, 8, 10, 12, 14 })
				{
					float value = step / 100f;
					string suffix = step == 0 ? Unscramble("fe", "") + defaultLabel + Unscramble("-", "éÈWùUL\u0011") : "";
					CheckBoxMenuItem spacingItem = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(step.ToString() + Unscramble("\u0005", "³=ÃkOU9'") + suffix, false);
					spacingItem.Clicked += (itemSender, itemArgs) => {
						_x__xxx_xx_xxxxxx__xxx_._xxx_x_____x__xxx___x__x(attribute, value);
						ReloadCurrentStyle();
					};
					// Checked by exact float equality, so a stored value that is not one of these
					// thirteen floats leaves every entry unchecked.
					spacingItem.Checked = _x__xxx_xx_xxxxxx__xxx_.___xxx__xx___xxx_x___x(attribute) == value;
					spacingItems.Add(spacingItem);
				}

				____x_xxxx_x____xx_x._xx___x_xx____x_xxx_x_x_(misc.SubMenu);

				CheckBoxMenuItem firstOption = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("z,-?5\u0006F!\u0019\táøÆñÅÊË\u009Bõ·«½±¼", "wÔd\u008DÎÙsTDé2"), 0, false), false);
				firstOption.Checked = _x__xxx_xx_xxxxxx__xxx_._x_x_xx_xx__x_______xxx(attribute);
				// Each click flips the stored flag for this attribute, reading its current value
				// at click time; the second option below works the same way.
				firstOption.Clicked += (itemSender, itemArgs) => {
					_x__xxx_xx_xxxxxx__xxx_.___x__xxx_x_xxx___x_x__(attribute, !_x__xxx_xx_xxxxxx__xxx_._x_x_xx_xx__x_______xxx(attribute));
					ReloadCurrentStyle();
				};
				popup.Items.Add(firstOption);

				CheckBoxMenuItem secondOption = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\"\u0004\u0015\u0017íî¾ÙñÑÉÀî©\u00AD¢³ó¥\u0087\u009Eº`x|", "~®Âv¦ùÛfÄO"), 0, false), false);
				secondOption.Checked = _x__xxx_xx_xxxxxx__xxx_.____x_xxxxx___xx_x____x_(attribute);
				secondOption.Clicked += (itemSender, itemArgs) => {
					_x__xxx_xx_xxxxxx__xxx_._x_x__x__xx__xx_xx_x_xx(attribute, !_x__xxx_xx_xxxxxx__xxx_.____x_xxxxx___xx_x____x_(attribute));
					ReloadCurrentStyle();
				};
				popup.Items.Add(secondOption);
			}

			// Size and bold/italic options are offered for every attribute except the fallback 1.
			if (attribute != (Ixlerio.__x_xxxx_xx__x)1)
			{
				popup.Items.Add(_xx_xxxx_x_xxxxxxx___x._xx__x____xxxxxxx__xx_x());

				// Three size entries follow, Normal, XXLarge and XXXLarge. Each writes its size
				// and is checked when the stored size equals it.
				CheckBoxMenuItem mmr = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\u008C¦·±\u008B\u008CÜ·n|jeILN_\\n\u000B+3()\u001F\u0002\u000C\u0016àô", "smpwÚ\u000B^"), 0, false), false);
				mmr.Clicked += (itemSender, itemArgs) => {
						_x__xxx_xx_xxxxxx__xxx_.___xxx____xxxxxx_______(attribute, Ixlerio._xx_x_xxx___xx____xxxxxx.Normal);
						ReloadCurrentStyle();
					};
				mmr.Checked =
					_x__xxx_xx_xxxxxx__xxx_._x____xxxxx___xx_xxx_xx_(attribute) == Ixlerio._xx_x_xxx___xx____xxxxxx.Normal;
				popup.Items.Add(mmr);

				mmr = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "S\u0016\u0016ÒmÐY)ýý"), 0, false), false);
				mmr.Clicked += (itemSender, itemArgs) => {
						_x__xxx_xx_xxxxxx__xxx_.___xxx____xxxxxx_______(attribute, Ixlerio._xx_x_xxx___xx____xxxxxx.XXLarge);
						ReloadCurrentStyle();
					};
				mmr.Checked =
					_x__xxx_xx_xxxxxx__xxx_._x____xxxxx___xx_xxx_xx_(attribute) == Ixlerio._xx_x_xxx___xx____xxxxxx.XXLarge;
				popup.Items.Add(mmr);

				mmr = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ÅáîúòÃ\u0085üÖ´¢½\u0081´\u0086\u0087\u0094ÖRni}hi_BLV 4", "À\u0003%\u0098äI>µ"), 0, false), false);
				mmr.Clicked += (itemSender, itemArgs) => {
						_x__xxx_xx_xxxxxx__xxx_.___xxx____xxxxxx_______(attribute, Ixlerio._xx_x_xxx___xx____xxxxxx.XXXLarge);
						ReloadCurrentStyle();
					};
				mmr.Checked =
					_x__xxx_xx_xxxxxx__xxx_._x____xxxxx___xx_xxx_xx_(attribute) == Ixlerio._xx_x_xxx___xx____xxxxxx.XXXLarge;
				popup.Items.Add(mmr);

				popup.Items.Add(_xx_xxxx_x_xxxxxxx___x._xx__x____xxxxxxx__xx_x());

				mmr = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("VpAKAR\u0012\r%%=,2\u0005\u0011\u0016ç§ÜþðÀíÑÕ·\u00AD", "UîóÙnjC"), 0, false), false);
				// Toggles only the bold part: Normal and Bold swap, Italic and BoldItalic swap, so
				// the italic part is kept. Any other value is written back unchanged.
				mmr.Clicked += (itemSender, itemArgs) => {
						Ixlerio._xxx___x_xxxxxxxxx_____ val = _x__xxx_xx_xxxxxx__xxx_._xx___x__x_x__x_xx_x_(attribute);
						if (val == Ixlerio._xxx___x_xxxxxxxxx_____.BoldItalic)
						{
							val = Ixlerio._xxx___x_xxxxxxxxx_____.Italic;
						}
						else if (val == Ixlerio._xxx___x_xxxxxxxxx_____.Normal)
						{
							val = Ixlerio._xxx___x_xxxxxxxxx_____.Bold;
						}
						else if (val == Ixlerio._xxx___x_xxxxxxxxx_____.Bold)
						{
							val = Ixlerio._xxx___x_xxxxxxxxx_____.Normal;
						}
						else if (val == Ixlerio._xxx___x_xxxxxxxxx_____.Italic)
						{
							val = Ixlerio._xxx___x_xxxxxxxxx_____.BoldItalic;
						}

						_x__xxx_xx_xxxxxx__xxx_.____x__x___xxx___x__x_x(attribute, val);
						ReloadCurrentStyle();
					};
				// Checked when bold is part of the stored value.
				mmr.Checked =
					_x__xxx_xx_xxxxxx__xxx_._xx___x__x_x__x_xx_x_(attribute) ==
					Ixlerio._xxx___x_xxxxxxxxx_____.Bold ||
					_x__xxx_xx_xxxxxx__xxx_._xx___x__x_x__x_xx_x_(attribute) ==
					Ixlerio._xxx___x_xxxxxxxxx_____.BoldItalic;
				popup.Items.Add(mmr);

				mmr = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("=éæâúû\u008DäÞÌÚµ\u0099¼¾\u008F\u008CÞ»\u0097hhV~NFG", "\u008Ca\u0090úy*Qà"), 0, false), false);
				// Same pattern for the italic part: Normal and Italic swap, Bold and BoldItalic
				// swap.
				mmr.Clicked += (itemSender, itemArgs) => {
						Ixlerio._xxx___x_xxxxxxxxx_____ val = _x__xxx_xx_xxxxxx__xxx_._xx___x__x_x__x_xx_x_(attribute);
						if (val == Ixlerio._xxx___x_xxxxxxxxx_____.BoldItalic)
						{
							val = Ixlerio._xxx___x_xxxxxxxxx_____.Bold;
						}
						else if (val == Ixlerio._xxx___x_xxxxxxxxx_____.Normal)
						{
							val = Ixlerio._xxx___x_xxxxxxxxx_____.Italic;
						}
						else if (val == Ixlerio._xxx___x_xxxxxxxxx_____.Bold)
						{
							val = Ixlerio._xxx___x_xxxxxxxxx_____.BoldItalic;
						}
						else if (val == Ixlerio._xxx___x_xxxxxxxxx_____.Italic)
						{
							val = Ixlerio._xxx___x_xxxxxxxxx_____.Normal;
						}

						_x__xxx_xx_xxxxxx__xxx_.____x__x___xxx___x__x_x(attribute, val);
						ReloadCurrentStyle();
					};
				mmr.Checked =
					_x__xxx_xx_xxxxxx__xxx_._xx___x__x_x__x_xx_x_(attribute) ==
					Ixlerio._xxx___x_xxxxxxxxx_____.Italic ||
					_x__xxx_xx_xxxxxx__xxx_._xx___x__x_x__x_xx_x_(attribute) ==
					Ixlerio._xxx___x_xxxxxxxxx_____.BoldItalic;
				popup.Items.Add(mmr);

			}

			// On Windows the window is kept open and further menus are blocked until this popup
			// closes. The stamp is pushed to DateTime.MaxValue now and replaced by the close time
			// in Closed.
			if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo
				.IsWindows)
			{
				menuOpen = true;
				popup.Closed += (menuSender, menuArgs) => {
					menuClosedTime = DateTime.UtcNow;
					menuOpen = false;
				};
				menuClosedTime = DateTime.MaxValue;
			}

			// Shown relative to the window content.
			popup.Popup(Content);
		}

		/// <summary>
		/// Builds an opaque color that drops the input's alpha: alpha 255 with the input's red,
		/// green and blue. For example, (10, 20, 30) with alpha 0 becomes alpha 255 with (10, 20,
		/// 30).
		/// </summary>
		private static WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___ ToPickerColor(SkiaSharp.SKColor color) {
			return WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___.__x__x_x__x_______xx__x(255, (int) color.Red, (int) color.Green, (int) color.Blue);
		}

		/// <summary>
		/// Opens the color chooser.
		/// </summary>
		/// <param name="attribute">The attribute to change.</param>
		private void ShowColorChooser(Ixlerio.__x_xxxx_xx__x attribute) {
			// Disposes the previous picker so only one is open at a time.
			if (colorPicker != null)
			{
				colorPicker.Dispose();
			}

			// Starts from the attribute's own color when it has one, otherwise from the style
			// color the Foreground row edits; that color is also passed as the picker's default.
			SkiaSharp.SKColor? colorNullable =
			  _x__xxx_xx_xxxxxx__xxx_.__x______x____x_______xx(attribute);
			WelreLio._x_x__xx__x_x_x__xxxx_xx.___x__xx_xxxx___x_xx___? initialColor = ToPickerColor(_x__xxx_xx_xxxxxx__xxx_._x_x__x___xx____xxx_xx_x);
			if (colorNullable != null)
			{
				initialColor = ToPickerColor(colorNullable.Value);
			}

			WelreLio
			._x_x__xx__x_x_x__xxxx_xx
			.___x__xx_xxxx___x_xx___
			defaultColor = ToPickerColor(_x__xxx_xx_xxxxxx__xxx_._x_x__x___xx____xxx_xx_x);

			// Anchored to the preview widget rather than to a color button.
			colorPicker = new _x_xx_xx_x__xxxxxxxx_(
				ContentWidget,
				initialColor,
				defaultColor,
				false,
				0,
				-8);

			// A picked color is converted and stored for this attribute only. If the picker
			// reports no color, the attribute is left as it was.
			colorPicker.__x_xx______x_x_xxx__x__ += () => {
				if (colorPicker._xx_x____xx_x_xxxxx_xxxx != null)
				{
					_x__xxx_xx_xxxxxx__xxx_.___xxx___x__x__xxx_x_xxx(attribute,
					_x_x_x___x__x_xx__xx__x._xx__x_x____xxx__xxxx__x(colorPicker._xx_x____xx_x_xxxxx_xxxx.Value));

					ReloadCurrentStyle();
				}
			};

			colorPicker.Show();
		}

		/// <summary>
		/// Loads the current style into the UI.
		/// </summary>
		private void ReloadCurrentStyle()
		{
			// Preview first, then the list. The list rebuild may rename the held style and
			// reselect its row.
			wrapperView._xx_x__xx_xx_x__x__x__xx
				._____xx__xx_x__x___x_xx_(_x__xxx_xx_xxxxxx__xxx_, false);
			LoadStyleList();
		}

		/// <summary>
		/// Copies the current style to the clipboard as text.
		/// </summary>
		public void __x___x_x__x_x___xx_xxxx()
		{
			// Places the serialized held style on the clipboard as text, the same text the
			// clipboard parse method reads back.
			Clipboard.SetText(_xx__x_xx_x__x__x__xx_x());
		}

		/// <summary>
		/// Gets a valid <see cref="Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x"/> from the clipboard.
		/// </summary>
		/// <returns>The style, or null if the clipboard holds none.</returns>
		public Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x? ___x____xx_x_x____x_xxx_()
		{
			// Returns null when the clipboard has no text. Text that fails to parse is logged as a
			// warning with the exception and the text, and also yields null.
			if (Clipboard.ContainsText())
			{
				string format = Clipboard.GetText();
				Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x? temporary = null;
				try
				{
					temporary = Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x._xxxx__x__x__xxx_x__xx__(format);
				}
				catch (Exception ex)
				{
					____xx_x__xxx___xxxxx_.Warn(__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("AjpDAQVb91%-\u000C\u0002\u0014ZâäææÿËÊÀÝà³«\u00AD¨é", "½ËY.zl\u008FÌI\u009D1") + $"{ex}" + Unscramble("jJCXv", "B\u0087TBí\u00170¦ð") + format));
				}

				return temporary;
			}

			return null;
		}

		/// <summary>
		/// Pastes a style from the clipboard into the current style.
		/// </summary>
		public void _xx_x_x____x_x_xx_xx____()
		{
			Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x? pasted =
				___x____xx_x_x____x_xxx_();

			if (pasted != null)
			{
				// Merges into the held style through its own method instead of replacing it,
				// unlike the paste-and-load method below.
				_x__xxx_xx_xxxxxx__xxx_._xxx___x_x__xx_xx_x(pasted);
				ReloadCurrentStyle();
			}
		}

		/// <summary>
		/// Paste and load from clipboard an style
		/// </summary>
		public void ___x___xxxxx_xxxxxxxx__()
		{
			Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x? pasted =
				___x____xx_x_x____x_xxx_();

			if (pasted != null)
			{
				// Replaces the held style with the parsed value.
				_x__xxx_xx_xxxxxx__xxx_ = pasted;
				ReloadCurrentStyle();
			}
		}

		/// <summary>
		/// Serializes the current style.
		/// </summary>
		public string _xx__x_xx_x__x__x__xx_x()
		{
			// Returns the held style's own serialization, the same text the clipboard copy uses.
			return _x__xxx_xx_xxxxxx__xxx_.___________x____x__x__xx();
		}

		/// <summary>
		/// Import from Json string
		/// </summary>
		public void _x_xx____xx_xx_x_xx___(string json)
		{
			Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x? tmp = null;
			try
			{
				// On a parse error, two localized texts go to the shared instance, the error is
				// logged with the exception and the json, and the held style is left unchanged.
				tmp = Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x._xxxx__x__x__xxx_x__xx__(json);
			}
			catch (Exception ex)
			{
				_xx_x_x_xxxx_x__x_x__xx._xx_xx_x_xxx_x__x_xx__x(
					____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\u008C¦·±\u008B\u008CÜ·n|jeILN_\\n\u000E#%3\u0011\u001E!\u0019\rõèÄéÍËÜÒÓ", "|Ê?BZ\u0086\u0089."), 0, false),
					____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ÜöÇÁÛÜì\u0087¿£»\u0096¸\u009B\u009Fol>^sUCAN\u0011)=%84\u0019\u001D\u001Bìâã", "#3¡\u00A0\u001F\u0093 "), 1, false));

				____xx_x__xxx___xxxxx_.____x____x__xx___xx_x_x_(
					__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("", "¬ß\u008E/\r²±FÝ\u009BE±") + $"{ex}" + Unscramble("", "$'B\u0011Ðý$4") + json));
			}

			if (tmp != null)
			{
				// On success the held style becomes a style parsed again from the same json, and
				// the preview and list reload.
				_x__xxx_xx_xxxxxx__xxx_ = Ixlerio._x_xxx__xxx___x_x._x__xx______x_xx_x_xx_x._xxxx__x__x__xxx_x__xx__(json);

				ReloadCurrentStyle();
			}
		}

		#region Static Helpers

		/// <summary>
		/// Logger shared by all instances and used by the clipboard parsing path.
		/// </summary>
		protected static readonly __xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger ____xx_x__xxx___xxxxx_ = __xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(Unscramble("", ""));

		#endregion

		/// <summary>
		/// Selects the label, the button field and the style color for each color row. The code
		/// switches on the names only, so the numeric values do not affect which row does what.
		/// </summary>
		private enum ColorSetting : int
		{
			Background = 0,
			Foreground = 1,
			FontBackground = 2,
			FontForeground = 3,
			LinkForeground = 4,
			FrameLinkForeground = 5,
		}
	}

}
