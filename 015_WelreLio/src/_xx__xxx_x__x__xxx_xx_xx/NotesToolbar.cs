/*
 * Builds a formatting toolbar for a notes editor and keeps its button states in step with the
 * editor. CreateWidgets runs once, on the first layout. It turns six static item groups into six
 * widget lists and records the summed nominal width of each list. Size changes flow from
 * RequestLayout through a throttle and Application.Invoke into LayoutRows. LayoutRows picks one
 * list by the available width, wraps its widgets into HBox rows, and then appends the hidden find,
 * replace and table rows. Selection, count and document events reach RefreshButtonStates and the
 * count label. Those handlers read formatting at the organizer's current position and set toggles,
 * sensitivity and the style icon. A static set, a static flag and a static style-item list are
 * shared by every toolbar instance.
 */
using Ixlerio;
using Ixlerio.Commands;
using CalsaVia;
using CalsaVia.Commands;
using SkiaSharp;
using System;
using System.Collections.Generic;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio._x_x__xx__x_x_x__xxxx_xx;
using WelreLio._x_x_____x__________x_x_;
using WelreLio._xxx____x_xx_xx___x__xxx;
using Xwt;
using Xwt.Drawing;
using WelreLio.ValviDex.Keyboard;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public class NotesToolbar : VBox
	{
		/// <summary>
		/// Static logger whose name comes from Unscramble; the narrow-width warning in LayoutRows
		/// is the only place it is written to.
		/// </summary>
		private static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Log = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(Unscramble("\\gs_VJ[Wn\u0003+&7\u0017\u0005\u0001V4ã÷õÏÍÆÜÕß·", "f\u0084XÄýCpðÝÏæ/4"));

		/// <summary>
		/// Host that yields WrapperView, the value passed to the word and character count calls,
		/// and the flags that RefreshButtonStates combines to enable each group of buttons.
		/// </summary>
		private readonly ___x_x__xx_x___x_x__xxx_ _editorHost;

		/// <summary>
		/// Throttle built in the constructor with _layoutDelay and OnLayoutThrottled; RequestLayout
		/// hands it the force flag, and the flag comes back as OnLayoutThrottled's argument.
		/// </summary>
		private _x__xx__x_xxx__x_xxx<bool> _layoutThrottle;

		/// <summary>
		/// Inverse of the constructor's readOnly argument; it is ANDed into the Sensitive value of
		/// every formatting widget, except one command key that CreateWidgets leaves sensitive in
		/// any mode.
		/// </summary>
		private readonly bool _isEditable;

		private bool _showFontFamily;

		/// <summary>
		/// Toolbars waiting for the shared deferred layout timer; being a set, a toolbar queued
		/// several times before the timer fires is laid out once.
		/// </summary>
		private static HashSet<NotesToolbar> _pendingLayouts = new HashSet<NotesToolbar>();

		/// <summary>
		/// True while the single 50-unit deferred layout timer is pending, so further
		/// ScheduleDeferredLayout calls only add to the set instead of starting another timer.
		/// </summary>
		private static bool _layoutScheduled = false;

		/// <summary>
		/// Style menu items shared by all toolbars; the first AttachStyleMenu call builds them from
		/// its item list, and later calls reuse them even when given another list.
		/// </summary>
		private static List<__x___x_xx__xxx_x__xx_x_> _styleMenuItems = null;

		private const double RowGap = 0.0;

		private const double ColorIconSize = 20.0;

		/// <summary>
		/// Label created by the counter item kind; OnCountsChanged fills it, and LayoutRows packs
		/// it at the end of the last row only when the word count setting is on.
		/// </summary>
		private Label _countLabel;

		/// <summary>
		/// Set at the start of CreateWidgets so that method runs once per toolbar, on its first
		/// full layout.
		/// </summary>
		private bool _widgetsCreated;

		/// <summary>
		/// Colour last drawn on the text colour icon; ShowColorPicker offers it as the current
		/// colour unless it equals the default.
		/// </summary>
		private ___x__xx_xxxx___x_xx___? _lastTextColor;

		private ___x__xx_xxxx___x_xx___? _lastHighlightColor;

		/// <summary>
		/// The find row holds the search field, previous, next and close buttons; it starts hidden
		/// and becomes visible through ShowFind.
		/// </summary>
		private HBox _findRow;

		private WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_.___x_xx__xxxxxxxxx__xx_ _findField;

		private _x___xxx____xxxx__x_x__x _findNextButton;

		private _x___xxx____xxxx__x_x__x _findPreviousButton;

		private _x___xxx____xxxx__x_x__x _closeFindButton;

		private HBox _replaceRow;

		private WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_.___x_xx__xxxxxxxxx__xx_ _replaceField;

		private Button _replaceButton;

		private Button _replaceAllButton;

		private VBox _findSeparator;

		/// <summary>
		/// Table tools row; its HeightRequest of 30 feeds the bounds offset that TableToolsVisible
		/// applies to the wrapper view.
		/// </summary>
		private HBox _tableRow;

		private _x___xxx____xxxx__x_x__x _tableStyleButton;

		private _xx_x_x___xxxx___xxx__ _tableAddColumnButton;

		private _xx_x_x___xxxx___xxx__ _tableAddRowButton;

		private _xx_x_x___xxxx___xxx__ _tableDeleteRowButton;

		private _xx_x_x___xxxx___xxx__ _tableDeleteColumnButton;

		private _xx_x_x___xxxx___xxx__ _tableDeleteButton;

		private VBox _tableSeparator;

		/// <summary>
		/// Text last submitted to the organizer's search, or null after CloseFind; FindNext and
		/// ReplaceCurrent compare it with the field to decide whether the search must be started
		/// again.
		/// </summary>
		private string _lastSearchText;

		/// <summary>
		/// Nearest ancestor of the container type, found and cached by GetAvailableWidth together
		/// with _containerChild, the ancestor's direct child on the path to this toolbar.
		/// </summary>
		private _x__x_x_xxx_x_x__xxx_ _layoutContainer;

		private Widget _containerChild;

		/// <summary>
		/// Becomes true at the end of a layout that packs rows; until then LayoutRows defers itself
		/// while the parent check fails.
		/// </summary>
		private bool _hasLaidOut;

		/// <summary>
		/// Width used by the last layout; a non-forced layout at the same width returns before
		/// touching any widget.
		/// </summary>
		private double _lastWidth;

		private bool _stylesRegistered;

		/// <summary>
		/// Style string of the current paragraph, set by SetCurrentStyle and used by ShowStyleMenu
		/// to mark the matching menu item as checked.
		/// </summary>
		private string _currentStyle;

		private _x_xx_xx_x__xxxxxxxx_ _colorPicker;

		private ___xxxx____xx____xxx_x _linkPopup;

		/// <summary>
		/// Throttle delay, 50 on Windows and 500 elsewhere, fixed at construction.
		/// </summary>
		private readonly int _layoutDelay = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows ? 50 : 500;

		/// <summary>
		/// Maps command keys to style strings. CreateWidgets and RegisterStyles fill it.
		/// SetCurrentStyle toggles each button whose style equals the current one and searches it
		/// in reverse to pick the dropdown icon.
		/// </summary>
		private Dictionary<string, string> _styleByCommandKey = new Dictionary<string, string>();

		/// <summary>
		/// HBox rows built by the last layout; LayoutRows empties each row and the list before it
		/// builds new rows.
		/// </summary>
		private List<HBox> _rows = new List<HBox>();

		/// <summary>
		/// Replaced by the font family item's list during CreateWidgets; if that item occurs in
		/// several groups, the last group's list remains.
		/// </summary>
		public List<_x___xx__x___x_x_xxxxx__> FontFamilyItems = new List<_x___xx__x___x_x_xxxxx__>();

		public List<_x___xx__x___x_x_xxxxx__> FontSizeItems = new List<_x___xx__x___x_x_xxxxx__>();

		/// <summary>
		/// One widget list per item group, in the same order as _layoutWidths; one widget can sit
		/// in several lists, because CreateWidgets reuses widgets that share a text key.
		/// </summary>
		private readonly List<List<Widget>> _layouts = new List<List<Widget>>();

		/// <summary>
		/// Sum of nominal widths per group; LayoutRows picks the first group whose sum is below the
		/// available width.
		/// </summary>
		private readonly List<double> _layoutWidths = new List<double>();

		/// <summary>
		/// Command key to widget; backs FindButton and every named button property, which therefore
		/// return null before CreateWidgets has run.
		/// </summary>
		private readonly Dictionary<string, Widget> _widgetsByKey = new Dictionary<string, Widget>();

		/// <summary>
		/// Replaced on every RefreshButtonStates pass from the organizer; used when a character has
		/// no colour, and to decide whether the picker gets a current colour.
		/// </summary>
		private ___x__xx_xxxx___x_xx___ _defaultTextColor = ___x__xx_xxxx___x_xx___._x_xxxxx_xxx_x_x_x_x____;

		private ___x__xx_xxxx___x_xx___ _defaultHighlightColor = ___x__xx_xxxx___x_xx___.___x_x_x_x_x____xxxx_x;

		/// <summary>
		/// Re-read through the host on every access, as are Organizer and Document below; none of
		/// the three is stored in a field.
		/// </summary>
		private Ixlerio.IIxlerioWrapperView WrapperView => _editorHost._xxxx___x_x_x__xxx_xx_x;

		public Ixlerio.IIxlerioOrganizer Organizer => WrapperView._xx_x__xx_xx_x__x__x__xx;

		public Ixlerio.__x_xxxxx___xxxxxxxx_x__._x_x___xxx_xx_xxx_xx____ Document => Organizer._x___xxxxxx_xx_xxx_x_x;

		public NotesToolbar(___x_x__xx_x___x_x__xxx_ editorHost, bool readOnly)
		{
			// readOnly is stored inverted so each sensitivity check can AND _isEditable directly.
			_editorHost = editorHost;
			_isEditable = !readOnly;
			base.Spacing = 0.0;
			// Any bounds change leads to a non-forced layout request, which LayoutRows drops when
			// the measured width has not changed.
			base.BoundsChanged += new EventHandler(OnBoundsChanged);
			Organizer._xxx_x__x_xxx__x_xx_ += new EventHandler<Ixlerio._x_xxx__xxx___x_x._x_xx_x___x_xx___xxx__xx>(OnSelectionChanged);
			// Count changes and plain document changes both end in OnCountsChanged, which
			// refreshes the formatting state as well as the label.
			Document._x_x____x__x___x______xx += new EventHandler<Ixlerio.__x_xxxxx___xxxxxxxx_x__._xxx_x_x_xx__xxxxxxxx_x>(OnCountsChanged);
			Document.__xx____xx__x_x_x____x_ += new EventHandler(OnDocumentChanged);
			// The throttle is created after the event subscriptions, with false as its initial
			// force value.
			_layoutThrottle = new _x__xx__x_xxx__x_xxx<bool>(_layoutDelay, new Action<bool>(OnLayoutThrottled), false);
			ButtonPressed += new EventHandler<ButtonEventArgs>(OnButtonPressed);
		}

		/// <summary>
		/// Each character is XORed with (seed + 7·i) % 255, where seed is the sum of the key's
		/// first four characters cast to char. The key therefore needs at least four characters.
		/// Example: if those characters sum to 400, index 3 uses (400 + 21) % 255 = 166. XOR is its
		/// own inverse, so applying the same key twice returns the input.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		/// <summary>
		/// On a double press (MultiplePress of 2), this calls a method on a static object, but only
		/// when that object is not null.
		/// </summary>
		private void OnButtonPressed(object sender, ButtonEventArgs e)
		{
			if (e.MultiplePress == 2 && _x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx != null)
			{
				_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx._x_____xx_xxxx_x__x_x_x_();
			}
		}

		/// <summary>
		/// Removes the three handlers the constructor added to the organizer and document, reaching
		/// them through the same property chain; the handlers on the toolbar's own events stay
		/// attached.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			Organizer._xxx_x__x_xxx__x_xx_ -= new EventHandler<Ixlerio._x_xxx__xxx___x_x._x_xx_x___x_xx___xxx__xx>(OnSelectionChanged);
			Document._x_x____x__x___x______xx -= new EventHandler<Ixlerio.__x_xxxxx___xxxxxxxx_x__._xxx_x_x_xx__xxxxxxxx_x>(OnCountsChanged);
			Document.__xx____xx__x_x_x____x_ -= new EventHandler(OnDocumentChanged);
			base.Dispose(disposing);
		}

		private void OnDocumentChanged(object sender, EventArgs e)
		{
			// OnCountsChanged ignores its arguments, so null for both is enough.
			OnCountsChanged(null, null);
		}

		/// <summary>
		/// Runs on the UI thread through Application.Invoke. It first queues a formatting refresh,
		/// and returns before CreateWidgets has made the label. When the organizer flag is set, the
		/// label shows the match count and the tooltip the word count; otherwise the label shows
		/// words and the tooltip characters.
		/// </summary>
		private void OnCountsChanged(object sender, Ixlerio.__x_xxxxx___xxxxxxxx_x__._xxx_x_x_xx__xxxxxxxx_x e)
		{
			Application.Invoke(delegate
			{
				UpdateFormattingState();
				if (_countLabel == null)
				{
					return;
				}
				if (Organizer.__xxxxx___xxx_xx_x_x__x)
				{
					_countLabel.Text = GetMatchCountText();
					_countLabel.TooltipText = GetWordCountText();
				}
				else
				{
					_countLabel.Text = GetWordCountText();
					_countLabel.TooltipText = GetCharacterCountText();
				}
			}, true);
		}

		private string GetWordCountText()
		{
			// Any count other than 1, including 0, takes the template that receives the formatted
			// number; exactly 1 takes the fixed text. The count is read twice, once to test it and
			// once to format it.
			if (Document._x___xx_xx_x_x__x_xx__xx(_editorHost.___xx__xxx__xx_x____xxx) != 1)
			{
				return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ß÷ëÃÞñß«½¿¥ð²\u0083\u0081\u009EUfbsm", "oÌké\u009F¾Þ~±x"), 1, new string[] { Document._x___xx_xx_x_x__x_xx__xx(_editorHost.___xx__xxx__xx_x____xxx).ToString(Unscramble("T\u0011", "¤½éÍ\u001E")) });
			}
			return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\u000F';3.!\u000F\u001B\rïõ\u00A0ÂóÑÎæ×Í¢¾", ""), 0, false);
		}

		private string GetCharacterCountText()
		{
			// Same choice as for words: a count other than 1 is formatted into a template, and
			// exactly 1 uses the fixed text.
			if (Document.__xxxxx________xxxx___x(_editorHost.___xx__xxx__xx_x____xxx) != 1)
			{
				return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", ""), 1, new string[] { Document.__xxxxx________xxxx___x(_editorHost.___xx__xxx__xx_x____xxx).ToString(Unscramble("h\u001D", "Bö\u0012Új")) });
			}
			return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("¿\u0097tb}PxJ^^J\u0011\u0005%5)\u0003\n\u0004\u0012\u000CÆäòèÀËÛÓÏ·", "Èj¿þH~\u0010\u008E=ªR"), 0, false);
		}

		private string GetMatchCountText()
		{
			// The count comes from an organizer property rather than from the document, and a
			// value other than 1 selects the numbered template.
			if (Organizer.__xxx__xx__xxxxxxxxxx_xx != 1)
			{
				return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ó«¿·ª¥\u0083\u0087\u0081\u0093v%@|SRBAn&9$4+\u0015", "f\u000Bfå\u0007\u0017Ï\\h\n"), 1, new string[] { Organizer.__xxx__xx__xxxxxxxxxx_xx.ToString(Unscramble("³5", "ÏÙ@\u0014\n\" U\u001Dã¦Nv")) });
			}
			return WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("²k\u007FwjeCGAS1d\u0003=,\u0013\u0001\0)çúåûêÖ", ""), 0, false);
		}

		/// <summary>
		/// Tolerates null because every named button property returns null when its key was never
		/// registered or the widget is of another type.
		/// </summary>
		private void SetToggled(_x___xxx____xxxx__x_x__x button, bool value)
		{
			if (button != null)
			{
				button.___x______xxxx_xx_xxx_ = value;
			}
		}

		/// <summary>
		/// Returns false when the organizer's start position equals a particular static value.
		/// Otherwise it reads paragraph and character formats at the organizer's position and maps
		/// the requested format to one character flag. The paragraph output is not used here. A
		/// format outside the seven cases throws, with its name appended to the message.
		/// </summary>
		internal bool IsFormatActive(Ixlerio.__x_xx__xx__xxxxxxx__xx format)
		{
			if (Organizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__ == Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___._xxx_xxxx_x__xxxx_x_xx)
			{
				return false;
			}
			Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xxxxxxxx_xx_xxx_x_x_x_ character;
			Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xx_x_x_xx_x_x__xx___xx paragraph;
			Organizer._xx_x_x_xxx__xxxxxxxxx_x._xxx____x__x_x_xx_x_xxx(Organizer.____x__xxxxxx__x__x__xx_, out paragraph, out character);
			switch (format)
			{
			case Ixlerio.__x_xx__xx__xxxxxxx__xx.Bold:
				return character.__x_x__xxxxx_x____xx____;
			case Ixlerio.__x_xx__xx__xxxxxxx__xx.Italic:
				return character.___xxx_x_x_____xx_x___x;
			case Ixlerio.__x_xx__xx__xxxxxxx__xx.Underline:
				return character.__xx_xx_x__xxxxxxxx_x_;
			case Ixlerio.__x_xx__xx__xxxxxxx__xx.Code:
				return character._xxxx_xx__xx_x_______x;
			case Ixlerio.__x_xx__xx__xxxxxxx__xx.Strikethrough:
				return character._xx___xxxx____x_xxxxxxx;
			case Ixlerio.__x_xx__xx__xxxxxxx__xx.Subscript:
				return character.___xx_xx___x______x__xx_;
			case Ixlerio.__x_xx__xx__xxxxxxx__xx.Superscript:
				return character.___x______xx_xx_x_x_xxx;
			default:
				throw new Exception(Unscramble("ÅùûÝÜÖÙµ\u00AD«ö»\u0088\u008A\u0095\u00ADxxj6", "ÂZä\u008EÊq¤ãNÐ") + $"{format}");
			}
		}

		public void UpdateFormattingState()
		{
			// Queues RefreshButtonStates with Application.Invoke, so it can be called from any
			// thread; each call queues another refresh.
			Application.Invoke(new Action(RefreshButtonStates), true);
		}

		private void OnSelectionChanged(object sender, Ixlerio._x_xxx__xxx___x_x._x_xx_x___x_xx___xxx__xx e)
		{
			UpdateFormattingState();
		}

		public bool ShowFontFamily
		{
			get
			{
				return _showFontFamily;
			}
			set
			{
				// The value is kept even when the button does not exist yet, because CreateWidgets
				// applies it when it creates the font family button.
				_showFontFamily = value;
				if (FontFamilyButton != null)
				{
					FontFamilyButton.Visible = _showFontFamily;
				}
			}
		}

		private void OnBoundsChanged(object sender, EventArgs e)
		{
			RequestLayout(false);
		}

		public ___x__xxx_xxxxx_x_xx____ FontFamilyButton
		{
			get;
			private set;
		}

		public ___x__xxx_xxxxx_x_xx____ FontSizeButton
		{
			get;
			private set;
		}

		/// <summary>
		/// Builds every widget once. For each of six static groups it adds a widget list and a
		/// summed width. Items whose text key was already seen in an earlier group reuse that
		/// widget instead of creating a new one. After the groups it builds the hidden find,
		/// replace and table rows and wires their handlers.
		/// </summary>
		private void CreateWidgets()
		{
			_widgetsCreated = true;
			// Buttons get a top margin of 5 on macOS and 0 elsewhere.
			int topMargin = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 5 : 0;
			IReadOnlyCollection<_x___xx__x___x_x_xxxxx__>[] groups = new IReadOnlyCollection<_x___xx__x___x_x_xxxxx__>[6]
			{
				_xx_xxxx_x_xxxxxxx___x.__x_xxxxxx_x_xx___xx___,
				_xx_xxxx_x_xxxxxxx___x._xx__xx____xxxxx__x__x,
				_xx_xxxx_x_xxxxxxx___x._xx_xxx_x_xx_xx_x__,
				_xx_xxxx_x_xxxxxxx___x.__x_x_x_x__xxx_x_x___,
				_xx_xxxx_x_xxxxxxx___x.__xx__xxxx____xxxxxx_x_,
				_xx_xxxx_x_xxxxxxx___x._xxxxxxxxxxx_xxxx_x_x_x
			};
			// Local to this call; it is the cache that lets one widget serve the same item in
			// several groups.
			Dictionary<string, Widget> widgetsByText = new Dictionary<string, Widget>();
			for (int i = 0; i < groups.Length; i++)
			{
				IReadOnlyCollection<_x___xx__x___x_x_xxxxx__> group = groups[i];
				_layouts.Add(new List<Widget>());
				double width = 0.0;
				foreach (_x___xx__x___x_x_xxxxx__ item in group)
				{
					// The text key starts as the item kind's name. For most kinds it is extended
					// with a one-character separator and then the command key, or another item
					// string when there is no command key. Example: two button items with
					// different command keys get different keys and so different widgets, while
					// the same command in two groups shares one widget.
					string text = item._xxx_xx_____x__xxx_xxx.ToString() ?? "";
					if (text != Unscramble("", "\u0082\u001Cý&M->") && text != Unscramble("ÍÐÎþß¯½", ""))
					{
						if (item._xxx___x___x_xx______xx_ != null && item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x != null)
						{
							text = text + Unscramble("x", "V0½âkê\u0016\u009C") + item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x;
						}
						else if (item._x__x_x__xx__xx_xx_x_xx != "")
						{
							text = text + Unscramble("\u0096", "]EàF\u0017Ð¼") + item._x__x_x__xx__xx_xx_x_xx;
						}
					}
					// Three item kinds share this path: the item factory builds the widget, which
					// is cached by text key and registered under its command key.
					if (item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx.Button || item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx._____x_x_xx___xx_x___ || item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx.___xxxx_xxx__x_x_)
					{
						Widget value = null;
						if (widgetsByText.ContainsKey(text))
						{
							value = widgetsByText[text];
						}
						else
						{
							_x_x____xx___xx_x____x_ factory = new _x_x____xx___xx_x____x_(item);
							value = factory._x__xx_x_x_xx_____x__x_x;
							widgetsByText[text] = value;
							// Only items with a command key are reachable through FindButton;
							// those with a non-empty style string also join the style map used by
							// SetCurrentStyle.
							if (item._xxx___x___x_xx______xx_ != null && item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x != null)
							{
								_widgetsByKey[item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x] = value;
								string text2 = item._xx_x_x_x__xxxx_x_xx_x;
								if (text2 != null && text2 != "")
								{
									string key = item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x;
									_styleByCommandKey[key] = text2;
								}
							}
							// Margins are set only when the widget is first created; a reused
							// widget keeps them.
							value.Margin = 1.0;
							value.MarginTop = topMargin;
						}
						// One fixed command key stays sensitive even when the toolbar is
						// read-only; every other widget here follows _isEditable.
						if (item._xxx___x___x_xx______xx_?._xxx_x_x_xxxxxx____x_x == Unscramble("", "\u0001\u000B\u00A0ù£\\»\u0083¥Í"))
						{
							value.Sensitive = true;
						}
						else
						{
							value.Sensitive = _isEditable;
						}
						_layouts[i].Add(value);
						// Width counts both side margins plus WidthRequest, so the sum is a
						// nominal figure used only to choose between groups.
						double num = value.MarginLeft + value.MarginRight + value.WidthRequest;
						width += num;
					}
					else if (item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx._x__xxx_x_____x_xxxxxx_)
					{
						_x_x____xx___xx_x____x_ factory2 = new _x_x____xx___xx_x____x_(item);
						Widget widget = factory2._x__xx_x_x_xx_____x__x_x;
						widget.Margin = 1.0;
						widget.MarginTop = topMargin;
						_layouts[i].Add(widget);
						double num2 = widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
						width += num2;
					}
					else if (item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx.___xx_xx_x_x_xx_xx__xx)
					{
						// Separators are created fresh for each group and count as a fixed 3 in
						// the group width.
						_layouts[i].Add(new ToolbarSeparator
						{
							MarginTop = (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 4 : 0),
							MarginBottom = ((!WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) ? 2 : 2)
						});
						double num3 = 3.0;
						width += num3;
					}
					else if (item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx._xxxx__x__x_x_x_xx__xx_)
					{
						___x__xxx_xxxxx_x_xx____ styleButton;
						if (widgetsByText.ContainsKey(text))
						{
							styleButton = widgetsByText[text] as ___x__xxx_xxxxx_x_xx____;
						}
						else
						{
							string watermark = string.Format(Unscramble("º\u009D\u0099FyspN\tjPO(>>(q/\0\u0015\u001Cçú¾ÙñÑÉÀ\u0094ºø²ø\u00AD\u008A\u008C", "\u009Ev ¹Q\u008A¨"), item._x__x_x__xx__xx_xx_x_xx);
							styleButton = new ___x__xxx_xxxxx_x_xx____(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("dAXQ\"$5v", "È|kv±\u0090Æ\u009F§Lù") + item._x__x_x__xx__xx_xx_x_xx, 0, false), watermark, 24, true)
							{
								WidthRequest = 150.0,
								MarginTop = ((!WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) ? 2 : 6),
								MarginBottom = ((!WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) ? 4 : 2)
							};
							widgetsByText[text] = styleButton;
							_widgetsByKey[item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x] = styleButton;
							RegisterStyles(item.__xx_xxx___xxx__xx_xxxx);
							if (item.__xx_xxx___xxx__xx_xxxx != null)
							{
								AttachStyleMenu(styleButton, item.__xx_xxx___xxx__xx_xxxx);
							}
						}
						styleButton.Sensitive = _isEditable;
						_layouts[i].Add(styleButton);
						double num4 = 150.0;
						width += num4;
					}
					else if (item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx._xxxxxx__xx____x_____x)
					{
						if (widgetsByText.ContainsKey(text))
						{
							FontFamilyButton = widgetsByText[text] as ___x__xxx_xxxxx_x_xx____;
						}
						else
						{
							string watermark2 = string.Format(Unscramble("\u0018;?#\u001A\u000E\u001F\u0013ªÏ÷êËÓÁÅ\u0092\u008A§°¿º\u0095Ãº\u0094wob6^BIuO6(3?3\0\u0002\u0007Tñæè", "ti\u000Bcä«\u001B\u001F\u0092"));
							FontFamilyButton = new ___x__xxx_xxxxx_x_xx____(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "") + item._x__x_x__xx__xx_xx_x_xx, 0, false), watermark2, 24, true)
							{
								WidthRequest = 70.0,
								MarginTop = ((!WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) ? 2 : 5),
								MarginBottom = ((!WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) ? 4 : 1)
							};
							widgetsByText[text] = FontFamilyButton;
							_widgetsByKey[item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x] = FontFamilyButton;
							if (item.__xx_xxx___xxx__xx_xxxx != null)
							{
								string tooltip = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", ""), 1, false);
								AttachMenu(FontFamilyButton, item.__xx_xxx___xxx__xx_xxxx, tooltip);
							}
						}
						// Overwritten for each group containing this item, so the public list ends
						// as the last group's list.
						FontFamilyItems = item.__xx_xxx___xxx__xx_xxxx;
						FontFamilyButton.Sensitive = _isEditable;
						_layouts[i].Add(FontFamilyButton);
						double num5 = 70.0;
						FontFamilyButton.Visible = _showFontFamily;
						width += num5;
					}
					else if (item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx.____xxxxxx___xx_x__x___)
					{
						if (widgetsByText.ContainsKey(text))
						{
							FontSizeButton = widgetsByText[text] as ___x__xxx_xxxxx_x_xx____;
						}
						else
						{
							string watermark3 = string.Format(Unscramble("åÐÚ\u0084¿µ²\u008CÇ´\u0092\u008Dmy{k\u000C`]VY ?}\u0014\u000E\u001C\n\u0005SÍåáüÒÓ\u0080ÅÒ¤", ""));
							FontSizeButton = new ___x__xxx_xxxxx_x_xx____(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "ÅÛ2\u0007\u008F*[") + item._x__x_x__xx__xx_xx_x_xx, 0, false), watermark3, 24, true)
							{
								WidthRequest = 65.0,
								MarginTop = ((!WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) ? 2 : 5),
								MarginBottom = ((!WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) ? 4 : 1)
							};
							widgetsByText[text] = FontSizeButton;
							_widgetsByKey[item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x] = FontSizeButton;
							if (item.__xx_xxx___xxx__xx_xxxx != null)
							{
								string tooltip2 = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "XÂ8\u009FÝì§æ¡"), 1, false);
								AttachMenu(FontSizeButton, item.__xx_xxx___xxx__xx_xxxx, tooltip2);
							}
						}
						FontSizeItems = item.__xx_xxx___xxx__xx_xxxx;
						FontSizeButton.Sensitive = _isEditable;
						_layouts[i].Add(FontSizeButton);
						double num6 = 65.0;
						width += num6;
					}
					else if (item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx._x_x_x_x__xx__xx_x_xxxx_)
					{
						if (widgetsByText.ContainsKey(text))
						{
							_countLabel = widgetsByText[text] as Label;
						}
						else
						{
							_countLabel = new _xxx__xxx__x_xx_xx_x("")
							{
								MarginRight = 5.0,
								TextAlignment = Alignment.End,
								TextColor = _x__x_xx__xxx_x_xx___.SecondaryText
							};
							widgetsByText[text] = _countLabel;
						}
						_layouts[i].Add(_countLabel);
						double num7 = 55.0;
						width += num7;
					}
				}
				// One width per group, so _layoutWidths and _layouts stay index-aligned.
				_layoutWidths.Add(width);
			}
			// The find and replace rows start hidden; ShowFind shows them and CloseFind hides them
			// again.
			_findRow = new HBox
			{
				Spacing = 0.0,
				Visible = false
			};
			_findField = new WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_.___x_xx__xxxxxxxxx__xx_(Ixlerio.__x_xxxxx___xxxxxxxx_x__._xxxxx____x__x____x_xxxx.PlainText, true, false, true)
			{
				MarginTop = ((!WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) ? 2 : 5),
				MarginBottom = (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 2 : 0),
				MarginLeft = 5.0,
				MarginRight = 2.0,
				_xx__xxxx_xx_x__x__x_x_x = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "\u0086¶ß¸øÙ>"), 0, false)
			};
			_findNextButton = new _x___xxx____xxxx__x_x__x(Unscramble("", ""), Unscramble("", ""))
			{
				MarginTop = (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 2 : 0)
			};
			_findPreviousButton = new _x___xxx____xxxx__x_x__x(Unscramble("¦\u0091dJ}wtJ\u0005v\\3,::,M#\u001C\u0019\u0018ãþºÕÍÝÕÄ\u0090\u008B£§¿\u0092Æ¿\u0084\u0098s\"ctF", "èZ$\u008B"), Unscramble("<\u0016ôâýÐøÊÞÞÊ\u0091\u0096¿±\u00AD", "s\u0014Ç#"))
			{
				MarginTop = (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 2 : 0)
			};
			_closeFindButton = new _x___xxx____xxxx__x_x__x(Unscramble("®jlRe\u007FLB\u001D~$;$\"2\u0014E;\u0014áàëæ²íÅÅÝÌè\u0083»¯\u0087\u009AÞ³\u0091hh:kLN", ""), Unscramble("", ";\n¡x«Þ©ê¼v"))
			{
				MarginRight = 2.0,
				MarginTop = (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 2 : 0)
			};
			// Only the search field expands, so the buttons keep their own size at the right of
			// the row.
			_findRow.PackStart(_findField, expand: true);
			_findRow.PackStart(_findPreviousButton);
			_findRow.PackStart(_findNextButton);
			_findRow.PackStart(_closeFindButton);
			_replaceRow = new HBox
			{
				Spacing = 0.0,
				Visible = false
			};
			_replaceField = new WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_.___x_xx__xxxxxxxxx__xx_(Ixlerio.__x_xxxxx___xxxxxxxx_x__._xxxxx____x__x____x_xxxx.PlainText, true, false, true)
			{
				MarginTop = ((!WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs) ? 2 : 5),
				MarginLeft = 5.0,
				MarginRight = 2.0
			};
			_replaceField._xx__xxxx_xx_x__x__x_x_x = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\u0084¾¬º\u0095¨\u0090\u0092wec6MC]XZ!,", "æ\u000CC\u0094pF\u000BÍTÐv"), 0, false);
			_replaceButton = CreateButton(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("b\\N$;\n24\u0010\u0004\0WÒâþùýÀÏ", "W+M\\(\u0004"), 0, false));
			_replaceAllButton = CreateButton(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\u001E8*\0\u001F6\u001Eèüàä³öÎÂÕ¡¤«\u0094°\u008F", ""), 0, false));
			_replaceRow.PackStart(_replaceField, expand: true);
			_replaceRow.PackStart(_replaceButton);
			_replaceRow.PackStart(_replaceAllButton);
			_findSeparator = new VBox
			{
				BackgroundColor = _x__x_xx__xxx_x_xx___.Separator,
				HeightRequest = 1.0,
				Visible = false
			};
			_closeFindButton._xx__xxxx_xxx_x_xxxx__x += delegate
			{
				CloseFind();
			};
			_findNextButton._xx__xxxx_xxx_x_xxxx__x += delegate
			{
				FindNext(true);
			};
			_findPreviousButton._xx__xxxx_xxx_x_xxxx__x += delegate
			{
				FindNext(false);
			};
			_replaceButton.Clicked += delegate
			{
				ReplaceCurrent(true);
			};
			// Starts a search with the current field text first if none is running or the text
			// changed, then replaces every match with the replace field's text.
			_replaceAllButton.Clicked += delegate
			{
				if (!Organizer.__xxxxx___xxx_xx_x_x__x || _lastSearchText != _findField.__xx______x____xx_xx_x__)
				{
					FindNext(true);
				}
				Organizer.__xx_x______x__x_xxx_(_replaceField.__xx______x____xx_xx_x__);
			};
			// Enter or keypad Enter steps forward and Escape closes the find rows; Handled is set
			// in those cases so the key goes no further.
			_findField.KeyPressed += delegate(object sender, KeyEventArgs e)
			{
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					FindNext(true);
					e.Handled = true;
				}
				else if (e.Key == Key.Escape)
				{
					CloseFind();
					e.Handled = true;
				}
			};
			// Enter here replaces the current match, or only finds one first when the search needs
			// restarting, as ReplaceCurrent decides.
			_replaceField.KeyPressed += delegate(object sender, KeyEventArgs e)
			{
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					ReplaceCurrent(true);
					e.Handled = true;
				}
				else if (e.Key == Key.Escape)
				{
					CloseFind();
					e.Handled = true;
				}
			};
			// The table row holds a label, a style button, a separator, add row, add column,
			// delete row, delete column, another separator and delete table, in that order.
			_tableRow = new HBox
			{
				Spacing = 1.0,
				HeightRequest = 30.0,
				Visible = false,
				MarginLeft = 5.0,
				MarginRight = 2.0
			};
			_xxx__xxx__x_xx_xx_x tableLabel = new _xxx__xxx__x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("*\u0004\u0006\u001CóÂêüèÌØ\u009FìÞ¤¡±", "U|\u001Bw)u\u008B\u00801Ò"), 0, false) + Unscramble("P", "\u0016l\tÞÙ{· \u0017\u00AD"));
			_tableStyleButton = new _xx_x_x___xxxx___xxx__(_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_._xx__xx_x____x_x_xxxx>(), Unscramble("?\u001A\u001CÂõïüò\u008DîÔËÔ²¢¤õ«\u0084\u0091\u0090\u009Bu#ZtVLC\u0019p*86)O<\u000E\u0014\u0011áßúüÍÂ\u0080ÅÒ¤", "äâ>e\u0016X5"), Unscramble("ìÙÐ©ª¼½Î©\u0081\u0081\u0099w_s{LB\0a]!&4\u000C7\u0003\0\u0011", "\u0088+»@"))
			{
				MarginTop = 2.0,
				MarginLeft = 5.0,
				WidthRequest = 25.0
			};
			_tableRow.PackStart(tableLabel);
			_tableRow.PackStart(_tableStyleButton);
			ToolbarSeparator separator1 = new ToolbarSeparator
			{
				MarginTop = (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 4 : 2),
				MarginBottom = 2.0
			};
			_tableRow.PackStart(separator1);
			_tableAddRowButton = new _xx_x_x___xxxx___xxx__(_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_._____x_xxx_x_xxx__xxxxx_>(), Unscramble("", ""), Unscramble("EbyvCGT\u0019p*86)5\t\r\u001A\u0018ªÆýïÅëËÓÈ", ""))
			{
				MarginTop = 2.0,
				WidthRequest = 25.0
			};
			_tableAddColumnButton = new _xx_x_x___xxxx___xxx__(_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_._x_x___x_xxx_x_x__xxxxx>(), Unscramble("", "¨è\u0082A\n\u009E7Ð"), Unscramble("", "_ðÀ9T\u001Bé0\u009E"))
			{
				MarginTop = 2.0,
				WidthRequest = 25.0
			};
			_tableDeleteRowButton = new _xx_x_x___xxxx___xxx__(_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.__xxxxxxxx__xx__x_x_xxxx>(), Unscramble("sFP~1+86q\"\u0008\u0007\u0010öæà¹×ÈÍÔß²æ\u0081¹©\u0081\u0098Ü·n|je3iDD\\\u0003\"\"9\t\u0013D\u0001\u0016\u0018", "7\u0018\u001B¼P\u000CèG"), Unscramble("ÙÎÅÂ×Ó\u00A0å\u009C¶\u0094\u0082\u009D¡\u009Dfgw7mHXPi3", "¾÷ïóöiOæM\u0083#ã"))
			{
				MarginTop = 2.0,
				WidthRequest = 25.0
			};
			_tableDeleteColumnButton = new _xx_x_x___xxxx___xxx__(_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_._x___xxxxxx_xx_x__xx____>(), Unscramble("", "2,®ÆUÓÁ\u0081\nY\u008A"), Unscramble("×ôÏÄÑÙÚë\u0082¼®\u0084\u009B»\u0097\u009Fii=WN^JrR3%", "\ra°u(\u000Eø<"))
			{
				MarginTop = 2.0,
				WidthRequest = 25.0
			};
			_tableRow.PackStart(_tableAddRowButton);
			_tableRow.PackStart(_tableAddColumnButton);
			_tableRow.PackStart(_tableDeleteRowButton);
			_tableRow.PackStart(_tableDeleteColumnButton);
			ToolbarSeparator separator2 = new ToolbarSeparator
			{
				MarginTop = (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 4 : 2),
				MarginBottom = 2.0
			};
			_tableRow.PackStart(separator2);
			_tableDeleteButton = new _xx_x_x___xxxx___xxx__(_xx_xxxx_x_xxxxxxx___x.__x__x__xxx_x________<WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_._x__x_x_x__x_x_xxxx_xxxx>(), Unscramble("¤\u009F\u009BD\u007FurL\u0007tRM.8<*O!\u0002\u0017\u001Aáø¼×ÏÓËÆ\u0092\u008D¥¥½¬È©\u0081\u008BocrykCn[W7$>\u0018,7\u0003\u0004Tñæè", "æÀàh·"), Unscramble("qV-*/;8M$\u001E\u000C\u001AõÙõùÎÌ\u009EóËµ\u00A0º¹\u0080\u009C\u008Aµ\u0092iy~tnZ}YJ", "±V\u0004&q\u001A"))
			{
				MarginTop = 2.0,
				WidthRequest = 25.0
			};
			_tableRow.PackStart(_tableDeleteButton);
			_tableSeparator = new VBox
			{
				BackgroundColor = _x__x_xx__xxx_x_xx___.Separator,
				HeightRequest = 1.0,
				Visible = false
			};
		}

		/// <summary>
		/// Gives the button a margin of 2 on Windows; elsewhere the margin is left unchanged.
		/// </summary>
		private Button CreateButton(string label)
		{
			Button button = new __xxx_____x___x_xx_xx_x(label);
			if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows)
			{
				button.Margin = 2.0;
			}
			return button;
		}

		/// <summary>
		/// First decides, from the attachment source's type, whether the button may anchor the
		/// menu. It anchors there when the button passes the check, the toolbar is wider than 10,
		/// and a static menu field is null. Otherwise the menu pops up at the mouse position, or at
		/// coordinates taken from the source's object. It returns without a menu when that object
		/// or node is missing.
		/// </summary>
		public void ShowDropdownMenu(___x__xxx_xxxxx_x_xx____ button, List<_x___xx__x___x_x_xxxxx__> items)
		{
			bool flag = true;
			WelreLio.Core.Model.IAttachmentSource source = _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xx___x__x__x____x_xx;
			if (source is WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___)
			{
				flag = ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)(source as WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___)).Id == _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xxxx_xx____x_x_x_x_xxx_ && _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xxx_x_x_xx_x_x_x____x_ == null;
			}
			else if (source is WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_)
			{
				flag = _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xxx_x_x_xx_x_x_x____x_ != null && ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)(source as WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_)).Id == ((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._xxx_x_x_xx_x_x_x____x_).Id && (_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__.__x_xxx_xx_xxxxxx_xxxx_x == null || _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__.__x_xxx_xx_xxxxxx_xxxx_x._____xxxxxx__x_____xx_x == WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.Notes);
			}
			if (____x_xxxx_x____xx_x._____xxxxxxx____x____xx_(button) && base.Size.Width > 10.0 && _x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx.__x__xxxxxxx__xxx__xxx_x._x____xx___xx__x_x__x__ == null && flag)
			{
				Menu menu = _xx_xxxx_x_xxxxxxx___x.__x_x_xxx_x_x__x______x_();
				_xx_xxxx_x_xxxxxxx___x._xxx__x____x__xxxxxx(null, menu, items, button.ParentWindow as _x__x__x___x_x__xxxx_x, closeOnSelection: true, use_bottom_half_if_necessary: true);
				____x_xxxx_x____xx_x.___xx_x_xxx_x__xx__xx___(menu, button);
				return;
			}
			float x = (float)Desktop.MouseLocation.X;
			float num = (float)Desktop.MouseLocation.Y;
			if (source is WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___)
			{
				if (_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._x___xxx_xxx__xx__xxx__x == null)
				{
					return;
				}
				// The vertical position is a base value plus twice the difference between two
				// values of the same object; for example 100 and 60 over a base of 60 give 60 + 80
				// = 140.
				float num2 = (_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._x___xxx_xxx__xx__xxx__x.___x___x_x_xxxxx_x__x___._x_xx__xxx____xxx_xxx_ - _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._x___xxx_xxx__xx__xxx__x._x__x__x_x_x_x_xxx.__x___x____xx__x__xxxx_) * 2f;
				x = _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._x___xxx_xxx__xx__xxx__x._x__x__x_x_x_x_xxx._x_x__x_xx_x__x__xxxxx__;
				num = _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__._x___xxx_xxx__xx__xxx__x._x__x__x_x_x_x_xxx.__x___x____xx__x__xxxx_ + num2;
			}
			else if (source is WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_)
			{
				_x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__.__x_xx___xx_x_xxxxx_x__x(((WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx_x___xx_x__xxxxx_x)(source as WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_)).Id, out var node);
				if (node == null)
				{
					return;
				}
				x = node._x____x___x__xxx_xxxxx_.___x_x__xx__xxxx__xxx_xx;
				num = node._x____x___x__xxx_xxxxx_._x_xx__xxx____xxx_xxx_;
			}
			Menu menu2 = _xx_xxxx_x_xxxxxxx___x.__x_x_xxx_x_x__x______x_();
			_xx_xxxx_x_xxxxxxx___x._xxx__x____x__xxxxxx(null, menu2, items, _x__x__x___x_x__xxxx_x.MainWindow, closeOnSelection: true, use_bottom_half_if_necessary: true);
			menu2.Popup(_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx.___x__xxxx_x__xxxx_x_xx_, x, num);
		}

		public void ReplaceCurrent(bool forward)
		{
			// When no search is running or the field text changed, this only searches and returns.
			// The first Enter finds a match, and the next one replaces it.
			if (!Organizer.__xxxxx___xxx_xx_x_x__x || _lastSearchText != _findField.__xx______x____xx_xx_x__)
			{
				FindNext(forward);
				return;
			}
			// The replacement is made only when the organizer's flag allows it; stepping to the
			// next or previous match happens in either case.
			if (Organizer._xxxxxxx_x_x__xxxx_xxx_)
			{
				Organizer._x____xxxxxx_xx___x_xxxx(_replaceField.__xx______x____xx_xx_x__);
			}
			Organizer.__x_xxx_x_x_x_xx__x___x(forward ? Ixlerio._xx_xx__xx_x_xxx_x___xxx.Forward : Ixlerio._xx_xx__xx_x_xxx_x___xxx.Backward);
		}

		/// <summary>
		/// Ends the organizer's search and clears _lastSearchText, so the next FindNext starts a
		/// fresh search. It also hides the three find widgets, calls the wrapper view, and
		/// refreshes the counts.
		/// </summary>
		private void CloseFind()
		{
			Organizer.__x_xxxxxxx_xx_x_xx___x();
			_lastSearchText = null;
			_findRow.Visible = false;
			_replaceRow.Visible = false;
			_findSeparator.Visible = false;
			WrapperView.__x_x__xxx__x_xxx_x_xx_x();
			OnCountsChanged(null, null);
		}

		/// <summary>
		/// An empty field does nothing. A changed text starts a new search without touching the
		/// undo stack, then the organizer steps in the given direction, and the text is remembered
		/// so the next call only steps.
		/// </summary>
		public void FindNext(bool forward)
		{
			if (_findField.__xx______x____xx_xx_x__.Length != 0)
			{
				if (_lastSearchText != _findField.__xx______x____xx_xx_x__)
				{
					Organizer._x__xxx__xx_xxx_xxxx_x(_findField.__xx______x____xx_xx_x__, pushOntoUndoStack: false, statusBarShouldBeAlreadyThere: false, startEditingScreenIsOpenAlready: false);
				}
				Organizer.__x_xxx_x_x_x_xx__x___x(forward ? Ixlerio._xx_xx__xx_x_xxx_x___xxx.Forward : Ixlerio._xx_xx__xx_x_xxx_x___xxx.Backward);
				_lastSearchText = _findField.__xx______x____xx_xx_x__;
				OnCountsChanged(this, null);
			}
		}

		/// <summary>
		/// Shows the find rows and sets focus through a 10-unit timer. When the field still holds
		/// text from before, it runs the search again at once without stepping, so the match count
		/// is current, and calls a method on the field.
		/// </summary>
		public void ShowFind()
		{
			_findRow.Visible = true;
			_replaceRow.Visible = true;
			_findSeparator.Visible = true;
			_x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(10, delegate
			{
				_findField.SetFocus();
				return false;
			});
			if (_findField.__xx______x____xx_xx_x__.Length > 0)
			{
				Organizer._x__xxx__xx_xxx_xxxx_x(_findField.__xx______x____xx_xx_x__, pushOntoUndoStack: false, statusBarShouldBeAlreadyThere: false, startEditingScreenIsOpenAlready: false);
				_lastSearchText = _findField.__xx______x____xx_xx_x__;
				OnCountsChanged(this, null);
				_findField._x___x__xx______x__x__x_();
			}
		}

		/// <summary>
		/// Reads false until CreateWidgets has built the row.
		/// </summary>
		public bool TableToolsVisible
		{
			get
			{
				return _tableRow != null && _tableRow.Visible;
			}
			set
			{
				// Nothing happens when the row does not exist or the value is unchanged, so the
				// bounds shift is applied once per real change.
				if (_tableRow != null && value != _tableRow.Visible)
				{
					_tableRow.Visible = value;
					_tableSeparator.Visible = value;
					// The row's 30 plus the separator's 1 plus 1 gives 32. SKRect.Offset moves the
					// wrapper view's bounds down 32 when the tools appear and up 32 when they
					// hide.
					int num = (int)(_tableRow.HeightRequest + _tableSeparator.HeightRequest) + 1;
					if (!_tableRow.Visible)
					{
						num *= -1;
					}
					SKRect bounds = WrapperView._x__x_x_xxxx__x___xx___();
					bounds.Offset(0f, num);
					WrapperView._x__x_x_x__x_xxxx__xxx_x(bounds);
					if (value)
					{
						UpdateFormattingState();
					}
				}
			}
		}

		/// <summary>
		/// Walks up the parents to the nearest container of the cached type. If there is none, it
		/// returns the parent's screen width, or 0 without a parent, and nothing is cached, so the
		/// walk repeats next time. Once found, the container and child are cached, a container
		/// event is hooked to request layout, and the width comes from the container's measure of
		/// that child.
		/// </summary>
		private double GetAvailableWidth()
		{
			if (_layoutContainer == null)
			{
				Widget parent = base.Parent;
				Widget child = this;
				while (parent != null && !(parent is _x__x_x_xxx_x_x__xxx_))
				{
					child = parent;
					parent = parent.Parent;
				}
				if (parent == null)
				{
					if (base.Parent == null)
					{
						return 0.0;
					}
					return base.Parent.ScreenBounds.Width;
				}
				_layoutContainer = parent as _x__x_x_xxx_x_x__xxx_;
				_containerChild = child;
				_layoutContainer.___xxxxx____xx_xxxx_xx_x += delegate
				{
					RequestLayout(false);
				};
			}
			return _layoutContainer._xx_xxx_xx__x_xxxxx_x__(_containerChild).Width;
		}

		/// <summary>
		/// Queues the toolbar and starts at most one 50-unit timer. When it fires, each queued
		/// toolbar that is not disposed and whose parent passes the check gets a forced layout; the
		/// others are dropped when the set is cleared.
		/// </summary>
		private static void ScheduleDeferredLayout(NotesToolbar toolbar)
		{
			_pendingLayouts.Add(toolbar);
			if (_layoutScheduled)
			{
				return;
			}
			_layoutScheduled = true;
			_x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(50, delegate
			{
				foreach (NotesToolbar widget in _pendingLayouts)
				{
					if (!widget.IsDisposed && ____x_xxxx_x____xx_x._____xxxxxxx____x____xx_(widget.Parent))
					{
						widget.RequestLayout(true);
					}
				}
				_pendingLayouts.Clear();
				_layoutScheduled = false;
				return false;
			});
		}

		public void RequestLayout(bool force)
		{
			// Every request goes through the throttle under one fixed key, with the force flag as
			// its value.
			_layoutThrottle._xxxx_xx____x_xx_____x(Unscramble("", "9À\u0007Ø"), force);
		}

		private void OnLayoutThrottled(bool force)
		{
			// LayoutRows throws when called off the UI thread, so the throttled callback marshals
			// it there first.
			Application.Invoke(delegate
			{
				LayoutRows(force);
			}, true);
		}

		/// <summary>
		/// Rebuilds the rows in a fixed order: thread check, deferral, lazy creation, width check,
		/// clearing the rows, choosing a group, wrapping it, placing the label, then packing the
		/// fixed rows. It ends with a toggle refresh and a retry when the width is small.
		/// </summary>
		public void LayoutRows(bool force)
		{
			if (Application.InvokeRequired)
			{
				throw new Exception(Unscramble("/\u000B\u0008\u0017\nòÎûõÖÌÞÃ\u009E¨¹\u00A0®Á\u008A\u008AÖ\u009Ed`\u007F\u007FE\u0008IDR)k&1\u0005G\u000B\u0003\u0019íþ±ì÷ÔÈÕß", "ü/ZÜ\u0093ýÍ"));
			}
			// Only the first layout is deferred; once _hasLaidOut is true, layouts go ahead
			// whatever the parent check says.
			if (!_hasLaidOut && !____x_xxxx_x____xx_x._____xxxxxxx____x____xx_(base.Parent))
			{
				ScheduleDeferredLayout(this);
				return;
			}
			if (!_widgetsCreated)
			{
				CreateWidgets();
			}
			double num = GetAvailableWidth();
			// A forced call rebuilds even at an unchanged width; the deferred timer, the
			// narrow-width retry and ToggleShowWordCount rely on that.
			if (_lastWidth == num && !force)
			{
				return;
			}
			// The width is stored before the size check, so a toolbar cleared at a width of 2 or
			// less stays empty until the width changes or a forced layout arrives; _hasLaidOut
			// also stays false in that case.
			_lastWidth = num;
			base.Clear();
			foreach (HBox item3 in _rows)
			{
				item3.Clear();
			}
			_rows.Clear();
			if (num <= 2.0)
			{
				return;
			}
			List<Widget> list;
			// Rich text documents choose among the groups, and other documents always use the last
			// group. With the setting on, the first group whose width is below the available width
			// is taken, checking all but the last. Example with six groups of 900, 600, 400, 300,
			// 200 and x: 650 picks index 1, and 150 falls back to index 4. With the setting off,
			// group 0 is used.
			if (Document._____xxxx__x_x_x_xxx___x == Ixlerio.__x_xxxxx___xxxxxxxx_x__._xxxxx____x__x____x_xxxx.RichText)
			{
				if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__xxx_xxx___xx_x__xxx_x_)
				{
					int num2 = -1;
					int num3 = _layoutWidths.Count - 2;
					for (int i = 0; i <= num3; i++)
					{
						double num4 = _layoutWidths[i];
						if (num > num4)
						{
							num2 = i;
							break;
						}
					}
					if (num2 < 0)
					{
						num2 = num3;
					}
					list = _layouts[num2];
				}
				else
				{
					list = _layouts[0];
				}
			}
			else
			{
				list = _layouts[_layouts.Count - 1];
			}
			// Greedy wrapping: a widget joins the current row when the row's preferred width plus
			// the widget's preferred width fits. For example, a row at 250 and a widget of 60
			// exceed 300, so a new row begins. DetachFromParent first removes the widget from the
			// row of the previous layout.
			int num5 = 0;
			for (int j = 0; j < list.Count; j++)
			{
				Widget widget = list[j];
				DetachFromParent(widget);
				if (j == 0)
				{
					_rows.Add(new HBox
					{
						Margin = 0.0,
						Spacing = 0.0
					});
					_rows[num5].PackStart(widget);
				}
				else if (_rows[num5].Surface.GetPreferredSize(useCacheForExpandingObjects: true).Width + widget.Surface.GetPreferredSize(useCacheForExpandingObjects: true).Width + 0.0 <= num)
				{
					_rows[num5].PackStart(widget);
				}
				else
				{
					num5++;
					_rows.Add(new HBox
					{
						Margin = 0.0,
						Spacing = 0.0
					});
					_rows[num5].PackStart(widget);
				}
			}
			// The label is always detached, but it is packed again only when the word count
			// setting is on: at the end of the last row if it fits, otherwise in a row of its own.
			if (_countLabel != null)
			{
				DetachFromParent(_countLabel);
				if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_xx_x__xx__xx_xx_x_)
				{
					if (_rows[num5].Surface.GetPreferredSize(useCacheForExpandingObjects: true).Width + _countLabel.Surface.GetPreferredSize(useCacheForExpandingObjects: true).Width + 0.0 <= num)
					{
						_rows[num5].PackEnd(_countLabel);
					}
					else
					{
						num5++;
						_rows.Add(new HBox());
						_rows[num5].PackEnd(_countLabel);
					}
				}
			}
			if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows)
			{
				base.PackStart(new VBox
				{
					HeightRequest = 2.0
				});
			}
			for (int k = 0; k < _rows.Count; k++)
			{
				base.PackStart(_rows[k]);
			}
			// The find, replace and table widgets are packed below the rows in a fixed order on
			// every layout, and their own Visible flags decide what shows.
			base.PackStart(_findSeparator);
			base.PackStart(_findRow);
			base.PackStart(_replaceRow);
			base.PackStart(_tableSeparator);
			base.PackStart(_tableRow);
			// Bottom padding of 1 on Windows and 2 elsewhere, followed by a 1-high separator line.
			base.PackStart(new VBox
			{
				HeightRequest = (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows ? 1 : 2)
			});
			base.PackStart(new VBox
			{
				HeightRequest = 1.0,
				BackgroundColor = _x__x_xx__xxx_x_xx___.Separator
			});
			UpdateToggleStates();
			// A width under 50 is logged and a forced layout is retried after 500 units, since the
			// measured width may be a transient value.
			if (num < 50.0)
			{
				Log.Warn(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Unscramble("", "È[æ\u008E%D") + $"{num}" + Unscramble("¯¨ÝóìÑÎÁÍ©©©õ²\u0086\u009DÑ\u0094a~a`h\u0003C_\u0018\nv}t6\u0011G", ""), Array.Empty<object>()), 947);
				_x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(500, delegate
				{
					RequestLayout(true);
					return false;
				});
			}
			_hasLaidOut = true;
		}

		/// <summary>
		/// Flips the static word count setting, syncs the button toggle, and forces a layout so the
		/// label is added or removed.
		/// </summary>
		internal void ToggleShowWordCount()
		{
			__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_xx_x__xx__xx_xx_x_ = !__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_xx_x__xx__xx_xx_x_;
			if (WordCountButton != null)
			{
				WordCountButton.___x______xxxx_xx_xxx_ = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_xx_x__xx__xx_xx_x_;
			}
			RequestLayout(true);
		}

		/// <summary>
		/// Set only while ShowSaveDialog is running; both exits set it back to null.
		/// </summary>
		public static __xxxx_xxxx_x_x__x_xxx SaveDialog
		{
			get;
			private set;
		}

		public static _x__xxxx_xx__x__ OpenDialog
		{
			get;
			private set;
		}

		/// <summary>
		/// Shows the dialog over the main window and compares its result with a localised text. On
		/// a match it stores a value from the dialog under the LASTCWD setting, calls further
		/// methods on the brain, and returns true; otherwise it returns false.
		/// </summary>
		internal static bool ShowSaveDialog()
		{
			SaveDialog = new __xxxx_xxxx_x_x__x_xxx(WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_.___x_x__xx___x_x__x_x._xx___xxx_xx_x____x_x__());
			if (SaveDialog.__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow) == WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "ñH\u0097\n\u0095§éâ§Û"), 0, false))
			{
				WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____ brain = _x__x__x___x_x__xxxx_x.MainWindow._x__xxx___x__x_____xxxx_.__xx_x___x__x__x____xx;
				___x_x__xx_x___x_x__xxx_.___xx_xxx__x______x_x_x();
				List<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xx__xxxxx_x_xxx___> attachments = brain._xxxx__x_xxxxx___x__x_x_().__xxxxx_x_x__x_xxx;
				string value = SaveDialog._x__xxx_xx_xxxxxx__xxx_.___________x____x__x__xx();
				brain.____x____x_xxx_xxxx__xx_(attachments, WelreLio.Core.Model.BrainSettingKey.LASTCWD, value);
				brain.__xx_xxxx_xx___x_x_x_xx.___xx___xx_xx_x_xxxxx_x();
				SaveDialog = null;
				return true;
			}
			SaveDialog = null;
			return false;
		}

		/// <summary>
		/// optionChecked is true only when the dialog was confirmed and its option flag is set. On
		/// confirmation OpenDialog keeps the dialog and its value is returned; on any other result
		/// it is cleared and null is returned.
		/// </summary>
		internal static Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xx_x_____x___x__x_xxx_ ShowOpenDialog(out bool optionChecked)
		{
			optionChecked = false;
			OpenDialog = new _x__xxxx_xx__x__(WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_.___x_x__xx___x_x__x_x._xx___xxx_xx_x____x_x__());
			if (OpenDialog.__x_x_x_xx_x_____xx__x_x(_x__x__x___x_x__xxxx_x.MainWindow) == WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", ""), 0, false))
			{
				if (OpenDialog.___xx_____xx__x__x__x_x)
				{
					optionChecked = true;
				}
				return OpenDialog._xx_xxxx__xx____xx_x____;
			}
			OpenDialog = null;
			return null;
		}

		/// <summary>
		/// Casts the parent to HBox because this class packs the widgets it detaches only into row
		/// HBoxes.
		/// </summary>
		private static void DetachFromParent(Widget widget)
		{
			if (widget.Parent != null)
			{
				((HBox)widget.Parent).Remove(widget);
			}
		}

		/// <summary>
		/// Runs after each layout. It redraws the colour icons with the current defaults and syncs
		/// the word count, spell check and source view toggles from the static settings.
		/// </summary>
		private void UpdateToggleStates()
		{
			if (TextColorButton != null)
			{
				SetColorButtonImage(TextColorButton, _defaultTextColor);
			}
			if (HighlightColorButton != null)
			{
				SetColorButtonImage(HighlightColorButton, _defaultHighlightColor);
			}
			if (WordCountButton != null)
			{
				WordCountButton.___x______xxxx_xx_xxx_ = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_xx_x__xx__xx_xx_x_;
			}
			if (SpellCheckButton != null)
			{
				SpellCheckButton.___x______xxxx_xx_xxx_ = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_xx_____x_x_xxx_xx_x;
			}
			UpdateSourceViewButton();
		}

		internal void UpdateSourceViewButton()
		{
			if (SourceViewButton != null)
			{
				// The toggle shows the inverse of the setting, so it is on when the setting is
				// off.
				SourceViewButton.___x______xxxx_xx_xxx_ = !__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__x_x___xx_x_x_xx__;
			}
		}

		/// <summary>
		/// Draws the icon from a named resource tinted with the colour at size 20, and records the
		/// colour for ShowColorPicker; buttons other than the two colour buttons are ignored.
		/// </summary>
		private void SetColorButtonImage(_x___xxx____xxxx__x_x__x button, ___x__xx_xxxx___x_xx___ color)
		{
			if (button == TextColorButton)
			{
				button.__x_xxxxx_xxx_xx_xxxxx_ = ((Image)new __xxxx___x_xx_x_x___xxxx(Unscramble("h+/\u0013*>\u000F\u0003Z?çúûãñÕ\u0082ú×\u00A0¯ª¥óª\u0084\u0086\u009Cr&AyiAX\u001Cz/+!'\u001A\u000C\u0018\u0014V\u000Fèê", "-z\r\u0087À¿æþ9\u0004ë¹y"), color)).WithSize(ColorIconSize);
				_lastTextColor = color;
				return;
			}
			if (button == HighlightColorButton)
			{
				button.__x_xxxxx_xxx_xx_xxxxx_ = ((Image)new __xxxx___x_xx_x_x___xxxx(Unscramble("", "Õ ³s\u0095¤0_\u000B"), color)).WithSize(ColorIconSize);
				_lastHighlightColor = color;
			}
		}

		/// <summary>
		/// Returns null both for an unknown key and for a widget that is not of the button type.
		/// </summary>
		private _x___xxx____xxxx__x_x__x FindButton(string key)
		{
			if (_widgetsByKey.ContainsKey(key))
			{
				return _widgetsByKey[key] as _x___xxx____xxxx__x_x__x;
			}
			return null;
		}

		/// <summary>
		/// The named button properties below look up fixed command keys on every access and return
		/// null until CreateWidgets has registered the key.
		/// </summary>
		private _x___xxx____xxxx__x_x__x BoldButton => FindButton(Unscramble("QIYQHl\u000B?;:", ""));

		private _x___xxx____xxxx__x_x__x StrikethroughButton => FindButton(Unscramble("yQ1) t\"\u0007\u000B\u0013", ""));

		private _x___xxx____xxxx__x_x__x ClearFormattingButton => FindButton(Unscramble("\u001D5\u0015\r\u001CX/áæýïÅîÀÙÕ\u00AD¯", ""));

		private _x___xxx____xxxx__x_x__x IndentButton => FindButton(Unscramble("", "B¿íðn"));

		private _x___xxx____xxxx__x_x__x CheckListButton => FindButton(Unscramble("ñ©¹±¨Ì¦\u0085\u0083\u009Acc`", "ý»¾G½\u008C\u0097è^%|"));

		private _x___xxx____xxxx__x_x__x BulletListButton => FindButton(Unscramble("", "04Ô³Ç"));

		private _x___xxx____xxxx__x_x__x NumberedListButton => FindButton(Unscramble("µl~tk1vLS^\0;565", "PØîã3ök:"));

		private _x___xxx____xxxx__x_x__x OutdentButton => FindButton(Unscramble("", "ùB+4\u0010"));

		private _x___xxx____xxxx__x_x__x InsertTableButton => FindButton(Unscramble("\u001A4\u0016\u000C\u0003Y7ëÿöèÕüÎÔÑ¡", "Ï\u00AD4¢"));

		private _x___xxx____xxxx__x_x__x InsertImageButton => FindButton(Unscramble("Jdf|S\tg[O&8%\u00112\u0007\n\u0011", "K~Ú_"));

		private _x___xxx____xxxx__x_x__x HorizontalRuleButton => FindButton(Unscramble("°iyqh\u000C`^D[78\u0007\u0015\"", ""));

		private _x___xxx____xxxx__x_x__x ItalicButton => FindButton(Unscramble("", "¡t& ûkêjÉ§RÎ"));

		private _x___xxx____xxxx__x_x__x UnderlineButton => FindButton(Unscramble("<\u0016ôâý»ÉÍÎÔÊÓ¯£±", "\u001AÇÞ±\u0091±5ò"));

		private _x___xxx____xxxx__x_x__x CodeButton => FindButton(Unscramble("\u00160\u0012\u0008\u0007UÑýâþõÀØÛÈ®½¨¾", ""));

		private _x___xxx____xxxx__x_x__x SubscriptButton => FindButton(Unscramble("AyiAX\u001Cj57+'/\0\u0018\u0018\u0008\u000B", "VÍ\u0088b©öç\u00A0hJ\u0092Ë~\u009El"));

		private _x___xxx____xxxx__x_x__x SuperscriptButton => FindButton(Unscramble("»\u0093pna7sRLF_1#!,", "¼ñÜjM\u00A0E\u0007÷&4\u008C"));

		private _x___xxx____xxxx__x_x__x QuoteButton => FindButton(Unscramble("üÖ´¢½û\u0090\u008A\u0099\u0085¶ujlpnP", ""));

		private _x___xxx____xxxx__x_x__x PreformattedButton => FindButton(Unscramble("", ""));

		private _x___xxx____xxxx__x_x__x CalloutButton => FindButton(Unscramble("", "3ç\u009FÓòËf\u0087c"));

		private _x___xxx____xxxx__x_x__x AlignLeftButton => FindButton(Unscramble("ò¬¾´«ñ¬\u0098\u0087\u008FOowl", "\u0097\u00A0e\u001F^%"));

		private _x___xxx____xxxx__x_x__x AlignCenterButton => FindButton(Unscramble("°iyqh\u000CcEDJ\u0006)=.\u0004\u001A", ""));

		private _x___xxx____xxxx__x_x__x AlignRightButton => FindButton(Unscramble("\n$&<\u0013I$\0\u000F÷Øøÿ÷Ò", "\u00800\u009Fóåù"));

		private _x___xxx____xxxx__x_x__x WordCountButton => FindButton(Unscramble("ðª¸¶©Ï¼\u0080\u0091\u009Aii@rN_xYO \u0008=,\u000E\u0013", "ê.\u0004¡ð¾l±"));

		public _x___xxx____xxxx__x_x__x SpellCheckButton => FindButton(Unscramble("", "ïH\u00018\u0014¾"));

		public _x___xxx____xxxx__x_x__x SourceViewButton => FindButton(Unscramble("DbmIH@F\u0012\u0017%6?3\u0003>\u001C\u0014õÄñåõÁÃÄÔ", "²Cy\u009Bå|b\u0093Ì"));

		private _x___xxx____xxxx__x_x__x LinkButton => FindButton(Unscramble("", "ËÆ«%%âð7¥:"));

		private _x___xxx____xxxx__x_x__x TextColorButton => FindButton(Unscramble("¿\u0097tb};_LF^Jy)?1", "¢|»\u0017¹×\\Í¡ò\u0080Zé"));

		private _x___xxx____xxxx__x_x__x HighlightColorButton => FindButton(Unscramble("ñ©¹±¨Ìª\u009F\u009B\u0091tOuxI", "ùÄ$Ü\u0012\u0087Eþ¢"));

		private _x___xxx____xxxx__x_x__x ListStyleButton
		{
			get
			{
				if (_widgetsByKey.ContainsKey(Unscramble("jDF\\3i\u001A:,\u000F\u000F\u0007\u001D\u0013Õùí÷ÇíÂØÎ¡£¤´«\u009D\u009C\u0082¿pxguO", "ÛÇÌ³ª\u0089õ\u00A0ÅöØ")))
				{
					return _widgetsByKey[Unscramble("", "")] as _x___xxx____xxxx__x_x__x;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns null in read-only mode even when the dropdown exists, so style refreshes then
		/// leave it unchanged.
		/// </summary>
		private ___x__xxx_xxxxx_x_xx____ StyleDropdown
		{
			get
			{
				if (_widgetsByKey.ContainsKey(Unscramble("", "Þ\u0006²¾\\%")) && _isEditable)
				{
					return _widgetsByKey[Unscramble("vP2('u6\u0006\0\u001B\u001BóéÿÉÕÑÃÓù¶¤¢½\u008F\u0090\u0080", "")] as ___x__xxx_xxxxx_x_xx____;
				}
				return null;
			}
		}

		/// <summary>
		/// Sets the tooltip and builds the shared menu items on the first call only. Each item
		/// copies its command key, an image field and its style string from the source item. The
		/// widget's open event then calls ShowStyleMenu on the instance reached through a static
		/// chain, which need not be this toolbar.
		/// </summary>
		public static void AttachStyleMenu(Widget widget, List<_x___xx__x___x_x_xxxxx__> items)
		{
			widget.TooltipText = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "&àÁ\u0091M P<¦\u009D§"), 1, false);
			if (_styleMenuItems == null)
			{
				_styleMenuItems = new List<__x___x_xx__xxx_x__xx_x_>();
				foreach (_x___xx__x___x_x_xxxxx__ item in items)
				{
					__x___x_xx__xxx_x__xx_x_ menuItem = new __x___x_xx__xxx_x__xx_x_(_x___x_xx____x_xx___x__._x___xx_xx_x____x_xx_xx_, ___xxxxxx___xxxx___xxx_._____xxxxx___xxx_xxxx__, _x_x_x____x______x_x_.__xx__x_xx____xxx_xx_x, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____xxx_xx____xx_xx___x_.None);
					menuItem._xx__xx__x_x_x__x______x = string.Format(Unscramble("", "Æ(ÜP¯\u0004ýß"), item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x);
					menuItem.__xx_x__xx_x___x_xx_xxxx = true;
					menuItem._x_xx__x_x___xx___x = item._x_x___x___xxx__x_x_;
					menuItem._x_xxx_____x_x_x___xx__ = item._xx_x_x_x__xxxx_x_xx_x;
					menuItem.____xxx___x_x__x___x_ = _x__x_xx__xxx_x_xx___._x_x_xxx__xx_xx_x__x;
					menuItem._____x_xxxx__x___xxx_x = _x__x_xx__xxx_x_xx___.___x_______xx___xx_____x;
					_styleMenuItems.Add(menuItem);
				}
			}
			if (widget is ___x__xxx_xxxxx_x_xx____)
			{
				(widget as ___x__xxx_xxxxx_x_xx____)._x_xx__x_xxx__xxxxx_x += delegate
				{
					WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_.___x_x__xx___x_x__x_x.__x_xxx_x_xxxx__x_.ShowStyleMenu(widget, 0.0);
				};
			}
			else if (widget is _x___xxx____xxxx__x_x__x)
			{
				(widget as _x___xxx____xxxx__x_x__x)._xx__xxxx_xxx_x_xxxx__x += delegate
				{
					WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_.___x_x__xx___x_x__x_x.__x_xxx_x_xxxx__x_.ShowStyleMenu(widget, 0.0);
				};
			}
		}

		/// <summary>
		/// The item list is captured by reference, so each opening builds a fresh menu from the
		/// list's contents at that time, anchored to the widget in its own window.
		/// </summary>
		public static void AttachMenu(Widget widget, List<_x___xx__x___x_x_xxxxx__> items, string tooltip)
		{
			widget.TooltipText = tooltip;
			if (widget is ___x__xxx_xxxxx_x_xx____)
			{
				(widget as ___x__xxx_xxxxx_x_xx____)._x_xx__x_xxx__xxxxx_x += delegate
				{
					Menu menu = _xx_xxxx_x_xxxxxxx___x.__x_x_xxx_x_x__x______x_();
					_xx_xxxx_x_xxxxxxx___x._xxx__x____x__xxxxxx(null, menu, items, widget.ParentWindow as _x__x__x___x_x__xxxx_x, closeOnSelection: true, use_bottom_half_if_necessary: true);
					____x_xxxx_x____xx_x.___xx_x_xxx_x__xx__xx___(menu, widget);
				};
			}
			else if (widget is _x___xxx____xxxx__x_x__x)
			{
				(widget as _x___xxx____xxxx__x_x__x)._xx__xxxx_xxx_x_xxxx__x += delegate
				{
					Menu menu2 = _xx_xxxx_x_xxxxxxx___x.__x_x_xxx_x_x__x______x_();
					_xx_xxxx_x_xxxxxxx___x._xxx__x____x__xxxxxx(null, menu2, items, widget.ParentWindow as _x__x__x___x_x__xxxx_x, closeOnSelection: true, use_bottom_half_if_necessary: true);
					____x_xxxx_x____xx_x.___xx_x_xxx_x__xx__xx___(menu2, widget);
				};
			}
		}

		/// <summary>
		/// Shows a 150-wide popup at the anchor's bounds, moved down by offset. A chosen item's
		/// search name maps to a paragraph style; a name outside the eleven cases throws. The style
		/// is applied through the organizer, the toolbar refreshes, and the popup is disposed.
		/// </summary>
		private void ShowStyleMenu(Widget anchor, double offset = 0.0)
		{
			if (_styleMenuItems == null)
			{
				return;
			}
			Rectangle bounds = _xx_x_xx_x_x_x__x_xxx_x_.___x_x__xx_xx__x_xx_(anchor);
			bounds.Width = 150.0;
			bounds.Top += offset;
			StyleMenuPopup popup = new StyleMenuPopup(this, bounds, _x__x__x___x_x__xxxx_x.MainWindow, false, null, true, false);
			popup._xxx_x__x____x___xxxx += delegate(object sender, __xx___xx_x____xx_ e)
			{
				Ixlerio.__x_xxxx_xx__x style = Ixlerio.__x_xxxx_xx__x.Paragraph;
				switch (e._xx_xxxx_x_x_xxxx_x__x__.___x_x_xx_x__xx_x_xx.NameForSearch)
				{
				case "h1":
					style = Ixlerio.__x_xxxx_xx__x.Heading1;
					break;
				case "h2":
					style = Ixlerio.__x_xxxx_xx__x.Heading2;
					break;
				case "h3":
					style = Ixlerio.__x_xxxx_xx__x.Heading3;
					break;
				case "h4":
					style = Ixlerio.__x_xxxx_xx__x.Heading4;
					break;
				case "h5":
					style = Ixlerio.__x_xxxx_xx__x.Heading5;
					break;
				case "h6":
					style = Ixlerio.__x_xxxx_xx__x.Heading6;
					break;
				case "p":
					style = Ixlerio.__x_xxxx_xx__x.Paragraph;
					break;
				case "bullets":
					style = Ixlerio.__x_xxxx_xx__x.BulletList;
					break;
				case "numbers":
					style = Ixlerio.__x_xxxx_xx__x.NumberedList;
					break;
				case "checkboxes":
					style = Ixlerio.__x_xxxx_xx__x.CheckList;
					break;
				case "pre":
					style = Ixlerio.__x_xxxx_xx__x.Preformatted;
					break;
				default:
					throw new Exception(Unscramble("`R&2!=<\u0012\u0008\u0010[öæà·òÀÚÖÖá»»¯±\u0081Ë", "") + e._xx_xxxx_x_x_xxxx_x__x__.___x_x_xx_x__xx_x_xx.NameForSearch);
				}
				Organizer._xxx_xxx___x_x_xx___xxx(style);
				UpdateFormattingState();
				if (popup != null)
				{
					popup.Dispose();
				}
			};
			// The items are shared by all toolbars, so the checked marks are rewritten from this
			// toolbar's current style each time the menu opens.
			foreach (__x___x_xx__xxx_x__xx_x_ item in _styleMenuItems)
			{
				item.__x_x__xxx___xx_xx_x__ = _currentStyle == item._x_xxx_____x_x_x___xx__;
			}
			popup._____xx_x_x__xxxxxxx__x_(_styleMenuItems);
		}

		/// <summary>
		/// Runs once per toolbar; later lists are ignored. It overwrites any entries CreateWidgets
		/// already added for the same command keys.
		/// </summary>
		public void RegisterStyles(List<_x___xx__x___x_x_xxxxx__> items)
		{
			if (_stylesRegistered)
			{
				return;
			}
			_stylesRegistered = true;
			foreach (_x___xx__x___x_x_xxxxx__ item in items)
			{
				string key = item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x;
				string value = item._xx_x_x_x__xxxx_x_xx_x;
				_styleByCommandKey[key] = value;
			}
		}

		/// <summary>
		/// Each button in the style map is toggled on when its style matches.
		/// </summary>
		private void SetCurrentStyle(string style)
		{
			_currentStyle = style;
			foreach (string key in _styleByCommandKey.Keys)
			{
				_x___xxx____xxxx__x_x__x button = FindButton(key);
				if (button != null)
				{
					string value = _styleByCommandKey[key];
					button.___x______xxxx_xx_xxx_ = value == style;
				}
			}
			if (StyleDropdown != null)
			{
				___x__xxx_xxxxx_x_xx____ obj = StyleDropdown;
				string text = null;
				// The loop does not stop at the first match, so when several keys share a style,
				// the last one enumerated supplies the icon and label.
				foreach (string key2 in _styleByCommandKey.Keys)
				{
					if (_styleByCommandKey[key2] == style)
					{
						text = key2;
					}
				}
				if (text != null)
				{
					Image image = _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(string.Format(Unscramble("ÆñÅåÜÔÕ\u00ADä\u0095½¬\u008D\u0099\u009B\u008B-C|yxC^\u001Au-=5$p\u001E\\\u000ETñæè", "ÛÌÝ\u000C\u000B"), text), useCurrentFilenameAsCacheKey: true);
					obj.Sensitive = true;
					obj._x__xx___xxxxx__xxx_xx = image;
					obj._xx_xxxx_x____x__xxx_xx = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble(".\u001B\u0016ïèþó°", "8®\u0013sLRVÍò") + text, 0, false);
				}
				else
				{
					// When no key matches, one particular style keeps the dropdown enabled with
					// its own icon; any other unmatched style disables it and shows a fallback
					// icon.
					if (style == Unscramble("\u0016÷åäþîÉÉÀÎ¸¤ª¥", "\u0011\u000B±\u00ADj"))
					{
						text = Unscramble("", "þ \u00114\t¨\u0015]ì");
						obj.Sensitive = true;
					}
					else
					{
						text = Unscramble("\u0085½\u00AD\u0085\u0094À»\u0093vfsupF\\T[1+!0", "");
						obj.Sensitive = false;
					}
					Image image2 = _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(string.Format(Unscramble("", ""), text), useCurrentFilenameAsCacheKey: true);
					obj._x__xx___xxxxx__xxx_xx = image2;
					obj._xx_xxxx_x____x__xxx_xx = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "") + text, 0, false);
				}
			}
			if (ListStyleButton != null)
			{
				_x___xxx____xxxx__x_x__x on = ListStyleButton;
				string text3 = null;
				foreach (string key3 in _styleByCommandKey.Keys)
				{
					if (_styleByCommandKey[key3] == style)
					{
						text3 = key3;
					}
				}
				// Without a matching key, the list style icon falls back to one of two fixed
				// names, chosen by comparing the style with a fixed value.
				if (text3 == null)
				{
					text3 = ((!(style == Unscramble("ôÕËÚÜÌ¯¯¢¬¦\u008A\u0088\u0087", ""))) ? Unscramble("\u008E¨º°¯Í¤\u009E\u008AmfbE}QKVJ^6%", "jS§[ö¾\u0011ðl\u0011¥ì8") : Unscramble("Mee}l\u0008`AW6  ;;6\u0018\n\u0016äû", "eåqFÎ?¼ÊØ×Ò`$"));
				}
				Image image3 = _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(string.Format(Unscramble("ÊÍÉñÈ\u00A0¡¡ø\u0099\u0081\u0098\u0099\u008Dnx!_pELWJn\t!!9\u0010D\nH\u0002¨ýúü", ""), text3), useCurrentFilenameAsCacheKey: true);
				on.Sensitive = true;
				on.__x_xxxxx_xxx_xx_xxxxx_ = image3;
			}
		}

		public void ShowHighlightColorPicker()
		{
			ShowColorPicker(HighlightColorButton);
		}

		public void ShowTextColorPicker()
		{
			ShowColorPicker(TextColorButton);
		}

		/// <summary>
		/// Returns early while a picker is still showing. A current colour equal to the default is
		/// passed as null to the picker. Any button other than the two colour buttons throws.
		/// </summary>
		private void ShowColorPicker(_x___xxx____xxxx__x_x__x button)
		{
			if (_colorPicker != null && _colorPicker._x_________x__x__xx__xx_)
			{
				return;
			}
			___x__xx_xxxx___x_xx___? current;
			___x__xx_xxxx___x_xx___ defaultColor;
			if (button == TextColorButton)
			{
				current = _lastTextColor;
				defaultColor = _defaultTextColor;
			}
			else if (button == HighlightColorButton)
			{
				current = _lastHighlightColor;
				defaultColor = _defaultHighlightColor;
			}
			else
			{
				throw new Exception(Unscramble("", "\n²-s½êÀ¦"));
			}
			if (current.HasValue && current.Value == defaultColor)
			{
				current = null;
			}
			_colorPicker = new _x_xx_xx_x__xxxxxxxx_(button, current, defaultColor, true, 0, 0);
			// On a choice the icon is redrawn first. No value clears the colour through the
			// organizer, and a value converts and applies it. On Windows the picker is hidden
			// before it is disposed.
			_colorPicker.__x_xx______x_x_xxx__x__ += delegate
			{
				SetColorButtonImage(button, _colorPicker._xxxx____x_x_x__xxxxxxx_);
				if (button == TextColorButton)
				{
					if (!_colorPicker._xx_x____xx_x_xxxxx_xxxx.HasValue)
					{
						Organizer._x_xx_xx_x_xx_x_xxxx();
					}
					else
					{
						Organizer._x______xx__xx__x__x_x_x(_x_x_x___x__x_xx__xx__x._xx__x_x____xxx__xxxx__x(_colorPicker._xx_x____xx_x_xxxxx_xxxx.Value));
					}
				}
				else if (button == HighlightColorButton)
				{
					if (!_colorPicker._xx_x____xx_x_xxxxx_xxxx.HasValue)
					{
						Organizer._x_x__xxxxxxxxxx___x_x();
					}
					else
					{
						Organizer._x____xxxxxx_x__x_(_x_x_x___x__x_xx__xx__x._xx__x_x____xxx__xxxx__x(_colorPicker._xx_x____xx_x_xxxxx_xxxx.Value));
					}
				}
				else
				{
					throw new Exception(Unscramble("\u0089©¸´°\u008A\u008EÑ\u008Bor|vya_ELP(", ""));
				}
				if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows)
				{
					_colorPicker.Hide();
				}
				_colorPicker.Dispose();
			};
			_colorPicker.Show();
		}

		/// <summary>
		/// A null handler falls back to OnLinkChosen, and the popup is anchored to the link button.
		/// </summary>
		public void ShowLinkPopup(Ixlerio.IIxlerioOrganizer organizer, EventHandler<_xxx_______xx__xxx___xxx> handler)
		{
			if (handler == null)
			{
				handler = OnLinkChosen;
			}
			ShowLinkPopup(organizer, LinkButton, null, handler);
		}

		private void ShowLinkPopup(Ixlerio.IIxlerioOrganizer organizer, object anchor, EventArgs args, EventHandler<_xxx_______xx__xxx___xxx> handler)
		{
			// Ignores the request while a link popup is already showing.
			if (_linkPopup != null && _linkPopup._x_________x__x__xx__xx_)
			{
				return;
			}
			Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ start = organizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__;
			string text;
			// Takes the popup's initial text from one of three sources. The first applies when
			// both endpoints pass the document check: with the range flag set, the text is cut
			// from the start offset to the end offset, relative to the cell offset. Example: cell
			// offset 10, start 13 and end 18 give Substring(3, 5). The second takes the text
			// between the two endpoints and cuts it at the first marker character. The third takes
			// the text from the start position's member.
			if (Document._x___xxx____xx_xx___x__x(organizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, organizer.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_))
			{
				text = Document.___xxxxx____x_____x_x__(organizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, includeMark: true, out var cellOffset, out var cellText);
				if (Organizer.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx)
				{
					int length = Organizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__.__xxxx__xx___x___xx____ - cellOffset;
					int length2 = Organizer.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_.__xxxx__xx___x___xx____ - cellOffset;
					text = text.Substring(length, length2 - length);
				}
			}
			else if (organizer.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx)
			{
				text = organizer._x___xxxxxx_xx_xxx_x_x.__x_x_x__xxxx_x___xx_x_(organizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, organizer.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_, stop_at_search_mark: false).Trim();
				if (text.IndexOf(Unscramble("°", "\u008FXæë3Í")) != -1)
				{
					text = text.Substring(0, text.IndexOf(Unscramble("ö", "í×w¿ÂJpëÓ"))).Trim();
				}
			}
			else
			{
				text = organizer._x___xxxxxx_xx_xxx_x_x.__x___x_x___xx_x_x_x_xxx(start._xxx_x__x_xx_xx_x_x_x_).Trim();
			}
			text = text.Trim();
			_linkPopup = new ___xxxx____xx____xxx_x(anchor as Widget, organizer._x____xxx__x_xx___xxx_x(start), text, Point.Zero);
			_linkPopup._xxx_x_xxx__xx_xxxxx___x += handler;
			_linkPopup.Show();
		}

		/// <summary>
		/// Passes the popup's chosen value to the organizer.
		/// </summary>
		private void OnLinkChosen(object sender, _xxx_______xx__xxx___xxx e)
		{
			Organizer._x____xxx___x_xxx_____x(e.__xxx_xxx_x_x_x__xxxxx_);
		}

		/// <summary>
		/// Reads paragraph and character formats at the organizer's position. It sets the inline
		/// toggles and colour icons, then refreshes the default colours. The defaults change only
		/// after the icons are drawn, so a character without colour shows the previous pass's
		/// default. It also fixes alignment, style and sensitivity, and the table tools state.
		/// </summary>
		private void RefreshButtonStates()
		{
			Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xx_x_x_xx_x_x__xx___xx paragraph;
			Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xxxxxxxx_xx_xxx_x_x_x_ character;
			Organizer._xx_x_x_xxx__xxxxxxxxx_x._xxx____x__x_x_xx_x_xxx(Organizer.____x__xxxxxx__x__x__xx_, out paragraph, out character);
			SetToggled(BoldButton, character.__x_x__xxxxx_x____xx____);
			SetToggled(ItalicButton, character.___xxx_x_x_____xx_x___x);
			SetToggled(UnderlineButton, character.__xx_xx_x__xxxxxxxx_x_);
			SetToggled(StrikethroughButton, character._xx___xxxx____x_xxxxxxx);
			SetToggled(CodeButton, character._xxxx_xx__xx_x_______x);
			SetToggled(SuperscriptButton, character.___x______xx_xx_x_x_xxx);
			SetToggled(SubscriptButton, character.___xx_xx___x______x__xx_);
			if (TextColorButton != null)
			{
				if (character.__x__x_x__x_xxx___x__xx_ != SKColor.Empty)
				{
					SetColorButtonImage(TextColorButton, _x_x_x___x__x_xx__xx__x._x_x____xxx_xx_x_xxx___x(____x_xxxx_x____xx_x.__xxxx__xxx__x_x___x_xxx(character.__x__x_x__x_xxx___x__xx_)));
				}
				else
				{
					SetColorButtonImage(TextColorButton, _defaultTextColor);
				}
			}
			if (HighlightColorButton != null)
			{
				if (character._xx_xx__xxxxxxx__xx__ != SKColor.Empty)
				{
					SetColorButtonImage(HighlightColorButton, _x_x_x___x__x_xx__xx__x._x_x____xxx_xx_x_xxx___x(____x_xxxx_x____xx_x.__xxxx__xxx__x_x___x_xxx(character._xx_xx__xxxxxxx__xx__)));
				}
				else
				{
					SetColorButtonImage(HighlightColorButton, _defaultHighlightColor);
				}
			}
			_defaultTextColor = _x_x_x___x__x_xx__xx__x._x_x____xxx_xx_x_xxx___x(____x_xxxx_x____xx_x.__xxxx__xxx__x_x___x_xxx(Organizer.___x_x_x_x_xx_x__xx_x_._xx_x_x_x_xxx__xx_xxxxxx));
			_defaultHighlightColor = _x_x_x___x__x_xx__xx__x._x_x____xxx_xx_x_xxx___x(____x_xxxx_x____xx_x.__xxxx__xxx__x_x___x_xxx(Organizer.___x_x_x_x_xx_x__xx_x_._x__x___xxx_xx___x__x_x_));
			SetToggled(QuoteButton, paragraph._xx_xx_xx_xxxx__x_xx___x);
			SetToggled(PreformattedButton, paragraph.___xxx____x__x___xx_);
			SetToggled(CalloutButton, paragraph.___xxx_x______x___x__x_);
			Ixlerio._xx_x_xxx___xx____xxxxxx rangeAlignment = default(Ixlerio._xx_x_xxx___xx____xxxxxx);
			// A Default alignment is replaced by a concrete one. When both endpoints pass the
			// document check, the organizer supplies it from the start position. Otherwise the
			// range's style is mapped to an alignment.
			if (paragraph.___x_xxxx___x_xxx___xx__ == Ixlerio._xx_x_xxx___xx____xxxxxx.Default)
			{
				if (Document._x___xxx____xx_xx___x__x(Organizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, Organizer.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_))
				{
					paragraph.___x_xxxx___x_xxx___xx__ = Organizer.__x_xx_____x__x__x_x_x__(Organizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__);
				}
				else
				{
					Ixlerio.__x_xxxx_xx__x style = Document.__x_______xx___x_x__xxx_(Organizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, Organizer.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_, ref rangeAlignment, false);
					paragraph.___x_xxxx___x_xxx___xx__ = Organizer.____xx_xx_x_xx_x_x_xx._x____xxxxx___xx_xxx_xx_(style);
				}
			}
			// The left toggle is also on for Default, since Default is treated as left aligned.
			SetToggled(AlignLeftButton, paragraph.___x_xxxx___x_xxx___xx__ == Ixlerio._xx_x_xxx___xx____xxxxxx.Default || paragraph.___x_xxxx___x_xxx___xx__ == Ixlerio._xx_x_xxx___xx____xxxxxx.Left);
			SetToggled(AlignCenterButton, paragraph.___x_xxxx___x_xxx___xx__ == Ixlerio._xx_x_xxx___xx____xxxxxx.Center);
			SetToggled(AlignRightButton, paragraph.___x_xxxx___x_xxx___xx__ == Ixlerio._xx_x_xxx___xx____xxxxxx.Right);
			string style2 = Ixlerio.__x_x_x_xx__x_xx__xxx._xxx___x_x_xxx___x_xxxx_(paragraph);
			SetCurrentStyle(style2);
			// Block buttons need all eight host flags clear, alignment buttons the first four, and
			// inline buttons those four plus three others; every group also needs _isEditable.
			bool blockEnabled = !_editorHost.___xxx__xx_xx___xx_xxx_ && !_editorHost._xx_xx_x_xxx_xx__x__xx__ && !_editorHost.___xx___x__x__x__x_x_x_ && !_editorHost.__x_xxxxx_________xxx__ && !_editorHost._____xxx_x__xxx____x__x_ && !_editorHost._x____xx_xxx__x_x_____.___x_x_xx__x__xx___xx_x && !_editorHost._x_xx___xx_xxxxx__xxx && !_editorHost.___x___xx___xx__x____x_;
			bool alignEnabled = !_editorHost.___xxx__xx_xx___xx_xxx_ && !_editorHost._xx_xx_x_xxx_xx__x__xx__ && !_editorHost.___xx___x__x__x__x_x_x_ && !_editorHost.__x_xxxxx_________xxx__;
			bool inlineEnabled = !_editorHost.___xxx__xx_xx___xx_xxx_ && !_editorHost._xx_xx_x_xxx_xx__x__xx__ && !_editorHost.___xx___x__x__x__x_x_x_ && !_editorHost.__x_xxxxx_________xxx__ && !_editorHost._____xxx_x__xxx____x__x_ && !_editorHost._x_xx___xx_xxxxx__xxx && !_editorHost.___x___xx___xx__x____x_;
			_x___xxx____xxxx__x_x__x[] blockButtons = new _x___xxx____xxxx__x_x__x[] { BulletListButton, NumberedListButton, CheckListButton, IndentButton, OutdentButton, InsertTableButton, InsertImageButton, HorizontalRuleButton };
			_x___xxx____xxxx__x_x__x[] alignButtons = new _x___xxx____xxxx__x_x__x[] { AlignLeftButton, AlignCenterButton, AlignRightButton };
			_x___xxx____xxxx__x_x__x[] inlineButtons = new _x___xxx____xxxx__x_x__x[] { BoldButton, ItalicButton, UnderlineButton, CodeButton, SubscriptButton, SuperscriptButton, TextColorButton, HighlightColorButton, LinkButton, PreformattedButton, QuoteButton, CalloutButton, StrikethroughButton, ClearFormattingButton };
			foreach (_x___xxx____xxxx__x_x__x button in blockButtons)
			{
				if (button != null)
				{
					button.Sensitive = _isEditable && blockEnabled;
				}
			}
			foreach (_x___xxx____xxxx__x_x__x button2 in alignButtons)
			{
				if (button2 != null)
				{
					button2.Sensitive = _isEditable && alignEnabled;
				}
			}
			foreach (_x___xxx____xxxx__x_x__x button3 in inlineButtons)
			{
				if (button3 != null)
				{
					button3.Sensitive = _isEditable && inlineEnabled;
				}
			}
			if (StyleDropdown != null)
			{
				// The dropdown is only ever disabled here. SetCurrentStyle has already set it
				// earlier in the pass, so any of these four flags overrides that result.
				if (_editorHost.__x_xxxxx_________xxx__ || _editorHost._xx_xx_x_xxx_xx__x__xx__ || _editorHost.___xx___x__x__x__x_x_x_ || _editorHost._____xxx_x__xxx____x__x_)
				{
					StyleDropdown.Sensitive = false;
				}
			}
			if (TableToolsVisible)
			{
				bool insideTable = false;
				// The table tools stay visible only when both endpoints pass the document check,
				// and either the range flag is clear or both endpoints resolve to the same table
				// index. Only the table indexes are compared, so the swapped row and column
				// arguments in the second call do not affect the result.
				if (Document.________x__xx___xxxxx___(Organizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_) && Document.________x__xx___xxxxx___(Organizer.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_))
				{
					if (!Organizer.____x__xxxxxx__x__x__xx_.______x__xx_xx__x____xx)
					{
						insideTable = true;
					}
					else
					{
						int startTable = 0;
						int endTable = 0;
						int row = 0;
						int column = 0;
						Ixlerio._x_xxx__xxx___x_x._x_xxx_xx___xxxxx_____x_._xx_____x___xx__x_x_x_xx(Document, Organizer.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__._xxx_x__x_xx_xx_x_x_x_, ref startTable, ref row, ref column);
						Ixlerio._x_xxx__xxx___x_x._x_xxx_xx___xxxxx_____x_._xx_____x___xx__x_x_x_xx(Document, Organizer.____x__xxxxxx__x__x__xx_._x__x__x_x__x_x__x__xxx_._xxx_x__x_xx_xx_x_x_x_, ref endTable, ref column, ref row);
						if (startTable == endTable)
						{
							insideTable = true;
						}
					}
				}
				if (!insideTable)
				{
					TableToolsVisible = false;
				}
				// The five table buttons are refreshed only while the row is still shown after the
				// check above.
				if (TableToolsVisible)
				{
					_tableAddRowButton._x__xxx__xxx__x___x___();
					_tableAddColumnButton._x__xxx__xxx__x___x___();
					_tableDeleteRowButton._x__xxx__xxx__x___x___();
					_tableDeleteColumnButton._x__xxx__xxx__x___x___();
					_tableDeleteButton._x__xxx__xxx__x___x___();
				}
			}
		}

		private class StyleMenuPopup : _x_x____x_x_xx_x_x__xx
		{
			/// <summary>
			/// Forwards the anchor, bounds and owner with two fixed nulls and a final false, then
			/// sets four colour members from two palette values.
			/// </summary>
			public StyleMenuPopup(Widget anchor, Rectangle bounds, WindowFrame owner, bool showSplitter = false, string title = null, bool useFocusBoost = true, bool useMoveAccumulator = true)
				: base(anchor, bounds, owner, null, null, showSplitter, title, useFocusBoost, useMoveAccumulator, false)
			{
				__x_xxx__xx__xx_xx___x__ = _x__x_xx__xxx_x_xx___._x_x_xxx__xx_xx_x__x;
				_xx__xxxxx__xx_x______xx = _x__x_xx__xxx_x_xx___.___x_______xx___xx_____x;
				_x__x____xxx_xx_xx_x_x_ = _x__x_xx__xxx_x_xx___._x_x_xxx__xx_xx_x__x;
				_xxx_____xxx_xxx__xx___x = _x__x_xx__xxx_x_xx___.___x_______xx___xx_____x;
			}
		}
	}
}
