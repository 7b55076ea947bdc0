/*
 * Adds the previously recorded pointer position to the drag arguments; the monitor passes -1, -1
 * when no move came before the release.
 */
namespace WelreLio.____x_xxx__xxx___x_x_
{
    public class dragdropfinishedeventargs : dragdropeventargs
    {
        public double lastx;
        public double lasty;

        public dragdropfinishedeventargs(double x, double y, double lastx, double lasty, int state) : base(x, y, state)
        {
            this.x = x;
            this.y = y;
            this.lastx = lastx;
            this.lasty = lasty;
        }
    }
}
