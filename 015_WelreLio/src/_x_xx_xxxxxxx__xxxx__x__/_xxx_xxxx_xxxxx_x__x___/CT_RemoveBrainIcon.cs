/*
 * Command that opens a BrainSession on the target brain, removes its icon and closes the session
 * again. On top of the manage checks, its second check requires that the brain currently has a
 * non-empty icon path, which it finds by opening and closing a session of its own.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___;

[_xx_xx____xxx___xx_x_x__("Brain.RemoveBrainIcon")]
public class CT_RemoveBrainIcon : BrainCommandBase
{
    public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx context)
    {
        return HasBrain && !TargetBrain.IsReadOnly && CanManageBrain;
    }

    public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx context)
    {
        if (!__xxxx_xxx__x__xxx____x_(context))
        {
            return false;
        }
        WelreLio.Model.BrainSession brainData = (WelreLio.Model.BrainSession)App.Services.Get<WelreLio.Model.IBrainSession>();
        brainData.Open(TargetBrain, (string)null, false);
        bool hasIcon = !string.IsNullOrEmpty(brainData.GetBrainIconPath());
        brainData.Close(false);
        return hasIcon;
    }

    protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx context)
    {
        // Open must come first so that the removal applies to the target brain, and Close follows
        // at once.
        WelreLio.Model.BrainSession brainData = App.Services.Get<WelreLio.Model.BrainSession>();
        brainData.Open(TargetBrain, (string)null, false);
        brainData.RemoveBrainIcon();
        brainData.Close(false);
    }
}
