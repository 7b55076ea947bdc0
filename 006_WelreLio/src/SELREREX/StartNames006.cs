// Join: the Windows start's names for the core's start objects, which the macOS start (005 AppDelegate.2.cs) builds in the
// same order under their built names: the services object made on the container's resolver (014 CoreStartNames.cs; 005
// AppDelegate.cs calls it TinyIoCBootstrapper), and the client's dependencies interface it is told through how to run work
// on the UI thread (010 ClientDependencies.cs; AppDelegate.cs: CoreImpl.InvokeOnMainThread); and the UI's start that the start
// awaits with the services object, the resolver and its callback once the windows stand (015 Desktop/DesktopApp.cs StartAsync,
// which the other Windows start, 013 SELREREX/WelreLioApp.cs, awaits as desktopCoreContainer.InitializeAppAsync).
global using CentralManagerV3 = WelreLio._xxxxxx__x_xxxxx__xxx__.DependencyContainer;
global using ICentralManagerV3 = WelreLio.___xxxx____x___x___xx_x_.IClientDependencies;
global using Bootstrapper = WelreLio.Desktop.DesktopApp;
// The start's WindowManager is the UI's main window, built as 015 _xxxx__x_xxx_x_x_x___x__/DesktopMainWindow.cs (the
// scrambled twin of Desktop/WindowManager.cs, whose names the start calls): the window in front (Current), a link handed to
// the app (HandleLink) and files handed to it (OpenFiles), under the names the start calls.
global using WindowManager = WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow;
// The start's SettingsStore, where it sets the preference defaults found in the registry by key, is the preferences' base
// (010 PreferencesBase.cs), whose overrides by key the preferences read before their stored values; the other Windows
// start, 013 SELREREX/WelreLioApp.cs, sets them as Preferences.SetPreferenceValue at the same step.
global using SettingsStore = WelreLio.___xxxx____x___x___xx_x_.PreferencesBase;

namespace SELREREX
{
    public static class WindowManagerNames
    {
        extension(WindowManager)
        {
            public static WindowManager Current => WindowManager.Current;

            public static bool HandleLink(string url) => WindowManager.HandleLink(url);

            public static void OpenFiles(string[] paths) => WindowManager.OpenFiles(paths);

            // The tooltip the app closes when it loses the focus: no version of the main window shows a tooltip of its
            // own, so there is none to close.
            public static void DismissToolTip()
            {
            }
        }
    }

    public static class SettingsStoreNames
    {
        extension(SettingsStore)
        {
            public static void SetValue(string key, string value) => SettingsStore.SetOverride(key, value);
        }
    }
}
