using Ixlerio._x_x_xxxx______xx___x__x;
using Xwt;
// Join: the hit's source type is the attribute scope: 008 TableStyle.cs (a copy of the built
// Tables/TableColors.cs) takes it where TableColors.ApplyTo takes Ixlerio.Organizing.AttributeScope.
using _xx___x__x___x_xxx_xx_ = Ixlerio.Organizing.AttributeScope;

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
