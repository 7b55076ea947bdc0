/*
 * Builds a registration form of six text and password entries, two option checkboxes, a create
 * button and a link, and checks the input locally before sending it to the host's service.
 * Clicking the button, Return in the confirm-password entry, or on Windows Return on the button
 * all run SubmitAsync. ValidateInput stops at the first failing field and writes one message into
 * the host's message field, and then nothing is sent. A valid form clears that field, calls the
 * host's generic method with an intermediate type, waits one second and passes the field values
 * and checkbox states to the service. On success a different type is passed; on failure the first
 * error is stored and this form's type is passed again.
 */
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio.garvabex;
namespace WelreLio._xxx_x_x_____xx____x__x {
	public class _xxxx_x_xx_x_x_xx__xxx__ : VBox {
		private readonly _x_x__x____xx_xxxx_x_x_x host;
		private readonly TextEntry firstNameEntry;
		private readonly TextEntry lastNameEntry;
		private readonly TextEntry emailEntry;
		private readonly TextEntry organizationEntry;
		private readonly PasswordEntry passwordEntry;
		private readonly PasswordEntry confirmPasswordEntry;
		private readonly CheckBox firstOptionCheck;
		private readonly CheckBox secondOptionCheck;
		public _xxxx_x_xx_x_x_xx__xxx__(_x_x__x____xx_xxxx_x_x_x owner) {
			host = owner;
			// The form is 40 units taller when the UI testing flag is set, 310 instead of 270.
			HeightRequest = _x________xxxx_x_x_x__x.UiTestingEnabled
				? 310
				: 270;
			WidthRequest = 260;
			firstNameEntry = new _x_x_xx___x_xxxx_x__xx__ { HeightRequest = 28, PlaceholderText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("\u0004./93\u0004D=\u0017\u0018ïãºÝËÛÃÃð¤¡¶", ""), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
			lastNameEntry = new _x_x_xx___x_xxxx_x__xx__ { HeightRequest = 28, PlaceholderText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode(@"
        Ù!+p¾s:»
      ", "+!+p¾s:»"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
			emailEntry = new _x_x_xx___x_xxxx_x__xx__ { HeightRequest = 28, PlaceholderText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("\u007F+(<89K \u001C\u001Dèæ¡ÓðÅÂÞ", ""), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
			organizationEntry = new _x_x_xx___x_xxxx_x__xx__ { HeightRequest = 28, PlaceholderText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("lFWQ+,|\u0015\u000F\0\u0007\u001BRÖùôêñÇÀÑ", ""), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
			passwordEntry = new ___xxxxxx__x_x_x___x___ { HeightRequest = 28, PlaceholderText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("k_\\($5w,\u0008\t\u001C\u0012\u00ADÚðëìÑÂÆß", "Îæ\u0007r°¸\u0085¸c"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
			confirmPasswordEntry = new ___xxxxxx__x_x_x___x___ { HeightRequest = 28, PlaceholderText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("	\r\0\\\u001BR9â­¢Ú¶Ñ½¬ÉÔáÍÊÕ¹", ""), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
			// The first option starts checked and the second unchecked; their states at submit
			// time become the two boolean arguments of the service call.
			firstOptionCheck = new __x_xx__xxxxx__x__x(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("ìÆ×Ñ«¬ü\u0095\u008F\u0080\u0087\u009BÒJnejLBZAY1", ""), 0, false))
			{
				State = CheckBoxState.On,
				MarginTop = MarginBottom = 3,
				VerticalPlacement = WidgetPlacement.Center
			};
			secondOptionCheck = new __x_xx__xxxxx__x__x(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("F`q{qB\u0002\u007FU&!!x\u0014\n\u001F\u0017\u000BåôúðøêÄåÝÞ«\u008F¦º\u008B\u0087", ""), 0, false))
			{
				State = CheckBoxState.Off,
				MarginTop = MarginBottom = 3,
				VerticalPlacement = WidgetPlacement.Center
			};
			var createButton = new __xxx_____x__x_x_x___(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode(@"
        
      ", ""), 0, false))
			{
				HeightRequest = 28,
				HorizontalPlacement = WidgetPlacement.Fill
			};
			createButton.Clicked += new System.EventHandler(OnCreateClicked);
			var link = new LinkLabel(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode(@"
        ­ëì/í  äÅÌÏáÉ¢, ãÀÑÒãÁ×È§è¥¿Ë»º¨Ê«¨®²¬ãÑ
      ", "&\u0080?}¬gÁýB"), 0, false))
			{
				HeightRequest = 28,
				HorizontalPlacement = WidgetPlacement.Center,
				MarginTop = 10
			};
			link.NavigateToUrl += new System.EventHandler<NavigateToUrlEventArgs>((object sender, NavigateToUrlEventArgs e)
				=> host.__xx_x_xxx_x__xx_x_xx___<_xx_x____x_x_xx_xx_xxx_>(_xx_xx__x_xxxx_x_xx_xxx_._x_xxx__x__x__xxxx__x_x));
			PackStart(firstNameEntry);
			PackStart(lastNameEntry);
			PackStart(emailEntry);
			PackStart(organizationEntry);
			PackStart(passwordEntry);
			PackStart(confirmPasswordEntry);
			var optionsBox = new HBox
			{
				HeightRequest = 28,
				HorizontalPlacement = WidgetPlacement.Center
			};
			optionsBox.PackStart(firstOptionCheck);
			optionsBox.PackStart(secondOptionCheck);
			PackStart(optionsBox);
			PackStart(createButton);
			PackStart(link);
			// Focus starts on the first name field, which is also the first field validated.
			firstNameEntry.SetFocus();
			confirmPasswordEntry.KeyReleased += OnConfirmPasswordKeyReleased;
			// Off Windows the link cannot take focus, so keyboard traversal skips it; on Windows
			// the button also handles Return.
			if (_x________xxxx_x_x_x__x.IsWindows)
				createButton.KeyReleased += OnCreateButtonKeyReleased;
			else link.CanGetFocus = false;
		}

		private async void OnCreateClicked(object sender, System.EventArgs e) {
			await SubmitAsync();
		}

		/// <summary>
		/// Event handler for the 'KeyReleased' event.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">The event arguments for the 'KeyReleased' event.</param>
		private async void OnConfirmPasswordKeyReleased(object sender, KeyEventArgs e) {
			// Check if the key that was released is the Enter key
			if (e.Key.Equals(Key.Return)) {
				await SubmitAsync();
			}
		}
		/// <summary>
		/// Only Key.Return submits here, so keypad Enter is ignored.
		/// </summary>
		private async void OnCreateButtonKeyReleased(object sender, KeyEventArgs e) {
			// Check if the key that was released is the Enter key
			if (e.Key.Equals(Key.Return)) {
				await SubmitAsync();
			}
		}
		/// <summary>
		/// Invalid input returns at once, leaving only the message that ValidateInput already set
		/// on the host.
		/// </summary>
		private async Task SubmitAsync() {
			if (ValidateInput()) {
				host._xx__xxx__xxx_xxxx___x__ = "";
				host.__xx_x_xxx_x__xx_x_xx___<_x__xx__xxxx_xx_x_x_____>(_xx_xx__x_xxxx_x_xx_xxx_.__x_xx_xxxxxxxx__x___xx_);
				// The fixed one-second pause runs after the intermediate call and before the
				// service request, so every valid submit takes at least one second.
				await Task.Delay(1000);

				// Call the endpoint and get a response
				var response = await host._x___x_x____xx_x____x_x_
					.___x_xxx_x_x__x_x_x_xx__(
						emailEntry.Text,
						passwordEntry.Password,
						firstNameEntry.Text,
						lastNameEntry.Text,
						organizationEntry.Text,
						firstOptionCheck.State == CheckBoxState.On,
						secondOptionCheck.State == CheckBoxState.On,
						_xxx_____xxx__x___x_x_xx.__x__x_xxx____xx_____xx
					);

				// An empty error list leaves the stored message empty rather than null.
				if (response._xx_x_xxxx__x_x_xxx_x__())
					host.__xx_x_xxx_x__xx_x_xx___<_x____xxx_xxx_____x_x_x_>(_xx_xx__x_xxxx_x_xx_xxx_.__x_xx_xxxxxxxx__x___xx_);
				else {
					host._xx__xxx__xxx_xxxx___x__ = response.Errors.FirstOrDefault() ?? "";
					host.__xx_x_xxx_x__xx_x_xx___<_xxxx_x_xx_x_x_xx__xxx__>(_xx_xx__x_xxxx_x_xx_xxx_._x_xxx__x__x__xxxx__x_x);
				}
			}
		}
		/// <summary>
		/// Checks run in a fixed order and the first failure wins, so a form with both a blank last
		/// name and a short password reports only the last name.
		/// </summary>
		private bool ValidateInput() {
			if (string.IsNullOrWhiteSpace(firstNameEntry.Text)) {
				host._xx__xxx__xxx_xxxx___x__ = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("£óøù³òÊËüÉâì§îöæøçÔÈæÌÃÐýý", ""), 0, false);
				return false;
			}
			if (string.IsNullOrWhiteSpace(lastNameEntry.Text)) {
				host._xx__xxx__xxx_xxxx___x__ = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("3ó£éÞÕÛíÌ×", "¥5ôùæ5mÕ¼óÕ"), 0, false);
				return false;
			}
			if (string.IsNullOrWhiteSpace(emailEntry.Text)) {
				host._xx__xxx__xxx_xxxx___x__ = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("ÞÈÉÃÙÚê\u0087½¾\u0089\u0089À¸\u0095wx{wGbCTU/", "\u008A¦\\\rÇêê+\u008AÌ"), 0, false);
				return false;
			}
			// Email format is tested only after the blank check, so a blank address gets the blank
			// message, not the format message.
			if (!_x__x____xx___x__x_xx_x_._xxxx______x_xx___xx_xx._x_x_xxxx___x_xxxxxx_(emailEntry.Text)) {
				host._xx__xxx__xxx_xxxx___x__ = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("³\u0097ga{|\u000Ce_PW+b\u001A4\u0017\t\u0003\u001F\u0019ÁæóðÌ", "1;@KlhÅ\u0005f\u000BW"), 0, false);
				return false;
			}
			if (string.IsNullOrWhiteSpace(organizationEntry.Text)) {
				host._xx__xxx__xxx_xxxx___x__ = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("i]Z.&7y\u0012\n\u000B\u001A\u0014¯ÅæåîÍÅÕì³¢¼»½\u008E\u008F", "\u0095ês9å8\""), 0, false);
				return false;
			}
			// The whitespace test runs first and short-circuits, so Length is never read on a null
			// password; a 7-char password fails, an 8-char one passes, and eight spaces fail as
			// whitespace.
			if (string.IsNullOrWhiteSpace(passwordEntry.Password) || passwordEntry.Password.Length < 8) {
				host._xx__xxx__xxx_xxxx___x__ = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("O{xLHI\u001Bp,-86q/\u0003\u0002\u001AîàôÇÿÖßÄÕ³¬", ""), 0, false);
				return false;
			}
			// string.Equals compares ordinally and case-sensitively; Password is known non-null
			// here from the previous check.
			if (!passwordEntry.Password.Equals(confirmPasswordEntry.Password)) {
				host._xx__xxx__xxx_xxxx___x__ = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("\u00173\0\u0004\0\u0011SÈäõðÎ\u0089þÔÏ°½¾ª»\u0095©\u009Bµl~\\ykEE", "Å\u001E{ó1qÇ\u008C"), 0, false);
				return false;
			}
			return true;
		}
		/// <summary>
		/// XORs each char with (seed + i*7) % 255, seed being the key's first four chars summed and
		/// cut to 16 bits; applying it twice with the same key returns the input.
		/// </summary>
		private static string Decode(string text, string key) {

			char seed = (char)(key[0] + key[1] + key[2] + key[3]);

			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(
					chars[i]
					^ ((seed + i * 7) % 255));
			return new string(chars);

		}
	}
}
