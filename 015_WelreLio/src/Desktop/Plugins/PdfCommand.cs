namespace WelreLio.Desktop.Plugins;

public abstract class PdfCommand : AttachmentCommand {

    /// <summary>
    ///Get the current PdfViewer or null if the pane is not active
    /// </summary>
    protected IPdfViewer PdfViewer => CommandBase.CurrentTab?.PreviewPane?.PdfViewer;
    
    /// <summary>
    ///Get the currently active preview pane
    /// </summary>
    protected PreviewPanel PreviewPane => CommandBase.CurrentTab?.PreviewPane;

    public override bool Enabled(CommandContext context) {
        return PdfViewer != null;
    }

    protected override void Call(CommandContext context) {
        CallPdf(context);
        CommandBase.CurrentTab.PreviewPane.UpdateToolbar();
    }

    protected abstract void CallPdf(CommandContext context);
}
