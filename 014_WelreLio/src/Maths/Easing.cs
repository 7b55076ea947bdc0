/*
 * Interpolates from start toward start + change as time runs from 0 to duration, returning the
 * endpoints outside that range.
 */
namespace WelreLio.Maths
{
    public class Easing
    {
        public static double Linear(double time, double start, double change, double duration)
        {
            if (time <= 0.0f) return start;
            if (time >= duration) return start + change;
            return start + (time / duration) * change;
        }

        public static double QuadEaseInOut(double time, double start, double change, double duration)
        {
            if (time <= 0.0f) return start;
            if (time >= duration) return start + change;
            // Time is rescaled to 0..2: the first half accelerates, the second decelerates, and
            // they meet at start + change/2.
            time /= duration / 2.0f;
            if (time < 1.0f) return change / 2.0f * time * time + start;
            time--;
            return -change / 2.0f * (time * (time - 2.0f) - 1.0f) + start;
        }
    }
}
