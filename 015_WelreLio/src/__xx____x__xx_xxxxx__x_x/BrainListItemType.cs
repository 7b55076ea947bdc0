/*
 * Defines two item conditions, each registered under a string name by an attribute and derived
 * from a shared base. Both override a base property to return true; the first checks a count-based
 * lookup on a nested object, and the second tests whether a nested member of the item is set.
 */
using WelreLio._xxxxx_xx____x__xx_x_x_;
using Ixlerio;
using WelreLio;
using WelreLio.__x_xx___x_xx___x_xxx__xxxxxx___xx_.__xx_x_x_x_x_x_xxxx;
using WelreLio._xx__x_x_x_x__x___x__xxx;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    // Cursor is in a table
    [_x_x_x__x___xx__x__x__xx("CursorInTable")]
    public class __xx__xx___x___x__xxxx : _xxx___x_x___x___x_x__x_
    {
        public override bool _xxx_____xxx_xx_xxxxxxxx
        {
            get { return true; }
        }

        public override bool __x_x_xxxx_xx____x_xx_x_(_x_x_xxxx__xx_______xx item)
        {
            // Any null link in this chain, the item included, makes the condition false before the
            // count is read.
            if (item?._x_xx___x___xxx__x_x___x?._xx_x_x__x_x__x_x__x_x?._xxxx_xx__x_x___xx_x__x?._x___x_____x_____xxx_xx_ == null)
            {
                return false;
            }
            int numberChildren = item._x_xx___x___xxx__x_x___x._xx_x_x__x_x__x_x__x_x._xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._____xxx_xx_xxx_x_xx__x.__xx____xx______x__x____;
            // The lookup is tried at the count, then one above and one below; for a count of 3 the
            // arguments are 3, 4 and 2, and the neighbour checks run only when the first fails.
            bool inTable = item._x_xx___x___xxx__x_x___x._xx_x_x__x_x__x_x__x_x._xxxx_xx__x_x___xx_x__x._______x_____x_xx_xxx_x_._x__xxxxx_x__xx_xxx(numberChildren);
            bool hasPreviousSibling   = !inTable && item._x_xx___x___xxx__x_x___x._xx_x_x__x_x__x_x__x_x._xxxx_xx__x_x___xx_x__x._______x_____x_xx_xxx_x_._x__xxxxx_x__xx_xxx(numberChildren + 1);
            bool hasNextSibling       = !inTable && item._x_xx___x___xxx__x_x___x._xx_x_x__x_x__x_x__x_x._xxxx_xx__x_x___xx_x__x._______x_____x_xx_xxx_x_._x__xxxxx_x__xx_xxx(numberChildren - 1);
            return inTable || hasPreviousSibling || hasNextSibling;             // Not required to have all three
        }
    }

    // Thought is focused
    [_x_x_x__x___xx__x__x__xx("ThoughtFocused")]
    public class _xxxxx_____xx_____xxx___ : _xxx___x_x___x___x_x__x_
    {
        public override bool _xxx_____xxx_xx_xxxxxxxx
        {
            get { return true; }
        }

        public override bool __x_x_xxxx_xx____x_xx_x_(_x_x_xxxx__xx_______xx item)
        {
            return item != null &&
                   item._x_xx___x___xxx__x_x___x != null &&
                   ((_xxxx__xx_xx___x__x_xxx) item._x_xx___x___xxx__x_x___x.__xxx_xxx_x_xxx_x_x_x_)._xx__x_xx__x_xx_xxx__xxx._xx_xx_____xx__xxx_xxx__ != null;
        }
    }
}
