// Join: the app facade _x__x_x_xx____x____xx_xx (56 files, declared nowhere) is the application's static App
// (WelreLio.App, Dialogs/BaseWindow.cs): token alignment of DistribHelpers.cs with its readable twin
// Desktop/DesktopUtil.cs pairs it with App in all 24 places (App.Dialogs, App.MainWindow, App.Folders ...).
global using _x__x_x_xx____x____xx_xx = WelreLio.App;
