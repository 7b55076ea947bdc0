/*
 * Shows a small popup for editing one link's properties: its name, colour, thickness, direction
 * and link type. The constructor takes the given link or the active selection link. It builds the
 * widgets, attaches their handlers, then fills them from the link. Each edit is written both to
 * the local LinkEntity and to the BrainClient right away, except the name, which is committed only
 * when the popup finishes without cancel. The popup also listens to BrainEvents.LinksChanged to
 * reload or close itself. With isTypeEditor set, the same class edits a link type entity as a
 * nested popup of another instance, and disposes that owner when it finishes.
 */
namespace WelreLio.Popups
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio.Client;
    using WelreLio.Common;
    using WelreLio.Common.Logging;
    using WelreLio.Core;
    using WelreLio.Core.Entities;
    using WelreLio.Drawing;
    using WelreLio.Popups.Commands;
    using ValviDex;
    using ValviDex.Widgets;
    using Xwt;
    using Xwt.Drawing;

    public class LinkPropertiesPopup : PopupWindow
    {
        /// <summary>
        /// Client used for permission checks, type lookups and every Set* write; shared with any
        /// pickers and nested popups opened from here.
        /// </summary>
        private readonly BrainClient _client;
        /// <summary>
        /// The entity being edited; replaced with fresh data from the client when LinksChanged
        /// reports an update for its id.
        /// </summary>
        private LinkEntity _link;
        /// <summary>
        /// True when this instance edits a link type rather than a link; it hides the type
        /// controls, skips type loading and bypasses the permission check.
        /// </summary>
        private readonly bool _isTypeEditor;
        /// <summary>
        /// Popup that opened this one as a type editor; Finish disposes it and OnLinksChanged
        /// refreshes it.
        /// </summary>
        private LinkPropertiesPopup _ownerPopup;
        /// <summary>
        /// Callback run once from Finish, after the popup has cleaned up.
        /// </summary>
        private readonly System.Action _onClosed;
        private ColorPickerPopup _colorPicker;
        /// <summary>
        /// Fallback colour for DisplayColor, starting from the settings' link default;
        /// OpenColorPicker overwrites it with the type's resolved colour when there is one.
        /// </summary>
        private BrainColor _defaultColor;
        private DrawingCanvas _colorSwatch;
        private Xwt.TextEntry _nameEntry;
        private IconButton _menuButton;
        private Xwt.Button _thicknessButton;
        private Xwt.Button _typeButton;
        private Xwt.CheckBox _oneWayCheckBox;
        private Xwt.Menu _menu;
        /// <summary>
        /// Direction as shown by the direction button; mapped to the link's Direction bits only in
        /// SetDirection.
        /// </summary>
        private DirectionState _direction;
        private const double TotalWidth = 373;
        private const double TotalHeight = 115;
        private const double ArrowOffset = -8;
        private const double ArrowSize = 6;
        /// <summary>
        /// Resolved type entity of the link, or null when the link has no type or the type was not
        /// found in the type tree.
        /// </summary>
        private LinkEntity _linkType;
        private LinkPropertiesPopup _typeEditorPopup;
        private EntityNode<LinkEntity, System.Guid> _linkTypes;
        private LinkTypePicker _typePicker;
        /// <summary>
        /// Set while a menu from the menu button is open (tracked only on Windows), so CanAutoClose
        /// keeps the popup up.
        /// </summary>
        private bool _isMenuOpen;
        /// <summary>
        /// Guards Finish, which both ClosePopup and disposal reach, so the name commit and the
        /// callback happen once.
        /// </summary>
        private bool _isClosed;
        /// <summary>
        /// Thickness choices built once by SetupThickness; index 0 is the default entry with value
        /// -1.
        /// </summary>
        private System.Collections.Generic.List<ListPickerItem> _thicknessItems;
        private ListPicker _thicknessPicker;

        private static IconButton CreateIconButton(string iconName, string tooltip)
        {
            return new IconButton(iconName, null)
            {
                TooltipText = Localizer.Translate(tooltip, 0, false),
                WidthRequest = 24,
                HeightRequest = 24,
            };
        }

        /// <summary>
        /// Fills the swatch with the current display colour and outlines it with the theme border.
        /// Insetting by half a unit on each side keeps a stroke centred on the rectangle edge
        /// within the canvas.
        /// </summary>
        private void DrawColorSwatch(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds)
        {
            var rect = bounds.Inflate(-0.5, -0.5);
            ctx.Rectangle(rect);
            ctx.SetColor(DisplayColor);
            ctx.FillPreserve();
            ctx.SetColor(ThemeColors.BorderColor);
            ctx.Stroke();
        }

        private IconButton _directionButton = CreateIconButton(Unscramble("¾\u0099\u009DBuo|r\rnTKT2\"$u+\u0004\u0011\u0010\u001Bö¢ÑïÕÜÀØÎê§»·\u008B¢\u009F\u0080\u009Dh%bwG", "±ÓÇ\u009D;½ô¹"), Unscramble("", ""));

        private IconButton _swapButton = CreateIconButton(Unscramble("WbtZmGDZ\u0015\u0006,#<*\n\u001C]3ìéèóî\u008AéÇÍ´¨\u00A0¦ò«\u0083\u0082\u008Couw;lMM", "ä\u0010u\u0098û\r1øI\u0006¢pÅ"), Unscramble("", "Ì\u000C\u001Cb¬>ÛÊ\"\u008Aó"));

        /// <summary>
        /// Gap between buttons in a row; wider on macOS.
        /// </summary>
        private double _buttonSpacing = Platform.IsMac ? 6 : 3;
        private string _defaultTypeLabel = Localizer.Translate(Unscramble("³\u0097ga{|\u000C}XXK\"$'\n\u0013\u0007\u001F\u0013\u000Fðâ÷ê\u008Eó×ÅÙ", "\u00170\u0004¬"), 0, false);
        /// <summary>
        /// Name last loaded into the entry. RefreshFromLink compares against it to tell whether the
        /// user has typed something that must not be overwritten.
        /// </summary>
        private string _lastName = "";

        private IconButton _editTypeButton = CreateIconButton(Unscramble("®jlRe\u007FLB\u001D~$;$\"2\u0014E;\u0014áàëæ²áßÅÌÐ¨¾ú\u009E\u0086\u0080\u0084Ù\u008Ehj", "¾\u0080\u0096%Ö´\u001B"), Unscramble(":ìíÿõÆ\u0086ãßÓ¯\u009B\u00A0¶\u0090\u0082\u009C\u0081\u0095ax<\\DNZaE3/", "µõzX®¾u"));

        private string _defaultThicknessLabel = Localizer.Translate(Unscramble("K\u007F|HDU\u0017\u000C. >\u000C\u0011\u0005\u0001\u001D\ròäñè\u008CíÕÑß°\u00A0§", "ðæ\u00ADä¹l\u009F»"), 0, false);

        /// <summary>
        /// Containers and the name entry collected while building, themed together in OnShown.
        /// </summary>
        private System.Collections.Generic.List<Xwt.Widget> _themedWidgets = new System.Collections.Generic.List<Xwt.Widget>();

        public LinkPropertiesPopup(Xwt.Widget owner, BrainClient client, System.Action onClosed, LinkEntity link = null, bool isTypeEditor = false, LinkPropertiesPopup ownerPopup = null)
            : base(owner)
        {
            // The order below matters: BuildUi creates the widgets and SetupThickness reads _link,
            // so the link must be set first. WireEvents then attaches handlers to the widgets, and
            // RefreshFromLink fills them.
            _client = client;
            _onClosed = onClosed;
            if (link == null)
            {
                // No explicit link means the popup edits whatever link is active in the client's
                // selection.
                _link = client.Selection.ActiveLink;
            }
            else
            {
                _link = link;
            }

            _isTypeEditor = isTypeEditor;
            _ownerPopup = ownerPopup;

            var settings = client.Settings.Current;
            _defaultColor = settings.LinkDefaults.Color;

            BuildUi();
            WireEvents();
            RefreshFromLink();
            // Unsubscribed in Finish, so a closed popup no longer reacts to link changes.
            BrainEvents.LinksChanged += OnLinksChanged;
            Disposed += OnDisposed;
        }

        protected override bool IsTransient => true;

        /// <summary>
        /// Lays out three rows. The first holds the name entry and the colour swatch. The second
        /// holds the thickness drop-down, the direction button and the one-way check box. The third
        /// holds the menu and swap buttons and the type controls. It ends by building the thickness
        /// list.
        /// </summary>
        private void BuildUi()
        {
            var vBox = new Xwt.VBox();
            _themedWidgets.Add(vBox);

            var margin = 10d;
            vBox.Spacing = 5;

            var nameRow = new Xwt.HBox();
            nameRow.MarginTop = margin;
            nameRow.MarginLeft = margin;
            nameRow.MarginBottom = 5;
            nameRow.Spacing = _buttonSpacing;
            vBox.PackStart(nameRow);
            _themedWidgets.Add(nameRow);

            var nameBox = new Xwt.VBox();
            nameBox.Spacing = margin;
            nameRow.PackStart(nameBox, true);
            _themedWidgets.Add(nameBox);

            _nameEntry = new ThemedTextEntry();
            // Whenever the typed text contains the unscrambled string, the whole text is replaced
            // with UiUtil.CleanName's result.
            _nameEntry.Changed += (object sender, System.EventArgs e) =>
                {
                    if (_nameEntry.Text.Contains(Unscramble("e", "¦ïÉ\u000FV¶\u00AD\u0090M2\u008B÷}")))
                    {
                        _nameEntry.Text = UiUtil.CleanName(_nameEntry.Text);
                    }
                };
            _nameEntry.PlaceholderText = Localizer.Translate(Unscramble("Ìæ÷ñËÌ\u009Cí¨¨»²´\u0097º\u0083\u0097pb|auFY\u001Ft^$(8", "M\u009Fæ´Æ}6M"), 0, false);
            nameBox.PackStart(_nameEntry);
            _themedWidgets.Add(_nameEntry);

            _colorSwatch = new DrawingCanvas(new DrawingCanvas.DrawRoutine(DrawColorSwatch));
            _colorSwatch.WidthRequest = 20;
            _colorSwatch.MarginRight = margin;
            nameRow.PackStart(_colorSwatch);

            var hb2 = new Xwt.HBox();
            hb2.MarginLeft = margin;
            hb2.Spacing = _buttonSpacing;

            // Windows gets extra top margin on the second and third rows.
            if (Platform.IsWindows)
            {
                hb2.MarginTop = 5;
            }

            vBox.PackStart(hb2);
            _themedWidgets.Add(hb2);

            _thicknessButton = new DropDownButton(_defaultThicknessLabel);
            _thicknessButton.MarginLeft = ButtonMarginLeft;
            _thicknessButton.WidthRequest = ButtonWidth;
            hb2.PackStart(_thicknessButton);

            _directionButton.VerticalPlacement = Xwt.WidgetPlacement.Center;
            hb2.PackStart(_directionButton);

            _oneWayCheckBox = new ThemedCheckBox();
            _oneWayCheckBox.Label = Localizer.Translate(Unscramble("", ""), 0, false);
            _oneWayCheckBox.VerticalPlacement = Xwt.WidgetPlacement.Center;
            hb2.PackStart(_oneWayCheckBox);

            var url1 = new HBox();
            url1.MarginLeft = margin;
            url1.Spacing = 0;
            if (Platform.IsWindows)
            {
                url1.MarginTop = 10;
            }

            vBox.PackStart(url1);
            _themedWidgets.Add(url1);

            _menuButton = CreateIconButton(Unscramble("ÍÈÂìÇÝª¤ÿ\u009Cº\u0095\u0086\u0080\u0094s$Xu~AHG\u0015\0<$#1\u000B\u001F];âüæùó\u008AÛÜÞ", "âüæùó\u008AÛÜÞ"),
                Unscramble("", "Ú§ØÙÚçÑÔ¤¡ýÐÎ¼\u0095²\u00816\u001C\u0019\u0014spO¹éãì©½¨¿¼Ç³fiw¦ï¨"));

            _menuButton.HasMenu = true;

            if (Platform.IsMac)
            {
                var d = 4.0;
                _menuButton.MarginTop = d;
                _menuButton.MarginBottom = d + 3;
                _swapButton.MarginTop = d;
                _swapButton.MarginBottom = d + 3;
            }

            url1.PackStart(_menuButton);
            url1.PackStart(_swapButton);

            _typeButton = new DropDownButton(_defaultTypeLabel);
            _typeButton.MarginLeft = ButtonMarginLeft;
            _typeButton.WidthRequest = ButtonWidth;
            url1.PackStart(_typeButton);

            url1.PackStart(_editTypeButton);
            // Starts disabled; enabled only once a type is resolved in LoadLinkType or chosen in
            // OnTypeChosen.
            _editTypeButton.Sensitive = false;
            // Offline, the type controls are hidden and replaced by a label and a sign-in button,
            // presumably because types need the online service.
            if (!App.IsOnline)
            {
                _typeButton.Visible = false;
                _editTypeButton.Visible = false;
                url1.PackStart(new ThemedLabel(Localizer.Translate(Unscramble("gZJSx \"&0\u000F\t@9\u0015íáÅáïÃÞýÕ\u0092»¿", "Ç\u0087\tÈ\u0011"), 0, false))
                {
                    MarginBottom = 6,
                    MarginRight = 5,
                });

                var signInButton = new FlatButton(App.Strings.Get(Unscramble("¥\u0090eE|tuM\u0004u]L-9;+L \u001D\u0016\u0019àÿ½ÊÓÇ\u0081ÆÓ£", "P`Îrhë½L\u000C3fÏ")), Xwt.ButtonStyle.Flat);
                signInButton.MarginBottom = 4;
                signInButton.Activated += (object sender, System.EventArgs e) =>
                    {
                        App.ShowSignIn(null, false);
                    };
                url1.PackStart(signInButton);
            }

            // A type being edited has no type of its own, so the type controls are hidden.
            if (_isTypeEditor)
            {
                _typeButton.Visible = false;
                _editTypeButton.Visible = false;
            }

            Content = vBox;
            this.Width = TotalWidth;
            this.Height = TotalHeight;

            // Runs here so the thickness button gets its handler and label while the widgets are
            // built. At this point _linkType is still null, so the item text colour comes from the
            // link colour or the default colour.
            SetupThickness();
        }

        /// <summary>
        /// Turns a stored string into its readable form with two keys. The first four key
        /// characters are summed into a char. Each text character at position p is then XORed with
        /// (sum + 7p) mod 255. For example, with a key sum of 300, position 0 is XORed with 45 and
        /// position 1 with 52. Applying it twice with the same key gives the input back.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var i = (char)(key[0] + key[1] + key[2] + key[3]);
            var cc = text.ToCharArray();
            for (var i2 = 0; i2 < cc.Length; i2++)
            {
                cc[i2] = (char)(cc[i2] ^ ((i + i2 * 7) % 255));
            }

            var v1 = new string(cc);
            return v1;
        }

        private void WireEvents()
        {
            Shown += OnShown;

            _colorSwatch.ButtonReleased += (object sender, Xwt.ButtonEventArgs e) =>
                {
                    OpenColorPicker();
                };

            _oneWayCheckBox.Clicked += (object sender, System.EventArgs e) =>
                {
                    // Checking one-way while the link is undirected first moves the direction to
                    // Forward, since a one-way link needs a direction. CycleDirection applies once
                    // itself, and the following ApplyDirection writes the new check box state.
                    if (_direction == DirectionState.None)
                    {
                        CycleDirection();
                    }

                    ApplyDirection();
                };

            _directionButton.Activated += (object sender, System.EventArgs e) =>
                {
                    CycleDirection();
                };

            _menuButton.Activated += (object sender, System.EventArgs e) =>
                {
                    Xwt.Menu menu;
                    // Type editors get the type menu, links get the link menu. The menu is kept in
                    // _menu so OnDisposed can dispose it.
                    if (_isTypeEditor)
                    {
                        menu = LinkMenus.ShowTypeLinkMenu(_menuButton);
                    }
                    else
                    {
                        menu = LinkMenus.ShowLinkMenu(_menuButton);
                    }

                    // Only on Windows is the button shown as pressed and the open state tracked
                    // until the menu's Closed event; CanAutoClose reads that state.
                    if (Platform.IsWindows)
                    {
                        _menuButton.IsPressed = true;
                        _isMenuOpen = true;
                        menu.Closed += (object menuSender, System.EventArgs menuArgs) =>
                            {
                                _menuButton.IsPressed = false;
                                _isMenuOpen = false;
                            };
                    }

                    _menu = menu;
                };

            _swapButton.Activated += (object sender, System.EventArgs e) =>
                {
                    // Swapping ends is delegated to the shared command, with the popup given as
                    // the source.
                    LinkMenus.GetCommand<SwapLinkEndsCommand>().Execute(new CommandContext(CommandSource.Popup));
                };

            _typeButton.Clicked += (object sender, System.EventArgs e) =>
                {
                    // Clicking again while a picker is open does nothing, so only one type picker
                    // exists at a time.
                    if (_typePicker != null && _typePicker.IsOpen)
                    {
                        return;
                    }

                    // The picker lists the children of the type tree's root node, marks the
                    // current type, and uses the current display colour and button label.
                    _typePicker = new LinkTypePicker(Content, PopupPosition.Below(_typeButton), _typeButton.ParentWindow, _client,
                        ((EntityNodeBase<LinkEntity>)_linkTypes).Children, _linkType, DisplayColor, _typeButton.Label, true);
                    _typePicker.ItemChosen += (object pickerSender, ItemChosenEventArgs args) =>
                        {
                            OnTypeChosen(_typePicker, args.Item);
                        };
                };

            _editTypeButton.Activated += (object sender, System.EventArgs e) =>
                {
                    // Opens a nested instance in type-editor mode on the current type, with this
                    // popup as its owner. When it finishes it disposes this popup too.
                    _typeEditorPopup = new LinkPropertiesPopup(Content, _client, null, _linkType, true, this);
                    var location = App.Theme.GetScreenLocation(_editTypeButton);
                    _typeEditorPopup.Location = location;
                    _typeEditorPopup.KeepOnScreen(Screen);
                    _typeEditorPopup.Show();
                };

            _nameEntry.KeyPressed += (object sender, Xwt.KeyEventArgs e) =>
                {
                    // Enter closes the popup without cancel, which commits the typed name through
                    // Finish.
                    if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
                    {
                        ClosePopup(false);
                    }
                };

            // Caps the entry at 1024 characters.
            UiUtil.LimitLength(_nameEntry, 1024);
        }

        /// <summary>
        /// Loads the link's current state into the widgets. The name is reloaded only if the entry
        /// still holds the last loaded name, so a pending edit survives updates from elsewhere. On
        /// the first call both are empty, so the link name is always loaded. The direction is reset
        /// to None, then set from the link's direction bits.
        /// </summary>
        public void RefreshFromLink()
        {
            if (_lastName == _nameEntry.Text)
            {
                _nameEntry.Text = _link.Name;
                _lastName = _link.Name ?? "";
            }

            _direction = DirectionState.None;
            // The check box is only switched on here, never off.
            if (LinkEntity.IsOneWay(_link.Direction))
            {
                _oneWayCheckBox.State = Xwt.CheckBoxState.On;
            }

            if (LinkEntity.IsDirected(_link.Direction))
            {
                if (LinkEntity.IsBackward(_link.Direction))
                {
                    _direction = DirectionState.Backward;
                    _directionButton.Image = UiUtil.LoadIcon(Unscramble("§\u0092gKbvwK\u0002w_2#;9-J\"\u001F\u0018çâý»ÞÖÞÅ×Ñµã¸²\u008C\u0082¼\u0092\u0098r#duE", "¼?¬KÈ\u008DèÙ1"), true);
                }
                else
                {
                    _direction = DirectionState.Forward;
                    _directionButton.Image = UiUtil.LoadIcon(Unscramble("", ""), true);
                }
            }

            // Type editors skip type lookup; their entity is itself a type.
            if (!_isTypeEditor)
            {
                LoadLinkType();
            }

            _colorSwatch.BackgroundColor = DisplayColor;

            // Type editors are always editable; for links, edit permission on the link's id
            // enables the input widgets. The menu, swap and edit-type buttons are not affected by
            // this.
            bool canEdit = _isTypeEditor || _client.HasPermission(Permission.Edit, ((EntityBase)_link).Id);
            _nameEntry.Sensitive = canEdit;
            _colorSwatch.Sensitive = canEdit;
            _thicknessButton.Sensitive = canEdit;
            _typeButton.Sensitive = canEdit;
            _oneWayCheckBox.Sensitive = canEdit;
            _directionButton.Sensitive = canEdit;
        }

        public override void ClosePopup(bool cancel)
        {
            // Finish runs before the base class closes the window, so the name is committed while
            // the popup still exists.
            Finish(cancel);
            base.ClosePopup(cancel);
        }

        private void OnDisposed(object sender, System.EventArgs e)
        {
            // Disposal counts as a non-cancel close: the pending name is committed unless Finish
            // already ran.
            Finish(false);
            _menu?.Dispose();
        }

        /// <summary>
        /// Runs the close steps at most once. Unless cancelled it saves the name. It then stops
        /// listening for link changes, disposes the owner when this is a type editor, clears the
        /// plex view's editing link and calls the close callback.
        /// </summary>
        private void Finish(bool cancel)
        {
            if (_isClosed)
            {
                return;
            }

            _isClosed = true;
            if (!cancel)
            {
                CommitName();
            }

            BrainEvents.LinksChanged -= OnLinksChanged;
            if (_isTypeEditor && _ownerPopup != null)
            {
                _ownerPopup.Dispose();
            }

            if (MainUi.PlexView != null)
            {
                MainUi.PlexView.SetEditingLink(null);
            }

            _onClosed?.Invoke();
        }

        /// <summary>
        /// Ignores changes for other brains. For a change to this link's id, a deletion disposes
        /// this popup and any open type editor. Otherwise the link is re-fetched from the client
        /// and the widgets are refreshed. A type editor also refreshes its owner so the owner shows
        /// the edited type.
        /// </summary>
        private void OnLinksChanged(object sender, LinksChangedEventArgs e)
        {
            if (e.Change.BrainId != _client.BrainId)
            {
                return;
            }

            var change = e.Change.Links.FirstOrDefault((c) => c.LinkId == ((EntityBase)_link).Id);
            // An unmatched search yields the default value, which is treated as no change for this
            // link.
            if (!change.Equals(default(LinkChange)))
            {
                if (change.IsDeleted)
                {
                    //'deleted, close this window
                    Dispose();
                    _typeEditorPopup?.Dispose();
                }
                else
                {
                    //'update link
                    var linkInfo = _client.GetLinkInfo(((EntityBase)_link).Id, true);
                    _link = linkInfo.Link;
                    RefreshFromLink();
                }

                if (_isTypeEditor)
                {
                    _ownerPopup.RefreshFromLink();
                }
            }
        }

        /// <summary>
        /// Saves the trimmed entry text only when it differs from the stored name, with a null name
        /// compared as empty. For example, "  Road " against "Road" is no change. The local entity
        /// is updated before the client call.
        /// </summary>
        private void CommitName()
        {
            var newText = _nameEntry.Text.Trim();
            if ((_link.Name ?? "") != newText)
            {
                Log.Info(
                    StringUtil.Format(Unscramble("7\u000E\u0006Yìîàþ¼ÍËÜÝ\u009F²¢îû\u0099Ù\u008D", "ß{ª^\u0019\u008DjÛý"), new object[] {newText}), 401);
                _link.Name = newText;
                _client.SetLinkName(newText, ((EntityBase)_link).Id);
            }
        }

        /// <summary>
        /// Theming is applied once the popup is shown: containers first, then the interactive
        /// controls as buttons.
        /// </summary>
        private void OnShown(object sender, System.EventArgs e)
        {
            foreach (var wdg in _themedWidgets)
            {
                App.Theme.ApplyTheme(wdg, true);
            }

            App.Theme.ApplyButtonTheme(new Xwt.Widget[]
            {
                _nameEntry, _colorSwatch, _thicknessButton, _directionButton,
                _oneWayCheckBox, _menuButton, _swapButton, _typeButton,
                _editTypeButton
            });
        }

        /// <summary>
        /// Focuses the name entry only when it is editable. On macOS a deferred callback then moves
        /// the caret to the end with no selection.
        /// </summary>
        protected override void FocusFirst()
        {
            if (_nameEntry.Sensitive)
            {
                _nameEntry.SetFocus();
                if (Platform.IsMac)
                {
                    UiUtil.RunDelayed(0, new Func<bool>(() =>
                    {
                        _nameEntry.SelectionLength = 0;
                        _nameEntry.SelectionStart = _nameEntry.Text.Length;
                        return false;
                    }));
                }
            }
        }

        /// <summary>
        /// Type's resolved colour when a type is set, otherwise the configured fallback colour.
        /// </summary>
        private BrainColor EffectiveDefaultColor =>
            _linkType?.ResolvedColor ?? _defaultColor;

        /// <summary>
        /// Opens the colour picker on the link's own colour, with the type's colour, or else the
        /// current fallback, as its default. Storing that default in _defaultColor also changes
        /// what DisplayColor falls back to afterwards.
        /// </summary>
        private void OpenColorPicker()
        {
            var linkColor = _link.Color;
            var typeColor = _linkType?.ResolvedColor;
            _defaultColor = typeColor ?? _defaultColor;

            _colorPicker = new ColorPickerPopup(_colorSwatch, linkColor, _defaultColor, true, 0, 0);
            _colorPicker.ColorChosen += OnColorChosen;
            _colorPicker.Show();
        }

        /// <summary>
        /// Stores the picked colour on the link, redraws the swatch through DisplayColor and sends
        /// the colour to the client.
        /// </summary>
        private void OnColorChosen()
        {
            Log.Info(
                StringUtil.Format(Unscramble("", "\u0006õkb@F?B\u009BJí"), new object[] {_colorPicker.SelectedColor}), 457);

            _link.Color = _colorPicker.SelectedColor;
            _colorSwatch.BackgroundColor = DisplayColor;
            _client.SetLinkColor(((EntityBase)_link).Id, _link.Color);
        }

        /// <summary>
        /// The popup may auto-close only if the colour picker allows it, no type editor is visible
        /// and no menu is tracked as open.
        /// </summary>
        public override bool CanAutoClose
        {
            get
            {
                if (_colorPicker == null || _colorPicker.CanAutoClose)
                {
                    if (_typeEditorPopup == null || !_typeEditorPopup.Visible)
                    {
                        return !_isMenuOpen;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Colour used for the swatch and pickers. The link's own colour wins, then the type's
        /// resolved colour, then _defaultColor.
        /// </summary>
        private Xwt.Drawing.Color DisplayColor
        {
            get
            {
                if (_link.Color.HasValue)
                {
                    return UiUtil.ToXwtColor(_link.Color.Value);
                }

                var typeColor = _linkType?.ResolvedColor;
                if (typeColor.HasValue)
                {
                    return UiUtil.ToXwtColor(typeColor.Value);
                }

                return UiUtil.ToXwtColor(_defaultColor);
            }
        }

        /// <summary>
        /// Steps None → Forward → Backward, then back to None. With one-way checked, Backward
        /// returns to Forward instead, so a one-way link never becomes undirected by cycling. Each
        /// step updates the button icon and then writes the direction.
        /// </summary>
        private void CycleDirection()
        {
            if (_direction == DirectionState.None)
            {
                _direction = DirectionState.Forward;
                _directionButton.Image = UiUtil.LoadIcon(Unscramble("{^X\u0006930\u000EI*\u0010\u000Fèþþè±ïÀÕÜ§ºþ\u0095«\u0091\u0098\u009C\u0094q'|~pN~Z])<a&3\u0003", "¹ÃWZõûê"), true);
            }
            else if (_direction == DirectionState.Forward)
            {
                _direction = DirectionState.Backward;
                _directionButton.Image = UiUtil.LoadIcon(Unscramble("i,.\u0010+\u0001\u000E\0[8æùúìðÖ\u0083ýÖ£®µ¤ð§\u0099\u0087\u008Emgc9rLBXv$.;x-\n\u000C", ".÷w\u009F2ù\u001D"), true);
            }
            else if (_direction == DirectionState.Backward)
            {
                if (_oneWayCheckBox.State == Xwt.CheckBoxState.On)
                {
                    _direction = DirectionState.Forward;
                    _directionButton.Image = UiUtil.LoadIcon(Unscramble("KNHvI# >y\u001A\0\u001F\u0018\u000Eîø¡ßðÅÌ×Êî\u0085»¡¨\u008C\u0084\u0082Öln`~NJMYL\u00116#3", ">H x\u00952X"), true);
                }
                else
                {
                    _direction = DirectionState.None;
                    _directionButton.Image = UiUtil.LoadIcon(Unscramble("\u00025\u0001)\0\u0018éé\u00A0ÑùÐÁÅ×Ïè\u0084¹º\u0085\u008C\u0083Ù¼sy`tLZ\u001E[W+'\u0016+\u0014\t\u0003X\rêì", "\td¤DÒe9¬"), true);
                }
            }

            ApplyDirection();
        }

        /// <summary>
        /// Maps the UI state to SetDirection: any state but None is directed, and the check box
        /// gives one-way.
        /// </summary>
        private void ApplyDirection()
        {
            SetDirection(_direction != DirectionState.None, _oneWayCheckBox.State == Xwt.CheckBoxState.On, _direction == DirectionState.Backward);
        }

        /// <summary>
        /// Encodes the link's Direction value. Undirected is -1. Otherwise bit 1 marks directed,
        /// bit 4 one-way and bit 2 backward. For example, directed, one-way and backward gives
        /// 1|4|2 = 7, and plain forward gives 1. The value is stored locally and sent to the
        /// client.
        /// </summary>
        private void SetDirection(bool isDirected, bool isOneWay, bool isBackward)
        {
            int v1 = -1;
            if (isDirected)
            {
                v1 = 0;
                v1 |= 1;
                if (isOneWay)
                {
                    v1 |= 4;
                }

                if (isBackward)
                {
                    v1 |= 2;
                }
            }

            _link.Direction = v1;
            _client.SetLinkDirection(v1, ((EntityBase)_link).Id);
        }

        /// <summary>
        /// Resolves the link's type through the client's cached type tree. A null or empty TypeId
        /// shows the default label. A found node sets _linkType, shows its name and enables the
        /// edit button. An id missing from the tree only logs a warning and leaves the label and
        /// _linkType unchanged.
        /// </summary>
        private void LoadLinkType()
        {
            _linkTypes = ((EntityCache.TypedCache<LinkEntity>)_client.GetLinkCache()).TypeTree;

            Guid aTypeId;
            if (_link.TypeId == null)
                aTypeId = Guid.Empty;
            else
                aTypeId = (Guid)_link.TypeId;
            if (Guid.Empty.Equals(aTypeId))
            {
                _typeButton.Label = _defaultTypeLabel;
                return;
            }

            var ty = _linkTypes.FindNode(aTypeId);
            if (ty != null)
            {
                _linkType = ((EntityNodeBase<LinkEntity>)ty).Entity;
                _typeButton.Label = _linkType.Name;
                _editTypeButton.Sensitive = true;
                return;
            }

            Log.Warn(StringUtil.Format(
                Unscramble("[~x\u0004G[W+g", "\u0011x¦ÞZ%Ò\u0010>i") + ((EntityBase)_link).Id + Unscramble("", "") + aTypeId +
                Unscramble("§ùýõÀÂ\u0091ÛÞ¨£»¯Â\u008B\u0095×\u0098ixz\u007F\u000C", ""), Array.Empty<object>()), 545);
        }

        /// <summary>
        /// Handles a type picker choice, then disposes the picker in every case.
        /// </summary>
        private void OnTypeChosen(LinkTypePicker picker, PickerItem item)
        {
            LinkTypeEditorWindow editor;
            System.Nullable<System.Guid> by;

            switch (item.Action)
            {
                case PickerAction.SelectType:
                    by = _link.TypeId;
                    System.Guid newTypeId = item.Entity.Id;
                    // Choosing a type different from the current one assigns it and resolves
                    // _linkType from the type tree. Choosing the current type again clears it,
                    // just like ClearType.
                    if (by != newTypeId)
                    {
                        _typeButton.Label = item.Entity.NameForSearch;
                        _link.TypeId = item.Entity.Id;

                        _client.SetLinkType(((EntityBase)_link).Id, item.Entity.Id);
                        var types = ((EntityCache.TypedCache<LinkEntity>)_client.GetLinkCache()).TypeTree;
                        _linkType = ((EntityNodeBase<LinkEntity>)types.FindNode(item.Entity.Id)).Entity;

                        _editTypeButton.Sensitive = true;
                    }
                    else
                    {
                        _typeButton.Label = _defaultTypeLabel;
                        _link.TypeId = default(System.Nullable<System.Guid>);
                        _client.SetLinkType(((EntityBase)_link).Id, Guid.Empty);
                        _linkType = null;
                        _editTypeButton.Sensitive = false;
                    }

                    break;

                case PickerAction.EditTypes:
                    // Opens the type editor window centred on the mouse position. When it
                    // completes, this popup is disposed.
                    editor = new LinkTypeEditorWindow(Content, _client, _link);
                    editor.Location = Xwt.Desktop.MouseLocation;
                    editor.X -= editor.Width / 2;
                    editor.Y -= editor.Height / 2;
                    editor.Show();
                    editor.EditCompleted += (object sender, System.EventArgs e) =>
                        {
                            Dispose();
                        };
                    break;

                case PickerAction.ClearType:
                    _typeButton.Label = _defaultTypeLabel;
                    _link.TypeId = default(System.Nullable<System.Guid>);
                    _client.SetLinkType(((EntityBase)_link).Id, Guid.Empty);
                    _linkType = null;
                    _editTypeButton.Sensitive = false;
                    break;
            }

            picker?.Dispose();
        }

        /// <summary>
        /// Builds the thickness list once. Index 0 is the translated default with value -1,
        /// followed by fixed values 50 to 1500. It then attaches the drop-down handler. If the link
        /// has a positive thickness that matches an item exactly, that item's text becomes the
        /// button label; any other value keeps the default label.
        /// </summary>
        private void SetupThickness()
        {
            if (_thicknessItems == null)
            {
                _thicknessItems = new System.Collections.Generic.List<ListPickerItem>();

                void AddThicknessItem(string text, int value)
                {
                    _thicknessItems.Add(new ListPickerItem(PickerSection.Plain, PickerIcon.None, PickerAction.SelectType, EntityKind.Unknown)
                    {
                        Text = text,
                        Value = value,
                        TextColor = DisplayColor,
                    });
                }

                AddThicknessItem(Localizer.Translate(Unscramble("", "\u000B&2ðÉ\u0084]\u008D"), 1, false), -1);
                AddThicknessItem(Unscramble("°©»", ""), 50);
                AddThicknessItem(Unscramble("ÖÀÅ", "`fVÊ\u00A0º±1\u0095ü\u000E\u0094{"), 100);
                AddThicknessItem(Unscramble("\u0007\u0013q", ""), 150);
                AddThicknessItem(Unscramble("@W°", ""), 200);
                AddThicknessItem(Unscramble("\u0081\u0097ð", "\u009EÈôV´þªéT\u0086"), 300);
                AddThicknessItem(Unscramble("\u007F\u007Fh", "\u009Eò_Y.\u000F"), 500);
                AddThicknessItem(Unscramble("üüé", ""), 700);
                AddThicknessItem(Unscramble("¿¤²\u0093", "áÌ!¾é\u0017}À"), 1100);
                AddThicknessItem(Unscramble("diMZ", ""), 1500);
            }

            _thicknessButton.Clicked += (object sender, System.EventArgs e) =>
                {
                    // A second click while the picker is open is ignored.
                    if (_thicknessPicker != null && _thicknessPicker.IsOpen)
                    {
                        return;
                    }

                    _thicknessPicker = new ListPicker(Content, PopupPosition.Below(_thicknessButton), _thicknessButton.ParentWindow, _client, null, false, null, true, false, false);
                    _thicknessPicker.SetItems(_thicknessItems);
                    _thicknessPicker.ItemChosen += (object pickerSender, ItemChosenEventArgs args) =>
                        {
                            OnThicknessChosen(_thicknessPicker, args.Item);
                        };
                };

            if (_link.Thickness > 0)
            {
                foreach (var item in _thicknessItems)
                {
                    if (_link.Thickness == item.Value)
                    {
                        _thicknessButton.Label = item.Text;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Index 0 (the default entry) resets the thickness to -1 with the default label. Any other
        /// index takes that item's value and text. For example, index 3 gives 150. The result is
        /// logged and sent to the client, and the picker is disposed.
        /// </summary>
        private void OnThicknessChosen(ListPicker picker, PickerItem item)
        {
            if (item.Index > 0)
            {
                _link.Thickness = _thicknessItems[item.Index].Value;
                _thicknessButton.Label = _thicknessItems[item.Index].Text;
            }
            else
            {
                _thicknessButton.Label = _defaultThicknessLabel;
                _link.Thickness = -1;
            }

            Log.Info(StringUtil.Format(Unscramble(":\u001D\u0015àáÿýìÕ\u008D×Ó£§·²ºÅ\u0098\u009CÀ\"r j", "\u0018ä\\\u0015ðH+"), new object[] {_link.Thickness}), 646);
            _client.SetLinkThickness(_link.Thickness, ((EntityBase)_link).Id);
            picker?.Dispose();
        }

        /// <summary>
        /// Places the popup at the plex view's editing link. The popup is centred horizontally on
        /// the link midpoint, and its top sits half its height below the midpoint. For example,
        /// with width 373 and height 115, it sits at midpoint X − 186.5 and midpoint Y + 57.5,
        /// offset by the canvas screen location. It is then kept on the main window's screen.
        /// </summary>
        public void PositionAtLink()
        {
            var location = App.Theme.GetScreenLocation(MainUi.PlexHost.Canvas);
            PlexViewBase.LinkGeometry geometry;
            MainUi.PlexView.TryGetLinkGeometry(((EntityBase)MainUi.PlexView.EditingLink).Id, out geometry);
            location.X = location.X + (geometry.Midpoint.X - this.Width / 2);
            location.Y = location.Y + (geometry.Midpoint.Y + this.Height / 2);
            Location = location;
            KeepOnScreen(MainUi.MainWindow.Screen);
        }

        private static readonly ILogger Log = LogManager.GetLogger(Unscramble("", "áÁ\u009B\u0084Óh"));
        /// <summary>
        /// Type and thickness buttons get no left margin and a width of 150 on macOS, versus a
        /// margin of 10 and a width of 135 elsewhere.
        /// </summary>
        private static readonly double ButtonMarginLeft = Platform.IsMac ? 0 : 10;
        private static readonly double ButtonWidth = Platform.IsMac ? 150 : 135;

        /// <summary>
        /// UI-side direction, kept separate from the link's Direction bits; the one-way flag lives
        /// in the check box.
        /// </summary>
        private enum DirectionState
        {
            None = 0,
            Forward = 1,
            Backward = 2,
        }
    }
}
