namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

public class GuardedCloseWindow : WelreLio._xx_x_xx___xxxx_xxxxxx_x._x_x__x____x_x_xx_xx_x_
{
    public bool AllowClose { get; set; } = false;

    public override bool ShouldBlockUI => true;

    protected override bool OnCloseRequested() => AllowClose;
}
