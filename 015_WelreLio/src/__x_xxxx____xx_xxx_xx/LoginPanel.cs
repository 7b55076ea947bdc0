/*
 * Builds a fixed-size login form with email and password entries, a verification-code entry that
 * starts hidden, a login button and two links that switch the window to other views. Clicking
 * login, or releasing Enter in any entry, runs LoginAsync. LoginAsync shows a progress view and
 * tries an online sign-in, falling back to a local one. It may ask for a code on a later
 * submission, and on success it closes the window and passes the user id on.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
	public class LoginPanel : VBox
	{
		/// <summary>
		/// Used by LoginAsync for its message field, view switching and service. The link delegates
		/// use the constructor's window parameter, which is the same object.
		/// </summary>
		private readonly _xx_xxx__x_xxx_x_x_xxx loginWindow;

		private TextEntry emailEntry;

		private PasswordEntry passwordEntry;

		/// <summary>
		/// Shown only when LoginAsync finds the flag set on the signed-in user. Its text is sent
		/// for verification on the next submission.
		/// </summary>
		private TextEntry verificationCodeEntry;

		public LoginPanel(_xx_xxx__x_xxx_x_x_xxx window, string email)
		{
			loginWindow = window;
			base.HeightRequest = 170.0;
			base.WidthRequest = 260.0;
			emailEntry = new _xx___xxx_x__xxxx_xx();
			emailEntry.HeightRequest = 28.0;
			emailEntry.Text = email;
			emailEntry.PlaceholderText = _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("", ""), 0, false);
			emailEntry.HorizontalPlacement = WidgetPlacement.Center;
			emailEntry.KeyReleased += OnEmailKeyReleased;
			passwordEntry = new ___xx__xx__xx__xxxxxx_xx();
			passwordEntry.HeightRequest = 28.0;
			passwordEntry.PlaceholderText = _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("", "rM\r\u001C5Õînª"), 0, false);
			passwordEntry.HorizontalPlacement = WidgetPlacement.Center;
			passwordEntry.KeyReleased += OnPasswordKeyReleased;
			verificationCodeEntry = new _xx___xxx_x__xxxx_xx();
			verificationCodeEntry.HeightRequest = 28.0;
			verificationCodeEntry.PlaceholderText = DecodeString("", "b\u001BÛïä\u0081n@w¥\u0016");
			verificationCodeEntry.Visible = false;
			verificationCodeEntry.HorizontalPlacement = WidgetPlacement.Center;
			verificationCodeEntry.KeyReleased += OnVerificationCodeKeyReleased;
			LinkLabel firstLinkLabel = new LinkLabel(_xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("2\u0014åçýþ\u008EëÁÒÕ\u00ADä\u0097·\u00AD\u0081\u0082\u0080«bybopTI", "Ö8+<[F¡O"), 0, false));
			firstLinkLabel.HeightRequest = 28.0;
			firstLinkLabel.HorizontalPlacement = WidgetPlacement.End;
			firstLinkLabel.MarginTop = 10.0;
			// Both links clear the window's message field before switching view, just as
			// LoginAsync does before showing its progress view.
			firstLinkLabel.NavigateToUrl += delegate
			{
				window.___x__xx_xx_x_x_xx = "";
				window.__xxxxxx_x_x__x____x__x<ResetPasswordView>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx_____x_x__x_xxx);
			};
			LinkLabel secondLinkLabel = new LinkLabel(_xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("O{xLHI\u001Bp,-86q%\u001F\u0011\u001AöìÑôýÊÙÝÎ", "Ñ\u000Eî<t#h\u009Ezáê"), 0, false));
			secondLinkLabel.HeightRequest = 28.0;
			secondLinkLabel.HorizontalPlacement = WidgetPlacement.End;
			secondLinkLabel.NavigateToUrl += delegate
			{
				window.___x__xx_xx_x_x_xx = "";
				window.__xxxxxx_x_x__x____x__x<__xx__xx_x____x_xx___xx_>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx_____x_x__x_xxx);
			};
			Button loginButton = new _x_xx__xxxxxx_x_x_x_xx_x(_xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("ÊüýÏÅÖ\u0096ó©ª½µÌ¥\u009F\u0090\u0097h", "ï=\u000ES5|¬p\u009E\"\u008BÏ½"), 0, false));
			loginButton.HeightRequest = 28.0;
			loginButton.HorizontalPlacement = WidgetPlacement.Center;
			loginButton.Clicked += OnLoginButtonClicked;
			// The packing order fixes the vertical layout: the three entries, then the button,
			// then the links.
			PackStart(emailEntry, false);
			PackStart(passwordEntry, false);
			PackStart(verificationCodeEntry, false);
			PackStart(loginButton, false);
			PackStart(firstLinkLabel, false);
			PackStart(secondLinkLabel, false);
			// Focus goes to the email entry when it is empty and otherwise to the password, so
			// with a prefilled email the user can type the password at once.
			______x__x_xxx_x____x_.__x_x__x_x_x_x__xxxx__x_(10, delegate
			{
				if (emailEntry.Text == "")
				{
					emailEntry.SetFocus();
				}
				else
				{
					passwordEntry.SetFocus();
				}
				return false;
			});
			// When this flag is set, the login button also reacts to Enter, and the early return
			// leaves both links focusable. Otherwise both links are taken out of keyboard focus.
			if (_x___x_xxxxxxxxxxxx_x__x.__x_xx_x_xx_xx____x__xxx)
			{
				loginButton.KeyReleased += OnLoginButtonKeyReleased;
				return;
			}
			firstLinkLabel.CanGetFocus = false;
			secondLinkLabel.CanGetFocus = false;
		}

		/// <summary>
		/// Event handlers must return void, so each one awaits LoginAsync directly, and an
		/// exception thrown by it is not caught here.
		/// </summary>
		private async void OnLoginButtonClicked(object sender, EventArgs e)
		{
			await LoginAsync();
		}

		/// <summary>
		/// Only Return and keypad Enter submit the form; other keys are ignored.
		/// </summary>
		private async void OnEmailKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
			{
				await LoginAsync();
			}
		}

		/// <summary>
		/// XORs each character with a mask derived from the key. The first four key characters are
		/// summed into a seed, truncated to 16 bits by the char cast, and character i is XORed with
		/// (seed + 7*i) % 255. Only the low eight bits change. For a seed of 300, character 0 is
		/// XORed with 45 and character 1 with 52, and applying the method twice with the same key
		/// gives back the input.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The remainder is taken before the XOR because % binds more tightly than ^.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private async void OnPasswordKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
			{
				await LoginAsync();
			}
		}

		private async void OnVerificationCodeKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
			{
				await LoginAsync();
			}
		}

		private async void OnLoginButtonKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
			{
				await LoginAsync();
			}
		}

		/// <summary>
		/// Each path that returns normally either closes the window or switches back to a
		/// LoginPanel with the window's message field set.
		/// </summary>
		private async Task LoginAsync()
		{
			loginWindow.___x__xx_xx_x_x_xx = "";
			loginWindow.__xxxxxx_x_x__x____x__x<LoginProgressPanel>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx_____x_x__x_xxx);
			// Keeps the progress view on screen for half a second before any sign-in call.
			await Task.Delay(500);
			bool loggedIn = false;
			string message = null;
			Guid userId = Guid.Empty;
			____x__x_____x__x_xxxxxx failureReason = ____x__x_____x__x_xxxxxx.None;
			bool useOfflineLogin = false;
			// When this service check returns false, no online attempt is made and the local
			// sign-in is used.
			if (!loginWindow._x__xx__xxx__xxxxx___x_._xx_x_xxxx____x___xxxx())
			{
				useOfflineLogin = true;
			}
			else
			{
				_xxx__xxxx_x_xxx__x__xxx result = await loginWindow._x__xx__xxx__xxxxx___x_.__x_xx_x__xxxxx_xxx_xxxx(emailEntry.Text, passwordEntry.Password);
				// The user id is taken whenever account info is present, even on failure, so the
				// AccountNotActivated branch below can use it.
				if (result.AccountInfo != null)
				{
					userId = result.AccountInfo.UserId;
				}
				if (((_xxx___xxxx__xx_xx_x__x_<_xxx__xxxx_x_xxx__x__xxx>)result)._xxx___x_x__x_x__x_x__x_())
				{
					loggedIn = true;
					___xx_x__xxxx_xxx___x__x.___x_x__x_xxxx__x_xxx_xx(result, ((__x_xxx_x______xxx___)loginWindow.__x_x____xx_x_x_x_x__x).___xx___x_xxxx___x___xx_, passwordEntry.Password, true);
				}
				else
				{
					failureReason = result.FailureReason;
					// Only the first error text is kept. The failure reason decides the fallback
					// and activation branches.
					message = ((_xxx___xxxx__xx_xx_x__x_<_xxx__xxxx_x_xxx__x__xxx>)result).Errors[0];
					// Only ServiceUnavailable falls back to the local sign-in; any other failure
					// ends with the message shown.
					if (failureReason == ____x__x_____x__x_xxxxxx.ServiceUnavailable)
					{
						Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(DecodeString("\r=$2\u0016K\u001D\u0017\u00A0ôëçêÆØ\u0091ÜÊ´¤º¼Â\u0085\u009F\u0090\u0097h#4LKE\\\u0017_1867\u0011\u001CO\u001A\u0012çêþ¹ÌÈÉÜÒíê", "´u\"û¶<îQ") + message), 172);
						useOfflineLogin = true;
					}
				}
			}
			if (useOfflineLogin)
			{
				// Clearing the message first lets the out parameter alone decide what is shown.
				// The out parameter also overwrites userId.
				message = null;
				loggedIn = __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_._x__xx_xxxxx_xx_x__xx__x(emailEntry.Text, passwordEntry.Password, ((__x_xxx_x______xxx___)loginWindow.__x_x____xx_x_x_x_x__x).___xx___x_xxxx___x___xx_, out message, out userId);
			}
			if (loggedIn)
			{
				// Single throws unless exactly one stored user matches userId.
				___x_xxxx___x______xx__x user = __xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_._xx_x__x__xxx_xx___xx_x.Single((___x_xxxx___x______xx__x candidate) => candidate._xx_xxxx__xxxx__x___x == userId);
				if (user.__x___x_x___x__x____xxx)
				{
					// On the first successful submission the code entry is only revealed and the
					// login view is shown again. The code is checked on a later submission, which
					// signs in again before it reaches this point.
					if (!verificationCodeEntry.Visible)
					{
						verificationCodeEntry.Visible = true;
						message = _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("", "a\u008CÀ1ö\u0081äý"), 0, false);
						loginWindow.___x__xx_xx_x_x_xx = message;
						loginWindow.__xxxxxx_x_x__x____x__x<LoginPanel>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx___x_x_xx______xx);
						return;
					}
					// Verifying the code needs the service, so when its check fails the user is
					// sent back with a message; this step has no local path.
					if (!loginWindow._x__xx__xxx__xxxxx___x_._xx_x_xxxx____x___xxxx())
					{
						message = _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("MyvrJK\u001D{\"+ #3\u0010E;\u0017ôâüûù×éÞÖÑ£®\u00A0²\u008D\u0087¢\u0092\u008Fsdf~F", ""), 0, false);
						loginWindow.___x__xx_xx_x_x_xx = message;
						loginWindow.__xxxxxx_x_x__x____x__x<LoginPanel>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx___x_x_xx______xx);
						return;
					}
					if (!((_xxx___xxxx__xx_xx_x__x_<_x_x______x___xx_xxx__xx>)await loginWindow._x__xx__xxx__xxxxx___x_.__x__x_xxxxx___xxxxx_x_x(userId, verificationCodeEntry.Text))._xxx___x_x__x_x__x_x__x_())
					{
						message = _xxxxx__xxxxxxx_xx____xx.GetText(DecodeString("ÞÈÉÃÙÚê\u008A±º\u008F\u0092\u0080\u0081ÒP|}_ADZZN\u0002?%0\u001C\t\t\u0011-çûùñ÷ÆÍÇÓ®¦\u0089·´\u0088\u008E\u0096", ""), 0, false);
						loginWindow.___x__xx_xx_x_x_xx = message;
						loginWindow.__xxxxxx_x_x__x____x__x<LoginPanel>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx___x_x_xx______xx);
						return;
					}
					// Once the code is verified, the flag is set on the user and recorded with its
					// id.
					user.__xxx_xx_xxxxx_x_x_xxxx_ = true;
					__xx_x___xx_xxx_x____x._x_x_xx__xxx_x_x__xx_xx_._x____x_x_x_xx_x___xx_(userId, true);
				}
				// The id is stored globally and on the window, and the window flag is cleared,
				// before Close is called.
				__xx_x___xx_xxx_x____x.___xxx__x__xxxxxx__xxx_ = userId;
				loginWindow._____x_x__xxx____xx__xxx = userId;
				loginWindow._x_x__xx_xx__xxxxxxxxx_x = false;
				loginWindow.Close();
				// If the static member is non-null, its handler is read first, then the id is
				// passed on with false, and then the handler is invoked. Otherwise a new instance
				// is created with null and shown.
				if (_x___x__x_xxx_xxx__x__xx.___xxx__x__x____x_xx_ != null)
				{
					__xx_x__x_xxx__xxx_xxxxx handler = _x___x__x_xxx_xxx__x__xx.Current._____xx_____xx_x_x_x__x_._xxxx_x_x___x___x__xx_xx;
					_x___x__x_xxx_xxx__x__xx.Current.__xx______xxx_xxx_(userId, false);
					handler._xx__xxxxx___x_x_x__x();
				}
				else
				{
					_x___x__x_xxx_xxx__x__xx.CreateForUser(null).Show();
				}
				return;
			}
			// Fallback text for when neither sign-in left a message.
			if (message == null)
			{
				message = DecodeString("", "½ê£\tr\u0081Á§");
			}
			// Text from the marker onward is cut off the message. The first and last characters of
			// that tail are dropped and the rest is split on '|'. For a tail such as "(a|b|c)" the
			// parts are "a", "b" and "c", and only "b" and "c" go to the window. Any other part
			// count is logged instead.
			int index = message.IndexOf(DecodeString("", "<#Ñ\u0015\u0001"));
			if (index != -1)
			{
				string details = message.Substring(index);
				message = message.Substring(0, index);
				details = details.Substring(1, details.Length - 2);
				string[] parts = details.Split('|');
				if (parts.Length != 3)
				{
					Logger._x_xxx_xx__x__x____x___x(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(DecodeString("ÓÏÞÎÚÔ\u00A0ë°¬\u0094\u0093\u0081\u009BÜw\u007F`pN@\u000ESN,'q+:\u0014\u001B\u0011\t¢ò\u00A0ê", "Ô.JMeËhP\u0002éBaú"), details), 250);
				}
				else
				{
					string firstPart = parts[1];
					string secondPart = parts[2];
					loginWindow._x___xxxxx__x__x__xxxx_(firstPart, secondPart);
				}
			}
			// Called with the id from account info, which stays Guid.Empty when none was returned.
			if (failureReason == ____x__x_____x__x_xxxxxx.AccountNotActivated)
			{
				loginWindow.__xx_x_x__xx___xxxx__x(userId);
			}
			// A failed login always ends back on the login view showing the message.
			loginWindow.___x__xx_xx_x_x_xx = message;
			loginWindow.__xxxxxx_x_x__x____x__x<LoginPanel>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx___x_x_xx______xx);
		}

		/// <summary>
		/// Created when the class is first used; both logging calls in LoginAsync go through it.
		/// </summary>
		private static readonly ILogger Logger = __xxxx__xxx__xx____xxx_.GetLogger(DecodeString(";\u001E\u0018ÆùóðÎ\u0089êÐÏ¨¾¾¨ñª\u0082\u0093\u0092m\\x}h", "\u0089]\u001BmLü"));
	}
}
