namespace WelreLio.___x__xx_xx____x___x_xx_
{
    internal sealed class ErrorReportDialog : ____xx_____xx___xx__x_xx
    {
        private readonly Xwt.CheckBox _enableCheckBox;

        private readonly Xwt.TextEntry _commentEntry;

        private Xwt.Button _copyButton;
        private Xwt.Label _commentLabel;
        private Xwt.Label _detailsLabel;
        private Xwt.Label _introLabel;
        private Xwt.Label _idCaptionLabel;
        private Xwt.Label _idLabel;


        internal bool _xxx___xx_x_x_____x_x
        {
            get
            {
                return _enableCheckBox.State == Xwt.CheckBoxState.On;
            }
        }

        internal System.String _x_____xxx_x_xxx____x__
        {
            get
            {
                return _commentEntry.Text;
            }
        }

        internal ErrorReportDialog(System.Boolean singleButton, System.Guid id)
        {
            Xwt.Box mainBox = new Xwt.VBox() { Spacing = WelreLio.Core.ClientInfo.IsWindows ? 5 : 0 };
            _introLabel = new ___xx__x_xx__xxxx__x() { Wrap = Xwt.WrapMode.Word, Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÝíÔÂÆ\u0095\u0090¬\u00A0¸¬\u0091¼\u0081\u009FrhbrzrCFV%\u0004&=80\u0004!\u0011áõë", ""), 0, false), MarginBottom = 10 };
            _enableCheckBox = new __x__xxx___x__xxxxxx__x_() { State = _xxxxxxxx_xx__x___xx_x__._x_xxx_x_xx_x_x___xxxx_ ? Xwt.CheckBoxState.Off : Xwt.CheckBoxState.On, Label = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("rL7#!t8\r\u001C?*ëþþýìÎÅÐè¬\u0099´¶»", ""), 0, false), MarginBottom = 10 };
            _commentLabel = new ___xx__x_xx__xxxx__x() { Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÈæéÍÛ\u009EãÛ©\u00A0\u0086©¶\u0080\u008E\u0082¤jyD\u007FSMkYT*,", "å\u009C%å@ç\t"), 0, false), MarginLeft = 20, MarginBottom = 5 };
            _commentEntry = new Xwt.TextEntry() { MultiLine = true, HeightRequest = 100, MarginLeft = 20 };
            _detailsLabel = new ___xx__x_xx__xxxx__x() { Wrap = Xwt.WrapMode.Word, Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "SWÓ*¡öÉ"), 0, false), MarginLeft = 20 };
            Xwt.Box idBox = new Xwt.HBox() { MarginLeft = 20 };
            _idCaptionLabel = new ___xx__x_xx__xxxx__x() { Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("Dz}yo\nyWI/5:\u001C8", ""), 0, false) };
            _idLabel = new ___xx__x_xx__xxxx__x(id.ToString());
            _copyButton = new __x__x____x___xxx_x____x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÓïÖÄÀ\u0097\u0083¨¾¬", ""), 0, false)) { MarginTop = WelreLio.Core.ClientInfo.IsMacOs ? 4 : 0 };
            _copyButton.Clicked += (sender, e) =>
            {
                Xwt.Clipboard.SetText(id.ToString());
                return;
            };
            idBox.PackStart(_idCaptionLabel);
            idBox.PackStart(_idLabel);
            idBox.PackStart(_copyButton);
            mainBox.PackStart(_introLabel);
            mainBox.PackStart(_enableCheckBox);
            mainBox.PackStart(_detailsLabel);
            mainBox.PackStart(idBox);
            mainBox.PackStart(_commentLabel);
            mainBox.PackStart(_commentEntry);
            _enableCheckBox.Toggled += OnEnableToggled;
            OnEnableToggled(null, null);
            base.Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u008F£ª°\u0094Ã¡\u0095fra}|RHP~0;?%", "ï\u0018°\u0012é"), 0, false);
            if (singleButton)
            {
                _x_x_x_x____x_xx__xxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("²\u008Ctbf5pLCC_78", "ÖúPÕ\u001F"), 0, false), System.Array.Empty<System.String>());
            }
            else
            {
                _x_x_x_x____x_xx__xxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("½ruag2`E_LV(81", "ýòç \u0080f\u0012«º\u00AD1uÄ³"), 0, false), new string[] { WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("»t\u007F{i\u000C{UDJ$>'", "\u008Fq\u0011ì \u00AD"), 0, false) });
            }
            Content = mainBox;
            base.Width = 400;
            base.CloseRequested += OnCloseRequested;
        }

        private void OnEnableToggled(System.Object sender, System.EventArgs e)
        {
            System.Boolean enabled = _enableCheckBox.State == Xwt.CheckBoxState.On;
            ((Xwt.Widget)_commentEntry).Sensitive = enabled;
            ((Xwt.Widget)_copyButton).Sensitive = enabled;
            Xwt.Drawing.Color color = enabled ? ((Xwt.Widget)_introLabel).TextColor : ___xx__x_x____x___x_x__._xx__x_xx_x_x_x__x_xxx_x;
            ((Xwt.Widget)_commentLabel).TextColor = color;
            ((Xwt.Widget)_detailsLabel).TextColor = color;
            ((Xwt.Widget)_idCaptionLabel).TextColor = color;
            ((Xwt.Widget)_idLabel).TextColor = color;
        }


        private static System.String DecodeString(System.String text, System.String key)
        {
            System.Char seed = (System.Char)(key[0] + key[1] + key[2] + key[3]);
            System.Char[] chars = text.ToCharArray();
            for (System.Int32 i = 0; i < chars.Length; i++)
                chars[i] = (System.Char)(chars[i] ^ (seed + i * 7) % 255);
            return new System.String(chars);
        }

        private void OnCloseRequested(System.Object sender, Xwt.CloseRequestedEventArgs args)
        {
            if (System.String.IsNullOrEmpty(__x_xxxxxx__x__xxx__xxxx))
            {
                args.AllowClose = false;
            }
        }
    }
}
