// DialogCheckBox and WrappedLabel are declared nowhere: the dialogs that use them (ConfirmSettingsDialog,
// ConfirmUpdateDialog, TextImportDialog, FileDetailsDialog, AiPromptDialog ...) call only a text constructor and
// Xwt's own members, which the built themed controls of WelreLio.Widgets hold.
global using DialogCheckBox = WelreLio.Widgets.StyledCheckBox;
global using WrappedLabel = WelreLio.Widgets.StyledLabel;
