/*
 * Implements a popup editor for one thought held by a brain object. It shows an icon, a kind
 * badge, name and label text entries, a color picker, type and tag buttons, several icon buttons
 * and a collapsible details block with creation time, modification time and id. The constructor
 * loads the thought, sizes the font to the name, builds the layout, hooks events and calls
 * Refresh, which copies thought data into the widgets without overwriting text the user has
 * already changed. Type, tag and color choices are written to the brain at once, while name and
 * label edits stay in the entries until SaveChanges commits them on disposal, unless Cancel was
 * called first. Brain change events for this thought either refresh the widgets on the UI thread
 * or dispose the dialog.
 */
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using WelreLio.____x_xxx__xxx___x_x_;
using WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio._xxxxxx___xxx____xx_x__x.__xx___x_x_xx_x__xx_._xx_xxxx_xx__x__x_xx_xx_;
using WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_;
using WelreLio.____xx_x_xxxxx_xxxxx___._xxxxx_xxx__x_xxxx_xx;
using WelreLio.____xx_x_xxxxx_xxxxx___._xxxxx_xxx__x_xxxx_xx.___xxxxxxx_x__xx__x___;
using WelreLio.____xx_x_xxxxx_xxxxx___.__x_xx__x__xxxxxx__xx___xxxx_x_x;
using WelreLio.____xx_x_xxxxx_xxxxx___.__x_xx__x__xxxxxx__xx___xxxx_x_x.__x_xx__x__xxx_x_x___;
using WelreLio.____xx_x_xxxxx_xxxxx___.__x_xx__x__xxxxxx__xx___xxxx_x_x.__x__x_xx__xxxxxxxxx_;
using WelreLio.____xx_x_xxxxx_xxxxx___.__x_xx__x__xxxxxx__xx___xxxx_x_x.__xxx_xxxx_xxxxxx_xx_;
using WelreLio.____xx_x_xxxxx_xxxxx___.___x_x_xxx__x_xx___x_xxxx;
using Ixlerio._xx__xxxx_xxxxx_xxx_____;
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;


namespace WelreLio.____x_xxx__xxx___x_x_
{
    /// <summary>
    /// Editor dialog for a single thought, built on the base popup type with a parent widget and
    /// implementing CancellableDialog so callers can discard pending text edits; the most recently
    /// constructed instance is published in _xx______xxx_x_x_x__x_xx.
    /// </summary>
    public class ____x_x__x_xxxxxx______ : _x___x_xx_xxx___xx__xx__, CancellableDialog
    {
        /// <summary>
        /// Class-wide logger, created once when the type is initialized, with a name produced by
        /// DecodeText.
        /// </summary>
        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Log = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger( DecodeText( "¨lnPkAN@\u001Bx&9:,0\u0016C \u0013íü÷ÿêõÞÜÊ¤º»¿¸\u0097¯\u009B\u0098mgh", "Ò©®Ñ¼¸glgyä" ) );

        /// <summary>
        /// Brain the dialog reads from and writes to; also the source of the change event
        /// subscribed in HookEvents and removed in Dispose(bool).
        /// </summary>
        private WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ _brain;
        /// <summary>
        /// Current snapshot of the edited thought, loaded in the constructor and replaced with a
        /// fresh copy each time OnBrainChanged sees a change for this id, so its members are not to
        /// be cached across events.
        /// </summary>
        private WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx _thought;

        /// <summary>
        /// When true, every key release in the name entry overwrites the label entry with the
        /// helper's result for the name text. It starts true only for a Type thought whose display
        /// name equals its label, and the key handlers in HookEvents switch it on and off as the
        /// two texts match or diverge.
        /// </summary>
        private bool _labelFollowsName;
        private string _fontName;
        private float _fontSize;
        /// <summary>
        /// Menus are kept so OnDisposed can dispose whichever of them were created.
        /// </summary>
        private Xwt.Menu _iconMenu;
        /// <summary>
        /// Set only when the ClientInfo flag checked in the menu handlers is true, and cleared by
        /// the menu's Closed event; while set, _x_xx___x_xxx____xxxx__ is false.
        /// </summary>
        private bool _menuOpen;
        private Xwt.Menu _settingsMenu;
        private Xwt.Menu _idMenu;
        /// <summary>
        /// Set by Cancel; SaveChanges returns at once when it is true, so no forget, rename or
        /// label call is made on disposal.
        /// </summary>
        private bool _skipSave;

        /// <summary>
        /// Lower bound used when the constructor shrinks the font to fit a long name; BuildLayout
        /// later raises the size to at least 14, so the effective floor is 14.
        /// </summary>
        private const float MinFontSize = 12f;
        /// <summary>
        /// Assigned at the end of the constructor and set back to null in OnDisposed; the static
        /// rename method reaches it with a null-conditional call, so it may be null there.
        /// </summary>
        public static ____x_x__x_xxxxxx______ _xx______xxx_x_x_x__x_xx = null;
        /// <summary>
        /// Public field; _x_xx___x_xxx____xxxx__ reports true only while it is null.
        /// </summary>
        public _xxx_xx_xxx_x_x___xx__x __x_xx_xx_xx____xxx_;

        /// <summary>
        /// Type and tag buttons open their popups; BuildLayout fixes their width to ButtonWidth.
        /// </summary>
        private Xwt.Button _typeButton;
        private Xwt.Button _tagsButton;

        /// <summary>
        /// At most one of these popups is open at a time, because both open methods call
        /// ClosePopups first, which disposes and nulls both fields.
        /// </summary>
        private _xx_xx_xxx_x__x__x_x___ _tagsPopup;
        private _x__xx_xx____x_x_xxx_x__ _typePopup;

        private WelreLio.____x_xxx__xxx___x_x_.___xxx_x___xx__x__x__x__._xxx_xxxxx_xx____x_x__xx _nameEntry;
        private WelreLio.____x_xxx__xxx___x_x_.___xxx_x___xx__x__x__x__._xxx_xxxxx_xx____x_x__xx _labelEntry;
        private ____x_x__x_xxxxxx______.IconImageView _iconView;
        private _xxx_xxxx__xx_xx___x _kindView;
        private ____x_x__x_xxxxxx______.KindImage _kindImage;

        private _xxxxxx_x___xx_x___x_xx_ _settingsButton;

        /// <summary>
        /// Widgets that receive the theming call in OnShown.
        /// </summary>
        private System.Collections.Generic.List<Xwt.Widget> _themedWidgets = new System.Collections.Generic.List<Xwt.Widget>();
        /// <summary>
        /// Widgets whose Visible flag UpdateExpanded sets from the expanded state: the details
        /// table and the more button.
        /// </summary>
        private System.Collections.Generic.List<Xwt.Widget> _detailWidgets = new System.Collections.Generic.List<Xwt.Widget>();
        private Xwt.Label _idLabel;
        private __xxx__xxxxxx___x_______ _expandButton = new __xxx__xxxxxx___x_______( Decode( "MHBlG]*$\u007F\u001C:\u0015\u0006\0\u0014ò§ÙúÿÂÉÀ\u0094\u0083½»¢²\u008A\u0098Ü¸sz`aYK\\\\\u00170))", "" ), Xwt.ButtonStyle.AlwaysBorderless, true );

        /// <summary>
        /// Whether the details block is shown; read from and written back to a static setting so
        /// the choice carries over to the next dialog.
        /// </summary>
        private bool _expanded;

        /// <summary>
        /// BuildLayout derives Width as nameWidth + WidthPadding clamped to
        /// MinimumWidth..MaximumWidth: a name 300 wide gives 465, raised to 535; 450 gives 615; 600
        /// gives 765, capped at 700.
        /// </summary>
        private const double WidthPadding = 165d;
        /// <summary>
        /// Name width above which the constructor scales the font down; it equals MinimumWidth.
        /// </summary>
        private double _maxNameWidth = 535d;
        /// <summary>
        /// Width of the type and tag buttons, 170 when the ClientInfo flag is set and 155
        /// otherwise; UpdateTagsButton also uses it as the limit beyond which the tag list is
        /// replaced by a count.
        /// </summary>
        private static readonly double ButtonWidth = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ? 170 : 155;
        private const double MinimumWidth = 535d;
        private const double MaximumWidth = 700d;

        /// <summary>
        /// Added to the computed point in _xxxxxxxxx_xxx______xxx to place the dialog relative to a
        /// node; the values depend on the same ClientInfo flag.
        /// </summary>
        private static readonly int
            OffsetX = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ? -85 : -89,
            OffsetY = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ? -16 : -15;

        /// <summary>
        /// Fixed part of the dialog height; see UpdateHeight.
        /// </summary>
        private static readonly double BaseHeight = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ? 76 : 72;

        /// <summary>
        /// UpdateHeight sums _nameHeight + _labelHeight + ExtraHeight + BaseHeight and adds
        /// DetailsHeight when details are shown: entry heights 30 and 20 with a BaseHeight of 72
        /// give 140, or 188 when expanded.
        /// </summary>
        private const int ExtraHeight = 18;
        private const int DetailsHeight = 48;

        /// <summary>
        /// Heights reported by the entries' size events wired in BuildLayout; they start at zero,
        /// so the first UpdateHeight uses only the fixed parts.
        /// </summary>
        private double _nameHeight;
        private double _labelHeight;

