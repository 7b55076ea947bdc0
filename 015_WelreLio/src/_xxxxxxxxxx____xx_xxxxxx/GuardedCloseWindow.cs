namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

public class GuardedCloseWindow : ___xx_x_x_xxxxx__xxx_x_
{
    public bool AllowClose { get; set; } = false;

    public override bool _xx_x___x__x_xxxxxxx_xxx => true;

    protected override bool OnCloseRequested() => AllowClose;
}
