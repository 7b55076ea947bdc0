using System.Collections.Generic;

namespace WelreLio.____xx__x__x__x__x
{
    public partial class TextMaps
    {
        /// <summary>
        /// Static readonly fixes the reference only; no initializer here, so it stays null.
        /// </summary>
        private static readonly Dictionary<string, string> ____x_xxx__x__x__x_xxxxx;

        /// <summary>
        /// Also never assigned here, so it is null until set.
        /// </summary>
        private static readonly Dictionary<string, string> _x_x_x______x_x__xxxx_;
    }
}
