using System;

namespace WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__
{

    /// <summary>
    /// Keyed collection of labels.
    /// </summary>
    public class LabelCollection : KeyedEntityCollection<__x_x__xx_xx___x_xx_x>
    {

        /// <summary>
        /// Called when item added.
        /// </summary>
        /// <param name="reference">The reference.</param>
        /// <param name="element">The element.</param>
        protected override void OnItemAdded(__x_x__xx_xx___x_xx_x reference, __x_x__xx_xx___x_xx_x element)
        {
            element.__x_xxx_x__xxx_xx______x = element.Name;
            element.__x_xx____x____x__x___x_ = element.___xx_xxx_xx___xx__xxx_;
            element.___xx_x___xxxxx____x_x = element.Thickness;
            element._xxx__x___xx__x_____x__x = element.Direction;
            if (reference != null)
            {
                if (String.IsNullOrEmpty(element.__x_xxx_x__xxx_xx______x))
                {
                    element.__x_xxx_x__xxx_xx______x = reference.__x_xxx_x__xxx_xx______x;
                }
                if (!element.__x_xx____x____x__x___x_.HasValue)
                {
                    element.__x_xx____x____x__x___x_ = reference.__x_xx____x____x__x___x_;
                }
                if (element.___xx_x___xxxxx____x_x == -1)
                {
                    element.___xx_x___xxxxx____x_x = reference.___xx_x___xxxxx____x_x;
                }
                if (element._xxx__x___xx__x_____x__x == -1)
                {
                    element._xxx__x___xx__x_____x__x = reference._xxx__x___xx__x_____x__x;
                }
            }
            return;
        }
    }
}
