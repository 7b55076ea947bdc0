/*
 * Implements an editor toolbar as a vertical box whose buttons are built once, on the first layout
 * pass, from six item collections, each of which is a candidate layout with an estimated total
 * width. Every layout pass picks one candidate by the available width and flows its widgets into
 * horizontal rows. It then appends the find and replace bars, the table bar and the bottom
 * separator. Selection and document events from the organizer refresh toggle states, sensitivity,
 * colour icons, the current paragraph style and the status label, marshalled onto the UI thread.
 * Layout requests pass through a throttle, and a static pending set defers the layout of toolbars
 * whose parent is not yet on screen.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Toolbar widget bound to one editor. The constructor hooks events but builds no child
	/// widgets; BuildWidgets runs lazily inside the first layout pass that finds the parent
	/// visible, so the button lookups below return null until then.
	/// </summary>
	public class _xxxx_x_xx___xx_x_xxx___ : Xwt.VBox
	{
		/// <summary>
		/// Added to the row-width test when flowing widgets; at zero, a widget fits when the row
		/// width plus its own preferred width is no more than the available width.
		/// </summary>
		private const double RowSpacing = 0d;
		/// <summary>
		/// Size passed to WithSize for the coloured icons that SetColorButtonColor puts on the text
		/// and highlight colour buttons.
		/// </summary>
		private const double ColorIconSize = 20d;

		/// <summary>
		/// Logger used for the narrow-width warning in the layout pass and for the exception caught
		/// while computing button enablement.
		/// </summary>
		private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Log = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(DecodeString("~Y]}4,=5L-\u0015\u0004\u0015ñãã´êÍÕ×é«¤¾»\u0081\u0095", "e\u0017áË\u0093."));
		/// <summary>
		/// Shared by every toolbar instance. Being a set, a toolbar queued several times before the
		/// deferred timeout fires is laid out only once in that pass.
		/// </summary>
		private static HashSet<_xxxx_x_xx___xx_x_xxx___> PendingLayouts = new HashSet<_xxxx_x_xx___xx_x_xxx___>();
		/// <summary>
		/// True while a deferred-layout timeout is outstanding, so ScheduleDeferredLayout starts at
		/// most one timeout at a time for all instances.
		/// </summary>
		private static bool _deferredLayoutScheduled = false;
		/// <summary>
		/// Shared style menu entries, built by the first call of ____________x____x_x____ and
		/// reused by all later calls and instances whatever items those calls pass; ShowStyleMenu
		/// does nothing while this is null.
		/// </summary>
		private static List<_x_x_xx_x__xxx__xxx_x__> _styleMenuItems = null;

		private readonly _xxxx_xx____x_xx__xx _editor;
		/// <summary>
		/// Throttle that coalesces layout requests and calls OnLayoutThrottled after _layoutDelay
		/// milliseconds, carrying the force flag.
		/// </summary>
		private WelreLio.___x_xxx_x__x_x_____xxx.___x_x_xx_x_x_______x_<bool> _layoutThrottle;
		/// <summary>
		/// Inverse of the constructor's readOnly flag; when false, almost every widget is made
		/// insensitive and the button-state refresh forces the insert, alignment and format buttons
		/// off.
		/// </summary>
		private readonly bool _editable;
		private bool _extraMenuButtonVisible;
		private Xwt.Label _statusLabel;
		/// <summary>
		/// Set at the start of BuildWidgets so the widgets and layouts are created once and then
		/// reused by every later layout pass.
		/// </summary>
		private bool _widgetsBuilt;
		/// <summary>
		/// Last colour shown on the text colour button. ShowColorPicker offers it as the current
		/// choice unless it equals the default.
		/// </summary>
		private WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x? _textColor;
		/// <summary>
		/// Last colour shown on the highlight colour button; it is used by ShowColorPicker in the
		/// same way as the text colour.
		/// </summary>
		private WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x? _highlightColor;
		private Xwt.HBox _findBar;
		private WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____ _findEntry;
		private __x_____x_xxxxxx_x_x_xx_ _findNextButton;
		private __x_____x_xxxxxx_x_x_xx_ _findPreviousButton;
		private __x_____x_xxxxxx_x_x_xx_ _closeFindButton;
		private Xwt.HBox _replaceBar;
		private WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____ _replaceEntry;
		private Xwt.Button _replaceButton;
		private Xwt.Button _replaceAllButton;
		private Xwt.VBox _findSeparator;
		private Xwt.HBox _tableBar;
		private __x_____x_xxxxxx_x_x_xx_ _tableButton;
		private __xxx__x_x__x____x_xxx__ _tableButton2;
		private __xxx__x_x__x____x_xxx__ _tableButton1;
		private __xxx__x_x__x____x_xxx__ _tableButton3;
		private __xxx__x_x__x____x_xxx__ _tableButton4;
		private __xxx__x_x__x____x_xxx__ _tableButton5;
		private Xwt.VBox _tableSeparator;
		/// <summary>
		/// Text that the last search was started with. A mismatch with the find entry means the
		/// next find must start a new search, and replace must search before replacing. CloseFind
		/// sets it to null.
		/// </summary>
		private string _lastSearchText;
		/// <summary>
		/// Ancestor of a specific container type, found and cached by GetAvailableWidth together
		/// with the child beneath it on the path from this toolbar.
		/// </summary>
		private __xxx_x___xx___xx_x_xxxx _widthSource;
		private Xwt.Widget _widthSourceChild;
		/// <summary>
		/// Becomes true after the first full layout pass. From then on a layout no longer waits for
		/// the parent to be visible on screen.
		/// </summary>
		private bool _laidOut;
		/// <summary>
		/// Width used by the last layout pass. An unforced request at the same width returns early
		/// without rebuilding the rows.
		/// </summary>
		private double _lastWidth;
		/// <summary>
		/// Guards __x_______xx_x_xx_x so the button-to-style map is filled from a non-null item
		/// list only once.
		/// </summary>
		private bool _styleMapLoaded;
		/// <summary>
		/// Style name last passed to SetCurrentStyle; ShowStyleMenu checks the menu entry whose
		/// style name equals it.
		/// </summary>
		private string _currentStyleName;
		/// <summary>
		/// At most one colour picker is shown: ShowColorPicker returns early while this picker
		/// reports the flag it checks.
		/// </summary>
		private _xx_xx__xx_xxx_xxx__x__x _colorPicker;
		/// <summary>
		/// The link dialog is guarded the same way: ShowLinkDialog returns early while the current
		/// dialog reports that flag.
		/// </summary>
		private _____x__x_x_x__xx_x_xxxx _linkDialog;

		/// <summary>
		/// Reached through the editor on every access, so the organizer and document properties
		/// below follow whatever wrapper view the editor currently holds.
		/// </summary>
		private Ixlerio.IIxlerioWrapperView WrapperView
		{
			get { return _editor._xxxxx______xxxxxx_xx; }
		}

		public Ixlerio.IIxlerioOrganizer _xx_xx____xxx_x_x_x_xxxx
		{
			get { return WrapperView._xxx_x__x____xxxx_xx_xx_; }
		}

		public Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_ ______x_xx_xxxx__x__xxx
		{
			get { return _xx_xx____xxx_x_x_x_xxxx.__x___garvabex_x; }
		}

		/// <summary>
		/// Throttle delay in milliseconds: 50 on Windows and 500 on other platforms.
		/// </summary>
		private readonly int _layoutDelay = WelreLio.Common.ClientInfo.IsWindows ? 50 : 500;
		/// <summary>
		/// Maps a button id to the paragraph style it applies. It is filled by BuildWidgets and
		/// __x_______xx_x_xx_x. SetCurrentStyle uses it to toggle the matching buttons and to pick
		/// icons.
		/// </summary>
		private Dictionary<string, string> _styleByButtonId = new Dictionary<string, string>();
		/// <summary>
		/// Row boxes of the current layout. They are cleared and rebuilt on every layout pass that
		/// does not return early.
		/// </summary>
		private List<Xwt.HBox> _rows = new List<Xwt.HBox>();
		/// <summary>
		/// Sub-items of the last extra-menu-button item seen by BuildWidgets. The field is
		/// reassigned even when the button itself is reused from the cache.
		/// </summary>
		public List<_xxx___xx_____xx> _xxxx___x_x_xxx__x___xx_ = new List<_xxx___xx_____xx>();
		public List<_xxx___xx_____xx> _x_xxx_xx__xx_xxx_xxxx_x = new List<_xxx___xx_____xx>();
		/// <summary>
		/// Parallel to _layoutWidths: entry i holds the widgets built from layoutSources[i] in
		/// BuildWidgets, in item order. A cached widget can sit in several entries, but only the
		/// chosen entry is packed at a time.
		/// </summary>
		private readonly List<List<Xwt.Widget>> _layouts = new List<List<Xwt.Widget>>();
		/// <summary>
		/// Estimated width of each layout: widget margins plus WidthRequest, or fixed amounts for
		/// separators, menu buttons and the status label. The width-driven choice compares the
		/// available width against these sums.
		/// </summary>
		private readonly List<double> _layoutWidths = new List<double>();
		/// <summary>
		/// Every widget created for an item that carries an id is registered here. The button
		/// properties further down look buttons up here by fixed ids.
		/// </summary>
		private readonly Dictionary<string, Xwt.Widget> _widgetsById = new Dictionary<string, Xwt.Widget>();
		/// <summary>
		/// Fallback colour for the text colour button. UpdateButtonStates refreshes it from the
		/// organizer after using it, so a refreshed value takes effect on the next refresh or
		/// layout.
		/// </summary>
		private WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x _defaultTextColor = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x.__xx_xx__xxx___x_xxxxx__;
		private WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x _defaultHighlightColor = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x._xx__xxxxxx__x____xx__x;

		/// <summary>
		/// Subscribes to the organizer's selection event and two document events. The organizer and
		/// document must therefore be reachable through the editor's wrapper view at construction
		/// time. Dispose removes these three subscriptions.
		/// </summary>
		public _xxxx_x_xx___xx_x_xxx___(_xxxx_xx____x_xx__xx editor, bool readOnly)
		{
			_editor = editor;
			_editable = !readOnly;
			Spacing = 0d;
			BoundsChanged += OnBoundsChanged;
			_xx_xx____xxx_x_x_x_xxxx.__x__x_x__xx__xxxxx_x_x_ += OnSelectionChanged;
			______x_xx_xxxx__x__xxx.____x_xx___x____xxx_____ += UpdateStatus;
			______x_xx_xxxx__x__xxx.______x_xxx_xxx_xx_xx_xx += OnDocumentChanged;
			_layoutThrottle = new WelreLio.___x_xxx_x__x_x_____xxx.___x_x_xx_x_x_______x_<bool>(_layoutDelay, OnLayoutThrottled, false);
			ButtonPressed += OnButtonPressed;
		}

		/// <summary>
		/// A double press on the toolbar itself calls a method on a static instance, but only when
		/// that instance exists.
		/// </summary>
		private void OnButtonPressed(object sender, Xwt.ButtonEventArgs e)
		{
			if (e.MultiplePress == 2 && __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != null)
			{
				__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__._x__x__x__x_x____xxxx_();
			}
		}

		/// <summary>
		/// Unhooks the three organizer and document handlers before the base dispose, so those
		/// long-lived sources stop calling into a disposed toolbar and no longer hold a reference
		/// to it through the delegates.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_xx_xx____xxx_x_x_x_xxxx.__x__x_x__xx__xxxxx_x_x_ -= OnSelectionChanged;
			______x_xx_xxxx__x__xxx.____x_xx___x____xxx_____ -= UpdateStatus;
			______x_xx_xxxx__x__xxx.______x_xxx_xxx_xx_xx_xx -= OnDocumentChanged;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Document changes are routed into the same status refresh as the other document event.
		/// </summary>
		private void OnDocumentChanged(object sender, EventArgs e)
		{
			UpdateStatus(null, null);
		}

		/// <summary>
		/// Runs on the UI thread through Application.Invoke. It always queues a button-state
		/// refresh first. While a search is active the label shows the search result count and uses
		/// the count text as its tooltip; otherwise it shows the count text with its own tooltip.
		/// Before BuildWidgets has created the label, only the button refresh happens.
		/// </summary>
		private void UpdateStatus(object sender, Ixlerio._x_x_xx__x__x_xxxxx___._xx_xxxxxx_xxxxxxx_x__x_ e)
		{
			Xwt.Application.Invoke(() =>
			{
				__x__xx_x__xx_x_x_x___();
				if (_statusLabel == null)
				{
					return;
				}
				if (_xx_xx____xxx_x_x_x_xxxx.__xx___xxx_____x_x____)
				{
					_statusLabel.Text = GetSearchResultText();
					_statusLabel.TooltipText = GetCountText();
					return;
				}
				_statusLabel.Text = GetCountText();
				_statusLabel.TooltipText = GetCountTooltip();
			}, true);
		}

		/// <summary>
		/// Asks the document for a count for the editor's current value. Any count other than
		/// exactly 1, for example 0 or 12, is formatted into the localized message; a count of 1
		/// uses a separate text with no argument.
		/// </summary>
		private string GetCountText()
		{
			if (______x_xx_xxxx__x__xxx._xx_xx____xx_xx______(_editor._xxx____x_____x__x__xx__) != 1)
			{
				return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("hB@^1\u000C4>*\n\u001E]-îúëÁòÖÏÁ", "©2Þkw[QÃË?V\u0012F"), 1, new string[] { ______x_xx_xxxx__x__xxx._xx_xx____xx_xx______(_editor._xxx____x_____x__x__xx__).ToString(DecodeString("\u0005b", "-\u0010ê#%Í")) });
			}
			return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", ""), 0, false);
		}

		/// <summary>
		/// Same singular or plural split as GetCountText, but based on a second document count. It
		/// is used as the label tooltip outside of a search.
		/// </summary>
		private string GetCountTooltip()
		{
			if (______x_xx_xxxx__x__xxx.___x_xxx__xxxx_x__x___xx(_editor._xxx____x_____x__x__xx__) != 1)
			{
				return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("¿\u0097tb}PxJ^^J\u0011\u0005%5)\u0003\n\u0004\u0012\u000CÆäòèÀËÛÓÏ·", "\u0090èe\u0013'óÄ"), 1, new string[] { ______x_xx_xxxx__x__xxx.___x_xxx__xxxx_x__x___xx(_editor._xxx____x_____x__x__xx__).ToString(DecodeString("Á¦", "¯Ø.ØìÒPæ3UZ2w@P\n+")) });
			}
			return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "¡\u0098~\u000C\u008B!"), 0, false);
		}

		/// <summary>
		/// Formats the organizer's search result count with the same rule: 1 selects the text
		/// without an argument, and any other number, 0 included, is passed into the message.
		/// </summary>
		private string GetSearchResultText()
		{
			if (_xx_xx____xxx_x_x_x_xxxx._x__xxx_xx____x_xx__xxx_ != 1)
			{
				return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("ÈâàþÑìÔÞÊª¾ý\u0088\u0084\u009B\u009A\u009A\u0089Wi`oM\\\\", ""), 1, new string[] { _xx_xx____xxx_x_x_x_xxxx._x__xxx_xx____x_xx__xxx_.ToString(DecodeString("E\"", "ª/âN\u001E¯¥ö\u0099")) });
			}
			return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("ÖðÒÈÇþ¦\u00A0¤¸¬Ë¾\u0096\u0089wedE{VY_N2", ""), 0, false);
		}

		/// <summary>
		/// Tolerates null because every button property returns null when the id was not built or
		/// the widget is of another type.
		/// </summary>
		private void SetToggled(__x_____x_xxxxxx_x_x_xx_ button, bool value)
		{
			if (button == null)
			{
				return;
			}
			button._x_xx__xx_____xxxx__ = value;
		}

		/// <summary>
		/// Rebuilds a string from an embedded character array and a key. The seed is the sum of the
		/// first four key characters. Each character is XORed with (seed + 7·i) % 255, because %
		/// binds tighter than ^. For example, seed 300 at index 2 gives (300 + 14) % 255 = 59 as
		/// the XOR mask.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Reports whether a character format is active for the current selection. It returns false
		/// at once when the selection's anchor field equals None. Otherwise it reads the paragraph
		/// and character formats and maps each supported enum value (1, 2, 3, 7, 14, 18, 19) to one
		/// flag. Any other value throws.
		/// </summary>
		internal bool __x_x_x_xxxxx_x____xx___(Ixlerio._xx_xxxxx_x__xxx_xxxxxx format)
		{
			if (_xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x == Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx.None)
			{
				return false;
			}
			Ixlerio._x_x_xx__x__x_xxxxx___.___xx__xx___x_xx___x____ characterFormat;
			Ixlerio._x_x_xx__x__x_xxxxx___._xx__x__x__xxx__x__x____ paragraphFormat;
			_xx_xx____xxx_x_x_x_xxxx.__xx_xxx__xx___xx_xx_x._x_x__xxxx_xxxxx_x______(_xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx, out paragraphFormat, out characterFormat);
			switch (format)
			{
				case (Ixlerio._xx_xxxxx_x__xxx_xxxxxx)2:
					return characterFormat._x___x__xx_____x______;
				case (Ixlerio._xx_xxxxx_x__xxx_xxxxxx)1:
					return characterFormat._xxxx_xxxxxxxxxx_x__x_x_;
				case (Ixlerio._xx_xxxxx_x__xxx_xxxxxx)3:
					return characterFormat._x___xxx__xx__x_xx_x__;
				case (Ixlerio._xx_xxxxx_x__xxx_xxxxxx)14:
					return characterFormat._x__xx_x_x___xxx__x__;
				case (Ixlerio._xx_xxxxx_x__xxx_xxxxxx)7:
					return characterFormat.__xx_xxx_xx_xx_x____xxxx;
				case (Ixlerio._xx_xxxxx_x__xxx_xxxxxx)19:
					return characterFormat.__xxxxx____x_x___;
				case (Ixlerio._xx_xxxxx_x__xxx_xxxxxx)18:
					return characterFormat.__xx_xx__x_x_x_____x_x__;
				default:
					// Values not listed above are a caller error; the exception message carries
					// the requested value.
					throw new Exception(DecodeString("pBVB1-,\"8\0K\u0014\u0015áàÚììÆ\u008A", "") + format);
			}
		}

		/// <summary>
		/// Queues UpdateButtonStates on the UI thread, so it can be called from event handlers
		/// running on any thread.
		/// </summary>
		public void __x__xx_x__xx_x_x_x___()
		{
			Xwt.Application.Invoke(UpdateButtonStates, true);
		}

		private void OnSelectionChanged(object sender, Ixlerio._x___x_x____x___x____x__._xxx__xxx_x__xxxxx___xx e)
		{
			__x__xx_x__xx_x_x_x___();
		}

		/// <summary>
		/// The setter stores the value even when the button does not exist yet; BuildWidgets
		/// applies the stored value when it creates or reuses the extra menu button.
		/// </summary>
		public bool __xxxxx_xxx_x_xxxx_____x
		{
			get { return _extraMenuButtonVisible; }
			set
			{
				_extraMenuButtonVisible = value;
				if (_x___x__x____x_____x__ != null)
				{
					_x___x__x____x_____x__.Visible = _extraMenuButtonVisible;
				}
			}
		}

		/// <summary>
		/// Every bounds change requests an unforced layout. The throttle coalesces bursts, and the
		/// width comparison in the layout pass skips the rebuild if the width did not change.
		/// </summary>
		private void OnBoundsChanged(object sender, EventArgs e)
		{
			_x__x_xx_xxx____x_xxx_(false);
		}

		/// <summary>
		/// Extra menu button, assigned when BuildWidgets meets its item kind. It stays null if no
		/// layout contains that kind.
		/// </summary>
		public ___x_xxx_x___x_x_x_x_x _x___x__x____x_____x__ { get; private set; }

		/// <summary>
		/// Second menu button, assigned in the same way by BuildWidgets.
		/// </summary>
		public ___x_xxx_x___x_x_x_x_x _________x__xx__x_x____ { get; private set; }

		/// <summary>
		/// Builds every widget once. The shared created dictionary, keyed by item kind plus its id
		/// or other string, lets the same item in several layouts reuse one widget. Only the chosen
		/// layout is packed, so a reused widget has a single parent at a time. The status label is
		/// created here; find, replace and table bars are built after the layouts.
		/// </summary>
		private void BuildWidgets()
		{
			_widgetsBuilt = true;
			// macOS gets 5 pixels of top margin on item widgets; other platforms get none.
			int topMargin = WelreLio.Common.ClientInfo.IsMacOS ? 5 : 0;
			// Order matters: index i here becomes _layouts[i] and _layoutWidths[i]. The layout
			// pass treats the last entry specially, and its width-driven choice only considers
			// entries 0 to Count-2.
			IReadOnlyCollection<_xxx___xx_____xx>[] layoutSources = new IReadOnlyCollection<_xxx___xx_____xx>[] { __xxx_x__xx_x_x__xx_xx__._xx___xxx___x___x__xxxxx, __xxx_x__xx_x_x__xx_xx__.___xx_x__x____x____x_xx_, __xxx_x__xx_x_x__xx_xx__._xx_xx___x_xxx__xx_xxx_, __xxx_x__xx_x_x__xx_xx__._xx_x__x___xx_xxxxx_x, __xxx_x__xx_x_x__xx_xx__.__xx__xxx_x__xxx_xxxx___, __xxx_x__xx_x_x__xx_xx__.__x___x_xx_xxx_xxxxx__xx };
			Dictionary<string, Xwt.Widget> created = new Dictionary<string, Xwt.Widget>();
			for (int layoutIndex = 0; layoutIndex < layoutSources.Length; layoutIndex++)
			{
				IReadOnlyCollection<_xxx___xx_____xx> items = layoutSources[layoutIndex];
				_layouts.Add(new List<Xwt.Widget>());
				double totalWidth = 0d;
				foreach (_xxx___xx_____xx item in items)
				{
					string key = item.__xxxx_x__xx____xx__x_xx.ToString() ?? "";
					// For two kinds, compared by their string form, the key stays the kind alone,
					// so every item of those kinds shares one widget across layouts.
					if (key != DecodeString(" \u001Fñéý÷éËÙ", "J·\u000FbëtÏ") && key != DecodeString("½\u0080\u009EIn|l", "·µä\u009CA±"))
					{
						if (item._x_x_xxxxxxxxx_xx_x_xxxx != null && item._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx != null)
						{
							key = key + DecodeString("\u0011", "") + item._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx;
						}
						else if (item._xxx_x_xx___xx____x__xx != "")
						{
							key = key + DecodeString("\u0003", "\u008Cc!KO<Õç³þ]") + item._xxx_x_xx___xx____x__xx;
						}
					}
					// Kind 0 and two other kinds go through the item factory and are cached by
					// key; margins and id registration happen only on first creation.
					if (item.__xxxx_x__xx____xx__x_xx == 0 || item.__xxxx_x__xx____xx__x_xx == __x___xx__xx__xxx___xxx.___xxx____x__xxx__xxx__ || item.__xxxx_x__xx____xx__x_xx == __x___xx__xx__xxx___xxx._xx_xx_xxx_x__x___xxxxx_)
					{
						Xwt.Widget widget;
						if (created.ContainsKey(key))
						{
							widget = created[key];
						}
						else
						{
							// The factory builds the widget from the item; this toolbar only adds
							// margins, sensitivity and registration.
							_x___x_x_xxx__x_xx_xx_xx factory = new _x___x_x_xxx__x_xx_xx_xx(item);
							widget = factory._xx_xxxxxxx_x__x___xxx__;
							created[key] = widget;
							if (item._x_x_xxxxxxxxx_xx_x_xxxx != null && item._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx != null)
							{
								_widgetsById[item._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx] = widget;
								string styleName = item._____xx_xx_____xxx_xx_;
								if (styleName != null && styleName != "")
								{
									string buttonId = item._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx;
									_styleByButtonId[buttonId] = styleName;
								}
							}
							widget.Margin = 1d;
							widget.MarginTop = topMargin;
						}
						// One fixed id stays sensitive even in read-only mode; every other widget
						// of these kinds follows _editable.
						if (item._x_x_xxxxxxxxx_xx_x_xxxx?.___x_x_______x_xxx_xxxxx == DecodeString("ÈâàþÑ\u0087àÅ×«¸", ""))
						{
							widget.Sensitive = true;
						}
						else
						{
							widget.Sensitive = _editable;
						}
						_layouts[layoutIndex].Add(widget);
						// Width estimate for this item: left and right margins plus WidthRequest.
						totalWidth += widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
					}
					else if (item.__xxxx_x__xx____xx__x_xx == __x___xx__xx__xxx___xxx._xxx__xx_xxx_x_x__x_xx)
					{
						_x___x_x_xxx__x_xx_xx_xx factory = new _x___x_x_xxx__x_xx_xx_xx(item);
						Xwt.Widget widget = factory._xx_xxxxxxx_x__x___xxx__;
						widget.Margin = 1d;
						widget.MarginTop = topMargin;
						_layouts[layoutIndex].Add(widget);
						totalWidth += widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
					}
					else if (item.__xxxx_x__xx____xx__x_xx == __x___xx__xx__xxx___xxx._x___x__x_xxxx__xx__x)
					{
						// Separators are created per occurrence and counted as 3 pixels in the
						// layout width.
						_layouts[layoutIndex].Add(new _____x__xx_______xxx_x_x { MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 4 : 0, MarginBottom = 2 });
						totalWidth += 3d;
					}
					else if (item.__xxxx_x__xx____xx__x_xx == __x___xx__xx__xxx___xxx.__xx__x___x_xxxx__x____)
					{
						___x_xxx_x___x_x_x_x_x styleButton;
						if (created.ContainsKey(key))
						{
							styleButton = created[key] as ___x_xxx_x___x_x_x_x_x;
						}
						else
						{
							string iconName = string.Format(DecodeString("\u00025\u0001)\0\u0018éé\u00A0ÑùÐÁÅ×Ïè\u0084¹º\u0085\u008C\u0083Ù°iyqh\u000CR\0J\u00105\"4", "\u0003í_\u0006¦MQÌU"), item._xxx_x_xx___xx____x__xx);
							styleButton = new ___x_xxx_x___x_x_x_x_x(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("j_ZS$\"7t", "máÀ\u0019\u0081§°\u0015IÇqT½É") + item._xxx_x_xx___xx____x__xx, 0, false), iconName, 24, true)
							{
								WidthRequest = 150d,
								MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 6 : 2,
								MarginBottom = WelreLio.Common.ClientInfo.IsMacOS ? 2 : 4
							};
							created[key] = styleButton;
							_widgetsById[item._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx] = styleButton;
							__x_______xx_x_xx_x(item._xxx_x_x_xxx__xx_x__xx);
							if (item._xxx_x_x_xxx__xx_x__xx != null)
							{
								____________x____x_x____(styleButton, item._xxx_x_x_xxx__xx_x__xx);
							}
						}
						styleButton.Sensitive = _editable;
						_layouts[layoutIndex].Add(styleButton);
						totalWidth += 150d;
					}
					else if (item.__xxxx_x__xx____xx__x_xx == __x___xx__xx__xxx___xxx.______x_xx___x_x__x_xx__)
					{
						if (created.ContainsKey(key))
						{
							_x___x__x____x_____x__ = created[key] as ___x_xxx_x___x_x_x_x_x;
						}
						else
						{
							string iconName = string.Format(DecodeString("ÜçóßÖÊÛ×î\u0083«¦·\u0097\u0085\u0081ÖIjoryP\u0004\u007FWK#>z\u001A\u0006\r1\u0003\näïû÷ÄÆÛ\u0098Íª¬", ""));
							_x___x__x____x_____x__ = new ___x_xxx_x___x_x_x_x_x(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("íÚÑ®«¿¼ñ", "") + item._xxx_x_xx___xx____x__xx, 0, false), iconName, 24, true)
							{
								WidthRequest = 70d,
								MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 5 : 2,
								MarginBottom = WelreLio.Common.ClientInfo.IsMacOS ? 1 : 4
							};
							created[key] = _x___x__x____x_____x__;
							_widgetsById[item._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx] = _x___x__x____x_____x__;
							if (item._xxx_x_x_xxx__xx_x__xx != null)
							{
								string tooltip = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", ""), 1, false);
								_x__x____x_x__xxx_x_xx(_x___x__x____x_____x__, item._xxx_x_x_xxx__xx_x__xx, tooltip);
							}
						}
						_xxxx___x_x_xxx__x___xx_ = item._xxx_x_x_xxx__xx_x__xx;
						_x___x__x____x_____x__.Sensitive = _editable;
						_layouts[layoutIndex].Add(_x___x__x____x_____x__);
						_x___x__x____x_____x__.Visible = _extraMenuButtonVisible;
						totalWidth += 70d;
					}
					else if (item.__xxxx_x__xx____xx__x_xx == __x___xx__xx__xxx___xxx._xx__x______x__x_xxx_)
					{
						if (created.ContainsKey(key))
						{
							_________x__xx__x_x____ = created[key] as ___x_xxx_x___x_x_x_x_x;
						}
						else
						{
							string iconName = string.Format(DecodeString("", "Ð\u00A0r{VÏ\u0014"));
							_________x__xx__x_x____ = new ___x_xxx_x___x_x_x_x_x(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "") + item._xxx_x_xx___xx____x__xx, 0, false), iconName, 24, true)
							{
								WidthRequest = 65d,
								MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 5 : 2,
								MarginBottom = WelreLio.Common.ClientInfo.IsMacOS ? 1 : 4
							};
							created[key] = _________x__xx__x_x____;
							_widgetsById[item._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx] = _________x__xx__x_x____;
							if (item._xxx_x_x_xxx__xx_x__xx != null)
							{
								string tooltip = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("VsNGPV[h\u0003;/\u0007\u001A^>\u0010öéáî", "\"J{-§\u0082ø´"), 1, false);
								_x__x____x_x__xxx_x_xx(_________x__xx__x_x____, item._xxx_x_x_xxx__xx_x__xx, tooltip);
							}
						}
						_x_xxx_xx__xx_xxx_xxxx_x = item._xxx_x_x_xxx__xx_x__xx;
						_________x__xx__x_x____.Sensitive = _editable;
						_layouts[layoutIndex].Add(_________x__xx__x_x____);
						totalWidth += 65d;
					}
					else if (item.__xxxx_x__xx____xx__x_xx == __x___xx__xx__xxx___xxx._x_____xx___x_xx_x_____x)
					{
						if (created.ContainsKey(key))
						{
							_statusLabel = created[key] as Xwt.Label;
						}
						else
						{
							_statusLabel = new _x_x__xxxx_x_xx_xx_x____("");
							_statusLabel.MarginRight = 5d;
							_statusLabel.TextAlignment = Xwt.Alignment.End;
							_statusLabel.TextColor = _x__xx__xx__xxxx_xx__x_._x__x_x_x_xxx___xx_x___;
							created[key] = _statusLabel;
						}
						_layouts[layoutIndex].Add(_statusLabel);
						totalWidth += 55d;
					}
				}
				// One summed width per layout source, keeping _layoutWidths index-aligned with
				// _layouts.
				_layoutWidths.Add(totalWidth);
			}

			// The find bar starts hidden; ___xxx__x__xxxx__x_xx___ shows it and CloseFind hides it
			// again.
			_findBar = new Xwt.HBox { Spacing = 0d, Visible = false };
			_findEntry = new WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____((Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___)1, true, false, true)
			{
				MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 5 : 2,
				MarginBottom = WelreLio.Common.ClientInfo.IsMacOS ? 2 : 0,
				MarginLeft = 5d,
				MarginRight = 2d,
				____x_xx_x_xx_xxx_x__x_ = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("°iyqhgMYCQ7b\u00153\u000F\u000C", "´ÀÍ»g·5øÂg"), 0, false)
			};
			_findNextButton = new __x_____x_xxxxxx_x_x_xx_(DecodeString("y\\^\0;1>0K(\u0016\têüàæ³íÆÓÞ¥´à\u009B³\u0097\u008F\u0082ÖNhzpo\rdT@Kh=:<", "-¢¿\u009DÖ"), DecodeString("|V4\"=\u00108\n\u001E\u001E\nQÈèìï", "ù\u0012ãBMÎ²·ò\u008ApZÉ"))
			{
				MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 2 : 0
			};
			_findPreviousButton = new __x_____x_xxxxxx_x_x_xx_(DecodeString("#\u0016àÎáûÈÆ\u0081òØ·\u00A0¦¶\u0090É§\u0098\u009Dcna7nHZPOm\u0004>,:\u0015C$\tçÿ¾çðÂ", ""), DecodeString("", "¨ßÚtÔ\u001F8¦"))
			{
				MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 2 : 0
			};
			_closeFindButton = new __x_____x_xxxxxx_x_x_xx_(DecodeString("", "bÊ4\u000C\tô"), DecodeString("<\u0016ôâýÐøÊÞÞÊ\u0091\u0082¢º¾", ""))
			{
				MarginRight = 2d,
				MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 2 : 0
			};
			_findBar.PackStart(_findEntry, true);
			_findBar.PackStart(_findPreviousButton);
			_findBar.PackStart(_findNextButton);
			_findBar.PackStart(_closeFindButton);

			_replaceBar = new Xwt.HBox { Spacing = 0d, Visible = false };
			_replaceEntry = new WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx._xx_x__x__x_x__x__x____((Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___)1, true, false, true)
			{
				MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 5 : 2,
				MarginLeft = 5d,
				MarginRight = 2d
			};
			_replaceEntry.____x_xx_x_xx_xxx_x__x_ = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "/yCn%/}Ø\u0087íÄ"), 0, false);
			_replaceButton = CreateButton(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", ""), 0, false));
			_replaceAllButton = CreateButton(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("·n|jeX@BFV2i\u001C0,\u000F\u000B\u0012\u001D>êá", "¯æïs0Äß"), 0, false));
			_replaceBar.PackStart(_replaceEntry, true);
			_replaceBar.PackStart(_replaceButton);
			_replaceBar.PackStart(_replaceAllButton);

			_findSeparator = new Xwt.VBox { BackgroundColor = _x__xx__xx__xxxx_xx__x_.Separator, HeightRequest = 1d, Visible = false };

			// Button events on the find bar: close, next (forward) and previous (backward).
			_closeFindButton._x_xxxx______x_xx___xxxx += (sender, e) =>
			{
				CloseFind();
			};
			_findNextButton._x_xxxx______x_xx___xxxx += (sender, e) =>
			{
				____xxxx___xxxxx_x_xxx(true);
			};
			_findPreviousButton._x_xxxx______x_xx___xxxx += (sender, e) =>
			{
				____xxxx___xxxxx_x_xxx(false);
			};
			_replaceButton.Clicked += (sender, e) =>
			{
				_x_xxx__x_x_x___x____xx_(true);
			};
			// Replace-all first runs a forward find when no search is active or the entry text
			// changed since the last search. The replacement then applies to matches of the
			// current text.
			_replaceAllButton.Clicked += (sender, e) =>
			{
				if (!_xx_xx____xxx_x_x_x_xxxx.__xx___xxx_____x_x____ || _lastSearchText != _findEntry.__x_x_____xx__xx_xx_xxx_)
				{
					____xxxx___xxxxx_x_xxx(true);
				}
				_xx_xx____xxx_x_x_x_xxxx.__x__xx_x_____xxx__x__(_replaceEntry.__x_x_____xx__xx_xx_xxx_);
			};
			// Enter or keypad Enter finds the next match and Escape closes the find bars; both
			// mark the key as handled so it does not reach the editor.
			_findEntry.KeyPressed += (sender, e) =>
			{
				if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
				{
					____xxxx___xxxxx_x_xxx(true);
					e.Handled = true;
					return;
				}
				if (e.Key == Xwt.Key.Escape)
				{
					CloseFind();
					e.Handled = true;
				}
			};
			// Enter in the replace entry performs a single forward replace; Escape closes both
			// bars.
			_replaceEntry.KeyPressed += (sender, e) =>
			{
				if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
				{
					_x_xxx__x_x_x___x____xx_(true);
					e.Handled = true;
					return;
				}
				if (e.Key == Xwt.Key.Escape)
				{
					CloseFind();
					e.Handled = true;
				}
			};

			// The table bar starts hidden. The __xxx_xx___x__xx__xx_x_ property shows it and
			// shifts the wrapper view by its height.
			_tableBar = new Xwt.HBox { Spacing = 1d, HeightRequest = 30d, Visible = false, MarginLeft = 5d, MarginRight = 2d };
			Xwt.Label tableLabel = new _x_x__xxxx_x_xx_xx_x____(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "9È´¢YÈ*\u0092"), 0, false) + DecodeString("O", "û\n`\u000F`*\u00AD"));
			_tableButton = new __xxx__x_x__x____x_xxx__(__xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._xxx____x___x__x__xxx_x>(), DecodeString("", ""), DecodeString("", "zÐD¡2\"\u009CåM")) { MarginTop = 2d, MarginLeft = 5d, WidthRequest = 25d };
			_tableBar.PackStart(tableLabel);
			_tableBar.PackStart(_tableButton);
			_____x__xx_______xxx_x_x firstSeparator = new _____x__xx_______xxx_x_x { MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 4 : 2, MarginBottom = 2d };
			_tableBar.PackStart(firstSeparator);
			_tableButton1 = new __xxx__x_x__x____x_xxx__(__xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x.____xxx__xx__x____xx_xxx>(), DecodeString("", ""), DecodeString("", "")) { MarginTop = 2d, WidthRequest = 25d };
			_tableButton2 = new __xxx__x_x__x____x_xxx__(__xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._x_x_xxxxxx_x__x___x_x_>(), DecodeString("\u008E\u0089\u008D\u00AD\u0084\u009Clb=^D[DBR4e\u001B4\u0001\0\u000B\u0006RÍååýì\u0088ãÛÏ§ºþ\u009A±\u0093\u0089°\u009FneB~yMX\u001DJ//", "rÐ[<ø\u000F³\u0012ø"), DecodeString("Gd\u007FtAIJ\u001Br,>4+\u000B\u0007\u000F\u0018\u001E¬Äÿáû÷ÅÔÒµ", "«HGÈ\u0091g¡MÔ06~®")) { MarginTop = 2d, WidthRequest = 25d };
			_tableButton3 = new __xxx__x_x__x____x_xxx__(__xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._x_xxx__x_x__xx__x___x>(), DecodeString("Pcw[RFG[\u0012\u0007/\"3+\t\u001DZ2ïè÷òí\u008BâÜÎ¤»á\u0098²\u0090\u008E\u0081×Lgys^AG^l0i>;;", "ªmíý¢ÇÂzt"), DecodeString("", "¶L©1Qä\u008F<À\u0010$")) { MarginTop = 2d, WidthRequest = 25d };
			_tableButton4 = new __xxx__x_x__x____x_xxx__(__xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x.___x_x_xx___x_xx_x_>(), DecodeString("/êìÒåÿÌÂ\u009Dþ¤»¤¢²\u0094Å»\u0094`oje3jDF\\3i\0:(\u0006\u0019_5\u0010ðè×þÎÅôØÉ«â£´\u0086", ""), DecodeString("", "")) { MarginTop = 2d, WidthRequest = 25d };
			_tableBar.PackStart(_tableButton1);
			_tableBar.PackStart(_tableButton2);
			_tableBar.PackStart(_tableButton3);
			_tableBar.PackStart(_tableButton4);
			_____x__xx_______xxx_x_x secondSeparator = new _____x__xx_______xxx_x_x { MarginTop = WelreLio.Common.ClientInfo.IsMacOS ? 4 : 2, MarginBottom = 2d };
			_tableBar.PackStart(secondSeparator);
			_tableButton5 = new __xxx__x_x__x____x_xxx__(__xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._x__x_xxxx__x_____xx_x_x>(), DecodeString(":\u001D\u0019Áøðññ\u0088éÑÈ©½¿§ð¬\u0081\u0092\u009Dgz>YqQI@\u0014\u000F';3.J/\u0007\tìîíôèÆéÞÔÊ«£\u009B©°\u0086\u0087Ù\u008Ehj", ""), DecodeString("\0%<5>\u0008\tZ5íýõäÊÄÎßßï\u008Cº¦±\u008D\u0088\u0093\u008DdK`zhIE}K\u0012(9", "")) { MarginTop = 2d, WidthRequest = 25d };
			_tableBar.PackStart(_tableButton5);
			_tableSeparator = new Xwt.VBox { BackgroundColor = _x__xx__xx__xxxx_xx__x_.Separator, HeightRequest = 1d, Visible = false };
		}

		/// <summary>
		/// Adds a 2-pixel margin only on Windows; elsewhere the button keeps its default margin.
		/// </summary>
		private Xwt.Button CreateButton(string label)
		{
			Xwt.Button button = new _x_x__xx_xxx_xx__x___x_(label);
			if (WelreLio.Common.ClientInfo.IsWindows)
			{
				button.Margin = 2d;
			}
			return button;
		}

		/// <summary>
		/// Shows a menu of items. When the anchor is visible, the toolbar is wider than 10 pixels,
		/// a static property is null and the attachment source matches the current context, the
		/// menu pops up at the anchor. Otherwise it pops up at a location derived from the source,
		/// falling back to the mouse position.
		/// </summary>
		public void _x_xxxx__xxx__xxxx__x__x(___x_xxx_x___x_x_x_x_x anchor, List<_xxx___xx_____xx> items)
		{
			// Stays true for source types other than the two checked below, so such sources can
			// still use the anchor popup.
			bool attachedToCurrent = true;
			WelreLio.Core.Model.IAttachmentSource source = __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._x_xx_xxxxxx_x_xxx__x__x;
			if (source is WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx)
			{
				attachedToCurrent = ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)source).Id == __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx.__xxxx___x_xxx_x_x_xxxx && __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._____x_x__xx_x__xxx_xx == null;
			}
			else if (source is WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x)
			{
				attachedToCurrent = __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._____x_x__xx_x__xxx_xx != null
					&& ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)source).Id == ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._____x_x__xx_x__xxx_xx).Id
					&& (__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx.__x_x_x_x__x_____xx_x_xx == null || __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx.__x_x_x_x__x_____xx_x_xx.______x___xxxxxx____x_x_ == (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___)3);
			}
			bool showAtAnchor = false;
			if (_x_x_x_x_x_xxx_xx_____x.IsVisibleOnScreen(anchor) && Size.Width > 10d)
			{
				showAtAnchor = __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__._xx____xx_x_x_x__x_xx_x._xxx_xxxxxxxxxxxx_____xx == null;
			}
			if (showAtAnchor && attachedToCurrent)
			{
				Xwt.Menu anchorMenu = __xxx_x__xx_x_x__xx_xx__._xxxx_x____xxxx__x__xx_();
				__xxx_x__xx_x_x__xx_xx__.__xxx_x_x_x___x_x_xxxxxx(null, anchorMenu, items, anchor.ParentWindow as __x_xx_x_____xx_x_xxxx_x, true, true);
				_x_x_x_x_x_xxx_xx_____x._x_x____xx_xx__xx___x_xx(anchorMenu, anchor);
				return;
			}
			// Default position is the current mouse location; the two source types below replace
			// it with their own coordinates.
			float x = (float)Xwt.Desktop.MouseLocation.X;
			float y = (float)Xwt.Desktop.MouseLocation.Y;
			if (source is WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx)
			{
				if (__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._xxxxxxxxxx__x__xxxxx_ == null)
				{
					// Without the required object there is no position to use, so no menu is
					// shown.
					return;
				}
				// The vertical offset is twice the difference of two coordinates. For example, 110
				// and 100 give an offset of 20, so y becomes 100 + 20 = 120.
				float offset = (__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._xxxxxxxxxx__x__xxxxx_._x_x__xx____x_x____xxx_x.___xxx____xxx_x_x_____xx - __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._xxxxxxxxxx__x__xxxxx_.__x_x_xxx_x_____xxx__xxx._xxx____xx__x_x__xxx_x_x) * 2f;
				x = __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._xxxxxxxxxx__x__xxxxx_.__x_x_xxx_x_____xxx__xxx.___x__x__x___xxxxx____x;
				y = __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._xxxxxxxxxx__x__xxxxx_.__x_x_xxx_x_____xxx__xxx._xxx____xx__x_x__xxx_x_x + offset;
			}
			else if (source is WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x)
			{
				WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.____xxxx_xxx_x_x_x_xxxx_ node;
				__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx.____x_xxx__xxxxx____x(((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)source).Id, out node);
				// An id that resolves to no node also shows no menu.
				if (node == null)
				{
					return;
				}
				x = node.___x______xx_x_xx__xx_xx.___x____xxxx___x__xxx_x_;
				y = node.___x______xx_x_xx__xx_xx.___xxx____xxx_x_x_____xx;
			}
			Xwt.Menu menu = __xxx_x__xx_x_x__xx_xx__._xxxx_x____xxxx__x__xx_();
			__xxx_x__xx_x_x__xx_xx__.__xxx_x_x_x___x_x_xxxxxx(null, menu, items, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, true, true);
			menu.Popup(__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__.__x___x_xx_xxx__xxx_, x, y);
		}

		/// <summary>
		/// A replace request first needs an active search for the current entry text. If there is
		/// none, or the text changed, it only finds, so the first Enter selects a match and the
		/// next one replaces it. Otherwise it replaces when the organizer's condition holds and
		/// then moves to the next or previous match.
		/// </summary>
		public void _x_xxx__x_x_x___x____xx_(bool forward)
		{
			if (!_xx_xx____xxx_x_x_x_xxxx.__xx___xxx_____x_x____ || _lastSearchText != _findEntry.__x_x_____xx__xx_xx_xxx_)
			{
				____xxxx___xxxxx_x_xxx(forward);
				return;
			}
			if (_xx_xx____xxx_x_x_x_xxxx._x__xxx__xx_x__x___x__xx)
			{
				_xx_xx____xxx_x_x_x_xxxx._xx__x_xx___xxx_x_x__x__(_replaceEntry.__x_x_____xx__xx_xx_xxx_);
			}
			_xx_xx____xxx_x_x_x_xxxx._xxxx_xx_x_x______xxxx_(forward ? (Ixlerio.___xxx_xxxx_xxx_x_x_x_x)0 : (Ixlerio.___xxx_xxxx_xxx_x_x_x_x)1);
		}

		/// <summary>
		/// Ends the organizer's search, clears _lastSearchText so the next find starts afresh,
		/// hides the find and replace bars, notifies the wrapper view and refreshes the status
		/// label. The table bar is left as it is.
		/// </summary>
		private void CloseFind()
		{
			_xx_xx____xxx_x_x_x_xxxx._x_x___xxx_x_xxx__x_x_xx();
			_lastSearchText = null;
			_findBar.Visible = false;
			_replaceBar.Visible = false;
			_findSeparator.Visible = false;
			WrapperView._x__xx_xx__xx__x_____x_();
			UpdateStatus(null, null);
		}

		/// <summary>
		/// An empty entry does nothing. New text restarts the search with all three options off.
		/// The search then moves forward or backward, the text is recorded and the status label is
		/// refreshed to show the result count.
		/// </summary>
		public void ____xxxx___xxxxx_x_xxx(bool forward)
		{
			if (_findEntry.__x_x_____xx__xx_xx_xxx_.Length == 0)
			{
				return;
			}
			if (_lastSearchText != _findEntry.__x_x_____xx__xx_xx_xxx_)
			{
				_xx_xx____xxx_x_x_x_xxxx._x__xx_xx_xxx_____xxxx__(_findEntry.__x_x_____xx__xx_xx_xxx_, false, false, false);
			}
			_xx_xx____xxx_x_x_x_xxxx._xxxx_xx_x_x______xxxx_(forward ? (Ixlerio.___xxx_xxxx_xxx_x_x_x_x)0 : (Ixlerio.___xxx_xxxx_xxx_x_x_x_x)1);
			_lastSearchText = _findEntry.__x_x_____xx__xx_xx_xxx_;
			UpdateStatus(this, null);
		}

		/// <summary>
		/// Shows the find and replace bars. Focus moves to the entry in a 10 ms timeout whose
		/// callback returns false, the same one-shot pattern as the other timeouts here. Text left
		/// in the entry is searched again at once and the entry's text selection method is called.
		/// </summary>
		public void ___xxx__x__xxxx__x_xx___()
		{
			_findBar.Visible = true;
			_replaceBar.Visible = true;
			_findSeparator.Visible = true;
			_x_x_x__xxx__x___x_x_.TimeoutInvoke(10, () =>
			{
				_findEntry.SetFocus();
				return false;
			});
			if (_findEntry.__x_x_____xx__xx_xx_xxx_.Length > 0)
			{
				_xx_xx____xxx_x_x_x_xxxx._x__xx_xx_xxx_____xxxx__(_findEntry.__x_x_____xx__xx_xx_xxx_, false, false, false);
				_lastSearchText = _findEntry.__x_x_____xx__xx_xx_xxx_;
				UpdateStatus(this, null);
				_findEntry._x_xxxxxxxx__xx____x_x_();
			}
		}

		/// <summary>
		/// Reads false before BuildWidgets has run. Setting the value it already has, or setting it
		/// before the bar exists, does nothing.
		/// </summary>
		public bool __xxx_xx___x__xx__xx_x_
		{
			get { return _tableBar != null && _tableBar.Visible; }
			set
			{
				if (_tableBar == null || value == _tableBar.Visible)
				{
					return;
				}
				_tableBar.Visible = value;
				_tableSeparator.Visible = value;
				// The wrapper view bounds move by the bar height plus the separator height plus 1:
				// with 30 and 1 that is 32 pixels, down when shown and up (−32) when hidden.
				int offset = (int)(_tableBar.HeightRequest + _tableSeparator.HeightRequest) + 1;
				if (!_tableBar.Visible)
				{
					offset *= -1;
				}
				SkiaSharp.SKRect bounds = WrapperView._xx__x_x_x_x_x_xx__x__();
				bounds.Offset(0f, offset);
				WrapperView._x_xx_xx_xx___x_x___(bounds);
				// Showing the bar queues a button refresh, which also re-checks that the selection
				// lies in a single table.
				if (value)
				{
					__x__xx_x__xx_x_x_x___();
				}
			}
		}

		/// <summary>
		/// Walks up the parent chain to the first ancestor of the width-source type. It caches that
		/// ancestor and the child directly below it, subscribes once to its event to request
		/// layouts, and asks it for the child's width. Without such an ancestor, nothing is cached:
		/// the parent's screen width is used, or 0 when there is no parent, and the search repeats
		/// on the next call.
		/// </summary>
		private double GetAvailableWidth()
		{
			if (_widthSource == null)
			{
				Xwt.Widget parent = Parent;
				Xwt.Widget child = this;
				for (; parent != null && !(parent is __xxx_x___xx___xx_x_xxxx); parent = parent.Parent)
				{
					child = parent;
				}
				if (parent == null)
				{
					if (Parent == null)
					{
						return 0d;
					}
					return Parent.ScreenBounds.Width;
				}
				_widthSource = parent as __xxx_x___xx___xx_x_xxxx;
				_widthSourceChild = child;
				_widthSource.__x__xx_xx_x_x__xx_xx += (sender, e) =>
				{
					_x__x_xx_xxx____x_xxx_(false);
				};
			}
			return _widthSource._x__xx_____x_x_x__x_xxx_(_widthSourceChild).Width;
		}

		/// <summary>
		/// Queues the toolbar and starts a single shared 50 ms timeout. When it fires, each queued
		/// toolbar that is not disposed and whose parent is visible gets a forced layout. The set
		/// is then cleared, so a toolbar still hidden is dropped until another layout request
		/// queues it again.
		/// </summary>
		private static void ScheduleDeferredLayout(_xxxx_x_xx___xx_x_xxx___ toolbar)
		{
			PendingLayouts.Add(toolbar);
			if (!_deferredLayoutScheduled)
			{
				_deferredLayoutScheduled = true;
				_x_x_x__xxx__x___x_x_.TimeoutInvoke(50, () =>
				{
					foreach (_xxxx_x_xx___xx_x_xxx___ pending in PendingLayouts)
					{
						if (!pending.IsDisposed && _x_x_x_x_x_xxx_xx_____x.IsVisibleOnScreen(pending.Parent))
						{
							pending._x__x_xx_xxx____x_xxx_(true);
						}
					}
					PendingLayouts.Clear();
					_deferredLayoutScheduled = false;
					return false;
				});
			}
		}

		/// <summary>
		/// Every layout request goes through the throttle under one fixed key. A forced request
		/// survives coalescing as the carried value.
		/// </summary>
		public void _x__x_xx_xxx____x_xxx_(bool force)
		{
			_layoutThrottle.__xx_x___x__x_xxx___xx(DecodeString("¦°¡°\u0093\u0099", "\u0099\u00ADí\u0095w´«Än"), force);
		}

		/// <summary>
		/// The throttle callback may run off the UI thread, so the layout itself is marshalled onto
		/// it.
		/// </summary>
		private void OnLayoutThrottled(bool force)
		{
			Xwt.Application.Invoke(() =>
			{
				_xxx__x__x____xxxxxxxxx(force);
			}, true);
		}

		/// <summary>
		/// Must run on the UI thread, or it throws. Before the first layout it defers while the
		/// parent is off screen. It builds the widgets once and returns when the width is unchanged
		/// and the call is not forced. Otherwise it empties the toolbar, picks a layout, flows it
		/// into rows, places the status label and packs the fixed bars below.
		/// </summary>
		public void _xxx__x__x____xxxxxxxxx(bool force)
		{
			if (Xwt.Application.InvokeRequired)
			{
				throw new Exception(DecodeString("ÓÇÔÛÎ¶\u008A¿¹ª\u0080\u0082\u0087Úo|cc>GI\u0013Y $#39D\r\0\u0016í§úýù\u0083ÏÇÝÑ²í\u00A0³\u0090\u008C\u0091\u0093", "ÌòF\u0099["));
			}
			if (!_laidOut && !_x_x_x_x_x_xxx_xx_____x.IsVisibleOnScreen(Parent))
			{
				ScheduleDeferredLayout(this);
				return;
			}
			if (!_widgetsBuilt)
			{
				BuildWidgets();
			}
			double width = GetAvailableWidth();
			// _lastWidth is updated before the width check below, so a later unforced request at
			// the same tiny width returns early.
			if (_lastWidth == width && !force)
			{
				return;
			}
			_lastWidth = width;
			Clear();
			foreach (Xwt.HBox row in _rows)
			{
				row.Clear();
			}
			_rows.Clear();
			// At 2 pixels or less the toolbar stays empty and _laidOut is not set, so a later
			// layout still waits for visibility.
			if (width <= 2d)
			{
				return;
			}
			List<Xwt.Widget> layout;
			// In document mode 2 with the setting enabled, the first candidate among layouts
			// 0..Count-2 whose summed width is below the available width wins. If none fits,
			// Count-2 is used. With widths 900, 700, 500, 300, 200 in slots 0 to 4, 650 pixels
			// picks slot 2 and 150 picks slot 4. Without the setting slot 0 is used; in other
			// modes the last layout is used.
			if (______x_xx_xxxx__x__xxx.___x_xx__xxxxxxx__xx_xx_ == (Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___)2)
			{
				if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x___x__xx_x_xx_xx__xx_x)
				{
					int chosen = -1;
					int last = _layoutWidths.Count - 2;
					for (int i = 0; i <= last; i++)
					{
						double layoutWidth = _layoutWidths[i];
						if (width > layoutWidth)
						{
							chosen = i;
							break;
						}
					}
					if (chosen < 0)
					{
						chosen = last;
					}
					layout = _layouts[chosen];
				}
				else
				{
					layout = _layouts[0];
				}
			}
			else
			{
				layout = _layouts[_layouts.Count - 1];
			}
			int rowIndex = 0;
			for (int i = 0; i < layout.Count; i++)
			{
				Xwt.Widget widget = layout[i];
				// Detaches the widget from the row it occupied in the previous pass, because a
				// widget can only be packed into one container.
				DetachFromParent(widget);
				// The first widget always opens a row, even if it is wider than the available
				// width.
				if (i == 0)
				{
					_rows.Add(new Xwt.HBox { Margin = 0d, Spacing = 0d });
					_rows[rowIndex].PackStart(widget);
				}
				else if (_rows[rowIndex].Surface.GetPreferredSize(true).Width + widget.Surface.GetPreferredSize(true).Width + RowSpacing <= width)
				{
					_rows[rowIndex].PackStart(widget);
				}
				else
				{
					// Example: with 300 pixels available, a row already 250 wide and a 60-pixel
					// widget, 310 exceeds 300, so the widget starts a new row.
					rowIndex++;
					_rows.Add(new Xwt.HBox { Margin = 0d, Spacing = 0d });
					_rows[rowIndex].PackStart(widget);
				}
			}
			// The status label is also part of the layout lists, so it was just flowed like any
			// other widget. Here it is pulled out again and is shown only when the setting allows:
			// at the end of the last row if it fits, otherwise in a new row of its own.
			if (_statusLabel != null)
			{
				DetachFromParent(_statusLabel);
				if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_x_x_xx_xx_x_xx__x_)
				{
					if (_rows[rowIndex].Surface.GetPreferredSize(true).Width + _statusLabel.Surface.GetPreferredSize(true).Width + RowSpacing <= width)
					{
						_rows[rowIndex].PackEnd(_statusLabel);
					}
					else
					{
						rowIndex++;
						// This extra row is created with default margin and spacing, unlike the
						// zero-margin rows above.
						_rows.Add(new Xwt.HBox());
						_rows[rowIndex].PackEnd(_statusLabel);
					}
				}
			}
			if (WelreLio.Common.ClientInfo.IsWindows)
			{
				PackStart(new Xwt.VBox { HeightRequest = 2d });
			}
			for (int i = 0; i < _rows.Count; i++)
			{
				PackStart(_rows[i]);
			}
			// Fixed order below the rows: find separator, find bar, replace bar, table separator,
			// table bar, a spacer, then a 1-pixel separator line.
			PackStart(_findSeparator);
			PackStart(_findBar);
			PackStart(_replaceBar);
			PackStart(_tableSeparator);
			PackStart(_tableBar);
			PackStart(new Xwt.VBox { HeightRequest = WelreLio.Common.ClientInfo.IsWindows ? 1 : 2 });
			PackStart(new Xwt.VBox { HeightRequest = 1d, BackgroundColor = _x__xx__xx__xxxx_xx__x_.Separator });
			// Re-applies colour icons and toggles after a relayout, using the stored default
			// colours.
			UpdateToggleStates();
			// A width under 50 pixels is logged and followed by one forced retry after 500 ms, in
			// case the container had not reached its final size yet.
			if (width < 50d)
			{
				Log.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("3ëÿ÷ê\u0080ÓÁÚÐ¡«£ø¨\u008F\u0089\u0080\u0093#cb8iC_M\u001B,(\"%1\u0012VS", "\u009D\u0013UwÞk*{Ut") + width + DecodeString("", "9Û\u007FIÄ¥Ýë0"), Array.Empty<object>()));
				_x_x_x__xxx__x___x_x_.TimeoutInvoke(500, () =>
				{
					_x__x_xx_xxx____x_xxx_(true);
					return false;
				});
			}
			_laidOut = true;
		}

		/// <summary>
		/// Flips the setting that controls whether the status label is shown, mirrors it on the
		/// status toggle button and forces a relayout, because the label's placement is decided
		/// only during layout.
		/// </summary>
		internal void __xxxxx___x_xxxxxxxxxx__()
		{
			_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_x_x_xx_xx_x_xx__x_ = !_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_x_x_xx_xx_x_xx__x_;
			if (StatusToggleButton != null)
			{
				StatusToggleButton._x_xx__xx_____xxxx__ = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_x_x_xx_xx_x_xx__x_;
			}
			_x__x_xx_xxx____x_xxx_(true);
		}

		public static _______x_x_x_x_xxx_xx_x_ _x_x_x__x___xxxxx_x_xxxx { get; private set; }

		public static _xxxx_xxxx__xxx_x___xxx_ _x_xxxx__xx_xx_x { get; private set; }

		/// <summary>
		/// Creates the dialog from a static source and stores it in the static property while it is
		/// in use. If the dialog's result equals the localized text, the dialog's value is written
		/// into the brain's settings list under a fixed key and true is returned. The static
		/// property is cleared in both paths.
		/// </summary>
		internal static bool _xxxx______x_x_xxxxxx__()
		{
			_x_x_x__x___xxxxx_x_xxxx = new _______x_x_x_x_xxx_xx_x_(WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._xxxxxxx_x__xxxx___xx._x__xxxx_x_x__x_x_xx___x.__xx___x_____x__x___xx_());
			if (_x_x_x__x___xxxxx_x_xxxx.______x____x_xx___xxx_x(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx) == WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", ""), 0, false))
			{
				WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx brain = __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.Brain.____x_xx___xxx____x__x__;
				_xxxx_xx____x_xx__xx._xxx__xx_x__xxx_x__xxx__();
				List<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx___xxxxx_x_____x__> settings = brain._xxx____x_____x_xx_xxxx()._xx__x_xx_x_x_x_xxx____x;
				string value = _x_x_x__x___xxxxx_x_xxxx._xx__xx__x_xx_x_xxxxx__x.__xxx_xxx___x_x___xxx__();
				brain.__xxxx_x_x__xx_x__xxxxx(settings, (WelreLio.Core.Model.BrainSettingKey)34, value);
				brain._xx_x____xx__x__x___x___._xxx__x_xx_x__x___xxxxxx();
				_x_x_x__x___xxxxx_x_xxxx = null;
				return true;
			}
			_x_x_x__x___xxxxx_x_xxxx = null;
			return false;
		}

		/// <summary>
		/// Creates the second dialog and compares its result with a localized text. On a match, the
		/// property stays set, flag reports the dialog's own flag and the dialog's result object is
		/// returned. Otherwise the property is cleared and null is returned.
		/// </summary>
		internal static Ixlerio._x_x_xx__x__x_xxxxx___._xxxxxx_x__x__________x_ ___x_xxx___xxxx_xx_x_x_(out bool flag)
		{
			flag = false;
			_x_xxxx__xx_xx_x = new _xxxx_xxxx__xxx_x___xxx_(WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._xxxxxxx_x__xxxx___xx._x__xxxx_x_x__x_x_xx___x.__xx___x_____x__x___xx_());
			if (_x_xxxx__xx_xx_x.______x____x_xx___xxx_x(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx) == WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("RbjQC]\u0014\08?:$", "·\u0089Í\u0001C"), 0, false))
			{
				if (_x_xxxx__xx_xx_x._x_xx___xx___x___x_x)
				{
					flag = true;
				}
				return _x_xxxx__xx_xx_x.____xxx___xxxxx__xx__x__;
			}
			_x_xxxx__xx_xx_x = null;
			return null;
		}

		/// <summary>
		/// Layout widgets are only ever packed into the row HBoxes, which is why the parent is cast
		/// to HBox before removal.
		/// </summary>
		private static void DetachFromParent(Xwt.Widget widget)
		{
			if (widget.Parent != null)
			{
				((Xwt.HBox)widget.Parent).Remove(widget);
			}
		}

		/// <summary>
		/// Restores both colour buttons to their default colours and syncs two toggle buttons with
		/// their settings. Button properties that are null are skipped.
		/// </summary>
		private void UpdateToggleStates()
		{
			if (TextColorButton != null)
			{
				SetColorButtonColor(TextColorButton, _defaultTextColor);
			}
			if (HighlightColorButton != null)
			{
				SetColorButtonColor(HighlightColorButton, _defaultHighlightColor);
			}
			if (StatusToggleButton != null)
			{
				StatusToggleButton._x_xx__xx_____xxxx__ = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_x_x_xx_xx_x_xx__x_;
			}
			if (__xxx_x_x_xx___x__xx___x != null)
			{
				__xxx_x_x_xx___x__xx___x._x_xx__xx_____xxxx__ = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._____xx__x___x__xx_xxxxx;
			}
			_____x____xxx___x__xxx_();
		}

		/// <summary>
		/// The toggle is shown pressed when the setting is off.
		/// </summary>
		internal void _____x____xxx___x__xxx_()
		{
			if (_x_xx___xx_x_xxxx__xx__x != null)
			{
				_x_xx___xx_x_xxxx__xx__x._x_xx__xx_____xxxx__ = !_xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_x_x_xx_x_xxx_xx;
			}
		}

		/// <summary>
		/// Rebuilds the icon with the given colour and records it as the button's current colour.
		/// Buttons other than the text and highlight colour buttons are ignored.
		/// </summary>
		private void SetColorButtonColor(__x_____x_xxxxxx_x_x_xx_ button, WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x color)
		{
			if (button == TextColorButton)
			{
				button._x__x_____x__x_xxx_xxx_ = new _xx___xx_xxx_____x_xxx_(DecodeString("pCW{2&';r'\u000F\u0002\u0013\u000BéýºÒÏÈ×ÒÍë\u0082¼®\u0084\u009BÁ¸\u0092qi`4bGCYO\u0002$ <N\u0017\0\u0012", "*Áª\u008D"), color).WithSize(ColorIconSize);
				_textColor = color;
				return;
			}
			if (button == HighlightColorButton)
			{
				button._x__x_____x__x_xxx_xxx_ = new _xx___xx_xxx_____x_xxx_(DecodeString("", "ùÈ\u008F\nB@.v·\u001C"), color).WithSize(ColorIconSize);
				_highlightColor = color;
			}
		}

		/// <summary>
		/// Returns null both for an unknown id and for a widget of another type, because of the
		/// as-cast.
		/// </summary>
		private __x_____x_xxxxxx_x_x_xx_ GetButton(string id)
		{
			if (_widgetsById.ContainsKey(id))
			{
				return _widgetsById[id] as __x_____x_xxxxxx_x_x_xx_;
			}
			return null;
		}

		/// <summary>
		/// Each button property below looks up a fixed id on every access, so it stays null until
		/// BuildWidgets has registered that id.
		/// </summary>
		private __x_____x_xxxxxx_x_x_xx_ CharacterButton1
		{
			get { return GetButton(DecodeString("\u00191\u0011\t\0TÃçãò", "")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ CharacterButton4
		{
			get { return GetButton(DecodeString("³jxvi\u000Fk@RX", "Rb»\u008D²-\"")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ ExtraFormatButton
		{
			get { return GetButton(DecodeString("ðª¸¶©Ïº\u008A\u009B\u0092siZtMAAS", "")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ InsertButton4
		{
			get { return GetButton(DecodeString("", "d_X²\u0086_\u0090°")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ InsertButton3
		{
			get { return GetButton(DecodeString("", "5\u00893î\u0090aÅÄ")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ InsertButton1
		{
			get { return GetButton(DecodeString("ó«¿·ªÎ¯\u0081\u0087\u0095~d|mAK|@P&", "")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ InsertButton2
		{
			get { return GetButton(DecodeString("s+?7*N7\u000F\u0012\u0019Áøôùô", "íprl/\u0008")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ InsertButton5
		{
			get { return GetButton(DecodeString("\u001F7+\u0003\u001EZ2ìúõåêéÅÝÑ", "")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ InsertButton6
		{
			get { return GetButton(DecodeString("Mee}l\u0008dZH';$\u0003?\u0007\0\u0016", "nÇ$¨Ôæ\n@")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ InsertButton7
		{
			get { return GetButton(DecodeString("", "")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ InsertButton8
		{
			get { return GetButton(DecodeString("ÜöÔÂÝ\u009Bõ\u00AD¹´ª«²¢·", "")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ CharacterButton2
		{
			get { return GetButton(DecodeString("", "wòR\u00A0¸\u0016")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ CharacterButton3
		{
			get { return GetButton(DecodeString("\u008E¨º°¯Í¿\u009F\u009Ceub|rF", "2;\u0015>¥K4")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ CharacterButton5
		{
			get { return GetButton(DecodeString("\u00A0\u009A\u0088ax<JTUG^Y7\"#7*\u0001\u0005", "ëÞÑR~e^£9r\tÃ0ì")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ CharacterButton7
		{
			get { return GetButton(DecodeString("", "q\u009Cªñß\u009C%")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ CharacterButton6
		{
			get { return GetButton(DecodeString("\u0013\u000B\u001F\u0017\n®Ôû÷ïÀØØÈË", "")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ ParagraphButton1
		{
			get { return GetButton(DecodeString("6\u0010òèçµîÀÃÃð°¡±¿\u0093\u009B", "")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ ParagraphButton2
		{
			get { return GetButton(DecodeString("\u009B³\u0097\u008F\u0082ÖLn}a^VF]]K5", "")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ ParagraphButton3
		{
			get { return GetButton(DecodeString("", "\u0012Êû\u0001&Ö«¼D!")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ AlignmentButton1
		{
			get { return GetButton(DecodeString("<\u0016ôâý»ÖÖÙÅôÚ\u00A0¹", "\u0090&§\u0014-anª¸òr")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ AlignmentButton2
		{
			get { return GetButton(DecodeString("#\u001B\u000Fçú¾ÝëÖØðß¯¼ª¤", "áp¿[»D\u0013")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ AlignmentButton3
		{
			get { return GetButton(DecodeString("\u00A0\u009A\u0088ax<SUTZgU$\"%", "\u0017'5{\rá^àd")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ StatusToggleButton
		{
			get { return GetButton(DecodeString("æÀÂØ·å\u0086¶\u0087\u0080\u0082\u0090¯ldeNOUJvS6$%", " äH[ê:Ê#u\u0081´")); }
		}

		public __x_____x_xxxxxx_x_x_xx_ __xxx_x_x_xx___x__xx___x
		{
			get { return GetButton(DecodeString("", "")); }
		}

		public __x_____x_xxxxxx_x_x_xx_ _x_xx___xx_x_xxxx__xx__x
		{
			get { return GetButton(DecodeString("F`cwJB@\u0014\u0015'(11\u00018\u001A\u0016÷Êïç÷ÇÅÆÖ", "")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ LinkButton
		{
			get { return GetButton(DecodeString("", "'&ö¥\u0005\u0090rÐ")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ TextColorButton
		{
			get { return GetButton(DecodeString("p*86)O+\0\u001A\u0012öÍýëÅ", "ÒlE¹ Õå\u001D\u0013\u001FuN\u001B")); }
		}

		private __x_____x_xxxxxx_x_x_xx_ HighlightColorButton
		{
			get { return GetButton(DecodeString("\u008D¥¥½¬È®\u009B\u0097lxSy|M", "")); }
		}

		/// <summary>
		/// Looks up a fixed id directly and returns null when the id is absent or the widget is not
		/// a button.
		/// </summary>
		private __x_____x_xxxxxx_x_x_xx_ StyleButton
		{
			get
			{
				if (_widgetsById.ContainsKey(DecodeString("_wkC^\u001Ao-9<2(\0\0 \u000EøäêÒïËÛÖÖ·©\u0084\u00A0¯\u0097¨\u0084\u008Cth`", "õé\u0087©tÙÔ\u001C")))
				{
					return _widgetsById[DecodeString("§\u009F\u0083\u009Bu#@tREUA[)\u001F'#\r\r+\u0004\u0012ôïýîÎíÛÆÈ\u0081¿¥¬°\u0088", "tì±Ö>\u0015P))")] as __x_____x_xxxxxx_x_x_xx_;
				}
				return null;
			}
		}

		/// <summary>
		/// Also returns null in read-only mode, so style updates never touch the menu button there.
		/// </summary>
		private ___x_xxx_x___x_x_x_x_x StyleMenuButton
		{
			get
			{
				if (_widgetsById.ContainsKey(DecodeString("ÒÌÞÔË\u0091\u0092¢¤·\u0087\u009F\u0095\u009B\u00ADrtx~f[_GZ*;=", "")) && _editable)
				{
					return _widgetsById[DecodeString("", "")] as ___x_xxx_x___x_x_x_x_x;
				}
				return null;
			}
		}

		/// <summary>
		/// Sets the tooltip and builds the shared style menu entries, but only on the first call;
		/// later calls keep the first entries. It then hooks the widget's click, for either button
		/// type, to ShowStyleMenu through a static member chain with no vertical offset.
		/// </summary>
		public static void ____________x____x_x____(Xwt.Widget widget, List<_xxx___xx_____xx> items)
		{
			widget.TooltipText = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("^KF_X.#`\u001B3\u0017\u000F\u0002V>öýøâñÝÉÛÛ", "â\u000B\u0082¬8\tp÷"), 1, false);
			if (_styleMenuItems == null)
			{
				_styleMenuItems = new List<_x_x_xx_x__xxx__xxx_x__>();
				foreach (_xxx___xx_____xx item in items)
				{
					_x_x_xx_x__xxx__xxx_x__ menuItem = new _x_x_xx_x__xxx__xxx_x__(__xx_xxx__x_xx__x__xxx.__xx_xxxx_x_____xx__xxx_, __x_x____x_x___xx__xx_._x_xxx___xxxx___x_x__x_, __xx_x___x__x__x_xx_x._____xxxxx__xxxxxx_xxx_, default(WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx___x_x_x__x__xx__x_x));
					menuItem._xxx_xx__xxxx______xx_x_ = string.Format(DecodeString(")ìîÐëÁÎÀ\u009Bø¦¹º¬°\u0096Ã½\u0096bmtk1hB@^1g+g#K\u001C\u001D\u001D", ""), item._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx);
					menuItem._x__xx_xxx_xxx_xxx_xx = true;
					menuItem.__x__xx_xxx_x_xx____xxx = item.______x_x__x__xxxx_xxx_;
					menuItem._xxxx_x_xx_x_xx__xxx__ = item._____xx_xx_____xxx_xx_;
					menuItem.___xxx__x__x__x_x_x____x = _x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_;
					menuItem.__x_x____xx___x__xx_x = _x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x;
					_styleMenuItems.Add(menuItem);
				}
			}
			if (widget is ___x_xxx_x___x_x_x_x_x)
			{
				(widget as ___x_xxx_x___x_x_x_x_x)._xx_xx_______xxxx_xx_x += (sender, e) =>
				{
					WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._xxxxxxx_x__xxxx___xx._x__xxxx_x_x__x_x_xx___x._xx_x_xx___x_xx__xxx.ShowStyleMenu(widget, 0d);
				};
				return;
			}
			if (widget is __x_____x_xxxxxx_x_x_xx_)
			{
				(widget as __x_____x_xxxxxx_x_x_xx_)._x_xxxx______x_xx___xxxx += (sender, e) =>
				{
					WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x._xxxxxxx_x__xxxx___xx._x__xxxx_x_x__x_x_xx___x._xx_x_xx___x_xx__xxx.ShowStyleMenu(widget, 0d);
				};
			}
		}

		/// <summary>
		/// Sets the tooltip and hooks either button type so each click builds a fresh menu from
		/// items and shows it at the widget.
		/// </summary>
		public static void _x__x____x_x__xxx_x_xx(Xwt.Widget widget, List<_xxx___xx_____xx> items, string tooltip)
		{
			widget.TooltipText = tooltip;
			if (widget is ___x_xxx_x___x_x_x_x_x)
			{
				(widget as ___x_xxx_x___x_x_x_x_x)._xx_xx_______xxxx_xx_x += (sender, e) =>
				{
					Xwt.Menu menu = __xxx_x__xx_x_x__xx_xx__._xxxx_x____xxxx__x__xx_();
					__xxx_x__xx_x_x__xx_xx__.__xxx_x_x_x___x_x_xxxxxx(null, menu, items, widget.ParentWindow as __x_xx_x_____xx_x_xxxx_x, true, true);
					_x_x_x_x_x_xxx_xx_____x._x_x____xx_xx__xx___x_xx(menu, widget);
				};
				return;
			}
			if (widget is __x_____x_xxxxxx_x_x_xx_)
			{
				(widget as __x_____x_xxxxxx_x_x_xx_)._x_xxxx______x_xx___xxxx += (sender, e) =>
				{
					Xwt.Menu menu = __xxx_x__xx_x_x__xx_xx__._xxxx_x____xxxx__x__xx_();
					__xxx_x__xx_x_x__xx_xx__.__xxx_x_x_x___x_x_xxxxxx(null, menu, items, widget.ParentWindow as __x_xx_x_____xx_x_xxxx_x, true, true);
					_x_x_x_x_x_xxx_xx_____x._x_x____xx_xx__xx___x_xx(menu, widget);
				};
			}
		}

		/// <summary>
		/// Does nothing until the shared style entries exist. The popup spans the anchor's bounds
		/// widened to 150 pixels, the style button's width, and shifted down by verticalOffset. The
		/// entry matching the current style is checked before the popup receives the entries.
		/// </summary>
		private void ShowStyleMenu(Xwt.Widget anchor, double verticalOffset = 0d)
		{
			if (_styleMenuItems == null)
			{
				return;
			}
			Xwt.Rectangle bounds = __xx_x___xxxxxxxx_x_x_x.__x_______x_xx___x_(anchor);
			bounds.Width = 150d;
			bounds.Top += verticalOffset;
			StylePopup popup = new StylePopup(this, bounds, __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, false, null, true, false);
			popup.__xx_xx__xx__x__xx_x____ += (sender, e) =>
			{
				// Maps the chosen entry's search name to a paragraph block type. Any name not
				// listed throws. The style is then applied, the buttons are refreshed and the
				// popup is disposed.
				Ixlerio.ParagraphBlockType style = (Ixlerio.ParagraphBlockType)1;
				switch (e._x_x_x_______xxxx___._xx_____xxxx_x_x_x_xx_x.NameForSearch)
				{
					case "h1":
						style = (Ixlerio.ParagraphBlockType)2;
						break;
					case "h2":
						style = (Ixlerio.ParagraphBlockType)3;
						break;
					case "h3":
						style = (Ixlerio.ParagraphBlockType)4;
						break;
					case "h4":
						style = (Ixlerio.ParagraphBlockType)5;
						break;
					case "h5":
						style = (Ixlerio.ParagraphBlockType)6;
						break;
					case "h6":
						style = (Ixlerio.ParagraphBlockType)7;
						break;
					case "p":
						style = (Ixlerio.ParagraphBlockType)1;
						break;
					case "bullets":
						style = (Ixlerio.ParagraphBlockType)10;
						break;
					case "numbers":
						style = (Ixlerio.ParagraphBlockType)13;
						break;
					case "checkboxes":
						style = (Ixlerio.ParagraphBlockType)14;
						break;
					case "pre":
						style = (Ixlerio.ParagraphBlockType)8;
						break;
					default:
						throw new Exception(DecodeString("ØúþÚÙÕÔÊ\u00A0¨ó®\u008E\u0098Ï\u009A\u0098si\u007F:R\\VZXd", "@å34\u0003äâ") + e._x_x_x_______xxxx___._xx_____xxxx_x_x_x_xx_x.NameForSearch);
				}
				_xx_xx____xxx_x_x_x_xxxx.__xxx_x__xxx___x_xx__(style);
				__x__xx_x__xx_x_x_x___();
				if (popup != null)
				{
					popup.Dispose();
				}
			};
			foreach (_x_x_xx_x__xxx__xxx_x__ menuItem in _styleMenuItems)
			{
				menuItem.___xx_xxx__x__x_x__xxxx = _currentStyleName == menuItem._xxxx_x_xx_x_xx__xxx__;
			}
			popup.__xxxx_x__xxxxx__xx__x__(_styleMenuItems);
		}

		/// <summary>
		/// Loads button-to-style pairs once. A null list returns without setting the flag, so a
		/// later non-null list can still load. Duplicate ids keep the last style.
		/// </summary>
		public void __x_______xx_x_xx_x(List<_xxx___xx_____xx> items)
		{
			if (_styleMapLoaded || items == null)
			{
				return;
			}
			_styleMapLoaded = true;
			foreach (_xxx___xx_____xx item in items)
			{
				string buttonId = item._x_x_xxxxxxxxx_xx_x_xxxx.___x_x_______x_xxx_xxxxx;
				string styleName = item._____xx_xx_____xxx_xx_;
				_styleByButtonId[buttonId] = styleName;
			}
		}

		/// <summary>
		/// Presses every mapped button whose style equals styleName and updates the style menu
		/// button and style button. The search for a matching id does not stop at the first hit, so
		/// if several ids share the style, the last one enumerated supplies the icon and label.
		/// </summary>
		private void SetCurrentStyle(string styleName)
		{
			_currentStyleName = styleName;
			foreach (string buttonId in _styleByButtonId.Keys)
			{
				__x_____x_xxxxxx_x_x_xx_ button = GetButton(buttonId);
				if (button != null)
				{
					string buttonStyle = _styleByButtonId[buttonId];
					button._x_xx__xx_____xxxx__ = buttonStyle == styleName;
				}
			}
			if (StyleMenuButton != null)
			{
				___x_xxx_x___x_x_x_x_x menuButton = StyleMenuButton;
				string matchingId = null;
				foreach (string buttonId in _styleByButtonId.Keys)
				{
					if (_styleByButtonId[buttonId] == styleName)
					{
						matchingId = buttonId;
					}
				}
				// A matching id enables the menu button and takes its icon and localized label
				// from that id.
				if (matchingId != null)
				{
					Xwt.Drawing.Image image = _x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(string.Format(DecodeString("KNHvI# >y\u001A\0\u001F\u0018\u000Eîø¡ßðÅÌ×Êî\u0089¡¡¹\u0090Ä\u008AÈ})~{{", ""), matchingId), true);
					menuButton.Sensitive = true;
					menuButton._xx_x_x_xxxx__xx_xx_x_x = image;
					menuButton._xx_____x__xxxxxx_xx__ = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "[áò\u0091") + matchingId, 0, false);
				}
				else
				{
					// Without a match, one style name selects a fixed id and keeps the button
					// enabled; any other name selects another fixed id and disables the button.
					if (styleName == DecodeString("ynN]YGR ?'#\r\r\u001C", "nO\nL]}Ï"))
					{
						matchingId = DecodeString("ÊäæüÓ\u0089ãÀÐ·£¡´ºµ\u0099\u008D\u0097fy", "\u0012Ú³ã¨");
						menuButton.Sensitive = true;
					}
					else
					{
						matchingId = DecodeString("", "dH]îÀvÉ¡");
						menuButton.Sensitive = false;
					}
					Xwt.Drawing.Image image = _x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(string.Format(DecodeString("ÇòÄêÝ×Ôªå\u0096¼\u0093\u008C\u009A\u009A\u008C*B\u007FxGB]\u001Br,>4+q\u001D]\tUòç÷", "³íÌ%Äxk"), matchingId), true);
					menuButton._xx_x_x_xxxx__xx_xx_x_x = image;
					menuButton._xx_____x__xxxxxx_xx__ = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("~+&?8\u000E\u0003@", "qû©&ý0¤trÎ]\u009EY") + matchingId, 0, false);
				}
			}
			// Same id lookup for the style button, but it stays sensitive whether or not an id
			// matched.
			if (StyleButton != null)
			{
				__x_____x_xxxxxx_x_x_xx_ styleButton = StyleButton;
				string matchingId = null;
				foreach (string buttonId in _styleByButtonId.Keys)
				{
					if (_styleByButtonId[buttonId] == styleName)
					{
						matchingId = buttonId;
					}
				}
				if (matchingId == null)
				{
					if (styleName == DecodeString("\u0013ðàçóÑÄÊÅÉ½§·ª", "ZãdÛ\u00AD\u0093"))
					{
						matchingId = DecodeString("", "<Ç\u001E»\u0017mUsEÕ{");
					}
					else
					{
						matchingId = DecodeString("", "\r\u0094\u009F&B");
					}
				}
				Xwt.Drawing.Image image = _x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(string.Format(DecodeString("(ëïÓêþÏÃ\u009Aÿ§º»£±\u0095Âº\u0097cnud0kCG_2f4f J\u001B\u001C\u001E", "w\u000C³EpK\td\u0016^M"), matchingId), true);
				styleButton.Sensitive = true;
				styleButton._x__x_____x__x_xxx_xxx_ = image;
			}
		}

		public void __x_______xxxx_____xxxx()
		{
			ShowColorPicker(HighlightColorButton);
		}

		public void ___x__xx_xx___x__x_xx_xx()
		{
			ShowColorPicker(TextColorButton);
		}

		/// <summary>
		/// Only one picker can be open at a time. If the button's colour equals its default, the
		/// picker gets null as the current choice, so the default is not shown as an explicit pick.
		/// On selection the icon updates, then the colour is applied, or cleared when no value was
		/// chosen. On Windows the picker is hidden before it is disposed.
		/// </summary>
		private void ShowColorPicker(__x_____x_xxxxxx_x_x_xx_ button)
		{
			if (_colorPicker != null && _colorPicker.__xx____x_xx__x____xx_x)
			{
				return;
			}
			WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x? selectedColor;
			WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x defaultColor;
			if (button == TextColorButton)
			{
				selectedColor = _textColor;
				defaultColor = _defaultTextColor;
			}
			else if (button == HighlightColorButton)
			{
				selectedColor = _highlightColor;
				defaultColor = _defaultHighlightColor;
			}
			else
			{
				// Only the two colour buttons are valid here; any other button throws before a
				// picker is created.
				throw new Exception(DecodeString("ÊäçùóÏÉ\u0094È\u00AD¼¢´»§\u0099\u0087\u008Emg", "ùpÊNIû>\u0097\u001CÕ"));
			}
			if (selectedColor == defaultColor)
			{
				selectedColor = null;
			}
			_colorPicker = new _xx_xx__xx_xxx_xxx__x__x(button, selectedColor, defaultColor, true, 0, 0);
			_colorPicker.__xxx_xxx_xxx_x_x_____x += () =>
			{
				SetColorButtonColor(button, _colorPicker.__x____x__xxx__x_x__x_xx);
				if (button == TextColorButton)
				{
					if (!_colorPicker.__x_x___xx_xx__xx_xxx__x.HasValue)
					{
						_xx_xx____xxx_x_x_x_xxxx.___x_xxx_x__xx_x____x_x();
					}
					else
					{
						_xx_xx____xxx_x_x_x_xxxx._xx_xxxx_x_x__x__x__(_x_x_x__xxx__x___x_x_._x_x___x__xx_x__x___xx(_colorPicker.__x_x___xx_xx__xx_xxx__x.Value));
					}
				}
				else if (button == HighlightColorButton)
				{
					if (!_colorPicker.__x_x___xx_xx__xx_xxx__x.HasValue)
					{
						_xx_xx____xxx_x_x_x_xxxx._xx_xx__x__x___x__x__xx();
					}
					else
					{
						_xx_xx____xxx_x_x_x_xxxx.__xxxx_x__xx_xxx_xxx_(_x_x_x__xxx__x___x_x_._x_x___x__xx_x__x___xx(_colorPicker.__x_x___xx_xx__xx_xxx__x.Value));
					}
				}
				else
				{
					throw new Exception(DecodeString("", "AØÂ\u0007\u001Aj4"));
				}
				if (WelreLio.Common.ClientInfo.IsWindows)
				{
					_colorPicker.Hide();
				}
				_colorPicker.Dispose();
			};
			_colorPicker.Show();
		}

		/// <summary>
		/// Without a handler, the dialog's result is applied to the organizer by
		/// OnLinkDialogResult.
		/// </summary>
		public void ____x_x_xx_xxxxx_xxxxxxx(Ixlerio.IIxlerioOrganizer organizer, EventHandler<_x_x_xx__xxx_____xx_x_x_> handler)
		{
			if (handler == null)
			{
				handler = OnLinkDialogResult;
			}
			ShowLinkDialog(organizer, LinkButton, null, handler);
		}

		/// <summary>
		/// Opens one link dialog at a time, prefilled with text near the selection. Depending on a
		/// document check of both selection ends, it uses surrounding text, cut to the selection
		/// when there is one, or the selected text, or the text at the anchor. For example, offset
		/// 100 with ends at 104 and 110 gives Substring(4, 6).
		/// </summary>
		private void ShowLinkDialog(Ixlerio.IIxlerioOrganizer organizer, object sender, EventArgs e, EventHandler<_x_x_xx__xxx_____xx_x_x_> handler)
		{
			if (_linkDialog != null && _linkDialog.__xx____x_xx__x____xx_x)
			{
				return;
			}
			Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx anchor = organizer.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x;
			string text;
			if (______x_xx_xxxx__x__xxx._xx__xx___x__xxx_x___x__(organizer.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, organizer.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____))
			{
				int offset;
				string other;
				text = ______x_xx_xxxx__x__xxx._x_x_xx___xxx_xxx_xx__xx(organizer.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, true, out offset, out other);
				if (_xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_)
				{
					int start = _xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x__x___xxx_x_____xxx_ - offset;
					int end = _xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x__x___xxx_x_____xxx_ - offset;
					text = text.Substring(start, end - start);
				}
			}
			else if (organizer.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_)
			{
				text = organizer.__x___garvabex_x._____xx_xxxx_x_x__xx__xx(organizer.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, organizer.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, false).Trim();
				// When the trimmed selection contains the marker string, it is shortened at the
				// marker's index and trimmed again.
				if (text.IndexOf(DecodeString("z", "")) != -1)
				{
					text = text.Substring(0, text.IndexOf(DecodeString("\u0008", "÷o}\u001D¤®"))).Trim();
				}
			}
			else
			{
				text = organizer.__x___garvabex_x.__x__x_____x_x_xx___xxx(anchor.__x_x_xxx_x_xxxxx__x_xx).Trim();
			}
			text = text.Trim();
			_linkDialog = new _____x__x_x_x__xx_x_xxxx(sender as Xwt.Widget, organizer.____xx__xxxx___xxxx_(anchor), text, Xwt.Point.Zero);
			_linkDialog._____x__xx___xx__x_x___x += handler;
			_linkDialog.Show();
		}

		private void OnLinkDialogResult(object sender, _x_x_xx__xxx_____xx_x_x_ e)
		{
			_xx_xx____xxx_x_x_x_xxxx.____xx___x__x___xxx___xx(e._x_____x__xxx_x_x_x_xxx);
		}

		/// <summary>
		/// Reads the selection's paragraph and character formats and reflects them: character
		/// toggles, colour icons, paragraph toggles, alignment, current style, sensitivity of the
		/// button groups and, while the table bar is visible, whether the selection lies in a
		/// single table.
		/// </summary>
		private void UpdateButtonStates()
		{
			Ixlerio._x_x_xx__x__x_xxxxx___._xx__x__x__xxx__x__x____ paragraphFormat;
			Ixlerio._x_x_xx__x__x_xxxxx___.___xx__xx___x_xx___x____ characterFormat;
			_xx_xx____xxx_x_x_x_xxxx.__xx_xxx__xx___xx_xx_x._x_x__xxxx_xxxxx_x______(_xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx, out paragraphFormat, out characterFormat);
			SetToggled(CharacterButton1, characterFormat._x___x__xx_____x______);
			SetToggled(CharacterButton2, characterFormat._xxxx_xxxxxxxxxx_x__x_x_);
			SetToggled(CharacterButton3, characterFormat._x___xxx__xx__x_xx_x__);
			SetToggled(CharacterButton4, characterFormat.__xx_xxx_xx_xx_x____xxxx);
			SetToggled(CharacterButton5, characterFormat._x__xx_x_x___xxx__x__);
			SetToggled(CharacterButton6, characterFormat.__xx_xx__x_x_x_____x_x__);
			SetToggled(CharacterButton7, characterFormat.__xxxxx____x_x___);
			if (TextColorButton != null)
			{
				// An empty colour means the selection has no explicit colour, so the button falls
				// back to the stored default.
				if (characterFormat._xxxxxx____xxxxx________ != SkiaSharp.SKColor.Empty)
				{
					SetColorButtonColor(TextColorButton, _x_x_x__xxx__x___x_x_._____x_x__xxx_xx__x_xx__(_x_x_x_x_x_xxx_xx_____x.___xx___xxxxxxx_______x(characterFormat._xxxxxx____xxxxx________)));
				}
				else
				{
					SetColorButtonColor(TextColorButton, _defaultTextColor);
				}
			}
			if (HighlightColorButton != null)
			{
				if (characterFormat._xx_xxx__x__x___x_xx___ != SkiaSharp.SKColor.Empty)
				{
					SetColorButtonColor(HighlightColorButton, _x_x_x__xxx__x___x_x_._____x_x__xxx_xx__x_xx__(_x_x_x_x_x_xxx_xx_____x.___xx___xxxxxxx_______x(characterFormat._xx_xxx__x__x___x_xx___)));
				}
				else
				{
					SetColorButtonColor(HighlightColorButton, _defaultHighlightColor);
				}
			}
			// The defaults are refreshed only after the colour buttons were set, so new defaults
			// show on the next refresh or layout.
			_defaultTextColor = _x_x_x__xxx__x___x_x_._____x_x__xxx_xx__x_xx__(_x_x_x_x_x_xxx_xx_____x.___xx___xxxxxxx_______x(_xx_xx____xxx_x_x_x_xxxx._xx____x_x____x___x_xxxx.__xxx__xx_x_x_x___x_xx_x));
			_defaultHighlightColor = _x_x_x__xxx__x___x_x_._____x_x__xxx_xx__x_xx__(_x_x_x_x_x_xxx_xx_____x.___xx___xxxxxxx_______x(_xx_xx____xxx_x_x_x_xxxx._xx____x_x____x___x_xxxx.___x_____x_xxxx__x___xxx));
			SetToggled(ParagraphButton1, paragraphFormat._______xx_x_xx__x_x___x_);
			SetToggled(ParagraphButton2, paragraphFormat._x__x__x______x_xxxxx_xx);
			SetToggled(ParagraphButton3, paragraphFormat._x_x_xxx_x___xxx_x_x__xx);
			Ixlerio.__xxxx____x_xxx____x alignmentHint = default;
			// Alignment value 1 is resolved further: from the document at the anchor when the
			// check holds, or from the alignment implied by the paragraph style otherwise.
			if (paragraphFormat._x___x___x___x_xx_x == (Ixlerio.__xxxx____x_xxx____x)1)
			{
				if (______x_xx_xxxx__x__xxx._xx__xx___x__xxx_x___x__(_xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____))
				{
					paragraphFormat._x___x___x___x_xx_x = _xx_xx____xxx_x_x_x_xxxx._xx__xx__xx__x__x_xx__xx(_xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
				}
				else
				{
					Ixlerio.ParagraphBlockType paragraphStyle = ______x_xx_xxxx__x__xxx.______x_x___xxx_x____xx(_xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, ref alignmentHint, false);
					paragraphFormat._x___x___x___x_xx_x = _xx_xx____xxx_x_x_x_xxxx.___x__x______x__xx__x_x_.____xxxxxxx_xxx_xxxx_xx(paragraphStyle);
				}
			}
			// The first alignment button covers both values 1 and 2, so an alignment still at 1
			// after resolution shows as the first alignment.
			SetToggled(AlignmentButton1, paragraphFormat._x___x___x___x_xx_x == (Ixlerio.__xxxx____x_xxx____x)1 || paragraphFormat._x___x___x___x_xx_x == (Ixlerio.__xxxx____x_xxx____x)2);
			SetToggled(AlignmentButton2, paragraphFormat._x___x___x___x_xx_x == (Ixlerio.__xxxx____x_xxx____x)3);
			SetToggled(AlignmentButton3, paragraphFormat._x___x___x___x_xx_x == (Ixlerio.__xxxx____x_xxx____x)4);
			string styleName = Ixlerio.MarkdownEditorCore.__x_xxx__x____x__xxx____(paragraphFormat);
			SetCurrentStyle(styleName);
			// All three flags start false, so if the editor state throws
			// ArgumentOutOfRangeException, the groups stay disabled and the exception is logged.
			bool insertEnabled = false;
			bool alignmentEnabled = false;
			bool formatEnabled = false;
			try
			{
				insertEnabled = !_editor.__x__xxxx__x_xxxxxxxx___ && !_editor._____x__x_x_x__x_xxxxxx && !_editor.__xxx_x_x_xx_xxxx_xx__x_ && !_editor.__x__xx_x___xx__xxxxxx_x && !_editor._xx__xxxx___xxxxxxx_x_x_ && !_editor._xxxxx_x__x__xxx_xxx_x_x.__x_x_xx__xx_x__xxxx__x && !_editor.____xx_xxx__x_xx_x_xxxx && !_editor._xxx__x___x_x___x_xxxx__;
				alignmentEnabled = !_editor.__x__xxxx__x_xxxxxxxx___ && !_editor._____x__x_x_x__x_xxxxxx && !_editor.__xxx_x_x_xx_xxxx_xx__x_ && !_editor.__x__xx_x___xx__xxxxxx_x;
				formatEnabled = !_editor.__x__xxxx__x_xxxxxxxx___ && !_editor._____x__x_x_x__x_xxxxxx && !_editor.__xxx_x_x_xx_xxxx_xx__x_ && !_editor.__x__xx_x___xx__xxxxxx_x && !_editor._xx__xxxx___xxxxxxx_x_x_ && !_editor.____xx_xxx__x_xx_x_xxxx && !_editor._xxx__x___x_x___x_xxxx__;
			}
			catch (ArgumentOutOfRangeException ex)
			{
				Log.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("ÈïáùïÍÅÕ\u0099¥¿\u00AD°¬\u0097\u0083\u009E\u0096 pf|pF\nPLK# $/\u000B\u0007\u0017W\nê¬ôÿÕ\u0088ÆØÛ«¹¿¸\u0094\u008E\u0081\u009BÜbd`9SBZAU--q,0\t\u0001\u0016\u001Að©òâêÑÃÝ\u009A²\u00AD¡¥´\u0090\u0082\u0084\u0090uq56", "Â\u0013ÖÔÄ") + ex, Array.Empty<object>()));
			}
			__x_____x_xxxxxx_x_x_xx_[] insertButtons = new __x_____x_xxxxxx_x_x_xx_[] { InsertButton1, InsertButton2, InsertButton3, InsertButton4, InsertButton5, InsertButton6, InsertButton7, InsertButton8 };
			__x_____x_xxxxxx_x_x_xx_[] alignmentButtons = new __x_____x_xxxxxx_x_x_xx_[] { AlignmentButton1, AlignmentButton2, AlignmentButton3 };
			// Format buttons include the colour, link and paragraph buttons, so those follow
			// formatEnabled rather than the insert or alignment flags.
			__x_____x_xxxxxx_x_x_xx_[] formatButtons = new __x_____x_xxxxxx_x_x_xx_[] { CharacterButton1, CharacterButton2, CharacterButton3, CharacterButton5, CharacterButton7, CharacterButton6, TextColorButton, HighlightColorButton, LinkButton, ParagraphButton2, ParagraphButton1, ParagraphButton3, CharacterButton4, ExtraFormatButton };
			foreach (__x_____x_xxxxxx_x_x_xx_ button in insertButtons)
			{
				if (button != null)
				{
					button.Sensitive = _editable ? insertEnabled : false;
				}
			}
			foreach (__x_____x_xxxxxx_x_x_xx_ button in alignmentButtons)
			{
				if (button != null)
				{
					button.Sensitive = _editable ? alignmentEnabled : false;
				}
			}
			foreach (__x_____x_xxxxxx_x_x_xx_ button in formatButtons)
			{
				if (button != null)
				{
					button.Sensitive = _editable ? formatEnabled : false;
				}
			}
			// SetCurrentStyle already set this button's sensitivity earlier in this call; these
			// editor states override it to disabled, and nothing here turns it back on.
			if (StyleMenuButton != null)
			{
				if (_editor.__x__xx_x___xx__xxxxxx_x || _editor._____x__x_x_x__x_xxxxxx || _editor.__xxx_x_x_xx_xxxx_xx__x_ || _editor._xx__xxxx___xxxxxxx_x_x_)
				{
					StyleMenuButton.Sensitive = false;
				}
			}
			if (__xxx_xx___x__xx__xx_x_)
			{
				bool inSingleTable = false;
				int startTable = 0, endTable = 0, row = 0, column = 0;
				// Both selection ends must be in a table. Without a selection that is enough; with
				// one, both ends must resolve to the same table index.
				if (______x_xx_xxxx__x__xxx._x__xxx___x___xx____x_x_(_xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx) && ______x_xx_xxxx__x__xxx._x__xxx___x___xx____x_x_(_xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx))
				{
					if (!_xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_)
					{
						inSingleTable = true;
					}
					else
					{
						Ixlerio._x___x_x____x___x____x__._x__xx_x___x__x_xx____._xx___xx_x___x___x_x_xxx(______x_xx_xxxx__x__xxx, _xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx, ref startTable, ref row, ref column);
						Ixlerio._x___x_x____x___x____x__._x__xx_x___x__x_xx____._xx___xx_x___x___x_x_xxx(______x_xx_xxxx__x__xxx, _xx_xx____xxx_x_x_x_xxxx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____.__x_x_xxx_x_xxxxx__x_xx, ref endTable, ref column, ref row);
						if (startTable == endTable)
						{
							inSingleTable = true;
						}
					}
				}
				// A selection outside a single table hides the table bar through the property,
				// which also moves the wrapper view back up.
				if (!inSingleTable)
				{
					__xxx_xx___x__xx__xx_x_ = false;
				}
				if (__xxx_xx___x__xx__xx_x_)
				{
					_tableButton1._x_x__xx___xx____xxx_x();
					_tableButton2._x_x__xx___xx____xxx_x();
					_tableButton3._x_x__xx___xx____xxx_x();
					_tableButton4._x_x__xx___xx____xxx_x();
					_tableButton5._x_x__xx___xx____xxx_x();
				}
			}
		}

		/// <summary>
		/// Popup used for the style menu. It passes null for two base arguments and false for the
		/// last, and sets four colour properties from theme values.
		/// </summary>
		private class StylePopup : ___xx____x__x___x__x_
		{
			public StylePopup(Xwt.Widget owner, Xwt.Rectangle bounds, Xwt.WindowFrame parentWindow, bool firstOption = false, string text = null, bool secondOption = true, bool thirdOption = true)
				: base(owner, bounds, parentWindow, null, null, firstOption, text, secondOption, thirdOption, false)
			{
				__xx_xx__x__xxx_x__xx__ = _x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_;
				___xxxx_x______xx_x__xxx = _x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x;
				_x_x____xxxx_x_______x__ = _x__xx__xx__xxxx_xx__x_.____xxx_x__x_xxxxxx__xx_;
				__xxxx_x__xx______x__x = _x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x;
			}
		}
	}
}
