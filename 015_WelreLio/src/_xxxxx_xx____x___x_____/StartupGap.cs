// Gap: the startup class's quit, as the update installers (005 MacUpdates.cs, MacUpdateLogic.cs) and the class's own
// restart (_x_xxx____x___x__x_____x.2.cs) call it once an update is staged; declared nowhere under this name. Its readable
// twin (__x_xxxx____xx_xxx_xx/__xx_x___xx_xxx_x____x.cs Quit, not built) confirms, prepares the exit (indexing, sign-in,
// sync: services not built here) and leaves the UI loop; this leaves the UI loop and reports that the quit goes ahead.
namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class _x_xxx____x___x__x_____x
    {
        public static bool _xxxx____xxx___xxxx_x_xx(bool stopIndexing, bool keepSignedIn, bool synchronize, bool updateAccount = true, bool notify = false)
        {
            Xwt.Application.Exit();
            return true;
        }
    }
}
