using System;
using Xwt;
using Xwt.Drawing;
using System.Diagnostics;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x__x_xxxxx__xxx_xx;
using static WelreLio._x_xxx__xx_xxx___.___x___xx_xx___x______x;
using static WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___;
using static WelreLio._xxxx__xxx_x___x__xx_xx.____x_xx___x__xxx_xx__x_;
using static WelreLio._x_x__xx___xx_xx__xxx_._xxxxx_xxxxx_x_x_xxxxx.___x__xx__xxx_x____x_xx_;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class ColorPickerPopup : _xxxx_xx__x_xxx___x_xx_x
    {
        private HBox customColorBox;
        private HBox defaultColorBox;
        private HBox bottomBox;
        private ___xxx_____xxxxxx___x_x customColorButton;
        private ___xxx_____xxxxxx___x_x defaultColorButton;
        private VBox customColorFrame;
        private bool showDefault;
        private bool isAbove;
        public Action _xxx___x____xxx__xxxx___;
        private ___xxx_____xxxxxx___x_x selectedButton;
        private SelectColorDialog colorDialog;
        public _xx__xxx__x___xx_xx___? _x__x_x_x___xxxx_xx__x__ { get; private set; }
        public _xx__xxx__x___xx_xx___ ___xx_xxxxx_x____x____ { get; private set; }
        public _xx__xxx__x___xx_xx___ ____xxx_x__x____xx_x__    
        {
            get => _x__x_x_x___xxxx_xx__x__ == null ? ___xx_xxxxx_x____x____ : _x__x_x_x___xxxx_xx__x__.Value;
        }
        public Widget _____x_x_x_x_x__xx { get; set; }
        private bool allowAutoClose = true;
        public ColorPickerPopup(Widget parent, _xx__xxx__x___xx_xx___? currentColor, _xx__xxx__x___xx_xx___ defaultColor, bool showDefaultColor = true, int offsetX = 0, int offsetY = 0)
            : base(parent)
        {
            showDefault = showDefaultColor;
            _____x_x_x_x_x__xx = parent;

            _x__x_x_x___xxxx_xx__x__ = currentColor;
            ___xx_xxxxx_x____x____ = defaultColor;

            base.Width = 212;
            base.Height = 192;

            this.Build(offsetX, offsetY);
        }

        private void Build(int offsetX, int offsetY)
        {
            var s = new Stopwatch();
            s.Start();

            var parentBounds = _____x_x_x_x_x__xx._x_______xxxx_xx___xx__x();

            var loc = parentBounds.Center;
            loc.X += offsetX - Width / 2d;
            loc.Y += offsetY + parentBounds.Height / 2f + PopupOffset;

            var screenBounds = _____x_x_x_x_x__xx.ParentWindow.Screen.VisibleBounds;
            if (loc.Y + base.Height > screenBounds.Bottom)
            {
                loc.Y = loc.Y - (base.Height + _____x_x_x_x_x__xx.ScreenBounds.Height + PopupOffset * 2);
                isAbove = true;
            }

            base.Location = new Point(loc.X, loc.Y);

            Closed += delegate (object sender, EventArgs e)
            {
                CloseColorDialog();
            };

            var vbox = new VBox();

            var content = new VBox
            {
                Spacing = 0,
                Margin = 5
            };
            if (isAbove)
            {
                content.MarginBottom = 17;
            }
            else
            {
                content.MarginTop = 17;
            }
            content.Spacing = 0;
            vbox.PackStart(content);

            this.Content = vbox;

            bottomBox = new HBox
            {
                Spacing = 20,
                MarginTop = 5,
                HorizontalPlacement = WidgetPlacement.Center,
            };

            customColorBox = new HBox();

            customColorFrame = new VBox();

            customColorButton = new ___xxx_____xxxxxx___x_x(_xx__xxx__x___xx_xx___.__xxxxxx_x__x_x__xx__x_x)
            {
                Margin = 1,
            };

            var labelReset = new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Unscramble(
                "Êÿûñ×üÜÊ®¾ª¤ó§\u009E\u0081\u008Dne", "¡\u008F\u0098¿[îç"
                ), 0, false));

            customColorFrame.PackStart(customColorButton);

            customColorBox.PackStart(customColorFrame);

            customColorBox.PackStart(labelReset);

            customColorButton.Clicked += OnCustomColorClicked;
            labelReset.ButtonReleased += OnCustomColorClicked;

            bottomBox.PackStart(customColorBox);

            if (showDefault)
            {
                defaultColorBox = new HBox();

                var vboxColors = new VBox();

                defaultColorButton = new ___xxx_____xxxxxx___x_x(___xx_xxxxx_x____x____)
                {
                    Margin = 1,
                };

                vboxColors.BackgroundColor = _x____xxx_x_x_xxxxxx__.__xxx_xxxxx_xxxxx____(_x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(___xx_xxxxx_x____x____));

                var labelSelect = new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Unscramble(
                    "", "Ç\u0089ZÁãBþÈtz¼"
                    ), 0, false));

                vboxColors.PackStart(defaultColorButton);

                defaultColorBox.PackStart(vboxColors);

                defaultColorBox.PackStart(labelSelect);

                defaultColorButton.Clicked += OnDefaultColorClicked;
                labelSelect.ButtonReleased += OnDefaultColorClicked;

                bottomBox.PackStart(defaultColorBox);
            }

            var table = new Table
            {
                Margin = 1,
                DefaultRowSpacing = 0,
                DefaultColumnSpacing = 0
            };

            for (int c = 0; c < 10; c++)
            {
                for (int d = 0; d < 7; d++)
                {
                    var color = _xxxx__xxx_x___x__xx_xx.____x_xx___x__xxx_xx__x_._xx__x__x_x_x_x___x_x__x[7 * c + d];
                    var colorButton = new ___xxx_____xxxxxx___x_x(color)
                    {
                        Margin = 0,
                    };

                    table.Add(colorButton, c, d, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);

                    if (_x__x_x_x___xxxx_xx__x__ == colorButton._x_x_x__xx____x____)
                    {
                        logger.__xx_x_x_x_xx_xx____x__(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Unscramble(
                            "óââðÿ×ÏÕ\u0098Ü©¡»©ÂÔÐ\u008CÎ{", "X'§Y©ð\u008F"
                            ), new object[] { colorButton._x_x_x__xx____x____ }), 138);
                        SelectButton(colorButton);
                    }

                    colorButton.Clicked += delegate (object sender, EventArgs e)
                    {
                        _x__x_x_x___xxxx_xx__x__ = colorButton._x_x_x__xx____x____;
                        SelectButton(colorButton);
                        RaiseColorChanged();
                    };
                }
            }

            var tableBox = new HBox
            {
                BackgroundColor = _x_xxx_x_xxx_xx_xx__x_x_.__xx_x__x_xx__xx_x_x__x_
            };

            tableBox.PackStart(table);

            content.PackStart(tableBox);

            content.PackEnd(bottomBox);

            if (_x__x_x_x___xxxx_xx__x__ == null)
            {
                SelectButton(defaultColorButton);
            }
            else if (!_xxxx__xxx_x___x__xx_xx.____x_xx___x__xxx_xx__x_._xx__x__x_x_x_x___x_x__x.Contains(_x__x_x_x___xxxx_xx__x__.Value))
            {
                SelectButton(customColorButton);

                customColorButton.BackgroundColor = _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(_x__x_x_x___xxxx_xx__x__.Value);
            }

            customColorFrame.BackgroundColor = _x____xxx_x_x_xxxxxx__.__xxx_xxxxx_xxxxx____(customColorButton.BackgroundColor);

            s.Stop();

            logger.__xxx___x_x_x_xxxxx__xxx(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Unscramble(
                "tQ)#!\n\u000E\u0018\0\0\u0018ö«ñëÅÆÚÐØã£¿ø¤Ö\u0090Ô\u0096p$", ""), new object[] { s.ElapsedMilliseconds }), 170);
        }

        private void OnDefaultColorClicked(object sender, EventArgs e)
        {
            _x__x_x_x___xxxx_xx__x__ = null;
            SelectButton(defaultColorButton);
            RaiseColorChanged();
        }

        private void OnCustomColorClicked(object sender, EventArgs e)
        {
            colorDialog = new SelectColorDialog();
            colorDialog.SupportsAlpha = false;

            colorDialog.Color = customColorButton.BackgroundColor;

            var bounds = __x__x_xx__x_x_xx___x_x.Platform._xx____x__x_x___x___xx__(Content);

            bool isNotEnoughSpaceOnBottom = this.Screen.Bounds.Height - bounds.Bottom < colorDialog.Size.Height + PopupOffset;
            Point loc = new Point(bounds.Left + bounds.Width / 2f - colorDialog.Size.Width / 2f,
                (isNotEnoughSpaceOnBottom ? bounds.Top - colorDialog.Size.Height - PopupOffset : bounds.Bottom + PopupOffset));

            loc = __x__x___x_xx_x__xxx__x_._xxx___x____x__x__x___x(loc, Screen.ScaleFactor);

            colorDialog.ScreenPosition = loc;

            SelectButton(customColorButton);

            if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
            {
                Application.Deactivated += this.___x___xxx_x_xx___x___;
            }
            allowAutoClose = false; //new bug on mac:
                                    //the ct window can stay after Run() so Close() is not enough to really close it, and
                                    //the Deactivated event is triggered, we should close the cp not trigger this event.
                                    //so the fix is to remove this event _once_and for all_ during the Run()
            colorDialog.Run(______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_, OnColorChosen);
            colorDialog.Close();
            allowAutoClose = true;

            if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
            {
                Application.Deactivated -= this.___x___xxx_x_xx___x___;
            }
        }

        public override bool ___x___x_x__x______xx_x_
        {
            get
            {
                return allowAutoClose;
            }
        }

        private void OnColorChosen(Color chosenColor)
        {
            customColorButton.BackgroundColor = chosenColor;

            var color = _x____xxx_x_x_xxxxxx__._x__xx__x_xx___xx_xxx___(chosenColor);

            customColorFrame.BackgroundColor = _x____xxx_x_x_xxxxxx__.__xxx_xxxxx_xxxxx____(chosenColor);

            _x__x_x_x___xxxx_xx__x__ = color;
            SelectButton(customColorButton);

            RaiseColorChanged();
        }

        public void ___x___xxx_x_xx___x___(object sender, EventArgs e)
        {
            CloseColorDialog();
        }

        private void RaiseColorChanged()
        {
            if (_xxx___x____xxx__xxxx___ != null)
            {
                _xxx___x____xxx__xxxx___();
            }
        }

        private void SelectButton(___xxx_____xxxxxx___x_x button)
        {
            ClearSelection();

            selectedButton = button;
            button.____x__xx__xx_x_x______x = _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(SelectedImageName, true);

            if (button != customColorButton)
            {
                customColorButton.BackgroundColor = button.BackgroundColor;
                customColorFrame.BackgroundColor = _x____xxx_x_x_xxxxxx__.__xxx_xxxxx_xxxxx____(customColorButton.BackgroundColor);
                CloseColorDialog();
            }
        }

        private void ClearSelection()
        {
            if (selectedButton != null)
            {
                selectedButton.____x__xx__xx_x_x______x = __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xx__valleren___x(ButtonImageName);
            }
        }

        protected override void OnClosed()
        {
            base.OnClosed();
        }

        private void CloseColorDialog()
        {
            if (colorDialog != null)
            {
                colorDialog.Close();
            }
        }

        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly ILogger logger = _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(
            Unscramble(
                "D\u007F{g^RS/f\u000B3.\u000F\u001F\u001D\t®ÄáùóÑúÞÈÊ¶", "hýVS+¯Y\u0013"
                ));
        private static readonly int PopupOffset = global::WelreLio.Common.RuntimeOptions.IsWindows ? 5 : 10;
        public static double __xxxxx_x__xxx_x__xxxxxx = 20;

        private static readonly string ButtonImageName = Unscramble(
            "", "îWÙÀgÄD"
            );
        private static readonly string SelectedImageName = Unscramble(
            "", "\u0094}o@ËYn7¡Ýö"
            );

        protected override void _x__x_xxxx_x_xx__x_x_xx(Context context, Rectangle dirtyRect, Rectangle bounds)
        {
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1;
            bounds.Height -= 1;

            bounds.Height += _x__xxxx___x_x____xx_x__;
            bounds.Width += ___x_x_xx_____xxxx_x_x__;

            if (!isAbove)
            {
                bounds.Y += 12;
            }
            bounds.Height -= 12;

            ___xxx__xx_x_xx_x_xxxx(context, bounds, global::WelreLio.Common.RuntimeOptions.IsWindows ? 5 : 0,
                Colors.Transparent, isAbove ? __x__x___x_xx_x__xxx__x_._x_xx_x_xx_xx_x_xxxx__x.Bottom : __x__x___x_xx_x__xxx__x_._x_xx_x_xx_xx_x_xxxx__x.Top);
        }

        public class ___xxx_____xxxxxx___x_x : VBox
        {
            private _xx_xxx_xxxx______x___x button;
            public _xx__xxx__x___xx_xx___ _x_x_x__xx____x____ {
                get { return _x____xxx_x_x_xxxxxx__._x__xx__x_xx___xx_xxx___(BackgroundColor); }
                set { BackgroundColor = _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(value); }
            }
            public ___xxx_____xxxxxx___x_x(_xx__xxx__x___xx_xx___ color)
            {
                button = new _xx_xxx_xxxx______x___x(ButtonImageName,
                    ButtonStyle.AlwaysBorderless, false)
                {
                    WidthRequest = __xxxxx_x__xxx_x__xxxxxx,
                    HeightRequest = __xxxxx_x__xxx_x__xxxxxx,
                };

                _x_x_x__xx____x____ = color;

                base.PackStart(button);
            }

            public event EventHandler<EventArgs> Clicked
            {
                add
                {
                    button._xx_x_xxx_xxxxxxxx_x__ += value;
                }

                remove
                {
                    button._xx_x_xxx_xxxxxxxx_x__ -= value;
                }
            }

            public Image ____x__xx__xx_x_x______x
            {
                get
                {
                    return button.__xx__xx__xxx___xxxxx___;
                }

                set
                {
                    button.__xx__xx__xxx___xxxxx___ = value;
                }
            }
        }

    }
}
