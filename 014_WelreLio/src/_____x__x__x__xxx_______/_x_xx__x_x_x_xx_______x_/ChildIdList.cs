/*
 * Holds a list of GUID child ids. The constructor stores the caller's list reference, so later
 * changes to that list show through the property.
 */
namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    public sealed class ChildIdList
    {
        /// <summary>
        ///     The list of child ids.
        /// </summary>
        public System.Collections.Generic.List<System.Guid> ______x___x_xx_xxxx____x { get; }

        public ChildIdList(System.Collections.Generic.List<System.Guid> childIds)
        {
            ______x___x_xx_xxxx____x = childIds;
        }
    }
}
