// Gap: what the device-model customization of this folder (_xxxxx_x_xx_xxx_xxxxxx.cs) reads and sets under names declared
// nowhere. Its channel in the settings, _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x_x_x_xxxx____x_x: the app class
// here is DesktopApp's scrambled version (its .3.cs is a copy of Desktop/DesktopApp.DataFolder.cs), whose settings are the desktop
// settings that the start resolves (_xxxxx_xx____x___x_____/__x_xxxxxx__x__xx____x_.cs, the built twin of this folder's
// __x_x_xx___x_______xx.cs); the text it reads is the one both settings fill from the customization's current channel
// at load (_x_x_x_xxxx____x_x here, _xxx_xx_x_x_xx_xxx_x in the built twin). The flag it sets on a supported model,
// ___x_xx___x_x_x_x_x_xx__._x__xx___x_xxxx____xx_, is on the base of those settings (the base __x_x_xx___x_______xx
// names): the built base _x_xxx___x_x_xxx_xx_xx__ holds one static flag, the default of a setting at its load.
namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public partial class _x_x__x_xx_xx_xx__xx
    {
        internal static WelreLio._xxxxx_xx____x___x_____.__x_xxxxxx__x__xx____x_ __x__x___x_xxxx_xx_xxxx_ => WelreLio._xxxxx_xx____x___x_____._x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_;
    }

    public static class DeviceChannelNames
    {
        extension(WelreLio._xxxxx_xx____x___x_____.__x_xxxxxx__x__xx____x_ settings)
        {
            public string _x_x_x_xxxx____x_x => settings._xxx_xx_x_x_xx_xxx_x;
        }
    }
}

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    public static class ___x_xx___x_x_x_x_x_xx__
    {
        public static bool _x__xx___x_xxxx____xx_
        {
            get => WelreLio.___xxxx____x___x___xx_x_._x_xxx___x_x_xxx_xx_xx__.__xxx__xx_x__xxxxx_x_xxx;
            set => WelreLio.___xxxx____x___x___xx_x_._x_xxx___x_x_xxx_xx_xx__.__xxx__xx_x__xxxxx_x_xxx = value;
        }
    }
}
