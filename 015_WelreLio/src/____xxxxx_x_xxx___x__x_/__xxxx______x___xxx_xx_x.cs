/*
 * Builds and runs a small popup for editing one link of a brain view: its label, colour,
 * thickness, direction, one-way flag and link type. The constructor lays out the controls, wires
 * their events and then loads the link's values into them. Colour, thickness, direction and type
 * edits are written to the link object and pushed to the brain as soon as they are made; the label
 * is saved only when the popup finishes without being cancelled. A static link-change event keeps
 * the popup in step with outside edits until Finish unsubscribes it. A nested instance opened with
 * editingType set edits the chosen link type and disposes its parent when it finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____xxxxx_x_xxx___x__x_ {
	using BrainView = WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x;
	using LinkItem = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx;
	using EntityItem = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__;
	using ArgbValue = WelreLio._xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx;
	using Texts = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__;
	using PlatformInfo = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x;
	using Logging = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
	using LinkTypeList = WelreLio.__xxx_xxxxx_xxxx__xxx_._x_x_x_xx_xx_x<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx, System.Guid>;
	using LinkTypeSource = WelreLio.__xxx_xxxxx_xxxx__xxx_._x_xx__x__x____x_xx__x<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx>;
	using LinkRegistry = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__xx_x_x__xxxx_xx_x____<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx>;

	/// <summary>
	/// Popup that edits either a link (editingType false) or a link type (editingType true, opened
	/// from another instance of this class).
	/// </summary>
	public class __xxxx______x___xxx_xx_x : __xxx_x___x_xx____x_x_x
	{
		private BrainView brain;
		private LinkItem link;
		/// <summary>
		/// True when this instance edits a link type. The type row is then hidden, type loading is
		/// skipped and all controls stay editable.
		/// </summary>
		private bool editingType;
		/// <summary>
		/// The popup that opened this one for type editing; Finish disposes it, and OnLinksChanged
		/// refreshes it.
		/// </summary>
		private __xxxx______x___xxx_xx_x parentPopup;
		private Action onClosed;
		private ___xxxxxxx___xx_xx_____ colorPicker;
		/// <summary>
		/// Fallback colour taken from the brain settings. OpenColorPicker may overwrite it with the
		/// type colour, after which that colour stays the fallback.
		/// </summary>
		private ArgbValue defaultColor;
		private __x___xx_xx____xxxxxxxx colorButton;
		private TextEntry labelEntry;
		private _xx___x__xxx_______x__ menuButton;
		private Button thicknessButton;
		private Button typeButton;
		private CheckBox oneWayCheckBox;
		private Menu openMenu;
		/// <summary>
		/// Which arrow the direction button currently shows; ApplyDirection turns it into the
		/// link's direction value.
		/// </summary>
		private DirectionState directionState;
		private const double DialogWidth = 373;
		private const double DialogHeight = 115;
		private LinkItem linkType;
		private __xxxx______x___xxx_xx_x typePopup;
		private LinkTypeList linkTypes;
		private _____x_xxx_x__xxxxxx_xxx typeChooser;
		/// <summary>
		/// Set while a menu opened from menuButton is showing, on the platform where its Closed
		/// event is tracked. While set, the overridden boolean property returns false.
		/// </summary>
		private bool menuOpen;
		/// <summary>
		/// Guards Finish, which runs from both the close override and the Disposed handler, so its
		/// steps happen only once.
		/// </summary>
		private bool closed;
		/// <summary>
		/// Fixed list of thickness choices. Index 0 is the default entry with thickness -1, and
		/// OnThicknessChosen indexes into this list by the chooser's result.
		/// </summary>
		private List<_x__x__xx_xx_x__xxxx_x_x> thicknessItems;
		private _x___xxxxx__x_xxx_xxx_x thicknessChooser;

		/// <summary>
		/// Square 24-unit icon button whose tooltip is looked up through Texts.
		/// </summary>
		private static _xx___x__xxx_______x__ CreateIconButton (string icon, string tooltip) { return new _xx___x__xxx_______x__ (icon, (string) null) { TooltipText = Texts.GetText(tooltip, 0, false), WidthRequest = 24, HeightRequest = 24 }; }
		/// <summary>
		/// Paints the colour button: the link colour is filled, then outlined with a fixed colour.
		/// </summary>
		private void DrawColorSwatch (Context context, Rectangle dirtyRect, Rectangle bounds) {
			// Inflating by -0.5 moves the path half a unit inward on each side so an outline
			// centred on it is not cut off at the bounds. FillPreserve keeps the path so Stroke
			// can draw the border on the same rectangle.
			var swatch = bounds.Inflate (-0.5, -0.5); context.Rectangle (swatch); context.SetColor (LinkColor); context.FillPreserve (); context.SetColor (___xxxxxx____x_x__xx_xxx.___xxxxx_x_x___xx_xxxx__); context.Stroke ();
		}
		/// <summary>
		/// XORs each character with a value derived from the key. The seed is the sum of the key's
		/// first four characters truncated to a char. Character i is XORed with (seed + i*7) % 255,
		/// so only its low byte changes. For example, with a seed of 300, index 2 uses (300 + 14) %
		/// 255 = 59. Applying it twice with the same key gives back the input.
		/// </summary>
		private static string DecodeString(string data, string key) { var seed = (char)(key[0] + key[1] + key[2] + key[3]); var chars = data.ToCharArray(); for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255)); return new string(chars);
		}
		private _xx___x__xxx_______x__ directionButton = CreateIconButton(DecodeString("n)-\r$<\r\u0005\\=åôåáóÓ\u0084øÕÞ¡¨§õ\u00A0\u009C\u0084\u0083\u0091h~:wKG[rO0-?t\u0011\u0006\u0008", "Ûu«A§\n]ùÓýÉæ%"), DecodeString("", "Ë}\u0084¾.µ>Z(ö"));
		private _xx___x__xxx_______x__ settingsButton = CreateIconButton(DecodeString("OJLrE_,\"}\u001E\u0004\u001B\u0004\u0002\u0012ô¥ÛôÁÀËÆ\u0092\u0081¿¥¬°\u0088\u009EÚ³jyewm_\u0003DU%", "N\u0003h_<n¤À\u008D¼ØA"), DecodeString("°\u0092bf~\u007F1rE[N%!$\u0007,\n\u001C\u0016\u0008õáêå³ìÂÁÍ¯µ·", "ùV»è»Áª\u0008\u0019"));
		/// <summary>
		/// Control spacing is 6 on the platform the flag selects and 3 otherwise.
		/// </summary>
		private double spacing = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 6 : 3;
		private string noTypeText = Texts.GetText(DecodeString("á=`|õR¼®þ", "à?L|ãT¢$î"), 0, false);
		/// <summary>
		/// Label text as last loaded from the link. The refresh method reloads the name only while
		/// the entry still equals it, so text the user has typed is not overwritten by outside
		/// changes.
		/// </summary>
		private string lastName = "";
		private _xx___x__xxx_______x__ typeSettingsButton = CreateIconButton(DecodeString("ýØÒü·\u00ADº´Ï¬\u008A\u0085\u0096qcc4hENQX7e\u0010,\u0014\u0013\u0001\u001B\u000F\u00ADÏõñë\u0088ÝÚÜ", "ÁÊÔÞÛÙÍ×°¼ÂÊÒÑßÀ¾\u0099Õà\u0099à¿\u008EÝ¾Õ¾ÑÚÀÀÖ¼ÑÌÜÇÌ¾ÆÞù÷÷~"), DecodeString(")\u001D\u001Aîæ÷¹ÒÌÂØê³§¿³¯\u0090\u0082\u0097\u008A/Mk\u007FipRB\\", "\u00172`Ã!É"));
		private string defaultThicknessText = Texts.GetText(DecodeString("Hz{MGH\u0018q-%9\t\u0012\u0008\u001E\u0010\u000E÷ãôë±âÈÒÚ·¥¤", "úÿÿÜ"), 0, false);
		/// <summary>
		/// Layout boxes and the label entry collected by BuildLayout. OnShown hands each of them to
		/// the window manager.
		/// </summary>
		private List<Widget> containers = new List<Widget>();

		public __xxxx______x___xxx_xx_x(
			Widget owner,
			BrainView brain,
			Action onClosed,
			LinkItem link = null,
			bool editingType = false,
			__xxxx______x___xxx_xx_x parentPopup = null
		): base(owner) {

			// The order of the calls below matters: BuildLayout creates the controls, HookEvents
			// needs them to exist, and the refresh fills them from the link.
			this.brain = brain;
			this.onClosed = onClosed;
			// With no link given, the popup edits a link taken from the brain.
			this.link = link ?? brain.__x__xx___x___x__x__x_._xxxx__xxx_xxx__x_x_x__;
			this.editingType = editingType;
			this.parentPopup = parentPopup;
			var settings = brain.__xx_xxxx__xxxxxxxx___._x_xx__xx___xxxxx__x___x;
			defaultColor = settings._xxxx___xxx_xxx_x___xx_x._xx_xxx_x_xxx_x__xxxx__x;
			BuildLayout();
			HookEvents();
			___x__x_xx_x___x__xx_x__();
			// Static event subscription. It holds this popup alive until Finish removes the
			// handler.
			WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_x_x_xxxxxxxx_x_._xxx___x__x___x_____x__x += OnLinksChanged;
			Disposed += OnDisposed;
		}

		protected override bool _xx_x_xx__xx____xx_xxxxx { get { return true; } }

		/// <summary>
		/// Builds three rows inside a vertical box: the label entry with the colour button, then
		/// thickness, direction and one-way, then the menu, settings and type controls.
		/// </summary>
		private void BuildLayout () {
			var root = new VBox();

			containers.Add (root);

			var margin = 10.0;

			root.Spacing = 5;

			var topRow = new HBox();
			topRow.MarginTop = margin;
			topRow.MarginLeft = margin;
			topRow.MarginBottom = 5;
			topRow.Spacing = spacing;

			root.PackStart (topRow);
			containers.Add (topRow);

			var labelColumn = new VBox();
			labelColumn.Spacing = margin;

			topRow.PackStart (labelColumn, true);
			containers.Add (labelColumn);

			labelEntry = new _______x____x__xx_xx_xx ();
			// When the entered text contains the decoded character, the whole text is replaced
			// with the result of a helper applied to it.
			labelEntry.Changed += delegate(object sender, EventArgs e) {
				if ( labelEntry.Text.Contains (DecodeString("ì", "åúäÅæã")) )
					labelEntry.Text = _xxx_xx____xx_xxx_xxxx_._x_xxx_xx__xxx_x__xx__x_ ( labelEntry.Text );
			};
			labelEntry.PlaceholderText = Texts.GetText(DecodeString("æÎâÍ\u009EÙïçûâ\u0093ñÛÜæÏðÃ·åïîÿûÿ»ýòôëíÐ", "ÊÂÎÇ÷ÍºÍÔÖÛÕÉïòñ"), 0, false);

			labelColumn.PackStart (labelEntry);
			containers.Add (labelEntry);

			colorButton = new __x___xx_xx____xxxxxxxx (DrawColorSwatch);
			colorButton.WidthRequest = 20;
			colorButton.MarginRight = margin;

			topRow.PackStart (colorButton);

			var optionsRow = new HBox();
			optionsRow.MarginLeft = margin;
			optionsRow.Spacing = spacing;
			// One platform gets extra top margin on the lower rows.
			if ( PlatformInfo.______x__x_xx_x_x______ )
				optionsRow.MarginTop = 5;

			root.PackStart (optionsRow);
			containers.Add (optionsRow);

			thicknessButton = new ___xxx___x___xx__xxxxx__ (defaultThicknessText);
			thicknessButton.MarginLeft = ButtonMarginLeft;
			thicknessButton.WidthRequest = ButtonWidth;

			optionsRow.PackStart (thicknessButton);

			directionButton.VerticalPlacement = WidgetPlacement.Center;
			optionsRow.PackStart (directionButton);

			oneWayCheckBox = new _xx__x_x__xxxxx_x_xx_x_ ();
			oneWayCheckBox.Label = Texts.GetText(DecodeString("\u00173\0\u0004\0\u0011SÈâüòðÕÁÅÙ±¾¸½¬È¢\u009A\u009ETkh", "646fEAS~|ph|EKH\u001B«µ"), 0, false);
			oneWayCheckBox.VerticalPlacement = WidgetPlacement.Center;
			optionsRow.PackStart (oneWayCheckBox);

			var typeRow = new HBox();
			typeRow.MarginLeft = margin;
			typeRow.Spacing = 0;
			if ( PlatformInfo.______x__x_xx_x_x______ )
				typeRow.MarginTop = 10;
			root.PackStart (typeRow);
			containers.Add (typeRow);

			menuButton = CreateIconButton (
				DecodeString("¦\u0091dJ}wtJ\u0005v\\3,::,M#\u001C\u0019\u0018ãþºÙ×ÝÄØÐ¶â\u0092¹\u0095\u0081\u0080\u0098Óubt", "Õ\u000B7Ú\u0080f\u008Cå"),
				DecodeString("\u0082¤µ·\u008D\u008EÞ£\u0096ixssVyBXN >'3\u0004\u001BA7\u001Eðâý÷Ó", "é¦ßVÀ\u0084\u0084")
			);
			menuButton.__x_xxxx_x_____xx_x_xx = true;
			if ( PlatformInfo._xxxx__xx______x_xx_xxx_ ) {
				menuButton.MarginTop = 4;
				menuButton.MarginBottom = 7;
				settingsButton.MarginTop = 4;
				settingsButton.MarginBottom = 7;
			}
			typeRow.PackStart (menuButton);
			typeRow.PackStart (settingsButton);

			typeButton = new ___xxx___x___xx__xxxxx__ (noTypeText);
			typeButton.MarginLeft = ButtonMarginLeft;
			typeButton.WidthRequest = ButtonWidth;
			typeRow.PackStart (typeButton);

			typeRow.PackStart (typeSettingsButton);
			typeSettingsButton.Sensitive = false;

			// When the static flag is false, the type controls are hidden and a text label plus an
			// image button are added in their place. Clicking that button calls a static method
			// with null and false.
			if ( !___x__x___xxx__xxxx_____._x__x_xxxx__xxx_xx_x_x_ ) {
				typeButton.Visible = false;
				typeSettingsButton.Visible = false;

				typeRow.PackStart (new __xx____x_x_xxx____x_xxx (
					Texts.GetText (
						DecodeString("ÝÐÌÕòÚ¬¸ºµ\u008FÆ£\u009F\u0093nXjjD[fXm6$", "l\u00069ï¿\t"), 0, false
					)
				) { MarginBottom = 6, MarginRight = 5 });

				var upgradeButton = new _xx_x__xx_x__x_xxxxx__ (___x__x___xxx__xxxx_____.Images.__x_____x___xx_xxxx___ (DecodeString(":\u001D\u0019Áøðññ\u0088éÑÈ©½¿§ð¬\u0081\u0092\u009Dgz>GlJ\u0002CT&", "ÝhÌ[\r|u\u0018äÇ\u0088ö")), ButtonStyle.Flat
				) { MarginBottom = 4 };

				upgradeButton.__________xx_____x_x__ += delegate (object sender, EventArgs e) {
					___x__x___xxx__xxxx_____.__xxx__________xxx__ ( null, false );
				};

				typeRow.PackStart (upgradeButton);
			}

			// A popup that edits a type itself offers no type choice.
			if ( editingType ) {
				typeButton.Visible = false;
				typeSettingsButton.Visible = false;
			}

			Content = root;
			Width = DialogWidth;
			Height = DialogHeight;

			// Runs last so the thickness button exists and LinkColor can use the fields set so
			// far.
			SetupThickness();
		}

		/// <summary>
		/// Wires every control. Colour, direction, thickness and type handlers write to the link
		/// and the brain straight away.
		/// </summary>
		private void HookEvents () {
			Shown += OnShown;

			colorButton.ButtonReleased += delegate {
				OpenColorPicker ();
			};

			// Ticking one-way while no direction is set first cycles to Forward, so a one-way link
			// always has an arrow. ApplyDirection then writes the checkbox state.
			oneWayCheckBox.Clicked += delegate {
				if ( directionState == DirectionState.None )
					CycleDirection();
				ApplyDirection();
			};
			directionButton.__________xx_____x_x__ += delegate {
				CycleDirection();
			};
			// The type-editing popup and the link popup use different menus. On one platform, the
			// button is held in its pressed state and menuOpen stays set until the menu's Closed
			// event. openMenu is kept so OnDisposed can dispose it.
			menuButton.__________xx_____x_x__ += delegate {
				Menu menu;
				if ( editingType )
					menu = __x_x____xx_x_x_____x._xxx__x__x__xxxxxx_x__x ( menuButton );
				else
					menu = __x_x____xx_x_x_____x.____x_x__x_x_x___x__x_x ( menuButton );
				if ( PlatformInfo.______x__x_xx_x_x______ ) {
					menuButton._x___xxx___x_x__xx__x_ = true;
					menuOpen = true;
					menu.Closed += delegate {
						menuButton._x___xxx___x_x__xx__x_ = false;
						menuOpen = false;
					};
				}
				openMenu = menu;
			};
			settingsButton.__________xx_____x_x__ += delegate {
				__x_x____xx_x_x_____x.__x_____xx_x_x_x_xxx_x_<____x__xxx__x_x__x__._x_xxx__x__x__xx_x____x_> ().___x_x__x_____x__xxx__x_ ( new _xxxx_xx_xx_xx___x_x ( _xx_x__x___x_x_______x_._xxxxx_xxxxx_x___xx_x ) );
			};

			typeButton.Clicked +=
				(object sender, EventArgs e) => {
					// A second click is ignored while the current chooser reports its flag as set.
					if ( typeChooser != null && typeChooser._x_x____x__xxx_x___x__ ) return;
					typeChooser = new _____x_xxx_x__xxxxxx_xxx(
						Content,
						_xxx___x_x____x___xxx_._xxxxxxx____x_xx_xx___x(
							typeButton
						),
						typeButton.ParentWindow,
						brain,
						((LinkTypeSource) linkTypes).___x__xxxxx_xxxxx_x_x,
						linkType,
						LinkColor,
						typeButton.Label,
						true
					);
					// The handler reads the typeChooser field rather than the sender, so it acts
					// on the chooser stored last.
					typeChooser._x_xx__xxxxx_xx___x__xx +=
						(object chooser, _xx__x_x__xxx_xxx___x__ args) =>
							OnTypeChosen ( typeChooser, args._x___x______xxxxx_xx____ );
				};

			// Opens a nested instance of this class for the current link type, with editingType
			// true and this popup as its parent. It has no close callback of its own. Finishing it
			// disposes this popup.
			typeSettingsButton.__________xx_____x_x__ += delegate {
				typePopup = new __xxxx______x___xxx_xx_x ( Content, brain, null, linkType, true, this );
				var location = ___x__x___xxx__xxxx_____.WindowManager._x___xx_xxx___x__xxxx_ ( typeSettingsButton );
				typePopup.Location = location;
				typePopup._xx_xxx_xx__x_xxxxxxx_x ( Screen );
				typePopup.Show ();
			};

			labelEntry.KeyPressed +=
				(object sender, KeyEventArgs e) => {
					// Enter closes the popup as not cancelled, which makes Finish save the label.
					if ( e.Key == Key.Return || e.Key == Key.NumPadEnter )
						__xx_x_xxxxx_xxxx_xx____ ( false );
				};

			_xxx_xx____xx_xxx_xxxx_.__xx_xxxx_xxxx_xxx____x_ ( labelEntry, 1024 );
		}

		/// <summary>
		/// Loads the link's values into the controls. It is called at construction, after outside
		/// link changes, and from a nested type popup's handling of outside changes.
		/// </summary>
		public void ___x__x_xx_x___x__xx_x__ () {
			// On the first call, lastName and the entry are both empty, so the name is loaded.
			// Later calls reload only if the user has not changed the text since.
			if ( lastName == labelEntry.Text ) {
				labelEntry.Text = link.Name;
				lastName = link.Name ?? "";
			}
			// The direction state is rebuilt from link.Direction. With no direction it stays None,
			// and the direction button's icon is left unchanged.
			directionState = DirectionState.None;
			// The checkbox is only ever switched on here, never off.
			if ( LinkItem._xx_x_xxxx__xxxx____x ( link.Direction ) )
				oneWayCheckBox.State = CheckBoxState.On;
			if ( LinkItem.___xx_xxxxx_x____xxx____ ( link.Direction ) ) {
				if ( LinkItem.__xx__x____xx____xx__x_ ( link.Direction ) ) {
					directionState = DirectionState.Backward;
					directionButton.__x__x_x___xx___xx__xx_x = _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx ( DecodeString("", "Ü \u0099øj¤¾Þ;û»O["), true );
				} else {
					directionState = DirectionState.Forward;
					directionButton.__x__x_x___xx___xx__xx_x = _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx ( DecodeString("ñÄÖø³©¦¸ó\u00A0\u008E\u0081\u0092ug\u007F8TIJU\\3i\u000C (\u0017\u0005\u001F\u000BQêäúððÀ×ßÊë¼½½", "\u008A\u009DÒªÆµ\u0018ÂÏ\u0018 ½ÉÏÀ[È"), true );
				}
			}
			if ( !editingType )
				LoadLinkType();
			colorButton.BackgroundColor = LinkColor;
			// An editable type is always assumed. A link is editable only if the brain grants
			// Write on its id. The same flag enables every input control.
			var editable = editingType || brain.______xxxx__xxxx__xx___ ( WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___xxx_____x___x_xx.Write, ((EntityItem) link).Id );
			labelEntry.Sensitive = editable;
			colorButton.Sensitive = editable;
			thicknessButton.Sensitive = editable;
			typeButton.Sensitive = editable;
			oneWayCheckBox.Sensitive = editable;
			directionButton.Sensitive = editable;
		}

		/// <summary>
		/// Finish runs before the base close, so the label is saved while the popup is still
		/// intact.
		/// </summary>
		public override void __xx_x_xxxxx_xxxx_xx____ ( bool cancelled ) {
			Finish ( cancelled );
			base.__xx_x_xxxxx_xxxx_xx____ ( cancelled );
		}

		private void OnDisposed (object sender, EventArgs e )
		{
			Finish ( false );
			openMenu?.Dispose ();
		}
		/// <summary>
		/// When not cancelled, the label is saved first. Then the static handler is removed, a
		/// type-editing popup disposes its parent, a static reference is cleared with null, and the
		/// close callback runs. The closed flag makes repeat calls return at once.
		/// </summary>
		private void Finish ( bool cancelled ) {
			if (closed) return;
			closed = true;
			if (!cancelled) {
				SaveName();
			}
			WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_x_x_xxxxxxxx_x_._xxx___x__x___x_____x__x -= OnLinksChanged;
			if (editingType && parentPopup != null) parentPopup.Dispose();
			if (_xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x != null) _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._x__xx___xxxxxx__xxxx_xx((WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____) null);
			if (onClosed != null)
			{
				onClosed();
			}
		}
		/// <summary>
		/// Reacts to the static link-change event for this link only.
		/// </summary>
		private void OnLinksChanged ( object sender, WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxxxxxx_x_xxx_x____ e ) {
			// Events whose source differs from this brain's value are ignored.
			if ( e._x__x___x_x__x___xxxx__x._x_xx___x__x_xxxxxxx__xx != brain.___x___xxxx___xx_xx____ ) return;
			// The changes are structs, so FirstOrDefault returns a default value when nothing
			// matches. The default comparison below detects "no change for this link".
			var change = e._x__x___x_x__x___xxxx__x._xxxx_x__xx_x_____xxx.FirstOrDefault ( item => item._xxxx_xx__x___x_xxxxx == ((EntityItem) link).Id );
			if ( ! change.Equals ( default (WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx__xxx___x) ) ) {
				// When the matching change has this flag set, the popup and any open type popup
				// are disposed. Otherwise the link is reloaded from the brain and shown again.
				if ( change._x_xx______x_xx____x_xxx ) {
					this.Dispose();
					if ( typePopup != null ) typePopup.Dispose();
				} else {
					var updated = brain.__xx_x_x_x_xx___xx_xx_x_ ( ((EntityItem) link).Id, true );
					link = updated.Link;
					___x__x_xx_x___x__xx_x__(); // update the dialog with the link values
				}
				// A type-editing popup also refreshes the link popup that opened it.
				if (editingType) parentPopup.___x__x_xx_x___x__xx_x__();
			}
		}
		/// <summary>
		/// Trims the label and writes it only when it differs from the stored name, with a null
		/// name treated as empty. So clearing the label of an unnamed link writes nothing.
		/// </summary>
		private void SaveName () {
			var name = labelEntry.Text.Trim();
			if ( (link.Name ?? "") != name ) {
				Log._x__xxx_xx_______x_xxxx_ ( Logging._xx_xxxx__x_xxx__x______.FormatMessage ( DecodeString("D{Q\u000C_S/#o8<\t\u000ER\rï½®î¬Þ", "\u00ADÝ\u00AD¨äü§Ü¨©¦£"), name ), 410 );
				link.Name = name;
				brain._xxx__xx_______xxx_x___x ( name, ((EntityItem) link).Id );
			}
		}
		/// <summary>
		/// Applies the window manager's handling to every container with true, then passes it the
		/// interactive widgets as one array.
		/// </summary>
		private void OnShown ( object sender, EventArgs e ) {
			foreach ( var container in this.containers )
				___x__x___xxx__xxxx_____.WindowManager._x_xx__xxxx_xxxxxx____x_ ( container, true );
			___x__x___xxx__xxxx_____.WindowManager._xx_x_xx_x__xxxxx_xx___x ( new Widget[] {
				labelEntry, colorButton, thicknessButton, directionButton, oneWayCheckBox,
				menuButton, settingsButton, typeButton, typeSettingsButton
			} );
		}

		/// <summary>
		/// Gives the label entry focus only when it is editable. On one platform the caret is then
		/// moved to the end in a zero-delay timeout instead of inline, so no text is left selected.
		/// </summary>
		protected override void __xxxxx__x__x_x_x_____x () {
			if ( labelEntry.Sensitive ) {
				labelEntry.SetFocus ();
				if ( PlatformInfo._xxxx__xx______x_xx_xxx_ ) {
					_xxx_xx____xx_xxx_xxxx_.TimeoutInvoke ( 0, () => {
						labelEntry.SelectionLength = 0;
						labelEntry.SelectionStart = labelEntry.Text.Length;
						return false;
					} );
				}
			}
		}

		/// <summary>
		/// The picker starts at the link's own colour. Its default is the type colour when the link
		/// has a type with one, else the current fallback, and that choice is stored back into
		/// defaultColor.
		/// </summary>
		private void OpenColorPicker () {
			var currentColor = link.__xx___xx__xxxx_x____x;
			var typeColor = linkType?.___x___xx_x__x__xxx__x_;
			defaultColor = typeColor ?? defaultColor;
			colorPicker = new ___xxxxxxx___xx_xx_____ ( colorButton, currentColor, defaultColor, true, 0, 0 );
			colorPicker.___xxxxxxxxxx__x____xx_ += OnColorPicked;
			colorPicker.Show ();
		}

		/// <summary>
		/// Copies the picked colour into the link, repaints the button through LinkColor and sends
		/// the colour to the brain.
		/// </summary>
		private void OnColorPicked () {
			Log._x__xxx_xx_______x_xxxx_ ( Logging._xx_xxxx__x_xxx__x______.FormatMessage ( DecodeString("¢\u009Dt'b|rH\nRWS)?t/\rI\u000BG\u0003", ""), colorPicker._x__x___x__xx_x__x_xxx ), 466 );
			link.__xx___xx__xxxx_x____x = colorPicker._x__x___x__xx_x__x_xxx;
			colorButton.BackgroundColor = LinkColor;
			brain._xxxx__x_x__x___xx_xx_ ( ((EntityItem) link).Id, link.__xx___xx__xxxx_x____x );
		}

		/// <summary>
		/// True only when no colour picker exists or the picker's own flag is set, no type popup is
		/// visible, and no tracked menu is open.
		/// </summary>
		public override bool __xx_xxxxx_x_xx__xxx_xx_ {
			get {
				if ( colorPicker == null || colorPicker.__xx_xxxxx_x_xx__xxx_xx_ ) {
					if ( typePopup == null || !typePopup.Visible )
						return !menuOpen;
				}
				return false;
			}
		}

		/// <summary>
		/// Colour priority: the link's own colour, then its type's colour, then defaultColor. Each
		/// is converted by the same helper.
		/// </summary>
		private Color LinkColor {
			get {
				if ( link.__xx___xx__xxxx_x____x.HasValue )
					return _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x ( link.__xx___xx__xxxx_x____x.Value );
				var typeColor = linkType?.___x___xx_x__x__xxx__x_;
				if ( typeColor.HasValue )
					return _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x ( typeColor.Value );
				return _xxx_xx____xx_xxx_xxxx_._xx_x__x__xx__xx_x__x_x ( defaultColor );
			}
		}

		/// <summary>
		/// Cycles None → Forward → Backward, then back to Forward when one-way is ticked, or to
		/// None otherwise. So a one-way link never cycles to no direction. Each step swaps the
		/// button icon and then writes the new direction.
		/// </summary>
		private void CycleDirection () {
			if ( directionState == DirectionState.None ) {
				directionState = DirectionState.Forward;
				directionButton.__x__x_x___xx___xx__xx_x = _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx ( DecodeString("<\u0007\u0013?öêû÷\u008EãËÆ×·¥¡ö\u0096\u008B\u008C\u0093\u009Ep$SmkRBZHl%9957\u0005\u0014\u0012õ¦ÿøú", "\u0081Þ£deöÇ"), true );
			} else if ( directionState == DirectionState.Forward ) {
				directionState = DirectionState.Backward;
				directionButton.__x__x_x___xx___xx__xx_x = _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx ( DecodeString("úÝÙ\u0081¸°±±È©\u0091\u0088h~~h1o@U\\':~\u0015+\u0011\u0018\u001C\u0014ò¦ãÿóÏç×ß´é¾»»", "»Ó\u0086\u0098r"), true );
			} else if ( directionState == DirectionState.Backward ) {
				if ( oneWayCheckBox.State == CheckBoxState.On ) {
					directionState = DirectionState.Forward;
					directionButton.__x__x_x___xx___xx__xx_x = _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx ( DecodeString("wBTzM'$:u&\u000C\u0003\u001C\nêü½ÓÌÉÈÓÎê\u0089§\u00AD\u0094\u0088\u0080\u0086Òhb|rrNI]Hm:??", "ÕBGÃ\u0014Y(z"), true );
				} else {
					directionState = DirectionState.None;
					directionButton.__x__x_x___xx___xx__xx_x = _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx ( DecodeString("ÞùýÝÔÌÝÕì\u008Dµ¤µ\u0091\u0083\u0083ÔKdqp{V\u0002qO5< 8.J\u0007\u001B\u0017ëÂÿàýÏ\u0084ÁÖØ", "#$ËwØ"), true );
				}
			}
			ApplyDirection();
		}

		private void ApplyDirection () {
			SetDirection ( directionState != DirectionState.None, oneWayCheckBox.State == CheckBoxState.On, directionState == DirectionState.Backward );
		}

		/// <summary>
		/// The direction is -1 when there is none. Otherwise bit 1 is always set, bit 4 marks
		/// one-way and bit 2 marks reversed. For example, Backward with one-way gives 1|4|2 = 7,
		/// and Forward without one-way gives 1.
		/// </summary>
		private void SetDirection ( bool hasDirection, bool oneWay, bool reversed ) {
			var direction = -1;
			if ( hasDirection ) {
				direction = 0;
				direction |= 1;
				if ( oneWay )
					direction |= 4;
				if ( reversed )
					direction |= 2;
			}
			link.Direction = direction;
			brain._xx__xxxx_x___x_x_xx_ ( direction, ((EntityItem) link).Id );
		}

		private void LoadLinkType () {
			// The type list is fetched from the brain's registry each time and kept for the type
			// chooser.
			linkTypes = ((LinkRegistry) brain._xx_xxxx__xx__x_____x_xx ()).____x____x_x___xx_____x_;
			var typeId = link.TypeId ?? Guid.Empty;
			// A link with no type, or the empty Guid, shows the no-type text. linkType is left as
			// it was.
			if ( Guid.Empty.Equals ( typeId ) ) {
				typeButton.Label = noTypeText;
				return;
			}
			var entry = linkTypes._x_x__xxx_xxx__xxxx_xxx_ ( typeId );
			// A known type sets linkType, shows its name and enables the type-settings button.
			if ( entry != null ) {
				linkType = ((LinkTypeSource) entry)._xx__x__x__x____x_x_xx_x;
				typeButton.Label = linkType.Name;
				typeSettingsButton.Sensitive = true;
				return;
			}
			// An id missing from the registry is logged with the link id and type id; the label
			// and linkType stay unchanged.
			Log.__xx_xx_xxxxxx_x_____xxx ( Logging._xx_xxxx__x_xxx__x______.FormatMessage ( DecodeString("Vau7rLBX\u001A", "(ªiÅ¸\u0002^£×ÞÄ") + ((EntityItem) link).Id + DecodeString("", "\u001B\u0001æ\u0016Ó)") + typeId + DecodeString("", "") ), 554 );
		}

		/// <summary>
		/// Handles the type chooser's result. Every branch ends by disposing the chooser.
		/// </summary>
		private void OnTypeChosen ( _x___xxxxx__x_xxx_xxx_x chooser, __x_x__x__x___x____x___x result ) {
			switch ( result._xxxxxxx_xx_x___xxx_x___ ) {
			case _x_x_x_x____xx_x_xx__xxx.___xx_xxxxxx___x_x_:
				// Choosing a different type stores and persists it and then looks it up again in a
				// fresh registry list. Choosing the type the link already has clears it instead,
				// so the same entry works as a toggle.
				if ( link.TypeId != result._x__x_____xx___x__x____x.Id ) {
					typeButton.Label = result._x__x_____xx___x__x____x.NameForSearch;
					link.TypeId = result._x__x_____xx___x__x____x.Id;
					brain.__xx_x________x__xx__x__ ( ((EntityItem) link).Id, result._x__x_____xx___x__x____x.Id );
					var types = ((LinkRegistry) brain._xx_xxxx__xx__x_____x_xx ()).____x____x_x___xx_____x_;
					linkType = ((LinkTypeSource) types._x_x__xxx_xxx__xxxx_xxx_ ( result._x__x_____xx___x__x____x.Id ))._xx__x__x__x____x_x_xx_x;
					typeSettingsButton.Sensitive = true;
				} else {
					typeButton.Label = noTypeText;
					link.TypeId = null;
					brain.__xx_x________x__xx__x__ ( ((EntityItem) link).Id, Guid.Empty );
					linkType = null;
					typeSettingsButton.Sensitive = false;
				}
				break;
			case _x_x_x_x____xx_x_xx__xxx.___xxx__xx__x_x_x_xxx_x_:
				// Opens another dialog centred on the mouse by shifting it back half its width and
				// height. This popup is disposed when that dialog raises its event.
				var dialog = new _xx__x__x__xxx_x__xx___x ( Content, brain, link );
				dialog.Location = Desktop.MouseLocation;
				dialog.X -= dialog.Width / 2;
				dialog.Y -= dialog.Height / 2;
				dialog.Show ();
				dialog.__xx_xx_xxx__xxxx___x_x += delegate {
					Dispose ();
				};
				break;
			// Clears the type in the same way as re-choosing the current one.
			case _x_x_x_x____xx_x_xx__xxx._x_xx_____x___xxxxxxx_xx:
				typeButton.Label = noTypeText;
				link.TypeId = null;
				brain.__xx_x________x__xx__x__ ( ((EntityItem) link).Id, Guid.Empty );
				linkType = null;
				typeSettingsButton.Sensitive = false;
				break;
			}
			if ( chooser != null )
				chooser.Dispose ();
		}

		/// <summary>
		/// Builds the thickness list once, hooks the button and shows the link's current thickness.
		/// </summary>
		private void SetupThickness () {
			if ( thicknessItems == null ) {
				thicknessItems = new List<_x__x__xx_xx_x__xxxx_x_x>();
				// Entry 0 is the default, with thickness -1 and a localised text. The rest carry
				// fixed thicknesses from 50 to 1500. Each swatch colour is LinkColor at the time
				// the list is built.
				thicknessItems.Add ( new _x__x__xx_xx_x__xxxx_x_x ( ___x_x___xxxx_x_xxxxxx__.__xx_______x_x___xx_xx__, _x_x__x__xxxxx_xx_x_x_x._xxx__xx_xx___x___xx__x_, _x_x_x_x____xx_x_xx__xxx.___xx_xxxxxx___x_x_, default (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx___xxxxx__xx_xx_xx) ) { __x_xx_x_xxx___x_xxx__x_ = Texts.GetText ( DecodeString("-\u0019\u0016\u0012êë½ÖÈÆÄæÏ«»·«\u0094\u008E\u008B\u0086Ò@ntxUKZ", "\u009A6ÏÈ²¶dy "), 1, false ), _xx_xxx__x__x____xx_xxx_ = -1, ___x______xxxx_xx_______ = LinkColor } );
				thicknessItems.Add ( new _x__x__xx_xx_x__xxxx_x_x ( ___x_x___xxxx_x_xxxxxx__.__xx_______x_x___xx_xx__, _x_x__x__xxxxx_xx_x_x_x._xxx__xx_xx___x___xx__x_, _x_x_x_x____xx_x_xx__xxx.___xx_xxxxxx___x_x_, default (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx___xxxxx__xx_xx_xx) ) { __x_xx_x_xxx___x_xxx__x_ = DecodeString("`yk", "etÂ³Ç\u0092²z"), _xx_xxx__x__x____xx_xxx_ = 50, ___x______xxxx_xx_______ = LinkColor } );
				thicknessItems.Add ( new _x__x__xx_xx_x__xxxx_x_x ( ___x_x___xxxx_x_xxxxxx__.__xx_______x_x___xx_xx__, _x_x__x__xxxxx_xx_x_x_x._xxx__xx_xx___x___xx__x_, _x_x_x_x____xx_x_xx__xxx.___xx_xxxxxx___x_x_, default (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx___xxxxx__xx_xx_xx) ) { __x_xx_x_xxx___x_xxx__x_ = DecodeString("óçà", "XF_Ä\u001C¬"), _xx_xxx__x__x____xx_xxx_ = 100, ___x______xxxx_xx_______ = LinkColor } );
				thicknessItems.Add ( new _x__x__xx_xx_x__xxxx_x_x ( ___x_x___xxxx_x_xxxxxx__.__xx_______x_x___xx_xx__, _x_x__x__xxxxx_xx_x_x_x._xxx__xx_xx___x___xx__x_, _x_x_x_x____xx_x_xx__xxx.___xx_xxxxxx___x_x_, default (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx___xxxxx__xx_xx_xx) ) { __x_xx_x_xxx___x_xxx__x_ = DecodeString("", "\u0004Uág\u0083[¯"), _xx_xxx__x__x____xx_xxx_ = 150, ___x______xxxx_xx_______ = LinkColor } );
				thicknessItems.Add ( new _x__x__xx_xx_x__xxxx_x_x ( ___x_x___xxxx_x_xxxxxx__.__xx_______x_x___xx_xx__, _x_x__x__xxxxx_xx_x_x_x._xxx__xx_xx___x___xx__x_, _x_x_x_x____xx_x_xx__xxx.___xx_xxxxxx___x_x_, default (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx___xxxxx__xx_xx_xx) ) { __x_xx_x_xxx___x_xxx__x_ = DecodeString("µ\u00A0¥", "0\u0019aÜ\u0091ßÇ"), _xx_xxx__x__x____xx_xxx_ = 200, ___x______xxxx_xx_______ = LinkColor } );
				thicknessItems.Add ( new _x__x__xx_xx_x__xxxx_x_x ( ___x_x___xxxx_x_xxxxxx__.__xx_______x_x___xx_xx__, _x_x__x__xxxxx_xx_x_x_x._xxx__xx_xx___x___xx__x_, _x_x_x_x____xx_x_xx__xxx.___xx_xxxxxx___x_x_, default (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx___xxxxx__xx_xx_xx) ) { __x_xx_x_xxx___x_xxx__x_ = DecodeString("\u001C\u0018\r", ""), _xx_xxx__x__x____xx_xxx_ = 300, ___x______xxxx_xx_______ = LinkColor } );
				thicknessItems.Add ( new _x__x__xx_xx_x__xxxx_x_x ( ___x_x___xxxx_x_xxxxxx__.__xx_______x_x___xx_xx__, _x_x__x__xxxxx_xx_x_x_x._xxx__xx_xx___x___xx__x_, _x_x_x_x____xx_x_xx__xxx.___xx_xxxxxx___x_x_, default (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx___xxxxx__xx_xx_xx) ) { __x_xx_x_xxx___x_xxx__x_ = DecodeString("\u0018\u001A\u000B", "\u00A0\u0080b©Óf}rÍ\u0094"), _xx_xxx__x__x____xx_xxx_ = 500, ___x______xxxx_xx_______ = LinkColor } );
				thicknessItems.Add ( new _x__x__xx_xx_x__xxxx_x_x ( ___x_x___xxxx_x_xxxxxx__.__xx_______x_x___xx_xx__, _x_x__x__xxxxx_xx_x_x_x._xxx__xx_xx___x___xx__x_, _x_x_x_x____xx_x_xx__xxx.___xx_xxxxxx___x_x_, default (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx___xxxxx__xx_xx_xx) ) { __x_xx_x_xxx___x_xxx__x_ = DecodeString("\u008Dïø", ""), _xx_xxx__x__x____xx_xxx_ = 700, ___x______xxxx_xx_______ = LinkColor } );
				thicknessItems.Add ( new _x__x__xx_xx_x__xxxx_x_x ( ___x_x___xxxx_x_xxxxxx__.__xx_______x_x___xx_xx__, _x_x__x__xxxxx_xx_x_x_x._xxx__xx_xx___x___xx__x_, _x_x_x_x____xx_x_xx__xxx.___xx_xxxxxx___x_x_, default (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx___xxxxx__xx_xx_xx) ) { __x_xx_x_xxx___x_xxx__x_ = DecodeString("", "vä9\nj\u008C\u0001µ"), _xx_xxx__x__x____xx_xxx_ = 1100, ___x______xxxx_xx_______ = LinkColor } );
				thicknessItems.Add ( new _x__x__xx_xx_x__xxxx_x_x ( ___x_x___xxxx_x_xxxxxx__.__xx_______x_x___xx_xx__, _x_x__x__xxxxx_xx_x_x_x._xxx__xx_xx___x___xx__x_, _x_x_x_x____xx_x_xx__xxx.___xx_xxxxxx___x_x_, default (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xx___xxxxx__xx_xx_xx) ) { __x_xx_x_xxx___x_xxx__x_ = DecodeString("wxzk", "MÑ;ëjì\u009Cpásx?'\u0019("), _xx_xxx__x__x____xx_xxx_ = 1500, ___x______xxxx_xx_______ = LinkColor } );
			}
			thicknessButton.Clicked += delegate {
				if ( thicknessChooser != null && thicknessChooser._x_x____x__xxx_x___x__ ) return;
				// Like the type chooser, a new thickness chooser is not opened while the current
				// one reports its flag as set.
				thicknessChooser = new _x___xxxxx__x_xxx_xxx_x ( Content, _xxx___x_x____x___xxx_._xxxxxxx____x_xx_xx___x ( thicknessButton ), thicknessButton.ParentWindow, brain, null, false, null, true, false, false );
				thicknessChooser._x_x___x_x_x___xxx__xx__ ( thicknessItems );
				thicknessChooser._x_xx__xxxxx_xx___x__xx +=
					(object chooser, _xx__x_x__xxx_xxx___x__ args) =>
						OnThicknessChosen ( thicknessChooser, args._x___x______xxxxx_xx____ );
			};
			// Only positive thicknesses that match an entry exactly change the label; any other
			// value leaves the default text. For example, 150 shows entry 3's text, while 120
			// keeps the default text.
			if ( link.Thickness > 0 ) {
				foreach ( var item in thicknessItems ) {
					if ( link.Thickness == item._xx_xxx__x__x____xx_xxx_ ) {
						thicknessButton.Label = item.__x_xx_x_xxx___x_xxx__x_;
						return;
					}
				}
			}
		}

		/// <summary>
		/// A positive index picks that entry, for example index 4 gives thickness 200. Index 0 or
		/// below resets the link to -1 with the default text. The result is logged and sent to the
		/// brain.
		/// </summary>
		private void OnThicknessChosen ( _x___xxxxx__x_xxx_xxx_x chooser, __x_x__x__x___x____x___x result ) {
			if ( result.__x_xx__x_x___xx_xx_xx__ > 0 ) {
				link.Thickness = thicknessItems[result.__x_xx__x_x___xx_xx_xx__]._xx_xxx__x__x____xx_xxx_;
				thicknessButton.Label = thicknessItems[result.__x_xx__x_x___xx_xx_xx__].__x_xx_x_xxx___x_xxx__x_;
			} else {
				thicknessButton.Label = defaultThicknessText;
				link.Thickness = -1;
			}
			Log._x__xxx_xx_______x_xxxx_ ( Logging._xx_xxxx__x_xxx__x______.FormatMessage ( DecodeString("ÓæüÿÈÄÔËÌæ®¼º\u008C\u008E\u0095\u0093Þrb.;Y\u0019M", ""), link.Thickness ), 655 );
			brain._xx_xxx_____xxx_____x__ ( link.Thickness, ((EntityItem) link).Id );
			if ( chooser != null )
				chooser.Dispose ();
		}

		/// <summary>
		/// Places the popup relative to a node's layout position. X moves left by half the popup
		/// width, which is 186.5 at the 373 default. Y moves down by half the height, which is 57.5
		/// at 115. The screen is then passed to the same base method the type-settings popup uses
		/// after being positioned.
		/// </summary>
		public void _x_xx__x_xx_xxx_xx___x_x () {
			var location = ___x__x___xxx__xxxx_____.WindowManager._x___xx_xxx___x__xxxx_ ( _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_.___x__xxx_____x____x___ );
			WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx.__x___x___xxxx______xxxx nodeLayout;
			// The layout is read through an out parameter, keyed by the id of the static node
			// item.
			_xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x._x_x__x___x_xx_xx_x____x ( ((EntityItem) _xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x.__x__x__x__xxx_x___x_xxx).Id, out nodeLayout );
			location.X = location.X + (nodeLayout.___x_x____xxx_x___x__x_x.X - Width / 2);
			location.Y = location.Y + (nodeLayout.___x_x____xxx_x___x__x_x.Y + Height / 2);
			Location = location;
			_xx_xxx_xx__x_xxxxxxx_x ( _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.Screen );
		}

		private static readonly Logging.ILogger Log = Logging._xx_x_xxxxxxxx__x__x.GetLogger (DecodeString("§ÛÂÂººªä²\u00AD¯·ª²ÈÊØø456=48ï²ÞÉòäØï\u001E$.\u001E\u001DûûÝ8M2\u008Bê", "\u001E$.Î8M2\u008Bê"));
		/// <summary>
		/// One platform uses no left margin and 150-wide buttons; the others use a 10 margin and
		/// 135-wide buttons.
		/// </summary>
		private static readonly double ButtonMarginLeft = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 0 : 10;
		private static readonly double ButtonWidth = PlatformInfo._xxxx__xx______x_xx_xxx_ ? 150 : 135;

		/// <summary>
		/// Arrow state of the direction button. None maps to direction -1 in SetDirection.
		/// </summary>
		private enum DirectionState {
			None = 0,
			Forward = 1,
			Backward = 2,
		}
	}
}
