/*
 * Command registered as "Notes.ActivateMentionedThought". It looks up the owner's current mention
 * by its Guid. The command is shown when that mention exists and its thought passes a check, and
 * its description includes the thought's name. Running it passes a callback that takes a thought
 * Guid and activates that thought through the owner's model.
 */
using System;
using WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
using WelreLio._x____xx_x__x_____x__;
using Xwt;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
	[____xx___xx_xx_xx_x_xxx_("Notes.ActivateMentionedThought")]
	public class _xx_xxxxx_x_xxxxxxx___x : ___xx_xxxxx___x___x___x_
	{
		public override bool _x_xxxx__xx_x__x_x_x_x( __x_xxx____xxx_xx_xx_xx_ _xxxxx_x_x_xx_____xx_x__ )
		{
			// A null mention short-circuits to false before the unboxing cast could throw.
			if ( _xx__xxx___x__x____x___x._xxxxxxxx_xx_x______xxx != null )
				return ((__xx__x__xx____x__xx_x)_xxxxxx______x_x_xxxxx__._x__x_x_xx_x__xx_x_xxxxx).__x_xxx_x_xxx___x_x_xx_( (System.Guid)_xx__xxx___x__x____x___x._xxxxxxxx_xx_x______xxx._x_x_x_____x___x__x__xx ).___x__x____x__x_xxx_x___( );
			return false;
		}
        /// <summary>
        /// This property is fixed to false for this command.
        /// </summary>
        public override bool ____xxx__xxxxxx___x_xx_x
        {
            get { return false; }
        }
        public override string _x_x__xxx______x_x_xx__x( __x_xxx____xxx_xx_xx_xx_ ___x__xxxxxxxx_x__xxxx )
        {
			string thoughtName=("");
			// The mention is not null-checked here. The description relies on the same mention
			// that made the command visible.
			_xx__x_xxxx_x_xx_x_xxxxx mentioned=((__xx__x__xx____x__xx_x)_xxxxxx______x_x_xxxxx__._x__x_x_xx_x__xx_x_xxxxx).__x_xxx_x_xxx___x_x_xx_( (System.Guid)_xx__xxx___x__x____x___x._xxxxxxxx_xx_x______xxx._x_x_x_____x___x__x__xx );
            if ( mentioned.___x__x____x__x_xxx_x___( ) )
				thoughtName=mentioned.Thought.Name;
			// If the thought fails the check, the name is empty but the format call still runs.
			return WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeText(("íÚÑ®«¿¼ñ"),("ôàôùû6")) + _x_xxx_xx__x___xx_xx__xx,new[] {thoughtName});
        }
		public override void __x_x______x_x_______xx( __xx__xx_xxx__xx__ _x__xxxxxxxxxx_x_xxx_ )
        {
			// The argument supplies the Guid when it invokes the callback. The call passes true
			// and a typed null as its other two arguments.
			_x__xxxxxxxxxx_x_xxx_.____x_x__xx_xxx_xx___x_x( new Action<Guid>( thoughtId => ((__xx__x__xx____x__xx_x)_xxxxxx______x_x_xxxxx__._x__x_x_xx_x__xx_x_xxxxx).__xxx__x_______x_x___xx_( thoughtId,true,(WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x)null) ) );
        }

		/// <summary>
		/// Same XOR helper as in the other commands: character i is XORed with (seed + 7*i) % 255,
		/// where the seed is the sum of the key's first four characters.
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
