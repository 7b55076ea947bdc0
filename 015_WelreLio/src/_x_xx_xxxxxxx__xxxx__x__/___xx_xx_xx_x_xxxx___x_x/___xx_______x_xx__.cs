/*
 * Runs text searches against the Brain data as the user types and shows the hits in a popup
 * results window. The protected overrides do the work: the text hook trims the query or handles a
 * pasted Guid, and the search override resets per-search counters before taking a quick path or
 * calling RunSearchAsync. RunSearchAsync streams result batches on a worker thread, turns each
 * batch into filtered items, records their ids and hands them to the UI thread with InvokeAsync
 * for ShowResults or AppendResults. OnResultChosen and CommitSelection turn picks into selection
 * state, the shared text and a raised event. Counters, id lists, the name cache and
 * _lastRefreshStage carry state between these steps, and a static list tracks open result windows
 * across instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xwt;
using BrainData = WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx_xx___x_xxxx;
using ViewKind = WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xxx_xxxx_____xxx___;
using SelectionKey = WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__._x_x__xxxxxx___x_x___x;
using SelectionKeyKind = WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__._x_xxxx_____xx_xxx__x_x;
using EntityKind = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x;
using EntityType = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xxx_x___xx__xx_xxx_x__;
using ISearchableEntity = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.ISearchableEntity;
using ThoughtEntity = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__;
using LinkEntity = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_x_x__xxxx_x_x___x__x;
using CalendarEntity = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xx_x__x___xx____x_;
using MatchRank = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____x_xx__x__xxxxxx___x;
using SearchScope = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.____xxx__xx_x____xxxx_xx;
using SearchDepth = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___xxxxx____x_xxx__x_x;
using RawSearchResult = WelreLio._xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x;
using SearchResult = WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___._xx____x__x___x___xx_x_;
using Strings = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____;
using Notification = WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx;
using NotificationKind = WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_;
using NotificationLevel = WelreLio._xx__xx___xxxx_x___x____.___x__xxx__xx___x_x_x;
using BrainAccessException = WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx__x_x_x____xx;
using PlatformInfo = WelreLio._xx__xx___xxxx_x___x____.__x_x_xx__x__xx__xxxx_x_;
using LogMessage = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x;
using SearchSettings = WelreLio._x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_;
using OwnerMovedEventArgs = Ixlerio._x_xx___x_xxx_x_x___xxx_.EditorResizeEventArgs;
using TextUpdateKind = Ixlerio.CaretNavigation;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__.___xx_xx_xx_x_xxxx___x_x
{
	public sealed class ___xx_______x_xx__ : __x__xx____x___xxxxxxxx_
	{
		/// <summary>
		/// Search mode. The first value makes RunSearchAsync use SearchDepth.Full and drops the
		/// item whose id equals _xx___xxxxx_xx___x_xxx_x. The second adds group headers, content
		/// matches and the related-search phase, commits on a single pick, and is passed as a flag
		/// to the results window.
		/// </summary>
		public enum __xx_xxxx____xxx_x_x____
		{
			_xxxx_x__x_xx_x___xxx_x,
			_xx___xxxx_xx__x_x_x__x
		}

		/// <summary>
		/// Only Searching and Complete change what UpdateStatus writes; the other stages just mark
		/// which callback reported. RefreshSelection takes its own integer stage, not this enum.
		/// </summary>
		private enum SearchStage
		{
			ThoughtsFound,
			ContentFound,
			RelatedThoughtsFound,
			RelatedContentFound,
			Complete,
			Searching
		}

		/// <summary>
		/// Passed as the result cap to both Brain search calls in RunSearchAsync.
		/// </summary>
		private const int ResultLimit = 1000;

		private readonly _xx__xxxx__x_x____xxxxx _host;

		/// <summary>
		/// Number of result items shown for the current search. It is added to before group headers
		/// are inserted, so headers are not counted.
		/// </summary>
		private int _resultCount;

		/// <summary>
		/// Passed as the last argument to the Brain call that builds _allowedIds when the
		/// neighborhood filter is on.
		/// </summary>
		private int _neighborhoodDepth = 3;

		private int _thoughtGroupCount;

		private int _webGroupCount;

		/// <summary>
		/// Lowest RefreshSelection stage applied in this search, with int.MaxValue meaning none
		/// yet. RefreshSelection acts only for a smaller stage. After stage 2 has run, stage 1 can
		/// still act, but stages 3 and 4 cannot.
		/// </summary>
		private int _lastRefreshStage = int.MaxValue;

		/// <summary>
		/// Each RunSearchAsync call adds one token source under a fresh Guid and passes the token
		/// source to both Brain searches.
		/// </summary>
		private readonly Dictionary<Guid, CancellationTokenSource> _cancellationSources = new Dictionary<Guid, CancellationTokenSource>();

		/// <summary>
		/// Ids a result must have to be shown. It is rebuilt at the start of each full search, and
		/// null means no filtering.
		/// </summary>
		private HashSet<Guid> _allowedIds;

		private _xxx_x_xxxxxx__xx_____x_ _resultsWindow;

		private bool _searchNeighborhood;

		private bool _searchVisible;

		private HBox _footerBox;

		private _x__xxxx_x____xx_____x _optionsButton;

		private Label _statusLabel;

		private CheckBox _neighborhoodCheckBox;

		private CheckBox _visibleCheckBox;

		private __xx__xx__xx_x_x_xxx_xx _busyWindow;

		private bool _popupOption;

		private bool _autoSelectFirst;

		private bool _showStatus;

		private bool _showFilters;

		private bool _showOptions;

		private bool _showSearchingItem;

		private bool _showExternalSearch;

		/// <summary>
		/// Name cache for thought results. RecordResultIds writes it, the name lookup method reads
		/// it, and CloseResultsWindow clears it.
		/// </summary>
		private Dictionary<Guid, string> _thoughtNames = new Dictionary<Guid, string>();

		private bool _useQuickSearch;

		private bool _popupSecondaryOption;

		/// <summary>
		/// Ids of thought items that passed ApplyFilter in the current search. Ids are appended per
		/// batch without checking for repeats.
		/// </summary>
		private List<Guid> _thoughtResultIds = new List<Guid>();

		private List<Guid> _linkResultIds = new List<Guid>();

		/// <summary>
		/// Raw selection keys. The public list property filters this list before returning it.
		/// </summary>
		private List<SelectionKey> _selectedKeys = new List<SelectionKey>();

		/// <summary>
		/// Extra height added by GetPopupBounds; the property setter also shifts an open window by
		/// the change.
		/// </summary>
		private double _heightOffset;

		private SearchResult _selectedSearchResult;

		private _xx_x____xx_xx_x__x_xx_x._x_xxxxx_xx___x_xx_x__xx _selectedWebResult;

		private ISearchableEntity _selectedEntity;

		/// <summary>
		/// Shared by every instance. Windows are added when ShowResults creates them and removed in
		/// OnResultsWindowDisposed.
		/// </summary>
		private static List<_xxx_x_xxxxxx__xx_____x_> _openResultsWindows = new List<_xxx_x_xxxxxx__xx_____x_>();

		public EventHandler __xx_xxxxx_x___x__x__x_;

		private BrainData Brain => _host._______xxxxx_x_xxxx_;

		/// <summary>
		/// The most recently added open results window across all instances, or null when none is
		/// open.
		/// </summary>
		public static _xxx_x_xxxxxx__xx_____x_ ___x__x___xxx__x__xx_xx_
		{
			get
			{
				if (_openResultsWindows.Count > 0)
				{
					return _openResultsWindows.Last();
				}
				return null;
			}
		}

		public bool _xx_x_x_____xx_xx__xx_x_ => _searchNeighborhood;

		public __xx_xxxx____xxx_x_x____ _xxx_xxx___xxxxxx_x_____ { get; private set; }

		public ViewKind ____xxxx__x_x_xx_xx__ { get; set; }

		public bool _x_xx____xxx_x__x___xxx { get; set; }

		/// <summary>
		/// The setter passes only the change to an open window. For example, going from 10 to 25
		/// passes 15. With no window the new value is stored and used by the next GetPopupBounds.
		/// </summary>
		public double _xx__x__xx_xxxx_x_x_x_x_
		{
			get
			{
				return _heightOffset;
			}
			set
			{
				var previous = _heightOffset;
				_heightOffset = value;
				_resultsWindow?._x___x_xx_x_xxxx_x___xxx(_heightOffset - previous);
			}
		}

		public double _xx___x__xx_xxxxx___ { get; set; }

		/// <summary>
		/// Multi-select is on exactly when the nullable Guid property below has a value.
		/// </summary>
		private bool IsMultiSelect => _xx___xxxxx_xx___x_xxx_x != null;

		public Guid? _xx___xxxxx_xx___x_xxx_x { get; set; }

		/// <summary>
		/// In single-select mode, a key is returned only if its id appears in this search's thought
		/// or link result ids; the key kind is not compared. In multi-select mode, keys are matched
		/// by name against the text and the leftover text is discarded.
		/// </summary>
		public List<SelectionKey> _x__x_xx__x_x_xxx_xxx__
		{
			get
			{
				if (!IsMultiSelect)
				{
					return _selectedKeys
					.Where(key => _thoughtResultIds.Contains(key.____xxxx___x_x_x_x__x_) || _linkResultIds.Contains(key.____xxxx___x_x_x_x__x_))
						.ToList();
				}
				return __xx___xx_______xxxx__(out _);
			}
			set => _selectedKeys = value;
		}

		/// <summary>
		/// Finds which selected thought keys still have their names in the text. The text property
		/// is wrapped between two decoded constants. For each thought key with a known name, an
		/// occurrence counts only if the nearest non-space character on both sides is ';'. Example:
		/// in "…; Foo ;…" the name Foo is accepted. Searching "Fo" inside "Foo" fails because 'o'
		/// follows it, so the search resumes one character later. An accepted name is cut out of
		/// the text, and the rest comes back in remainingText.
		/// </summary>
		public List<SelectionKey> __xx___xx_______xxxx__(out string remainingText)
		{
			var selected = new List<SelectionKey>();
			var text = Decode("Ç", "\u0083Wö+\u001BA") + _xxxx_x_xxxxxxx__x_xx__x + Decode("\u0003", "Ï$Póz\u001Ap}Æ\u0093M");
			foreach (var key in _selectedKeys)
			{
				if (key.___xx____x____xxxxx__xx == EntityKind.____x_xxx________x)
				{
					// A key whose name cannot be resolved is left out of the result.
					var name = __xxx_x___x__x___x(key.____xxxx___x_x_x_x__x_);
					if (name != null)
					{
						var start = 0;
						while (start < text.Length)
						{
							var index = text.IndexOf(name, start);
							if (index == -1)
							{
								break;
							}
							int pos;
							var precededBySeparator = false;
							// Walks left past spaces. Any character other than a space or ';' ends
							// the walk with no separator found.
							for (pos = index - 1; pos >= 0; pos--)
							{
								if (text[pos] == ';')
								{
									precededBySeparator = true;
									break;
								}
								if (text[pos] != ' ')
								{
									break;
								}
							}
							if (!precededBySeparator)
							{
								// Moving ahead by one character, not by the name length, still
								// finds occurrences that overlap the rejected one.
								start = index + 1;
								continue;
							}
							var followedBySeparator = false;
							for (pos = index + name.Length; pos < text.Length; pos++)
							{
								if (text[pos] == ';')
								{
									followedBySeparator = true;
									break;
								}
								if (text[pos] != ' ')
								{
									break;
								}
							}
							if (!followedBySeparator)
							{
								start = index + 1;
								continue;
							}
							selected.Add(key);
							// Removing the matched occurrence means a second key with the same
							// name needs its own occurrence in the text.
							text = text.Substring(0, index) + text.Substring(index + name.Length);
							// At most one occurrence is consumed per key.
							break;
						}
					}
				}
			}
			remainingText = text;
			return selected;
		}

		public SearchResult __x__x_____x_xx_xxx__
		{
			get
			{
				return _selectedSearchResult;
			}
		}

		public _xx_x____xx_xx_x__x_xx_x._x_xxxxx_xx___x_xx_x__xx _x_xx_x_xx_x__xx_xxx_
		{
			get
			{
				return _selectedWebResult;
			}
		}

		public ISearchableEntity _x_xx_____xxxxxxxxxx_x_
		{
			get
			{
				return _selectedEntity;
			}
		}

		/// <summary>
		/// Returns a thought's name, first from _thoughtNames and then from the Brain lookup for
		/// the id, and null when neither has it. The Brain result is used only if the check
		/// _x_x_xxxxx______xxxx____ on the lookup passes. Each step is logged. A name found through
		/// Brain is not added to the cache; only RecordResultIds fills it.
		/// </summary>
		public string __xxx_x___x__x___x(Guid thoughtId)
		{
			if (_thoughtNames.ContainsKey(thoughtId))
			{
				return _thoughtNames[thoughtId];
			}
			__x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_
			._xxxx_xx_x_x__x_x(LogMessage
			._x__x__x____x_xx_xx__x__(Decode("", "!°zÕ\u001BùZË%´99HÈV")
			+ $"{thoughtId}" + Decode("", "idM9v\u0002ôºô6")));
			if (Brain._x_x_xxx_xxxx__xxxxxx__(thoughtId)._x_x_xxxxx______xxxx____())
			{
				var thought = Brain._x_x_xxx_xxxx__xxxxxx__(thoughtId).Thought;
				__x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_
				._xxxx_xx_x_x__x_x(LogMessage
				._x__x__x____x_xx_xx__x__(Decode("", ">?äß\u0092\u00131\"â")
				+ $"{thoughtId}"
				+ Decode("\u0015N&9$4+\u0003\tT\u0012ì©", "")
				+ thought.NameForSearch));
				return thought.NameForSearch;
			}
			__x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_.
			_xxxx_xx_x_x__x_x(LogMessage.
			_x__x__x____x_xx_xx__x__(Decode("7\u0013óíìâ½ÈÄÝÒµ·î³³\u0091Ê", "")
			+ $"{thoughtId}"
			+ Decode("¶ûÅÂÞÜ¤é", "Æø7\u009FCuÅ")));
			return null;
		}

		/// <summary>
		/// Clears every form of selection, including the keys. CommitSelection calls this after its
		/// event, and AddSelected calls it in single-select mode.
		/// </summary>
		public void __xxx___xx__x_xx_xxx__()
		{
			_selectedSearchResult = null;
			_selectedWebResult = null;
			_selectedEntity = null;
			_selectedKeys.Clear();
		}

		/// <summary>
		/// In single-select mode the earlier selection is wiped first, so at most one key is kept.
		/// A key is skipped if one with the same id is already present, whatever its kind.
		/// </summary>
		private void AddSelected(SelectionKey key)
		{
			if (!IsMultiSelect)
			{
				__xxx___xx__x_xx_xxx__();
			}
			if (!_selectedKeys.Any(existing => existing.____xxxx___x_x_x_x__x_ == key.____xxxx___x_x_x_x__x_))
			{
				_selectedKeys.Add(key);
			}
		}

		public CalendarEntity _xx__xx__x__xxxx_xxx__x { get; set; }

		/// <summary>
		/// Turns an encoded literal into text. Seed is the character sum of the first four key
		/// characters, wrapped to 16 bits by the char cast. Each character is XORed with (seed +
		/// 7·i) % 255, because % binds tighter than ^. For example, a key summing to 300 gives
		/// masks 45 and 52 for positions 0 and 1. Applying the function twice restores the input. A
		/// key shorter than four characters throws IndexOutOfRangeException.
		/// </summary>
		private static string Decode(string value, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = value.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public override bool ____xx__x___xx__xx___ => _resultsWindow != null && _resultsWindow.Visible;

		/// <summary>
		/// Stores the feature flags, then wires key handling, modifier-key relabelling of the
		/// header item and popup tracking of owner resizes.
		/// </summary>
		public ___xx_______x_xx__(_xx__xxxx__x_x____xxxxx host, ___xx_______x_xx__.__xx_xxxx____xxx_x_x____ mode, bool autoSelectFirst,
			bool popupOption, bool showStatus, bool showFilters, bool showOptions, bool showSearchingItem, bool showExternalSearch, bool useQuickSearch, bool popupSecondaryOption)
		{
			_host = host;
			_xxx_xxx___xxxxxx_x_____ = mode;
			_autoSelectFirst = autoSelectFirst;
			_popupOption = popupOption;
			_showStatus = showStatus;
			_showFilters = showFilters;
			_showOptions = showOptions;
			_showSearchingItem = showSearchingItem;
			_showExternalSearch = showExternalSearch;
			_useQuickSearch = useQuickSearch;
			_popupSecondaryOption = popupSecondaryOption;
			KeyPressed += (sender, e) =>
			{
				// Page keys go to the results window only when one exists. Return and NumPadEnter
				// commit the selection even with no window.
				if (e.Key == Key.PageDown
				&& _resultsWindow is not null)
				{
					_resultsWindow._x_x____xxxxx_xx_x__xx();
					e.Handled = true;
					return;
				}
				if (e.Key == Key.PageUp
				&& _resultsWindow is not null)
				{
					_resultsWindow.____xx____x_xx____xxxxx();
					e.Handled = true;
					return;
				}
				if (e.Key == Key.Return
				|| e.Key == Key.NumPadEnter)
				{
					CommitSelection();
					e.Handled = true;
				}
				return;
			};
			_xx_x_xx__x_xx_x__x_x
			.ModifierKeysChanged += (sender, e) =>
			{
				// Runs only when the window's first item is the header type _x__x___xxx_xx__x_x_x.
				// It relabels that item with the current search scope. The captured constructor
				// argument is used, which holds the same value as _showSearchingItem.
				if (showSearchingItem
				&& _resultsWindow is not null
				&& _resultsWindow.____x____xxx__xxxxx_x_(0) is _x__x___xxx_xx__x_x_x)
				{
					var header =
						_resultsWindow
					.____x____xxx__xxxxx_x_(0)
					as _x__x___xxx_xx__x_x_x;
					var scope =
						_xxx_xxxx_xxxxx_x__x___
						.___x__x____xxxxx_x__
						.__x___xxx___x__xx____();
					switch (scope)
					{
						case SearchScope.Thoughts:
							header._____x_x__xxxx_x__x___xx =
								Strings
							.GetText(Decode("\u00A0\u009Fc{s\u007FL@_FV5f\u000C$8\u0005\u001F\u00176ò÷æôò", "\"ç\u0007â\u009B¤<Q"), 0, false);
							return;
						case SearchScope.Notes:
							header._____x_x__xxxx_x__x___xx =
								Strings
							.GetText(Decode("öÉÒÈ¢\u00A0\u009D³®\u0091\u0087\u0086×BzjwiA{SK%):", "\u009Dp¥ñQ;Y\t"), 0, false);
							return;
						case SearchScope.Attachments:
							header._____x_x__xxxx_x__x___xx =
								Strings
							.GetText(Decode("b]^4.<\t\u0007\u001A\u0005\u001B\n«ÏáÿÀÜÊüÈ©»", "4Té¾Yê¨\u008A"), 0, false);
							return;
						case SearchScope.All:
							header._____x_x__xxxx_x__x___xx =
								Strings
							.GetText(PlatformInfo._x__xx_xxx___x__x____x
								? Decode("Popj|N\u007FQH7%$y\u001D\u0017\t\u0012\u000EäËçÿñÀüÛ×¤¨¹¦", "")
								: Decode("\u0013\"/'?\u000B8\u0014\u000B\nêùºØÐÌÑÃÛ\u0086¤º¶\u0085¥\u008E\u0095²V", "LUÀÝ\u00ADèH\u0087º£\u001A]V"), 0, false);
							return;
						// A scope value outside the four handled cases throws, with the value in
						// the message.
						default:
							throw new Exception(Decode("", "9#}uI£³17") + $"{scope}");
					}
				}
				return;
			};
			___xxxx_x_x__x_x__xx____ += OnOwnerMoved;
		}

		/// <summary>
		/// While the window is visible, it moves by the difference between the event height and the
		/// control's own height.
		/// </summary>
		private void OnOwnerMoved(object sender, OwnerMovedEventArgs e)
		{
			if (_resultsWindow is not null && _resultsWindow.Visible)
			{
				_resultsWindow._x___x_xx_x_xxxx_x___xxx(
					e.Height -
					ScreenBounds.Height);
			}
		}

		/// <summary>
		/// When the chosen item is the header type, it becomes _x_xxx_x___x_x_________x and the
		/// selection is cleared before the event. Otherwise that property is set to null and
		/// handlers can still read the selection while the event runs. Either way, the selection is
		/// cleared after the event.
		/// </summary>
		private void CommitSelection()
		{
			if (__x_x_xx_xxx_x__xx_x_xxx is _x__x___xxx_xx__x_x_x)
			{
				_x_xxx_x___x_x_________x =
					__x_x_xx_xxx_x__xx_x_xxx;
			}
			else
			{
				_x_xxx_x___x_x_________x = null;
			}
			if (_x_xxx_x___x_x_________x is not null)
			{
				__xxx___xx__x_xx_xxx__();
			}
			__xx_xxxxx_x___x__x__x_?.Invoke(this, EventArgs.Empty);
			__xxx___xx__x_xx_xxx__();
		}

		/// <summary>
		/// Prepares the text before a search. In multi-select mode only the part after the last ';'
		/// is searched, so "Foo;Bar" searches "Bar" and "Foo; Bar" searches " Bar". An empty query
		/// returns null; in single-select mode it also closes both windows. A query that parses as
		/// a Guid is tried as a thought key, then as a link key.
		/// </summary>
		protected override string ___x__x__x_x_xxx_x_x__x(string text)
		{
			if (IsMultiSelect)
			{
				var separatorIndex =
				text.LastIndexOf(';');
				if (separatorIndex != -1)
				{
					text =
					text.Substring(separatorIndex + 1);
				}
			}
			if ("".Equals(text))
			{
				if (!IsMultiSelect)
				{
					CloseResultsWindow();
					CloseBusyWindow();
				}
				return null;
			}
			if (Guid.TryParse(text, out var id))
			{
				SelectionKey match =
					null;
				var thoughtKey =
					new SelectionKey(id,
						EntityKind.____x_xxx________x,
						SelectionKeyKind.Unspecified);
				var linkKey =
					new SelectionKey(id,
						EntityKind.___xx_xxxxxx,
						SelectionKeyKind.Unspecified);
				// The thought key is tried first, so an id that exists as both kinds resolves to
				// the thought.
				if (_host._______xxxxx_x_xxxx_
					._x__xx_xxxxxxxx__xxxx__(
						thoughtKey))
				{
					match =
						thoughtKey;
				}
				else
				if (_host._______xxxxx_x_xxxx_
					._x__xx_xxxxxxxx__xxxx__(
						linkKey))
				{
					match =
						linkKey;
				}
				if (match is not null)
				{
					// A BrainAccessException from the call below is caught and shown as a
					// different toast. Either way, _______xx_xxxxx______x runs and null is
					// returned, so no text search happens for this id.
					try
					{
						_host._______xxxxx_x_xxxx_
							._x___xx_xx_x____xx__x_x_(
								match
							);
						_x__x_x__x_xxxx________x.__x___xx__xx_________x_.____xxx__x_x____x_x_xxxx(
							Notification._x__x_xxx_x_x_x_x__xxx_(
								Strings.GetText(Decode("G~C[S_l ?&6\u0015F.\u0015\tíýóíÅÃìÌõ§", "!]\u0085\u0010¥KÔ"), 0, false),
								_host._______xxxxx_x_xxxx_.__x__xx_xx_x__xx_x_x__xx,
								NotificationKind.Toast,
								NotificationLevel.Normal));
					}
					catch (BrainAccessException)
					{
						_x__x_x__x_xxxx________x.__x___xx__xx_________x_.____xxx__x_x____x_x_xxxx(
							Notification._x__x_xxx_x_x_x_x__xxx_(
								Strings.GetText(Decode("KzG_WS\u0010,#\"2\u0011B#\u0008èþîâøðÃÝÌ§¯º¦\u0094\u008A\u008E\u0095\u009Dn", "H\u0001D\u008A"), 0, false),
								_host._______xxxxx_x_xxxx_.__x__xx_xx_x__xx_x_x__xx,
								NotificationKind.Toast,
								NotificationLevel.Normal));
					}
					_______xx_xxxxx______x();
					return null;
				}
				else
				{
					// An unknown Guid only shows a toast and falls through, so the Guid text is
					// searched as ordinary text.
					_x__x_x__x_xxxx________x.__x___xx__xx_________x_.____xxx__x_x____x_x_xxxx(
						Notification._x__x_xxx_x_x_x_x__xxx_(
							Strings.GetText(Decode("", ""), 0, false),
							_host._______xxxxx_x_xxxx_.__x__xx_xx_x__xx_x_x__xx,
							NotificationKind.Toast,
							NotificationLevel.Normal));
				}
			}
			return text;
		}

		protected override void _x__xxxxxxx__xxx_xx_x()
		{
			CloseResultsWindow();
			CloseBusyWindow();
		}

		/// <summary>
		/// Resets the per-search counters and id lists and disposes the window.
		/// OnResultsWindowDisposed then removes it from the static list.
		/// </summary>
		protected override void _xxxxxx_xxx_x_xxx_x_x_()
		{
			_resultCount = 0;
			_thoughtGroupCount = 0;
			_webGroupCount = 0;
			_thoughtResultIds.Clear();
			_linkResultIds.Clear();
			_resultsWindow?.Dispose();
		}

		/// <summary>
		/// Entry point for one search request. Outer errors go to _x_x_xxx_x___x___xxx_x instead of
		/// propagating.
		/// </summary>
		protected override async Task __xxxx__x____xxxx__xxxx_(_x__xx_x__x__xx__xxx_xx request)
		{
			List<_x___xx____xxx____x__x__> quickThoughtItems;
			List<_x___xx____xxx____x__x__> quickWebItems;
			try
			{
				_resultCount = 0;
				_thoughtGroupCount = 0;
				_webGroupCount = 0;
				_thoughtResultIds.Clear();
				_linkResultIds.Clear();
				_lastRefreshStage = int.MaxValue;
				// Started without awaiting, so its 250 ms delay runs alongside the search and it
				// checks the request afterwards.
				ShowBusyIndicatorAsync(request);
				var items = new List<_x___xx____xxx____x__x__>();
				var thoughtItems = new List<_x___xx____xxx____x__x__>();
				var webItems = new List<_x___xx____xxx____x__x__>();
				// The quick path runs two lookups on a worker thread and shows the results grouped
				// under two headers in one step.
				if (_useQuickSearch && request.__x_x_x_x_x_x___x___x_x)
				{
					quickThoughtItems = new List<_x___xx____xxx____x__x__>();
					quickWebItems = new List<_x___xx____xxx____x__x__>();
					await Task.Run(() =>
					{
						try
						{
							var results =
							__x___xxxxxxxxx___xxx_xx
							.__xxxxx___x__x____xx__x(
								request._xx_xx_xx_x___x_x__x_xxx);

							var webResults =
							_xx_x____xx_xx_x__x_xx_x.____x_xx_xx__x____x_xx_(
								request._xx_xx_xx_x___x_x__x_xxx);

							try
							{
								var resultItems =
									__xxxx_x__x_____x_xxx(results, true);
								var webResultItems =
									__x______xxx__x_(webResults, true);
								quickThoughtItems.AddRange(resultItems);
								quickWebItems.AddRange(webResultItems);
							}
							catch (Exception ex)
							{
								__x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_
									.__xx_xxx_x_xxxxx__xxxx(
										LogMessage._x__x__x____x_xx_xx__x__(
											Decode("ÂööùÓÞØ×Ñæ¾±º\u0090\u008A\u0098\u009E\u0090a-wtODQYZ6l24\u0005H\u001F\u0004\u0018âîàüÎÄËÆ\u0086ãíªè¢Á", "øa\u00A0\u008C¶"),
											ex));
							}
							return;
						}
						catch (Exception ex)
						{
							var logger = __x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_;
							var message = Decode("", "");
							logger.__xx_xxx_x_xxxxx__xxxx(
								LogMessage._x__x__x____x_xx_xx__x__(message + ex?.ToString()));
						}
					});

					thoughtItems = quickThoughtItems;
					webItems = quickWebItems;
					// Counts come from the item lists; the headers created below are not counted.
					_thoughtGroupCount = thoughtItems.Count;
					_webGroupCount = webItems.Count;
					_resultCount = _thoughtGroupCount + _webGroupCount;
					var thoughtHeader = new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._x_xxxx____xx_xx_x_x,
						__xxxx_xx___x________x_.__xxx_x_______xxx__xxx__,
						__x__x_xxxx__x__xxxx__x_._x___xx_xxxx_x_x_____x_x,
						MatchRank.None);
					var webHeader = new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._x_xxxx____xx_xx_x_x,
						__xxxx_xx___x________x_.__xxx_x_______xxx__xxx__,
						__x__x_xxxx__x__xxxx__x_._x___xx_xxxx_x_x_____x_x,
						MatchRank.None);
					// A count of exactly 1 picks one text. Any other count, including 0, formats
					// the count into a second text.
					if (_thoughtGroupCount == 1)
					{
						thoughtHeader._x_xx_x_xxxxx___x_____x_ =
							Strings
							.GetText(Decode("", "nM©\u0087ÙJBï\u0014å@Ñ\u0004"), 0, false);
					}
					else
					{
						thoughtHeader._x_xx_x_xxxxx___x_____x_ =
							Strings
							.GetText(Decode("", "Ivõþýý|\u009F"),
								_thoughtGroupCount.ToString(
								Decode("Óô", "ÑzÝ\u009331Ý#ì`l")));
					}
					if (_webGroupCount == 1)
					{
						webHeader._x_xx_x_xxxxx___x_____x_ =
							Strings
							.GetText(Decode("", ""), 0, false);
					}
					else
					{
						webHeader._x_xx_x_xxxxx___x_____x_ =
							Strings
							.GetText(Decode("", "Í$sÊðºO¾"),
								_webGroupCount.ToString(
								Decode("±Ö", "5®k\u0090j±&DP¬¾\u0006ìê")));
					}
					items.Insert(0, thoughtHeader);
					items.AddRange(thoughtItems);
					items.Add(webHeader);
					items.AddRange(webItems);
					// Passing true for grouped stops ShowResults from building a footer for a new
					// window.
					ShowResults(items, true);
					UpdateStatus(SearchStage.Complete);
					if (_resultCount > 0 &&
					_autoSelectFirst &&
					_resultsWindow is not null &&
						!_resultsWindow.__xxxxx_x_xxxx__x__xx_x_)
					{
						_resultsWindow._x_x_xxxxxx__xx_____xx__();
						// Setting 0 blocks every later RefreshSelection call, since all their
						// stages are 1 or higher.
						_lastRefreshStage = 0;
					}
					return;
				}
				// The neighborhood filter wins over the visible filter. SetFilters and the
				// checkbox handlers keep them from both being on.
				if (_searchNeighborhood)
				{
					_allowedIds =
						Brain._x___xx_xx_xxx_xxx__xxx_(
							Brain._____xxx__xxx______xx.Id,
							true,
							false, false, false, true,
							true, true, _neighborhoodDepth);
				}
				else
				if (_searchVisible)
				{
					_allowedIds = new HashSet<Guid>();
					_allowedIds.UnionWith(
						Brain._xx__xx_x__x_xxxx__);
				}
				else
				{
					_allowedIds = null;
				}

				// Checked before the search starts. When external search is both enabled and
				// available, a placeholder item is shown at once and resultsShown stops
				// RunSearchAsync from adding its own placeholder.
				var externalSearchAvailable =
					SearchSettings.__xxxx_x_xx__xx_xx__x__(
						request._xx_xx_xx_x___x_x__x_xxx,
						false);
				var resultsShown = false;

				if (_showExternalSearch & externalSearchAvailable)
				{
					var externalItem =
						new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._x_xxxx____xx_xx_x_x,
							__xxxx_xx___x________x_.__xxx__xxx_____x_xx__xx_,
							__x__x_xxxx__x__xxxx__x_.__xx_x_x_x_xx__xxxxx_x,
							MatchRank.None);
					externalItem._x_xx_x_xxxxx___x_____x_ =
						Strings
							.GetText(Decode("ðÏÐÊÜ®\u009F±¨\u0097\u0085\u0084Ù·h~qiV|B[", "ÈÁÌL r"),
								request._xx_xx_xx_x___x_x__x_xxx);
					items.Insert(0, externalItem);
					ShowResults(items, false);
					resultsShown = true;
				}
				try
				{
					await RunSearchAsync(request, resultsShown);
					return;
				}
				catch (Exception ex)
				{
					var logger = __x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_;
					var prefix = Decode("QcAL@CW*\"s-\t\u0001\u0003\u0013]àäû÷Ç\u0087ÝÐÝ±©¹ø¹\u0089\u009FÔÙ", "a!3^§Ù");
					var searchName = request._x_xx___xx__xxxxxxx_x;
					var separator = Decode("etu", "q\u009AòHUyü");
					logger.__xx_xxx_x_xxxxx__xxxx(
						LogMessage._x__x__x____x_xx_xx__x__(
							prefix + searchName + separator + ex?.ToString()));
					return;
				}
			}
			catch (Exception ex)
			{
				_x_xx_xxx_xxx_____x__xxx._x_x_xxx_x___x___xxx_x(Decode("\u001B*7/\u0007\u00030\u0016ø©ÝáýÑÞâÝÞ´®¼", ""), ex,
					false);
			}
		}

		/// <summary>
		/// With no filter it returns the same list instance; otherwise it returns a new list of
		/// items whose id is in _allowedIds. Callers insert headers after filtering, so headers are
		/// never removed by it.
		/// </summary>
		private List<_x___xx____xxx____x__x__> ApplyFilter(List<_x___xx____xxx____x__x__> items)
		{
			if (_allowedIds is null)
			{
				return items;
			}
			var filtered = new List<_x___xx____xxx____x__x__>();
			foreach (_x___xx____xxx____x__x__ item in items)
			{
				if (_allowedIds.Contains(item._xxxx__xxxxx_xx__x____x_))
				{
					filtered.Add(item);
				}
			}
			return filtered;
		}

		/// <summary>
		/// Thought items add their id and refresh the name cache, with the latest name winning.
		/// Link items add their id. Any other item kind is ignored.
		/// </summary>
		private void RecordResultIds(List<_x___xx____xxx____x__x__> items)
		{
			foreach (_x___xx____xxx____x__x__ item in items)
			{
				if (item._x___xx____xxxx_xxx__xx_ ==
					__xxxx_xx___x________x_._x_x___xxxx_xxx_x____xx_)
				{
					_thoughtResultIds.Add(item._xxxx__xxxxx_xx__x____x_);
					if (!_thoughtNames.ContainsKey(
						item._xxxx__xxxxx_xx__x____x_))
					{
						_thoughtNames.Add(
							item._xxxx__xxxxx_xx__x____x_,
							item._xxx_x_xx_____x__x____x);
					}
					else
					{
						_thoughtNames[item._xxxx__xxxxx_xx__x____x_] =
						item._xxx_x_xx_____x__x____x;

					}
				}
				else
				if (item._x___xx____xxxx_xxx__xx_ ==
					__xxxx_xx___x________x_.____x__x_xx_xxxx_x_x__)
				{
					_linkResultIds.Add(item._xxxx__xxxxx_xx__x____x_);
				}

			}
		}

		/// <summary>
		/// Ids are returned in this order: thoughts, links, then both ends of every link. Repeats
		/// are kept, for example a thought that is also a link end.
		/// </summary>
		public List<Guid> _xxxxx_xx____x___x__xx_(bool includeThoughts, bool includeLinks, bool includeLinkEnds)
		{
			var ids = new List<Guid>();
			if (includeThoughts)
			{
				ids.AddRange(_thoughtResultIds);
			}
			if (includeLinks)
			{
				ids.AddRange(_linkResultIds);
			}
			if (includeLinkEnds)
			{
				// The link ends come from the Brain lookup for the stored link ids.
				foreach (var link in _host._______xxxxx_x_xxxx_._x__x_x__xxx_____x___(_linkResultIds).Links)
				{
					ids.Add(link.ThoughtIdA);
					ids.Add(link.ThoughtIdB);
				}
			}

			return ids;
		}

		/// <summary>
		/// Searches in two phases: a main Brain search, then, in the second mode only, a related
		/// search over ids taken from text matches. Each phase calls back per batch on a worker
		/// thread. UI changes go through InvokeAsync. resultsShown is captured, so a display made
		/// in one callback is seen by later callbacks and by the finally block.
		/// </summary>
		private async Task RunSearchAsync(_x__xx_x__x__xx__xxx_xx request, bool resultsShown)
		{
			var stopwatch = new Stopwatch();
			stopwatch.Start();
			var searchText = request._xx_xx_xx_x___x_x__x_xxx;
			var depth = _xxx_xxx___xxxxxx_x_____ == __xx_xxxx____xxx_x_x____._xxxx_x__x_xx_x___xxx_x
				? SearchDepth.Full
				: SearchDepth.Default;
			var searchId = Guid.NewGuid();
			var cancellation = new CancellationTokenSource();
			_cancellationSources.TryAdd(searchId, cancellation);
			// This return comes before the try, so the finally block does not run for it: no
			// empty-results display, status update or flag reset.
			if (request.___x__xx_x_xx___x____x_x)
			{
				return;
			}
			try
			{
				// The placeholder is shown only when nothing is on screen yet.
				if (_showSearchingItem && !resultsShown)
				{
					var searchingItem =
						new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._x_xxxx____xx_xx_x_x,
							__xxxx_xx___x________x_.__xxx__xxx_____x_xx__xx_,
							__x__x_xxxx__x__xxxx__x_._xxx_x_x_x_x_xx_xxx_xx__,
							MatchRank.None);
					searchingItem._x_xx_x_xxxxx___x_____x_ =
						Strings.GetText(PlatformInfo._x__xx_xxx___x__x____x
							? Decode("\u0091¬±¥½\u008D¾\u0096\u0089wed9]WIRN$\u000B'?1\0<\u001B\u0017äèùæ", "\u0092Óây\u009FM¿c")
							: Decode("", "0ÒÃ\u001B-á%kúp\u001CU1"), 0, false);
					var searchingItems =
						new
						List<_x___xx____xxx____x__x__>()
						{
							searchingItem
						};
					ShowResults(searchingItems, false);
					resultsShown = true;
				}
				UpdateStatus(SearchStage.Searching);
				try
				{
					await Task.Run(async () =>
					{
						var thoughtHeaderAdded = false;
						var contentHeaderAdded = false;
						await Brain.___x__xx___x_x_xxxx__x(searchText, ResultLimit, depth, results =>
						{
							// Batches that arrive after the request is flagged are dropped.
							if (request.___x__xx_x_xx___x____x_x)
							{
								return;
							}
							results = Brain._xxx__xxx__xx__x__xxxx_(results);
							// Name hits have MatchRank.Name. Content hits fall in the inclusive
							// range Label..Attachment. Ranks outside both are not shown.
							var nameMatches = results
								.Where(result => result.___xx_xxxxxx_xxxxxx_xx_x == MatchRank.Name)
								.ToList();
							var contentMatches = results
								.Where(result => result.___xx_xxxxxx_xxxxxx_xx_x is >= MatchRank.Label and <= MatchRank.Attachment)
								.ToList();
							if (nameMatches.Count > 0)
							{
								var builtItems = BuildResultItems(request, nameMatches, stopwatch);
								var filteredItems = ApplyFilter(builtItems);
								_resultCount += filteredItems.Count;
								RecordResultIds(filteredItems);
								// Headers appear only in the second mode. Each phase adds at most
								// one header per group, even across many batches.
								if (_xxx_xxx___xxxxxx_x_____ == __xx_xxxx____xxx_x_x____._xx___xxxx_xx__x_x_x__x && filteredItems.Count > 0 && !thoughtHeaderAdded)
								{
									var header = new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._x_xxxx____xx_xx_x_x,
										__xxxx_xx___x________x_.__xxx_x_______xxx__xxx__,
										__x__x_xxxx__x__xxxx__x_._x___xx_xxxx_x_x_____x_x,
										MatchRank.None);
									header._x_xx_x_xxxxx___x_____x_ = Strings.GetText(Decode("", "ùÞ>Ù]H"), 0, false);
									filteredItems.Insert(0, header);
									thoughtHeaderAdded = true;
								}
								InvokeAsync(() =>
								{
									// The first batch to reach the UI opens the window. Later name
									// batches are inserted at the index the window returns for the
									// content-header text, so name hits stay above content hits.
									// -1 is passed when no window exists.
									if (!resultsShown)
									{
										ShowResults(filteredItems, false);
										resultsShown = true;
									}
									else
									{
										var insertIndex = _resultsWindow?.____x__x___xx_____xx_x__(Strings.GetText(Decode("¸\u0097\u0098skgDxW^^Mn\t!!9\u0010+\u0005\u000C\u001EååùþÌÝÃöÐ¡\u0089¥¿\u008F\u009C\u009C", "Ý]Äë"), 0, false)) ?? -1;
										AppendResults(filteredItems, insertIndex);
									}
									// Stages 1 to 4 mark the main name, main content, related name
									// and related content batches, as used by RefreshSelection.
									RefreshSelection(1);
									UpdateStatus(SearchStage.ThoughtsFound);
								});
							}
							// Content hits are skipped outside the second mode.
							if (request.___x__xx_x_xx___x____x_x || _xxx_xxx___xxxxxx_x_____ != __xx_xxxx____xxx_x_x____._xx___xxxx_xx__x_x_x__x)
							{
								return;
							}
							if (contentMatches.Count > 0)
							{
								var builtItems = BuildResultItems(request, contentMatches, stopwatch);
								var filteredItems = ApplyFilter(builtItems);
								_resultCount += filteredItems.Count;
								RecordResultIds(filteredItems);
								if (filteredItems.Count > 0 && !contentHeaderAdded)
								{
									var header = new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._x_xxxx____xx_xx_x_x,
										__xxxx_xx___x________x_.__xxx_x_______xxx__xxx__,
										__x__x_xxxx__x__xxxx__x_._x___xx_xxxx_x_x_____x_x,
										MatchRank.None);
									header._x_xx_x_xxxxx___x_____x_ = Strings.GetText(Decode("Cr\u007FWO[h$;::)J%\u001D\råôÏáèÂÉÙÕÚ¨¹§\u009A\u008C\u008Dµ\u0081\u009Bhyg", ""), 0, false);
									filteredItems.Insert(0, header);
									contentHeaderAdded = true;
								}
								InvokeAsync(() =>
								{
									AppendResults(filteredItems, -1);
									RefreshSelection(2);
									UpdateStatus(SearchStage.ContentFound);
								});
							}
						}, cancellation);
						__x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_._xxxx____x_x_x___x__x_xx(
							LogMessage._x__x__x____x_xx_xx__x__(
								Decode("@|TR\\[U--q>-\t\0T\u0018÷ûâòðÑ\u008CÑÈ\u00A0¡¡ö®\u0081\u008A\u0080\u009Ai(fx=", "")
								+ $"{stopwatch.ElapsedMilliseconds}"
								+ Decode("\u008BßÊî", "")));
					});
				}
				catch (Exception ex)
				{
					__x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_.__xx_xxx_x_xxxxx__xxxx(
						LogMessage._x__x__x____x_xx_xx__x__(
							Decode("", "G\u001F\u000Bä¥F0ë\u0099¯")
							+ searchText
							+ Decode("ÂÉÎ°\u0084gnbmIH@\u000F\u001C", "S¬çø\u0081B")
							+ $"{ex}"));
				}
				__x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_._xxxx____x_x_x___x__x_xx(
					LogMessage._x__x__x____x_xx_xx__x__(
						Decode("", "")
						+ searchText
						+ Decode("<\u0005E]\u001A", "y1;8¸¹")
						+ $"{stopwatch.ElapsedMilliseconds}"
						+ Decode("", "bdÉ4\u0086f\u0019klð")
						+ $"{_resultCount}"
						+ Decode("Ýwi`oM\\\\\u0018", " ¼¼d\u0091")));
				// The related phase runs only in the second mode and only for an unflagged
				// request.
				if (request.___x__xx_x_xx___x____x_x || _xxx_xxx___xxxxxx_x_____ != __xx_xxxx____xxx_x_x____._xx___xxxx_xx__x_x_x__x)
				{
					return;
				}
				var textMatches = _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.___xxx_x_xxx_xx_xxxxx_(
					Brain._xx__x_xx______x_x_x_._x____xx__xx_x__x_x___, true, true, false);
				// The Brain id __x_xx__x_x_xxxxxxx_xxx_ is excluded, so the related search does
				// not cover it again.
				var relatedIds = textMatches
					.Select(match => match._x_xx_xxx_xx_xxx__xxxxx)
					.Where(matchId => matchId != Brain.__x_xx__x_x_xxxxxxx_xxx_)
					.ToList();
				relatedIds.Remove(Brain.__x_xx__x_x_xxxxxxx_xxx_);
				try
				{
					await Task.Run(async () =>
					{
						var thoughtHeaderAdded = false;
						var contentHeaderAdded = false;
						await Brain._xxx_x_xx____xx_xx_xxxx(searchText, ResultLimit, relatedIds, depth, results =>
						{
							if (request.___x__xx_x_xx___x____x_x)
							{
								return;
							}
							results = Brain._xxx__xxx__xx__x__xxxx_(results);
							var nameMatches = results
								.Where(result => result.___xx_xxxxxx_xxxxxx_xx_x == MatchRank.Name)
								.ToList();
							var contentMatches = results
								.Where(result => result.___xx_xxxxxx_xxxxxx_xx_x is >= MatchRank.Label and <= MatchRank.Attachment)
								.ToList();
							if (nameMatches.Count > 0)
							{
								var builtItems = BuildResultItems(request, nameMatches, stopwatch);
								var filteredItems = ApplyFilter(builtItems);
								_resultCount += filteredItems.Count;
								RecordResultIds(filteredItems);
								if (filteredItems.Count > 0 && !thoughtHeaderAdded)
								{
									var header = new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._x_xxxx____xx_xx_x_x,
										__xxxx_xx___x________x_.__xxx_x_______xxx__xxx__,
										__x__x_xxxx__x__xxxx__x_._x___xx_xxxx_x_x_____x_x,
										MatchRank.None);
									header._x_xx_x_xxxxx___x_____x_ = Strings.GetText(Decode("ÂýþÔÎÜé§º¥»ªË©\u008B\u008Eg{~vrqD\\O& ;%\u001C\n\u000F>\u0010îìý", "\u0082ßÆh\u0094"), 0, false);
									filteredItems.Insert(0, header);
									thoughtHeaderAdded = true;
								}
								InvokeAsync(() =>
								{
									if (!resultsShown)
									{
										ShowResults(filteredItems, false);
										resultsShown = true;
									}
									else
									{
										var insertIndex = _resultsWindow?.____x__x___xx_____xx_x__(Strings.GetText(Decode("ÁüÁÕÍÝî¦¹¤´«È¨\u008C\u008Ffx\u007FyshB@^1\u0008$#?\u0006\u0004\u001E\u001Fïüü×óÀîÄÜ®³½", "§\u0082?)\u009F\u000BJËCmg)0(\u0096"), 0, false)) ?? -1;
										AppendResults(filteredItems, insertIndex);
									}
									RefreshSelection(3);
									UpdateStatus(SearchStage.ThoughtsFound);
								});
							}
							if (request.___x__xx_x_xx___x____x_x)
							{
								return;
							}
							if (contentMatches.Count > 0)
							{
								var builtItems = BuildResultItems(request, contentMatches, stopwatch);
								var filteredItems = ApplyFilter(builtItems);
								_resultCount += filteredItems.Count;
								RecordResultIds(filteredItems);
								if (filteredItems.Count > 0 && !contentHeaderAdded)
								{
									var header = new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._x_xxxx____xx_xx_x_x,
										__xxxx_xx___x________x_.__xxx_x_______xxx__xxx__,
										__x__x_xxxx__x__xxxx__x_._x___xx_xxxx_x_x_____x_x,
										MatchRank.None);
									header._x_xx_x_xxxxx___x_____x_ = Strings.GetText(Decode("uHUI!!\u00022-\u0010\0\u0007TÄðûóïÊÊÞ÷¯³«¦\u009D\u0097\u009E\u0090\u009Bhjk{hPk_\\z0(:/\u0011", ""), 0, false);
									filteredItems.Insert(0, header);
									contentHeaderAdded = true;
								}
								InvokeAsync(() =>
								{
									AppendResults(filteredItems, -1);
									RefreshSelection(4);
									UpdateStatus(SearchStage.ContentFound);
								});
							}
						}, cancellation);
					});
				}
				catch (Exception ex)
				{
					__x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_.__xx_xxx_x_xxxxx__xxxx(
						LogMessage._x__x__x____x_xx_xx__x__(
							Decode("Zxx\\[WZ4\"*u9\u0011\u0018\u001E\n_ñåý÷Ç\u0089ÀÒÌ££¡·\u0088\u0086\u0088Ö\u0092qdvh\u0001J]WT*8r*\u0005\u0006\u001C\u0016\u0014£ìþê¿×ØÑÉ»éò", "tHÇ\u008A×aìø¯É")
							+ searchText
							+ Decode("<\u000B\u000CvB\"-?\"4\u000B\u0005HY", "Â^\u0090lg")
							+ $"{ex}"));
				}
				__x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_._xxxx____x_x_x___x__x_xx(
					LogMessage._x__x__x____x_xx_xx__x__(
						Decode("%\u0019ñìþêòÃÉ\u0094è§¨¢´¶Å\u0085\u009DÚm}xrl\u0005NA[(&<v;\u000B\u0019R[", "")
						+ searchText
						+ Decode("øÁ\u0081\u0081Ö", "")
						+ $"{stopwatch.ElapsedMilliseconds}"
						+ Decode("±õì\u0086ÚÝÏªé", ">W\u0096e²¯")
						+ $"{_resultCount}"
						+ Decode("]öîáìÌÓÝ\u009B", "¸\u0084¡\u009E\rë·I")));
			}
			finally
			{
				// If nothing was displayed, an empty list is shown. ShowResults closes the window
				// for it unless a footer exists.
				if (!resultsShown)
				{
					ShowResults(new List<_x___xx____xxx____x__x__>(), false);
				}
				UpdateStatus(SearchStage.Complete);
				___xxx_____x___xxxx__xxx = false;
			}
		}

		/// <summary>
		/// Selects the first result again at most once per lower stage. It also needs results,
		/// auto-select, an open window and the window's __xxxxx_x_xxxx__x__xx_x_ flag to be false.
		/// </summary>
		private void RefreshSelection(int stage)
		{
			if (_resultCount > 0
				&& _autoSelectFirst
				&& _resultsWindow is not null
				&& !_resultsWindow.__xxxxx_x_xxxx__x__xx_x_
				&& _lastRefreshStage > stage)
			{
				_resultsWindow._x_x_xxxxxx__xx_____xx__();
				_resultsWindow.___xxxxx____x_xxxxx__x();
				_lastRefreshStage = stage;
			}
		}

		/// <summary>
		/// Resolves raw results through Brain, then maps them to items, logging the elapsed time at
		/// each step. An empty list is returned if the request was flagged while resolving.
		/// </summary>
		private List<_x___xx____xxx____x__x__> BuildResultItems(_x__xx_x__x__xx__xxx_xx request, List<RawSearchResult> results, Stopwatch stopwatch)
		{
			var items = new List<_x___xx____xxx____x__x__>();
			var resolved = Brain.___x_xx__xx_____xxx_x__x(results, false);
			__x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_._xxxx____x_x_x___x__x_xx(
				LogMessage._x__x__x____x_xx_xx__x__(
					Decode("ÛÉþÑÚ°ª¸÷ù\u009EÜ\u008EÝ\"n\u007Fc>WI@O-<<v<\u0010K\tHý", ""),
					request._x_xx___xx__xxxxxxx_x, stopwatch.ElapsedMilliseconds));
			// Setting this flag makes ShowBusyIndicatorAsync skip showing the busy window if it
			// has not appeared yet. For example, a first batch built within 250 ms prevents the
			// spinner entirely.
			request._x______x_xx__xxxxxx_ = true;
			if (request.___x__xx_x_xx___x____x_x)
			{
				__x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_._xxxx____x_x_x___x__x_xx(
					LogMessage._x__x__x____x_xx_xx__x__(
						Decode("aC`_ :,>}C\u0010B\u0004§§íôòÀÏÝÔÚ¢íµ½\u0096\u008C\u0082×\u00857p4zV\t\0", "Á\u0095°\u001DëÀÞJ»bT<¡\u001D"),
						request._x_xx___xx__xxxxxxx_x, stopwatch.ElapsedMilliseconds));
				return items;
			}
			Brain._xx__xx__xxxxx__xxx_____(resolved);
			__x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_._xxxx____x_x_x___x__x_xx(
				LogMessage._x__x__x____x_xx_xx__x__(
					Decode("", "S¯cy¥&Í\u000C«\u0092\u00061\u001A"),
					request._x_xx___xx__xxxxxxx_x, stopwatch.ElapsedMilliseconds));
			items.AddRange(__xxxx_x__x_____x_xxx(resolved, false));
			__x__xx____x___xxxxxxxx_._xx______x_x_xx__x_xx_x_._xxxx____x_x_x___x__x_xx(
				LogMessage._x__x__x____x_xx_xx__x__(
					Decode("êÚï¦«£»·ÆÊ\u008FË~-1{pH[QI6,4w?\u0011L\u0008Kü¨§ðôÊÂÁÑ¥£ç", " ÔºþÒ\u008FÈh"),
					request._x_xx___xx__xxxxxxx_x, stopwatch.ElapsedMilliseconds));
			return items;
		}

		/// <summary>
		/// Maps raw results to list items. The loop runs over an array copy, so changes to the
		/// input list during the loop do not affect it. Results without an entity become items only
		/// on the quick path, or when _x_x_x_x__x_xxx__xx__x_ is set. Results with an entity are
		/// branched by type into link, calendar and thought items.
		/// </summary>
		public List<_x___xx____xxx____x__x__> __xxxx_x__x_____x_xxx(List<RawSearchResult> results, bool quickSearch = false)
		{
			var items = new List<_x___xx____xxx____x__x__>();
			foreach (var result in results.ToArray())
			{
				_x___xx____xxx____x__x__ item;
				if (result.__x___xxx__xx____x_x__x == null)
				{
					if (quickSearch)
					{
						item = new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._x_xxxx____xx_xx_x_x,
							__xxxx_xx___x________x_.__x_xxx__x__x_xx__xxxx,
							__x__x_xxxx__x__xxxx__x_.____xx_xxx_xx_x__x_x_x_,
							result.___xx_xxxxxx_xxxxxx_xx_x);
						item._xxxxxxxx_______xxxx__xx = result._x__x__x_x____xxxx__x_xx;
						// The secondary text is appended after the shared separator only when it
						// is non-empty. For example, name "A" and text "B" give "A", then the
						// separator, then "B".
						item._xxx_x_xx_____x__x____x = string.IsNullOrEmpty(result._____________xxxx_x_x_x)
							? result.___xx_xxxxxxxx_x___x__xx
							: result.___xx_xxxxxxxx_x___x__xx + RawSearchResult.____x___________xxx_x___ + result._____________xxxx_x_x_x;
						items.Add(item);
					}
					else if (result._x_x_x_x__x_xxx__xx__x_)
					{
						// Calendar events and links get their own kinds; every other entity type
						// is treated as a thought.
						var kind = result._x____x__x_x__x_x_x_x_x == EntityType.CalendarEvent
							? __xxxx_xx___x________x_._x__xx__xx_x__x__xx_x_x
							: result._x____x__x_x__x_x_x_x_x == EntityType.Link
								? __xxxx_xx___x________x_.____x__x_xx_xxxx_x_x__
								: __xxxx_xx___x________x_._x_x___xxxx_xxx_x____xx_;
						item = new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._x_xxxx____xx_xx_x_x,
							kind,
							__x__x_xxxx__x__xxxx__x_.____xx_xxx_xx_x__x_x_x_,
							result.___xx_xxxxxx_xxxxxx_xx_x);
						item.__xx_x_x___x_xx_x_x_x___ = result._x_x__x________xx_xxx___;
						item.__xx_xx__x___xx_xx_ = result.___xx__x_x_____xxxxxxxx_;
						item._xxx_x_xx_____x__x____x = result.___xx_xxxxxxxx_x___x__xx;
						item._xx___xx_x___x___xx_x_ = result._x_xx_______x_____x__x_x;
						items.Add(item);
					}
				}
				else
				{
					if (result.__x___xxx__xx____x_x__x.SearchableEntityType == EntityType.Link)
					{
						item = new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._x_xxxx____xx_xx_x_x,
							__xxxx_xx___x________x_.____x__x_xx_xxxx_x_x__,
							__x__x_xxxx__x__xxxx__x_.____xx_xxx_xx_x__x_x_x_,
							result.___xx_xxxxxx_xxxxxx_xx_x);
						item._xxx_x_xx_____x__x____x = result.___xx_xxxxxxxx_x___x__xx;
						item._xxxx__xxxxx_xx__x____x_ = result.__x___xxx__xx____x_x__x.Id;
						var link = (LinkEntity)result.__x___xxx__xx____x_x__x;
						if (link.____x_xxx_xxxx_x___x___x.HasValue)
						{
							item._xxxx_xx_xx_x__xx_____xx = _x_xx_xxx_xxx_____x__xxx._x__xxx___xxx_____xx_xx_(link.____x_xxx_xxxx_x___x___x.Value);
						}
					}
					else if (result.__x___xxx__xx____x_x__x.SearchableEntityType == EntityType.CalendarEvent)
					{
						var calendarEvent = (CalendarEntity)result.__x___xxx__xx____x_x__x;
						item = new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._x_xxxx____xx_xx_x_x,
							__xxxx_xx___x________x_._x__xx__xx_x__x__xx_x_x,
							__x__x_xxxx__x__xxxx__x_.____xx_xxx_xx_x__x_x_x_,
							result.___xx_xxxxxx_xxxxxx_xx_x);
						item._xxx_x_xx_____x__x____x = result.___xx_xxxxxxxx_x___x__xx;
						// The source name is appended after the separator when the item already
						// has a name. Otherwise the source name becomes the whole name.
						if (calendarEvent.SourceId.HasValue)
						{
							var sourceName = Brain._xxxx_xx______x_x_xx_x_x(
								new SelectionKey(calendarEvent.SourceId.Value, calendarEvent.SourceType, SelectionKeyKind.Unspecified)).Item;
							if (item._xxx_x_xx_____x__x____x.Length > 0)
							{
								item._xxx_x_xx_____x__x____x = item._xxx_x_xx_____x__x____x + RawSearchResult.____x___________xxx_x___ + sourceName;
							}
							else
							{
								item._xxx_x_xx_____x__x____x = sourceName;
							}
						}
						item._xxxx__xxxxx_xx__x____x_ = result.__x___xxx__xx____x_x__x.Id;
						item.___x_x____x_x_x_x__x_x_x = calendarEvent.Color.HasValue
							? _x_xx_xxx_xxx_____x__xxx._x__xxx___xxx_____xx_xx_(calendarEvent.Color.Value)
							: _xxxxx_x_x_xx___xxxx._xx_xxx____x_x__xx___xx;
					}
					else
					{
						item = new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._x_xxxx____xx_xx_x_x,
							__xxxx_xx___x________x_._x_x___xxxx_xxx_x____xx_,
							__x__x_xxxx__x__xxxx__x_.____xx_xxx_xx_x__x_x_x_,
							result.___xx_xxxxxx_xxxxxx_xx_x);
						item._xxx_x_xx_____x__x____x = result.___xx_xxxxxxxx_x___x__xx;
						var thought = (ThoughtEntity)result.__x___xxx__xx____x_x__x;
						if (thought != null)
						{
							item._xxxx__xxxxx_xx__x____x_ = thought.Id;
							_xxxx__x__x___xx_xxx____.__x____xxx_xxxx_xx_xx__._x__x_x__xx_____xxx_x._x___x___xx_x__xx__xxx__.__xx_xx_____xxx_xx_xxxx_(thought);
							if (thought._xxxx_xx__xx_x___x_xxxxx.HasValue)
							{
								item._x_x__xx_x__xx_____xx_xx = _x_xx_xxx_xxx_____x__xxx._x__xxx___xxx_____xx_xx_(thought._xxxx_xx__xx_x___x_xxxxx.Value);
							}
							if (thought._xxxxx___x____xxx_.HasValue)
							{
								item.____xxxx___xx___x_xxx___ = _x_xx_xxx_xxx_____x__xxx._x__xxx___xxx_____xx_xx_(thought._xxxxx___x____xxx_.Value);
							}
							item._x___xx__xx_____x_x__xx = thought._____x_x__x__x__x_xxxxxx.__xx______xx____xxx_x_;
							if (thought.ForgottenDateTime.HasValue)
							{
								item.__x_x_xxx_xx___xxx__x_x = true;
							}
							item.__xxxx_x___xxxx_xx___x_ = thought.Kind;
						}
						else
						{
							item._xxxx__xxxxx_xx__x____x_ = result._x_x__x________xx_xxx___;
						}
					}
					// In the first mode, an item whose id equals the nullable Guid property is
					// dropped, so that id is not offered as its own result.
					if (_xx___xxxxx_xx___x_xxx_x.HasValue && _xxx_xxx___xxxxxx_x_____ == __xx_xxxx____xxx_x_x____._xxxx_x__x_xx_x___xxx_x)
					{
						if (item._xxxx__xxxxx_xx__x____x_ == _xx___xxxxx_xx___x_xxx_x)
						{
							continue;
						}
					}
					item._xx___xx_x___x___xx_x_ = result._x_xx_______x_____x__x_x;
					items.Add(item);
				}
			}
			return items;
		}

		public List<_x___xx____xxx____x__x__> __x______xxx__x_(List<_xx_x____xx_xx_x__x_xx_x._x_xxxxx_xx___x_xx_x__xx> webResults, bool quickSearch = false)
		{
			var items = new List<_x___xx____xxx____x__x__>();
			foreach (var webResult in webResults.ToArray())
			{
				var item = new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._x_xxxx____xx_xx_x_x,
					__xxxx_xx___x________x_._x_x__x__x_____x__x___x_,
					__x__x_xxxx__x__xxxx__x_.____xx_xxx_xx_x__x_x_x_,
					MatchRank.Web);
				string engineName;
				string engineKey = null;
				// An engine value outside these cases leaves engineKey null. String concatenation
				// treats null as empty, so only the constant prefix is looked up.
				switch (webResult._xxx___xx___xxx___xx___x)
				{
					case _xx_xxx___xxx____xx_x._xxxxx__x__xxx_x_xxxxxx:
						engineKey = Decode("", "OFV@\rÐm«");
						break;
					case _xx_xxx___xxx____xx_x.__xxxxx__xxx____xx__xxx_:
						engineKey = Decode("x$ . 4\u000B\u0019", "\u0097\u0015ËÁ{FQ¹");
						break;
					case _xx_xxx___xxx____xx_x._xxxx___x_xx__xxx_x___:
						engineKey = Decode("", "");
						break;
					case _xx_xxx___xxx____xx_x._xxx_xxxxx__xx_xx_x_x_x:
						engineKey = Decode("\\{\\N\\[3,", "\u0004\u00AD´°&\u008B");
						break;
					case _xx_xxx___xxx____xx_x.__x_xxxxxx___x__xx__x___:
						engineKey = Decode("", "{§\u009A\u0094Ò0ÒCX{[");
						break;
					case _xx_xxx___xxx____xx_x.____x__x_x_____x____xx:
						engineKey = Decode("", "ó\u0003\u0082W^È(b");
						break;
				}
				engineName = Strings.GetText(Decode("", "") + engineKey, 0, false);
				// The label is built from the engine name, a separator, and the localized texts of
				// two web-result fields.
				item._xxx_x_xx_____x__x____x = engineName
					+ Decode("", "-J\u001B\u001E\u0091\u000B")
					+ Strings.GetText(Decode("¬\u0086\u0097\u0091jk=JSMISO!%1<\u0013I", "\u009C\u0087\r·Ã&") + webResult.___x___xx_x_____xx___x_x, 0, false)
					+ Decode("\u0094\u0085â", "¿\u0093F\u001B+h\u00051")
					+ Strings.GetText(Decode("", "") + webResult._x___x__xxx_x_______xx_x, 0, false);
				item.___x_xxxxxxxxx__xx_____x = webResult;
				items.Add(item);
			}
			return items;
		}

		/// <summary>
		/// Displays items, creating the window on first use. The busy window is closed first. If
		/// the check ___xxxx_xxxx___x_x_x_x on this control fails, the results window is closed
		/// instead.
		/// </summary>
		private void ShowResults(List<_x___xx____xxx____x__x__> items, bool grouped)
		{
			CloseBusyWindow();
			if (!________xxxxx_x__xx__xx.___xxxx_xxxx___x_x_x_x(this))
			{
				CloseResultsWindow();
				return;
			}
			if (_resultsWindow is null)
			{
				Widget footer = null;
				// A footer is built only for ungrouped displays when at least one of options,
				// filters or status is enabled. The footer then stays with the window for its
				// whole life.
				if (_showOptions || _showFilters || _showStatus)
				{
					if (!grouped)
					{
						_footerBox = new HBox
						{
							Spacing = 5,
							MinHeight = 24,
							BackgroundColor = PlatformInfo.____xxxx__xx_xx_xx____xx
								? _xxxxx_x_x_xx___xxxx.___xx___xx_xx__xx_xxxx
								: _xxxxx_x_x_xx___xxxx._x_xx_x___xxx_xx_xxx_xx_
						};
						if (_showOptions)
						{
							_optionsButton = new _x__xxxx_x____xx_____x(Decode("NIMmD\\-%|\u001D\u0005\u0014\u0005\u0001\u0013ó¤ØõþÁÈÇ\u0095\u0081¦½º¿\u008B\u0088±\u008Fv}\u007Fy0DOGS.&<x-\n\u000C", "ç/>Ä¥\u00ADº"), (string)null)
							{
								MinWidth = 24,
								MinHeight = 24,
								_____xx_x_xxxxxx_xxx__xx = true
							};
							_optionsButton._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) =>
							{
								var menu = __x___xxxxxxxxx___xxx_xx.__x__x____x_xx____xxxxx(_optionsButton);
								// On this platform the button flag stays set while the menu is
								// open and is reset in Closed.
								if (PlatformInfo._x__xx_xxx___x__x____x)
								{
									_optionsButton.___xxx_xx__xxx__xxxx_xx_ = true;
									menu.Closed += (menuSender, menuArgs) =>
									{
										_optionsButton.___xxx_xx__xxx__xxxx_xx_ = false;
									};
								}
							};
							_footerBox.PackEnd(_optionsButton);
						}
						if (_showStatus)
						{
							_statusLabel = new ____xx_x______x_xx__x_ { MarginLeft = 2 };
							_footerBox.PackStart(_statusLabel);
						}
						if (_showFilters)
						{
							_visibleCheckBox = new _xx__xx_xxx__xxxx_____xx(Strings.GetText(Decode("d[$>023\r\u001C\u0003\u0011ð¥ÁüÌÂÍÁÕ¬¤\u009E¶³\u009F", "Ï\u001E{Í\u008A9¥Ê¥¯"), 0, false))
							{
								TooltipText = Strings.GetText(Decode("", ""), 1, false),
								State = _searchVisible ? CheckBoxState.On : CheckBoxState.Off,
								CanGetFocus = false
							};
							// Checking "visible" turns the neighborhood filter off. For example,
							// neighborhood on plus visible checked gives the pair (false, true).
							// Checking "neighborhood" likewise turns visible off, so the two
							// filters are never on together.
							_visibleCheckBox.Toggled += (sender, e) =>
							{
								var isChecked = _visibleCheckBox.State == CheckBoxState.On;
								SetFilters(_searchNeighborhood && !isChecked, isChecked);
							};
							_neighborhoodCheckBox = new _xx__xx_xxx__xxxx_____xx(Strings.GetText(Decode("cR_7/;\u0008\u0004\u001B\u001A\u001A\tªÈúðÌÃÙÔÎ§\u0085¿´¦", "D_Öµ£?N½·q"), 0, false))
							{
								TooltipText = Strings.GetText(Decode("", "Þ7çQ"), 1, false),
								State = _searchNeighborhood ? CheckBoxState.On : CheckBoxState.Off,
								CanGetFocus = false
							};
							_neighborhoodCheckBox.Toggled += (sender, e) =>
							{
								var isChecked = _neighborhoodCheckBox.State == CheckBoxState.On;
								SetFilters(isChecked, _searchVisible && !isChecked);
							};
							var checkBoxBox = new VBox { ExpandVertical = false, VerticalPlacement = WidgetPlacement.Center };
							checkBoxBox.PackStart(_neighborhoodCheckBox);
							_footerBox.PackEnd(checkBoxBox);
							checkBoxBox = new VBox { ExpandVertical = false, VerticalPlacement = WidgetPlacement.Center };
							checkBoxBox.PackStart(_visibleCheckBox);
							_footerBox.PackEnd(checkBoxBox);
						}
						footer = _footerBox;
					}
				}
				// Bounds are read only when the window is created. Later changes reach an open
				// window through the height-offset setter and OnOwnerMoved.
				var bounds = GetPopupBounds();
				_resultsWindow = new _xxx_x_xxxxxx__xx_____x_(this, _host.__x_xx____xxxx_________, _popupSecondaryOption, bounds, ParentWindow, Brain, footer,
					_xxx_xxx___xxxxxx_x_____ == __xx_xxxx____xxx_x_x____._xx___xxxx_xx__x_x_x__x);
				_resultsWindow.__xx_xxx___xxxxxx_ = this;
				_resultsWindow.__xx_x_x___x__xxxxx_x__x += OnResultChosen;
				_resultsWindow.Disposed += OnResultsWindowDisposed;
				_resultsWindow.__xx_xx_x____x___xxx__xx = _popupOption;
				_openResultsWindows.Add(_resultsWindow);
			}
			// With no items and no footer the window is closed. A footer keeps an empty window
			// open, with its checkboxes still on screen.
			if (items.Count == 0 && _footerBox == null)
			{
				CloseResultsWindow();
				return;
			}
			_xx_x_xxx_xxxxx_____xxxx();
			// A true return moves focus back to this control.
			var needsFocus = _resultsWindow._x_xxx_x__x__xxx_xxxxx_x(items);
			if (_autoSelectFirst)
			{
				_resultsWindow._x_x_xxxxxx__xx_____xx__();
			}
			if (needsFocus)
			{
				SetFocus();
			}
		}

		/// <summary>
		/// The visible checkbox is hidden when Brain's collection is empty. A visible filter that
		/// was on is turned off then, since it would let nothing through.
		/// </summary>
		public void _xx_x_xxx_xxxxx_____xxxx()
		{
			if (_visibleCheckBox != null)
			{
				_visibleCheckBox.Visible = Brain._xx__xx_x__x_xxxx__.Count > 0;
				if (!_visibleCheckBox.Visible && _searchVisible)
				{
					SetFilters(_searchNeighborhood, false);
				}
			}
		}

		/// <summary>
		/// Returns early when nothing changes. Otherwise it stores the pair, syncs both checkboxes
		/// and calls __x__x_x_xxxx______xx_xx. The fields take effect when the next search rebuilds
		/// _allowedIds.
		/// </summary>
		private void SetFilters(bool searchNeighborhood, bool searchVisible)
		{
			if (_searchNeighborhood == searchNeighborhood && _searchVisible == searchVisible)
			{
				return;
			}
			_searchNeighborhood = searchNeighborhood;
			_searchVisible = searchVisible;
			_neighborhoodCheckBox.State = _searchNeighborhood ? 
				CheckBoxState.On : CheckBoxState.Off;
			_visibleCheckBox.State = _searchVisible ? 
				CheckBoxState.On : CheckBoxState.Off;
			__x__x_x_xxxx______xx_xx(null);
		}

		/// <summary>
		/// Writes only the checkbox, set to the inverse of _searchNeighborhood. The field itself
		/// changes only through SetFilters, which the checkbox's Toggled handler calls.
		/// </summary>
		public void ________x_x___x_xxxxx()
		{
			_neighborhoodCheckBox.State = _searchNeighborhood ? 
				CheckBoxState.Off : CheckBoxState.On;
		}

		private void UpdateStatus(SearchStage stage)
		{
			// A commit held by ___xxx_____x___xxxx__xxx runs on the first status update that has
			// results, and the flag is cleared first so it fires once.
			if (_resultCount > 0 && ___xxx_____x___xxxx__xxx)
			{
				___xxx_____x___xxxx__xxx = false;
				CommitSelection();
			}

			// Complete gets no suffix; every other stage appends a progress text.
			var suffix =
			stage == SearchStage.Complete
			? "" : Decode("\u001B", "") + Strings.GetText(Decode("D{D^PR\u0013-<#1\u0010E4\u0016õéêÆóåËÃ", "\u0003\u0011Ã?I0«âD"), 0, false)
			+ Decode("¯¦¡", "\u0092?êÄ¼");
			if (_statusLabel is not null)
			{
				if (stage == SearchStage.Searching)
				{
					_statusLabel.Text =
						Strings.GetText(Decode("", ""), 0, false);
				}
				else
				if(_resultCount == 1)
				{
					_statusLabel.Text =
						Strings.GetText(Decode("ÞñúÐÊØåÛ¶¹¿®Ï§\u0081\u0093°dxpr", "³w\u0086ÛôòSóç=x\u0093olËé"), 0, false)
						+ suffix;
				}
				else
				{ 
					_statusLabel.Text =
						Strings.GetText(Decode("b]^4.<\t\u0007\u001A\u0005\u001B\n«ÁòîÂÀÊÅ", "kÍ¤S\u0019M§\u000C"),
							_resultCount.ToString(
								Decode("f?", " `Õ±a\u009E+þ\u008E")))
						+ suffix;
				}
			}
		}

		/// <summary>
		/// Falls back to ShowResults when no window exists yet, for example if the window was
		/// closed between batches.
		/// </summary>
		private void AppendResults(List<_x___xx____xxx____x__x__> items,
			int insertIndex)
		{
			if (_resultsWindow is  null)
			{
				ShowResults(items, false);
			}
			else
			{
				_resultsWindow._x____xx_xx___xx_xx_x__x(
					items, insertIndex);
			}
		}

		/// <summary>
		/// With _x_xx____xxx_x__x___xxx set, the popup keeps the control's right edge and widens to
		/// the left. For example, X 100 and width 200 become X -200 and width 500, still ending at
		/// 300. The extra width and height offsets are added afterwards.
		/// </summary>
		private Rectangle GetPopupBounds()
		{
			var bounds = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.___xx__x__xx_xxxxx_xxx__(this);
			if (_x_xx____xxx_x__x___xxx)
			{
				bounds.X -= bounds.Width * 1.5;
				bounds.Width *= 2.5;
			}

			bounds.Width += _xx___x__xx_xxxxx___;
			bounds.Height += _xx__x__xx_xxxx_x_x_x_x_;

			return bounds;
		}

		/// <summary>
		/// Disposes only a live window but always clears the field, so the next
		/// ShowBusyIndicatorAsync builds a fresh one.
		/// </summary>
		private void CloseBusyWindow()
		{
			if (_busyWindow is not null)
			{
				if (!_busyWindow.IsDisposed)
				{
					_busyWindow.Hide();
					_busyWindow.Dispose();
				}

				_busyWindow =
					null;
			}
		}

		/// <summary>
		/// The last item picked in the results window, set by OnResultChosen.
		/// </summary>
		public __x_x_x__xx_x_x_xxx__ __x_x_xx_xxx_x__xx_x_xxx { get; private set; }
		/// <summary>
		/// The header-type item taken by CommitSelection, or null after any other commit.
		/// </summary>
		public __x_x_x__xx_x_x_xxx__ _x_xxx_x___x_x_________x { get; private set; }
		/// <summary>
		/// Handles a pick from the results window. While note generation is running or awaiting
		/// confirmation, the pick is ignored after calling _xx_xxxxxx_xxx___xx__xxx. Otherwise the
		/// previous single-item selection is cleared, but the keys are kept.
		/// </summary>
		private void OnResultChosen(
			object sender,
			____x_xx___x___x____xxxx e)
		{
			if (__x___xxxxxxxxx___xxx_xx
			.IsNoteGenerationInProgress
				|| __x___xxxxxxxxx___xxx_xx
					.IsNoteGenerationPendingConfirmation)
			{
				_xxxx__x__x___xx_xxx____.___x________x____xxx__x_?
					.__x_xx____xxxx_________?
					._x_x___x__x_xx___xxxx___?
					._xx_xxxxxx_xxx___xx__xxx();
				return;
			}

			_xx__xx__x__xxxx_xxx__x = null;
			_selectedSearchResult = null;
			_selectedWebResult = null;
			_selectedEntity = null;
			var chosen = e.__x_x__xx__x___xxx_xx___;
			__x_x_xx_xxx_x__xx_x_xxx = chosen;
			if (chosen is __x__xxx_x__x_xxx_x___xx)
			{
				return;
			}
			// Header items commit only when __xxxx_xx_______x__xxxx_ is above zero. Header items
			// never add selection keys.
			if (chosen is _x__x___xxx_xx__x_x_x)
			{
				if (e.__xxxx_xx_______x__xxxx_ > 0)
				{
					CommitSelection();
				}
				return;
			}

			if (chosen._x___xx___x_x__xx_xxx__ != null)
			{
				_selectedSearchResult =
					chosen._x___xx___x_x__xx_xxx__;
			}
			if (chosen.___xxx_xx_x__xx_x__xxx__ != null)
			{
				_selectedWebResult = chosen.___xxx_xx_x__xx_x__xxx__;
			}
			var entity = chosen._x___x___xx__x_xxx__x__;
			if (entity is ThoughtEntity || entity is LinkEntity || entity is CalendarEntity)
			{
				_selectedEntity = entity;
			}
			var target = chosen._x__xxxxx_x__x_xxxx_xx_x;
			// When __x____x_x__x_x___x_xxx_ is set, the target is passed to a thought or link
			// handler and the method returns without committing.
			if (e.__x____x_x__x_x___x_xxx_)
			{
				if (target is ThoughtEntity)
				{
					__x___xxxxxxxxx___xxx_xx.__xxx______x_x__x__xx__x(target.Id);
					return;
				}
				if (target is LinkEntity)
				{
					__x___xxxxxxxxx___xxx_xx.___xxxx_x_xx_x_____xxx(target.Id);
				}
				return;
			}
			if (target is LinkEntity || target is ThoughtEntity)
			{
				var key = new SelectionKey(target.Id, target.SearchableEntityType, SelectionKeyKind.Selected);
				AddSelected(key);
				// With Command or Control held and a count above zero, the target goes to Brain
				// instead of being committed.
				if (e.__xxxx_xx_______x__xxxx_ > 0
					&& (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command)
						|| Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control)))
				{
					Brain.____x_xx__x_xxxx_x_xxx(target);
					return;
				}
			}
			else if (target is CalendarEntity)
			{
				// Picking a calendar event selects its source, not the event itself, when the
				// event has one.
				_xx__xx__x__xxxx_xxx__x = Brain._xxx_xx_xxxxxx__x_xxx_x_(target.Id).CalendarEvent;
				if (_xx__xx__x__xxxx_xxx__x != null)
				{
					if (_xx__xx__x__xxxx_xxx__x.SourceId.HasValue)
					{
						var sourceKey = new SelectionKey(_xx__xx__x__xxxx_xxx__x.SourceId.Value, _xx__xx__x__xxxx_xxx__x.SourceType, SelectionKeyKind.Unspecified);
						AddSelected(sourceKey);
					}
				}
			}
			// Commits on a count above 1, or in the second mode on any count above zero.
			if (e.__xxxx_xx_______x__xxxx_ > 1
				|| _xxx_xxx___xxxxxx_x_____ == __xx_xxxx____xxx_x_x____._xx___xxxx_xx__x_x_x__x && e.__xxxx_xx_______x__xxxx_ > 0)
			{
				CommitSelection();
				return;
			}
			// In multi-select mode the selected-keys property matches names against the text. The
			// target is written into the text only when its name is not already there.
			if (IsMultiSelect && !_x__x_xx__x_x_xxx_xxx__.Any(selected => selected.____xxxx___x_x_x_x__x_ == target.Id))
			{
				var terminator = "";
				if (e.__xxxx_xx_______x__xxxx_ > 0)
				{
					terminator = Decode("\u0011\u0011", "\n\u008A×½Ð\u0083ÎL8");
				}
				// This flag is set only while the text and caret are updated and is cleared right
				// after.
				_x_x_xx__x___x_xxx_x_x_x = true;
				var separatorIndex = _xxxx_x_xxxxxxx__x_xx__x.LastIndexOf(';');
				// Only the part after the last ';' is replaced, so earlier names stay in place.
				// Without a separator the whole text is replaced.
				if (_xx___xxxxx_xx___x_xxx_x.HasValue && separatorIndex != -1)
				{
					var prefix = _xxxx_x_xxxxxxx__x_xx__x.Substring(0, separatorIndex);
					_xxxx_x_xxxxxxx__x_xx__x = prefix + Decode("n|", "\u0097Ê\u009AX±»&") + target.NameForSearch + terminator;
				}
				else
				{
					_xxxx_x_xxxxxxx__x_xx__x = target.NameForSearch + terminator;
				}
				___x_xx__x__x__x_xx__.MoveCaret(TextUpdateKind.TextChanged, false, true);
				_x_x_xx__x___x_xxx_x_x_x = false;
			}
		}
		/// <summary>
		/// Runs when the results window is disposed. It removes the window from the shared list and
		/// clears the field, so the next ShowResults builds a new window.
		/// </summary>
		private void OnResultsWindowDisposed(object sender, EventArgs e)
		{
			_openResultsWindows.Remove(_resultsWindow);
			_resultsWindow = null;
		}

		/// <summary>
		/// Clearing _resultsWindow is left to OnResultsWindowDisposed. The name cache is cleared
		/// even when no window was open.
		/// </summary>
		private void CloseResultsWindow()
		{
			if (_resultsWindow is not null)
				_resultsWindow.Dispose();
			_thoughtNames.Clear();
		}

		public bool ____x_x__xx_xxxxxx_xx___
		{
			get
			{
				// True only for a visible window that shows at least one counted result.
				return _resultsWindow is not null
				&& _resultsWindow.Visible
				&& _resultCount > 0;
			}
		}

		/// <summary>
		/// Creates the busy window once and places it just below the control, at the control's
		/// width and 20 high. It shows the window only after 250 ms and only if the request is
		/// still unflagged and no batch has been built yet.
		/// </summary>
		private async Task ShowBusyIndicatorAsync(_x__xx_x__x__xx__xxx_xx request)
		{
			if (_busyWindow is null)
			{
				_busyWindow = new __xx__xx__xx_x_x_xxx_xx(this);
				_busyWindow.Decorated = false;
				_busyWindow.Resizable = false;
				_busyWindow.Padding = 0;
				_busyWindow.CanBecomeKey = false;
				_busyWindow.ShowInTaskbar = false;

				var content = new HBox();
				var spinner = new ____xxx___x__xxxxxxx_();
				spinner.HeightRequest = 20;
				spinner.WidthRequest = 20;
				content.PackStart(spinner);
				content.PackStart(new ____xx_x______x_xx__x_(Strings
				.GetText(Decode("ÎÁÊÀÚ¨\u0095«¦©\u008F\u009Eß«ef|vtJDV", ""), 0, false)));
				_busyWindow.Content = content;
				var location = 
					_x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx
				.__xxxx___x__xx_x_x_x_x_x(this);
				_busyWindow.ScreenBounds = new Rectangle(
					location.X,
					location.Y + ScreenBounds.Height, ScreenBounds.Width, 20);
			}
			if (_busyWindow.Visible)
			{
				return;
			}
			await Task.Delay(250);
			if (request.___x__xx_x_xx___x____x_x
				|| request._x______x_xx__xxxxxx_ || _busyWindow is null)
			{
				return;
			}

			// A window still visible from an earlier search is closed before the busy window
			// appears.
			if (____xx__x___xx__xx___)
			{
				CloseResultsWindow();
			}
			_busyWindow.Show();
		}
	}
}
