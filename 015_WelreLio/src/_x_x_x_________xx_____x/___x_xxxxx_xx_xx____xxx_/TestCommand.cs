/*
 * Calls a generic method on a shared member with one type argument and invokes a method on the
 * result. Every override here returns IsDevelopmentBuild.
 */
using System.Reflection;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Application.Test")]
    public class TestCommand : _x__xx__x__xx_x_x____x_
    {
        /// <summary>
        /// Read once when the type initializes, from the entry assembly's major version: 0.4.2
        /// gives true and 1.0.0 gives false.
        /// </summary>
        private static readonly bool IsDevelopmentBuild = Assembly.GetEntryAssembly().GetName().Version.Major == 0;

        public override bool _x_xx__x_______xx_xxxx(___x_x_x__x____x__xxxx__ context) => IsDevelopmentBuild;

        public override bool ___x__xx_xxxx_x________x => IsDevelopmentBuild;

        public override bool __x__xxx_xx__xxx_x__x_x => IsDevelopmentBuild;

        public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context) => IsDevelopmentBuild;

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context) => __x_xxx_xx_x_xxxxxxxx_._xxx_xxxx_xx__xxxxxx_x__.__x__x_xx_x___xx__xx_xx_<__x__x_xx____x______x_x_._xxxxxxxxxxxx_xx__xx_xx>()._xxxx_____x__xxx_xxxx___();
    }
}
