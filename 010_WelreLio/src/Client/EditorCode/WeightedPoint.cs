/*
 * Pairs a 2D position stored in single precision with a double weight, which stays 0 unless the
 * three-argument constructor sets it.
 */
using System.Drawing;

namespace WelreLio.Client.EditorCode
{
    public class WeightedPoint
    {
        public WeightedPoint(float x, float y)
        {
            Point = new CoreFx.System.Drawing.PointF(x, y);
        }

        public WeightedPoint(double x, double y)
        {
            // Doubles are narrowed to float, losing any extra precision.
            Point = new CoreFx.System.Drawing.PointF((float)(x), (float)(y));
        }

        public WeightedPoint(double x, double y, double weight)
        {
            Point = new CoreFx.System.Drawing.PointF((float)(x), (float)(y));
            Weight = weight;
        }

        /// <summary>
        /// Set only by the constructors.
        /// </summary>
        public CoreFx.System.Drawing.PointF Point { get; private set; }
        public double Weight;
    }
}
