/*
 * A color-theme dialog that lets the user set ten color slots, either by choosing a named theme
 * from a list or by picking single colors from swatches, and shows the result in an embedded
 * preview. The per-slot colors live in ColorOverrides, where a slot without a value falls back to
 * the preview's defaults. UpdateCurrentTheme resolves those into CurrentTheme, and FillThemeList
 * uses the result to pick which list row is selected. Each change serializes ColorOverrides and
 * writes it into the preview document's settings line, then refreshes the preview. BuildUi must
 * run before any other instance method, because it creates the preview wrapper, the ten swatches
 * and the list that everything else uses. Clipboard and text methods parse or serialize whole
 * themes and send parsed ones through ApplyTheme.
 */
using System;
using System.ComponentModel;
using System.Text;
using SkiaSharp;
using Xwt;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Dialog window; construction builds the complete UI, and the public methods then work on the
    /// ColorOverrides, CurrentTheme and SelectedTheme state that BuildUi sets up.
    /// </summary>
    public class ColorThemeDialog : _x_x___xxx____xxx_xxxx__
    {
        /// <summary>
        /// Each of the ten slots selects a branch in AddColorRow, UpdateSwatches,
        /// CreateColorClickHandler, ApplyTheme and UpdateCurrentTheme, so a slot's swatch field,
        /// override property and theme property must stay paired the same way in all of them.
        /// </summary>
        private enum ColorSlot
        {
            Slot0 = 0,
            Slot1 = 1,
            Slot2 = 2,
            Slot3 = 3,
            Slot4 = 4,
            Slot5 = 5,
            Slot6 = 6,
            Slot7 = 7,
            Slot8 = 8,
            Slot9 = 9
        }

        /// <summary>
        /// The logger name comes from Decode, which runs once when the type is initialized.
        /// </summary>
        protected static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Log = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(Decode("Y|~`[Q^Pk\u00086)\n\u001C\0\u0006SÊäæüÓóÆÐÑ¦\u008E¸¹³\u0089\u008A", "È9M½C&\u0099Ý\n\u001D"));

        /// <summary>
        /// Assigned through the out parameter in BuildUi; every read, replace and refresh of the
        /// preview document goes through it.
        /// </summary>
        private Ixlerio._xx__xxxx_xxxxx_xxx_____.IIxlerioWrapperView previewWrapper;

        /// <summary>
        /// Widget half of the preview; BuildUi sizes it and packs it into the right-hand column
        /// inside a bordered frame.
        /// </summary>
        private Widget previewWidget;

        /// <summary>
        /// Rows are either section headers stored with a null item or theme objects;
        /// OnThemeSelectionChanged and SelectCurrentTheme skip the null rows.
        /// </summary>
        private ListBox themeList;

        /// <summary>
        /// Each slotNSwatch field is set by AddColorRow and stays null until BuildUi has added
        /// every row; UpdateSwatches dereferences all ten without a null check.
        /// </summary>
        private ____x_x__xxxxxxxxx__xx slot0Swatch;

        private ____x_x__xxxxxxxxx__xx slot1Swatch;

        private ____x_x__xxxxxxxxx__xx slot2Swatch;

        private ____x_x__xxxxxxxxx__xx slot3Swatch;

        private ____x_x__xxxxxxxxx__xx slot4Swatch;

        private ____x_x__xxxxxxxxx__xx slot5Swatch;

        private ____x_x__xxxxxxxxx__xx slot6Swatch;

        private ____x_x__xxxxxxxxx__xx slot7Swatch;

        private ____x_x__xxxxxxxxx__xx slot8Swatch;

        private ____x_x__xxxxxxxxx__xx slot9Swatch;

        /// <summary>
        /// Created in BuildUi; the toggle property set at 185 and the state property set at 233 are
        /// only changed here and in OnOptionsButtonClicked.
        /// </summary>
        private _xxxxxx_x___xx_x___x_xx_ optionsButton;

        private Xwt.Menu optionsMenu;

        /// <summary>
        /// True only while an options menu opened under the ClientInfo condition is showing; the
        /// overridden property at 672 reads it.
        /// </summary>
        private bool isMenuOpen;

        /// <summary>
        /// Holds the most recent picker; each swatch click disposes the previous one first, so a
        /// single picker from this dialog is open at a time.
        /// </summary>
        private __xxx____x____xxxx______ colorPicker;

        /// <summary>
        /// Set once in the constructor from the value returned by a method of the argument, and
        /// loaded into the preview in BuildUi.
        /// </summary>
        public Ixlerio._xx__xxxx_xxxxx_xxx_____.ExportColors PreviewData
        {
            get;
            private set;
        }

        /// <summary>
        /// Resolved colors of every slot, override or default, plus a name that SelectCurrentTheme
        /// matches against list rows; ApplyTheme replaces the whole object, while
        /// UpdateCurrentTheme only rewrites its colors.
        /// </summary>
        public Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______ CurrentTheme
        {
            get;
            private set;
        }

        /// <summary>
        /// XORs each character with a per-position mask built from the first four characters of
        /// key. Their sum, cast to char, is the seed, and the mask at index i is (seed + 7i) % 255.
        /// For example, a seed of 100 gives masks 100, 107, 114 at i = 0, 1, 2. Because XOR
        /// reverses itself, calling it again with the same key gives back the input. Only the low
        /// eight bits of each character can change, since every mask is below 255.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            // The int sum is cast to char here, so a sum above 65535 wraps before the mask
            // arithmetic.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// The theme the user last chose; the swatch click handler reads its slot colors to decide
        /// whether a picked color equals the theme's own color.
        /// </summary>
        public Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______ SelectedTheme
        {
            get;
            private set;
        }

        /// <summary>
        /// Per-slot nullable colors; a slot without a value is resolved from the preview defaults
        /// in UpdateCurrentTheme and shown as the empty swatch state in UpdateSwatches.
        /// </summary>
        public Ixlerio._x__xx__xx__x_x___xx_x_x.__x___x__xx_x__x__x__x_x ColorOverrides
        {
            get;
            private set;
        }

        /// <summary>
        /// Set true only by ResetColors and false whenever the color picker reports a change.
        /// </summary>
        public bool HasDefaultColors
        {
            get;
            private set;
        }

        /// <summary>
        /// Settings text captured in BuildUi before any change; ResetColors writes it back into the
        /// preview as the starting point.
        /// </summary>
        public string InitialSettingsText
        {
            get;
            private set;
        }

        private _______x__xx_x_xx______x sampleSource = ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__.___xx_x_xx____x_xxx_xx;

        private Ixlerio._xx__xxxx_xxxxx_xxx_____.__x_xx___x__x___xx__xx themeStore = new Ixlerio._xx__xxxx_xxxxx_xxx_____.__x_xx___x__x___xx__xx();

        /// <summary>
        /// Index of the preview document line that holds the settings block; every parse, replace
        /// and insert of settings targets this line.
        /// </summary>
        private int settingsLine = 1;

        protected readonly WelreLio._xxxxxx___xxx____xx_x__x._x____xxxxxx____x_x_x__x dialogService = ___xx__x_x__x_______x.__x____xx___xxxx__x___xx;

        /// <summary>
        /// Builds a 24 by 24 button whose tooltip is the localized text for tooltipKey.
        /// </summary>
        private static _xxxxxx_x___xx_x___x_xx_ CreateIconButton(string text, string tooltipKey)
        {
            return new _xxxxxx_x___xx_x___x_xx_(text, (string)null)
            {
                TooltipText = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(tooltipKey, 0, false),
                WidthRequest = 24.0,
                HeightRequest = 24.0
            };
        }

        /// <summary>
        /// A null argument is replaced by a new instance. The four properties are set before
        /// BuildUi because it reads PreviewData, ColorOverrides, CurrentTheme and SelectedTheme.
        /// </summary>
        public ColorThemeDialog(Ixlerio._xx__xxxx_xxxxx_xxx_____.ExportColors previewData)
        {
            if (previewData == null)
            {
                previewData = new Ixlerio._xx__xxxx_xxxxx_xxx_____.ExportColors();
            }
            PreviewData = previewData._x_x_xx_xxxxxxx_xx__xxxx();
            CurrentTheme = new Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______();
            SelectedTheme = new Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______();
            ColorOverrides = new Ixlerio._x__xx__xx__x_x___xx_x_x.__x___x__xx_x__x__x__x_x();
            BuildUi();
        }

        /// <summary>
        /// Order matters here. The preview and swatches are created first. The theme list is
        /// filled, and then the preview text and sample settings are loaded. The settings are
        /// applied to ColorOverrides and resolved into CurrentTheme before the list is filled a
        /// second time, so that its selection matches the loaded colors. The swatches are updated
        /// last, once the overrides are final.
        /// </summary>
        private void BuildUi()
        {
            // Creates the preview widget and returns its controller through previewWrapper, which
            // every later step needs.
            previewWidget = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__xxxxx_xx_x__xx_xx__xx(Ixlerio.___x___x_x___xx__xx_xxx.Horizontal, true, out previewWrapper);
            previewWrapper.__xxxxxx__x_xx_x_x___x_.______xx___x_x____xxxx(PreviewData, false);
            previewWrapper._xxxxx_x___x_xx__x_xx__x += OnPreviewClick;
            // SuppressPreviewEvent marks each event of this kind as handled, so the preview is not
            // changed directly through it.
            previewWrapper._x__x__xxx_x__x___xxxx_ += SuppressPreviewEvent;
            previewWrapper.__xxxxxx__x_xx_x_x___x_._x__x_x_x_x_x_x_xx__x_x = 140;
            base.Title = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", ""), 0, false);
            ___x_xxx__x_xxx___xx___x(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", "r8ø\u008E=Z¥9"), 0, false), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("2\u0002\nñãý´âÉÁÕØ¨", ""), 0, false));
            HBox tabContent;
            // Two columns: vBox on the left for labels, swatches, options and theme list, and
            // vBox2 on the right for the preview.
            base.Content = tabContent = new HBox();
            VBox vBox;
            tabContent.PackStart(vBox = new VBox());
            VBox vBox2;
            tabContent.PackStart(vBox2 = new VBox());
            _x____xxx__x_x__x__x_xx label = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", "´¥»ÀI[grÊô+~"), 0, false));
            label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            label.MarginTop = 20.0;
            vBox.PackStart(label);
            VBox vBox3;
            vBox.PackStart(vBox3 = new VBox
            {
                MarginLeft = 20.0,
                MarginRight = 20.0
            });
            // Rows are added in slot order, so the swatches appear top to bottom from Slot0 to
            // Slot9.
            AddColorRow(ColorSlot.Slot0, vBox3);
            AddColorRow(ColorSlot.Slot1, vBox3);
            AddColorRow(ColorSlot.Slot2, vBox3);
            AddColorRow(ColorSlot.Slot3, vBox3);
            AddColorRow(ColorSlot.Slot4, vBox3);
            AddColorRow(ColorSlot.Slot5, vBox3);
            AddColorRow(ColorSlot.Slot6, vBox3);
            AddColorRow(ColorSlot.Slot7, vBox3);
            AddColorRow(ColorSlot.Slot8, vBox3);
            AddColorRow(ColorSlot.Slot9, vBox3);
            _x____xxx__x_x__x__x_xx label2 = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("ðÒ£¥¿°ð±\u008D\u0091\u0096g]xrs@\u0002cH$*:?1\u0010?\u001A\u001Cíâý", "}¨Ú³ý@\u001B."), 0, false))
            {
                Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold)
            };
            HBox hBox = new HBox
            {
                MarginTop = 10.0
            };
            hBox.PackStart(label2);
            // Options button packed at the end of the heading row; OnOptionsButtonClicked opens
            // its menu.
            optionsButton = CreateIconButton(Decode("", "*e\u0014$\u0001á¯"), Decode("\u00160\u0001\u000B\u0001\u0012R×âþíøÎÙäÉ\u00AD¹µ¥ª\u008C\u0089\u0080ÔCjd~qK_", "¥\u0018&nïÐ·\u0089"));
            optionsButton._xxx_x_xxx_xx_xx_x_ = true;
            optionsButton._xx__x_xx__xx___xx_x___x += OnOptionsButtonClicked;
            hBox.PackEnd(optionsButton);
            vBox.PackStart(hBox);
            themeList = new __xx____xx__xxx_x_xxx__x
            {
                WidthRequest = 150.0,
                HeightRequest = 180.0
            };
            // The first fill runs before SelectionChanged is subscribed, so selecting a row here
            // cannot reach OnThemeSelectionChanged.
            FillThemeList();
            themeList.SelectionChanged += OnThemeSelectionChanged;
            vBox.PackStart(themeList);
            previewWrapper.__xxxxxx__x_xx_x_x___x_._x___x__x__x___x____xxx_();
            // Fixed 800 by 291 preview size; the frame is packed with expand and fill, so it takes
            // the remaining width of the right column.
            previewWidget.WidthRequest = 800.0;
            previewWidget.HeightRequest = 291.0;
            vBox2.PackStart(new FrameBox(previewWidget)
            {
                BorderWidth = 1.0,
                BorderColor = ___xx_xx_____x_x__x_x.___xxxx_x__x_____x_xx_
            }, true, true);
            // Preview text built from the sample source is placed into the preview's first block
            // before the settings line is read back at 218.
            string previewText = BuildPreviewText();
            previewWrapper.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.__xx_x__x_xxx_x___x__xxx(previewWrapper.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.FirstBlock, previewText);
            // Gets the settings for the sample source's line range and writes them into
            // settingsWriter; the flag passed to the write call is the same one
            // ApplyOverridesToPreview passes.
            Ixlerio._x__xx__xx__x_x___xx_x_x.__x___x__xx_x__x__x__x_x sampleSettings = sampleSource._x___x____xxx__x_x__x.____x____xxxxx_xx_xx_x(sampleSource._x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line)._xxxx__xxxxxxxx_____xxx_();
            Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownBlockLabel settingsWriter = new Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownBlockLabel();
            sampleSettings._x____xx_xxx___x_xxx__x(settingsWriter, true);
            // Stores the writer's formatted settings, which ResetColors later reuses.
            InitialSettingsText = settingsWriter.__xxxx_xxxx_xxxx_x_x_x(Decode("", "iås\u0093å\u008F"), Decode("\u0096\u0093h~\u007Fw\rPGQH+9", ""));
            // Loads the sample settings into ColorOverrides and resolves CurrentTheme from them.
            // The list is then refilled so its custom row and selection reflect those colors.
            ColorOverrides.Apply(settingsWriter);
            UpdateCurrentTheme(ColorOverrides);
            FillThemeList();
            // The cast is null when the selected row is a section header or nothing is selected.
            Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______ selectedItem = (Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______)themeList.SelectedItem;
            SelectedTheme._x_x_xx________x_xx_x_x(selectedItem);
            int start;
            int length;
            // Parses the settings line to locate the settings span; start and length give the
            // column range that is replaced below.
            Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.____x__xxx_x___xx___xx__(previewWrapper.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.GetLineText(settingsLine), out start, out length);
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ startPosition = new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(settingsLine, start);
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ endPosition = new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(settingsLine, start + length);
            // Only when this ColorOverrides flag is false is the span replaced with the text of
            // settingsWriter.
            if (!ColorOverrides.__xx___x_xxxx___x__x__)
            {
                previewWrapper.__xxxxxx__x_xx_x_x___x_._x_xxx____x_x_xx_xxxxx_x(settingsWriter.ToString(), startPosition, endPosition, out var _, true);
            }
            UpdateSwatches();
        }

        /// <summary>
        /// A new menu is built on each click. Under the ClientInfo condition, the button is marked
        /// and isMenuOpen stays true until that menu's Closed event resets both.
        /// </summary>
        private void OnOptionsButtonClicked(object sender, EventArgs e)
        {
            optionsMenu = ___x_x__x_x_xxxx___x_xx_._xx__x___x_xxx__xxx_x___(optionsButton);
            if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x)
            {
                optionsButton.__xx___x_x____x__xxxx___ = true;
                isMenuOpen = true;
                optionsMenu.Closed += delegate
                {
                    optionsButton.__xx___x_x____x__xxxx___ = false;
                    isMenuOpen = false;
                };
            }
        }

        /// <summary>
        /// Sets the event's flag to true for every event raised, whatever its content.
        /// </summary>
        private void SuppressPreviewEvent(object sender, Ixlerio._xx__xxxx_xxxxx_xxx_____._xx___x___x__x_xxxxx_xx_ args)
        {
            args.__xxxx__xx_x_x_x_xxx_ = true;
        }

        /// <summary>
        /// Builds one row: a 150-wide label with the slot's localized name, then a swatch. It
        /// stores the swatch in the slot's field. The swatch is packed directly into hBox, and the
        /// click handler relies on that when it casts swatch.Parent to HBox.
        /// </summary>
        private void AddColorRow(ColorSlot slot, VBox container)
        {
            HBox hBox = new HBox();
            string text = null;
            switch (slot)
            {
                case ColorSlot.Slot0:
                    text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("dNOYS$d\u00059=\n\u0008 \u0013çäõ¹ØÊÞÖÝ³§º¸¹§\u0084\u009E\u0096s", "²0âZf\u0006Ô®fÉ"), 0, false);
                    break;
                case ColorSlot.Slot1:
                    text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("¥\u0081\u008E\u009A\u0092b\"G{CDJbU!&7w\"\u0006\r\u001E\u001BñåäöûåÂØÔ°", "PÛ$\u0091\u0007;\nÂ\u0081CmLÈæ"), 0, false);
                    break;
                case ColorSlot.Slot2:
                    text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("òÔ¥§½¾Î³\u008F\u0097\u0090a_z|MB\0tP7\u00080;4\u0001\u001F\u001B\u000EìíÓøòÊÞ", "ãäøô`ç\u009Dî,pÝ"), 0, false);
                    break;
                case ColorSlot.Slot3:
                    text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", ""), 0, false);
                    break;
                case ColorSlot.Slot4:
                    text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", "\u001APö³\rµa,é°\u0089?"), 0, false);
                    break;
                case ColorSlot.Slot5:
                    text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("<\u0016çáûü\u008CýÑÕÒ\u00A0\u0098»¿\u008C\u008DÁ°\u0094w\u007FgHN_mW^/, 6\u0015\t\n6\u0013ïåã", "2»\u008BþÛÉ\u000B"), 0, false);
                    break;
                case ColorSlot.Slot6:
                    text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("ÀâóõÏÀ\u0080áÝ¡¦´\u008C·\u0083\u0080\u0091ÕEcckktBCw+'5\u00141\t\u0003\u0001", "\u000Fy!Ú"), 0, false);
                    break;
                case ColorSlot.Slot7:
                    text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("ôÞß©£´ôµ\u0089\u008D\u009A\u0098QdvwD\u0006i_O7?\u00116\u000C\u0012\u0003\u001B:ìøôÿíÉØÚß\u0081¦¼¸¬", ""), 0, false);
                    break;
                case ColorSlot.Slot8:
                    text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("?ëèüøù\u008BøÒØ\u00AD\u00AD\u009B¾¸\u0089\u008EÜ¿hz|b^KGGT.\u0005/67\u0004\u0018\u001E\r\u0011âÎû÷ÍÛ", "\u0013\u0019¦¨ü\u001B}mÀÖ"), 0, false);
                    break;
                case ColorSlot.Slot9:
                    text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", ""), 0, false);
                    break;
            }
            _x____xxx__x_x__x__x_xx val = new _x____xxx__x_x__x__x_xx(text)
            {
                WidthRequest = 150.0
            };
            hBox.PackStart(val);
            // Starts empty; UpdateSwatches at the end of BuildUi sets the real state.
            ____x_x__xxxxxxxxx__xx swatch = CreateSwatch(SKColor.Empty);
            hBox.PackStart(swatch);
            container.PackStart(hBox);
            // The row always gets a handler. Under the ClientInfo condition, the swatch and label
            // each get their own handler as well, so each creates a separate closure over the same
            // swatch and slot.
            hBox.ButtonReleased += CreateColorClickHandler(swatch, slot);
            if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___)
            {
                swatch.ButtonReleased += CreateColorClickHandler(swatch, slot);
                val.ButtonReleased += CreateColorClickHandler(swatch, slot);
            }
            switch (slot)
            {
                case ColorSlot.Slot0:
                    slot0Swatch = swatch;
                    break;
                case ColorSlot.Slot1:
                    slot1Swatch = swatch;
                    break;
                case ColorSlot.Slot2:
                    slot2Swatch = swatch;
                    break;
                case ColorSlot.Slot3:
                    slot3Swatch = swatch;
                    break;
                case ColorSlot.Slot4:
                    slot4Swatch = swatch;
                    break;
                case ColorSlot.Slot5:
                    slot5Swatch = swatch;
                    break;
                case ColorSlot.Slot6:
                    slot6Swatch = swatch;
                    break;
                case ColorSlot.Slot7:
                    slot7Swatch = swatch;
                    break;
                case ColorSlot.Slot8:
                    slot8Swatch = swatch;
                    break;
                case ColorSlot.Slot9:
                    slot9Swatch = swatch;
                    break;
            }
        }

        /// <summary>
        /// For each slot, a value in ColorOverrides is shown on the swatch with alpha forced to
        /// 255, and the same boolean is cleared. A slot with no value sets that boolean to true and
        /// leaves the old color in place. For example, an override with alpha 128 still shows fully
        /// opaque.
        /// </summary>
        private void UpdateSwatches()
        {
            if (ColorOverrides._____xx_xxx_x__xx___x_xx.HasValue)
            {
                slot0Swatch._xxxxx_xxxx_xx__x__xx = false;
                slot0Swatch.__xxxxx_x_xx____x_____xx = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(ColorOverrides._____xx_xxx_x__xx___x_xx.Value.WithAlpha(byte.MaxValue));
            }
            else
            {
                slot0Swatch._xxxxx_xxxx_xx__x__xx = true;
            }
            if (ColorOverrides._x__xx_x_x____x_x__xxxx.HasValue)
            {
                slot1Swatch._xxxxx_xxxx_xx__x__xx = false;
                slot1Swatch.__xxxxx_x_xx____x_____xx = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(ColorOverrides._x__xx_x_x____x_x__xxxx.Value.WithAlpha(byte.MaxValue));
            }
            else
            {
                slot1Swatch._xxxxx_xxxx_xx__x__xx = true;
            }
            if (ColorOverrides._x_xx_x__xxx_xx_xx_x__xx.HasValue)
            {
                slot2Swatch._xxxxx_xxxx_xx__x__xx = false;
                slot2Swatch.__xxxxx_x_xx____x_____xx = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(ColorOverrides._x_xx_x__xxx_xx_xx_x__xx.Value.WithAlpha(byte.MaxValue));
            }
            else
            {
                slot2Swatch._xxxxx_xxxx_xx__x__xx = true;
            }
            if (ColorOverrides._____x___x__x___xx_x___x.HasValue)
            {
                slot3Swatch._xxxxx_xxxx_xx__x__xx = false;
                slot3Swatch.__xxxxx_x_xx____x_____xx = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(ColorOverrides._____x___x__x___xx_x___x.Value.WithAlpha(byte.MaxValue));
            }
            else
            {
                slot3Swatch._xxxxx_xxxx_xx__x__xx = true;
            }
            if (ColorOverrides.__x_x_xxxx____xxxx__x.HasValue)
            {
                slot4Swatch._xxxxx_xxxx_xx__x__xx = false;
                slot4Swatch.__xxxxx_x_xx____x_____xx = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(ColorOverrides.__x_x_xxxx____xxxx__x.Value.WithAlpha(byte.MaxValue));
            }
            else
            {
                slot4Swatch._xxxxx_xxxx_xx__x__xx = true;
            }
            if (ColorOverrides.__x__x__xxx__xxx_xxx_xx.HasValue)
            {
                slot5Swatch._xxxxx_xxxx_xx__x__xx = false;
                slot5Swatch.__xxxxx_x_xx____x_____xx = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(ColorOverrides.__x__x__xxx__xxx_xxx_xx.Value.WithAlpha(byte.MaxValue));
            }
            else
            {
                slot5Swatch._xxxxx_xxxx_xx__x__xx = true;
            }
            if (ColorOverrides._x_____x____xx___xx_x_.HasValue)
            {
                slot6Swatch._xxxxx_xxxx_xx__x__xx = false;
                slot6Swatch.__xxxxx_x_xx____x_____xx = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(ColorOverrides._x_____x____xx___xx_x_.Value.WithAlpha(byte.MaxValue));
            }
            else
            {
                slot6Swatch._xxxxx_xxxx_xx__x__xx = true;
            }
            if (ColorOverrides.____x_x_x_x_xxxxxxx_xxx_.HasValue)
            {
                slot7Swatch._xxxxx_xxxx_xx__x__xx = false;
                slot7Swatch.__xxxxx_x_xx____x_____xx = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(ColorOverrides.____x_x_x_x_xxxxxxx_xxx_.Value.WithAlpha(byte.MaxValue));
            }
            else
            {
                slot7Swatch._xxxxx_xxxx_xx__x__xx = true;
            }
            if (ColorOverrides._x_x____xxxx_xx__xxxx_.HasValue)
            {
                slot8Swatch._xxxxx_xxxx_xx__x__xx = false;
                slot8Swatch.__xxxxx_x_xx____x_____xx = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(ColorOverrides._x_x____xxxx_xx__xxxx_.Value.WithAlpha(byte.MaxValue));
            }
            else
            {
                slot8Swatch._xxxxx_xxxx_xx__x__xx = true;
            }
            if (ColorOverrides.__x_xxxx__x______xx__x__.HasValue)
            {
                slot9Swatch._xxxxx_xxxx_xx__x__xx = false;
                slot9Swatch.__xxxxx_x_xx____x_____xx = __x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(ColorOverrides.__x_xxxx__x______xx__x__.Value.WithAlpha(byte.MaxValue));
            }
            else
            {
                slot9Swatch._xxxxx_xxxx_xx__x__xx = true;
            }
        }

        /// <summary>
        /// Swatch with the given color, requested at 12 by 14; the three numeric arguments are
        /// passed to the swatch constructor unchanged.
        /// </summary>
        private ____x_x__xxxxxxxxx__xx CreateSwatch(SKColor color)
        {
            return new ____x_x__xxxxxxxxx__xx(__x_x_x_xx__xxx___xx_x.___x_x_xx__x__x___xxx_x(color), 6.0, 6.0, 8.0)
            {
                HeightRequest = 14.0,
                WidthRequest = 12.0
            };
        }

        /// <summary>
        /// Returns a closure over one swatch and slot. On each click it disposes the previous
        /// picker and reads the slot's color from SelectedTheme. It opens a picker at the swatch,
        /// starting from the swatch's current color, and highlights the row until the picker is
        /// disposed.
        /// </summary>
        private EventHandler<ButtonEventArgs> CreateColorClickHandler(____x_x__xxxxxxxxx__xx swatch, ColorSlot slot)
        {
            return delegate
            {
                WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__ themeColor;
                if (colorPicker != null)
                {
                    ((Component)colorPicker).Dispose();
                }
                // themeColor is fixed when the picker opens; later changes to SelectedTheme do not
                // affect the comparison in the change handler.
                themeColor = default(WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__);
                switch (slot)
                {
                    case ColorSlot.Slot0:
                        themeColor = ToBrainColor(SelectedTheme._____x_x_xx_x_x__xxxx__);
                        break;
                    case ColorSlot.Slot1:
                        themeColor = ToBrainColor(SelectedTheme.__xxxxxx____x__xx_x__x__);
                        break;
                    case ColorSlot.Slot2:
                        themeColor = ToBrainColor(SelectedTheme.__x_xxx_xxxx__xx_xx__x_x);
                        break;
                    case ColorSlot.Slot3:
                        themeColor = ToBrainColor(SelectedTheme._xx_x___x__x_xxx_xx__xx);
                        break;
                    case ColorSlot.Slot4:
                        themeColor = ToBrainColor(SelectedTheme.__x__xxxxxx___x_x_x_);
                        break;
                    case ColorSlot.Slot5:
                        themeColor = ToBrainColor(SelectedTheme._xxx____x__xx_x__xx__x_x);
                        break;
                    case ColorSlot.Slot6:
                        themeColor = ToBrainColor(SelectedTheme.___x______xx_xxxx__x____);
                        break;
                    case ColorSlot.Slot7:
                        themeColor = ToBrainColor(SelectedTheme.__xxxxx___x_______xx_x);
                        break;
                    case ColorSlot.Slot8:
                        themeColor = ToBrainColor(SelectedTheme._xxx_x_xx_xxx_x__xx__xx_);
                        break;
                    case ColorSlot.Slot9:
                        themeColor = ToBrainColor(SelectedTheme.__x__x______xxx_x_xxxx_);
                        break;
                }
                // The two trailing integers are passed as 0 and -8; the last argument true and
                // these offsets go to the picker constructor unchanged.
                colorPicker = new __xxx____x____xxxx______(swatch, _xx__x_x__xx_x_____x_x_._x_____xxxx____x_x_x_x_x(swatch.__xxxxx_x_xx____x_____xx), themeColor, true, 0, -8);
                // On each change, the swatch shows the picked color and HasDefaultColors becomes
                // false. If the pick equals the theme color for this slot, the override takes
                // SelectedTheme's own value. Otherwise it takes the value converted from the
                // swatch. The preview and list are then refreshed, so picking a theme's exact
                // color can make that theme's row selected again.
                colorPicker._xxx_x_xxxx__xxx____x__ += delegate
                {
                    _ = colorPicker.__x___x__xxxxx__xxx_x_xx;
                    HasDefaultColors = false;
                    swatch._xxxxx_xxxx_xx__x__xx = false;
                    swatch.__xxxxx_x_xx____x_____xx = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(colorPicker.__x___x__xxxxx__xxx_x_xx);
                    switch (slot)
                    {
                        case ColorSlot.Slot0:
                            if (colorPicker.__x___x__xxxxx__xxx_x_xx == themeColor)
                            {
                                ColorOverrides._____xx_xxx_x__xx___x_xx = SelectedTheme._____x_x_xx_x_x__xxxx__;
                            }
                            else
                            {
                                ColorOverrides._____xx_xxx_x__xx___x_xx = __x_x_x_xx__xxx___xx_x.__xx_x__x__x_x_xxx__xxx(swatch.__xxxxx_x_xx____x_____xx);
                            }
                            break;
                        case ColorSlot.Slot1:
                            if (colorPicker.__x___x__xxxxx__xxx_x_xx == themeColor)
                            {
                                ColorOverrides._x__xx_x_x____x_x__xxxx = SelectedTheme.__xxxxxx____x__xx_x__x__;
                            }
                            else
                            {
                                ColorOverrides._x__xx_x_x____x_x__xxxx = __x_x_x_xx__xxx___xx_x.__xx_x__x__x_x_xxx__xxx(swatch.__xxxxx_x_xx____x_____xx);
                            }
                            break;
                        case ColorSlot.Slot2:
                            if (colorPicker.__x___x__xxxxx__xxx_x_xx == themeColor)
                            {
                                ColorOverrides._x_xx_x__xxx_xx_xx_x__xx = SelectedTheme.__x_xxx_xxxx__xx_xx__x_x;
                            }
                            else
                            {
                                ColorOverrides._x_xx_x__xxx_xx_xx_x__xx = __x_x_x_xx__xxx___xx_x.__xx_x__x__x_x_xxx__xxx(swatch.__xxxxx_x_xx____x_____xx);
                            }
                            break;
                        case ColorSlot.Slot3:
                            if (colorPicker.__x___x__xxxxx__xxx_x_xx == themeColor)
                            {
                                ColorOverrides._____x___x__x___xx_x___x = SelectedTheme._xx_x___x__x_xxx_xx__xx;
                            }
                            else
                            {
                                ColorOverrides._____x___x__x___xx_x___x = __x_x_x_xx__xxx___xx_x.__xx_x__x__x_x_xxx__xxx(swatch.__xxxxx_x_xx____x_____xx);
                            }
                            break;
                        case ColorSlot.Slot4:
                            if (colorPicker.__x___x__xxxxx__xxx_x_xx == themeColor)
                            {
                                ColorOverrides.__x_x_xxxx____xxxx__x = SelectedTheme.__x__xxxxxx___x_x_x_;
                            }
                            else
                            {
                                ColorOverrides.__x_x_xxxx____xxxx__x = __x_x_x_xx__xxx___xx_x.__xx_x__x__x_x_xxx__xxx(swatch.__xxxxx_x_xx____x_____xx);
                            }
                            break;
                        case ColorSlot.Slot5:
                            if (colorPicker.__x___x__xxxxx__xxx_x_xx == themeColor)
                            {
                                ColorOverrides.__x__x__xxx__xxx_xxx_xx = SelectedTheme._xxx____x__xx_x__xx__x_x;
                            }
                            else
                            {
                                ColorOverrides.__x__x__xxx__xxx_xxx_xx = __x_x_x_xx__xxx___xx_x.__xx_x__x__x_x_xxx__xxx(swatch.__xxxxx_x_xx____x_____xx);
                            }
                            break;
                        case ColorSlot.Slot6:
                            if (colorPicker.__x___x__xxxxx__xxx_x_xx == themeColor)
                            {
                                ColorOverrides._x_____x____xx___xx_x_ = SelectedTheme.___x______xx_xxxx__x____;
                            }
                            else
                            {
                                ColorOverrides._x_____x____xx___xx_x_ = __x_x_x_xx__xxx___xx_x.__xx_x__x__x_x_xxx__xxx(swatch.__xxxxx_x_xx____x_____xx);
                            }
                            break;
                        case ColorSlot.Slot7:
                            if (colorPicker.__x___x__xxxxx__xxx_x_xx == themeColor)
                            {
                                ColorOverrides.____x_x_x_x_xxxxxxx_xxx_ = SelectedTheme.__xxxxx___x_______xx_x;
                            }
                            else
                            {
                                ColorOverrides.____x_x_x_x_xxxxxxx_xxx_ = __x_x_x_xx__xxx___xx_x.__xx_x__x__x_x_xxx__xxx(swatch.__xxxxx_x_xx____x_____xx);
                            }
                            break;
                        case ColorSlot.Slot8:
                            if (colorPicker.__x___x__xxxxx__xxx_x_xx == themeColor)
                            {
                                ColorOverrides._x_x____xxxx_xx__xxxx_ = SelectedTheme._xxx_x_xx_xxx_x__xx__xx_;
                            }
                            else
                            {
                                ColorOverrides._x_x____xxxx_xx__xxxx_ = __x_x_x_xx__xxx___xx_x.__xx_x__x__x_x_xxx__xxx(swatch.__xxxxx_x_xx____x_____xx);
                            }
                            break;
                        case ColorSlot.Slot9:
                            if (colorPicker.__x___x__xxxxx__xxx_x_xx == themeColor)
                            {
                                ColorOverrides.__x_xxxx__x______xx__x__ = SelectedTheme.__x__x______xxx_x_xxxx_;
                            }
                            else
                            {
                                ColorOverrides.__x_xxxx__x______xx__x__ = __x_x_x_xx__xxx___xx_x.__xx_x__x__x_x_xxx__xxx(swatch.__xxxxx_x_xx____x_____xx);
                            }
                            break;
                    }
                    // Writes the new overrides into the preview and resolves CurrentTheme before
                    // FillThemeList compares themes against the overrides.
                    ApplyOverridesToPreview();
                    FillThemeList();
                };
                // Saves the row's background before highlighting, so the Disposed handler can
                // restore exactly that value.
                HBox hBox = (HBox)swatch.Parent;
                Xwt.Drawing.Color backgroundColor = hBox.BackgroundColor;
                hBox.BackgroundColor = ___xx_xx_____x_x__x_x._xxx__xx__xxxx_xxxx_xx_x;
                ((Component)colorPicker).Disposed += delegate
                {
                    hBox.BackgroundColor = backgroundColor;
                };
                ((WindowFrame)colorPicker).Show();
            };
        }

        /// <summary>
        /// Header rows hold null and are ignored. For a theme row, SelectedTheme is updated unless
        /// the theme's name equals one fixed Decode result; the theme's colors are applied in both
        /// cases.
        /// </summary>
        private void OnThemeSelectionChanged(object sender, EventArgs e)
        {
            Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______ theme = (Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______)themeList.SelectedItem;
            if (theme != null)
            {
                if (theme.__x_xxx_x_xx_x_xx__xxxx_ != Decode("g^AM/*", "\t\u0092®Ù\u0088Á"))
                {
                    SelectedTheme._x_x_xx________x_xx_x_x(theme);
                }
                ApplyTheme(theme);
            }
        }

        public void OnPreviewClick(float x, float y, Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ position)
        {
        }

        /// <summary>
        /// Rebuilds the list from the store. Each of the three sections in this fixed order gets a
        /// header row holding null, followed by every theme whose section equals that section name.
        /// For example, theme A in the first section and B in the second give: header 1, A, header
        /// 2, B, header 3. Themes whose section matches none of the three are not listed. A theme
        /// whose method returns true for ColorOverrides gives its name to CurrentTheme; when
        /// several match, the last one listed wins.
        /// </summary>
        private void FillThemeList()
        {
            themeList.Items.Clear();
            bool isCustom = true;
            string[] themeNames = themeStore._xx__xx_xxxxxx_xx___();
            string[] sectionNames = new string[3]
            {
                Decode("", "\u0084[Þ\u001Fêc="),
                Decode("õÙÍ\u00AD", "ù\u0092n¶Eýo\u009E{ªÃÜáÛ\u0014"),
                Decode("\u007F5)", "WØj\u009EÆ±Í")
            };
            foreach (string sectionName in sectionNames)
            {
                string label = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", "") + sectionName, 0, false);
                themeList.Items.Add(null, label);
                // The store is queried once per theme name in each section, so each theme is
                // looked up three times per fill.
                foreach (string themeName in themeNames)
                {
                    Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______ theme = themeStore.__x_x_x__xxx_x_x_x____xx(themeName);
                    if (theme.__x______x____xx_____x_x == sectionName)
                    {
                        themeList.Items.Add(theme, Decode("ÕÜ$+", "þ¨zÓ\u0007K=^¹\u0094") + themeName);
                        if (theme._x__xxx_xx_x_xx__xx___(ColorOverrides))
                        {
                            isCustom = false;
                            CurrentTheme.__x_xxx_x_xx_x_xx__xxxx_ = theme.__x_xxx_x_xx_x_xx__xxxx_;
                        }
                    }
                }
            }
            // When no listed theme matches, CurrentTheme gets a localized name and is inserted at
            // row 0, above the first header.
            if (isCustom)
            {
                CurrentTheme.__x_xxx_x_xx_x_xx__xxxx_ = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("", "$\u0080\u008A$ÄÍt"), 0, false);
                themeList.Items.Insert(0, CurrentTheme, CurrentTheme.__x_xxx_x_xx_x_xx__xxxx_);
            }
            SelectCurrentTheme();
        }

        /// <summary>
        /// Selects the first row whose theme name equals CurrentTheme's name and scrolls to it.
        /// Header rows cast to null and are skipped. With no match, the current selection is left
        /// unchanged.
        /// </summary>
        private void SelectCurrentTheme()
        {
            foreach (object item in themeList.Items)
            {
                Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______ theme = (Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______)item;
                if (theme != null && theme.__x_xxx_x_xx_x_xx__xxxx_ == CurrentTheme.__x_xxx_x_xx_x_xx__xxxx_)
                {
                    themeList.SelectedItem = theme;
                    themeList.ScrollToRow(themeList.SelectedRow);
                    break;
                }
            }
        }

        /// <summary>
        /// Reports false while the options menu is marked open, and true otherwise.
        /// </summary>
        public override bool _xx_xx__x__xx_xxxx_xxx__ => !isMenuOpen;

        /// <summary>
        /// Keeps red, green and blue and always uses 255 for alpha; for example, SKColor (10, 20,
        /// 30, 128) becomes (255, 10, 20, 30).
        /// </summary>
        private static WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__ ToBrainColor(SKColor color)
        {
            return WelreLio._xxx__x__x_x_xxx.___x_x____x_______x_x__._x__xx___x__xx_xx__x(255, color.Red, color.Green, color.Blue);
        }

        /// <summary>
        /// Serializes ColorOverrides into a new writer and places it on the settings line. When the
        /// line already has settings, their span is replaced. Otherwise the text is inserted as an
        /// empty range at the end of the line. For example, a 12-character line without settings
        /// receives the text at column 12. CurrentTheme is then resolved and the preview refreshed.
        /// </summary>
        private void ApplyOverridesToPreview()
        {
            int start;
            int length;
            Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownBlockLabel existingSettings = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.____x__xxx_x___xx___xx__(previewWrapper.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.GetLineText(settingsLine), out start, out length);
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ startPosition = new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(settingsLine, start);
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ endPosition = new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(settingsLine, start + length);
            Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownBlockLabel settingsWriter = new Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownBlockLabel();
            ColorOverrides._x____xx_xxx___x_xxx__x(settingsWriter, true);
            if (existingSettings != null)
            {
                previewWrapper.__xxxxxx__x_xx_x_x___x_._x_xxx____x_x_xx_xxxxx_x(settingsWriter.ToString(), startPosition, endPosition, out var _, true);
            }
            else
            {
                Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ lineEndPosition = new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(settingsLine, previewWrapper.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.GetLineText(settingsLine).Length);
                previewWrapper.__xxxxxx__x_xx_x_x___x_._x_xxx____x_x_xx_xxxxx_x(settingsWriter.ToString(), lineEndPosition, lineEndPosition, out var _, true);
            }
            UpdateCurrentTheme(ColorOverrides);
            previewWrapper.__xxxxxx__x_xx_x_x___x_.__xxx_________xx_x__xx();
        }

        /// <summary>
        /// Assigns all ten theme colors to ColorOverrides. Each slot then has a value, so
        /// UpdateSwatches shows every swatch. CurrentTheme is replaced by the result of calling a
        /// method on theme. ApplyOverridesToPreview then writes the settings and resolves
        /// CurrentTheme's colors from the new overrides.
        /// </summary>
        private void ApplyTheme(Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______ theme)
        {
            ColorOverrides._____xx_xxx_x__xx___x_xx = theme._____x_x_xx_x_x__xxxx__;
            ColorOverrides._x__xx_x_x____x_x__xxxx = theme.__xxxxxx____x__xx_x__x__;
            ColorOverrides._x_xx_x__xxx_xx_xx_x__xx = theme.__x_xxx_xxxx__xx_xx__x_x;
            ColorOverrides._____x___x__x___xx_x___x = theme._xx_x___x__x_xxx_xx__xx;
            ColorOverrides.__x__x__xxx__xxx_xxx_xx = theme._xxx____x__xx_x__xx__x_x;
            ColorOverrides.__x_x_xxxx____xxxx__x = theme.__x__xxxxxx___x_x_x_;
            ColorOverrides._x_____x____xx___xx_x_ = theme.___x______xx_xxxx__x____;
            ColorOverrides._x_x____xxxx_xx__xxxx_ = theme._xxx_x_xx_xxx_x__xx__xx_;
            ColorOverrides.____x_x_x_x_xxxxxxx_xxx_ = theme.__xxxxx___x_______xx_x;
            ColorOverrides.__x_xxxx__x______xx__x__ = theme.__x__x______xxx_x_xxxx_;
            CurrentTheme = theme._x_xxx___xxx__xxxx_x___();
            UpdateSwatches();
            ApplyOverridesToPreview();
        }

        /// <summary>
        /// For each slot, uses the override value when present, otherwise the matching field of the
        /// preview's defaults object, read once at the start.
        /// </summary>
        private void UpdateCurrentTheme(Ixlerio._x__xx__xx__x_x___xx_x_x.__x___x__xx_x__x__x__x_x overrides)
        {
            Ixlerio._xx__xxxx_xxxxx_xxx_____.__xx_x_x__xx_______xxx_x defaults = previewWrapper.__xxxxxx__x_xx_x_x___x_._x_x_xx____xx_xxx_x_xx__;
            CurrentTheme._____x_x_xx_x_x__xxxx__ = !overrides._____xx_xxx_x__xx___x_xx.HasValue ? defaults._xx__xxx__xx_xx_xx____x : overrides._____xx_xxx_x__xx___x_xx.Value;
            CurrentTheme.__xxxxxx____x__xx_x__x__ = !overrides._x__xx_x_x____x_x__xxxx.HasValue ? defaults.__x_x_xx_x__x__x________ : overrides._x__xx_x_x____x_x__xxxx.Value;
            CurrentTheme.__x_xxx_xxxx__xx_xx__x_x = !overrides._x_xx_x__xxx_xx_xx_x__xx.HasValue ? defaults._____x_x_x_x_xxxxx_xx__ : overrides._x_xx_x__xxx_xx_xx_x__xx.Value;
            CurrentTheme._xx_x___x__x_xxx_xx__xx = !overrides._____x___x__x___xx_x___x.HasValue ? defaults.___x____x_____xxx_xxxx_ : overrides._____x___x__x___xx_x___x.Value;
            CurrentTheme._xxx____x__xx_x__xx__x_x = !overrides.__x__x__xxx__xxx_xxx_xx.HasValue ? defaults.___xx___xx____xx____x : overrides.__x__x__xxx__xxx_xxx_xx.Value;
            CurrentTheme.__x__xxxxxx___x_x_x_ = !overrides.__x_x_xxxx____xxxx__x.HasValue ? defaults.___x___x___x___x______xx : overrides.__x_x_xxxx____xxxx__x.Value;
            CurrentTheme.___x______xx_xxxx__x____ = !overrides._x_____x____xx___xx_x_.HasValue ? defaults.__xxxx_xx__xx__x_x____x_ : overrides._x_____x____xx___xx_x_.Value;
            CurrentTheme._xxx_x_xx_xxx_x__xx__xx_ = !overrides._x_x____xxxx_xx__xxxx_.HasValue ? defaults.__x_x_xx_x__x__x________ : overrides._x_x____xxxx_xx__xxxx_.Value;
            CurrentTheme.__xxxxx___x_______xx_x = !overrides.____x_x_x_x_xxxxxxx_xxx_.HasValue ? defaults._xx__xxx__xx_xx_xx____x : overrides.____x_x_x_x_xxxxxxx_xxx_.Value;
            CurrentTheme.__x__x______xxx_x_xxxx_ = !overrides.__x_xxxx__x______xx__x__.HasValue ? defaults.___x____x_____xxx_xxxx_ : overrides.__x_xxxx__x______xx__x__.Value;
        }

        /// <summary>
        /// Clears every override and shows all swatches in their empty state. When the settings
        /// line has no parsable settings, a writer built from InitialSettingsText is applied to
        /// ColorOverrides and the method returns without touching the preview. Otherwise the
        /// settings span is replaced with a writer built the same way, the writer is applied to
        /// ColorOverrides, and the preview is refreshed.
        /// </summary>
        public void ResetColors()
        {
            HasDefaultColors = true;
            ColorOverrides = new Ixlerio._x__xx__xx__x_x___xx_x_x.__x___x__xx_x__x__x__x_x();
            UpdateSwatches();
            int start;
            int length;
            Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownBlockLabel existingSettings = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.____x__xxx_x___xx___xx__(previewWrapper.__xxxxxx__x_xx_x_x___x_._x__x_x____xxxx__x_xxxxx.GetLineText(settingsLine), out start, out length);
            if (existingSettings == null)
            {
                Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownBlockLabel defaultWriter = new Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownBlockLabel();
                defaultWriter._x_x__xxxxx___x_x__xxx_x(Decode("", "\u0090\nÜpA»ü\u001C\u00ADh\u0012Tg&Wª"), Decode("üEÀÇåãð\u0001\u0004¤õù²TÈïÅ\u0001´ûø¡pjg¬è€xo\u007F67U", "³0\u000Fæ5\u0080¢\u001EA}pIäï"), InitialSettingsText);
                ColorOverrides.Apply(defaultWriter);
                return;
            }
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ startPosition = new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(settingsLine, start);
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ endPosition = new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(settingsLine, start + length);
            Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownBlockLabel resetWriter = new Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownBlockLabel();
            resetWriter._x_x__xxxxx___x_x__xxx_x(Decode("", ""), Decode("²·³\u0093\u0080\u009AÖtculwU", "ÙÕ\u001B\u0007ÈµD\u0008&à³}Î"), InitialSettingsText);
            ColorOverrides.Apply(resetWriter);
            previewWrapper.__xxxxxx__x_xx_x_x___x_._x_xxx____x_x_xx_xxxxx_x(resetWriter.ToString(), startPosition, endPosition, out var _, true);
            previewWrapper.__xxxxxx__x_xx_x_x___x_.__xxx_________xx_x__xx();
        }

        /// <summary>
        /// Places the text from SerializeCurrentTheme on the clipboard, so the resolved colors of
        /// CurrentTheme are what get copied.
        /// </summary>
        public void CopyThemeToClipboard()
        {
            Clipboard.SetText(SerializeCurrentTheme());
        }

        /// <summary>
        /// Returns null when the clipboard has no text. Any exception from parsing is logged
        /// together with the exception and the clipboard text, and null is returned in that case
        /// too.
        /// </summary>
        public Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______ ReadThemeFromClipboard()
        {
            if (Clipboard.ContainsText())
            {
                string clipboardText = Clipboard.GetText();
                Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______ theme = null;
                try
                {
                    theme = Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______._x_xxx_x__xx___x_x__xxx(clipboardText);
                }
                catch (Exception ex)
                {
                    Log.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(string.Concat(Decode("¨rhlyyN\nAYM5$:<B\n\u001C\u001E\u000EçãòèÅ\u0088ÛÓÅ°Á", "\u0019µ«~üÅ×"), $"{ex}", Decode("\"\u0002\u001B\u0010N", "ý\u00865n¶\u0002Jêû"), clipboardText), Array.Empty<object>()));
                }
                return theme;
            }
            return null;
        }

        /// <summary>
        /// A theme from the clipboard is applied, recorded as SelectedTheme and then the list is
        /// rebuilt; when there is nothing to read or parsing fails, nothing changes.
        /// </summary>
        public void PasteThemeFromClipboard()
        {
            Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______ theme = ReadThemeFromClipboard();
            if (theme != null)
            {
                ApplyTheme(theme);
                SelectedTheme._x_x_xx________x_xx_x_x(theme);
                FillThemeList();
            }
        }

        public string SerializeCurrentTheme()
        {
            return CurrentTheme._x_x_xxx__x_xxx_x_xx_xx_();
        }

        /// <summary>
        /// On a parse exception, shows an error dialog and logs the exception with the text. State
        /// is changed only when parsing produced a theme.
        /// </summary>
        public void LoadTheme(string themeText)
        {
            Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______ containingItem = null;
            try
            {
                containingItem = Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______._x_xxx_x__xx___x_x__xxx(themeText);
            }
            catch (Exception ex)
            {
                dialogService.__xxx_xx_xx_xxxxxxx___xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("\u0007#040\u0001C \u001AàåõÃöÀÁÖ\u0094\u0088¥¿¹¯\u0090»\u0093\u008Brm_drFGWT", "\u001AVw[+"), 0, false), WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(Decode("ù\u00ADª¾¶\u0087Éº\u0094\u009EhnFqEJK\u001Bu.:>*+6\u000C\u0006\u0008çÙâøüÉÉÞ", ""), 1, false));
                Log.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(string.Concat(Decode("n[N.-p91\u0011L\u0003\u001Bóûê¶óËß×Êà´º¬°\u0086Ê\u0097\u0091lb \u001F", "ÈëÉ®øÁìéíf\u0083"), $"{ex}", Decode("ïÁÞ×\u0008", "v\u009FæèèËõ"), themeText), Array.Empty<object>()));
            }
            // ApplyTheme runs before FillThemeList, so the list compares themes against the newly
            // loaded overrides.
            if (containingItem != null)
            {
                CurrentTheme = Ixlerio._xx__xxxx_xxxxx_xxx_____._x_xx___xx_x_x__x______._x_xxx_x__xx___x_x__xxx(themeText);
                SelectedTheme._x_x_xx________x_xx_x_x(containingItem);
                ApplyTheme(containingItem);
                FillThemeList();
            }
        }

        private string BuildPreviewText()
        {
            StringBuilder stringBuilder = new StringBuilder();
            Ixlerio._xx__xxxx_xxxxx_xxx_____.__xxx___xxx_xx______x settingsRange = sampleSource._x___x____xxx__x_x__x.____x____xxxxx_xx_xx_x(sampleSource._x___x____xxx__x_x__x.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line);
            int firstLine = settingsRange.StartLine;
            int lastLine = settingsRange.EndLine;
            string text = sampleSource._x___x____xxx__x_x__x._x__x_x____xxxx__x_xxxxx.GetLineText(firstLine);
            // When the first line does not parse as CompleteTitle, only the text from its first
            // '|' onward is kept. For example, "ab|cd" gives num2 = 2 and "|cd". Such a line must
            // contain '|', because IndexOf returns -1 otherwise and Substring throws for that
            // index.
            if (Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.ParseAlignment(text, out string _) != Ixlerio._xx_xxxx__x___x_xx_x_x_x.CompleteTitle)
            {
                int num2 = text.IndexOf('|');
                string value = text.Substring(num2, text.Length - num2);
                stringBuilder.Append(Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser._xx_xxxxxxxxxxxx___x_xx);
                stringBuilder.Append(value + Decode("Ë", "ü&4j¸êº"));
            }
            else
            {
                stringBuilder.Append(Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser._xx_xxxxxxxxxxxx___x_xx);
                stringBuilder.Append(text + Decode("\u009D", "Í\u000E\u0002¹Ý×ë"));
            }
            // The loop starts after the first line, which the branch above has already written.
            for (int i = firstLine + 1; i <= lastLine; i++)
            {
                stringBuilder.Append(sampleSource._x___x____xxx__x_x__x._x__x_x____xxxx__x_xxxxx.GetLineText(i));
                stringBuilder.Append(Decode("Î", ""));
            }
            return stringBuilder.ToString();
        }
    }
}
