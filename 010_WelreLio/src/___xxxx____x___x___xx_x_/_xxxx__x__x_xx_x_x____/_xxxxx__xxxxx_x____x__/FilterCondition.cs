/*
 * Tests one filter rule against a brain item: the evaluate method first pulls a text from the
 * source according to Field, then compares it with Value according to Operator. Missing text
 * becomes an empty string, so every operator sees a non-null text. An unrecognized Field or
 * Operator throws a plain Exception whose message ends with that value. Field, Operator and Value
 * are fixed at construction.
 */
using System;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____;
using System.Text.RegularExpressions;

namespace WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._xxxxx__xxxxx_x____x__
{
	public class FilterCondition : IEvaluatable
	{
		public readonly _____xxx_x_xx_xxx_xx_x__ Field;

		public readonly _xxxx__xx__x__x______x_x Operator;

		public readonly string Value;

		public FilterCondition(_____xxx_x_xx_xxx_xx_x__ field, _xxxx__xx__x__x______x_x op, string value)
		{
			Field = field;
			Operator = op;
			Value = value;
		}

		public bool __xxxxxx___x_xx___x_x_x_(_____xxx__x_x____x___x_ brain, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IAttachmentSource source)
		{
			string text;
			switch (Field)
			{
				case _____xxx_x_xx_xxx_xx_x__.____x__x_xxxx__xx_____:
					string format;
					DateTime modificationDate;
					// Reads the source's notes, asking for the Thought kind when the source is a
					// __x___x_x_xxx_x_xx_x and the Link kind otherwise; the format and
					// modification date outputs are discarded.
					text = brain.ReadNotes(source.Id, (source is WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x) ? WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Thought : WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Link, out format, out modificationDate, false);
					break;
				case _____xxx_x_xx_xxx_xx_x__.__xx_____xxx__x_x____x:
					text = source.Name;
					break;
				case _____xxx_x_xx_xxx_xx_x__._x_xxx__x__x__x__xx_:
					// Sources of any other type give a null label, which later becomes empty text.
					WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thought = source as WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x;
					text = thought?.Label;
					break;
				case _____xxx_x_xx_xxx_xx_x__._xxx_xx__xx__x_xx_xx___x:
					// Gives "True" only for a __x___x_x_xxx_x_xx_x with ForgottenDateTime set and
					// "False" otherwise, so with the ordinal Equals cases Value "True" matches but
					// "true" does not.
					DateTime? forgottenDateTime = (source as WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x)?.ForgottenDateTime;
					text = forgottenDateTime.HasValue.ToString();
					break;
				default:
					throw new Exception(DecodeString("\u007F_P^()8>\u0006I\u0016\u001E\u001Béè³îØØÊ\u0096", "") + $"{Field}");
			}
			if (text == null)
			{
				text = "";
			}
			switch (Operator)
			{
				case _xxxx__xx__x__x______x_x._x___x_xx__xxx_xxx____xx:
					return text.Contains(Value);
				case _xxxx__xx__x__x______x_x._x_x___xxx__xxx__x_x_xx_:
					return !text.Contains(Value);
				case _xxxx__xx__x__x______x_x._x____x_xxxxx__x_xx__x_:
					// These options make matching case-insensitive, with ^ and $ matching at line
					// breaks. The pattern is compiled on every call, and an invalid Value throws
					// here.
					Regex regex = new Regex(Value, RegexOptions.IgnoreCase | RegexOptions.Multiline);
					return regex.IsMatch(text);
				case _xxxx__xx__x__x______x_x._x____x____xx_x__x_x_:
					Regex regex2 = new Regex(Value, RegexOptions.IgnoreCase | RegexOptions.Multiline);
					return !regex2.IsMatch(text);
				case _xxxx__xx__x__x______x_x._x_xx__x_x_x__xx__xx__x:
					// string.Equals is ordinal and case-sensitive here, unlike the regex cases.
					return text.Equals(Value);
				case _xxxx__xx__x__x______x_x._xx_xxx_x_xxx_x__x___x__:
					return !text.Equals(Value);
				case _xxxx__xx__x__x______x_x._xxxx___x__x_x___xx_x__:
					// string.Compare is culture-sensitive: text "b" against Value "a" gives a
					// positive result, so this case returns true.
					return string.Compare(text, Value) > 0;
				case _xxxx__xx__x__x______x_x.____x__xxxx___xxx__xxx:
					return string.Compare(text, Value) < 0;
				case _xxxx__xx__x__x______x_x._x_x_xx_x_xx_xx___x_x___:
					return string.Compare(text, Value) >= 0;
				case _xxxx__xx__x__x______x_x.___x_xxxxx___xxxxx__xxx_:
					return string.Compare(text, Value) <= 0;
				default:
					throw new Exception(DecodeString("ûÛÔ¢¤µ´º\u0082Í\u0092\u0092ffu8pVHFZ6&\"w", "Ñ¯ø4ÚçR,Å\u0093E6Ç") + $"{Operator}");
			}
		}

		private static string DecodeString(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
