/*
 * Five command classes, each registered under a "Timeline.*" id through the attribute above it,
 * override hooks of __xxxx_xx_xxx_xxxx__xxx_: the availability check _xxx_xx_x__x__x_x__xxxxx, the
 * enabling check ___xx___x_x__x__x_xxxx, label text and the execute method
 * _xxx___xxx_xx____x______. Most checks resolve the selected id __xxx_xx___x__x_x_x_xxx_ through
 * the session from _x__x_xx_xx_xx_xx___, cast to _xxx__xxx__x____x____x__, then look at its
 * CalendarEvent or at the thought returned by __x_x__xxxxxxxxx___x_x. The two attach commands test
 * for a missing SourceId, and detach tests for a present one. Execution then links, unlinks,
 * deletes or snoozes through session calls and notifies the timeline or window.
 */
using System;
using CalsaVia;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using Xwt;
using WelreLio._____x_x_x__x_____xxx_x.Timeline;
using WelreLio._____x_x_x__x_____xxx_x;

namespace WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__
{
	[_xx__x_x_x___xx__x_x___("Timeline.AttachEventToActionItem")]
	public class _____xx__xxxx_xxxxxxxxx_ : __xxxx_xx_xxx_xxxx__xxx_
	{
		/// <summary>
		/// Needs both a selected id and _xxxx____xxxx__x__x_xx__ to be true. If the lookup has no
		/// CalendarEvent, the thought decides: it must exist and have _x_x_x__xxx_____xx_x_xx
		/// false. Otherwise the event must have no SourceId.
		/// </summary>
		public override bool _xxx_xx_x__x__x_x__xxxxx (__xx____x__xx___x______x parameter)
		{
			if (__xxx_xx___x__x_x_x_xxx_.HasValue && _x__x_xx_xx_xx_xx___._xxxx____xxxx__x__x_xx__) {
				var calendarEvent = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x)._x__x_xx_x_x_xxxx__x__x (__xxx_xx___x__x_x_x_xxx_.Value).CalendarEvent;
				if (calendarEvent == null) {
					__xx_xxxx__x__x______ thought = __x_x__xxxxxxxxx___x_x;
					return	thought != null && !thought._x_x_x__xxx_____xx_x_xx;
				}
				return	!calendarEvent.SourceId.HasValue;
			}
			return	false;
		}

		/// <summary>
		/// Constant false, and it is overridden the same way in every class here that overrides it.
		/// </summary>
		public override bool _xx___x_xxx__x_xx____x__ {
			get {
				return	false;
			}
		}

		/// <summary>
		/// Enabled state simply follows _xxxxx__x_x____xxxx___x on the shared context object.
		/// </summary>
		public override bool ___xx___x_x__x__x_xxxx (__xx____x__xx___x______x parameter)
		{
			return	_x__x_xx_xx_xx_xx___._xxxxx__x_x____xxxx___x;
		}

