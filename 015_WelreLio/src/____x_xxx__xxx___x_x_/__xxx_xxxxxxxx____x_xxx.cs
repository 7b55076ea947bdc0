/*
 * Popup dialog that takes text and picked items from the input widget __x_x__x_x_xxx_x_xx___x and,
 * when it is disposed, turns them into changes through Brain. Depending on the search kind, it
 * links picked items to the source thought, creates new thoughts, or creates a type or tag. The
 * constructor builds the layout, wires events, configures the input widget, loads default colours
 * from Brain's settings and, for a Child relation, preselects a type or tag from the source
 * thought. In Normal search, a filter bar holds a type button and a tags button. Each button opens
 * a popup list whose selection updates _selectedTypeId or _selectedTags, and CommitSearch applies
 * these to the thoughts it links or creates. Filter visibility is read from a shared setting and
 * written back on dispose, and the height is recomputed whenever the reported text height or the
 * filter state changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	public class __xxx_xxxxxxxx____x_xxx : _x___x_xx_xxx___xx__xx__, CancellableDialog
	{
		/// <summary>
		/// Static logger whose name comes from Decode. It records failed type and tag creation in
		/// ApplyTypeSelection, _xxx___xx___x_x___xxx___ and CommitSearch.
		/// </summary>
		private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Logger =
			WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(
				Decode("VauUlDE]\u0014\u0005-<=)\u000B\u001B\\:òâïáù÷ÂÞÍØ®¹\u0090²\u0083\u0085\u009F\u0090",
					"ZkÄw5À\u0018\u00ADºì_\u000E"));

		/// <summary>
		/// These three values, _popupOffset and several layout margins all switch on the same
		/// ClientInfo flag. Changing one platform's spacing means checking every use of that flag.
		/// </summary>
		private static readonly int BottomPadding = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ? 14 : 12;
		private static readonly int TextPaddingBottom = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ? 6 : 4;
		private static readonly double FilterButtonMargin = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ? 0 : 10;

		/// <summary>
		/// Added into the dialog height in UpdateHeight, and returned negated by the
		/// _x____x_xx__xx_x____xxx_ override.
		/// </summary>
		private const int HeaderHeight = 18;
		/// <summary>
		/// Lower bound for _textHeight. Smaller reported heights are raised to this before the
		/// dialog height is computed.
		/// </summary>
		private const int MinimumTextHeight = 20;
		/// <summary>
		/// Extra height added when the filter bar is shown. The same amount is added to the input
		/// widget's bottom padding in UpdateFilterState.
		/// </summary>
		private const int FilterBarHeight = 24;
		/// <summary>
		/// Delay passed to the deferred callbacks that set the input widget's hint text.
		/// </summary>
		private const int UiDelay = 50;

		/// <summary>
		/// Raised in Dispose after CommitSearch has run, so a handler can already read the thoughts
		/// collected in __xxx_x__xx___xx_xxx_x_.
		/// </summary>
		public EventHandler _xx_____x___xxx_xxxx___x;

		/// <summary>
		/// Null means no type is chosen. Only SetType writes this value, and CommitSearch passes it
		/// when creating new thoughts.
		/// </summary>
		private Guid? _selectedTypeId;
		/// <summary>
		/// Added to the top of each popup's bounds so the popup opens slightly lower on the flagged
		/// platform.
		/// </summary>
		private int _popupOffset = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ? 6 : 0;
		private __xxx_xxxx_x_x__x__x_x_x _context;
		private Guid _sourceThoughtId;
		/// <summary>
		/// Set only by the list constructor, and only after the chained constructor has finished.
		/// While the main constructor runs, it is still null. CommitSearch uses it to pick the
		/// multi-source calls when it holds more than one id.
		/// </summary>
		private List<Guid> _sourceThoughtIds;
		private WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__ _defaultTextColor;
		private WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__ _defaultBackgroundColor;
		/// <summary>
		/// Type colours override the defaults when set. SetType fills them from the chosen type,
		/// and clears them when the type is removed.
		/// </summary>
		private WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__? _typeTextColor;
		private WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__? _typeBackgroundColor;
		private Button _typeButton;
		private Button _tagsButton;
		private _xx_xx_xxx_x__x__x_x___ _tagsPopup;
		private _x__xx_xx____x_x_xxx_x__ _typePopup;
		private HBox _filterBox;
		/// <summary>
		/// Starts from a shared setting and is written back to that setting in Dispose, so the next
		/// dialog opens with the same filter visibility.
		/// </summary>
		private bool _showFilters;
		/// <summary>
		/// Last text height reported by the input widget. UpdateHeight raises it to at least
		/// MinimumTextHeight and stores the result.
		/// </summary>
		private float _textHeight;
		private HBox _toggleBox;
		private WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_ _searchKind = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Normal;

		public bool _xx_xx___x_x_x_xx_x_xxxx { get; set; }

		private string _noTypeLabel = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("PrCE_P\u0010\u0011$</\u0006\0\u001B&\u000Fëû÷ëÔÎËÆ\u0092\u0097³¡½", ""), 0, false);
		/// <summary>
		/// Shown when no tags are chosen. UpdateTagsLabel also appends it after a tag count when
		/// the list of names is too wide.
		/// </summary>
		private string _noTagsLabel = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", ""), 0, false);
		/// <summary>
		/// Tags chosen in the filter bar. CommitSearch applies each one by name to every linked or
		/// created thought. AddTag does not check whether a tag is already present.
		/// </summary>
		private List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx> _selectedTags = new List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>();

		/// <summary>
		/// Filled by CommitSearch with each thought it creates, and with the type or tag it
		/// creates, so callers can read the results after disposal.
		/// </summary>
		public List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx> __xxx_x__xx___xx_xxx_x_ { get; private set; }

		private WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ Brain
		{
			get { return _context.__x_x_xx__xx____x_xx_xxx; }
		}

		private WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_ _relation;

		/// <summary>
		/// Reference size for scaling. A configured font size of 20 gives a scale of 20/16 = 1.25
		/// in BuildLayout.
		/// </summary>
		private readonly float _baseFontSize = 16;
		private readonly float _minimumFontSize = 14;
		/// <summary>
		/// Created at field initialisation, before the constructor body runs. BuildLayout packs it
		/// into _toggleBox and makes each click invert the filter visibility property.
		/// </summary>
		private readonly __xxx__xxxxxx___x_______ _filterToggle =
			new __xxx__xxxxxx___x_______(
				Unscramble(
					"\u0089\u008C\u008E°\u008B`aa8YAXYM/7`\u001C1\u0002\r\u0014\u000BQÄøàïÍÇÃ\u0099ÿ·¾¼\u00AD¥\u0087\u0098\u0098Óubt",
					"ucð\u0014Ó'\u0015"), ButtonStyle.AlwaysBorderless, true);

		/// <summary>
		/// The order of calls matters. BuildLayout creates the buttons and input widget that
		/// AttachEvents and InitializeSearchBox use. InitializeSearchBox resets the button labels,
		/// and SetType or AddTag below may then overwrite them. Colours can be applied only after
		/// the widget exists.
		/// </summary>
		public __xxx_xxxxxxxx____x_xxx(
			 __xxx_xxxx_x_x__x__x_x_x context, Guid sourceThoughtId,
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_ relation,
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_ searchKind)
			: base(context)
		{
			_context = context;
			_sourceThoughtId = sourceThoughtId;
			_relation = relation;
			_searchKind = searchKind;
			_showFilters = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x_x_xx___x_xxx___x_x_x;
			BuildLayout();
			AttachEvents();
			InitializeSearchBox();

			__xxx_x__xx___xx_xxx_x_ = new List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>();
			var settings = Brain._x_x____xxxx__xx__xxx_x.__x__xxxx_x_____xx__;
			_defaultTextColor = settings.__x_xxxx___xx__xxxxx____.__xx_x__x__xxx_xx_x__xx;
			_defaultBackgroundColor = settings.__x_xxxx___xx__xxxxx____.__xxx_xx_x__xx_xxxxxx_;
			UpdateColors();

			// A Child relation to a type or tag thought preselects that thought as a filter. Other
			// kinds of source thought leave the filters empty.
			if (relation == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.Child)
			{
				var sourceThought = context.__x_x_xx__xx____x_xx_xxx._xx_xxxx_xx__x__x_xx_xx_(sourceThoughtId).Thought;
				if (sourceThought.Kind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type)
				{
					SetType(sourceThoughtId);
					// Locks the type button so the preselected type cannot be changed or cleared.
					_typeButton.Sensitive = false;
				}
				else if (sourceThought.Kind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Tag)
				{
					AddTag(sourceThoughtId);
				}
			}
		}

		public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_ ___x_xxxx_x_x_xxx_xxx_x_
		{
			get { return _relation; }
		}

		public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_ _xx_____xx_x___xxx__x_x { get
			{
				return _searchKind;
			}
		}

		private void AttachEvents()
		{
			AttachTagsButton();
			AttachTypeButton();

			// Normalises multi-line text. If the text contains a marker string from Decode, it is
			// split on line feeds, each line is trimmed, and the lines are rejoined with a
			// separator from Decode. For example, "a \n b" becomes "a", separator, "b". A second
			// check then strips another Decode string from the text.
			__x_x__x_x_xxx_x_xx___x._x__x____x_xxxx__xx_x__x += delegate(object sender,
				Ixlerio._x__xx__xx__x_x___xx_x_x.TextRangeChangeEventArgs e)
			{
				if (__x_x__x_x_xxx_x_xx___x._xxxx_xx__xx_xx______xxx.Contains(Decode(";", "]ã+ÄÑ")))
				{
					var lines = __x_x__x_x_xxx_x_xx___x._xxxx_xx__xx_xx______xxx.Split('\n');
					var builder = new StringBuilder();

					var count = 0;
					// count only ensures the separator goes between lines, never before the first
					// one.
					foreach (string line in lines)
					{
						if (count > 0)
						{
							builder.Append(Decode("¾¬", "ZØÛv;¨Ãµ\u0012N½"));
						}

						builder.Append(line.Trim());
						count++;
					}

					__x_x__x_x_xxx_x_xx___x._xxxx_xx__xx_xx______xxx = builder.ToString();
				}

				if (__x_x__x_x_xxx_x_xx___x._xxxx_xx__xx_xx______xxx.Contains(Decode("Î", "")))
				{
					__x_x__x_x_xxx_x_xx___x._xxxx_xx__xx_xx______xxx =
						__x_x__x_x_xxx_x_xx___x._xxxx_xx__xx_xx______xxx.Replace(
							Decode("P", "ê\u009Cv_ú"), "");
				}
			};
		}

		/// <summary>
		/// Clicks are ignored while the type popup reports its open flag, so a second popup is not
		/// stacked over it.
		/// </summary>
		private void AttachTypeButton()
		{
			_typeButton.Clicked += delegate(object sender, EventArgs e)
			{
				if (_typePopup != null && _typePopup._xx___xxx_____x_xxx_xx_)
				{
					return;
				}
				_x_x_xxx__xxx_x__xxxx___();
			};
		}

		/// <summary>
		/// ClosePopups runs first, so at most one type or tags popup exists. The popup is anchored
		/// to the type button's bounds, widened to 300 and shifted down by _popupOffset. It starts
		/// from the current _selectedTypeId.
		/// </summary>
		public void _x_x_xxx__xxx_x__xxxx___()
		{
			ClosePopups();

			Rectangle bounds = __xx__x___xxxx__xxx_x_xx.
				_xx_x______xx_xxxx_x_x_(_typeButton);
			bounds.Width = 300;
			bounds.Top += _popupOffset;

			_typePopup = new _x__xx_xx____x_x_xxx_x__(Content, bounds, _typeButton.ParentWindow,
				Brain, _selectedTypeId, true, true,
				WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
					Decode("\u0093·\u0084\u0080\u009C\u009D,]xxkBDGj3'?3/\u0010\u0002\u0017\n®ÆýæõÄÄåÁÏ£",
						"þ\u009CÄw\u0011VË«7"), 0, false));
			// Acts only when the event's count is above zero. If the input widget has focus, focus
			// moves to the type button while the selection is applied. Focus returns to the input
			// only if the selection was accepted.
			_typePopup.__x_xxx__x_xx__x_xx_x_xx += delegate(object sender,
				_xx__x__xxxxx__xx___xx_x e)
			{
				if (e._x__xx__x__xx__xxx_x___ > 0)
				{
					if (__x_x__x_x_xxx_x_xx___x.HasFocus)
					{
						_typeButton.SetFocus();
					}

					if (ApplyTypeSelection(_typePopup, e.___x___xxx_x____x_x_x_))
					{
						__x_x__x_x_xxx_x_xx___x.SetFocus();
					}
				}
			};

			// When the popup invokes this callback, it is disposed.
			_typePopup.__x_x_x___xxxx_xxxxx__ = delegate { _typePopup.Dispose(); };
		}

		/// <summary>
		/// Trims the name first. A name that is empty after trimming returns an error response with
		/// a message from Decode and never reaches brain. Otherwise the trimmed name is created
		/// under parentId.
		/// </summary>
		public static WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx_x_xx_x__xxxxx____
			__xxx___x____x__x_x(
			WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ brain, Guid parentId, string name)
		{
			string trimmedName = name.Trim();

			if (trimmedName.Length == 0)
			{
				return
					WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx_x_xx_x__xxxxx____>.
						CreateError(
							new[] { Decode("dPUZf.55\u000C\u0006\u0004W\u001Cà¬ö÷ÑÜÖ\u0098", "") });
			}

			return
				brain._xxx_xxxxx_xx_x___xxx_x(
					parentId, trimmedName, ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x
						.__xxxx____xx___xxxx___x);
		}

		/// <summary>
		/// Returns false only when a new entry was requested with blank text. In that case the
		/// popup shows an error and stays open. Existing entries set the type. New entries are
		/// created with Guid.Empty as parent and selected if creation succeeds. The third kind
		/// clears the type. A failed creation still counts as applied: the error is logged and the
		/// popup closes. Colours are refreshed in every case.
		/// </summary>
		private bool ApplyTypeSelection(
			____x_xx_x_x_x_____xxxx popup, ListItemBase selection)
		{
			var applied = true;

			if (selection._xx_xx_xxxx_xxxx_x_xx___ == ___xxx_x_x___x_x_____.Existing)
			{
				SetType(selection.___x_xxx_x_x_x__x_x__x_x.Id);
			}
			else if (selection._xx_xx_xxxx_xxxx_x_xx___ == ___xxx_x_x___x_x_____.__x__xxx____xxxx_)
			{
				if (popup.____xxxxx_x_x_xx_x_xx_.Trim().Length == 0)
				{
					applied = false;
					popup._xxx_x_x__xx_xxxxx___xx_(
						WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
							Decode("ÇôëìÇÊÑ\u0095\u0087§¤²¬¤¢\u0092\u0097g", ""), 0, false), true);
				}
				else
				{
					var result = __xxx___x____x__x_x(Brain, Guid.Empty, popup.____xxxxx_x_x_xx_x_xx_);
					if (((WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx_x_xx_x__xxxxx____>)result).Succeeded())
					{
						SetType(result.Id);
					}
					else
					{
						Logger.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("cMZV$,o\"2D\u0008\0\u001CáóëµèËÅÄß×²í\u00A0¢\u0092\u008CÐ\u008CÎ{", ""), new object[]{popup.____xxxxx_x_x_xx_x_xx_}), 171);
					}
				}
			}
			else if (selection._xx_xx_xxxx_xxxx_x_xx___ == ___xxx_x_x___x_x_____.___x_x_x_xx_xxx_x_xxxxx)
			{
				SetType(null);
			}

			UpdateColors();

			if (applied && popup != null)
			{
				popup.Dispose();
			}

			return applied;
		}

		/// <summary>
		/// Looks up the type by id with Single, so the id must match exactly one entry or an
		/// InvalidOperationException is thrown. The type's name becomes the button label, and its
		/// colours are stored for UpdateColors. Callers must call UpdateColors themselves.
		/// </summary>
		private void SetType(Guid? typeId)
		{
			_selectedTypeId = typeId;
			if (_selectedTypeId.HasValue)
			{
				var type =
					((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._x_xxxx___x_xxx_xx__xx_<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>) Brain.__xxxxx_x_xx__x__xx_xx())
						._x__x_x_xxx_xxx____xx___()
						.Single(candidate => candidate.Id == _selectedTypeId);
				_typeButton.Label = type.Name;

				_typeBackgroundColor = type._xxx___xx___x_x_xx__x___;
				_typeTextColor = type.__x_____x___x__x;
			}
			else
			{
				_typeButton.Label = _noTypeLabel;
				_typeTextColor = null;
				_typeBackgroundColor = null;
			}
		}

		/// <summary>
		/// Like the type button, a click is ignored while the tags popup reports its open flag.
		/// </summary>
		private void AttachTagsButton()
		{
			_tagsButton.Clicked += delegate(object sender, EventArgs e)
			{
				if (_tagsPopup != null && _tagsPopup._xx___xxx_____x_xxx_xx_)
				{
					return;
				}
				_xx_xxx________x_____x_();
			};
		}

		/// <summary>
		/// Hides and disposes each popup that exists and is not already disposed. This makes
		/// repeated calls harmless.
		/// </summary>
		private void ClosePopups()
		{
			if (_tagsPopup != null && !_tagsPopup.IsDisposed)
			{
				_tagsPopup.Hide();
				_tagsPopup.Dispose();
			}

			if (_typePopup != null && !_typePopup.IsDisposed)
			{
				_typePopup.Hide();
				_typePopup.Dispose();
			}
		}

		/// <summary>
		/// Opens the tags popup the same way as the type popup, passing the ids of the currently
		/// chosen tags.
		/// </summary>
		public void _xx_xxx________x_____x_()
		{
			ClosePopups();

			Rectangle bounds = __xx__x___xxxx__xxx_x_xx.
				_xx_x______xx_xxxx_x_x_(_tagsButton);
			bounds.Width = 300;
			bounds.Top += _popupOffset;

			_tagsPopup = new _xx_xx_xxx_x__x__x_x___(Content,
				bounds, _tagsButton.ParentWindow, Brain,
				GetTagIds(), true, true,
				WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
					Decode(
						"\u000E893\t\nZ/êæåðöÑüÁÕ±\u00AD½¢´\u0081\u0098Ü¸r{fqspJUJ",
						"\u001FKüâÎ\u0018\u00ADÖÍ"), 0, false));

			_tagsPopup.__x_xxx__x_xx__x_xx_x_xx += delegate(object sender,
				_xx__x__xxxxx__xx___xx_x e)
			{
				if (e._x__xx__x__xx__xxx_x___ > 0)
				{
					// Under a Child relation, the tag that is the source thought cannot be
					// deselected. Its item flag is forced back to true, and ApplyTagSelection is
					// skipped. That same flag is what ApplyTagSelection reads to choose between
					// add and remove.
					if (e.___x___xxx_x____x_x_x_.___x_xxx_x_x_x__x_x__x_x.Id
					    == _sourceThoughtId
					    && _relation == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.Child)
					{
						e.___x___xxx_x____x_x_x_._x_xx___xxx_xxxxx_x_x_x = true;
					}
					else
					{
						ApplyTagSelection(_tagsPopup, e.___x___xxx_x____x_x_x_);
					}
				}
			};

			// When the popup invokes this callback, it is disposed.
			_tagsPopup.__x_x_x___xxxx_xxxxx__ = delegate() { _tagsPopup.Dispose(); };
		}

		/// <summary>
		/// Trims the input, replaces one Decode string with another, then splits on ';'. Each part
		/// is trimmed, and empty parts are skipped. For example, "red; ;blue" leads to two creation
		/// calls, provided the replacement leaves those parts unchanged. Each successful creation
		/// reports the new id through onTagCreated, and the other outcomes are logged.
		/// </summary>
		public static void _xxx___xx___x_x___xxx___(
			WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ brain, Guid parentId, string names,
			Action<Guid> onTagCreated)
		{
			string trimmedNames = names.Trim();
			if (trimmedNames.Length > 0)
			{
				trimmedNames = trimmedNames.Trim();
				trimmedNames = trimmedNames.Replace(
					Decode("\u008F", "ëªw\u0095\u0081ð"),
					Decode("r", "}¡\u0094\u0095ÕíuËù"));

				var parts = trimmedNames.Split(';');
				foreach (string part in parts)
				{
					var tagName = part.Trim();

					if (tagName.Length > 0)
					{
						var result = brain.__xx_x__xx_x__x_xxx_xxxx(parentId, tagName,
							___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxxx____xx___xxxx___x);
						if (((WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx_x_xx_x__xxxxx____>)result).
							Succeeded() && onTagCreated != null)
						{
							onTagCreated(result.Id);
						}
						else
						{
							Logger.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("", ">Ð\u008B&ÂÔ·»õ"), new object[]{tagName}), 256);
						}
					}
				}
			}
		}

		/// <summary>
		/// For an existing item, the item's flag decides whether the tag is added or removed. For a
		/// new entry with blank text, the popup shows an error and stays open. Otherwise the tags
		/// are created with Guid.Empty as parent and each one is selected. The popup is then
		/// disposed and a fresh one opened, so the list includes the new tags.
		/// </summary>
		private void ApplyTagSelection(
			____x_xx_x_x_x_____xxxx popup, ListItemBase selection)
		{
			if (selection._xx_xx_xxxx_xxxx_x_xx___ == ___xxx_x_x___x_x_____.Existing)
			{
				if (selection._x_xx___xxx_xxxxx_x_x_x)
				{
					AddTag(selection.___x_xxx_x_x_x__x_x__x_x.Id);
				}
				else
				{
					RemoveTag(selection.___x_xxx_x_x_x__x_x__x_x.Id);
				}

				UpdateTagsLabel();
			}
			else if (selection._xx_xx_xxxx_xxxx_x_xx___ == ___xxx_x_x___x_x_____.__x__xxx____xxxx_)
			{
				if (popup.____xxxxx_x_x_xx_x_xx_.Trim().Length == 0)
				{
					popup._xxx_x_x__xx_xxxxx___xx_(
						WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
							Decode("\u0008) )\0\u000F\nX8êÿ÷ëáéÏØÙ", "k\u0084|Øxw\u0098"), 0, false), true);
				}
				else
				{
					_xxx___xx___x_x___xxx___(Brain, Guid.Empty, popup.____xxxxx_x_x_xx_x_xx_,
						delegate(Guid tagId) { AddTag(tagId); });
					UpdateTagsLabel();
					
					if (popup != null)
					{
						popup.Dispose();
						_xx_xxx________x_____x_();	
					}
				}
			}
		}

		/// <summary>
		/// Looks up the tag by id with Single, so the id must match exactly one tag. The tag is
		/// appended and the button label refreshed.
		/// </summary>
		private void AddTag(Guid tagId)
		{
			var tag =
				((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._x_xxxx___x_xxx_xx__xx_<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>) Brain._____xx___x____xx____())
					._x__x_x_xxx_xxx____xx___()
					.Single(candidate => candidate.Id == tagId);
			_selectedTags.Add(tag);

			UpdateTagsLabel();
		}

		/// <summary>
		/// Looks up the tag the same way and removes it from the selection. This relies on the
		/// looked-up object comparing equal to the stored one.
		/// </summary>
		private void RemoveTag(Guid tagId)
		{
			var tag =
				((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._x_xxxx___x_xxx_xx__xx_<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>) Brain._____xx___x____xx____())
					._x__x_x_xxx_xxx____xx___()
					.Single(candidate => candidate.Id == tagId);
			_selectedTags.Remove(tag);

			UpdateTagsLabel();
		}

		/// <summary>
		/// Joins the tag names with a separator from Decode. No names gives _noTagsLabel. If the
		/// joined label is wider than FilterButtonWidth, it is replaced by the count, a Decode
		/// separator and _noTagsLabel. For example, five long names become "5", separator,
		/// _noTagsLabel.
		/// </summary>
		private void UpdateTagsLabel()
		{
			var names = GetTagNames();
			var label = string.Join(Decode("Q¤", "\u0083aÆÑ\t5=^<\rêÄ"), names);
			if (label == "")
			{
				label = _noTagsLabel;
			}

			_tagsButton.Label = label;

			if (_tagsButton.Surface.GetPreferredSize(false).Width > FilterButtonWidth)
			{
				_tagsButton.Label = names.Count + Decode("\u0096", "3ì@Vb\u0007") + _noTagsLabel;
			}
		}

		/// <summary>
		/// Names are read again from Brain's tag collection by id, not taken from the stored tag
		/// objects.
		/// </summary>
		private List<string> GetTagNames()
		{
			var names = new List<string>();

			foreach (var tag in _selectedTags)
			{
				names.Add(((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x._x_xxxx___x_xxx_xx__xx_<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx>) Brain._____xx___x____xx____())
					._x_xxx_x_xxxx_xxxx_xx_(tag.Id).___x__xx____xxxxx_xxxx);
			}

			return names;
		}

		private List<Guid> GetTagIds()
		{
			var ids = new List<Guid>();

			foreach (var tag in _selectedTags) ids.Add(tag.Id);

			return ids;
		}

		/// <summary>
		/// Chains to the main constructor with the first id, so sourceThoughtIds must contain at
		/// least one element. The full list is stored only afterwards.
		/// </summary>
		public __xxx_xxxxxxxx____x_xxx(
			 __xxx_xxxx_x_x__x__x_x_x context, List<Guid> sourceThoughtIds,
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_ relation,
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_
			searchKind) : this(context, sourceThoughtIds[0], relation,
			searchKind)
		{
			_sourceThoughtIds = sourceThoughtIds;
		}

		/// <summary>
		/// Reads the first four characters of key and sums them into a char seed. Each character is
		/// XORed with (seed + index * 7) % 255. For example, a seed of 300 gives masks of 45 at
		/// index 0 and 52 at index 1. Unscramble below uses the same algorithm.
		/// </summary>
		private static string Decode(string text, string key)
		{
			var seed = (char) ( key[0] + key[1] +
			                             key[2] + key[3]);
			var chars = text.ToCharArray();

			for (var index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(chars[index] ^
				                                        (seed + index * 7) % 255);
			}

			return new string(chars);
		}

		/// <summary>
		/// Points the input widget at the source thought and selects the collection it searches:
		/// types, tags, or thoughts for every other kind. When the widget raises its event, the
		/// whole dialog is disposed, and that commits the search.
		/// </summary>
		private void InitializeSearchBox()
		{
			__x_x__x_x_xxx_x_xx___x.__xxxx_xx_x_xxxxxxx__xx_ = _sourceThoughtId;

			if (_searchKind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type)
			{
				__x_x__x_x_xxx_x_xx___x.__xxx_____xx__xx____x_xx = WelreLio.____xx_x_xxxxx_xxxxx___.___x__xx_xxxx___xx___x__.Types;
			}
			else if (_searchKind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Tag)
			{
				__x_x__x_x_xxx_x_xx___x.__xxx_____xx__xx____x_xx = WelreLio.____xx_x_xxxxx_xxxxx___.___x__xx_xxxx___xx___x__.Tags;
			}
			else
			{
				__x_x__x_x_xxx_x_xx___x.__xxx_____xx__xx____x_xx = WelreLio.____xx_x_xxxxx_xxxxx___.___x__xx_xxxx___xx___x__.Thoughts;
			}

			__x_x__x_x_xxx_x_xx___x._xx_x_x_xxx_____x___ += delegate { Dispose(); };

			__x_x__x_x_xxx_x_xx___x._xxxx_x_____x_xxx____xx_(1024);

			// These defaults are written before the constructor's Child-relation preselection,
			// which may overwrite them.
			_typeButton.Label = _noTypeLabel;
			_tagsButton.Label = _noTagsLabel;
		}

		/// <summary>
		/// Empties the input text before calling the widget's follow-up method.
		/// </summary>
		public void _xx_xx_xx_x_xx_xx_x_x___()
		{
			__x_x__x_x_xxx_x_xx___x._xxxx_xx__xx_xx______xxx = "";
			__x_x__x_x_xxx_x_xx___x.__xx_xxxx_xx_____xxx__();
		}

		/// <summary>
		/// Runs from Dispose. Nothing happens when the widget text is blank and no items are
		/// picked. The Shift key is read at commit time, not when the items were picked.
		/// </summary>
		private void CommitSearch()
		{
			var items = __x_x__x_x_xxx_x_xx___x.____x_x__x__xxxx__x_xx__(out var text);

			if (__x_x__x_x_xxx_x_xx___x._xxxx_xx__xx_xx______xxx.Trim().Length == 0 && items.Count() == 0)
			{
				return;
			}

			if (_searchKind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Normal)
			{
				if (items.Count() > 0)
				{
					foreach (var item in items)
					{
						// Links each picked item to the source thought with the dialog's relation.
						Brain.___x_x_x__xx___x_x_xxx(_sourceThoughtId, item._x__xxxx__x_x_____x_x, _relation);

						// With Shift held, the extra Brain call gets the source first for a Parent
						// relation and the item first for a Child relation.
						if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift))
						{
							if (_relation == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.Parent)
							{
								Brain._x_x_xxxxxxxx___x_xxxx_x(_sourceThoughtId, item._x__xxxx__x_x_____x_x);
								
							}
							else if (_relation == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.Child)
							{
								Brain._x_x_xxxxxxxx___x_xxxx_x(item._x__xxxx__x_x_____x_x, _sourceThoughtId);
							}
						}

						if (_selectedTags.Count > 0)
						{
							foreach (var tag in _selectedTags)
							{
								Brain.__xx_x__xx_x__x_xxx_xxxx(item._x__xxxx__x_x_____x_x, tag.Name, ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxxx____xx___xxxx___x);
							}
						}
					}
				}

				// New thoughts are created only from non-blank text. includeAll is true for a None
				// relation or when the shared setting allows it.
				if (text.Trim().Length > 0)
				{
					var includeAll = _relation == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.None ||
					                ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxx_______x_xx____xx___;

					var created = Brain._xxxxxxxxx_xx__xx_xxx__x(_sourceThoughtId,
						_relation, text,
						WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Normal,
						_selectedTypeId, ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x
							.__xxxx____xx___xxxx___x, true, includeAll);

					if (!((WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x__xx__x________xx__x>)created).Failed())
					{
						foreach (var thought in created.Thoughts)
						{
							Brain.
								_x__x_x_xx_xxx__xx___(thought.Id);

							if (_selectedTags.Count > 0)
							{
								foreach (var tag in _selectedTags)
								{
									Brain.__xx_x__xx_x__x_xxx_xxxx(thought.Id, tag.Name, ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxxx____xx___xxxx___x);
								}
							}

							// The Shift call for created thoughts applies only when exactly one
							// thought was created and the relation is Parent.
							if (created.Thoughts.Count == 1 &&
								Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift) &&
								_relation == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.Parent)
							{
								Brain._x_x_xxxxxxxx___x_xxxx_x(_sourceThoughtId, thought.Id);
							}

							__xxx_x__xx___xx_xxx_x_.Add(thought);
						}
					}
				}
			}
			else if (_searchKind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type)
			{
				WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx_x_xx_x__xxxxx____ typeResult;
				// More than one source id uses the multi-source call. Otherwise the single source
				// id is used.
				if (_sourceThoughtIds != null && _sourceThoughtIds.Count > 1)
				{
					typeResult = Brain._x_xx_x_xx_xx_____x_x_xx(_sourceThoughtIds, __x_x__x_x_xxx_x_xx___x._xxxx_xx__xx_xx______xxx.Trim(),
						___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxxx____xx___xxxx___x);
				}
				else
				{
					typeResult = Brain._xxx_xxxxx_xx_x___xxx_x(_sourceThoughtId,
						__x_x__x_x_xxx_x_xx___x._xxxx_xx__xx_xx______xxx.Trim(), ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxxx____xx___xxxx___x);
				}

				if (!((WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx_x_xx_x__xxxxx____>)typeResult).Succeeded())
				{
                	// On failure, only the first error is logged. Nothing is added to the results.
                	Logger.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("", "") + typeResult.Errors[0], Array.Empty<object>()), 418);
					return;
				}

				var type = Brain._xx_xxxx_xx__x__x_xx_xx_(typeResult.Id).Thought;
				__xxx_x__xx___xx_xxx_x_.Add(type);

				// A Guid.Empty source skips the follow-up Brain call for the new type.
				if (_sourceThoughtId != Guid.Empty)
				{
					Brain.__xxx_x__x___x__xxx_xx__(typeResult.Id, true);
				}
			}
			else if (_searchKind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Tag)
			{
				WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx_x_xx_x__xxxxx____ tagResult;
				// The condition is the reverse of the type branch. Null or a single id uses the
				// single-source call.
				if (_sourceThoughtIds == null || _sourceThoughtIds.Count <= 1)
				{
					tagResult = Brain.__xx_x__xx_x__x_xxx_xxxx(_sourceThoughtId, __x_x__x_x_xxx_x_xx___x._xxxx_xx__xx_xx______xxx.Trim(),
						___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxxx____xx___xxxx___x);
				}
				else
				{
					tagResult = Brain.__x__xx_x_xxxx___xxxx(_sourceThoughtIds,
						__x_x__x_x_xxx_x_xx___x._xxxx_xx__xx_xx______xxx.Trim(),
						___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxxx____xx___xxxx___x);
				}

				if (!((WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._xx_x_xx_x__xxxxx____>)tagResult).Succeeded())
				{
                	Logger.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(Decode("c_FT0i#2*\u0011\u0005\u001D\u001D¡üçùèÃÃÆ\u0099´¦©ïü", "") + tagResult.Errors[0], Array.Empty<object>()), 436);
					return;
				}

				var tag = Brain._xx_xxxx_xx__x__x_xx_xx_(tagResult.Id).Thought;
				__xxx_x__xx___xx_xxx_x_.Add(tag);
			}
		}

		private void UpdateColors()
		{
			UpdateTextColor();
			UpdateBackgroundColor();
		}

		/// <summary>
		/// The type colour takes precedence over the default from Brain's settings. Both pass
		/// through the same conversion helper.
		/// </summary>
		private void UpdateTextColor()
		{
			Color textColor;
			if (_typeTextColor.HasValue)
			{
				textColor = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(_typeTextColor.Value);
			}
			else
			{
				textColor = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(_defaultTextColor);
			}

			__x_x__x_x_xxx_x_xx___x.TextColor = textColor;
		}

		private void UpdateBackgroundColor()
		{
			if (_typeBackgroundColor != null)
			{
				__x_x__x_x_xxx_x_xx___x.BackgroundColor = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(_typeBackgroundColor.Value);
			}
			else
			{
				__x_x__x_x_xxx_x_xx___x.BackgroundColor = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(_defaultBackgroundColor);
			}
		}

		/// <summary>
		/// Commits first, then raises the event so handlers see the results. It then queues a call
		/// on the input widget through Application.Invoke and saves the filter visibility to the
		/// shared setting. Base disposal comes last.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			CommitSearch();

			if (_xx_____x___xxx_xxxx___x != null)
			{
				_xx_____x___xxx_xxxx___x(this, EventArgs.Empty);
			}

			Application.Invoke(() => { __x_x__x_x_xxx_x_xx___x._xx_xxxxx__x__x__x____x_(); }, true);

			___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x_x_xx___x_xxx___x_x_x = _showFilters;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Half the dialog width, less 14 on the unflagged platform. With Width 320 this gives 160
		/// or 146. It reads the current Width, so it depends on BuildLayout having set Width first.
		/// </summary>
		private double FilterButtonWidth
		{
			get
			{
				if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___)
					return Width / 2;
				return Width / 2 - 14;
			}
		}

		public WelreLio.____x_xxx__xxx___x_x_.___xxx_x___xx__x__x__x__._xxxx__x___xx____xxx__xx __x_x__x_x_xxx_x_xx___x
		{
			get;
			private set;
		}

		/// <summary>
		/// Setting the current value does nothing. Any change re-runs UpdateFilterState, which also
		/// resizes the dialog.
		/// </summary>
		public bool __xx_xxx__x_x_xxxx__x_x_
		{
			get { return _showFilters; }
			set
			{
				if (_showFilters == value)
					return;

				_showFilters = value;
				UpdateFilterState();
			}
		}

		private bool IsNormalSearch
		{
			get { return _searchKind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Normal; }
		}

		/// <summary>
		/// Scale is the configured font size divided by 16, never below 1. A size of 20 gives Width
		/// 400, and 12 gives 320. The initial Height of 56 is replaced by UpdateHeight.
		/// </summary>
		private void BuildLayout()
		{
			float scale = Math.Max(1, ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._xxx___x__x_x__x_xx__x_x / _baseFontSize);

			Width = Math.Round(320 * scale);
			Height = 56;

			var root = new VBox
			{
				Spacing = 0,
				Margin = 0,
				ExpandVertical = false
			};
			Content = root;
			
			var searchRow = new HBox
			{MarginTop = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ? 6 : 5};
			root.PackStart(searchRow);

			if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___)
			{
				searchRow.Spacing = 6;
			}
			else
			{
				searchRow.Spacing = 3;
			}
			
			__x_x__x_x_xxx_x_xx___x = new WelreLio.____x_xxx__xxx___x_x_.___xxx_x___xx__x__x__x__._xxxx__x___xx____xxx__xx
				(_context, WelreLio.____x_xxx__xxx___x_x_.___xxx_x___xx__x__x__x__._xxxx__x___xx____xxx__xx.__x__xx___xx_x__xxx____.__xxx_x__x__xx_x_x_xx___,
				false, true, false, false, false, false, false, false, false);
			__x_x__x_x_xxx_x_xx___x.__x_x___x_x___xxxx____x_ = -8;
			
			// Hints for Type and Tag searches are set after UiDelay.
			_xx__x_x__xx_x_____x_x_._x__x___x_xxx___x_xxx___(
				UiDelay, delegate
				{
					if (_searchKind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type)
					{
						__x_x__x_x_xxx_x_xx___x._xxx_xx_xxx___x_x___x_x = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Unscramble("\u007F+(<89K/\u0001\u001FàüêÂõËÞÕÑ´é\u009A½³\u0096\u008D\u0099\u008CT~~pRBGT", "\u000Eã±\u0097s"), 0, false);
					}
					else if (_searchKind == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Tag)
					{
						__x_x__x_x_xxx_x_xx___x._xxx_xx_xxx___x_x___x_x = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Unscramble("", "\u0084âîoFWê 1P\u001A9"), 0, false);
					}

					return false;
				});
			// With Width 320, the widget gets 304 and sits 8 in from each side.
			__x_x__x_x_xxx_x_xx___x.WidthRequest = Width - 16;
			__x_x__x_x_xxx_x_xx___x.MarginLeft = 8;

			// The configured font size is used, but never below 14.
			var searchFont = Font.FromName(___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_.____x__xx___xxxx_xxx___x._x_x____xxxx__xx__xxx_x.__x__xxxx_x_____xx__.____xxxx_x__xxxxx__xxx__)
				.WithSize(Math.Max(_minimumFontSize, ___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._xxx___x__x_x__x_xx__x_x));
			__x_x__x_x_xxx_x_xx___x.Font = searchFont;

			// Height events that arrive after disposal only store the value.
			__x_x__x_x_xxx_x_xx___x._xxxx__x_xxxx___x____xxx += delegate(object sender,
				Ixlerio._xx__xxxx_xxxxx_xxx_____.___xxxxxxx_x__xx__x___ e)
			{
				_textHeight = e.___x_xxx__x_xxxxx_x__xx_;
				if (!IsDisposed)
				{
					UpdateHeight();
				}
			};

			searchRow.PackStart(__x_x__x_x_xxx_x_xx___x);

			// Starts hidden. UpdateFilterState decides visibility.
			_filterBox = new HBox
				{VerticalPlacement = WidgetPlacement.Center, MarginTop = 6, Visible = false};

			if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___)
				_filterBox.HeightRequest = 24;

			root.PackStart(_filterBox);

			// Filter buttons use 80% of the row font size, so 16 becomes 12.8.
			var buttonFont = searchRow.Font.WithSize(searchRow.Font.Size * 0.8);
			
			_typeButton = new _x____x__x_x__xxx____x_
			{
				Font = buttonFont, MarginLeft = FilterButtonMargin, MinWidth = FilterButtonWidth,
				WidthRequest = FilterButtonWidth
			};
			_filterBox.PackStart(_typeButton);
			
			_tagsButton = new _x____x__x_x__xxx____x_
			{
				Font = buttonFont, MarginRight = FilterButtonMargin, MinWidth = FilterButtonWidth,
				WidthRequest = FilterButtonWidth
			};
			_filterBox.PackStart(_tagsButton);

			// When the shared flag is false, both filter buttons are hidden and replaced by a text
			// label and upgradeButton. Clicking upgradeButton calls the setting's method with null
			// and false.
			if (!___xx__x_x__x_______x.____xxxxx_x__x_x_xx_xxx_)
			{
				_tagsButton.Visible = false;
				_typeButton.Visible = false;

				_filterBox.PackStart(new _x____xxx__x_x__x__x_xx(
					WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
						Unscramble("9ôèñÞÆÀÄÞÑ«â\u0087£\u0091\u008D\u009C·\u0093aXr}RaAfO+", "Åä²\"_Ì?M\u0085{Þ"), 0, false))
				{
					MarginBottom = 2,
					MarginLeft = 5
				});

				var upgradeButton = new __xxx__xxxxxx___x_______(
					___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_._x____x_x__xxx_x_xx__x_x(
						Unscramble("\u000FBNM_BCYM@^XUS&8!'-C@?=F;\u001777\u001F\u0011\u0017\u0012\u001BZH0.>((;\u000f0$\u0016\n\u0018\u0002\u001C·©²©¯¬§¥¦¨ª³çéÏÊÜ³ÿü\u009A\u008A®¨ÃÚØ¯¡",
							"EÜ\u008Bæ]FÛv\u0083T\u009BÉå")), ButtonStyle.Flat);
				upgradeButton._xx__x_xx__xx___xx_x___x += delegate(object sender, EventArgs e)
				{
					___xx__x_x__x_______x._xx_xxxxxx__x___x_xx_xx(null, false);
				};

				_filterBox.PackStart(upgradeButton);
			}

			// Only a Normal search shows the filter toggle.
			_toggleBox = new HBox
				{HeightRequest = 18, Visible = IsNormalSearch, MarginTop = 8};

			root.PackStart(_toggleBox);

			_toggleBox.PackEnd(_filterToggle);
			_filterToggle._xx__x_xx__xx___xx_x___x += delegate(object sender,
				EventArgs e) { __xx_xxx__x_x_xxxx__x_x_ = !__xx_xxx__x_x_xxxx__x_x_; };

			UpdateFilterState();
		}

		protected override double _x____x_xx__xx_x____xxx_
		{
			get { return -HeaderHeight; }
		}

		private void UpdateHeight()
		{
			// Example: a reported height of 12 is raised to 20, giving 20 + 18 + 12 = 50, or 52 on
			// the flagged platform. An open filter bar adds 24.
			var showFilterBar = _showFilters && IsNormalSearch;

			_textHeight = Math.Max(_textHeight, MinimumTextHeight);
			var height = _textHeight + HeaderHeight
			                + BottomPadding;

			if (showFilterBar)
				height = height + FilterBarHeight;

			Height = height;
		}

		/// <summary>
		/// The filter bar shows only when filters are on and the search is Normal. This choice
		/// drives the toggle's appearance, the height, the toggle margin and the bar's visibility.
		/// After 10, the widget's bottom padding is set: 24 + 4 = 28 with the bar, or 4 without it
		/// (30 or 6 on the flagged platform). A hint matching the search kind is set after UiDelay,
		/// with extra text appended when the bar is shown.
		/// </summary>
		private void UpdateFilterState()
		{
			string hint;

			var showFilterBar = _showFilters && IsNormalSearch;

			_filterToggle._x____xx_xxx_x__xxx_x_xx = showFilterBar
				? _xx__x_x__xx_x_____x_x_.
					_x_______xx_____x_xxxx__(
						Unscramble(
							"ñÄÖø³©¦¸ó\u00A0\u008E\u0081\u0092ug\u007F8TIJU\\3i\u000C (\u0017\u0005\u001F\u000BQÇÿæôÕüÀ\u0099Î««",
							"\u0011\u0083/ác"), true)
				: _xx__x_x__xx_x_____x_x_.
					_x_______xx_____x_xxxx__(
						Unscramble("", ""),
						true);

			UpdateHeight();

			if (showFilterBar)
			{
				_toggleBox.MarginTop = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___
					? 1
					: 8;
			}
			else
			{
				_toggleBox.MarginTop = 7;
			}

			_filterBox.Visible = showFilterBar;

			_xx__x_x__xx_x_____x_x_._x__x___x_xxx___x_xxx___(10, delegate
			{
				__x_x__x_x_xxx_x_xx___x.__xx__xx___xx_x_x_xxx = showFilterBar ? FilterBarHeight + TextPaddingBottom : TextPaddingBottom;
				return false;
			});

			switch (_searchKind)
			{
				case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Tag:
					hint = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Unscramble(
						"¯\u009B\u0098mgh8^VNSM%\u0013&:)\u0004\u0002\u0005V+îâáüÊÝäÖÙ\u008B\u00AD¾¿", "Ì\u001Fæ\u0019}9TCõ"), 0, false);
					break;

				case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Type:
					hint = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Unscramble(
						"YMJ^V'i\r'9\u0002\u001E\u0014,\u0017éøóóÖ\u0087äßÑ°«»®µ\u0091\u009F\u0093³dav",
						"\u0092Àbg\u009DÛÇ{#\u00A0\u0004#K"), 0, false);
					break;

				case WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Normal:
				default:
					hint = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Unscramble(
						"\u0084®¯¹³\u0084Ä²\u008AefzpHKED_W2c\03\r\u001C\u0017\u001F\nËíþÿ", "\u000F\u0086RØ&ÇXÎÌ"), 0, false);
					break;
			}

			if (showFilterBar)
			{
				hint = hint + Unscramble("_ú\u00AD", "\u0004ÎcI") +
				          WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Unscramble("", ""), 0, false);
			}

			_xx__x_x__xx_x_____x_x_._x__x___x_xxx___x_xxx___(UiDelay, delegate
			{
				__x_x__x_x_xxx_x_xx___x._xxx_xx_xxx___x_x___x_x = hint;
				return false;
			});

			// Focus returns to the input after every filter change.
			__x_x__x_x_xxx_x_xx___x.SetFocus();
		}

		protected override void _x_xx__x__x_xxxxxx_xxx_x()
		{
			__x_x__x_x_xxx_x_xx___x.SetFocus();
		}

		/// <summary>
		/// Same algorithm as Decode: a seed summed from the first four key characters, and an XOR
		/// mask of (seed + index * 7) % 255 for each character.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			var seed = (char) (key[0] + key[1] +
			                         key[2] + key[3]);
			var chars = text.ToCharArray();

			for (var index = 0; index < chars.Length; index++)
			{
				chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);
			}

			return new string(chars);
		}
	}
}
