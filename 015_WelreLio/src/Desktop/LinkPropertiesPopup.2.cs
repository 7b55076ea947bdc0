/*
 * Shows a popup for editing one link, or a link type when opened in type mode: its name, color,
 * thickness, direction, to-children flag and type. The constructor builds the widgets, wires their
 * handlers, loads values from the link and subscribes to brain link changes, in that order. Color,
 * direction, thickness and type edits go to the brain as soon as they are made. The name is
 * written only when Finish runs without discard. The edit-type button opens a nested instance for
 * the type, and that instance disposes its parent when it finishes and refreshes it on brain
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Drawing;
using WelreLio.Engine;
using WelreLio.Engine.Layout;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop {
public class LinkPropertiesPopup : PopupWindow {
	Brain _brain;
	Link _link;
	/// <summary>
	/// When true, the popup edits a link type: the type button and edit-type button are hidden,
	/// UpdateLinkType is skipped and UpdateData treats the fields as editable without a permission
	/// check.
	/// </summary>
	bool _forLinkType;
	/// <summary>
	/// The popup that opened this one in type mode; Finish disposes it and OnBrainChanged refreshes
	/// it.
	/// </summary>
	LinkPropertiesPopup _parentPopup;
	/// <summary>
	/// Invoked from Finish, which the _closed flag limits to one run.
	/// </summary>
	Action _onClosed;
	ColorPickerWindow _colorPicker;
	/// <summary>
	/// Starts as the theme's default link color; ShowColorPicker replaces it with LinkTypeColor, so
	/// after that the swatch fallback follows the type.
	/// </summary>
	BrainColor _defaultColor;
	CustomDrawWidget _colorSwatch;
	TextEntry _nameEntry;
	ImageButton _typeMenuButton;
	Button _thicknessButton;
	Button _linkTypeButton;
	CheckBox _childrenCheckBox;
	Menu _typeMenu;
	/// <summary>
	/// Mirrors the direction button's icon state and is written back to the link by ApplyDirection.
	/// </summary>
	LinkDirectionState _direction;
	const double PopupWidth = 373;
	const double PopupHeight = 115;
	const double PointerOffset = -8;
	const double PointerSize = 6;
	/// <summary>
	/// The link's resolved type, or null when it has none; it is the second choice in SwatchColor
	/// and gates the edit-type button.
	/// </summary>
	Link _linkType;
	LinkPropertiesPopup _typePopup;
	/// <summary>
	/// Type repository, filled by UpdateLinkType; the link type search popup reads its context.
	/// </summary>
	Repository<Link, Guid> _linkTypes;
	LinkTypeSearchPopup _linkTypeSearch;
	/// <summary>
	/// Set only on GTK while the type menu is open; it keeps CanAutoClose false.
	/// </summary>
	bool _menuOpen;
	/// <summary>
	/// Makes Finish run once, whether it is reached from ClosePopup, disposal or both.
	/// </summary>
	bool _closed;
	/// <summary>
	/// Built once in SetupThickness; index 0 is the default entry with value -1.
	/// </summary>
	List<SearchResultItem> _thicknessItems;
	SearchPopup _thicknessSearch;

	/// <summary>
	/// These buttons are created from field initializers, which run before the constructor body, so
	/// they already exist when BuildLayout packs them.
	/// </summary>
	private static ImageButton CreateImageButton(string iconName, string tooltip) => new(iconName, null) { TooltipText = Strings.Translate(tooltip, 0, false), WidthRequest = 24, HeightRequest = 24 };
	/// <summary>
	/// Insets by half a unit so the stroked border stays inside the bounds; FillPreserve keeps the
	/// path so the same rectangle can then be stroked in the border color.
	/// </summary>
	void DrawColorSwatch(Context ctx, Rectangle dirtyRect, Rectangle bounds) {
		var rect = bounds.Inflate(-0.5, -0.5);
		ctx.Rectangle(rect);
		ctx.SetColor(SwatchColor);
		ctx.FillPreserve();
		ctx.SetColor(ThemeColors.Border);
		ctx.Stroke();
	}
	
	/// <summary>
	/// XOR transform: the seed is the sum of the key's first four characters, and character i is
	/// XORed with (seed + 7·i) mod 255. For a seed of 300, character 2 uses (300 + 14) mod 255 =
	/// 59. Applying it twice with the same key returns the input.
	/// </summary>
	static string Decode(string text, string key) 
	{ var seed = (Char) ( key[0] + key[1] + key[2] + key[3] ); Char[] chars = 
text.ToCharArray(); for ( Int32 i = 0; i < chars.Length; i++ ) {  chars[i] =
 (Char) ( chars[i] ^ ( ( seed + i * 7 ) % 255 ));}return 
new String(chars); }  ImageButton _directionButton = CreateImageButton(Decode("i,.\u0010+\u0001\u000E\0[8æùúìðÖ\u0083ýÖ£®µ¤ð§\u0099\u0087\u008Emgc9rLBX\u007F0=.:s\u0014\u0005\u0015", "\u00925d\u0011)Ë")
, Decode("öÐ¡«¡²ò¯\u0083\u009F\u0093PuaeyQ^X]Lh\u000E<:\u000C\u000E\u00153\u0017÷éðîÈÇÁ", "")
); ImageButton _optionsButton = CreateImageButton(Decode("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tgX]$/\"v\u001D\u0013\u0019\0\u0014ìú¾ß÷ÖØÜÈ¸æ¿¸º", "//çp\u009A\u0014Ý¢"
), Decode("", "QB\u00A0c¦U\u007F")
);  Double _rowSpacing = OsInfo.IsMac ? 6 : 3;  String _noTypeText = 
Strings.Translate(Decode("\u0084®¯¹³\u0084Ä¥\u0090ori}hsX^HZ49=>\u0011G$\u000E\u000Eà", "muòêy"), 0, false); String _lastName = ""; ImageButton _editTypeButton = CreateImageButton(Decode("z]Y\u00018011H)\u0011\u0008éýÿç°ìÁÒÝ¤»á\u0094¨\u0090\u009F\u009D\u0097r&JrtP\u0005BW'", "swìV]"
), Decode("pR#%?0p)\u0005\u001D\u0011ÑúàæøÖßÛÜ³é\u008B±µ\u0097¾\u0088\u0088e", "\u001E£\u008Cåâ\"LÔ")); String _defaultThicknessText = Strings.Translate(Decode("\u00AD\u0099\u0096\u0092ij:WKG[gL*<6(\u0015\u0001\n\u0005SÀîôøÕËÚ", "ÖGÁ\nmh\u009EºÎë\r"), 0, false); List<Widget> _styledWidgets = new List<Widget>(); 
 /// <summary>
 /// Falls back to the selection's active link when none is given. _link and _defaultColor must be
 /// set before BuildLayout, because SetupThickness, called from it, reads _link.Thickness and
 /// SwatchColor. The LinksChanged subscription is removed in Finish.
 /// </summary>
 public LinkPropertiesPopup(Widget owner, Brain brain, Action onClosed, Link link = null, bool forLinkType = false, LinkPropertiesPopup parentPopup = null) : base(owner) {
		_brain = brain;
		_onClosed = onClosed;
		if (link == null) 
			_link = brain.Selection.ActiveLink;
		else 
			_link = link;
		_forLinkType = forLinkType;
		_parentPopup = parentPopup;
		var theme = brain.Settings.Theme; _defaultColor = theme.LinkStyle.DefaultColor; BuildLayout(); HookEvents(); UpdateData(); BrainEvents.LinksChanged += OnBrainChanged; this.Disposed += OnDisposed; }
	protected override Boolean HideOnDeactivate => true;
	
	/// <summary>
	/// Builds three rows: the name entry with the swatch, then thickness, direction and to-children
	/// controls, then the type menu, options, type and edit-type buttons. Panels added to
	/// _styledWidgets have their background cleared in OnShown.
	/// </summary>
	void BuildLayout()
	{
		var dbPanel = new VBox();
		_styledWidgets.Add(dbPanel);
		const Double DefaultMargin = 10;
		dbPanel.Spacing = 5;
		var dbLinePanel = new HBox();
		dbLinePanel.MarginTop = DefaultMargin;
		dbLinePanel.MarginLeft = DefaultMargin;
		dbLinePanel.MarginBottom = 5;
		dbLinePanel.Spacing = _rowSpacing;
		dbPanel.PackStart(dbLinePanel);
		_styledWidgets.Add(dbLinePanel);
		var dbVertPanel = new VBox();
		dbVertPanel.Spacing = DefaultMargin;
		dbLinePanel.PackStart(dbVertPanel, true);
		_styledWidgets.Add(dbVertPanel);
		// name textbox
		_nameEntry = new GUITextEntry();
		// Whenever the text contains the string Decode yields here, the whole text is replaced by
		// UiUtil.CleanText's result.
		_nameEntry.Changed += (sender, args) => {
            if (_nameEntry.Text.Contains(Decode(")", "Ù\u0080¢&8Fí")))
            {
                _nameEntry.Text =
                    UiUtil.CleanText(
                        _nameEntry.Text);
            }
		};

		_nameEntry.PlaceholderText = Strings.Translate(Decode("ÉýúÎÆ×\u0099ê\u00AD£¦½\u0089\u009C¿\u0084\u0092uianHM\\\u0018q%)75", "éííÇ'\u0087L"), 0, false);
		dbVertPanel.PackStart(_nameEntry);
		_styledWidgets.Add(_nameEntry);
		_colorSwatch = new CustomDrawWidget(DrawColorSwatch);
		_colorSwatch.WidthRequest = 20;
		_colorSwatch.MarginRight = DefaultMargin;
		dbLinePanel.PackStart(_colorSwatch);
		
		var locPanel = new HBox { };
		locPanel.MarginLeft = DefaultMargin;
		locPanel.Spacing = _rowSpacing;
		if (OsInfo.IsGtk) locPanel.MarginTop = 5;
		dbPanel.PackStart(locPanel);
		_styledWidgets.Add(locPanel);
		
		_thicknessButton = new FlatButton(_defaultThicknessText);
		_thicknessButton.MarginLeft = ButtonMarginLeft;
		_thicknessButton.WidthRequest = ButtonWidth;
		locPanel.PackStart(_thicknessButton);
		
		_directionButton.VerticalPlacement = WidgetPlacement.Center;
		locPanel.PackStart(_directionButton);
		
		_childrenCheckBox = new GUICheckBox();
		_childrenCheckBox.Label = Strings.Translate(Decode("", ""), 0, false);
		_childrenCheckBox.VerticalPlacement = WidgetPlacement.Center;
		locPanel.PackStart(_childrenCheckBox);


		var attrPanel = new HBox();
		attrPanel.MarginLeft = DefaultMargin;
		attrPanel.Spacing = 0;
		if (OsInfo.IsGtk) attrPanel.MarginTop = 10;
		dbPanel.PackStart(attrPanel);
		_styledWidgets.Add(attrPanel);
		_typeMenuButton = CreateImageButton(Decode("\u0085°º¤\u009F\u0095\u0092m$U}lMY[Kl\0=69\0\u001F]8ôüûùó×\u0085óÚ´®¡»ò\u0093\u0084\u0096", "*Ydé×S6"), Decode("T~\u007FICT\u0014\u0015  #:\u000C\u001F\"\u000Bï÷ëçèÊÏÂ\u0096þ¥¹½´\u008C\u009A", "\u0093ÀFu÷j\u0014´ä\u0088êe´?Å)"));
		_typeMenuButton.ShowsDropDown = true;
		if (OsInfo.IsMac) {
			_typeMenuButton.MarginTop = 4;
			_typeMenuButton.MarginBottom = 7;
			_optionsButton.MarginTop = 4;
			_optionsButton.MarginBottom = 7;
		}
	
		attrPanel.PackStart(_typeMenuButton);
		attrPanel.PackStart(_optionsButton);
		
		
		_linkTypeButton = new FlatButton(_noTypeText);
		_linkTypeButton.MarginLeft = ButtonMarginLeft;
		_linkTypeButton.WidthRequest = ButtonWidth;
		attrPanel.PackStart(_linkTypeButton);
		
		attrPanel.PackStart(_editTypeButton);
		_editTypeButton.Sensitive = false;
		
		
		// In editions without Pro the type controls stay hidden and a label with an upgrade button
		// takes their place.
		if (!Ui.IsProEdition) {
			_linkTypeButton.Visible = false;
			_editTypeButton.Visible = false;
			attrPanel.PackStart(new GUILabel(Strings.Translate(Decode("", ""), 0, false))
			    { MarginBottom = 6, MarginRight = 5 });

			var upgrade = new GUILinkButton(Ui.Icons.Get(Decode("", "")), ButtonStyle.Flat) { MarginBottom = 4 };
			upgrade.Pressed += (sender, args) => {
				Ui.ShowUpgradeOffer(null, false);
			};
			attrPanel.PackStart(upgrade);
		}

        if (_forLinkType) {
            _linkTypeButton.Visible = false;
            _editTypeButton.Visible = false;
        }

        Content = dbPanel;
		Width = PopupWidth;
		Height = PopupHeight;

		// Must come after _thicknessButton is created and is called once, so its Clicked handler
		// is attached once.
		SetupThickness();
	}

	void HookEvents() {
		Shown += OnShown;
		_colorSwatch.ButtonReleased += (sender, args) 
		=> { ShowColorPicker(); };
		// A click while undirected first advances the direction to Forward, then the direction and
		// the to-children flag are written together.
		_childrenCheckBox.Clicked += (sender, args) =>
		{
			if (_direction == LinkDirectionState.Undirected)
				CycleDirection();
			ApplyDirection();
		};
		_directionButton.Pressed += (sender, args) => { CycleDirection(); };

		// change types
		_typeMenuButton.Pressed += (sender, args) =>
		{
			Menu menu;
			if (_forLinkType)
				menu = AppCommands.CreateLinkTypeMenu(_typeMenuButton);
			else
				menu = AppCommands.CreateLinkMenu(_typeMenuButton);
			if (OsInfo.IsGtk)
			{
				_typeMenuButton.Active = true;
				_menuOpen = true;
				menu.Closed += (menuSender, menuArgs) =>
				{
					_typeMenuButton.Active = false;
					_menuOpen = false;
				};
			}
			_typeMenu = menu;
		};
		_optionsButton.Pressed +=
			(sender, args) => { AppCommands.Get<Commands.CommandHandler>().Execute(new CommandRequest(CommandId.EditLinkStyle)); };

		// Ignores clicks while a search popup is still open. The new one is seeded with the
		// current type, swatch color and label.
		_linkTypeButton.Clicked += (sender, args) =>
		{
			if (_linkTypeSearch != null && _linkTypeSearch.IsOpen)
				return;
			_linkTypeSearch = new LinkTypeSearchPopup(Content, PopupAnchor.Below(_linkTypeButton),
				_linkTypeButton.ParentWindow, _brain, ((RepositoryEntry<Link>)_linkTypes).Context, _linkType,
				SwatchColor, _linkTypeButton.Label, true);
			_linkTypeSearch.ItemChosen += (searchSender, searchArgs) => { OnLinkTypeChosen(_linkTypeSearch, searchArgs.Selection); };
		};
		
		// Opens a type-mode popup for _linkType with this popup as parent; while it is visible,
		// CanAutoClose is false.
		_editTypeButton.Pressed += (sender, args) => {
			_typePopup = new LinkPropertiesPopup(Content, _brain, null, _linkType, true,
				this);
			var loc = Ui.Widgets.ScreenLocationOf(_editTypeButton);
			_typePopup.Location = loc;
			_typePopup.FitToScreen(Screen);
			_typePopup.Show();
		};

		 // activates if hit the enter button
		 _nameEntry.KeyPressed += (sender, args) =>{
			var enterName = args.Key == Key.Return || args.Key == Key.NumPadEnter;
			if (enterName)
			{
				ClosePopup(false);
			}
		};
		UiUtil.LimitLength(_nameEntry, 1024);
	}

	/// <summary>
	/// Reloads the name only while the entry still holds the last loaded name, so text the user has
	/// typed survives a refresh caused by a brain change.
	/// </summary>
	public void UpdateData() {
		if (_lastName == _nameEntry.Text) {
			_nameEntry.Text = _link.Name;
			_lastName = _link.Name ?? "";
		}

		// The checkbox is only switched on here, never off.
		_direction = LinkDirectionState.Undirected;
		if (Link.IsToChildren(_link.Direction))
			_childrenCheckBox.State = CheckBoxState.On;
		if (Link.IsDirected(_link.Direction)) {
			if (Link.IsReversed(_link.Direction))
			{
				_direction = LinkDirectionState.Reversed;

				_directionButton.Image = UiUtil.LoadIcon(Decode("h+/\u0013*>\u000F\u0003Z?çúûãñÕ\u0082ú×\u00A0¯ª¥ó¦\u009E\u0086\u008Dnf|8qMEYu%!:{,\r\r", "¶cHÙ\u0081\u009D"
				), true);
			}
			else
			{
				_direction = LinkDirectionState.Forward;

				_directionButton.Image = UiUtil.LoadIcon(Decode(">\u0019\u001D=ôìýõ\u008CíÕÄÕ±££ô¨\u0085\u008E\u0091\u0098v\"QoU\\@XNj';7\u000B5\u0007\u0012\u0014÷¤áöø", "ú*²\u0092µ"
				), true);
			}
		}

		if (!_forLinkType) {
			UpdateLinkType();
		}
		_colorSwatch.BackgroundColor = SwatchColor;
		// Outside type mode, editing requires write permission on this link's id. The type menu
		// and options buttons are not affected.
		var editable = _forLinkType ||
		                                _brain.HasPermission(Permission.Write, ((IEntity)_link).Id);
		_nameEntry.Sensitive = editable;
		_colorSwatch.Sensitive = editable;
		_thicknessButton.Sensitive = editable;
		_linkTypeButton.Sensitive = editable;
		_childrenCheckBox.Sensitive = editable;
		_directionButton.Sensitive = editable;
	}

	/// <summary>
	/// Finish runs before the base close, so the name is saved while the popup is still intact.
	/// </summary>
	public override void ClosePopup(Boolean discard) {
		Finish(discard);
		base.ClosePopup(discard);
	}
	/// <summary>
	/// Disposal also saves the name; if ClosePopup already ran, _closed makes this Finish a no-op.
	/// </summary>
	void OnDisposed(Object sender, EventArgs args) {
		Finish(false);
		_typeMenu?.Dispose();
	}

	/// <summary>
	/// Unsubscribes, clears the node highlight and notifies the owner. In type mode it also
	/// disposes the parent popup.
	/// </summary>
	void Finish(Boolean discard) { if (_closed)
			return;
		_closed = true;
		if (!discard) SaveName();
		BrainEvents.LinksChanged -= OnBrainChanged;
		 if (_forLinkType) 
			 _parentPopup?.Dispose();
		 MainView.Plex?.HighlightNode(null);

		 _onClosed?.Invoke();
	}

	/// <summary>
	/// Ignores other brains. A default LinkChange means the event holds no entry for this link. A
	/// deleted link disposes this popup and any nested type popup; otherwise the link is fetched
	/// again and the fields refreshed.
	/// </summary>
	void OnBrainChanged(Object sender, BrainChangeEventArgs args) {
		if (args.Change.BrainId != _brain.Id)
			return;

		var h = args.Change.Links.FirstOrDefault(
			change => change.LinkId == ((IEntity)
			_link).Id);

		if (!h.Equals(default(LinkChange))) {
			if (h.IsDeleted) {
				Dispose();
				 _typePopup?.Dispose();
			} else {
				var l = _brain.GetLink(((IEntity)_link).Id, true);
				_link = l.Link;
				UpdateData();
			}

			 if (_forLinkType) _parentPopup.UpdateData(); 
		}
	}

	/// <summary>
	/// Compares the trimmed text with the stored name, treating null as empty, so a null name with
	/// a blank entry triggers no rename.
	/// </summary>
	void SaveName() // save
	{
		var newName = _nameEntry.Text.Trim();
		if ((_link.Name ?? "") != newName) {
			Log.Info(LogText.Format(Decode(".áÿ²õÉÉÅ\u0095Ò¢§´ø«\u0089×Ô\u00803w", "5Àw\u0010j®¬}Ä\u0010Ý9"), newName), 401);
			_link.Name = newName;
			_brain.RenameLink(newName, ((IEntity)_link).Id);
		}
	}

	void OnShown(Object sender, EventArgs args) {
		// need to turn off background color of current style
		foreach (var d in _styledWidgets)
			Ui.Widgets.ClearBackground(d, true);
		Ui.Widgets.ApplyHoverStyle(_nameEntry, _colorSwatch, _thicknessButton,
			_directionButton, _childrenCheckBox,
			_typeMenuButton, _optionsButton, _linkTypeButton,
			_editTypeButton);
	}

	/// <summary>
	/// On Mac, a zero-delay timeout puts the caret at the end of the text with nothing selected
	/// after focus moves in.
	/// </summary>
	protected override void FocusFirstControl() { if (_nameEntry.Sensitive) {
			_nameEntry.SetFocus();
			if (OsInfo.IsMac) UiUtil.Timeout(0, () =>
			{
				_nameEntry.SelectionLength = 0;
				_nameEntry.SelectionStart = _nameEntry.Text.Length;
				return false;
			});
		} }

	BrainColor LinkTypeColor => _linkType?.TypeColor ?? _defaultColor;

	/// <summary>
	/// Before the picker opens, the default becomes the type color when there is one, so the
	/// picker's reset color matches the swatch fallback.
	/// </summary>
	void ShowColorPicker() {
		var col = _link.Color;
		_defaultColor = LinkTypeColor;
		_colorPicker = new ColorPickerWindow(_colorSwatch, col, _defaultColor, true, 0, 0);
		_colorPicker.ColorChanged += OnColorChanged;
		_colorPicker.Show();
	}

	/// <summary>
	/// Each color change is stored on the link and sent to the brain at once.
	/// </summary>
	void OnColorChanged() { Log.Info(LogText.Format(Decode("", ""), _colorPicker.SelectedColor), 457);
		_link.Color = _colorPicker.SelectedColor;
		_colorSwatch.BackgroundColor = SwatchColor;
		_brain.SetLinkColor(((IEntity)_link).Id, _link.Color);
	}

   /// <summary>
   /// Blocks auto-close while the color picker refuses it, the nested type popup is visible, or the
   /// GTK type menu is open.
   /// </summary>
   public override Boolean CanAutoClose => _colorPicker?.CanAutoClose != false
		&& _typePopup?.Visible != true && !_menuOpen;

   /// <summary>
   /// Precedence: the link's own color, then its type's color, then _defaultColor.
   /// </summary>
   Color SwatchColor {
		get {		if (_link.Color.HasValue) {
				return UiUtil.ToXwtColor(_link.Color.Value);
			}

			if (_linkType?.TypeColor != null) {
				return UiUtil.ToXwtColor(_linkType.TypeColor.Value);
			}

			return UiUtil.ToXwtColor(_defaultColor);
		}
	}

    /// <summary>
    /// Cycles Undirected → Forward → Reversed → Undirected. With to-children checked, Reversed goes
    /// back to Forward, so that link never becomes undirected by cycling.
    /// </summary>
    void CycleDirection() {
        switch (_direction) {
			case LinkDirectionState.Undirected:
				_direction = LinkDirectionState.Forward;
				_directionButton.Image = UiUtil.LoadIcon(Decode("ÂõÁéÀØ©©à\u0091¹\u0090\u0081\u0085\u0097p)Gx}DOB\u0016}39 4\u000C\u001A^\u001B\u0017ëçÁóÆÀÛ\u0098Íª¬", "zD\"µæ^:²"), true);
				break;

			case LinkDirectionState.Forward:
				_direction = LinkDirectionState.Reversed;
				_directionButton.Image = UiUtil.LoadIcon(Decode("_z|bUO\\Rm\u000E4+4\u0012\u0002\u0004UËäñðûÖ\u0082ñÏµ¼\u00A0¸®Ê\u0087\u009B\u0097jDjpi\n[\\^", ""), true);
				break;

			case LinkDirectionState.Reversed:
				if (_childrenCheckBox.State == CheckBoxState.On)
				{
					_direction = LinkDirectionState.Forward;
					_directionButton.Image = UiUtil.LoadIcon(Decode("", "m±,þE¹cÎ"), true);
				}
				else
				{
					_direction = LinkDirectionState.Undirected;
					_directionButton.Image = UiUtil.LoadIcon(Decode("x[_\u0003:.?3J/\u0017\nëóáå²êÇÐßÚµã\u0096®\u0096\u009D\u009F\u0099\u008D(a}uIlAB_)b#4\u0006",
					"\u001Eénµù¾Ü\u0017M"), true);
				}

				break;
		}

		ApplyDirection();
	}
	void ApplyDirection() => SetDirection(_direction != LinkDirectionState.Undirected,
		_childrenCheckBox.State == CheckBoxState.On, _direction == LinkDirectionState.Reversed);

	/// <summary>
	/// Encodes direction as bits: 1 for directed, 2 for reversed, 4 for to children; undirected is
	/// -1. For example, directed, reversed and to children gives 1|2|4 = 7, and forward only gives
	/// 1.
	/// </summary>
	void SetDirection(Boolean directed, Boolean toChildren, Boolean reversed) {
		var atr = -1;
        if (directed) {
			// we are not empty
			atr = 0;
			atr |= 1;
			if (toChildren) atr |= 4;
			if (reversed) atr |= 2;
		}

		_link.Direction = atr;
		_brain.SetLinkDirection(atr, ((IEntity)_link).Id);
	}

	/// <summary>
	/// A missing or empty TypeId shows the no-type text. A type id not found in the repository is
	/// logged and leaves the label and _linkType unchanged.
	/// </summary>
	void UpdateLinkType() {
		_linkTypes = ((Stores.TypedStore<Link>)_brain.GetLinkStore()).Types;
		Guid atyp = _link.TypeId ?? Guid.Empty;
		if (Guid.Empty.Equals(atyp)) { _linkTypeButton.Label = _noTypeText; }
		else {
			var at = _linkTypes.Find(atyp);
			if (at != null) {
				_linkType = ((RepositoryEntry<Link>)at).Item;
				_linkTypeButton.Label = _linkType.Name;
				_editTypeButton.Sensitive = true;
			} else {
				Log.Warn(LogText.Format(Decode("JMI\u0013V(&$v", "") +
					$"{((IEntity)_link).Id}" +
					Decode("", "wJ³Â\u0083)") +
					$"{atyp}" + Decode("", "Ù#Ó\u0017èÖ©¥p´\u0015³9\u001D")
				), 545);
			}
		}
	}

	/// <summary>
	/// The search popup passed in is disposed after every action.
	/// </summary>
	void OnLinkTypeChosen(SearchPopup popup, SearchSelection selection) {
		switch (selection.Action)
		{
			case SearchAction.Select:
				// Choosing the link's current type again clears the type, the same as Clear.
				if (_link.TypeId != selection.Thought.Id) {
					_linkTypeButton.Label = selection.Thought.NameForSearch;
					_link.TypeId = selection.Thought.Id;
					_brain.SetLinkType(((IEntity)_link).Id, selection.Thought.Id);
					var types = ((Stores.TypedStore<Link>)_brain.GetLinkStore()).Types;
					_linkType = ((RepositoryEntry<Link>)types.Find(selection.Thought.Id)).Item;
					_editTypeButton.Sensitive = true;
				} else {
					_linkTypeButton.Label = _noTypeText;
					_link.TypeId = null;
					_brain.SetLinkType(((IEntity)_link).Id, Guid.Empty);
					{ _linkType = null; }
					_editTypeButton.Sensitive=false;
				}
				break;

			case SearchAction.Edit:
				var fm = new LinkTypeEditor(Content, _brain, _link);
				fm.Location = Xwt.Desktop.MouseLocation;
				// Centers the editor on the mouse. When the editor reports Done, this popup is
				// disposed.
				fm.X -= fm.Width / 2;
				fm.Y -= fm.Height / 2;
				fm.Show();
				fm.Done += (sender, args) => {
					Dispose(); // Close the window
				};
                break;

			case SearchAction.Clear:
				_linkTypeButton.Label = _noTypeText;
				_link.TypeId = null;
				_brain.SetLinkType(((IEntity)_link).Id, Guid.Empty);
				{ _linkType = null; }
				_editTypeButton.Sensitive = false;
				break;
		}

		popup?.Dispose();
	}


	/// <summary>
	/// Entry 0 means default (-1); the others carry fixed values from 50 to 1500. The button shows
	/// a matching entry's text only for a positive thickness equal to one of these values;
	/// otherwise it keeps the default text.
	/// </summary>
	void SetupThickness() {
		if (_thicknessItems == null) {
			_thicknessItems = new();
			_thicknessItems.Add(new SearchResultItem(SearchItemKind.Custom, SearchItemOrigin.None,
				SearchAction.Select, EntityKind.None) {
					
					Text = Strings.Translate(Decode("ÀâóõÏÀ\u0080ùÕ\u00AD¡\u0081ª°\u0096\u0088\u0086\u008Fjob6[CKUN.=", "¡u\u0082ê\u009CÍ\n"), 1, false),
					Value = -1, Color = SwatchColor
				});
			_thicknessItems.Add(new SearchResultItem(SearchItemKind.Custom, SearchItemOrigin.None,
				SearchAction.Select, EntityKind.None)
				{ Text = Decode("ýúî", "l3\u0013\u001B?Þd}\u00A0"), Value = 50, Color = SwatchColor });
			_thicknessItems.Add(new SearchResultItem(SearchItemKind.Custom, SearchItemOrigin.None,
				SearchAction.Select, EntityKind.None)
				{ Text = Decode("ª\u008C\u0099", "1¦&\u009D¶ø\u008E"), Value = 100, Color = SwatchColor });
			_thicknessItems.Add(new SearchResultItem(SearchItemKind.Custom, SearchItemOrigin.None,
				SearchAction.Select, EntityKind.None)
				{ Text = Decode("X^B", "c\u0095Åª"), Value = 150, Color = SwatchColor });
			_thicknessItems.Add(new SearchResultItem(SearchItemKind.Custom, SearchItemOrigin.None,
				SearchAction.Select, EntityKind.None) 
				{ Text = Decode("¢¹®", "TÝög\"\u0005Úòo!ù\u0092¶\u0096"), Value = 200, Color = SwatchColor });
			_thicknessItems.Add(new SearchResultItem(SearchItemKind.Custom, SearchItemOrigin.None,
				SearchAction.Select, EntityKind.None) 
				{ Text = Decode("ãùî", "ã\u000Cáþ7\u000EØ\u0014Ûn0"), Value = 300, Color = SwatchColor });
			_thicknessItems.Add(new SearchResultItem(SearchItemKind.Custom, SearchItemOrigin.None,
				SearchAction.Select, EntityKind.None) 
				{ Text = Decode("CS´", ""), Value = 500, Color = SwatchColor });
			_thicknessItems.Add(new SearchResultItem(SearchItemKind.Custom, SearchItemOrigin.None,
				SearchAction.Select, EntityKind.None) 
				{ Text = Decode("1#$", "\u009C\u0091Ì\u000B«î\nÇÄà"), Value = 700, Color = SwatchColor });
			_thicknessItems.Add(new SearchResultItem(SearchItemKind.Custom, SearchItemOrigin.None,
				SearchAction.Select, EntityKind.None) 
				{ Text = Decode("ÞÇÓ5", "\u0012¦ÝYpÎ"), Value = 1100, Color = SwatchColor });
			_thicknessItems.Add(new SearchResultItem(SearchItemKind.Custom, SearchItemOrigin.None,
				SearchAction.Select, EntityKind.None) 
				{ Text = Decode("·¸º«", "«\\¹Ä\u0015Ø"), Value = 1500, Color = SwatchColor });
		}

		_thicknessButton.Clicked += (sender, args) => {
			if (_thicknessSearch != null && _thicknessSearch.IsOpen)
				return;
			_thicknessSearch = new SearchPopup(Content, PopupAnchor.Below(_thicknessButton),
				_thicknessButton.ParentWindow, _brain, null, false, null, true, false, false);
			_thicknessSearch.SetItems(_thicknessItems);
			_thicknessSearch.ItemChosen += (searchSender, searchArgs) => { 
				OnThicknessChosen(_thicknessSearch, searchArgs.Selection); 
			};
		};

		if (_link.Thickness > 0)
			foreach (SearchResultItem n in _thicknessItems)
				if (_link.Thickness == n.Value) {
					_thicknessButton.Label = n.Text;
					break;
				}
	}

	/// <summary>
	/// Index 0 resets to -1 and the default text. Any other index takes that entry's value, for
	/// example index 3 gives 150.
	/// </summary>
	void OnThicknessChosen(SearchPopup popup, SearchSelection selection) {
		if (selection.Index > 0) {
			_link.Thickness = _thicknessItems[selection.Index].Value;
			_thicknessButton.Label = _thicknessItems[selection.Index].Text;
		} else {
			_thicknessButton.Label = _defaultThicknessText;
			_link.Thickness = -1;
		}

		Log.Info(LogText.Format(Decode("\u00A0\u0093jizvzU^\u0014X*(>0;\u0001L\u0007\u0015»¨ô¦à", "\u0007 ÷ÕäHÓ"),
			_link.Thickness), 646);
		_brain.SetLinkThickness(_link.Thickness, ((IEntity)_link).Id);
		 popup?.Dispose();
	}

	/// <summary>
	/// Places the popup relative to the active thought's layout frame, offset from the plex
	/// widget's screen position: shifted left by half the popup width and down by half its height,
	/// then kept on screen.
	/// </summary>
	public void PositionNearLink() {
		var pos = Ui.Widgets.ScreenLocationOf(MainView.Controls.PlexWidget);
		MainView.Plex.TryGetLayout(((IEntity)MainView.Plex.ActiveThought).Id, out NodeLayout v);
		pos.X += v.Frame.X - Width / 2;
		pos.Y += v.Frame.Y + Height / 2;
		Location = pos;
        FitToScreen(MainView.Window.Screen);
	}

static readonly ILogger Log = LogManager.GetLogger(Decode("\u0096¡µ\u0095¬\u0084\u0085\u009DÔFlc|jJ\\\u001Dv(&$\u0006/\u000B\u001B\u0017\u000BôîëæØÊËÝ×Ø", "MH'\u00063Ø"));

    /// <summary>
    /// On Mac, buttons get no left margin and a wider width.
    /// </summary>
    static readonly Double ButtonMarginLeft = OsInfo.IsMac ? 0 : 10;
    static readonly Double ButtonWidth = OsInfo.IsMac ? 150 : 135;

    /// <summary>
    /// Undirected corresponds to the stored value -1; Forward and Reversed differ by the reversed
    /// bit in SetDirection.
    /// </summary>
    enum LinkDirectionState {
	Undirected,
	Forward,
	Reversed
}
} }
