namespace WelreLio.___xxxx____x___x___xx_x_.__x_xx_x_x____xx_xxx_x_;
public sealed class ProcessingIssue
{
    public string Title { get; set; }
    public string Description { get; set; }
    public WelreLio.Core.Model.SyncEntityBase Entity { get; set; }
    public WelreLio.Client.ViewModels.ContentSource PrimaryAction { get; set; }
    public WelreLio.Client.ViewModels.ContentSource SecondaryAction { get; set; }
}
