// Join: two dialog bases of chunk D, declared nowhere under these names. Token alignment of their subclasses with the
// readable twins names them: _xxxx_xx__x_xxx___x_xx_x is BaseDialog (__x__x___x_x_x__xx___.cs against
// Desktop/CalendarEventDetailsDialog.cs; UILib/NodeProperties.cs names it DialogFrame), __x___xx_____x_x___x___x is
// DialogBase (ReportDialog.cs against Dialogs/ErrorReportDialog.cs; Desktop/MessageWindows.cs names it AppDialog, which
// stands for WelreLio.Desktop.DialogBase).
global using _xxxx_xx__x_xxx___x_xx_x = WelreLio.Dialogs.BaseDialog;
global using __x___xx_____x_x___x___x = WelreLio.Desktop.DialogBase;
