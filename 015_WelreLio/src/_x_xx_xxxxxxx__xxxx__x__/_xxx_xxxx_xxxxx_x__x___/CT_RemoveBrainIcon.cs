namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___;

[_xx_xx____xxx___xx_x_x__("Brain.RemoveBrainIcon")]
public class CT_RemoveBrainIcon : BrainCommandBase
{
    public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx context)
    {
        return HasBrain && !TargetBrain._xxx_x_x____xx__xx__x_ && CanManageBrain;
    }

    public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx context)
    {
        if (!__xxxx_xxx__x__xxx____x_(context))
        {
            return false;
        }
        WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_ brainData = (WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_x__x_x__x_xxxx________x._xx___xxxxxxx_x__x___.___x_____xxx__xx_xx__xx<WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx_xx___x_xxxx>();
        brainData.__xx__x__xxx_x_x_x_xx(TargetBrain, (string)null, false);
        bool hasIcon = !string.IsNullOrEmpty(brainData.____xx__x__x_x_xxx_xx_());
        brainData._x__xxx_xxx_xxxxxxxxx_x(false);
        return hasIcon;
    }

    protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx context)
    {
        WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_ brainData = _x__x_x__x_xxxx________x._xx___xxxxxxx_x__x___.___x_____xxx__xx_xx__xx<WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_>();
        brainData.__xx__x__xxx_x_x_x_xx(TargetBrain, (string)null, false);
        brainData._xxx__x__x__x__xxx_();
        brainData._x__xxx_xxx_xxxxxxxxx_x(false);
    }
}
