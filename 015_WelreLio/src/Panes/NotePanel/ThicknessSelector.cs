/*
 * Shows a pop-up panel for editing one link, or a link type when opened in type mode, covering its
 * name, color, thickness, direction, one-way flag and type. The constructor builds the widgets,
 * wires their handlers and then fills them from the link, in that order, because the handlers and
 * UpdateUi use the widgets. Color, thickness, direction and type changes go to the Brain as soon
 * as the user picks them, while the name is written only when the panel closes. A LinksChanged
 * subscription keeps the panel in step with edits made elsewhere. Closing and disposing both run
 * one guarded close routine, and a nested instance edits the link's type with this panel as its
 * parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.ColorValues;
using WelreLio.Core;
using WelreLio.Data;
using WelreLio.Logging;
using WelreLio.UI;
using WelreLio.UI.Widgets;
using Xwt;
using Xwt.Drawing;
using Rectangle = Xwt.Rectangle;

namespace WelreLio.Panes.NotePanel;

public class ThicknessSelector : WelreLio.UI.Widgets.PopUpPanel
{
    private const double PANEL_WIDTH = 373d;
    private const double PANEL_HEIGHT = 115d;

    private static readonly ILogger _logger = LogManager.GetLogger(_retStrValue(
        "|GS\u007F6*;7N#\u000B\u0006\u0017÷åá¶ÓÏÃßë°¦\u00A0²¬\u0091\u0085\u0096\u0089F`q{qB", "±Ö\u0010\u008F¸"));

    /// <summary>
    /// The horizontal offset and width of the thickness and type drop-downs both depend on the
    /// platform mode.
    /// </summary>
    private static readonly double BUTTON_OFFSET_X = PlatformOptions.IsModernMode ? 0 : 10;
    private static readonly double BUTTON_WIDTH = PlatformOptions.IsModernMode ? 150 : 135;

    private Brain _brain;
    private Link _link;
    private bool _isLinkType;
    /// <summary>
    /// Set only on a nested type editor, and points back to the panel that opened it so the editor
    /// can refresh or dispose that panel.
    /// </summary>
    private ThicknessSelector _parent;
    private Action _callback;
    private ColorPickerPopup _colorPicker;
    private ArgbColor _defaultLinkColor;
    private DrawingCanvas _colorBox;
    private TextEntry _nameTextBox;
    private ColoredButton _menuButton;
    private Button _thicknessButton;
    private Button _typeButton;
    private CheckBox _oneWayCheckbox;
    private Menu _menu;
    /// <summary>
    /// Local copy of the link's direction that the direction button cycles through, and the value
    /// that _applyDirection converts into the stored direction bits.
    /// </summary>
    private DirectionState _curDirection;
    private Link _linkType;
    /// <summary>
    /// The nested editor opened by the edit-type button, kept so CanAutoClose can see whether it is
    /// visible and so it is disposed together with this panel if the link is deleted.
    /// </summary>
    private ThicknessSelector _typeEditor;
    private IndexedTree<Link, Guid> _linkTypes;
    private LinkTypePopup _typePopup;
    /// <summary>
    /// Only set on Linux while the link menu is open, and it stops the panel from auto-closing
    /// under that menu.
    /// </summary>
    private bool _menuOpen;
    /// <summary>
    /// Makes _callOnClose run once, even though both ClosePanel and Dispose call it.
    /// </summary>
    private bool _closed;
    private List<PopupListItem> _thicknessItems;
    private SelectionPopup _thicknessPopup;

    private ColoredButton _directionButton = CreateColorButton(
        _retStrValue("è«¯\u0093ª¾\u008F\u0083Ú¿fyzlpV\u0003}V#.5$p'\u0019\u0007\u000Eîæü¸ñÍÅÙü±²¯¹ò\u0093\u0084\u0096", "Ð\u001C¿\u0010)LØì\"fU2"),
        _retStrValue("\u009C¶\u0087\u0081\u009B\u009C-Fxvtv_[K';$>;\u0016B0\u0012àæèóÙÍÙ×Ú´®¡»", "\u0013\u0099@ëWíý"));

    private ColoredButton _commandButton = CreateColorButton(
        _retStrValue("", "ÓÊÇ\u0087ÎÓá"),
        _retStrValue("", ""));

    private double _widgetMarginSpacing = PlatformOptions.IsModernMode ? 6 : 3;

    private string _noTypeLabel = GlobalContext.GetStringResource(
        _retStrValue("´\u009E\u009Fjbs5vA_BY-8\u0003(\u000E\u0018\n\u0004\tíîá·ôÞÞÐ", "}\u0014pî\r5»?øV±"), 0, false);

    /// <summary>
    /// The last name written into the text box from the link, so UpdateUi can tell whether the user
    /// has typed over it since then.
    /// </summary>
    private string _lastNameShown = "";

    private ColoredButton _editTypeButton = CreateColorButton(
        _retStrValue("", "\"qB\u0080"),
        _retStrValue("7\u0013àäàñ³èÂÜÒ\u0090µ¡¥¹\u0091\u009E\u0098\u009Ds)KquW~HHZ", "Ì&¿À,Í\u0017"));

    private string _defaultThicknessLabel = GlobalContext.GetStringResource(
        _retStrValue("^HICYZj\u0007;7\u000B7\u001C\u001A\u000CæøåñúÕ\u0083ðÞ¤¨¥»ª", "Í\u009CXW¹®\u009F"), 0, false);

    /// <summary>
    /// Container widgets that get keyboard handling switched on when the panel is shown.
    /// </summary>
    private List<Widget> _mainWidgets = new List<Widget>();

    public
    ThicknessSelector(
        Widget ownerWidget,
        Brain brain,
        Action callback,
        Link link = null,
        bool isLinkType = false,
        ThicknessSelector parent = null
        )
        : base(ownerWidget)
    {
        // A null link falls back to the brain's default link, so the panel then edits the defaults
        // that new links take.
        _brain = brain;
        _callback = callback;

        if (link == null)
        {
            _link = brain.LinkDefaults.DefaultLink;
        }
        else
        {
            _link = link;
        }

        _isLinkType = isLinkType;
        _parent = parent;

        var appearance = brain.Settings.Appearance;
        _defaultLinkColor = appearance.Links.DefaultColor;

        _makeUi();
        _makeEventHandlers();
        UpdateUi();

        // Unsubscribed in _callOnClose, so a closed panel stops reacting to link changes.
        LinkEvents.LinksChanged += _onLinksChanged;
        Disposed += _onDisposed;
    }

    protected override bool ShowOwnerIconInTitle => true;

    private void _makeUi()
    {
        // Builds three rows: the name box with its color swatch, then thickness, direction and
        // one-way controls, then the menu, command and type controls.
        var vbox = new VBox();
        _mainWidgets.Add(vbox);
        var outerMargin = 10d;
        vbox.Spacing = 5;

        var hbox = new HBox();
        hbox.MarginTop = outerMargin;
        hbox.MarginLeft = outerMargin;
        hbox.MarginBottom = 5;

        hbox.Spacing = _widgetMarginSpacing;
        vbox.PackStart(hbox);
        _mainWidgets.Add(hbox);

        var vbox1 = new VBox();
        vbox1.Spacing = outerMargin;
        hbox.PackStart(vbox1, true);
        _mainWidgets.Add(vbox1);

        _nameTextBox = new SingleLineTextEntry();
        _nameTextBox.Changed += (sender, e) =>
        {
            // When the text matches this check it is passed through RemoveLineBreaks, so the link
            // name stays on a single line.
            if (_nameTextBox.Text.Contains(_retStrValue("L", "")))
            {
                _nameTextBox.Text = UiHelper.RemoveLineBreaks(_nameTextBox.Text);
            }
        };
        _nameTextBox.PlaceholderText = GlobalContext.GetStringResource(
            _retStrValue("\u0001%26\u000E\u000FA\"\u0015ëþõñÔ÷ÜÚÌ¦¸¥±º\u0095Ã¸\u009Aao}", "W\u00ADåZý+\u008CG"), 0, false);
        vbox1.PackStart(_nameTextBox);
        _mainWidgets.Add(_nameTextBox);

        _colorBox = new DrawingCanvas(new DrawingCanvas.DrawRoutine(drawIconBackground));
        _colorBox.WidthRequest = 20;
        _colorBox.MarginRight = outerMargin;
        hbox.PackStart(_colorBox);

        var hbox1 = new HBox();
        hbox1.MarginLeft = outerMargin;
        hbox1.Spacing = _widgetMarginSpacing;
        if (PlatformOptions.IsLinux)
        {
            hbox1.MarginTop = 5;
        }

        vbox.PackStart(hbox1);
        _mainWidgets.Add(hbox1);

        _thicknessButton = new DropDownButton(_defaultThicknessLabel);
        _thicknessButton.MarginLeft = BUTTON_OFFSET_X;
        _thicknessButton.WidthRequest = BUTTON_WIDTH;
        hbox1.PackStart(_thicknessButton);

        _directionButton.VerticalPlacement = WidgetPlacement.Center;
        hbox1.PackStart(_directionButton);

        _oneWayCheckbox = new LabeledCheckBox();
        _oneWayCheckbox.Label = GlobalContext.GetStringResource(
            _retStrValue("ÀâóõÏÀ\u0080ùÕ\u00AD¡\u0081ª°\u0096\u0088\u0086\u008Fjob6PHHcZ;", ""), 0, false);
        _oneWayCheckbox.VerticalPlacement = WidgetPlacement.Center;
        hbox1.PackStart(_oneWayCheckbox);

        var hbox2 = new HBox();
        hbox2.MarginLeft = outerMargin;
        hbox2.Spacing = 0;
        if (PlatformOptions.IsLinux)
        {
            hbox2.MarginTop = 10;
        }

        vbox.PackStart(hbox2);
        _mainWidgets.Add(hbox2);

        _menuButton = CreateColorButton(
            _retStrValue("lW#\u000F&:\u000B\u0007^3\u001BöççõÑ\u0086æÛÜ£®¡÷¢\u0092\u009A\u0081\u0093jx<XCSGZRm:??", "Ý\u001BöHär\rð±\u0015"),
            _retStrValue("", "S\u0097BoR)\u000E"));
        _menuButton.ShowDropDownArrow = true;
        if (PlatformOptions.IsModernMode)
        {
            _menuButton.MarginTop = 4;
            _menuButton.MarginBottom = 7;

            _commandButton.MarginTop = 4;
            _commandButton.MarginBottom = 7;
        }

        hbox2.PackStart(_menuButton);
        hbox2.PackStart(_commandButton);

        _typeButton = new DropDownButton(_noTypeLabel);
        _typeButton.MarginLeft = BUTTON_OFFSET_X;
        _typeButton.WidthRequest = BUTTON_WIDTH;
        hbox2.PackStart(_typeButton);

        hbox2.PackStart(_editTypeButton);
        _editTypeButton.Sensitive = false;

        // Editions other than the full one hide the type controls and show a label and a button
        // that opens the edition information instead.
        if (!DesktopApp.IsFullEdition)
        {
            _typeButton.Visible = false;
            _editTypeButton.Visible = false;

            hbox2.PackStart(new TextLabel(GlobalContext.GetStringResource(_retStrValue("", "8E`êþÑ&ªê"), 0, false))
            {
                MarginBottom = 6,
                MarginRight = 5
            });

            var editionButton = new TextButton(
                DesktopApp.Localizer.Translate(
                    _retStrValue("3\u0006\u0010>ñëøö±âÈÇÐ¶¦\u00A0ù\u0097\u0088\u008D\u0094\u009Fq'@eq\u000B\\]]", "\"\u000C\n/62\u0093\u0004¼«=")),
                ButtonStyle.Flat)
            {
                MarginBottom = 4
            };
            editionButton.ButtonClicked += (sender2, e2) =>
            {
                DesktopApp.ShowEditionInfo(null, false);
            };
            hbox2.PackStart(editionButton);
        }

        // A link type has no type of its own, so type mode hides the type controls.
        if (_isLinkType)
        {
            _typeButton.Visible = false;
            _editTypeButton.Visible = false;
        }

        Content = vbox;

        // The panel has a fixed size, which PositionNearActiveThought also uses to center it.
        Width = PANEL_WIDTH;
        Height = PANEL_HEIGHT;

        // The thickness list and its button handler are set up here, not in _makeEventHandlers.
        _initThicknessItems();
    }

    private void _makeEventHandlers()
    {
        Shown += _onShown;

        _colorBox.ButtonReleased += (sender, e) =>
        {
            _showColorPicker();
        };

        // Turning on one-way for an undirected link first cycles it to forward, so a one-way link
        // always has a direction before the bits are written.
        _oneWayCheckbox.Clicked += (sender, e) =>
        {
            if (_curDirection == DirectionState.Undirected)
            {
                _cycleDirection();
            }

            _applyDirection();
        };

        _directionButton.ButtonClicked += (sender, e) =>
        {
            _cycleDirection();
        };

        _menuButton.ButtonClicked += (sender, e) =>
        {
            Menu menu;
            if (_isLinkType)
            {
                menu = ContextMenus.CreateLinkTypeMenu(_menuButton);
            }
            else
            {
                menu = ContextMenus.CreateLinkMenu(_menuButton);
            }

            // On Linux the button stays pressed and _menuOpen stays true until the menu closes,
            // which keeps CanAutoClose false while the menu is open.
            if (PlatformOptions.IsLinux)
            {
                _menuButton.IsPressed = true;
                _menuOpen = true;
                menu.Closed += (sender2, e2) =>
                {
                    _menuButton.IsPressed = false;
                    _menuOpen = false;
                };
            }

            _menu = menu;
        };

        _commandButton.ButtonClicked += (sender, e) =>
        {
            ContextMenus.GetCommand<LinkCommands.FollowLink>().Execute(new CommandArgs(CommandSource.LinkPanel));
        };

        _typeButton.Clicked += (sender, e) =>
        {
            // A second click while the type popup is open does nothing, so there is only ever one
            // type popup at a time.
            if (_typePopup != null && _typePopup.IsOpen)
            {
                return;
            }

            _typePopup = new LinkTypePopup(Content, WidgetUtils.GetOwnerWidget(_typeButton),
                _typeButton.ParentWindow, _brain, _linkTypes.Children, _linkType, _displayColor,
                _typeButton.Label, true);
            _typePopup.Selected += (sender2, e2) =>
            {
                _onTypeSelected(_typePopup, e2.Result);
            };
        };

        _editTypeButton.ButtonClicked += (sender, e) =>
        {
            // The editor opens in type mode on the current link type, with this panel as its
            // parent, at the button's screen position and kept on screen.
            _typeEditor = new ThicknessSelector(Content, _brain, null, _linkType, true, this);
            Point location = DesktopApp.WidgetHelper.GetScreenLocation(_editTypeButton);
            _typeEditor.Location = location;
            _typeEditor.KeepOnScreen(Screen);
            _typeEditor.Show();
        };

        _nameTextBox.KeyPressed += (sender, e) =>
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                // Enter closes the panel with discardName false, so the typed name is saved.
                ClosePanel(false);
            }
        };

        UiHelper.SetMaxLength(_nameTextBox, 1024);
    }

    /// <summary>
    /// Loads the panel from _link. It runs at construction and again after every matching
    /// LinksChanged.
    /// </summary>
    public void UpdateUi()
    {
        // The name is only reloaded while the box still holds what was last loaded, so a name the
        // user is typing is not overwritten by an outside change. The first call finds both empty
        // and loads the name.
        if (_lastNameShown == _nameTextBox.Text)
        {
            _nameTextBox.Text = _link.Name;
            _lastNameShown = _link.Name ?? "";
        }

        // Starts from undirected and keeps that value unless the direction bits say the link is
        // directed.
        _curDirection = DirectionState.Undirected;
        if (Link.IsOneWay(_link.Direction))
        {
            _oneWayCheckbox.State = CheckBoxState.On;
        }

        if (Link.IsDirected(_link.Direction))
        {
            if (Link.IsBackward(_link.Direction))
            {
                _curDirection = DirectionState.Backward;
                _directionButton.Icon = UiHelper.GetIcon(_retStrValue("", "g\u001E$ªV4"), true);
            }
            else
            {
                _curDirection = DirectionState.Forward;
                _directionButton.Icon = UiHelper.GetIcon(_retStrValue("", ""), true);
            }
        }

        if (!_isLinkType)
        {
            _loadLinkType();
        }

        _colorBox.BackgroundColor = _displayColor;

        // In type mode editing is always allowed; otherwise the brain decides per link whether the
        // controls are enabled.
        bool canEdit = _isLinkType || _brain.CanEdit(EntityKind.Link, _link.Id);
        _nameTextBox.Sensitive = canEdit;
        _colorBox.Sensitive = canEdit;
        _thicknessButton.Sensitive = canEdit;
        _typeButton.Sensitive = canEdit;
        _oneWayCheckbox.Sensitive = canEdit;
        _directionButton.Sensitive = canEdit;
    }

    public override void ClosePanel(bool discardName)
    {
        _callOnClose(discardName);
        base.ClosePanel(discardName);
    }

    private static string _retStrValue(string value, string key)
    {
        // Rebuilds a string by XOR-ing each character with a mask. The seed is the sum of the
        // key's first four characters as a char, and character i uses (seed + 7*i) % 255, so the
        // mask stays in 0..254. For example, a seed of 400 gives a mask of 145 at index 0 and 152
        // at index 1.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
        }

        return new string(chars);
    }

    private static ColoredButton CreateColorButton(
        string text,
        string tooltip
        ) {
        // Builds the small 24 by 24 buttons used for direction, command, menu and type editing,
        // with the tooltip looked up as a string resource.
        ColoredButton b = new ColoredButton(text, (string)null) {
                        TooltipText = GlobalContext.GetStringResource(tooltip,
                            0, false),
                        WidthRequest = 24,
                        HeightRequest = 24
                    };

        return b;
    }

    private void drawIconBackground(Context _cxt, Rectangle dirtyRect, Rectangle bounds)
    {
        // Shrinks the rectangle by half a unit on each side so the stroked border stays inside the
        // canvas. FillPreserve keeps the path so the same rectangle can be stroked after filling.
        Rectangle _rect = bounds.Inflate(-0.5, -0.5);

        _cxt.Rectangle(_rect);
        _cxt.SetColor(_displayColor);
        _cxt.FillPreserve();
        _cxt.SetColor(ColorPalette.PanelBorder);
        _cxt.Stroke();
    }

    private void _onDisposed(object sender, EventArgs e)
    {
        // Disposing without ClosePanel still saves the name, because discardName is false here.
        _callOnClose(false);
        _menu?.Dispose();
    }

    private void _callOnClose(bool discardName)
    {
        if (_closed)
        {
            return;
        }

        _closed = true;
        if (!discardName)
        {
            _applyNameChange();
        }

        LinkEvents.LinksChanged -= _onLinksChanged;

        // A type editor closes along with its parent panel, so both go away together.
        if (_isLinkType && _parent != null)
        {
            _parent.Dispose();
        }

        if (MainView.Plex != null)
        {
            MainView.Plex.SetHighlightedLink(null);
        }

        // The callback runs last, after the name has been saved and the highlight cleared.
        _callback?.Invoke();
    }

    private void _onLinksChanged(object sender, LinksChangedEventArgs e)
    {
        // Ignores changes to other brains and changes that do not include this link. LinkChange is
        // compared with its default value to detect that no entry matched.
        if (e.Changes.BrainId != _brain.Id)
        {
            return;
        }

        LinkChange change = e.Changes.Links.FirstOrDefault(c => c.LinkId == _link.Id);
        if (change.Equals(default(LinkChange)))
        {
            return;
        }

        // A deleted link disposes this panel and any type editor it opened. Otherwise the link is
        // fetched again and the panel refreshed.
        if (change.IsDeleted)
        {
            Dispose();
            if (_typeEditor != null)
            {
                _typeEditor.Dispose();
            }
        }
        else
        {
            var result = _brain.GetLink(_link.Id, true);
            _link = result.Link;
            UpdateUi();
        }

        // A type editor's changes also refresh the parent panel, so it shows the type's new name
        // or color.
        if (_isLinkType)
        {
            _parent.UpdateUi();
        }
    }

    private void _applyNameChange()
    {
        // The trimmed text is compared with the name, with a null name treated as empty, so an
        // unchanged or whitespace-only edit of an unnamed link writes nothing.
        string name = _nameTextBox.Text.Trim();
        if ((_link.Name ?? "") != name)
        {
            _logger.Debug(LogFormatter.Format(_retStrValue("Úõã¾ÉÅÝÑá¦®»¸Ä\u009F\u009DÃ!s?k", "3ø\nSÜô~"),
                new object[] { name }), 410);
            _link.Name = name;
            _brain.SetLinkName(name, _link.Id);
        }
    }

    private void _onShown(object sender, EventArgs e)
    {
        foreach (var w in _mainWidgets)
        {
            DesktopApp.WidgetHelper.SetKeyboardHandling(w, true);
        }

        // Tab moves through the controls in this order: name, color, thickness, direction,
        // one-way, menu, command, type, edit type.
        DesktopApp.WidgetHelper.SetTabOrder(new Widget[]
        {
            _nameTextBox, _colorBox, _thicknessButton, _directionButton, _oneWayCheckbox,
            _menuButton, _commandButton, _typeButton, _editTypeButton
        });
    }

    protected override void SetInitialFocus()
    {
        // Focus goes to the name only when it is editable. In modern mode a zero-delay timeout
        // then moves the caret to the end of the text and clears the selection.
        if (_nameTextBox.Sensitive)
        {
            _nameTextBox.SetFocus();
            if (PlatformOptions.IsModernMode)
            {
                UiHelper.AddTimeout(0, () =>
                {
                    _nameTextBox.SelectionLength = 0;
                    _nameTextBox.SelectionStart = _nameTextBox.Text.Length;
                    return false;
                });
            }
        }
    }

    private void _showColorPicker()
    {
        ArgbColor? currentColor = _link.Color;
        ArgbColor? typeColor = null;
        if (_linkType != null)
        {
            typeColor = _linkType.Color;
        }

        // The link type's color, when there is one, becomes the default the picker offers. It also
        // replaces _defaultLinkColor, so _displayColor falls back to that color from then on.
        _defaultLinkColor = typeColor ?? _defaultLinkColor;
        _colorPicker = new ColorPickerPopup(_colorBox, currentColor, _defaultLinkColor, true, 0, 0);
        _colorPicker.ColorChanged += _onColorChanged;
        _colorPicker.Show();
    }

    private void _onColorChanged()
    {
        _logger.Debug(LogFormatter.Format(_retStrValue("", " î\u000E·Ò"),
            new object[] { _colorPicker.SelectedColor }), 466);
        // Every color change from the picker is written to the link and the brain straight away,
        // and the swatch is repainted.
        _link.Color = _colorPicker.SelectedColor;
        _colorBox.BackgroundColor = _displayColor;
        _brain.SetLinkColor(_link.Id, _link.Color);
    }

    public override bool CanAutoClose
    {
        get
        {
            // Auto-close is blocked while the color picker refuses it, while the type editor is
            // visible, or while the link menu is open.
            if (_colorPicker == null || _colorPicker.CanAutoClose)
            {
                if (_typeEditor == null || !_typeEditor.Visible)
                {
                    return !_menuOpen;
                }
            }

            return false;
        }
    }

    private Color _displayColor
    {
        get
        {
            // Takes the link's own color first, then its type's color, then the default link
            // color.
            if (_link.Color.HasValue)
            {
                return UiHelper.ToXwtColor(_link.Color.Value);
            }

            ArgbColor? typeColor = null;
            if (_linkType != null)
            {
                typeColor = _linkType.Color;
            }

            if (typeColor.HasValue)
            {
                return UiHelper.ToXwtColor(typeColor.Value);
            }

            return UiHelper.ToXwtColor(_defaultLinkColor);
        }
    }

    private void _cycleDirection()
    {
        // Cycles undirected, forward, backward, and then back to undirected. When one-way is on,
        // backward goes to forward instead, so a one-way link never becomes undirected through
        // this button.
        if (_curDirection == DirectionState.Undirected)
        {
            _curDirection = DirectionState.Forward;
            _directionButton.Icon = UiHelper.GetIcon(
                _retStrValue("~Y]}4,=5L-\u0015\u0004\u0015ñãã´èÅÎÑØ·å\u0090¬\u0094\u0093\u0081\u009B\u008F*g{wKuGRT7d!68", "W¤=ðÉÉ]]>C\r"), true);
        }
        else if (_curDirection == DirectionState.Forward)
        {
            _curDirection = DirectionState.Backward;
            _directionButton.Icon = UiHelper.GetIcon(
                _retStrValue("ñÄÖø³©¦¸ó\u00A0\u008E\u0081\u0092ug\u007F8TIJU\\3i\u000C (\u0017\u0005\u001F\u000BQêäúðîÌÖÃ\u0090µ¢´", "¦ve#è\u0006t§`\u0083"), true);
        }
        else if (_curDirection == DirectionState.Backward)
        {
            if (_oneWayCheckbox.State == CheckBoxState.On)
            {
                _curDirection = DirectionState.Forward;
                _directionButton.Icon = UiHelper.GetIcon(
                    _retStrValue("3\u0006\u0010>ñëøö±âÈÇÐ¶¦\u00A0ù\u0097\u0088\u008D\u0094\u009Fq'RbjQC]Io$&866\u0002\u0015\u0011ô©þûû", ""), true);
            }
            else
            {
                _curDirection = DirectionState.Undirected;
                _directionButton.Icon = UiHelper.GetIcon(
                    _retStrValue("\n\r\t1\u0008àáá¸ÙÁØÙÍ¯·à\u009C±\u0082\u008D\u0094\u008B.E{ahLDB\u0016S/#?\u001E\u0013\u001C\u0011\u001BPõâô", "\u0086tå}/wx"), true);
            }
        }

        _applyDirection();
    }

    private void _applyDirection()
    {
        _setDirection(_curDirection != DirectionState.Undirected,
            _oneWayCheckbox.State == CheckBoxState.On,
            _curDirection == DirectionState.Backward);
    }

    private void _setDirection(bool isDirected, bool isOneWay, bool isBackward)
    {
        // Direction is -1 when undirected. Otherwise bit 1 marks directed, bit 4 one-way and bit 2
        // backward, so forward two-way is 1, forward one-way is 5, and backward one-way is 1|4|2 =
        // 7.
        int direction = -1;
        if (isDirected)
        {
            direction = 1;
            if (isOneWay)
            {
                direction |= 4;
            }

            if (isBackward)
            {
                direction |= 2;
            }
        }

        _link.Direction = direction;
        _brain.SetLinkDirection(direction, _link.Id);
    }

    private void _loadLinkType()
    {
        // Also stores the type tree that the type popup lists.
        _linkTypes = _brain.GetLinkTypes().Tree;
        Guid typeId = _link.TypeId ?? Guid.Empty;
        // A missing or empty type id shows the no-type label.
        if (Guid.Empty.Equals(typeId))
        {
            _typeButton.Label = _noTypeLabel;
            return;
        }

        // A type id that is not in the tree only logs a warning, and the type button keeps its
        // label.
        var node = _linkTypes.Find(typeId);
        if (node != null)
        {
            _linkType = node.Value;
            _typeButton.Label = _linkType.Name;
            _editTypeButton.Sensitive = true;
            return;
        }

        _logger.Warn(LogFormatter.Format(
            _retStrValue("", "ªá\u00081") + _link.Id +
            _retStrValue("", "\u0008\u0005VÙ#w\u0084Êª^/¥r") + typeId +
            _retStrValue("¨øþôÇÃ\u0092Ú¡©\u00A0º¨Ã\u0088\u0094Øfh{{x\r", ""),
            Array.Empty<object>()), 554);
    }

    private void _clearLinkType()
    {
        _typeButton.Label = _noTypeLabel;
        // Clears the type on the link, in the brain (as an empty Guid) and in the panel, and
        // disables the edit-type button.
        _link.TypeId = null;
        _brain.SetLinkType(_link.Id, Guid.Empty);
        _linkType = null;
        _editTypeButton.Sensitive = false;
    }

    private void _onTypeSelected(SelectionPopup popup, SelectionResult result)
    {
        switch (result.Action)
        {
            case SelectionAction.Select:
                // Choosing the type the link already has removes it, so the list works as a
                // toggle.
                if (_link.TypeId != result.Item.Id)
                {
                    _typeButton.Label = result.Item.NameForSearch;
                    _link.TypeId = result.Item.Id;
                    _brain.SetLinkType(_link.Id, result.Item.Id);
                    var linkTypes = _brain.GetLinkTypes().Tree;
                    // The type is looked up in a freshly fetched tree so that _linkType matches
                    // what the brain now holds.
                    _linkType = linkTypes.Find(result.Item.Id).Value;
                    _editTypeButton.Sensitive = true;
                }
                else
                {
                    _clearLinkType();
                }

                break;
            case SelectionAction.Manage:
                // Opens the type manager centered on the mouse. Closing it disposes this panel,
                // because the type list may have changed.
                var typesWindow = new LinkTypesWindow(Content, _brain, _link);
                typesWindow.Location = Xwt.Desktop.MouseLocation;
                typesWindow.X -= typesWindow.Width / 2d;
                typesWindow.Y -= typesWindow.Height / 2d;
                typesWindow.Show();
                typesWindow.Closed += (sender, e) =>
                {
                    Dispose();
                };
                break;
            case SelectionAction.Clear:
                _clearLinkType();
                break;
        }

        // The popup is disposed after every action, including ones the switch does not handle.
        popup?.Dispose();
    }

    private void _initThicknessItems()
    {
        // The list is built once. Item 0 is the default entry with value -1, and the others map to
        // thickness values from 50 up to 1500.
        if (_thicknessItems == null)
        {
            // Each item takes the display color at the time the list is built.
            PopupListItem makeItem(string label, int value) =>
                new PopupListItem(ListItemIcon.LineWidth, ListItemKind.Plain, SelectionAction.Select, LinkKind.Normal)
                {
                    Label = label,
                    Value = value,
                    Color = _displayColor
                };

            _thicknessItems = new List<PopupListItem>
            {
                makeItem(GlobalContext.GetStringResource(
                    _retStrValue(")\u001D\u001Aîæ÷¹ÒÌÂØê³§¿³¯\u0090\u0082\u0097\u008A/Ljp|QGF", "³j¯\u009F\u0018\u001Ba"), 1, false), -1),
                makeItem(_retStrValue("CT´", ""), 50),
                makeItem(_retStrValue("ÑÉÞ", "Ã±S\u0018A"), 100),
                makeItem(_retStrValue(";?-", "\u000F3Ôò(uÑpxu\u001B|%ðþ\u0099\"Á"), 150),
                makeItem(_retStrValue("\u0010\u0007\0", "í¤¡íI\u0006p£¡\u001E"), 200),
                makeItem(_retStrValue("äðÕ", "DÞý¶ iå"), 300),
                makeItem(_retStrValue("Ç×1", "\u001AC-h¡æ"), 500),
                makeItem(_retStrValue("\u008Cìù", ""), 700),
                makeItem(_retStrValue("\u008Fôâã", "Xa\u0098l%Ö±}¸§\u0008"), 1100),
                makeItem(_retStrValue("\u0088õéþ", ""), 1500)
            };
        }

        _thicknessButton.Clicked += (sender, e) =>
        {
            if (_thicknessPopup != null && _thicknessPopup.IsOpen)
            {
                return;
            }

            _thicknessPopup = new SelectionPopup(Content, WidgetUtils.GetOwnerWidget(_thicknessButton),
                _thicknessButton.ParentWindow, _brain, null, false, null, true, false, false);
            _thicknessPopup.SetItems(_thicknessItems);
            _thicknessPopup.Selected += (sender2, e2) =>
            {
                _onThicknessSelected(_thicknessPopup, e2.Result);
            };
        };

        // The button shows a matching item's label only for a positive thickness that equals an
        // item value. Any other thickness keeps the default label.
        if (_link.Thickness > 0)
        {
            foreach (var item in _thicknessItems)
            {
                if (_link.Thickness == item.Value)
                {
                    _thicknessButton.Label = item.Label;
                    return;
                }
            }
        }
    }

    private void _onThicknessSelected(SelectionPopup popup, SelectionResult result)
    {
        // Index 0 is the default entry and stores -1. Any other index stores that item's value,
        // for example index 3 stores 150.
        if (result.Index > 0)
        {
            _link.Thickness = _thicknessItems[result.Index].Value;
            _thicknessButton.Label = _thicknessItems[result.Index].Label;
        }
        else
        {
            _thicknessButton.Label = _defaultThicknessLabel;
            _link.Thickness = -1;
        }

        _logger.Debug(LogFormatter.Format(
            _retStrValue("BuMHYW%4=u?\u000B\u000B\u001F\u001F\u001Aâ\u00ADàô\u0098\u0089Ë\u0087Ã", "\u001A^{\"ëiA\tº"),
            new object[] { _link.Thickness }), 655);
        _brain.SetLinkThickness(_link.Thickness, _link.Id);

        popup?.Dispose();
    }

    public void PositionNearActiveThought()
    {
        // Places the panel relative to the active thought's layout center inside the plex widget.
        // It is centered horizontally, and its top sits half a panel height below the center,
        // which is 57.5 units for the height of 115. KeepOnScreen then adjusts the position to fit
        // the screen.
        Point location = DesktopApp.WidgetHelper.GetScreenLocation(MainView.Layout.PlexWidget);
        MainView.Plex.TryGetItemLayout(MainView.Plex.ActiveThought.Id, out var layout);
        location.X = location.X + (layout.Center.X - Width / 2d);
        location.Y = location.Y + (layout.Center.Y + Height / 2d);
        Location = location;
        KeepOnScreen(MainView.Window.Screen);
    }

    /// <summary>
    /// The values are local to this panel. _setDirection turns them into the stored direction bits.
    /// </summary>
    private enum DirectionState
    {
        Undirected = 0,
        Forward = 1,
        Backward = 2
    }
}
