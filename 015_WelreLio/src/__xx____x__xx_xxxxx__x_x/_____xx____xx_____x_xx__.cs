/*
 * Immutable record that pairs an integer number and two float values with a RemarkRange kind;
 * every field is readonly and is assigned once by the constructor, so an instance never changes
 * after it is built.
 */
namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class _____xx____xx_____x_xx__
    {
        public readonly int _xx____x__xxx_xxxxx____;

        public readonly float ____xx______x_x_xx____xx;

        public readonly float _____xx___x____xx__xxxxx;

        public readonly Ixlerio._x_xx_xx__x_x_xxxxx_xx_x.RemarkRange ____xxxx______xx_xx__;

        public _____xx____xx_____x_xx__(int number, float firstValue, float secondValue, Ixlerio._x_xx_xx__x_x_xxxxx_xx_x.RemarkRange kind)
        {
            _xx____x__xxx_xxxxx____ = number;
            ____xx______x_x_xx____xx = firstValue;
            _____xx___x____xx__xxxxx = secondValue;
            ____xxxx______xx_xx__ = kind;
        }
    }
}
