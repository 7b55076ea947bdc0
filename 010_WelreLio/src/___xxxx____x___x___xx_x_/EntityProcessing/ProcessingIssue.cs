namespace WelreLio.___xxxx____x___x___xx_x_.EntityProcessing;
public sealed class ProcessingIssue
{
    public string Title { get; set; }
    public string Description { get; set; }
    public WelreLio.Core.Model.SyncEntityBase Entity { get; set; }
    public WelreLio.Client.ViewModels.ContentSource PrimaryAction { get; set; }
    public WelreLio.Client.ViewModels.ContentSource SecondaryAction { get; set; }
}
