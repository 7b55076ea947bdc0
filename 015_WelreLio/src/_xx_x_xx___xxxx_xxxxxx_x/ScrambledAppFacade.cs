// Join: the app facade _x__x_x_xx____x____xx_xx (56 files, declared nowhere) is the application's static App
// (WelreLio.App, Dialogs/BaseWindow.cs): DistribHelpers.cs, set against its readable twin
// Desktop/DesktopUtil.cs, pairs it with App in all 24 places (App.Dialogs, App.MainWindow, App.Folders ...).
global using _x__x_x_xx____x____xx_xx = WelreLio.App;
// AppState (some 67 files; declared nowhere) is the same facade under another name: its members
// read most often stand on App (AppState.Preferences 44 times, CurrentBrain, MainWindow, Dialogs, ActiveBrain, IsDarkTheme,
// ClientId, Platform, Images, Folders, Paths).
global using AppState = WelreLio.App;
// BrainApp (24 files, declared nowhere) is it again: BrainApp.Preferences (241 reads), CurrentBrain, MainWindow, Dialogs,
// Services, Paths, Platform, IconCache and Images all stand on App.
global using BrainApp = WelreLio.App;
