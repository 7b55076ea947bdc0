// Join: the label this folder's files build from nothing or a text (23 files, declared nowhere): their readable
// twins pair it with TextLabel (declared nowhere), StyledLabel and ThemedLabel; this folder holds no label
// of its own, so it names the built WelreLio.Desktop.ThemedLabel (same constructors).
global using _xxx__xxx__x_xx_xx_x = WelreLio.Widgets.ThemedLabel; // the label; its copy Desktop.ThemedLabel is listed out
// The button this folder's dialogs and toolbars build from a label (11 files, declared nowhere): the readable twins pair it
// with DialogButton (_x___x_xx_x_xxxxx_xx_xx.cs against Dialogs/ChoiceDialog.cs), StyledButton (ExportArchiveDialog.cs
// against Desktop/FindReplaceView.cs) and ToolbarTextButton; this folder holds no button of its own, so it names the
// built WelreLio.Desktop.ThemedButton, as the other scrambled folders' buttons do.
global using __xxx_____x___x_xx_xx_x = WelreLio.___xxxxx___x____x_______.CustomButton; // the button; its copy Desktop.ThemedButton is listed out
