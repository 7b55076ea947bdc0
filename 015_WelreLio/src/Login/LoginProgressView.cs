/*
 * Shows a panel with the same 260 by 170 size request as the login form, holding only a centred 30
 * by 30 busy spinner while a sign-in runs.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Login{

    public class LoginProgressView : VBox{

        public LoginProgressView( LoginWindow loginWindow ){
        
            HeightRequest = 170;
            WidthRequest = 260;

            PackStart( new BusySpinner{

                HorizontalPlacement = WidgetPlacement.Center,
                WidthRequest = 30,
                HeightRequest = 30,
                MarginTop = 20

            });
        }


    }
}
