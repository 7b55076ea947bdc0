using System;
using Ixlerio;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_;
using Version = System.Version;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class UpdateDialog : _x___x_xx_x_xxxxx_xx_xx
    {
        private Version _version;
        private string _title;
        private string _notes;
        private string _message;
        private bool _hideSkipOption;
        private bool _isPrerelease;
        private CheckBox _skipCheckBox;
        private ___x_xx__xxxxxxxxx__xx_ _notesView;

        public UpdateDialog(Version version, string title, string notes, string message, bool hideSkipOption, bool isPrerelease)
        {
            _version = version;
            _title = title;
            _notes = notes;
            _message = message;
            _hideSkipOption = hideSkipOption;
            _isPrerelease = isPrerelease;
            Build();
        }

        private void Build()
        {
            Title = _title;
            Width = 450.0;
            ___x__x___x_x_xx__x__(_message, _x_xxxx____xxx_x__x_x__x.GetText(Scramble("»t|{ys\nhSW#\"\"", "\u009E\u008DúÒB\"þ?"), 0, false));
            VBox layout = new VBox
            {
                Spacing = 20.0
            };
            Content = layout;
            Label versionLabel = new _xxx__xxx__x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(Scramble("åÁÎÚÒ£å\u0087©\u0084\u0086\u009A\u0090ÒRn`jIH@tJ\"#=9=\n\u0008", "æMå\u0087-=ê\\"), 0, new[] { _version.ToString() }));
            layout.PackStart(versionLabel);
            _notesView = new ___x_xx__xxxxxxxxx__xx_(__x_xxxxx___xxxxxxxx_x__._xxxxx____x__x____x_xxxx.MainLine, false, true, false);
            _notesView.__x_x_xxxxx_xxx_xxx__x._xx_x__xx_xx_x__x__x__xx._xxxx_x_____xx_xxx____xx(0, 0, 5, 5);
            _notesView.BackgroundColor = _x__x_xx__xxx_x_xx___._x_x__xxx__x___x___xx__;
            _notesView.MarginLeft = 10.0;
            _notesView.MarginBottom = 10.0;
            _notesView.__xx______x____xx_xx_x__ = _notes;
            layout.PackStart(_notesView);
            _notesView.__x____x_xx_xx_xx__x_x += (ev, arg) =>
            {
                int attempts = 10;
                Application.TimeoutInvoke(500, () =>
                {
                    if (IsDisposed)
                        return false;
                    Height = 0.0;
                    int current = attempts;
                    attempts = current - 1;
                    return attempts > 0;
                });
            };
            if (_isPrerelease)
            {
                Label prereleaseLabel = new _xxx__xxx__x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(Scramble("¶Öþêp", "\u0019ÁË7ÐÒÌ\u0005}="), 0, false));
                prereleaseLabel.Font = prereleaseLabel.Font.WithWeight(FontWeight.Bold);
                layout.PackStart(prereleaseLabel);
            }
            if (_hideSkipOption)
                return;
            _skipCheckBox = new ____xx_x_x_xx___xx_x_x_x(_x_xxxx____xxx_x__x_x__x.GetText(_isPrerelease ? Scramble("Òñøæ¢×²ÎÏ\u0085Ú", "c±:~¦.\u008Ft") : Scramble("ÀâóõÏÀ\u0080àÌ§«¥½ñ¢\u0082º\u0094wXtuvHIu\\# >", "½\u0083·É¸s×ò©¥Âº¼ª"), 0, false));
            _skipCheckBox.Toggled += (ev, arg) =>
            {
                if (_isPrerelease)
                    __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x___x_xxx_x___xx_xxx = _skipCheckBox.State == CheckBoxState.On;
                else
                    __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x_x__xxx_x__x__x_x_xxx = (_skipCheckBox.State == CheckBoxState.On ? _version : null);
            };
            layout.PackStart(_skipCheckBox);
        }

        private static string Scramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] charArray = text.ToCharArray();
            for (int index = 0; index < charArray.Length; ++index)
                charArray[index] = (char)(charArray[index] ^ (seed + index * 7) % 255);
            return new string(charArray);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _notesView.Dispose();
        }
    }
}
