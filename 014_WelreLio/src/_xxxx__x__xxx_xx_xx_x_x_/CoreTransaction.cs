/*
 * Wraps one unit of work against a brain. The constructor builds a change set from the brain's id.
 * Callers may open a history entry and add items to it, then call Commit once. Commit calls the
 * context, records the history entry only when the kind equals 0, and publishes the change set
 * only when a check on it passes. Dispose logs a warning if Commit never ran, then always disposes
 * the context.
 */
using System;
using WelreLio.__x_x_x____xxxxx_.xx_xxx_xx_x___.___x_xx_x_x_xxxx_xx_x_;
using WelreLio.__x_xx_x_x__xx_x___.__x__x_x____xx_x____x__x_x;
using WelreLio.__x_xx_x_x__xx_x___.__xx_x_x__x__xxx____xx_;
using WelreLio.__xx__x_xx__xx_____.xx_xxx___xx____x_x_____;
using WelreLio.__xx__x_xx__xx_____.xx_xxx___xx____x_x_____.__xx_xxx_x_x__x_x____;
using WelreLio._xx_xx_xx_xx_____xx___x_.x____xxxx_x__xx__;
using WelreLio._xxx_xxx_xx_x_x___x_.____xxx_x_x__xx_x_x__x_;
using WelreLio._xxx_xxx_xx_x_x___x_._x__x__xxxxx_xx_;
using WelreLio._xxx_xxx_xx_x_x___x_.__xxxxxxxxx__x_xxxx;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx____xx_xxxxxx_x_x__;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xxxx___x_x_x_xxxx__xx_;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
	public class CoreTransaction : IDisposable
	{
		static readonly ILogger Logger = _xx_x_x__xxx____x_x__.GetLogger(Decrypt("", "Ö\u000Bí\u000B\u000F\t¢)ÞÈb\u0096\"a"));

		readonly _xxxxx_________xx_xxxxx _kind;
		readonly __xxxx___x_x_x_xxxx__xx_._x_x__xx_xx_x_x___x__x_ _historyManager;

		/// <summary>
		/// This flag is set before any commit work runs, so a second Commit throws and Dispose
		/// skips the warning even if the context call fails.
		/// </summary>
		bool _committed;

		/// <summary>
		/// The first missed commit only sets this flag; each later one also logs a second message.
		/// </summary>
		bool _uncommittedWarned;

		public Guid BrainId
		{
			get { return Brain.__xxx_xxxx_x_x_xxxxxxxx; }
		}

		public _x_x______x_x__xx_xxx__ Brain { get; private set; }

		public __x_xxxxxxx_x_x_xx_x__x_ ChangeSet { get; private set; }

		public __xxxx___x_x_x_xxxx__xx_._x_x_xx_xx__xxxx__x_x__x HistoryEntry { get; private set; }

		public __x__x__xx______xxxx____.__xx_xxxxxx__xx_x_x____ Context { get; }

		/// <summary>
		/// XOR is its own inverse, so running the same key text twice gives back the input. keyText
		/// needs at least four characters.
		/// </summary>
		static string Decrypt(string value, string keyText)
		{
			// The key is the sum of the first four chars, which wraps at 65536 when cast. For
			// example, a sum of 300 gives a mask of 300 % 255 = 45 at i = 0, and 307 % 255 = 52 at
			// i = 1.
			char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
			var chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
			}
			return new string(chars);
		}

		public CoreTransaction(_xxxxx_________xx_xxxxx kind, _x_x______x_x__xx_xxx__ brain, __xxxx___x_x_x_xxxx__xx_._x_x__xx_xx_x_x___x__x_ historyManager, __xx_xxxxx___xxxx_x__x_.___x____xxx_x_x_x_x___xx changeSource, __x__x__xx______xxxx____.__xx_xxxxxx__xx_x_x____ context)
		{
			_kind = kind;
			Brain = brain;
			_historyManager = historyManager;
			ChangeSet = __x_xxxxxxx_x_x_xx_x__x_.___x___x_x____x_xxx_x_(brain.__xxx_xxxx_x_x_xxxxxxxx, changeSource);
			Context = context;
		}

		public void BeginHistoryEntry(string description, params string[]args)
		{
			// Only the first call creates the entry, and later calls are ignored until
			// ClearHistoryEntry resets it.
			if (HistoryEntry == null) {
				HistoryEntry = new __xxxx___x_x_x_xxxx__xx_._x_x_xx_xx__xxxx__x_x__x(description, args);
			}
		}

		public void AddHistoryItem(string description, params string[]args)
		{
			// BeginHistoryEntry must run first, otherwise HistoryEntry is null and this throws.
			HistoryEntry.__x____x__x__x__xxx__xx_(description, args);
		}

		public void ClearHistoryEntry()
		{
			HistoryEntry = null;
		}

		public void Commit()
		{
			if (_committed) {
				throw new InvalidOperationException(Decrypt("V}MD^L\u001F%\"96\u000B\u001DP\u0016^ÇþòóÏ\u0088ÛÄÜª¸³º\u0094\u008E\u0081\u009BÜpcsm\0OOF\u001C\"&#=>\u0002\u0014T\u0019çìþ·ýÊÁÞÓµ¼ª²ó", "\u009Cn(á)ªV®"));
			}
			_committed = true;
			Context._xx____x_xxxxx__x_x__xxx();
			if (HistoryEntry != null) {
				// Any other kind value drops the history entry without recording it.
				if ((int)_kind == 0) {
					_historyManager.__xxx_xxxx_xxx__xxxxx__(Brain, HistoryEntry);
				}
			}
			// The event carries the whole change set and is raised only when this check returns
			// true.
			if (ChangeSet._xx_x__x__x_xx_x___x__xx()) {
				_xxx_x__xx_x___xxxx_xxx_.__xxx_xx_x__xx__xxxx____(new _x__x____xxxxx__x__xx(ChangeSet));
			}
		}

		void WarnNotCommitted()
		{
			Logger._____x_x__x_x__xxx__x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decrypt(".ìæýññÁ\u008DÖÚ¡¢ð\u0095¬\u0084\u0085\u009D®ph~d\u007FFXZU/hbv", "") + $"{ChangeSet.__x__xxxxx_x__xxx___xxx_}" + Decrypt("¼¹óÓÏÖ×ùÀ", "") + Environment.StackTrace));
			if (_uncommittedWarned) {
				Logger.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decrypt("WzLG_C\u001E\u0017#?6\u0003\t\u000C\u001DQ¤êþëÅÆÊÌ\u009C±¥½´º\u0082Í\u0096\u009A`a0", "ñ@hyÔa\u001D\u0018")));
			} else {
				_uncommittedWarned = true;
			}
		}

		public void Dispose()
		{
			if (!_committed) {
				WarnNotCommitted();
			}
			// The context is disposed whether or not the transaction committed.
			Context.Dispose();
		}
	}
}
