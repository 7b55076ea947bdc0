// Join: ToolbarContext, what the toolbar's attachment actions are asked and run with (IsEnabled / Execute(ToolbarContext)
// on ToolbarAction, the built action base of Desktop/Actions/ActionGaps.cs), is the actions' ActionContext under
// another name (ActionBase.IsEnabled / Execute(ActionContext)).
global using ToolbarContext = WelreLio.ActionContext;
// Join: ToolbarAction, the base of the toolbar's attachment actions (AttachmentToolbarAction, CaptureImageToAttachmentAction),
// is the built ToolbarAction of Desktop/Actions/ActionGaps.cs (the base of the toolbar action OpenAttachmentToolbar).
global using ToolbarAction = WelreLio.Desktop.Actions.ToolbarAction;
