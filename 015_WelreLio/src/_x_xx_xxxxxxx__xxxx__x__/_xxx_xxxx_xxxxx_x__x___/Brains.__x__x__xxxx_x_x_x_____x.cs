/*
 * Shared base for brain commands: the target brain is the current session's Brain, or
 * BrainContext.CurrentBrain when the session or its brain is null, and the availability checks are
 * all derived from it.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___;

public abstract class BrainCommandBase : _xx____x__x___x___xx_x_
{
    protected WelreLio.Model.Brain TargetBrain => ((WelreLio.Model.BrainSession)_xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x)?.Brain ?? WelreLio.Model.BrainContext.CurrentBrain;

    protected bool HasBrain => (object)TargetBrain != null;

    protected bool CanManageBrain
    {
        get
        {
            if (!HasBrain || TargetBrain.IsReadOnly)
            {
                return false;
            }
            return TargetBrain.Info.Access == (WelreLio.Core.Enums.AccessRole)3;
        }
    }
}
