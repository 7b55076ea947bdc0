/*
 * Resolves a directory path from a shared class, makes sure the directory exists, then passes the
 * path to a static method.
 */
using WelreLio._xx__xx__x_x_x___x__xxx_;
using System.IO;

namespace WelreLio._x_x_x_________xx_____x.___x_xxxxx_xx_xx____xxx_
{
    [__xx__x_xx__xx_xxxx_xxx_("Application.OpenLogDirectory")]
    public class OpenLogDirectoryCommand : _x__xx__x__xx_x_x____x_
    {
        public override bool ___x__xx_xxxx_x________x => false;

        protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
        {
            string path = __x_xxx_xx_x_xxxxxxxx_._xxx_x___x_x__x_x_xxxx.__x___xx_x_x__x_x__xxxx_();

            // CreateDirectory does nothing for an existing folder and builds any missing parent
            // folders, so the next call receives a path that exists.
            Directory.CreateDirectory(path);
            ___x_xx___xxxxxxx__x_x_._xx_xx__xx_x__xx___x_x(path);
        }
    }
}
