/*
 * Reports ShouldBlockUI as true and answers each close request with AllowClose, which starts
 * false.
 */
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

public class GuardedCloseWindow : WelreLio.Dialogs.DialogBase
{
    public bool AllowClose { get; set; } = false;

    public override bool ShouldBlockUI => true;

    protected override bool OnCloseRequested() => AllowClose;
}
