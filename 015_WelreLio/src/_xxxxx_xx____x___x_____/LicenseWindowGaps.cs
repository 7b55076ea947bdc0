// Gap: what the licence window (LicenseActivationWindow.cs of this folder) calls, declared nowhere under these names; its
// readable twin Licensing/LicenseActivationDialog.cs (not built: the same window) names each at the same place.
// - The licence message (LicenseMsg = ____xx_xxxxx__x__xx_._x_xxxx___xxx_____xx_x__; the twin's LicenseInfo) and the JSON
//   reader that fills it (LicenseSerializer = _xx__xxxx_xxx_x_____x, ._xx____xxxxx_xxx_xxx__<T>(text, ref value); the twin's
//   JsonHelper.TryDeserialize). The message holds only the four fields the window reads: the licence's end date, version and
//   host check (LVUntil, LVer, LHCheck, the JSON names 014 Data/Model/LicenseDatum.cs gives them) and its licence level (the
//   level the licence-date check of _x_xxx____x___x__x_____x takes, DesktopSettingsGaps.cs; LicenseCode in the twin). The
//   reader fills the value with the served Newtonsoft.Json; text that is no JSON of that shape leaves it as it was.
//   Whether a licence is valid stays the licence-date check's answer, which is no (StartupGap.cs): nothing here licenses.
// - The web address the activation link starts with (._x___xxxxxx_____x_xxxx_x._x_x____xxxxx_____xx_xxx in the client's
//   entity namespace; ServerSettings.Current.WebBaseUrl in the twin): no address ships with the program, the host sets it
//   (as 008's catalog server address); 010's client names a class of this name as an entity, which is not built.
// - The machine the licence is bound to (_x_xxx____x___x__x_____x._xx_x__xxxx_x_____x___xx.____xxxxx__xxxx_xx__xx__; the
//   twin's App.MachineInfo.MachineId): the install id that 014's client info (ApplicationInfo) derives from this
//   machine's name.
// - The app's message service as the window calls it (_x___xx_xx____x____x_ the twin's AskQuestion, __x__xxx_xx___xx___x____
//   its ShowError): the start's dialog service asks and shows them. And the restart after a licence is taken
//   (.WindowManager._xxx_x_xx_xxx__xxx____x_(keepSession); the twin's App.Launcher.Restart(true), and the same call
//   in _x_xxx____x___x__x_____x.2.cs, which quits when it answers false): the start's Restarter, the native utilities' restart.
using System;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_
{
    public class _x_xxxx___xxx_____xx_x__
    {
        public DateTime LVUntil { get; set; }

        public int LVer { get; set; }

        public string LHCheck { get; set; }

        public ___x___xxxx__x___xx__x_x ___xxx__xx_xx____x____xx { get; set; }
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    public static class _xx__xxxx_xxx_x_____x
    {
        /// <summary>TryDeserialize: reads the JSON text into the value; false, and the value untouched, when it is none.</summary>
        public static bool _xx____xxxxx_xxx_xxx__<T>(string text, ref T value)
        {
            try
            {
                T read = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(text);
                if (read == null)
                    return false;
                value = read;
                return true;
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return false;
            }
        }
    }
}

namespace WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____
{
    public partial class _x___xxxxxx_____x_xxxx_x
    {
        /// <summary>The web address (WebBaseUrl): none ships; the host sets it.</summary>
        public static string _x_x____xxxxx_____xx_xxx { get; set; }
    }
}

namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class _x_xxx____x___x__x_____x
    {
        /// <summary>MachineInfo: this machine as the licence sees it.</summary>
        public static LicenceMachine _xx_x__xxxx_x_____x___xx { get; } = new LicenceMachine();

        public class LicenceMachine
        {
            /// <summary>MachineId: the install id of this machine's name.</summary>
            public Guid ____xxxxx__xxxx_xx__xx__ => WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.____xx_x_x_x_______xxxxx(
                Environment.MachineName, typeof(LicenceMachine).Assembly.GetName().Version, default,
                OperatingSystem.IsWindows() ? WelreLio.Core.Model.ClientPlatform.Windows : WelreLio.Core.Model.ClientPlatform.MacOs,
                Environment.OSVersion.Version, System.Runtime.InteropServices.RuntimeInformation.OSDescription).__x_x_x_xxx_x_xxxxx_;
        }
    }

    public static class LicenceWindowServiceNames
    {
        /// <summary>AskQuestion: the label of the button chosen, null while none answers.</summary>
        public static string _x___xx_xx____x____x_(this WelreLio.Desktop.DialogService dialogs, string title, string message, string[] buttons) => dialogs.AskQuestion(title, message, buttons);

        /// <summary>ShowError: the message with its title.</summary>
        public static void __x__xxx_xx___xx___x____(this WelreLio.Desktop.DialogService dialogs, string title, string message) => dialogs.ShowMessage(title, message);

        /// <summary>Restart: false when the program cannot restart itself.</summary>
        public static bool _xxx_x_xx_xxx__xxx____x_(this WelreLio.DialogManager windows, bool keepSession) => WelreLio.Desktop.Restarter.TryRestart(keepSession);
    }
}
