/*
 * Plain data holder for a business record. The constructor fills every property from its arguments
 * and assigns a fresh identifier.
 */
using System;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx
{
    public class Business
    {
        public Business(string name, string description, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ kind, Guid ownerId,
            __xx__x__xxx__xxxx_ settings, ______xxx_x_x_xx_xxxxxx_ options, bool isActive)
        {
            // A new Guid is generated on each construction, so two instances built from identical
            // arguments still get distinct Ids. The public setter lets callers replace it
            // afterward.
            Id = Guid.NewGuid();
            Name = name;
            Description = description;
            Kind = kind;
            OwnerId = ownerId;
            Settings = settings;
            Options = options;
            IsActive = isActive;
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ Kind { get; set; }
        public Guid OwnerId { get; set; }
        public __xx__x__xxx__xxxx_ Settings { get; set; }
        public ______xxx_x_x_xx_xxxxxx_ Options { get; set; }
        public bool IsActive { get; set; }
    }
}