        /// <summary>
        /// Side of the square icon view and width of the kind badge; loaded images are boxed to at
        /// most this size.
        /// </summary>
        private const double IconSize = 67d;
        /// <summary>
        /// Side of the icon buttons and height of the kind badge.
        /// </summary>
        private const double ButtonSize = 24d;
        private const double EdgeOffset = -8d;
        private const double EdgeInset = 6d;
        private _____x__x_xx_xxx_x___xxx _colorPicker;
        /// <summary>
        /// Text shown on the type button when no type is set and on the tags button when no tags
        /// exist; both are resolved through GetText once per instance.
        /// </summary>
        private string _noTypeText = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "t^_)#4t5\0\0\u0003\u001AìÿÂëÏ×ËÇÈª¯¢ö\u008B\u009F\u009D\u0091", "þï»\u0085eO&\u0099Ç\u000CRR" ), 0, false );
        private string _noTagsText = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "æÁÍÎðç", "" ), 0, false );
        /// <summary>
        /// Last name, display name and label that Refresh wrote into the entries, with null stored
        /// as an empty string. Refresh overwrites an entry only while its text still equals this
        /// value, and SaveChanges treats any difference as a user edit to commit.
        /// </summary>
        private string _originalName = "";
        private string _originalDisplayName = "";
        private string _originalLabel = "";
        /// <summary>
        /// Icon buttons built by CreateIconButton during field initialization, before the
        /// constructor body runs; their click handlers are attached in HookEvents.
        /// </summary>
        private _xxxxxx_x___xx_x___x_xx_ _privacyButton = CreateIconButton( Decode( "ÞùýÝÔÌÝÕì\u008Dµ¤µ\u0091\u0083\u0083ÔKdqp{V\u0002qO5< 8.J%\u001D\rÐõçãý×Ï\u009FÈÑ¡", "¹Rò\u008BÝ½\u0096ãö" ), Decode( "[OLXT%g\u0004?1\u0010\u000B\u001B\u000EÑúàæøÖßÛÜ³é\u009E\u00A0¾\u008F\u0083\u0092", "" ) );
        private _xxxxxx_x___xx_x___x_xx_ _moreButton = CreateIconButton( Decode( "D\u007F{g^RS/f\u000B3.\u000F\u001F\u001D\t®ÎãôûÆÙ\u009FúÊ²¹»µ\u0091Ç¸\u009E\u008Drbfb\u000CY^P", "" ), Decode( "", "" ) );
        private _xxxxxx_x___xx_x___x_xx_ _labelButton = CreateIconButton( Decode( "", "" ), Decode( ")\u001D\u001Aîæ÷¹ÊÍÃÆÝ©¼\u009F¤²\u0094\u008E\u0080\u008Dhm|8NSBFZ(\t/89\"\u0004\u00154\u001Eäèø", "" ) );
        /// <summary>
        /// Twice the horizontal distance between two points of the node passed to
        /// _xxxxxxxxx_xxx______xxx.
        /// </summary>
        private double _anchorWidth;

        /// <summary>
        /// Current thought snapshot; the returned object changes after each brain change for this
        /// id.
        /// </summary>
        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx _____xx_xxxx___x__x___x
        {
            get
            {
                return _thought;
            }
        }

        /// <summary>
        /// Externally set flag; while true, _x_xx___x_xxx____xxxx__ returns false.
        /// </summary>
        public bool __xxxxx___x_xxx__x_x { get; set; }

        /// <summary>
        /// True only when both the name and the label, after the helper transform and trimming, are
        /// non-empty.
        /// </summary>
        public bool __x__xx_x__x__x___xxxx__
        {
            get
            {
                string name = _nameEntry._xxxx_xx__xx_xx______xxx;
                string label = _labelEntry._xxxx_xx__xx_xx______xxx;
                return WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x__xx_xxxxxx_xxx__x__xx( name ).Trim().Length > 0 && WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x__xx_xxxxxx_xxx__x__xx( label ).Trim().Length > 0;
            }
        }

        /// <summary>
        /// Passes through the name entry's flag; the next property does the same for the label
        /// entry.
        /// </summary>
        public bool _x_xx_x__xx__x_x__xxx_x
        {
            get
            {
                return _nameEntry.__x___x__x_xxxxxx_xx_x_;
            }
        }

        public bool _xx__x___x_xx______x____
        {
            get
            {
                return _labelEntry.__x___x__x_xxxxxx_xx_x_;
            }
        }

        /// <summary>
        /// Whether the name entry's inner text view has a selection; the next property checks the
        /// label entry.
        /// </summary>
        public bool _xx__xxxxxx___xxxx_xx_x_
        {
            get
            {
                return _nameEntry.______xxx______x___xx_xx.____x_x______xxx____x_xx.HasSelection;
            }
        }

        public bool _x_____xx__xx__x__x_x_xx
        {
            get
            {
                return _labelEntry.______xxx______x___xx_xx.____x_x______xxx____x_xx.HasSelection;
            }
        }

        /// <summary>
        /// Order matters here: the thought and its type are loaded before colors and font are set
        /// up, BuildLayout creates the widgets before HookEvents attaches handlers to them, and
        /// Refresh runs last so it can fill those widgets. isActive only affects the font scale.
        /// </summary>
        public ____x_x__x_xxxxxx______(
            Widget            parent,
            WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__  brain,
            Guid              thoughtId,
            bool              isActive ) : base( parent )
        {
            _brain = brain;
            // Loads the snapshot by id; every later write goes through _brain using this same id.
            _thought = brain._xx_xxxx_xx__x__x_xx_xx_( thoughtId ).Thought;
            // Restores the expanded state kept in a static setting; OnDisposed stores it back.
            _expanded = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxx_x_x__xx_xxxx__x____;

            var settings = brain._x_x____xxxx__xx__xxx_x.__x__xxxx_x_____xx__;
            // Each of the two callbacks below updates the name entry at once, then writes the
            // picked color to the brain, passing true as the last argument for text and false for
            // background.
            _colorPicker = new _____x__x_xx_xxx_x___xxx();
            _colorPicker._x__xx____xx_xx_x_xxx_x_ = true;
            _colorPicker._xxx_x_xx__xx__xx__xx__x = color =>
            {
                Log._xxxxx_xxxx___x__xxx__( WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_( DecodeText( "'&@Z`E6B&<>1aepoumim\u007Fur\u0080\u0086\u0085\u007F\u008A\u0086", "¿Ô£·j\u0004\u0098W\u000C" ), new object[]
                {
                    color
                } ), 114 );
                UpdateTextColor();
                brain._xxxx_xxxx___xx__x___x__( ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id, color, true );
            };
            _colorPicker._x___x__xxx__x_x_xxx__x = color =>
            {
                Log._xxxxx_xxxx___x__xxx__( WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_( DecodeText( "GV[^=%&`a", "î\u001BfùiPò×¡" ), new object[]
                {
                    color
                } ), 119 );
                UpdateBackgroundColor();
                brain._xxxx_xxxx___xx__x___x__( ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id, color, false );
            };
            // When the thought has a type, the type thought is loaded and added to the type cache,
            // so later lookups through GetThoughtType can find it.
            WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.___x___xxxx____x_xx___x typeCache = brain.__xxxxx_x_xx__x__xx_xx();
            WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx thoughtType = null;
            if ( _thought.TypeId.HasValue )
            {
                thoughtType = brain._xx_xxxx_xx__x__x_xx_xx_( _thought.TypeId.Value ).Thought;
                ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._x_xxxx___x_xxx_xx__xx_<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>) typeCache).__x_xxx_x_____xx____xx_( thoughtType );
            }

            // Default colors come from the brain's settings, and a type's own colors replace them
            // when the type sets them; these are the last fallbacks in UpdateTextColor and
            // UpdateBackgroundColor.
            _colorPicker._xx______x_xxxx___x_x__ = settings.__x_xxxx___xx__xxxxx____.__xx_x__x__xxx_xx_x__xx;
            if ( thoughtType != null && thoughtType._xx_x__x_____x__x_.HasValue )
            {
                _colorPicker._xx______x_xxxx___x_x__ = thoughtType._xx_x__x_____x__x_.Value;
            }

            _colorPicker._x_____xx__xxx_x_xxx__x_ = settings.__x_xxxx___xx__xxxxx____.__xxx_xx_x__xx_xxxxxx_;
            if ( thoughtType != null && thoughtType.__xx_x____x__x_x____xxxx.HasValue )
            {
                _colorPicker._x_____xx__xxx_x_xxx__x_ = thoughtType.__xx_x____x__x_x____xxxx.Value;
            }

            _fontName = settings.____xxxx_x__xxxxx__xxx__;
            // Multiplies the base size by 1.2 only when this thought's id equals the compared id
            // and isActive is true; the & evaluates both sides but gives the same result as &&. A
            // base of 15 becomes 18.
            _fontSize = ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._xxx___x__x_x__x_xx__x_x * ( ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id == ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_.__xxx_xx__x__xxxxxx_xxxx & isActive ? 1.2f : 1f );
            // Measures the name at the chosen size to decide whether the font must shrink.
            double nameWidth = MeasureTextWidth( _fontName, _fontSize, _thought.Name );
            // Scales the font so the name would fit _maxNameWidth, but not below MinFontSize: a
            // name 700 wide at size 20 gives ratio 535/700 and a size of about 15.3, while a name
            // 1400 wide gives 7.6, raised to 12.
            if ( nameWidth > _maxNameWidth )
            {
                double ratio = _maxNameWidth / nameWidth;
                _fontSize = ( float ) System.Math.Max( _fontSize * ratio, MinFontSize );
            }

            // BuildLayout receives the width measured before any shrinking, truncated to int, so a
            // long name still drives the dialog to MaximumWidth.
            BuildLayout( ( int ) nameWidth );
            HookEvents();
            Refresh();

            // A Type thought whose display name already equals its label starts in follow mode.
            if ( _thought.Kind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type && _thought.___x__xx____xxxxx_xxxx == _thought.Label )
            {
                _labelFollowsName = true;
            }
            // Published only after the widgets are built and filled.
            _xx______xxx_x_x_x__x_xx = this;
        }

        /// <summary>
        /// Lays out the text in a TextLayout with the named font at the given size and returns the
        /// natural width of the layout.
        /// </summary>
        private double MeasureTextWidth( string fontName, double size, string text )
        {
            Xwt.Drawing.Font font = Xwt.Drawing.Font.FromName( _fontName ).WithSize( size );
            return new TextLayout { Font = font, Text = text }.GetSize().Width;
        }

        /// <summary>
        /// True only when the picker's flag is set, __x_xx_xx_xx____xxx_ is null, no tracked menu
        /// is open and __xxxxx___x_xxx__x_x is false; any one of these makes it false.
        /// </summary>
        public override bool _x_xx___x_xxx____xxxx__
        {
            get
            {
                return _colorPicker.___xxxxxx___x__x___xx_ && __x_xx_xx_xx____xxx_ == null && !_menuOpen && !__xxxxx___x_xxx__x_x;
            }
        }

        /// <summary>
        /// Moves text between the entries: the label entry receives the helper's result for the
        /// name, and the name entry becomes the name with every occurrence of that result removed,
        /// followed by the old label. If the helper yields an empty string, rest stays empty, so
        /// the name entry ends up holding only the old label and the label entry becomes empty.
        /// </summary>
        public void _xxxx_xxx_xx_x____x_x___()
        {
            string name = _nameEntry._xxxx_xx__xx_xx______xxx;
            string label = _labelEntry._xxxx_xx__xx_xx______xxx;
            string extracted = WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x__xx_xxxxxx_xxx__x__xx( name );
            string rest = "";
            if ( extracted.Length > 0 )
            {
                rest = name.Replace( extracted, "" );
            }

            _nameEntry._xxxx_xx__xx_xx______xxx = rest + label;
            _labelEntry._xxxx_xx__xx_xx______xxx = extracted;
        }

        /// <summary>
        /// Attaches all widget and brain handlers; it runs after BuildLayout, which creates the
        /// widgets referenced here.
        /// </summary>
        private void HookEvents()
        {
            HookTagsButton();
            HookTypeButton();
            // The privacy, more and label buttons each resolve a command object by type through
            // the same generic helper and run it with the same argument object; only the privacy
            // handler then redraws its own button.
            _privacyButton._xx__x_xx__xx___xx_x___x += new System.EventHandler<System.EventArgs>( ( object sender, System.EventArgs e ) =>
            {
                ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._xx___x__xx_x__xxxx_xx__>()._x_xx_x_xxx__xxx__xxxx_x( new __xx____x__xx___x______x( __xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx ) );
                UpdatePrivacyButton();
            } );
            _moreButton._xx__x_xx__xx___xx_x___x += new System.EventHandler<System.EventArgs>( ( object sender, System.EventArgs e ) =>
            {
                ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._xxxx__xx_x_xxx_xx___xxx>()._x_xx_x_xxx__xxx__xxxx_x( new __xx____x__xx___x______x( __xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx ) );
            } );
            _labelButton._xx__x_xx__xx___xx_x___x += new System.EventHandler<System.EventArgs>( ( object sender, System.EventArgs e ) =>
            {
                ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.__x__x_xx__xxxxxxxxx_>()._x_xx_x_xxx__xxx__xxxx_x( new __xx____x__xx___x______x( __xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx ) );
            } );
            // After each key release, follow mode rewrites the label from the name; outside follow
            // mode, a Type thought re-enters it as soon as the helper's result for the name equals
            // the label.
            _nameEntry.KeyReleased += ( object sender, Xwt.KeyEventArgs e ) =>
            {
                if ( _labelFollowsName )
                {
                    _labelEntry._xxxx_xx__xx_xx______xxx = WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x__xx_xxxxxx_xxx__x__xx( _nameEntry._xxxx_xx__xx_xx______xxx );
                }
                else if ( _thought.Kind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type && WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x__xx_xxxxxx_xxx__x__xx( _nameEntry._xxxx_xx__xx_xx______xxx ) == _labelEntry._xxxx_xx__xx_xx______xxx )
                {
                    _labelFollowsName = true;
                }
            };
            _nameEntry._xxxx_x_____x_xxx____xx_( 1024 );
            // Enter in either entry disposes the dialog, which fires OnDisposed and therefore
            // SaveChanges; this is the normal commit path.
            _nameEntry.KeyPressed += ( object sender, Xwt.KeyEventArgs e ) =>
            {
                if ( e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter )
                {
                    Dispose();
                }
            };
            _labelEntry.KeyPressed += ( object sender, Xwt.KeyEventArgs e ) =>
            {
                if ( e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter )
                {
                    Dispose();
                }

                // For a Type thought, follow mode is recomputed on each key press in the label: it
                // stays on only while the label equals the helper's result for the name, so typing
                // a different label detaches it.
                if ( _thought.Kind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type )
                {
                    if ( _labelEntry._xxxx_xx__xx_xx______xxx == WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x__xx_xxxxxx_xxx__x__xx( _nameEntry._xxxx_xx__xx_xx______xxx ) )
                    {
                        _labelFollowsName = true;
                    }
                    else
                    {
                        _labelFollowsName = false;
                    }
                }
            };
            _labelEntry._xxxx_x_____x_xxx____xx_( 1024 );
            // Opens the settings menu anchored to the button; only when the ClientInfo flag is
            // true are the button flag and _menuOpen set, and a Closed handler clears both.
            _settingsButton._xx__x_xx__xx___xx_x___x += new System.EventHandler<System.EventArgs>( ( object sender, System.EventArgs e ) =>
            {
                _settingsMenu = ___x_x__x_x_xxxx___x_xx_.___x___x_xx_x__x__x____( _settingsButton );
                if ( WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x )
                {
                    _settingsButton.__xx___x_x____x__xxxx___ = true;
                    _menuOpen = true;
                    _settingsMenu.Closed += new System.EventHandler( ( object menuSender, System.EventArgs menuArgs ) =>
                    {
                        _settingsButton.__xx___x_x____x__xxxx___ = false;
                        _menuOpen = false;
                    } );
                }
            } );

            // Both the press and the release of a mouse button on the icon run OnIconButton.
            _iconView.ButtonPressed += OnIconButton;
            _iconView.ButtonReleased += OnIconButton;
            // Releasing a button on the id label opens a menu anchored to it, tracked through
            // _menuOpen like the other menus.
            _idLabel.ButtonReleased += ( object sender, Xwt.ButtonEventArgs e ) =>
            {
                _idMenu = ___x_x__x_x_xxxx___x_xx_.______x_x_xxxxxx__x___x_( _idLabel );
                if ( WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x )
                {
                    _menuOpen = true;
                    _idMenu.Closed += new System.EventHandler( ( object menuSender, System.EventArgs menuArgs ) =>
                    {
                        _menuOpen = false;
                    } );
                }
            };
            // The dialog follows brain changes until Dispose(bool) removes this handler.
            _brain._x_x____xxxx__xx__xxx_x._xxxxx___xx___xxxxxxxx_ += new System.EventHandler<WelreLio._xxxxxx___xxx____xx_x__x.__xx___x_x_xx_x__xx_>( OnBrainChanged );
            // OnDisposed runs when the Disposed event fires and is where pending edits are saved.
            Disposed += OnDisposed;
        }

        /// <summary>
        /// Marks the event handled, then builds a fresh menu anchored to the icon view and keeps it
        /// in _iconMenu so OnDisposed can dispose it.
        /// </summary>
        private void OnIconButton( object sender, Xwt.ButtonEventArgs e )
        {
            e.Handled = true;
            _iconMenu = ___x_x__x_x_xxxx___x_xx_._x___x_xx__x_xxx__xxx_xx( _iconView );
            if ( WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x )
            {
                _menuOpen = true;
                _iconMenu.Closed += new System.EventHandler( ( object menuSender, System.EventArgs menuArgs ) =>
                {
                    _menuOpen = false;
                } );
            }
        }

        /// <summary>
        /// Only sets _skipSave; the dialog stays open, and the flag takes effect when disposal
        /// calls SaveChanges.
        /// </summary>
        public void Cancel()
        {
            _skipSave = true;
        }

        /// <summary>
        /// Copies the current snapshot into the widgets: it first pushes _thought into the cache of
        /// the brain reached through the static member, then fills entries, placeholders, icon,
        /// colors, buttons and sensitivity. It runs from the constructor and, on the UI thread,
        /// after each brain change for this thought.
        /// </summary>
        private void Refresh()
        {
            ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._x_xxxx___x_xxx_xx__xx_<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>) ( ( WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ ) ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x )._x_x____xxxx__xx__xxx_x.__xx_xx_____xx__xxxxxx__).__x_xxx_x_____xx____xx_( _thought );
            var thoughtType = GetThoughtType();

            // The name entry is overwritten only if the user has not changed it since the last
            // Refresh, so an outside change does not discard typing in progress; the display name
            // original is refreshed together with the name.
            if ( _originalName == _nameEntry._xxxx_xx__xx_xx______xxx )
            {
                _nameEntry._xxxx_xx__xx_xx______xxx = _thought.Name;
                _nameEntry._x___xx____x_____x__x_xx();
                _originalName = _thought.Name != null ? _thought.Name : "";
                _originalDisplayName = _thought.___x__xx____xxxxx_xxxx != null ? _thought.___x__xx____xxxxx_xxxx : "";
            }
            // Same rule for the label, tracked separately, so one entry may update while the other
            // keeps the user's text.
            if ( _originalLabel == _labelEntry._xxxx_xx__xx_xx______xxx )
            {
                _labelEntry._xxxx_xx__xx_xx______xxx = _thought.Label;
                _originalLabel = _thought.Label != null ? _thought.Label : "";
            }
            UpdateLabelButton();

            // Label placeholder: the type's display name when a type with a non-empty one exists,
            // otherwise a generic text, replaced by a different text for Tag thoughts.
            if ( thoughtType != null && !string.IsNullOrEmpty( thoughtType.___x__xx____xxxxx_xxxx ) )
            {
                _labelEntry._xxx_xx_xxx___x_x___x_x = thoughtType.___x__xx____xxxxx_xxxx;
            } else
            {
                _labelEntry._xxx_xx_xxx___x_x___x_x = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "\u000B?<\u0008\u0004\u0015WÔïáàûËÞáÊÐ¶¨¦¯\u008B\u008C\u0083Ù²goqw", "" ), 0, false );
                if ( _thought.Kind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Tag )
                {
                    _labelEntry._xxx_xx_xxx___x_x___x_x = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "x>jmm{sn©ëåãëÒÂØÝ\u008FÏÑáÏÖÛÇÏÛÙ±í®ÍÙãðå§îé¼ª¹Ä­¯¾°ÔØÈÎ\u009FnaÈÓö ë\r ì$í\u0001ð", "OÞ\u0090¸ißu\u0019" ), 0, false );
                }
            }

            // Loads the icon by source kind, File, Resource or Web, unless the first flag is set.
            // Any exception is logged with the source string and leaves image null, so the view
            // falls back to an empty framed box.
            Xwt.Drawing.Image image = null;
            if ( !_thought._x__xxx_xxx_x_xxxx___x_.__xx__xx_xx__xx_____xxx )
            {
                try
                {
                    if ( _thought._x__xxx_xxx_x_xxxx___x_.___x______xx__x_x___xx_x == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_xx_x_xxxxx__xx_x_x_x.File )
                    {
                        image = ___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_._x__xxxx_xxxxx_x_______( _thought._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_, -1, -1 );
                    }
                    else if ( _thought._x__xxx_xxx_x_xxxx___x_.___x______xx__x_x___xx_x == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_xx_x_xxxxx__xx_x_x_x.Resource )
                    {
                        image = ___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_._x____x_x__xxx_x_xx__x_x( _thought._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_ );
                    }
                    else if ( _thought._x__xxx_xxx_x_xxxx___x_.___x______xx__x_x___xx_x == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_xx_x_xxxxx__xx_x_x_x.Web )
                    {
                        image = ___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_.__x___xxx__xx__x_x__xxx( _thought._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_, default(System.Nullable<int> ));
                    }
                }
                catch ( System.Exception )
                {
                    Log.____xxxxx___xx__xx_x__x_( WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_( DecodeText( "6\u0002âíÿâôËÅ\u0092Î¨®¢°ü\u0097\u0098\u0088\u0091n`.as\u0003F^Y[f$9:\u0005\u000CPU\u0005µñ±", "ï¢\\\u0084¤/)-" ), new System.Object[]
                    {
                        _thought._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_
                    } ), 387 );
                }
            }
            // The image is boxed to the smaller of IconSize and its shorter side, so small images
            // are not enlarged: 40 by 100 gives 40, 200 by 150 gives 67. The frame is drawn unless
            // the second property equals None.
            if ( image != null )
            {
                _iconView.__x_xxx_x__x_x__xxx_x__x = image.WithBoxSize( System.Math.Min( IconSize, System.Math.Min( image.Width, image.Height ) ) );
                _iconView.WidthRequest = _iconView.HeightRequest = IconSize;
                _iconView.ShowBorder = _thought._x_x_x___xx_x____x___x_._x_xxxxxxxx___xx_xx_x_x_ != WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx__x_xx__x_xxxxxx_x_x_.None;
            } else
            {
                _iconView.__x_xxx_x__x_x__xxx_x__x = null;
                _iconView.ShowBorder = true;
            }
            // Own colors come from the thought and type colors are copied only when a type exists;
            // then the entry colors and the picker are redrawn.
            _colorPicker.__x_xxxx_x___xxx_xx__xxx = _thought.__x_____x___x__x;
            _colorPicker._____xx_xx___xx_xxx__xx = _thought._xxx___xx___x_x_xx__x___;
            if ( thoughtType != null )
            {
                _colorPicker._xx_x_x_xxx_xxx__xxx = thoughtType._xx_x__x_____x__x_;
                _colorPicker.__x___x_x__xxxxx_x____x = thoughtType.__xx_x____x__x_x____xxxx;
            }

            UpdateColors();
            _colorPicker.___xxxxx__xx__xxx_x();
            UpdateTagsButton();

            if ( thoughtType != null )
            {
                _typeButton.Label = thoughtType.___x__xx____xxxxx_xxxx;
            }
            else
            {
                _typeButton.Label = _noTypeText;
            }

            UpdatePrivacyButton();

            // IsEditable is read once here; the picker, icon and tag button follow it, and the
            // type button is also disabled for Tag thoughts.
            bool editable = IsEditable;
            _colorPicker.Sensitive = editable;
            _iconView.Sensitive = editable;
            _tagsButton.Sensitive = editable;
            _typeButton.Sensitive = editable && _thought.Kind != WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Tag;
            _kindImage.Kind = _thought.Kind;
        }

        /// <summary>
        /// Asks the brain on every read whether this thought is editable for the Active value;
        /// BuildLayout also uses it to create the entries read-only.
        /// </summary>
        private bool IsEditable
        {
            get
            {
                return _brain._____xx_x___x________x( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x.Active, ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id );
            }
        }

        /// <summary>
        /// The label button is usable only when the label, after the helper transform and trimming,
        /// is non-empty; it is re-evaluated on every text change of the label entry.
        /// </summary>
        private void UpdateLabelButton()
        {
            _labelButton.Sensitive = WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x__xx_xxxxxx_xxx__x__xx( _labelEntry._xxxx_xx__xx_xx______xxx ).Trim().Length > 0;
        }

        /// <summary>
        /// ACType 1 selects the first icon and tooltip; any other value selects the second pair.
        /// </summary>
        private void UpdatePrivacyButton()
        {
            if ( _thought.ACType == 1 )
            {
                _privacyButton._x____xx_xxx_x__xxx_x_xx = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__( DecodeText( "ÁôÆèÃÙÖ¨ã\u0090¾\u0091\u0082\u0084\u0098\u008E(DyzELC\u0019|08'5\u000F\u001BA&\u000FíýóíÅ\u0089ÞÛÛ", "o!\u0087}xÇ ¬ð\u001C" ), true );
                _privacyButton.TooltipText = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "AN<<)c?\n?#\u007F\u0000a\u0013\n(hj", "Téû6)" ), 0, false );
            } else
            {
                _privacyButton._x____xx_xxx_x__xxx_x_xx = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__( DecodeText( "X{\u007FcZN_Sj\u000F7*\u000B\u0013\u0001\u0005RÊçðÿúÕ\u0083öÎ¶½¿¹\u00ADË¢\u009C\u008ER{ya\u007FQI\u001DJ//", "1\u0018QqM\u0090ÂÐ9»\u0096Î\u000B¤\u000EëÅ" ), true );
                _privacyButton.TooltipText = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "\u0006 1;1\u0002B'\u0012îýèþéôÙÝÉ¥µº¼¹\u0090Ä¡\u008Dbkgv", "|GÉ´d¼\np\u0018\u0080V\u00A0È\u0016" ), 0, false );
            }
        }

        /// <summary>
        /// A click is ignored while a type popup exists and reports its flag as set; otherwise a
        /// new popup opens.
        /// </summary>
        private void HookTypeButton()
        {
            _typeButton.Clicked += new System.EventHandler( ( object sender, System.EventArgs e ) =>
            {
                if ( _typePopup != null && _typePopup._xx___xxx_____x_xxx_xx_ )
                {
                    return;
                }
                __xxx____x_xxxx__x_x_x_x();
            } );
        }

        /// <summary>
        /// ClosePopups runs first so no tag or type popup stays open beside the new one. The popup
        /// starts at the current type id, and its choice reaches OnTypeChosen only when the event
        /// reports a count above zero.
        /// </summary>
        public void __xxx____x_xxxx__x_x_x_x()
        {
            ClosePopups();

            Xwt.Rectangle bounds = __xx__x___xxxx__xxx_x_xx._xx_x______xx_xxxx_x_x_( _typeButton );
            // Bounds come from the helper for the button's position, with the width forced to 300.
            bounds.Width = 300;

            _typePopup = new _x__xx_xx____x_x_xxx_x__( Content, bounds, _typeButton.ParentWindow, _brain, _thought.TypeId, true, true, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "÷Ó\u00A0¤\u00A0±ó°\u0083\u009D\u008Cf`{FoK[WK4.+&r\"\u0019\u0002\u0011\u0018èÙíëÇ", "ÆA\u0005¦Ø|ÜõïM" ), 0, false ) );

            _typePopup.__x_x_x___xxxx_xxxxx__ = () =>
            {
                _typePopup.Dispose();
            };
            _typePopup.__x_xxx__x_xx__x_xx_x_xx += ( object popupSender, _xx__x__xxxxx__xx___xx_x args ) =>
            {
                if ( args._x__xx__x__xx__xxx_x___ > 0 )
                {
                    OnTypeChosen( _typePopup, args.___x___xxx_x____x_x_x_ );
                }
            };
        }

        /// <summary>
        /// Stores the new type id on the snapshot first, then writes it to the brain. With a value,
        /// the type is found in the brain's type cache with Single, which throws unless exactly one
        /// cached type has that id, and its colors become the picker's type colors. With null, the
        /// type is removed in the brain, the button shows the no-type text and both type colors are
        /// cleared; the two locals refer to the same picker. ApplyTypeColors then redraws in both
        /// cases.
        /// </summary>
        private void SetType( System.Nullable<System.Guid> typeId )
        {
            _thought.TypeId = typeId;
            if ( typeId.HasValue )
            {
                _brain._xxx_xxxxx_xx_x___xxx_x( ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id, typeId.Value );
                var thoughtType = ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._x_xxxx___x_xxx_xx__xx_<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>) _brain.__xxxxx_x_xx__x__xx_xx())._x__x_x_xxx_xxx____xx___().Single( candidate => ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) candidate ).Id == typeId.Value );
                _colorPicker._xx_x_x_xxx_xxx__xxx = thoughtType._xx_x__x_____x__x_;
                _colorPicker.__x___x_x__xxxxx_x____x = thoughtType.__xx_x____x__x_x____xxxx;
            }
            else
            {
                _typeButton.Label = _noTypeText;

                _brain._xx___x___x_xx_x_xxxx( ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id );
                _____x__x_xx_xxx_x___xxx textPicker = _colorPicker;
                textPicker._xx_x_x_xxx_xxx__xxx = null;
                _____x__x_xx_xxx_x___xxx backgroundPicker = _colorPicker;
                backgroundPicker.__x___x_x__xxxxx_x____x = null;
            }
            ApplyTypeColors();
        }

        /// <summary>
        /// Handles a type popup choice by state: a selected item sets its type, or clears it when
        /// the item's flag is true; the second state creates a new type from the popup's search
        /// text; the third clears the type. The popup is disposed afterwards, except when the
        /// search text is blank, where it stays open and shows a message.
        /// </summary>
        private void OnTypeChosen( ____x_xx_x_x_x_____xxxx popup, ListItemBase choice )
        {
            var disposePopup = true;
            if ( choice._xx_xx_xxxx_xxxx_x_xx___ == ___xxx_x_x___x_x_____.Selected )
            {
                if ( !choice._x_xx___xxx_xxxxx_x_x_x )
                {
                    SetType( new System.Nullable<System.Guid>( choice.___x_xxx_x_x_x__x_x__x_x.Id ) );
                } else
                {
                    SetType( default(System.Nullable< System.Guid> ));
                }
            } else if ( choice._xx_xx_xxxx_xxxx_x_xx___ == ___xxx_x_x___x_x_____.__x__xxx____xxxx_ )
            {
                // Blank or whitespace-only text creates nothing.
                if ( popup.____xxxxx_x_x_xx_x_xx_.Trim().Length == 0 )
                {
                    disposePopup = false;
                    popup._xxx_x_x__xx_xxxxx___xx_( WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "\u0085ª¥®\u0085\u008C\u0097×Df{soeeST%", "\u0096\u008A9n5«" ), 0, false ), true );
                } else
                {
                    // Creation goes through a helper with this thought's id and the typed text;
                    // only a successful response sets the new type, and a failure is logged with
                    // the text while the popup still closes.
                    WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx_x_xx_x__xxxxx____ created = __xxx_xxxxxxxx____x_xxx.__xxx___x____x__x_x( _brain, ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)_thought).Id, popup.____xxxxx_x_x_xx_x_xx_ );
                    if ( ((WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx_x_xx_x__xxxxx____>) created).Succeeded() )
                    {
                        SetType( new System.Nullable<System.Guid>( created.Id ) );
                    } else
                    {
                        Log.__xx__x_xxxxx_x_xxx__x_( WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_( DecodeText( "²\u009Ajft|?RB\u0014X0,1#;E\u0018\u001B\u0015ôïçâ½ÐÒÂÜà¼þ¨", "" ), new System.Object[]
                        {
                            popup.____xxxxx_x_x_xx_x_xx_
                        } ), 512 );
                    }
                }
            } else if ( choice._xx_xx_xxxx_xxxx_x_xx___ == ___xxx_x_x___x_x_____.___x_x_x_xx_xxx_x_xxxxx )
            {
                SetType( default(System.Nullable< System.Guid>));
            }
            if ( disposePopup && popup != null )
            {
                popup.Dispose();
            }
        }

        /// <summary>
        /// Pushes the snapshot into the static brain's cache, copies two of the thought's color
        /// values into the picker's own color slots, redraws the picker and updates the entry
        /// colors.
        /// </summary>
        private void ApplyTypeColors()
        {
            ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._x_xxxx___x_xxx_xx__xx_<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>) ( ( WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ ) ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x )._x_x____xxxx__xx__xxx_x.__xx_xx_____xx__xxxxxx__).__x_xxx_x_____xx____xx_( _thought );
            _colorPicker.__x_xxxx_x___xxx_xx__xxx = _thought._xx_x__x_____x__x_;
            _colorPicker._____xx_xx___xx_xxx__xx = _thought.__xx_x____x__x_x____xxxx;
            _colorPicker.___xxxxx__xx__xxx_x();
            UpdateColors();
        }

        /// <summary>
        /// Same guard as the type button: a click does nothing while an existing tag popup reports
        /// its flag.
        /// </summary>
        private void HookTagsButton()
        {
            _tagsButton.Clicked += new System.EventHandler( ( object sender, System.EventArgs e ) =>
            {
                if ( _tagsPopup != null && _tagsPopup._xx___xxx_____x_xxx_xx_ )
                {
                    return;
                }
                __x_____xxx_x_xx_xx_xx_x();
            } );
        }

        /// <summary>
        /// Opens the tag popup with the ids of the thought's current tags, after closing any open
        /// popup; the width is forced to 300 as for the type popup.
        /// </summary>
        public void __x_____xxx_x_xx_xx_xx_x()
        {
            ClosePopups();

            Xwt.Rectangle bounds = __xx__x___xxxx__xxx_x_xx._xx_x______xx_xxxx_x_x_( _tagsButton );
            bounds.Width = 300;

            _tagsPopup = new _xx_xx_xxx_x__x__x_x___( Content, bounds, _tagsButton.ParentWindow, _brain, GetTagIds(), true, true, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "x*+=78H9\u001C\u0014÷îøãÎ×ÃÃß³¼¦³®Êª\u0081\u008AhoaB|CX", "@mÚ³\u0086yöÆ;o" ), 0, false ) );

            _tagsPopup.__x_x_x___xxxx_xxxxx__ = () =>
            {
                _tagsPopup.Dispose();
            };
            _tagsPopup.__x_xxx__x_xx__x_xx_x_xx += ( object popupSender, _xx__x__xxxxx__xx___xx_x args ) =>
            {
                if ( args._x__xx__x__xx__xxx_x___ > 0 )
                {
                    OnTagChosen( _tagsPopup, args.___x___xxx_x____x_x_x_ );
                }
            };
        }

        /// <summary>
        /// Hides and disposes each popup not yet disposed, and clears both fields in every case, so
        /// a popup disposed elsewhere is simply dropped.
        /// </summary>
        private void ClosePopups()
        {
            if ( _tagsPopup != null )
            {
                if ( !_tagsPopup.IsDisposed )
                {
                    _tagsPopup.Hide();
                    _tagsPopup.Dispose();
                }
                _tagsPopup = null;
            }
            if ( _typePopup != null )
            {
                if ( !_typePopup.IsDisposed )
                {
                    _typePopup.Hide();
                    _typePopup.Dispose();
                }
                _typePopup = null;
            }
        }

        /// <summary>
        /// A selected item toggles one tag: when the item's flag is true one brain call is made
        /// with the tag id, otherwise the other, and the popup stays open so several tags can be
        /// toggled. The second state creates a tag from the search text, then disposes the popup
        /// and opens a new one so the list includes the new tag.
        /// </summary>
        private void OnTagChosen( ____x_xx_x_x_x_____xxxx popup, ListItemBase choice )
        {
            if ( choice._xx_xx_xxxx_xxxx_x_xx___ == ___xxx_x_x___x_x_____.Selected && choice.___x_xxx_x_x_x__x_x__x_x != null )
            {
                if ( choice._x_xx___xxx_xxxxx_x_x_x )
                {
                    _brain.__xx_x__xx_x__x_xxx_xxxx( ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id, choice.___x_xxx_x_x_x__x_x__x_x.Id );
                } else
                {
                    _brain.__xxx_x__xxxx__x_xxx_x( ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id, choice.___x_xxx_x_x_x__x_x__x_x.Id );
                }
            } else if ( choice._xx_xx_xxxx_xxxx_x_xx___ == ___xxx_x_x___x_x_____.__x__xxx____xxxx_ )
            {
                // Blank text only shows a message in the popup.
                if ( popup.____xxxxx_x_x_xx_x_xx_.Trim().Length == 0 )
                {
                    popup._xxx_x_x__xx_xxxxx___xx_( WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "# #5+\u0002C__kmi]ß¦å÷î\u008FÁÀÚÜŵµ\u008A·°ÀºÂ¬\u0094´·¸ð¿Ý×ØÒÇ£\u009Bµúòú", "&X\u0083Ð\u00835w\nÓ" ), 0, false ), true );
                } else
                {
                    // The creation callback is empty; the popup is reopened at once instead of
                    // waiting for it.
                    __xxx_xxxxxxxx____x_xxx._xxx___xx___x_x___xxx___( _brain, ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)_thought).Id, popup.____xxxxx_x_x_xx_x_xx_, new System.Action<System.Guid>( createdId =>
                    {
                    } ) );
                    ((System.ComponentModel.Component) popup).Dispose();
                    __x_____xxx_x_xx_xx_xx_x();
                }
            }
        }

        /// <summary>
        /// Releases any menus created, saves pending edits, stores the expanded state for the next
        /// dialog, clears the published instance and calls the static member's method with null.
        /// </summary>
        private void OnDisposed( object sender, System.EventArgs e )
        {
            if ( _iconMenu != null )
            {
                _iconMenu.Dispose();
            }

            if ( _settingsMenu != null )
            {
                _settingsMenu.Dispose();
            }

            if ( _idMenu != null )
            {
                _idMenu.Dispose();
            }

            SaveChanges();
            ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxx_x_x__xx_xxxx__x____ = _expanded;
            _xx______xxx_x_x_x__x_xx = null;
            if ( ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_ != null )
            {
                ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._xxxxxxxx_xx_xx__x__x___( ( WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___._xxxxx_xxx__x_xxxx_xx ) null );
            }
        }

        /// <summary>
        /// Reacts only to the first change whose id equals this thought's id. A change with its
        /// flag set disposes the dialog; otherwise the thought is reloaded, and a reloaded thought
        /// marked forgotten also disposes it unless the brain's flag is set. Disposal runs
        /// SaveChanges, here against the reloaded snapshot. Every other case queues Refresh on the
        /// UI thread through Application.Invoke.
        /// </summary>
        private void OnBrainChanged( object sender, WelreLio._xxxxxx___xxx____xx_x__x.__xx___x_x_xx_x__xx_ e )
        {
            var change = e.__x_xx__xxxx____xxxx__x.__xxxx___x__x_xxxx_xx.FirstOrDefault( candidate => candidate.__x___x__x_x__xx____xx == ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id );
            // Comparing with the default value detects that no change matched this thought.
            if ( !System.Collections.Generic.EqualityComparer<WelreLio._xxxxxx___xxx____xx_x__x._xxx_x_x__x__xx_______xx>.Default.Equals( change, default( WelreLio._xxxxxx___xxx____xx_x__x._xxx_x_x__x__xx_______xx ) ) )
            {
                if ( change._x_x_xx__x_xx__x__x_xx_x )
                {
                    Dispose();
                    return;
                }
                WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_x____x__xxxxx_xx___x_ result = _brain._xx_xxxx_xx__x__x_xx_xx_( ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id );
                _thought = result.Thought;
                if ( _thought.ForgottenDateTime.HasValue && !_brain._xxx____x_xx_x___xx__xx_ )
                {
                    Dispose();
                    return;
                }
                Application.Invoke( () =>
                {
                    Refresh();
                }, true );
            }
        }

        /// <summary>
        /// Items of first that are missing from second; the arguments are swapped before calling
        /// Difference.
        /// </summary>
        private static System.Collections.Generic.List<string> ReverseDifference( string first, string second )
        {
            return Difference( second, first );
        }

        /// <summary>
        /// Splits both strings at commas, trims each item and returns the non-empty candidate items
        /// absent from existing, in candidate order and keeping duplicates: existing "a, b" with
        /// candidates "b,c,,c" gives [c, c]. Matching is case-sensitive, since List.Contains uses
        /// default string equality.
        /// </summary>
        private static System.Collections.Generic.List<string> Difference( string existing, string candidates ) {
            var existingItems = existing.Split( ',' ).Select( item => item.Trim() ).ToList();
            var candidateItems = candidates.Split( ',' ).Select( item => item.Trim() ).ToList();
            var result = new System.Collections.Generic.List<string>();
            foreach ( var item in candidateItems )
            {
                if ( item.Length > 0 && !existingItems.Contains( item ) )
                {
                    result.Add( item );
                }
            }
            return result;
        }

        /// <summary>
        /// Commits the entries when the dialog is disposed, unless Cancel was called.
        /// </summary>
        private void SaveChanges()
        {
            if ( _skipSave )
            {
                return;
            }

            Guid thoughtId = ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id;
            // A blank name on an editable thought whose id differs from the id held in that brain
            // member removes the thought instead of saving: a thought not yet forgotten gets the
            // first call, any other gets the second, and in both cases nothing else is saved.
            if ( _nameEntry._xxxx_xx__xx_xx______xxx.Trim().Length == 0 && IsEditable && _brain._xxxxxx_x__xxxxxxxx_xxx_._xx_xx__xxx__xx__xxx_xx != thoughtId )
            {
                if ( !_thought.ForgottenDateTime.HasValue )
                {
                    _brain.___x_x_xxx__x____x_x( new System.Collections.Generic.List<System.Guid> { thoughtId } );
                    return;
                }
                _brain._x_x_xxxxx_xxx____x_xx__( new System.Collections.Generic.List<System.Guid> { thoughtId } );
                return;
            }

            // Renames only when the entry text differs from the last value Refresh wrote and is
            // not blank; the comparison uses the untrimmed text, while the trimmed text is passed
            // on.
            if ( _originalName != _nameEntry._xxxx_xx__xx_xx______xxx && _nameEntry._xxxx_xx__xx_xx______xxx.Trim().Length > 0 )
            {
                ____x___xx_xx_xx_x_( _brain, thoughtId, _thought.Kind, _nameEntry._xxxx_xx__xx_xx______xxx.Trim(), _originalName, _originalDisplayName );
            }

            // A changed label is saved unless the thought had no label and the new text is blank,
            // which keeps a null label from becoming an empty one; the return here is the last
            // step, so it skips only the label write.
            if ( _originalLabel != _labelEntry._xxxx_xx__xx_xx______xxx )
            {
                if ( _thought.Label == null && _labelEntry._xxxx_xx__xx_xx______xxx.Trim().Length == 0 )
                {
                    return;
                }
                Log._xxxxx_xxxx___x__xxx__( WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_( DecodeText( "d[1l'2\u000E\u001D\u0008\u001E\t¤çóûÅË\u008EÁÓùêªè¢", "|iÒ~Î" ), new object[]
                {
                    _labelEntry._xxxx_xx__xx_xx______xxx
                } ), 668 );
                _brain.___x___x__x_xx__xxxx_xxx( _labelEntry._xxxx_xx__xx_xx______xxx, thoughtId );
            }
        }

        /// <summary>
        /// Renames a thought and may offer to replace a word elsewhere. When the first static
        /// setting is on, the published dialog, if any, receives a Renamed notice with the old
        /// display name and the new name before the brain rename. When the second setting is on and
        /// the thought is Normal, the comma-separated items of the old display name are compared
        /// with those of the helper's result for the new name.
        /// </summary>
        public static void ____x___xx_xx_xx_x_( WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ brain, System.Guid thoughtId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_ kind, string newName, string oldName, string oldDisplayName )
        {
            System.Collections.Generic.List<string> removed;
            System.Collections.Generic.List<string> added;
            int occurrences;
            Log._xxxxx_xxxx___x__xxx__( WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_( DecodeText( "·\u008E\u0086Ùu``czL_\u0012W!*+u(\u000CPQ\u0003Oû", "" ), new object[]
            {
                newName
            } ), 674 );
            if ( ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxxx____x__x_x_xx_xx__ )
            {
                WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___._xxx_xxx__x___x________x?.___x_____xxxxx_x_x__xx_x( thoughtId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Renamed, oldDisplayName, newName );
            }
            brain._x_x_x_____xx___x_x_x_( newName, thoughtId );
            if ( ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx__xx__xxx_x_x_____xxx && kind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Normal )
            {
                added = Difference( oldDisplayName, WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x__xx_xxxxxx_xxx__x__xx( newName ) );
                removed = ReverseDifference( oldDisplayName, WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x__xx_xxxxxx_xxx__x__xx( newName ) );
                // Only a one-for-one swap goes on: old "a, b" against a result of "a, c" gives
                // added [c] and removed [b]; two or more changes on either side end the method.
                if ( added.Count == 1 && removed.Count == 1 )
                {
                    // Counts occurrences of the removed item for this thought; with none, no
                    // prompt is shown.
                    occurrences = brain.____xxxx_xxx_xx_x__x_x__( thoughtId, WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x__xx_xxxxxx_xxx__x__xx( removed[0] ) );
                    if ( occurrences > 0 )
                    {
                        // The prompt is scheduled through the helper with a 0 argument, and its
                        // callback always returns false. The callback shows a message with two
                        // choices, and when the answer equals the compared text, the removed item
                        // is replaced by the added one through the brain, both passed through the
                        // helper.
                        _xx__x_x__xx_x_____x_x_._x__x___x_xxx___x_xxx___( 0, new System.Func<bool>( () =>
                        {
                            if ( ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_______xx_x_x___x_(
                                    WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "\u00115\u0002\u0006\u001E\u001FQÒåûîÅÁÄçÌª¼¶¨\u0095\u0081\u008A\u0085ÓWi}{LM}SQ%?7=4\u000F\u0001\0\u001Bëþâ", "\u009A^|ßÈ\u0011" ), 0, false ),
                                    WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "lFWQ+,|\r\u0008\u0008\u001B\u0012\u0014÷Úã÷ïÃßÀÒ§ºþ\u0085»\u008B\u008D\u009E\u009FPl|vj@HgR.=(>)\u0017", "õÝ×|+Ð" ), 1, new string[] { removed[0], occurrences.ToString( DecodeText( ".W", "ò\"Yñ,È" ) ) } ),
                                    new string[]
                                    {
                                        WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "", "è@¯¾ãGy0E\u00A0" ), 0, false ),
                                        WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "ÐìÔÓÁÛ\u0092\u0080«¿»º\u008A", "" ), 0, false )
                                    } ) == WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( DecodeText( "", "" ), 0, false ) )
                            {
                                Log._xxxxx_xxxx___x__xxx__( WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_( DecodeText( "¦\u009Emk|}?]\u001DI\u001B0,<6*\0\u0008S\u000EéçúñõÐØ", "üc\u0096ýIÄÖÇqÂâ\u0005à<ÑÌHP²?" ), new object[]
                                {
                                    occurrences.ToString( DecodeText( "\u0017P", "åÎD`xÁ\u0003ÐÛvL\u0091\u0099Î" ) )
                                } ), 693 );
                                brain._xxxxx___x__xxxx_xx__x( thoughtId, WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x__xx_xxxxxx_xxx__x__xx( removed[0] ), WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x__xx_xxxxxx_xxx__x__xx( added[0] ) );
                            }
                            return false;
                        } ) );
                    }
                }
            }
        }

        /// <summary>
        /// Text color first, then background; both read the picker's current values.
        /// </summary>
        private void UpdateColors()
        {
            UpdateTextColor();
            UpdateBackgroundColor();
        }

        /// <summary>
        /// Picks the picker's own text color, else the type color, else the settings default, and
        /// sets it on the name entry. Under the ClientInfo flag, pure black gets a red component of
        /// 1/255 (0.0039…), so the color no longer equals Colors.Black.
        /// </summary>
        private void UpdateTextColor()
        {
            Xwt.Drawing.Color color;
            if ( _colorPicker.__x_xxxx_x___xxx_xx__xxx.HasValue )
            {
                color = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x( _colorPicker.__x_xxxx_x___xxx_xx__xxx.Value );
            }
            else if ( _colorPicker._xx_x_x_xxx_xxx__xxx.HasValue )
            {
                color = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x( _colorPicker._xx_x_x_xxx_xxx__xxx.Value );
            }
            else
            {
                color = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x( _colorPicker._xx______x_xxxx___x_x__ );
            }
            if ( color == Xwt.Drawing.Colors.Black && WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ )
            {
                color.Red = 0.00392156862745098;
            }
            _nameEntry.TextColor = color;
        }

        /// <summary>
        /// Same priority for the background: own color, then type color, then default; each branch
        /// returns after assigning.
        /// </summary>
        private void UpdateBackgroundColor()
        {
            if ( _colorPicker._____xx_xx___xx_xxx__xx.HasValue )
            {
                _nameEntry.BackgroundColor = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x( _colorPicker._____xx_xx___xx_xxx__xx.Value );
                return;
            }
            if ( _colorPicker.__x___x_x__xxxxx_x____x.HasValue )
            {
                _nameEntry.BackgroundColor = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x( _colorPicker.__x___x_x__xxxxx_x____x.Value );
                return;
            }
            _nameEntry.BackgroundColor = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x( _colorPicker._x_____xx__xxx_x_xxx__x_ );
        }

        /// <summary>
        /// Shows the tag names joined by a separator, or the no-tags text when there are none. If
        /// that label is wider than ButtonWidth, it is replaced by the tag count, a separator and
        /// the no-tags text, so a long list is summarized as a count.
        /// </summary>
        private void UpdateTagsButton()
        {
            System.Collections.Generic.List<string> tagNames = GetTagNames();
            string text = string.Join( DecodeText( "³\u0086", "" ), tagNames );
            if ( text == "" )
            {
                text = _noTagsText;
            }
            _tagsButton.Label = text;
            if ( _tagsButton.Surface.GetPreferredSize( false ).Width > ButtonWidth )
            {
                _tagsButton.Label = tagNames.Count.ToString() + DecodeText( "\u0090", "_Næ\u001CfÐ" ) + _noTagsText;
            }
        }

        /// <summary>
        /// Both tag helpers run the same brain query with this thought's id and the arguments false
        /// and true, querying again on each call; this one projects ids, the next one display
        /// names.
        /// </summary>
        private System.Collections.Generic.List<System.Guid> GetTagIds()
        {
            return _brain.___xx___xx_x_x__xxx__x( ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id, false, true ).Data._x___xx___xx__x_x__x___.Select( tag => ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) tag ).Id ).ToList();
        }

        private System.Collections.Generic.List<string> GetTagNames()
        {
            return _brain.___xx___xx_x_x__xxx__x( ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id, false, true ).Data._x___xx___xx__x_x__x___.Select( tag => tag.___x__xx____xxxxx_xxxx ).ToList();
        }

        /// <summary>
        /// Focuses the name entry only when it is sensitive.
        /// </summary>
        protected override void _x_xx__x__x_xxxxxx_xxx_x()
        {
            if ( _nameEntry.Sensitive )
            {
                _nameEntry.SetFocus();
            }
        }

        /// <summary>
        /// Constant -18 supplied to the base class.
        /// </summary>
        protected override double _x____x_xx__xx_x____xxx_
        {
            get
            {
                return -18;
            }
        }

        /// <summary>
        /// Places the dialog at the node: the screen point of the view plus the node's position
        /// plus OffsetX and OffsetY. With an origin of (100, 50), a node at (200, 300) and the flag
        /// off, the location is (211, 335).
        /// </summary>
        public void _xxxxxxxxx_xxx______xxx( __xxx_xxxx_x_x__x__x_x_x view, WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.____x____xxx__x_xx__ node )
        {
            Xwt.Point origin = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__xx__x____xxx__xxxx___( view._____xx_x_x__xxxx__xx___ );
            double x = origin.X + node.___xx__xxxxx____x__x_x.X + OffsetX;
            double y = origin.Y + node.___xx__xxxxx____x__x_x.Y + OffsetY;
            _anchorWidth = ( node.____xx_x_xxxxx____x___x.X - node.__xxx_____xx___x___xxxxx.X ) * 2;
            Location = new Xwt.Point( x, y );
        }

        /// <summary>
        /// Recomputes the height, swaps the expand button's icon, shows or hides the detail widgets
        /// and returns focus to the name entry; DetailsAvailable is always true, so the result
        /// depends only on _expanded.
        /// </summary>
        private void UpdateExpanded()
        {
            UpdateHeight();
            bool showDetails = _expanded && DetailsAvailable;
            _expandButton._x____xx_xxx_x__xxx_x_xx = showDetails ? _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__( Decode( "fQ%\u0005<45\rD5\u001D\u000Cíùûë\u008CàÝÖÙ\u00A0¿ý\u0098\u0094\u009C\u009B\u0099\u0093v\"RhSGXcMj;<>", "ëyJ\u0082|" ), true ) : _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__( Decode( "X{\u007FcZN_Sj\u000F7*\u000B\u0013\u0001\u0005RÊçðÿúÕ\u0083öÎ¶½¿¹\u00ADË\u00AD\u0081\u0088m~TxiK\u0002CT&", "M\u0003jQ" ), true );

            foreach ( Widget w in _detailWidgets )
            {
                w.Visible = showDetails;
            }

            _nameEntry.SetFocus();
        }

        /// <summary>
        /// Sets Height from the sum described at ExtraHeight; it runs again each time an entry
        /// reports a new height.
        /// </summary>
        private void UpdateHeight()
        {
            bool showDetails = _expanded && DetailsAvailable;
            double height = _nameHeight + _labelHeight + ExtraHeight + BaseHeight;
            if ( showDetails )
            {
                height += DetailsHeight;
            }
            Height = height;
        }

        /// <summary>
        /// Creates every widget and arranges them. Width and the first UpdateHeight are set before
        /// the table is filled, and the expand handler and the first UpdateExpanded come last,
        /// after the detail widgets are registered.
        /// </summary>
        private void BuildLayout( int nameWidth )
        {
            // The icon view accepts dropped text: drag-over always offers Copy, and a drop is
            // marked successful before any check, then forwarded with the thought id only when a
            // thought is loaded, the data is text, the command resolves and accepts the text, and
            // the ClientInfo flag is false.
            _iconView = new ____x_x__x_xxxxxx______.IconImageView( null, _xxx_xxxx__xx_xx___x.__x_x__x_xxxxx__xxxxx_x_._x______x_xx_xx__x_xx_x_ ) { WidthRequest = IconSize, HeightRequest = IconSize };
            ((Xwt.Widget) _iconView).SetDragDropTarget(new Xwt.TransferDataType[] { Xwt.TransferDataType.Text } );
            ((Xwt.Widget) _iconView).DragOver += new System.EventHandler<Xwt.DragOverEventArgs>( ( object sender, Xwt.DragOverEventArgs e ) =>
            {
                e.AllowedAction = Xwt.DragDropAction.Copy;
            } );
            ((Xwt.Widget) _iconView).DragDrop += new System.EventHandler<Xwt.DragEventArgs>( ( object sender, Xwt.DragEventArgs e ) =>
            {
                e.Success = true;
                var dropCommand = ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.__xxx_xxxx_xxxxxx_xx_>();
                if ( _thought != null && e.Data.HasType( Xwt.TransferDataType.Text ) && dropCommand != null && dropCommand._x___xxxx__xxx_xx_xxxx__( e.Data.Text ) && !WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x )
                {
                    dropCommand._x__x_xxxxxx_x_x__xx___( ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id, e.Data.Text );
                }
            } );

            _kindImage = new ____x_x__x_xxxxxx______.KindImage( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Normal );

            _kindView = new _xxx_xxxx__xx_xx___x( _kindImage, _xxx_xxxx__xx_xx___x.__x_x__x_xxxxx__xxxxx_x_._x______x_xx_xx__x_xx_x_ ) { MarginTop = 4, MarginBottom = 4 };
            _themedWidgets.Add( _kindView );

            // Both entries are created read-only when the thought is not editable at build time.
            _nameEntry = new WelreLio.____x_xxx__xxx___x_x_.___xxx_x___xx__x__x__x__._xxx_xxxxx_xx____x_x__xx( Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.DefaultPlaceholder, true, !IsEditable, true );

            // Raises the font to at least 14, above the constructor's floor of 12.
            _fontSize = ( float ) System.Math.Max( 14, _fontSize );
            Xwt.Drawing.Font nameFont = Xwt.Drawing.Font.FromName( _fontName ).WithSize( _fontSize );
            _nameEntry.Font = nameFont;
            // The entry's size event stores its height and re-runs UpdateHeight, so the dialog
            // resizes with the entry; the label entry below does the same.
            _nameEntry._xxxx__x_xxxx___x____xxx += new System.EventHandler<Ixlerio._xx__xxxx_xxxxx_xxx_____.___xxxxxxx_x__xx__x___>( ( object sender, Ixlerio._xx__xxxx_xxxxx_xxx_____.___xxxxxxx_x__xx__x___ e ) =>
            {
                _nameHeight = e.___x_xxx__x_xxxxx_x__xx_;
                UpdateHeight();
            } );

            _labelEntry = new WelreLio.____x_xxx__xxx___x_x_.___xxx_x___xx__x__x__x__._xxx_xxxxx_xx____x_x__xx( Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode.DefaultPlaceholder, true, !IsEditable, true );
            _labelEntry._x__x____x_xxxx__xx_x__x += new System.EventHandler<Ixlerio._x__xx__xx__x_x___xx_x_x.TextRangeChangeEventArgs>( ( object sender, Ixlerio._x__xx__xx__x_x___xx_x_x.TextRangeChangeEventArgs e ) =>
            {
                UpdateLabelButton();
            } );

            _labelEntry._xxxx__x_xxxx___x____xxx += new System.EventHandler<Ixlerio._xx__xxxx_xxxxx_xxx_____.___xxxxxxx_x__xx__x___>( ( object sender, Ixlerio._xx__xxxx_xxxxx_xxx_____.___xxxxxxx_x__xx__x___ e ) =>
            {
                _labelHeight = e.___x_xxx__x_xxxxx_x__xx_;
                UpdateHeight();
            } );

            // Whether the privacy button appears and whether it can be clicked are both asked of
            // the same command, with the same argument its click handler uses.
            _privacyButton.Visible = ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._xx___x__xx_x__xxxx_xx__>()._xxx_xx_x__x__x_x__xxxxx( new __xx____x__xx___x______x( __xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx ) );
            _privacyButton.Sensitive = ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._xx___x__xx_x__xxxx_xx__>().___xx___x_x__x__x_xxxx( new __xx____x__xx___x______x( __xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx ) );

            _privacyButton.HorizontalPlacement = ( Xwt.WidgetPlacement ) 2;

            _settingsButton = CreateIconButton( Decode( "Ôæ§¨¡´¿æî¬Îíä¢¨\u0094¦¯\u00919$)6:/\u007F\u001B\u001F\u0015ï÷ÿ", "\u0080y\u0081j" ), Decode( "\u0014(0\u0011))F", "bq¢-AJM¼\u009D¼8(" ) );

            _settingsButton._xxx_x_xxx_xx_xx_x_ = true;

            // Type and tag buttons use 80% of the settings button's font size, so 12 becomes 9.6.
            Xwt.Drawing.Font buttonFont = _settingsButton.Font.WithSize( _settingsButton.Font.Size * 0.8 );

            _typeButton = new _x____x__x_x__xxx____x_() { Font = buttonFont, MinWidth = ButtonWidth, WidthRequest = ButtonWidth };
            _tagsButton = new _x____x__x_x__xxx____x_() { Font = buttonFont, MinWidth = ButtonWidth, WidthRequest = ButtonWidth };
            // When the static setting is off, the type and tag buttons are hidden.
            if ( !___xx__x_x__x_______x.____xxxxx_x__x_x_xx_xxx_ )
            {
                _tagsButton.Visible = false;
                _typeButton.Visible = false;
                new __xxx__xxxxxx___x_______( ___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_._x____x_x__xxx_x_xx__x_x( Decode( "çÒ¤\u008A½·´\u008AÅ¶\u009Crc{ym\nb_X'\"={\u000C\u0011\u0005_\u0008\u0011á", "" ) ), Xwt.ButtonStyle.Flat ) { MarginBottom = 4 }._xx__x_xx__xx___xx_x___x += new System.EventHandler<System.EventArgs>( ( object sender, System.EventArgs e ) =>
                {
                    ___xx__x_x__x_______x._xx_xxxxxx__x___x_xx_xx( null, false );
                } );
            }

            // Caption labels share the IconSize width so they line up with the icon column; the
            // value labels show creation and modification times formatted through two helpers, and
            // the id label shows the Guid's default string form.
            Xwt.Label modifiedCaption = new _x____xxx__x_x__x__x_xx( WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( Decode( "\u0002\f\b\u001f ù", "" ), 0, false ) + Decode( "ù", "\u009EáÞùÎ°Õ\u0018ü\u009A¼" ) ) { WidthRequest = IconSize };
            Xwt.Label modifiedValue = new _x____xxx__x_x__x__x_xx( WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_._xx_xx_x_xxx_xx_x___x__( WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x._xx_x__xx_xx_xxxx_x_xx_( ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___ ) _thought ).ModificationDateTime ), true ) );
            Xwt.Label createdCaption = new _x____xxx__x_x__x__x_xx( WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( Decode( "÷¤»¼·º\u0081Å¦\u0091n}h~itY]I%5:<9\u0010D2\n\u001Açùñÿ", "Bd\u009Ay\u0008\u000CM" ), 0, false ) + Decode( "É", ",ùúÒ\u008CâG\u0098f" ) ) { WidthRequest = IconSize };
            Xwt.Label createdValue = new _x____xxx__x_x__x__x_xx( WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_._xx_xx_x_xxx_xx_x___x__( WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x._xx_x__xx_xx_xxxx_x_xx_( ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___ ) _thought ).CreationDateTime ), true ) );
            Xwt.Label idCaption = new _x____xxx__x_x__x__x_xx( WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( Decode( "r#>':\u0005\u000C^#\u0016êùôòÕøÝÙÍ¡¹¦°\u0085\u0094À¼¸", "×\u0008*5^\\ÌAÈÉ\u009Eâþ¡\u0095i" ), 0, false ) + Decode( "A", "\u008F\u0083ùnä\rÃP4" ) ) { WidthRequest = IconSize };
            _idLabel = new _x____xxx__x_x__x__x_xx(( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id.ToString() );
            // Clamps the width as described at WidthPadding.
            Width = System.Math.Min( System.Math.Max( MinimumWidth, nameWidth + WidthPadding ), MaximumWidth );

            // The first height uses zero entry heights until the entries report theirs.
            UpdateHeight();

            // Xwt Table.Add takes widget, left, top, row span and column span, then expansion and
            // placement. The icon sits at column 0 spanning four rows, the name and label entries
            // at column 1 in rows 0 and 2 spanning two columns, the type and tags buttons in row
            // 3, and the picker, privacy and settings buttons in column 3.
            Xwt.Table mainTable = new Xwt.Table();
            _themedWidgets.Add( mainTable );
            mainTable.Add( _iconView, 0, 0, 4, 1, false, false, ( Xwt.WidgetPlacement ) 4, ( Xwt.WidgetPlacement ) 1 );
            mainTable.Add( _kindView, 0, 3, 1, 1, false, false, ( Xwt.WidgetPlacement ) 4, ( Xwt.WidgetPlacement ) 4 );
            _labelButton.HeightRequest = 12;
            mainTable.Add( _labelButton, 1, 1, 1, 2, false, false, ( Xwt.WidgetPlacement ) 2, ( Xwt.WidgetPlacement ) 2 );
            mainTable.Add( _nameEntry, 1, 0, 1, 2, true, false, ( Xwt.WidgetPlacement ) 4, ( Xwt.WidgetPlacement ) 2 );
            mainTable.Add( _labelEntry, 1, 2, 1, 2, true, false, ( Xwt.WidgetPlacement ) 4, ( Xwt.WidgetPlacement ) 2 );
            mainTable.Add( _typeButton, 1, 3, 1, 1, false, false, ( Xwt.WidgetPlacement ) 4, ( Xwt.WidgetPlacement ) 4 );
            mainTable.Add( _tagsButton, 2, 3, 1, 1, false, false, ( Xwt.WidgetPlacement ) 4, ( Xwt.WidgetPlacement ) 4 );
            mainTable.Add( _colorPicker, 3, 0, 2, 1, false, false, ( Xwt.WidgetPlacement ) 4, ( Xwt.WidgetPlacement ) 4 );
            mainTable.Add( _privacyButton, 3, 2, 1, 1, false, false, ( Xwt.WidgetPlacement ) 2, ( Xwt.WidgetPlacement ) 2 );
            mainTable.Add( _settingsButton, 3, 3, 1, 1, false, false, ( Xwt.WidgetPlacement ) 2, ( Xwt.WidgetPlacement ) 2 );

            Xwt.Table detailsTable = new Xwt.Table() { DefaultRowSpacing = 0 };
            _themedWidgets.Add( detailsTable );
            detailsTable.Add( createdCaption, 0, 0, 1, 1, false, false, ( Xwt.WidgetPlacement ) 4, ( Xwt.WidgetPlacement ) 4 );
            detailsTable.Add( modifiedCaption, 0, 1, 1, 1, false, false, ( Xwt.WidgetPlacement ) 4, ( Xwt.WidgetPlacement ) 4 );
            detailsTable.Add( idCaption, 0, 2, 1, 1, false, false, ( Xwt.WidgetPlacement ) 4, ( Xwt.WidgetPlacement ) 4 );
            detailsTable.Add( createdValue, 1, 0, 1, 1, false, false, ( Xwt.WidgetPlacement ) 4, ( Xwt.WidgetPlacement ) 4 );
            detailsTable.Add( modifiedValue, 1, 1, 1, 1, false, false, ( Xwt.WidgetPlacement ) 4, ( Xwt.WidgetPlacement ) 4 );
            detailsTable.Add( _idLabel, 1, 2, 1, 1, false, false, ( Xwt.WidgetPlacement ) 4, ( Xwt.WidgetPlacement ) 4 );

            // The details table goes in row 4 beside the more button; both are in _detailWidgets
            // so UpdateExpanded can hide them.
            mainTable.Add( detailsTable, 1, 4, 1, 2, false, false, ( Xwt.WidgetPlacement ) 4, ( Xwt.WidgetPlacement ) 4 );
            mainTable.Add( _moreButton, 3, 4, 1, 1, false, false, ( Xwt.WidgetPlacement ) 2, ( Xwt.WidgetPlacement ) 3 );

            _detailWidgets.Add( detailsTable );
            _detailWidgets.Add( _moreButton );

            // Spacing of rows 1 and 2 depends on the ClientInfo flag; rows 4 to 6 have none.
            mainTable.SetRowSpacing( 1, ( WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ) ? 2 : 0 );
            mainTable.SetRowSpacing( 2, ( WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ) ? 1 : 0 );
            mainTable.SetRowSpacing( 4, 0 );
            mainTable.SetRowSpacing( 5, 0 );
            mainTable.SetRowSpacing( 6, 0 );

            // Final content: a top spacer, then a row holding the table between two side spacers,
            // then a footer with the expand button packed at the end; the spacers and the footer
            // are themed in OnShown.
            Xwt.HBox footer = new Xwt.HBox() { MarginTop = 10 };

            footer.PackEnd( _expandButton );

            Xwt.Widget topSpacer = new Xwt.Label( "" ) { HeightRequest = 10 };
            Xwt.Widget leftSpacer = new Xwt.Label( "" ) { WidthRequest = 10 };
            Xwt.Widget rightSpacer = new Xwt.Label( "" ) { WidthRequest = 10 };

            Xwt.VBox content = new Xwt.VBox() { Spacing = 0 };
            content.PackStart( topSpacer );

            Xwt.HBox row = new Xwt.HBox() { Spacing = 0 };
            row.PackStart( leftSpacer );
            row.PackStart( mainTable, true, true );
            row.PackStart( rightSpacer );

            content.PackStart( row );
            content.PackStart( footer );

            _themedWidgets.Add( topSpacer );
            _themedWidgets.Add( leftSpacer );
            _themedWidgets.Add( rightSpacer );
            _themedWidgets.Add( footer );

            Content = content;

            // Theming waits until the dialog is shown.
            Shown += OnShown;

            // The expand button toggles _expanded and re-runs UpdateExpanded, changing the height
            // and detail visibility.
            _expandButton._xx__x_xx__xx___xx_x___x += new System.EventHandler<System.EventArgs>( ( object sender, System.EventArgs e ) =>
            {
                _expanded = !_expanded;
                UpdateExpanded();
            } );
            UpdateExpanded();
        }

        /// <summary>
        /// Applies the theme to each registered widget, then passes the interactive widgets to a
        /// second helper in one call.
        /// </summary>
        private void OnShown( object sender, System.EventArgs e )
        {
            foreach ( var widget in _themedWidgets )
            {
                ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__x_______xxx_x__xx_xx( widget, true );
            }

            ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._xxxx_xx_x_x_x__x_x___( new Widget[] { _nameEntry, _labelEntry, _privacyButton, _typeButton, _tagsButton, _settingsButton, _expandButton, _moreButton, _iconView } );
        }

        /// <summary>
        /// Removes the brain handler before base disposal; a new delegate for the same method and
        /// target compares equal, so this removes the subscription made in HookEvents.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            _brain._x_x____xxxx__xx__xxx_x._xxxxx___xx___xxxxxxxx_ -= new System.EventHandler<WelreLio._xxxxxx___xxx____xx_x__x.__xx___x_x_xx_x__xx_>( OnBrainChanged );

            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds a ButtonSize-square icon button whose tooltip is resolved through GetText.
        /// </summary>
        private static _xxxxxx_x___xx_x___x_xx_ CreateIconButton( string imageName, string tooltip ) {
            return new _xxxxxx_x___xx_x___x_xx_( imageName, ( string ) null )
            {
                TooltipText = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText( tooltip, 0, false ),
                WidthRequest = ButtonSize,
                HeightRequest = ButtonSize
            };
        }

        /// <summary>
        /// Always true, so showing details depends only on _expanded.
        /// </summary>
        private bool DetailsAvailable {
            get { return true; }
        }

        /// <summary>
        /// Rebuilds a string by XOR-ing each char i with (seed + 7i) % 255, where seed is the sum
        /// of the first four key chars truncated to a char. Applying it twice with the same key
        /// restores the input; with a seed of 10, char 0 is XOR-ed with 10 and char 1 with 17.
        /// DecodeText below computes exactly the same thing.
        /// </summary>
        private static string Decode( string text, string key )
        {
            char seed = ( char ) ( key[0] + key[1] + key[2] + key[3] );
            char[] chars = text.ToCharArray();
            for ( int i = 0; i < chars.Length; i++ )
            {
                chars[i] = ( char ) ( chars[i] ^ ( ( seed + i * 7 ) % 255 ) );
            }

            return new string( chars );
        }

        private static string DecodeText( string text, string key )
        {
            char seed = ( char ) ( key[0] + key[1] + key[2] + key[3] );
            char[] chars = text.ToCharArray();
            for ( int i = 0; i < chars.Length; i++ )
            {
                chars[i] = ( char ) ( chars[i] ^ ( ( seed + i * 7 ) % 255 ) );
            }

            return new string( chars );
        }

        /// <summary>
        /// Badge showing the thought's kind; Refresh sets Kind, and Normal draws nothing.
        /// </summary>
        private class KindImage : Xwt.Drawing.DrawingImage
        {
            public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_ Kind;

            public KindImage( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_ kind )
            {
                Kind = kind;
            }

            protected override void OnDraw( Xwt.Drawing.Context context, Xwt.Rectangle bounds )
            {
                if ( Kind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Normal )
                {
                    return;
                }

                // Type draws a rounded outline; any other kind that is not Normal draws a
                // rectangle with the top-left and bottom-right corners cut.
                var isType = Kind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type;

                // Insets the rectangle by 1.5 on every side so the outline stays inside the
                // bounds; at the default 67 by 24 this leaves 64 by 21 at (1.5, 1.5).
                Xwt.Rectangle rect =
                    bounds;
                rect.X += 1.5;
                rect.Y += 1.5;
                rect.Width -= 3;
                rect.Height -= 3;

                // The centered text is drawn first, then the outline path is stroked in the same
                // color with a width of 0.5.
                using ( Xwt.Drawing.TextLayout layout = new Xwt.Drawing.TextLayout() )
                {
                    context.SetColor( ___xx_xx_____x_x__x_x.____x__x__x__xxx__x_xxx_ );
                    layout.Text = isType ? Decode( "gC1-", "tEM,\u000C¾åÄ%G\u007F" ) : Decode( "öÈ×", "\u0005´0¸" );

                    context.DrawTextLayout(
                        layout,
                        rect.X + ( rect.Width - layout.GetSize().Width ) / 2,
                        rect.Y + ( rect.Height - layout.GetSize().Height ) / 2 );
                }

                if ( isType )
                {
                    context.RoundRectangle( rect, bounds.Height * 0.6 );
                } else
                {
                    // The corner cut is 40% of the height: 9.6 at a height of 24.
                    double corner = bounds.Height * 0.4;
                    context.MoveTo( rect.Left, rect.Top + corner );
                    context.LineTo( rect.Left + corner, rect.Top );
                    context.LineTo( rect.Right, rect.Top );
                    context.LineTo( rect.Right, rect.Bottom - corner );
                    context.LineTo( rect.Right - corner, rect.Bottom );
                    context.LineTo( rect.Left, rect.Bottom );
                    context.LineTo( rect.Left, rect.Top + corner );
                    context.ClosePath();
                }

                context.SetLineWidth( 0.5 );
                context.SetColor( ___xx_xx_____x_x__x_x.____x__x__x__xxx__x_xxx_ );
                context.Stroke();
            }

            /// <summary>
            /// Default size is IconSize by ButtonSize, 67 by 24.
            /// </summary>
            protected override Xwt.Size GetDefaultSize()
            {
                return new Xwt.Size(
                            ____x_x__x_xxxxxx______.IconSize,
                            ____x_x__x_xxxxxx______.ButtonSize );
            }

            /// <summary>
            /// Same transform as the outer Decode.
            /// </summary>
            private static string Decode( string text, string key )
            {
                char seed = ( char ) ( key[0] + key[1] + key[2] + key[3] );
                char[] chars = text.ToCharArray();
                for ( int i = 0; i < chars.Length; i++ )
                {
                    chars[i] = ( char ) ( chars[i] ^ ( ( seed + i * 7 ) % 255 ) );
                }

                return new string( chars );
            }
        }

        /// <summary>
        /// Image view that can draw a dashed frame around its content.
        /// </summary>
        private class IconImageView : _xxx_xxxx__xx_xx___x
        {
            public bool ShowBorder;

            public IconImageView( Xwt.Drawing.Image image, _xxx_xxxx__xx_xx___x.__x_x__x_xxxxx__xxxxx_x_ mode ) : base( image, mode )
            {
            }

            protected override void OnDraw( Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect )
            {
                Xwt.Rectangle rect = Bounds;

                // The frame is a rounded rectangle of radius 8, 1 wide, dashed 4 on and 4 off,
                // inset 1.5; the image is then inset a further 5 on every side, so a 67-square
                // view draws it in 54 square.
                if ( ShowBorder )
                {
                    rect.X += 1.5;
                    rect.Y += 1.5;
                    rect.Width -= 3;
                    rect.Height -= 3;

                    context.SetColor( ___xx_xx_____x_x__x_x.__x__x___xxxx__x_xx__ );
                    context.SetLineDash( 0, new double[] { 4, 4 } );
                    context.SetLineWidth( 1 );
                    context.RoundRectangle( rect, 8.0 );
                    context.Stroke();

                    rect.X += 5;
                    rect.Y += 5;
                    rect.Width -= 10;
                    rect.Height -= 10;
                }

                // The base member is 0.25 while the frame is shown and 1 otherwise; the base
                // drawing then runs in the computed rectangle.
                _____xx_x_xx__xxxx____xx = ShowBorder ? 0.25 : 1;

                __x__xxx_x_xx___x_x_xxx( context, rect );
            }
        }

        /// <summary>
        /// Sets the icon from a file path: a load exception is logged with the path and nothing
        /// changes, while a loaded image is boxed to IconSize, the frame is hidden and the path is
        /// written to the brain for this thought.
        /// </summary>
        public void _x_x___xx__x__x_______x_( string path )
        {
            Xwt.Drawing.Image image;
            try
            {
                image = ___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_._x__xxxx_xxxxx_x_______( path, -1, -1 );
            }
            catch ( System.Exception )
            {
                Log._xxxxx_xxxx___x__xxx__( WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_( DecodeText( "¿\u0096\u0096gjdrz\u0005JZV$h,73C\u001FR\u001Bå§çûõ×ÃÐÔÖ¼¨°û\u0083\u009AÐ\u009E\u0093gjq:\u0002", "¥C@Ã\u0083\u001EÔ" ) + path, System.Array.Empty<object>() ), 785 );
                return;
            }

            if ( image != null )
            {
                // Unlike Refresh, the box here is IconSize whatever the image's size.
                _iconView.__x_xxx_x__x_x__xxx_x__x = image.WithBoxSize( IconSize );
                _iconView.ShowBorder = false;

                _brain.____x_xxxx__x____x__xx__( ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__ ) _thought ).Id, path );
            }
        }

        public string _x_xxxx_x__xx__xx____x_x
        {
            get { return _thought.Name; }
        }

        /// <summary>
        /// Resets the snapshot's icon source to a static value and shows the empty framed view;
        /// this method makes no brain call itself.
        /// </summary>
        public void _x_________xx___xx__xx__()
        {
            _thought._x__xxx_xxx_x_xxxx___x_ = WelreLio._xxxxxx___xxx____xx_x__x._x__xx_xxx__x_x_xx__x_x_._x_xxxxxxxx__x__x__xxxx;
            _iconView.__x_xxx_x__x_x__xxx_x__x = null;
            _iconView.ShowBorder = true;
        }

        /// <summary>
        /// Resolves the type through the cache of the brain reached via the static member, or
        /// returns null when the thought has no type id.
        /// </summary>
        private WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx GetThoughtType()
        {
            if ( _thought.TypeId.HasValue )
            {
                return ( ( WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._x_xxxx___x_xxx_xx__xx_<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx> ) ( ( WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ ) ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x )._x_x____xxxx__xx__xxx_x.__xx_xx_____xx__xxxxxx__ )._x_xxx_x_xxxx_xxxx_xx_( _thought.TypeId.Value );
            }

            return null;
        }
    }
}
