/*
 * Holds the fixed inputs of a data exchange job: three identifiers and a typed value supplied by
 * the caller. It also carries a state object whose new sync point is stamped when the job is
 * built.
 */
using System;

namespace WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_ {
    public sealed class __x_xxxxx_xxxx__x____x__ : IDataExchangeJob, IDataExchangeLoggable {
        public ____xxxxx_xxxx_____xxx __xx_x___xxx_xxxxxx_xx__ { get; }
        
        public Guid ___x_x_xxxx_____x_xx_ { get; }
        
        public _x___x__x_xxx_xxx___x_xx ____xx_xx__x_x_x___xxxxx { get; }
        
        public Guid _xxxxxxx__xxx_x_x__xx_xx { get; }
        
        public Guid __xxx___x_xxxx_xxx_x_x { get; }
        
        /// <summary>
        /// The Guid arguments are not assigned in parameter order: the first sets
        /// _xxxxxxx__xxx_x_x__xx_xx, the second sets __xxx___x_xxxx_xxx_x_x, and the fourth sets
        /// ___x_x_xxxx_____x_xx_.
        /// </summary>
        public __x_xxxxx_xxxx__x____x__(Guid _x__x__x_x__xxx_x__xx_x, Guid __x__xx___xx____x__x, string __x_x_x_xxx____x_xx__x, Guid _x____xx__x_x___x____, ____xxxxx_xxxx_____xxx _xx____xx__x____x_xx_xx) {
            __xx_x___xxx_xxxxxx_xx__ = _xx____xx__x____x_xx_xx;
            ___x_x_xxxx_____x_xx_ = _x____xx__x_x___x____;
            // The sync point is taken in UTC at construction, so it records when this instance was
            // created.
            ____xx_xx__x_x_x___xxxxx  = new _x___x__x_xxx_xxx___x_xx() {NewSyncPointDateTime = DateTime.UtcNow};
            _xxxxxxx__xxx_x_x__xx_xx = _x__x__x_x__xxx_x__xx_x;
            __xxx___x_xxxx_xxx_x_x = __x__xx___xx____x__x;
        }
    }
}
