// Gap: the startup class's quit, as the update installers (005 MacUpdates.cs, MacUpdateLogic.cs) and the class's own
// restart (_x_xxx____x___x__x_____x.2.cs) call it once an update is staged; declared nowhere under this name. Its readable
// twin (__x_xxxx____xx_xxx_xx/__xx_x___xx_xxx_x____x.cs Quit, not built) confirms, prepares the exit (indexing, sign-in,
// sync: services not built here) and leaves the UI loop. It is DesktopApp.Shutdown under this class's name (the class's
// .2.cs, a copy of Desktop/DesktopApp.DataFolder.cs, calls it where that calls Shutdown with the same five flags): handed on there.
// Also the core's licence queries (WelreLio.Core.IAllowProProvider), which the class declares (its main partial) and the
// UI registration (DesktopServiceRegistrar.cs) registers it for; no file of the class holds the three members (nor does
// its readable twin Desktop/DesktopApp.cs). They are handed on to the app class's fields piece DesktopServices (the same
// class: its answers, Desktop/DesktopServicesGaps.cs, are unlicensed: no pro, no editing, expired).
// Also the start that the macOS start (005 AppDelegate.2.cs) runs: ._xxx__xxxxxx__xxxx_xxxx_(services, resolver, onReady)
// is InitializeAsync of its readable twin (004 Main.ki.cs PasteboardTypes.InitializeAsync), the UI's readable start
// DesktopApp.StartAsync under this class's name (the class is DesktopApp's scrambled version); it is handed on there, the
// start's services object being the platform services. And whether the keyboard's input source is a special one
// (Main.ki.cs IsSpecialInputSource), which the start sets as the input source changes; no file reads it yet.
// Also what the desktop settings (__x_xxxxxx__x__xx____x_.cs) and the licence window (LicenseActivationWindow.cs) read of the
// class, held by no partial of it: the licence-date check (App.LicenseValidator.IsValid in their readable twins), which
// answers not valid (so the stored licence date reads as none: expired); the pro flag, the start's (AppEnvironment.IsProEdition:
// unlicensed); and the message service, the start's dialog service (DesktopApp's, which shows the start's messages).
// Also the desktop settings the app controller (AppController.cs) reads of the class: the settings singleton the UI
// registration (DesktopServiceRegistrar.cs) registers, resolved by the start as DesktopApp.StartAsync resolves its settings.
namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class _x_xxx____x___x__x_____x : WelreLio.Core.IAllowProProvider
    {
        public bool IsProAllowed(System.Guid brainId) => WelreLio.Desktop.DesktopServices.Licence.IsProAllowed(brainId);

        public bool IsEditingAllowed(System.Guid brainId) => WelreLio.Desktop.DesktopServices.Licence.IsEditingAllowed(brainId);

        public System.DateTime GetExpirationDate(System.Guid brainId) => WelreLio.Desktop.DesktopServices.Licence.GetExpirationDate(brainId);

        public static System.Threading.Tasks.Task _xxx__xxxxxx__xxxx_xxxx_(WelreLio.Core.IPlatformServices services, WelreLio.Core.IDependencyResolver resolver, System.Action onReady)
        {
            _xxxx__x_xxxx_x_xxxxx_ = resolver.Resolve<__x_xxxxxx__x__xx____x_>();
            return WelreLio.Desktop.DesktopApp.StartAsync(services, resolver, onReady);
        }

        public static __x_xxxxxx__x__xx____x_ _xxxx__x_xxxx_x_xxxxx_ { get; private set; }

        public static bool _x___xxx_xxx__x_xx_x____ { get; set; }

        public static LicenceDateCheck _xxxxxxxxx_x_____xx__xxx { get; } = new LicenceDateCheck();

        public static bool _xxx___xxxxxx_x_____xxxx => WelreLio.Desktop.AppEnvironment.IsProEdition;

        public static WelreLio.Desktop.DialogService Dialogs => WelreLio.Desktop.DesktopApp.Dialogs;

        public class LicenceDateCheck
        {
            public bool ___xxxx_xxx_xx______x_xx(System.DateTime validUntil, int version, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___x___xxxx__x___xx__x_x licenceType, string check) => false;
        }

        public static bool _xxxx____xxx___xxxx_x_xx(bool stopIndexing, bool keepSignedIn, bool synchronize, bool updateAccount = true, bool notify = false) =>
            WelreLio.Desktop.DesktopApp.Shutdown(stopIndexing, keepSignedIn, synchronize, updateAccount, notify);
    }
}
