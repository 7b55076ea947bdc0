// Gap: the account type and the failure reason that UserInfo (the sync service's user record) keeps as ints and reads
// back by these names, declared nowhere; User.FromSyncUser (src/Core/Localization/User.cs) copies the account type.
namespace WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_
{
    public enum __x_x_x_xx____x_____xx
    {
    }
}

namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    public enum _____xxxxx_x_x_x_xx_x_x
    {
    }
}
