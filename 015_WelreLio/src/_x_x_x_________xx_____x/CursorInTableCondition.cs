/*
 * Reports whether the cursor position, read through a chain of nested context members, lies inside
 * a table or right next to one. Any null link in that chain gives false.
 */
namespace WelreLio._x_x_x_________xx_____x;

[__xxxxxx_x_xxxxx___x_x_("CursorInTable")]
public class CursorInTableCondition : _x___x_xx__xx_x____x__
{
    public override bool _xx__x_____x_xx___x_xx_ => true;

    public override bool ___x___x__x_x_x_xxx__x_x(__x_xx__xxxx_x___xxxx__ context)
    {
        if (context?._x_xx__xx__x__x_x_xx_?._xxxx___xxx_xxxx_x_x___x?._xxxx__xxx__xxxx_xx___xx?.__x___xx__x______xxx_ == null)
        {
            return false;
        }
        int position = context._x_xx__xx__x__x_x_xx_._xxxx___xxx_xxxx_x_x___x._xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._xx_xx__xxxxxxxxx_x_x__.__x_xxx__x____xxx_x_xxx;
        bool inTable = context._x_xx__xx__x__x_x_xx_._xxxx___xxx_xxxx_x_x___x._xxxx__xxx__xxxx_xx___xx._xx_xxx__xx__x_x_______x._x____x_xx___x____xxxx(position);
        // The neighbours are checked only when the position itself is outside a table. For
        // example, position 10 outside but 11 inside still returns true.
        bool nextInTable = !inTable && context._x_xx__xx__x__x_x_xx_._xxxx___xxx_xxxx_x_x___x._xxxx__xxx__xxxx_xx___xx._xx_xxx__xx__x_x_______x._x____x_xx___x____xxxx(position + 1);
        bool previousInTable = !inTable && context._x_xx__xx__x__x_x_xx_._xxxx___xxx_xxxx_x_x___x._xxxx__xxx__xxxx_xx___xx._xx_xxx__xx__x_x_______x._x____x_xx___x____xxxx(position - 1);
        return inTable || nextInTable || previousInTable;
    }
}
