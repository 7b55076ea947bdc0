/*
 * Configures a column-alignment action. The text properties get a Decode suffix, and the
 * availability checks defer to ___x__xx__x___x____xx__x while it is non-null. The run step renders
 * either the current target or that member's _xx__xx_________x__x_ with
 * Ixlerio.___x__xxxxxxxx__x_x____._x_x_x_x_x_xxxx.
 */
using Ixlerio;
using Ixlerio.__xxx__x_x___xxx___x__x_.__xxx;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_
{
	/// <summary>
	/// Justify column left action
	/// </summary>
	[______x_x__xxx___xxx__x_("NotesTable.JustifyColumnLeft")]
	public class __xx__x_xx__x_xxx___xxx : __x_x____xxxx____xx__x_
	{
		#region __xxxx__xxxxxx_xxx_xx Members

		public override string __xxxx__xxxxxx_xxx_xx
		{
			get
			{
				// The key comes from GetSecureString on a one-character array. Decode indexes four
				// characters of whatever that call returns.
				if (___x__xx__x___x____xx__x != null)
					return base.__xxxx__xxxxxx_xxx_xx + Decode( "kYYZ,\"4", new[] { '\0' }.GetSecureString());

				return base.__xxxx__xxxxxx_xxx_xx;
			}
		}

		#endregion

		#region _xx_____xx__xxx_xxxx_x Members

		public override string _xx_____xx__xxx_xxxx_x
		{
			get
			{
				return base._xx_____xx__xxx_xxxx_x + Decode( "@`~swKK", new[] { '\0' }.GetSecureString());
			}
		}

		#endregion

		#region __x_x_xxx___x_x____x__xx Members

		public override bool __x_x_xxx___x_x____x__xx(_xxx_x___x_x_x_x_x____ _x_xxx_xx__x__xx_x__xx_x)
		{
			// When ___x__xx__x___x____xx__x is set, its _xxxxx_x_xx_x_xx___x____ value becomes the
			// answer and the argument is ignored.
			if (___x__xx__x___x____xx__x != null)
				return ___x__xx__x___x____xx__x._xxxxx_x_xx_x_xx___x____;

			return base.__x_x_xxx___x_x____x__xx(_x_xxx_xx__x__xx_x__xx_x);
		}

		#endregion

		#region _x_x_xxxx__xxxxx_____x Members

		public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ __xx_xx_xxxx_xx__xx__xxx)
		{
			// A set ___x__xx__x___x____xx__x makes this true outright. Only when it is null do the
			// base check and _x__x__xxxx_x_x__xxxx___ decide together.
			return ___x__xx__x___x____xx__x != null ? true : base._x_x_xxxx__xxxxx_____x(__xx_xx_xxxx_xx__xx__xxx) && _x__x__xxxx_x_x__xxxx___;
		}

		#endregion

		#region ___x__xx__x___x____xx__x Members

		public override void ___xx__xxxxx__x_x____x__(__xxxx_x_x__x___xxxxxxxx _x______xx_x_x____x__x_, bool __x____xxx__xx_x__x__x)
		{
			Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx
				target = 
				_x______xx_x_x____x__x_._x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx;

			// Both nested conditions must pass before the member's _xx__xx_________x__x_ replaces
			// the default target.
			if (__x____xxx__xx_x__x__x)
			if (___x__xx__x___x____xx__x != null)
				target = ___x__xx__x___x____xx__x._xx__xx_________x__x_;


			//Render
			_x______xx_x_x____x__x_._x_xxxxxxxx_xxx_xx_.
				___x____xx_____x_xxxxxx_( target, Ixlerio.___x__xxxxxxxx__x_x____._x_x_x_x_x_xxxx);

		}

		/// <summary>
		/// Each mask depends only on the key and the index, so decoding twice with the same key
		/// restores the input.
		/// </summary>
		private static string Decode( string text , string key) 
			{char seed = (char)(key[0] + key[1] + key[2] + key[3]);char[] chars = text.ToCharArray();for (int index = 0; index < chars.Length; index++){chars[index] = (char)(chars[index] ^ ( seed + index * 7) % 255);}return new string(chars);}


		#endregion
	}
}
