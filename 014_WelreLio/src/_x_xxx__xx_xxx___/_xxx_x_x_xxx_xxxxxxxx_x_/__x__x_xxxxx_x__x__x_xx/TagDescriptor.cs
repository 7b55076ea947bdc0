/*
 * Plain data holder pairing a Guid identity and parent Guid with a name and a details object.
 */
using System;

namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx
{
    public class TagDescriptor
    {
        public Guid Id { get; set; }
        /// <summary>
        /// Guid is a non-nullable value type, so an unset parent reads as Guid.Empty, never null.
        /// </summary>
        public Guid ParentId { get; set; }
        public string Name { get; set; }
        public __x_x__x_x_xx___x_x Details { get; set; }
    }
}
