namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    [_x_x_xxxx_x__xxxx_xx("CursorInTable")]
    public class CursorInTableCondition : ___x_x_x_xx__________
    {

        public override bool _x__x_x__x__x_x_xx_xxxx_
        {
            get
            {
                return true;
            }
        }

        public override bool _x____________x_xxx_____(_xxxx__x__x___xx_xxx____ context)
        {
            if (context?._xxx___xx_xx_x_x_x_x___?.__x_xx____xxxx_________?._xx_x_x_xx____xxx_x____?._x_x__xxxxx_x__xxxx_xx_ == null)
            {
                return false;
            }


            int cursorIdx = context._xxx___xx_xx_x_x_x_x___.__x_xx____xxxx_________._xx_x_x_xx____xxx_x____._x_x__xxxxx_x__xxxx_xx_.___xxxx__x__x__x__xx_xx._x_x__xxx___xx____xxx_x;

            bool isCursor = context._xxx___xx_xx_x_x_x_x___.__x_xx____xxxx_________._xx_x_x_xx____xxx_x____.___xxx___x_x_xxxx___xxx_._xx_x__x_xxx_x____x__x__(cursorIdx);
            bool afterIsCursor = !isCursor && context._xxx___xx_xx_x_x_x_x___.__x_xx____xxxx_________._xx_x_x_xx____xxx_x____.___xxx___x_x_xxxx___xxx_._xx_x__x_xxx_x____x__x__(cursorIdx + 1);
            bool beforeIsCursor = !isCursor && context._xxx___xx_xx_x_x_x_x___.__x_xx____xxxx_________._xx_x_x_xx____xxx_x____.___xxx___x_x_xxxx___xxx_._xx_x__x_xxx_x____x__x__(cursorIdx - 1);
            return isCursor || beforeIsCursor || afterIsCursor;
        }
    }

    [_x_x_xxxx_x__xxxx_xx("ThoughtFocused")]
    public class ThoughtFocusedCondition : ___x_x_x_xx__________
    {

        public override bool _x__x_x__x__x_x_xx_xxxx_
        {
            get
            {
                return true;
            }
        }

        public override bool _x____________x_xxx_____(_xxxx__x__x___xx_xxx____ context)
        {
            return context is not null
                    && context._xxx___xx_xx_x_x_x_x___ is not null
                    && ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)context._xxx___xx_xx_x_x_x_x___._______xxxxx_x_xxxx_)._xxxxxx_x__x_x__xxxxx___._xx_x_xx_x__x__xxx_xx__x is not null;
        }
    }


}