		public override string _x__x_x_xx______xx___x__ (__xx____x__xx___x______x parameter)
		{
			// The text key is a decoded prefix plus _x__xxx___x_xx__xx_xx_x_. The single format
			// argument is the Item text of _x____x_x___xx___xx_x_, or an empty string when that is
			// null, so the label can still be built without it.
			return	WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText (Decode ("bGB[\\*/|", "ÀX)Þ") + _x__xxx___x_xx__xx_xx_x_, new string[]{ _x__x_xx_xx_xx_xx___._x____x_x___xx___xx_x_ == null ? "" : ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x).__xx_xx___xx_x_x__xxxx (_x__x_xx_xx_xx_xx___._x____x_x___xx___xx_x_).Item });
		}

		public override string _x___x__xx__x__xx_xx_ {
			get {
				// Extends the base value with a decoded suffix rather than replacing it.
				return	base._x___x__xx__x__xx_xx_ + Decode ("<ìâ÷óÏÏ", "ïå3u'\u008E\u0003$Uo\u0095kÆê");
			}
		}

		protected override void _xxx___xxx_xx____x______ (__xx____x__xx___x______x parameter)
		{
			// Hands the Id and __xx__xxxxx_xxxx_x______ of _x____x_x___xx___xx_x_ to the shared
			// attach routine __x__xx_xx_x_x__x_x___x.
			__x__xx_xx_x_x__x_x___x (_x__x_xx_xx_xx_xx___._x____x_x___xx___xx_x_.Id, _x__x_xx_xx_xx_xx___._x____x_x___xx___xx_x_.__xx__xxxxx_xxxx_x______);
		}

		private static string Decode (string text, string key)
		{
			// The seed is the sum of the first four key characters, truncated to a char. Each
			// character is then XORed with (seed + i*7) % 255. Example: with a seed of 400, index
			// 0 is XORed with 145 and index 1 with 152. Because XOR is its own inverse, running
			// the output through again with the same key restores the input.
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			var chars = text.ToCharArray();
			for(int i = 0;i < chars.Length;++ i)
			{
				chars [i] = (char)(chars [i] ^ ((seed + i * 7) % 255));
			}
			return	new string(chars);
		}
	}

	[_xx__x_x_x___xx__x_x___("Timeline.AttachEventToThought")]
	public class _xx____xxx___xx____xx__ : __xxxx_xx_xxx_xxxx__xxx_
	{
		/// <summary>
		/// Same rule as the action-item variant, gated on __xx___x__xxx_x____x__xx instead of
		/// _xxxx____xxxx__x__x_xx__.
		/// </summary>
		public override bool _xxx_xx_x__x__x_x__xxxxx (__xx____x__xx___x______x parameter)
		{
			if (__xxx_xx___x__x_x_x_xxx_.HasValue && _x__x_xx_xx_xx_xx___.__xx___x__xxx_x____x__xx) {
				var calendarEvent = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x)._x__x_xx_x_x_xxxx__x__x (__xxx_xx___x__x_x_x_xxx_.Value).CalendarEvent;
				if (calendarEvent == null) {
					__xx_xxxx__x__x______ thought = __x_x__xxxxxxxxx___x_x;
					return	thought != null && !thought._x_x_x__xxx_____xx_x_xx;
				}
				return	!calendarEvent.SourceId.HasValue;
			}
			return	false;
		}

		public override bool _xx___x_xxx__x_xx____x__ {
			get {
				return	false;
			}
		}

		public override bool ___xx___x_x__x__x_xxxx (__xx____x__xx___x______x parameter)
		{
			return	_x__x_xx_xx_xx_xx___._xxxxx__x_x____xxxx___x;
		}

		/// <summary>
		/// Opens a selection dialog, and the attachment happens later in its event handler, not in
		/// this call.
		/// </summary>
		protected override void _xxx___xxx_xx____x______ (__xx____x__xx___x______x parameter)
		{
			__xx_xxxx__x__x______ thought = ___x_xxxxxx_xxx___x___xx;
			__xxx_x_x_xxx__xx___x___ dialog = new __xxx_x_x_xxx__xx___x___ (___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__, true, false, true);
			Xwt.Widget owner;
			// The dialog is parented to the current thought's widget when one exists, and falls
			// back to the timeline widget otherwise.
			if (thought != null) {
				owner = thought._xx_x_xx_____x___xx__xxx;
			} else {
				owner = _x__x_xx_xx_xx_xx___._xxxxxx__xx___x_x___x.__xx_____xx____x_x__xx__;
			}
			dialog.__x_____xxxxx__x____x_ (owner);
			// Two outcomes are possible. Exactly one selected entry attaches the event to that
			// entry's id as a Thought. Otherwise, when the dialog's text field is non-null, a new
			// thought is created from it and the event is attached to the first thought created.
			dialog.___x__x_x__xx_xx__xxxx_x += (object sender, EventArgs args) => {
				// Zero or several selections both fall through to the text path.
				if (dialog.__x___xx___xx_xx__xx__x.Count == 1)
				{
					_ = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___._xxxxxx__xx___x_x___x.__x_x_xx__xx____x_xx_xxx)._xx_xxxx_xx__x__x_xx_xx_ (dialog.__x___xx___xx_xx__xx__x[0]._x__xxxx__x_x_____x_x).Thought;
					__x__xx_xx_x_x__x_x___x (dialog.__x___xx___xx_xx__xx__x[0]._x__xxxx__x_x_____x_x, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__._xx_xx_xxx__x_x_xxx__x_x.Thought);
					return;
				}
				if (dialog._xxxxx__x_x_xxx___xx_xx_ != null)
				{
					// Created with Guid.Empty, kind None, the dialog text, Normal priority and no
					// parent guid. The last two flags are false and true.
					WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x__xx__x________xx__x created = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___._xxxxxx__xx___x_x___x.__x_x_xx__xx____x_xx_xxx)._xxxxxxxxx_xx__xx_xxx__x (Guid.Empty, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_x__x__xx__xx____xxx_.None, dialog._xxxxx__x_x_xxx___xx_xx_, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.Normal, default(Guid?), ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxxx____xx___xxxx___x, false, true);
					// The creation result may hold no thoughts, and in that case nothing is
					// attached.
					if (created.Thoughts.Count > 0) {
						__x__xx_xx_x_x__x_x___x (((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)created.Thoughts [0]).Id, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__._xx_xx_xxx__x_x_xxx__x_x.Thought);
					}
				}
			};
			((Xwt.WindowFrame)dialog).Show ();
		}
	}

	[_xx__x_x_x___xx__x_x___("Timeline.DetachEvent")]
	public class __x__xxx_x__xx_xxxxx_x : __xxxx_xx_xxx_xxxx__xxx_
	{
		/// <summary>
		/// Mirror of the attach checks. It is true when the fallback thought has
		/// _x_x_x__xxx_____xx_x_xx set, or when the event has a SourceId.
		/// </summary>
		public override bool _xxx_xx_x__x__x_x__xxxxx (__xx____x__xx___x______x parameter)
		{
			if (__xxx_xx___x__x_x_x_xxx_.HasValue && _x__x_xx_xx_xx_xx___._xxxx____xxxx__x__x_xx__) {
				var calendarEvent = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x)._x__x_xx_x_x_xxxx__x__x (__xxx_xx___x__x_x_x_xxx_.Value).CalendarEvent;
				if (calendarEvent == null) {
					__xx_xxxx__x__x______ thought = __x_x__xxxxxxxxx___x_x;
					return	thought != null && thought._x_x_x__xxx_____xx_x_xx;
				}
				return	calendarEvent.SourceId.HasValue;
			}
			return	false;
		}

		public override bool _xx___x_xxx__x_xx____x__ {
			get {
				return	false;
			}
		}

		public override bool ___xx___x_x__x__x_xxxx (__xx____x__xx___x______x parameter)
		{
			return	_x__x_xx_xx_xx_xx___._xxxxx__x_x____xxxx___x;
		}

		public override string _x__x_x_xx______xx___x__ (__xx____x__xx___x______x parameter)
		{
			// Stays null when there is no selected id, when no thought exists, or when the event's
			// SourceType is neither Thought nor ActionItem. The null is still passed as the format
			// argument.
			string sourceName = null;
			if (__xxx_xx___x__x_x_x_xxx_.HasValue) {
				var session = (WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x;
				var calendarEvent = session._x__x_xx_x_x_xxxx__x__x (__xxx_xx___x__x_x_x_xxx_.Value).CalendarEvent;
				// With no CalendarEvent, the name comes from the key returned by the thought's
				// _xx_xxxxx__xx_x_x___x__ ().
				if (calendarEvent == null) {
					__xx_xxxx__x__x______ thought = __x_x__xxxxxxxxx___x_x;
					if (thought != null) {
						sourceName = session.__xx_xx___xx_x_x__xxxx (thought._xx_xxxxx__xx_x_x___x__ ()).Item;
					}
				} else if (calendarEvent.SourceId.HasValue) {
					// The lookup key pairs SourceId with a kind matching SourceType, either
					// Thought or ActionItem, and uses None for its third part.
					if (calendarEvent.SourceType == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__._xx_xx_xxx__x_x_xxx__x_x.Thought) {
						sourceName = session.__xx_xx___xx_x_x__xxxx (new WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___._xxxxx_xxx__x_xxxx_xx (calendarEvent.SourceId.Value, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Thought, WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.__x_x__x___xxx__xx__x_.None)).Item;
					} else if (calendarEvent.SourceType == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__._xx_xx_xxx__x_x_xxx__x_x.ActionItem) {
						sourceName = session.__xx_xx___xx_x_x__xxxx (new WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___._xxxxx_xxx__x_xxxx_xx (calendarEvent.SourceId.Value, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.ActionItem, WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.__x_x__x___xxx__xx__x_.None)).Item;
					}
				}
			}
			return	WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText (Decode ("XMD]VP!b", "") + _x__xxx___x_xx__xx_xx_x_, new string[]{sourceName});
		}

		protected override void _xxx___xxx_xx____x______ (__xx____x__xx___x______x parameter)
		{
			WelreLio.____xx_x_xxxxx_xxxxx___._x_xxxx_xxxx_xxx__xxx_x_ session = _x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x;
			Guid? eventId = __xxx_xx___x__x_x_x_xxx_;
			// Reads the selected id's Value directly, so a selected id is needed here.
			var calendarEvent = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)session)._x__x_xx_x_x_xxxx__x__x (eventId.Value).CalendarEvent;
			string label = null;
			if (calendarEvent != null) {
				// A whitespace-only Summary is replaced by a localized default text, so the
				// thought never gets a blank label.
				if (calendarEvent.Summary.Trim ().Length == 0) {
					label = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText (Decode ("\u0015!\"31\r\u0005\u0017WÕéàôñÆÎôÎÚ¨¹", "¿È\u0010¨è\u009E/*"), 0, false);
				} else {
					label = calendarEvent.Summary;
				}
			}
			__xx_xxxx__x__x______ thought = __x_x__xxxxxxxxx___x_x;
			// The thought is unlinked by passing no guid and type None, then retitled with label.
			// That label stays null when no event was found.
			if (thought != null) {
				thought.___x__x____xxx_x_x (default(Guid?), WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__._xx_xx_xxx__x_x_xxx__x_x.None);
				thought._xx___x__xx__xx___x__ (label);
			}
			// The event is then updated through _x____xx_xxxxx_________x with
			// __x_xxxxx__xxxx__xx____x over the whole series.
			if (calendarEvent != null) {
				((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x)._x____xx_xxxxx_________x (calendarEvent, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.ProcessSearch.__x_xxxxx__xxxx__xx____x, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxx__x_xx_xxxxxxxxxx.WholeEvent);
			}
		}

		private static string Decode (string text, string key)
		{
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			var chars = text.ToCharArray();
			for(int i = 0;i < chars.Length;++ i)
			{
				chars [i] = (char)(chars [i] ^ ((seed + i * 7) % 255));
			}
			return	new string(chars);
		}
	}

	[_xx__x_x_x___xx__x_x___("Timeline.DeleteEvent")]
	public class __x_xx__x_xxxx_xx__xx : __xxxx_xx_xxx_xxxx__xxx_
	{
		/// <summary>
		/// Keeps the event found by the most recent execute. It is overwritten on each call and
		/// left set afterwards.
		/// </summary>
		private WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ _calendarEvent;

		/// <summary>
		/// Available whenever the selected id resolves to an entry that has a CalendarEvent.
		/// </summary>
		public override bool _xxx_xx_x__x__x_x__xxxxx (__xx____x__xx___x______x parameter)
		{
			if (__xxx_xx___x__x_x_x_xxx_.HasValue) {
				return	((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x)._x__x_xx_x_x_xxxx__x__x (__xxx_xx___x__x_x_x_xxx_.Value).CalendarEvent != null;
			}
			return	false;
		}

		public override bool _xx___x_xxx__x_xx____x__ {
			get {
				return	false;
			}
		}

		public override bool ___xx___x_x__x__x_xxxx (__xx____x__xx___x______x parameter)
		{
			return	_x__x_xx_xx_xx_xx___._xxxxx__x_x____xxxx___x;
		}

		protected override void _xxx___xxx_xx____x______ (__xx____x__xx___x______x parameter)
		{
			// Forwards to the public overload, which other callers can use with an explicit id and
			// timeline.
			_xxx___xxx_xx____x______ (__xxx_xx___x__x_x_x_xxx_.Value, _x__x_xx_xx_xx_xx___._xxxxxx__xx___x_x___x.__xx_____xx____x_x__xx__);
		}

		public void _xxx___xxx_xx____x______ (Guid eventId, ____x_x_x_xxx___x_x_ timeline)
		{
			// The thought's _x_xx__xxx__xxx_xx__xx_ (false) runs before the event lookup, so it
			// happens even when no event is found and the method returns early.
			__xx_xxxx__x__x______ thought = __x_x__xxxxxxxxx___x_x;
			if (__x_x__xxxxxxxxx___x_x != null) {
				thought._x_xx__xxx__xxx_xx__xx_ (false);
			}
			_calendarEvent = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x)._x__x_xx_x_x_xxxx__x__x (eventId).CalendarEvent;
			if (_calendarEvent == null) {
				return	;
			}
			// Non-recurring events are deleted whole without a prompt. Only recurring instances
			// ask for a scope.
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxx__x_xx_xxxxxxxxxx scope = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxx__x_xx_xxxxxxxxxx.WholeEvent;
			if (_calendarEvent.IsRecurringInstance) {
				string thisEvent = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText (Decode ("ÇóÌÍÃßÓ¡å\u0091±\u0081\u0089\u0089\u0090³jgkMHN]pJ&$%", "¦\u008A¤½{"), 0, false);
				string future = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText (Decode ("ñÅÞß\u00AD¡¡³ó§\u0083\u0093\u0097fmNzqbD^U/0';;&\u001C\u0014\u0016\u000Bõ", ""), 0, false);
				string whole = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText (Decode ("°\u0082\u009F\u009Cmaas3gCSW'\"\u000F907\u0002\u0014=\tããàè", "Ø]ÞÏ3+*\u00AD'\u0080"), 0, false);
				string cancel = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText (Decode ("RbjQC]\u0014\u0002)!58\u0008", "\u008EWÏZ"), 0, false);
				// The prompt's buttons are ordered cancel, this, future, whole, and the chosen
				// label text is returned.
				string result = ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_______xx_x_x___x_ (WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText (Decode ("", ""), 0, false), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText (Decode ("", "\u00823h}`"), 0, false), new string[]{ cancel, thisEvent, future, whole });
				// A null result or the cancel label aborts before anything is deleted.
				if (result == cancel || result == null) {
					return;
				}
				// Choices are matched by label string. Picking the whole-series button matches
				// neither branch, so scope keeps its WholeEvent default.
				if (result == thisEvent) {
					scope = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxx__x_xx_xxxxxxxxxx.SingleEvent;
				} else if (result == future) {
					scope = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxx__x_xx_xxxxxxxxxx.FutureEvents;
				}
			}
			((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x)._x____xx_xxxxx_________x (_calendarEvent, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.ProcessSearch.__xx_x__x_xx_x_x_____x__, scope);
			// After deletion, __xxx__xx_xxxx______xxx is called on the timeline's
			// _x__xxx____x_x___xx_xxx and its ___xxxx__x_x_xx__x_x_x_x is reset to null.
			timeline._x__xxx____x_x___xx_xxx.__xxx__xx_xxxx______xxx ();
			timeline._x__xxx____x_x___xx_xxx.___xxxx__x_x_xx__x_x_x_x = default(Guid?);
		}

		private static string Decode (string text, string key)
		{
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			var chars = text.ToCharArray();
			for(int i = 0;i < chars.Length;++ i)
			{
				chars [i] = (char)(chars [i] ^ ((seed + i * 7) % 255));
			}
			return	new string(chars);
		}
	}

	[_xx__x_x_x___xx__x_x___("Timeline.DeleteEvents")]
	public class _x_xx___xxx__xxx__xx___x : __xxxx_xx_xxx_xxxx__xxx_
	{
		public override bool ___xx___x_x__x__x_xxxx (__xx____x__xx___x______x parameter)
		{
			// Enabled by __xxx_xxxxx__xx_xx___xxx. No availability override is given, so the base
			// class decides it.
			return	_x__x_xx_xx_xx_xx___.__xxx_xxxxx__xx_xx___xxx;
		}

		protected override void _xxx___xxx_xx____x______ (__xx____x__xx___x______x parameter)
		{
			// A fresh dialog is built on each run and given _x___xx__xx_xx___x___xxx.
			var dialog = new _xx____x_x_x_xx_xx___x_ ();
			dialog._xx_xxxxxxx_x__xxxxx__ (_x__x_xx_xx_xx_xx___._x___xx__xx_xx___x___xxx);
		}
	}

	[_xx__x_x_x___xx__x_x___("Timeline.SnoozeEvent")]
	public class __xxxxx_x___xxxx_xxx___ : __xxxx_xx_xxx_xxxx__xxx_
	{
		/// <summary>
		/// The event must pass the static test _xxx___x__xxx_xxx_xx___ against the current local
		/// time. In addition, ___________xxxx_ must be false for its Id, which is read through a
		/// cast to _xx___x_xxx_______x_x__.
		/// </summary>
		public override bool _xxx_xx_x__x__x_x__xxxxx (__xx____x__xx___x______x parameter)
		{
			if (!__xxx_xx___x__x_x_x_xxx_.HasValue) {
				return	false;
			}
			Guid eventId = __xxx_xx___x__x_x_x_xxx_.Value;
			var session = (WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x;
			var calendarEvent = session._x__x_xx_x_x_xxxx__x__x (eventId).CalendarEvent;
			return	WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__._xxx___x__xxx_xxx_xx___ (calendarEvent, DateTime.Now) && !session.___________xxxx_ (((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calendarEvent).Id);
		}

		public override bool _x____xx__xxxxx_xx_xxx_x {
			get {
				return	false;
			}
		}

		public override bool _xx___x_xxx__x_xx____x__ {
			get {
				return	false;
			}
		}

		protected override void _xxx___xxx_xx____x______ (__xx____x__xx___x______x parameter)
		{
			_xxx___xxx_xx____x______ (__xxx_xx___x__x_x_x_xxx_.Value, _x__x_xx_xx_xx_xx___._xxxxxx__xx___x_x___x);
		}

		/// <summary>
		/// The new time is now plus the shared minute count. With the default of 10, an event
		/// snoozed at 14:00 is set to 14:10. The window's _x_x_xx__xx_x_x_xxx__xx runs afterwards.
		/// </summary>
		public void _xxx___xxx_xx____x______ (Guid eventId, __xxx_xxxx_x_x__x__x_x_x brainWindow)
		{
			((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)brainWindow.__x_x_xx__xx____x_xx_xxx)._xxxxx_x____x_xxxx_x_x__ (eventId, DateTime.Now + TimeSpan.FromMinutes ((double)_x___x____x__x___x_xxxx));
			brainWindow._x_x_xx__xx_x_x_xxx__xx ();
		}

		/// <summary>
		/// Static, so one value is shared by every instance and call. It starts at 10, and a change
		/// applies to the next execute.
		/// </summary>
		public static int _x___x____x__x___x_xxxx {
			get;
			set;
		} = 10;
	}
}
