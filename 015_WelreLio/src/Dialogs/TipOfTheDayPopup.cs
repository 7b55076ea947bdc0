/*
 * Shows a tip-of-the-day popup whose tips are parsed once from an embedded resource into two
 * static lists shared by all instances. Initialize must run before the popup is used: it calls
 * LoadTips, builds the layout, wires the back and forward buttons, and shows the tip at
 * AppSettings.Current.TipIndex. That index lives in the settings, so it outlasts a single popup;
 * it wraps at both ends while browsing and is advanced on Dispose. A lock-guarded static flag is
 * set when a popup is shown and cleared on close or dispose.
 */
using System.Collections.Generic;

namespace WelreLio.Dialogs
{
    /// <summary>
    /// Shows some tips of the day
    /// </summary>
    public class TipOfTheDayPopup : PopupWindow
    {
        /// <summary>
        /// These are parallel lists filled by LoadTips and null until the first load; ShowTip reads
        /// both with the same index.
        /// </summary>
        private static List<string> tipTitles;
        private static List<string> tipTexts;

        private Xwt.Label titleLabel;
        private HtmlControls.HtmlView tipView;
        private Xwt.Label counterLabel;
        private Xwt.CheckBox showOnStartupCheckBox;

        /// <summary>
        /// Guards isOpen so that reads and writes from different threads see a consistent value.
        /// </summary>
        private static readonly object openLock = new object();
        private static bool isOpen;

        /// <summary>
        /// This is the height of everything but the tip body; the tip view's content height is
        /// added to it on each resize.
        /// </summary>
        private const int BaseHeight = 65;

        public static bool IsOpen
        {
            get
            {
                lock (openLock)
                {
                    return isOpen;
                }
            }
            private set
            {
                lock (openLock)
                {
                    isOpen = value;
                }
            }
        }

        public TipOfTheDayPopup(Xwt.Widget parent)
            : base(parent)
        {
        }

        // Reads the embedded tips resource and parses it into titles and texts
        private static void LoadTips()
        {
            // The null check means parsing happens once per process, and later popups reuse the
            // cached lists.
            if (tipTitles == null)
            {
                string content;

                using (var stream = System.Reflection.Assembly.GetAssembly(typeof(TipOfTheDayPopup)).GetManifestResourceStream(DecodeString("ØûÿãÚÎßÓê\u008F·ª\u008B\u0093\u0081\u0085ÒPbbjtBVAc&$|\r\u000CH\u0019\u000C\u000F", "áø\u001B\u0096÷êwñ")))
                {
                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        content = reader.ReadToEnd();
                    }
                }

                // The placeholders are substituted before splitting, so the replacements reach
                // every tip; the first replacement depends on whether the platform is Mac.
                content = content.Replace(DecodeString("a]B[\u0011\u0006!7", ""), WelreLio.Common.Platform.IsMac ? DecodeString("ëÂÒ", "7¢Ïþ±Æ") : DecodeString("", ""));
                content = content.Replace(DecodeString("¹±", "õÕ{mÑ2£³Ñ¹\u008C_\u0007"), DecodeString("ê", ""));
                tipTitles = new List<string>();
                tipTexts = new List<string>();

                // Parsing walks the lines, with currentText collecting the body of the tip whose
                // title was seen last.
                string[] lines = content.Split('\n');
                string currentText = "";

                foreach (string line in lines)
                {
                    // On a title line, the text after the two-character marker becomes the next
                    // title. The body collected so far is stored, trimmed, as the previous tip's
                    // text.
                    if (line.StartsWith(DecodeString("\u001De", "\u009C\u0082tªéµ¨")))
                    {
                        var title = line.Substring(2);

                        tipTitles.Add(title);

                        if (currentText.Length > 0)
                        {
                            tipTexts.Add(currentText.Trim());
                        }

                        currentText = "";
                    }
                    else if (line.StartsWith(DecodeString("CT_\u000C\u0019k", "")))
                    {
                        // Lines with this six-character prefix are kept only on Mac, with the
                        // prefix cut off and the rest trimmed.
                        if (WelreLio.Common.Platform.IsMac)
                        {
                            currentText += line.Substring(6).Trim() + DecodeString("¨", "¤ýÊ5Ð\u0018h\u000Bs»");
                        }
                    }

                    else if (line.StartsWith(DecodeString("", "g\u0080!êv|Hâf@")))
                    {
                        // On Windows, lines reaching this branch are added with their first eight
                        // characters removed and the rest trimmed; on other platforms they are
                        // dropped.
                        if (WelreLio.Common.Platform.IsWindows)
                        {
                            currentText += line.Substring(8).Trim() + DecodeString("8", "K-UdÓ\u0098¾)\u0082\t");
                        }
                    }

                    else
                    {
                        // Any other line is kept unchanged and followed by a separator.
                        currentText += line + DecodeString("\u008D", "¦p\u007FðP±");
                    }
                }

                // The last tip has no following title line to flush its body, so the body is
                // stored here.
                if (currentText.Length > 0)
                {
                    tipTexts.Add(currentText.Trim());
                }
            }
        }

