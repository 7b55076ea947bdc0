// Gaps: the app facade's service container and licence state, declared nowhere. App.Services is called by 45 unbuilt
// files as App.Services.Resolve<T>() / Get<T>() / GetService<T>() (the three names of one look-up; Desktop/WindowManager.cs,
// Desktop/BrainCommands/*.cs, Desktop/ImportDialog.*.cs ...): it is the TinyIoC container the start builds and fills
// (005 AppDelegate.2.cs: new TinyIoCContainer(), MacMain.RegisterServices(container, ...)), which the start hands in here.
// App.IsLicensed / IsPro / IsFullVersion / HasProFeatures / IsProEdition (licence and Pro checks of AboutDialog,
// Desktop/Commands/Notes.cs, ImportDialog.3.cs, Desktop/Actions/DynamicWallpaperActionBase.cs ...): no licence is ever
// validated here (the project's LicenseKeyValidator needs a hidden salt and a secret the tree does not hold), so they
// answer unlicensed / not Pro.
// App.Preferences (22 files; ShowPdfThumbnails, ShowWordCount, AutoCapitalize ... are the members that a built settings
// class holds) is the client's preferences group WelreLio.Client.CoreSettings, kept in the meta database and registered
// in the container at the start (014 CoreRegistration: container.Register<CoreSettings>(settings)).
using TinyIoC;

namespace WelreLio
{
    public static partial class App
    {
        /// <summary>The program's service container; the start sets the one it registered its services in.</summary>
        public static TinyIoCContainer Services { get; set; } = new TinyIoCContainer();

        /// <summary>The user's preferences, as the start registered them.</summary>
        public static WelreLio.Client.CoreSettings Preferences => Services.Resolve<WelreLio.Client.CoreSettings>();

        /// <summary>A valid licence is active: never, as no licence is validated here.</summary>
        public static bool IsLicensed => false;

        public static bool IsPro => IsLicensed;

        public static bool IsFullVersion => IsLicensed;

        public static bool IsProEdition => IsLicensed;

        public static bool HasProFeatures => IsLicensed;
    }

    /// <summary>The container's look-up under the other names the app facade's callers use.</summary>
    public static class AppServiceLookups
    {
        public static T Get<T>(this TinyIoCContainer container) where T : class => container.Resolve<T>();
    }
}
