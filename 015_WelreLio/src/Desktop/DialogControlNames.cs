// DialogCheckBox and WrappedLabel are declared nowhere: the dialogs that use them (ConfirmSettingsDialog,
// ConfirmUpdateDialog, TextImportDialog, FileDetailsDialog, AiPromptDialog ...) call only a text constructor and
// Xwt's own members, which the built themed controls of WelreLio.Widgets hold.
global using DialogCheckBox = WelreLio.Widgets.StyledCheckBox;
global using WrappedLabel = WelreLio.Widgets.StyledLabel;
// ConfirmDialogBase, declared nowhere, is the same dialog base again under the name the ValviDex confirmation
// dialogs (AcknowledgementDialog, ConfirmationDialog, DocumentTemplateDialog) use; their ConfirmButton is DialogBase's OkButton.
global using ConfirmDialogBase = WelreLio.Desktop.DialogBase;
// VerticalResizeDialog and ResourceLabel, declared nowhere, are the dialog base and label of the Broadcast* confirmation
// dialogs; align.py pairs BroadcastYesNoDialog with the built ValviDex/ConfirmationDialog (93% of tokens), which names them
// ConfirmDialogBase (DialogBase) and a plain label (DialogLabel) at the same places; their AddButtons and _confirmButton
// are DialogBase's SetButtons and OkButton.
global using VerticalResizeDialog = WelreLio.Desktop.DialogBase;
global using ResourceLabel = WelreLio.Widgets.StyledLabel;
