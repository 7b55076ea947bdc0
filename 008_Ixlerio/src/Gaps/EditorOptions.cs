// Gap: the editor's static options, Ixlerio.EditorOptions, declared nowhere. The client settings (010) and
// the desktop start (015 DesktopApp) write them, the editor files read them; typed from those assignments and reads.
// The member the client settings type with Ixlerio._xxxxxx_x_xx_xxxxx_xx__ (declared nowhere) is typed with the kind the other
// client preferences version (010 ___xxxx____x___x___xx_x_/_x_xxx___x_x_xxx_xx_xx__.cs) stores at the same place, Ixlerio._x___xx___xxx_x__xxx_.
namespace Ixlerio
{
    public static class EditorOptions
    {
        public static string _x_x___xxx_xxxxxx_x__x__;
        public static float _xx_x__xx_xxxx_xx_xxx___;
        public static double ____x__xx_xxx__xx__xxx_;
        public static bool _x_x__x___xxx____x__xx;
        public static bool _x__xx____x_x_xx_x___x__;
        public static bool ___x_x___xx___x___xx____;
        public static bool _xx______xx______xxxx___;
        public static bool _x_x___xxx_x_x__x_xx_x_;
        public static bool ____x_______xx__xxx_x_xx;
        public static bool ___xxxx_xx_____xxx__x_x_;
        public static bool _xxx__xxxxxxxx_xxxxxx_x;
        public static bool _x__xx_xx___x______x_x_;
        public static bool _xx____xx_xx_x__x____xxx;
        public static bool ___x__x_____x__x_xxx____;
        public static bool _xxxxx_xx_x_x_x_xxxx_xxx;
        public static bool ____x__x_xx____xxx___xxx;
        public static bool _x_xx__xx_x____x_x_x_xxx;
        public static bool _xxxxx__x__xxx_xxx_x___x;
        public static bool ___xx__x____x___xxxxx_;

        public static _x___xx___xxx_x__xxx_ _xx_x___xxxxxxx_xxxx_xxx;
    }
}
