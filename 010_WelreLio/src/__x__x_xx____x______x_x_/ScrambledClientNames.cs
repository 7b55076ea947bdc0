// This folder is the scrambled copy of WelreLio.Client: IntegrityChecks/IssueFix.cs is
// Client/DataIntegrity/DataIntegrityTaskAction.cs under other names (___xxxx_x__x___xx__x__x -> NotificationManager, _x__x_xxx__xx_x_x__xx_ ->
// RaiseAlert, _____xx_xxxx_x_x_xxxxxx -> Localization, _x_x__x_xx_xx__x___x___ -> GetText). No file declares these names;
// they hand on to the built classes; _____xx_xxxx_x_x_xxxxxx is the one the UI files call (015 RootGaps.cs, which hands on
// to Localization).
global using ___xxxx_x__x___xx__x__x = WelreLio.Client.NotificationManager;
global using _____xx_xxxx_x_x_xxxxxx = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx;
