/*
 * Puts a text built from the current item on the clipboard and posts a notice about it. Both
 * overridden checks return the same static flag ___x_x_x_xxxxxx__xxxx__. Execution casts
 * _____x__xxxx___xx_xxxxx to __x_x__xx_x__xxx_x_x____, passes it with a value derived from
 * _xx__x___xxxx_xx___x to ___x_xxx___xx_x_xx____x_ and copies the result; any exception is
 * reported instead.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("Edit.CopyLocalThoughtURL")]
    public class CopyLocalThoughtUrlCommand : _______xxxx____x_xxx____
	{
		#region Overrides

		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x context)
		{
            return  _______xxxx____x_xxx____
                .___x_x_x_xxxxxx__xxxx__;
		}

		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x context)
		{
            return _______xxxx____x_xxx____
                .___x_x_x_xxxxxx__xxxx__;
		}

		#endregion

		#region Command

		protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x context)
		{
			try
			{
				// The cast is unchecked: a current object of another type throws
				// InvalidCastException, which the catch turns into an error report.
				WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.
					__x_x__xx_x__xxx_x_x____ source
						= (WelreLio
							._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.
								__x_x__xx_x__xxx_x_x____)
							_______xxxx____x_xxx____
								.
								_____x__xxxx___xx_xxxxx;

				Clipboard.SetText(
					_______xxxx____x_xxx____
						._xx__x___xxxx_xx___x
						.___x_xxx___xx_x_xx____x_(
							source,
							____xxxxx_xxx__xx___x_x_
								._x_xx_x_xx_xxxx_x_x__x(
									_______xxxx____x_xxx____
										._xx__x___xxxx_xx___x
								),
							true));

				// The notice is built only after SetText returned, and its text is formatted with
				// the item's Name.
				WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx thought =
					WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx
						.___xxx_xxxx_xx____x___xx(
							WelreLio
								._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x.
								______x____xx_x_x__xx_xx(
									Decode(
										"", ""),
									source.Name),
							_______xxxx____x_xxx____
								._xx__x___xxxx_xx___x.___x_x______x_x__x,
							_______xxxx____x_xxx____
								._xx__x___xxxx_xx___x._x_xxx___xxx_xx_xx_x___
								.__x__xxx__xxx__xxxx___x,
							WelreLio
								._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx
								._xxxx__xxxx__x_xxxxx__xx.Message,
							WelreLio
								._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___xx_xx___x_x__.INFO
					);

				___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_
					._x___xx_xxx___xxxx__xx__(thought);
			}
			catch (Exception exception)
			{
				// Any failure, from the cast, the text building or the clipboard, is shown with
				// the exception's message and nothing is posted.
				___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_
						._x___xxxxxx_x_xx_x_x___x(
							WelreLio
								._xxx_x__xx_x_x_xx_xxxxx_
									._x_xx_xxxx_x_x_xx___x_x
									.______x____xx_x_x__xx_xx(
										Decode(
											"AviRIHS\u0013\u0001/;-N$\u0001\u0005\u0005×âþíøÎÙñÉ°¦¢", ""), 0
										, false), exception.Message);
			}
		}

		/// <summary>
		/// XORs character i with (sum of the first four key characters + 7 * i) % 255; e.g. a key
		/// sum of 300 gives 45 for i = 0.
		/// </summary>
		static string Decode(string text, string key)
		{
			char cs = (char) (key[0] + key[1]
			                         + key[2] +
			                         key[3]);
			char[] cs2 = text.ToCharArray();
			for (int i = 0; i < cs2.Length; i++)
			{
				cs2[i] = (char) (cs2[i] ^ (cs + i * 7) % 255);
			}

			return new string(cs2);
		}
		#endregion
	}
}
