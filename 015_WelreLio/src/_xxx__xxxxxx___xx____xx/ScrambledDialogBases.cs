// Join: a dialog base of chunk D, declared nowhere under this name. Token alignment of its subclasses with the readable
// twins names it: __x___xx_____x_x___x___x is DialogBase (ReportDialog.cs against Dialogs/ErrorReportDialog.cs;
// Desktop/MessageWindows.cs names it AppDialog, which stands for WelreLio.Desktop.DialogBase); its subclasses build it
// without arguments, as DialogBase is built.
global using __x___xx_____x_x___x___x = WelreLio.Desktop.DialogBase;
