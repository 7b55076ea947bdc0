/*
 * Builds a compact form with one entry, a full-width button and a centred link, and sends the
 * entered text to a service held by the host. Clicking the button, Return or keypad Enter in the
 * entry, and on Windows either key on the button all run SubmitAsync. It clears the host's message
 * field, calls the host's generic method with an intermediate type and waits a second. It then
 * passes a success type, or stores the first error and passes this form's own type.
 */
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio.garvabex;

namespace WelreLio._xxx_x_x_____xx____x__x {
	public sealed class __xx_x__xxx_xx__x___x__x : VBox {
		private readonly TextEntry emailEntry;
		private readonly _x_x__x____xx_xxxx_x_x_x host;
		public __xx_x__xxx_xx__x___x__x(_x_x__x____xx_xxxx_x_x_x owner) {
			host = owner;
			HeightRequest = 110;
			WidthRequest = 260;
			emailEntry = new _x_x_xx___x_xxxx_x__xx__ { HeightRequest = 28, PlaceholderText = _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode(@"
        Æ¾¿ëÀ ï¤EtÕ
      ", "Û¾Ëè\u00A0EtÕ"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
			emailEntry.KeyReleased += OnEmailKeyReleased;
			var sendButton = new __xxx_____x__x_x_x___(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("öÐ¡«¡²ò¯\u0085\u0096\u0091n)]prGo\\YV*", ""), 0, false))
			{
				HeightRequest = 28,
				HorizontalPlacement = WidgetPlacement.Fill
			};

			sendButton.Clicked += new System.EventHandler(OnSendClicked);
			var link = new LinkLabel(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Decode("\t=:\u000E\u0006\u0017Y2êëúô\u008FäÀÑÔª", "¯®¯?\u0096GsÖ<Öq"), 0, false))
			{
				HorizontalPlacement = WidgetPlacement.Center,
				MarginTop = 10
			};

			link.NavigateToUrl += new System.EventHandler<NavigateToUrlEventArgs>((object sender, NavigateToUrlEventArgs e)
				=> host.__xx_x_xxx_x__xx_x_xx___<_xx_x____x_x_xx_xx_xxx_>(_xx_xx__x_xxxx_x_xx_xxx_._x_xxx__x__x__xxxx__x_x));
			PackStart(emailEntry);
			PackStart(sendButton);
			PackStart(link, true);
			emailEntry.SetFocus();
			// Key handling on the button is wired only on Windows; elsewhere only the click and
			// the entry's key handler submit.
			if (_x________xxxx_x_x_x__x.IsWindows)
				sendButton.KeyReleased += OnSendButtonKeyReleased;
		}
		private async void OnSendClicked(object sender, System.EventArgs e) {
			await SubmitAsync();
		}
		private async void OnEmailKeyReleased(object sender, KeyEventArgs e) {
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
				await SubmitAsync();
			}
		}
		private async void OnSendButtonKeyReleased(object sender, KeyEventArgs e) {
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
				await SubmitAsync();
			}
		}
		/// <summary>
		/// Every trigger shares this method; the handlers are async void, so an exception from here
		/// surfaces on the UI context and is not returned to a caller.
		/// </summary>
		private async Task SubmitAsync() {
			host._xx__xxx__xxx_xxxx___x__ = "";
			host.__xx_x_xxx_x__xx_x_xx___<_x__xx__xxxx_xx_x_x_____>(_xx_xx__x_xxxx_x_xx_xxx_.__x_xx_xxxxxxxx__x___xx_);
			await Task.Delay(1000);

			// Call the endpoint and get a response
			var response = await host._x___x_x____xx_x____x_x_
				._xx_xxxx___x_x__xx_x(emailEntry.Text);

			// On failure only the first error is kept; an empty error list leaves the message as
			// an empty string.
			if (response._xx_x_xxxx__x_x_xxx_x__())
				host.__xx_x_xxx_x__xx_x_xx___<_x____xxx_xxx_____x_x_x_>(_xx_xx__x_xxxx_x_xx_xxx_.__x_xx_xxxxxxxx__x___xx_);
			else {
				host._xx__xxx__xxx_xxxx___x__ = response.Errors.FirstOrDefault() ?? "";
				host.__xx_x_xxx_x__xx_x_xx___<__xx_x__xxx_xx__x___x__x>(_xx_xx__x_xxxx_x_xx_xxx_._x_xxx__x__x__xxxx__x_x);
			}
		}
		/// <summary>
		/// XORs each char with (seed + i*7) % 255, where seed is the sum of the key's first four
		/// chars cut to 16 bits; for seed 100 the char at index 2 is XORed with 114.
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
