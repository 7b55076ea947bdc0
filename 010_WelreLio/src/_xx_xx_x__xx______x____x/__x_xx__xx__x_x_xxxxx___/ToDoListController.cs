using Ixlerio;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using Ixlerio._x___x_x____x___x____x__;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio._xx_xx_x__xx______x____x;
using WelreLio._xx_xx_x__xx______x____x._x__x_x_xxxxx___x_xxxxxx._xxx____xxx__xx__x____x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
namespace WelreLio._xx_xx_x__xx______x____x.__x_xx__xx__x_x_xxxxx___
{
	public class ToDoListController
	{
		private IToDoListControl _toDoListControl;

		/// <summary>
		/// Edits reach this throttle keyed by entry id and line index; its callback,
		/// OnLineChangeElapsed, receives the change argument passed with the key.
		/// </summary>
		private ___x_x_xx_x_x_______x_<_xx_xxxxxx_xxxxxxx_x__x_> _lineChangeThrottle;

		private const int LineChangeDelay = 500;

		private ___x_x_xx_x_x_______x_<string> _headerThrottle;

		private const int HeaderUpdateDelay = 250;

		/// <summary>
		/// Set only while StartLoading's background task runs; UpdateHeader appends loading text
		/// while it is true.
		/// </summary>
		private bool _isLoading;

		/// <summary>
		/// Supplies both the ordered list of matching attachments and the per-attachment match test
		/// used by Refresh, Reorder, ApplyFilter and GetVisibleThoughtIds.
		/// </summary>
		public _x_x_____xx__x_xxxx_xxx_ Query;

		private _x_xxx_x__xx__xxx___x _viewMode;

		/// <summary>
		/// OnDocumentClick compares the click X coordinate against the literal 15 rather than this
		/// constant.
		/// </summary>
		public const int CheckboxAreaWidth = 15;

		/// <summary>
		/// Raised around the controller's own document writes so OnLineChanged ignores the change
		/// events they cause instead of treating them as user edits.
		/// </summary>
		private bool _isUpdatingDocument;

		/// <summary>
		/// When set, IsVisible hides any thought whose TypeId differs; null applies no type
		/// restriction.
		/// </summary>
		public Guid? TypeFilter;

		/// <summary>
		/// Holds an "id + separator + line" key for each edit handed to the throttle and not yet
		/// written back; UpdateEntry refuses to re-render an entry while any of its keys is here,
		/// so a refresh cannot overwrite text being typed.
		/// </summary>
		private HashSet<string> _pendingLineKeys = new HashSet<string>();

		/// <summary>
		/// UTC time each entry was last rendered or written back; TryWriteBackLine refuses to write
		/// if the source was modified after this.
		/// </summary>
		private Dictionary<Guid, DateTime> _loadTimes = new Dictionary<Guid, DateTime>();

		/// <summary>
		/// Whether UpdateEntry last rendered the entry with content; ApplyFilter re-renders only
		/// entries whose visibility differs from this.
		/// </summary>
		private Dictionary<Guid, bool> _shownStates = new Dictionary<Guid, bool>();

		/// <summary>
		/// Open-task count per entry from its last BuildEntry, or 0 when rendered empty;
		/// TotalTaskCount sums these values.
		/// </summary>
		private Dictionary<Guid, int> _taskCounts = new Dictionary<Guid, int>();

		/// <summary>
		/// BuildEntry tests the open pattern first and the done pattern only when it fails, so a
		/// line is counted at most once.
		/// </summary>
		private readonly Regex _openTaskRegex = new Regex(OpenTaskPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);

		private readonly Regex _doneTaskRegex = new Regex(DoneTaskPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);

		/// <summary>
		/// Ids returned by the load that were not rendered because the task cap was reached;
		/// UpdateHeader shows a note while any remain.
		/// </summary>
		private List<Guid> _remainingIds = new List<Guid>();

		/// <summary>
		/// StartLoading stops rendering further items once the summed open-task count reaches this
		/// value.
		/// </summary>
		private int _maxTaskCount = 1000;

		/// <summary>
		/// Serializes document rewrites in Reorder, ClearEntry and UpdateEntry, which can run on
		/// the loading task and on the caller's thread at once.
		/// </summary>
		private object _syncRoot = new object();

		private readonly string _emptyContent = "\uF403";

		/// <summary>
		/// Empty means no tag restriction; otherwise IsVisible keeps a thought carrying at least
		/// one of these tags.
		/// </summary>
		public List<Guid> TagFilter = new List<Guid>();

		private static readonly ILogger Logger = _xx_x_x__xxx____x_x__.GetLogger(Unscramble("¦\u0091dJ}wtJ\u0005qU)\" !r-\u0005\u0005\u001D\u000C¨ÙûßÍåÙÄÊ\u008D©¿ª\u0084\u009A", ""));

		/// <summary>
		/// Every header request passes this same key and argument to the throttle; UpdateHeader
		/// ignores the argument.
		/// </summary>
		private static readonly string HeaderThrottleKey = Unscramble("EE^", "Óù\u0097½k±Ûç¶lñ\u0084S®.¹");

		private static readonly string HeaderThrottleArgument = Unscramble("eog", "\u0084£Ñ\r¡\"+\u0017á#ZZ");

		private static readonly string OpenTaskPattern = Unscramble("", "{î¾fËðüö");

