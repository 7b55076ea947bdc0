// Join: a dialog base of this folder, declared nowhere under this name. Its subclasses, set against the readable
// twins, name it: __x___xx_____x_x___x___x is DialogBase (ReportDialog.cs against Dialogs/ErrorReportDialog.cs;
// Desktop/MessageWindows.cs names it AppDialog, which stands for WelreLio.Desktop.DialogBase); its subclasses build it
// without arguments, as DialogBase is built.
global using __x___xx_____x_x___x___x = WelreLio.Desktop.DialogBase;
