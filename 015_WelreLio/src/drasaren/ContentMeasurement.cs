namespace WelreLio.drasaren
{
    public class ContentMeasurement
    {
        public readonly int Index;

        public readonly float Start;

        public readonly float Length;

        public readonly Ixlerio._x__x__x_x_xx_x_xxxx___._xxx___xxxx__xx_xx_____ Kind;

        public ContentMeasurement(int index, float start, float length, Ixlerio._x__x__x_x_xx_x_xxxx___._xxx___xxxx__xx_xx_____ kind)
        {
            Index = index;
            Start = start;
            Length = length;
            Kind = kind;
        }
    }
}
