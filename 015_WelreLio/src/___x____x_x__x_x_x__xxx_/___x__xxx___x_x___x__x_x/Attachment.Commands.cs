/*
 * Implements attachment commands, each registered under the string given in its attribute. The two
 * single-move commands run through the base class's attachment list, get each attachment's
 * location and kind from the shared helper ___x__xx___xxxxxxx___x__, and make one service call per
 * attachment. When the flag ___x_x__xxxxx_x_x___xxx_ is set, they pass on only the command
 * returned by the last call. The selection-move command hands its work to a callback that receives
 * target objects. The "IntoBrain" pair collect file attachments from the ids in
 * ___x_x_xxxx___xxxxxxx_x_ and process them on a background task that reports progress and ends
 * with a summary message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x {
	[__xx_____xx____x__xx__xx("Attachment.MoveFromInboxToActionItem")]
	public class MoveFromInboxToActionItemCommand : _xxx_xx_xx_xx___x_xxxx {
		public override string ___x_xxxx___x_x_xxxx__x(_xx___xxxx_xx_x___x____ context) {
			// The resource key comes from __xxxxx_x__x_______xx_ applied to the attachment count,
			// and the object ____x___xx____xxx___x__ is the single format argument passed through
			// the string-array overload.
			return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xxxxx_x__x_______xx_(_xx_xx_xx_______xxx_x.Count, null), new string[1] { _xxx_xx_xx_xx___x_xxxx.____x___xx____xxx___x__._xx___x_xx_xxx__xxx_xx__ });
		}

		public override string __x__x____xx_xxxx_xxx_x(_xx___xxxx_xx_x___x____ context) {
			return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xxxxx_x__x_______xx_(_xx_xx_xx_______xxx_x.Count, null), 1, false);
		}

		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) {
			return _xxx_xx_xx_xx___x_xxxx.___xx_xx___x_xx_x_xx__x_;
		}

		public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context) {
			return _xxx_xx_xx_xx___x_xxxx.______xx__xxx__xx_xx;
		}

		/// <summary>
		/// Appends a decoded suffix to the base value, so this command's value differs from the one
		/// the base class returns.
		/// </summary>
		public override string _x_xxxx_xxx____x___x_xx_ => base._x_xxxx_xxx____x___x_xx_ + Decode("{))*<2\u0004", "");

		/// <summary>
		/// Branches on the numeric value of _xxxx_x____xxxx__x___xx. Values 1 and 7 use
		/// __xxxxx__xxxxxxxxxxx__x_ with kind 2, and value 3 uses _x______x____x__xxx__xx_ with
		/// kind 0. Any other value throws and stops the loop, and calls already made for earlier
		/// attachments are not reverted.
		/// </summary>
		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context) {
			// Holds only the most recent call's result. It stays null when the list is empty,
			// which skips the final step.
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__ lastCommand = null;
			foreach (WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxxx_xx_xxx_xx___x_xx attachment in _xx_xx_xx_______xxx_x) {
				string location;
				WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___ kind;
				// The helper's outputs serve only as a starting point here, because every branch
				// below either reassigns both location and kind or throws.
				___x__xx___xxxxxxx___x__(attachment, true, out location, out kind);
				if (attachment._xxxx_x____xxxx__x___xx == (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_)1 || attachment._xxxx_x____xxxx__x___xx == (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_)7) {
					location = attachment.__xxxxx__xxxxxxxxxxx__x_;
					kind = (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___)2;
				}
				else if (attachment._xxxx_x____xxxx__x___xx == (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_)3) {
					location = attachment._x______x____x__xxx__xx_;
					kind = (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___)0;
				}
				else {
					throw new Exception(Decode("", "r\u001F\u000CE\u001A'}¤8×®·×") + string.Format("{0}", attachment._xxxx_x____xxxx__x___xx));
				}
				// Every attachment goes to the same object ____x___xx____xxx___x__ with the fixed
				// values 0 and false, and each result replaces lastCommand.
				lastCommand = _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.__x___x_x_x____x__x_xxxx(attachment._xx_x_x____xx__x_x__x, _xxx_xx_xx_xx___x_xxxx.____x___xx____xxx___x__, kind, (WelreLio._xx_xx_x__xx______x____x.____x___xx__xxx_x__xxx)0, false, location);
			}
			// Runs once after the loop, not once per attachment, and only when a result exists and
			// the flag is set.
			if (lastCommand != null && _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.___x_x__xxxxx_x_x___xxx_) {
				_xxxxxxx_x__xxxx___xx.____x______x____xx___x.____x_x___x_x__xxxx_xx__(lastCommand);
			}
		}

		/// <summary>
		/// Works character by character: character i is XORed with (s + 7i) mod 255, where s is the
		/// sum of the first four key characters truncated to a char. For example, with s = 100,
		/// characters 0 and 1 are XORed with 100 and 107. XOR undoes itself, so a second run with
		/// the same key gives back the input, and the output is as long as the text.
		/// </summary>
		private static string Decode(string text, string key) {
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}

	[__xx_____xx____x__xx__xx("Attachment.MoveFromInboxToChild")]
	public class MoveFromInboxToChildCommand : _xxx_xx_xx_xx___x_xxxx {
		public override string ___x_xxxx___x_x_xxxx__x(_xx___xxxx_xx_x___x____ context) {
			// Uses the GetText overload with 0 and false, while the other text hook below uses 1
			// and false with the same count-based key.
			return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xxxxx_x__x_______xx_(_xx_xx_xx_______xxx_x.Count, null), 0, false);
		}

		public override string __x__x____xx_xxxx_xxx_x(_xx___xxxx_xx_x___x____ context) {
			return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xxxxx_x__x_______xx_(_xx_xx_xx_______xxx_x.Count, null), 1, false);
		}

		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) {
			return _xxx_xx_xx_xx___x_xxxx.___xx_xx___x_xx_x_xx__x_;
		}

		public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context) {
			return _xxx_xx_xx_xx___x_xxxx.______xx__xxx__xx_xx;
		}

		/// <summary>
		/// Unlike the previous command, each attachment keeps the location and kind the helper
		/// produced, and no attachment value is checked before the call.
		/// </summary>
		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context) {
			WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__xx_xxxxx_x___x_xx__x__ lastCommand = null;
			// The Id of ____x___xx____xxx___x__ is read once before the loop and sent with every
			// call.
			Guid id = _xxx_xx_xx_xx___x_xxxx.____x___xx____xxx___x__.Id;
			foreach (WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxxx_xx_xxx_xx___x_xx attachment in _xx_xx_xx_______xxx_x) {
				string location;
				WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___ kind;
				___x__xx___xxxxxxx___x__(attachment, true, out location, out kind);
				lastCommand = _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.____x__xx_x_x__xx_x_xx_(kind, (WelreLio._xx_xx_x__xx______x____x.____x___xx__xxx_x__xxx)0, attachment._xx_x_x____xx__x_x__x, location, false, id);
			}
			if (lastCommand != null && _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.___x_x__xxxxx_x_x___xxx_) {
				_xxxxxxx_x__xxxx___xx.____x______x____xx___x.____x_x___x_x__xxxx_xx__(lastCommand);
			}
		}
	}

	[__xx_____xx____x__xx__xx("Attachment.MoveSelectionFromInboxToChild")]
	public class MoveSelectionFromInboxToChildCommand : _xxx_xx_xx_xx___x_xxxx {
		/// <summary>
		/// True only when the other hook below is also true and ___xx_xx___x_xx_x_xx__x_ is set.
		/// </summary>
		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) {
			return ___x__x_xxx_x_x_xx_x_(context) && _xxx_xx_xx_xx___x_xxxx.___xx_xx___x_xx_x_xx__x_;
		}

		public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context) {
			// Requires more than one attachment, so a list of zero or one attachment gives false.
			return _xxx_xx_xx_xx___x_xxxx.______xx__xxx__xx_xx && _xx_xx_xx_______xxx_x.Count > 1;
		}

		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context) {
			// Captures the list reference now; the delegate uses this local instead of reading
			// _xx_xx_xx_______xxx_x again when it runs.
			List<WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxxx_xx_xxx_xx___x_xx> attachments = _xx_xx_xx_______xxx_x;
			// The work is done inside the callback passed here, which receives a list of targets;
			// the values 1, 1 and true are passed unchanged.
			_x__x_x__x_xxxx___xxx_xx._xxxxx___x_x__x_x_x_____((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_)1, (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x)1, true, delegate(List<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx> targets)
			{
				// Only the first target is used. An empty list gives null and no calls, and any
				// targets after the first are ignored.
				WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx target = ((targets.Count > 0) ? targets[0] : null);
				if (target != null)
				{
					foreach (WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxxx_xx_xxx_xx___x_xx attachment in attachments)
					{
						string location;
						WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx__x__x_x___xx_x___ kind;
						___x__xx___xxxxxxx___x__(attachment, true, out location, out kind);
						// The target is cast to IAttachmentSource. Results are not kept, so unlike
						// the two commands above nothing is passed on afterwards.
						_xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.__x___x_x_x____x__x_xxxx(attachment._xx_x_x____xx__x_x__x, (WelreLio.Core.Model.IAttachmentSource)target, kind, (WelreLio._xx_xx_x__xx______x____x.____x___xx__xxx_x__xxx)0, false, location);
					}
				}
			});
		}
	}

	public abstract class SelectionAttachmentsIntoBrainCommand : __xx_xxxx___x_xx_xx__x {
		/// <summary>
		/// Set by each subclass constructor: 0 in MoveSelectionAttachmentsIntoBrainCommand and 1 in
		/// CopySelectionAttachmentsIntoBrainCommand. It selects texts and is passed to the
		/// processing call.
		/// </summary>
		protected WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xxx__x__x_x_____x copyMode;

		/// <summary>
		/// Rebuilt on every read. For each id, the getter queries _x__xx_xx_x_xx__xxxxx_ with value
		/// 2 and two false flags, then keeps attachments whose _xxxx_x____xxxx__x___xx is 2 or 8.
		/// An attachment returned for two ids is added twice. Each hook that reads Count repeats
		/// all the lookups.
		/// </summary>
		private List<WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxxx_xx_xxx_xx___x_xx> FileAttachments {
			get
			{
				List<WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxxx_xx_xxx_xx___x_xx> list = new List<WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxxx_xx_xxx_xx___x_xx>();
				foreach (Guid id in _xxxxxxx_x__xxxx___xx.__x_x___xx_x_x____x__x.___x_x_xxxx___xxxxxxx_x_)
				{
					List<WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxxx_xx_xxx_xx___x_xx> found = _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x__xx_xx_x_xx__xxxxx_(id, (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___)2, false, false).Item;
					list.AddRange(found.FindAll((WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxxx_xx_xxx_xx___x_xx attachment) => attachment._xxxx_x____xxxx__x___xx == (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_)2 || attachment._xxxx_x____xxxx__x___xx == (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_)8));
				}
				return list;
			}
		}

		public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) {
			// Enabled requires the visibility hook plus ___x_xx_xxxxxx_xx___xx__.
			return ___x__x_xxx_x_x_xx_x_(context) && _xxxxxxx_x__xxxx___xx.___x_xx_xxxxxx_xx___xx__;
		}

		public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context) {
			// Visible only when _xx________xx_xx_xx_xxxx is set and at least one matching
			// attachment exists. The flag is checked first, so the lookups are skipped when it is
			// false.
			return _xxxxxxx_x__xxxx___xx._xx________xx_xx_xx_xxxx && FileAttachments.Count > 0;
		}

		/// <summary>
		/// Builds on the base implementation of _x___xxxx_xxxx_x__xx_x_, not on this class's
		/// override below.
		/// </summary>
		public override string _x_xxxx_xxx____x___x_xx_ => base._x___xxxx_xxxx_x__xx_x_ + Decode("©\u009B\u0097eaaq", "²(1ß©\u0082l\u0083íÜw/");

		/// <summary>
		/// Contains copyMode's text, so the move and copy subclasses yield different values. The
		/// text hook also uses this value as a resource key when _xx___x_xxxxx__x__x_xx__ is false.
		/// </summary>
		public override string _x___xxxx_xxxx_x__xx_x_ => Decode("¨\u009D\u0094liar3e_FX#/#02\u0017D", "") + copyMode.ToString() + Decode("", "");

		protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context) {
			// The work runs on a thread-pool task that is not awaited, so the command returns
			// before processing finishes.
			WelreLio.___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__.EnableExceptionLogging(Task.Run(delegate
			{
				int processed = 0;
				// total is read once. The percentage and the remaining count are both measured
				// against this snapshot, while the loop below reads the attachment list again.
				int total = FileAttachments.Count;
				// copyMode 1 selects one resource key; any other value selects the other.
				string actionName = ((copyMode == (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xxx__x__x_x_____x)1) ? WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("t^_)#4t,\u0007\u0019\u00132öÈýéÙáÇÙÙ°\u0083¿¬°¤\u009F\u0095\u0092m$RwoOHP", "A/òÌ»]¶"), 0, false) : WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "ü¬iíÍ\u008F{}=2g\u0011"), 0, false));
				// The returned id is kept so the entry can be closed with _x_x__x__xx__xxx_x_xx_xx
				// at the end of the task.
				Guid progressId = _xxxxx_____x_xxxx___x.__x__x__xxxx__xxx_x___x_._x_xx_xx__x__xxx___x__(string.Format(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", ""), 0, false), processed, total, actionName));
				WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_xxx_x____x___x_x_xx notifier = _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__;
				// Created with processed still 0 and with state value 0, then sent to the notifier
				// before any attachment is handled.
				WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx progress = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xxx_xxxxxxx_x_x_____x_(string.Format(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("ìÆ×Ñ«¬ü\u0094\u008F\u0091\u008Bº\u008EGdb`fNBPO\n$%7\u001D\u0014\u000C\u001D\u0015¬Ùâøù×ÉÀÉ", "\u001F^\u0005&`E>ç/X"), 0, false), processed, total, actionName), _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.____x_xxxx_____xxx_xxxx_, _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x_x___xx__x__x__xxx__x._x_x_x__x_xx____xx__xxx_, (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x)0, (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_)1);
				notifier._xxx______xxx_____xxxxx_(progress);
				List<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______> entries = new List<WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>();
				foreach (WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxxx_xx_xxx_xx___x_xx attachment in FileAttachments)
				{
					// Only each attachment's _xx__xxxx_x__x_x_x_x__x value is passed on, in list
					// order.
					entries.Add(attachment._xx__xxxx_x__x_x_x_x__x);
				}
				// The callback reports a running count. Each call stores the count, recomputes the
				// percentage and text, and notifies again.
				_xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._xx__xxx___xxxx_x_x_xx_(entries, copyMode, delegate(int count)
				{
					processed = count;
					// Float division keeps the fraction before the cast. For example, 3 of 8 gives
					// 37.5, which truncates to 37.
					progress.___xx___x__xxx_x___xx_x = (int)((float)processed / (float)total * 100f);
					progress._x_x_x_xxxxx_xxxx__xx__x = string.Format(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("", "Ðª=F\u008BÜìõ"), 0, false), processed, total, actionName);
					notifier._xxx______xxx_____xxxxx_(progress);
				});
				// Runs after the processing call returns: the state moves from 0 to 1 and is sent
				// one last time.
				progress.____x_x__x_x_xx_x_xxx_x = (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x)1;
				notifier._xxx______xxx_____xxxxx_(progress);
				string message = "";
				// Zero or less selects the single-part message. Otherwise two formatted parts are
				// joined by a decoded separator; for example, total 5 with processed 3 leaves 2.
				int remaining = total - processed;
				message = ((remaining <= 0) ? string.Format(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("æÀÑÛÑ¢â\u009Eµ\u0097\u008D\u00A0\u0084¾j|j\\HDJEt*?=\u001B\u0012\u0006\u0007\u001BRËïðüúÔ", "ªTt/jÕ\u0092"), 0, false), processed, actionName) : (string.Format(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("\u0014>?\t\u0003\u0014TÌçùóÒÖèÝÉ¹\u0081§¹¹\u0090£\u009F\u008CoE|tuM\u0004y]^\"(&", ""), 0, false), processed, actionName) + Decode("9", "\u0086õõ¦$\u008EeW") + string.Format(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("ÏûøÌÈÉ\u009Bñ¬¼´\u0097\u00AD¥\u0082\u0084\u0082Ec}}loC@T\0;1>0K)\u0001\u0008îú", ""), 0, false), remaining, actionName)));
				// The title key includes copyMode's text, so move and copy show different titles
				// with the same message.
				_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("f@Q[Q\"b\u001E5\u0017\r \u0004>ëûëßÉËËÆõ\u00AD¾¾\u009A\u00AD\u0087\u0084\u009AÕ", "\u001C:£(½\u0014@ä") + copyMode.ToString() + Decode("", ""), 0, false), message);
				// Closes the entry registered at the start. There is no try/finally, so an
				// exception earlier in the task skips this call.
				_xxxxx_____x_xxxx___x.__x__x__xxxx__xxx_x___x_._x_x__x__xx__xxx_x_xx_xx(progressId);
			}));
		}

		public override string ___x_xxxx___x_x_xxxx__x(_xx___xxxx_xx_x___x____ context) {
			// When the flag is false, the command's own _x___xxxx_xxxx_x__xx_x_ value serves as a
			// format key and is filled with another resource text.
			if (!_xxxxxxx_x__xxxx___xx._xx___x_xxxxx__x__x_xx__)
			{
				return string.Format(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_x___xxxx_xxxx_x__xx_x_, 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("¡\u0096\u0089qhwr0jNY_\"<", "Pxç<d6iLÂ\u0003\u0091$"), 0, false));
			}
			// Otherwise the count picks the key and is also the format argument.
			int count = FileAttachments.Count;
			return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xxxxx_x__x_______xx_(count, null), count.ToString() ?? "");
		}

		public override string __x__x____xx_xxxx_xxx_x(_xx___xxxx_xx_x___x____ context) {
			int count = FileAttachments.Count;
			return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(__xxxxx_x__x_______xx_(count, null), 1, count.ToString() ?? "");
		}

		/// <summary>
		/// Same routine as Decode in MoveFromInboxToActionItemCommand.
		/// </summary>
		private static string Decode(string text, string key) {
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}

	[__xx_____xx____x__xx__xx("Attachment.MoveSelectionAttachmentsIntoBrain")]
	public class MoveSelectionAttachmentsIntoBrainCommand : SelectionAttachmentsIntoBrainCommand {
		public MoveSelectionAttachmentsIntoBrainCommand() {
			// Value 0 selects the alternative texts in the base class.
			copyMode = (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xxx__x__x_x_____x)0;
		}
	}

	[__xx_____xx____x__xx__xx("Attachment.CopySelectionAttachmentsIntoBrain")]
	public class CopySelectionAttachmentsIntoBrainCommand : SelectionAttachmentsIntoBrainCommand {
		public CopySelectionAttachmentsIntoBrainCommand() {
			// Value 1 selects the texts chosen for copyMode 1 in the base class.
			copyMode = (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xxx__x__x_x_____x)1;
		}
	}

	[__xx_____xx____x__xx__xx("Attachment.OpenAttachmentToolbar")]
	public class OpenAttachmentToolbarCommand : __x___xx_xxxx___xx__xx__ {
		public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context) {
			return base.___x__x_xxx_x_x_xx_x_(context);
		}

		/// <summary>
		/// This property and the next return constant false, while visibility is left to the base
		/// implementation.
		/// </summary>
		public override bool _x____xx_xxx_xxxxx___xx => false;

		public override bool __xx_xx_____x_x_xxxx__x => false;
	}
}
