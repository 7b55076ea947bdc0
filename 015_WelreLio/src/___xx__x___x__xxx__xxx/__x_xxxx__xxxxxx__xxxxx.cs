/*
 * Builds a vertical panel with an access key entry, a button and a link, shown inside the popup
 * passed to the constructor. Pressing Enter in the entry, clicking the button, or pressing Enter
 * on the button when a static flag is set all run one recovery routine. That routine clears the
 * popup's message, switches the popup's content, waits a second, and passes the entered text to a
 * service held by the popup. On success it switches the popup to another content type; on failure
 * it shows this panel type again with the first error. Visible texts come from GetText applied to
 * strings run through a local XOR routine.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using static WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    /// <summary>
    /// 账户找回
    /// </summary>
    public sealed class __x_xxxx__xxxxxx__xxxxx : VBox
    {
        /// <summary>
        /// 弹窗
        /// </summary>
        private readonly ____x___x_x_x__x___xxxx _popup;
        //访问密钥
        private readonly TextEntry _accessKeyEntry;
        /// <summary>
        /// 只能通过构造函数初始化，保证仅传入Stage弹窗当前对象
        /// </summary>
        /// <param name="popup">弹窗</param>
        public __x_xxxx__xxxxxx__xxxxx(
            ____x___x_x_x__x___xxxx popup)
        {
            // The popup reference is kept because every later content switch and the error message
            // go through it.
            _popup = popup;
            HeightRequest = 110d;
            WidthRequest = 260d;
            // 访问密钥输入框
            _accessKeyEntry = new ___xxxxx_xx_______xxx_();
            _accessKeyEntry.HeightRequest = 28d;
            _accessKeyEntry.PlaceholderText = GetText(Decode("¶\u0090`d`q3hDUP.i\u001B&9\u0011\u0004\u0010\u0015\u001AÉÿÑöÃÀÜ", "ё1"), 0, false);
            _accessKeyEntry.HorizontalPlacement = WidgetPlacement.Fill;
            // Enter is handled on key release, so recovery runs once per release rather than
            // repeating while the key is held.
            _accessKeyEntry.KeyReleased += AccessKeyEntry_KeyReleased;
            // 账户注册按钮
            var register = new _xxx__xxxx__xxxx_xx_xx__(GetText(Decode("ҪαҕИэ√щϢљ", "x0\u00888`á/Y"), 0, false));
            register.HeightRequest = 28d;
            register.HorizontalPlacement = WidgetPlacement.Fill;
            register.Clicked += RegisteSureButton_Clicked;
            //指定链接
            var link = new LinkLabel(GetText(Decode("t^_)#4t-\u0007\u0008\u001F\u0013ªÇýþÉÉ", ""), 0, false));
            link.HorizontalPlacement = WidgetPlacement.Center;
            link.MarginTop = 10d;
            // The link ignores the URL event data and only asks the popup to swap its content,
            // passing the type and value shown.
            link.NavigateToUrl += (_, _) => _popup._xx__xxx_xxx_x_x__x___x<_xxxxx__x_x_x_x__xxx_>(___xxxx_xxx____x_x___x._x_xx___xxx_x__xx_xxx);
            PackStart(_accessKeyEntry);
            PackStart(register);
            PackStart(link, true);
            _accessKeyEntry.SetFocus();
            // Enter on the button is wired only when this static flag is true; otherwise the
            // button reacts to clicks alone.
            if (_x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx)
            {
                register.KeyReleased += RegisteSureButton_KeyReleased_;
            }
        }

        /// <summary>
        /// 注册按钮点击事件
        /// </summary>
        private async void RegisteSureButton_Clicked(object sender, EventArgs e)
        {
            await RecoverAccountAsync();
        }

        /// <summary>
        /// 键盘事件
        /// </summary>
        private async void AccessKeyEntry_KeyReleased(object sender, KeyEventArgs e)
        {
            // Both the main Enter key and keypad Enter start recovery; any other key is ignored.
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                await RecoverAccountAsync();
            }
        }

        /// <summary>
        /// 键盘事件
        /// </summary>
        private async void RegisteSureButton_KeyReleased_(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                await RecoverAccountAsync();
            }
        }

        /// <summary>
        /// 访问密钥找回账户
        /// </summary>
        private async Task RecoverAccountAsync()
        {
            // The message is blanked before switching, so an earlier error does not carry into the
            // next view.
            _popup.__x_x__xxx_x_xxx_x___xxx = "";
            _popup._xx__xxx_xxx_x_x__x___x<_xxxx___xx__xxxxxxx____x>(___xxxx_xxx____x_x___x.__x_x_x_x_xxxxxxxxxxxx_);
            //添加一点点延迟，防止点击按钮快速反馈，用户实际没操作
            await Task.Delay(1000);
            // The entry text is passed as it stands, empty included, with no trimming or check
            // here.
            var result = await _popup._xxx_x_xx___x___x__xxx__._xx__xxx_____x__xxxx__x_(_accessKeyEntry.Text);
            if (result._xxx__x_xxxx__xxxxxx_xx())
            {
                _popup._xx__xxx_xxx_x_x__x___x<_xxx_xx___xx__xxxx___xxx>(___xxxx_xxx____x_x___x.__x_x_x_x_xxxxxxxxxxxx_);
            }
            else
            {
                // Only the first error is kept; an empty error list yields an empty message, and
                // this panel type is then shown again.
                _popup.__x_x__xxx_x_xxx_x___xxx = result.Errors.FirstOrDefault() ?? "";
                _popup._xx__xxx_xxx_x_x__x___x<__x_xxxx__xxxxxx__xxxxx>(___xxxx_xxx____x_x___x._x_xx___xxx_x__xx_xxx);
            }
        }

        /// <summary>
        /// 解密字符串
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, cast to char, so it wraps at
            // 65536.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + 7i) mod
                // 255. For example, seed 300 gives mask 45 at i=0 and 52 at i=1. Running the
                // result through again with the same key restores the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
