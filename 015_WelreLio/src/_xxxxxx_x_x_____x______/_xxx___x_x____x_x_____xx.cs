/*
 * Provides a small popup editor for one link of a brain: its name, colour, thickness, direction
 * and link type. The constructor builds the widgets, wires their events, then fills them from the
 * link with the refresh method, which is public and is called again whenever the brain reports a
 * change to this link. Each edit is written at once to the in-memory link and sent to the brain by
 * Id. The name alone is saved late, on close, which runs once whether the window is dismissed or
 * disposed. In type-editor mode the same class edits a link type and closes together with the
 * editor that opened it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Brain.UIFramework;
using ICSharpCode.SharpZipLib.Zip;
using Brain;
using WelreLio.Data.Sqlite;
using WelreLio.UI;
using Newtonsoft.Json;
using System.Data.SQLite;
using WelreLio._xxxxxx_x_x_____x______;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;
using WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____;
using WelreLio._x__xx___x_xx___xx_x____;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio._xxxxxx_x_x_____x______
{
	/// <summary>
	/// Popup window that edits a single link, or a link type when isTypeEditor is set.
	/// </summary>
	public class _xxx___x_x____x_x_____xx : _xx_x_x_____xx_xx_x___x_
	{
		/// <summary>
		/// UI-side direction cycle; SetDirection turns it into the stored bit value, with None
		/// stored as -1.
		/// </summary>
		enum DirectionState { 
			None, 
			Forward, 
			Reverse, 
		}
		/// <summary>
		/// Logger whose category name is built at load time by Decode.
		/// </summary>
		static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Log = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(Decode("\03\u0007+\u0002\u0016\u0017ë¢×ÿÒÃÛÙÍê\u0087»·\u008B·\u009C\u009A\u008CayfpETj\\]/%6", "µ&¡ÖÖN\u0015\u00150\u009DÝd£\u0093ÙÂZ"));
		/// <summary>
		/// On Mac the thickness and type buttons get no left margin and a wider width; elsewhere 10
		/// and 135.
		/// </summary>
		static readonly double ButtonMarginLeft = WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 0 : 10;
		static readonly double ButtonWidth = WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 150 : 135;
		WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx brain;
		WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_ link;
		bool isTypeEditor;
		/// <summary>
		/// Owner editor when this instance edits a type; Close disposes it, and brain changes
		/// refresh it.
		/// </summary>
		_xxx___x_x____x_x_____xx parentWindow;
		/// <summary>
		/// Invoked once, at the end of Close.
		/// </summary>
		System.Action onClosed;
		________x__x_____x_xx_ colorPicker;
		/// <summary>
		/// Fallback colour from the brain's settings; OpenColorPicker may overwrite it with the
		/// current type's colour, and the new value persists for later LinkColor reads.
		/// </summary>
		WelreLio._x__xx___x_xx___xx_x____._xxx__x___xxxx__xxxxx_x_ defaultColor;
		_xx__x_xxx_x_xxxx__xxxxx colorSwatch;
		TextEntry nameEntry;
		_x_x__xx__x__x__xxxxxx__ menuButton;
		Button thicknessButton;
		Button typeButton;
		CheckBox directionCheckBox;
		/// <summary>
		/// Kept so OnDisposed can dispose the last menu opened.
		/// </summary>
		Menu activeMenu;
		DirectionState directionState;
		const double WindowWidth = 373;
		const double WindowHeight = 115;
		const double WideSpacing = 6;
		/// <summary>
		/// Row spacing is the wide value on Mac and 3 elsewhere.
		/// </summary>
		double rowSpacing = WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? WideSpacing : 3;
		string noTypeLabel = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("\u0005!.:2\u0003E&\u0011ïòéýèóØÞÈÚ´¹½¾\u0091Ç¤\u008E\u008Ec", "×úÒ\u009Bm1"), 0, false);
		/// <summary>
		/// Name last loaded from the link; the refresh method overwrites the entry only while its
		/// text still equals this, so a refresh does not wipe text the user has typed.
		/// </summary>
		string originalName = "";
		/// <summary>
		/// Created in a field initializer, before the constructor body runs, so BuildLayout can
		/// pack it; CreateIconButton is static because field initializers cannot call instance
		/// members.
		/// </summary>
		_x_x__xx__x__x__xxxxxx__ editTypeButton = CreateIconButton("hy{}\x7fk|", Decode("\r962\n\u000B]6èæäÆïËÛ×Ë´®«¦ò¦\u008E\u0098\u008CT~~p", ""));
		string defaultThicknessLabel = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("¤\u008E\u008F\u0099\u0093c%^pNL~GS3/#,6\u0003\u001EZ?çïñâòÑ", ""), 0, false);
		/// <summary>
		/// Containers and widgets collected during layout and styled together in OnShown.
		/// </summary>
		List<Widget> themedWidgets = new List<Widget>();
		WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_ linkType;
		_xxx___x_x____x_x_____xx typeWindow;
		/// <summary>
		/// Loaded by LoadLinkType and looked up by Guid; the type picker is handed a member of this
		/// collection.
		/// </summary>
		WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x__x_x__xx__x_xx_x__x_<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_, Guid> linkTypes;
		_x____xx_xx_x__xx___x_x typePicker;
		/// <summary>
		/// Set only on Windows while the menu opened from menuButton is up; it is one of the
		/// conditions in the overridden flag property near the end.
		/// </summary>
		bool isMenuOpen;
		/// <summary>
		/// Guards Close so its side effects run once even though both the explicit close and
		/// Disposed call it.
		/// </summary>
		bool isClosed;
		List<_xx_xxxxx_xx___x_xx__> thicknessItems;
		__x__x______xxx_xxxxxx__ thicknessPicker;
		/// <summary>
		/// Builds a fixed 24 by 24 button with a localised tooltip.
		/// </summary>
		static _x_x__xx__x__x__xxxxxx__ CreateIconButton(string label, string tooltip)
		{
			var button = new _x_x__xx__x__x__xxxxxx__(label, (string)null) { TooltipText =  WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(tooltip, 0, false), WidthRequest = 24, HeightRequest = 24 };
			return button;
		}
		/// <summary>
		/// Reverses a character XOR: the seed is the sum of the key's first four characters, and
		/// character i is XORed with (seed + 7i) mod 255, since % binds tighter than ^. Example:
		/// seed 100 at i = 2 gives mask 114. Applying it twice returns the input.
		/// </summary>
		static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		/// <summary>
		/// Draws the swatch as a filled rectangle with an outline. The half-pixel inset keeps the
		/// stroke inside the bounds, and FillPreserve keeps the path so Stroke can reuse it.
		/// </summary>
		void DrawColorSwatch(Xwt.Drawing.Context context, Rectangle dirtyRect, Rectangle bounds)
		{
			var inner = bounds.Inflate(-0.5, -0.5);
			context.Rectangle(inner);
			context.SetColor(LinkColor);
			context.FillPreserve();
			context.SetColor(_x_x_xx_x__xx___x_xxx_._xx__x__x_xxxxxxx__x_x);
			context.Stroke();
		}

		_x_x__xx__x__x__xxxxxx__ directionButton = CreateIconButton(Decode("rEQy0(99p!\t\0\u0011õçÿ¸ÔÉÊÕÜ³é\u008C\u00A0¨\u0097\u0085\u009F\u008B.kg{wf[DYSh=:<", ""), Decode("", "vZeÈÝÚ4"));
		_x_x__xx__x__x__xxxxxx__ actionButton = CreateIconButton(Decode("", "\u008D\u0007Ü\\¡Å¨²wz"), Decode("", "d\u007F:\u0092ûÄ×ÆP±¹"));
		/// <summary>
		/// A null editedLink makes the editor work on the link taken from the brain context. An
		/// owner is only expected together with typeEditor.
		/// </summary>
		public _xxx___x_x____x_x_____xx(Widget anchor , WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx brainContext , System.Action closedCallback , WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_ editedLink= null ,bool typeEditor=false  ,_xxx___x_x____x_x_____xx owner = null)
			: base(anchor)
		{
			brain = brainContext;
			onClosed = closedCallback;
			if(editedLink == null) { link = brainContext.___xx_x_xx____xxxx__x__x._xx_____x___xx___x__x_x; } else {link = editedLink; } 
			isTypeEditor = typeEditor;
			parentWindow = owner;

			var settings = brainContext._x_x_xx_xx_x__x_____x_x_.____x__xx___x_xxxxx_xx_x;
			defaultColor = settings._x_x_x__x__x_xx_x__x__x.___xx_xxxxxx___x_xx__xxx;

			// The order matters: handlers and the refresh both touch widgets that only exist after
			// BuildLayout.
			BuildLayout();
			AttachHandlers();
			_xx_xx__x_x____x__x_xxx_();
			// Static event subscription; Close removes it, so a closed window stops reacting to
			// brain changes.
			WelreLio._x__xx_xxx___x_xxxxx__xx._xxxxxx_xx_xxx___x_xx__x._x_____x___x__x__xxxx___ += OnBrainChanged;
			Disposed += OnDisposed;
		}

		protected override bool _xx_x__xxx_x___xxx__x_xx { get { return true; } }

		/// <summary>
		/// Three rows: name with colour swatch, then thickness and direction, then menu, action and
		/// type controls. Platform checks adjust margins.
		/// </summary>
		void BuildLayout()
		{
			var root = new VBox();
			themedWidgets.Add(root);
			double margin = 10;
			root.Spacing = 5;
			{
				var nameRow = new HBox();
				nameRow.MarginTop = margin;
				nameRow.MarginLeft = margin;
				nameRow.MarginBottom = 5;
				nameRow.Spacing = rowSpacing;
				root.PackStart(nameRow);
				themedWidgets.Add(nameRow);
				{
					var nameColumn = new VBox();
					nameColumn.Spacing = margin;
					nameRow.PackStart(nameColumn, true);
					themedWidgets.Add(nameColumn);
					nameEntry = new ____x_x_____xxx_xx_xx___();
					// Assigning Text here raises Changed again; the helper's result is checked by
					// the same test on that second pass.
					nameEntry.Changed += (sender, e) =>
					{
						if(nameEntry.Text.Contains(Decode("Ú", "hé®Ï¤öç")))
						{
							nameEntry.Text = DistribHelpers._x_xxx___xxx_xx_x____xxx(nameEntry.Text);
						}
					};
					nameEntry.PlaceholderText =  WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText("The name of the link", 0, false);
					nameColumn.PackStart(nameEntry);
					themedWidgets.Add(nameEntry);
					colorSwatch = new _xx__x_xxx_x_xxxx__xxxxx(DrawColorSwatch);
					colorSwatch.WidthRequest = 20;
					colorSwatch.MarginRight = margin;
					// The swatch is packed on nameRow, not with the entry, so it sits to the right
					// of the name column.
					nameRow.PackStart(colorSwatch);
				}
			}

			var styleRow = new HBox();
			styleRow.MarginLeft = margin;
			styleRow.Spacing = rowSpacing;
			if(WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows) { styleRow.MarginTop = 5;}
			root.PackStart(styleRow);
			themedWidgets.Add(styleRow);
			// The caption stays the default label unless InitThicknessItems finds an item matching
			// the link's thickness.
			thicknessButton = new ___x__xxxx_x_x___xxx_xx_(defaultThicknessLabel) { MarginLeft = ButtonMarginLeft, WidthRequest = ButtonWidth };
			styleRow.PackStart(thicknessButton);
			directionButton.VerticalPlacement = WidgetPlacement.Center;
			styleRow.PackStart(directionButton);

			directionCheckBox = new _xx____xxx_xx_x_x_xxxx_x { Label = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("ÇãðôðÁ\u0083øÒ¬¢\u0080¥±\u0095\u0089\u0081\u008Eklc9QKId[8", "E\u0006´\u0083¢xÙ>Ð"), 0, false) };
			directionCheckBox.VerticalPlacement = WidgetPlacement.Center;
			styleRow.PackStart(directionCheckBox);
			{
				var typeRow = new HBox();
				typeRow.MarginLeft = margin;
				typeRow.Spacing = 0;
				if(WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows) { typeRow.MarginTop = 10;}
				root.PackStart(typeRow);
				themedWidgets.Add(typeRow);

				menuButton = CreateIconButton(Decode("þÙÝý´¬½µÌ\u00AD\u0095\u0084\u0095rbd5kDQP[6b\u0011/\u0015\u001C\0\u0018\u000EªÊñíÉÈÀ\u009BÌ\u00AD\u00AD", ""), Decode("", "\u0084Ô),ljÙ_%:%"));
				menuButton.____x__xx_xxxxxx__x_xx_x = true;
				if(WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
				{
					menuButton.MarginTop = 4;
					menuButton.MarginBottom = 7;
					actionButton.MarginTop = 4;
					actionButton.MarginBottom = 7;
				}
				typeRow.PackStart(menuButton);

				typeRow.PackStart(actionButton);

				typeButton = new ___x__xxxx_x_x___xxx_xx_(noTypeLabel) { MarginLeft = ButtonMarginLeft, WidthRequest = ButtonWidth };
				typeRow.PackStart(typeButton);
				typeRow.PackStart(editTypeButton);

				// Enabled only once a type is resolved, in LoadLinkType or OnTypePicked.
				editTypeButton.Sensitive = false;

				// When the static flag is false, the type controls are hidden and replaced by a
				// label and an image button whose click calls a static method.
				if(!___xxxx_x_x_xx__x_____x.__x_x____x_x__x__xxxxxx_)
				{
					typeButton.Visible = false;
					editTypeButton.Visible = false;

					typeRow.PackStart(new __x_xx_x_x__xxxxxxxx___x(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("", "é:Iu\u0087\u001D¨\t`,"), 0, false)) { MarginBottom = 6, MarginRight = 5 });

					_xx_xxxxx_xx_xx_xxxx___x @in = new _xx_xxxxx_xx_xx_xxxx___x(___xxxx_x_x_xx__x_____x.Images._______x__xx____xx____x(Decode("TokWnBC_\u0016{#>?/\r\u0019^>\u0013äëöé\u008FøÝÙ\u0093´¥µ", "×)r\u008C¾Z\u0016")), ButtonStyle.Flat) { MarginBottom = 4 };
					@in._xx_xxxxxxx_x__xxx__ += (sender, e) => { ___xxxx_x_x_xx__x_____x._xx_xxxxxx_xxxxxx_x_x_x(null, false); };
					typeRow.PackStart(@in);
				}

				// A type has no type of its own, so the type controls are hidden in editor mode.
				if(isTypeEditor) { typeButton.Visible = false; editTypeButton.Visible = false; }					
			}

			Content = root;
			Width = WindowWidth;
			Height = WindowHeight;
			// Needs thicknessButton to exist, and reads link and LinkColor for the item colours.
			InitThicknessItems();
		}

		void AttachHandlers()
		{
			Shown += OnShown;
			colorSwatch.ButtonReleased += (sender, e) => { OpenColorPicker(); };
			// Checking the box while no direction is set first cycles to Forward, so the checkbox
			// bit is never stored without a direction. Because CycleDirection already applies,
			// that path applies twice with the same values.
			directionCheckBox.Clicked += (sender, e) =>
			{
				if(directionState == DirectionState.None) { CycleDirection();}
				ApplyDirection();
			};

			directionButton._xx_xxxxxxx_x__xxx__ += (sender, e) => { CycleDirection(); };

			menuButton._xx_xxxxxxx_x__xxx__ += (sender, e) => 
			{
				Menu menu;
				// Editor mode builds a different menu from the same button.
				if(isTypeEditor) { menu = ___xxxxx_xx___x_x____x_x._xx____x__x_xxx__xxxxx(menuButton); }
				else { menu = ___xxxxx_xx___x_x____x_x._x__xxx____x_xxxx_xx__(menuButton); }
				// On Windows the button and isMenuOpen are flagged until the menu's Closed event
				// clears them.
				if(WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsWindows)
				{
					menuButton.__x_x___xxxx_xxxxx___xx_ = true;
					isMenuOpen = true;
					menu.Closed += (menuSender, menuArgs) =>
					{
						menuButton.__x_x___xxxx_xxxxx___xx_ = false;
						isMenuOpen = false;
					};
				}
				activeMenu = menu;
			};

			actionButton._xx_xxxxxxx_x__xxx__ += (sender, e) =>
			{
				___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_._xxx_xxx____x_x___xx>()._xx_xx__x_x__xx___xxx_xx(new ____x__x_xx_x____xxx___x(_xxxxxx_____xx__xxx__._x_xxx___xx__xx____xxxx_));
			};

			typeButton.Clicked += (sender, e) => {
				// While an existing picker reports its flag, further clicks are ignored; otherwise
				// a new picker is created and subscribed.
				if(typePicker !=null && typePicker._____x_xx___x__xxxx__) { return; }
				typePicker = new _x____xx_xx_x__xx___x_x(Content ,_xxxx__xxxx_x__xx__xxx__._x_xx___x_x___x___xx_(typeButton),typeButton.ParentWindow ,brain , ((WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x____x____x_xxxxxxx_xx<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_>)linkTypes).____xxxx_x__x_xx_x_x , linkType , LinkColor , typeButton.Label, true );
				typePicker.__x__xx_xxxxx__x_x__xxx += (pickerSender, pickerArgs ) => { OnTypePicked(typePicker , pickerArgs._______x_xxxx_x_x_xx__x_); };
			};

			editTypeButton._xx_xxxxxxx_x__xxx__ += (sender, e) =>
			{
				// Opens a second editor of this class in type-editor mode on the current type,
				// with this window as owner. Closing that editor disposes this one.
				typeWindow = new _xxx___x_x____x_x_____xx(	Content, brain ,null  , linkType , true , this );
				var location = ___xxxx_x_x_xx__x_____x.Platform.____xxx_x__x_____xxx__(editTypeButton);
				typeWindow.Location = location;
				typeWindow._xx___xxx__x_x_x_xx_xx_(Screen) ;
				typeWindow.Show();
			};

			nameEntry.KeyPressed += (sender, e) =>
			{
				// Enter closes the window without discarding, so the name is saved.
				if(e.Key == Key.Return || e.Key == Key.NumPadEnter) { __x__xxxxx_x______xx____(false); }
			};

			DistribHelpers._x_x_x__x_xx___x__x_x__x(nameEntry, 1024);
		}
		public void _xx_xx__x_x____x__x_xxx_()
		{
			// On the first call the entry and originalName can both be empty, so the link's name
			// is loaded. A null name is stored as "" so the comparison keeps working.
			if(originalName == nameEntry.Text) { nameEntry.Text = link.Name; originalName = link.Name ?? ""; }
			// Reset first, then rebuilt from the link's direction bits.
			directionState = DirectionState.None;
			if(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_.__x_xx__xx_x_xxxxx_x___x(link.Direction)) { directionCheckBox.State = CheckBoxState.On; }
			if(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_.__x____xxx______xxx_x_(link.Direction))
			{
				if(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_._x_x__xx_x_xx_xxxx__x__(link.Direction))
				{
					directionState = DirectionState.Reverse;
					directionButton._x_xxx_xxxx__xx___x__xx_ = DistribHelpers._xx_x__x___xxxx_x___xx_(Decode("ùÜÞ\u0080»±¾°Ë¨\u0096\u0089i}\u007Fg0lAR]$;a\u0014(\u0010\u001F\u001D\u0017ó©âüòÈæÔÞËè½º¼", ""), true);
				}
				else
				{
					directionState = DirectionState.Forward;
					directionButton._x_xxx_xxxx__xx___x__xx_ = DistribHelpers._xx_x__x___xxxx_x___xx_(Decode("²\u0085\u0091¹qkxv1bHGP6& y\u0017\u0008\r\u0014\u001Fò¦ÍãéÐÄÜÊî«§»·±\u0083\u0096\u0090t)~{{", ">þy0Ù"), true);
				}
			}
			// Type loading is skipped in editor mode because the edited object is itself a type.
			if(!isTypeEditor) { LoadLinkType(); }
			colorSwatch.BackgroundColor = LinkColor;
			// Editor mode is always editable; otherwise a brain query on the link's Id with a
			// fixed value decides. The result enables or disables every input.
			var canEdit = (isTypeEditor || brain._x_x__xxxx_____x____xx_((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_)3, ((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)link).Id));
			nameEntry.Sensitive = canEdit;
			colorSwatch.Sensitive = canEdit;
			thicknessButton.Sensitive = canEdit;
			typeButton.Sensitive = canEdit;
			directionCheckBox.Sensitive = canEdit;
			directionButton.Sensitive = canEdit;
		}

		/// <summary>
		/// Close runs before the base call, so the name is saved before the base behaviour.
		/// </summary>
		public override void __x__xxxxx_x______xx____(bool discard)
		{
			Close(discard);
			base.__x__xxxxx_x______xx____(discard);
		}

		void OnDisposed(object sender, EventArgs e)
		{
			// Disposal also saves the name; when the explicit close already ran, isClosed makes
			// this a no-op.
			Close(false);
			activeMenu?.Dispose();
		}
		void Close (bool discard)
		{
			if(isClosed) { return; }
			isClosed = true;
			// Only the name is saved here; every other field was already sent to the brain when it
			// was edited.
			if(!discard) { SaveName(); }
			WelreLio._x__xx_xxx___x_xxxxx__xx._xxxxxx_xx_xxx___x_xx__x._x_____x___x__x__xxxx___ -= OnBrainChanged;
			// A type editor takes its owning editor down with it.
			if(isTypeEditor && parentWindow != null) { parentWindow.Dispose(); }
			if(_x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_ != null) { _x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_._____xxxxxx_xx_xxx______(null); }
			if(onClosed != null) { onClosed(); }
		}

		void OnBrainChanged(object sender, WelreLio._x__xx_xxx___x_xxxxx__xx._x_xxx______x__xxx____ e)
		{
			// Events from other brains are ignored.
			if(e.____xx_x_xxxx__x_x__._xxxx_xxxxxx__xxx__xx_x != brain._xxxx____x__xx____x_x_x) { return; }
			var change = e.____xx_x_xxxx__x_x__._x_xx_x_x__x____x__xx_x_.FirstOrDefault(item => item._xxx__x__xx_xx__xx_xx==((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)link).Id );
			// FirstOrDefault on a struct returns default when nothing matches, so this test means
			// "this link changed".
			if(!change.Equals(default(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx__x___x_xx_xxx_x___)))
			{
				// When the change's flag is set, this window and any type window it opened are
				// disposed. Otherwise the link is reloaded and the widgets refreshed.
				if(change._____xx__xx_xx__xx__xx)
				{
					Dispose();
					typeWindow?.Dispose();
				}
				else
				{
					var result = brain._x_x_x__xx__xx___xxx__x_(((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)link).Id , true);
					link = result.Link;
					_xx_xx__x_x____x__x_xxx_();
				}

				// A type editor also refreshes its owner, which may display this type's name or
				// colour.
				if(isTypeEditor) { parentWindow._xx_xx__x_x____x__x_xxx_(); }
			}
		}

		void SaveName()
		{
			// Trimmed before comparing. Example: the entry holds "  Idea " and the link is named
			// "Idea", so nothing is written.
			var name = nameEntry.Text.Trim();
			if ((link.Name ?? "") != name)
			{
				Log.______x_x_____x____x___x(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x("xlfnl~|mifxfe\x7f?oH|Y}{xfxv?yIr\\{qm}{HGxd\x7fqq~sfHZ{lY{k}~qmt:{w{z|qm", new object [] { name }), 410);
				link.Name = name;
				brain.____x__x_x___xxxxxx_x__(name, ((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)link).Id);
			}
		}

		void OnShown(object sender , EventArgs e)
		{
			// Styling runs on show, after every themed widget has been packed.
			foreach(var widget in themedWidgets) { ___xxxx_x_x_xx__x_____x.Platform.___xx___x_x_____xx__x__x(widget , true); }
			___xxxx_x_x_xx__x_____x.Platform.__x__xxx___xxxxx__xxx_(nameEntry,  colorSwatch,  thicknessButton,  directionButton,  directionCheckBox,  menuButton,  actionButton,  typeButton,  editTypeButton);
		}

		/// <summary>
		/// Focuses the name only when it is editable. On Mac, a callback scheduled with 0 clears
		/// the selection and puts the caret after the last character.
		/// </summary>
		protected override void __x_xx___x_xxx_xx____xx()
		{
			if(nameEntry.Sensitive) 
			{
				nameEntry.SetFocus();
				if(WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac)
				{
					DistribHelpers._x_x____x__xxx_xx_x_x__x(0, ()=> { nameEntry.SelectionLength = 0; nameEntry.SelectionStart = nameEntry.Text.Length; return false; });
				}
			}
		}
		/// <summary>
		/// The type's colour if there is one, else defaultColor.
		/// </summary>
		WelreLio._x__xx___x_xx___xx_x____._xxx__x___xxxx__xxxxx_x_ TypeColor { get { return ((linkType == null) ? (WelreLio._x__xx___x_xx___xx_x____._xxx__x___xxxx__xxxxx_x_?) null : linkType._xxxx____x__x_____x_x_x_) ?? defaultColor; } }

		void OpenColorPicker()
		{
			var linkColor = link._x_x__x_x_xxx_x_____x_x;
			var typeColor = ((linkType == null) ? (WelreLio._x__xx___x_xx___xx_x____._xxx__x___xxxx__xxxxx_x_?) null : linkType._xxxx____x__x_____x_x_x_);
			// The picker's fallback becomes the type colour when there is one.
			defaultColor = typeColor ?? defaultColor;
			// The picker is anchored to the swatch and starts from the link's own colour, which
			// may be null.
			colorPicker = new ________x__x_____x_xx_(colorSwatch, linkColor, defaultColor, true, 0, 0);
			colorPicker._xx__x__xxxx_x_x_xx_xx_x += OnColorPicked;
			colorPicker.Show();
		}
		void OnColorPicked()
		{
			{
				Log.______x_x_____x____x___x(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decode("Ôëá¼ÏÃßÓ\u009F¥¢¸´\u0090É\u0084\u0098Þ}=i", "iïëB"), new object [] { colorPicker._xxx_____x__x____xxx_xx_ }), 466);
				// Stored on the link, shown in the swatch, then sent to the brain by Id.
				link._x_x__x_x_xxx_x_____x_x = colorPicker._xxx_____x__x____xxx_xx_;
				colorSwatch.BackgroundColor = LinkColor;
				brain.__xxxx____xx_xxxxx___x__(((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)link).Id, link._x_x__x_x_xxx_x_____x_x);
			}
		}

		/// <summary>
		/// True only when no colour picker exists or the picker reports true, the type window is
		/// not visible, and no menu is flagged open.
		/// </summary>
		public override bool _xx__x_x____x_x_x__x_x__ { get { return (colorPicker == null || colorPicker._xx__x_x____x_x_x__x_x__) && (typeWindow == null || !typeWindow.Visible) && !isMenuOpen; } }

		/// <summary>
		/// Uses the link's own colour first, then its type's colour, then defaultColor.
		/// </summary>
		Xwt.Drawing.Color LinkColor { get { return (link._x_x__x_x_xxx_x_____x_x != null ? DistribHelpers._xxx_xxxx__xxxx__x_x_x_(link._x_x__x_x_xxx_x_____x_x.Value) : (linkType != null && linkType._xxxx____x__x_____x_x_x_ != null ? DistribHelpers._xxx_xxxx__xxxx__x_x_x_(linkType._xxxx____x__x_____x_x_x_.Value) : DistribHelpers._xxx_xxxx__xxxx__x_x_x_(defaultColor))); } }

		/// <summary>
		/// Cycle: None to Forward to Reverse. From Reverse it returns to Forward while the checkbox
		/// is on, and to None otherwise, so a checked link never loses its direction. Each step
		/// updates the button image and then applies.
		/// </summary>
		void CycleDirection()
		{
			switch(directionState)
			{
				case DirectionState.None:
					directionState = DirectionState.Forward;
					directionButton._x_xxx_xxxx__xx___x__xx_ = DistribHelpers._xx_x__x___xxxx_x___xx_(Decode("5\0\n4\u000Fåâü·äÂÝÞÈ¬ºÿ\u0091²\u0087\u008A\u0091\u0088-HdlkICG\u0015. ><\u000C\u000C\u000B\u001B\u000E¯øáñ", "ßÀLtÊ!åb\u0010Ë\u008D+\u0004(}"), true);
					break;
				case DirectionState.Forward:
					directionState = DirectionState.Reverse;
					directionButton._x_xxx_xxxx__xx___x__xx_ = DistribHelpers._xx_x__x___xxxx_x___xx_("ml}}#*`~.#s{{R!i]}p-ww-gurexd-62;,?Ck{n>!!cm-2:--\u007fe}\u007f{g)$:f*7,>3,9,.+b{", true);
					break;
				case DirectionState.Reverse:
					if(directionCheckBox.State == CheckBoxState.On) 
					{
						directionState = DirectionState.Forward;
						directionButton._x_xxx_xxxx__xx___x__xx_ = DistribHelpers._xx_x__x___xxxx_x___xx_(Decode("LwCoFZ+'~\u0013;\u0016\u0007\u0007\u0015ñ¦ÆûüÃÎÁ\u0097\u0082²º¡³\u008D\u0099ß\u0094iieGuDBE\u0016O(*", "l²¥S\rïW¢Ûº9"), true);
					}
					else
					{
						directionState = DirectionState.None;
						directionButton._x_xxx_xxxx__xx___x__xx_ = DistribHelpers._xx_x__x___xxxx_x___xx_(Decode("", "\u001C5\u001Ek]m"), true);
					}
					break;
			}
			ApplyDirection();
		}
		void ApplyDirection()
		{
			// Passes the state as three flags; the checkbox only counts when a direction is set.
			SetDirection(directionState != DirectionState.None, directionCheckBox.State == CheckBoxState.On, directionState == DirectionState.Reverse);
		}
		/// <summary>
		/// Builds the stored value: -1 for none, otherwise bit 1, plus 4 when checked and 2 when
		/// reversed. Examples: Forward unchecked gives 1, Reverse checked gives 7.
		/// </summary>
		void SetDirection (bool hasDirection,bool isChecked,bool isReverse)
		{
			var direction = -1;
			if(hasDirection)
			{
				direction = 0;
				direction |= 1;
				if(isChecked) { direction |= 4; }
				if(isReverse) { direction |= 2; }
			}


			// Written to the local link first, so LinkColor and later refreshes see it, then sent
			// to the brain.
			link.Direction = direction;
			brain._x____xx___x_xxx__x_x__(direction , ((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)link).Id);
		}
		void LoadLinkType()
		{
			linkTypes = ((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.__x_x_x__xxxx_x_x__x__x<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_>)brain.____x____xxx___xxx_x__x())._____x_xxxx_____x_x_x_;
			// A null TypeId is treated the same as Guid.Empty.
			var typeId = (((link.TypeId== null) ?Guid.Empty : link.TypeId.Value));
			if(Guid.Empty.Equals(typeId))
			{
				typeButton.Label = noTypeLabel;
				return;
			}
			// A type Id missing from the collection leaves the label unchanged and only logs a
			// warning.
			var typeNode = linkTypes._xx_xx__x__x_x___x_xx_xx(typeId);
			if(typeNode !=null)
			{
				linkType = ((WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x____x____x_xxxxxxx_xx<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_>)typeNode).__xxx__xxxx_xx_x_____x__;
				typeButton.Label = linkType.Name;
				editTypeButton.Sensitive = true;
				return;
			}
			Log.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decode("Z}y\u0003FXVTf", "") + ((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)link).Id + Decode("x6\u0015M\u0007\u001Eö©äø¾ÑÕÃßá", "µíö½X\u007F") + typeId + Decode("\u0087ÙÝÕ\u00A0¢ñ»¾\u0088\u0083\u009B\u008F#ht8yIXZ_l", ""), Array.Empty<object>()), 554);
		}
		void OnTypePicked(__x__x______xxx_xxxxxx__ picker, _x____x__x_xxxxxx_xxx__x result)
		{
			// Three outcomes: choose a type, open a new-type window, or clear the type.
			switch(result.__x_xxxx_x_xxx__xxxxxx__)
			{
				case ____xxx_____x_xxx_xx_x.__x_xx_____x_x__xx__x_xx:
					{
						var currentTypeId = link.TypeId;
						// Picking the type the link already has clears it instead, so the picker
						// works as a toggle.
						if(currentTypeId != result.__xx__xxx__xx_x__xxx_xx.Id)
						{
							typeButton.Label = result.__xx__xxx__xx_x__xxx_xx.NameForSearch;
							link.TypeId = result.__xx__xxx__xx_x__xxx_xx.Id;
							brain._xxxxx_xxxx_x__xxx_x____(((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)link).Id, result.__xx__xxx__xx_x__xxx_xx.Id);
							// The collection is reloaded and the chosen node looked up again to
							// get its type object.
							var types = ((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.__x_x_x__xxxx_x_x__x__x<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_>)brain.____x____xxx___xxx_x__x())._____x_xxxx_____x_x_x_;
							linkType = ((WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x____x____x_xxxxxxx_xx<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_>)types._xx_xx__x__x_x___x_xx_xx(result.__xx__xxx__xx_x__xxx_xx.Id)).__xxx__xxxx_xx_x_____x__;
							editTypeButton.Sensitive = true;
						}
						else
						{
							typeButton.Label = noTypeLabel;
							link.TypeId = null;
							brain._xxxxx_xxxx_x__xxx_x____(((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)link).Id, Guid.Empty);
							linkType = null;
							editTypeButton.Sensitive = false;
						}
					}
					break;
				case ____xxx_____x_xxx_xx_x._x_xx__xxxxxxxxx_x_x_x:
					{
						// The new-type window is centred on the mouse. When that window raises its
						// event, this editor is disposed.
						var newTypeWindow = new _x_xxxx_____xxx__x___xx_(Content, brain, link);
						newTypeWindow.Location = Desktop.MouseLocation;
						newTypeWindow.X -= newTypeWindow.Width / 2;
						newTypeWindow.Y -= newTypeWindow.Height / 2;
						newTypeWindow.Show();
						newTypeWindow.__xx_xx___xx_x__x______ += (sender, e) => { Dispose(); };
					}
					break;
				case ____xxx_____x_xxx_xx_x.__xxxxx_x______xx_xxxx__:
					typeButton.Label = noTypeLabel;
					link.TypeId = null;
					brain._xxxxx_xxxx_x__xxx_x____(((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)link).Id, Guid.Empty);
					linkType = null;
					editTypeButton.Sensitive = false;
					break;
			}
			// The picker is disposed after every outcome.
			picker?.Dispose();
		}

		/// <summary>
		/// Builds the item list once. The first item stores -1, the default; the others carry fixed
		/// pixel thicknesses from 50 to 1500. The list index is what the picker reports back.
		/// </summary>
		void InitThicknessItems()
		{
			if(thicknessItems == null)
			{
				thicknessItems = new List<_xx_xxxxx_xx___x_xx__> {
					new _xx_xxxxx_xx___x_xx__( _xx___xx__x__xxxx_xx_x_._xxx__xxxxx_xxxxx_ , _x_x_x_x__x_x_xxxxx_xx_._xx_xxx_xxxxx_x_x_xx__x_ , ____xxx_____x_xxx_xx_x.__x_xx_____x_x__xx__x_xx ) {__x__x_xxx_xx_xxxxx___=WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Decode("", "hæ<ÊI\u00A0"), 1, false),_x_xx_x__xx_xxxx_xxxx_x=-1,_x_x__xx___x_x_____x_x__=LinkColor },
					new _xx_xxxxx_xx___x_xx__( _xx___xx__x__xxxx_xx_x_._xxx__xxxxx_xxxxx_ , _x_x_x_x__x_x_xxxxx_xx_._xx_xxx_xxxxx_x_x_xx__x_ , ____xxx_____x_xxx_xx_x.__x_xx_____x_x__xx__x_xx ) {__x__x_xxx_xx_xxxxx___=Decode("", "Ë·[Ë»x»\u0008"),_x_xx_x__xx_xxxx_xxxx_x=50,_x_x__xx___x_x_____x_x__=LinkColor },
					new _xx_xxxxx_xx___x_xx__( _xx___xx__x__xxxx_xx_x_._xxx__xxxxx_xxxxx_ , _x_x_x_x__x_x_xxxxx_xx_._xx_xxx_xxxxx_x_x_xx__x_ , ____xxx_____x_xxx_xx_x.__x_xx_____x_x__xx__x_xx ) {__x__x_xxx_xx_xxxxx___=Decode("èÎ×", ""),_x_xx_x__xx_xxxx_xxxx_x=100,_x_x__xx___x_x_____x_x__=LinkColor },
					new _xx_xxxxx_xx___x_xx__( _xx___xx__x__xxxx_xx_x_._xxx__xxxxx_xxxxx_ , _x_x_x_x__x_x_xxxxx_xx_._xx_xxx_xxxxx_x_x_xx__x_ , ____xxx_____x_xxx_xx_x.__x_xx_____x_x__xx__x_xx ) {__x__x_xxx_xx_xxxxx___=Decode("YAC", "ÉüD]K\u0008µ\u0085"),_x_xx_x__xx_xxxx_xxxx_x=150,_x_x__xx___x_x_____x_x__=LinkColor },
					new _xx_xxxxx_xx___x_xx__( _xx___xx__x__xxxx_xx_x_._xxx__xxxxx_xxxxx_ , _x_x_x_x__x_x_xxxxx_xx_._xx_xxx_xxxxx_x_x_xx__x_ , ____xxx_____x_xxx_xx_x.__x_xx_____x_x__xx__x_xx ) {__x__x_xxx_xx_xxxxx___=Decode("%0\u0015", ""),_x_xx_x__xx_xxxx_xxxx_x=200,_x_x__xx___x_x_____x_x__=LinkColor },
					new _xx_xxxxx_xx___x_xx__( _xx___xx__x__xxxx_xx_x_._xxx__xxxxx_xxxxx_ , _x_x_x_x__x_x_xxxxx_xx_._xx_xxx_xxxxx_x_x_xx__x_ , ____xxx_____x_xxx_xx_x.__x_xx_____x_x__xx__x_xx ) {__x__x_xxx_xx_xxxxx___=Decode("È-:", ""),_x_xx_x__xx_xxxx_xxxx_x=300,_x_x__xx___x_x_____x_x__=LinkColor },
					new _xx_xxxxx_xx___x_xx__( _xx___xx__x__xxxx_xx_x_._xxx__xxxxx_xxxxx_ , _x_x_x_x__x_x_xxxxx_xx_._xx_xxx_xxxxx_x_x_xx__x_ , ____xxx_____x_xxx_xx_x.__x_xx_____x_x__xx__x_xx ) {__x__x_xxx_xx_xxxxx___=Decode("&4\u0011", "åÏ\u0007V"),_x_xx_x__xx_xxxx_xxxx_x=500,_x_x__xx___x_x_____x_x__=LinkColor },
					new _xx_xxxxx_xx___x_xx__( _xx___xx__x__xxxx_xx_x_._xxx__xxxxx_xxxxx_ , _x_x_x_x__x_x_xxxxx_xx_._xx_xxx_xxxxx_x_x_xx__x_ , ____xxx_____x_xxx_xx_x.__x_xx_____x_x__xx__x_xx ) {__x__x_xxx_xx_xxxxx___=Decode("ÂÒ4", "\u00912~³Aò))7"),_x_xx_x__xx_xxxx_xxxx_x=700,_x_x__xx___x_x_____x_x__=LinkColor },
					new _xx_xxxxx_xx___x_xx__( _xx___xx__x__xxxx_xx_x_._xxx__xxxxx_xxxxx_ , _x_x_x_x__x_x_xxxxx_xx_._xx_xxx_xxxxx_x_x_xx__x_ , ____xxx_____x_xxx_xx_x.__x_xx_____x_x__xx__x_xx ) {__x__x_xxx_xx_xxxxx___="Imperatively-strong link (1100px)",_x_xx_x__xx_xxxx_xxxx_x=1100,_x_x__xx___x_x_____x_x__=LinkColor },
					new _xx_xxxxx_xx___x_xx__( _xx___xx__x__xxxx_xx_x_._xxx__xxxxx_xxxxx_ , _x_x_x_x__x_x_xxxxx_xx_._xx_xxx_xxxxx_x_x_xx__x_ , ____xxx_____x_xxx_xx_x.__x_xx_____x_x__xx__x_xx ) {__x__x_xxx_xx_xxxxx___=Decode("ÕÞÜÉ", "¤¾\u0016kH£\u0006T"),_x_xx_x__xx_xxxx_xxxx_x=1500,_x_x__xx___x_x_____x_x__=LinkColor },
				};
			}
			// Subscribed on each call, and BuildLayout calls this once.
			thicknessButton.Clicked += (sender,e) =>
			{
				if(thicknessPicker != null && thicknessPicker._____x_xx___x__xxxx__) { return; }
				thicknessPicker = new __x__x______xxx_xxxxxx__ (Content ,_xxxx__xxxx_x__xx__xxx__._x_xx___x_x___x___xx_(thicknessButton),thicknessButton.ParentWindow ,brain , null ,false , null ,true ,false, false );
				thicknessPicker.__x__xx___x_xxxx_xx__(thicknessItems);
				thicknessPicker.__x__xx_xxxxx__x_x__xxx += (pickerSender, pickerArgs ) => { OnThicknessPicked(thicknessPicker , pickerArgs._______x_xxxx_x_x_xx__x_); };
			};

			// A thickness of zero or less, or one matching no item, keeps the default label.
			if(link.Thickness > 0)
			{
				foreach(var item in thicknessItems)
				{
					if(link.Thickness == item._x_xx_x__xx_xxxx_xxxx_x) { thicknessButton.Label = item.__x__x_xxx_xx_xxxxx___; break; }
				}
			}
		}
		void OnThicknessPicked(__x__x______xxx_xxxxxx__ picker , _x____x__x_xxxxxx_xxx__x result)
		{
			// Index 0 is the default item, so it and anything lower reset the thickness to -1.
			// Example: index 3 selects 150.
			if(result.__xxxx_x_xx__xx_xxxxxxx >0)
			{
				link.Thickness = thicknessItems[result.__xxxx_x_xx__xx_xxxxxxx ]._x_xx_x__xx_xxxx_xxxx_x;
				thicknessButton.Label = thicknessItems[result.__xxxx_x_xx__xx_xxxxxxx ].__x__x_xxx_xx_xxxxx___;
			}
			else
			{
				thicknessButton.Label = defaultThicknessLabel;
				link.Thickness = -1;
			}

			Log.______x_x_____x____x___x(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decode("ûÞÔ§\u00A0¼¼\u0093\u0094Î\u0096\u0094eeu|D\u0007ZZ\u0006c1a%", ""), new object [] { link.Thickness }), 655);
			// Sent to the brain after the local update and log, whichever branch ran.
			brain._xxxxxx__xxx________x__x(link.Thickness , ((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)link).Id);
			picker?.Dispose();
		}	
		/// <summary>
		/// Places the window over the current link view on the given screen. With the 373 by 115
		/// size from layout, X shifts by -186.5 to centre horizontally and Y by +57.5.
		/// </summary>
		public void _xxx_x__x_xx_xxxxxxx___()
		{
			var location = ___xxxx_x_x_xx__x_____x.Platform.____xxx_x__x_____xxx__(_x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___.__x___xxx__x_xxx_x_xx_);
			WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____._x_xx_xx_x_xx_xx_______x linkView = null;
			// The out value is dereferenced next, so the lookup must find a view for the Id.
			_x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_._xx_xx____x__xx_xx____x(((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)_x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_.__xxx_x_xx_xx__xxx_x).Id, out linkView);
			location.X += (linkView._xx___x__xx__xx__xx__xx.X - Width / 2);
			location.Y += (linkView._xx___x__xx__xx__xx__xx.Y + Height / 2);
			Location = location;
			_xx___xxx__x_x_x_xx_xx_(_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.Screen);
		}
	}

}
