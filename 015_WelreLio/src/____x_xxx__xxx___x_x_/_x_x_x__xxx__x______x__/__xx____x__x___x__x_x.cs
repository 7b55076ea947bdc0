/*
 * Defines a set of editor commands, each tagged with a "Notes.*" attribute string and derived from
 * one of a few base classes. Each command overrides some of: boolean predicates that gate it
 * (usually the base check first, then extra conditions on shared state), an action method that
 * forwards to the argument object or opens a window, and methods that build display text through
 * `__x____x____x___xxx__x_x.GetText`. State is read from static members of `_x__x_xx_xx_xx_xx___`
 * and from the inherited `____xx_xxx___x_x_xxxx__x`. Several classes carry identical private
 * `Unscramble` helpers that turn stored strings into the keys handed to `GetText` or to other
 * calls.
 */
using WelreLio.___________x___;
using WelreLio.____x_xxx__xxx___x_x_.__x_xx____xxx__x___x_x;
using WelreLio.____x_xxx__xxx___x_x_.__xx____xx___x_x_xx_x_;
using WelreLio.____x_xxx__xxx___x_x_.__xxxxxx_x_____x_x_x__;
using WelreLio.____x_xxx__xxx___x_x_.__xxx__xx___x______x__;
using WelreLio.____x_xxx__xxx___x_x_.____xxxx___x_xxxx_x_x_;
using WelreLio.____x_xxx__xxx___x_x_.____xx_x_xx___x_xx_xxx;
using WelreLio.____x_xxx__xxx___x_x_.____xx_xxxx____xxxxx___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using Ixlerio._xx__xxxx_xxxxx_xxx_____;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using System.Collections.Generic;
using System;


namespace WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__ {

	/// <summary>
	/// Gated on both the base predicate and the placeholder text at index 0. When enabled, it opens
	/// a popup built over `____xx_xxx___x_x_xxxx__x`.
	/// </summary>
	[_xx__x_x_x___xx__x_x___("Notes.PopUpTOC")]
	public class __xx__x_xx_xxx__x__x____ : _xx__xx_xxxxx_x__xx_xxx_ {

		public override bool ___xx___x_x__x__x_xxxx(__xx____x__xx___x______x ___x__xxx_xxxxx_x__) {

			// The base check runs first, so a false result returns before `GetPlaceholderText` is
			// reached.
			if(!base.___xx___x_x__x__x_xxxx(___x__xxx_xxxxx_x__))
				return false;

			var text = ____xx_xxx___x_x_xxxx__x.___x_xxxxxx_x__x_x_x__x_.GetPlaceholderText( ____xx_xxx___x_x_xxxx__x.___xxx_xx_xx__________._x_xx__xxx_____xxx_x__x_, 0);

			// Both conditions must hold: the text must differ from that Ixlerio member and must
			// have at least one character.
			return text != Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx.__xxx_x___x_xx__xx_x__x_ && text.Length > 0;
		}

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {

			// A fresh popup is built over the same object on every run; the local reference is the
			// only one kept.
			var popup = new ________xxx_xxx___xxxx_x(____xx_xxx___x_x_xxxx__x);

			popup._xxx____x_x_x_xxx_____x();
		}
	}
	/// <summary>
	/// Active only when the member holding a thought Guid is set and the lookup for that Guid
	/// succeeds. The label shows the thought's name.
	/// </summary>
	[_xx__x_x_x___xx__x_x___("Notes.ActivateMentionedThought")]
	public class _x____x___x_xx__x__xx__x : _xx__xx_xxxxx_x__xx_xxx_ {

