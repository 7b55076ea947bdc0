/*
 * Keeps a task list in step with the text of attachments and thoughts, and writes edits made in
 * that list back to the source text. Open and done tasks are found with two regular expressions.
 * Attachments reach the list through SyncAttachment and UpdateAttachmentTasks, called from a
 * background scan, from a single sync, or from a rebuild in list order. BuildTaskText marks each
 * task line and follows it with a hidden index line, so that OnLineChangeSettled can map an edited
 * task back to its source line through TryUpdateSourceLine. _syncLock and _isUpdatingList guard
 * the list while this class writes to it, _pendingLineKeys holds back rebuilds of attachments that
 * have edits not yet written, and _lastSyncTimes blocks write-backs once the source has changed
 * since the last sync. After each change a status line with the open-task count is rebuilt through
 * a keyed delayed callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SkiaSharp;

namespace WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___
{
	public class __x_____x____xx___xx_x
	{
		////////////////////////////////////////////////////////////
		// Member variables.
		////////////////////////////////////////////////////////////
		private IToDoListControl _toDoListControl;

		/// <summary>
		/// Takes each line change, keyed by attachment id and line index, and later hands it to
		/// OnLineChangeSettled. It is built in __xxxx____x_xxxxxx_xxx with LineChangeDelay as its
		/// first argument.
		/// </summary>
		private global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x__xx_xxxx___x_xxx__xx<global::Ixlerio.__x__x_xx__xx___x_x__xx._xx_x__x____x_xx_xxx> _lineChangeDebouncer;

		private const Int32 LineChangeDelay = 500;

		/// <summary>
		/// Is always fed StatusDebounceKey and StatusDebounceValue, so every status request shares
		/// one key. Each request ends in UpdateStatusLine, which rebuilds the whole line from
		/// current state.
		/// </summary>
		private global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x__xx_xxxx___x_xxx__xx<String> _statusDebouncer;

		private const Int32 StatusUpdateDelay = 250;

		/// <summary>
		/// Is true only while the body of the background scan runs. UpdateStatusLine adds a
		/// scanning note while it is set.
		/// </summary>
		private Boolean _isScanning;

		/// <summary>
		/// Filter object built in __xxxx____x_xxxxxx_xxx. Its listed sources decide which
		/// attachments count as listed, and their order sets the insertion position and the rebuild
		/// order.
		/// </summary>
		public global::WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._xx_xx________x__x__x_xx._xx_xx_xxx____x_x_xxx_x _x_x___x_xx_xxxxx__x_xxx;

		/// <summary>
		/// Mirrors the stored setting. It is loaded once in __xxxx____x_xxxxxx_xxx and changed only
		/// through _xxxx_x_xxx_xx_xx__x_x, which writes it back to Settings.
		/// </summary>
		private global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__ _whereToAddItems;

		public const Int32 _x_____xx__x__x_xxxxx_xx = 15;

		/// <summary>
		/// Is set while this class writes to the list, so that __xx___x_x_x__x_xx___x_x ignores any
		/// line changes that arrive meanwhile. ClearAttachmentTasks and UpdateAttachmentTasks reset
		/// it in a finally block.
		/// </summary>
		private Boolean _isUpdatingList;

		/// <summary>
		/// Optional type filter. When it has a value, IsThoughtIncluded keeps only thoughts with
		/// this TypeId, and a zero count selects the filtered status message.
		/// </summary>
		public Guid? ___xx_x__x_xxxxxxx__;
		/// <summary>
		/// Holds the keys of line edits still waiting for OnLineChangeSettled.
		/// UpdateAttachmentTasks skips any attachment that has a key here, so a rebuild cannot
		/// overwrite an edit that has not been written back.
		/// </summary>
		private HashSet<String> _pendingLineKeys = new HashSet<String>();
		/// <summary>
		/// Stores the UTC time of the last rebuild or write-back for each attachment.
		/// TryUpdateSourceLine refuses to write when the source's modified time is later than this
		/// value.
		/// </summary>
		private Dictionary<Guid, DateTime> _lastSyncTimes = new Dictionary<Guid, DateTime>();
		/// <summary>
		/// Records whether tasks were shown at the last update. _______xx_x_xxxxxx_____x compares
		/// it against a fresh check to find thoughts whose inclusion has changed.
		/// </summary>
		private Dictionary<Guid, Boolean> _includedStates = new Dictionary<Guid, Boolean>();
		/// <summary>
		/// Holds the open-task count from each attachment's last build. It is 0 for attachments
		/// shown empty, and TotalTaskCount sums the values.
		/// </summary>
		private Dictionary<Guid, Int32> _openTaskCounts = new Dictionary<Guid, Int32>();

		/// <summary>
		/// The patterns are static fields, so they are set before these instance initializers run,
		/// even though they are declared at the end of the class.
		/// </summary>
		private readonly Regex _openTaskRegex = new Regex(OpenTaskPattern, (RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled));
		private readonly Regex _doneTaskRegex = new Regex(DoneTaskPattern, (RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled));

		/// <summary>
		/// Lists the ids returned by the scan that were not synced because the task cap was
		/// reached. While it is non-empty, the status line carries a note.
		/// </summary>
		private List<Guid> _pendingAttachmentIds = new List<Guid>();
		/// <summary>
		/// Cap on TotalTaskCount that stops the scan loop. The status note shows it too.
		/// </summary>
		private Int32 _maxTaskCount = 1000;
		/// <summary>
		/// Serializes writes to the list by the rebuild, the clear and the update paths.
		/// </summary>
		private Object _syncLock = new Object();

		/// <summary>
		/// A single U+F403 character. BuildTaskText returns exactly this string when no line
		/// matches, so an attachment with no tasks and a hidden one get the same text.
		/// </summary>
		private readonly String _emptyTaskText = '\uF403'.ToString();

		/// <summary>
		/// Tag filter. When it is non-empty, a thought is included only if it carries at least one
		/// of these tag ids.
		/// </summary>
		public List<Guid> __xxx_xx_xx________x___ = new List<Guid>();

		////////////////////////////////////////////////////////////
		// Methods.
		////////////////////////////////////////////////////////////
		public __x_____x____xx___xx_x(Object control)
		{
			// Takes any object but requires IToDoListControl. Initialization runs only after the
			// control is stored, because it reads Brain and Settings through the control.
			var toDoListControl = control as IToDoListControl;
			if(toDoListControl == null)
			{
				throw new ArgumentException(Unscramble("", "sö\u008Dd[¤ª\u0016"));
			}

			_toDoListControl = toDoListControl;
			__xxxx____x_xxxxxx_xxx();
		}

		////////////////////////////////////////////////////////////
		public Guid _xxx_x_xxxx_xxxxxxx_xxx_
		{
			get
			{
				// Returns Guid.Empty when there is no control or no Brain, instead of throwing.
				return
					_toDoListControl != null && _toDoListControl.____xxxxxx_____xxxx__xx_ != null
						? _toDoListControl.____xxxxxx_____xxxx__xx_._xxxx____x__xx____x_x_x
						: Guid.Empty;
			}
		}

		////////////////////////////////////////////////////////////
		public void __xx___x__x_xx_xxx___xx_(Object control)
		{
			// Swaps the control without running initialization again, so the filter keeps the
			// Brain instance it was given before.
			var toDoListControl = control as IToDoListControl;
			if(toDoListControl == null)
			{
				throw new ArgumentException(Unscramble("UgKyQMXFq%+>0.C\t\u001E\u0016\u000CòÿáøÖÆÂ\u008D\u009Eª®¹¿\u0082\u009CÏ\u0085\u0095jy\u007F~\u0001JJ\u0016R\"k& \u0010\u0002N<(ìÎþÔöÕÙ÷Ô¬½¢¸²", ""));
			}

			_toDoListControl = toDoListControl;
		}

		////////////////////////////////////////////////////////////
		private global::Ixlerio._xxxxxx_xxxxx_xx_xx.IIxlerioWrapperView WrapperView
		{
			get
			{
				return _toDoListControl._______x__x_xx_x___x____;
			}
		}

		////////////////////////////////////////////////////////////
		public global::Ixlerio.__x__x_xx__xx___x_x__xx._xxxxx_x_x_____xx__x_xx ____xxx___xxx_xxxxx___x_
		{
			get
			{
				// Is null when either the view or its organizer is null.
				return
					WrapperView?.______xxx____xxxx_xx_x_?.__xx___x_xxx__x_____;
			}
		}

		////////////////////////////////////////////////////////////
		private global::Ixlerio._xxxxxx_xxxxx_xx_xx.IIxlerioOrganizer Organizer
		{
			get
			{
				return WrapperView?.______xxx____xxxx_xx_x_;
			}
		}

		////////////////////////////////////////////////////////////
		private __x___xxxxxxxxxxx_xxxx__ Brain
		{
			get
			{
				return _toDoListControl.____xxxxxx_____xxxx__xx_;
			}
		}

		////////////////////////////////////////////////////////////
		private _xx_xxxx_xxxxxxxx_x__xxx Settings
		{
			get
			{
				return _toDoListControl.__xxxxx______x__xx_x__xx;
			}
		}

		////////////////////////////////////////////////////////////
		public void __xxxx____x_xxxxxx_xxx()
		{
			// Builds both delayed callbacks and the filter, which gets Brain and OpenTaskPattern.
			// The filter must exist before any sync, because SyncAttachment and the rebuilds read
			// its listed sources.
			_lineChangeDebouncer =
				new global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x__xx_xxxx___x_xxx__xx<global::Ixlerio.__x__x_xx__xx___x_x__xx._xx_x__x____x_xx_xxx>(
					LineChangeDelay,
					OnLineChangeSettled,
					false);

			_statusDebouncer = new global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x__xx_xxxx___x_xxx__xx<String>(
				StatusUpdateDelay,
				UpdateStatusLine,
				false);

			_x_x___x_xx_xxxxx__x_xxx =
				new global::WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._xx_xx________x__x__x_xx._xx_xx_xxx____x_x_xxx_x(
					Brain,
					new global::WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._xx_xx________x__x__x_xx._xx_____x__x____xxxxx__(
						new global::WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._xx_xx________x__x__x_xx._xxx_x___x__xx_xxxxx__x_(
							global::WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._xx_xx________x__x__x_xx._xxxx____x___xx__x_xxx_._x__x__xx__xxx_xx_x___x_,
							global::WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._xx_xx________x__x__x_xx._x_x_xxxxx__xx_xx____xxx.__xx___x_xx_xxxxx_xx_xx,
							OpenTaskPattern)),
					global::WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._xx_xx________x__x__x_xx.__x_x_xxx____x___x_x_x__._x_x___xx__xxxxxxx_____x,
					OpenTaskPattern);

			// Reads the setting into the field directly, which skips the setter and its side
			// effects on the control, the filter and Settings.
			_whereToAddItems = Settings.___x__x___x__x_______x_;
		}

		////////////////////////////////////////////////////////////
		public global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__ _xxxx_x_xxx_xx_xx__x_x
		{
			get
			{
				return _whereToAddItems;
			}
			set
			{
				// Setting the same value returns early, so the control, the filter and Settings
				// are only touched on a real change.
				if(_whereToAddItems == value)
				{
					return;
				}
				_whereToAddItems = value;
				// Passes the enum's integer value minus one. For example, a member with value 2 is
				// sent as 1.
				_toDoListControl._x_____x________xx_x____((Int32) _whereToAddItems - 1);
				// Last maps the filter's placement to AtTheBeginning, and every other value maps
				// to ToTheEnd.
				_x_x___x_xx_xxxxx__x_xxx.____x_____x__x_xxx_x_xx =
					_whereToAddItems == global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__.Last
						? global::WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._xx_xx________x__x__x_xx.__x_x_xxx____x___x_x_x__.AtTheBeginning
						: global::WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._xx_xx________x__x__x_xx.__x_x_xxx____x___x_x_x__.ToTheEnd;

				Settings.___x__x___x__x_______x_ = _whereToAddItems;
			}
		}

		////////////////////////////////////////////////////////////
		public void ____xx___x_____xx_xxxxx()
		{
			// Clears the list first, then calls the organizer. Both calls are skipped when the
			// view or the organizer is missing.
			____xxx___xxx_xxxxx___x_?._x__xxx_x___xxx_xxx__xxx();
			Organizer?._x_x____x_x_xx___x__x_();
		}

		////////////////////////////////////////////////////////////
		private static String Unscramble(String text, String key)
		{
			// The seed is the sum of the first four key characters, truncated to a 16-bit Char.
			// Each character is XORed with (seed + index * 7) % 255, so calling it again with the
			// same key restores the input. Example: with seed 10, the character at index 2 is
			// XORed with 24.
			Char seed = (Char) (key[0] + key[1] + key[2] + key[3]);
			Char[] chars = text.ToCharArray();
			for(Int32 index = 0; index < chars.Length; index++)
			{
				chars[index] = (Char) (chars[index] ^ (((Int32) seed + (index * 7)) % 255));
			}

			return new String(chars);
		}

		////////////////////////////////////////////////////////////
		public void _xxxx_xxx__xxx__xx__x_x_()
		{
			// Runs the whole scan on the thread pool and returns at once. Failures are logged, not
			// thrown to the caller.
			Task.Run(() =>
			{
				try
				{
					var stopwatch = new System.Diagnostics.Stopwatch();
					stopwatch.Start();

					_isScanning = true;

					// Requests a status update before the query, so the scanning note shows while
					// Brain works.
					_statusDebouncer.____x_xxx_xx_xx__x____x_(StatusDebounceKey, StatusDebounceValue);

					// Asks Brain for attachment entries across the full date range, with a limit
					// of 10000.
					var result =
						Brain._x_xx_xx_xxxxx_xx___xx__(
							Guid.NewGuid(),
							global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.______xx_xxx_x_______.Attachments,
							"",
							0,
							DateTime.MinValue,
							DateTime.MaxValue,
							global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxxx__x_xx_x___x_____x.DoNotCheck,
							10000,
							global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx___xxxxxxxx__x_x__.Last,
							global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx__xx_xxxxx_____x__x.FullEntity,
							"");

					Log.______x_x_____x____x___x(
						global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
							Unscramble("ÐãýìÇÏÚÆ\u009C´£¥°ÿ\u0088\u0082\u0080\u009Ep*c}kTDQM'-p>0E", "èkÑ^ô\u0088Øþ") +
							stopwatch.ElapsedMilliseconds.ToString()
							));
					// On success, each returned id is synced with the inclusion check, and the
					// timing and the count left over are logged.
					if(result.___xxx___xxx__xx______x())
					{
						_pendingAttachmentIds = result.___xxxx_x_x_xxxx__x__x__;

						Int32 processedCount = 0;
						// Stops once TotalTaskCount reaches _maxTaskCount. The id that crossed the
						// cap is still counted as processed.
						foreach(var attachmentId in _pendingAttachmentIds)
						{
							___xxxx____x_x_x_xx_x(attachmentId);
							processedCount++;
							if(TotalTaskCount >= _maxTaskCount)
							{
								break;
							}
						}
						// Drops the processed ids from the front. For example, if the third id
						// pushes the total to 1000, three are removed and the rest stay for the
						// status note.
						_pendingAttachmentIds.RemoveRange(0, processedCount);

						Log.______x_x_____x____x___x(
							global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
								Unscramble("ñÑ¥¤¥°¸Ã", "") +
								processedCount +
								Unscramble("õ²\u008C\u009E\u0094\u008B aag<WE\u0011\\P5m=5B", "") +
								stopwatch.ElapsedMilliseconds.ToString() +
								Unscramble("!6", "üHwR({?|") +
								_pendingAttachmentIds.Count.ToString() +
								Unscramble("", "¶\u0004\u0096c»")
							));
					}
					else
					{
						Log.____xx____x____xx_______(
							global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
								Unscramble("\u0097¹¶\u008A\u0088\u0090Ûwe1jzR_]^4,p#6\n\u0019\u0014\u0012õû¯áôÐÃ\u0092×¯³«¦ü\u0085\u0085\u0083Øth.qs\u0003FXKKf$:2\u0016\0\u0011\u001B\u0017ÿíçóÎÆ", "xì£È·\u001E\u0007ó")
							));
					}
				}
				catch(Exception exception)
				{
					Log.____xx____x____xx_______(
						global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
							Unscramble("3\u0005çîâíÉÈÀ\u0095Ë«£½½ÿ\u0082\u0082\u009D\u0095d*sy|MJFT7'4w+\u0015\u0008\u0012\u000Eä¨àð½ÐÄ\u0092Ý¯ç¢¼¯\u0097Ðû", "=\u0018\\Ä¦ÂÚ\u0092`Å\t") +
							exception.ToString()
							));
				}
				finally
				{
					// Runs even after an exception, so the scanning flag is always cleared and the
					// status line is rebuilt without the scanning note.
					_isScanning = false;

					_statusDebouncer.____x_xxx_xx_xx__x____x_(StatusDebounceKey, StatusDebounceValue);
				}
			});
		}

		////////////////////////////////////////////////////////////
		public void ___x____x_xxx_x__x___xx()
		{
			foreach(var attachmentId in ____xxx___xxx_xxxxx___x_._xxx_x__xxxx____xxx__x_)
			{
				Organizer.___xxx___xxxx__xxxx_x___(attachmentId);
			}
		}

		////////////////////////////////////////////////////////////
		public void _xx_x__xxx_x___x_xxx_xx_()
		{
			foreach(var attachmentId in ____xxx___xxx_xxxxx___x_._xxx_x__xxxx____xxx__x_)
			{
				Organizer._xxxxxx_x_x__x____xx___(attachmentId);
			}
		}

		////////////////////////////////////////////////////////////
		public void _xx_xx_x__x_xxxx_xxxx(object sender, global::Ixlerio._xxxxxx_xxxxx_xx_xx._xxxx_xxx__xxxxx_xx___xx args)
		{
			// Calls the control first. Then, for positions whose first coordinate is below 15, it
			// returns without testing for a click.
			_toDoListControl._x_x__x____xxx__x_xxx_x();
			if(args.___xx____xxx_x_xxx___x < 15)
			{
				return;
			}

			// Converts the pointer coordinates into a line and column in the organizer.
			var position = Organizer._x_x_xx_x_xxx_xxxxxx____(new SKPoint(args.___xx____xxx_x_xxx___x, args._____xx___x__x_x_x_), false);
			// When the Brain check fails, the handler only asks the organizer for the text around
			// the position. It clears the args flag if either text is empty and never toggles a
			// marker.
			if(!Brain._x__x________xx_xxx_xxxx())
			{
				Organizer._xx_x_x_x_x_x___xx_xxx(position,
					out String firstText,
					out String secondText,
					out global::Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ rangeStart,
					out global::Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ rangeEnd,
					out Boolean hasRange);
				if(String.IsNullOrEmpty(firstText) || String.IsNullOrEmpty(secondText))
				{
					args.__x_xx_x____x__x_x__x_x = false;
				}
				return;
			}

			var lineIndex = position._x_____x_xxxxxxxxx____xx;
			// An empty line cannot hold a marker, so only non-empty lines go on.
			var lineText = ____xxx___xxx_xxxxx___x_._x__xx_x_xx_x_____xxx_x(lineIndex);
			if(lineText.Length > 0)
			{
				// Clamps the column to the last character. For example, column 9 on a 6-character
				// line becomes 5.
				var column = Math.Min(lineText.Length - 1, position._x_x_xxx__xx__xx___x____);
				global::Ixlerio._x__xx__xxx___x_xx__xx_x lineKind = default;
				String lineMarker = default;
				// The parser returns the prefix length and reports the line kind and marker
				// through ref arguments.
				var prefixLength = global::Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_.__x__xx_x__xx_x__x__x_x_(lineText, ref lineKind, ref lineMarker);

				if(lineKind == global::Ixlerio._x__xx__xxx___x_xx__xx_x.___xx__x_x_____xx__x__ ||
					lineKind == global::Ixlerio._x__xx__xxx___x_xx__xx_x.___xx__x___x__x_x__xx_x___)
				{
					// The marker is the last two characters of the prefix. For example, with a
					// prefix of length 4, a click on column 2 or 3 replaces columns 2 up to 4 with
					// the other marker, and the args flag records that it was handled.
					if(column == prefixLength - 2 || column == prefixLength - 1)
					{
						var markerStart = new global::Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___(lineIndex, prefixLength - 2);
						var markerEnd = new global::Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___(lineIndex, prefixLength);
						var replacement =
							lineKind == global::Ixlerio._x__xx__xxx___x_xx__xx_x.___xx__x_x_____xx__x__
								? Unscramble("+'", "")
								: Unscramble("|x", "Úµ\u009E\"íëf¿áv");
						Organizer.______x__xx_xx_____xxx(replacement, markerStart, markerEnd, out var replaced, true);
						args.__x_xx_x____x__x_x__x_x = true;
					}
				}
			}
		}

		////////////////////////////////////////////////////////////
		public void __xx___x_x_x__x_xx___x_x(object sender, global::Ixlerio.__x__x_xx__xx___x_x__xx._xx_x__x____x_xx_xxx change)
		{
			// Ignores changes this class causes itself, and lines that map to the list's special
			// id, such as the status line.
			if(_isUpdatingList)
			{
				return;
			}

			var lineIndex = change._xx______x_xx___x_x_xx_x._x_____x_xxxxxxxxx____xx;
			var attachmentId = ____xxx___xxx_xxxxx___x_._xxxxxx____xx_xxxxx_x__x(lineIndex);
			if(attachmentId == ____xxx___xxx_xxxxx___x_._xxx_xx__x___xx_xxx_xx__)
			{
				return;
			}

			// One key per attachment and line, so repeated edits to the same line are handed over
			// under a single key.
			var key = attachmentId.ToString() + Unscramble("ê", "") + lineIndex.ToString();
			_lineChangeDebouncer.____x_xxx_xx_xx__x____x_(key, change);
			_pendingLineKeys.Add(key);
		}

		////////////////////////////////////////////////////////////
		private void OnLineChangeSettled(global::Ixlerio.__x__x_xx__xx___x_x__xx._xx_x__x____x_xx_xxx change)
		{
			var lineIndex = change._xx______x_xx___x_x_xx_x._x_____x_xxxxxxxxx____xx;
			var attachmentId = ____xxx___xxx_xxxxx___x_._xxxxxx____xx_xxxxx_x__x(lineIndex);
			// The source index comes from the hidden index line that directly follows the task
			// line.
			var sourceLineIndex = GetSourceLineIndex(lineIndex);
			var key = attachmentId.ToString() + Unscramble("$", "3ÎÞ=2aH") + lineIndex.ToString();

			// Clears the pending mark before the write-back, so a later UpdateAttachmentTasks for
			// this attachment is no longer held back.
			_pendingLineKeys.Remove(key);

			if(TryUpdateSourceLine(
					attachmentId,
					global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.ThisThought,
					sourceLineIndex,
					_lastSyncTimes[attachmentId],
					(sourceLine) =>
					{
						var taskLine = ____xxx___xxx_xxxxx___x_._x__xx_x_xx_x_____xxx_x(lineIndex);
						// The task text sits between the first two U+F400 characters that
						// MarkTaskText inserted. If either one is missing, the code throws.
						var textStart = taskLine.IndexOf('\uF400');
						if(textStart == -1)
						{
							throw new Exception(Unscramble("ÞðçÃÆÔ¥»\u009C³¾\u0090\u0082\u009D\u0097UghqqAhZX2&-!9\u0011J\u001C\u0011\u000Cõäúü\u0082ÈÄ\u0097Í±\u00AD¡®", ""));
						}
						textStart++;
						var textEnd = taskLine.IndexOf('\uF400', textStart);
						if(textEnd == -1)
						{
							throw new Exception(Unscramble("ZtcGZXY7\u00187:\u0014\u000E\u0001\u001B(ìíöôúåÅÕÉ£ª¤²¬Å\u0081\u009A\u0089q`~p>DX\u0013_/,", "\u008Da·l¦ç_öØ"));
						}

						var taskText = taskLine.Substring(textStart, textEnd - textStart);
						// Takes the two characters just before the first U+F400, which is the
						// marker at the end of the prefix.
						var taskMarker = taskLine.Substring(textStart - 3, 2);
						global::Ixlerio._x__xx__xxx___x_xx__xx_x lineKind = default;
						String lineMarker = default;
						var prefixLength = global::Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_.__x__xx_x__xx_x__x__x_x_(sourceLine, ref lineKind, ref lineMarker);
						// Keeps the source prefix without its own two-character marker. For
						// example, a source prefix of length 6 keeps 4 characters, then appends
						// the list's marker and text.
						prefixLength -= 2;
						var prefix = "";
						if(prefixLength > 0)
						{
							prefix = sourceLine.Substring(0, prefixLength);
						}
						return prefix + taskMarker + taskText;
					}
				))
			{
				// On success, records the time, so this write does not make the next write-back
				// look stale.
				_lastSyncTimes[attachmentId] = DateTime.UtcNow;
				return;
			}

			Log._xxxx_x_x__xx_xx_x__x_(
				global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
					Unscramble("ÎÉÍ\u008FØÒ°®ò®\u0081\u0094Î\u0098\u0093`btpEC\u000ETZ7/#x+\u000E\u0008T\u000Fí©ôø¾ÌØÖ×á¿®¥ý\u0091\u009B\u0096\u0098umk60\u0004^B]!3';;C\u0019\u0004\u0015\u0012çÿí·\u0082ÊØÖÐ¢©\u00A0ú\u008C\u0089\u008B\u0093Ýlb3nN\u0008KY\u001D3\">5@\u0005\u000BU\u0010ìùå¶", "ågÁ\u008BLV")
				));

			// When the write-back is refused, the event is logged and the attachment is fully
			// synced again, so the list shows the current source text.
			___xxxx____x_x_x_xx_x(attachmentId);
		}

		////////////////////////////////////////////////////////////
		private bool TryUpdateSourceLine(
			Guid attachmentId,
			global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x scope,
			Int32 lineIndex,
			DateTime lastSyncTime,
			Func<String, String> transformLine)
		{
			// Reads the content for the scope and returns false, without writing, if it changed
			// after lastSyncTime.
			var content =
				Brain.__x_x__xx__xxx_x___x_(
					attachmentId,
					scope,
					out String path,
					out DateTime modifiedTime,
					false);
			if(modifiedTime > lastSyncTime)
			{
				return false;
			}

			// Splits the text on '\n', replaces one line through transformLine, joins the lines
			// again, and saves the result through Brain.
			var lines = content.Split('\n');
			lines[lineIndex] = transformLine(lines[lineIndex]);
			var newContent = String.Join(Unscramble("X", "å4æQ"), lines);
			Brain._x__x_xxxx__x_x_x______x(attachmentId, scope, newContent, false, global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxxx____x_x_x___xx_.BaseVersion);
			return true;
		}

		////////////////////////////////////////////////////////////
		private Int32 GetSourceLineIndex(Int32 lineIndex)
		{
			// Expects the line after the task to end in U+F403 and holds the number before that
			// character. Any other line gives -1.
			var indexText = ____xxx___xxx_xxxxx___x_._x__xx_x_xx_x_____xxx_x(lineIndex + 1);
			if(!indexText.EndsWith("\uF403"))
			{
				return -1;
			}

			indexText = indexText.Remove(indexText.Length - 1);
			var anInt = -1;
			// If parsing fails, TryParse sets anInt to 0, so 0 is returned, not -1.
			Int32.TryParse(indexText, out anInt);
			return anInt;
		}

		////////////////////////////////////////////////////////////
		public void ___xxxx____x_x_x_xx_x(Guid attachmentId)
		{
			// Syncs with the inclusion check applied.
			SyncAttachment(attachmentId, true);
		}

		////////////////////////////////////////////////////////////
		public void _xx_x__xx_x____xxx_xx__x(Guid attachmentId)
		{
			// Syncs without the inclusion check, so only attachments already listed are rebuilt.
			SyncAttachment(attachmentId, false);
		}

		////////////////////////////////////////////////////////////
		private void SyncAttachment(Guid attachmentId, Boolean checkIncluded)
		{
			// When Brain has no source for the id, the entry is cleared only if the list already
			// contains it.
			var source = Brain._x_x_xx_xxx_xx__x__x___x(attachmentId);
			if(source == null)
			{
				if(____xxx___xxx_xxxxx___x_.___x__xx_xx__x_x_x__x__(attachmentId))
				{
					ClearAttachmentTasks(attachmentId);
				}
				return;
			}

			var isListed = _x_x___x_xx_xxxxx__x_xxx._xxxxx____x____xxx_x_x_x.Any(listed => listed.Id == attachmentId);
			// Without the check, isIncluded equals isListed, so an unlisted attachment is never
			// added here.
			var isIncluded = checkIncluded ? _x_x___x_xx_xxxxx__x_xxx._xxx_x__x__xxxx__xxx__xx(source) : isListed;
			if(isListed || isIncluded)
			{
				Guid? previousId = null;
				if(isIncluded)
				{
					// The new entry is placed after the listed source just before it. The first
					// source, or one not found, has no predecessor.
					var listedIds = _x_x___x_xx_xxxxx__x_xxx._xxxxx____x____xxx_x_x_x.Select(listed => listed.Id).ToList();
					var index = listedIds.IndexOf(attachmentId);
					if(index > 0)
					{
						previousId = listedIds[index - 1];
					}
				}

				// Is called only when isListed or isIncluded is true, which keeps
				// UpdateAttachmentTasks out of its throwing branch.
				UpdateAttachmentTasks(source, isListed, isIncluded, previousId);
			}
		}

		////////////////////////////////////////////////////////////
		public void __xxxxx_x__xxx___x__xx_x()
		{
			lock(_syncLock)
			{
				_isUpdatingList = true;

				// Saves each entry's current text and clears the list. It then re-adds, in the
				// filter's order, only the ids that were present, each with its saved text.
				var sources = _x_x___x_xx_xxxxx__x_xxx._xxxxx____x____xxx_x_x_x.ToList();

				var taskTexts = new Dictionary<Guid, String>();
				foreach(var attachmentId in ____xxx___xxx_xxxxx___x_._xxx_x__xxxx____xxx__x_)
				{
					taskTexts[attachmentId] = ____xxx___xxx_xxxxx___x_._x__x_x_x__xx_x____xxx__(attachmentId);
				}

				____xxx___xxx_xxxxx___x_._x__xxx_x___xxx_xxx__xxx();

				foreach(var source in sources)
				{
					if(taskTexts.ContainsKey(source.Id))
					{
						____xxx___xxx_xxxxx___x_.___xx__x_xx_xx______x___(0, source.Id);
						____xxx___xxx_xxxxx___x_._xxxxxx_xxx___xxxx_xx_x(source.Id, taskTexts[source.Id]);
					}
				}

				_isUpdatingList = false;

				_statusDebouncer.____x_xxx_xx_xx__x____x_(StatusDebounceKey, StatusDebounceValue);
			}
		}

		////////////////////////////////////////////////////////////
		public void _______xx_x_xxxxxx_____x()
		{
			// Notifies the control, then looks at every listed thought whose inclusion differs
			// from _includedStates.
			_toDoListControl._x__xxxx_x_xx_xx____x__x();

			var sources = _x_x___x_xx_xxxxx__x_xxx._xxxxx____x____xxx_x_x_x.ToList();

			for(Int32 index = 0; index < sources.Count; index++)
			{
				var source = sources[index];
				if(source is global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_)
				{
					var thought = source as global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_;

					var isIncluded = IsThoughtIncluded(thought.Id);

					if(_includedStates[thought.Id] != isIncluded)
					{
						var thoughtSource = thought;
						var listed = true;
						var included = true;

						Guid? previousId;
						if(index > 0)
						{
							previousId = sources[index - 1].Id;
						}
						else
						{
							previousId = null;
						}

						// Passes true for both flags, so UpdateAttachmentTasks takes its
						// listed-and-included branch. There, showTasks decides between the full
						// task text and the empty marker.
						UpdateAttachmentTasks(thoughtSource, listed, included, previousId);
					}
				}
			}
		}

		////////////////////////////////////////////////////////////
		private bool IsThoughtIncluded(Guid thoughtId)
		{
			// Excludes missing and forgotten thoughts and thoughts of another type when the type
			// filter is set. With the tag filter set, it needs at least one matching tag. With no
			// filters, it returns true.
			var thought = Brain.__x_x____xxx___xxx_x_xxx(thoughtId).Thought;
			if(thought == null)
			{
				return false;
			}
			if(thought.ForgottenDateTime.HasValue)
			{
				return false;
			}

			if(___xx_x__x_xxxxxxx__.HasValue)
			{
				if(thought.TypeId != ___xx_x__x_xxxxxxx__)
				{
					return false;
				}
			}

			if(__xxx_xx_xx________x___.Count > 0)
			{
				var tagIds = Brain._xxx_x_x__xx_xx__x__x(thought.Id, false, true).Data.____xxx__x_x___xx____x__
					.Select(tag => tag.Id).ToList();
				foreach(var tagId in __xxx_xx_xx________x___)
				{
					if(tagIds.Contains(tagId))
					{
						return true;
					}
				}

				return false;
			}

			return true;
		}

		////////////////////////////////////////////////////////////
		private void ClearAttachmentTasks(Guid attachmentId)
		{
			lock(_syncLock)
			{
				try
				{
					_isUpdatingList = true;
					// Writes the empty marker and leaves the entry in place.
					____xxx___xxx_xxxxx___x_._xxxxxx_xxx___xxxx_xx_x(attachmentId, _emptyTaskText);
				}
				finally
				{
					_isUpdatingList = false;
				}
			}
		}

		////////////////////////////////////////////////////////////
		private void UpdateAttachmentTasks(
			global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.IAttachmentSource source,
			Boolean isListed,
			Boolean isIncluded,
			Guid? previousId)
		{
			// Returns early while any edit on this attachment still waits for write-back, so
			// rebuilding cannot overwrite it.
			if(_pendingLineKeys.Any(key => key.StartsWith(source.Id + Unscramble("ö", "nc\u001FÛ~aØÈ\u0008ÊC"))))
			{
				return;
			}

			if(____xxx___xxx_xxxxx___x_ == null)
			{
				return;
			}

			lock(_syncLock)
			{
				try
				{
					_isUpdatingList = true;

					// Is stamped before building, so TryUpdateSourceLine treats content modified
					// after this moment as changed.
					_lastSyncTimes[source.Id] = DateTime.UtcNow;

					// Tasks are shown only if the caller marked the source included and the
					// thought filters accept it.
					var showTasks = isIncluded && IsThoughtIncluded(source.Id);
					_includedStates[source.Id] = showTasks;

					Int32 openTaskCount = 0;
					Int32 doneTaskCount = 0;

					// Listed but no longer included: the entry stays, but its text is emptied.
					if(isListed && !isIncluded)
					{
						____xxx___xxx_xxxxx___x_._xxxxxx_xxx___xxxx_xx_x(source.Id, _emptyTaskText);
					}
					else if(!isListed && isIncluded)
					{
						// Included but not listed: the entry is added after previousId, or after
						// the special id when there is none, unless it exists already. Then the
						// text is set.
						if(!____xxx___xxx_xxxxx___x_.___x__xx_xx__x_x_x__x__(source.Id))
						{
							if(previousId.HasValue)
							{
								____xxx___xxx_xxxxx___x_._xx_xx_______x_x__xx__xx(previousId, 0, source.Id);
							}
							else
							{
								____xxx___xxx_xxxxx___x_._xx_xx_______x_x__xx__xx(____xxx___xxx_xxxxx___x_._xxx_xx__x___xx_xxx_xx__, 0, source.Id);
							}
						}

						var taskText = showTasks ? BuildTaskText(source, out openTaskCount, out doneTaskCount) : _emptyTaskText;
						____xxx___xxx_xxxxx___x_._xxxxxx_xxx___xxxx_xx_x(source.Id, taskText);
					}
					else if(isListed && isIncluded)
					{
						// Both listed and included: the text is written only when it differs,
						// which avoids needless list changes.
						var taskText = showTasks ? BuildTaskText(source, out openTaskCount, out doneTaskCount) : _emptyTaskText;
						if(____xxx___xxx_xxxxx___x_._x__x_x_x__xx_x____xxx__(source.Id) != taskText)
						{
							____xxx___xxx_xxxxx___x_._xxxxxx_xxx___xxxx_xx_x(source.Id, taskText);
						}
					}
					else
					{
						throw new Exception(Unscramble("ÿ±ì¿¿\u0080\u009B\u009BÖ\u0092ki3uG\u0008LYS0*;7\u0013%\u000B\u0013\u0013ñï±÷í\u0086ÎÛÕ¶¨¹¹\u00AD¤\u008A\u0087\u009Fp)}bmQ\u000CQ_a<=#8", "¥ôv\u00ADã\u0004>'\u001A} ù®É"));
					}

					// openTaskCount stays 0 on the empty branches, so hidden attachments add
					// nothing to the total.
					_openTaskCounts[source.Id] = openTaskCount;

					_statusDebouncer.____x_xxx_xx_xx__x____x_(StatusDebounceKey, StatusDebounceValue);
				}
				finally
				{
					_isUpdatingList = false;
				}
			}
		}

		////////////////////////////////////////////////////////////
		private Int32 TotalTaskCount
		{
			get
			{
				var total = 0;
				foreach(var anInt in _openTaskCounts.Values)
				{
					total += anInt;
				}
				return total;
			}
		}

		////////////////////////////////////////////////////////////
		private void UpdateStatusLine(String key)
		{
			// Builds the count and its singular or plural text, then adds notes for scanning, zero
			// results and a capped scan. It writes everything to the list under the special id.
			var taskCount = TotalTaskCount;
			var prefix = Unscramble("wxAJP", "\nN\"Ù\u008CZ");
			var countText = taskCount.ToString(Unscramble("%B", "\u0011¯`JÂ\u009CÉ"));
			var separator = Unscramble("Ñ", "³Çæ\u008FÎ");
			var status = prefix + countText + separator +
					  (taskCount == 1
						  ? global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Unscramble("õÇëÙñ\u00AD¸¦÷´\u0088ª\u009A¬aevpN@", "Ê±\u0002# Ø"), 0, false)
						  : global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Unscramble("\u00066$\u0008\"\u001C\u000F÷¤Å÷ÛÉÞäÞ¬\u00AD¹¹¹", "tZ*Y@¹Æ\\¼ÐYT"), 0, false)) +
					  '\uF401';
			if(_isScanning)
			{
				status = status +
						  Unscramble("\u001B", "\u001Dúý%\u0083Ã") +
						  global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Unscramble(":\u001A8ìÆøëë\u0088øÄß£½¹¹¹", ""), 0, false);
				if(taskCount == 0)
				{
					status = status + Unscramble("ò", "") +
							  global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Unscramble("", "\táò\u00ADÚ"), 0, false) +
							  "\uF401";
				}
			}
			else
			{
				if(taskCount == 0)
				{
					// With no type or tag filter, a zero count gets one message, and with a filter
					// set it gets the other.
					if(!___xx_x__x_xxxxxxx__.HasValue && __xxx_xx_xx________x___.Count == 0)
					{
						status = status + Unscramble("\u0015", "¼\u0002øgû") +
								  global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Unscramble("2\u00020\u0014Îàãã°ëÃþÛµ«§³®", "WÛ>ôm¸néó×B$\u0083Âý"), 0, false) +
								  "\uF401";
					}
					else
					{
						status = status + Unscramble("E", "\u0014Ûôjb>") +
								  global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Unscramble("", ""), 0, false) +
								  "\uF401";
					}
				}
				if(_pendingAttachmentIds.Count > 0)
				{
					status = status +
							  Unscramble("\u00AD", "ºf±Ô¨ëµ") +
							  global::WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Unscramble("", "ä\u0099ÑP\u000F"), _maxTaskCount.ToString(Unscramble("\u008Dú", ""))) +
							  Unscramble("xa##'\t\tNXççáâ°×ÂÈÜúðþðþÊÐ", "tª\u000C\u0017H") +
							  '\uF401';
				}
			}

			// Write failures are logged instead of thrown, because this runs from the delayed
			// callback.
			try
			{
				____xxx___xxx_xxxxx___x_._xxxxxx_xxx___xxxx_xx_x(____xxx___xxx_xxxxx___x_._xxx_xx__x___xx_xxx_xx__, status);
			}
			catch(Exception exception)
			{
				Log.____xx____x____xx_______(
					global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
						Unscramble(":þîñëÖÀßÙ\u009E°¼·»\u0095\u0081\u0081\u0091ÝQcWumA\\B\u0007N", "") +
						exception.ToString()
						));
			}
		}

		////////////////////////////////////////////////////////////
		private String BuildTaskText(global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.IAttachmentSource source, out Int32 openTaskCount, out Int32 doneTaskCount)
		{
			openTaskCount = doneTaskCount = 0;

			// Reads just the thought's own text for a thought source, and for any other source
			// reads the category together with its thoughts.
			var content =
				Brain.__x_x__xx__xxx_x___x_(
					source.Id,
					source is global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_
						? global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.ThisThought
						: global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x
							.ThisCategoryAndItsThoughts,
					out String path,
					out DateTime modifiedTime,
					false);

			var lines =
				new global::Ixlerio.__x__x_xx__xx___x_x__xx._xxxxx_x_x_____xx__x_xx(
					global::Ixlerio.__x__x_xx__xx___x_x__xx._x_x__x_xxxxx_xxxxx_x__x.FileParts, false);
			lines._xxxxxx_xxx___xxxx_xx_x(lines._xxx_xx__x___xx_xxx_xx__, content);

			var matchedCount = 0;

			var plainText = new StringBuilder();
			var taskText = new StringBuilder();

			for(Int32 index = 0; index < lines.___x__xx__x__x__x__x__x; index++)
			{
				var line = lines._x__xx_x_xx_x_____xxx_x(index);

				// A line matching both patterns counts only as open. The helper's true result
				// excludes a line from both counts.
				var isOpenTask = _openTaskRegex.IsMatch(line) && !global::Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_._xx______x_xx__xxxx___xx(line);
				var isDoneTask = !isOpenTask && _doneTaskRegex.IsMatch(line) && !global::Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_._xx______x_xx__xxxx___xx(line);
				if(isOpenTask)
				{
					openTaskCount++;
				}
				if(isDoneTask)
				{
					doneTaskCount++;
				}
				if(isOpenTask | isDoneTask)
				{
					// Before the first matched line, a header with the source name, and the
					// thought's extra text where there is one, is added once. Sources without
					// tasks therefore get no header.
					if(matchedCount == 0)
					{
						plainText.Append(Unscramble("", "Î\u0005{[") + global::Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_._x__xx__x_x_x__x__x___x_(
							source._x__xx_xxxxxx____xxxxx_x, true) +
													 Unscramble("\u0086Ê", "") +
													 (source is global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_
														 ? Brain.__xx___x___xx_xxx_x___x(source as global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_, null, false)
														 : "") +
													 Unscramble("Ïç", "\u000F \u0013¤Àb"));
						taskText.Append(Unscramble("çèñù»", "") +
												 global::Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_._x__xx__x_x_x__x__x___x_(
													 source._x__xx_xxxxxx____xxxxx_x, true) +
												 Unscramble("Ëµ", "") +
												 (source is global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_
													 ? Brain.__xx___x___xx_xxx_x___x(source as global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_, null, false)
													 : "") +
												 Unscramble("0", "ÉK'ÜÑ)x¢") + '\uF401'.ToString() +
												 Unscramble("Ë", "Â=ìÔ"));
					}

					var lineText = lines.__x_xxx_xx____x__(index, 0, false, false);
					// plainText gathers unmarked lines and is passed to the helper as context, but
					// it is not part of the result.
					lineText = __x_xx_x__xxx_x___x_xxx._xxxx_xx__x____x__x___xx(lineText, plainText);
					plainText.Append(lineText + Unscramble("\u0003", "r\u009C,Í\u0012q÷"));
					lineText = MarkTaskText(lineText);
					taskText.Append(lineText + Unscramble("s", "ÒÝbfì,"));
					// Writes the hidden index line, index - 1 followed by U+F403, which
					// GetSourceLineIndex later parses. For example, loop index 5 writes 4.
					taskText.Append(index - 1 + '\uF403'.ToString() + Unscramble("^", "®{Àin°×\u0085Ûp\u0012\u000F)Ò"));
					matchedCount++;
				}
			}
			// Ends with U+F403, so a source without matches yields exactly _emptyTaskText.
			taskText.Append('\uF403'.ToString());

			return taskText.ToString();
		}

		////////////////////////////////////////////////////////////
		private String MarkTaskText(String text)
		{
			// Only the last '\n'-separated part is marked, after one sequence has been replaced
			// with U+F401 and another string.
			text = text.Replace(Unscramble("\0", ""), '\uF401'.ToString() + Unscramble("\u0011", "\u0096ëÂÕ["));
			var parts = text.Split('\n');
			var lastPart = parts[parts.Length - 1];

			global::Ixlerio._x__xx__xxx___x_xx__xx_x lineKind = default;
			String lineMarker = default;
			Int32 prefixLength = global::Ixlerio.__x__x_xx__xx___x_x__xx._xx____x__x_x_x___x_x_x_.__x__xx_x__xx_x__x__x_x_(lastPart, ref lineKind, ref lineMarker);

			// Wraps the text after the prefix in U+F400. For example, a 9-character line with a
			// 6-character prefix becomes 6 characters, U+F400, 3 characters, U+F400. A line with
			// nothing after its prefix gets two U+F400 at the end.
			if(lastPart.Length > prefixLength)
			{
				lastPart = lastPart.Remove(prefixLength) +
										 '\uF400'.ToString() +
										 lastPart.Substring(prefixLength) +
										 '\uF400'.ToString();
			}
			else
			{
				lastPart = lastPart + '\uF400'.ToString() + '\uF400'.ToString();
			}
			parts[parts.Length - 1] = lastPart;
			return String.Join(Unscramble("C", ""), parts);
		}

		////////////////////////////////////////////////////////////
		public List<Guid> _xxx_________xxx__x___()
		{
			// Returns the ids of listed thought sources that pass IsThoughtIncluded, in the
			// filter's order.
			return _x_x___x_xx_xxxxx__x_xxx
				._xxxxx____x____xxx_x_x_x
				.Where(source => source is global::WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ &&
					IsThoughtIncluded(source.Id)
					)
				.Select(source => source.Id)
				.ToList();
		}

		////////////////////////////////////////////////////////////
		private static readonly global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Log = global::WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(Unscramble("", "\rõ\u0092\u0003OÚ"));
		/// <summary>
		/// These static fields are set before any instance exists, so the instance regex
		/// initializers and the constructor can already use them.
		/// </summary>
		private static readonly String StatusDebounceKey = Unscramble("ÑÑª", "£\u0011¸Jp\u001F");
		private static readonly String StatusDebounceValue = Unscramble("U_7", "");
		private static readonly String OpenTaskPattern = Unscramble("·ØÈÀ8-=1\n\u0016\u000E\u001F\u0001{a~`AA\u0013^Bº±¿£\u0080\u008EÒ\u009D\u0083ýðüõÿÏÄË§w <8", "D¬ï\tz\rÓìqa®");
		private static readonly String DoneTaskPattern = Unscramble("s\u001C\u0004|wp~tMSMR¾¶¢»§\u0084\u0082Î\u0091ÿùôøæÃÃ\u008DÐ?9481\u0003\u0003\u0018\u0007c2g\u0008pB", "#\u0092\u0088î²");
	}
}
