using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.___x_xx_x___xx__x__x;
using Xwt;
using static WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    /// <summary>
    /// 用户账户视图
    /// </summary>
    public class SignUpGuiComponent : VBox
    {
        /// <summary>
        /// 弹窗
        /// </summary>
        private readonly ____x___x_x_x__x___xxxx _popup;
        //账户名称
        private readonly TextEntry _accountNameEntry;
        //联系邮箱
        private readonly TextEntry _emailEntry;
        //访问密钥
        private readonly TextEntry _accessKeyEntry;
        //安全访问码
        private readonly TextEntry _securityCodeEntry;
        //登陆密码
        private readonly PasswordEntry _passwordEntry;
        //确认密码
        private readonly PasswordEntry _confirmPasswordEntry;
        //创建新账户
        private readonly CheckBox _createAccountCheckBox;
        //记住密码
        private readonly CheckBox _rememberPasswordCheckBox;
        /// <summary>
        /// 只能通过构造函数初始化，保证仅传入Stage弹窗当前对象
        /// </summary>
        /// <param name="popup">弹窗</param>
        public SignUpGuiComponent(
            ____x___x_x_x__x___xxxx popup)
        {
            _popup = popup;
            //注册页面高度计算，需包含异常错误提示size：12
            HeightRequest = _x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac ? 310 : 270;
            WidthRequest = 260d;
            // 用户名称输入框
            _accountNameEntry = new ___xxxxx_xx_______xxx_();
            _accountNameEntry.HeightRequest = 28d;
            _accountNameEntry.PlaceholderText = GetText(Decode("\u0084®¯¹³\u0084Ä½\u0097gn`;ZJXBLq' 1", "еВ"), 0, false);
            _accountNameEntry.HorizontalPlacement = WidgetPlacement.Fill;
            // 联系邮箱输入框
            _emailEntry = new ___xxxxx_xx_______xxx_();
            _emailEntry.HeightRequest = 28d;
            _emailEntry.PlaceholderText = GetText(Decode("\u008F»¸\u008C\u0088\u0089Û°kl{w\u000EkOFH\r+<=", "\u001D(K;/e"), 0, false);
            _emailEntry.HorizontalPlacement = WidgetPlacement.Fill;
            // 访问密钥输入框
            _accessKeyEntry = new ___xxxxx_xx_______xxx_();
            _accessKeyEntry.HeightRequest = 28d;
            _accessKeyEntry.PlaceholderText = GetText(Decode("o[X,(){\u0010\u000C\r\u0018\u0016QÃàõòÎ", "A{\u009BÒiq6Ü;a©"), 0, false);
            _accessKeyEntry.HorizontalPlacement = WidgetPlacement.Fill;
            // 访问安全码
            _securityCodeEntry = new ___xxxxx_xx_______xxx_();
            _securityCodeEntry.HeightRequest = 28d;
            _securityCodeEntry.PlaceholderText = GetText(Decode("ёЄвпЄм", "Yþ\u008Eþ6\u009BhiI\u0082\u0012u'ºMö9"), 0, false);
            _securityCodeEntry.HorizontalPlacement = WidgetPlacement.Fill;
            _passwordEntry = new ___x_xxxxx___x_xxxxxx();
            _passwordEntry.HeightRequest = 28d;
            _passwordEntry.PlaceholderText = GetText(Decode("бїрп", "æ\u008Em}"), 0, false);
            _passwordEntry.HorizontalPlacement = WidgetPlacement.Fill;
            _confirmPasswordEntry = new ___x_xxxxx___x_xxxxxx();
            _confirmPasswordEntry.HeightRequest = 28d;
            _confirmPasswordEntry.PlaceholderText = GetText(Decode("CgtpLM\u001FtP!$:u!\u0006\u001E\u0011\u0017÷áÃûÒÛØÙÏ\u00A0", "U¹\u0097`e«B\u008D"), 0, false);
            _confirmPasswordEntry.HorizontalPlacement = WidgetPlacement.Fill;
            _createAccountCheckBox = new __xxx_x___xxxx_____x_xxx(GetText(Decode("ёЁЇйЉ║ћѓћёэїўљјбеірр", "ÌôFä\u0099ùÚßnþ·\u009B\u0092x"), 0, false));
            _createAccountCheckBox.State = CheckBoxState.On;
            _createAccountCheckBox.VerticalPlacement = WidgetPlacement.Center;
            _createAccountCheckBox.MarginTop = MarginBottom = 3d;
            _rememberPasswordCheckBox = new __xxx_x___xxxx_____x_xxx(GetText(Decode("\u00137\u0004\0\u001C\u001D¯ÄàñôÊ\u0085û×´¢¼°¯\u0097\u008F\u0095±nSktqaXPQQ", "\u0090ýéÞ$úÂH\u00A0å&:"), 0, false));
            _rememberPasswordCheckBox.State = CheckBoxState.Off;
            _rememberPasswordCheckBox.VerticalPlacement = WidgetPlacement.Center;
            _rememberPasswordCheckBox.MarginTop = MarginBottom = 3d;
            // 账户注册按钮
            var register = new _xxx__xxxx__xxxx_xx_xx__(GetText(Decode("брЈёет", "\u001C;ô\u00907\u0007MI´Í\u00A0Í:ï«"), 0, false));
            register.HeightRequest = 28d;
            register.HorizontalPlacement = WidgetPlacement.Fill;
            register.Clicked += RegisteSureButton_Clicked;
            //指定链接
            var link = new LinkLabel(GetText(Decode(" \u0002\u0013\u0015ïà\u00A0ÙóÄÃß\u0096ó©ª½µ", "\n{%¹ \u000BêÅ\u0086n"), 0, false));
            link.HeightRequest = 28d;
            link.HorizontalPlacement = WidgetPlacement.Center;
            link.MarginTop = 10d;
            link.NavigateToUrl += (_, _) => _popup._xx__xxx_xxx_x_x__x___x<_xxxxx__x_x_x_x__xxx_>(___xxxx_xxx____x_x___x._x_xx___xxx_x__xx_xxx);
            PackStart(_accountNameEntry);
            PackStart(_emailEntry);
            PackStart(_accessKeyEntry);
            PackStart(_securityCodeEntry);
            PackStart(_passwordEntry);
            PackStart(_confirmPasswordEntry);
            var hBox = new HBox
            {
                HeightRequest = 28d,
                HorizontalPlacement = WidgetPlacement.Center
            };
            hBox.PackStart(_createAccountCheckBox);
            hBox.PackStart(_rememberPasswordCheckBox);
            PackStart(hBox);
            PackStart(register);
            PackStart(link);
            _accountNameEntry.SetFocus();
            _confirmPasswordEntry.KeyReleased += RegisteSureButton_KeyReleased_;
            if (_x_x___xxx_xx___xxx__x_._______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx)
            {
                register.KeyReleased += RegisteSureButton_KeyReleased;
            }
            else
            {
                // 禁止注册窗口的可点击状态，只允许登陆窗口点击
                link.CanGetFocus = false;
            }

        }

        /// <summary>
        /// 注册按钮点击事件
        /// </summary>
        private async void RegisteSureButton_Clicked(object sender, EventArgs e)
        {
            await RegisterAsync();
        }

        /// <summary>
        /// 解密字符串
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// 键盘事件
        /// </summary>
        private async void RegisteSureButton_KeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                await RegisterAsync();
            }
        }

        /// <summary>
        /// 键盘事件
        /// </summary>
        private async void RegisteSureButton_KeyReleased_(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                await RegisterAsync();
            }
        }

        private async Task RegisterAsync()
        {
            if (ValidateInput())
            {
                _popup.__x_x__xxx_x_xxx_x___xxx = "";
                _popup._xx__xxx_xxx_x_x__x___x<_xxxx___xx__xxxxxxx____x>(___xxxx_xxx____x_x___x.__x_x_x_x_xxxxxxxxxxxx_);
                //添加一点点延迟，防止点击按钮快速反馈，用户实际没操作
                await Task.Delay(1000);
                var result = await _popup._xxx_x_xx___x___x__xxx__._xxx____xxx__xx_x_xxx___(
                    _accessKeyEntry.Text,
                    _passwordEntry.Password,
                    _accountNameEntry.Text,
                    _emailEntry.Text,
                    _securityCodeEntry.Text,
                    _createAccountCheckBox.State == CheckBoxState.On,
                    _rememberPasswordCheckBox.State == CheckBoxState.On,
                    Branding._x_xx__xx_xx_x______x__x);
                if (result._xxx__x_xxxx__xxxxxx_xx())
                {
                    _popup._xx__xxx_xxx_x_x__x___x<_xxx_xx___xx__xxxx___xxx>(___xxxx_xxx____x_x___x.__x_x_x_x_xxxxxxxxxxxx_);
                }
                else
                {
                    _popup.__x_x__xxx_x_xxx_x___xxx = result.Errors.FirstOrDefault() ?? "";
                    _popup._xx__xxx_xxx_x_x__x___x<SignUpGuiComponent>(___xxxx_xxx____x_x___x._x_xx___xxx_x__xx_xxx);
                }
            }
        }

        /// <summary>
        /// 输入合法校验
        /// </summary>
        private bool ValidateInput()
        {
            if (string.IsNullOrWhiteSpace(_accountNameEntry.Text))
            {
                _popup.__x_x__xxx_x_xxx_x___xxx = GetText(Decode("qU\"&>?q*\u0002\u0013\u0012ì§ÝþíÖÅÝÝ\u0087¡½¥©ª\u008A\u009F\u009C", "ñé@\u0019U\u008D"), 0, false);
                return false;
            }

            if (string.IsNullOrWhiteSpace(_emailEntry.Text))
            {
                _popup.__x_x__xxx_x_xxx_x___xxx = GetText(Decode("õÑÞª¢³õ®\u0086\u0097\u009E\u0090(@}hQ@^Pr$?'\u0014\0\u0005\n", "ê[d\u0007züw¥Ss>\u0081Ó"), 0, false);
                return false;
            }

            if (string.IsNullOrWhiteSpace(_accessKeyEntry.Text))
            {
                _popup.__x_x__xxx_x_xxx_x___xxx = GetText(Decode("ó×¤\u00A0¼½Ï¤\u0080\u0091\u0094k\"^sR[FXZ\u0001&30\u000C", "+¹3\u009FF"), 0, false);
                return false;
            }

            if (!___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._xx___x___xxxxx_xxxx_xx(_accessKeyEntry.Text))
            {
                _popup.__x_x__xxx_x_xxx_x___xxx = GetText(Decode("7\u0013àäàñ³èÄÕÐ®é\u0087»ª\u0082\u0086\u0098\u009CEjo|p", "ågø-üÓµZL¾»\tÇÑ"), 0, false);
                return false;
            }

            if (string.IsNullOrWhiteSpace(_securityCodeEntry.Text))
            {
                _popup.__x_x__xxx_x_xxx_x___xxx = GetText(Decode("сюьћéłėĸĜōĎ62ëëïQė®ŪªŪ®Ŭż", "¬é¾ì]!'\u0086Dj"), 0, false);
                return false;
            }


            if (string.IsNullOrWhiteSpace(_passwordEntry.Password) ||
                _passwordEntry.Password.Length < 8)
            {
                _popup.__x_x__xxx_x_xxx_x___xxx = GetText(Decode("@bsuO@\0yS$#?v\u0016\u0008\u001B\u0015\u0017ëíÀöíÖÛÜÈ¥", "cØöÐFë¯Ãý4\"RõW"), 0, false);
                return false;
            }
            if (!_passwordEntry.Password.Equals(_confirmPasswordEntry.Password))
            {
                _popup.__x_x__xxx_x_xxx_x___xxx = GetText(Decode("\u000B?<\u0008\u0004\u0015WÌèéüò\u008DúÐËÌ±¢¦¿\u0091\u00AD\u009F¹\u0091r@uoAA", ""), 0, false);
                return false;
            }
            return true;
        }
    }
}
