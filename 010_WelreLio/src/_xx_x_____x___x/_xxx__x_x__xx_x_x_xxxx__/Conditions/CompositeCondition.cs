using System;

namespace WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.Conditions
{
	public class CompositeCondition : IEvaluatable
	{
		public readonly IEvaluatable Left;
		public readonly IEvaluatable Right;
		public readonly _xx__xx__xxx_xxxx_x__xx Operator;

		public CompositeCondition(FieldCondition condition)
		{
			Left = condition;
			Right = null;
			Operator = _xx__xx__xxx_xxxx_x__xx._x___xx_____x_xxx_xxx;
		}

		public CompositeCondition(IEvaluatable left, IEvaluatable right,
			_xx__xx__xxx_xxxx_x__xx @operator)
		{
			Left = left;
			Right = right;
			Operator = @operator;
		}

		public bool _xx_xx_xxx_x_x_xxxx_x_xx(_xx_xx_x_xxx_xxxxxxxxxx context, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.IAttachmentSource source)
		{
			if (Operator == _xx__xx__xxx_xxxx_x__xx._x___xx_____x_xxx_xxx && Right == null)
			{
				return Left._xx_xx_xxx_x_x_xxxx_x_xx(context, source);
			}

			if (Operator == _xx__xx__xxx_xxxx_x__xx._xx__x_xx___xx_xxx___)
			{
				return Left._xx_xx_xxx_x_x_xxxx_x_xx(context, source) &&
				       Right._xx_xx_xxx_x_x_xxxx_x_xx(context, source);
			}

			if (Operator == _xx__xx__xxx_xxxx_x__xx.______x_xxx_x_x__xxx_xx)
			{
				return Left._xx_xx_xxx_x_x_xxxx_x_xx(context, source) ||
				       Right._xx_xx_xxx_x_x_xxxx_x_xx(context, source);
			}

			throw new Exception(Decode("3ïþîúôÀ\u008BÑÖ®£§¡µ\u008C\u0084", "Ã:$X¬|pÐ ø¨"));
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
