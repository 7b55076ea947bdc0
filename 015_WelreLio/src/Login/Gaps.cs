// Gap: the login window that hosts the login, create-account, forgot-password and progress views; declared nowhere under
// any of the names its views give it (LoginWindow here, _xx_xxx__x_xxx_x_x_xxx in __x_xxxx____xx_xxx_xx, where LoginPanel keeps
// it as loginWindow: the twins LoginProgressView / LoginProgressPanel and LoginView / LoginPanel take it in the same place;
// _x_x__x____xx_xxxx_x_x_x in _xxx_x_x_____xx____x__x, whose progress panel _x__xx__xxxx_xx_x_x_____ is their twin too).
// The views that are built take it only as their host; the sign-in views that call its members are not built, so it
// holds none. Its progress view's twin in _xxxxxx_x_x_____x______ (_xxxx_xxxx_xxxxxxxxx___, a copy of LoginProgressView)
// names it __x_x____x_____xx___xxx_, and the spinner it shows ___xx__xxxxxxxxx_xxx_xxx: the BusySpinner LoginProgressView shows (that folder's
// LoadingSpinner, its copy, is listed out).
global using _xx_xxx__x_xxx_x_x_xxx = WelreLio.Login.LoginWindow;
global using __x_x____x_____xx___xxx_ = WelreLio.Login.LoginWindow;

namespace WelreLio.Login
{
    public class LoginWindow : WelreLio.BaseWindow
    {
    }
}
