/*
 * Builds and drives a main content view: a Canvas that hosts a toolbar with a search box, an
 * overlay canvas and a tree of paned containers holding a calendar, a tabbed side panel, a tips
 * bar, the wrapped stage view and the ____x____x_x__xxx_xxxxx_ component. The constructor builds
 * that tree and wires drag, drop, pointer and search events, and most of them end in calls on the
 * service ____x_xx___xxx____x__x__ fetched at its start. ___x__x_x_x__x__x___xx subscribes to
 * settings and sync events and starts the reminder timer, and __xx_x____xx_xxx____xx_ stops the
 * timer and removes those subscriptions, so the two are meant to be called as a pair. Layout of
 * the three direct children is done by hand in ___x_x_________xxxxxxxxx. The current source,
 * pendingEditorText and the collapse state of _xx___xx___x_x__xxxxx_ are shared between the
 * search, reload and panel methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using SkiaSharp;
using WelreLio.Design;
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	/// <summary>
	/// Root canvas of the view; it places its children itself in ___x_x_________xxxxxxxxx rather
	/// than through a container, so any new direct child also needs a SetChildBounds call there.
	/// </summary>
	public class __x_x_x__x__xxx_xxxx__x : Canvas, WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.PlexUiHelper
	{
        private ____x_x_x_x_xx_xx_xx_x_x toolbar;
        /// <summary>
        /// Paned that holds tipsPaned in its __xx____x_xxxxxx_x_xx___ slot and the
        /// _xx____xx_x_x_x__x_xx_x component in its _x_x__xxx__xxxx__x_x___ slot; AttachNotesPanel
        /// may later put the component in either slot, and the collapse helpers near the end of the
        /// class look up which slot it is in before choosing a value.
        /// </summary>
        public __xxx_x___xx___xx_x_xxxx _xx___xx___x_x__xxxxx_;
		/// <summary>
		/// Paned that pairs _xx___xx___x_x__xxxxx_ with sidePanelTabs; the _x__xx_x_xxx___xxxxx_
		/// setter drives its sizes and its _x_x_xxxxxx___xx________ flag.
		/// </summary>
		public __xxx_x___xx___xx_x_xxxx _xx_x_xx_xxx___xx_x__x;
		/// <summary>
		/// Outermost paned, added as a direct child; it holds _xx_x_xx_xxx___xx_x__x and
		/// calendarPaned, and the __x__x___xxxxxxx____x__ setter changes its sizes.
		/// </summary>
		private __xxx_x___xx___xx_x_xxxx mainPaned;
		private __xxx_x___xx___xx_x_xxxx calendarPaned;
		private __xxx_x___xx___xx_x_xxxx tipsPaned;
		private XTabBar sidePanelTabs;
		/// <summary>
		/// Tab created for the RelatedThoughtsPanel; it is always created, unlike primaryTab.
		/// </summary>
		private ___xxx__xxx____xxxx__x_ secondaryTab;
		/// <summary>
		/// Stays null unless the setting _x_x_x____x________x__ was false when the constructor ran;
		/// code that selects it checks for null first.
		/// </summary>
		private ___xxx__xxx____xxxx__x_ primaryTab;
		public RelatedThoughtsPanel _xxx_x__x_x___x__x__xx;
		public _xx__xx_x_x_x_____x_xxx _xxxxx_____x_x__x_x_x_xx;
		public _x_x_x_xx_x_____x__xx___ _x_xx__xxxxxx___x_x__x__;
		/// <summary>
		/// Platform stage view; stageWidget wraps it in the constructor, and
		/// __xx_x____xx_xxx____xx_ calls its ____x_x_x_xx__x_x_xxx___ during teardown.
		/// </summary>
		private IStageView stageView;
		public Widget __x___x_xx_xxx__xxx_ { get { return stageWidget; } }
		public ____x_x_x_x_xx_xx_xx_x_x _xx__xxx__x_x___xxxxx__ { get { return toolbar; } }
		public __x_xx_x_____xx_x_xxxx_x __x___xx___xxx____xxx__ { get { return ParentWindow as __x_xx_x_____xx_x_xxxx_x; } }
		private Widget stageWidget;
		private _x_x_x_xxx_xx_____xx_x_ popupFactory;
		/// <summary>
		/// Drawn by DrawOverlay and shown only while overlayMode is true; in that mode it receives
		/// the full Bounds and the toolbar and mainPaned get empty rectangles.
		/// </summary>
		private DrawCallbackCanvas overlayCanvas;
		/// <summary>
		/// Last source handed to LoadSource; _xx_x__xx_x__x_x_xxx____ compares the next source with
		/// it to decide whether a reload is needed.
		/// </summary>
		private WelreLio.Core.Model.IAttachmentSource currentSource;
		/// <summary>
		/// Whether currentSource came from one of the two alternate branches of GetCurrentSource.
		/// </summary>
		private bool currentSourceIsAlternate;
		public bool _x__xx_x_xxx___xxxxx_ {
			get {
				return sidePanelVisible;
			}
			// Returns early when nothing changes, so the sizes below and the refresh call run only
			// on a real toggle. Showing sets the paned values 1, 270, 325 and true and asks the
			// related thoughts panel to refresh with null arguments; hiding zeroes the same three
			// values and clears the flag.
			set {
			    if (sidePanelVisible == value)
                    return;
				sidePanelVisible = value;
				if (sidePanelVisible) {
				    _xx_x_xx_xxx___xx_x__x._x__xxxx__x_x__x_xxxxx_ = 1d;
				    _xx_x_xx_xxx___xx_x__x._xx_x_xxx_xx__xxxxxx__xx = 270d;
				    _xx_x_xx_xxx___xx_x__x._x_____xx__xx_xx_x__x_x_ = 325d;
				    _xx_x_xx_xxx___xx_x__x._x_x_xxxxxx___xx________ = true;
				    _xxx_x__x_x___x__x__xx._xxx_xxxx_xxxx__x_x__x__(null, null);
				} else {
				    _xx_x_xx_xxx___xx_x__x._x__xxxx__x_x__x_xxxxx_ = 0d;
				    _xx_x_xx_xxx___xx_x__x._xx_x_xxx_xx__xxxxxx__xx = 0d;
				    _xx_x_xx_xxx___xx_x__x._x_____xx__xx_xx_x__x_x_ = 0d;
				    _xx_x_xx_xxx___xx_x__x._x_x_xxxxxx___xx________ = false;
				}
				// Runs after either branch, so the static refresh sees the new sizes in both
				// cases.
				___x_x____xxxx_x_xx_____.__xx_x_xxxxxxxx_x__xx__();
			}
		}
		private bool sidePanelVisible;
		private bool calendarVisible;
		private bool tipsBarVisible;
        private const int Version = 1;
        /// <summary>
        /// Static, so the one-minute throttle in CheckInstallIds is shared by every instance of
        /// this class; MinValue lets the first call pass.
        /// </summary>
        private static System.DateTime lastIdCheck = System.DateTime.MinValue;
        /// <summary>
        /// One logger shared by all instances; its name is produced by DecodeString at type
        /// initialisation.
        /// </summary>
        private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Log = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(DecodeString("©miQh@AA\u0018y!89-\u000F\u0017@7\u000EâãÿÎöÃÚ÷Ô¬½¢¸²", "c¡d\u0094\u007FSòO"));
        /// <summary>
        /// Set by OnSearchActivated as (opened thought id, the field id read from the search
        /// result, search text) and consumed once by the delayed reload in
        /// _xx_x__xx_x__x_x_xxx____, which clears it after any reload whether or not the ids
        /// matched.
        /// </summary>
        private System.Tuple<System.Guid, System.Guid, string> pendingEditorText;
        /// <summary>
        /// Backing field for the popup property; the handler added in its setter nulls it when the
        /// popup raises __x___xxxx_xx__xx____x.
        /// </summary>
        private ___xx____x__x___x__x_ activePopup;
        private bool overlayMode;
        /// <summary>
        /// Collapse value remembered by __xx_x_xxxxxxx_xxxx_xx__ and put back by
        /// __x_xx_xx__x___x_xxx_xx_; it holds the default value until the first save.
        /// </summary>
        private __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_ savedCollapse;
        private __xxx_x__xx__xx__x__x___ reminderWindow;
        /// <summary>
        /// Read on each reminder timer tick; clearing it in StopReminderTimer makes the next tick
        /// skip the check and return false.
        /// </summary>
        private bool reminderTimerActive;
        /// <summary>
        /// Exposes the selected side tab as an index: the getter looks the current tab up in the
        /// tab bar's collection, and the setter indexes the same collection, so the number keeps
        /// the order in which the constructor added the tabs.
        /// </summary>
        public int _x_xx_x__x_xx_xxxxxxxx
        {
            get
            {
                return sidePanelTabs.__x_xxxx___xx_x__x_x___x._xxx_xxxxxx__x_xxxxxx_x(sidePanelTabs._xx_xxxxxxx______x__xx__);
            }
            set
            {
                sidePanelTabs._xx_xxxxxxx______x__xx__ = sidePanelTabs.__x_xxxx___xx_x__x_x___x.____x_x___xxxxxxxx____[value];
            }
        }
        /// <summary>
        /// True only while the side panel is shown and its selected tab is secondaryTab; a hidden
        /// panel reports false even if that tab is selected.
        /// </summary>
        public bool __x_x__x_x_x____xx__x_
        {
            get
            {
                return _x__xx_x_xxx___xxxxx_ && sidePanelTabs._xx_xxxxxxx______x__xx__ == secondaryTab;
            }
        }
        /// <summary>
        /// Same rule as the property above, for primaryTab; when primaryTab is null the comparison
        /// can only be true if no tab is selected.
        /// </summary>
        public bool __x_xx__x_x_x____xxxxxx
        {
            get
            {
                return _x__xx_x_xxx___xxxxx_ && sidePanelTabs._xx_xxxxxxx______x__xx__ == primaryTab;
            }
        }
        /// <summary>
        /// Shows the panel before switching tabs, so the panel sizes and the related thoughts
        /// refresh happen even when this tab was already selected.
        /// </summary>
        public void _xx__xx_xx__x____xxx_x_()
        {
            _x__xx_x_xxx___xxxxx_ = true;
            sidePanelTabs._xx_xxxxxxx______x__xx__ = secondaryTab;
        }
        /// <summary>
        /// Does nothing when the constructor skipped creating primaryTab, and then the panel stays
        /// in its current state.
        /// </summary>
        public void _x_x___x_x___xxx___xxx__()
        {
            if (primaryTab == null)
                return;

            _x__xx_x_xxx___xxxxx_ = true;
            sidePanelTabs._xx_xxxxxxx______x__xx__ = primaryTab;
        }
        public bool _xx_xxx_x____x_____xx__x
        {
            get
            {
                return _xx_x____x_x_x_____xx.__xx_xxxxxxxx___xxxx_x_x;
            }
        }
        /// <summary>
        /// Returns without effect when the search box flag is off; otherwise takes the ids the
        /// search box reports for the arguments (true, false, true) and hands them, with selectAll,
        /// to the service's __x_x__x_x_xxx_x_x_xx_x_.
        /// </summary>
        public void _xxxx___x_x__x__x___x___(bool selectAll=false)
        {
            if (!_xx_x____x_x_x_____xx.__xx_xxxxxxxx___xxxx_x_x)
                return;

            var ids = _xx_x____x_x_x_____xx._x_xx__xxx__xx___x______(true, false, true);
            ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._xx__xxxx__x_xxx_x_xxx_(ids, selectAll, false);
        }
        public bool __x__x___xxxxxxx____x__
        {
			get {
				return calendarVisible;
			}
			// Hiding is always allowed, but showing is refused while
			// _xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_ is false: two localized texts are
			// shown through __xxx__x__x___xxxx_x_x_ and calendarVisible stays false, so callers
			// cannot assume the setter took effect.
			set {
			    if (calendarVisible == value)
                    return;
                
			    if (!_xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_ && value) {
			        _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "ë\u00ADÈ|TÍÞlç{"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("àßÑÞ\u0087\u00AD¹£·\u008A\u0082Ý®kdu{wKIrT%\r933\u0010\u0018;\u0017Ðõá", "0.Múé,¿\u008DÓ"), 0, false));
			        return;
			    }

				calendarVisible = value;
				// Showing sets mainPaned's _x_____xx__xx_xx_x__x_x_ to 130 and hiding sets it to
				// 0; _x__xxxx__x_x__x_xxxxx_ is 0 in both branches.
				if (calendarVisible) {
				    mainPaned._x__xxxx__x_x__x_xxxxx_ = 0d;
				    mainPaned._x_____xx__xx_xx_x__x_x_ = 130d;
				} else {
				    mainPaned._x__xxxx__x_x__x_xxxxx_ = 0d;
				    mainPaned._x_____xx__xx_xx_x__x_x_ = 0d;
				}
				___x_x____xxxx_x_xx_____.__xx_x_xxxxxxxx_x__xx__();
			}
		}
		public bool _xx__x____x_xx_x_x__x__x {
			get {
				return tipsBarVisible;
			}
			// The field changes at once, but the paned sizes are applied in a delegate run through
			// ExecuteOnApplicationThread, which reads tipsBarVisible when it runs; two quick
			// toggles therefore both apply the latest value.
			set {
                if (tipsBarVisible == value)
			        return;

				tipsBarVisible = value;
				Application.ExecuteOnApplicationThread (delegate {
				    if (tipsBarVisible) {
                        // 30 matches the HeightRequest the constructor gives tipsBar.
                        tipsPaned._x__xxxx__x_x__x_xxxxx_ = 1d;
                        tipsPaned._x_____xx__xx_xx_x__x_x_ = 30d;
					} else {
                        tipsPaned._x__xxxx__x_x__x_xxxxx_ = 0d;
                        tipsPaned._x_____xx__xx_xx_x__x_x_ = 0d;
					}
				}, true);
			}
		}
		/// <summary>
		/// Asks the command object registered for ________x_xx_x_x__xx___x whether it accepts a new
		/// argument of kind __xxx_xxx___x_x_x_xx_x_x and returns that answer unchanged.
		/// </summary>
		public bool _xxxx_xxx___x_xx_xxxx_x {
			get {
				return __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x.________x_xx_x_x__xx___x>().___x__x_xxx_x_x_xx_x_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.__xxx_xxx___x_x_x_xx_x_x));
			}
		}
		/// <summary>
		/// Direct cast of the toolbar's __xx_______x__xx__xxx___ to the same type as the search box
		/// built in the constructor; a different type there raises InvalidCastException, and a null
		/// value comes back as null.
		/// </summary>
		public WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx__xx_x_xx_xxx__xx_xx _xx_x____x_x_x_____xx {
			get {
				return (WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx__xx_x_xx_xxx__xx_xx)toolbar.__xx_______x__xx__xxx___;
			}
		}
        public WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx ____x_xx___xxx____x__x__
        {
			get;
			private set;
		}
        /// <summary>
        /// False when the view has no parent window, when the platform check on ParentWindow as
        /// Window fails, when __x_xx___xx____xx_x_xx_x is true, or when the component flag
        /// ___x___xx_xx___xxx____x is off; true otherwise. The constructor's layout handler uses
        /// that component flag too, before moving focus to the search box.
        /// </summary>
        public bool ____x__x_xx_xx_xxx_x_x_x
        {
			get {
				if (ParentWindow == null || !_xxxxx_____x_xxxx___x.Platform.__x_xx_xx_x_x_xxx___xxx_(ParentWindow as Window) || __x_xx___xx____xx_x_xx_x || !_xx____xx_x_x_x__x_xx_x.___x___xx_xx___xxx____x)
					return false;
                
				return true;
			}
		}
        /// <summary>
        /// Same checks as the property above with one more: a search box whose
        /// ____x____x_xxx_x__x____ is true also gives false. The component flag read here is
        /// _xx__x_____xx_xxxx_x_x_x rather than ___x___xx_xx___xxx____x.
        /// </summary>
        public bool _x______x__xx_xxx_xx___
        {
			get {
				if (ParentWindow == null || !_xxxxx_____x_xxxx___x.Platform.__x_xx_xx_x_x_xxx___xxx_(ParentWindow as Window) || __x_xx___xx____xx_x_xx_x || (_xx_x____x_x_x_____xx != null && _xx_x____x_x_x_____xx.____x____x_xxx_x__x____) || !_xx____xx_x_x_x__x_xx_x._xx__x_____xx_xxxx_x_x_x)
					return false;
                
				return true;
			}
		}
        /// <summary>
        /// Passes through the component's _x____xx____x___xxx_xxxx; it may be null, and the callers
        /// below check for that before using it.
        /// </summary>
        public _xxxx_xx____x_xx__xx _xxx_xxxxx___xx_____x_x_ {
			get {
				return _xx____xx_x_x_x__x_xx_x._x____xx____x___xxx_xxxx;
			}
		}
        /// <summary>
        /// True only when both of the search box's flags ____x____x_xxx_x__x____ and
        /// __xxxx__xx_xx_x__xx__xxx are set.
        /// </summary>
        public bool __x_xx___xx____xx_x_xx_x
        {
            get
            {
                return toolbar.__xx_______x__xx__xxx___.____x____x_xxx_x__x____ && toolbar.__xx_______x__xx__xxx___.__xxxx__xx_xx_x__xx__xxx;
            }
        }
        /// <summary>
        /// Builds a seed by adding the key's first four character codes in a char, so the sum wraps
        /// at 65536. Each character is then XORed with (seed + i * 7) % 255, because % binds
        /// tighter than ^. For a key starting with codes 1, 2, 3 and 4 the seed is 10 and the masks
        /// are 10, 17, 24 for positions 0, 1, 2. Masks stay in 0 to 254, so only the low eight bits
        /// of a character change, and running the method again with the same key restores the
        /// input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Compares the static __x_xx_x_____xx_x_xxxx_x._xx__xx__x__xx__xx_xx__x's
        /// __x_x__x_x_xxx_x_x_xx_x_ with plex, and returns false rather than throwing when that
        /// static value is null.
        /// </summary>
        public bool ____x_xxxx____x__x_xxxx(WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_._x_x_____x_xxx_xx__x_xx plex)
        {
            return __x_xx_x_____xx_x_xxxx_x._xx__xx__x__xx__xx_xx__x != null && __x_xx_x_____xx_x_xxxx_x._xx__xx__x__xx__xx_xx__x.__x_x__x_x_xxx_x_x_xx_x_ == plex;
        }
        public ___xx____x__x___x__x_ _xx__xx___xx____x_x_____
        {
            get
            {
                return activePopup;
            }
            // Each assignment of a non-null popup adds a handler that sets the field back to null
            // when the popup raises __x___xxxx_xx__xx____x.
            set
            {
                activePopup = value;
                if (activePopup != null)
                {
                    activePopup.__x___xxxx_xx__xx____x += (sender, e) =>
                    {
                        activePopup = null;
                    };
                }
            }
        }
        /// <summary>
        /// Any popup that is already open is hidden if visible, disposed and cleared before the new
        /// one is built, so at most one popup from this method is open. The default kind builds a
        /// tag popup, _x___xxx_x__xx_x___xxx_ builds a link popup, and _xx__x_x_x___x___x____ asks
        /// popupFactory; other kinds leave the property null and add no handler.
        /// </summary>
        public void ____xx___x_x_xx__x____xx(_______x_x___x__xxx__ popupKind)
        {
            if (_xx__xx___xx____x_x_____ != null)
            {
                if (_xx__xx___xx____x_x_____.Visible)
                    _xx__xx___xx____x_x_____.Hide();
                _xx__xx___xx____x_x_____.Dispose();
                _xx__xx___xx____x_x_____ = null;
            }
            ___xxxxxx__xxxx__x_x_xx button = toolbar.__x_xx_xx_x_x_______x__(popupKind);
            // Platform screen bounds of the toolbar button; the new popup keeps its position and
            // height and starts 300 wide.
            Rectangle buttonBounds = _xxxxx_____x_xxxx___x.Platform.__x_x__xx___xxxxx_x_x___(button._xx_xxxxxxx_x__x___xxx__);
            Rectangle popupBounds = buttonBounds;
            popupBounds.Width = 300d;
            if (popupKind == default(_______x_x___x__xxx__))
            {
                var tagPopup = new ___xxxx__xx_xxx________(this, popupBounds, button._xx_xxxxxxx_x__x___xxx__.ParentWindow, ____x_xx___xxx____x__x__, Guid.Empty, false, true, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("H}tMF@Q\u0012\r+'18\u0007\u0019\u0011UÃêäþèÄØÖî¸¸ª", "°åò\u0081o\u007F\u0008|Ý~¶yé¯\n"), 0, false));
                _xx__xx___xx____x_x_____ = tagPopup;
            }
            else if (popupKind == _______x_x___x__xxx__._x___xxx_x__xx_x___xxx_)
            {
                var linkPopup = new __xxx_xxx_x_xxx_x_xxx__(this, popupBounds, button._xx_xxxxxxx_x__x___xxx__.ParentWindow, ____x_xx___xxx____x__x__, new List<Guid>(), false, true, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("J\u007FzsDBW\u0014\u000F)9?:\u0005\u001F\u0017WÁäúüêÂÞÔìÞ¡", "u*mûS,rYôà\u008Cç"), 0, false));
                // The link popup's text is set and _xx___x__xxxx___x_xxx__x called only when its
                // __xx_xx__xx_x_x_x____xx flag is set.
                if (linkPopup.__xx_xx__xx_x_x_x____xx)
                {
                    linkPopup._xxxxx_____xx_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("`QH1(72p+\u0003'\u001BæûÊîô×ß", "\tçWä§\u001CLÎ;"), 0, false), false);
                    linkPopup._xx___x__xxxx___x_xxx__x();
                }
                _xx__xx___xx____x_x_____ = linkPopup;
            }
            else if (popupKind == _______x_x___x__xxx__._xx__x_x_x___x___x____)
            {
                // The window call runs before the bounds are widened. Setting Left to the button's
                // Right minus the width keeps the right edges lined up: a button whose right edge
                // is at 900 gives a popup from 500 to 900.
                __x_xx_x_____xx_x_xxxx_x.___x__x_xxx_xxx___x__x_(false);
                popupBounds.Width = 400d;
                popupBounds.Left = buttonBounds.Right - popupBounds.Width;
                _xx__xx___xx____x_x_____ = popupFactory.__xxx__xx__x____x__x__x_(popupBounds, button._xx_xxxxxxx_x__x___xxx__.ParentWindow);
            }
            if (_xx__xx___xx____x_x_____ != null)
            {
                // The handler reads the popup property each time it runs instead of capturing one
                // popup, and does nothing unless ___xxxx_xx_xxxx___x is above zero and the item is
                // not a ___x____xx_x_x_xxx___xxx.
                _xx__xx___xx____x_x_____.__xx_xx__xx__x__xx_x____ += (sender, e) =>
                {
                    if (e._x_x_x_______xxxx___ is ___x____xx_x_x_xxx___xxx)
                        return;
                    if (e.___xxxx_xx_xxxx___x > 0)
                    {
                        bool disposePopup = true;
                        // For items of the default kind, a Separator first mod is ignored, the
                        // __x_____x_x_x__xx_x_xx_x case and a held Command or Control key each go
                        // their own way and return before the popup is disposed, and only a plain
                        // selection opens the item and falls through to the dispose step.
                        if (e._x_x_x_______xxxx___.___xxxxx_xx_xxx_x_xxxx__ == default(__xx_x___x__x__x_xx_x))
                        {
                            if (e._x_x_x_______xxxx___.____xx____xxx___xx_xx_ != null && e._x_x_x_______xxxx___.____xx____xxx___xx_xx_[0].ModType == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.Separator)
                                return;
                            if (e.__x_____x_x_x__xx_x_xx_x)
                            {
                                __xxx_x__xx_x_x__xx_xx__._xx_x__xx__xx__x_xxx_xx_(e._x_x_x_______xxxx___._xx_____xxxx_x_x_x_xx_x.Id);
                                return;
                            }
                            if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
                            {
                                ____x_xx___xxx____x__x__.__xx_x_x__x_xxx_xxx___x(e._x_x_x_______xxxx___._xx_____xxxx_x_x_x_xx_x);
                                return;
                            }
                            // The service may throw _____x_x_xx__x_xxx___x_ here; it is caught and
                            // turned into an Error message built with the service's
                            // ___x___xxxx_xx__x___xx_, and the popup is still disposed afterwards.
                            try
                            {
                                ____x_xx___xxx____x__x__._xx___xx__x_xx__x_x_x(e._x_x_x_______xxxx___._xx_____xxxx_x_x_x_xx_x);
                            }
                            catch (WelreLio._xxxx__x__xxx_xx_xx_x_x_._____x_x_xx__x_xxx___x_)
                            {
                                var message = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xx___x__xxxx__xxx(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("1æùâùøÃ\u0083àÓ\u00AD¼·¿ª¬\u009F£\u0088k\u007Fqc{", "\u009DS¤æo<"), 0, false), ____x_xx___xxx____x__x__.___x___xxxx_xx__x___xx_, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Error, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.None);
                                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(message);
                            }
                        }
                        else if (e._x_x_x_______xxxx___.___xxxxx_xx_xxx_x_xxxx__ == __xx_x___x__x__x_xx_x.___xx_x__x_______xxx____)
                        {
                            // Whitespace-only text keeps the popup open, shows a localized text in
                            // it with true, and skips the dispose step below.
                            if (_xx__xx___xx____x_x_____._xxxxx_xxxxx_x__xxx_xxx.Trim().Length == 0)
                            {
                                disposePopup = false;
                                _xx__xx___xx____x_x_____._xxxxx_____xx_xx___x__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "Ì¦7ªÚÒ¼P"), 0, false), true);
                            }
                            else if (_xx__xx___xx____x_x_____ is ___xxxx__xx_xxx________)
                            {
                                // Tag popup: the text is split on semicolons and each trimmed,
                                // non-empty part is looked up, so "a; ;b" yields the names "a" and
                                // "b". A name that is found goes to _x______xxx__xxxx______x; a
                                // name that is not found is logged and skipped, and the rest of
                                // the list continues.
                                string text = _xx__xx___xx____x_x_____._xxxxx_xxxxx_x__xxx_xxx.Trim();
                                if (text.Length > 0)
                                {
                                    foreach (string part in text.Split(';'))
                                    {
                                        string name = part.Trim();
                                        if (name.Length > 0)
                                        {
                                            var found = ____x___x_x________xxx_._x_x______xxx__x__xxxxx(____x_xx___xxx____x__x__, Guid.Empty, name);
                                            if (found.Succeeded())
                                                ____x_xx___xxx____x__x__._x______xxx__xxxx______x(found.Id, true, null);
                                            else
                                                Log._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("mSP,\"*u(\u000CJ\u0012\n\u001Açùñ»ÖÁßÂÙ\u00AD¸ó®\u0098\u0098\u008AÖ\u00865q", ""), new object[] { name }), 347);
                                        }
                                    }
                                }
                            }
                            else if (_xx__xx___xx____x_x_____ is __xxx_xxx_x_xxx_x_xxx__)
                            {
                                // Link popup: the untrimmed text goes to _xx_x_xxx___x__x_xx_x___,
                                // whose callback passes the resulting thought id to
                                // _x______xxx__xxxx______x.
                                ____x___x_x________xxx_._xx_x_xxx___x__x_xx_x___(____x_xx___xxx____x__x__, Guid.Empty, _xx__xx___xx____x_x_____._xxxxx_xxxxx_x__xxx_xxx, thoughtId =>
                                {
                                    ____x_xx___xxx____x__x__._x______xxx__xxxx______x(thoughtId, true, null);
                                });
                            }
                        }
                        // Reached by every path above that did not return early, including an
                        // unmatched item kind.
                        if (disposePopup)
                            _xx__xx___xx____x_x_____.Dispose();
                    }
                };
            }
        }
        /// <summary>
        /// Handles the service event _x_x____xx_______x_x____, subscribed in the constructor and
        /// removed in __xx_x____xx_xxx____xx_. Only attachments that pass all four checks are
        /// processed, and only when the source does not already have an item of kind Icon.
        /// </summary>
        public void _xxx___x_x_xxxxxx_____(object sender, WelreLio._xx_xx_x__xx______x____x._xx__xxx__xx_x___x_x___x e)
        {
            foreach (var attachment in e._x__x___x__xx_xx_x___)
            {
                // Declared inside the loop body, so each callback below keeps the path and
                // location of its own attachment even when it runs after the loop has moved on.
                string tempPath;
                string location;
                if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__xx_______xxx___x_x_
                    && attachment.Type == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.Url
                    && attachment.Location.StartsWith(DecodeString("", ""))
                    && attachment.SourceType == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Thought)
                {
                    var existing = ____x_xx___xxx____x__x__._x__xx_xx_x_xx__xxxxx_(attachment.SourceId, attachment.SourceType, true, false).Item;
                    if (existing.FirstOrDefault(item => item._xxxx_x____xxxx__x___xx == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.Icon) == null)
                    {
                        // Drops the first seven characters of the location; the file name is
                        // derived from the rest and the temporary path adds a decoded suffix
                        // inside the platform folder.
                        location = attachment.Location.Substring(7);
                        string fileName = WelreLio._xxxx__x__xxx_xx_xx_x_x_._xx____x_x_xx_x_x_xx____._____xx_x__xxxxx__xxxxx_(location);
                        tempPath = Path.Combine(_xxxxx_____x_xxxx___x._____x__xxx_xx____x__xxx._xxx_x__x_xx__x_x___xxxx(), fileName + DecodeString("l9>0", "'D*¬Óª¸"));
                        // Passes 200 with two callbacks: the first hands the temporary file to the
                        // service and then deletes it, and the second only logs the location, so
                        // the failure path deletes nothing.
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._xx____x_x_xx_x_x_xx____.__x_x__xx_x_xx_xxxx____x(fileName, tempPath, 200, () =>
                        {
                            ____x_xx___xxx____x__x__._x_x_xxxx_xx__x_xx__xx(attachment.SourceId, tempPath);
                            File.Delete(tempPath);
                        }, () =>
                        {
                            Log._xxxxxxx__xxxxxxx____xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("ñß¬\u00A0¶¾Á\u009C\u0080Ö\u0099j{}vNIK\u0016z6*$0\u0014\u0006\u001CU\u001Aìø±ã¯Û", "ø´\u0006\u0004Ï%Fn!k"), new object[] { location }), 388);
                        });
                    }
                }
            }
        }
        public void _xxxx_xxx_xx___x__x_xx_x()
        {
            // Does nothing when the component has no _x____xx____x___xxx_xxxx.
            if (_xxx_xxxxx___xx_____x_x_ != null)
            {
                _xxx_xxxxx___xx_____x_x_._x____x_xxxxxxxxx____x(false);
            }
        }
        /// <summary>
        /// Builds the whole view. The order matters: the service must exist before the toolbar, the
        /// calendar and the stage view are created, stageView must exist before stageWidget wraps
        /// it, and the side tabs and tipsPaned are wired into the panes before the drag, drop and
        /// pointer handlers are attached to stageWidget.
        /// </summary>
        public __x_x_x__x__xxx_xxxx__x(WelreLio._xx_xx_x__xx______x____x._________x__x__xx__x_x_x startup, Guid brainId, WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x_xx____x_x______x__xx viewKind, __xxx_x___xx___xx_x_xxxx.__xxx_______x_xx___x__xx orientation)
        {
            ____x_xx___xxx____x__x__ = _xxxxx_____x_xxxx___x.Services.__xxxxx_x_xx_x_x_x___<WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx>();
            // The service keeps a reference to this view in ___x_xxxxxxx_xxx_xx__x.
            ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_.___x_xxxxxxx_xxx_xx__x = this;
            // Delegate that is true only on the UI thread, where Invoke is not required, and while
            // the static _x_xx_x__x___x_x_x_xxx is set.
            ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._xxx__xx__xx_x_x_x___x_ = () => !Xwt.Application.InvokeRequired && _xxxx_xx____x_xx__xx._x_xx_x__x___x_x_x_xxx;
            ____x_xx___xxx____x__x__._x_x____xx_______x_x____ += _xxx___x_x_xxxxxx_____;
            var searchBox = new WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx__xx_x_xx_xxx__xx_xx(this, WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx__xx_x_xx_xxx__xx_xx._x_xxx_xxx___xxx___xxxxx._____xxx___x_xx__xx___x, true, false, true, true, true, true, true, true, true) {_x_xxxxxxxx_______xx___x = true, ___x___x_______x_xxx_x = true};
            toolbar = new ____x_x_x_x_xx_xx_xx_x_x (brainId, ____x_xx___xxx____x__x__, __xxx_x__xx_x_x__xx_xx__.__x_x_____x__x____xx_x_, __xxx_x__xx_x_x__xx_xx__._x__x______x_xxx_x_xx___, __xxx_x__xx_x_x__xx_xx__.___x___xxx_xxx_x_xxx_xx, __xxx_x__xx_x_x__xx_xx__._xxx_xxx__xxx_x______x__, __xxx_x__xx_x_x__xx_xx__._xx___x__x_x_x__xx___, searchBox, 40d){BackgroundColor = _x__xx__xx__xxxx_xx__x_._xx__x_x_xx__x_xxxx__xxx};
            _xxxxx_____x_xxxx___x.Platform.SetWantsLayer(toolbar, true);
            _xx_x____x_x_x_____xx.____x_xx_x_xx_xxx_x__x_ = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("|YV(\u001A=5\u0006\u0006\u0007Y-àíáùÉëÝÓÜ°®", "À?Bîp±¿?Y2Õ\u000Bn"), 0, false);
            // Relays out only when the window's __x_x_x_x_xxxx_x_x__xxxx is set; that same flag
            // makes ___x_x_________xxxxxxxxx test the search text.
            _xx_x____x_x_x_____xx.____xx__x_x_xxxxx_x_xx_x += (sender, e) =>
            {
                if (__x___xx___xxx____xxx__ != null && __x___xx___xxx____xxx__.__x_x_x_x_xxxx_x_x__xxxx) {
                    ___x_x_________xxxxxxxxx();
                }
            };
            _xx_x____x_x_x_____xx._xxxxx_x______xx__xx_xxx += OnSearchActivated;
            // This handler and the GotFocus one below do the same two steps, so either path marks
            // the component's _xxx______xx_xxxx_x__xx and calls _xxx_x__xx__x____xxx_x with the
            // search box.
            _xx_x____x_x_x_____xx.__xxx________xx_xx_x___x._x_xx__xx__x___x_xx__ += (object sender, EventArgs e) =>
            {
                __xxx_x__xx_x_x__xx_xx__._xxx_x__xx__x____xxx_x(_xx_x____x_x_x_____xx);
                _xxx_xxxxx___xx_____x_x_._xxx______xx_xxxx_x__xx = true;
            };
            _xx_x____x_x_x_____xx.GotFocus += (object sender, EventArgs e) =>
            {
                __xxx_x__xx_x_x__xx_xx__._xxx_x__xx__x____xxx_x(_xx_x____x_x_x_____xx);
                _xxx_xxxxx___xx_____x_x_._xxx______xx_xxxx_x__xx = true;
            };
            _x_xx__xxxxxx___x_x__x__ = new _x_x_x_xx_x_____x__xx___(this);
            _x_xx__xxxxxx___x_x__x__._____xxxxxxx__xx__x____x.___xx__x___xx___x__x__x_ = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__xxxxxx_x___x_x___xxx;
            // The first weekday follows a setting: Monday when _xxx_xx____xxxx__xx___x_ is true,
            // Sunday otherwise.
            _x_xx__xxxxxx___x_x__x__._x_x_____x_x____x___x_x._x__x__xx________xxx_x_x = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._xxx_xx____xxxx__xx___x_ ? DayOfWeek.Monday : DayOfWeek.Sunday;
            // All sizes start at 0, matching calendarVisible starting false.
            mainPaned = new __xxx_x___xx___xx_x_xxxx
            {
                ___xxxxxxx_xxx__xx____x_ = __xxx_x___xx___xx_x_xxxx.__xxx_______x_xx___x__xx._x__x_____x__xx_xxx___x_,
                __x___xxx_x__xxx_xxx___ =__xxx_x___xx___xx_x_xxxx._xxxx_x_xx__x_x___x_xxx_._x_xx_x_x_x_xx_xxxx_x___,
                _x_x_xxxxxx___xx________ = false,
                _xx____xx_xxxx_xx___x__x = false,
                __xx_xxx_xx__xxxxxx_x__x = false,
                _x__xxxx__x_x__x_xxxxx_ = 0,
                _x_____xx__xx_xx_x__x_x_ = 0,
                __x_x_xxx__xx_x_xx___xxx = 0,
                __x__x_x_xx__xx_xx_x_xx = false
            };
            _xxxxx_____x_xxxx___x.Platform.SetWantsLayer(mainPaned, true);
            // Added before mainPaned and the toolbar; ___x_x_________xxxxxxxxx decides which of
            // the three is visible.
            overlayCanvas = new DrawCallbackCanvas(DrawOverlay);
            AddChild(overlayCanvas);
            // Starts with zero sizes, matching sidePanelVisible starting false; 400 is set on
            // __xx____x_x__x__x_x__x_.
            _xx_x_xx_xxx___xx_x__x = new __xxx_x___xx___xx_x_xxxx {
                ___xxxxxxx_xxx__xx____x_ = __xxx_x___xx___xx_x_xxxx.__xxx_______x_xx___x__xx.___x_x_xxx_x___x__x__,
                __x___xxx_x__xxx_xxx___ = __xxx_x___xx___xx_x_xxxx._xxxx_x_xx__x_x___x_xxx_._x_xx_x_x_x_xx_xxxx_x___,
                _x_x_xxxxxx___xx________ = false,
                _xx____xx_xxxx_xx___x__x = false,
                __x__x_x_xx__xx_xx_x_xx = false,
                __xx_xxx_xx__xxxxxx_x__x = false,
                _x__xxxx__x_x__x_xxxxx_ = 0,
                _x_____xx__xx_xx_x__x_x_ = 0,
                __xx____x_x__x__x_x__x_ = 400
            };
            mainPaned.__xx____x_xxxxxx_x_xx___ = _xx_x_xx_xxx___xx_x__x;
            // calendarPaned carries the calendar object in one slot and that object's
            // _x_x_____x_x____x___x_x in the other, and it becomes mainPaned's second slot.
            calendarPaned = new __xxx_x___xx___xx_x_xxxx {
                ___xxxxxxx_xxx__xx____x_ = __xxx_x___xx___xx_x_xxxx.__xxx_______x_xx___x__xx.___x_x_xxx_x___x__x__,
                __x___xxx_x__xxx_xxx___ = __xxx_x___xx___xx_x_xxxx._xxxx_x_xx__x_x___x_xxx_._x_xx_x_x_x_xx_xxxx_x___,
                _x_x_xxxxxx___xx________ = false,
                _xx____xx_xxxx_xx___x__x = false,
                __xx_xxx_xx__xxxxxx_x__x = false,
                _x__xxxx__x_x__x_xxxxx_ = 0,
                _x_____xx__xx_xx_x__x_x_ = 160,
                __x_x_xxx__xx_x_xx___xxx = 0,
                __x__xx_xx____________xx = 100,
                __x__x_x_xx__xx_xx_x_xx = false
            };
            _xxxxx_____x_xxxx___x.Platform.SetWantsLayer(calendarPaned, true);
            calendarPaned.__xx____x_xxxxxx_x_xx___ = _x_xx__xxxxxx___x_x__x__;
            calendarPaned._x_x__xxx__xxxx__x_x___ = _x_xx__xxxxxx___x_x__x__._x_x_____x_x____x___x_x;
            mainPaned._x_x__xxx__xxxx__x_x___ = calendarPaned;
            // Only the orientation comes from the constructor argument; the sizes are set once
            // tipsPaned and the component are placed in it.
            _xx___xx___x_x__xxxxx_ = new __xxx_x___xx___xx_x_xxxx {
                ___xxxxxxx_xxx__xx____x_ = orientation,
            };
            // On this event the static refresh runs, the component's _x___xx_x___xx___xxx_ is set
            // to the opposite of _x_x_x_x____x_x_x____xx_, and focus moves to the search box when
            // _xxx_xxxxxx_____x__x__x_ is false and the component flag ___x___xx_xx___xxx____x is
            // set.
            _xx___xx___x_x__xxxxx_.__x__xx_xx_x_x__xx_xx += delegate(object sender, EventArgs e)
            {
                ___x_x____xxxx_x_xx_____.__xx_x_xxxxxxxx_x__xx__();
                _xx____xx_x_x_x__x_xx_x._x___xx_x___xx___xxx_ = !_x_x_x_x____x_x_x____xx_;
                if (!_xxx_xxxxxx_____x__x__x_ && _xx____xx_x_x_x__x_xx_x.___x___xx_xx___xxx____x) {
                    _xx_x____x_x_x_____xx.SetFocus();
                }
            };
            _xxxxx_____x_xxxx___x.Platform.SetWantsLayer(_xx___xx___x_x__xxxxx_, true);
            _xx_x_xx_xxx___xx_x__x.__xx____x_xxxxxx_x_xx___ = _xx___xx___x_x__xxxxx_;
            stageView = _xxxxx_____x_xxxx___x.Platform.______xx______xxxxxxx_xx(____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_);
            // Startup steps: the startup values go to the static _xx__xxxx___x_x___x_xx_x,
            // CheckInstallIds runs on the thread pool with its exceptions logged,
            // startup.__x_x_xxxx_x__xx___x__ runs only when the static flag
            // __x__xx___xx__xx__x_x_xx is false, and the startup object, a state value and
            // viewKind are then passed to the service in that order.
            _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._xx__xxxx___x_x___x_xx_x(startup.___xxx_xx_______xx___x__, startup._x_x_x__x_xx____xx__xxx_);
            WelreLio.___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__.EnableExceptionLogging(Task.Run(() => CheckInstallIds()));
            if (!_xxxxx_____x_xxxx___x.__x__xx___xx__xx__x_x_xx)
                startup.__x_x_xxxx_x__xx___x__();

            ____x_xx___xxx____x__x__.____xx_______x_xx___(startup);

            ____x_xx___xxx____x__x__._xx_xxx____x_xxxxxx__xx_(WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx._xx___xxx___x_xx_x_xx__, null);

            ____x_xx___xxx____x__x__._xx_______x__xx_x_____x(viewKind);

            // The native stage view becomes an Xwt widget whose size is set from outside, so it
            // takes whatever bounds its pane gives it.
            stageWidget = Toolkit.CurrentEngine.WrapWidget(stageView, NativeWidgetSizing.External, true);
            // Same constructor call as in __x_x___xx_x_xxxx__xx_xx, which disposes and replaces
            // this component later.
            _xx____xx_x_x_x__x_xx_x = new ____x____x_x__xxx_xxxxx_(____x_xx___xxx____x__x__, _x__x_x_xx__xx_x___xx___.__xx__xx__xx_xxxxxx__x);
            sidePanelTabs = new XTabBar();
            // primaryTab and its component are created only when _x_x_x____x________x__ is false.
            // Selecting primaryTab ?? secondaryTab falls back to the related thoughts tab
            // otherwise, and OnSyncCompleted and ApplySyncResult test the same setting before
            // using the component.
            if (!_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_x____x________x__) {
                _xxxxx_____x_x__x_x_x_xx = new _xx__xx_x_x_x_____x_xxx(____x_xx___xxx____x__x__, this);
                primaryTab = sidePanelTabs._x__xx_x__xxx____x_x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "õäÛ¤Áy\u0012Û"), 0, false), _xxxxx_____x_x__x_x_x_xx);
            }
            _xxx_x__x_x___x__x__xx = new RelatedThoughtsPanel(____x_xx___xxx____x__x__, this);
            secondaryTab = sidePanelTabs._x__xx_x__xxx____x_x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "ál~Ã=Ì\u0097·\u0011õ/\t"), 0, false), _xxx_x__x_x___x__x__xx);
            sidePanelTabs._xx_xxxxxxx______x__xx__ = primaryTab ?? secondaryTab;
            _xx_x_xx_xxx___xx_x__x._x_x__xxx__xxxx__x_x___ = sidePanelTabs;
            tipsPaned = new __xxx_x___xx___xx_x_xxxx{
                ___xxxxxxx_xxx__xx____x_ = __xxx_x___xx___xx_x_xxxx.__xxx_______x_xx___x__xx._x__x_____x__xx_xxx___x_,
                __x___xxx_x__xxx_xxx___ = __xxx_x___xx___xx_x_xxxx._xxxx_x_xx__x_x___x_xxx_._x_xxxx__xx___xxxxxxx_,
                __x__x_x_xx__xx_xx_x_xx = false,
                _x_x_xxxxxx___xx________ = false,
                _xx____xx_xxxx_xx___x__x = false,
                __xx_xxx_xx__xxxxxx_x__x = false,
                _x__xxxx__x_x__x_xxxxx_ = 0,
                _x_____xx__xx_xx_x__x_x_ = 0,
            };
            // tipsBarVisible starts false to match the zero sizes above, so the first setter call
            // with true is not skipped by its equality check.
            tipsBarVisible = false;
            var tipsBar = new HBox{HeightRequest = 30};
            tipsPaned.__xx____x_xxxxxx_x_xx___ = tipsBar;
            tipsPaned._x_x__xxx__xxxx__x_x___ = stageWidget;
            _xx___xx___x_x__xxxxx_.__xx____x_xxxxxx_x_xx___ = tipsPaned;
            _xx___xx___x_x__xxxxx_._x_x__xxx__xxxx__x_x___ = _xx____xx_x_x_x__x_xx_x;
            // The values 200, 200, 300 and 150 are set on _xx___xx___x_x__xxxxx_ after both of its
            // slots are filled.
            _xx___xx___x_x__xxxxx_.__xx____x_x__x__x_x__x_ = 200;
            _xx___xx___x_x__xxxxx_._xx_x_xxx_xx__xxxxxx__xx = 200;
            _xx___xx___x_x__xxxxx_.______x_xx__x____x_x___x = 300;
            _xx___xx___x_x__xxxxx_.__x__xx_xx____________xx = 150d;
            var tipLabel = new _x_x__xxxx_x_xx_xx_x____(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", ""), 0, false)){MarginLeft = 5};
            tipsBar.PackStart(tipLabel);
            // Help button that cannot take focus; clicking it runs the __xxx__xxxxxxx_xx__xxx
            // command with argument kind ___x__xx_xxxxxxxx___xxx_.
            var helpButton = new _xx__xx_____xxxx_(DecodeString("\u0089\u008C\u008E°\u008B`aa8YAXYM/7`\u001C1\u0002\r\u0014\u000BQÅáûèÇýÑÕ\u0090µ¢´", "D³C¢g\u0088³"), ButtonStyle.AlwaysBorderless){MarginRight = 5, CanGetFocus = false};
            helpButton._x_xxxx______x_xx___xxxx += delegate {
                __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x.__xxx__xxxxxxx_xx__xxx>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
            };
            tipsBar.PackEnd(helpButton);
            var tipsButton = new _x_x__xx_xxx_xx__x___x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("_zx\\xFX42={\n\n\u000F\u0006*\u001Aöâæï", "ìØ\u008A¾¢o\u0010g¯¸"), 0, false)){MarginRight = 2, MarginTop = 2, MarginBottom = 2};
            tipsButton.Clicked += delegate {
                __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._____x_xx_xx__xxxxx__x>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
            };
            tipsBar.PackEnd(tipsButton);
            
            stageWidget.SetDragDropTarget(_xx__x___xx_x_x_xx__x_x_._xx___xx_xx_xxxxxx_xx__);
            // Converts the Xwt point to the float point type and lets the service decide whether a
            // drag may start there.
            stageWidget.ShouldPreventDragByLocation = delegate(Xwt.Point location) {
                return ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._xx_x__xx_xx___x_x__x(new CoreFx.System.Drawing._x_xx__x__x_xx_____xxx_x((float)location.X, (float)location.Y));
            };
            // Ignores drags while the stage widget is not on screen. On macOS the window's Y is
            // taken off the widget origin and the result taken off the Y position: window Y 100,
            // widget origin Y 160 and pointer Y 300 give 300 - 60 = 240, while other platforms
            // keep 300.
            stageWidget.DragOver += delegate(object sender, Xwt.DragOverEventArgs e) {
                if (!_x_x_x_x_x_xxx_xx_____x.IsVisibleOnScreen(stageWidget))
                    return;

                var now = DateTime.Now;

                var position = _xxxxx_____x_xxxx___x.Platform.__xx_x_xx__xx___xx_(stageWidget, e.Position);
                var origin = _xxxxx_____x_xxxx___x.Platform._x_xx_x_x_xx_xx_xxx_x(stageWidget);
                origin.Y -= ParentWindow.Y;

                var point =
                    new CoreFx.System.Drawing._x_xx__x__x_xx_____xxx_x(
                        (float)position.X,
                        WelreLio.Common.ClientInfo.IsMacOS
                            ? (float)position.Y - (float)origin.Y
                            : (float)position.Y);

                object target = ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_.__x__x___x____xx__x____(point, WelreLio.__xxxxx___xx____x__xx__._xx__________x__xxx___x.__x_xx__xx_____xx__xxx__x);

                // Both point fields get the same point, both time fields the same moment and both
                // target fields the same hit-test result, because drag-over is reported as a
                // single step.
                var dragInfo =
                    new WelreLio.__xxxxx___xx____x__xx__._x_xxxxxx__x______x_x{
                        _x__xx_x_x_____x___x___x=WelreLio.__xxxxx___xx____x__xx__._xx__________x__xxx___x.__x_xx__xx_____xx__xxx__x,
                        _x____x__xxx____x__xxxx=WelreLio.__xxxxx___xx____x__xx__._xxxxx__x__x_____x_x_x.UnknownIPFormat,
                        __xx_xx___xxxx___x_xxx=target,
                        ____________x_x_xx___xx=now,
                        _x_x__xx_xxxx___xx_x____=point,
                        _xxxxx___x___xx__x___x_x=point,
                        _x_____x___x___x_xxxxxx_=now,
                        __xx_xx__xx___xxxx__x=target
                    };

                ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._x__x___x__x___xxxxx____(dragInfo, false);

                // The allowed action depends only on whether the data carries URIs, not on the
                // hit-test target.
                bool hasUris = e.Data.HasType(Xwt.TransferDataType.Uri);
                e.AllowedAction = _xx__x___xx_x_x_xx__x_x_._xxx___xx__xx__x_x__x_x(hasUris, Xwt.DragDropAction.All);
            };
            stageWidget.DragDrop += delegate(object sender, Xwt.DragEventArgs e) {
                // Success is set before anything is checked, so the drop is reported as accepted
                // even when no data path below matches.
                e.Success = true;

                Log._xxxxxxx__xxxxxxx____xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("", "H\u0016VmÒbN/"), new object[] { e.Position }), 612);

                // Data that ______xx____xxx___x____ recognises is handed to it whole, and the
                // point and target are never computed.
                if (______xx____xxx___x____._xxx__xxxx__x_xxxx__x__(e.Data))
                {
                    ______xx____xxx___x____._xx___xxx__x_xxxx__x__x_(e.Data);
                    return;
                }

                var now = DateTime.Now;

                var position = _xxxxx_____x_xxxx___x.Platform.__xx_x_xx__xx___xx_(stageWidget, e.Position);
                var origin = _xxxxx_____x_xxxx___x.Platform._x_xx_x_x_xx_xx_xxx_x(stageWidget);
                origin.Y -= ParentWindow.Y;

                var point =
                    new CoreFx.System.Drawing._x_xx__x__x_xx_____xxx_x(
                        (float)position.X,
                        WelreLio.Common.ClientInfo.IsMacOS
                            ? (float)position.Y - (float)origin.Y
                            : (float)position.Y);

                object target = ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_.__x__x___x____xx__x____(point, WelreLio.__xxxxx___xx____x__xx__._xx__________x__xxx___x.__x_xx__xx_____xx__xxx__x);

                var dropInfo =
                    new WelreLio.__xxxxx___xx____x__xx__._x_xxxxxx__x______x_x{
                        _x__xx_x_x_____x___x___x=WelreLio.__xxxxx___xx____x__xx__._xx__________x__xxx___x.__x_xx__xx_____xx__xxx__x,
                        _x____x__xxx____x__xxxx=WelreLio.__xxxxx___xx____x__xx__._xxxxx__x__x_____x_x_x.UnknownIPFormat,
                        __xx_xx___xxxx___x_xxx=target,
                        ____________x_x_xx___xx=now,
                        _x_x__xx_xxxx___xx_x____=point,
                        _xxxxx___x___xx__x___x_x=point,
                        _x_____x___x___x_xxxxxx_=now,
                        __xx_xx__xx___xxxx__x=target
                    };

                // Unlike the drag-over info, this one sets _x__xxxx__x_xxx_x___x__x before the
                // payload is chosen.
                dropInfo._x__xxxx__x_xxx_x___x__x = true;

                var textHandler = __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._xxx_______x_xxxxxx_____>();
                // The custom format is tried first, then text accepted by either check, then URIs;
                // only the first match is used. For the custom list, items whose
                // ___x_x__xxxx__xxxx_xx___ is false get the default action. The dictionary Add
                // throws ArgumentException if two items share a ___xx____x_x__xxxx__x__x.
                if (e.Data.HasType (_xxxxx_____x_xxxx___x.__x_xx_x___x_x_xx_xxx_x)) {
                    dropInfo._x_xxx_x____x__xx__xxx__ = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.__xxx__x_x_xxx__xx__x_xx.____x_x_x__x__xx___x____(e.Data.GetValue (_xxxxx_____x_xxxx___x.__x_xx_x___x_x_xx_xxx_x) as byte[]);
                    var action = _xx__x___xx_x_x_xx__x_x_.____xxx_xx__xxxxxx__xx_(true, Xwt.DragDropAction.All);
                    dropInfo._x_xx__xxxxx_x_xx__x__x_ = new Dictionary<string, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___>();
                    foreach (var item in (dropInfo._x_xxx_x____x__xx__xxx__ as WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.__xxx__x_x_xxx__xx__x_xx).____x_xxxxxx_xxx_x_x__) {
                        dropInfo._x_xx__xxxxx_x_xx__x__x_.Add(item.___xx____x_x__xxxx__x__x, !item._xx__xxxx_x__x_x_x_x__x.___x_x__xxxx__xxxx_xx___ ? default(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___) : action);
                    }
                } else if (e.Data.HasType(Xwt.TransferDataType.Text)
                    && (WelreLio.___x_xxx_x__x_x_____xxx.__x_x_xx__x_x_xxxxx___x_._x_xx___x_xxx___x__x_x(e.Data.Text, false) || textHandler != null && textHandler.____xx_xxx_xxx_x__xxx_x(e.Data.Text))) {
                    dropInfo._x_xxx_x____x__xx__xxx__ = new[] { e.Data.Text };
                    var action = _xx__x___xx_x_x_xx__x_x_.____xxx_xx__xxxxxx__xx_(true, Xwt.DragDropAction.All);
                    dropInfo._x_xx__xxxxx_x_xx__x__x_ = ____x_xx___xxx____x__x__.___x__x_x__x__xxxx_xx_x(action, dropInfo._x_xxx_x____x__xx__xxx__ as string[]);
                } else if (e.Data.HasType(Xwt.TransferDataType.Uri)) {
                    // URIs are reduced to their LocalPath strings, so the drop sends paths rather
                    // than URIs.
                    dropInfo._x_xxx_x____x__xx__xxx__ = e.Data.Uris.Select(uri => uri.LocalPath).ToArray();
                    var action = _xx__x___xx_x_x_xx__x_x_.____xxx_xx__xxxxxx__xx_(true, Xwt.DragDropAction.All);
                    dropInfo._x_xx__xxxxx_x_xx__x__x_ = ____x_xx___xxx____x__x__.___x__x_x__x__xxxx_xx_x(action, dropInfo._x_xxx_x____x__xx__xxx__ as string[]);
                }

                // Nothing is forwarded when none of the three data types matched.
                if (dropInfo._x_xxx_x____x__xx__xxx__ != null) {
                    ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._x__x___x__x___xxxxx____(dropInfo, false);
                }
            };

            // Every button press is marked handled, including buttons not listed below.
            stageWidget.ButtonPressed += (object sender, Xwt.ButtonEventArgs e) => {
                e.Handled = true;
                switch (e.Button) {
                case Xwt.PointerButton.ExtendedButton1:
                    __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._xx__x_x_x___x___xxxxxx_>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____._____x_xxxx__x__x_x_____));
                    break;

                case Xwt.PointerButton.ExtendedButton2:
                    __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._______xxx_xx____x__x_xx>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____._____x_xxxx__x__x_x_____));
                    break;

                // The middle button switches between Attachments and Thumbnails; in any other view
                // mode it does nothing.
                case Xwt.PointerButton.Middle:
                    if (____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._x__xx__x_xxx__x____xx_.ViewMode == WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_._x_x___xx_xx__xx_xxxx_x_.Attachments)
                        ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._x__xx___x_xxx_____x__(WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_._x_x___xx_xx__xx_xxxx_x_.Thumbnails);
                    else if(____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._x__xx__x_xxx__x____xx_.ViewMode == WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_._x_x___xx_xx__xx_xxxx_x_.Thumbnails)
                        ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._x__xx___x_xxx_____x__(WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_._x_x___xx_xx__xx_xxxx_x_.Attachments);
                    break;

                case Xwt.PointerButton.Left:
                    _xx_x____x_x_x_____xx.SetFocus();
                    break;
               }
                
            };
            // mainPaned is added before the toolbar; overlayCanvas was added earlier.
            AddChild(mainPaned);
            AddChild(toolbar);

            // Created last; only the _xx__x_x_x___x___x____ popup kind uses it.
            popupFactory = new _x_x_x_xxx_xx_____xx_x_(this, ____x_xx___xxx____x__x__);
        }
        protected override void OnBoundsChanged ()
        {
            ___x_x_________xxxxxxxxx();
        }
        /// <summary>
        /// Outside overlay mode the toolbar gets a strip of its HeightRequest at the top and
        /// mainPaned gets the rest: Bounds height 600 and toolbar height 40 put mainPaned from 40
        /// to 600. When the window flag __x_x_x_x_xxxx_x_x__xxxx is set, mainPaned gets the full
        /// Bounds instead and the toolbar sits over it, shifted up by its own height while the
        /// search text is empty.
        /// </summary>
        public void ___x_x_________xxxxxxxxx()
        {
            var bounds = Bounds;
            if (!overlayMode) {
                bool toolbarOverlaps = __x___xx___xxx____xxx__ != null && __x___xx___xxx____xxx__.__x_x_x_x_xxxx_x_x__xxxx;
                if (toolbarOverlaps) {
                    if (_xx_x____x_x_x_____xx.__x_x_____xx__xx_xx_xxx_.Length == 0) {
                        bounds.Top -= toolbar.HeightRequest;
                    }
                }
                bounds.Height=toolbar.HeightRequest;
                SetChildBounds(toolbar,bounds);
                if (toolbarOverlaps) {
                    bounds = Bounds;
                } else {
                    // Starts mainPaned where the toolbar strip ends and stretches it to the bottom
                    // of the canvas.
                    bounds.Top=bounds.Bottom;
                    bounds.Bottom = Bounds.Bottom;
                }
                SetChildBounds(mainPaned,bounds);
            }
            else
            {
                // In overlay mode the overlay canvas covers everything and the other two children
                // get Rectangle.Zero.
                SetChildBounds(overlayCanvas,Bounds);
                SetChildBounds(toolbar,Rectangle.Zero);
                SetChildBounds(mainPaned,Rectangle.Zero);
            }
            // Visibility is set after the bounds in both branches, so the overlay property setter
            // can rely on this method alone.
            overlayCanvas.Visible=overlayMode;
            toolbar.Visible=!overlayMode;
            mainPaned.Visible=!overlayMode;
        }
        protected override void Dispose (bool disposing)
        {
            // The component is disposed after the base; the null check covers a constructor that
            // failed before creating it.
            base.Dispose(disposing);
            if (_xx____xx_x_x_x__x_xx_x != null)
            {
                _xx____xx_x_x_x__x_xx_x.Dispose();
            }
        }
        /// <summary>
        /// Replaces the component with a fresh one built with the same arguments as in the
        /// constructor, puts it back through AttachNotesPanel, and forces a reload; force is true,
        /// so the null changed-id set is never read.
        /// </summary>
        internal void __x_x___xx_x_xxxx__xx_xx()
        {
            _xx____xx_x_x_x__x_xx_x.Dispose();
            _xx____xx_x_x_x__x_xx_x = new ____x____x_x__xxx_xxxxx_(____x_xx___xxx____x__x__, _x__x_x_xx__xx_x___xx___.__xx__xx__xx_xxxxxx__x);
            AttachNotesPanel();
            _xx_xxxxx_xxx_xx_xx_x_x_(true, null);
        }
        public bool ___x_x____xx_xx_xx__x_x
        {
			get {
				return overlayMode;
			}
			// Only real changes go on: layout first, then focus, then the search box and the
			// component are made insensitive while the overlay is shown and sensitive again when
			// it is removed.
			set {
				if (overlayMode == value)
					return;

				overlayMode = value;

				___x_x_________xxxxxxxxx();

				overlayCanvas.Visible=overlayMode;

				_xx_x____x_x_x_____xx.SetFocus();

				_xx_x____x_x_x_____xx.Sensitive = !overlayMode;
				_xxx_xxxxx___xx_____x_x_.Sensitive = !overlayMode;
			}
		}
		/// <summary>
		/// Fills the whole bounds with one color, then draws a localized text at size 14 in a
		/// second color through _x_x_x_x_x_xxx_xx_____x.
		/// </summary>
		void DrawOverlay (Xwt.Drawing.Context context, Rectangle bounds, Rectangle dirtyRect)
        {
            context.SetColor(_x__xx__xx__xxxx_xx__x_._____xx__x___x_xx_x____x);
            context.Rectangle(bounds);
            context.Fill();
            context.SetColor(_x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x);
            _x_x_x_x_x_xxx_xx_____x.____xxxx____x_x_x_x_xxxx(context, overlayCanvas, bounds, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("ÎïâëþÁÈ\u009Aõ\u00AD\u0085¹´»\u008B\u009F\u0096»thy{\u007FG@V", "÷\u0005o\u0017ùÁ"), 0, false), 14d);
        }
        /// <summary>
        /// Checks the search box's state in a fixed order and acts on the first match: a calendar
        /// event, a command object, a _x_xxxx_x___x__xxxx_ value, and then two item kinds, and
        /// finally the attachments list. Unless Shift is held or the last branch returns early, the
        /// search is cleared at the end.
        /// </summary>
        void OnSearchActivated (object sender, EventArgs e)
        {
            if (_xx_x____x_x_x_____xx._x_x_x_x__xxxxx_x_x_xxx != null) {
                _xx__x____x_____xxx____x(_xx_x____x_x_x_____xx._x_x_x_x__xxxxx_x_x_xxx);
            } else if (_xx_x____x_x_x_____xx.___x___xx___x_xxx_xx != null) {
                var command = new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_);

                // The command runs only if it accepts the argument; otherwise an Error message is
                // built from a localized text and two service values.
                if (_xx_x____x_x_x_____xx.___x___xx___x_xxx_xx.__x__x_x_____x____x_xxx_(command)) {
                    _xx_x____x_x_x_____xx.___x___xx___x_xxx_xx.__xxxx___xxx_x____xxxx_(command);
                } else {
                    var message = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xxx_xxxxxxx_x_x_____x_(
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("íÚÑ®«¿¼ñµ\u0088\u0095\u0089`b?[~HC[O\u0007154+\u0011\t0\u0015ìåîøù", "\u0087X¾\u0010"), 0, false),
                        ____x_xx___xxx____x__x__.____x_xxxx_____xxx_xxxx_,
                        ____x_xx___xxx____x__x__._x_x___xx__x__x__xxx__x._x_x_x__x_xx____xx__xxx_,
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Error,
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.None
                    );

                    _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(message);
                }
            } else if (_xx_x____x_x_x_____xx._x_xxxx_x___x__xxxx_ != null) {
                // Every open form of type _xx_xxx__x___x_xx_x___x is closed before a new one
                // opens, so one such window is shown at a time.
                foreach (var form in _x____xx_____xxx_xxxx_._x_xxx____x__xx_______xx()) {
                    if (form is _xx_xxx__x___x_xx_x___x) {
                        form.Close();
                    }
                }
                var detailsWindow = new _xx_xxx__x___x_xx_x___x(_xx_x____x_x_x_____xx._x_xxxx_x___x__xxxx_.____xx__x______x_xxx, _xx_x____x_x_x_____xx._x_xxxx_x___x__xxxx_.__xxxx_xxx__xx___xxx_x_);
                detailsWindow.__xxx_x_xx_xxx_x____x___(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx);
            } 
            else if (_xx_x____x_x_x_____xx.__x___x_x_x____xx_x_xxx_?.___xxxxx_xx_xxx_x_xxxx__ == __xx_x___x__x__x_xx_x.___xx_x__x_______xxx____) {
                __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x.__xx_x_xxx_x___xxxx__xx>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.__x___xx__xxx__xxxx__x_));
            }
            else if (_xx_x____x_x_x_____xx.__x___x_x_x____xx_x_xxx_?.___xxxxx_xx_xxx_x_xxxx__ == __xx_x___x__x__x_xx_x._xx_x__x__x______x__x_) {
                // Creates an attachment from the search text with the default action and opens the
                // SourceId of the first resulting attachment; when there is none, nothing is
                // opened.
                Guid? sourceId = ____x_xx___xxx____x__x__._x_____x_x_xx_xxxx_xx(
                    ____x_xx___xxx____x__x__.___x__x_x__x__xxxx_xx_x(default(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___), new[] { _xx_x____x_x_x_____xx._xxx_xx_x__xxxxxx_x__xx }),
                    default(WelreLio._xx_xx_x__xx______x____x.____x___xx__xxx_x__xxx),
                    true,
                    false,
                    new[] { _xx_x____x_x_x_____xx._xxx_xx_x__xxxxxx_x__xx }).Data.Attachments.FirstOrDefault()?.SourceId;
                if (sourceId.HasValue) {
                    ____x_xx___xxx____x__x__._x______xxx__xxxx______x(sourceId.Value, true, null);
                }
            } else {
                var attachments = _xx_x____x_x_x_____xx._xxx_x_xx_xx__x__x;

                if (_xx_x____x_x_x_____xx.__xx_xxxxxxxx___xxxx_x_x) {
                    // Only the first attachment is opened. When the search result carries a
                    // non-empty _x_x_______xxxxx__xxx_, the thought id, that id and the search
                    // text are stored in pendingEditorText for the delayed reload to apply.
                    if (attachments.Count() > 0) {
                        try {
                            ____x_xx___xxx____x__x__._xx___xx__x_xx__x_x_x(attachments[0]);

                            if (_xx_x____x_x_x_____xx._xxx_x_x__xx_x_x_xxx_x_ is _____xxxxxx_x_______x_) {
                                var searchResult = (_____xxxxxx_x_______x_)_xx_x____x_x_x_____xx._xxx_x_x__xx_x_x_xxx_x_;
                                if (searchResult._x_x_______xxxxx__xxx_ != Guid.Empty) {
                                    pendingEditorText = Tuple.Create<Guid, Guid, string> (attachments [0]._______x_xxx_x_x_x_x_xx_, searchResult._x_x_______xxxxx__xxx_, _xx_x____x_x_x_____xx.__x_x_____xx__xx_xx_xxx_);
                                }
                            }
                        } catch (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x_x_xxx_xx_x_xx___xxx_) {
                            var message = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xx___x__xxxx__xxx(
                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("\u00016)\u0012\t\u0008\u0013S×îþüÃÓËÑõ·¯¼\u0096°ª\u0082\u009A\u009CfxT`vUYG", "Q[B]\u0084¬4\u0092\t*`@"), 0, false),
                                ____x_xx___xxx____x__x__.___x___xxxx_xx__x___xx_,
                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Error,
                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.None
                            );

                            _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(message);
                        } catch (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx__x__xx_____xxxx_x_) {
                            var message = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xx___x__xxxx__xxx(
                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", " ý$F\u0001ç¢Ê"), 0, false),
                                ____x_xx___xxx____x__x__.___x___xxxx_xx__x___xx_,
                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Error,
                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.None
                            );

                            _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(message);
                        } 
                    }
                } else {
                    // With the flag off, the box is only marked through _x_xx_x_x_x_x_x__xx__xxx
                    // and the method returns before the clearing step below.
                    _xx_x____x_x_x_____xx._x_xx_x_x_x_x_x__xx__xxx = true;
                    return;
                }
            }

            if(!Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift))
                _x_x__x___xx_xx_x__x__();
        }
        /// <summary>
        /// Does nothing without a search box. When the window flag is set, the layout runs again
        /// 100 ms later, after the text has been cleared, so that ___x_x_________xxxxxxxxx sees
        /// empty text and shifts the toolbar up; the callback returns false to run once.
        /// </summary>
        public void _x_x__x___xx_xx_x__x__()
        {
            if (_xx_x____x_x_x_____xx == null)
                return;
            _xx_x____x_x_x_____xx.__x_x___xx_x_xx____xxxxx();
            if (__x___xx___xxx____xxx__ != null && __x___xx___xxx____xxx__.__x_x_x_x_xxxx_x_x__xxxx)
            {
                _x_x_x__xxx__x___x_x_.TimeoutInvoke(100, () =>
                {
                    ___x_x_________xxxxxxxxx();
                    return false;
                });
            }
        }
        /// <summary>
        /// Tries to show the calendar; that setter can refuse and show a message, and the steps
        /// below still run.
        /// </summary>
        public void _xx__x____x_____xxx____x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx calendarEvent)
        {
            if (!__x__x___xxxxxxx____x__) {
                __x__x___xxxxxxx____x__ = true;
            }
            // The zoom aims at four events' width on screen: a two-day event gives 4 / 2 = 2, and
            // the zoom is raised to 2 only if it is lower. A zero-length event gives days 0 and a
            // zoom of positive infinity.
            var days = (calendarEvent.LocalEndDateTime - calendarEvent.LocalStartDateTime).TotalDays;
            var zoom = 4d / days;
            if (_x_xx__xxxxxx___x_x__x__._____xxxxxxx__xx__x____x.__xx_xx__x_x_x___xx__x__ < zoom) {
                _x_xx__xxxxxx___x_x__x__._____xxxxxxx__xx__x____x._x__x__xxxxx_xxx____xx(zoom, 1d);
            }
            _x_xx__xxxxxx___x_x__x__._____xxxxxxx__xx__x____x.__x__x_x____xx_xxxxxx_x(calendarEvent.LocalStartDateTime, 1d);
            _x_xx__xxxxxx___x_x__x__._____xxxxxxx__xx__x____x._xx_xxxxxxxxx_xx_xx_xx__(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, 4d);

            // The source is opened only when the service accepts the attachment and its id differs
            // from the one already in __x_x______xxx__x__x_xxx.
            if (calendarEvent.SourceId.HasValue) {
                var attachment = new WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____(
                    calendarEvent.SourceId.Value,
                    calendarEvent.SourceType,
                    WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__xx_xx_x__x__xxxx___x_x.Unknown
                );

                if (____x_xx___xxx____x__x__._x_xxxxx__xxxxxxxxx__x__(attachment) && ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_.__x_x______xxx__x__x_xxx.Id != attachment._______x_xxx_x_x_x_x_xx_) {
                    ____x_xx___xxx____x__x__._xx___xx__x_xx__x_x_x(attachment);
                }
            }
        }
        /// <summary>
        /// Runs at most once a minute across all instances. Any one of the current ids found as a
        /// substring of the stored file counts as a match; if there is a file without a match, the
        /// user is asked through a three-choice dialog, and one answer returns without writing. In
        /// every other case the file is rewritten with the current ids, including when it did not
        /// exist. An empty id list never matches, so an existing file always leads to the question.
        /// </summary>
        private void CheckInstallIds ()
        {
            if (TimeSpan.Compare (DateTime.UtcNow.Subtract (lastIdCheck), new TimeSpan (0, 1, 0)) < 0)
                return;
            lastIdCheck = DateTime.UtcNow;
            var ids = _x_x_x__xxx__x___x_x_._______xx_x_x_x__xxx____();
            var idFilePath = Path.Combine(_xxxxx_____x_xxxx___x.__xx_xx_x_x_xx___x__xxxx(), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx._x___x________x__xx_xx_);
            bool found = false;
            if (File.Exists (idFilePath)) {
                var contents = File.ReadAllText(idFilePath);
                foreach (var id in ids) {
                    if (contents.Contains(id)) {
                        found = true;
                        break;
                    }
                }
                if (!found && _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxxx__x_xx__xx__(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("³c~gzEL\u001Es[3%0?(\u0006\t\u00190íøÿøÔÄÆ", "3~§¥\u0013û\u00ADxá\u009F^"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "ÀÓ¢\u0013Ì¨ä"), 1, false), new[] {
                    WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("àÑÈ±¨·²ð¡\u0089\u0085\u0093alYyxJaZI,);55", "$\u008C|\u0080Õu"), 3, false),
                    WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("ÙþÑÚÑÐÛë\u0088¶¬\u0088\u008B\u008A¿\u0093cc^sRENB^,", "·3é¿eîÎ\u0006gg>]"), 2, false)}) == WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "\u0082w\u0002k#ÑÌ¼"), 2, false)) {
                        return;
                    }
            }
            File.WriteAllText(idFilePath, string.Join(DecodeString("\u008A", "iÉY\u001A\u0082"), ids));
        }
        /// <summary>
        /// Each call adds one subscription to each event, and __xx_x____xx_xxx____xx_ removes one
        /// of each, so the two must be paired.
        /// </summary>
        public void ___x__x_x_x__x__x___xx()
        {
            FocusSearchSoon();
            _xxxxx_____x_xxxx___x._xxx__xxxx____x_x_xx_x_._x__x_xxx____x_xxxx_x_ += OnSettingChanged;
            WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x__xx_x___xxxx_xxx_._xxx__xx_xxx____xx__x_xx += OnSyncCompleted;
            RefreshToolbar();
            toolbar.UpdateLayout ();
            StartReminderTimer ();
        }
        /// <summary>
        /// The result is applied first, then every changed id from the result is sent to the
        /// primary-tab component when the setting allows it. The popup refresh runs on the UI
        /// thread, and a popup that is null or reports _xxx_x__xx_x____x_ is left alone.
        /// </summary>
        void OnSyncCompleted (object sender, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x____xxxxx__x__xx e)
        {
            ApplySyncResult(e._x__xx____xxxxx_xx);
            if (!_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_x____x________x__) {
                foreach (var id in e._x__xx____xxxxx_xx.____xxx___xxxx___x___x__.Select(item => item.___xxx_x_x_x___x_xxxxx__)) {
                    _xxxxx_____x_x__x_x_x_xx._xx____xx__x___x_x______(id);
                }
            }
            Application.Invoke(() =>
            {
                if (_xx__xx___xx____x_x_____ != null && !_xx__xx___xx____x_x_____._xxx_x__xx_x____x_) {
                    // The link popup check comes first and returns; the tag popup is refreshed
                    // only if the first check did not match.
                    if (e._x__xx____xxxxx_xx.__x_x__xx___xxx_____xx_ && _xx__xx___xx____x_x_____ is __xxx_xxx_x_xxx_x_xxx__) {
                        (_xx__xx___xx____x_x_____ as __xxx_xxx_x_xxx_x_xxx__).______x_x_xx___x__x_xx();
                        return;
                    }
                    if (e._x__xx____xxxxx_xx._x____xxx__xxx_xx____x && _xx__xx___xx____x_x_____ is ___xxxx__xx_xxx________) {
                        (_xx__xx___xx____x_x_____ as ___xxxx__xx_xxx________).__xx_x__x_xx__x__x__();
                    }
                }
            }, true);
        }
        /// <summary>
        /// Ignores results whose flag is off or whose id differs from the service's
        /// ____x_xxxx_____xxx_xxxx_. When the component is in its editing state and the edited id
        /// is among the changed ids, the item is reloaded with false.
        /// </summary>
        void ApplySyncResult (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x_xxxxxxx_x_x_xx_x__x_ result)
        {
            if (!result.___xx__x____xx______xxxx || result._x___xxxxx__xx__x_x___xx != ____x_xx___xxx____x__x__.____x_xxxx_____xxx_xxxx_)
                return;
            if (!_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_x____x________x__) {
                foreach (var id in result._x___x__xx_x___x____x) {
                    _xxxxx_____x_x__x_x_x_xx._x__xx_xx_xx___xx_x_x_x_(id);
                }
            }
            if (_xxx_xxxxx___xx_____x_x_ != null) {
                if (_xxx_xxxxx___xx_____x_x_.__xx____xxxx_xxx_x_x__xx) {
                    var editedId = _xxx_xxxxx___xx_____x_x_._x__xxx__xx_____x__x__x;
                    if (result._x___x__xx_x___x____x.Contains(editedId)) {
                        _xxx_xxxxx___xx_____x_x_._xx__x_xxxx__xxxx__x__x_(editedId, _xxx_xxxxx___xx_____x_x_._____xx_xx__xxx___xx_xx_, false);
                    }
                }
            }
        }
        /// <summary>
        /// Both toolbar buttons are looked up by key on the UI thread and refreshed when found; the
        /// first button's __xx_x_xx____x_x___x__x is cleared only for the align setting and set for
        /// every other setting.
        /// </summary>
        void OnSettingChanged (object sender, WelreLio._xx_xx_x__xx______x____x.__xxxxxxxxx_____x_xx_xxx._xxx_xx____x__xx_x____ e)
        {
            Application.Invoke(() =>
            {
                ___xxxxxx__xxxx__x_x_xx button = toolbar.__xxx_xx_x__xx___x___xxx(DecodeString("XSIFX\u0013\u00172<:", "èà\u009E±r°\u0087ñjã"));
                if (button != null)
                {
                    button.___xxxxx_xx____x___x_();
                    if (e._x___xx_x_x__x___x_x_xx_ == WelreLio._xx_xx_x__xx______x____x._x__x_x__xxx_xx_xxxxx__x.align) {
                        button._xx_xxxxxxx_x__x___xxx__.__xx_x_xx____x_x___x__x = false;
                    } else {
                        button._xx_xxxxxxx_x__x___xxx__.__xx_x_xx____x_x___x__x = true;
                    }
                }

                button = toolbar.__xxx_xx_x__xx___x___xxx(DecodeString("", "~?\u00AD>æ\u008E"));
                if (button != null)
                {
                    button.___xxxxx_xx____x___x_();
                }
            }, true);
        }
        void RefreshToolbar ()
        {
            Application.Invoke(() =>
            {
                toolbar.__x_x___x_xx______x_xx__();
            }, true);
        }
        /// <summary>
        /// Undoes ___x__x_x_x__x__x___xx and the constructor's service subscription. The timer is
        /// stopped first so no reminder tick runs during teardown; the stage view and the component
        /// are released last, then a garbage collection is requested.
        /// </summary>
        public void __xx_x____xx_xxx____xx_()
        {
            StopReminderTimer();

            _xxxxx_____x_xxxx___x._xxx__xxxx____x_x_xx_x_._x__x_xxx____x_xxxx_x_ -= OnSettingChanged;
            WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x__xx_x___xxxx_xxx_._xxx__xx_xxx____xx__x_xx -= OnSyncCompleted;

            ____x_xx___xxx____x__x__._x_x____xx_______x_x____ -= _xxx___x_x_xxxxxx_____;

            _xxx_xxxxx___xx_____x_x_._x____x_xxxxxxxxx____x (false);

            ____x_xx___xxx____x__x__.__x_xxxx_x__xx__x (true);

            stageView.____x_x_x_xx__x_x_xxx___ ();
            _xx____xx_x_x_x__x_xx_x.______x__x_x_xxx_______();

            GC.Collect();
        }
        /// <summary>
        /// Builds the dialog with the service and onClosed, calls _xxxx_xxxxx__xx_x___x on it, then
        /// shows it.
        /// </summary>
        public void __xx___xxxx__x_xxxxx___x (int x, int y, Action onClosed)
        {
            var dialog = new ____xxxxxxx_xx_x_x_x____(this, ____x_xx___xxx____x__x__, onClosed, null, false, null);
            dialog._xxxx_xxxxx__xx_x___x();
            dialog.Show();
        }
        public bool _xx__x_x_xx_x__xx_xx____()
        {
            return true;
        }
        public bool _xxxx_x_xx_xx_______x___()
        {
            return true;
        }
        /// <summary>
        /// Stores the current collapse value before changing it, so __x_xx_xx__x___x_xxx_xx_ can
        /// put it back.
        /// </summary>
        public void __xx_x_xxxxxxx_xxxx_xx__()
        {
            savedCollapse = _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____;
            _x_x__xx__x_xx_xx_x__xx();
        }
        /// <summary>
        /// Restores the saved collapse and then runs the two refresh steps in order: the window
        /// step, then the delayed source reload.
        /// </summary>
        public void __x_xx_xx__x___x_xxx_xx_()
        {
            _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ = savedCollapse;
            _xxxx_xxx_x__xxxx___xxx();
            _xx_x__xx_x__x_x_xxx____();
        }
        /// <summary>
        /// Skipped while the service's stage flag _x___x_xxxx_x_xx___xxxx is set; the window call
        /// runs on the UI thread and only when a window exists.
        /// </summary>
        public void _xxxx_xxx_x__xxxx___xxx() {
            if (____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_ != null && ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._x___x_xxxx_x_xx___xxxx)
                return;

            if (__x___xx___xxx____xxx__ != null) {
                Application.Invoke (() => {
                    __xxx_x__xx_x_x__xx_xx__.__x__x_xx_x_x______xx_(__x___xx___xxx____xxx__);
                }, true);
            }
        }
        /// <summary>
        /// Schedules a one-shot reload. The delay is a setting in seconds times 1000 when
        /// _xx___x__xx_xxx__xx__xx is false, so 0.5 gives 500 ms, and a fixed 32 ms otherwise. The
        /// cast to int drops any fraction of a millisecond.
        /// </summary>
        public void _xx_x__xx_x__x_x_xxx____() {
            if (____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_ != null && ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._x___x_xxxx_x_xx___xxxx)
                return;

            int delay;

            if (!____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._xx___x__xx_xxx__xx__xx) {
                delay = (int)(_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.____x_xx_xx__x__xx___xx_ * 1000f);
            } else {
                delay = 32;
            }

            _x_x_x__xxx__x___x_x_.TimeoutInvoke(delay, () =>
            {
                bool isAlternate;
                var source = GetCurrentSource (out isAlternate);
                if (source == null)
                    return false;

                if (____x_xx___xxx____x__x__._x_x___xx__x_xxx____x_x_ && !_xx__x____x_xx_x_x__x__x) {
                    _xx__x____x_xx_x_x__x__x = true;
                }

                // Reloads when there is no current source, when the id or name changed, or when
                // the source moved from an alternate branch to the main one; && binds tighter than
                // ||, so the alternate test is one term of the or.
                if (currentSource == null || source.Id != currentSource.Id || (!isAlternate && currentSourceIsAlternate || source.Name != currentSource.Name)) {
                    LoadSource(source, isAlternate);
                    // Pending text is applied only to the thought it was stored for: link and
                    // video titles run a search in the editor, and map titles go to the map
                    // component.
                    if (pendingEditorText != null && pendingEditorText.Item1 == source.Id) {
                        var textKind = _xx____xx_x_x_x__x_xx_x._xx_x_x__xx___x_x(pendingEditorText.Item2);
                        var text = pendingEditorText.Item3;
                        if (!string.IsNullOrWhiteSpace(text)) {
                            if (textKind == WelreLio._xxxx__x__xxx_xx_xx_x_x_._xx_x_x_x__x_xx____x__x._x__x__xxxxxxx____x_x_xx.linkTitle || textKind == WelreLio._xxxx__x__xxx_xx_xx_x_x_._xx_x_x_x__x_xx____x__x._x__x__xxxxxxx____x_x_xx.videoTitle) {
                                _xx____xx_x_x_x__x_xx_x._x____xx____x___xxx_xxxx._xxxxx_x__x__xxx_xxx_x_x._x__xx_xx_xxx_____xxxx__(text, false, false, false);
                                // OnEditorLoaded is hooked only when the search found something.
                                if (_xx____xx_x_x_x__x_xx_x._x____xx____x___xxx_xxxx._xxxxx_x__x__xxx_xxx_x_x._x__xxx_xx____x_xx__xxx_ > 0) {
                                    _xx____xx_x_x_x__x_xx_x._x____xx____x___xxx_xxxx._xxxxx_x__x__xxx_xxx_x_x._xxxx_xx_x_x______xxxx_(Ixlerio.___xxx_xxxx_xxx_x_x_x_x.WindowEz);
                                    _xx____xx_x_x_x__x_xx_x._x____xx____x___xxx_xxxx._______x_xx_x_xxxx___x_x += OnEditorLoaded;
                                }
                            } else if (textKind == WelreLio._xxxx__x__xxx_xx_xx_x_x_._xx_x_x_x__x_xx____x__x._x__x__xxxxxxx____x_x_xx.mapTitle) {
                                _xx____xx_x_x_x__x_xx_x._x_____xx_x______xx__x_x.__x_x_x_xx__x_xx__x__xxx(text);
                                _xx____xx_x_x_x__x_xx_x._x_____xx_x______xx__x_x._x___x__x_xxxx_x_x___x(true);
                            }
                        }
                    }

                    // Cleared after every reload, so text stored for another thought is dropped
                    // rather than kept.
                    pendingEditorText = null;
                }

                return false;
            });
        }

        /// <summary>
        /// Unsubscribes itself first so it runs once per hook. When the selection flag is set and
        /// the view is visible, the scroll rectangle is centred on the selection with the view's
        /// height: selection middle 1000 and view height 400 give 800 to 1200.
        /// </summary>
        void OnEditorLoaded(object sender, Ixlerio._x___x_x____x___x____x__._x__xxx__xxxx___xxx__x e)
        {
            var editor = sender as _xxxx_xx____x_xx__xx;
            editor._______x_xx_x_xxxx___x_x -= OnEditorLoaded;

            if (editor._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_ && _x_x_x_x_x_xxx_xx_____x.IsVisibleOnScreen(editor._xx_xx_____xx_x__xx____x))
            {
                SKRect selectionRect = editor._xxxxx_x__x__xxx_xxx_x_x._xxx__x_x___xx_x_x_xxxx(editor._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
                float viewHeight = (float)editor._xx_xx_____xx_x__xx____x.ScreenBounds.Height;
                selectionRect.Top = selectionRect.MidY - viewHeight * 0.5f;
                selectionRect.Bottom = selectionRect.Top + viewHeight;
                editor._xxxxx______xxxxxx_xx._x_xx_xx_xx___x_x___(selectionRect);
            }
        }

        /// <summary>
        /// Returns before anything else when there is no source, which also skips the reminder
        /// refresh. When force is false, changedIds must not be null.
        /// </summary>
        public void _xx_xxxxx_xxx_xx_xx_x_x_(bool force, HashSet<Guid> changedIds) {
            bool isAlternate;
            var source = GetCurrentSource(out isAlternate);
            if (source == null)
                return;

            if (force || changedIds.Contains(source.Id)) {
                LoadSource(source, isAlternate);
            }
            _x_x_x_xx_xxxx_x_xx_xx_();
        }
        public void _x_x_x_xx_xxxx_x_xx_xx_()
        {
            if (reminderWindow != null)
            {
                reminderWindow._x_xx__x_x_x_x_x_xxxxxx_();
            }
        }
        /// <summary>
        /// Creates the reminder window only when none exists and the service reports at least one
        /// calendar event at the current UTC time; the Disposed handler clears the field so a later
        /// check can create a new one.
        /// </summary>
        internal void ______xxxxx_______xxx()
        {
            if (reminderWindow == null && ____x_xx___xxx____x__x__.____xx____x__xxxxxxxx_x_(DateTime.UtcNow).CalendarEvents.Count > 0)
            {
                reminderWindow = new __xxx_x__xx__xx__x__x___(this);
                reminderWindow.Disposed += (sender, e) =>
                {
                    reminderWindow = null;
                };
                reminderWindow.__xxx_x_xx_xxx_x____x___(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx);
            }
        }
        /// <summary>
        /// Ticks every 10000 ms and returns reminderTimerActive, so the timer keeps asking to
        /// repeat until StopReminderTimer clears the flag. A second call while running would start
        /// a second timer.
        /// </summary>
        void StartReminderTimer()
        {
            reminderTimerActive = true;
            _x_x_x__xxx__x___x_x_.TimeoutInvoke(10000, () =>
            {
                if (reminderTimerActive)
                {
                    CheckReminders();
                }
                return reminderTimerActive;
            });
        }
        /// <summary>
        /// Disposing the window triggers the Disposed handler that nulls reminderWindow.
        /// </summary>
        void StopReminderTimer()
        {
            if (reminderWindow != null)
            {
                reminderWindow.Dispose();
            }
            reminderTimerActive = false;
        }
        /// <summary>
        /// A window created on this tick is not refreshed until the next tick.
        /// </summary>
        void CheckReminders()
        {
            if (reminderWindow == null)
            {
                ______xxxxx_______xxx();
                return;
            }
            _x_x_x_xx_xxxx_x_xx_xx_();
        }
        void FocusSearchSoon()
        {
            _x_x_x__xxx__x___x_x_.TimeoutInvoke(250, () =>
            {
                _xx_x____x_x_x_____xx.SetFocus();
                return false;
            });
        }
        /// <summary>
        /// currentSource is updated before the UI-thread load is queued, so a following reload
        /// check compares against the new source even if the load has not run yet; the component's
        /// editor flag is also read here on the calling thread.
        /// </summary>
        void LoadSource(WelreLio.Core.Model.IAttachmentSource source, bool isAlternate)
        {
            currentSource = source;
            currentSourceIsAlternate = isAlternate;
            bool keepEditorState = _xx____xx_x_x_x__x_xx_x._x____xx____x___xxx_xxxx._x___xxx__xx_xxx____xxx_;
            Application.ExecuteOnApplicationThread(() =>
            {
                _xx____xx_x_x_x__x_xx_x._xx___xxx_xxxxx__xx_xx__(source, isAlternate, keepEditorState);
            }, true);
        }
        /// <summary>
        /// Puts the component in the first slot when _xx__xxxx_xx__xx_xxx____ is set and in the
        /// second otherwise; the collapse helpers below check which slot it ended up in.
        /// </summary>
        void AttachNotesPanel()
        {
            if (_xx___xx___x_x__xxxxx_._xx__xxxx_xx__xx_xxx____)
            {
                _xx___xx___x_x__xxxxx_.__xx____x_xxxxxx_x_xx___ = _xx____xx_x_x_x__x_xx_x;
                return;
            }
            _xx___xx___x_x__xxxxx_._x_x__xxx__xxxx__x_x___ = _xx____xx_x_x_x__x_xx_x;
        }
        void FocusSearch ()
        {
            _xx_x____x_x_x_____xx.SetFocus();
        }
        public void _xxx__x_x_xx_x_xx__xx__()
        {
            FocusSearch();
            __xxx_x__xx_x_x__xx_xx__._xx___xx_xxxx_xxxxxxx();
        }
        public void __x_____x__x_x___x__()
        {
            __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x.__x_xx_x___x_xx__xxx_>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____._____x_xxxx__x__x_x_____));
        }
        public void _xxxxx___x__x_xx_xx_x_x()
        {
            FocusSearch();
            __xxx_x__xx_x_x__xx_xx__._x_______xxx_xx_xxxx____();
        }
        public void ______x_x__x___xxxx___x_()
        {
            ___xx_x___xxxx_x_xxxx_x();
        }
        public void ___xx_x___xxxx_x_xxxx_x()
        {
            _xxx_xxxxx___xx_____x_x_._x____x_xxxxxxxxx____x(false);
            _xxx_xxxxx___xx_____x_x_._xxx______xx_xxxx_x__xx = true;
        }
        /// <summary>
        /// Acts only when the setting ____x__x__x__x_xx_xxx_x is on: a paned with no collapse gets
        /// the value chosen by _x_x__xx__x_xx_xx_x__xx, any other collapse is reset to
        /// _____x_xx_x_x__x_____xx_.
        /// </summary>
        public void __x_xxx__xx_x___xxxx_x__()
        {
            if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.____x__x__x__x_xx_xxx_x)
            {
                if (_xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ == __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.none)
                {
                    _x_x__xx__x_xx_xx_x__xx();
                    return;
                }
                _xxxx_x___xxxxxx_x______();
            }
        }
        /// <summary>
        /// Same pattern as the method above, but the no-collapse case uses _____xx________xxxxx,
        /// which picks the opposite value.
        /// </summary>
        public void _x__x__x__x_x____xxxx_()
        {
            if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.____x__x__x__x_xx_xxx_x)
            {
                if (_xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ == __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.none)
                {
                    _____xx________xxxxx();
                    return;
                }
                _xxxx_x___xxxxxx_x______();
            }
        }
        public void __x_xxx_x_xxx__x_xx__x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx otherThought)
        {
            FocusSearch();
            __xxx_x__xx_x_x__xx_xx__.___x__x__x__xx_x_x__(((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)thought).Id);
        }
        public void ______x__x______x_____x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought, bool flag)
        {
            FocusSearch();
            __xxx_x__xx_x_x__xx_xx__._xx_x__xx__xx__x_xxx_xx_();
        }
        public void _xx____x__x_x_x_____xx_(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought, bool flag)
        {
            __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._x_x_xxx_xxxx__x__xx_x_x>().__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____._____x_xxxx__x__x_x_____));
        }
        public void ____x_____xxx_xx__xx_x__(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought, WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x_xx_x_x_____xx_x__x_._xxxxxxxxx_xx__x_xx_x__x link)
        {
            var command = __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._xxx_xxx_x___x_xx__xxxx>();
            command.________x__x_xx_x__xx_ = link;
            command.__xxxx___xxx_x____xxxx_(new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____._____x_xxxx__x__x_x_____));
        }
        public void _x___xxx__xx_xx_x_xxx___()
        {
            FocusSearch();
            __xxx_x__xx_x_x__xx_xx__._xx_x__x_x____xx_xx_xxx_();
        }
        /// <summary>
        /// Opens the dialog when the setting __x___x__xxx__x_xx____ is on or force is true, and
        /// onClosed runs when it is hidden. Otherwise only an Error message is shown, using text
        /// index 0 on Windows and 1 elsewhere, and onClosed is never called.
        /// </summary>
        public void _x__xx___xxxxxx____xxxxx(int x, int y, WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_._x__x_xxx__x_x___x_x___ linkInfo, bool force, Action onClosed)
        {
            if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x___x__xxx__x_xx____ || force)
            {
                var dialog = new _x_xxxx__x_xx_xx______x_(this, ____x_xx___xxx____x__x__, ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)linkInfo.__xxx_x__x__x_x_x_x_x_).Id, ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_.___xx_xx__xx__xx__x(linkInfo._x____x___x__xxxxx_xxxx_) == WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__xx_xx_x__x__xxxx___x_x.Shared);
                dialog.__x_x_x___xx_x_xx_xx__(this, linkInfo);
                dialog._____xx_x_x___xxxx___xxx(ParentWindow.Screen);
                dialog.Hidden += (sender, e) =>
                {
                    if (onClosed != null)
                    {
                        onClosed.Invoke();
                    }
                };
                dialog.Show();
                return;
            }
            var message = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xx___x__xxxx__xxx(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "j\u008E¼ëqÌäàVQFgÉ*ð"), WelreLio.Common.ClientInfo.IsWindows ? 0 : 1, false), ____x_xx___xxx____x__x__.___x___xxxx_xx__x___xx_, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Error, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.None);
            _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(message);
        }
        /// <summary>
        /// The editor is placed at x and at y plus half of its height less 38, relative to
        /// stageWidget: a height of 100 gives y + 31. It is shown through Application.Invoke after
        /// the Hidden handler is attached.
        /// </summary>
        public void __x_xxxxx_xx_xxxxx___x_x(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_ fieldKind, int x, int y, Action onClosed)
        {
            var mode = WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Popup;
            var editor = new ____x___x_x________xxx_(this, ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)thought).Id, fieldKind, mode);
            double offset = editor.Height - 38d;
            editor.___x_x_x_x__xx__x_xx__x_(x, y + offset / 2d, stageWidget);
            editor.Hidden += (sender, e) =>
            {
                if (onClosed != null)
                {
                    onClosed.Invoke();
                }
            };
            Application.Invoke(() =>
            {
                editor.Show();
            }, true);
        }
        /// <summary>
        /// On the UI thread, a dragged list applies each item's action to the current target's id,
        /// and a string array goes to the service with its actions; any other data is ignored.
        /// Indexing actions throws KeyNotFoundException for an item whose key is missing.
        /// </summary>
        public void _xx_____x_xxxx___xxxxx(object droppedData, Dictionary<string, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___> actions)
        {
            Application.ExecuteOnApplicationThread(() =>
            {
                var dragList = droppedData as WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.__xxx__x_x_xxx__xx__x_xx;
                if (dragList != null)
                {
                    Guid targetId = ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._x_xx_xxxxxx_x_xxx__x__x.Id;
                    foreach (var item in dragList.____x_xxxxxx_xxx_x_x__)
                    {
                        ____x_xx___xxx____x__x__.____x__xx_x_x__xx_x_xx_(actions[item.___xx____x_x__xxxx__x__x], default(WelreLio._xx_xx_x__xx______x____x.____x___xx__xxx_x__xxx), item._xx_x_x____xx__x_x__x, item.___xx____x_x__xxxx__x__x, true, targetId);
                    }
                }
                else
                {
                    var paths = droppedData as string[];
                    if (paths != null)
                    {
                        ____x_xx___xxx____x__x__._x_____x_x_xx_xxxx_xx(actions, default(WelreLio._xx_xx_x__xx______x____x.____x___xx__xxx_x__xxx), false, false, paths);
                    }
                }
            }, true);
        }
        public void _xxxxx_xxxxx__x___x__xx(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought, object droppedData, Dictionary<string, WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___> actions)
        {
            // A single path that the text handler accepts is handled by it, on non-Windows
            // platforms only, and the method returns on every platform without attaching anything.
            var paths = droppedData as string[];
            if (paths != null && paths.Length == 1)
            {
                var textHandler = __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._xxx_______x_xxxxxx_____>();
                if (textHandler != null && textHandler.____xx_xxx_xxx_x__xxx_x(paths[0]))
                {
                    if (!WelreLio.Common.ClientInfo.IsWindows)
                    {
                        textHandler._xxxxxx_____xx_x_x_x__x(((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)thought).Id, paths[0]);
                    }
                    return;
                }
            }
            var dragList = droppedData as WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.__xxx__x_x_xxx__xx__x_xx;
            Application.ExecuteOnApplicationThread(() =>
            {
                // A dragged list is attached item by item to the thought; otherwise the paths go
                // to the service, and the result reaches the component only when the setting
                // ___x_x__xxxxx_x_x___xxx_ is on.
                if (paths == null && dragList != null && dragList.____x_xxxxxx_xxx_x_x__ != null)
                {
                    foreach (var item in dragList.____x_xxxxxx_xxx_x_x__.AsEnumerable())
                    {
                        ____x_xx___xxx____x__x__.__x___x_x_x____x__x_xxxx(item._xx_x_x____xx__x_x__x, (WelreLio.Core.Model.IAttachmentSource)thought, actions[item.___xx____x_x__xxxx__x__x], default(WelreLio._xx_xx_x__xx______x____x.____x___xx__xxx_x__xxx), true, item.___xx____x_x__xxxx__x__x);
                    }
                    return;
                }
                var result = ____x_xx___xxx____x__x__._x__x_x___x_xxxxx_xx____((WelreLio.Core.Model.IAttachmentSource)thought, actions, default(WelreLio._xx_xx_x__xx______x____x.____x___xx__xxx_x__xxx), false, paths);
                if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.___x_x__xxxxx_x_x___xxx_)
                {
                    _xx____xx_x_x_x__x_xx_x.____x_x___x_x__xxxx_xx__(result);
                }
            }, true);
        }
        public void _xxxxxx_x_xxxx_xxxx__x_x()
        {
            RefreshToolbar();
        }
        /// <summary>
        /// With the setting on, the first non-null of two service values wins and is marked
        /// alternate, with __x_x______xxx__x__x_xxx as the fallback; with the setting off the
        /// fallback is used directly. A source that equals the fallback is never reported as
        /// alternate.
        /// </summary>
        WelreLio.Core.Model.IAttachmentSource GetCurrentSource(out bool isAlternate)
        {
            isAlternate = false;
            WelreLio.Core.Model.IAttachmentSource source;
            if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__xx__x_x_x__xxx_xxxxx_)
            {
                if (____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_.__x_x_x_x__x_____xx_x_xx != null)
                {
                    source = ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_.__x_x_x_x__x_____xx_x_xx;
                    isAlternate = true;
                }
                else if (____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._______xxx_xx_xxx_xx_x_x != null)
                {
                    source = ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_._______xxx_xx_xxx_xx_x_x;
                    isAlternate = true;
                }
                else
                {
                    source = ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_.__x_x______xxx__x__x_xxx;
                }
            }
            else
            {
                source = ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_.__x_x______xxx__x__x_xxx;
            }
            if (isAlternate && source == ____x_xx___xxx____x__x__.__x_x__x_x_xxx_x_x_xx_x_.__x_x______xxx__x__x_xxx)
            {
                isAlternate = false;
            }
            return source;
        }
        public ____x____x_x__xxx_xxxxx_ _xx____xx_x_x_x__x_xx_x { get; private set; }
        /// <summary>
        /// Picks __x_xx________xx_xxx___x when the component is in the _x_x__xxx__xxxx__x_x___ slot
        /// and __x_xxxx_xx_xxx_xxx_ otherwise, so the choice follows where AttachNotesPanel put it.
        /// </summary>
        public void _x_x__xx__x_xx_xx_x__xx () {
            if (_xx___xx___x_x__xxxxx_._x_x__xxx__xxxx__x_x___ == _xx____xx_x_x_x__x_xx_x)
                _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ = __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.__x_xx________xx_xxx___x;
            else
                _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ = __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.__x_xxxx_xx_xxx_xxx_;
        }
        /// <summary>
        /// Mirror of the method above with the two values swapped.
        /// </summary>
        public void _____xx________xxxxx()
        {
            if (_xx___xx___x_x__xxxxx_._x_x__xxx__xxxx__x_x___ == _xx____xx_x_x_x__x_xx_x)
                _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ = __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.__x_xxxx_xx_xxx_xxx_;
            else
                _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ = __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.__x_xx________xx_xxx___x;
        }
        /// <summary>
        /// Does nothing with no collapse; otherwise resets to _____x_xx_x_x__x_____xx_ when the
        /// component is in the second slot with __x_xx________xx_xxx___x or in the first slot with
        /// __x_xxxx_xx_xxx_xxx_.
        /// </summary>
        public void _xxxxx___x_xx__x_x__x_()
        {
            if (_xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ == __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.none)
                return;

            if (_xx___xx___x_x__xxxxx_._x_x__xxx__xxxx__x_x___ == _xx____xx_x_x_x__x_xx_x
                && _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ == __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.__x_xx________xx_xxx___x)
            {
                _xxxx_x___xxxxxx_x______();
            }

            if (_xx___xx___x_x__xxxxx_.__xx____x_xxxxxx_x_xx___ == _xx____xx_x_x_x__x_xx_x
                && _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ == __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.__x_xxxx_xx_xxx_xxx_)
            {
                _xxxx_x___xxxxxx_x______();
            }
        }
        /// <summary>
        /// Mirror of the method above: resets for the second slot with __x_xxxx_xx_xxx_xxx_ and for
        /// the first slot with __x_xx________xx_xxx___x.
        /// </summary>
        public void ____xx_x__x_xx_x_____xx()
        {
            if (_xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ == __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.none)
                return;

            if (_xx___xx___x_x__xxxxx_._x_x__xxx__xxxx__x_x___ == _xx____xx_x_x_x__x_xx_x
                && _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ == __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.__x_xxxx_xx_xxx_xxx_)
            {
                _xxxx_x___xxxxxx_x______();
            }

            if (_xx___xx___x_x__xxxxx_.__xx____x_xxxxxx_x_xx___ == _xx____xx_x_x_x__x_xx_x
                && _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ == __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.__x_xx________xx_xxx___x)
            {
                _xxxx_x___xxxxxx_x______();
            }
        }
        /// <summary>
        /// True when there is no collapse, when the component is in the first slot with
        /// __x_xxxx_xx_xxx_xxx_, or when it is in the second slot with __x_xx________xx_xxx___x;
        /// false for every other combination.
        /// </summary>
        public bool _x_x_x_x____x_x_x____xx_ {
			get {
                if (_xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ != __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.none) {
                    if (_xx___xx___x_x__xxxxx_.__xx____x_xxxxxx_x_xx___ != _xx____xx_x_x_x__x_xx_x || _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ != __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.__x_xxxx_xx_xxx_xxx_) {
                        return _xx___xx___x_x__xxxxx_._x_x__xxx__xxxx__x_x___ == _xx____xx_x_x_x__x_xx_x && _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ == __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.__x_xx________xx_xxx___x;
                    }
                }

                return true;
			}
		}
		/// <summary>
		/// Same test as the property above with the two collapse values swapped.
		/// </summary>
		public bool _xxx_xxxxxx_____x__x__x_ {
			get {
                if (_xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ != __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.none) {
                    if (_xx___xx___x_x__xxxxx_.__xx____x_xxxxxx_x_xx___ != _xx____xx_x_x_x__x_xx_x || _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ != __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.__x_xx________xx_xxx___x) {
                        return _xx___xx___x_x__xxxxx_._x_x__xxx__xxxx__x_x___ == _xx____xx_x_x_x__x_xx_x && _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ == __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_.__x_xxxx_xx_xxx_xxx_;
                    }
                }

                return true;
			}
		}
		public void _xxxx_x___xxxxxx_x______()
        {
            _xx___xx___x_x__xxxxx_._____x__xx___xx_xxx_____ = __xxx_x___xx___xx_x_xxxx.___x__x___xx_xxx__xxxxx_._____x_xx_x_x__x_____xx_;
        }
        public void _x___xxx_xxxxxxx__xx_xx()
        {
            _xxx_xxxxx___xx_____x_x_._x_x____x_xxx______x___x();
        }
        /// <summary>
        /// SingleOrDefault throws InvalidOperationException if more than one attachment matches the
        /// edited id; with exactly one match the component's _x__xx___xxxx_xx_x______ is called,
        /// with none nothing happens.
        /// </summary>
        public void ____x_x_xx_x___x____x_(List<WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____> attachments)
        {
            var edited = attachments.SingleOrDefault(attachment => attachment._______x_xxx_x_x_x_x_xx_ == _xxx_xxxxx___xx_____x_x_._x__xxx__xx_____x__x__x);
            if (edited != null) {
                _xxx_xxxxx___xx_____x_x_._x__xx___xxxx_xx_x______();
            }
        }
        /// <summary>
        /// The width is 70 percent of the view, capped at 1500 and truncated to an int: 1000 gives
        /// 700, and 3000 gives 2100, which is capped to 1500.
        /// </summary>
        public string __x__xxx_x__x__x__x__x__(Guid thoughtId, out int width, out int height, out bool truncated)
        {
            width = (int)Math.Min(1500, Bounds.Width * 0.7f);
            return _xxx_xxxxx___xx_____x_x_.__x_xxx___x_x__xxxxx_x_(thoughtId, width, out height, out truncated);
        }
    }
}
