/*
 * Command registered as "Notes.InsertLink". It is shown whenever the owner's link field is set. It
 * is enabled when the base check passes, a state flag is clear, the link lookup at the caret is
 * not blocked, and an editor flag is set. Its description depends on whether a position can be
 * resolved from that link field. Running it calls one method on the argument.
 */
using Ixlerio._x__xxxxxx__x__x_xxxx__;
using WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_;
using WelreLio._xx_xx_x___xxx_x_xx__;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
	[____xx___xx_xx_xx_x_xxx_("Notes.InsertLink")]
	public class _xx_xxxx__xx_________xx_ : __xxxx______xxx____xx__x
	{
		public override bool _x_xxxx__xx_x__x_x_x_x( __x_xxx____xxx_xx_xx_xx_ _xxxxx_x_x_xx_____xx_x__ )
		{
			return _xx__xxx___x__x____x___x !=null;
		}
		/// <summary>
		/// The early returns are ordered from cheapest to costliest. The link lookup, which fills
		/// five out values, runs only after the base check and the flag test have passed.
		/// </summary>
		public override bool _x____xxx_xx___x__xx___x( __x_xxx____xxx_xx_xx_xx_ ____xxx_x_x__x_x_xx_x )
		{
			if(!base._x____xxx_xx___x__xx___x(____xxx_x_x__x_x_xx_x))
				return false;
			if(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx._xx_xxx__xx_x_x_x_x___xx)
				return false;
			string linkText;
			string linkTarget;
			Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx linkStart;
			Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx linkEnd;
			bool isBlocked;
			// Of the values filled in here, only the blocked flag is read. The link text, target
			// and span are discarded.
			_xx__xxx___x__x____x___x.____x___xx_xx_x_xxxx__._____x_xxx____x__xxxxx__(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x,out linkText,out linkTarget,out linkStart,out linkEnd,out isBlocked);
			if ( isBlocked )
				return false;
			// Once a link is found not to be blocked, the final answer comes from the same editor
			// flag used by the InsertTable command.
			return _xxxxxx______x_x_xxxxx__._____xx_xxxxxx_xxxxxx_xx;
		}
        public override string _x_x__xxx______x_x_xx__x( __x_xxx____xxx_xx_xx_xx_ ___x__xxxxxxxx_x__xxxx )
        {
            Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx position;
			// With no link object, the position lookup is skipped and the general text below is
			// returned.
			if(_xx__xxx___x__x____x___x!=null)
			{
				// The first text is returned only when a link object exists and its position
				// cannot be resolved.
				if (!_xx__xxx___x__x____x___x.___x__x_xx_xx_xx_x_x_x__(_xx__xxx___x__x____x___x.__x_x_xx_____xx______xx,out position))
					return
						WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeText(("rWR+,:?L'\u001F\u0003\u001Bö¢ÚôÒÍÝÂñ\u00AD¥¹"),("º½Ô×¹²à×")),0,false);
			}
			return WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeText(("³|\u0019|[nXHcÂºqäË±ÞÅå3¤ÑÈ<\u001a1Ó¼×<\u001aÔ²ÓÌ<Ê\u007f°2ì®ÚÅÈÓìõâèëôÇíæÿ\u001fúÞùÔêëìÐ;Ñá:a<\u001a@ñø\u0018,,:RSIxÅ¯©©°PNIû9û=¸»ãßÞàÞÙ£½T½ÊÉÇÏÐ¸ãÝ®Á\u0013ð%\u0019*ä©óÏ§ñ¦_^×ÀÈÈ±µÿ¹Þýô÷"),("ÁáÔ×")),0,false);
		}
        public override string _x_xx______x____xx_x___
        {
            get
            {
				return base._x_xx______x____xx_x___+DecodeText(("cAART*,"),(""));
            }
        }
        /// <summary>
        /// This property is fixed to true for this command.
        /// </summary>
        public override bool _x_xx_xx_x_x_xx___x___
        {
            get { return true; }
        }
        public override void __x_x______x_x_______xx( __xx__xx_xxx__xx__ _x__xxxxxxxxxx_x_xxx_ )
        {
			_x__xxxxxxxxxx_x_xxx_.__x_x___x___xxx___x__xx_();
        }

		/// <summary>
		/// Copy of the XOR helper: each character is XORed with (seed + 7*i) % 255, where the seed
		/// is the sum of the key's first four characters.
		/// </summary>
		private static string DecodeText(string encoded, string key)
		{
			char seed=(char)(key[0]+key[1]+key[2]+key[3]);
			char[] chars=encoded.ToCharArray();
			for (int index=0;index<chars.Length;index++)
			{
				chars[index]=(char)(chars[index]^(seed+index*7)%255);
			}
			return new string(chars);
		}
    }
}
