/*
 * Provides a dialog for editing one link: its label, color, thickness, arrow direction and type.
 * The constructor stores the link, builds the widgets, wires their events and then fills them from
 * the link through RefreshFromLink. Each user edit updates the local link object and also calls a
 * matching brain method with the link id. A subscription to a static links-changed event keeps the
 * dialog in step with outside changes until HandleClosing removes it. The dialog can open a second
 * instance of itself as a type editor, which hides the type controls and disposes its parent
 * dialog when it closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xxxxx___x____x_______
{
    public class AddSubThoughtDlg : __xx__x__x_x__xx_____xxx
    {
        /// <summary>
        /// Source of the link's data and edit permissions, and target of every per-id update call
        /// made by the handlers.
        /// </summary>
        private WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ _brain;
        /// <summary>
        /// Link being edited. OnLinksChanged replaces it with a freshly loaded copy, so other code
        /// should not keep a reference to it.
        /// </summary>
        private WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx _link;
        /// <summary>
        /// When true, the type row is hidden, LoadLinkType is skipped, editing is always allowed,
        /// and closing disposes _parentDialog.
        /// </summary>
        private bool _isTypeEditor;
        /// <summary>
        /// Set only for type-editor instances. Its controls are refreshed when this link changes,
        /// and it is disposed when this dialog closes.
        /// </summary>
        private AddSubThoughtDlg _parentDialog;
        /// <summary>
        /// Invoked once at the end of HandleClosing. It may be null, as it is for type editors
        /// opened from the edit-type button.
        /// </summary>
        private Action _onClosed;
        /// <summary>
        /// Null until the swatch is first clicked. A new picker replaces it on each click.
        /// </summary>
        private _x_x__xxxxx_xx_x__xxxxxx _colorPicker;
        /// <summary>
        /// Fallback color for LinkColor. It starts as the preference value, but ShowColorPicker
        /// overwrites it with the type's color whenever the type has one.
        /// </summary>
        private WelreLio._x__xx__xx_____x_x_xxxxx._xx__xxxxx_x___x____ _defaultColor;
        private _x__xx_x__x_xx_xx_x_x_xx _colorSwatch;
        private TextEntry _labelEntry;
        private _xxxx_x_x_x_xxxxx__xx_x _optionsButton;
        private Button _thicknessButton;
        private Button _typeButton;
        private CheckBox _directionCheckBox;
        private Menu _optionsMenu;
        /// <summary>
        /// Mirrors the arrow icon. CycleArrow advances it, and ApplyDirection turns it into
        /// direction flags.
        /// </summary>
        private ArrowState _arrowState;
        private const double DialogWidth = 373d;
        private const double DialogHeight = 115d;
        /// <summary>
        /// Type link found in _linkTypes for _link.TypeId. It is null when no type is set or the
        /// type has not been loaded yet.
        /// </summary>
        private WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx _typeLink;
        /// <summary>
        /// Most recent type-editor dialog opened from this one. It is disposed together with this
        /// dialog when the link is reported as deleted.
        /// </summary>
        private AddSubThoughtDlg _typeDialog;
        /// <summary>
        /// Tree of link types keyed by Guid. LoadLinkType fills it and the type chooser receives
        /// it, so it stays unloaded in type-editor instances.
        /// </summary>
        private WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_xxxx_x_x______xxx<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx, Guid> _linkTypes;
        private _x______xxx__x__x__xx__x _typeChooser;
        /// <summary>
        /// True while the options menu is open. It is only set on platforms where
        /// SupportsAccessibleText is true.
        /// </summary>
        private bool _menuOpen;
        /// <summary>
        /// Guards HandleClosing so that saving, unsubscribing and the callbacks run at most once,
        /// whether closing starts from the close override or from Dispose.
        /// </summary>
        private bool _closed;
        /// <summary>
        /// Built once by SetupThickness. A chooser item's index is used directly as an index into
        /// this list in OnThicknessChosen.
        /// </summary>
        private List<_x___x__xx_x_xx_xx___xx> _thicknessItems;
        private _xx___xxxx____xx__xxx_xx _thicknessChooser;

        /// <summary>
        /// Field initializers run before the constructor body, so these buttons already exist when
        /// BuildLayout packs them.
        /// </summary>
        private _xxxx_x_x_x_xxxxx__xx_x _arrowButton = CreateIconButton(DecodeString("]xr\\WMZTo\u000C*%6\u0010\u0004\u0002WÉêïòùÐ\u0084óÍË²¢º¨Ì\u0085\u0099\u0099\u0095C|azN\u0007@YY", ""), DecodeString("", "p\u0091H?f\u0006"));
        private _xxxx_x_x_x_xxxxx__xx_x _infoButton = CreateIconButton(DecodeString("", ""), DecodeString("", ">µ^L\u0007å"));
        /// <summary>
        /// Spacing between widgets in a row: 6 on GTK, 3 elsewhere.
        /// </summary>
        private double _rowSpacing = WelreLio.Common.PlatformInfo.IsGtk ? 6 : 3;
        private string _noTypeText = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("i]Z.&7y\n\r\u0003\u0006\u001DéüßäòÔÎÀÍ©¢½û\u0088\u009A\u009A\u0094", "÷â\u0008JµLöd"), 0, false);
        /// <summary>
        /// Text that RefreshFromLink last wrote into the label entry. It lets later refreshes
        /// detect whether the user has typed since then.
        /// </summary>
        private string _lastSetLabel = "";
        private _xxxx_x_x_x_xxxxx__xx_x _editTypeButton = CreateIconButton(DecodeString("ÛþøæÙÓÐ®é\u008A°¯\u0088\u009E\u009E\u0088.Nct{FY\u001FzJ29;5\u0011G5\u0013\u0017ñ¢ãôÆ", "ÂÀ¾M¥ØfKb\u0096µ"), DecodeString("", "C¯?îB.\u000BL\u0005æ\u009B¥ÊØ\u0084"));
        private string _defaultThicknessText = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("ÀâóõÏÀ\u0080ùÕ\u00AD¡\u0081ª°\u0096\u0088\u0086\u008Fjob6[CKUN.=", "â1\tg\u0084\u0006"), 0, false);
        /// <summary>
        /// Containers collected during BuildLayout. OnShown passes each one to a helper.
        /// </summary>
        private List<Widget> _containers = new List<Widget>();

        private static readonly WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger Logger = WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(DecodeString("ÝøòÜ×ÍÚÔï\u008Cª¥¶\u0090\u0084\u0082×Maa}MVDB\\23'0/'\u0003\u0010\u0014\u0010á", "Ê\u0085û=<\u009B^"));
        private static readonly double ButtonMarginLeft = WelreLio.Common.PlatformInfo.IsGtk ? 0 : 10;
        private static readonly double ButtonWidth = WelreLio.Common.PlatformInfo.IsGtk ? 150 : 135;

        /// <summary>
        /// Call order matters here. BuildLayout must run before HookEvents, because the handlers
        /// attach to widgets it creates, and RefreshFromLink needs both. The static event
        /// subscription keeps this instance referenced until HandleClosing removes it.
        /// </summary>
        public AddSubThoughtDlg(Widget owner, WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ brain, Action onClosed, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx link = null, bool isTypeEditor = false, AddSubThoughtDlg parentDialog = null) : base(owner)
        {
            _brain = brain;
            _onClosed = onClosed;
            if (link == null)
            {
                // With no link argument, the link is taken from a property of the brain.
                _link = brain._xx__x__xxxxxxxx___xx._x__xxxxxx____x___x__xx_;
            }
            else
            {
                _link = link;
            }
            _isTypeEditor = isTypeEditor;
            _parentDialog = parentDialog;
            // The preferences are read once here, so later preference changes do not reach an open
            // dialog.
            WelreLio._x_xx__xx_____xxx___x__x._x___xx_xx_xxxx_xx_xx___ preferences = brain.__xxx______x_x_x__x_xxx.__x___xx_x____x_xxxx_x;
            _defaultColor = preferences._xx_x__x________xxxxx_.__x__x____xx_x_xxx__xxx_;
            BuildLayout();
            HookEvents();
            RefreshFromLink();
            WelreLio._x_xx__xx_____xxx___x__x._x_xxx_xx__xx_x__x____x._x_x_x__xx__x__xxxx___xx += OnLinksChanged;
            Disposed += OnDisposed;
        }

        protected override bool _x___xxx__xxxxx______x
        {
            get
            {
                return true;
            }
        }

        public override bool _____xxx_x__xxxx__x_x_xx
        {
            get
            {
                // Returns true only when the color picker is absent or itself reports true, no
                // type dialog is visible, and the options menu is not open. Any one of those being
                // open makes it false.
                return (_colorPicker == null || _colorPicker._____xxx_x__xxxx__x_x_xx) && (_typeDialog == null || !_typeDialog.Visible) && !_menuOpen;
            }
        }

        private Color LinkColor
        {
            get
            {
                // Colors are chosen in order: the link's own color, then the type link's color,
                // then _defaultColor. Each is converted by the same helper. For example, a link
                // with no color whose type has one shows the type's color.
                WelreLio._x__xx__xx_____x_x_xxxxx._xx__xxxxx_x___x____? linkColor = _link.__x__xx_x___x_x_x__xx_x;
                if (linkColor.HasValue)
                {
                    return ___xxxxx_xxxxxx_x_xxx___._____x__xx_xx___xxxxx_x(linkColor.Value);
                }
                WelreLio._x__xx__xx_____x_x_xxxxx._xx__xxxxx_x___x____? typeColor = null;
                if (_typeLink != null)
                {
                    typeColor = _typeLink.________xx___x_x___x_;
                }
                if (typeColor.HasValue)
                {
                    return ___xxxxx_xxxxxx_x_xxx___._____x__xx_xx___xxxxx_x(typeColor.Value);
                }
                return ___xxxxx_xxxxxx_x_xxx___._____x__xx_xx___xxxxx_x(_defaultColor);
            }
        }

        /// <summary>
        /// Builds a 24 by 24 icon button whose tooltip comes from GetText on the given key. It is
        /// static so that the field initializers can call it.
        /// </summary>
        private static _xxxx_x_x_x_xxxxx__xx_x CreateIconButton(string iconName, string tooltipKey)
        {
            return new _xxxx_x_x_x_xxxxx__xx_x(iconName, (string)null)
            {
                TooltipText = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(tooltipKey, 0, false),
                WidthRequest = 24d,
                HeightRequest = 24d
            };
        }

        private void DrawColorSwatch(Context context, Rectangle dirtyRect, Rectangle bounds)
        {
            // Insetting by half a unit keeps the one-unit stroke inside the bounds and on
            // whole-pixel lines. FillPreserve keeps the path so the following Stroke outlines the
            // same rectangle.
            Rectangle rect = bounds.Inflate(-0.5, -0.5);
            context.Rectangle(rect);
            context.SetColor(LinkColor);
            context.FillPreserve();
            context.SetColor(__xx___xx__xx_xxxxx_x_.____x_xx_x_xx__xxxx_xx_);
            context.Stroke();
        }

        /// <summary>
        /// Lays out three rows in a vertical box: the label entry with the color swatch, then
        /// thickness, arrow and direction controls, then options, info and type controls. It fixes
        /// the dialog size and finally calls SetupThickness.
        /// </summary>
        private void BuildLayout()
        {
            VBox root = new VBox();
            _containers.Add(root);
            double margin = 10d;
            root.Spacing = 5d;

            HBox labelRow = new HBox();
            labelRow.MarginTop = margin;
            labelRow.MarginLeft = margin;
            labelRow.MarginBottom = 5d;
            labelRow.Spacing = _rowSpacing;
            root.PackStart(labelRow);
            _containers.Add(labelRow);

            VBox labelColumn = new VBox();
            labelColumn.Spacing = margin;
            labelRow.PackStart(labelColumn, true);
            _containers.Add(labelColumn);

            _labelEntry = new __x__x_x___x_xx_xxxx___x();
            // When the text contains the character produced by the decoded string, the whole text
            // is passed through a helper and written back. That write raises Changed again, so the
            // helper's result must not contain the character, or this handler re-enters
            // repeatedly.
            _labelEntry.Changed += (sender, e) =>
            {
                if (_labelEntry.Text.Contains(DecodeString("b", "\"\u0006Eú^íÝ\u0084Â0")))
                {
                    _labelEntry.Text = ___xxxxx_xxxxxx_x_xxx___.__x__x_x_x_xx_x_x_xxxx_x(_labelEntry.Text);
                }
            };
            _labelEntry.PlaceholderText = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("", ""), 0, false);
            labelColumn.PackStart(_labelEntry);
            _containers.Add(_labelEntry);

            // The swatch has no contents of its own and is painted entirely by DrawColorSwatch.
            _colorSwatch = new _x__xx_x__x_xx_xx_x_x_xx(new _x__xx_x__x_xx_xx_x_x_xx.DrawRoutine(DrawColorSwatch));
            _colorSwatch.WidthRequest = 20d;
            _colorSwatch.MarginRight = margin;
            labelRow.PackStart(_colorSwatch);

            HBox styleRow = new HBox();
            styleRow.MarginLeft = margin;
            styleRow.Spacing = _rowSpacing;
            // Platforms with SupportsAccessibleText get extra top margin on this row and on the
            // type row below.
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
            {
                styleRow.MarginTop = 5d;
            }
            root.PackStart(styleRow);
            _containers.Add(styleRow);

            // Starts with the default text. SetupThickness relabels it if the link has a matching
            // thickness.
            _thicknessButton = new __x__x__x___x______xxxx_(_defaultThicknessText);
            _thicknessButton.MarginLeft = ButtonMarginLeft;
            _thicknessButton.WidthRequest = ButtonWidth;
            styleRow.PackStart(_thicknessButton);

            _arrowButton.VerticalPlacement = WidgetPlacement.Center;
            styleRow.PackStart(_arrowButton);

            _directionCheckBox = new ______xx___x__x_x__x_xxx();
            _directionCheckBox.Label = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("SwD@\\]o\u0004&864\u0019\u001D\tåõúüùÐ\u0084þÖÚ\u0091¬\u00AD", "ÙíÊ\u0084Ù÷£R¼"), 0, false);
            _directionCheckBox.VerticalPlacement = WidgetPlacement.Center;
            styleRow.PackStart(_directionCheckBox);

            HBox typeRow = new HBox();
            typeRow.MarginLeft = margin;
            typeRow.Spacing = 0d;
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
            {
                typeRow.MarginTop = 10d;
            }
            root.PackStart(typeRow);
            _containers.Add(typeRow);

            _optionsButton = CreateIconButton(DecodeString("", "Â²y×0\u0086"), DecodeString("(\u001A\u001Bíçè¸ÉÌÄÇÞ¨³\u009E§³\u0093\u008F\u0083\u008Cib};]@^XWQ5", "\u0088Kíª«á¼â²ª"));
            _optionsButton.___x__x___xx_xxxxxx___x = true;
            if (WelreLio.Common.PlatformInfo.IsGtk)
            {
                _optionsButton.MarginTop = 4d;
                _optionsButton.MarginBottom = 7d;
                _infoButton.MarginTop = 4d;
                _infoButton.MarginBottom = 7d;
            }
            typeRow.PackStart(_optionsButton);
            typeRow.PackStart(_infoButton);

            _typeButton = new __x__x__x___x______xxxx_(_noTypeText);
            _typeButton.MarginLeft = ButtonMarginLeft;
            _typeButton.WidthRequest = ButtonWidth;
            typeRow.PackStart(_typeButton);
            typeRow.PackStart(_editTypeButton);
            // Stays disabled until LoadLinkType or OnTypeChosen finds a type link to edit.
            _editTypeButton.Sensitive = false;

            // When this static flag is false, the type controls are hidden and replaced by a label
            // and a flat button. Clicking that button calls a static method with null and false.
            if (!_xx__xx__x_x_xxx_xx_x_x_._x__x_xxx___xx_x___xxxx)
            {
                _typeButton.Visible = false;
                _editTypeButton.Visible = false;
                typeRow.PackStart(new __xx___xxx__x___x__xx__x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("0\u000Fáî×ýÉÓÇÚÒí\u0086¸¶´²\u0094\u0084\u009EpC\u007FHmI", "]\u00812eõ"), 0, false))
                {
                    MarginBottom = 6d,
                    MarginRight = 5d
                });
                __x_xxx___xx__x_x_xxx_x upgradeButton = new __x_xxx___xx__x_x_xxx_x(_xx__xx__x_x_xxx_xx_x_x_._xxxxxxx__xxxx__xx___x__._xxx__xxxxx_x_xxx_x__x__(DecodeString("®jlRe\u007FLB\u001D~$;$\"2\u0014E;\u0014áàëæ²óØÞ\u0096Ï¨ª", "¯\u0002%$]¤ó")), ButtonStyle.Flat)
                {
                    MarginBottom = 4d
                };
                upgradeButton._x___xxxx___x_x_x____xx += (sender, e) =>
                {
                    _xx__xx__x_x_xxx_xx_x_x_.__xxx__xxx__x_x_xx__xx_(null, false);
                };
                typeRow.PackStart(upgradeButton);
            }

            // A type-editor instance never shows the type controls, whatever the flag above says.
            if (_isTypeEditor)
            {
                _typeButton.Visible = false;
                _editTypeButton.Visible = false;
            }

            Content = root;
            Width = DialogWidth;
            Height = DialogHeight;
            // Runs before RefreshFromLink, so _typeLink is still null here. The thickness items
            // therefore take their color from the link's own color or the default only.
            SetupThickness();
        }

        /// <summary>
        /// Wires widget events to the edit methods. Handlers for choosers and dialogs create those
        /// objects lazily on each click.
        /// </summary>
        private void HookEvents()
        {
            Shown += OnShown;
            _colorSwatch.ButtonReleased += (sender, e) =>
            {
                ShowColorPicker();
            };
            _directionCheckBox.Clicked += (sender, e) =>
            {
                // Checking the box while no arrow is set first cycles to Forward. In that case
                // ApplyDirection runs twice, once inside CycleArrow and once below.
                if (_arrowState == ArrowState.None)
                {
                    CycleArrow();
                }
                ApplyDirection();
            };
            _arrowButton._x___xxxx___x_x_x____xx += (sender, e) =>
            {
                CycleArrow();
            };
            _optionsButton._x___xxxx___x_x_x____xx += (sender, e) =>
            {
                Menu menu;
                // Type-editor and normal instances build different menus from the same button. The
                // last one built is kept so OnDisposed can dispose it.
                if (_isTypeEditor)
                {
                    menu = ___x_xx_xxx_x_x____x_x_x.___x__x___xxxx_x__xx_x_(_optionsButton);
                }
                else
                {
                    menu = ___x_xx_xxx_x_x____x_x_x._xx____x__x__xx___x__x_x(_optionsButton);
                }
                // The button's flag and _menuOpen are raised only on these platforms and are
                // cleared again when the menu's Closed event fires.
                if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
                {
                    _optionsButton._______x_x_xx_x_xxxx_x = true;
                    _menuOpen = true;
                    menu.Closed += (menuSender, menuArgs) =>
                    {
                        _optionsButton._______x_x_xx_x_xxxx_x = false;
                        _menuOpen = false;
                    };
                }
                _optionsMenu = menu;
            };
            _infoButton._x___xxxx___x_x_x____xx += (sender, e) =>
            {
                ___x_xx_xxx_x_x____x_x_x.__x__xx_______x_xxxxxxx_<WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx._x____xxx_x_x_x_xx_xxx_x>()._____xx______xx_xx___(new _x___xx____xxx_x___xxx__(_xxx_____x__xxx_x__xxxx_._x_xxx_xxxx__xxxxxxxxxx));
            };
            _typeButton.Clicked += (sender, e) =>
            {
                // A click is ignored while the previous chooser still reports this flag, which
                // prevents stacking choosers.
                if (_typeChooser != null && _typeChooser.__x_x___x__x_x__x_____x_)
                {
                    return;
                }
                // The chooser receives the type tree, the current type link, the swatch color and
                // the button's label. The choice comes back through OnTypeChosen.
                _typeChooser = new _x______xxx__x__x__xx__x(Content, MenuPopup.____x___x_xx__xxxx_x__xx(_typeButton), _typeButton.ParentWindow, _brain, _linkTypes.__xxx____x____xxxx_x__x_, _typeLink, LinkColor, _typeButton.Label, true);
                _typeChooser.__x__x__xxxxx_x_xxxx_xxx += (chooserSender, chooserArgs) =>
                {
                    OnTypeChosen(_typeChooser, chooserArgs._x_x___xx__x_xx__xx__x_x);
                };
            };
            _editTypeButton._x___xxxx___x_x_x____xx += (sender, e) =>
            {
                // Opens a nested instance as a type editor on _typeLink with no onClosed callback.
                // Because this dialog is passed as its parent, closing the editor disposes this
                // dialog.
                _typeDialog = new AddSubThoughtDlg(Content, _brain, null, _typeLink, true, this);
                Point location = _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._x____x_x__x_x___x__x_(_editTypeButton);
                _typeDialog.Location = location;
                _typeDialog.__x__x_xx_x_x_x_x_x_x__(Screen);
                _typeDialog.Show();
            };
            _labelEntry.KeyPressed += (sender, e) =>
            {
                // Return or keypad Enter closes the dialog through the close override with
                // skipSave false, so the label is saved.
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    __x_xx____xxx__x_x_xxxxx(false);
                }
            };
            ___xxxxx_xxxxxx_x_xxx___._x_x__x__xx_x___x____x__(_labelEntry, 1024);
        }

        public void RefreshFromLink()
        {
            // The entry is overwritten only if it still holds what was last set, meaning the user
            // has not typed since. For example, both start as "", so the first call loads the
            // name, but text typed before a later refresh is kept.
            if (_lastSetLabel == _labelEntry.Text)
            {
                _labelEntry.Text = _link.Name;
                _lastSetLabel = _link.Name ?? "";
            }
            // The arrow state is reset before the direction is examined so that state from a
            // previous link does not survive. This block can only switch the checkbox on, never
            // off.
            _arrowState = ArrowState.None;
            if (WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx.__xx_xx_x_x_xx____x_____(_link.Direction))
            {
                _directionCheckBox.State = CheckBoxState.On;
            }
            if (WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx.__x____xxx_____xx_xxx__(_link.Direction))
            {
                // This check runs only when the link has an arrow. It picks between the backward
                // and forward icons and states.
                if (WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx.__x__x_xx_x_x__x___x_xx_(_link.Direction))
                {
                    _arrowState = ArrowState.Backward;
                    _arrowButton.__x_x__x_xx_x__xx_x_x_x = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(DecodeString("", "ÈÑ\u0017\"ï"), true);
                }
                else
                {
                    _arrowState = ArrowState.Forward;
                    _arrowButton.__x_x__x_xx_x__xx_x_x_x = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(DecodeString("Y|~`[Q^Pk\u00086)\n\u001C\0\u0006SÍæóþÅÔ\u0080÷É·¾¾¶¬È\u0081\u009D\u0095hXx\u007FwR\u0003DU%", "\u00A0Û p\u0017\u0001"), true);
                }
            }
            if (!_isTypeEditor)
            {
                LoadLinkType();
            }
            _colorSwatch.BackgroundColor = LinkColor;
            // Type editors are always editable. Other instances ask the brain whether Edit is
            // allowed for this link id, and that result enables every editing control except the
            // edit-type button.
            bool canEdit = _isTypeEditor || _brain._xx_xx_______x_x_xxx__x_(WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Edit, _link.Id);
            _labelEntry.Sensitive = canEdit;
            _colorSwatch.Sensitive = canEdit;
            _thicknessButton.Sensitive = canEdit;
            _typeButton.Sensitive = canEdit;
            _directionCheckBox.Sensitive = canEdit;
            _arrowButton.Sensitive = canEdit;
        }

        public override void __x_xx____xxx__x_x_xxxxx(bool skipSave)
        {
            // HandleClosing runs before the base close so that the label is saved while the
            // widgets still exist.
            HandleClosing(skipSave);
            base.__x_xx____xxx__x_x_xxxxx(skipSave);
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            // Saves the label unless the dialog already closed, then disposes the last options
            // menu.
            HandleClosing(false);
            _optionsMenu?.Dispose();
        }

        private static string DecodeString(string text, string key)
        {
            // The seed is the sum of the key's first four characters. Each character is then XORed
            // with (seed + 7 * index) mod 255, since % binds tighter than ^. For example, with a
            // seed of 300 the character at index 2 is XORed with 59.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Runs at most once, in this order: save the label unless skipped, unsubscribe from link
        /// changes, dispose the parent for type editors, clear a static object's state when it
        /// exists, then call _onClosed.
        /// </summary>
        private void HandleClosing(bool skipSave)
        {
            if (_closed)
            {
                return;
            }
            _closed = true;
            if (!skipSave)
            {
                SaveLabel();
            }
            WelreLio._x_xx__xx_____xxx___x__x._x_xxx_xx__xx_x__x____x._x_x_x__xx__x__xxxx___xx -= OnLinksChanged;
            if (_isTypeEditor && _parentDialog != null)
            {
                // Disposing the parent runs the parent's own OnDisposed, so closing a type editor
                // also saves and closes the dialog that opened it.
                _parentDialog.Dispose();
            }
            if (__xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___ != null)
            {
                __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___._x_xxx__xx__x____xx____x((WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x._xx___xxx___x_____xxx_x)null);
            }
            if (_onClosed != null)
            {
                _onClosed.Invoke();
            }
        }

        private void OnLinksChanged(object sender, WelreLio._x_xx__xx_____xxx___x__x.___xx_x_x_xxx___x_x_x_xx e)
        {
            // Events from a different brain instance are ignored.
            if (e._x___x_xx_xx______xx_x_._x_____x_xxx_x___xxxxx_x != _brain._xx__x___x__x__xx____x_)
            {
                return;
            }
            // The result is compared with the type's default value, which is what FirstOrDefault
            // returns when no change concerns this link id.
            WelreLio._x_xx__xx_____xxx___x__x._x_x__x___x_x__xxx_xx__ change = e._x___x_xx_xx______xx_x_.___x__xx____x_xx_xx_x_xx.FirstOrDefault(item => item.__x_xx__xx_xx_______x_ == _link.Id);
            if (!change.Equals(default(WelreLio._x_xx__xx_____xxx___x__x._x_x__x___x_x__xxx_xx__)))
            {
                // When this flag is set on the change, the dialog and its type editor are disposed
                // instead of refreshed.
                if (change._x_xxx_x_x___x__x_____xx)
                {
                    Dispose();
                    if (_typeDialog != null)
                    {
                        _typeDialog.Dispose();
                    }
                }
                else
                {
                    // The link is reloaded by id rather than patched, and RefreshFromLink then
                    // keeps any label the user has typed.
                    WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xxx___x__x_xxxx___x_ linkInfo = _brain._x_x__xxx____x_x_xxxx_xx(_link.Id, true);
                    _link = linkInfo.Link;
                    RefreshFromLink();
                }
                if (_isTypeEditor)
                {
                    // A type editor also refreshes its parent, whose LinkColor and type label
                    // depend on this link.
                    _parentDialog.RefreshFromLink();
                }
            }
        }

        private void SaveLabel()
        {
            // Trimmed text is compared with the name, with a null name treated as "". For example,
            // a null name with an entry of "  " saves nothing. A real change is logged, stored
            // locally and sent to the brain.
            string text = _labelEntry.Text.Trim();
            if ((_link.Name ?? "") != text)
            {
                Logger.______x_x_xxxx__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("<\u0013\t¤çû÷Ë\u0087ÀÔÑ¦ê¥·åÆ\u0096Ä\u0086", "\tPë*¡¶\u0016\u0085T5"), new object[] { text }), 401);
                _link.Name = text;
                _brain._____xx_xxxx_xx__x__xxxx(text, _link.Id);
            }
        }

        private void OnShown(object sender, EventArgs e)
        {
            // Each container is passed to a helper with true, and then all interactive widgets are
            // passed together to a second helper.
            foreach (Widget widget in _containers)
            {
                _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._x_x_x_______xx____xxx(widget, true);
            }
            _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._xx_x_____xxxx__x_x___(new Widget[]
            {
                _labelEntry,
                _colorSwatch,
                _thicknessButton,
                _arrowButton,
                _directionCheckBox,
                _optionsButton,
                _infoButton,
                _typeButton,
                _editTypeButton
            });
        }

        protected override void ___x___xx__x_x_x_x_x___()
        {
            // Focus goes to the label entry only when it is editable. On GTK, a callback scheduled
            // with 0 then clears the selection and places the caret at the end of the text.
            if (_labelEntry.Sensitive)
            {
                _labelEntry.SetFocus();
                if (WelreLio.Common.PlatformInfo.IsGtk)
                {
                    ___xxxxx_xxxxxx_x_xxx___.____x_xxxx__xx__x_xxxx_x(0, new Func<bool>(() =>
                    {
                        _labelEntry.SelectionLength = 0;
                        _labelEntry.SelectionStart = _labelEntry.Text.Length;
                        return false;
                    }));
                }
            }
        }

        private void ShowColorPicker()
        {
            WelreLio._x__xx__xx_____x_x_xxxxx._xx__xxxxx_x___x____? linkColor = _link.__x__xx_x___x_x_x__xx_x;
            WelreLio._x__xx__xx_____x_x_xxxxx._xx__xxxxx_x___x____? typeColor = null;
            if (_typeLink != null)
            {
                typeColor = _typeLink.________xx___x_x___x_;
            }
            // When the type has a color, it permanently replaces _defaultColor, so both the
            // picker's default and the later LinkColor fallback follow the type.
            _defaultColor = typeColor.HasValue ? typeColor.GetValueOrDefault() : _defaultColor;
            // The picker starts from the link's own color, which may be empty, and reports back
            // through OnColorPicked.
            _colorPicker = new _x_x__xxxxx_xx_x__xxxxxx(_colorSwatch, linkColor, _defaultColor, true, 0, 0);
            _colorPicker._xx_xx_____xxxx____x__xx += OnColorPicked;
            _colorPicker.Show();
        }

        private void OnColorPicked()
        {
            Logger.______x_x_xxxx__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", "\u0080í{·\u0084\t¶\r[Þ"), new object[] { _colorPicker._xx_xx____xx___x_x_ }), 457);
            // The picked value goes to the link first, so LinkColor, and with it the swatch,
            // reflects the change before the brain is told.
            _link.__x__xx_x___x_x_x__xx_x = _colorPicker._xx_xx____xx___x_x_;
            _colorSwatch.BackgroundColor = LinkColor;
            _brain.__x___xx___xxx_xxxx_(_link.Id, _link.__x__xx_x___x_x_x__xx_x);
        }

        private void CycleArrow()
        {
            // Cycles None to Forward to Backward. From Backward it returns to Forward while the
            // checkbox is on, otherwise to None, so a checked link never loses its arrow through
            // cycling. Each step changes the icon and then applies the direction.
            if (_arrowState == ArrowState.None)
            {
                _arrowState = ArrowState.Forward;
                _arrowButton.__x_x__x_xx_x__xx_x_x_x = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(DecodeString("ýØÒü·\u00ADº´Ï¬\u008A\u0085\u0096qcc4hENQX7e\u0010,\u0014\u0013\u0001\u001B\u000F\u00ADæøöôôÄÓÓ¶ç\u00A0¹¹", "ÑyrëIP\u0007è9\u009A®"), true);
            }
            else if (_arrowState == ArrowState.Forward)
            {
                _arrowState = ArrowState.Backward;
                _arrowButton.__x_x__x_xx_x__xx_x_x_x = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(DecodeString("u@JtO%\"<w$\u0002\u001D\u001E\u0008ìú¿ÑòÇÊÑÈì\u008B¥£ª\u008A\u0082\u0080Ôn`~|R@JG\u00141&(", "\u0015s£ô\u001AÍ"), true);
            }
            else if (_arrowState == ArrowState.Backward)
            {
                if (_directionCheckBox.State == CheckBoxState.On)
                {
                    _arrowState = ArrowState.Forward;
                    _arrowButton.__x_x__x_xx_x__xx_x_x_x = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(DecodeString("9\u001C\u001EÀûñþð\u008BèÖÉª¼\u00A0¦ó\u00AD\u0086\u0093\u009Ed{!ThP_]W3i\"<2\u00088\u0018\u001F\u0017ò£äõÅ", "iONf\u0094¡×¬6"), true);
                }
                else
                {
                    _arrowState = ArrowState.None;
                    _arrowButton.__x_x__x_xx_x__xx_x_x_x = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(DecodeString("", ""), true);
                }
            }
            ApplyDirection();
        }

        private void ApplyDirection()
        {
            // Converts the arrow state and checkbox into the three arguments of SetDirection.
            SetDirection(_arrowState != ArrowState.None, _directionCheckBox.State == CheckBoxState.On, _arrowState == ArrowState.Backward);
        }

        private void SetDirection(bool hasArrow, bool isChecked, bool isBackward)
        {
            // Without an arrow the direction is -1 and the checkbox is ignored. With an arrow, bit
            // 1 is always set, 4 is added when checked and 2 when backward. For example, checked
            // and backward gives 7, and forward unchecked gives 1.
            int direction = -1;
            if (hasArrow)
            {
                direction = 0;
                direction |= 1;
                if (isChecked)
                {
                    direction |= 4;
                }
                if (isBackward)
                {
                    direction |= 2;
                }
            }
            _link.Direction = direction;
            _brain._xxx_xx__x_x_x___xx___(direction, _link.Id);
        }

        private void LoadLinkType()
        {
            // Fetches the type tree again on every refresh. A missing type id is treated as
            // Guid.Empty, which shows the no-type text.
            _linkTypes = _brain._xxx__xx__xxx___x____x_()._xx_x___xx_xxxxx_xx;
            Guid typeId = _link.TypeId ?? Guid.Empty;
            if (Guid.Empty.Equals(typeId))
            {
                _typeButton.Label = _noTypeText;
                return;
            }
            WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_xxxx_x_x______xxx<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx, Guid> typeNode = _linkTypes._x__xxx_xx_xxx___xx_____(typeId);
            // A found type sets _typeLink, labels the button with its name and enables the
            // edit-type button.
            if (typeNode != null)
            {
                _typeLink = typeNode.__xxxxxxxx__x___x__x_x__;
                _typeButton.Label = _typeLink.Name;
                _editTypeButton.Sensitive = true;
                return;
            }
            // A type id missing from the tree is only logged with the link and type ids. _typeLink
            // and the button label keep their previous values.
            Logger.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("_z|\0KG[Wc", "") + _link.Id + DecodeString("", "ñÜê\u0017¡Ø`;áNWOÛ") + typeId + DecodeString("t,\n\0\u0013\u001F^æíýôÎÜ\u008FÔØä\u00AD½¬\u008E\u0083À", "¾ïVO°\u009D"), Array.Empty<object>()), 545);
        }

        private void OnTypeChosen(_xx___xxxx____xx__xxx_xx chooser, ____x_x_x_x_x_xx_x__xxx item)
        {
            // Handles three kinds of chosen item. In every case the chooser is disposed
            // afterwards.
            switch (item.____x_xx_x_____xxx__x)
            {
                case _x_x________x___x_x__._x_x_x__x__xxx__xxx__x_:
                {
                    Guid? currentTypeId = _link.TypeId;
                    Guid chosenId = item._x_xxx__xxxx_x____xxxx_x.Id;
                    // Choosing a type other than the current one assigns it. Choosing the current
                    // type again clears it, so for example choosing type A while A is set leaves
                    // the link with no type.
                    if (!currentTypeId.HasValue || currentTypeId.GetValueOrDefault() != chosenId)
                    {
                        _typeButton.Label = item._x_xxx__xxxx_x____xxxx_x.NameForSearch;
                        _link.TypeId = item._x_xxx__xxxx_x____xxxx_x.Id;
                        _brain._______x__x_xxx___x__x__(_link.Id, item._x_xxx__xxxx_x____xxxx_x.Id);
                        // The tree is fetched again here rather than reusing _linkTypes.
                        WelreLio.__xxxxxx_x_x___x_xx___x._xx__x_xxxx_x_x______xxx<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx, Guid> types = _brain._xxx__xx__xxx___x____x_()._xx_x___xx_xxxxx_xx;
                        _typeLink = types._x__xxx_xx_xxx___xx_____(item._x_xxx__xxxx_x____xxxx_x.Id).__xxxxxxxx__x___x__x_x__;
                        _editTypeButton.Sensitive = true;
                    }
                    else
                    {
                        _typeButton.Label = _noTypeText;
                        _link.TypeId = null;
                        _brain._______x__x_xxx___x__x__(_link.Id, Guid.Empty);
                        _typeLink = null;
                        _editTypeButton.Sensitive = false;
                    }
                    break;
                }
                case _x_x________x___x_x__._xx_x_x__x__xx_x__xx____:
                {
                    _x_x_xx__x_x__x_x_xxxxx typeEditor = new _x_x_xx__x_x__x_x_xxxxx(Content, _brain, _link);
                    typeEditor.Location = Xwt.Desktop.MouseLocation;
                    // Subtracting half the width and height centers the new editor on the mouse
                    // position. This dialog is disposed when that editor raises this event.
                    typeEditor.X -= typeEditor.Width / 2d;
                    typeEditor.Y -= typeEditor.Height / 2d;
                    typeEditor.Show();
                    typeEditor._x_xxx__x____x___xx_x__x += (sender, e) =>
                    {
                        Dispose();
                    };
                    break;
                }
                case _x_x________x___x_x__.___x___x_x_x__xxxxxx_x_:
                    // Clears the type locally and in the brain, where Guid.Empty stands for no
                    // type, and disables type editing.
                    _typeButton.Label = _noTypeText;
                    _link.TypeId = null;
                    _brain._______x__x_xxx___x__x__(_link.Id, Guid.Empty);
                    _typeLink = null;
                    _editTypeButton.Sensitive = false;
                    break;
            }
            if (chooser != null)
            {
                chooser.Dispose();
            }
        }

        private void SetupThickness()
        {
            // The list is built once, and the first entry carries the localized default label with
            // -1. Each item captures LinkColor at creation time. The click handler is attached
            // every time this method runs, and BuildLayout calls it once.
            if (_thicknessItems == null)
            {
                _thicknessItems = new List<_x___x__xx_x_xx_xx___xx>();

                void AddThicknessItem(string label, int thickness)
                {
                    _thicknessItems.Add(new _x___x__xx_x_xx_xx___xx(___x_x_xx_xxx___xxxxxx_x._xx__xx__x______x_xx__xx, _____xxxx_xx_x_x_x__xxx_._x______x__x_____xx_xx__, _x_x________x___x_x__._x_x_x__x__xxx__xxx__x_, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.____xxxxxx_____x__xx__x.___x___x_xx_x__x____x_x_)
                    {
                        _xx_xxx__x_x_____x_____ = label,
                        __xxxxxx_xxxx__xx_ = thickness,
                        ___xx_x_________xxxx_x_x = LinkColor
                    });
                }

                AddThicknessItem(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("«\u009F\u009Cict4mAA]m6$\"<\u0012\u0013\u0007\u0010\u000F\u00ADÎôþþÓÁÀ", "-½¶N>"), 1, false), -1);
                AddThicknessItem(DecodeString("", "Ù\u0011D|\u0087ËAr"), 50);
                AddThicknessItem(DecodeString("øþç", "4lÔT\u0011é"), 100);
                AddThicknessItem(DecodeString("", "*aÙ<ö&Aó\u0016\u0004"), 150);
                AddThicknessItem(DecodeString("(\u000F\u0018", "ì%\u0015ò+f"), 200);
                AddThicknessItem(DecodeString("±§\u00A0", "?BªV5\"¯ÎZîP"), 300);
                AddThicknessItem(DecodeString("\u008Cî÷", "3ûÓ¶à\u008B\u0095"), 500);
                AddThicknessItem(DecodeString("\u001C\u001C\t", ""), 700);
                AddThicknessItem(DecodeString("", ""), 1100);
                AddThicknessItem(DecodeString("¤©\u008D\u009A", ""), 1500);
            }
            // Uses the same guard as the type chooser, so clicks are ignored while the previous
            // thickness chooser still reports its flag.
            _thicknessButton.Clicked += (sender, e) =>
            {
                if (_thicknessChooser != null && _thicknessChooser.__x_x___x__x_x__x_____x_)
                {
                    return;
                }
                _thicknessChooser = new _xx___xxxx____xx__xxx_xx(Content, MenuPopup.____x___x_xx__xxxx_x__xx(_thicknessButton), _thicknessButton.ParentWindow, _brain, null, false, null, true, false, false);
                _thicknessChooser._x_xxxx_x_xx____x_x__x__(_thicknessItems);
                _thicknessChooser.__x__x__xxxxx_x_xxxx_xxx += (chooserSender, chooserArgs) =>
                {
                    OnThicknessChosen(_thicknessChooser, chooserArgs._x_x___xx__x_xx__xx__x_x);
                };
            };
            // Only positive thicknesses are matched against the list. For example, 150 shows that
            // item's label, while 120 or -1 keeps the default text.
            if (_link.Thickness > 0)
            {
                foreach (_x___x__xx_x_xx_xx___xx item in _thicknessItems)
                {
                    if (_link.Thickness == item.__xxxxxx_xxxx__xx_)
                    {
                        _thicknessButton.Label = item._xx_xxx__x_x_____x_____;
                        return;
                    }
                }
            }
        }

        private void OnThicknessChosen(_xx___xxxx____xx__xxx_xx chooser, ____x_x_x_x_x_xx_x__xxx item)
        {
            // An index above 0 selects that entry; for example, index 3 gives 150. Index 0, the
            // default entry, or a negative index stores -1 and shows the default text. The result
            // is logged and sent to the brain.
            if (item.__xxxx___xxx_xx__xx__x > 0)
            {
                _link.Thickness = _thicknessItems[item.__xxxx___xxx_xx__xx__x].__xxxxxx_xxxx__xx_;
                _thicknessButton.Label = _thicknessItems[item.__xxxx___xxx_xx__xx__x]._xx_xxx__x_x_____x_____;
            }
            else
            {
                _thicknessButton.Label = _defaultThicknessText;
                _link.Thickness = -1;
            }
            Logger.______x_x_xxxx__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", ""), new object[] { _link.Thickness }), 646);
            _brain._x_x____xxx_xxx______xxx(_link.Thickness, _link.Id);
            if (chooser != null)
            {
                chooser.Dispose();
            }
        }

        /// <summary>
        /// Starts from a point the helper computes for a widget, then looks up the link's geometry
        /// by id through an out parameter. The dialog is centered horizontally on that point and
        /// offset down by half its own height, and is then placed on that object's screen.
        /// </summary>
        public void PositionNearLink()
        {
            Point location = _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._x____x_x__x_x___x__x_(__xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x._xxx__x__xxxxx__x_xxxxx_);
            WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxx__xx_xxxx_x____x.__xx_x____x_xxx_x_xxx__ linkGeometry;
            __xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___._x___xxxx__xxx__x____x__(__xxxx_xxxx___x__xxx_xx_._x__x_xxxx___xx__x_xx___._____x____x_xxxxx_xx_x__.Id, out linkGeometry);
            location.X = location.X + (linkGeometry.__x_x_xx_x___xx___x_x_x_.X - Width / 2d);
            location.Y = location.Y + (linkGeometry.__x_x_xx_x___xx___x_x_x_.Y + Height / 2d);
            Location = location;
            __x__x_xx_x_x_x_x_x_x__(__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___.Screen);
        }

        /// <summary>
        /// Arrow states in the order that CycleArrow steps through them.
        /// </summary>
        private enum ArrowState
        {
            None,
            Forward,
            Backward
        }
    }
}
