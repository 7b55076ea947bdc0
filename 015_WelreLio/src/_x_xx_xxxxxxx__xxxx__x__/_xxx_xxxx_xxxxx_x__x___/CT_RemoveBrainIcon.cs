namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___;

[WelreLio.CommandId("Brain.RemoveBrainIcon")]
public class CT_RemoveBrainIcon : WelreLio.Desktop.Commands.BrainCommand
{
    public override bool CanExecute(WelreLio.CommandContext context)
    {
        return HasBrain && !CurrentBrain.IsReadOnly && CanEdit;
    }

    public override bool IsVisible(WelreLio.CommandContext context)
    {
        if (!CanExecute(context))
        {
            return false;
        }
        WelreLio.Model.BrainSession brainData = (WelreLio.Model.BrainSession)App.Services.Get<WelreLio.Model.IBrainSession>();
        brainData.Open(CurrentBrain, (string)null, false);
        bool hasIcon = !string.IsNullOrEmpty(brainData.GetBrainIconPath());
        brainData.Close(false);
        return hasIcon;
    }

    protected override void Execute(WelreLio.CommandContext context)
    {
        WelreLio.Model.BrainSession brainData = App.Services.Get<WelreLio.Model.BrainSession>();
        brainData.Open(CurrentBrain, (string)null, false);
        brainData.RemoveBrainIcon();
        brainData.Close(false);
    }
}
