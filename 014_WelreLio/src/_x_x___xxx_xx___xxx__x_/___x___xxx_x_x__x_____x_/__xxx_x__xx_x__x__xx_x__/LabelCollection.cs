/*
 * Works out a label's effective name, colour, thickness and direction. It takes the label's own
 * values, then fills any unset one from the reference label's effective values. Load hands items
 * over breadth-first, so a reference has already been resolved before it is used.
 */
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
            element.EffectiveName = element.Name;
            element.EffectiveColor = element.LinkColor;
            element.EffectiveThickness = element.Thickness;
            element.EffectiveDirection = element.Direction;
            // Reference is null when Add gets an element whose TypeId is missing or Guid.Empty.
            if (reference != null)
            {
                if (String.IsNullOrEmpty(element.EffectiveName))
                {
                    element.EffectiveName = reference.EffectiveName;
                }
                if (!element.EffectiveColor.HasValue)
                {
                    element.EffectiveColor = reference.EffectiveColor;
                }
                // -1 marks an unset value: own -1 with reference 3 yields 3.
                if (element.EffectiveThickness == -1)
                {
                    element.EffectiveThickness = reference.EffectiveThickness;
                }
                if (element.EffectiveDirection == -1)
                {
                    element.EffectiveDirection = reference.EffectiveDirection;
                }
            }
            return;
        }
    }
}
