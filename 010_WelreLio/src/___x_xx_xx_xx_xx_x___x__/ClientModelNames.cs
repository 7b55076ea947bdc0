// Gap: the model of this client copy's ClientModels namespace that ResultEventArgs carries (and the service files of
// the folder read as an entity set, with a default id and folder name); declared nowhere. The built callers only name it.
namespace WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x
{
    public class ___x_xxxx___x______xx__x
    {
    }
}
