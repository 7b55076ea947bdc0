namespace WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_
{
    public class LinkTypeCache : TypeHierarchyCache<_x_xxx___xxxxx_xxxx___x_>
    {
        #region Methods

        /// <summary>
        /// Copies the link type's own settings and fills the unset ones from its ancestor
        /// </summary>
        /// <param name="ancestor">The transient ancestor</param>
        /// <param name="descendant">The transient descendant</param>
        protected override void ApplyInheritance(_x_xxx___xxxxx_xxxx___x_ ancestor, _x_xxx___xxxxx_xxxx___x_ descendant)
        {
            descendant._xxx_x___xx_xx____xxxxx_ = descendant.Name;
            descendant.____xxxxxxx_xxx__xx___x = descendant._x__xx___xx_xx_xx__xx_x;
            descendant.__x_x____x_x_xx_xxx_xx_ = descendant.Thickness;
            descendant.______x__x_xx___x___xxx = descendant.Direction;

            if (ancestor != null)
            {
                if (string.IsNullOrEmpty(descendant._xxx_x___xx_xx____xxxxx_))
                {
                    descendant._xxx_x___xx_xx____xxxxx_ = ancestor._xxx_x___xx_xx____xxxxx_;
                }
                if (!descendant.____xxxxxxx_xxx__xx___x.HasValue)
                {
                    descendant.____xxxxxxx_xxx__xx___x = ancestor.____xxxxxxx_xxx__xx___x;
                }
                if (descendant.__x_x____x_x_xx_xxx_xx_ == -1)
                {
                    descendant.__x_x____x_x_xx_xxx_xx_ = ancestor.__x_x____x_x_xx_xxx_xx_;
                }
                if (descendant.______x__x_xx___x___xxx == -1)
                {
                    descendant.______x__x_xx___x___xxx = ancestor.______x__x_xx___x___xxx;
                }
            }
        }

        #endregion Methods
    }
}