        // Builds the UI
        public void Initialize()
        {
            // The shared lists must be loaded first, because the index check and ShowTip below
            // read them.
            LoadTips();

            Width   = 400;
            // The popup starts at the base height, and the ContentSizeChanged handler grows it
            // once the tip is laid out.
            Height  = BaseHeight;

            // Colors
            BackgroundColor = ThemeColors.TipBackground;


            var mainBox = new Xwt.VBox();
            mainBox.Margin = 1;
            Content = mainBox;

            var contentBox = new Xwt.VBox();
            contentBox.Margin = 10;
            contentBox.Spacing = 0;
            mainBox.PackStart(contentBox);

            var headerBox = new Xwt.HBox();
            headerBox.Spacing = 0;
            contentBox.PackStart(headerBox);

            titleLabel = new AppLabel();
            titleLabel.VerticalPlacement = Xwt.WidgetPlacement.Start;
            titleLabel.Font = titleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            headerBox.PackStart(titleLabel);

            tipView = new HtmlControls.HtmlView(Ixlerio.Rendering.RenderQuality.Fast, false, true, false);
            tipView.Document.Body.SetPadding(0, 0, 5, 5);
            tipView.BackgroundColor = ThemeColors.TipBackground;
            tipView.MarginLeft = 10;
            tipView.MarginBottom = 10;
            contentBox.PackStart(tipView);

            tipView.ContentSizeChanged += (sender, e) =>
            {
                // For example, tip content 120 high makes the popup 185.
                Height = BaseHeight + e.ContentHeight;
            };

            showOnStartupCheckBox = new AppCheckBox(WelreLio.Common.LocalizationManager.GetString(DecodeString("ÐòÃÅßÐ\u0090\u0091¥£©Ï»\u0087\u0099\u008AQeci`\\|B\\6?')", "Ö\u0083Þ[¯®\u000E"), 0, false));
            // The checkbox mirrors the setting and writes every toggle straight back to it.
            showOnStartupCheckBox.State = AppSettings.Current.ShowTipsOnStartup ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
            showOnStartupCheckBox.Toggled += (sender, e) =>
            {
                AppSettings.Current.ShowTipsOnStartup = showOnStartupCheckBox.State == Xwt.CheckBoxState.On;
            };
            contentBox.PackStart(showOnStartupCheckBox);

            counterLabel = new AppLabel();
            counterLabel.VerticalPlacement = Xwt.WidgetPlacement.Start;
            counterLabel.MarginRight = 5;
            AppButton backButton = new AppButton(DecodeString("\u0010#7\u001B\u0012\u0006\u0007\u001BRÇïâóëÉÝ\u009Aò¯¨·²\u00ADË®\u0086\u008Evf~d0u^VLo8!1", ""), null);
            backButton.VerticalPlacement = Xwt.WidgetPlacement.Start;
            backButton.MinWidth = 18;
            backButton.MinHeight = 18;
            AppButton forwardButton = new AppButton(DecodeString("", "Õ\u0096\\bvÃªæ\""), null);
            forwardButton.VerticalPlacement = Xwt.WidgetPlacement.Start;
            forwardButton.MinWidth = 18;
            forwardButton.MinHeight = 18;
            // Back and forward step the stored index and wrap around. With 5 tips, back from 0
            // gives -1 and then 4, and forward from 4 gives 5 and then 0.
            backButton.Pressed += (sender, e) =>
            {
                AppSettings.Current.TipIndex--;
                if (AppSettings.Current.TipIndex == -1)
                {
                    AppSettings.Current.TipIndex = tipTitles.Count - 1;
                }
                ShowTip(AppSettings.Current.TipIndex);
            };
            forwardButton.Pressed += (sender, e) =>
            {
                AppSettings.Current.TipIndex++;
                if (AppSettings.Current.TipIndex == tipTitles.Count)
                {
                    AppSettings.Current.TipIndex = 0;
                }
                ShowTip(AppSettings.Current.TipIndex);
            };

            // PackEnd fills from the right, so after the title the row reads counter, back,
            // forward.
            headerBox.PackEnd(forwardButton);
            headerBox.PackEnd(backButton);
            headerBox.PackEnd(counterLabel);

            // The stored index can be out of range, for example after Dispose moved it past the
            // last tip, so it is reset to 0 before use.
            if (AppSettings.Current.TipIndex >= tipTitles.Count || AppSettings.Current.TipIndex < 0)
            {
                AppSettings.Current.TipIndex = 0;
            }
            ShowTip(AppSettings.Current.TipIndex);
        }

        /// <summary>
        /// The sum of the first four key characters, wrapped to a char, is the seed, and character
        /// i is XORed with (seed + 7i) % 255. A seed of 260 gives masks 5, 12 and 19. Only the low
        /// eight bits change, and a second pass with the same key restores the input.
        /// </summary>
        private static string DecodeString(string encoded,
            string key)
        {
            var seed = (char)(key[0] +
                              key[1] +
                              key[2] +
                              key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] =
                    (char)(chars[i] ^
                           (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// The index must be valid for both lists. The method sets the title, sets the body as HTML
        /// after one substitution, and builds the counter from the 1-based position and the total.
        /// For example, index 2 of 10 tips gives 3 and 10 with a separator between them.
        /// </summary>
        private void ShowTip(int index)
        {
            titleLabel.Text = tipTitles[index];
            string text = tipTexts[index].Replace(DecodeString("f", "\u0094V5LÖD\u0089tHés¼Æ"), DecodeString("·", "1½;m÷`"));
            tipView.Html = text;
            counterLabel.Text = (index + 1).ToString(DecodeString("û\u008C", "KëÉ´\u0085ã|J")) + DecodeString("", "") +
                tipTitles.Count.ToString(DecodeString("i\u001E", "ô\u009Aã³\u008F"));
        }

        protected override void OnShown()
        {
            base.OnShown();
            // The flag is set after the base handler so that it reflects a popup that has been
            // shown.
            IsOpen = true;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            IsOpen = false;
        }

        /// <summary>
        /// Dispose advances the stored index so the next popup starts at the following tip, and
        /// Initialize resets it if it runs past the end. IsOpen is cleared here as well as in
        /// OnClosed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            tipView.Dispose();
            AppSettings.Current.TipIndex++;
            IsOpen = false;
        }
    }
}
