/*
 * Implements a color picker popup with a 10-by-7 palette grid, a custom swatch that opens an Xwt
 * SelectColorDialog, and an optional auto swatch that clears the forced color. The constructor
 * stores the colors and calls BuildContent. BuildContent places the window under the relative
 * widget, or above it when it would pass the screen bottom. It then builds the widgets and marks
 * the swatch that matches the starting color. Each user choice updates ForcedColor, where null
 * means auto, moves the selection icon through SelectSwatch, and then calls RaiseColorChanged.
 * While the custom dialog is running, CanClose reports false.
 */
using System;
using Xwt;
using Xwt.Drawing;
// using BrainColor = WelreLio.__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x; (joined: the global alias BrainColor names the built WelreLio.Graphics.ArgbColor)

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class ColorPickerPopup : RoundedPopupWindow
    {
        private HBox customColorRow;
        private HBox autoColorRow;
        private HBox buttonRow;
        private ColorSwatch customColorSwatch;
        private ColorSwatch autoColorSwatch;
        private VBox customColorFrame;
        /// <summary>
        /// When false, BuildContent never creates the auto row, so autoColorSwatch stays null.
        /// </summary>
        private bool showAutoColor;
        /// <summary>
        /// Set only by the flip in BuildContent; it decides which side of contentBox gets the
        /// 17-pixel margin and how DrawBackground shifts the frame.
        /// </summary>
        private bool opensUpward;
        /// <summary>
        /// Invoked with no arguments after each user selection, so handlers read CurrentColor or
        /// ForcedColor to get the new value.
        /// </summary>
        public Action ColorChanged;
        /// <summary>
        /// Swatch that currently shows the selected icon; ClearSelection resets its icon before
        /// another swatch is marked.
        /// </summary>
        private ColorSwatch selectedSwatch;
        /// <summary>
        /// Holds the most recent dialog from OnCustomColorClicked so it can be closed when the
        /// popup closes, when the application deactivates on Windows, or when another swatch is
        /// picked.
        /// </summary>
        private SelectColorDialog colorDialog;

        /// <summary>
        /// Null means auto coloring, and CurrentColor then falls back to DefaultColor.
        /// </summary>
        public BrainColor? ForcedColor { get; private set; }
        public BrainColor DefaultColor { get; private set; }
        public BrainColor CurrentColor { get { return ForcedColor == null ? DefaultColor : ForcedColor.Value; } }

        public Widget RelativeWidget { get; set; }

        const int PopupWidth = 212;

        /// <summary>
        /// Cleared only while colorDialog.Run is in progress, so the CanClose override keeps the
        /// popup open during that time.
        /// </summary>
        private bool canClose = true;

        private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(
            DecryptString("*íéÑèÀÁÁ\u0098ù¡¸¹\u00AD\u008F\u0097À¶\u0093hd`IOW[E", "")
        );

        /// <param name="relativeWidget">
        /// The widget that the window is positioned relative to
        /// </param>
        /// <param name="forcedColor">
        /// The initial color or <see langword="null" /> to be auto colored
        /// </param>
        /// <param name="defaultColor">
        /// The color to use when switching back to auto color
        /// </param>
        public ColorPickerPopup(
            Widget relativeWidget,
            BrainColor? forcedColor,
            BrainColor defaultColor,
            bool showAutoColor = true,
            int xOffset = 0, int yOffset = 0)
            : base(relativeWidget)
        {
            this.showAutoColor = showAutoColor;
            RelativeWidget = relativeWidget;
            ForcedColor = forcedColor;
            DefaultColor = defaultColor;

            // BuildContent reads these sizes: half of Width centers the popup horizontally, and
            // Height drives the off-screen check.
            Width = PopupWidth;
            Height = 192;

            BuildContent(xOffset, yOffset);
        }

        void BuildContent(int xOffset, int yOffset)
        {
            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            var relativeBounds = __xx_x___xxxxxxxx_x_x_x.__x_______x_xx___x_ (RelativeWidget);

            // Example: with a widget center of (300,400), height 30, WindowSpacing 10 and zero
            // offsets, the popup starts at X=300-106=194 and Y=400+15+10=425, which is 10 pixels
            // below the widget's bottom edge.
            var location = relativeBounds.Center;
            location.X += xOffset - Width / 2;
            location.Y += yOffset + relativeBounds.Height / 2 + WindowSpacing;

            // get the screen bounds with this window to choose the correct screen for clamping.
            var screenBounds = RelativeWidget.ParentWindow.Screen.VisibleBounds;

            // If the popup goes off the bottom of the screen, open it upwards so it's still visible
            if (location.Y + Height > screenBounds.Bottom)
            {
                // Continuing the example with a 30-pixel widget: Y=425-(192+30+20)=183, so the
                // popup's bottom edge at 375 sits 10 pixels above the widget's top edge at 385.
                location.Y = location.Y - (Height + RelativeWidget.ScreenBounds.Height + WindowSpacing * 2);

                opensUpward = true;
            }

            Location = location;

            // An open custom dialog must not outlive the popup.
            Closed += (sender, e) => CloseColorDialog();

            var outerBox = new VBox();

            var contentBox = new VBox () { Spacing = 0, Margin = 5 };

            // The 17-pixel margin goes on the side that faces the widget, which matches the
            // 12-pixel frame shift in DrawBackground.
            if (opensUpward)
                contentBox.MarginBottom = 17;
            else
                contentBox.MarginTop = 17;

            contentBox.Spacing = 0;

            outerBox.PackStart(contentBox);

            Content = outerBox;

            buttonRow = new HBox ();
            buttonRow.Spacing = 20;
            buttonRow.MarginTop = 5;
            buttonRow.HorizontalPlacement = WidgetPlacement.Center;

            customColorRow = new HBox ();
            customColorFrame = new VBox();
            customColorSwatch = new ColorSwatch(BrainColor.__xx_xx__xxx___x_xxxxx__);
            customColorSwatch.Margin = 1;

            var customColorLabel = new _x_x__xxxx_x_xx_xx_x____ (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (" ", 0, false));

            customColorFrame.PackStart(customColorSwatch);
            customColorRow.PackStart(customColorFrame);
            customColorRow.PackStart(customColorLabel);

            // Clicking either the swatch or its label opens the dialog.
            customColorSwatch.Clicked += OnCustomColorClicked;

            customColorLabel.ButtonReleased += OnCustomColorClicked;

            buttonRow.PackStart(customColorRow);

            // The auto row reuses DefaultColor, so picking it shows the color the caller falls
            // back to.
            if (showAutoColor) {
                autoColorRow = new HBox ();

                var autoColorFrame = new VBox ();
                autoColorSwatch = new ColorSwatch (DefaultColor);
                autoColorSwatch.Margin = 1;
                autoColorFrame.BackgroundColor = _x_x_x__xxx__x___x_x_._xxx__xx__xxx__xx_x__xxx(_x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(DefaultColor));
                var autoColorLabel = new _x_x__xxxx_x_xx_xx_x____ (WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (" ", 0, false));

                autoColorFrame.PackStart(autoColorSwatch);
                autoColorRow.PackStart(autoColorFrame);
                autoColorRow.PackStart(autoColorLabel);

                autoColorSwatch.Clicked += OnAutoColorClicked;

                autoColorLabel.ButtonReleased += OnAutoColorClicked;

                buttonRow.PackStart(autoColorRow);
            }

            var paletteTable = new Table() {
                Margin = 1,
                DefaultRowSpacing = 0,
                DefaultColumnSpacing = 0
            };

            // x is the column and y is the row, and entry 7*x+y fills each column from top to
            // bottom. For example, x=2 and y=3 reads entry 17, and the grid covers entries 0
            // through 69.
            for (int x = 0; x < 10; ++x)
                for (int y = 0; y < 7; ++y)
                {
                    var paletteColor = WelreLio._xx_xx_x__xx______x____x._xxx_x__xxxx_xxxxx___xxx._x__xx_xx__x__xxxxx_x__[7 * x + y];
                    var swatch = new ColorSwatch (paletteColor);
                    swatch.Margin = 0;
                    paletteTable.Add(swatch, x, y, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);

                    var currColor = ForcedColor;

                    // When ForcedColor is null, the lifted comparison yields false, so no palette
                    // swatch is marked for auto coloring.
                    if (currColor == swatch.SwatchColor)
                    {
                        Logger._xxxxxxx__xxxxxxx____xx (WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__ (DecryptString ("", "së;&,Ëo\u0096A"), new object[] { swatch.SwatchColor }), 138);
                        SelectSwatch(swatch);
                    }

                    // Each lambda captures the swatch variable declared in this iteration, so
                    // every handler reports its own swatch's color.
                    swatch.Clicked += (sender, e) => {
                        ForcedColor = swatch.SwatchColor;
                        SelectSwatch(swatch);
                        RaiseColorChanged();
                    };
                }

            var paletteBox = new HBox () { BackgroundColor = _x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x };
            paletteBox.PackStart(paletteTable);

            contentBox.PackStart(paletteBox);
            contentBox.PackEnd(buttonRow);

            var forcedColor = ForcedColor;

            // Null marks the auto swatch. A color found in the palette was already marked inside
            // the loop. Any other color marks the custom swatch and paints it with that color.
            if (forcedColor == null)
            {
                SelectSwatch(autoColorSwatch);
            }
            else if (!WelreLio._xx_xx_x__xx______x____x._xxx_x__xxxx_xxxxx___xxx._x__xx_xx__x__xxxxx_x__.Contains(forcedColor.Value))
            {
                SelectSwatch(customColorSwatch);
                customColorSwatch.BackgroundColor = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_ (ForcedColor.Value);
            }

            // Refreshes the frame around the custom swatch after any of the branches above has
            // changed its background.
            customColorFrame.BackgroundColor = _x_x_x__xxx__x___x_x_._xxx__xx__xxx__xx_x__xxx(customColorSwatch.BackgroundColor);
            sw.Stop();

            Logger._____x_x__x_x__xxx__x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecryptString("", ""), new object[] { sw.ElapsedMilliseconds }), 170);
        }

        void OnAutoColorClicked(object sender, System.EventArgs e)
        {
            ForcedColor = null;
            SelectSwatch(autoColorSwatch);
            RaiseColorChanged();
        }

        void OnCustomColorClicked(object sender, System.EventArgs e)
        {
            colorDialog = new SelectColorDialog ();

            colorDialog.SupportsAlpha = false;
            // The dialog opens on the color the custom swatch currently shows, which after
            // SelectSwatch is the last chosen color.
            colorDialog.Color = customColorSwatch.BackgroundColor;

            var contentBounds = _xxxxx_____x_xxxx___x.Platform.__x_x__xx___xxxxx_x_x___ (Content);
            // The dialog goes above the content when the space below it is smaller than the dialog
            // height plus WindowSpacing; in either case it is centered horizontally on the
            // content.
            bool openAbove = Screen.Bounds.Height - contentBounds.Bottom < colorDialog.Size.Height + WindowSpacing;
            var dialogPosition = new Point(
                contentBounds.Left + contentBounds.Width / 2 - colorDialog.Size.Width / 2,
                openAbove ? contentBounds.Top - colorDialog.Size.Height - WindowSpacing : contentBounds.Bottom + WindowSpacing);
            dialogPosition = _x_x_x_x_x_xxx_xx_____x._x_x__x____xxx_x____ (dialogPosition, Screen.ScaleFactor);
            colorDialog.ScreenPosition = dialogPosition;

            SelectSwatch(customColorSwatch);

            // On Windows, deactivating the application closes the dialog. The handler is removed
            // after Run returns so that handlers do not pile up over repeated clicks.
            if (WelreLio.Common.ClientInfo.IsWindows)
                Xwt.Application.Deactivated += OnApplicationDeactivated;

            canClose = false;
            colorDialog.Run((WindowFrame)__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx, OnCustomColorSelected);
            colorDialog.Close();
            canClose = true;

            if (WelreLio.Common.ClientInfo.IsWindows)
                Xwt.Application.Deactivated -= OnApplicationDeactivated;
        }

        static string DecryptString(string text, string key)
        {
            // The seed is the sum of the key's first four characters. Each text character is XORed
            // with (seed + 7*i) % 255, because % binds tighter than ^.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        public override bool CanClose
        {
            get { return canClose; }
        }

        /// <summary>
        /// Called by the dialog with the chosen color. It stores that color as ForcedColor,
        /// repaints the custom swatch and its frame, and raises ColorChanged.
        /// </summary>
        void OnCustomColorSelected(Color color)
        {
            customColorSwatch.BackgroundColor = color;

            var selectedColor = _x_x_x__xxx__x___x_x_._____x_x__xxx_xx__x_xx__(color);

            customColorFrame.BackgroundColor = _x_x_x__xxx__x___x_x_._xxx__xx__xxx__xx_x__xxx (color);
            ForcedColor = selectedColor;

            SelectSwatch(customColorSwatch);
            RaiseColorChanged();
        }

        public void OnApplicationDeactivated(object sender, EventArgs e)
        { CloseColorDialog(); }

        void RaiseColorChanged()
        {
            // ColorChanged is a plain delegate field that may have no handlers.
            if (ColorChanged != null)
                ColorChanged ();
        }

        /// <summary>
        /// Moves the selected icon from the previous swatch to this one. Picking any swatch other
        /// than the custom one copies its color into the custom swatch and frame and closes an open
        /// dialog, so the custom swatch always shows the last chosen color.
        /// </summary>
        void SelectSwatch(ColorSwatch selected)
        {
            ClearSelection();

            selectedSwatch = selected;

            selected.Icon = _x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(
                SelectedImageName, true
            );

            if (selected != customColorSwatch)
            {
                customColorSwatch.BackgroundColor = selected.BackgroundColor;
                customColorFrame.BackgroundColor = _x_x_x__xxx__x___x_x_._xxx__xx__xxx__xx_x__xxx(customColorSwatch.BackgroundColor);

                CloseColorDialog();
            }
        }

        /// <summary>
        /// Restores the plain swatch image; before the first selection there is nothing to reset.
        /// </summary>
        void ClearSelection()
        {
            if (selectedSwatch != null)
                selectedSwatch.Icon = _xxxxx_____x_xxxx___x.Images._xxx_xxx_xx_x_x_xxxx_xx (SwatchImageName);
        }

        protected override void OnClosed()
        {
            base.OnClosed();
        }

        /// <summary>
        /// Safe to call before any dialog exists, because colorDialog is null until the first
        /// custom click.
        /// </summary>
        void CloseColorDialog()
        {
            if (colorDialog != null)
                colorDialog.Close ();
        }

        protected override void DrawBackground(Context ctx, Rectangle dirtyRect, Rectangle bounds)
        {
            // The half-pixel offset and the one-pixel shrink keep a one-pixel border inside the
            // bounds.
            bounds.X += .5;
            bounds.Y += .5;
            bounds.Width -= 1;
            bounds.Height -= 1;

            bounds.Height += HeightAdjustment;
            bounds.Width += WidthAdjustment;

            // The 12-pixel strip is removed from the side that faces the widget, which matches
            // contentBox's margin. Only a downward popup needs the Y shift.
            if (!opensUpward)
                bounds.Y += 12;
            bounds.Height -= 12;

            // The corner radius is 5 on macOS and 0 elsewhere. The last argument is 4 when the
            // popup opens upward and 1 otherwise.
            RoundedPopupWindow.DrawRoundedBackground (ctx, bounds, WelreLio.Common.ClientInfo.IsMacOS ? 5f : 0f, Colors.Transparent, (_x_x_x_x_x_xxx_xx_____x.____xx___xx_xx__x__xx)(opensUpward ? 4 : 1));
        }

        /// <summary>
        /// How high above the parent widget the window should be placed
        /// </summary>
        private static readonly int WindowSpacing = WelreLio.Common.ClientInfo.IsMacOS ? 5 : 10;

        /// <summary>
        /// Width and height requested for every swatch button.
        /// </summary>
        public static double SwatchSize = 20;

        private static readonly string SwatchImageName = DecryptString (
            "7.\"c¢µ±¦ª³ý¼¤¡¼¡¼ÅĶ·Ù¼¼®Á§Ã³0",
            "×t¾\u0004<oÔ\u001DÕ"
        );

        private static readonly string SelectedImageName = DecryptString (
            "",
            "Eç}¤éVZ\u0098È\u0017"
        );

        /// <summary>
        /// Shows a color as the VBox background behind a borderless image button. Clicked and Icon
        /// forward to that button.
        /// </summary>
        public class ColorSwatch : VBox
        {
            /// <summary>
            /// The color is stored only as the VBox background and is converted on each get and
            /// set.
            /// </summary>
            public BrainColor SwatchColor
            {
                get { return _x_x_x__xxx__x___x_x_._____x_x__xxx_xx__x_xx__(base.BackgroundColor); }
                set { base.BackgroundColor = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(value); }
            }

            _xx__xx_____xxxx_ button;

            public ColorSwatch(
                BrainColor color
            ) {
                button = new _xx__xx_____xxxx_(
                    ColorPickerPopup.SwatchImageName,
                    ButtonStyle.AlwaysBorderless
                );
                button.WidthRequest = ColorPickerPopup.SwatchSize;
                button.HeightRequest = ColorPickerPopup.SwatchSize;
                SwatchColor = color;
                PackStart(button);
            }

            public event EventHandler<EventArgs> Clicked
            {
                add { button._x_xxxx______x_xx___xxxx += value; }
                remove { button._x_xxxx______x_xx___xxxx -= value; }
            }

            public Image Icon
            {
                get { return button._x__x_____x__x_xxx_xxx_; }
                set { button._x__x_____x__x_xxx_xxx_ = value; }
            }
        }
    }
}