		public override bool _xxx_xx_x__x__x_x__xxxxx(__xx____x__xx___x______x ___x____xx_x_xx___x_x_x_) {

			// The lookup result is cast to `ResponseBase` so that `Succeeded()` can be called on
			// it. The null test comes first, so `&&` skips the lookup when there is nothing to
			// look up.
			return ____xx_xxx___x_x_xxxx__x._x__xxxx_x_x_xx_xx____x != null && ((BrainLogicResponses.ResponseBase<BrainLogicResponses._x_x____x__xxxxx_xx___x_>)((____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x)._xx_xxxx_xx__x__x_xx_xx_(____xx_xxx___x_x_xxxx__x._x__xxxx_x_x_xx_xx____x._x____xxxxxx_x_x___x_x__)).Succeeded();
		}

		/// <summary>
		/// A fixed false, independent of any state.
		/// </summary>
		public override bool _x____xx__xxxxx_xx_xxx_x => false;

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {

			// Only a callback is registered here. The Guid arrives when the argument invokes it,
			// and the callback then calls the cast object with that Guid, true and null.
			__x____x_______xxx__x__x.___xx_xxx_xx_xx__xxxxx((Guid thoughtId) => {
				((____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x).__xxx_x__x___x__xxx_xx__(thoughtId, true, null);
			});
		}

		public override string _x__x_x_xx______xx___x__(__xx____x__xx___x______x __x____x_x_x_x_xxx_xx_x_) {
			// Starts as an empty name, so a failed lookup still produces a one-element argument
			// array for `GetText`.
			var name = "";

			var entry = ((____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x)._xx_xxxx_xx__x__x_xx_xx_(____xx_xxx___x_x_xxxx__x._x__xxxx_x_x_xx_xx____x._x____xxxxxx_x_x___x_x__);

			if(((BrainLogicResponses.ResponseBase<BrainLogicResponses._x_x____x__xxxxx_xx___x_>)entry).Succeeded()) {
				name = entry.Thought.Name;
			}

			// The key is the unscrambled prefix followed by `_x__xxx___x_xx__xx_xx_x_`, and the
			// thought name is the single format argument.
			return __x____x____x___xxx__x_x.GetText( Unscramble("Ò÷òËÌÚßì", "0q´;iÂ\u0097í/:") + _x__xxx___x_xx__xx_xx_x_, new[] { name  });
		}

		/// <summary>
		/// XORs each character with a mask taken from the salt. XOR undoes itself, so running the
		/// output through again with the same salt gives back the input.
		/// </summary>
		private static string Unscramble(string text, string salt) {
			// Only the first four salt characters count, and their sum is truncated to 16 bits. A
			// salt shorter than four characters throws `IndexOutOfRangeException`.
			char key = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
			var c = text.ToCharArray();
			for (int i = 0; i < c.Length; i++)
				c[i] = (char)(c[i] ^ ((int)key + i * 7) % 255);
			return new string(c);
		}
	}
	/// <summary>
	/// Works on the mention found at the current position. The label depends on whether a mention
	/// exists, and the command is blocked by the position's start and end flags.
	/// </summary>
	[_xx__x_x_x___xx__x_x___("Notes.LinkMentionedThought")]
	public class ____xx_xx_xx_xx_xx_ : _x_x____xxxx__x_x__xx_ {

		public override bool _xxx_xx_x__x__x_x__xxxxx(__xx____x__xx___x______x ___x____xx_x_xx___x_x_x_) {
			// Looks up a mention at the position held in the shared selection member; the result
			// is null when none is found.
			var mention = _x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.___x_x__x__x_x__xxxx__xx(_x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx);

			// `&&` binds tighter than `||`, so this is true either when a mention exists and its
			// thought lookup succeeds, or whenever `____xx_xx_x____x__x_` is non-null, whatever
			// the mention.
			return mention != null && ((BrainLogicResponses.ResponseBase<BrainLogicResponses._x_x____x__xxxxx_xx___x_>)((____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x)._xx_xxxx_xx__x__x_xx_xx_(mention._x____xxxxxx_x_x___x_x__)).Succeeded() || ____xx_xxx___x_x_xxxx__x.____xx_xx_x____x__x_ != null;
		}

		/// <summary>
		/// Appends an unscrambled suffix to the base class value rather than replacing it.
		/// </summary>
		public override string _x___x__xx__x__xx_xx_ => base._x___x__xx__x__xx_xx_ + Unscramble("òÞÐ¡¥½½", "IsÙ\u001AD`c\u000EÀC");

		public override bool ___xx___x_x__x__x_xxxx(__xx____x__xx___x______x ___x__xxx_xxxxx_x__) {

			if(!base.___xx___x_x__x__x_xxxx(___x__xxx_xxxxx_x__))
				return false;

			_x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.___x_x__x__x_x__xxxx__xx(_x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx);
			Ixlerio._x__xx__xx__x_x___xx_x_x.__xxxxxx__xxx_x_x_x___ startInfo;
			Ixlerio._x__xx__xx__x_x___xx_x_x.___xx____xx_xxxxx__x_x_x endInfo;
			// Fills the start and end info for the same position through out parameters.
			_x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx._x_xxx_xx__xxx_xx___xx._x_x_x__xxx_xx_xx____xx(_x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.____x_x______xxx____x_xx, out startInfo, out endInfo);
			// Enabled only when neither the end flag nor the start flag is set.
			return !endInfo._xxxx__x__x__x_x__xxx_ && !startInfo._xx_x___x__xx_xxxx__xx_x;
		}

		public override string _x__x_x_xx______xx___x__(__xx____x__xx___x______x __x____x_x_x_x_xxx_xx_x_) {
			// Repeats the mention lookup from the predicate, because the label is computed
			// separately.
			var mention = _x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.___x_x__x__x_x__xxxx__xx(_x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx);
			if(mention != null) {
				// Falls back to an empty name when the thought lookup fails.
				string name = "";
				Guid thought = mention._x____xxxxxx_x_x___x_x__;
				var entry = ((____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x)._xx_xxxx_xx__x__x_xx_xx_(thought);
				if(((BrainLogicResponses.ResponseBase<BrainLogicResponses._x_x____x__xxxxx_xx___x_>)entry).Succeeded()) {
					name = entry.Thought.Name;
				}
				return __x____x____x___xxx__x_x.GetText(Unscramble("|Break", "{GUÊút¥Þ·^") + _x__xxx___x_xx__xx_xx_x_, new[] { name  });
			}

			// With no mention, only the `IdOnlyValid` state of `____xx_xx_x____x__x_` yields a
			// label.
			if(____xx_xxx___x_x_xxxx__x.____xx_xx_x____x__x_._x__x_xxxx_xxxxx__x_x_x == ____xx_x_xxxxx_xxxxx___.__xxx____xx_x_____xx___._x_x___xx_xx_____xxxx_.IdOnlyValid)
				return __x____x____x___xxx__x_x.GetText(Unscramble(",", "r|Ep5Hj.frbE,3wVUHkk,{-pWtONY,3\u00AB>!uV\u0005ð«¡¬ÍÎÈ·¤×êù"), 0, false);

			// Every other state throws, and the message ends with the state value so the case can
			// be identified.
			throw new Exception(Unscramble("ÞüüØ×ËÖÈ¦®ñ»°\u008B\u0080\u0095\u0095g*", "ãØgg§") + $"{ ____xx_xxx___x_x_xxxx__x.____xx_xx_x____x__x_._x__x_xxxx_xxxxx__x_x_x }");
		}

		/// <summary>
		/// A fixed false.
		/// </summary>
		public override bool _xx___x_xxx__x_xx____x__ => false;

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {
			__x____x_______xxx__x__x._xx_xxxxx_xx_xxx__xx_xx();
		}

		private static string Unscramble(string text, string salt) {
			char key = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
			var c = text.ToCharArray();
			for (int i = 0; i < c.Length; i++)
				c[i] = (char)(c[i] ^ ((int)key + i * 7) % 255);
			return new string(c);
		}
	}
	/// <summary>
	/// Enabled only when the base predicate passes, the static flag checked below is clear, and the
	/// position is not reported as blocked.
	/// </summary>
	[_xx__x_x_x___xx__x_x___("Notes.InsertLink")]
	public class __x__xx_xxxx_xxxxx____ : ____x_x_x_____xxx_x_xxxx {

	    public override bool _xxx_xx_x__x__x_x__xxxxx(__xx____x__xx___x______x ___x____xx_x_xx___x_x_x_) {
	        // Needs nothing but a non-null `____xx_xxx___x_x_xxxx__x`.
	        return ____xx_xxx___x_x_xxxx__x != null;
	    }

		public override bool ___xx___x_x__x__x_xxxx(__xx____x__xx___x______x ___x__xxx_xxxxx_x__) {

			// A true `_____xxxx__x_____xx_____` disables the command even when the base allows it.
			if(!base.___xx___x_x__x__x_xxxx(___x__xxx_xxxxx_x__) || _x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx._____xxxx__x_____xx_____)
				return false;

            string linkText;
            string linkTarget;
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ startPosition;
		    Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ endPosition;
            // Of the five out values, only `blocked` affects the result here.
            ____xx_xxx___x_x_xxxx__x._x___x____xxx__x_x__x.___x__xxx__xx__x_xxxxx(_x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, out linkText, out linkTarget, out startPosition, out endPosition, out bool blocked);

            if (blocked)
                return false;

			// After the blocking checks, the final answer comes from the static flag.
			return _x__x_xx_xx_xx_xx___.___xx___xxx_x_x_x___x_x;
		}

		public override string _x__x_x_xx______xx___x__(__xx____x__xx___x______x __x____x_x_x_x_xxx_xx_x_) {
            // The first label is chosen only when the member exists and the position query returns
            // false; every other case uses the second.
            if (____xx_xxx___x_x_xxxx__x != null && !____xx_xxx___x_x_xxxx__x._xx_x___xx_x_x_x__xx_x_x(____xx_xxx___x_x_xxxx__x.__xx__xxx__xx__x_xx___x_, out Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ position))
				return __x____x____x___xxx__x_x.GetText( Unscramble("ºnebws@\u0005|V4\"={\u0015\r\u0019\u0014\n\u000BÊäúð", "ºnebws@\u0005"), 0, false);

			return __x____x____x___xxx__x_x.GetText( Unscramble("", "ºnebws@\u0005|V4\"={\u0015\r\u0019\u0014\n\u000BÊäúð"), 0, false);
		}

		/// <summary>
		/// Like the link-mention command, this extends the base value with an unscrambled suffix.
		/// </summary>
		public override string _x___x__xx__x__xx_xx_ => base._x___x__xx__x__xx_xx_ + Unscramble("ðÐ®£§»»", "F\u00A0÷ÓL\u0089");

		/// <summary>
		/// A fixed true.
		/// </summary>
		public override bool __xxx____x_x_xxxxxx_x_x => true;

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {
			__x____x_______xxx__x__x.__xxx___x_x_x_xx__x_();
		}

		private static string Unscramble(string text, string salt) {
			char key = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
			var c = text.ToCharArray();
			for (int i = 0; i < c.Length; i++)
				c[i] = (char)(c[i] ^ ((int)key + i * 7) % 255);
			return new string(c);
		}
	}
	/// <summary>
	/// Disabled on table lines. When run, it opens a window anchored just below the current
	/// control.
	/// </summary>
	[_xx__x_x_x___xx__x_x___("Notes.InsertTable")]
	public class _xxx_x__xxxx__x___xxx__x : ____x_x_x_____xxx_x_xxxx {

		public override bool ___xx___x_x__x__x_xxxx(__xx____x__xx___x______x ___x__xxx_xxxxx_x__) {

			// Checks the line at the current position, so the command is unavailable while the
			// caret is inside a table.
			if(!base.___xx___x_x__x__x_xxxx(___x__xxx_xxxxx_x__) || _x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx._x__x_x____xxxx__x_xxxxx.IsTableLine( _x__x_xx_xx_xx_xx___.__xx__xxx_x____x____x_xx.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line))
				return false;

			return _x__x_xx_xx_xx_xx___.___xx___xxx_x_x_x___x_x;
		}

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {

			var window = new ___x____x__x____xx____xx(__x____x_______xxx__x__x.___x_x_____xx____x__xx_._____xxx_x_x__x_____x, __x____x_______xxx__x__x);

			// Converts the control's position through the helper, then moves down by the control
			// height. A Y of 100 with height 20 places the window at 120.
			var pt = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__xx__x____xxx__xxxx___(__x____x_______xxx__x__x.___x_x_____xx____x__xx_._____xxx_x_x__x_____x);
			pt.Y += __x____x_______xxx__x__x.___x_x_____xx____x__xx_._____xxx_x_x__x_____x.ScreenBounds.Height;
			window.Location = pt;

			// `Location` is set before `Show` so the window appears in place.
			window.Show();
		}
	}

	[_xx__x_x_x___xx__x_x___("Notes.InsertMathematicalExpression")]
	public class __xx__xxx_x__xx_x_x__xx : ____x_x_x_____xxx_x_xxxx {

		/// <summary>
		/// Forwards to the argument object with no predicate of its own, so availability comes from
		/// the base class.
		/// </summary>
		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {
			__x____x_______xxx__x__x.___xx__xx__xxx_xxxx_____();
		}
	}
	[_xx__x_x_x___xx__x_x___("Notes.InsertImage")]
	public class _xx_xxxx___x____x_xx___x : ____x_x_x_____xxx_x_xxxx {

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {
			// Same forwarding pattern as the other insert commands.
			__x____x_______xxx__x__x.__________x_xx_xx_xxxx_x();
		}
	}

	[_xx__x_x_x___xx__x_x___("Notes.InsertTOC")]
	public class _x____x_xx___x__x_xxxx : ____x_x_x_____xxx_x_xxxx {

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {
			// Same forwarding pattern; gating comes from the base class.
			__x____x_______xxx__x__x._xx_x_xxxx__xxxx__xxx_x_();
		}
	}

	[_xx__x_x_x___xx__x_x___("Notes.FindReplace")]
	public class ___xxx_x_x_x_xxxx_xx___x : __xx__x___x__xx_x___x__x {

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {
			// Calls the control member of the argument rather than the argument itself.
			__x____x_______xxx__x__x.___x_x_____xx____x__xx_._xxx_x_x_xxxxxx_xx___xx_();
		}
	}

	[_xx__x_x_x___xx__x_x___("Notes.FindNext")]
	public class __x_x_xx_xxx___xx_x___x : __xx__x___x__xx_x___x__x {

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {
			// `true` selects the forward direction; the previous-match command passes `false` to
			// the same method.
			__x____x_______xxx__x__x.___x_x_____xx____x__xx_.__x_xxxxxxx___x__x_x_xx_(true);
		}
	}

	[_xx__x_x_x___xx__x_x___("Notes.FindPrevious")]
	public class __xx_xx_x_x____x___xx_xx : __xx__x___x__xx_x___x__x {

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {
			// `false` to the same method as the next-match command.
			__x____x_______xxx__x__x.___x_x_____xx____x__xx_.__x_xxxxxxx___x__x_x_xx_(false);
		}
	}

	[_xx__x_x_x___xx__x_x___("Notes.ReplaceNext")]
	public class _xxxx_x_x_xxxxxx_xx_x_x : __xx__x___x__xx_x___x__x {

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {
			// `true` and `false` select direction, as in the find commands.
			__x____x_______xxx__x__x.___x_x_____xx____x__xx_._____xxx_x_xxxx_xxxx_xx_(true);
		}
	}

	[_xx__x_x_x___xx__x_x___("Notes.ReplacePrevious")]
	public class _xxxxx_xx_xxx_x____x_x_ : __xx__x___x__xx_x___x__x {

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {
			// Backward counterpart of the replace-next command.
			__x____x_______xxx__x__x.___x_x_____xx____x__xx_._____xxx_x_xxxx_xxxx_xx_(false);
		}
	}

	[_xx__x_x_x___xx__x_x___("Notes.ToggleShowWordCount")]
	public class _x___x_xx__xx____xx_xx__ : __xx__x___x__xx_x___x__x {

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {
			__x____x_______xxx__x__x.___x_x_____xx____x__xx_._xxx___x_xxx_x___x_x_xx_();
		}

		/// <summary>
		/// The checked state is read from a static flag, not from the argument.
		/// </summary>
		public override bool _x__xx___x_x_x___x_x_xx_(__xx____x__xx___x______x __xx_x__x_x_x_) {
			return ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x___x____x___x_x__xx_x;
		}
	}

	[_xx__x_x_x___xx__x_x___("Notes.OpenInBrowser")]
	public class _xx_xxxx_x__x_x__x____x : _xx__xx_xxxxx_x__xx_xxx_ {

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {
			// Called with `false` before the open call; the order is kept so that this step runs
			// first.
			__x____x_______xxx__x__x._xx__x_xxx_x______x_x__( false);

			__x____x_______xxx__x__x._xxx_x__x_x___x_xxx_x__x();
		}
	}

	[_xx__x_x_x___xx__x_x___("Notes.CreateDocument")]
	public class _x__x_xxx___xx____xx_x_ : __xx__x___x__xx_x___x__x {

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {
			// The same `false` call as the browser command, made before exporting.
			__x____x_______xxx__x__x._xx__x_xxx_x______x_x__( false);

			// The list holds exactly one Guid, the argument's current thought.
			var thoughtIds = new List<Guid>();
			thoughtIds.Add(__x____x_______xxx__x__x._x___x_xxxx____xxxx__x__);

			// The exporter gets the shared object, the one-Guid list and a value from the helper
			// call.
			var exporter = new __xxx__x_xx__x_x_xx__x(_x__x_xx_xx_xx_xx___.__x_xx__xxx__xx___x__x_x, thoughtIds, _x__x_xx_xx_xx_xx___._xxx_xxx__x___x________x._x__x______x_xx__xx_xxxx());

			// Export runs against the static `_x___xx__xx_xx___x___xxx` member.
			exporter._xx_xxxxxxx_x__xxxxx__(_x__x_xx_xx_xx_xx___._x___xx__xx_xx___x___xxx);
		}
	}

	[_xx__x_x_x___xx__x_x___("Notes.Print")]
	public class _x__x_xx__xxxx________x : __xx__x___x__xx_x___x__x {

		public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x) {
			// Forwards directly to the argument.
			__x____x_______xxx__x__x._____xx_xxxx_x_x_x_x__x();
		}
	}

    [_xx__x_x_x___xx__x_x___("Notes.MarkdownReference")]
    public class _xx_____x__x_x_x_xx_x_ : __xx__x___x__xx_x___x__x
    {

        public override void __x___xx_x_____xx______(_______x__xx_x_xx______x __x____x_______xxx__x__x)
        {
            // Both the text and the salt are assembled by concatenation before unscrambling, and
            // the result is passed with `true`.
            _xx__x_x__xx_x_____x_x_.___x__x_____xx__xxxxx_xx( Unscramble( "BELO" + 5 + "w{" + "t\u0015\u001E\u0007Y\níéñèÀÁÁ\u0098Þ«¦ý½\u008F\u0084\u009DÚ\u0091eyy}OP@\u0018U-,>", "\u009C" + "BðZ¥"), true);
        }

        /// <summary>
        /// Identical to the other private helpers: the key comes from the first four salt
        /// characters and the mask shifts by 7 per index, modulo 255.
        /// </summary>
        private static string Unscramble(string text, string salt)
        {
            char key = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
            var c = text.ToCharArray();
            for (int i = 0; i < c.Length; i++)
                c[i] = (char)(c[i] ^ ((int)key + i * 7) % 255);
            return new string(c);
        }

    }

}
