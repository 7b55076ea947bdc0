/*
 * ButtonDialog builds the button row of a dialog on top of BaseDialog's OkButton, CancelButton,
 * LeftButtons and RightButtons. Each button's Clicked event is wired to an action supplied by the
 * caller, or to CancelAction for the cancel button. Default labels come from Localization.GetText
 * applied to strings passed through the private Decrypt routine.
 */
namespace WelreLio.Dialogs
{
    public class ButtonDialog : BaseDialog
    {
        public ButtonDialog()
        {
        }

        public void SetOkButton(System.Action onOk)
        {
            SetOkButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("6\u000Eöýÿù°êç", "\u001DÀAU¸\u000B*"), 0, false), onOk);
        }

        public void SetOkButton(string text, System.Action onOk)
        {
            OkButton = new DialogButton(text);
            // && binds tighter than ||, so Windows is marked default at any version, while Mac
            // needs OS major version 14 or higher; on any other platform IsDefault is left unset.
            if (WelreLio.Core.Platform.IsWindows || WelreLio.Core.Platform.IsMac && System.Environment.OSVersion.Version.Major >= 14)
            {
                OkButton.IsDefault = true;
            }
            OkButton.Clicked += (object sender, System.EventArgs e) =>
            {
                onOk.Invoke();
            };
            // The same delegate is also kept in OkAction, so it can be reached without going
            // through the button.
            OkAction = onOk;
        }

        public void AddCancelButton()
        {
            CancelButton = new DialogButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("", ""), 0, false));
            CancelButton.Clicked += (object sender, System.EventArgs e) =>
            {
                // CancelAction is read when the click happens, not when the button is added, so it
                // can be assigned after AddCancelButton.
                CancelAction.Invoke();
            };
            LeftButtons.Add(CancelButton);
        }

        public void AddLeftButton(string text, System.Action onClick)
        {
            Xwt.Button button = new DialogButton(text);
            button.Clicked += (object sender, System.EventArgs e) =>
            {
                onClick.Invoke();
            };
            LeftButtons.Add(button);
        }

        public void AddRightButton(string text, System.Action onClick)
        {
            Xwt.Button button = new DialogButton(text);
            button.Clicked += (object sender, System.EventArgs e) =>
            {
                onClick.Invoke();
            };
            RightButtons.Add(button);
        }

        /// <summary>
        /// Seed is the sum of the first four key characters, and each character is XORed with (seed
        /// + i*7) % 255, since % binds tighter than ^; for example, a seed of 300 at index 2 gives
        /// (300+14)%255 = 59.
        /// </summary>
        private static string Decrypt(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
