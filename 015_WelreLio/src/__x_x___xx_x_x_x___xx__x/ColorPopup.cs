/*
 * Shows a popup for picking a colour from a 10-by-7 palette of swatches, a default swatch, or a
 * custom colour chosen in a SelectColorDialog. It is placed below its anchor widget, or above it
 * when it would run past the bottom of the visible screen. The constructor stores the anchor and
 * colours and then calls Build, which lays out the palette and footer and marks the starting
 * selection. Every selection goes through Select, which moves the selected icon and copies the
 * chosen swatch's colour into the custom swatch. Clicks that change the colour then raise
 * ColorChanged.
 */
using System;
using System.Diagnostics;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._x_____xx_x___x_x_xx_;
using WelreLio._x__xx_____x____xx_xx_x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class ColorPopup : _xxxxxx__xxxxxxx__x_xxxx
    {
        /// <summary>
        /// A single clickable swatch: a borderless button of SwatchSize square inside a box. Click
        /// events and the icon are passed through to that inner button.
        /// </summary>
        public class ColorSwatch : VBox
        {
            private _x_xxx_x__xx__xxxx_x__x button;
            /// <summary>
            /// The colour is stored only in BackgroundColor and converted on each get and set, so
            /// writing BackgroundColor directly (as the popup does for the custom swatch) also
            /// changes SwatchColor.
            /// </summary>
            public _____x____xx_xxxxxxxxx_ SwatchColor
            {
                get { return ______xxx_x__xxxxxxx_x_x._xx_x__x___x_xx_xx___xx_(BackgroundColor); }
                set { BackgroundColor = ______xxx_x__xxxxxxx_x_x.____xxx_xxxx_xx____x__(value); }
            }

            public ColorSwatch(_____x____xx_xxxxxxxxx_ color)
            {
                // The button starts with SwatchImage; Select later swaps in the selected image
                // through Icon.
                button = new _x_xxx_x__xx__xxxx_x__x(SwatchImage, ButtonStyle.AlwaysBorderless, false);
                button.WidthRequest = SwatchSize;
                button.HeightRequest = SwatchSize;
                SwatchColor = color;
                PackStart(button);
            }

            /// <summary>
            /// Add and remove go straight to the inner button's event, so unsubscribing with the
            /// same delegate works as usual.
            /// </summary>
            public event EventHandler<EventArgs> Clicked
            {
                add { button.________xxx_______xx += value; }
                remove { button.________xxx_______xx -= value; }
            }

            public Image Icon
            {
                get { return button.__x_xxx_xx__xx__x_xx__x; }
                set { button.__x_xxx_xx__xx__x_xx__x = value; }
            }
        }

        /// <summary>
        /// defaultRow and defaultSwatch stay null when showDefault is false.
        /// </summary>
        private HBox customRow, defaultRow, footer;
        private ColorSwatch customSwatch, defaultSwatch;
        private VBox customFrame;
        /// <summary>
        /// Invoked with no arguments when a click or dialog pick changes the colour; the starting
        /// selection made in Build does not raise it.
        /// </summary>
        public Action ColorChanged;
        /// <summary>
        /// The swatch that now shows the selected icon, so ClearSelection can reset it; null until
        /// the first Select.
        /// </summary>
        private ColorSwatch selectedSwatch;

        private static readonly ILogger Log = _xxxx__x____x____xxx_x_.GetLogger(Decode("#\u0016àÎáûÈÆ\u0081òØ·\u00A0¦¶\u0090É\u00AD\u009A\u0090kyBvPR^", ""));
        /// <summary>
        /// Spacing between anchor and popup, and between popup and custom dialog; 5 on Mac, 10
        /// elsewhere.
        /// </summary>
        private static readonly int Gap = ____xx__xxxx_xx__x____xx.IsMac ? 5 : 10;
        /// <summary>
        /// Read only when a swatch is built, so changing it affects only swatches created
        /// afterwards.
        /// </summary>
        public static double SwatchSize = 20d;
        private static readonly string SwatchImage = Decode("", "");
        private static readonly string SelectedImage = Decode("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AâßØ§¢½û\u009E\u0096\u009E\u0085\u0097nt VsOEC{W#.?u\u0012\u0007\u0017", "£ExÒø\u009CUö:ñ>");

        /// <summary>
        /// Null means no explicit choice, and EffectiveColor then falls back to DefaultColor.
        /// </summary>
        public Nullable<_____x____xx_xxxxxxxxx_> SelectedColor { get; private set; }
        public _____x____xx_xxxxxxxxx_ DefaultColor { get; private set; }
        public _____x____xx_xxxxxxxxx_ EffectiveColor
        {
            get { return SelectedColor.HasValue ? SelectedColor.Value : DefaultColor; }
        }

        public Widget Anchor { get; set; }

        private SelectColorDialog colorDialog;
        public override bool _xxxx_x____xx__x_x___x { get { return canClose; } }

        private readonly bool showDefault;
        private bool canClose = true;
        private bool opensUpwards;

        public ColorPopup(Widget anchor, _____x____xx_xxxxxxxxx_? selectedColor, _____x____xx_xxxxxxxxx_ defaultColor, Boolean showDefault = true, Int32 offsetX = 0, Int32 offsetY = 0)
            : base(anchor)
        {
            this.showDefault = showDefault;
            Anchor = anchor;
            SelectedColor = selectedColor;
            DefaultColor = defaultColor;

            // Width and Height must be set before Build, because the placement arithmetic there
            // uses them.
            Width = 212;
            Height = 192;

            Build(offsetX, offsetY);
        }

        /// <summary>
        /// Each character is XORed with (seed + 7 * index) % 255, where seed is the sum of the
        /// first four key characters, wrapped to a char. Index 0 uses seed % 255 and index 1 uses
        /// (seed + 7) % 255. Because XOR undoes itself, running the same text and key through twice
        /// gives back the input.
        /// </summary>
        static String Decode(String text, String key)
        {
            Char seed = (Char) (key[0] + key[1] + key[2] + key[3]);

            Char[] chars = text.ToCharArray();

            for (Int32 by = 0; by < chars.Length; by++)
            {
                chars[by] = (Char) (chars[by] ^ ((seed + (by * 7)) % 255));
            }

            return new String(chars);
        }

        private void Build(Int32 offsetX, Int32 offsetY)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            Rectangle anchorBounds = _x__x__x______x_x__x__x_._x_x__xx__xx_xx__x___(Anchor);

            // Centres the popup horizontally on the anchor and puts its top Gap below the anchor's
            // bottom edge. For example, off Mac, an anchor centred at Y=100 with height 20 gives Y
            // = 100 + 10 + 10 = 120.
            Point location = anchorBounds.Center;
            location.X += offsetX - (Width / 2d);
            location.Y += offsetY + (anchorBounds.Height / 2d) + Gap;

            Rectangle screenBounds = Anchor.ParentWindow.Screen.VisibleBounds;
            Boolean overflowsBottom = location.Y + Height > screenBounds.Bottom;

            if (overflowsBottom)
            {
                // Flips the popup above the anchor, leaving Gap between its bottom and the
                // anchor's top. With the numbers above and Height 192, Y = 120 - (192 + 20 + 20) =
                // -112, so the bottom edge is at 80, ten above the anchor top at 90.
                location.Y = location.Y - (Height + Anchor.ScreenBounds.Height + (Gap * 2));
                opensUpwards = true;
            }

            Location = location;

            // Closing the popup also closes any open custom dialog.
            Closed += (sender, e) => { CloseDialog(); };

            VBox outerBox = new VBox();

            VBox innerBox = new VBox { Spacing = 0, Margin = 5 };

            // The extra margin goes on the side facing the anchor, the same side the drawing
            // override trims by 12.
            if (opensUpwards) innerBox.MarginBottom = 17;
            else innerBox.MarginTop = 17;

            innerBox.Spacing = 0;

            outerBox.PackStart(innerBox);
            Content = outerBox;

            footer = new HBox();
            footer.Spacing = 20;
            footer.MarginTop = 5;
            footer.HorizontalPlacement = WidgetPlacement.Center;

            customRow = new HBox();

            customFrame = new VBox();
            customSwatch = new ColorSwatch(_____x____xx_xxxxxxxxx_._xxx_xxxxxxx_xxx__x__);
            customSwatch.Margin = 1;

            Label customLabel = new ___x_____xx_x_x_x_xx_x__(_xxx_xx_x_x__xx__x_____x.GetText(Decode("ÃéÄæù×Õà£¥§é\u0086¸³Ý¡²ÑÅöø\u009Bñ\u0097)k>Ò\u0011qá.É\u0090s", "/k\u0090\u0090þT"), 0, false));

            customFrame.PackStart(customSwatch);

            customRow.PackStart(customFrame);
            customRow.PackStart(customLabel);

            customSwatch.Clicked += OnCustomClicked;
            customLabel.ButtonReleased += OnCustomClicked;

            footer.PackStart(customRow);

            // Without showDefault, defaultSwatch stays null, and the starting selection checks for
            // that.
            if (showDefault)
            {
                defaultRow = new HBox();

                VBox defaultFrame = new VBox();

                defaultSwatch = new ColorSwatch(DefaultColor);
                defaultSwatch.Margin = 1;

                // The frame is coloured from the default colour, and the swatch's 1-pixel margin
                // lets it show as a border.
                defaultFrame.BackgroundColor = ______xxx_x__xxxxxxx_x_x._x_xxxxx_xx_x___xxx_x___(______xxx_x__xxxxxxx_x_x.____xxx_xxxx_xx____x__(DefaultColor));

                Label defaultLabel = new ___x_____xx_x_x_x_xx_x__(_xxx_xx_x_x__xx__x_____x.GetText(Decode("÷\t[ÓA¯nÅ»½¥¤\u0091", "eë?Òen/"), 0, false));

                defaultFrame.PackStart(defaultSwatch);

                defaultRow.PackStart(defaultFrame);
                defaultRow.PackStart(defaultLabel);

                defaultSwatch.Clicked += OnDefaultClicked;
                defaultLabel.ButtonReleased += OnDefaultClicked;

                footer.PackStart(defaultRow);
            }

            Table palette = new Table { Margin = 1, DefaultRowSpacing = 0, DefaultColumnSpacing = 0 };
            // Reads a flat colour list row by row at index 7 * row + column, so the list needs at
            // least 70 entries; row 2, column 3 is index 17.
            for (Int32 row = 0; row < 10; row++)
            {
                for (Int32 column = 0; column < 7; column++)
                {
                    _____x____xx_xxxxxxxxx_ paletteColor = _x_xxxx__xx_x_xxx_xx__x.__x____xxxxx_xxx_xx_xx_x[7 * row + column];

                    ColorSwatch swatch = new ColorSwatch(paletteColor);
                    swatch.Margin = 0;

                    palette.Add(swatch, row, column);

                    Nullable<_____x____xx_xxxxxxxxx_> selected = SelectedColor;
                    // If several palette entries equal SelectedColor, the last one stays selected,
                    // because each Select clears the previous one.
                    if (selected.HasValue && selected.Value == swatch.SwatchColor)
                    {
                        Log._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("½â\u0091Ìè°Öè÷\u0099¥¤", ".´û\t\u00915\u0001Äd"), swatch.SwatchColor));

                        Select(swatch);
                    }

                    // The lambda captures this iteration's swatch, since that variable is declared
                    // inside the loop.
                    swatch.Clicked += (sender, e) =>
                                      {
                                          SelectedColor = swatch.SwatchColor;
                                          Select(swatch);
                                          RaiseColorChanged();
                                      };
                }
            }

            HBox paletteBox = new HBox { BackgroundColor = ___xxxxxxxxxxxx____x____._x_x_xxxxxx____x___x___x };
            paletteBox.PackStart(palette);

            innerBox.PackStart(paletteBox);

            innerBox.PackEnd(footer);

            // Starting selection: with no colour, the default swatch if present; with a colour not
            // in the palette, the custom swatch showing that colour. A palette colour was already
            // selected in the loop above.
            if (SelectedColor == null)
            {
                if (defaultSwatch != null) Select(defaultSwatch);
            }
            else if (!_x_xxxx__xx_x_xxx_xx__x.__x____xxxxx_xxx_xx_xx_x.Contains(SelectedColor.Value))
            {
                Select(customSwatch);
                customSwatch.BackgroundColor = ______xxx_x__xxxxxxx_x_x.____xxx_xxxx_xx____x__(SelectedColor.Value);
            }

            // Runs in every case so the custom frame matches whatever colour the custom swatch
            // ended up with.
            customFrame.BackgroundColor = ______xxx_x__xxxxxxx_x_x._x_xxxxx_xx_x___xxx_x___(customSwatch.BackgroundColor);
            stopwatch.Stop();
            Log._x_____xx______xx_x__x_x(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Decode("ÄáùóÑúÞÈÐ°¨¦û\u0081\u009B\u0095\u0096\u008Aci4rL\tK\u0007Ce! t", "$J\u0017\u0002öqõ2"), stopwatch.ElapsedMilliseconds));
        }

        /// <summary>
        /// Clearing SelectedColor makes EffectiveColor fall back to DefaultColor.
        /// </summary>
        void OnDefaultClicked(Object sender, EventArgs e)
        {
            SelectedColor = null;
            Select(defaultSwatch);
            RaiseColorChanged();
        }

        private void OnCustomClicked(object sender, EventArgs e)
        {
            // The dialog starts from the custom swatch's current colour, which Select keeps in
            // step with the last selected swatch.
            colorDialog = new SelectColorDialog();
            colorDialog.SupportsAlpha = false;
            colorDialog.Color = customSwatch.BackgroundColor;

            var contentBounds = __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.__xxx_xxxxxx__x_x_x__xxx(Content);
            // The dialog opens above the popup's content when the space below it is less than the
            // dialog height plus Gap; otherwise it opens below. In both cases it is centred
            // horizontally on the content.
            var opensAbove = base.Screen.Bounds.Height - contentBounds.Bottom < colorDialog.Size.Height + Gap;
            Point dialogLocation = new Point(contentBounds.Left + (contentBounds.Width / 2) - colorDialog.Size.Width / 2, opensAbove ? contentBounds.Top - (colorDialog.Size.Height) - Gap : contentBounds.Bottom + Gap);
            dialogLocation = _xxxxxxxxxxx_xx_x___xx_x.___x_x_x_____xxxx_xx_x_x(dialogLocation, base.Screen.ScaleFactor);

            colorDialog.ScreenPosition = dialogLocation;
            Select(customSwatch);

            // On Windows, deactivating the application closes the dialog; the handler is attached
            // only around the Run call.
            if (____xx__xxxx_xx__x____xx.IsWindows)
                Application.Deactivated += OnApplicationDeactivated;
            // canClose is false from just before Run until just after it returns, and the
            // overridden property at the top reports that value.
            canClose = false;
            colorDialog.Run(__xx__x_xx_x_xx_xx_x__x_._x__xx_____xxx__xxxxx_x_, OnCustomColorChosen);
            colorDialog.Close();
            canClose = true;
            if (____xx__xxxx_xx__x____xx.IsWindows)
                Application.Deactivated -= OnApplicationDeactivated;
        }

        /// <summary>
        /// Called with the picked colour. It updates the custom swatch, its frame and
        /// SelectedColor, then raises ColorChanged.
        /// </summary>
        private void OnCustomColorChosen(Color color)
        {
            customSwatch.BackgroundColor = color;
            _____x____xx_xxxxxxxxx_ chosenColor = ______xxx_x__xxxxxxx_x_x._xx_x__x___x_xx_xx___xx_(color);
            customFrame.BackgroundColor = ______xxx_x__xxxxxxx_x_x._x_xxxxx_xx_x___xxx_x___(color);
            SelectedColor = new Nullable<_____x____xx_xxxxxxxxx_>(chosenColor);
            Select(customSwatch);
            RaiseColorChanged();
        }

        public void OnApplicationDeactivated(Object sender, EventArgs e)
        {
            CloseDialog();
        }

        private void RaiseColorChanged()
        {
            if (ColorChanged != null) ColorChanged();
        }

        /// <summary>
        /// Only one swatch carries the selected icon at a time. Choosing any swatch other than the
        /// custom one copies its colour into the custom swatch and its frame and closes the dialog,
        /// so a later custom pick starts from that colour.
        /// </summary>
        void Select(ColorSwatch swatch)
        {
            ClearSelection();
            selectedSwatch = swatch;
            swatch.Icon = ______xxx_x__xxxxxxx_x_x.__xxx__xxxxxxx_xx_x_xx__(SelectedImage, true);

            if (swatch != customSwatch)
            {
                customSwatch.BackgroundColor = swatch.BackgroundColor;
                customFrame.BackgroundColor = ______xxx_x__xxxxxxx_x_x._x_xxxxx_xx_x___xxx_x___(customSwatch.BackgroundColor);
                CloseDialog();
            }
        }

        void ClearSelection()
        {
            // Resets the previous swatch to the plain image; Select then overwrites
            // selectedSwatch.
            if (selectedSwatch != null) selectedSwatch.Icon = __x_xx___x__xxx____xx_._xx__x_xx_x____xx_____._xx__x_xxx_xx______xxxxx(SwatchImage);
        }

        protected override void OnClosed()
        {
            base.OnClosed();
        }

        private void CloseDialog()
        {
            if (colorDialog != null) colorDialog.Close();
        }

        /// <summary>
        /// Moves the frame in by half a pixel on each side so a one-pixel line lands on pixel
        /// centres. It then trims 12 from the anchor side: the top when opening downwards, the
        /// bottom when opening upwards.
        /// </summary>
        protected override void ___x_xx_xx_xxx_xxxxx_x_x(Context context, Rectangle dirtyRect, Rectangle frame)
        {
            frame.X += 0.5;
            frame.Y += 0.5;
            frame.Width -= 1; // Breite des Strichs, daher 0.5
            frame.Height -= 1;
            frame.Height += ___x__xx_xx__xx_xxxxx;
            frame.Width += _x_xx_xxx_xxxxxx__x_x___;
            if (!opensUpwards) frame.Y += 12;
            frame.Height -= 12;

            _xxxxxx__xxxxxxx__x_xxxx.____x_x__x_xxxx_x__x____(context, frame, ____xx__xxxx_xx__x____xx.IsMac ? 5f : 0f, Colors.Transparent, opensUpwards ? _xxxxxxxxxxx_xx_x___xx_x._xxx____x__x___x_____x__.Bottom : _xxxxxxxxxxx_xx_x___xx_x._xxx____x__x___x_____x__.Top);
        }
    }
}
