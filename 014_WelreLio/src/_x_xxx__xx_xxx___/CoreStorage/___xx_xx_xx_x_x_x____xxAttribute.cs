/*
 * Marks properties only, carrying two independent boolean flags that both default to false when
 * not set in the attribute usage.
 */
namespace WelreLio._x_xxx__xx_xxx___.CoreStorage
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public sealed class ___xx_xx_xx_x_x_x____xxAttribute : System.Attribute
    {
        public bool _xx_xx__x_x__x__x_x_x_x
        {
            get;
            set;
        }
        public bool ____x_x__x_xx_xx___xxxx
        {
            get;
            set;
        }
        public ___xx_xx_xx_x_x_x____xxAttribute()
        {
        }
    }
}
