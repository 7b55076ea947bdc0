/*
 * Resolves each link type's effective display values. The item's own name and values are first
 * copied into the effective fields, then any gaps are filled from the parent's already-resolved
 * effective fields.
 */
namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx
{
    public class LinkTypeStore : HierarchyStore<__x_xxxx__x_xx_x_xx___x>
    {
        protected override void ApplyInheritance(__x_xxxx__x_xx_x_xx___x parent, __x_xxxx__x_xx_x_xx___x item)
        {
            // Resetting from the item's own values on every call keeps a repeated resolve from
            // holding on to values inherited earlier.
            item._xxxxx___xx_x_x__x_x__x = item.Name;
            item.____xx__xx_xx___xx_xx_x = item._x_xx_x___x_xxxx_xx_xxx_;
            item.___x__x_xxx__xxxxx_x_xx_ = item.Thickness;
            item._x_xxx__x_xx__xx__xx__ = item.Direction;

            if (parent != null)
            {
                if (string.IsNullOrEmpty(item._xxxxx___xx_x_x__x_x__x))
                    item._xxxxx___xx_x_x__x_x__x = parent._xxxxx___xx_x_x__x_x__x;
                if (item.____xx__xx_xx___xx_xx_x == null)
                    item.____xx__xx_xx___xx_xx_x = parent.____xx__xx_xx___xx_xx_x;
                // A value of -1 marks an unset thickness or direction. With a grandparent at 3 and
                // both parent and child at -1, the parent takes 3 and the child then takes 3 from
                // the parent.
                if (item.___x__x_xxx__xxxxx_x_xx_ == -1) item.___x__x_xxx__xxxxx_x_xx_ =
                        parent.___x__x_xxx__xxxxx_x_xx_;
                if (item._x_xxx__x_xx__xx__xx__ == -1) item._x_xxx__x_xx__xx__xx__ = parent._x_xxx__x_xx__xx__xx__;
            }
        }
    }
}
