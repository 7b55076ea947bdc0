/*
 * Command registered as "Notes.LinkMentionedThought". It works with the mention found at the
 * caret's start position. It is shown when that mention's Guid resolves to a thought that passes a
 * check, or when the owner has a link object. It is enabled only when the base check passes and
 * the position and state read at the caret allow it. Its description names the mentioned thought,
 * or gives fixed text for an InternetLink. Any other link kind throws. Running it hands the work
 * to one call on the argument. Fixed strings are kept encoded and decoded at runtime by a private
 * helper.
 */
using __x_x_x_x___x_xxx_xx___x___._x__x__x__xx__xxxx_xx_;
using Ixlerio._x__xxxxxx__x__x_xxxx__;
using System;
using Ixlerio._x_xx_xxxxx_x_x_x____xxx;
using WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
using WelreLio._x____xx_x__x_____x__;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
	[____xx___xx_xx_xx_x_xxx_("Notes.LinkMentionedThought")]
	public class __x_xxx_xxx_xx__xxx_xxxx : _x___x__x___x_x__xxx__xx
	{
		public override bool _x_xxxx__xx_x__x_x_x_x( __x_xxx____xxx_xx_xx_xx_ _xxxxx_x_x_xx_____xx_x__ )
		{
			// The mention is looked up at the selection's start position, so a mention elsewhere
			// in a wider selection is ignored.
			__x_xx_xx_xx_xx_x_xx_ mention =_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx._x___xxxxx__x__x__x___x_(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x );
			// Each operand of the || is tested in turn. An unresolved mention still leaves the
			// command visible if the owner's link object is set.
			return mention != null && ((__xx__x__xx____x__xx_x)_xxxxxx______x_x_xxxxx__._x__x_x_xx_x__xx_x_xxxxx).__x_xxx_x_xxx___x_x_xx_((System.Guid)mention._x_x_x_____x___x__x__xx ).___x__x____x__x_xxx_x___( ) || _xx__xxx___x__x____x___x.___xxxxx__xxxx_x_x_xxx_!=null;
		}
        public override string _x_xx______x____xx_x___
        {
            get
            {
				// The shown label is the base label with a decoded suffix appended.
				return base._x_xx______x____xx_x___+DecodeText(("DT´,7r$³³³D̲±÷1CÜÎøóòÖ;_@fÇ2Ç ÛãÄßÕ>ÁãçÈúýÅú·¯®ÀT¼Ë%ÕëËâøïé@¤w÷±8µ5@§ç±ã¿Å6ìì9x$²Ù÷÷þ¡# þ©©²Ä3ñÒÐøìüíÑÌÈëÐè`&qtÅ¹·õä¸Ä¾üÁÈëÜÇ·­±Úï½ÃÚ±1§Ç.´´­¿ð¬|"),("çÔæ;æx\u0002\u0011]:H"));
            }
        }
		public override bool _x____xxx_xx___x__xx___x( __x_xxx____xxx_xx_xx_xx_ ____xxx_x_x__x_x_xx_x )
        {
			if(!base._x____xxx_xx___x__xx___x(____xxx_x_x__x_x_xx_x))
				return false;
			_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx._x___xxxxx__x__x__x___x_(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x);
			Ixlerio._x__xxxxxx__x__x_xxxx__.____x_x_x_x____x___xx_xx position;
			Ixlerio._x__xxxxxx__x__x_xxxx__._xxxx___xxxx_x__xxx__xx_ state;
			// Both values come back through out parameters. The state flag is checked first and
			// vetoes the command whatever the position says.
			_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__xxx_xx_x__x__xxxxx_xxx.__x___x_xxxx__x_x_xx_x_(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____,out position,out state);
			if(state._x__xxxx___xx_xxx______x)
				return false;
			return !position.__x_xx_x____xxxx_____x_;
        }

        public override string _x_x__xxx______x_x_xx__x( __x_xxx____xxx_xx_xx_xx_ ___x__xxxxxxxx_x__xxxx )
        {
			__x_xx_xx_xx_xx_x_xx_ mention =_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx._x___xxxxx__x__x__x___x_(_xxxxxx______x_x_xxxxx__._____xx______xxxx_x__xxx.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x );
			if(mention!=null)
			{
				string thoughtName=("");
				// The stored value is unboxed straight to Guid, so a value of any other type
				// throws InvalidCastException here.
				System.Guid thoughtId=(System.Guid)mention._x_x_x_____x___x__x__xx;
				_xx__x_xxxx_x_xx_x_xxxxx mentioned=((__xx__x__xx____x__xx_x)_xxxxxx______x_x_xxxxx__._x__x_x_xx_x__xx_x_xxxxx).__x_xxx_x_xxx___x_x_xx_(thoughtId);
				// If the thought fails this check, the name stays empty and the text is still
				// formatted, just with an empty argument.
				if ( mentioned.___x__x____x__x_xxx_x___( ) )
					thoughtName=mentioned.Thought.Name;
				// The resource key is a decoded prefix plus a field of the class, and the thought
				// name is the single format argument.
				return WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeText(("7`1\\Î¼¥_§lùsÓh²ùw× ñ%^¹iÔ®£t^¹>ð¨AY÷>æ§L¡ä[Z1½ÁÂsË½|¡ç&¸/×³kív9½l47ª§ ¥"),("äÈä×òÕ")) + _x_xxx_xx__x___xx_xx__xx,new[] {thoughtName});
			}
			// With no mention, only the InternetLink kind has text. Any other kind reaches the
			// throw below, with the kind appended to the message.
			if(_xx__xxx___x__x____x___x.___xxxxx__xxxx_x_x_xxx_._xxx_____xx_____x____xx_==WelreLio._x____xx_x__x_____x__._x_xx_x_xxxxx_x_x__x_x_.__x_xx__x__x___x__x__x_x.InternetLink)
				return WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeText(("§\u0084\u009F\u0094`fk8SK_WJn\u000B';77\u0002\u0018\u000B2ããàòÍÇ"),("é\u0083¨ÎD\u0083«")),0,false);
			else
                throw new Exception(DecodeText(("e4íjp±hë´yãÐjßWÐP+`Q3U×ôë¯¿FÆãô©*8å¨ÁÍìÔÇÙéøÂbÿ±wÐÐÄãYÄùçõËïãð"),("CÃµ\u0082ãm^ú")) + $"{_xx__xxx___x__x____x___x.___xxxxx__xxxx_x_x_xxx_._xxx_____xx_____x____xx_}");
        }

		/// <summary>
		/// Reverses a per-character XOR. The seed is the sum of the key's first four characters.
		/// Because % binds tighter than ^, character i is XORed with (seed + 7*i) % 255. For
		/// example, with a seed of 300, index 10 uses (300+70)%255 = 115. Running the same key
		/// twice restores the input.
		/// </summary>
		private static string DecodeText(string encoded, string key)
		{
			// Adding chars yields an int, and casting back to char keeps only the low 16 bits of
			// the sum.
			char seed=(char)(key[0]+key[1]+key[2]+key[3]);
			char[] chars=encoded.ToCharArray();
			for (int index=0;index<chars.Length;index++)
			{
				chars[index]=(char)(chars[index]^(seed+index*7)%255);
			}
			return new string(chars);
		}
        public override bool __________x_x__x__xx____
        {
            get { return false; }
        }
        public override void __x_x______x_x_______xx( __xx__xx_xxx__xx__ _x__xxxxxxxxxx_x_xxx_ )
        {
			_x__xxxxxxxxxx_x_xxx_._x__xxxx_xxxxxxx____xx_();
        }
	}
}
