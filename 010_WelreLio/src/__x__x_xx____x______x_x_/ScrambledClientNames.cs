// This folder is the scrambled copy of WelreLio.Client: align.py pairs _xx___xx_x__x_x_x___xx_/IssueFix.cs with
// Client/DataIntegrity/DataIntegrityTaskAction.cs (___xxxx_x__x___xx__x__x -> NotificationManager, _x__x_xxx__xx_x_x__xx_ ->
// RaiseAlert, _____xx_xxxx_x_x_xxxxxx -> Localization, _x_x__x_xx_xx__x___x___ -> GetText). No file declares these names;
// they hand on to the built classes.
global using ___xxxx_x__x___xx__x__x = WelreLio.Client.NotificationManager;

namespace WelreLio.__x__x_xx____x______x_x_
{
    static class _____xx_xxxx_x_x_xxxxxx
    {
        public static string _x_x__x_xx_xx__x___x___(string key, int index = 0, bool useFallback = false) => Localization.GetText(key, index, useFallback);
    }
}
