// Gap: Localization.Initialize(settings, resolver, language) takes the program's platform info (ClientContainer calls it
// with PlatformInfo) and reads whether the supplement strings are wanted and which platform runs; declared nowhere.
// Only the members Localization reads; the type stays partial for the other members its callers name.
namespace WelreLio.___xx_xxx_________xx_x__
{
    public partial class _xxx_x__xxx________xxx_x
    {
        // UseSupplementStrings: the desktop supplement of the string table is appended.
        public bool UseSupplementStrings { get; set; }

        // Platform: the system the program runs on.
        public _xx_xxxx___xx_x____xxx_.OsType Platform { get; set; }

        // MachineId, ApplicationVersion, OsVersion, OsDescription: what RequestHeader signs into each request and
        // ErrorReport records.
        public System.Guid ___x_x___x_x__xxxx_x_x__ { get; set; }

        public System.Version _x___xxx_xx_x_xx_x_x____ { get; set; }

        // Version: the application version as ExchangePackageManifest reads it (its twin BrainExchangeReport reads the
        // client info's Version at the same place).
        public System.Version Version => _x___xxx_xx_x_xx_x_x____;

        public System.Version OsVersion { get; set; }

        public string OsDescription { get; set; }

        // IsMac, IsWindows: the platform flags its callers read (aligned with their twins' PlatformInfo.IsMac / IsWindows).
        public static bool IsMac => WelreLio.Core.ClientInfo.IsMacOs;

        public static bool IsWindows => WelreLio.Core.ClientInfo.IsWindows;
    }
}

namespace WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_
{
    // Gap: the platform kinds the callers compare with (ClientInfo, BrainPathProvider, Localization, MacUmbraIoc).
    public enum OsType
    {
        Windows,
        Mac,
        Ios,
        Android,
    }
}
