/*
 * Builds the sign-in form and runs the sign-in flow for the host LoginWindow. The constructor
 * stacks the user name, password and hidden verification code entries above a sign-in button and
 * links to the account creation and password reset views. Enter in any entry, a button click and,
 * in standalone builds, Enter on the button all call SignInAsync. SignInAsync shows the progress
 * view and tries an online login through the window's client. It falls back to an offline check
 * against stored accounts when there is no connection or the service is unavailable, then either
 * opens the user's workspace or returns to the login view with a message.
 */
using CalsaVia;
using System;
using System.Text;
using System.Linq;
using WelreLio.Sys;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.Data.Accounts;
using WelreLio.Sys.Logging;

namespace WelreLio.Login{

    public class LoginView : VBox{

        /// <summary>
        /// Host window that supplies Client, Settings and the Message shown with the form, and
        /// performs every view switch.
        /// </summary>
        readonly LoginWindow loginWindow;

        TextEntry userNameEntry;
        PasswordEntry passwordEntry;
        TextEntry verificationCodeEntry;

        /// <summary>
        /// Static, so DecodeString runs once for the logger name when the type is first used.
        /// </summary>
        static readonly ILogger log = LogManager.GetLogger( DecodeString( "µ\u0080\u008A´\u008Fde}4eM\\]I+;|\u0015\u000F\0\u0007\u001B*êïæ", "" ) );

        public LoginView( LoginWindow loginWindow, string userName ){

            this.loginWindow = loginWindow;

            HeightRequest = 170;
            WidthRequest = 260;

            // Prefilled with the given user name, which later decides whether focus starts here or
            // on the password entry.
            userNameEntry = new StyledTextEntry{
                HeightRequest = 28,
                Text = userName,
                PlaceholderText = Localization.GetText( DecodeString("¨\u009A\u009Bnfw9RJKZTo\u001D<3/\n\n\u001F\u001CÏõËøýÊÆ", "÷ÂZ×©\u008F÷"), 0, false ),
                HorizontalPlacement = WidgetPlacement.Fill
            };

            userNameEntry.KeyReleased += async ( sender, e ) => {

                if( e.Key == Key.Return || e.Key == Key.NumPadEnter ){

                    await SignInAsync();

                }

            };

            passwordEntry = new StyledPasswordEntry{

                HeightRequest = 28,
                PlaceholderText = Localization.GetText( DecodeString("ºolxtE\u0007|XY,\"}\n\0\u001B\u001C\u0001\u0012öï", ""), 0, false ),
                HorizontalPlacement = WidgetPlacement.Fill
            };

            passwordEntry.KeyReleased += async ( sender, e ) => {

                if( e.Key == Key.Return || e.Key == Key.NumPadEnter ){

                    await SignInAsync();

                }

            };

            // Stays hidden until an account that needs device verification signs in; SignInAsync
            // reveals it on that first pass.
            verificationCodeEntry = new StyledTextEntry{

                HeightRequest = 28,
                PlaceholderText = DecodeString("¿¶\u00AD¤\\S", "í7\u000E´5=\u001Cä"),
                Visible = false,
                HorizontalPlacement = WidgetPlacement.Fill

            };

            verificationCodeEntry.KeyReleased += async ( sender, e ) => {

                if( e.Key == Key.Return || e.Key == Key.NumPadEnter ){

                    await SignInAsync();

                }

            };

            var createAccountLink = new LinkLabel( Localization.GetText( DecodeString("]IFBZ[m\u0006>?6\u0008C2\u0014ðîÿãÎÄßÀÍ®º«", ".eä\u00A03\u008F·;"), 0, false ) ){

                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Center,
                MarginTop = 10
            };

            // Clears the window message so it is not shown with the next view.
            createAccountLink.NavigateToUrl += ( sender, e )=>{

                loginWindow.Message = "";
                loginWindow.ShowView<CreateAccountView>( ViewTransition.Forward );
            };

            var forgotPasswordLink = new LinkLabel( Localization.GetText( DecodeString("éÝÚ®¦·ù\u0092\u008A\u008B\u009A\u0094,Jbr\u007FQIrY\"':8)", ""), 0, false ) ) {

                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Center

            };

            forgotPasswordLink.NavigateToUrl += ( sender, e ) => {

                loginWindow.Message = "";
                loginWindow.ShowView<ForgotPasswordView>( ViewTransition.Forward );
            };

            var loginButton = new StyledButton( Localization.GetText( DecodeString("ÎøùóÉÊ\u009A÷\u00AD®¹¹ð©\u0083\u0094\u0093l", "Î±7Ò\u000Cao\u009A¢w9©\u0090"), 0, false ) ) {

                HeightRequest = 28,
                HorizontalPlacement = WidgetPlacement.Fill
            };

            loginButton.Clicked += async ( sender, e ) => {

                await SignInAsync();

            };

            PackStart( userNameEntry );

            PackStart( passwordEntry );

            PackStart( verificationCodeEntry );

            PackStart( loginButton );

            PackStart( createAccountLink );

            PackStart( forgotPasswordLink );

            // Focus is set from a short scheduled callback rather than directly in the
            // constructor: an empty user name gets focus first, otherwise the password entry does.
            UiTimer.Schedule( 10, () => {

                if( userNameEntry.Text == "" ){

                    userNameEntry.SetFocus();

                }else{

                    passwordEntry.SetFocus();
                }

                return false;
            });

            // Only standalone builds let Enter on the focused button sign in; other builds instead
            // take both links out of keyboard focus.
            if( BuildInfo.IsStandaloneBuild ){

                loginButton.KeyReleased += async ( sender, e ) => {

                    if( e.Key == Key.Return || e.Key == Key.NumPadEnter ){

                        await SignInAsync();
                    }

                };

            }else{

                forgotPasswordLink.CanGetFocus = createAccountLink.CanGetFocus = false;
            }

        }

