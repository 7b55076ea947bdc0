/*
 * Three entry points that each update shared fields and then call ___xxxxx__xxx_xx___x__xx, so
 * that method sees the new values. One scales a value by a quarter, one derives a time offset and
 * records an identifier, and one replaces a stored value while correcting an accumulator.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using WelreLio.__x__xxxxx_x_xx__x______;
using __x_xx_xx_x__xx_x_x.__xx__xx_x_____xx;
using WelreLio.__x__xxxxx_x_xx__x______.____xxx__xxxx___x_;
using __x_xx_xx_x__xx_x_x.__x_xx__xx______.____x____x_x__x;
using __x_xx_xx_x__xx_x_x.__x_xx__xx______.__xxx_xxx_xxx_;
using __x_xx_xx_x__xx_x_x.__x_xx__xx______.___x_x___x_xxx;
using __x_xx_xx_x__xx_x_x.__x_xx__xx______.__xx___x_x__xx;
using __x_xx_xx_x__xx_x_x.__x_xx__xx______.__x__xx_x____x;
using WelreLio.__x__xxxxx_x_xx__x______.__xx_x______xx___;
using __x_xx_xx_x__xx_x_x.__x_xx__xx______.________x___x;
using CalsaVia.IxlerioFiles;
using WelreLio.__xx_xxxxxxxxxx_x______.__xxx_x____x_x_x_;
using WelreLio.__x__xxxxx_x_xx__x______.__xx__xxxx_x__x_;
using __x_xx_xx_x__xx_x_x.__xx__xx_x_x___;
using __x_xx_xx_x__xx_x_x.__x_xx__xx______.__x_x_x____x__;
using __x_xx_xx_x__xx_x_x.__x_xx__xx______.__x__x_x_xx_x;
using __x_xx_xx_x__xx_x_x.__x_xx__xx______.__x__x_____x_;
using WelreLio.__x__xxxxx_x_xx__x______.___x___x_x_____x;
using __x_xx_xx_x__xx_x_x.__x_xx__xx______.____x_x___x___;
using __x_xx_xx_x__xx_x_x.__x_xx__xx______.__xx_x_x___x__;
using WelreLio.__x__xxxxx_xxx____x._____x______x;
using System.Security.Cryptography;
using WelreLio.__x__xxxxx_xxx____x._____x______x.__x_x__;
using WelreLio.__x__xxxxx_x_xx__x______.__x_xx_x_____xx__;
using WelreLio.__x__xxxxx_x_xx__x______.__x___xx________;
using __x_xx_xx_x__xx_x_x.__x_xx__xx______.___x___x_x_xx_;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx__x__xxxx_x__xxxxxx
{
    public partial class ____x________xxx__xxx__x : IStageController
    {
        public void __xx_x____xxx__x__x_()
        {
            // This field is also the reference that __xxxx_x_x_x__xx_xx___x_ subtracts measured
            // values from.
            _xx__xxx_____xxx____x_x_ = ___xxx_xx___xx____xxxx_x.__x_x___x_x_____x__ * 0.25f;
            ___xxxxx__xxx_xx___x__xx();
        }
        private void _xxxxxxx__xx_xx______x(float input)
        {
            DateTime targetTime;
            if (___x_xxxxxxxxx__xxxx_xxx(___x___x_xxxx_xxxxx___xx.Value))
            {
                // When the check on the identifier passes, the helper gets the extra argument
                // 1440; otherwise the one-argument form is used.
                targetTime = _xxx_x___xx___xxxx_x__xx(_x__xxx_xx__x___xxx_x_x(input), 1440);

            }
            else
            {
                targetTime = _xxx_x___xx___xxxx_x__xx(_x__xxx_xx__x___xxx_x_x(input));
            }
            // Both fields are set before the shared method is called, so it reads the new offset
            // and identifier together.
            __x___x______x___x_xxx = targetTime - _xx___x________x_xxx__;
            _xxxx__________xx__xxx_x = new Guid?(___x___x_xxxx_xxxxx___xx.Value);
            ___xxxxx__xxx_xx___x__xx();
        }

        private void __xxxx_x_x_x__xx_xx___x_(double newValue, float measured)
        {
            // The old value must be read before the next line overwrites it, because the relative
            // change needs both.
            double previousValue = ___x___x__x_xxx____x_x_;
            ___x___x__x_xxx____x_x_ = newValue;
            double relativeChange = ___x___x__x_xxx____x_x_ / previousValue - 1d;
            double error = measured - _xx__xxx_____xxx____x_x_;
            // Example: previous 2 and new 2.5 give a relative change of 0.25; measured 10 against
            // a reference of 8 gives an error of 2; the accumulator drops by 0.25 × 2 / 2.5 = 0.2.
            __x__x__x_xxx__xxx__xx__ -= relativeChange * error / ___x___x__x_xxx____x_x_;
            ___xxxxx__xxx_xx___x__xx();
        }
    }
}
