/*
 * Command "Edit.Undo" with two paths. When _x_x__x_xx___xxxx__x____ is set and the current
 * document has _x____x__xxx____xx___x__, it defers to that document's __x___xx____xxxxxxxxxxxx.
 * Otherwise it works on the list ___x_xx___x___xx___x_x from
 * _x___xx___x__xx__xxx__xx._x_x__x_x___xx__xxxxx_(), and the last entry's _x_xx__x_xx_x__xxx__xx
 * is the name shown to the user. The availability and run methods test the same condition, while
 * the label method tests HasFocus on ____x_xx_x_x__xxxxx_x_x instead. A change to one of these
 * conditions therefore needs the matching change in the others.
 */
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio._x__x_x_x_x___x_xx__x____.__x____x__xx___xxxx_____x;
using WelreLio.__xx_x_xx_xx_x_xxx_x_.__xx_x_x_x__xx___x_xx__x_;
using WelreLio.__xx_x_xx_xx_x_xxx_x_.__xx__x___xx_x__xxx___x___;
using System.Linq;
using WelreLio.__xx_x_x__x__xxx__x___.__x__xx__xxxx___x_____xx;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	[______x_x__xxx___xxx__x_("Edit.Undo")]
	public class UndoAction : _xx_xxxx_xxxxxxxx__xxx_
	{
		public override string ___x___xxxx___xxxx__xx(_xxx_x___x_x_x_x_x____ parameter)
		{
			// This branch keys on ____x_xx_x_x__xxxxx_x_x.HasFocus rather than the document flag,
			// and it passes an empty string as the argument.
			if (_x_x__x_xx___xxxx__x____ && ____x_xx_x_x__xxxxx_x_x.HasFocus)
			{
				return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\\I@YZ,-~", "") + __x_x_x_xx__x_x__xxx_xxx, new[] { "" });
			}
			else
			{
				// The list is not read when ___xxx_x__xx_x_x____x is false, and LastOrDefault
				// gives null on an empty list. In both cases lastName becomes "".
				var last = ___xxx_x__xx_x_x____x ?
					_x___xx___x__xx__xxx__xx._x_x__x_x___xx__xxxxx_().___x_xx___x___xx___x_x.LastOrDefault() :
					null;
				var lastName = last == null ?
					"" :
					last._x_xx__x_xx_x__xxx__xx;

				return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "qÓ\u0090ë3\u0084Å") + __x_x_x_xx__x_x__xxx_xxx, new[] { lastName });
			}
		}

		public override bool _x___xxxx__xxx_x____
		{
			get
			{
				return false;
			}
		}

		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ parameter)
		{
			if (_x_x__x_xx___xxxx__x____ && __x_x___x__x__x_xxx_x_x._x____x__xxx____xx___x__)
			{
				return __x_x___x__x__x_xxx_x_x.__x___xx____xxxxxxxxxxxx.__x_x_____x__xx____x___x;
			}
			else
			{

				// Requires ___xxx_x__xx_x_x____x and at least one entry. The run method's list
				// path relies on this when it reads the last entry without a null check.
				return ___xxx_x__xx_x_x____x
					&& _x___xx___x__xx__xxx__xx._x_x__x_x___xx__xxxxx_().___x_xx___x___xx___x_x.Count > 0;
			}
		}

		protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ parameter)
		{
			if (_x_x__x_xx___xxxx__x____ && __x_x___x__x__x_xxx_x_x._x____x__xxx____xx___x__)
			{
				__x_x___x__x__x_xxx_x_x.__x___xx____xxxxxxxxxxxx.____x__x____xxxxxx_x__x();
			}
			else
			{
				// Assumes a non-empty list, as the availability check requires. With an empty
				// list, last is null and reading its name throws.
				var last = _x___xx___x__xx__xxx__xx._x_x__x_x___xx__xxxxx_().___x_xx___x___xx___x_x.LastOrDefault();
				var item = last._x_xx__x_xx_x__xxx__xx;

				// The name was captured before this call with -1, so the message names the entry
				// that was last before the call.
				_x___xx___x__xx__xxx__xx.___x___x__xx_xx_x_xxx_xx(-1);
				var action = __x___xx___xx_xxx_xx___._x___x_x_____x____x_x__(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
					Decode("", "") + __x_x_x_xx__x_x__xxx_xxx, new[] { item }),
					_x___xx___x__xx__xxx__xx.____xxxx_x_xx_x__x____, 
					_x___xx___x__xx__xxx__xx._xxxxx__x__x_x___xxx_x.__xx__xx__x_x_xxx__x_x_, 
					__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.__xx_x____x__x_x_xx_x_x, _x___x_xxx_x__xx_x_x____.__x_x_x_x_xxx_xxx_xxxx);
				_x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(action);
			}

		}

		/// <summary>
		/// Uses the same transform as the other actions: the first four key characters are summed,
		/// and each character at index i is XORed with (sum + 7 * i) % 255. A key shorter than four
		/// characters throws.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char num = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)num + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
