using WelreLio._x_x_xxx__xx__x_xxx_x___;

namespace WelreLio._x__x_xxxxx__xxx_xx
{
    /// <summary>
    /// Program-wide holder: every caller reaching a given field gets the same instance, so state
    /// kept in it is shared across the whole application.
    /// </summary>
    public static class StaticInstances 
    {
        /// <summary>
        /// Public mutable fields; reassigning one replaces the shared instance for every later
        /// reader.
        /// </summary>
        public static ____x_x_xx_xx___xx___x<_xxx___xx_x_xx__x_xx__.CircleShape> Instance1 = 
            new ();
        
        public static ____x_x_xx_xx___xx___x<_xxx___xx_x_xx__x_xx__.______xxxx_x__xx_____xx> Instance2 = 
            new ();

        public static ____x_x_xx_xx___xx___x<_xxx___xx_x_xx__x_xx__._x_x_x__x____xx_x__x> Instance3 = 
            new ();

        public static ____x_x_xx_xx___xx___x<_xxx___xx_x_xx__x_xx__._x_x_x__x___x_xx_____xx> Instance4 = 
            new ();

        public static ____x_x_xx_xx___xx___x<_xxx___xx_x_xx__x_xx__.___x_x___x__x__x__xx_xx> Instance5 = 
            new ();

        public static ____x_x_xx_xx___xx___x<_xxx___xx_x_xx__x_xx__._x___x_x____xxxxx_xx___> Instance6 = 
            new ();
    }
}
