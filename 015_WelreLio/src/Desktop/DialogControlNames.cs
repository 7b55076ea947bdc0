// DialogCheckBox and WrappedLabel are declared nowhere: the dialogs that use them (ConfirmSettingsDialog,
// ConfirmUpdateDialog, TextImportDialog, FileDetailsDialog, AiPromptDialog ...) call only a text constructor and
// Xwt's own members, which the built themed controls of WelreLio.Widgets hold.
global using DialogCheckBox = WelreLio.Widgets.StyledCheckBox;
global using WrappedLabel = WelreLio.Widgets.StyledLabel;
// ConfirmDialogBase, declared nowhere, is the same dialog base again under the name the ValviDex confirmation
// dialogs (AcknowledgementDialog, ConfirmationDialog, DocumentTemplateDialog) use; their ConfirmButton is DialogBase's OkButton.
global using ConfirmDialogBase = WelreLio.Desktop.DialogBase;
