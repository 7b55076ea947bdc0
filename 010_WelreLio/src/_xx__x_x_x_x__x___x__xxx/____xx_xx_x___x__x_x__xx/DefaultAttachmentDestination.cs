/*
 * Supplies a fixed attachment destination. It keeps the id and target given at construction,
 * reports false for its flag property, throws NotSupportedException for its other Guid property,
 * and its check method returns true for any item, title and flag.
 */
using System;

namespace WelreLio._xx__x_x_x_x__x___x__xxx.____xx_xx_x___x__x_x__xx {
    public sealed class DefaultAttachmentDestination : IAttachmentDestination {
        public Guid __x__xxx_x_x_xx______x_x { get; private set; }
        public WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x _x_______x__x___xxxx__xx { get; private set; }
        public bool ____x___x_xx__x_xxxxx___ => false;

        public Guid _x_xxx_xx_xx_____x_xxxxx => throw new NotSupportedException();

        public DefaultAttachmentDestination(Guid id, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x target) {
            __x__xxx_x_x_xx______x_x = id;
            _x_______x__x___xxxx__xx = target;
        }

        public bool _xxx__x_xxxx_xxx____xx(_xxxx__xx_xx___x__x_xxx item, string title, bool flag) {
            return true;
        }
    }

}
