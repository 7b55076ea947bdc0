/*
 * Shows a fixed-size window where the user gets a machine identifier and supplies license data,
 * either by typing or pasting it into an entry or by loading it from a file. All three inputs feed
 * ApplyLicense, which parses the text as JSON, checks it with HConfig.License and, on success,
 * copies its fields into HConfig.Store and closes the window. Displayed and logged strings are
 * produced at runtime by the private Decode routine and then passed to localization. The
 * identifier is also put on the clipboard when the window is built.
 */
using System;
using System.IO;
using WelreLio.Common;
using WelreLio.Systems.Logging;

#pragma warning disable 1591

namespace WelreLio.IxlerioApp
{
    public class RegWindow : BaseWindow
    {
        private Xwt.TextEntry licenseEntry;

        /// <summary>
        /// Text of the most recently loaded license file; only OnLoadLicenseFileClicked writes it.
        /// </summary>
        private string licenseFileText = "";
        /// <summary>
        /// Entry text as of the last change that grew by at most one character; it is used to tell
        /// pastes from typing.
        /// </summary>
        private string lastLicenseText = "";

        public RegWindow()
        {
            Width = 550;
            Height = 170;
            Padding = 30;
            Resizable = false;

            this.Title = Localizer.
                GetText(Decode("ãÈÃØÝ\u00AD®ÿ\u0099¯\u0096\u0081\u009D\u0098b~xwq\u0008lWO+?1#;*\n\u0015\u0016èæê", ""), 0, false);

            Xwt.VBox main = new Xwt.VBox();
            this.Content = main;

            Xwt.Label text = new AppLabel(Localizer.
                GetText(Decode("\u008E¸¹³\u0089\u008AÚº`~xn~RH{]$%99;K9\u0003\u001DóéëóÈÖÇõÜ®¢¼´¨\u0086\u008E", "X{F°\u000CüÜ'\u0017"), 0, false))
            {
                Wrap = Xwt.WrapMode.Word
            };

            // Machine id and build id joined by a decoded separator, so the shown value names both
            // the machine and the build.
            Xwt.TextEntry textEntry = new AppTextEntry
            {
                Text = WelreLio.Platform.Hardware.Info.MachineId
                       + Decode("ñôýÊÙÝÎþ§©°±\u008D\u0085\u0097¸b|f`|PB]W\u000B\"7h", "")
                       + HConfig.Build.Id
            };


            Xwt.Label over = new AppLabel(Localizer.
                GetText(Decode("", "ì\u0014ýÞ@ËþV\u001D"), 0, false))
            {
                MarginTop = 30
            };

            Xwt.Button buttonClose = new AppButton(Localizer.
                GetText(Decode("³\u0097ga{|\u000ChSCW3-'?.\u000E\t\u001A\u0014êî¼ÛÒÈÙÆÙ\u0085¥£\u0094¶\u0085\u0088\u009A\u0088fLxtz", "U°9¸`Äm\u009F¹¥6G\u0086"), 0, false));

            // This button opens a file picker and does not close the window.
            buttonClose.Clicked += OnLoadLicenseFileClicked;

            Xwt.Label hint = new AppLabel(Localizer.
                GetText(Decode("÷Ó\u00A0¤\u00A0±ó¥\u0088\u0086\u0090wi{sRBM^P.\"`\u001A.", ""), 0, false))
            {
                TextAlignment = Xwt.Alignment.Center
            };

            Xwt.Label leftText = new AppLabel(Localizer.
                GetText(Decode("7\u0013àäàñ³åÈÆÐ¶¦º°\u0093\u0085\u008C\u009D\u0091nb PrWOCtV%(:(\u0007\"\u0015\u000E", "möµYsIP"), 0, false));

            licenseEntry = new AppTextEntry();

            licenseEntry.KeyPressed += (sender, e) =>
            {
                // Enter always applies the current text with error dialogs enabled.
                if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
                    ApplyLicense(licenseEntry.Text, true);
            };

            licenseEntry.Changed += (sender, e) =>
            {
                // A growth of two or more characters since lastLicenseText, as from a paste, is
                // applied with errors shown; for example, going from 10 to 50 characters gives 40.
                // Typing one character or deleting gives a difference of one or less and is
                // checked silently, so partial input raises no dialogs. Only the silent branch
                // updates lastLicenseText.
                if ((licenseEntry.Text.Length - lastLicenseText.Length) > 1)
                {
                    ApplyLicense(licenseEntry.Text, true);
                }
                else
                {
                    ApplyLicense(licenseEntry.Text, false);
                    lastLicenseText = licenseEntry.Text;
                }
            };

            main.PackStart(text);
            main.PackStart(textEntry);
            main.PackStart(over);
            main.PackStart(buttonClose, true);
            main.PackStart(hint, true);

            Xwt.HBox box = new Xwt.HBox();
            box.PackStart(leftText);
            box.PackStart(licenseEntry, true);

            main.PackStart(box);

            // Copies the identifier so the user can paste it without selecting the entry.
            Xwt.Clipboard.SetText(textEntry.Text);
        }

