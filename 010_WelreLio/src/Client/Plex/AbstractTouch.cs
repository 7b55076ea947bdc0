/*
 * Holds one platform touch point as a view-space location and an optional force value; double
 * coordinates are narrowed to float.
 */
using CoreFx.System.Drawing;

namespace WelreLio.Client.Plex
{
    public class AbstractTouch
    {
        public double Force;

        public AbstractTouch(float x, float y)
        {
            LocationInView = new PointF(x, y);
        }

        public AbstractTouch(double x, double y)
        {
            LocationInView = new PointF((float)x, (float)y);
        }

        /// <summary>
        /// Only this constructor sets Force; the other two leave it at 0.
        /// </summary>
        public AbstractTouch(double x, double y, double force)
        {
            LocationInView = new PointF((float)x, (float)y);
            Force = force;
        }

        public PointF LocationInView { get; private set; }
    }
}
