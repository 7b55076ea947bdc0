namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____ {
    /// <summary>
    /// A 2D point stored as float; the extra double value is only set by the three-argument
    /// constructor.
    /// </summary>
    public class ValuedPoint {
        public double _xx__x__xxxx__xxxxx_xxx;
        
        public ValuedPoint(float x, float y) {
            _xxx__xx_x_xxx_xxx_xxx = new CoreFx.System.Drawing.PointF(x, y);
        }
        
        /// <summary>
        /// Casting double to float loses precision, for example 0.1 becomes about 0.100000001.
        /// </summary>
        public ValuedPoint(double x, double y) {
            _xxx__xx_x_xxx_xxx_xxx = new CoreFx.System.Drawing.PointF((float)x, (float)y);
        }
        
        public ValuedPoint(double x, double y, double z) {
            _xxx__xx_x_xxx_xxx_xxx = new CoreFx.System.Drawing.PointF((float)x, (float)y);
            _xx__x__xxxx__xxxxx_xxx = z;
        }
        
        public CoreFx.System.Drawing.PointF _xxx__xx_x_xxx_xxx_xxx {
            get;
            private set;
        }
    }
}
