// The themed widgets, the base dialog and the UI contracts below are each built once (WelreLio.Widgets,
// WelreLio.Dialogs, WelreLio.Controls, WelreLio.Design, WelreLio._x_xx_xxxxxxx__xxxx__x__), but the dialogs, panels and
// popups that use them (Linking/, CommonUI/, Dialogs/, Preferences/, AttachmentViews/, Ui/ ...) stand in other
// namespaces whose usings don't reach those: the simple names are joined here to the built types.
global using ThemedLabel = WelreLio.Widgets.ThemedLabel;
global using ThemedCheckBox = WelreLio.Widgets.ThemedCheckBox;
global using ThemedButton = WelreLio.___xxxxx___x____x_______.CustomButton;
global using ThemedComboBox = WelreLio.Widgets.ThemedComboBox;
global using ThemedListBox = WelreLio.Widgets.ThemedListBox;
global using ThemedRadioButton = WelreLio.Widgets.ThemedRadioButton;
global using ThemedScrollView = WelreLio.Widgets.ThemedScrollView;
global using AppLabel = WelreLio.Widgets.StyledLabel;
global using DrawingCanvas = WelreLio.Controls.DrawingCanvas;
global using BaseDialog = WelreLio.Dialogs.DialogBase;
global using ITabbedWindow = WelreLio.Design.ITabbedWindow;
global using IAttachmentWebView = WelreLio.Design.IAttachmentWebView;
global using IMediaPlayer = WelreLio.Design.IMediaPlayer;
global using IPdfViewer = WelreLio.Design.IPdfViewer;
global using IFileTypeAccessor = WelreLio.Design.IFileTypeAccessor;
global using ITitleBarWidget = WelreLio.Design.ITitleBarWidget;
global using IStageView = WelreLio.Design.IStageView;
global using INativeDesktopUtilities = WelreLio.Design.INativeDesktopUtilities;
// TextLabel is declared nowhere: its users (Comparison/, Dialogs/MaintenanceDialog.cs, Stickies/ ...) make it from a
// text, or from nothing, and read and set Text: the built themed label of WelreLio.Widgets, as DialogLabel is.
global using TextLabel = WelreLio.Widgets.StyledLabel;
global using ThemedPasswordEntry = WelreLio.Widgets.ThemedPasswordEntry;
global using AttachmentSelectionInfoProvider = WelreLio.Design.AttachmentSelectionInfoProvider;
// The actions of Shell/Actions, Actions/ and DesktopApp/Actions derive from the action bases built in
// WelreLio.Desktop.Actions, which their usings don't reach.
global using BrainAction = WelreLio.Desktop.Actions.BrainAction;
global using ActionBase = WelreLio.Desktop.Actions.ActionBase;
global using BusySpinner = WelreLio.Widgets.BusySpinner;
global using DialogWindow = WelreLio.Dialogs.DialogWindow;
// The progress and calendar windows of Views/, DesktopUI/ and __x_xxxx____xx_xxx_xx derive from a window base, and show a
// label and a spinner, under names declared nowhere; their twin Dialogs/ProgressWindow.cs (built) names the same three
// BaseWindow, AppLabel and BusySpinner at the same places.
global using DesktopWindow = WelreLio.BaseWindow;
global using _xxx_xx_x_x_xxxxxxx__x__ = WelreLio.BaseWindow;
global using _x___xx__x_xx_____ = WelreLio.Widgets.StyledLabel;
global using __xxx_x_xxx___x_xxxxxx__ = WelreLio.Widgets.BusySpinner;
// SearchPanel/CalendarSwitchModal.cs (twin of that progress window) and Windows/Diagnostics name the spinner LoadingSpinner, as
// do two unbuilt copies of it in other namespaces (_xxxxxx_x_x_____x______, _x_x__xxx_x____xxx_x_xx), which keep their own there.
global using LoadingSpinner = WelreLio.Widgets.BusySpinner;
