/*
 * Holds one measured span as read-only values set once by the constructor: an index, a float start
 * and length, and a CalsaVia.ContainerBox kind.
 */
namespace WelreLio.drasaren
{
    public class ContentMeasurement
    {
        public readonly int Index;

        public readonly float Start;

        public readonly float Length;

        public readonly global::CalsaVia.ContainerBox Kind;

        public ContentMeasurement(int index, float start, float length, global::CalsaVia.ContainerBox kind)
        {
            Index = index;
            Start = start;
            Length = length;
            Kind = kind;
        }
    }
}
