/*
 * Declares a set of command classes, each tagged by its attribute with a key string and built on
 * one of a few base types. Most classes put their action in the override that takes an editor, and
 * several also override the context-taking method so that it just calls that action with a shared
 * field, which means both routes run the same code. Availability and label overrides read the
 * current link, selection, thought lookup or editor state, and they build labels through GetText
 * with keys returned by a private Unscramble helper. None of the classes declare fields of their
 * own, so all of their state comes from inherited or static members.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx
{

	/*
	 * This file contains all the notes commands, that are required for it to work. 
	 */

	#region Show TOC
	[_x_x__xxx_x_x_x____x_xxx("Notes.PopUpTOC")]
	public class PopUpTocCommand : ___xxxxxx___xxx__xx__xx
	{
		#region Overrides of Command

		public override bool _xx______xx____x___xxxxx(_x_xx_x___x____x___x___ context)
		{
			// The base check runs first, and if it refuses, the name lookup below never runs.
			if (!base._xx______xx____x___xxxxx(context))
			{
				return false;
			}
			// The command is enabled only when the name read at index 0 differs from the constant
			// and is also non-empty.
			var name = _x____xxx_x__xxx__xxxx.___x_xx_xx_xxxx___xx____._xx__x__x____xxxx__xx_xx(_x____xxx_x__xxx__xxxx._xx__xxx__x_____x____x__._xxx___xxx___x__xx_xxxxx, 0);
			return name != Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_x_x_x_xxx_____xx_._x_x__xxxxx_x__x_x_xxxxx && name.Length > 0;
		}

		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			// The popup is built from the shared field and shown at once, and no reference to it
			// is kept here.
			var popup = new _x___xxx_x__xx_x_xx_xxx_(_x____xxx_x__xxx__xxxx);
			popup.___xx_xx_xx___x__xx__x_x();
		}

		#endregion
	}
	#endregion
	#region Goto mentioned thought
	[_x_x__xxx_x_x_x____x_xxx("Notes.ActivateMentionedThought")]
	public class ActivateMentionedThoughtCommand : ___xxxxxx___xxx__xx__xx
	{
		public override bool _x__x_xx__xx_x__x_xxxxx_(_x_xx_x___x____x___x___ context)
		{
			// The null check on the shared field short-circuits, so the id lookup runs only when
			// the field is set, and the result is true only if the resolved thought passes the
			// check.
			return _x____xxx_x__xxx__xxxx.__x_x_____xxxx___xx != null && __x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx._xx__x_xxxxx___x_x_x(_x____xxx_x__xxx__xxxx.__x_x_____xxxx___xx.___x___xxx_x__x________x).___x_x_x_______x_x_x_x__();
		}

		public override bool ____x_x_x_x_xxxx_x_xxx_x => false;

		public override string ____xx____xx_x_xx_x__xx(_x_xx_x___x____x___x___ context)
		{
			// The name starts empty, so if the lookup fails, GetText still receives one argument,
			// an empty string.
			var name = "";
			var linkedThought = __x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx._xx__x_xxxxx___x_x_x(_x____xxx_x__xxx__xxxx.__x_x_____xxxx___xx.___x___xxx_x__x________x);
			if (linkedThought.___x_x_x_______x_x_x_x__())
			{
				name = linkedThought.Thought.Name;
			}
			// The text key is the unscrambled prefix joined to the base suffix field, and the
			// thought name is the only format argument.
			return WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble("{P+ 55\u0006G", "") + __x__x__xxx___xxxxxx_x__, new string[] { name });
		}

		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			// Nothing runs here directly: the editor receives a callback, and when it calls back
			// with a Guid, that id goes to the shared lookup object with true and null.
			editor.____xx_____x__xxx_x_x(new Action<Guid>(thoughtId =>
			{
				__x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx.__x__xxx___x____x____(thoughtId, true, null);
			}));
		}

		/// <summary>
		/// The seed is the sum of the first four key characters cast to char, and each character is
		/// then XORed with (seed + 7·i) mod 255. For example, with seed 300, index 0 uses mask 45
		/// and index 1 uses mask 52, and running the routine again with the same key reverses it.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			var seed = (char)(key[0] +
								key[1] +
								key[2] +
								key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
	#endregion
	#region Copy mentioned thought Url to clipboard
	[_x_x__xxx_x_x_x____x_xxx("Notes.LinkMentionedThought")]
	public class LinkMentionedThoughtCommand : ___xx__xx__xxxxx_x_____
	{
		public override bool _x__x_xx__xx_x__x_xxxxx_(_x_xx_x___x____x___x___ context)
		{
			// Operator precedence makes this lnk != null && (A || B): the command needs a link
			// under the active position, and then either its thought must resolve or the shared
			// field must be non-null.
			var lnk = __x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_x___x_x____xx_x__xx(__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_);
			return lnk != null && (__x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx._xx__x_xxxxx___x_x_x(lnk.___x___xxx_x__x________x).___x_x_x_______x_x_x_x__() || _x____xxx_x__xxx__xxxx._xx_xx_xx__x__x_xxxx_xx_ != null);
		}

		/// <summary>
		/// The base value is extended with an unscrambled suffix.
		/// </summary>
		public override string ___xxxx_____xxxxxx_xxx__ => base.___xxxx_____xxxxxx_xxx__ + Unscramble("%\u0007\u001B\u0018êäö", "");

		public override bool _xx______xx____x___xxxxx(_x_xx_x___x____x___x___ context)
		{
			__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_x___x_x____xx_x__xx(__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_);
			// Selection and range come back through out parameters, and the command is enabled
			// only when both flags tested below are false.
			__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xxx_xxx_xx___xx____x.__xxxxxx____xx_xx_xxxx__(__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_xxx_x__xx_x__x_x___x, out var selection, out var range);
			return !range._xx_x___xx__xx___x__xxx && !selection.____x__xxxx____________;
		}

		public override string ____xx____xx_x_xx_x__xx(_x_xx_x___x____x___x___ context)
		{
			// The link is fetched again here instead of being kept from the availability check, so
			// the label always reflects the current position.
			var lnk = __x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_x___x_x____xx_x__xx(__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_);
			if (lnk != null)
			{
				// If the link's thought does not resolve, an empty name is formatted into the
				// label.
				var th = "";
				Guid thoughtId = lnk.___x___xxx_x__x________x;
				var thought = __x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx._xx__x_xxxxx___x_x_x(thoughtId);
				if (thought.___x_x_x_______x_x_x_x__())
				{
					th = thought.Thought.Name;
				}
				return WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble("", "ñ¾Îf\u0086ê\\\u0084") + __x__x__xxx___xxxxxx_x__, new string[] { th });
			}
			// Without a link, only the Url kind of the shared field yields a label, and that label
			// is a fixed text.
			if (_x____xxx_x__xxx__xxxx._xx_xx_xx__x__x_xxxx_xx_._x___xx_xxxx_xxxx__x_x_ == WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x._x__x__x_x___x__x_xxx_x.Url)
			{
				return WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble("", "Ä&\tãã¶\u0091JÝí"), 0, false);
			}
			// Any other kind ends in an exception that carries the kind's value, so a new kind
			// needs its own branch above.
			throw new Exception(Unscramble(",îâöåùÀÞÔÜ\u009F¥¢¹¶\u0083\u0087\u0094×", "µW\u00AD¾\náÙ") + string.Format("{0}", _x____xxx_x__xxx__xxxx._xx_xx_xx__x__x_xxxx_xx_._x___xx_xxxx_xxxx__x_x_));
		}

		public override bool ___x__x__x_xx_xxxx_xxx => false;

		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			editor._xxxx_x_xxx__xx__x_xx_xx();
		}

		/// <summary>
		/// This is the same routine as the one in ActivateMentionedThoughtCommand, and each class
		/// holds a private copy, so any change must be made in every copy.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			var seed = (char)(key[0] +
								key[1] +
								key[2] +
								key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
	#endregion
	#region Insert Link
	[_x_x__xxx_x_x_x____x_xxx("Notes.InsertLink")]
	public class InsertLinkCommand : __x____xxxxxxxx____x
	{
		#region Overrides of Command

		public override bool _x__x_xx__xx_x__x_xxxxx_(_x_xx_x___x____x___x___ context)
		{
			// Availability depends only on the shared field being non-null.
			return _x____xxx_x__xxx__xxxx != null;
		}

		public override bool _xx______xx____x___xxxxx(_x_xx_x___x____x___x___ context)
		{
			if (!base._xx______xx____x___xxxxx(context))
			{
				return false;
			}
			// Of the four out values, only isBlocked is read: a blocked result disables the
			// command, and otherwise the static flag decides.
			_x____xxx_x__xxx__xxxx._xx__xxx_x_x_x_xx_x__._x_xxxx__xx___x_xxx__xx_(__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, out var linkText, out var linkUrl, out var range, out var isBlocked);
			if (isBlocked)
			{
				return false;
			}
			return __x___xxx_xx____x_xxx__x._xxx_xx_xxxx___x_x__xx;
		}

		public override string ____xx____xx_x_xx_x__xx(_x_xx_x___x____x___x___ context)
		{
			// The first text is returned only when the field is set and the check returns false; a
			// null field falls through to the second text.
			if (_x____xxx_x__xxx__xxxx != null && !_x____xxx_x__xxx__xxxx._x_xx___xxx_xx___x_xxx_(_x____xxx_x__xxx__xxxx._x_x_x__xx_x__x_x___xx_x, out var selection))
			{
				return WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble("ìÙÐ©ª¼½Î©\u0081\u0081\u0099w%[wSB\\Ap*$:", ""), 0, false);
			}
			return WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Unscramble("·\u0094ngpv{\u0008c[O':~\u0012:\u000C\u0018?\u0013ïã", ""), 0, false);
		}

		/// <summary>
		/// This is a copy of the same private helper found in the other classes.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			var seed = (char)(key[0] +
								key[1] +
								key[2] +
								key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		public override string ___xxxx_____xxxxxx_xxx__ => base.___xxxx_____xxxxxx_xxx__ + Unscramble("3\u0011\u0011âäúü", "\u008F°ÜTû³\u0095");

		public override bool __xx__xxx__xxx_xx_x_x___ => true;

		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			editor.__x__xxx_x_xx__xx____x();
		}

		protected override void _xx_xxxx_xxx_x_x__x_x_x(_x_xx_x___x____x___x___ context)
		{
			// The context is ignored, and the action runs on whatever editor the shared field
			// holds at that moment.
			_xxxxxxx_xxxx_x___x_____(_x____xxx_x__xxx__xxxx);
		}

		#endregion
	}
	#endregion
	#region Insert Table
	[_x_x__xxx_x_x_x____x_xxx("Notes.InsertTable")]
	public class InsertTableCommand : __x____xxxxxxxx____x
	{
		public override bool _xx______xx____x___xxxxx(_x_xx_x___x____x___x___ context)
		{
			// The command is disabled when the base refuses or when the check on the active
			// object's member returns true, and only after that does the static flag decide.
			if (!base._xx______xx____x___xxxxx(context) || __x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx.__xx__x_x_x_x_xx__x_x.__xx____xx__xxxx__x___x(__x___xxx_xx____x_xxx__x._xxx_x_x_x__x_x_x__x__xx._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx))
			{
				return false;
			}
			return __x___xxx_xx____x_xxx__x._xxx_xx_xxxx___x_x__xx;
		}

		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			// The window receives both the editor's widget and the editor itself.
			Xwt.WindowFrame window = new __xxx__x_x_x___x_(editor._______x_xxxx__x___xx__._x_xx__x___x_xxx____xxxx, editor);
			var location = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._x_xxx__x_x__x_x__x____(editor._______x_xxxx__x___xx__._x_xx__x___x_xxx____xxxx);
			// Shifting Y by the widget's screen height puts the window just below it; for example,
			// Y 200 with height 30 gives 230.
			location.Y = location.Y + editor._______x_xxxx__x___xx__._x_xx__x___x_xxx____xxxx.ScreenBounds.Height;
			// The location is set before Show, so the window first appears at the computed spot.
			window.Location = location;
			window.Show();
		}

		protected override void _xx_xxxx_xxx_x_x__x_x_x(_x_xx_x___x____x___x___ context)
		{
			_xxxxxxx_xxxx_x___x_____(_x____xxx_x__xxx__xxxx);
		}
	}
	#endregion
	#region Mathematical expression
	[_x_x__xxx_x_x_x____x_xxx("Notes.InsertMathematicalExpression")]
	public class InsertMathematicalExpressionCommand : __x____xxxxxxxx____x
	{
		#region Overrides of Command

		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			editor._x___xxx___x_____xxxx___();
		}

		protected override void _xx_xxxx_xxx_x_x__x_x_x(_x_xx_x___x____x___x___ context)
		{
			_xxxxxxx_xxxx_x___x_____(_x____xxx_x__xxx__xxxx);
		}

		#endregion
	}
	#endregion
	#region Insert image
	[_x_x__xxx_x_x_x____x_xxx("Notes.InsertImage")]
	public class InsertImageCommand : __x____xxxxxxxx____x
	{
		#region Overrides of Command

		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			editor._xxx__xx_x_xx__xxxxx_x__();
		}

		protected override void _xx_xxxx_xxx_x_x__x_x_x(_x_xx_x___x____x___x___ context)
		{
			_xxxxxxx_xxxx_x___x_____(_x____xxx_x__xxx__xxxx);
		}

		#endregion
	}
	#endregion
	#region insert table of contents
	[_x_x__xxx_x_x_x____x_xxx("Notes.InsertTOC")]
	public class InsertTocCommand : __x____xxxxxxxx____x
	{
		#region Overrides of Command

		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			editor._x_x_x__xxx_xxx___x___x_();
		}

		protected override void _xx_xxxx_xxx_x_x__x_x_x(_x_xx_x___x____x___x___ context)
		{
			_xxxxxxx_xxxx_x___x_____(_x____xxx_x__xxx__xxxx);
		}
		#endregion
	}
	#endregion
	#region Find replace
	[_x_x__xxx_x_x_x____x_xxx("Notes.FindReplace")]
	public class FindReplaceCommand : ___x_x__x_x_xx_xx_____
	{


		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			editor._______x_xxxx__x___xx__.__xx__x_xxxxx__x__x___xx();
		}

	}
	#endregion
	#region Find next
	[_x_x__xxx_x_x_x____x_xxx("Notes.FindNext")]
	public class FindNextCommand : ___x_x__x_x_xx_xx_____
	{
		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			// FindPreviousCommand calls this same method with false, so only the flag differs
			// between the two.
			editor._______x_xxxx__x___xx__._x____x_x_x__xx_xx_x__xx(true);
		}
	}
	#endregion
	#region Find previous
	[_x_x__xxx_x_x_x____x_xxx("Notes.FindPrevious")]
	public class FindPreviousCommand : ___x_x__x_x_xx_xx_____
	{
		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			editor._______x_xxxx__x___xx__._x____x_x_x__xx_xx_x__xx(false);
		}
	}
	#endregion
	#region Replace next
	[_x_x__xxx_x_x_x____x_xxx("Notes.ReplaceNext")]
	public class ReplaceNextCommand : ___x_x__x_x_xx_xx_____
	{
		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			// ReplacePreviousCommand passes false to the same method.
			editor._______x_xxxx__x___xx__.__xx_x____x____xxx_xx(true);
		}
	}
	#endregion Replace next
	#region Replace previous
	[_x_x__xxx_x_x_x____x_xxx("Notes.ReplacePrevious")]
	public class ReplacePreviousCommand : ___x_x__x_x_xx_xx_____
	{
		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			editor._______x_xxxx__x___xx__.__xx_x____x____xxx_xx(false);
		}
	}
	#endregion


	#region Toggle word count display

	[_x_x__xxx_x_x_x____x_xxx("Notes.ToggleShowWordCount")]
	public class ToggleShowWordCountCommand : ___x_x__x_x_xx_xx_____
	{
		#region Overrides of Command

		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			editor._______x_xxxx__x___xx__.____x_x_xx_xx__xx___();
		}

		public override bool _xxxx_xx_xx___x________(_x_xx_x___x____x___x___ context)
		{
			// The checked state is read from a static member on every call, and nothing is cached
			// in the command.
			return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xxx_xxx__x_xxx_xx__xxx_;
		}

		#endregion
	}

	#endregion

	#region Open thought in external browser
	[_x_x__xxx_x_x_x____x_xxx("Notes.OpenInBrowser")]
	public class OpenInBrowserCommand : ___xxxxxx___xxx__xx__xx
	{
		#region Overrides of Command

		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			// The call with false comes before opening, which matches the first step of
			// CreateDocumentCommand.
			editor._x_x_x__x_____x___xx__(false);
			editor.__xxx_x_xx_xxxx__xx_x_xx();
		}
		#endregion
	}
	#endregion

	#region Create document in the same folder
	[_x_x__xxx_x_x_x____x_xxx("Notes.CreateDocument")]
	public class CreateDocumentCommand : ___x_x__x_x_xx_xx_____
	{
		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			editor._x_x_x__x_____x___xx__(false);
			// The list contains only the editor's current thought id.
			var thoughtIds = new List<Guid> { editor.____x_____x_x_x__x____xx };
			// The creator gets the shared lookup object, that list and a value from another shared
			// member, and it then runs with a further shared member as its argument.
			var creator = new _xxxxxxx_x_x_xx_x_x__xx(__x___xxx_xx____x_xxx__x._x__x__x__x_xx_xxxxx, thoughtIds, __x___xxx_xx____x_xxx__x._x___xxxxxx____xx__x____._x_x_____x____xx__x_x___());
			creator._xxxx__x_x_xxx_xx___x(__x___xxx_xx____x_xxx__x.__x_xxxxx_x____x__x__xxx);
		}
	}
	#endregion

	#region Print current document
	[_x_x__xxx_x_x_x____x_xxx("Notes.Print")]
	public class PrintCommand : ___x_x__x_x_xx_xx_____
	{
		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			editor._xx____xx___x__x_xx_____();
		}
	}
	#endregion

	#region Shows document sample for reference
	[_x_x__xxx_x_x_x____x_xxx("Notes.MarkdownReference")]
	public class MarkdownReferenceCommand : ___x_x__x_x_xx_xx_____
	{
		#region Overrides of Command

		public override void _xxxxxxx_xxxx_x___x_____(__x__xxxxxxx__x_xxx_____ editor)
		{
			// The unscrambled value is passed together with true to the static method.
			__x_xxx__xx__xx__x__x__._x____xx___xx_x___xx(Unscramble("", ""), true);
		}

		/// <summary>
		/// This is again a private copy of the same XOR helper, and it reads the first four key
		/// characters to form the seed.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			var seed = (char)(key[0] +
								key[1] +
								key[2] +
								key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		#endregion
	}
	#endregion
}
