/*
 * A notes editor panel built on an Xwt VBox. It keeps a zoom value clamped to 0.5–1.5, stores it
 * both on _xxxx__x_x____x___xx____ and in settings, and applies it to _xxxx_x_x__xx_x____x_x__ as
 * two derived integers. Several read-only flags inspect the range between __x_xxxxx___xx__xxx__x
 * and __xxx_x_x_xx_x_x_xx_x__x of _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_ through
 * __x_xxxxxxx_x___x_xx___. ___x__x__xxx_xxx_xxxx__ sorts a position into one of four
 * _xx_x__x___x_xxxx_xxx___ values, and _x___xx___x_x_xx__xxxxx dispatches on that value.
 * ___xx___xxx_xx___x__x_xx opens a form and, when the form raises its event, writes a result back
 * to the original position.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public partial class _x_x_xx_xxxx__x___xx_xx_ : Xwt.VBox, Ixlerio.______x_xx____xxx_xx_x_.IIxlerioNotesEditor
	{
		/// <summary>
		/// The getter uses a nonzero NotesZoom on _xxxx__x_x____x___xx____ and falls back to the
		/// settings value when that object is null or its NotesZoom is 0. The setter clamps the
		/// value to 0.5..1.5 (2.0 becomes 1.5) and writes it to both places. When the object is
		/// null, nothing is stored.
		/// </summary>
		public double _xx___x__x_xx_x__x_x___x
		{
			get
			{
				if (_xxxx__x_x____x___xx____ != null)
				{
					if (_xxxx__x_x____x___xx____.NotesZoom != 0)
					{
						return _xxxx__x_x____x___xx____.NotesZoom;
					}
					else
					{
						return _x_xx__xx__x_xxx___x_xx_.Settings._xx__x_xx__x__xx__x_xx__;
					}
				}
				else
				{
					return _x_xx__xx__x_xxx___x_xx_.Settings._xx__x_xx__x__xx__x_xx__;
				}
			}
			set
			{
				if (_xxxx__x_x____x___xx____ != null)
				{
					double fontSize = value;
					if (fontSize < 0.5)
					{
						fontSize = 0.5;
					}
					if (fontSize > 1.5)
					{
						fontSize = 1.5;
					}
					_xxxx__x_x____x___xx____.NotesZoom = fontSize;
					_x_xx__xx__x_xxx___x_xx_.Settings._xx__x_xx__x__xx__x_xx__ = fontSize;
				}
				// This runs even when nothing was stored, so the editor is resynced with whatever
				// the getter now returns.
				_xx__xxx_xx_xx_x_xx__x__();
			}
		}

		/// <summary>
		/// True when __x_xxxxxxx_x___x_xx___._xxx_______xx__x_x_xxxxx holds for any index from the
		/// first position's __xxx_x_xxx_xxx_x_____xx up to the second's, both inclusive. If the
		/// first index is larger, the loop never runs and the result is false.
		/// </summary>
		public bool _xx_x_xx_x___xx__x_xxx_x
		{
			get
			{
				for (int i = _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx; i <= _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x.__xxx_x_xxx_xxx_x_____xx; i++)
				{
					if (__x_xxxxxxx_x___x_xx___._xxx_______xx__x_x_xxxxx(i))
					{
						return true;
					}
				}
				return false;
			}
		}
		
		/// <summary>
		/// Only the first position is tested here, by comparing its computed value against
		/// _x___xxx_xx_xxxx_x___xxx; the second position is not consulted.
		/// </summary>
		public bool _xxxxx__xxx_x__xx_____
		{
			get
			{
				return __x_xxxxxxx_x___x_xx___._x_x_____xxxx_____xx___x(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x) == _x___xxx_xx_xxxx_x___xxx;
			}
		}
		
		/// <summary>
		/// Same first-position-only test as above, but compared against __xxx___xx____xxxxxxxx__.
		/// </summary>
		public bool __x__xxx_xxx___x_xxx____
		{
			get
			{
				return __x_xxxxxxx_x___x_xx___._x_x_____xxxx_____xx___x(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x) == __xxx___xx____xxxxxxxx__;
			}
		}
		
		public bool ____xx__x__xx_x_xxxx_x__
		{
			get
			{
				return __x_xxxxxxx_x___x_xx___._xx_xx_x_x_xx__x_x___x__(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x, false, false);
			}
		}

		/// <summary>
		/// Only the first index in the inclusive range that passes ___x_x_x__x_xxx_x__ decides the
		/// result. That result is false if ____x__xxx_xx_____x__x_ holds for the two positions, and
		/// otherwise true unless both __x____xxx_xxxx____x_x_x and _xx_x___________xxxx_xx_ are
		/// true. With no passing index, the result is false.
		/// </summary>
		public bool __xx_x__x__x__x
		{
			get
			{
				for (int i = _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx; i <= _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x.__xxx_x_xxx_xxx_x_____xx; i++)
				{
					if (__x_xxxxxxx_x___x_xx___.___x_x_x__x_xxx_x__(i))
					{
						if (__x_xxxxxxx_x___x_xx___.____x__xxx_xx_____x__x_(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x))
						{
							return false;
						}
						else
						{
							return !_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x____xxx_xxxx____x_x_x || !_xxxx_x_x__xx_x____x_x__._xx_x___________xxxx_xx_;
						}
					}
				}
				return false;
			}
		}
		/// <summary>
		/// startArrows is looked up from the first position's index and endArrows from the
		/// second's. Each is then tested at two adjacent offsets: the first position's offset and
		/// the one before it (5 and 4), and the second position's offset and the one after it (9
		/// and 10). The non-short-circuit | means both sides are always evaluated.
		/// </summary>
		public bool _xxxx__x_x_x_x_x___x___x
		{
			get
			{
				string arrowId = __x_xxxxxxx_x___x_xx___.__x_x__xx_xxxxxxx__xxx(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx);
				string arrowId2 = __x_xxxxxxx_x___x_xx___.__x_x__xx_xxxxxxx__xxx(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x.__xxx_x_xxx_xxx_x_____xx);
				Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__._x_______xxxx__x___x_xx startArrows = Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__._xxx_x__x_x__x_xx_xxxxx_(arrowId);
				Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__._x_______xxxx__x___x_xx endArrows = Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__._xxx_x__x_x__x_xx_xxxxx_(arrowId2);
				bool startAdjacent = startArrows.__x_x__xxx_x_x_x_x_x_xxx(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xx____x___x___x_xx_xx) && startArrows.__x_x__xxx_x_x_x_x_x_xxx(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xx____x___x___x_xx_xx - 1);
				bool endAdjacent = endArrows.__x_x__xxx_x_x_x_x_x_xxx(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x.__xx____x___x___x_xx_xx) && endArrows.__x_x__xxx_x_x_x_x_x_xxx(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x.__xx____x___x___x_xx_xx + 1);
				return startAdjacent | endAdjacent;
			}
		}

		/// <summary>
		/// True if either position passes _x______xxx___xxx_xxx___ directly. Otherwise the text
		/// between the two positions is scanned with the __x_____x_xx_x__xx__x_xx regex, and a
		/// position is tested for each match.
		/// </summary>
		public bool __xxxxxx_____xx_x_x_xx
		{
			get
			{
				if (__x_xxxxxxx_x___x_xx___._x______xxx___xxx_xxx___(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, out var _) || __x_xxxxxxx_x___x_xx___._x______xxx___xxx_xxx___(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x, out var _))
				{
					return true;
				}
				else
				{
					string contentText = __x_xxxxxxx_x___x_xx___.____x_x____xx_xx_xxxx__x(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x, false);
					var matches = Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__.__x_____x_xx_x__xx__x_xx.Matches(contentText);
					foreach (Match match in matches)
					{
						// Each tested position keeps the first position's index and adds
						// match.Index to its offset, so a first offset of 10 and a match at 4
						// gives offset 14.
						if (__x_xxxxxxx_x___x_xx___._x______xxx___xxx_xxx___(new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx, _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xx____x___x___x_xx_xx + match.Index), out var _))
						{
							return true;	
						}
					}		
					return false;
				}		
			}
		}

		/// <summary>
		/// Derives two editor values from the zoom. The first is (zoom - 0.25) * 200 truncated, so
		/// 1.0 gives 150, 0.5 gives 50 and 1.5 gives 250. The second is zoom * 40 truncated (40 at
		/// 1.0, 20 at 0.5), passed as all four arguments.
		/// </summary>
		private void _xx__xxx_xx_xx_x_xx__x__()
		{
			_xxxx_x_x__xx_x____x_x__._x_xx__x_x_x_xx_x_x_xxx = (int)((_xx___x__x_xx_x__x_x___x - .25) * 200d);
			int fontSizingValue = ___x_xxxxx__x__x__x___x;
			_xxxx_x_x__xx_x____x_x__.__xx_xxx__x_xx_xx_xx_x(fontSizingValue, fontSizingValue, fontSizingValue, fontSizingValue);
		}

		/// <summary>
		/// The cast truncates, so a zoom of 1.26 gives 50.4 and then 50.
		/// </summary>
		private int ___x_xxxxx__x__x__x___x { get { return (int)(_xx___x__x_xx_x__x_x___x * 40d); } }

		/// <summary>
		/// Readable by anyone but set only from within the assembly.
		/// </summary>
		public Ixlerio.______x_xx____xxx_xx_x_._x___xx_xxx_____xxxxx_x _x__xx_xx_xx_x___x_xx_x { get; internal set; }

		/// <summary>
		/// The order of the checks decides the result. A default position wins when its offset is
		/// at most fileIndex, or when neither lookup finds anything. Next, a non-null second output
		/// of _x_xx_x_xxx______x_x___ wins over a non-null __xxx_x_xx_x_x__xxx_xxxx result, and
		/// __x_x___xx_x_x___xx_ is returned when neither exists. For example, a default position
		/// past fileIndex that also has a second output yields __x_xxx_xxxxxxxxx___x_.
		/// </summary>
		internal _x_x_xx_xxxx__x___xx_xx_._xx_x__x___x_xxxx_xxx___ ___x__x__xxx_xxx_xxxx__(Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ position)
		{
			bool locatorExists = __x_x_x_x__x__xxx__x_(position, out var _);
			bool isDefault = _xx_xxxx______xx__x___(position);
			bool hasLocator = _xxxx_x_x__xx_x____x_x__.__xxx_x_xx_x_x__xxx_xxxx(position) != null;
			bool fileExists = false;
			if (isDefault)
			{
				int fileIndex = Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__.___x_x_____x_xxxxxx__x_(__x_xxxxxxx_x___x_xx___.__x_x__xx_xxxxxxx__xxx(position.__xxx_x_xxx_xxx_x_____xx), out var _, out var _);
				fileExists = position.__xx____x___x___x_xx_xx <= fileIndex;
			}
			if (fileExists || (isDefault && !locatorExists && !hasLocator))
			{
				return _x_x_xx_xxxx__x___xx_xx_._xx_x__x___x_xxxx_xxx___._xxx_x___x_xxxx_xx_x_xx_;
			}
			else if (locatorExists)
			{
				return _x_x_xx_xxxx__x___xx_xx_._xx_x__x___x_xxxx_xxx___.__x_xxx_xxxxxxxxx___x_;
			}
			else if (hasLocator)
			{
				return _x_x_xx_xxxx__x___xx_xx_._xx_x__x___x_xxxx_xxx___.__xxxxxx_xxx____x____xxx;
			}
			else
			{
				return _x_x_xx_xxxx__x___xx_xx_._xx_x__x___x_xxxx_xxx___.__x_x___xx_x_x___xx_;
			}
		}

		/// <summary>
		/// Reports whether the second output of _x_xx_x_xxx______x_x___ is non-null and returns its
		/// third output as linkPosition; the other two outputs are discarded.
		/// </summary>
		internal bool __x_x_x_x__x__xxx__x_(Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ position, out Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ linkPosition)
		{
			_xxxx_x_x__xx_x____x_x__._x_xx_x_xxx______x_x___(position, out var _,  out var id, out linkPosition, out var _);
			return id != null;
		}

		/// <summary>
		/// True only when that same second output is non-null and starts with the
		/// __x_x__xx__xxxxxxx_x____ prefix, compared case-insensitively; ___xx___xxx_xx___x__x_xx
		/// parses text with this prefix.
		/// </summary>
		internal bool __x_xxx_x__xx_x________x(Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ position)
		{
			_xxxx_x_x__xx_x____x_x__._x_xx_x_xxx______x_x___(position, out var _, out var id, out var _, out var _);
			return (id != null) && id.StartsWith(WelreLio._____x__x__x__xxx_______._x_x_x_______x____x__xx.__x_x__xx__xxxxxxx_x____, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// All three fields of the locator are set to position, and the ____xx__xx_xxx_x___x flag
		/// of the returned object decides the result.
		/// </summary>
		internal bool _xx_xxxx______xx__x___(Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ position)
		{
			var idData = new Ixlerio.______x__xx___xxx______._xxxxx__x___xxx_x____x_(new Ixlerio.______x__xx___xxx______.__xx__x___xxx_x_x_xxx_() {_xxx__xx_x___xxx_x_x_x_=position, __xx__xx__x___xxx__x_=position, ___x_____xx___x_xx___x__=position });
			_xxxx_x_x__xx_x____x_x__._xx_____x__x___xx_xx_.__xxx_x_x_xx_x_x_xxx_x_x(idData, out var ole, out var _);
			return ole.____xx__xx_xxx_x___x;
		}

		/// <summary>
		/// Runs the form flow of ___xx___xxx_xx___x__x_xx for the position held in
		/// __x_x_xxx_x_x_xxx_x__xxx.
		/// </summary>
		internal void _xxx____xx_xx__x_x_xxxx()
		{
			___xx___xxx_xx___x__x_xx(__x_x_xxx_x_x_xxx_x__xxx);
		}

		/// <summary>
		/// Each case follows the priority order used by ___x__x__xxx_xxx_xxxx__.
		/// </summary>
		internal void _x___xx___x_x_xx__xxxxx(Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ position)
		{
			var interpretation = ___x__x__xxx_xxx_xxxx__(position);
			switch (interpretation)
			{
				case _xx_x__x___x_xxxx_xxx___.__x_xxx_xxxxxxxxx___x_:
					// The second output, bound here as contentText, is the same one
					// __x_x_x_x__x__xxx__x_ checked for null, and the annotation is built from it.
					_xxxx_x_x__xx_x____x_x__._x_xx_x_xxx______x_x___(position, out var id, out var contentText, out var _, out var _);
					var ttAnnotation = new Ixlerio.______x_xx____xxx_xx_x_.___x_xx___x___x____x__x_(contentText,0f,0f, Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_._xx____xx_xxxxxxxxx_xx_  ,false);
					__x_xxxxxxx_x_xxxx__x_(this, ttAnnotation);
					break;
				case _xx_x__x___x_xxxx_xxx___.__xxxxxx_xxx____x____xxx:
					// The result is discarded. The callback passed to __x__________x__xx___x__
					// receives a thought id and activates it with true.
					_xxxx_x_x__xx_x____x_x__.__xxx_x_xx_x_x__xxx_xxxx(position);
					__x__________x__xx___x__((thoughtId) =>
					{
						_xxxx__x_x____x___xx____.ActivateThought(thoughtId, true);
					});
					break;
				case _xx_x__x___x_xxxx_xxx___._xxx_x___x_xxxx_xx_x_xx_:
					var locator = new Ixlerio.______x__xx___xxx______._xxxxx__x___xxx_x____x_(new Ixlerio.______x__xx___xxx______.__xx__x___xxx_x_x_xxx_() {_xxx__xx_x___xxx_x_x_x_=position,__xx__xx__x___xxx__x_=position,___x_____xx___x_xx___x__=position });
					// Builds the same single-position locator as _xx_xxxx______xx__x___, then
					// picks one of two __x__x_xxx____x___xxxx_ values depending on whether
					// ole._xx_xx_x_xxx_xx____xx matches __xx______x_x____xx_xx_.
					_xxxx_x_x__xx_x____x_x__._xx_____x__x___xx_xx_.__xxx_x_x_xx_x_x_xxx_x_x(locator, out var ole, out var _);
					if (ole._xx_xx_x_xxx_xx____xx == Ixlerio.______x__xx___xxx______._x__xx_xx____x_xxxx__x_.__xx______x_x____xx_xx_)
					{
						_xxxx_x_x__xx_x____x_x__._x____x_x_xxxxx__xxx_x_(Ixlerio.__x__x_xxx____x___xxxx_.__x_x_x_x___x_xxxx_xx_);
					}
					else
					{
						_xxxx_x_x__xx_x____x_x__._x____x_x_xxxxx__xxx_x_(Ixlerio.__x__x_xxx____x___xxxx_.__x_x_x_x___x_xxxx__x);
					}
					break;
				case _xx_x__x___x_xxxx_xxx___.__x_x___xx_x_x___xx_:
				// Both the fourth value and any unexpected value show an information notification
				// with Ok priority, built from the localized "Unhandled link ({0})" text.
				default:
					var messageDialogData = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.____x____xx_x_______xxx(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(_x___xxx_xx__x_xxx__xxx_("Unhandled link ({0})", "XÌ\u0015½i+Vg"), 0, false), _xxxx__x_x____x___xx____.__x__xxxxxx_x_xx____x___, WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.Information, WelreLio._____x__x__x__xxx_______.NotificationPriority.Ok);
					_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(messageDialogData);
					break;
			}
		}

		internal void ___xx___xxx_xx___x__x_xx(Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ position)
		{
			string annCaption;
			string relNote;
			Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ ole;
			_xxxx_x_x__xx_x____x_x__._x_xx_x_xxx______x_x___(position, out annCaption, out relNote, out ole, out var _);
			// Without a second output the method returns early and no form opens.
			if (relNote == null)
			{
				return;
			}
			var specificNote = "";
			Guid brainId = default, thoughtId = default;
			// Text with the prefix is parsed into brainId and thoughtId. A FindThought lookup is
			// only made when brainId is empty or equals ___x__x_xxxx__x__xxx__x_, and only a
			// successful lookup supplies specificNote.
			if (relNote.StartsWith(WelreLio._____x__x__x__xxx_______._x_x_x_______x____x__xx.__x_x__xx__xxxxxxx_x____, StringComparison.OrdinalIgnoreCase))
			{
				WelreLio._____x__x__x__xxx_______._x_x_x_______x____x__xx.__xx_x_x_x____xx__xxxxxx(relNote, out brainId, out thoughtId);
				if ((brainId == Guid.Empty) || (brainId == _xxxx__x_x____x___xx____.___x__x_xxxx__x__xxx__x_))
				{
					WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_._x__x___x_x_x___xx_x__x thought = _xxxx__x_x____x___xx____.FindThought(thoughtId);
					if (thought != null && thought.IsSuccess())
					{
						specificNote = thought.Thought._xx__xxxxxx__x______xx;
					}
				}
			}
			var noteForm = new _x_x_x_x__x__x__x_xxx_xx(DesktopMainWindow.___x___xxxxxx_x_xxx_xx__, true, true, true);
			// The form is placed below the rectangle of ole, the third output, not below position
			// itself.
			noteForm.__x_xx__x_x___x__xxxx(_x__x____x_x_x_xx_xxx(ole, false));
			// Uses specificNote when one was found, and otherwise the raw second output.
			if (specificNote != "")
			{
				noteForm._xx_xxxx_x_x__x_x__xxxxx.___xx_____xxxxxxx_xx_xx = specificNote;
			}
			else
			{
				noteForm._xx_xxxx_x_x__x_x__xxxxx.___xx_____xxxxxxx_xx_xx = relNote;
			}
			noteForm._xx_xxxx_x_x__x_x__xxxxx._x_xx__xxxx_xxx___xx__();
			// The handler always writes to the original position with the original caption. One
			// selected item links to the thought found by its id. Otherwise, a non-null
			// _x___xxx_xx____x__x__ runs an ExactName search and links the first hit, doing
			// nothing on zero hits. Failing that, a non-empty __xx___xxxx___xxx__x_x_x is written
			// as-is, or an empty _x____x___x___x__xx____ writes null. In any other case nothing is
			// written.
			noteForm.__xx_xxxx_x_x_x_xx_____x += (sender, args) =>
			{
				if (noteForm._x_xxx_xxx____xxxxxx__.Count == 1)
				{
					var selectedThought = _xxxx__x_x____x___xx____.FindThought(noteForm._x_xxx_xxx____xxxxxx__[0].__xxxx_______x_xx_xxx__).Thought;
					var ttlink = __x____x_xxx_xxx__xxxx_x(selectedThought);
					_xxxx_x_x__xx_x____x_x__._xxx__xxxxxx_x__x_xxx___(position, annCaption, ttlink);
				}
				else
				{
					if (noteForm._x___xxx_xx____x__x__ != null)
					{
						var searchResult = _xxxx__x_x____x___xx____.____x_xxxx__xxxxx__x(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)_xxxx__x_x____x___xx____._xxxx_xx____x_xxx_xx).Id, WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx._x_xxxxxxxxxx__x__x_xx_x.___x_xx_____x_x_xx___xx_(), noteForm._x___xxx_xx____x__x__, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.ExactName, default(Guid?), _x_xx__xx__x_xxx___x_xx_.Settings.__xx_xx_x___x_xxxx___x_x, false, _x_xx__xx__x_xxx___x_xx_.Settings._xx__x_xx_x_xx_x_x__x_);
						if (searchResult.Thoughts.Count > 0)
						{
							var ttlink = __x____x_xxx_xxx__xxxx_x(searchResult.Thoughts[0]);
							_xxxx_x_x__xx_x____x_x__._xxx__xxxxxx_x__x_xxx___(position, annCaption, ttlink);
						}
					}
					else if (!string.IsNullOrEmpty(noteForm.__xx___xxxx___xxx__x_x_x))
					{
						_xxxx_x_x__xx_x____x_x__._xxx__xxxxxx_x__x_xxx___(position, annCaption, noteForm.__xx___xxxx___xxx__x_x_x);
					}
					else if (string.IsNullOrEmpty(noteForm._x____x___x___x__xx____))
					{
						_xxxx_x_x__xx_x____x_x__._xxx__xxxxxx_x__x_xxx___(position, annCaption, null);
					}
				}
			};
			noteForm.Show();
		}

		/// <summary>
		/// X is the canvas rectangle's Left plus the viewport's Left (30 + 100 = 130). Y is the
		/// rectangle's Top when above is true, or its Bottom otherwise, plus the viewport's Top,
		/// minus __xx___x_xxxxxx___x_xxx_.
		/// </summary>
		private Xwt.Point _x__x____x_x_x_xx_xxx(Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ position, bool above)
		{
			var brain3DCanvasRect = _xxxx_x_x__xx_x____x_x__._x_x___xx_xxxx__xx_x_x(position);
			var viewportRect = _x_xx__xx__x_xxx___x_xx_.Platform._x__xx_xx_x______x_xx_x_(__xxxxxxxx__x__x__xxxx__);
			return new Xwt.Point(brain3DCanvasRect.Left + viewportRect.Left, (above ? brain3DCanvasRect.Top : brain3DCanvasRect.Bottom) + viewportRect.Top - _xxx__xx_xx___xx_x_xxxx_.__xx___x_xxxxxx___x_xxx_);
		}
	}
}