        /// <summary>
        /// Reverses an XOR encoding. The seed is the sum of the first four key characters, and
        /// character i is XORed with (seed + 7i) mod 255, since % binds before ^. For a seed of 300
        /// and i = 2, the mask is 314 % 255 = 59. Applying the same mask again returns the input.
        /// </summary>
        private static string DecodeString( string value, string key ){

            char seed = (char)( key[0] + key[1] + key[2] + key[3] );

            char[] chars = value.ToCharArray();

            for( int i = 0; i < chars.Length; i++ ){

                chars[i] = (char)( chars[i] ^ ( seed + i * 7 ) % 255 );
            }

            return new string( chars );
        }

        /// <summary>
        /// Runs one sign-in attempt, from showing the progress view to either closing the window
        /// and opening the workspace or showing LoginView again with loginWindow.Message set.
        /// </summary>
        private async Task SignInAsync(){

            loginWindow.Message = "";
            loginWindow.ShowView<LoginProgressView>( ViewTransition.Forward );

            // Keeps the progress view on screen for 500 ms before any network call.
            await Task.Delay( 500 );

            bool loggedIn = false;

            string message = null;

            Guid userId = Guid.Empty;

            LoginFailureReason failureReason = LoginFailureReason.None;

            bool loginOffline = false;

            if( loginWindow.Client.IsOnline() ){

                var response = await loginWindow.Client.LoginAsync( userNameEntry.Text, passwordEntry.Password );

                // The user id is taken even when the login fails, so HandleUnverifiedAccount near
                // the end can receive it.
                if( response.AccountInfo != null ){

                    userId = response.AccountInfo.UserId;
                }

                if( response.IsSuccess() ){

                    loggedIn = true;

                    // Persists the response together with the entered password in the settings
                    // data folder.
                    AccountStore.Save( response, loginWindow.Settings.DataFolder, passwordEntry.Password, true );
                }else{

                    failureReason = response.FailureReason;

                    // Only the first error is kept as the message.
                    message = response.Errors[0];

                    // An unavailable service is logged and treated like having no connection, so
                    // the offline check below runs.
                    if( failureReason == LoginFailureReason.ServiceUnavailable ){

                        log.Warn( StringFormatter.Format( DecodeString( "", "\\¤<\u001F¹\u009Bì*þX" ) + message ), 163 );

                        loginOffline = true;
                    }
                }
            }else{

                loginOffline = true;
            }

            if( loginOffline ){

                // Any online error text is dropped; TryOfflineLogin may fill message and userId
                // through its ref parameters.
                message = null;

                loggedIn = UserAccounts.Instance.TryOfflineLogin(
                    userNameEntry.Text,
                    passwordEntry.Password,
                    loginWindow.Settings.DataFolder,
                    ref message,
                    ref userId
                    );
            }

            if( loggedIn ){

                // Single throws unless exactly one stored account has this id.
                LocalAccount account = UserAccounts.Instance.Accounts.Single( a => a.UserId == userId );

                if( account.RequiresVerification ){

                    // First pass: reveal the code entry and send the user back to type the code; a
                    // later attempt with the entry visible goes on to verification.
                    if( !verificationCodeEntry.Visible ){

                        verificationCodeEntry.Visible = true;

                        message = Localization.GetText( DecodeString( "ÝÉÆÂÚÛí\u008B²»°\u0093\u0083\u0080ÕW}~^~EY[I\u0003<$?\u001D\n\u0008\u0016(äùúÿïÁÏ", "L^)Å\u0006\u009Aå" ), 0, false );

                        loginWindow.Message = message;
                        loginWindow.ShowView<LoginView>( ViewTransition.Back );

                        return;
                    }

                    // The code can only be checked through the client, so an unverified account
                    // that cannot reach it stops here with a message.
                    if( !loginWindow.Client.IsOnline() ){

                        message = Localization.GetText( DecodeString( "", "" ), 0, false );

                        loginWindow.Message = message;
                        loginWindow.ShowView<LoginView>( ViewTransition.Back );

                        return;
                    }

                    var verification = await loginWindow.Client.VerifyDeviceAsync( userId, verificationCodeEntry.Text );

                    if( !verification.IsSuccess() ){

                        message = Localization.GetText( DecodeString( "\u00AD\u0099\u0096\u0092ij:ZAJ_BP1b\u0007-\u000E.\u000E\u0015\tëùÓìÔÏíÚØ¦\u009C´ª¶\u0080\u0084\u0097\u009Awc~vYGDX^&", "" ), 0, false );

                        loginWindow.Message = message;
                        loginWindow.ShowView<LoginView>( ViewTransition.Back );

                        return;
                    }

                    // Records the successful verification on the local account and saves it.
                    account.IsVerified = true;

                    UserAccounts.Instance.SaveAccount( userId, true );
                }

                UserAccounts.CurrentUserId = userId;

                loginWindow.UserId = userId;

                // Set before Close, so that this close runs with ExitOnClose off.
                loginWindow.ExitOnClose = false;

                loginWindow.Close();

                // The active tab is captured before OpenUser, so the reload targets the tab that
                // was active beforehand; without a main view, a new main window is created
                // instead.
                if( MainView.Instance != null ){

                    WorkspaceTab activeTab = MainView.Workspace.Tabs.ActiveTab;

                    MainView.Workspace.OpenUser( userId, false );

                    activeTab.Reload();
                }else{

                    MainView.CreateWindow( null ).Show();
                }

                return;
            }

            // When neither path produced a message, a default text is used.
            if( message == null ){

                message = DecodeString( "\u0017'5/.\0\u000F\u0007\u001Få¨ãùúÍÅ\u0092Ü²µ¡§", "Îü|ùår<{]õ" );
            }

            // Text from the marker onward describes an action. It is cut off the message, its
            // first and last characters are dropped, and it is split on '|'. For trimmed text
            // x|y|z, ShowErrorAction gets y and z, and x is unused; any other part count is logged
            // as an error.
            int actionIndex = message.IndexOf( DecodeString( "", "·ÅÃç ä(Ú" ) );

            if( actionIndex != -1 ){

                string action = message.Substring( actionIndex );

                message = message.Substring( 0, actionIndex );

                action = action.Substring( 1, action.Length - 2 );

                string[] parts = action.Split( '|' );

                if( parts.Length != 3 ){

                    log.Error( StringFormatter.Format( DecodeString( "B|oAKGQ\u001C!?%,0\u0008M\u0007\u000Fðàþð¾ÃÞÜ×á»ª¤«\u0081\u0099Ò\u00821u", "yYÎiz\u009BÂ±¼\u0019b]Â" ), action ), 241 );
                }else{

                    loginWindow.ShowErrorAction( parts[1], parts[2] );
                }
            }

            // Runs after the message handling above, passing the id captured from the failed
            // response.
            if( failureReason == LoginFailureReason.RequiresVerification ){

                loginWindow.HandleUnverifiedAccount( userId );
            }

            loginWindow.Message = message;
            loginWindow.ShowView<LoginView>( ViewTransition.Back );
        }

    }
}
