// Gap: what the don't-show-again dialog of this folder (FilterToggleWindow.cs) reads of its application class and of the
// desktop settings, declared nowhere built:
// - ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x, the application's desktop settings (its main partial Program.cs, not
//   built, holds it; the folder's settings class ___xxx____xxx____x__xx_.cs is listed as a copy of the built
//   __x_xxxxxx__x__xx____x_): the settings singleton the start resolves (StartupGap.cs);
// - the settings' set of ids the user asked not to be shown again (its readable twin Desktop/EventIgnoreWindow.cs names it
//   IgnoredCalendarEventIds): the dialog reads it, adds its id and writes it back. The settings copy stores it as JSON
//   under a key that is hidden text (empty as given), so here it is kept for the session only.
// The application class ___xx__x_x__x_______x is the app class Desktop/DesktopServices.cs holds (its built piece,
// ___xx__x_x__x_______x.cs, is listed as that file's copy), so the settings stand on it and the name is joined to it.
global using ___xx__x_x__x_______x = WelreLio.Desktop.DesktopServices;
using System;
using System.Collections.Generic;

namespace WelreLio.Desktop
{
    public partial class DesktopServices
    {
        public static WelreLio._xxxxx_xx____x___x_____.__x_xxxxxx__x__xx____x_ _x__xx__xx_xxx_____xx_x =>
            WelreLio._xxxxx_xx____x___x_____._x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_;
    }
}

namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class __x_xxxxxx__x__xx____x_
    {
        public HashSet<Guid> _xxxx___xxxx__x_x__x_x_ { get; set; } = new HashSet<Guid>();
    }
}
