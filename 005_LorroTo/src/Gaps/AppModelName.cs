// Join: the macOS start's app model _xx_x___xxx__x_x_x_xx_x_ (AppDelegate.2.cs; its readable older twin 004 Main.ki.cs calls it
// AppController, with MainWindow, OpenFiles, OpenUrl and OnApplicationDeactivated) is the UI's main window, built as 015
// _xxxx__x_xxx_x_x_x___x__/DesktopMainWindow.cs; 015 _xxxxx_xx____x___x_____/MainWindowGap.cs gives it the names the
// start calls and the same alias in the core.
global using _xx_x___xxx__x_x_x_xx_x_ = WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow;
