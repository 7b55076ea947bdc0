// Join: the app class _x_xx__xx__x_xxx___x_xx_ (54 files of this folder call it, declared nowhere) is the app facade
// WelreLio.App. Token alignment of its users with their readable twins names the members written here:
// _x___x_x___xxxx__xxxx__ is IsDarkTheme (_x______x___xxxx_x_x__x_.cs picks the dark/light background where
// Desktop/IconPickerPopup.cs reads DesktopApp.IsDarkTheme), _x_x____xxx_xxxx___x__ is IsLicensed (ActiveLicenseWindow.cs
// keeps it as wasLicensed; App.IsLicensed in the readable twins). Its other members have no readable member of a built
// class at their places and stay unwritten.
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public static class _x_xx__xx__x_xxx___x_xx_
    {
        public static bool _x___x_x___xxxx__xxxx__ => global::WelreLio.App.IsDarkTheme;
        public static bool _x_x____xxx_xxxx___x__ => global::WelreLio.App.IsLicensed;
    }
}
