/*
 * Defines editor commands registered under "Edit." identifiers. One command scrolls the view so
 * the selection sits in the middle of the visible area. Another copies the current thought to the
 * clipboard as typed data. Two more share a base class that copies one or more thoughts as a text
 * outline, with or without notes. Every command reads its state through members inherited from
 * __x___xxx_xx____x_xxx__x, and each copy command catches its own exceptions and reports them as
 * an error notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx
{
	[_x_x__xxx_x_x_x____x_xxx("Edit.CenterSelectionInVisibleArea")]
	public class CenterSelectionInVisibleAreaCommand : __x___xxx_xx____x_xxx__x
	{
		/// <summary>
		/// The &amp;&amp; chain short-circuits, so the null test on ___xxx__xx_x______x_xx_ guards
		/// both member reads after it; the method returns true only when all three tests pass.
		/// </summary>
		public override bool _xx______xx____x___xxxxx(_x_xx_x___x____x___x___ context)
		{
			if (___xxx__xx_x______x_xx_ != null && ___xxx__xx_x______x_xx_.___x__xxx__x__x_xxx__ && ___xxx__xx_x______x_xx_.____xxx_x__xxx___x._xx__xxx_x_x_x_xx_x__.__xx__x_x_x_x_xx__x_x.__x_xxx___x__x_x_xxx__x)
				return true;
			return false;
		}

		protected override void _xx_xxxx_xxx_x_x__x_x_x(_x_xx_x___x____x___x___ context)
		{
			// Only the Height of the rectangle from ___x_x____xx_x__xx_xx__x is passed on, so the
			// centring depends on the visible height alone.
			___xxx__xx_x______x_xx_.____xxx_x__xxx___x._xx__xxx_x_x_x_xx_x__.___x___x_xx_xxx_________(___xxx__xx_x______x_xx_.____xxx_x__xxx___x.___x_x____xx_x__xx_xx__x._x__x___x_x_x_x_xx_x__x_().Height);
		}

		/// <summary>
		/// Sums the first four key characters into one seed, then XORs each text character with
		/// (seed + 7 * i) % 255 so every position gets its own mask; for example, with a seed of
		/// 100, index 2 uses (100 + 14) % 255 = 114. Applying it twice with the same key restores
		/// the input, and the key needs at least four characters.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * '\a') % '\u00ff');
			}
			return new string(array);
		}

		/// <summary>
		/// A single logger is shared by all instances of the class.
		/// </summary>
		private static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Logger = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(DecodeString("", "ëíøÈLµ\u001Bg"));
	}

	[_x_x__xxx_x_x_x____x_xxx("Edit.ContextCopyThought")]
	public class ContextCopyThoughtCommand : __x___xxx_xx____x_xxx__x
	{
		public override bool _xx______xx____x___xxxxx(_x_xx_x___x____x___x___ context)
		{
			// This availability check and _x__x_xx__xx_x__x_xxxxx_ return the same flag, so the
			// two checks always agree.
			return _xx_x_x_xx_________x_x_;
		}

		public override bool ____x_x_x_x_xxxx_x_xxx_x
		{
			get
			{
				return false;
			}
		}

		public override bool _x__x_xx__xx_x__x_xxxxx_(_x_xx_x___x____x___x___ context)
		{
			return _xx_x_x_xx_________x_x_;
		}

		public override string ____xx____xx_x_xx_x__xx(_x_xx_x___x____x___x___ context)
		{
			// Falls back to an empty name when there is no current thought, so the text lookup
			// always gets an argument.
			string tempName = __x_____x_x_x_xxxxx_x___ != null ? __x_____x_x_x_xxxxx_x___.__x_x_xxx___x_x___x__x__ : "";
			return WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("", "") + __x__x__xxx___xxxxxx_x__, tempName);
		}

		protected override void _xx_xxxx_xxx_x_x__x_x_x(_x_xx_x___x____x___x___ context)
		{
			// The whole copy is skipped when _x__x__x__x_xx_xxxxx is null.
			if (_x__x__x__x_xx_xxxxx != null)
			{
				try
				{
					// The current thought's single Id is wrapped in a list so it can go through
					// the same list-based call the outline copy uses.
					WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.____xx_xx_x_x___x___xx_x item = _x__x__x__x_xx_xxxxx._x__x__xx_xxxxxx____xx_x(new List<Guid>(new Guid[] { __x_____x_x_x_xxxxx_x___.Id }), false).Item;
					_xx__xx___x_xx_x_xxxxxx._xx_x_xxx_x____x_x____xx(item);
					// The item's serialized form is stored under the custom transfer type, so only
					// readers that ask for that type get it.
					Clipboard.SetData(_xxx_x__x__x__xxxx__xx__.___x__xxxxxx_xx_x__x__, item._x_x_x___x__x_____xx_xxx(), true);
					WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x message = WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x._x___x_x_xxx__x__xx___(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("", "Üe¯Tá¹q}:J®±ñ\u0083"), ((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x)__x_____x_x_x_xxxxx_x___).Name), _x__x__x__x_xx_xxxxx.__x_x_xxxx_xxx_xx__x_xx, _x__x__x__x_xx_xxxxx._xxx_x_____xxxx_x__xx_xx.__x___x_xx_x_x__xxxxx__, (WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx)3, (WelreLio.___xx_xxx_________xx_x__._____xxxx_x_x_xx__xxx)0);
					_xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(message);
				}
				catch (Exception ex)
				{
					// The exception is logged first and then shown to the user with its message.
					Logger._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("", "Ô¸\"¦Y]\u001F Q"), new object[]
					{
						ex
					}), 52);
					_xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xx_x____xxxx_x_x____xx(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("\u0087´«¬\u0087\u008A\u0091ÕFnxl1eBDB\u0016!?\"9\r\u00186\u0008óçý", "ÏÅËi?ÔÇ4"), 0, false), ex.Message);
				}
			}
		}

		public override bool ___x__x__x_xx_xxxx_xxx
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Same transform as in the class above: a seed from the first four key characters, then a
		/// per-index XOR mask.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * '\a') % '\u00ff');
			}
			return new string(array);
		}

		private static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Logger = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(DecodeString("", "Ô\u0001\u001E3ÍÂÙ©"));
	}

	public abstract class CopyAsTextOutlineCommandBase : __x___xxx_xx____x_xxx__x
	{
		public override bool _xx______xx____x___xxxxx(_x_xx_x___x____x___x___ context)
		{
			// Needs two flags to be set, plus either more than one selected Guid or the
			// _xx_x_x_xx_________x_x_ flag; for example, a single selection with that flag false
			// returns false.
			if (_xxxx_x_x_xx_____xxxx_x_ && ___xxx__xx_x______x_xx_.___x__x__x_x_xx__xxx__x && (Enumerable.Count<Guid>(_x________x_xxx___xx___._______x___x___xxxx_xx_x) > 1 || _xx_x_x_xx_________x_x_))
				return true;
			return false;
		}

		public override bool _x__x_xx__xx_x__x_xxxxx_(_x_xx_x___x____x___x___ context)
		{
			// Delegates to the availability check so both answers stay in step.
			return _xx______xx____x___xxxxx(context);
		}

		private static string DecodeString(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * '\a') % '\u00ff');
			}
			return new string(array);
		}

		/// <summary>
		/// Builds the outline from the selected ids, or from the current thought when nothing is
		/// selected, and puts the outline text on the clipboard. The notification starts with the
		/// number of thoughts copied.
		/// </summary>
		public void CopyOutline(bool includeNotes)
		{
			try
			{
				List<Guid> list;
				// An empty selection falls back to a one-element list that holds the current
				// thought's Id.
				if (_x________x_xxx___xx___._______x___x___xxxx_xx_x.Count == 0)
				{
					list = new List<Guid>();
					list.Add(__x_____x_x_x_xxxxx_x___.Id);
				}
				else
				{
					// Copies the selection into a new list, so later selection changes don't alter
					// what is copied or counted.
					list = new List<Guid>(_x________x_xxx___xx___._______x___x___xxxx_xx_x);
				}
				WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.____xx_xx_x_x___x___xx_x item = _x__x__x__x_xx_xxxxx._x__x__xx_xxxxxx____xx_x(list, false).Item;
				WelreLio._xxxxx_____xx_xx__x_xxxx._x_x__x___x_x______xx__ strategyThoughtAttachment = new WelreLio._xxxxx_____xx_xx__x_xxxx._x_x__x___x_x______xx__(_x__x__x__x_xx_xxxxx, item);
				// This call runs on the attachment before its text is read for the clipboard.
				strategyThoughtAttachment.___x__xxxx___xx__xx__xx();
				__x___x_x__xxxx_xx_x___x._x___xxxxx____xx_x____xx(false);
				Clipboard.SetText(strategyThoughtAttachment._xx___x_x_xx_xx_x_x_xx_x(includeNotes));
				// The text prefix is the list count, so copying three thoughts gives a message
				// that begins with "3".
				WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x message = WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x._x___x_x_xxx__x__xx___(list.Count.ToString() + DecodeString("3", "éßxÐ\u0010Ó¨") + WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("ñ¦¹¢¹¸\u0083Ã±\u009Fj~?[pVT`S-<7?*", "¥\u0088 n°!ø\u009F\u0084ÊÁGe"), 0, false), _x__x__x__x_xx_xxxxx.__x_x_xxxx_xxx_xx__x_xx, _x__x__x__x_xx_xxxxx._xxx_x_____xxxx_x__xx_xx.__x___x_xx_x_x__xxxxx__, (WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx)3, (WelreLio.___xx_xxx_________xx_x__._____xxxx_x_x_xx__xxx)0);
				_xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(message);
			}
			catch (Exception ex)
			{
				// Unlike the single-thought copy, failures here are only shown to the user and are
				// not logged.
				_xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xx_x____xxxx_x_x____xx(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(DecodeString("5\u001AõþõüÇ\u0087õÓ×±â\u0090µ\u0091\u0091»\u009E\u0092pk{ndZ]YO", "¬Or\ntK\u000E[îÏ3\u0012"), 0, false), ex.Message);
			}
		}
	}

	[_x_x__xxx_x_x_x____x_xxx("Edit.CopyAsTextOutline")]
	public class CopyAsTextOutlineCommand : CopyAsTextOutlineCommandBase
	{
		protected override void _xx_xxxx_xxx_x_x__x_x_x(_x_xx_x___x____x___x___ context)
		{
			// Passes false, so notes are left out of the outline.
			CopyOutline(false);
		}
	}

	[_x_x__xxx_x_x_x____x_xxx("Edit.CopyAsTextOutlineWithNotes")]
	public class CopyAsTextOutlineWithNotesCommand : CopyAsTextOutlineCommandBase
	{
		protected override void _xx_xxxx_xxx_x_x__x_x_x(_x_xx_x___x____x___x___ context)
		{
			// Passes true, so each thought's notes are included in the copied text.
			CopyOutline(true);
		}
	}
}
