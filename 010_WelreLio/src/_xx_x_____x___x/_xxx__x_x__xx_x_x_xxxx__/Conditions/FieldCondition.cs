using System;
using System.Text.RegularExpressions;

namespace WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.Conditions
{
	public class FieldCondition : IEvaluatable
	{
		public readonly _x_____________xx___x_x Field;
	public readonly _____x_xx__x__xxxxx__x Operator;
		public readonly String Value;

		public FieldCondition(_x_____________xx___x_x field, _____x_xx__x__xxxxx__x @operator,
			String value)
		{
			Field = field;
			Operator = @operator;
			Value = value;
		}

		public bool _xx_xx_xxx_x_x_xxxx_x_xx(_xx_xx_x_xxx_xxxxxxxxxx context, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.IAttachmentSource source)
	{
		String fieldValue;

		switch (Field)
		{
			case _x_____________xx___x_x.__xx____xxxxxxx_x_xx_:
				var updateTime = context._x_x___xxxxxx__xxxx_xx__(source.Id,
					source is WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ ? WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Thoughts : WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Nodes,
					out String updateType, out DateTime timeOfLastUpdate, false);
				fieldValue = updateTime;
				break;

			case _x_____________xx___x_x._x___x_xx_x___x_x______:
				fieldValue = source.Name;
				break;

			case _x_____________xx___x_x.____xxx____xx_xxxxxx_x_x:
				fieldValue = (source as WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)?.Label;
				break;

			case _x_____________xx___x_x.__xxxx_xxxx__x_xxx_xxx:
				fieldValue = ((source as WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__)?.ForgottenDateTime != null).ToString();
				break;

			default:
				throw new Exception(Decode("", "ïí[0¿Ï(\u008FÅR") + $"{Field}");
		}

	if (fieldValue == null)
		{
			fieldValue = "";
		}

		switch (Operator)
		{
			case _____x_xx__x__xxxxx__x._xx___xx___x_x_x__xxxx:
				return fieldValue.Contains(Value);
			case _____x_xx__x__xxxxx__x._x_x__x___x_xxx_x_xxx___:
				return !fieldValue.Contains(Value);
			case _____x_xx__x__xxxxx__x.__x_x_x_x_x__xx_x__xxxxx:
				Regex regex = new Regex(Value, RegexOptions.IgnoreCase | RegexOptions.Multiline);
				return regex.IsMatch(fieldValue);
			case _____x_xx__x__xxxxx__x.__xx_xxxx__x__x__xxxxxxx:
				var regex2 = new Regex(Value, RegexOptions.IgnoreCase | RegexOptions.Multiline);
				return !regex2.IsMatch(fieldValue);
			case _____x_xx__x__xxxxx__x._x_x_x__xx_x_xx_xxx__xx_:
				return fieldValue.Equals(Value);
			case _____x_xx__x__xxxxx__x.__xx_x_xxx_x__xx__xx__xx:
				return !fieldValue.Equals(Value);
			case _____x_xx__x__xxxxx__x.____xxxx_x___x____x_xx_:
				return fieldValue.CompareTo(Value) > 0;
			case _____x_xx__x__xxxxx__x.__x_x__x_xx__x_x___xx_x_:
				return fieldValue.CompareTo(Value) < 0;
			case _____x_xx__x__xxxxx__x._xx__xx__xx_x___x_x_xxx_:
				return fieldValue.CompareTo(Value) >= 0;
			case _____x_xx__x__xxxxx__x._xxx__x__xx__xx______:
				return fieldValue.CompareTo(Value) <= 0;
			default:
				throw new Exception(Decode("pB[[/,#39D\r\u001B\u001Cìã®úìÆØÐÌÐ´í", "b:\u0015sßðqB\"4") + $"{Operator}");
		}
	}

		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
