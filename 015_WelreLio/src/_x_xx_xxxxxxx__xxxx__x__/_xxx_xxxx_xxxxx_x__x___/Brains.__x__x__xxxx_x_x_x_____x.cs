namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___;

public abstract class BrainCommandBase : _xx____x__x___x___xx_x_
{
    protected WelreLio.__xxx_x_xxxx_____x_xxx_.__xx___x_x____x_xx_xxx__ TargetBrain => ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x)?._xx__x_xx______x_x_x_ ?? __xxxxx_x__x_xx_xx_x._x_xxx___x__x__xx_xxxxxx;

    protected bool HasBrain => (object)TargetBrain != null;

    protected bool CanManageBrain
    {
        get
        {
            if (!HasBrain || TargetBrain._xxx_x_x____xx__xx__x_)
            {
                return false;
            }
            return TargetBrain._xx_x_xx_x_x____xx__x___._xx____xxx_xx___x_x_xx_x == (WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xxxxx_x_x___x__xx_x__x)3;
        }
    }
}