		private static readonly string DoneTaskPattern = Unscramble("Ä\u0089\u0097\u0091\u0088\u009DíáúæÞÏÑËÑ)120\\\u000F\u0011\u000B\u0006npqq#NRJA¯¤°¾·\u009AðÇ\u0090\u009Dãï", "ô!²Ñ¢å§\u0087¼ÛML");

		/// <summary>
		/// Rejects anything that does not implement IToDoListControl with an ArgumentException. The
		/// control is stored before Initialize because Initialize reads DataStore and Settings
		/// through it.
		/// </summary>
		public ToDoListController(object toDoListControl)
		{
			if (!(toDoListControl is IToDoListControl control))
			{
				throw new ArgumentException(Unscramble("+éÉû×ËÚÄÿÛ©¼¶¨Á\u008B\u0080\u0098\u008Eq~fyUG]\u000C\u001D+)8<\u0003\u0013N\u0006\u0014ìÿýü¿ÄÈ\u0094Ô¤é¤®®\u0080Ìº®mM\u007F[wVXpU/<=91", "ᾣ῁ῄⴣᗅ╌"));
			}
			this._toDoListControl = control;
			this.Initialize();
		}

		/// <summary>
		/// Returns Guid.Empty when no control or no data store is attached instead of dereferencing
		/// null.
		/// </summary>
		public Guid DataStoreId
		{
			get
			{
				if (this._toDoListControl != null && this._toDoListControl.___xx__x_x_ != null)
				{
					return this._toDoListControl.___xx__x_x_.____x_xxxx_____xxx_xxxx_;
				}
				return Guid.Empty;
			}
		}

		/// <summary>
		/// Swaps only the control; the throttles, Query and view mode from Initialize stay as they
		/// were, and Query keeps the data store it was built with.
		/// </summary>
		public void SetControl(object toDoListControl)
		{
			if (!(toDoListControl is IToDoListControl control))
			{
				throw new ArgumentException(Unscramble("\n\n(\u001C6èûûÞøÈÛ×Ëà¤¡»¯\u0097\u0098\u0084\u009Bth|/<LH[]\\2m'3\r\u001C\u001C\u0013^çé³õÇ\u0088ÛÏÍ¡ë\u009B\u008D\u008F£\u0081¹\u0095w\u007FQvNS\\ZP", "L\u008E¸Êc¿ÐÑ\u000F;"));
			}
			this._toDoListControl = control;
		}

		/// <summary>
		/// Unlike Document and Organizer below, this, DataStore and Settings do not null-check the
		/// control or view.
		/// </summary>
		private IIxlerioWrapperView WrapperView
		{
			get
			{
				return this._toDoListControl._x_x_x_x_x__x_x_xx_xx_xx;
			}
		}

		public _xx__xx__x_xx__x___x_xx_ Document => this.WrapperView?._xxx_x__x____xxxx_xx_xx_?.__x___garvabex_x;

		private IIxlerioOrganizer Organizer => this.WrapperView?._xxx_x__x____xxxx_xx_xx_;

		private __x_xx____x_xxx__xx_x_xx DataStore => this._toDoListControl.___xx__x_x_;

		private _xx___xx____xx__xxxx_x Settings => this._toDoListControl.___xxx____xx_x_________x;

		/// <summary>
		/// Builds both throttles and a Query filtered by the open-task pattern, then takes the
		/// starting view mode from settings without applying it to the control.
		/// </summary>
		public void Initialize()
		{
			this._lineChangeThrottle = new ___x_x_xx_x_x_______x_<_xx_xxxxxx_xxxxxxx_x__x_>(LineChangeDelay, this.OnLineChangeElapsed, false);
			this._headerThrottle = new ___x_x_xx_x_x_______x_<string>(HeaderUpdateDelay, this.UpdateHeader, false);
			_xxxxx_xx_x_xx__xxx_x__x filter = new _xxxxx_xx_x_xx__xxx_x__x(new _xx__x__x_____x______x__(_xx_xx_____x__x_x__xx_xx.__xxxx_x____x_x_________, _x___x_x_xxxx___x_xxx___.__xx_xxxx__xxx___x___x_, OpenTaskPattern));
			this.Query = new _x_x_____xx__x_xxxx_xxx_(this.DataStore, filter, _x_xxxx__xx_____x_x___xx._xxxxx__x__x__x_____xx_, OpenTaskPattern);
			this._viewMode = this.Settings._xxx_x__xxxxx______xxxx;
		}

		/// <summary>
		/// The setter acts only on a real change. For example, mode 2 passes 1 to the control and
		/// sets the query's value to 4, while any other mode passes mode minus 1 and sets 1. The
		/// new mode is then saved to settings.
		/// </summary>
		public _x_xxx_x__xx__xxx___x ViewMode
		{
			get
			{
				return this._viewMode;
			}
			set
			{
				if (this._viewMode != value)
				{
					this._viewMode = value;
					this._toDoListControl._xxxx_x_x__x_x__xxxx_x_((int)this._viewMode - 1);
					this.Query.__x____x__xxx_xx_xxx_x_ = (_x_xxxx__xx_____x_x___xx)((this._viewMode == (_x_xxx_x__xx__xxx___x)2) ? 4 : 1);
					this.Settings._xxx_x__xxxxx______xxxx = this._viewMode;
				}
			}
		}

