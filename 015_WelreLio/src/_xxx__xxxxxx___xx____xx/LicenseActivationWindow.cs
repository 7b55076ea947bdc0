using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_x_________x_xxxx;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xx__x___x__xxxx_xx_._x_xxx__xx_x_x_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._xx___xx__x__xxxx__x_x._x__x____x_xx____xx_;
using WelreLio._xx___xx__x__xxxx__x_x._x_xx__x__x_xx_x_x__x_;
using WelreLio._xxx__x__________x.__x____x______x___xx_;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx;
using WelreLio._xxxx__xxx_x___x__xx_xx._xx__xx_x_x____x_xx_xxxxx;
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class LicenseActivationWindow : __xx__x_xxx___x_xxx__
    {
        private TextEntry keyEntry;
        private string importedKeyText = "";
        private string previousKeyText = "";
        private static readonly ILogger logger = __xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(Decode("ãÖ\u00A0\u008E¡»\u0088\u0086Á²\u0098vgguQ\u0006`P[(\"<<!\u0004\u001A\u001C\nâþø÷ñâÄÕ×\u00AD®", "\u0010¶Ï!`c"));

        public LicenseActivationWindow()
        {
            Width = 550D;
            Height = 170D;
            Padding = 30D;
            Resizable = false;
            Title = WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "NÏè?§\u0089\u0001TÂ"), 0, false);

            VBox box = new ();
            Content = box;

            Label instructionsLabel = new __xxx__x______x_x__x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 0, false))
            {
                Wrap = WrapMode.Word
            };

            TextEntry licenseKeyEntry = new __x_xx__x_xxx______x()
            {
                Text = WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx.___xxxx_x__x_x_xxx___._xx_x_xx_x__x_x____x_x + Decode("\u0086ÑÔÝª¹½®Þ\u0087\u0089\u0090\u0091lbv[B\\F@\\0\"=7+\u0002\u0017H", "ÔN\"d0KªzÁ'") + __x__x_xx__x_x_xx___x_x.____xx_xxx_x___xxx_x_xx_._xxx________x_x_x_x___x
            };

            Label instructions2Label = new __xxx__x______x_x__x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "áÄé`6m"), 0, false))
            {
                MarginTop = 30
            };

            Button importButton = new _x_x___x__xx___xx___x__x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", ""), 0, false));
            importButton.Clicked += OnImportClicked;

            Label licenseKeyLabel = new __xxx__x______x_x__x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "Ç-oø"), 0, false))
            {
                TextAlignment = Alignment.Center
            };
            
            Label label3 = new __xxx__x______x_x__x(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("XJK]WXh\u000C7/\u000B\u001F\u0011\u0003\u001BÊêõöÈÆÊ\u0098øª¿·«¬\u008E\u008D\u0090\u0092wnY|Y", "gZði\u001F\"\u0018,"), 0, false));
            keyEntry = new __x_xx__x_xxx______x();

            keyEntry.KeyPressed += delegate(object? sender, KeyEventArgs e)
            {
                if (e.Key is Key.Return or Key.NumPadEnter)
                    TryApplyLicense(keyEntry.Text);
            };
            keyEntry.Changed += delegate(object? sender, EventArgs e)
            {
                if (keyEntry.Text.Length - previousKeyText.Length > 1)
                    TryApplyLicense(keyEntry.Text);
                else
                {
                    TryApplyLicense(keyEntry.Text, false);
                    previousKeyText = keyEntry.Text;
                }
            };

            box.PackStart(instructionsLabel);
            box.PackStart(licenseKeyEntry);
            box.PackStart(instructions2Label);
            box.PackStart(importButton, expand: true);
            box.PackStart(licenseKeyLabel, expand: true);

            HBox licenseKeyRow = new();
            licenseKeyRow.PackStart(label3);
            licenseKeyRow.PackStart(keyEntry, expand: true);
            box.PackStart(licenseKeyRow);
            
            Clipboard.SetText(licenseKeyEntry.Text);
        }

        private void TryApplyLicense(string licenseText, bool showError = true)
        {
            WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._____xxx_xx_x_xx__xx_x_x? license = null;
            WelreLio._x_xxx__xx_xxx___._x_______xx____x__x__xx_._____x_x___x____xx__x___<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._____xxx_xx_x_xx__xx_x_x>(licenseText, out license);
            if (license != null && __x__x_xx__x_x_xx___x_x.__xxxx____x___xxxxx_xx.___x_xxxxx_xxxxxx__xxxx(license.LVUntil, license.LVer, license._____x_x__x_x____x_xx, license.LHCheck))
            {
                bool wasRegistered = __x__x_xx__x_x_xx___x_x._xxxx_x__xxxx___x_x_x_xx;
                __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x_x_xx______xx_xxx_xxx_ = license.LVer;
                __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x___xx_xx_x_xxx_______ = license.LVUntil;
                __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xxxxxx_x_____x__xx___ = license.LHCheck;
                __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xxx_x_____xxx_xxx___x_ = license._____x_x__x_x____x_xx;
                if (!wasRegistered && __x__x_xx__x_x_xx___x_x._xxxx_x__xxxx___x_x_x_xx && __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._xxxxx__xx_xxx___xxx__(
                        WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÛÖÎ×ü¤®º¼³\u008DÄ¤\u0088guoqygOE]\\2(0", ""), 0, false),
                        WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("vE[ \t73\u0015\u0001\0\u0018SÑûõëÁÃËñÙ·¯²¬º\u0082", "Ü\u001A1\u0008¬*"), 1, false),
                        new string[]
                        {
                            WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "Ñx»ÂÆ\u0008§©:"), 0, false),
                            WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "²áNj\u0002"), 0, false)
                        }) == WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("©\u0087\u008Duga8Ro", "à\u001BÏ â\u001C\u0007æÑ<"), 0, false))
                    __x__x_xx__x_x_xx___x_x.Platform.___x_xx__xxxx_xx_x_x___(true);

                Close();
                return;
            }

            if (showError)
                __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._x_x_x_xx_x__xxxxxxxx_xx(
                    WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "Ç\u001F(\t´\u0096mcj®-r$¡'\u0019"), 0, false),
                    WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("\u007F+(<89K-\u0010\u000EèþîâøëÍÔÕ©©«û\u0095\u008D\u0089\u009E\u008ArbmaPJITVL#", "ä3Bà±,¡\u009Añ"), 0, false)
                );
        }

        private void OnImportClicked(object? sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Decode("TqKXVT5\u001E&3*J*\u0016\u001D®Ëçû÷÷Å÷ÑÓ£", ""), 0, false));
            openFileDialog.Multiselect = false;
            if (openFileDialog.Run())
            {
                using (System.IO.StreamReader streamReader = new(openFileDialog.FileName))
                    importedKeyText = streamReader.ReadToEnd();

                TryApplyLicense(importedKeyText);
            }
        }

        public new void Close()
        {
            Decorated = true;
            base.Close();
        }

        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] arr = text.ToCharArray();
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = (char)((int)arr[i] ^ ((int)c + i * 7) % byte.MaxValue);
            }
            return new string(arr);
        }
    }
}
