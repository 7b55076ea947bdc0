/*
 * A popup editor for one thought held by a BrainClient: its name, label, icon, text and background
 * colors, type and tags, plus a details area showing creation and modification times and the id.
 * The constructor reads the thought and its type, picks a font size that fits the name, builds the
 * layout, wires events and then fills every control through RefreshFromThought. Brain change
 * events re-run that refresh on the UI thread, or close the dialog when the thought's change is
 * flagged or it is forgotten. Color, type, tag and icon edits go to the brain at once, while name
 * and label are written only in SaveChanges when the dialog is disposed. A public static field
 * points at the open instance from construction until disposal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

using WelreLio;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio.___x_xx_xxx_x_xx_xx_x__;
using WelreLio.__x___x___xx__x_x__x___;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using WelreLio.__x_xx_x_xx_xxx___xx___x_xx;
using WelreLio.__x_xxxxx_xx_x__x__xx_x_x;
using WelreLio.Core.DataExchange.Client;
using WelreLio.__x_xxxx____xx_xxx_xx;
using WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____;
using WelreLio.__x_xxxx____xx_xxx_xx.____x_x__xxx____xx;

using BrainClient = WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_;
using Thought = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_;
using ThoughtKind = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x;
using LocalText = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx;
using Platform = WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x;
using TextUtil = WelreLio.__x___x___xx__x_x_xxxxx._x_xxxxxx_x___x_xxx__x_;
using Formatter = WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx;
using TextBox = WelreLio.__x_xxxx____xx_xxx_xx.____x_x__xxx____xx.___x_x___xx___xxx_xxxx;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    /// <summary>
    /// Built with a parent widget, a brain client, a thought id and a highlight flag. It is placed
    /// on screen afterwards by the public method that takes a view and a node.
    /// </summary>
    public class _x______x___x___x_x___ : _____x______x_xxxx_x_x_, CancellableDialog
    {
        #region ========== Fields ==========
        /// <summary>
        /// All reads and writes go through this client. Its change event is subscribed in
        /// AttachEvents and removed in Dispose(bool), so a disposed dialog no longer refreshes.
        /// </summary>
        private BrainClient _brain;
        /// <summary>
        /// Current snapshot of the edited thought. OnBrainChanged replaces it with a fresh read on
        /// every matching change, and SetType also assigns its TypeId directly.
        /// </summary>
        private Thought _thought;
        /// <summary>
        /// While true, every key release in the name entry copies the extracted part of the name
        /// into the label. It is only turned on for Type-kind thoughts whose label matches that
        /// text, and label typing turns it off again.
        /// </summary>
        private bool _syncLabelWithName;
        private string _fontName;
        /// <summary>
        /// Set in the constructor: scaled by the highlight factor, shrunk toward MinimumFontSize if
        /// the name is too wide, then raised to at least 14 in BuildLayout before the name font is
        /// built.
        /// </summary>
        private float _fontSize;
        private Xwt.Menu _iconMenu;
        /// <summary>
        /// Set while a context menu opened by this dialog is showing, on platforms where the
        /// platform flag checked beside it is true. The overridden boolean property returns false
        /// while it is set.
        /// </summary>
        private bool _menuOpen;
        private Xwt.Menu _typeMenu;
        private Xwt.Menu _idMenu;
        /// <summary>
        /// When true, SaveChanges returns at once, so closing the dialog writes no name or label.
        /// </summary>
        private bool _discardChanges;
        private const float MinimumFontSize = 12f;
        /// <summary>
        /// A non-null value here makes the overridden boolean property near the end of the class
        /// return false.
        /// </summary>
        public _x___x__x_xxx___x_xx ____xxx__xx__x_x_x____x;

        /// <summary>
        /// Caption for the type button when the thought has no type. SetType(null) and
        /// RefreshFromThought both use it.
        /// </summary>
        private string _noTypeText = LocalText.GetText(DecodeString("ÙÍÊÞÖ§é\u009A½³\u0096\u008D\u0099\u008CPuaeyQ^X]Lh\u0019-+\u0007", ""), 0, false);
        /// <summary>
        /// Shown on the tags button when the thought has no tags. It also follows the count when
        /// the joined tag names are too wide.
        /// </summary>
        private string _noTagsText = LocalText.GetText(DecodeString("=éæâúû\u008DþÙ×Ê¡¥\u00A0\u008B\u0090\u0086\u0080\u0092\u008Crdqh\u000C}QPM", "p\u0006|\u0086:t3n"), 0, false);
        /// <summary>
        /// Last values pushed from the thought into the two entries. Comparing them with the
        /// current entry text tells whether the user edited a field. A refresh leaves an edited
        /// field alone, and SaveChanges writes only fields that differ.
        /// </summary>
        private string _originalName = "";
        private string _originalDisplayName = "";
        private string _originalLabel = "";

        /// <summary>
        /// Each widget here gets the styling call in OnShown. BuildLayout fills the list with
        /// containers and spacers.
        /// </summary>
        private List<Widget> _themedWidgets = new List<Widget>();
        /// <summary>
        /// The details block: its visibility is switched as one unit by ApplyDetailsVisibility.
        /// </summary>
        private List<Widget> _detailWidgets = new List<Widget>();
        #endregion

        #region ========== Controls ==========
        private Xwt.Button _typeButton;
        private Xwt.Button _tagsButton;
        /// <summary>
        /// At most one of the two popups is open at a time, because each open call first runs
        /// ClosePopups.
        /// </summary>
        private _xxx_xx__xx_xxx_x__x__x_ _tagsPopup;
        private ___x____xxx_x_x_xxx_xx_x _typePopup;
        private TextBox _nameEntry;
        private TextBox _labelEntry;
        private IconImageView _iconView;
        private __x_xx__x___xxx_x__xx _kindView;
        private KindBadgeImage _kindImage;
        private __xxxx_______x_x__x_x___ _typeMenuButton;
        private Xwt.Label _idLabel;
        /// <summary>
        /// Starts from a stored setting and is written back to it in OnDisposed, so the details
        /// toggle carries over to the next dialog.
        /// </summary>
        private bool _showDetails;

        /// <summary>
        /// These three are created by field initializers through the static CreateToolButton, so
        /// they exist before the constructor body and BuildLayout run.
        /// </summary>
        private __xxxx_______x_x__x_x___ _pluginButton = CreateToolButton(DecodeResource("", "i\u000CyäÎ¾\u0092å"), DecodeResource("", "óâ\u0092E>®#Ùh£"));
        private __xxxx_______x_x__x_x___ _extraPluginButton = CreateToolButton(DecodeResource("", ""), DecodeResource("öÐ¡«¡²ò·\u0082\u009E\u008DgozEnLZTJK/('u*\0\u0003\u0003\u0011÷õ", "\u00ADå\u0006\u0019IH"));
        private __xxxx_______x_x__x_x___ _labelPluginButton = CreateToolButton(DecodeResource("#\u0016àÎáûÈÆ\u0081òØ·\u00A0¦¶\u0090É§\u0098\u009Dcna7sWB\\H7/#v\u000C\u0016\u0001\u001D\u000FöìâÄéÄÜåß³æ¿¸º", ""), DecodeResource("", "¥«jYøËeï\u0099º"));
        private _x_x__x_x_xxx__x__xx _detailsToggleButton = new _x_x__x_x_xxx__x__xx(DecodeResource("ì×£\u008F¦º\u008B\u0087Þ³\u009Buf`tR\u0007yZ_\") t#\u001D\u001B\u0002\u0012êø¼ØÒÕÁÂø¬½¿ö¯\u0088\u008A", ""), ButtonStyle.AlwaysBorderless);
        /// <summary>
        /// A name measured wider than this makes the constructor shrink the font by the ratio
        /// between the two widths.
        /// </summary>
        private double _maxNameWidth = 535;

        /// <summary>
        /// Dialog width is nameWidth + ExtraWidth, clamped to the two limits below. For example,
        /// 300 gives 465, raised to 535; 450 gives 615; 600 gives 765, capped at 700.
        /// </summary>
        private const double ExtraWidth = 165;
        private const double MinimumDialogWidth = 535;
        private const double MaximumDialogWidth = 700;

        /// <summary>
        /// Fixed parts of the height sum in UpdateHeight. DetailsHeight is added only while details
        /// are shown.
        /// </summary>
        private const int TopBarHeight = 18;
        private const int DetailsHeight = 48;

        /// <summary>
        /// Filled by the entries' height-change events, so the dialog height follows wrapped text.
        /// </summary>
        private double _nameHeight;
        private double _labelHeight;

        /// <summary>
        /// IconSize is the icon view's side, the icon box size, the caption width in the details
        /// table and the badge width. ButtonSize is the tool button side and the badge height.
        /// </summary>
        private const double IconSize = 67;
        private const double ButtonSize = 24;
        private const double IconMargin = -8;
        private const double SmallSpacing = 6;

        /// <summary>
        /// Holds the thought's own text and background colors, the type's colors and the defaults.
        /// Its two callbacks, set in the constructor, push user picks to the brain.
        /// </summary>
        private _xx__xxx____x__x_xxx_xx _colorBar;
        /// <summary>
        /// Set by the positioning method to twice the horizontal distance between two of the node's
        /// points.
        /// </summary>
        private double _anchorWidth;
        #endregion

        #region ========== Position ==========
        /// <summary>
        /// Platform-dependent pixel offsets added to the node position when the dialog is placed.
        /// </summary>
        private static readonly int OffsetX = Platform.__x_xx_x_xx_xx____x__xxx ? -85 : -89;
        private static readonly int OffsetY = Platform.__x_xx_x_xx_xx____x__xxx ? -16 : -15;

        private static readonly double ExtraHeight = Platform.__x_xx_x_xx_xx____x__xxx ? 76 : 72;
        /// <summary>
        /// Also the width limit that switches the tags button from the joined names to the count
        /// form.
        /// </summary>
        private static readonly double TypeButtonWidth = Platform.__x_xx_x_xx_xx____x__xxx ? 170 : 155;
        #endregion

        public Thought _x_x_xx_x__x___
        {
            get
            {
                return _thought;
            }
        }

        /// <summary>
        /// When set, the overridden boolean property returns false.
        /// </summary>
        public bool __x_xxx_x__xxxx_xxx____ { get; set; }

        #region ========== Constructor ==========
        /// <summary>
        /// The steps run in a fixed order. The thought and its type are read first, then the color
        /// bar defaults and the font are set. BuildLayout then creates the controls, AttachEvents
        /// wires them, and RefreshFromThought fills them. Moving AttachEvents or the refresh before
        /// BuildLayout would reach entries that do not yet exist.
        /// </summary>
        public _x______x___x___x_x___(Widget parent, BrainClient brain, Guid thoughtId, bool highlightOriginal) : base(parent)
        {
            _brain = brain;
            _thought = brain.__x___xx_x_xxx_xx_x_xx(thoughtId).Thought;
            // The details area's visibility starts from a stored setting that OnDisposed writes
            // back.
            _showDetails = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xx_____xx_x___xx_x_xx;

            var cache = brain._x_x_xxx__xx__xx__x_xxx_._x__x_____xx_xx__xxxxx;

            // The first callback handles text color and passes true to the brain; the second
            // handles background color and passes false. Each callback first repaints the name
            // entry from the color bar, then stores the color on the thought.
            _colorBar = new _xx__xxx____x__x_xxx_xx();
            _colorBar.___xxxxxx_xxxxxx_xx_xx_ = true;
            _colorBar.__x__x_x_xx___xxx_x_x__ = color =>
            {
                Log.__xxxx__x_x_x_xxx_x_x_x_(Formatter._x__xxxxx___x_x__x_x_xx(DecodeString("Òíû¶éÌÄÇÞ¨³î³®\u008C\u0084\u0085Øchbzn\u0003^^\u0018Dv0", "®\u0098Jï\u0005×®æ\u008Cm6xº¦ºí"), new object[] { color }));
                ApplyTextColor();
                brain._x_x_xxxx_xx_x_x_x_x_xxx(_thought.Id, color, true);
            };
            _colorBar._x_xx_x_x__xx_x____x__ = color =>
            {
                Log.__xxxx__x_x_x_xxx_x_x_x_(Formatter._x__xxxxx___x_x__x_x_xx(DecodeString("ãÒÊå¸»µ\u0094\u008F\u0087\u0082Ýgmpq\u0001O]YH*/r:\u000F\u000B\u0001\u0007\\÷å±ã¯Û", "øöËô)Ùá"), new object[] { color }));
                ApplyBackgroundColor();
                brain._x_x_xxxx_xx_x_x_x_x_xxx(_thought.Id, color, false);
            };

            #region ----- Read -----
            var types = brain.__x_xx____x__xxx___x_xx();
            Thought typeThought = null;
            // The type thought, when present, is added to the list the brain returned just before.
            if (_thought.TypeId.HasValue)
            {
                typeThought = brain.__x___xx_x_xxx_xx_x_xx(_thought.TypeId.Value).Thought;
                types.____x_x_xxx_xx__x__xx_x(typeThought);
            }

            // The cache supplies the default text and background colors. A type's own colors
            // replace them when set. ApplyTextColor and ApplyBackgroundColor use these defaults
            // only as the last fallback.
            _colorBar._x_x_x_x__xx___x__x____ = cache.____xxxxx_xxx_x_____x_x_._x_x_x___xx_x__x_x_x__x;
            if (typeThought != null && typeThought._x__x___xx_x_xxx_xx_xx_.HasValue)
            {
                _colorBar._x_x_x_x__xx___x__x____ = typeThought._x__x___xx_x_xxx_xx_xx_.Value;
            }

            _colorBar._xx_____xx_x___xxx_x___x = cache.____xxxxx_xxx_x_____x_x_.______xxx___x_x_x__xx_x;
            if (typeThought != null && typeThought.___x_xx__x____x__xxx___.HasValue)
            {
                _colorBar._xx_____xx_x___xxx_x___x = typeThought.___x_xx__x____x__xxx___.Value;
            }

            //Font
            _fontName = cache._xx_xx__x_x__xx__xxx_x__;
            // The base size is multiplied by 1.2 only when this thought's id equals the id held on
            // that shared object and highlightOriginal is true. For example, a base of 16 becomes
            // 19.2, and any other case keeps 16.
            _fontSize = _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._xx___xxx_xx___x_x_x___x *
                        (_thought.Id == _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._xxxxxxxxxxxxx_xxxx_xxx &&
                         highlightOriginal
                            ? 1.2f
                            : 1f);
            // The unshrunk width is kept for BuildLayout. For example, a 700-wide name against 535
            // gives a ratio of about 0.764, so 19.2 becomes about 14.7. A 1070-wide name at 14
            // gives 7, which is floored to 12. BuildLayout later raises that to 14.
            double nameWidth = MeasureTextWidth(_fontName, _fontSize, _thought.Name);
            if (nameWidth > _maxNameWidth)
            {
                double ratio = _maxNameWidth / nameWidth;
                _fontSize = (float)Math.Max(_fontSize * ratio, MinimumFontSize);
            }

            BuildLayout((int)nameWidth);
            AttachEvents();
            RefreshFromThought();
            // Label sync starts on for a Type-kind thought whose display name already equals its
            // label.
            if (_thought.Kind == ThoughtKind.Type &&
                _thought.____x_xxxxxx_x__x_xx_xxx == _thought.Label)
            {
                _syncLabelWithName = true;
            }
            #endregion

            // Records this dialog as the open instance. OnDisposed sets the field back to null.
            _xx___x_x__x_x____x__x__ = this;
        }
        #endregion

        #region ========== Render ==========
        /// <summary>
        /// Measures through an Xwt TextLayout. The font family comes from the _fontName field, and
        /// the size comes from the argument.
        /// </summary>
        private double MeasureTextWidth(string fontName, double fontSize, string text)
        {
            Font font = Font.FromName(_fontName).WithSize(fontSize);
            return new TextLayout { Font = font, Text = text }.GetSize().Width;
        }

        /// <summary>
        /// Moves text between the two entries. The label becomes the part extracted from the name.
        /// The name becomes the name with every occurrence of that part removed, followed by the
        /// old label. If nothing is extracted, the name becomes just the old label and the label
        /// becomes empty.
        /// </summary>
        public void _x_xx___xxxxxxxxxx_xxx_()
        {
            string name = _nameEntry.____xx_xx_x_x__xxxx;
            string label = _labelEntry.____xx_xx_x_x__xxxx;
            string extracted = TextUtil.__x__x_x__xx__xxxxx_x__x(name);
            string text = string.Empty;
            if (extracted.Length > 0)
            {
                text = name.Replace(extracted, string.Empty);
            }

            _nameEntry.____xx_xx_x_x__xxxx = text + label;
            _labelEntry.____xx_xx_x_x__xxxx = extracted;
        }

        /// <summary>
        /// Check if dialog is alright - label and name are not empty
        /// </summary>
        public bool __x__x__x___x__x_x_x_x
        {
            get
            {
                // The check uses the extracted part of each entry, trimmed, so text that reduces
                // to whitespace after extraction counts as empty.
                string name = _nameEntry.____xx_xx_x_x__xxxx;
                string labelText = _labelEntry.____xx_xx_x_x__xxxx;
                return TextUtil.__x__x_x__xx__xxxxx_x__x(name).Trim().Length > 0 &&
                       TextUtil.__x__x_x__xx__xxxxx_x__x(labelText).Trim().Length > 0;
            }
        }
        #endregion

        #region ========== Events ==========
        public bool ___x__x__xx_x_x__x_xxxxx
        {
            get
            {
                // The four properties below only pass through state of the name and label entries.
                return _nameEntry.______xxxx_x_____xxx;
            }
        }

        public bool ___x___x_xx_xx_xx_xx_x_
        {
            get
            {
                return _labelEntry.______xxxx_x_____xxx;
            }
        }

        public bool __xx__x__x__x_xx_____x_x
        {
            get
            {
                return _nameEntry.____xxx_xx__xx_x__xxxx._x_x__xx_x__xxxx_xxx___x.__xx____x_x_x__xxxx____;
            }
        }

        public bool _xxx___x_x_x_xxxx_xxxx
        {
            get
            {
                return _labelEntry.____xxx_xx__xx_x__xxxx._x_x__xx_x__xxxx_xxx___x.__xx____x_x_x__xxxx____;
            }
        }

        /// <summary>
        /// Called once from the constructor, after BuildLayout has created every control it
        /// subscribes to.
        /// </summary>
        private void AttachEvents()
        {
            AttachTagsButton();
            AttachTypeButton();

            // Looks up the plugin instance by type and invokes it with a request built from a
            // shared value. The icon is refreshed afterwards because it depends on the thought's
            // ACType.
            _pluginButton.__x__x__xxxx_x_x__x_ += (sender, e) =>
            {
                __xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____.__xxx__x__xx_x___xxxxx>()
                    ._xx____xx_____x_xx__xxx(new ____x______x__xx__x__x(_x_x_xxx_xxx____xxx__x_._xxxxx____x_xxx_xxxxx_x));
                UpdatePluginButtonIcon();
            };

            _extraPluginButton.__x__x__xxxx_x_x__x_ += (sender, e) =>
            {
                __xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____.___xxx_x__xxxxxx__x_xx>()
                    ._xx____xx_____x_xx__xxx(new ____x______x__xx__x__x(_x_x_xxx_xxx____xxx__x_._xxxxx____x_xxx_xxxxx_x));
            };
            _labelPluginButton.__x__x__xxxx_x_x__x_ += (sender, e) =>
            {
                __xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____._xx_x_x_xxx_x__xx_x____>()
                    ._xx____xx_____x_xx__xxx(new ____x______x__xx__x__x(_x_x_xxx_xxx____xxx__x_._xxxxx____x_xxx_xxxxx_x));
            };

            // In sync mode, each key release overwrites the label, so label edits are lost while
            // sync is on. Otherwise sync turns on once a Type thought's extracted name matches the
            // label.
            _nameEntry.KeyReleased += (sender, e) =>
            {
                if (_syncLabelWithName)
                {
                    _labelEntry.____xx_xx_x_x__xxxx = TextUtil.__x__x_x__xx__xxxxx_x__x(_nameEntry.____xx_xx_x_x__xxxx);
                    return;
                }

                if (_thought.Kind == ThoughtKind.Type &&
                    TextUtil.__x__x_x__xx__xxxxx_x__x(_nameEntry.____xx_xx_x_x__xxxx) == _labelEntry.____xx_xx_x_x__xxxx)
                {
                    _syncLabelWithName = true;
                }
            };
            _nameEntry._xx_x_xxx_xx_xx_____xxx_(1024);
            // Enter or keypad Enter disposes the dialog. That raises Disposed, so OnDisposed saves
            // the edits.
            _nameEntry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    Dispose();
                }
            };

            // Enter here also disposes and so saves. For Type thoughts, sync then follows whether
            // the label text read at this key press equals the extracted name.
            _labelEntry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    Dispose();
                }

                if (_thought.Kind == ThoughtKind.Type)
                {
                    if (_labelEntry.____xx_xx_x_x__xxxx == TextUtil.__x__x_x__xx__xxxxx_x__x(_nameEntry.____xx_xx_x_x__xxxx))
                    {
                        _syncLabelWithName = true;
                    }
                    else
                    {
                        _syncLabelWithName = false;
                    }
                }
            };
            _labelEntry._xx_x_xxx_xx_xx_____xxx_(1024);

            // A new type menu is built on every click. Only where the platform flag is true does
            // the code mark the button and _menuOpen until the menu's Closed event clears both.
            _typeMenuButton.__x__x__xxxx_x_x__x_ += (sender, e) =>
            {
                // Update Type list
                _typeMenu = __xx__xx_xxxxxxx__xxxx__._x_xxx__x__x___xx___xx__(_typeMenuButton);

                if (Platform._xx_x__x___xx_x_xxxx_x__)
                {
                    _typeMenuButton.____x_x_x_x_x_x_x_x_x_x = true;
                    _menuOpen = true;
                    _typeMenu.Closed += (menuSender, args) =>
                    {
                        _typeMenuButton.____x_x_x_x_x_x_x_x_x_x = false;
                        _menuOpen = false;
                    };
                }
            };
            // Both press and release call OnIconButton, and each call builds a new menu and marks
            // the event handled.
            _iconView.ButtonPressed += OnIconButton;
            _iconView.ButtonReleased += OnIconButton;
            // A release on the id label opens a menu built for that label, tracked in _menuOpen
            // like the others.
            _idLabel.ButtonReleased += (sender, e) =>
            {
                _idMenu = __xx__xx_xxxxxxx__xxxx__.__x___x_xxxx__x_x__xx__x(_idLabel);

                if (Platform._xx_x__x___xx_x_xxxx_x__)
                {
                    _menuOpen = true;
                    _idMenu.Closed += (menuSender, args) =>
                    {
                        _menuOpen = false;
                    };
                }
            };

            _brain._x_x_xxx__xx__xx__x_xxx_._____x_xx__x__x_x += OnBrainChanged;

            // OnDisposed saves edits and releases the menus when the dialog goes away.
            Disposed += OnDisposed;
        }

        /// <summary>
        /// Only the latest menu is kept in _iconMenu, which OnDisposed disposes. The closed-handler
        /// resets _menuOpen only where the platform flag is true.
        /// </summary>
        private void OnIconButton(object sender, ButtonEventArgs e)
        {
            e.Handled = true;
            _iconMenu = __xx__xx_xxxxxxx__xxxx__._xx______xxx__xx__x__x_(_iconView);
            if (Platform._xx_x__x___xx_x_xxxx_x__)
            {
                _menuOpen = true;
                _iconMenu.Closed += (menuSender, args) =>
                {
                    _menuOpen = false;
                };
            }
        }

        /// <summary>
        /// Menus are disposed first. SaveChanges then writes pending name and label edits, the
        /// details setting is stored, and the open-instance field is cleared. Finally the value on
        /// the shared object is reset to its default, when that object exists.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e)
        {
            if (_iconMenu != null)
            {
                _iconMenu.Dispose();
            }

            if (_typeMenu != null)
            {
                _typeMenu.Dispose();
            }

            if (_idMenu != null)
            {
                _idMenu.Dispose();
            }

            SaveChanges();
            __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___xx_____xx_x___xx_x_xx = _showDetails;
            _xx___x_x__x_x____x__x__ = null;
            if (_x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__ != null)
            {
                _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._x__x_xx___xxxx_xx_xx_x(
                    default(WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx._xxxxx____xx______x__x));
            }
        }

        /// <summary>
        /// Finds the first change entry for this thought. A default result means the event concerns
        /// other thoughts, so nothing happens. A flagged change, or a re-read thought that is
        /// forgotten while the brain's flag is off, closes the dialog. Otherwise the refresh is
        /// queued on the UI thread.
        /// </summary>
        private void OnBrainChanged(object sender, WelreLio._xxx_____xx_x_x_xx__x.__xx___x__x_x__x_x_x_x_x e)
        {
            var change = e._x___x_xxxxxx_x___xxx_xx._x_xxxxxx__xxxx_x___xxx
                .FirstOrDefault(item => item._xx___x__xxx__xx_x_xxxx == _thought.Id);
            // The default comparer works whether the change type is a struct or a reference type,
            // so "no match" is caught either way.
            if (EqualityComparer<WelreLio._xxx_____xx_x_x_xx__x.__xx_x_x_xx_x___x_xxx_x>.Default.Equals(change, default(WelreLio._xxx_____xx_x_x_xx__x.__xx_x_x_xx_x___x_xxx_x)))
            {
                return;
            }

            if (change._x______xxx_x_x_x_xx_x)
            {
                Dispose();
                return;
            }

            var node = _brain.__x___xx_x_xxx_xx_x_xx(_thought.Id);
            _thought = node.Thought;
            if (_thought.ForgottenDateTime.HasValue && !_brain.__x_x___xxx_xx__x__xx___)
            {
                Dispose();
                return;
            }

            Application.Invoke(() =>
            {
                RefreshFromThought();
            }, true);
        }

        /// <summary>
        /// Applies the themed styling after the window is shown, then passes the interactive
        /// widgets, icon view included, to a second styling call.
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            foreach (var widget in _themedWidgets)
            {
                __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_.___xx__xx__x_xx__x_xx__(widget, true);
            }

            __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_.___xxxxx__xx__x__xx___x_(new Widget[]
            {
                _nameEntry, _labelEntry, _pluginButton,
                _typeButton, _tagsButton, _typeMenuButton,
                _detailsToggleButton, _extraPluginButton, _iconView
            });
        }
        #endregion

        #region ========== Read ==========
        /// <summary>
        /// Pushes the thought to the shared object first, because GetTypeThought reads the type
        /// through that same object. Entries are only overwritten while their text still equals the
        /// stored original. For example, if the original was "A" and the user typed "AB", a remote
        /// rename to "C" is not applied, and SaveChanges later writes "AB".
        /// </summary>
        private void RefreshFromThought()
        {
            _x___x__x_xxx_xxx__x__xx.______xx_xxx_x_x_x__xxx._x_x_xxx__xx__xx__x_xxx_.________xxxx___x__x__x_x.____x_x_xxx_xx__x__xx_x(_thought);
            Thought typeThought = GetTypeThought();

            if (_originalName == _nameEntry.____xx_xx_x_x__xxxx)
            {
                _nameEntry.____xx_xx_x_x__xxxx = _thought.Name;
                _nameEntry._x___xxxx_x_xxxxx__x();
                _originalName = _thought.Name ?? "";
                _originalDisplayName = _thought.____x_xxxxxx_x__x_xx_xxx ?? "";
            }

            if (_originalLabel == _labelEntry.____xx_xx_x_x__xxxx)
            {
                _labelEntry.____xx_xx_x_x__xxxx = _thought.Label;
                _originalLabel = _thought.Label ?? "";
            }

            UpdateLabelPluginButton();

            // The label placeholder is the type's display name when one exists. Otherwise it is a
            // default text, replaced by a second text for Tag-kind thoughts.
            if (!string.IsNullOrEmpty(typeThought?.____x_xxxxxx_x__x_xx_xxx))
            {
                _labelEntry._xx__x___x___x__xxx__x__ = typeThought.____x_xxxxxx_x__x_xx_xxx;
            }
            else
            {
                _labelEntry._xx__x___x___x__xxx__x__ = LocalText.GetText(DecodeString("\u0002$57\r\u000E^#\u0016êùôòÕøÝÙÍ¡¹¦°\u0085\u0094À¹\u009Dfn~", "ÏZÄWwà"), 0, false);
                if (_thought.Kind == ThoughtKind.Tag)
                {
                    _labelEntry._xx__x___x___x__xxx__x__ = LocalText.GetText(DecodeString("ÿ«¨¼¸¹Ë¸\u009B\u0095wnxcNWCC_3<&3.J?\u0013\u001EÁåìçùÕÃÐÌÖ©£", ""), 0, false);
                }
            }

            // The image is loaded by source kind: file path, resource or URL. Any exception is
            // logged and leaves image null, so the placeholder is shown instead.
            Image image = null;
            var icon = _thought._xxx___x___xxx__xxxxx_xx;
            if (!icon.___x_x_xx_xxx_xxx_______)
            {
                try
                {
                    if (icon.__x___x_xx__x__x___xx__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.ImageSourceKind.File)
                    {
                        image = __xx_x___xx_xxx_x____x.___x_xxxx_xxx_x__xx____.____x_x_x_____xx__xx_xxx(icon.__xxxxx_x___xxx___xx_xxx, -1, -1);
                    }
                    else if (icon.__x___x_xx__x__x___xx__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.ImageSourceKind.Resource)
                    {
                        image = __xx_x___xx_xxx_x____x.___x_xxxx_xxx_x__xx____.__x_xxx_x_____xx_____x(icon.__xxxxx_x___xxx___xx_xxx);
                    }
                    else if (icon.__x___x_xx__x__x___xx__x == WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.ImageSourceKind.Url)
                    {
                        image = __xx_x___xx_xxx_x____x.___x_xxxx_xxx_x__xx____._xxx_x_x_x_______x__x_xx(icon.__xxxxx_x___xxx___xx_xxx, null);
                    }
                }
                catch (Exception)
                {
                    Log.__xxxx__x__xxxxx__xxx(Formatter._x__xxxxx___x_x__x_x_xx(DecodeString("bVVY3>871F\u001A\u001C\u0012îì°ãìÜÅÝÝá¼\u00A0ö±\u008B\u008A\u0096Ùhenqx\u0004\tI\t=e", "«w$ßÊm©Ä"), new object[] { icon.__xxxxx_x___xxx___xx_xxx }));
                }
            }

            if (image != null)
            {
                // The box side is the smaller of 67 and the image's shorter edge. For example,
                // 200×120 gives 67 and 40×50 gives 40.
                _iconView._xx___xxxx_x_x_xxx_x_x_ = image.WithBoxSize(Math.Min(IconSize, Math.Min(image.Width, image.Height)));
                _iconView.WidthRequest = _iconView.HeightRequest = IconSize;
                // A loaded image is still drawn in placeholder style, faded with the dashed
                // outline, unless the thought's icon kind is Image.
                _iconView.ShowPlaceholder = _thought._x__xxx_xx_xxxxx_x_x__._x___xx_x__xxxxxx___xxx != WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_x___x__x____xxx__x_.Image;
            }
            else
            {
                _iconView._xx___xxxx_x_x_xxx_x_x_ = null;
                _iconView.ShowPlaceholder = true;
            }

            // The color bar gets the thought's own colors and, when there is a type, the type's
            // colors, before the entry is repainted from it.
            _colorBar.__x_____x_x_xxxxxxx_x___ = _thought._x__x______xx_xxx_x_;
            _colorBar.____xxx__x_x_xxx_xxxxx_ = _thought._xx_xxx____x___x__x_____;
            if (typeThought != null)
            {
                _colorBar.__x__x__x_x_xx_xx__xx__x = typeThought._x__x___xx_x_xxx_xx_xx_;
                _colorBar.__xxxxxx_xx_x___x___xxx_ = typeThought.___x_xx__x____x__xxx___;
            }

            ApplyColors();
            _colorBar._x__xx_xxxxx__xxx_x();
            UpdateTagsButton();
            if (typeThought != null)
            {
                _typeButton.Label = typeThought.____x_xxxxxx_x__x_xx_xxx;
            }
            else
            {
                _typeButton.Label = _noTypeText;
            }

            UpdatePluginButtonIcon();
            // Editing permission gates the color bar, icon and tags. The type button is also
            // disabled for Tag-kind thoughts.
            bool canEdit = CanEdit;
            _colorBar.Sensitive = canEdit;
            _iconView.Sensitive = canEdit;
            _tagsButton.Sensitive = canEdit;
            _typeButton.Sensitive = canEdit && _thought.Kind != ThoughtKind.Tag;
            _kindImage.Kind = _thought.Kind;
        }

        /// <summary>
        /// Asks the brain for Edit permission on this thought each time it is read, so a change in
        /// rights shows up on the next refresh.
        /// </summary>
        private bool CanEdit
        {
            get
            {
                return _brain.___x__xx__xx_x_xx_xx___x(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x__x___x__x_x__x__x.Edit, _thought.Id);
            }
        }

        private void UpdateLabelPluginButton()
        {
            // Enabled only when the label's extracted text is not blank. The label entry's change
            // event calls this again on every edit.
            _labelPluginButton.Sensitive = TextUtil.__x__x_x__xx__xxxxx_x__x(_labelEntry.____xx_xx_x_x__xxxx).Trim().Length > 0;
        }

        /// <summary>
        /// An ACType of 1 selects one icon and tooltip. Every other value falls through to the
        /// second pair.
        /// </summary>
        private void UpdatePluginButtonIcon()
        {
            if (_thought.ACType == 1)
            {
                _pluginButton._xxx_x_x_xxxx_xxx_____x = ______x__x_xxx_x____x_._x__xx_x__xxxx___xx_xx__(DecodeString("Cv@nA[(&a\u00128\u0017\0\u0006\u0016ð©ÇøýÄÏÂ\u0096ý³¹\u00A0´\u008C\u009AÞ§\u008Co{uoG\u0007@YY", ""), true);
                _pluginButton.TooltipText = LocalText.GetText(DecodeString("°\u0092bf~\u007F1rE[N%!$\u0007,\n\u001C\u0016\u0008õáêå³ôÙÛÏ¡³«", "è1\u000CÎé9"), 0, false);
                return;
            }

            _pluginButton._xxx_x_x_xxxx_xxx_____x = ______x__x_xxx_x____x_._x__xx_x__xxxx___xx_xx__(DecodeString("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AâßØ§¢½û\u009E\u0096\u009E\u0085\u0097nt [sWzCQI'91u\u0012\u0007\u0017", "\taÚî\u0080øÅu"), true);
            _pluginButton.TooltipText = LocalText.GetText(DecodeString("½hicyz\n\u007FZV5 &!\u000C\u0011\u0005\u0001\u001D\ròäñè\u008CùÅÕÒ¬¯", ""), 0, false);
        }
        #endregion

        #region ========== Type ==========
        private void AttachTypeButton()
        {
            _typeButton.Clicked += (sender, e) =>
            {
                // A click is ignored while the existing popup reports that state, so repeated
                // clicks do not stack popups.
                if (_typePopup != null && _typePopup._xxx_xx__x_x_xx_x_x_)
                {
                    return;
                }

                _xx_xxxxx__x_xx_xxx();
            };
        }

        /// <summary>
        /// Opens the type chooser in a 300-wide box anchored under the type button, starting from
        /// the current TypeId. Only actions with a positive count are passed to OnTypePopupAction,
        /// and the popup's closing callback disposes it.
        /// </summary>
        public void _xx_xxxxx__x_xx_xxx()
        {
            ClosePopups();
            var rect = _xx_x__xx_x__x_x__x__._x_x__x__xxx__xxxx__xx__(_typeButton);
            rect.Width = 300;
            _typePopup = new ___x____xxx_x_x_xxx_xx_x(Content, rect, _typeButton.ParentWindow, _brain, _thought.TypeId, true, true,
                LocalText.GetText(DecodeString("ó×¤\u00A0¼½Ï¼\u0087\u0099\u0088bdgJSG_SO0\"7*N&\u001D\u0006\u0015ääÅáïÃ", "£|ù\u009Dø¸\u0002!e\\"), 0, false));
            _typePopup._____xx_xxx_xx__x_x____x = () =>
            {
                _typePopup.Dispose();
            };
            _typePopup._x_x_xx_x_x_x______x_x_ += (sender, e) =>
            {
                if (e._xx_xxxxx_xx_xxx__x_xxx > 0)
                {
                    OnTypePopupAction(_typePopup, e._x_xxxx_x___x_x_x_xxx);
                }
            };
        }

        /// <summary>
        /// Sets the local TypeId first, then tells the brain to assign or remove the type. The
        /// type's colors are read from the brain's type list with Single, which throws unless
        /// exactly one entry has that id. RefreshColors then repaints from the updated thought.
        /// </summary>
        private void SetType(Guid? typeId)
        {
            _thought.TypeId = typeId;
            if (typeId.HasValue)
            {
                _brain.__x__xxxxx_xxx__x_xx__x(_thought.Id, typeId.Value);
                var typeThought = _brain.__x_xx____x__xxx___x_xx().___x________xx_x_xxxx_x_()
                    .Single(item => item.Id == typeId.Value);
                _colorBar.__x__x__x_x_xx_xx__xx__x = typeThought._x__x___xx_x_xxx_xx_xx_;
                _colorBar.__xxxxxx_xx_x___x___xxx_ = typeThought.___x_xx__x____x__xxx___;
            }
            else
            {
                _typeButton.Label = _noTypeText;
                _brain.______x___x_xx_______xx_(_thought.Id);
                _colorBar.__x__x__x_x_xx_xx__xx__x = null;
                _colorBar.__xxxxxx_xx_x___x___xxx_ = null;
            }

            RefreshColors();
        }

        /// <summary>
        /// Select either sets the chosen type or clears it, depending on the action's flag. Create
        /// with blank text shows a message and keeps the popup open. Otherwise it creates the type
        /// and sets it, or logs when the created item fails its check. The third action clears the
        /// type. In every other case the popup is disposed.
        /// </summary>
        private void OnTypePopupAction(_x__x_xx_xx_x__xxx_x_xxx popup, _xxx_xx_____________x___ action)
        {
            bool disposePopup = true;
            if (action._xx_x_xx____xx_x___xx__ == _xxxx_x_x___x______xx_.Select)
            {
                if (!action.___xxxxx__xx_xx_xx_xxx__)
                {
                    SetType(action.__x_xxxxx__x___x_xxx_xxx.Id);
                }
                else
                {
                    SetType(null);
                }
            }
            else if (action._xx_x_xx____xx_x___xx__ == _xxxx_x_x___x______xx_.__x_x__xxx_xxxx_xx__xx_x)
            {
                if (popup.__x__xxxx__x__xxxxx_xx_.Trim().Length == 0)
                {
                    disposePopup = false;
                    popup.___x_xx_xx_x_xx_xx__xxx(LocalText.GetText(DecodeString("", "ºj\t$mÑ"), 0, false), true);
                }
                else
                {
                    var created = _xx_x____x__xxx_xxx___x_.______x_xx___x__x_xx____(_brain, _thought.Id, popup.__x__xxxx__x__xxxxx_xx_);
                    if (created._xxx___x_x__x_x__x_x__x_())
                    {
                        SetType(created.Id);
                    }
                    else
                    {
                        Log._x_xxx_xx__x__x____x___x(Formatter._x__xxxxx___x_x__x_x_xx(DecodeString("óÝª¦´¼ÿ\u0092\u0082Ô\u0098qoplz\u0006Y\\T7.8#~\u0011\u0015\u0003\u001F¡ó¿ë", ""), new object[] { popup.__x__xxxx__x__xxxxx_xx_ }));
                    }
                }
            }
            else if (action._xx_x_xx____xx_x___xx__ == _xxxx_x_x___x______xx_.__x__xx_xxxxx_xxxxx__xx_)
            {
                SetType(null);
            }

            if (disposePopup && popup != null)
            {
                popup.Dispose();
            }
        }

        /// <summary>
        /// Re-registers the thought with the shared object before copying its two colors into the
        /// color bar and repainting the name entry.
        /// </summary>
        private void RefreshColors()
        {
            _x___x__x_xxx_xxx__x__xx.______xx_xxx_x_x_x__xxx._x_x_xxx__xx__xx__x_xxx_.________xxxx___x__x__x_x.____x_x_xxx_xx__x__xx_x(_thought);
            _colorBar.__x_____x_x_xxxxxxx_x___ = _thought._x__x___xx_x_xxx_xx_xx_;
            _colorBar.____xxx__x_x_xxx_xxxxx_ = _thought.___x_xx__x____x__xxx___;
            _colorBar._x__xx_xxxxx__xxx_x();
            ApplyColors();
        }

        /// <summary>
        /// Returns null when the thought has no type. Otherwise the type is looked up through the
        /// same shared object RefreshFromThought updates.
        /// </summary>
        private Thought GetTypeThought()
        {
            if (_thought.TypeId.HasValue)
            {
                return _x___x__x_xxx_xxx__x__xx.______xx_xxx_x_x_x__xxx._x_x_xxx__xx__xx__x_xxx_.________xxxx___x__x__x_x
                    .__x_x___x_x_xxx___x___(_thought.TypeId.Value);
            }

            return null;
        }
        #endregion

        #region ========== Tags ==========
        private void AttachTagsButton()
        {
            _tagsButton.Clicked += (sender, e) =>
            {
                if (_tagsPopup != null && _tagsPopup._xxx_xx__x_x_xx_x_x_)
                {
                    return;
                }

                _x_x__x_xx____xx_x_x_xx_();
            };
        }

        /// <summary>
        /// Mirrors the type popup: the tags popup is anchored under the tags button with width 300
        /// and gets the thought's current tag ids.
        /// </summary>
        public void _x_x__x_xx____xx_x_x_xx_()
        {
            ClosePopups();
            var rect = _xx_x__xx_x__x_x__x__._x_x__x__xxx__xxxx__xx__(_tagsButton);
            rect.Width = 300;
            _tagsPopup = new _xxx_xx__xx_xxx_x__x__x_(Content, rect, _tagsButton.ParentWindow, _brain, GetTagIds(), true, true,
                LocalText.GetText(DecodeString("DnoysD\u0004ePP3*</2\u001B\u001F\u0007\u001B÷øúÿÒ\u0086îÅÎ\u00AD¬¼\u008D\u0081\u0080\u009D", ""), 0, false));
            _tagsPopup._____xx_xxx_xx__x_x____x = () =>
            {
                _tagsPopup.Dispose();
            };
            _tagsPopup._x_x_xx_x_x_x______x_x_ += (sender, e) =>
            {
                if (e._xx_xxxxx_xx_xxx__x_xxx > 0)
                {
                    OnTagsPopupAction(_tagsPopup, e._x_xxxx_x___x_x_x_xxx);
                }
            };
        }

        /// <summary>
        /// Hides and disposes any popup not yet disposed, then nulls both fields, so neither popup
        /// stays open and neither field refers to a disposed popup.
        /// </summary>
        private void ClosePopups()
        {
            if (_tagsPopup != null)
            {
                if (!_tagsPopup.IsDisposed)
                {
                    _tagsPopup.Hide();
                    _tagsPopup.Dispose();
                }

                _tagsPopup = null;
            }

            if (_typePopup != null)
            {
                if (!_typePopup.IsDisposed)
                {
                    _typePopup.Hide();
                    _typePopup.Dispose();
                }

                _typePopup = null;
            }
        }

        /// <summary>
        /// Select with an item makes one of two brain calls on that tag, chosen by the action's
        /// flag. Create with blank text only shows a message. Otherwise it creates the tag with an
        /// empty callback, disposes this popup and opens a fresh one, so the list is rebuilt from
        /// the brain.
        /// </summary>
        private void OnTagsPopupAction(_x__x_xx_xx_x__xxx_x_xxx popup, _xxx_xx_____________x___ action)
        {
            if (action._xx_x_xx____xx_x___xx__ == _xxxx_x_x___x______xx_.Select && action.__x_xxxxx__x___x_xxx_xxx != null)
            {
                if (action.___xxxxx__xx_xx_xx_xxx__)
                {
                    _brain._xxx__x___x__x_x__xx__xx(_thought.Id, action.__x_xxxxx__x___x_xxx_xxx.Id);
                    return;
                }

                _brain._x_____xx_x__x_xxxxx_(_thought.Id, action.__x_xxxxx__x___x_xxx_xxx.Id);
                return;
            }

            if (action._xx_x_xx____xx_x___xx__ == _xxxx_x_x___x______xx_.__x_x__xxx_xxxx_xx__xx_x)
            {
                if (popup.__x__xxxx__x__xxxxx_xx_.Trim().Length == 0)
                {
                    popup.___x_xx_xx_x_xx_xx__xxx(LocalText.GetText(DecodeString("", ""), 0, false), true);
                    return;
                }

                _xx_x____x__xxx_xxx___x_.__xxxxx_xxxx__x_____xx_(_brain, _thought.Id, popup.__x__xxxx__x__xxxxx_xx_, tagId => { });
                popup.Dispose();
                _x_x__x_xx____xx_x_x_xx_();
            }
        }

        /// <summary>
        /// The label is the joined tag names, or the placeholder when there are none. If that
        /// label's preferred width exceeds TypeButtonWidth (170 or 155), it is replaced by the tag
        /// count, a separator and the placeholder text.
        /// </summary>
        private void UpdateTagsButton()
        {
            List<string> names = GetTagNames();
            string text = string.Join(DecodeString("×#", ""), names);
            if (text == "")
            {
                text = _noTagsText;
            }

            _tagsButton.Label = text;
            if (_tagsButton.Surface.GetPreferredSize(false).Width > TypeButtonWidth)
            {
                _tagsButton.Label = names.Count.ToString() + DecodeString("\u001F", "Ñ±2\u0089U\u008AH%") + _noTagsText;
            }
        }

        /// <summary>
        /// This and GetTagNames each make their own brain query for the thought's tags.
        /// </summary>
        private List<Guid> GetTagIds()
        {
            return _brain._xx_x_x__x_______x__x__(_thought.Id, false, true).Data._x_xxx_x__x_x_x_x_x___
                .Select(tag => tag.Id).ToList();
        }

        private List<string> GetTagNames()
        {
            return _brain._xx_x_x__x_______x__x__(_thought.Id, false, true).Data._x_xxx_x__x_x_x_x_x___
                .Select(tag => tag.____x_xxxxxx_x__x_xx_xxx).ToList();
        }
        #endregion

        #region ========== Saving ==========
        /// <summary>
        /// Splits both strings on commas and trims each item. It returns the current items missing
        /// from the original, skipping empty ones. For example, original "a, b" and current "a, c,
        /// " give ["c"]. Repeated new items are kept, so "c,c" against "a" gives ["c","c"].
        /// </summary>
        private static List<string> GetAddedItems(string original, string current)
        {
            var originalItems = original.Split(',')
                .Select(item => item.Trim()).ToList();
            var currentItems = current.Split(',')
                .Select(item => item.Trim()).ToList();
            var added = new List<string>();
            foreach (var item in currentItems)
            {
                if (item.Length > 0 && !originalItems.Contains(item))
                {
                    added.Add(item);
                }
            }

            return added;
        }

        /// <summary>
        /// The same comparison with the arguments swapped. For example, original "a, b" and current
        /// "a, c" give ["b"].
        /// </summary>
        private static List<string> GetRemovedItems(string original, string current)
        {
            return GetAddedItems(current, original);
        }

        /// <summary>
        /// Runs from OnDisposed. A blank name on an editable thought, other than the one the brain
        /// property names, takes the first branch. That branch makes one of two brain calls chosen
        /// by whether the thought is forgotten. Otherwise the name is saved trimmed when changed
        /// and non-blank. The label is saved untrimmed when changed, except when the thought had no
        /// label and the entry is blank.
        /// </summary>
        private void SaveChanges()
        {
            if (_discardChanges)
            {
                return;
            }

            if (_nameEntry.____xx_xx_x_x__xxxx.Trim().Length == 0 && CanEdit && _brain.__x__x_xxxxxx___xxx___x.__x___x__xxx__x_xx__x_x != _thought.Id)
            {
                //Delete thought
                if (!_thought.ForgottenDateTime.HasValue)
                {
                    _brain.__x_x_x__x_____x_xx__(new List<Guid> { _thought.Id });
                }
                else
                {
                    _brain.___xx_xx_x__x_x_xxxxx_(new List<Guid> { _thought.Id });
                }
            }
            else
            {
                //Change
                if (_originalName != _nameEntry.____xx_xx_x_x__xxxx)
                {
                    if (_nameEntry.____xx_xx_x_x__xxxx.Trim().Length > 0)
                    {
                        _x_xx__x____xx__xx__x___(_brain, _thought.Id, _thought.Kind, _nameEntry.____xx_xx_x_x__xxxx.Trim(), _originalName, _originalDisplayName);
                    }
                }

                if (_originalLabel != _labelEntry.____xx_xx_x_x__xxxx)
                {
                    if (!(_thought.Label == null && _labelEntry.____xx_xx_x_x__xxxx.Trim().Length == 0))
                    {
                        Log.__xxxx__x_x_x_xxx_x_x_x_(Formatter._x__xxxxx___x_x__x_x_xx(DecodeString("5\u0008\0[öáÿâùÍØ\u0093Ö\u00A0ªªºý\u0090\u0084ÈÙz8r", ""), new object[] { _labelEntry.____xx_xx_x_x__xxxx }));
                        _brain.___x_xxx_xxxx_____xxx_xx(_labelEntry.____xx_xx_x_x__xxxx, _thought.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Public way to make the coming dispose skip SaveChanges.
        /// </summary>
        public void __xxxxx_xx_xxxxx_x_x()
        {
            _discardChanges = true;
        }

        /// <summary>
        /// Static so it can be called without a dialog. When the first setting is on, a name-change
        /// record is passed to an optional receiver. The brain is then renamed.
        /// </summary>
        public static void _x_xx__x____xx__xx__x___(BrainClient brain, Guid thoughtId, ThoughtKind kind, string newName, string oldName, string oldDisplayName)
        {
            Log.__xxxx__x_x_x_xxx_x_x_x_(Formatter._x__xxxxx___x_x__x_x_xx(DecodeString("-àø³îÉÇÚÑÕ°ë¼¸\u008D\u0082Î\u0081\u0093>+i)]", "U\u0012ÉMK Ï"), new object[] { newName }));

            if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__xx_xxxx_x__xx___x__)
            {
                WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____._xxx_xx___xxxx___x_x__x.__x___xxx_xx_______xx__x?.__x_x__x__xx__xx_xx___xx(
                    thoughtId, WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x.Name, oldName, newName);
            }

            brain.__xxx__xx_x______x___x__(newName, thoughtId);

            // For Normal thoughts with the setting on, the old display name and the new extracted
            // name are compared as comma lists. For example, "red, big" to "red, large" gives
            // added ["large"] and removed ["big"]. Exactly one of each triggers a brain count for
            // the removed item, and a positive count queues a confirmation.
            if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx_x_xx___x__xx_xx_ && kind == ThoughtKind.Normal)
            {
                var added = GetAddedItems(oldDisplayName, TextUtil.__x__x_x__xx__xxxxx_x__x(newName));
                var removed = GetRemovedItems(oldDisplayName, TextUtil.__x__x_x__xx__xxxxx_x__x(newName));
                if (added.Count == 1 && removed.Count == 1)
                {
                    int count = brain._x_x_xx__xxx__xx____x_x_(thoughtId, TextUtil.__x__x_x__xx__xxxxx_x__x(removed[0]));
                    if (count > 0)
                    {
                        ______x__x_xxx_x____x_.__x_x__x_x_x_x__xxxx__x_(0, () =>
                        {
                            #region ----- Confirm -----
                            // The question text gets the removed item and the count. Only the
                            // answer equal to the localized text checked below leads to the brain
                            // call that replaces the removed item with the added one.
                            string answer = __xx_x___xx_xxx_x____x.___x_x__x_x__xx____._x_xx__xx___xxx_xx__x_x_(
                                LocalText.GetText(DecodeString("CgtpLM\u001FlW)833\u00169\u0002\u0018\u000EàþçóÄÛ\u0081äØªª¿¼²\u0082\u0082\u0094\u0088aoFqORI]H0", "\u009Fì¸ÁÑç¼\u008Cñû"), 0, false),
                                LocalText.GetText(DecodeString("\u008F»¸\u008C\u0088\u0089Û¨ldg~HS~GS3/#,6\u0003\u001EZ)ççñúû÷ÉßÛµ\u00AD«\u0082µ\u008B\u009E\u0095\u0091u{", "\u0003-ø¢F7»ÃÐæù\u0091"), 1,
                                    new string[] { removed[0], count.ToString(DecodeString("L9", "lñG\\\u008AÝ\u0007")) }),
                                new string[]
                                {
                                    LocalText.GetText(DecodeString("NxysIJ\u001Ao*&%06\u0011<\u0001\u0015ñíýâôÁØ\u009Cë¥©¯¸¹", "\r)¾\u0015>Y"), 0, false),
                                    LocalText.GetText(DecodeString("ý³¹\u00A0´\u008CÇ³\u0096\u0090ehx", "\\\u0019Óv\u0003\u00AD×åì"), 0, false)
                                });
                            #endregion

                            if (answer == LocalText.GetText(DecodeString(";ïìøôÅ\u0087äßÑ°«»®±\u009A\u0080\u0086\u0098wxz\u007FR\u0006}SS%&7", "\u00A0\tòâ"), 0, false))
                            {
                                Log.__xxxx__x_x_x_xxx_x_x_x_(Formatter._x__xxxxx___x_x__x_x_xx(DecodeString("7\t\u001D\u001Bìí¯í\u00ADÙ\u008BÀÜ¬¦º°¸Ã\u009E\u0099\u0097u`fao", "ÎëèÁU&ðß\r·\u0097E"), new object[] { count.ToString(DecodeString("F?", "ê\u0099%^")) }));

                                brain._x_x_x_x_xxxx_x_xx__x__(thoughtId, TextUtil.__x__x_x__xx__xxxxx_x__x(removed[0]), TextUtil.__x__x_x__xx__xxxxx_x__x(added[0]));
                            }

                            // The queued callback returns false after the question has been
                            // handled.
                            return false;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) mod 255. The seed is the sum of the first four key
        /// characters, so the key needs at least four. For example, a seed of 400 gives masks 145,
        /// 152, 159 and so on. The mask never exceeds 254, so only the low eight bits change, and
        /// running the same key twice gives the input back.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
        #endregion

        #region ========== Colors ==========
        private void ApplyColors()
        {
            ApplyTextColor();
            ApplyBackgroundColor();
        }

        /// <summary>
        /// The thought's own color wins, then the type's color, then the default from the cache.
        /// Where the platform flag is true, pure black has its red channel set to 1/255, so the
        /// color is no longer exactly Colors.Black.
        /// </summary>
        private void ApplyTextColor()
        {
            Color color;
            if (_colorBar.__x_____x_x_xxxxxxx_x___.HasValue)
            {
                color = ______x__x_xxx_x____x_._xxxx_xx__x_x__xxxx_x__(_colorBar.__x_____x_x_xxxxxxx_x___.Value);
            }
            else if (_colorBar.__x__x__x_x_xx_xx__xx__x.HasValue)
            {
                color = ______x__x_xxx_x____x_._xxxx_xx__x_x__xxxx_x__(_colorBar.__x__x__x_x_xx_xx__xx__x.Value);
            }
            else
            {
                color = ______x__x_xxx_x____x_._xxxx_xx__x_x__xxxx_x__(_colorBar._x_x_x_x__xx___x__x____);
            }

            if (color == Colors.Black && Platform.__x_xx_x_xx_xx____x__xxx)
            {
                color.Red = 0.00392156862745098;
            }

            _nameEntry.TextColor = color;
        }

        /// <summary>
        /// Same order as the text color: the thought's background, then the type's, then the cache
        /// default.
        /// </summary>
        private void ApplyBackgroundColor()
        {
            if (_colorBar.____xxx__x_x_xxx_xxxxx_.HasValue)
            {
                _nameEntry.BackgroundColor = ______x__x_xxx_x____x_._xxxx_xx__x_x__xxxx_x__(_colorBar.____xxx__x_x_xxx_xxxxx_.Value);
                return;
            }

            if (_colorBar.__xxxxxx_xx_x___x___xxx_.HasValue)
            {
                _nameEntry.BackgroundColor = ______x__x_xxx_x____x_._xxxx_xx__x_x__xxxx_x__(_colorBar.__xxxxxx_xx_x___x___xxx_.Value);
                return;
            }

            _nameEntry.BackgroundColor = ______x__x_xxx_x____x_._xxxx_xx__x_x__xxxx_x__(_colorBar._xx_____xx_x___xxx_x___x);
        }
        #endregion

        #region ========== Public methods ==========
        public override bool _xx___x____x__x_xx_xxxxx
        {
            get
            {
                // True only while the color bar's flag is set, the public field is null, no
                // tracked menu is open and the public bool is false.
                return _colorBar._xxx___x_x_____x____x_x && ____xxx__xx__x_x_x____x == null && !_menuOpen && !__x_xxx_x__xxxx_xxx____;
            }
        }

        /// <summary>
        /// A load failure is logged and leaves the icon and brain untouched. A loaded image is
        /// shown at the full icon size without placeholder styling, and the path is stored on the
        /// thought through the brain.
        /// </summary>
        public void __x_xxx__xx_x___x____x(string path)
        {
            Image image;
            try
            {
                image = __xx_x___xx_xxx_x____x.___x_xxxx_xxx_x__xx____.____x_x_x_____xx__xx_xxx(path, -1, -1);
            }
            catch (Exception)
            {
                Log.__xxxx__x_x_x_xxx_x_x_x_(Formatter._x__xxxxx___x_x__x_x_xx(DecodeString("", "") + path, Array.Empty<object>()));
                return;
            }

            if (image != null)
            {
                _iconView._xx___xxxx_x_x_xxx_x_x_ = image.WithBoxSize(IconSize);
                _iconView.ShowPlaceholder = false;
                _brain.______x__xx___x______x_(_thought.Id, path);
            }
        }

        public string _x_x_xxxx___x_x_x_x__xx
        {
            get
            {
                return _thought.Name;
            }
        }

        /// <summary>
        /// Clears the icon only locally, on the snapshot and the view. The brain is not called
        /// here, so a later refresh from the brain replaces both.
        /// </summary>
        public void ____xx_____xxxxxxxxxxxxx()
        {
            _thought._xxx___x___xxx__xxxxx_xx = WelreLio._xxx_____xx_x_x_xx__x.ImageSourceInfo.____xxx__x__x_xxx___xxx;
            _iconView._xx___xxxx_x_x_xxx_x_x_ = null;
            _iconView.ShowPlaceholder = true;
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes before base disposal, so brain events arriving afterwards no longer
            // reach this dialog.
            _brain._x_x_xxx__xx__xx__x_xxx_._____x_xx__x__x_x -= OnBrainChanged;
            base.Dispose(disposing);
        }

        protected override void __xxx______x__xxxxx_____()
        {
            // Focuses the name entry only when it accepts input.
            if (_nameEntry.Sensitive)
            {
                _nameEntry.SetFocus();
            }
        }

        protected override double _xx_xxxx_xx_xx___xxxxxxx
        {
            get
            {
                return -18;
            }
        }

        public void _xxx_x_x_x__x_xx_x(___xx__xx_xx_xx______x__ view, WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.__x__x__xxxxxx__xx_ node)
        {
            // Converts the view's origin, adds the node's point and the platform offsets. For
            // example, origin (100,200), node point (40,30) and the flag true give (55,214).
            // _anchorWidth becomes twice the x gap between two node points, so 120 and 80 give 80.
            Point origin = __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_.__x_xxx___x___xx__x(view._xxx_xx_x_xxx_xxxxx___);
            double x = origin.X + node.___xxx_xxxxxx___xxx_x.X + OffsetX;
            double y = origin.Y + node.___xxx_xxxxxx___xxx_x.Y + OffsetY;
            _anchorWidth = (node._x__xx__x___xx__xxx____.X - node._x_xx_x______x_xx_xxx__.X) * 2f;
            Location = new Point(x, y);
        }
        #endregion

        #region ========== Layout ==========
        /// <summary>
        /// Static so the field initializers can use it. The second argument is a key passed to
        /// LocalText.GetText for the tooltip, and the button is 24×24.
        /// </summary>
        private static __xxxx_______x_x__x_x___ CreateToolButton(string icon, string tooltipKey)
        {
            return new __xxxx_______x_x__x_x___(icon, default(string))
            {
                TooltipText = LocalText.GetText(tooltipKey, 0, false),
                WidthRequest = ButtonSize,
                HeightRequest = ButtonSize
            };
        }

        private bool DetailsAvailable
        {
            get
            {
                // Always true, so visibility depends on _showDetails alone.
                return true;
            }
        }

        /// <summary>
        /// Recomputes height first, then picks the toggle icon, shows or hides every details
        /// widget, and returns focus to the name entry.
        /// </summary>
        private void ApplyDetailsVisibility()
        {
            UpdateHeight();
            bool visible = _showDetails && DetailsAvailable;
            _detailsToggleButton._xxx_x_x_xxxx_xxx_____x = visible
                ? ______x__x_xxx_x____x_._x__xx_x__xxxx___xx_xx__(DecodeResource("", "\u0097Æ\u0090Zè´ln"), true)
                : ______x__x_xxx_x____x_._x__xx_x__xxxx___xx_xx__(DecodeResource(",\u0017ãÏæúËÇ\u009EóÛ¶§§µ\u0091Æ¦\u009B\u009Cbi`4c][BR*8|\u0018\u0012\u0015\u0001\u00028ìýÿ¶ïÈÊ", "ß9vèç"), true);
            foreach (var widget in _detailWidgets)
            {
                widget.Visible = visible;
            }

            _nameEntry.SetFocus();
        }

        /// <summary>
        /// Same XOR scheme as DecodeString, again reading four characters of the key.
        /// </summary>
        private static string DecodeResource(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        private void UpdateHeight()
        {
            // For example, name 30, label 20, bar 18 and extra 72 give 140, or 188 with details
            // shown.
            bool detailsVisible = _showDetails && DetailsAvailable;
            double contentHeight = _nameHeight + _labelHeight + TopBarHeight + ExtraHeight;
            if (detailsVisible)
            {
                contentHeight += DetailsHeight;
            }

            Height = contentHeight;
        }

        private void BuildLayout(int nameWidth)
        {
            // The icon view accepts dropped text. DragOver offers Copy, and a drop is reported as
            // successful before its checks run.
            _iconView = new IconImageView(null, __x_xx__x___xxx_x__xx._x_x____xxxxxxx_____x_xx._x_x_xx__x_x___________)
            {
                WidthRequest = IconSize,
                HeightRequest = IconSize
            };
            _iconView.SetDragDropTarget(new TransferDataType[] { TransferDataType.Text });
            _iconView.DragOver += (sender, e) =>
            {
                e.AllowedAction = DragDropAction.Copy;
            };
            _iconView.DragDrop += (sender, e) =>
            {
                e.Success = true;
                var plugin = __xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____._______x_xxxx__x__xxxx_>();
                // The plugin is called only when the dropped data has text, the plugin exists and
                // accepts that text, and the platform flag is false.
                if (_thought != null &&
                    e.Data.HasType(TransferDataType.Text) && plugin != null &&
                    plugin._____x__xx___x___xx_xx_x(e.Data.Text) &&
                    !Platform._xx_x__x___xx_x_xxxx_x__)
                {
                    plugin._xx__x__xxx___x___x(_thought.Id, e.Data.Text);
                }
            };

            // Starts as Normal, which draws nothing. RefreshFromThought sets the real kind.
            _kindImage = new KindBadgeImage(ThoughtKind.Normal);
            _kindView = new __x_xx__x___xxx_x__xx(_kindImage, __x_xx__x___xxx_x__xx._x_x____xxxxxxx_____x_xx._x_x_xx__x_x___________)
            {
                MarginTop = 4,
                MarginBottom = 4
            };
            _themedWidgets.Add(_kindView);

            // The entries are created in read-only form when the user lacks Edit permission,
            // because the third argument is !CanEdit.
            _nameEntry = new TextBox(Ixlerio._x_xxxx___x____x__xx_x__.____x_______xx_x_xxx_xx_.Normal, true, !CanEdit, true);
            // Raises the size to at least 14, so a name shrunk to 12 in the constructor is shown
            // at 14.
            _fontSize = Math.Max(14f, _fontSize);
            Font font = Font.FromName(_fontName).WithSize(_fontSize);
            _nameEntry.Font = font;
            _nameEntry.____x_x_xxx_xx___x___x__ += (sender, e) =>
            {
                _nameHeight = e.__xxxx___x_x___x__x_x_x_;
                UpdateHeight();
            };

            _labelEntry = new TextBox(Ixlerio._x_xxxx___x____x__xx_x__.____x_______xx_x_xxx_xx_.Normal, true, !CanEdit, true);
            _labelEntry.__x_x_xxxx__x__x__x__xxx += (sender, e) =>
            {
                UpdateLabelPluginButton();
            };
            _labelEntry.____x_x_xxx_xx___x___x__ += (sender, e) =>
            {
                _labelHeight = e.__xxxx___x_x___x__x_x_x_;
                UpdateHeight();
            };

            // The plugin button is shown and enabled according to the plugin's own answers for the
            // same request the click later sends.
            _pluginButton.Visible = __xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____.__xxx__x__xx_x___xxxxx>()
                .___x__xxx__xxxxxx_____x(new ____x______x__xx__x__x(_x_x_xxx_xxx____xxx__x_._xxxxx____x_xxx_xxxxx_x));
            _pluginButton.Sensitive = __xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____.__xxx__x__xx_x___xxxxx>()
                .____xx__x_x_xxxxx_xxxx(new ____x______x__xx__x__x(_x_x_xxx_xxx____xxx__x_._xxxxx____x_xxx_xxxxx_x));
            _pluginButton.HorizontalPlacement = WidgetPlacement.Center;

            _typeMenuButton = CreateToolButton(DecodeResource("ì×£\u008F¦º\u008B\u0087Þ³\u009Buf`tR\u0007yZ_\") t#\u001D\u001B\u0002\u0012êø¼ØÃÓÇÚÒíº¿¿", "&\u001C¡ÔZÝ®T®="), DecodeResource("", ""));
            _typeMenuButton._xxx_x____xxx_x_xx__xx_ = true;

            // The type and tags buttons use 80% of the tool button's font size and start at
            // TypeButtonWidth.
            Font buttonFont = _typeMenuButton.Font.WithSize(_typeMenuButton.Font.Size * 0.8);
            _typeButton = new _x_xx__xxxxxx_x_x_x_xx_x { Font = buttonFont, MinWidth = TypeButtonWidth, WidthRequest = TypeButtonWidth };
            _tagsButton = new _x_xx__xxxxxx_x_x_x_xx_x { Font = buttonFont, MinWidth = TypeButtonWidth, WidthRequest = TypeButtonWidth };

            // When that static flag is false, the type and tags buttons are hidden.
            if (!__xx_x___xx_xxx_x____x.__xx__x__xxxxx___xxx_)
            {
                _tagsButton.Visible = false;
                _typeButton.Visible = false;
                var upgradeButton = new _x_x__x_x_xxx__x__xx(__xx_x___xx_xxx_x____x.___x_xxxx_xxx_x__xx____.__x_xxx_x_____xx_____x(DecodeResource("", "É\u000BÒ\u0098Z")), ButtonStyle.Flat)
                {
                    MarginBottom = 4
                };
                upgradeButton.__x__x__xxxx_x_x__x_ += (sender, e) =>
                {
                    __xx_x___xx_xxx_x____x._____x__x___x_xx_xxxx__(null, false);
                };
            }

            Xwt.Label modifiedCaption = new _x___xx__x_xx_____(LocalText.GetText(DecodeResource("\u00030/\u0010\u000B\u0016\u001DQÒåûîÅÁÄçÌª¼¶¨\u0095\u0081\u008A\u0085ÓHcwsGAJR", ""), 0, false) + DecodeResource("$", "7PÆÏ_(Òl\u001D;üp"))
            {
                WidthRequest = IconSize
            };
            // The date labels are filled once here from the thought's creation and modification
            // times. RefreshFromThought does not update them.
            Xwt.Label modifiedValue = new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x._x____xxx_______x_xx_x__.__x_x_xxx_x____xxx__(LocalText._xxx__xx_xx_xxxx_xxxx_xx(_thought.ModificationDateTime), true));
            Xwt.Label createdCaption = new _x___xx__x_xx_____(LocalText.GetText(DecodeResource("£\u0090\u008Fwju|\u000EsFZI$\"%\u0008-\t\u001D\u0011\töàõä°æÞÖÛµ\u00AD«", "«|ØíàP[±\u009E¹"), 0, false) + DecodeResource("`", ""))
            {
                WidthRequest = IconSize
            };
            Xwt.Label createdValue = new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x._x____xxx_______x_xx_x__.__x_x_xxx_x____xxx__(LocalText._xxx__xx_xx_xxxx_xxxx_xx(_thought.CreationDateTime), true));
            Xwt.Label idCaption = new _x___xx__x_xx_____(LocalText.GetText(DecodeResource("§\u0094\u008Bsfip2wB^MX.9\u0004)\r\u0019\u0015\u0005\nìéà´èì", "£Ò\u008Cç"), 0, false) + DecodeResource("À", ""))
            {
                WidthRequest = IconSize
            };
            _idLabel = new _x___xx__x_xx_____(_thought.Id.ToString());

            // Uses the unshrunk name width, so a long name still yields the widest dialog, up to
            // 700.
            Width = Math.Min(Math.Max(MinimumDialogWidth, nameWidth + ExtraWidth), MaximumDialogWidth);
            UpdateHeight();

            // Cells are given as column, row, then row span and column span. The icon spans rows
            // 0–3 in column 0, with the badge under it. The name, label and type/tags rows use
            // columns 1–2. Column 3 holds the color bar, plugin and type menu button, and row 4
            // holds the details block.
            var table = new Table();
            _themedWidgets.Add(table);
            table.Add(_iconView, 0, 0, 4, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Start);
            table.Add(_kindView, 0, 3);
            _labelPluginButton.HeightRequest = 12;
            table.Add(_labelPluginButton, 1, 1, 1, 2, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
            table.Add(_nameEntry, 1, 0, 1, 2, true, false, WidgetPlacement.Fill, WidgetPlacement.Center);
            table.Add(_labelEntry, 1, 2, 1, 2, true, false, WidgetPlacement.Fill, WidgetPlacement.Center);
            table.Add(_typeButton, 1, 3);
            table.Add(_tagsButton, 2, 3);
            table.Add(_colorBar, 3, 0, 2, 1);
            table.Add(_pluginButton, 3, 2, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
            table.Add(_typeMenuButton, 3, 3, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);

            var infoTable = new Table { DefaultRowSpacing = 0 };
            _themedWidgets.Add(infoTable);
            infoTable.Add(createdCaption, 0, 0);
            infoTable.Add(modifiedCaption, 0, 1);
            infoTable.Add(idCaption, 0, 2);
            infoTable.Add(createdValue, 1, 0);
            infoTable.Add(modifiedValue, 1, 1);
            infoTable.Add(_idLabel, 1, 2);
            table.Add(infoTable, 1, 4, 1, 2);
            table.Add(_extraPluginButton, 3, 4, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.End);
            _detailWidgets.Add(infoTable);
            _detailWidgets.Add(_extraPluginButton);

            // Rows 1 and 2 get small platform-dependent spacing, and rows 4–6 none.
            table.SetRowSpacing(1, Platform.__x_xx_x_xx_xx____x__xxx ? 2 : 0);
            table.SetRowSpacing(2, Platform.__x_xx_x_xx_xx____x__xxx ? 1 : 0);
            table.SetRowSpacing(4, 0);
            table.SetRowSpacing(5, 0);
            table.SetRowSpacing(6, 0);

            var footer = new HBox { MarginTop = 10 };
            footer.PackEnd(_detailsToggleButton);

            Widget topSpacer = new Xwt.Label("") { HeightRequest = 10 };
            Widget leftSpacer = new Xwt.Label("") { WidthRequest = 10 };
            Widget rightSpacer = new Xwt.Label("") { WidthRequest = 10 };

            // The root stacks a 10-pixel top spacer, the table between 10-pixel side spacers, and
            // a footer with the details toggle at its end.
            var root = new VBox { Spacing = 0 };
            root.PackStart(topSpacer);
            var row = new HBox { Spacing = 0 };
            row.PackStart(leftSpacer);
            row.PackStart(table, true, true);
            row.PackStart(rightSpacer);
            root.PackStart(row);
            root.PackStart(footer);

            _themedWidgets.Add(topSpacer);
            _themedWidgets.Add(leftSpacer);
            _themedWidgets.Add(rightSpacer);
            _themedWidgets.Add(footer);

            Content = root;
            Shown += OnShown;
            // Each toggle flips _showDetails and re-applies it. The first call below sets the
            // initial state before the dialog is shown.
            _detailsToggleButton.__x__x__xxxx_x_x__x_ += (sender, e) =>
            {
                _showDetails = !_showDetails;
                ApplyDetailsVisibility();
            };
            ApplyDetailsVisibility();
        }
        #endregion

        #region ========== Other ==========
        private static readonly WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.ILogger Log =
            WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(DecodeString("ÑäöØÓÉÆØ\u0093\u0080®¡²\u0094\u0088\u009EÛ¨ldg~HS~GS3/#,6\u0003\u001E0\u0012ãåÿð", "ìö¼ä¦\u0015\u009E^"));

        /// <summary>
        /// Refers to the dialog currently open, or null once it has been disposed.
        /// </summary>
        public static _x______x___x___x_x___ _xx___x_x__x_x____x__x__ = null;
        #endregion

        #region ========== SearchingTypeMode ==========
        /// <summary>
        /// Draws nothing for Normal thoughts. Type draws a centered word inside a rounded rectangle
        /// with radius 0.6 of the height. Other kinds get a shape with the top-left and
        /// bottom-right corners cut at 0.4 of the height. Everything is inset 1.5 pixels per side
        /// and stroked at width 0.5. For a 67×24 bound, the shape is 64×21 with 9.6-pixel cuts.
        /// </summary>
        private class KindBadgeImage : DrawingImage
        {
            public ThoughtKind Kind;

            public KindBadgeImage(ThoughtKind kind)
            {
                Kind = kind;
            }

            protected override void OnDraw(Context ctx, Rectangle bounds)
            {
                if (Kind == ThoughtKind.Normal)
                {
                    return;
                }

                var isType = (Kind == ThoughtKind.Type);

                var rect = bounds;
                rect.X += 1.5;
                rect.Y += 1.5;
                rect.Width -= 3;
                rect.Height -= 3;

                //draw text
                using (var layout = new TextLayout())
                {
                    ctx.SetColor(___xxxxxxx_x_xxx____xx_.____x_xx____x_xx_xxxxxx);
                    layout.Text = isType ? Decode("ÌæÖÈ", "4ÝI=\u0014#")
                                         : Decode("\u0083¿\u0082", "ÚYz)½");
                    ctx.DrawTextLayout(layout, rect.X + (rect.Width - layout.GetSize().Width) / 2, rect.Y + (rect.Height - layout.GetSize().Height) / 2);
                }

                if (isType)
                {
                    ctx.RoundRectangle(rect, bounds.Height * 0.6);
                }
                else
                {
                    var cut = bounds.Height * 0.4;

                    ctx.MoveTo(rect.Left, rect.Top + cut);
                    ctx.LineTo(rect.Left + cut, rect.Top);
                    ctx.LineTo(rect.Right, rect.Top);
                    ctx.LineTo(rect.Right, rect.Bottom - cut);
                    ctx.LineTo(rect.Right - cut, rect.Bottom);
                    ctx.LineTo(rect.Left, rect.Bottom);
                    ctx.LineTo(rect.Left, rect.Top + cut);
                    ctx.ClosePath();
                }

                //border
                ctx.SetLineWidth(0.5);
                ctx.SetColor(___xxxxxxx_x_xxx____xx_.____x_xx____x_xx_xxxxxx);
                ctx.Stroke();
            }

            /// <summary>
            /// Matches the icon column's width and the tool button height.
            /// </summary>
            protected override Size GetDefaultSize()
            {
                return new Size(IconSize, ButtonSize);
            }

            /// <summary>
            /// Same XOR scheme as the outer decoders, with its own copy inside the nested class.
            /// </summary>
            private static string Decode(string value, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = value.ToCharArray();
                for (var i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
                }
                return new string(chars);
            }
        }
        #endregion

        /// <summary>
        /// With the placeholder on, it strokes a dashed rounded outline, 4 on and 4 off, on the
        /// bounds inset by 1.5. The image is then drawn 5 pixels further in with the base value set
        /// to 0.25. For a 67-pixel view, the outline is 64 wide and the image area 54. With the
        /// placeholder off, the whole bounds are used with the value 1.
        /// </summary>
        private class IconImageView : __x_xx__x___xxx_x__xx
        {
            public bool ShowPlaceholder;

            public IconImageView(Image image, __x_xx__x___xxx_x__xx._x_x____xxxxxxx_____x_xx style)
                : base(image, style)
            {
            }

            protected override void OnDraw(Context ctx, Rectangle dirtyRect)
            {
                var rect = Bounds;
                if (ShowPlaceholder)
                {
                    //draw rounded rectangle
                    rect.X += 1.5;
                    rect.Y += 1.5;
                    rect.Width -= 3;
                    rect.Height -= 3;

                    ctx.SetColor(___xxxxxxx_x_xxx____xx_.____x__x_xxxxx_xx_x____);
                    ctx.SetLineDash(0, new double[] { 4, 4 });
                    ctx.SetLineWidth(1);

                    // Draw
                    ctx.RoundRectangle(rect, 8);
                    ctx.Stroke();

                    rect.X += 5;
                    rect.Y += 5;
                    rect.Width -= 10;
                    rect.Height -= 10;
                }

                __x_x_x__x_x____x_______ = ShowPlaceholder ? 0.25 : 1;
                _x___x_x_xx_x__x_x_(ctx, rect);
            }
        }
    }
}
