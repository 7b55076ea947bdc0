/*
 * Immutable holder pairing an integer and two floats with an Ixlerio item; the constructor fixes
 * every field.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class __xx_x__x_x____xx___x
    {
        public readonly int _____xxx_x__xx__x_x_x_xx;

        public readonly float ______x____x_xx_x__x_x;
        public readonly float _xxxxxx__x_xxx_x_x_x_xx;
        
        public readonly Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ _xx__x_xxx_xxxx_xx__xx;

        /// <summary>
        /// Stores each argument unchanged, with no validation, so a null item is kept as given.
        /// </summary>
        public __xx_x__x_x____xx___x(int number, float firstValue,
            float secondValue, Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ item)
        {
            _____xxx_x__xx__x_x_x_xx = number;
            ______x____x_xx_x__x_x = firstValue;
            _xxxxxx__x_xxx_x_x_x_xx = secondValue;
            _xx__x_xxx_xxxx_xx__xx = item;
        }
    }            
}
