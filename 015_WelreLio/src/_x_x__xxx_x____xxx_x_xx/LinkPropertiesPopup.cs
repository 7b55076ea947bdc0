/*
 * Edits one link's properties in a popup: its name, color, thickness, direction and link type. The
 * constructor picks the link (the brain's current one when none is passed), builds the widgets,
 * wires their events and fills them from the link. Color, thickness, direction and type changes
 * are written to the local link and sent to _brain at once; the name is saved only when the popup
 * closes without cancel. A static links-changed event keeps the popup in sync by either disposing
 * it or reloading the link. The same class also serves as a type editor: a nested instance opened
 * on the link's type that hides the type controls and refreshes or disposes its parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.Client;
using WelreLio.__xx_x__x_xxx___xxxxxx;
using WelreLio._xx_x_x___x__x_x___xx_xx;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio.__x_x_x___xx__x_x___x._xx_xxxxxxx___x_x_x_x_x.__xx_x__xx__x__xxx_xxx_;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using Xwt.Drawing;
using SkiaSharp;
using WelreLio.__xxxxxx_x_xxxxx_x_xxx_x;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	public class LinkPropertiesPopup : ___x__xx__x__x____xxxxx_
	{
		/// <summary>
		/// Supplies the link, settings, link types and edit permission, and receives every change
		/// this popup makes to the link.
		/// </summary>
		private WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx _brain;
		private WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__ _link;
		/// <summary>
		/// True for a nested instance opened on a link type. It hides the type buttons, skips
		/// LoadLinkType, always enables editing and disposes _parentPopup when it closes.
		/// </summary>
		private bool _isTypeEditor;
		/// <summary>
		/// The popup that opened this type editor; null for a top-level popup.
		/// </summary>
		private LinkPropertiesPopup _parentPopup;
		private _x_x_x_xx_x_x_xxx_x _typeMenu;
		private _xxxxx_x__x__x___x_____x _colorSwatch;
		private _x__x_xxx__x_x__xxx__x__ _colorPicker;
		/// <summary>
		/// UI state behind the direction button; ApplyDirection turns it, together with the check
		/// box, into the integer stored on the link.
		/// </summary>
		private enum DirectionMode
		{
			None = 0,
			OneWay = 1,
			Reverse = 2,
		}
		private DirectionMode _directionMode;
		/// <summary>
		/// Invoked once from HandleClose, whether the popup closed or was disposed.
		/// </summary>
		private Action _onClosed;
		private static __xxx_____x____x_x_x__ CreateImageButton(string image, string tooltip)
		{
			return new __xxx_____x____x_x_x__(image, (string)null)
			{
				TooltipText = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(tooltip, 0, false),
				WidthRequest = 24,
				HeightRequest = 24
			};
		}
		/// <summary>
		/// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
		/// first four characters cast to char. For example, with a seed of 300 the character at
		/// index 1 is XORed with (300 + 7) % 255 = 52. Because XOR undoes itself, decoding the
		/// result again with the same key restores the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)((chars[i] ^ (seed + i * 7) % 255));
			return new string(chars);
		}
		private static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Logger =
			WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(Decode("", ""));
		/// <summary>
		/// Horizontal gap between widgets in the name and context rows, wider on macOS.
		/// </summary>
		private double _spacing = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac ? 6 : 3;
		private static readonly double ButtonMarginLeft = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac ? 0 : 10;
		private static readonly double ButtonWidth = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac ? 150 : 135;
		private string _noTypeText = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("Hz{MGH\u0018i,$'>\u0008\u0013>\u0007\u0013óïãìöÃÞ\u009Aï»¹µ", "\u0088\u0095òúí"), 0, false);
		/// <summary>
		/// Name last copied from the link into _nameEntry. UpdateControls compares it with the
		/// entry text to tell whether the user has typed since, so a refresh never overwrites
		/// unsaved typing.
		/// </summary>
		string _lastName = "";
		string _defaultThicknessText = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("", "Òj ÎâR9"), 0, false);
		private const double PopupWidth = 373;
		private const double PopupHeight = 115;
		/// <summary>
		/// Widgets that OnShown themes; BuildContent adds the containers and the name entry here.
		/// </summary>
		List<Xwt.Widget> _themedWidgets = new List<Xwt.Widget>();
		private LinkPropertiesPopup _typePopup;
		private WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__ _linkType;
		private WelreLio._xxx__xxx__xx__x__x_xxxx.___xxx__xx_xx___x_x___x<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__, System.Guid> _linkTypes;
		/// <summary>
		/// Set only on Windows while the library menu is open, and checked by CanClose so the popup
		/// stays open under its own menu.
		/// </summary>
		private bool _menuOpen;
		/// <summary>
		/// Makes HandleClose run once, even though both ClosePopup and the Disposed event call it.
		/// </summary>
		private bool _closed;
		private List<___xx___xx_____x_xx_x___> _thicknessItems;
		private ____xxxxx__xxx_x_x_xxx_ _thicknessMenu;
		/// <summary>
		/// Color of the assigned link type, or _defaultColor when no type is loaded. LinkColor
		/// falls back to this when the link has no color of its own.
		/// </summary>
		private WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._xx_x_xx_x_x___xx_xxxx_ LinkTypeColor
		{
			get
			{
				return _linkType?.____x_x____x_xxxx_x_xx ?? _defaultColor;
			}
		}
		/// <summary>
		/// Starts as the settings' color and is replaced by LinkTypeColor each time the color
		/// picker opens.
		/// </summary>
		private WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._xx_x_xx_x_x___xx_xxxx_ _defaultColor;
		private Xwt.TextEntry _nameEntry;
		private Xwt.Button _thicknessButton;
		private __xxx_____x____x_x_x__ _libraryButton;
		private Xwt.Button _typeButton;
		private Xwt.CheckBox _directionCheckBox;
		private Xwt.Menu _menu;
		/// <summary>
		/// The three image buttons are created at field initialization, so they already exist when
		/// BuildContent packs them and AttachEvents wires them.
		/// </summary>
		private __xxx_____x____x_x_x__ _directionButton = CreateImageButton(Decode("\u001C'3\u001F\u0016\n\u001B\u0017®Ãëæ÷×ÅÁ\u0096ö«¬³¾\u0091Ç²\u0082\u008Arbzh\u000CEYYU\0=&;\rF\u001F\u0018\u001A", ""), Decode("\u000C&71\u000B\u000C\\5ééåÅîÌÚÔÊË¯¨§õ¡\u0081\u0091\u0099\u0099cI}iGJD^Q+", ""));
		private __xxx_____x____x_x_x__ _editTypeButton = CreateImageButton(Decode("\u0095\u00A0ª\u0094¯\u0085\u0082\u009C×Em|}iK[\u001Cp-&)0/M(\u0004\u000C\u000BéãçµçÍÙÃ\u0090µ¢´", ""), Decode("ZLM_U&f\u0003?3\u000F;\0\u0016ðâüáõÆÙ\u009FýÛ¯¹\u0080¢\u0092\u008C", "<.V]D¸°ôq"));
		private __xxx_____x____x_x_x__ _infoButton = CreateImageButton(Decode("!\u0014æÈãùöÈ\u0083ðÞ±¢¤¸®Ë¥\u009E\u009Belc9\\PXGU/;a\u001E4\u0017\u001F\u001D\u000Bù©þûû", "§1ÂÙñpdØì\u009B"), Decode("", ""));
		protected override bool AllowMultipleWindows => true;
		/// <summary>
		/// When link is null, the brain's current link is edited. isTypeEditor and parentPopup are
		/// passed only when one popup opens another on a link type.
		/// </summary>
		public LinkPropertiesPopup(Xwt.Widget parent, WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx brain, System.Action onClosed, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__ link = null, bool isTypeEditor = false, LinkPropertiesPopup parentPopup = null)
		: base(parent)
		{
			_brain = brain;
			_onClosed = onClosed;
			if (link == null)
			{
				_link = brain._x__x__xxxx__xx__xx____x._x_xxx_x_xx_________x_;
			}
			else
			{
				_link = link;
			}
			_isTypeEditor = isTypeEditor;
			_parentPopup = parentPopup;
			var settings = brain.__x__x___xxxxxxx____xxxx._x_xxx__x_xx_x___xx_xx_;
			_defaultColor = settings._xx____x_xxx__xxx_x_._x__x__x_xxx_xxxx__x_xx_;
			// The order matters. AttachEvents and UpdateControls use the widgets that BuildContent
			// creates, and SetupThicknessList (called at the end of BuildContent) reads _link,
			// which is assigned above.
			BuildContent();
			AttachEvents();
			UpdateControls();
			// This static subscription is removed in HandleClose. Without that, a closed popup
			// would keep receiving link changes.
			WelreLio.___xx_xxx_________xx_x__.__x__x_x_xx_____x____x.___x___x__xxx_xx__xx__xx += OnLinksChanged;
			((System.ComponentModel.Component)this).Disposed += OnDisposed;
		}
		/// <summary>
		/// Builds three rows: the name entry and color swatch; thickness, direction button and
		/// direction check box; and the library, info and type controls. Platform checks adjust
		/// margins.
		/// </summary>
		void BuildContent()
		{
			var page = new Xwt.VBox();
			_themedWidgets.Add(page);
			var pageMargin = 10d;
			page.Spacing = 5;
			// Name box
			var nameBox = new Xwt.HBox
			{
				MarginTop = pageMargin,
				MarginLeft = pageMargin,
				MarginBottom = 5,
				Spacing = _spacing
			};
			page.PackStart(nameBox);
			_themedWidgets.Add(nameBox);
			var nameEntryBox = new Xwt.VBox();
			nameEntryBox.Spacing = pageMargin;
			nameBox.PackStart(nameEntryBox, true);
			_themedWidgets.Add(nameEntryBox);
			_nameEntry = new __x_x_x_xxxxx_____xxxxxx();
			// Whenever the text contains the decoded marker, it is replaced with the helper's
			// result. Setting Text raises Changed again, and the handler then stops if the marker
			// is gone.
			_nameEntry.Changed += (sender, e) =>
			{
				if (_nameEntry.Text.Contains(Decode("\u001F", "")))
				{
					_nameEntry.Text = __x_xxx__xx__xx__x__x__._x_x_x_xx____x___xxxx_x(_nameEntry.Text);
				}
			};
			_nameEntry.PlaceholderText = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("GcptpA\u0003`S-<7?*5\u001E\u001C\näúûÿø×\u0085þØ¢¢¢", "Ï;\u0082uw\"p\u0004f"), 0, false);
			nameEntryBox.PackStart(_nameEntry);
			_themedWidgets.Add(_nameEntry);
			// Color picker and Thickness Items
			_colorSwatch = new _xxxxx_x__x__x___x_____x(new _xxxxx_x__x__x___x_____x.DrawRoutine(DrawColorSwatch));
			((Xwt.Widget)_colorSwatch).WidthRequest = 20;
			((Xwt.Widget)_colorSwatch).MarginRight = pageMargin;
			// Clicking the swatch opens the color picker (see AttachEvents); DrawColorSwatch
			// paints it.
			nameBox.PackStart(_colorSwatch);
			// Context box
			var contextBox = new Xwt.HBox
			{
				MarginLeft = pageMargin,
				Spacing = _spacing
			};
			// Windows gets extra top margins on both context rows; other platforms use the default
			// spacing.
			if (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsWindows)
			{
				contextBox.MarginTop = 5;
			}
			page.PackStart(contextBox);
			_themedWidgets.Add(contextBox);
			// The thickness button starts with the default text, and SetupThicknessList replaces
			// it when the link has a matching thickness.
			_thicknessButton = new _xx_x____x___xxx____x__x(_defaultThicknessText);
			_thicknessButton.MarginLeft = ButtonMarginLeft;
			_thicknessButton.WidthRequest = ButtonWidth;
			contextBox.PackStart(_thicknessButton);
			((Xwt.Widget)_directionButton).VerticalPlacement = Xwt.WidgetPlacement.Center;
			contextBox.PackStart(_directionButton);
			_directionCheckBox = new _xx__xx__xxx_xxx__xx_x();
			_directionCheckBox.Label = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("\r962\n\u000B]6èæäÆïËÛ×Ë´®«¦ò¬\u0084\u0094¯a~", "S^é\u00AD*n\u008C\\;£SE"), 0, false);
			((Xwt.Widget)_directionCheckBox).VerticalPlacement = Xwt.WidgetPlacement.Center;
			contextBox.PackStart(_directionCheckBox);
			var contextBox2 = new Xwt.HBox
			{
				MarginLeft = pageMargin,
				Spacing = 0
			};
			if (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsWindows)
			{
				contextBox2.MarginTop = 10;
			}
			page.PackStart(contextBox2);
			_themedWidgets.Add(contextBox2);
			// Its click handler in AttachEvents chooses between two menu builders depending on
			// _isTypeEditor.
			_libraryButton = CreateImageButton(Decode("¨lnPkAN@\u001Bx&9:,0\u0016C=\u0016ãîõä°çÙÇÎ®¦¼ø\u009C\u0087\u009F\u009B\u0096o&\u007Fxz", ""), Decode("\u0080¢³µ\u008F\u0080À¡\u0094k~uqTw\\ZL&8%1:\u0015C5\u0018öàÿùí", "@\u001893I~\"o$"));
			_libraryButton._x_xxx_____xxxxxxx__x_ = true;
			if (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
			{
				_libraryButton.MarginTop = 4;
				_libraryButton.MarginBottom = 7;
				_infoButton.MarginTop = 4;
				_infoButton.MarginBottom = 7;
			}
			contextBox2.PackStart(_libraryButton);
			contextBox2.PackStart(_infoButton);
			_typeButton = new _xx_x____x___xxx____x__x(_noTypeText);
			_typeButton.MarginLeft = ButtonMarginLeft;
			_typeButton.WidthRequest = ButtonWidth;
			contextBox2.PackStart(_typeButton);
			contextBox2.PackStart(_editTypeButton);
			_editTypeButton.Sensitive = false;
			// When this static flag is false, the type controls are hidden and a label and an
			// image button are shown in their place. The button's handler calls the helper with
			// null and false.
			if (!_xxx_x__x__x__xxxx__xx__.___x_xx_x__x_x___xx_____)
			{
				_typeButton.Visible = false;
				_editTypeButton.Visible = false;
				contextBox2.PackStart(new ___x__xx___xx__x_xx__x__(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("ÒéÇÌõÓ×±¥¼´Ï¤\u0086\u0098\u0096Quc\u007FRaAfO+", "\u0088s+mÅ\u000EÖÖ×?§"), 0, false))
				{
					MarginBottom = 6,
					MarginRight = 5
				});
				var upgradeButton = new _xxx_x__xx_x_xxxxx___x_x(_xxx_x__x__x__xxxx__xx__.Images.__x_xxx__xx_x_xxx_xxx_xx(Decode("|GS\u007F6*;7N#\u000B\u0006\u0017÷åá¶ÖËÌÓÞ±ç\u0080¥±Ë\u009C\u009D\u009D", "\u0081&X(\\ê\u0088)ü")), Xwt.ButtonStyle.Flat)
				{
					MarginBottom = 4
				};
				upgradeButton._x__xxx__x_x_xxx_x__xx_ += (sender, e) =>
				{
					_xxx_x__x__x__xxxx__xx__._xxx_x____x_x____x_x___x(null, false);
				};
				contextBox2.PackStart(upgradeButton);
			}
			// A type editor edits a type itself, so it has no type of its own to choose or edit.
			if (_isTypeEditor)
			{
				_typeButton.Visible = false;
				_editTypeButton.Visible = false;
			}
			Content = page;
			Width = PopupWidth;
			Height = PopupHeight;
			// Must run after _thicknessButton exists, because it attaches the click handler and
			// may set the button label.
			SetupThicknessList();
		}
		/// <summary>
		/// Fills the swatch with LinkColor and outlines it. Shrinking the rectangle by half a unit
		/// on each side keeps the stroke inside the bounds, and FillPreserve keeps the path for the
		/// Stroke call.
		/// </summary>
		private void DrawColorSwatch(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds)
		{
			Xwt.Rectangle rect = bounds.Inflate(-0.5, -0.5);
			context.Rectangle(rect);
			context.SetColor(LinkColor);
			context.FillPreserve();
			context.SetColor(__xxx___x__xx__xx__x_.____xx_____x__xx_x_x__x);
			context.Stroke();
		}
		/// <summary>
		/// Wires the widget events. Most handlers write straight to _link and _brain, while the
		/// name is saved only in HandleClose.
		/// </summary>
		void AttachEvents()
		{
			Shown += OnShown;
			((Xwt.Widget)_colorSwatch).ButtonReleased += (sender, e) =>
																										ShowColorPicker();
			// Checking the box while no direction is set first cycles to OneWay so the check takes
			// effect. ApplyDirection then recomputes the value from the new check state.
			// CycleDirectionMode has already applied once, so the value is written twice.
			_directionCheckBox.Clicked += (sender, e) =>
			{
				if (_directionMode == DirectionMode.None)
				{
					CycleDirectionMode();
				}
				ApplyDirection();
			};
			_directionButton._x__xxx__x_x_xxx_x__xx_ += (sender, e) =>
																									  CycleDirectionMode();
			// The menu is stored in _menu so that OnDisposed can dispose it.
			_libraryButton._x__xxx__x_x_xxx_x__xx_ += (sender, e) =>
			{
				Menu menu = null;
				if (_isTypeEditor)
				{
					menu = _xx__xx_x__x___xx__xxx.__xxx_x__xxx_x_____x__x_(_libraryButton);
				}
				else
				{
					menu = _xx__xx_x__x___xx__xxx.__xxxx__xx_xx_____xxx__(_libraryButton);
				}
				// On Windows the button is marked and _menuOpen is set until the menu's Closed
				// event, which keeps CanClose false while the menu is up.
				if (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsWindows)
				{
					_libraryButton.________x___xx___x_x___ = true;
					_menuOpen = true;
					menu.Closed += (menuSender, menuArgs) =>
					{
						_libraryButton.________x___xx___x_x___ = false;
						_menuOpen = false;
					};
				}
				_menu = menu;
			};
			_infoButton._x__xxx__x_x_xxx_x__xx_ += (sender, e) =>
			{
				_xx__xx_x__x___xx__xxx._xxx__xx__xx__x_xxxxx__x<WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx._xxx_x_xx_x_xx___xxx_x_x>()._____xx_____x_____x_x__x(new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.__xxx_x_xx_xx__xx_x___xx));
			};
			// Does nothing while the previous type menu reports the flag checked here. Otherwise
			// it builds a new menu from _linkTypes, the current type, color and label. _linkTypes
			// is filled only by LoadLinkType, which runs only outside type-editor mode, where this
			// button is visible.
			_typeButton.Clicked += (sender, e) =>
			{
				if (_typeMenu != null && _typeMenu._x____xx__xx___x___x_x_x)
				{
					return;
				}
				_typeMenu = new _x_x_x_xx_x_x_xxx_x(Content, _xx_x_xxxxx_x_x_xx_xx_x_._x__x___x_xx___xxx(_typeButton), ((Xwt.Widget)_typeButton).ParentWindow, _brain, ((WelreLio._xxx__xxx__xx__x__x_xxxx.__xx_xxxxx_xx__x_xxx_x__<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__>)_linkTypes)._x________xxxxx__xx__xxx, _linkType, LinkColor, _typeButton.Label, true);
				_typeMenu._x_x___x_xxxxxx_x_x_xxx += (menuSender, menuArgs) =>
				{
					OnTypeMenuItemSelected(_typeMenu, menuArgs.____x__xxxxxxx___xxxx__);
				};
			};
			// Opens a nested instance in type-editor mode on _linkType, with this popup as its
			// parent. While it is visible, CanClose on this popup is false.
			_editTypeButton._x__xxx__x_x_xxx_x__xx_ += (sender, e) =>
			{
				_typePopup = new LinkPropertiesPopup(Content, _brain, null, _linkType, true, this);
				Xwt.Point location = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._x_xxx__x_x__x_x__x____(_editTypeButton);
				_typePopup.Location = location;
				_typePopup.___xx__x_xxxxx_xxx_x__xx(base.Screen);
				_typePopup.Show();
			};
			// Special handless for enter key when editing entry.
			((Xwt.Widget)_nameEntry).KeyPressed += (sender, e) =>
			{
				// Return or keypad Enter closes the popup and saves the name, because cancel is
				// false.
				if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
				{
					ClosePopup(false);
				}
			};
			__x_xxx__xx__xx__x__x__._x_x__xx_xx_x_______(_nameEntry, 1024);
		}
		/// <summary>
		/// Refreshes every control from _link. It is called at construction, after link changes and
		/// by a type editor on its parent.
		/// </summary>
		public void UpdateControls()
		{
			// Copies the link name into the entry only if the entry still shows the last loaded
			// name; user edits survive a refresh.
			if (_lastName == _nameEntry.Text)
			{
				_nameEntry.Text = _link.Name;
				_lastName = (_link.Name ?? "");
			}
			// Reset first, so a link whose direction passes neither test ends as None and
			// ApplyDirection would store -1.
			_directionMode = DirectionMode.None;
			if (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__._x__x_x___x_xx__xx_xxx_x(_link.Direction))
			{
				_directionCheckBox.State = Xwt.CheckBoxState.On;
			}
			// The outer test chooses between a directed mode and None; the inner test chooses
			// Reverse over OneWay. Each directed mode also sets its own button image.
			if (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__.__xx__xx_xxxxx___x___xx(_link.Direction))
			{
				if (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__.__x_x_x_x____x_xxxx__x__(_link.Direction))
				{
					_directionMode = DirectionMode.Reverse;
					_directionButton.___x_x___x_x_xxx_xx_x = __x_xxx__xx__xx__x__x__.___x__xx__x____x__x__(Decode("", ""), true);
				}
				else
				{
					_directionMode = DirectionMode.OneWay;
					_directionButton.___x_x___x_x_xxx_xx_x = __x_xxx__xx__xx__x__x__.___x__xx__x____x__x__(Decode("Häé×«â»» 2ÕÁÙíÑß®0 ÐÐË¨ËÜ¬ÍÏÐÍÆË´ÎÑïÁÛÉ¦.", ""), true);
				}
			}
			// A type editor's _link is the type itself, so there is no type to look up.
			if (!_isTypeEditor)
			{
				LoadLinkType();
			}
			((Xwt.Widget)_colorSwatch).BackgroundColor = LinkColor;
			// Type editors are always editable. Other popups ask _brain for Edit permission on
			// this link's id, and the result enables or disables every input.
			var active = _isTypeEditor || _brain.__x_____xx__x____x___(WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_x_xxx____x__x_x__x_.Edit, _link.Id);
			((Xwt.Widget)_nameEntry).Sensitive = active;
			((Xwt.Widget)_colorSwatch).Sensitive = active;
			((Xwt.Widget)_thicknessButton).Sensitive = active;
			((Xwt.Widget)_typeButton).Sensitive = active;
			((Xwt.Widget)_directionCheckBox).Sensitive = active;
			((Xwt.Widget)_directionButton).Sensitive = active;
		}
		/// <summary>
		/// Runs the close bookkeeping before the base class closes the window. A cancel skips
		/// saving the name.
		/// </summary>
		public override void ClosePopup(bool cancel)
		{
			HandleClose(cancel);
			base.ClosePopup(cancel);
		}
		/// <summary>
		/// Disposal without ClosePopup still saves the name and unsubscribes, then disposes the
		/// last library menu if one was opened.
		/// </summary>
		void OnDisposed(object sender, System.EventArgs e)
		{
			HandleClose(false);
			((System.ComponentModel.Component)_menu)?.Dispose();
		}
		/// <summary>
		/// Idempotent through _closed. It saves the name unless cancelled, unsubscribes from link
		/// changes, disposes the parent when this is a type editor, calls the helper with null and
		/// finally notifies _onClosed.
		/// </summary>
		void HandleClose(bool cancel)
		{
			if (_closed)
			{
				// Already closed
				return;
			}
			_closed = true;
			if (!cancel)
			{
				SaveName();
			}
			WelreLio.___xx_xxx_________xx_x__.__x__x_x_xx_____x____x.___x___x__xxx_xx__xx__xx -= OnLinksChanged;
			// Closing a type editor also disposes the popup that opened it.
			if (_isTypeEditor && _parentPopup != null)
			{
				((System.ComponentModel.Component)_parentPopup).Dispose();
			}
			__x___x_x__xxxx_xx_x___x.____xxxxxxx___x___xxx_xx?._______xx____xx__x___xxx(null);
			_onClosed?.Invoke();
		}
		/// <summary>
		/// Reacts only to the first change entry whose id matches this link.
		/// </summary>
		void OnLinksChanged(object sender, WelreLio.___xx_xxx_________xx_x__.__x___x__xxxxx_x__xxx___ e)
		{
			var change = e._xx__xx_x_x_x__xx_x__x__._x_xx_x_xx_x___xx__x.FirstOrDefault(item => item._x__x____xxxx_x_x__x__x_ == _link.Id);
			// A default struct from FirstOrDefault means that no entry for this link was found.
			if (!change.Equals(default(WelreLio.___xx_xxx_________xx_x__.____xxx__xx__x______x_x_)))
			{
				// When the change carries this flag, the popup and any open type editor are
				// disposed. Otherwise the link is reloaded from _brain and the controls are
				// refreshed.
				if (change._x_xxxx___x________x____)
				{
					((System.ComponentModel.Component)this).Dispose();
					if (_typePopup != null)
					{
						((System.ComponentModel.Component)_typePopup).Dispose();
					}
				}
				else
				{
					var updated = _brain._xx____xx_x__x_x_____x_x(_link.Id);
					_link = updated.Link;
					UpdateControls();
				}
				// A type editor also refreshes its parent, because the parent shows the type's
				// name and color.
				if (_isTypeEditor)
				{
					_parentPopup.UpdateControls();
				}
			}
		}
		/// <summary>
		/// The entry text is trimmed before comparison, and a null stored name counts as empty.
		/// Unchanged names are therefore never sent, and clearing a null name does nothing.
		/// </summary>
		void SaveName()
		{
			string name = _nameEntry.Text.Trim();
			if ((_link.Name ?? "") != name)
			{
				Logger._x_x__xxx_xx_xx_xx__x_x(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("/æþ±ôöÈÆ\u0094Õ£¤µ÷ª\u008AÖÓ\u00812t", ""), new object[] { name }), 407);
				_link.Name = name;
				_brain.__xxxx__xx___x__xxxxx_(name, _link.Id);
			}
		}
		/// <summary>
		/// Themes each registered container and the entry, then passes the full list of interactive
		/// widgets to a second helper.
		/// </summary>
		void OnShown(object sender, System.EventArgs e)
		{
			foreach (Xwt.Widget widget in _themedWidgets)
			{
				_xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._x_x_x_x__x___x_xx__x(widget, true);
			}
			_xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.______x_x____x___x_xxxxx(new Xwt.Widget[] { _nameEntry, _colorSwatch, _thicknessButton, _directionButton, _directionCheckBox, _libraryButton, _infoButton, _typeButton, _editTypeButton });
		}
		protected override void OnContentMadeVisible()
		{
			if (((Xwt.Widget)_nameEntry).Sensitive)
			{
				((Xwt.Widget)_nameEntry).SetFocus();
				if (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
				{
					// On macOS, a zero-delay callback clears the selection and puts the caret at
					// the end of the text after focus has been set.
					__x_xxx__xx__xx__x__x__._x___xxxx_x_x____x_x(0, () =>
					{
						_nameEntry.SelectionLength = 0;
						_nameEntry.SelectionStart = _nameEntry.Text.Length;
						return false;
					});
				}
			}
		}
		/// <summary>
		/// Opens the picker with the link's own color, which may be null, and the current type
		/// color as its default. OnColorPicked handles the result.
		/// </summary>
		private void ShowColorPicker()
		{
			var color = _link.___xxx_x_x____x___xx_;
			_defaultColor = LinkTypeColor;
			_colorPicker = new _x__x_xxx__x_x__xxx__x__(_colorSwatch, color, _defaultColor, true, 0, 0);
			_colorPicker._xxx____xx__x__xxx__x_ += OnColorPicked;
			((Xwt.WindowFrame)_colorPicker).Show();
		}
		/// <summary>
		/// Stores the picked color on the link, repaints the swatch background from LinkColor and
		/// persists the color through _brain.
		/// </summary>
		void OnColorPicked()
		{
			Logger._x_x__xxx_xx_xx_xx__x_x(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("åØ°ë¾°\u008E\u008CÎ\u0096\u0093hd`9TH\u000EN\u000C>", "`þwßÛÙp\u0082ÜÔgÛ\u009AQ#;X"), new object[] { _colorPicker.__xx_x___x_x_x_xx_xx_x__ }), 463);
			_link.___xxx_x_x____x___xx_ = _colorPicker.__xx_x___x_x_x_xx_xx_x__;
			((Xwt.Widget)_colorSwatch).BackgroundColor = LinkColor;
			_brain.___xx_xx_xxxxx_x___x___x(_link.Id, _link.___xxx_x_x____x___xx_);
		}
		/// <summary>
		/// The popup can close only when the color picker allows it (or none exists), no
		/// type-editor child is visible and no library menu is open.
		/// </summary>
		public override bool CanClose => _colorPicker?.CanClose != false
										 && _typePopup?.Visible != true
										 && _menuOpen == false;
		/// <summary>
		/// Resolves the color in order: the link's own color, then the type color, then
		/// _defaultColor.
		/// </summary>
		Xwt.Drawing.Color LinkColor => __x_xxx__xx__xx__x__x__.______xx_x___x__x__xx__x(_link.___xxx_x_x____x___xx_ ?? LinkTypeColor);
		/// <summary>
		/// Cycles None → OneWay → Reverse. From Reverse it goes back to OneWay when the check box
		/// is on, otherwise to None. Each step sets the button image, and the new state is applied
		/// at the end.
		/// </summary>
		void CycleDirectionMode()
		{
			if (_directionMode == DirectionMode.None)
			{
				_directionMode = DirectionMode.OneWay;
				_directionButton.___x_x___x_x_xxx_xx_x = __x_xxx__xx__xx__x__x__.___x__xx__x____x__x__(Decode("ReqYPHYY\u0010\u0001) 1\u0015\u0007\u001FX4éêõüÓ\u0089ìÀÈ·¥¿«ñ\u008A\u0084\u009A\u0090Qcvpk\u0008]Z\\", "#ã\u0085y7;¶"), true);
			}
			else if (_directionMode == DirectionMode.OneWay)
			{
				_directionMode = DirectionMode.Reverse;
				_directionButton.___x_x___x_x_xxx_xx_x = __x_xxx__xx__xx__x__x__.___x__xx__x____x__x__(Decode("ãÖ\u00A0\u008E¡»\u0088\u0086Á²\u0098vgguQ\u0006f[\\#.!w\"\u0012\u001A\u0001\u0013íù¿ôöÈÆøÞ¤½þ§°\u0082", "\u001A~r¬\u0099?¨"), true);
			}
			else if (_directionMode == DirectionMode.Reverse)
			{
				if (_directionCheckBox.State == Xwt.CheckBoxState.On)
				{
					_directionMode = DirectionMode.OneWay;
					_directionButton.___x_x___x_x_xxx_xx_x = __x_xxx__xx__xx__x__x__.___x__xx__x____x__x__(Decode("\u0095\u00A0ª\u0094¯\u0085\u0082\u009C×Em|}iK[\u001Cp-&)0/M(\u0004\u000C\u000BéãçµÎÀÞÜì¬«»®Ï\u0098\u0081\u0091", "\u0007îD\u0087/#Q*5"), true);
				}
				else
				{
					_directionMode = DirectionMode.None;
					_directionButton.___x_x___x_x_xxx_xx_x = __x_xxx__xx__xx__x__x__.___x__xx__x____x__x__(Decode("-èâÌçýÊÄ\u009FüÚµ¦\u00A0´\u0092Ç¹\u009A\u009Fahg5`\\DCQ+?}6\u0008\u0006\u00043\u000Cñêþ·ÐÉÉ", "Æp\\åÒµhç\u008F@³\u0097Ú\""), true);
				}
			}
			ApplyDirection();
		}
		/// <summary>
		/// Builds the integer stored on the link. None gives -1. Otherwise bit 1 is always set, bit
		/// 4 is added when the check box is on and bit 2 is added for Reverse. For example, OneWay
		/// unchecked gives 1, OneWay checked gives 5, Reverse unchecked gives 3 and Reverse checked
		/// gives 7.
		/// </summary>
		void ApplyDirection()
		{
			int direction = -1;
			if (_directionMode != DirectionMode.None)
			{
				direction = 0;
				direction |= 1;
				if (_directionCheckBox.State == Xwt.CheckBoxState.On)
				{
					direction |= 4;
				}
				if (_directionMode == DirectionMode.Reverse)
				{
					direction |= 2;
				}
			}
			_link.Direction = direction;
			_brain.__x_xxx_xx__x___x__x_xx(direction, _link.Id);
		}
		/// <summary>
		/// Reloads the link-type collection and shows the link's type on the type button. It
		/// enables the edit-type button only when the type is found.
		/// </summary>
		void LoadLinkType()
		{
			_linkTypes = ((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.____x__x__x___x_xx_xxxxx<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__>)_brain._x__xx_xxx_x___x_xx_x__x())._x_xx_x__xx___x__x_x_x;
			// A null TypeId is treated as Guid.Empty, meaning no type, and the label shows
			// _noTypeText.
			System.Guid typeId = _link.TypeId ?? System.Guid.Empty;
			if (System.Guid.Empty.Equals(typeId))
			{
				_typeButton.Label = _noTypeText;
			}
			else
			{
				var entry = _linkTypes._x__x__x_______xxx__x_x(typeId);
				if (entry != null)
				{
					_linkType = ((WelreLio._xxx__xxx__xx__x__x_xxxx.__xx_xxxxx_xx__x_xxx_x__<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__>)entry)._xx__xx_x___xxx_xxx__xxx;
					_typeButton.Label = _linkType.Name;
					_editTypeButton.Sensitive = true;
				}
				else
				{
					// An id with no matching entry is only logged; the label and the edit-type
					// button keep their previous state.
					Logger._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("", "#ö§\u0015~3") + $"{_link.Id}" + Decode("M\u001D\u0008¢úõã¾ÑÃ\u0093Î¸¸ªö", "^/¯0") + $"{typeId}" + Decode("×\u0089ndws\u0002JQYP*8s8\u0004H\t\u0019\u0008êï¼", "Ë\\~QL_Â3"), System.Array.Empty<object>()), 548);
				}
			}
		}
		/// <summary>
		/// Handles a type-menu choice and then disposes the menu. The kind of the item selects the
		/// action.
		/// </summary>
		void OnTypeMenuItemSelected(____xxxxx__xxx_x_x_xxx_ menu, garvabex item)
		{
			switch (item._xxx___xx___xx__xxx___)
			{
				case _xxxxxx_xx_xxxx__xxx__x_._x__xxx_xxx____x_x_xx_x:
					// Picking a different type assigns it, persists it and reloads _linkType from
					// a fresh collection. Picking the type that is already assigned clears it
					// instead, so the same item toggles the type off.
					if (_link.TypeId != item._xxxx_xx_xxxx_x_x__x__xx.Id)
					{
						_typeButton.Label = item._xxxx_xx_xxxx_x_x__x__xx.NameForSearch;
						_link.TypeId = item._xxxx_xx_xxxx_x_x__x__xx.Id;
						_brain.______x___x____xxx__xx_x(_link.Id, item._xxxx_xx_xxxx_x_x__x__xx.Id);
						var linkTypes = ((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.____x__x__x___x_xx_xxxxx<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__>)_brain._x__xx_xxx_x___x_xx_x__x())._x_xx_x__xx___x__x_x_x;
						_linkType = ((WelreLio._xxx__xxx__xx__x__x_xxxx.__xx_xxxxx_xx__x_xxx_x__<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__>)linkTypes._x__x__x_______xxx__x_x(item._xxxx_xx_xxxx_x_x__x__xx.Id))._xx__xx_x___xxx_xxx__xxx;
						_editTypeButton.Sensitive = true;
					}
					else
					{
						_typeButton.Label = _noTypeText;
						_link.TypeId = default(System.Guid?);
						_brain.______x___x____xxx__xx_x(_link.Id, System.Guid.Empty);
						_linkType = null;
						_editTypeButton.Sensitive = false;
					}
					break;
				case _xxxxxx_xx_xxxx__xxx__x_.___xx____x__x_xxxxx__xx:
					// Opens a dialog for this link. It is placed at the mouse position and then
					// moved up and left by half its size, which centers it on the pointer; for a
					// 200×100 dialog, that is a shift of 100 and 50.
					var dialog = new _x_x____xxxx___x_xx___(Content, _brain, _link);
					dialog.Location = Xwt.Desktop.MouseLocation;
					dialog.X -= dialog.Width / 2d;
					dialog.Y -= dialog.Height / 2d;
					dialog.Show();
					// When the dialog raises this event, this popup is disposed.
					dialog._x_xxx_x___x_____xx__xx += (sender, e) =>
					{
						Dispose();
					};
					break;
				// Clears the type on both the link and _brain, with Guid.Empty as the stored id.
				case _xxxxxx_xx_xxxx__xxx__x_.____xxxx__xxxx___xx___xx:
					_typeButton.Label = _noTypeText;
					_link.TypeId = default(System.Guid?);
					_brain.______x___x____xxx__xx_x(_link.Id, System.Guid.Empty);
					_linkType = null;
					_editTypeButton.Sensitive = false;
					break;
			}
			menu?.Dispose();
		}
		/// <summary>
		/// Builds the thickness menu items only once, then attaches the button's click handler and
		/// sets the starting label.
		/// </summary>
		void SetupThicknessList()
		{
			// Ten items. The first carries -1, the value used for the default thickness, and the
			// rest carry fixed values from 50 to 1500. Each item captures LinkColor as it is when
			// the list is built.
			_thicknessItems ??= new List<___xx___xx_____x_xx_x___>
			{
				new ___xx___xx_____x_xx_x___(__xx____x__x_xxx______xx._xx_x_____xx_x____x____, __xx_xxxx_x_____xx_xx___._x_x_x___xx_x_xxxxxxxxxx, _xxxxxx_xx_xxxx__xxx__x_._x__xxx_xxx____x_x_xx_x, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx___x___x_x__xxx.None)
				{
					__xxxx_xx_xx_x___x__x__x = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decode("¹lm\u007FuF\u0006c_S/\u001B 6\u0010\u0002\u001C\u0001\u0015æù¿ÜúÀÌÁ×¶", "48Ò¾kâ\u0001Æ\u008FÙØ"), 1, false),
					_x___x__x____xx_xx____x_ = -1,
					_xxx___x__xxx_x_xxxx_ = new Xwt.Drawing.Color?(LinkColor)
				},
				new ___xx___xx_____x_xx_x___(__xx____x__x_xxx______xx._xx_x_____xx_x____x____, __xx_xxxx_x_____xx_xx___._x_x_x___xx_x_xxxxxxxxxx, _xxxxxx_xx_xxxx__xxx__x_._x__xxx_xxx____x_x_xx_x, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx___x___x_x__xxx.None)
				{
					__xxxx_xx_xx_x___x__x__x = Decode("ÿøè", ""),
					_x___x__x____xx_xx____x_ = 50,
					_xxx___x__xxx_x_xxxx_ = new Xwt.Drawing.Color?(LinkColor)
				},
				new ___xx___xx_____x_xx_x___(__xx____x__x_xxx______xx._xx_x_____xx_x____x____, __xx_xxxx_x_____xx_xx___._x_x_x___xx_x_xxxxxxxxxx, _xxxxxx_xx_xxxx__xxx__x_._x__xxx_xxx____x_x_xx_x, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx___x___x_x__xxx.None)
				{
					__xxxx_xx_xx_x___x__x__x = Decode("1)>", "ÓÈÛ\u0087Ô£.É"),
					_x___x__x____xx_xx____x_ = 100,
					_xxx___x__xxx_x_xxxx_ = new Xwt.Drawing.Color?(LinkColor)
				},
				new ___xx___xx_____x_xx_x___(__xx____x__x_xxx______xx._xx_x_____xx_x____x____, __xx_xxxx_x_____xx_xx___._x_x_x___xx_x_xxxxxxxxxx, _xxxxxx_xx_xxxx__xxx__x_._x__xxx_xxx____x_x_xx_x, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx___x___x_x__xxx.None)
				{
					__xxxx_xx_xx_x___x__x__x = Decode("ÛßÍ", "\n=8k §DÄ\u001FÑ\u000F"),
					_x___x__x____xx_xx____x_ = 150,
					_xxx___x__xxx_x_xxxx_ = new Xwt.Drawing.Color?(LinkColor)
				},
				new ___xx___xx_____x_xx_x___(__xx____x__x_xxx______xx._xx_x_____xx_x____x____, __xx_xxxx_x_____xx_xx___._x_x_x___xx_x_xxxxxxxxxx, _xxxxxx_xx_xxxx__xxx__x_._x__xxx_xxx____x_x_xx_x, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx___x___x_x__xxx.None)
				{
					__xxxx_xx_xx_x___x__x__x = Decode("ÙÜÉ", "ð²ßhøÒ\u009DêN"),
					_x___x__x____xx_xx____x_ = 200,
					_xxx___x__xxx_x_xxxx_ = new Xwt.Drawing.Color?(LinkColor)
				},
				new ___xx___xx_____x_xx_x___(__xx____x__x_xxx______xx._xx_x_____xx_x____x____, __xx_xxxx_x_____xx_xx___._x_x_x___xx_x_xxxxxxxxxx, _xxxxxx_xx_xxxx__xxx__x_._x__xxx_xxx____x_x_xx_x, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx___x___x_x__xxx.None)
				{
					__xxxx_xx_xx_x___x__x__x = Decode(";!&", "@\u008EdÔ$f\u0005`°\u00AD\u000CØ¸wZ"),
					_x___x__x____xx_xx____x_ = 300,
					_xxx___x__xxx_x_xxxx_ = new Xwt.Drawing.Color?(LinkColor)
				},
				new ___xx___xx_____x_xx_x___(__xx____x__x_xxx______xx._xx_x_____xx_x____x____, __xx_xxxx_x_____xx_xx___._x_x_x___xx_x_xxxxxxxxxx, _xxxxxx_xx_xxxx__xxx__x_._x__xxx_xxx____x_x_xx_x, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx___x___x_x__xxx.None)
				{
					__xxxx_xx_xx_x___x__x__x = Decode("iMZ", ""),
					_x___x__x____xx_xx____x_ = 500,
					_xxx___x__xxx_x_xxxx_ = new Xwt.Drawing.Color?(LinkColor)
				},
				new ___xx___xx_____x_xx_x___(__xx____x__x_xxx______xx._xx_x_____xx_x____x____, __xx_xxxx_x_____xx_xx___._x_x_x___xx_x_xxxxxxxxxx, _xxxxxx_xx_xxxx__xxx__x_._x__xxx_xxx____x_x_xx_x, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx___x___x_x__xxx.None)
				{
					__xxxx_xx_xx_x___x__x__x = Decode("ºº«", ""),
					_x___x__x____xx_xx____x_ = 700,
					_xxx___x__xxx_x_xxxx_ = new Xwt.Drawing.Color?(LinkColor)
				},
				new ___xx___xx_____x_xx_x___(__xx____x__x_xxx______xx._xx_x_____xx_x____x____, __xx_xxxx_x_____xx_xx___._x_x_x___xx_x_xxxxxxxxxx, _xxxxxx_xx_xxxx__xxx__x_._x__xxx_xxx____x_x_xx_x, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx___x___x_x__xxx.None)
				{
					__xxxx_xx_xx_x___x__x__x = Decode("", ""),
					_x___x__x____xx_xx____x_ = 1100,
					_xxx___x__xxx_x_xxxx_ = new Xwt.Drawing.Color?(LinkColor)
				},
				new ___xx___xx_____x_xx_x___(__xx____x__x_xxx______xx._xx_x_____xx_x____x____, __xx_xxxx_x_____xx_xx___._x_x_x___xx_x_xxxxxxxxxx, _xxxxxx_xx_xxxx__xxx__x_._x__xxx_xxx____x_x_xx_x, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.______xx___x___x_x__xxx.None)
				{
					__xxxx_xx_xx_x___x__x__x = Decode("ÃÌ/8", ""),
					_x___x__x____xx_xx____x_ = 1500,
					_xxx___x__xxx_x_xxxx_ = new Xwt.Drawing.Color?(LinkColor)
				}
			};
			// As with the type menu, a click is ignored while the previous menu reports the flag.
			// Otherwise a new menu is built from _thicknessItems.
			_thicknessButton.Clicked += (sender, e) =>
			{
				if (_thicknessMenu != null && _thicknessMenu._x____xx__xx___x___x_x_x)
				{
					return;
				}
				_thicknessMenu = new ____xxxxx__xxx_x_x_xxx_(Content, _xx_x_xxxxx_x_x_xx_xx_x_._x__x___x_xx___xxx(_thicknessButton), ((Xwt.Widget)_thicknessButton).ParentWindow, _brain, null, false, null, true, false, false);
				_thicknessMenu._xx_x_x_x___x__xxx_x_x_x(_thicknessItems);
				_thicknessMenu._x_x___x_xxxxxx_x_x_xxx += (menuSender, menuArgs) =>
				{
					OnThicknessSelected(_thicknessMenu, menuArgs.____x__xxxxxxx___xxxx__);
				};
			};
			// Only a positive thickness is looked up, and only an exact match with an item value
			// changes the label. Any other value keeps _defaultThicknessText.
			if (_link.Thickness > 0)
			{
				foreach (var thicknessItem in _thicknessItems)
				{
					if (_link.Thickness == thicknessItem._x___x__x____xx_xx____x_)
					{
						_thicknessButton.Label = thicknessItem.__xxxx_xx_xx_x___x__x__x;
						break;
					}
				}
			}
		} // SetLabelList
		/// <summary>
		/// The menu item's index selects an entry in _thicknessItems, so the menu order must match
		/// the list order. For example, index 2 stores 100 and shows that item's label.
		/// </summary>
		void OnThicknessSelected(____xxxxx__xxx_x_x_xxx_ menu, garvabex item)
		{
			// Index 0 is the default entry, so it and any non-positive index reset the label and
			// store -1.
			if (item.___xx__x_xxx_xx___x____x > 0)
			{
				_link.Thickness = _thicknessItems[item.___xx__x_xxx_xx___x____x]._x___x__x____xx_xx____x_;
				_thicknessButton.Label = _thicknessItems[item.___xx__x_xxx_xx___x____x].__xxxx_xx_xx_x___x__x__x;
			}
			else
			{
				_thicknessButton.Label = _defaultThicknessText;
				_link.Thickness = -1;
			}
			// Logs the new thickness, sends it to _brain and disposes the menu.
			Logger._x_x__xxx_xx_xx_xx__x_x(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("ePV%&:>\u0011\u001AP\u0014\u0016äâôÿÅ\u0088ÛÙ\u0087ä°â¤", "/zt\u0013pÑ\u001C"), new object[] { _link.Thickness }), 649);
			_brain._xxxx_x_xxx_____x_x__x__(_link.Thickness, _link.Id);
			menu?.Dispose();
		} // SetLabel
		/// <summary>
		/// Starts from a location obtained for a widget, adds offsets from the info looked up by
		/// id, shifts X left by half the popup width and Y down by half its height, and then
		/// applies the current window's screen.
		/// </summary>
		public void PositionToCenter()
		{
			var location = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._x_xxx__x_x__x_x__x____(__x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x.__xxxx_x_x____xxxx__x_);
			WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__._x_x_xxxx_x__xxxxxxxxx_ info;
			__x___x_x__xxxx_xx_x___x.____xxxxxxx___x___xxx_xx.__xx_xxx___xx__xxxxxx_(__x___x_x__xxxx_xx_x___x.____xxxxxxx___x___xxx_xx.__x_xxxx_x__x_x___x_x__.Id, out info);
			location.X += info.__x_x___x_x___x_xxxxxxx_.__x__x__xx____xxx_x_xxxx - base.Width / 2d;
			location.Y += info.__x_x___x_x___x_xxxxxxx_._x_xx__x____xxx___ + base.Height / 2d;
			base.Location = location;
			___xx__x_xxxxx_xxx_x__xx(((Xwt.WindowFrame)__x___x_x__xxxx_xx_x___x.Current).Screen);
		}
	}
}
