/*
 * Carries a pointer position and an integer state for one drag-and-drop notification; handled
 * always starts out false.
 */
namespace WelreLio.____x_xxx__xxx___x_x_
{
    public class dragdropeventargs : System.EventArgs
    {
        public double x;
        public double y;
        public int state;
        public bool handled;

        public dragdropeventargs(double x, double y, int state)
        {
            this.x = x;
            this.y = y;
            this.state = state;
            handled = false;
        }
    }
}
