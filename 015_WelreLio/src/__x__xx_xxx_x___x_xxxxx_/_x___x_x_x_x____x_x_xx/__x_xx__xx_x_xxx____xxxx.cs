/*
 * Command registered as "Notes.PopUpTOC". It is enabled only when the base check passes and the
 * string read at index 0 from the owner object is neither a fixed constant nor empty. Running it
 * builds a new editor over that same owner and calls one method on it.
 */
using Ixlerio._x__xxxxxx__x__x_xxxx__;
using WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_;
using WelreLio._xx_xx_x___xxx_x_xx__;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx
{
	[____xx___xx_xx_xx_x_xxx_("Notes.PopUpTOC")]
    public class __x_xx__xx_x_xxx____xxxx : ___xx_xxxxx___x___x___x_
    {
        public override bool _x____xxx_xx___x__xx___x( __x_xxx____xxx_xx_xx_xx_ ____xxx_x_x__x_x_xx_x )
        {
			if(!base._x____xxx_xx___x__xx___x(____xxx_x_x__x_x_xx_x))
				return false;
			string value=_xx__xxx___x__x____x___x.__xx______x_xxxx___x___.__xx__x_x___xxxxxx____xx(_xx__xxx___x__x____x___x.__x____xxx__xx__xxx__x_._xx__x_x_x__x__xxxxxx_xx,0);
			if(value==Ixlerio._x__xxxxxx__x__x_xxxx__.___x_xxxx___x_____xx__xx.____x_________xxxx___x_x || value.Length==0)
				return false;
			return true;
        }

        public override void __x_x______x_x_______xx( __xx__xx_xxx__xx__ _x__xxxxxxxxxx_x_xxx_ )
        {
			// A fresh editor is built on every run, so nothing carries over from one execution to
			// the next.
			_xx_x_x_x_xxxx__x____x__ editor = new _xx_x_x_x_xxxx__x____x__(_xx__xxx___x__x____x___x);
			editor._xxxxxx_xxxxx_____x_x__x();
        }
	}
}