		/// <summary>
		/// Each call is guarded, so this works before a view or organizer is attached.
		/// </summary>
		public void Clear()
		{
			if (this.Document != null)
			{
				this.Document.__xx___xx_xxxxxxxxxx_x_x();
			}
			if (this.Organizer != null)
			{
				this.Organizer._x_xx_______x_xx_xx___x_();
			}
		}

		/// <summary>
		/// Returns at once; the load, rendering and header updates run on a thread-pool task, so
		/// document writes are guarded by _syncRoot.
		/// </summary>
		public void StartLoading()
		{
			Task.Run(delegate
			{
				try
				{
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();
					this._isLoading = true;
					// Requests a header refresh at the start so the loading text appears before
					// results arrive.
					this._headerThrottle.__xx_x___x__x_xxx___xx(HeaderThrottleKey, HeaderThrottleArgument);
					__x__xx____xx______xxx_ result = this.DataStore._xxx__x_xx_xx___xxxxx_x_(Guid.NewGuid(), (_x_x_x______xx_x___xx)4, "", 0, DateTime.MinValue, DateTime.MaxValue, (__x__xxx__x____xxxx_x)0, 10000, (_x_xxx_x__xx__xxx___x)2, (_x_x__x___xx_______x_x_x)1, "");
					Logger._xxxxxxx__xxxxxxx____xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("*íãæýÉÜÜ\u0096Ê\u00AD¿ºù\u008E\u0088\u009A\u0090\u008F$ywmRNKCY'j86\u007F", "Y\u0006½aF") + $"{stopwatch.ElapsedMilliseconds}", Array.Empty<object>()), 125);
					// On success, items are rendered in result order until the summed task count
					// reaches _maxTaskCount. For example, counts 400, 300 and 350 give a total of
					// 1050 after the third item, so num is 3 and those three ids are removed,
					// leaving the rest in _remainingIds.
					if (((LogicResponse<__x__xx____xx______xxx_>)result).Succeeded())
					{
						this._remainingIds = result.____xx__x____xx__x_x_;
						int num = 0;
						foreach (Guid item in this._remainingIds)
						{
							this.RefreshThought(item);
							num++;
							// The cap is checked after each render, so the item that crosses it is
							// still shown.
							if (this.TotalTaskCount >= this._maxTaskCount)
							{
								break;
							}
						}
						this._remainingIds.RemoveRange(0, num);
						Logger._xxxxxxx__xxxxxxx____xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("Aautu@H\u0013", "cc2\t9[Á4¼") + $"{num}" + Unscramble("Ở薣迼楦旀㲻竛쾝셑ᦡ", "+§±«Wu") + $"{stopwatch.ElapsedMilliseconds}" + Unscramble("ÊË", "ââ;ã\u0013TOnAÞg") + $"{this._remainingIds.Count}" + Unscramble("=VN_X))';;M", "㯋"), Array.Empty<object>()), 137);
					}
					else
					{
						Logger._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("EkxtzB\r@Tb;5#,\u000C\t\u0005\u001F¡üçùèÃÃÆÊà°§¡´Ã\u0084\u009E\u008Cet.ssQ\nEW\u001F\"\"t7\u000B\u001A\u0004W\u0017ëåçóÀÄÆÌÜ°¢½·", "㉁⨛Ꮕ膍"), Array.Empty<object>()), 139);
					}
				}
				catch (Exception ex)
				{
					Logger._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("\"\u0016\u0016\u0019óþø÷ñ\u0086ÚÜÒ®¬ð³±\u008C\u0082\u0094Ú`hs|yWCFT%h:&9\u0005\u001F\u0017Yïá®áó\u0083ÎÞ\u0098Ó¯¾\u00A0áè", "Jtì»Û") + $"{ex}", Array.Empty<object>()), 142);
				}
				finally
				{
					// Cleared in finally so a failed or thrown load still removes the loading text
					// on the next header refresh.
					this._isLoading = false;
					this._headerThrottle.__xx_x___x__x_xxx___xx(HeaderThrottleKey, HeaderThrottleArgument);
				}
			});
		}

		/// <summary>
		/// Calls the organizer once per entry id currently in the document; Document and Organizer
		/// must both be present.
		/// </summary>
		public void ExpandAll()
		{
			foreach (Guid id in this.Document.___x_x___xx__x_x_x_xxx__)
			{
				this.Organizer._xx__x_xxx_x_x_xxx_x(id);
			}
		}

		public void CollapseAll()
		{
			foreach (Guid id in this.Document.___x_x___xx__x_x_x_xxx__)
			{
				this.Organizer.__xxx____xxx_x_xxxxxxx_(id);
			}
		}

		/// <summary>
		/// Clicks whose X coordinate is below 15 end right after the control call. Otherwise the
		/// click point is mapped to a document position.
		/// </summary>
		public void OnDocumentClick(object sender, ____x__x_x_x__xx_xxxx_x_ e)
		{
			this._toDoListControl.______x___xx___xx___x();
			if (e._xx_x_x__x__xxx__x_xxxxx < 15f)
			{
				return;
			}
			_xx___x_xx_x_x__xxxxxxx position = this.Organizer._xxxxx_x_x_x_x_x___x_(new SKPoint(e._xx_x_x__x__xxx__x_xxxxx, e.__xx_xx_xx_x_x_x__x__x_x), false);
			// When this store check fails, no line is changed; the event flag is set false only
			// when the organizer finds no text or no target at the point.
			if (!this.DataStore._x_xxx__x_xxxx__xxx__x__())
			{
				this.Organizer.____x___x__xxx_xxxxx_x__(position, out string text, out string target, out _xx___x_xx_x_x__xxxxxxx _, out bool _);
				if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(target))
				{
					e.__xxxxx____xx__x__xx___x = false;
				}
				return;
			}
			int lineIndex = position.__x_x_xxx_x_xxxxx__x_xx;
			string line = this.Document.__x__x_____x_x_xx___xxx(lineIndex);
			if (line.Length > 0)
			{
				// Clamps the column to the line's last character. For example, a click past the
				// end of a 10-character line is treated as column 9.
				int column = Math.Min(line.Length - 1, position.__x__x___xxx_x_____xxx_);
				ParagraphBlockType lineKind = default(ParagraphBlockType);
				string marker = null;
				int prefixLength = ____xxx_xx_____x_x_x_x__.__xx___xxx_xx___xxxx____(line, ref lineKind, ref marker);
				// Only lines of block kinds 11 and 12 react. A hit on either of the two characters
				// just before the prefix end replaces those two characters. For example, with a
				// prefix length of 6, columns 4 and 5 replace the range (line, 4) to (line, 6).
				// Which replacement is used depends on which of the two kinds the line is.
				if (lineKind == (ParagraphBlockType)11 || lineKind == (ParagraphBlockType)12)
				{
					if (column == prefixLength - 2 || column == prefixLength - 1)
					{
						_xx___x_xx_x_x__xxxxxxx start = new _xx___x_xx_x_x__xxxxxxx(lineIndex, prefixLength - 2);
						_xx___x_xx_x_x__xxxxxxx end = new _xx___x_xx_x_x__xxxxxxx(lineIndex, prefixLength);
						string replacement = ((lineKind == (ParagraphBlockType)11) ? Unscramble("\u0094æ", "\u0012ð`\\Q!(") : Unscramble("ÜØ", "JRxÜ/@\u0082ó\u0007'U"));
						this.Organizer._xx__xxxx___xx_xxx_x_x(replacement, start, end, out bool _, true);
						e.__xxxxx____xx__x__xx___x = true;
					}
				}
			}
		}

		/// <summary>
		/// Ignores changes made by the controller itself and changes on the document's header
		/// entry; every other edit is throttled per entry and line.
		/// </summary>
		public void OnLineChanged(object sender, _xx_xxxxxx_xxxxxxx_x__x_ e)
		{
			if (this._isUpdatingDocument)
			{
				return;
			}
			int lineIndex = e.__x_xxx__xx__x__xx___.__x_x_xxx_x_xxxxx__x_xx;
			Guid id = this.Document.__xxx__xxxxx_x__x_xxxxx(lineIndex);
			if (!(id == this.Document._x___x___x____x_x__x_x))
			{
				// The same id-plus-separator-plus-line key shape is rebuilt in OnLineChangeElapsed
				// and matched by prefix in UpdateEntry.
				string key = id.ToString() + Unscramble("\u0087", "暚뿬밯") + lineIndex.ToString();
				this._lineChangeThrottle.__xx_x___x__x_xxx___xx(key, e);
				this._pendingLineKeys.Add(key);
			}
		}

		/// <summary>
		/// Runs when the throttle fires. It looks the entry id up again from the current line index
		/// and reads the source line number from the marker line below.
		/// </summary>
		private void OnLineChangeElapsed(_xx_xxxxxx_xxxxxxx_x__x_ e)
		{
			int lineIndex = e.__x_xxx__xx__x__xx___.__x_x_xxx_x_xxxxx__x_xx;
			Guid id = this.Document.__xxx__xxxxx_x__x_xxxxx(lineIndex);
			int sourceLineIndex = this.GetSourceLineIndex(lineIndex);
			string key = id.ToString() + Unscramble("Û", " 'ËÎº~ãÚ") + lineIndex.ToString();
			// Clears the pending key before writing so the refresh that follows a failed write is
			// not blocked by UpdateEntry's pending check.
			this._pendingLineKeys.Remove(key);
			// Writes back only if the source has not changed since the entry was last rendered. On
			// success the load time advances so later edits are accepted.
			if (this.TryWriteBackLine(id, (_x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___)2, sourceLineIndex, this._loadTimes[id], ReplaceLine))
			{
				this._loadTimes[id] = DateTime.UtcNow;
				return;
			}
			// When the source changed elsewhere, the edit is logged and discarded, and the entry
			// is re-rendered from the source.
			Logger.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("5\0\nV\u0013ëÿ÷¹×ÆÝ\u0095Ñ¬®¸¾¶\u0083\u0089Ô\u009Ae~tj?REQ\u001B6&p31E\u0005\u0007\u001Fì¨ø÷î\u0084ÞÂÝ¡³«±üÎÊ\u0084\u0088dfz|rD\nBMR+,&\"NI\u0013\u001F\u001Fëëöé\u0081ÅÎÒØä¢¼ù\u0094\u0088Î\u0091\u0093$|{uL\u0007LP\u001C/%\",q", "còb¨\u008D\u008DUo\u009Bo:î\u000B"), Array.Empty<object>()), 253);
			this.RefreshThought(id);

			string ReplaceLine(string sourceLine)
			{
				string text = this.Document.__x__x_____x_x_xx___xxx(lineIndex);
				int num = text.IndexOf('\uF400');
				if (num == -1)
				{
					throw new Exception(Unscramble("èÆíÙÈª¯¡\u008A\u0085\u0084\u009A\u009C\u0093j_}~GKKvT\"80;+\u0003\u001FT\u0016ëúãþðÂ\u008CÒÎá»»·¯\u0090", "ỳ⌜◠⧣≥氯"));
				}
				num++;
				int num2 = text.IndexOf('\uF400', num);
				if (num2 == -1)
				{
					throw new Exception(Unscramble("", "V`ú3ü7Lb"));
				}
				string text2 = text.Substring(num, num2 - num);
				string value = text.Substring(num - 3, 2);
				ParagraphBlockType lineKind = default(ParagraphBlockType);
				string marker = null;
				int num3 = ____xxx_xx_____x_x_x_x__.__xx___xxx_xx___xxxx____(sourceLine, ref lineKind, ref marker);
				num3 -= 2;
				string text3 = "";
				if (num3 > 0)
				{
					text3 = sourceLine.Substring(0, num3);
				}
				return text3 + value + text2;
			}
		}

		/// <summary>
		/// Returns false without writing when the stored content is newer than loadTime. Otherwise
		/// it splits the content on '\n', transforms the single line at lineIndex, rejoins the
		/// lines and saves them. lineIndex must fall inside the split array.
		/// </summary>
		private bool TryWriteBackLine(Guid id, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ contentKind, int lineIndex, DateTime loadTime, Func<string, string> transformLine)
		{
			string text = this.DataStore._x_____x_xx_xxxxxx_x_(id, contentKind, out string _, out DateTime modifiedTime, false);
			if (modifiedTime > loadTime)
			{
				return false;
			}
			string[] array = text.Split('\n');
			array[lineIndex] = transformLine(array[lineIndex]);
			string content = string.Join(Unscramble("á", "¤é|à÷ªëjÕÛd\u0091²"), array);
			this.DataStore._x__x__xxx____x_xxxx__(id, contentKind, content, false, (_x_x_x___x__x___x__x_xx)4);
			return true;
		}

		private int GetSourceLineIndex(int lineIndex)
		{
			string text = this.Document.__x__x_____x_x_xx___xxx(lineIndex + 1);
			if (!text.EndsWith("\uF403"))
			{
				return -1;
			}
			text = text.Remove(text.Length - 1);
			int result = -1;
			int.TryParse(text, out result);
			return result;
		}

		/// <summary>
		/// Re-tests the attachment against the query; RefreshListedThought below only re-renders
		/// entries already in the query list.
		/// </summary>
		public void RefreshThought(Guid id)
		{
			this.Refresh(id, true);
		}

		public void RefreshListedThought(Guid id)
		{
			this.Refresh(id, false);
		}

		/// <summary>
		/// Removed attachments have their existing entry emptied. Otherwise isListed is whether the
		/// query list holds the id, and shouldShow is the fresh match test or, without
		/// reevaluation, the same value. When both are false, nothing is done.
		/// </summary>
		private void Refresh(Guid id, bool reevaluate)
		{
			IAttachmentSource attachment = this.DataStore.__x_xxx_xxxx_xxxx_x__(id);
			if (attachment == null)
			{
				if (this.Document.__x_xx_x____xx_xxxxx___x(id))
				{
					this.ClearEntry(id);
				}
			}
			else
			{
				bool flag = this.Query.____xxx___xx___x_x_xxxxx.Any((IAttachmentSource source) => source.Id == id);
				bool flag2 = (reevaluate ? this.Query.__x_x_xxx___x_x__x__x_x_(attachment) : flag);
				if (!(flag || flag2))
				{
					return;
				}
				Guid? value = null;
				// The entry is placed after its predecessor in the query list. The id is null when
				// the item is first or missing, because IndexOf returns -1 and fails the num > 0
				// test.
				if (flag2)
				{
					List<Guid> list = this.Query.____xxx___xx___x_x_xxxxx.Select((IAttachmentSource source) => source.Id).ToList();
					int num = list.IndexOf(id);
					if (num > 0)
					{
						value = list[num - 1];
					}
				}
				this.UpdateEntry(attachment, flag, flag2, value);
			}
		}

		/// <summary>
		/// Snapshots every entry's current content and clears the document. It then re-adds, in
		/// query-list order of the calls, only entries that existed before and are still in the
		/// query, so entries outside the query are dropped.
		/// </summary>
		public void Reorder()
		{
			lock (this._syncRoot)
			{
				this._isUpdatingDocument = true;
				List<IAttachmentSource> list = this.Query.____xxx___xx___x_x_xxxxx.ToList();
				Dictionary<Guid, string> dictionary = new Dictionary<Guid, string>();
				foreach (Guid id in this.Document.___x_x___xx__x_x_x_xxx__)
				{
					dictionary[id] = this.Document._x_x__x_x_xx_x___x__x__(id);
				}
				this.Document.__xx___xx_xxxxxxxxxx_x_x();
				foreach (IAttachmentSource item in list)
				{
					if (dictionary.ContainsKey(item.Id))
					{
						this.Document._xx_x_xxxx_xx__xx_x__x_x(0, item.Id);
						this.Document._xx_x_xx_xx_xx_x_x_xxx_(item.Id, dictionary[item.Id]);
					}
				}
				this._isUpdatingDocument = false;
				this._headerThrottle.__xx_x___x__x_xxx___xx(HeaderThrottleKey, HeaderThrottleArgument);
			}
		}

		/// <summary>
		/// Re-renders only thought items whose computed visibility differs from the state recorded
		/// at their last render, and places each after the item before it in the query list.
		/// </summary>
		public void ApplyFilter()
		{
			this._toDoListControl._xx_x_xx___xxx_x___xxxxx();
			List<IAttachmentSource> list = this.Query.____xxx___xx___x_x_xxxxx.ToList();
			for (int i = 0; i < list.Count; i++)
			{
				IAttachmentSource attachmentSource = list[i];
				if (!(attachmentSource is __xx_xxxxxxxxx_xxxx_xxxx thought))
				{
					continue;
				}
				bool flag = this.IsVisible(thought.Id);
				if (this._shownStates[thought.Id] != flag)
				{
					Guid? previousSiblingId;
					if (i > 0)
					{
						previousSiblingId = list[i - 1].Id;
					}
					else
					{
						previousSiblingId = null;
					}
					this.UpdateEntry(thought, true, true, previousSiblingId);
				}
			}
		}

		/// <summary>
		/// Missing thoughts and thoughts with a ForgottenDateTime are hidden. Then the type filter
		/// must match exactly, and the tag filter needs any one tag. For example, filter {A, B}
		/// with tags {B, C} is visible.
		/// </summary>
		private bool IsVisible(Guid id)
		{
			__xx_xxxxxxxxx_xxxx_xxxx thought = this.DataStore._x______x__xx__x_x_xxxxx(id).Thought;
			if (thought == null)
			{
				return false;
			}
			if (thought.ForgottenDateTime.HasValue)
			{
				return false;
			}
			if (this.TypeFilter.HasValue)
			{
				if (thought.TypeId != this.TypeFilter)
				{
					return false;
				}
			}
			if (this.TagFilter.Count > 0)
			{
				List<Guid> list = this.DataStore._____xxxxx_x_xx_xxx____(thought.Id, false, true).Data._x__xxxxx___xxx__xxxxx_.Select((__xx_xxxxxxxxx_xxxx_xxxx tag) => tag.Id).ToList();
				foreach (Guid item in this.TagFilter)
				{
					if (list.Contains(item))
					{
						return true;
					}
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// XORs each character with (key + i * 7) % 255, where key is the character sum of
		/// keyText's first four characters. For example, with key 1000 and i = 2, the mask is 1014
		/// % 255 = 249. Applying the same key twice restores the input.
		/// </summary>
		private static string Unscramble(string text, string keyText)
		{
			char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (key + i * 7) % 255);
			}
			return new string(array);
		}

		/// <summary>
		/// Writes the empty marker under the lock, with _isUpdatingDocument raised in try/finally
		/// so the write is not seen as an edit.
		/// </summary>
		private void ClearEntry(Guid id)
		{
			lock (this._syncRoot)
			{
				try
				{
					this._isUpdatingDocument = true;
					this.Document._xx_x_xx_xx_xx_x_x_xxx_(id, this._emptyContent);
				}
				finally
				{
					this._isUpdatingDocument = false;
				}
			}
		}

		/// <summary>
		/// Skipped while any edit for this entry awaits write-back or when no document is attached.
		/// Otherwise the load time and shown state are recorded before writing.
		/// </summary>
		private void UpdateEntry(IAttachmentSource attachment, bool isListed, bool shouldShow, Guid? previousId)
		{
			if (this._pendingLineKeys.Any((string key) => key.StartsWith(attachment.Id.ToString() + Unscramble("\u009F", "䎜筶慦慙振"))))
			{
				return;
			}
			if (this.Document == null)
			{
				return;
			}
			lock (this._syncRoot)
			{
				try
				{
					this._isUpdatingDocument = true;
					this._loadTimes[attachment.Id] = DateTime.UtcNow;
					bool flag = shouldShow && this.IsVisible(attachment.Id);
					this._shownStates[attachment.Id] = flag;
					int num = 0;
					int num2 = 0;
					// Listed but not shown: the entry is emptied. Newly shown: the entry is added
					// after previousId, or after the header entry when none, if absent, then
					// filled.
					if (isListed && !shouldShow)
					{
						this.Document._xx_x_xx_xx_xx_x_x_xxx_(attachment.Id, this._emptyContent);
					}
					else if (!isListed && shouldShow)
					{
						if (!this.Document.__x_xx_x____xx_xxxxx___x(attachment.Id))
						{
							if (previousId.HasValue)
							{
								this.Document._x__xxxx_xx_xx_xxxx_x_(previousId.Value, 0, attachment.Id);
							}
							else
							{
								this.Document._x__xxxx_xx_xx_xxxx_x_(this.Document._x___x___x____x_x__x_x, 0, attachment.Id);
							}
						}
						string text = (flag ? this.BuildEntry(attachment, out num, out num2) : this._emptyContent);
						this.Document._xx_x_xx_xx_xx_x_x_xxx_(attachment.Id, text);
					}
					else
					{
						// Both true is the only remaining valid case. Refresh never calls with
						// both false, and ApplyFilter passes both as true.
						if (!(isListed && shouldShow))
						{
							throw new Exception(Unscramble("쿲໒鿳빵磲ᤱҲⰷ刣좰ꏱ︰湦娧뱧醧沩弰棱擮ᱰ╻돬飥穭ꀭ륄성䄭祥㌵ᨵ䝰㷰磺瀹絰礧㬳㫯⑨㠦", "·\u0095Ý¹¾"));
						}
						string text2 = (flag ? this.BuildEntry(attachment, out num, out num2) : this._emptyContent);
						// Compares with the current content first, so an unchanged entry produces
						// no document write or change event.
						if (this.Document._x_x__x_x_xx_x___x__x__(attachment.Id) != text2)
						{
							this.Document._xx_x_xx_xx_xx_x_x_xxx_(attachment.Id, text2);
						}
					}
					// Only the open count is stored. Hidden or emptied entries store 0 because num
					// stays 0 when BuildEntry is not called.
					this._taskCounts[attachment.Id] = num;
					this._headerThrottle.__xx_x___x__x_xxx___xx(HeaderThrottleKey, HeaderThrottleArgument);
				}
				finally
				{
					this._isUpdatingDocument = false;
				}
			}
		}

		/// <summary>
		/// Sums every stored open count, including zeros for hidden entries.
		/// </summary>
		private int TotalTaskCount
		{
			get
			{
				int num = 0;
				foreach (int value in this._taskCounts.Values)
				{
					num += value;
				}
				return num;
			}
		}

		/// <summary>
		/// Builds the header line from the total open count, with singular text for exactly 1 and
		/// plural text otherwise, plus state notes. It writes the result into the header entry and
		/// logs any failure instead of throwing.
		/// </summary>
		private void UpdateHeader(string argument)
		{
			int taskCount = this.TotalTaskCount;
			string text = Unscramble("GHQZ\u00A0", "萏落") + taskCount.ToString(Unscramble("`\u0005", "+º\u0099®4qDdh")) + Unscramble("O", "⁏⁖") + string.Format("{0}{1}", (taskCount == 1) ? _x___xx__x_____x__xxxxxx.GetText(Unscramble("n.\u000C \u001A4\u0017\u001F\\-ïÃáÅùÍÎØÖØ", "\u0092Ë³(NXá:ô8·"), 0, false) : _x___xx__x_____x__xxxxxx.GetText(Unscramble("ùÛÿ\u00AD\u0085¹¤ªË¸\u009C¾mz@rpAE]]", "T¿\t\u0090±Îx\u00A0\u001A"), 0, false), '\uF401');
			// While loading, a note is added, and a second note too when nothing has been counted
			// yet.
			if (this._isLoading)
			{
				text = text + Unscramble("´", "lE«7SÈ\tO9") + _x___xx__x_____x__xxxxxx.GetText(Unscramble("¼\u0080²\u0092Ie`n\u000F}_R\\0\"<>", "t8\u001C \u001C[í"), 0, false);
				if (taskCount == 0)
				{
					text = text + Unscramble("¢", "\u000Fk¦\u0087ßZµ×ïlZP") + _x___xx__x_____x__xxxxxx.GetText(Unscramble("", ""), 0, false) + "\uF401";
				}
			}
			else
			{
				// After loading, zero tasks gets one of two notes depending on whether a type or
				// tag filter is active. A cap note naming _maxTaskCount appears while
				// _remainingIds is non-empty.
				if (taskCount == 0)
				{
					if (!this.TypeFilter.HasValue && this.TagFilter.Count == 0)
					{
						text = text + Unscramble("\u0004", "þ5\u0092G\u009FÛg") + _x___xx__x_____x__xxxxxx.GetText(Unscramble("", "Á«2nwFLË\u0098\u0019eõ"), 0, false) + "\uF401";
					}
					else
					{
						text = text + Unscramble("Ç", "ⶉↀრ☺") + _x___xx__x_____x__xxxxxx.GetText(Unscramble("RbPtn@CC\u0010\u000B#\u001E;\u0015\u000B\u0007\u0013\u000EÓâæñæÎÂÁÙ±", "e (XPEíufSÜRNÉ\u009CVo"), 0, false) + "\uF401";
					}
				}
				if (this._remainingIds.Count > 0)
				{
					text = text + Unscramble("É", "Ñ{Ü\u0099\rp°}cj^n") + _x___xx__x_____x__xxxxxx.GetText(Unscramble("\u00ADnL`ZtW_\u001Cj/*+\u001A0\u0007\u000F\u0003,\u0010ÂâçÚÐÌøÞÚ¡©½", "\u0088\u0089@§íLÏ"), new string[] { this._maxTaskCount.ToString(Unscramble("n\u0017", "¦\u001Cxä")) }) + Unscramble("@©ûûïñÁ\u0096\u0090ß¯©ºø¯\u008A\u0090\u0094Â77+75\u0019", "Àè(¨ËYÎ6") + $"{'\uF401'}";
				}
			}
			try
			{
				this.Document._xx_x_xx_xx_xx_x_x_xxx_(this.Document._x___x___x____x_x__x_x, text);
			}
			catch (Exception ex)
			{
				Logger._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Unscramble("uO] <'3\u000E\u0006O\u0003\ràêæðÎÀ\u008EáÓ\u0087¥\u009D±¬\u0092×þ", "èðÛzÒ\u009Bã¡.") + $"{ex}", Array.Empty<object>()), 512);
			}
		}

		/// <summary>
		/// Reads the stored content, using kind 2 for thought attachments and kind 3 for others,
		/// into a scratch document and walks it line by line. Only open or done task lines are
		/// emitted, and only open ones are counted into the entry's task total by UpdateEntry.
		/// </summary>
		private string BuildEntry(IAttachmentSource attachment, out int openCount, out int doneCount)
		{
			openCount = (doneCount = 0);
			string text = this.DataStore._x_____x_xx_xxxxxx_x_(attachment.Id, (attachment is __xx_xxxxxxxxx_xxxx_xxxx) ? (_x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___)2 : (_x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___)3, out string _, out DateTime _, false);
			_xx__xx__x_xx__x___x_xx_ document = new _xx__xx__x_xx__x___x_xx_((___xx_x___xx_xx___xx___)2, false);
			document._xx_x_xx_xx_xx_x_x_xxx_(document._x___x___x____x_x__x_x, text);
			int num = 0;
			StringBuilder stringBuilder = new StringBuilder();
			StringBuilder stringBuilder2 = new StringBuilder();
			for (int i = 0; i < document._xxx__x_x__xxx__x_xx_x; i++)
			{
				string line = document.__x__x_____x_x_xx___xxx(i);
				// The helper check must also be false for a line to count, so some lines that
				// match a pattern are still skipped.
				bool isOpen = this._openTaskRegex.IsMatch(line) && !____xxx_xx_____x_x_x_x__.___xxx__x_x_xx___xxxx_(line);
				bool isDone = !isOpen && this._doneTaskRegex.IsMatch(line) && !____xxx_xx_____x_x_x_x__.___xxx__x_x_xx___xxxx_(line);
				if (isOpen)
				{
					openCount++;
				}
				if (isDone)
				{
					doneCount++;
				}
				if (!(isOpen || isDone))
				{
					continue;
				}
				if (num == 0)
				{
					string text2 = ((attachment is __xx_xxxxxxxxx_xxxx_xxxx thought) ? this.DataStore._x__x__xxx_x__x_____xxx_(thought, null, false) : "");
					stringBuilder.Append(Unscramble("⎒⏿⎏⎉ⳗ⳩ⅺ絤⎴㨋։", "\n®Ý\u0095\u000E¯UÞ-å") + ____xxx_xx_____x_x_x_x__.__x___xx_____xxx_x(attachment._xx___x_xx_xxx__xxx_xx__, true) + Unscramble("\u0081Ë", "VkÌNl)gî;z") + text2 + Unscramble("T\u008E", ".\u000FDûÈÅþbï~"));
					stringBuilder2.Append(Unscramble("/09\u0001s", "påy<øUz0ÆãÞ¥´ï") + ____xxx_xx_____x_x_x_x__.__x___xx_____xxx_x(attachment._xx___x_xx_xxx__xxx_xx__, true) + Unscramble("\u0085÷", "\u0098<\u0086}\nðÅ\u0098K©Ì³è") + text2 + Unscramble("\u0084", "") + $"{'\uF401'}" + Unscramble("_", "~¾º],¬Û"));
				}
				string text3 = document.__xx_x_x__x_x_xxxxxxx_xx(i, 0, false, false);
				text3 = ____x_x__xxx____x_x_xx__._x_____x_x___xx_xx_xxxx_(text3, stringBuilder);
				stringBuilder.Append(text3 + Unscramble("û", "\u009D\u00181\u000B"));
				text3 = this.MarkLastLine(text3);
				stringBuilder2.Append(text3 + Unscramble("\u0002", "窔甠紺経竀簄"));
				stringBuilder2.Append($"{i - 1}{'\uF403'}" + Unscramble("\u0083", "\u0097vY\"xx"));
				num++;
			}
			// The trailing terminator ends every returned entry, including one with no tasks.
			stringBuilder2.Append($"{'\uF403'}");
			return stringBuilder2.ToString();
		}

		private string MarkLastLine(string text)
		{
			text = text.Replace(Unscramble("À", "䆍䗋䌫㰖㓼"), string.Concat($"{'\uF401'}", Unscramble("\u0005", "ݼݾݰݱݲᩂ扣")));
			string[] array = text.Split('\n');
			string lastLine = array[array.Length - 1];
			ParagraphBlockType lineKind = default(ParagraphBlockType);
			string marker = null;
			int num = ____xxx_xx_____x_x_x_x__.__xx___xxx_xx___xxxx____(lastLine, ref lineKind, ref marker);
			if (lastLine.Length > num)
			{
				lastLine = string.Concat(lastLine.Remove(num), "\uF400", lastLine.Substring(num), "\uF400");
			}
			else
			{
				lastLine += "\uF400\uF400";
			}
			array[array.Length - 1] = lastLine;
			return string.Join(Unscramble("\u0097", "㴾慼畱湴眰洺氾橚渚揔佚𣊚份✚⮚☪"), array);
		}

		/// <summary>
		/// Keeps query order and includes only thought items that pass IsVisible with the current
		/// type and tag filters.
		/// </summary>
		public List<Guid> GetVisibleThoughtIds()
		{
			return this.Query.____xxx___xx___x_x_xxxxx.Where((IAttachmentSource source) => source is __xx_xxxxxxxxx_xxxx_xxxx && this.IsVisible(source.Id)).Select((IAttachmentSource source) => source.Id).ToList();
		}
	}
}
