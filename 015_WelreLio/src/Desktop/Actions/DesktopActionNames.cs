// Join: [ActionIdentifier("Application.Upgrade")] (Actions/ApplicationActions.cs, Actions/AttachmentActions.cs),
// [ActionName("Pdf.RotateClockwise")] (Actions/PdfSharps.cs) and [ActionHandler("Icon.DeleteIcon")]
// (Actions/Icons/Icon.DeleteIcon.cs) mark the desktop's actions by their ids; they are [Action]
// (src/Actions/ActionAttributes.cs) under other names, which ActionBase.GetId reads.
global using ActionIdentifierAttribute = WelreLio.ActionAttribute;
global using ActionNameAttribute = WelreLio.ActionAttribute;
global using ActionHandlerAttribute = WelreLio.ActionAttribute;
