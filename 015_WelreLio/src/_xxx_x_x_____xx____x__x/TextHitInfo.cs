using Ixlerio._x_x_xxxx______xx___x__x;
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    /// <summary>
    /// Immutable hit result. Every field is readonly and set once in the constructor, so an
    /// instance never changes after creation.
    /// </summary>
    public class TextHitInfo
    {
        public readonly int Index;
        public readonly float X;
        public readonly float Y;
        public readonly _xx___x__x___x_xxx_xx_ Source;

        public TextHitInfo(int index, float x, float y, _xx___x__x___x_xxx_xx_ source)
        {
            Index = index;
            X = x;
            Y = y;
            Source = source;
        }
    }
}
