/*
 * Works out the effective name, colour, thickness and direction of each link type while
 * TypeHierarchyCache walks the type tree. The base Load visits nodes breadth-first and calls
 * ApplyInheritance for each child with its parent, so an ancestor's effective values are already
 * resolved when a descendant reads them.
 */
namespace WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_
{
    public class LinkTypeCache : TypeHierarchyCache<WelreLio.Core.Model.Link>
    {
        #region Methods

        /// <summary>
        /// Copies the link type's own settings and fills the unset ones from its ancestor
        /// </summary>
        /// <param name="ancestor">The transient ancestor</param>
        /// <param name="descendant">The transient descendant</param>
        protected override void ApplyInheritance(WelreLio.Core.Model.Link ancestor, WelreLio.Core.Model.Link descendant)
        {
            // The type's own values are copied first, so a type with no ancestor still ends up
            // with effective values.
            descendant.EffectiveName = descendant.Name;
            descendant.EffectiveColor = descendant.LinkColor;
            descendant.EffectiveThickness = descendant.Thickness;
            descendant.EffectiveDirection = descendant.Direction;

            // The ancestor is null when the base cache handles an entity with no type id, an empty
            // one, or a root node without a value.
            if (ancestor != null)
            {
                // A null name and an empty name both count as unset.
                if (string.IsNullOrEmpty(descendant.EffectiveName))
                {
                    descendant.EffectiveName = ancestor.EffectiveName;
                }
                if (!descendant.EffectiveColor.HasValue)
                {
                    descendant.EffectiveColor = ancestor.EffectiveColor;
                }
                // -1 marks an unset thickness or direction. For example, an own thickness of -1
                // under an ancestor with effective thickness 3 gives 3, while 0 counts as set and
                // is kept.
                if (descendant.EffectiveThickness == -1)
                {
                    descendant.EffectiveThickness = ancestor.EffectiveThickness;
                }
                if (descendant.EffectiveDirection == -1)
                {
                    descendant.EffectiveDirection = ancestor.EffectiveDirection;
                }
            }
        }

        #endregion Methods
    }
}
