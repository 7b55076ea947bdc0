// Gap: the account type of a licence sync history entry (stored as an int in AccountTypeInt), declared nowhere.
namespace WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_
{
    public enum __xxxx___x_x_x_xxxx__x
    {
    }
}