        private void ApplyLicense(string licenseText, bool showErrors)
        {
            WelreLio.Common.LicenseFile.Data lInfo = null;
            // lInfo stays null when the text does not parse as LicenseFile.Data, which sends
            // control to the failure branch.
            WelreLio.Common.JsonUtil.TryDeserialize<WelreLio.Common.LicenseFile.Data>(licenseText, ref lInfo);

            if (lInfo != null &&
                HConfig.License.InLicenseRange(lInfo.LVUntil, lInfo.LVer,
                    lInfo.LName, lInfo.LHCheck))
            {
                // Pro state is read before storing, so the restart prompt appears only when this
                // license switches Pro on.
                bool oldPro = HConfig.IsPro;

                HConfig.Store.LVer = lInfo.LVer;
                HConfig.Store.LVUntil = lInfo.LVUntil;
                HConfig.Store.LHCheck = lInfo.LHCheck;
                HConfig.Store.LName = lInfo.LName;

                // A restart happens only if the answer returned by AskQuestion equals the
                // localized text it is compared with.
                if (!oldPro && HConfig.IsPro &&
                    HConfig.Dialogs.AskQuestion(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("vE[ \t73\u0015\u0001\0\u0018SÑûõëÁÃËñÙ·¯²¬º\u0082", ""), 0, false),
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(";öî÷ÜÄÎÚÜÓ\u00ADä\u0084¨¸\u0094\u008C\u0090\u009EGoe}|RHP", ""), 1, false),
                        new string[]
                        {
                            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÞÖÞÅ×Ñè\u0082\u009F", "G\u0005íb\u009EbÏåRQ±W7ô4{\u000E\u0090"), 0, false),
                            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "ò]èìÝ\u0010¨§·q)"), 0, false)
                        }) ==
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false))
                {
                    HConfig.App.Restart(true);
                }

                // Closes after any accepted license, whether or not a restart was offered.
                Close();
            }
            else
            {
                // Silent checks from typing skip the error dialog.
                if (showErrors)
                    HConfig.Dialogs.ShowError(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0082¼§³\u0091Ä´\u008Arh|AuWFT", "\u0085\u0092P_EÕÀÁ"), 0, false),
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÐÑÏÀÌÄ\u0083\u0099»·\u00989ûùñÅÏÙÅÒïúÖøö÷üÖÂÍÓÅ×ïÌãÛÕÅ×ýùßï~EG§û", "ÍÌÊ¾KÒ\u0007Á\u009Dë"), 0, false));
            }
        }

        private void OnLoadLicenseFileClicked(object sender, EventArgs e)
        {
            Xwt.OpenFileDialog fileDialog = new Xwt.OpenFileDialog(Localizer
                .GetText(Decode("¤\u0085\u0086\u0095\u0089\u009C\u0098Èú\u009Aá¯¸ú\u009DÏ\u0091©¤·\u0093O\u0081", "¢\u0004äÑ§"), 0, false));

            fileDialog.Multiselect = false;

            if (fileDialog.Run())
            {
                // The reader is disposed before ApplyLicense runs, so the file is not held open
                // while dialogs are shown.
                using (StreamReader sr = new StreamReader(fileDialog.FileName))
                {
                    licenseFileText = sr.ReadToEnd();
                }

                ApplyLicense(licenseFileText, true);
            }
        }

        /// <summary>
        /// Seed is the sum of the first four key characters, and each data character is XORed with
        /// (seed + 7 × position) mod 255, since % binds tighter than ^. For key characters with
        /// codes 1, 2, 3 and 4 the seed is 10, so position 0 is XORed with 10 and position 1 with
        /// 17.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        public void Close()
        {
            // Restores window decoration before handing off to the base Close.
            Decorated = true;
            base.Close();
        }

        /// <summary>
        /// Logger named by a decoded string and shared by all instances of the window.
        /// </summary>
        private static readonly ILogger Log =
            LogManager.GetLogger(Decode("Y|~`[Q^Pk\u00086)\n\u001C\0\u0006SËíôõÉÉËôß·£§¹«\u008F\u0082\u009A¿jk}wx", ""));
    }
}
