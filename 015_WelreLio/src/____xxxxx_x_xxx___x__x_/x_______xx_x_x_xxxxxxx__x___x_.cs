/*
 * Draws the hover-highlighted tool buttons that act on an owner object. HoverButton tracks the
 * pointer through mouse enter, move and exit events and redraws only when the hover state changes.
 * It paints either a strong rounded highlight with an outline, or a faint fill inset along the
 * owner's orientation axis. Each of the three subclasses loads a horizontal and a vertical icon
 * plus a tooltip from strings run through its own DecodeString. Each draws the icon for the
 * owner's current orientation centred over the base background. On button release each calls the
 * same first owner method, then one specific to that button. ToggleToolButton fixes its icons,
 * tooltip and release action from the toggled flag given to its constructor.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    class HoverButton : Canvas
    {
        /// <summary>
        /// The owner's orientation decides the idle inset and which icon subclasses draw. Its
        /// methods are what the release handlers call.
        /// </summary>
        protected __xxxx_x__xxxxxxx______x _owner;
        protected bool _hovering; //Hovering
        private const int BorderRadius = 4;
        /// <summary>
        /// The same base colour is drawn at 0.1 alpha when idle and 0.8 alpha when hovered.
        /// </summary>
        private const double IdleAlpha = 0.1;
        private const double HoverAlpha = 0.8;

        public bool IsHovering
        {
            get { return _hovering; }
            set
            {
                // Mouse moves set true again and again, so this check keeps redraws down to real
                // state changes.
                if (_hovering == value)
                    return;

                _hovering = value;
                QueueDraw();
            }
        }

        private void HandleMouseExited(object sender, EventArgs e)
        {
            IsHovering = false;
        }

        private void HandleMouseEntered(object sender, EventArgs e)
        {
			IsHovering = true;
        }

        /// <summary>
        /// Setting hover on movement as well as on entry makes the highlight appear even when no
        /// enter event was seen first.
        /// </summary>
        private void HandleMouseMoved(object sender, MouseMovedEventArgs e)
        {
			IsHovering = true;
        }

        public HoverButton(__xxxx_x__xxxxxxx______x owner)
        {
            _owner = owner;
            this.MouseEntered += HandleMouseEntered;
            this.MouseExited += HandleMouseExited;
            this.MouseMoved += new EventHandler<MouseMovedEventArgs>(HandleMouseMoved);
            Cursor = CursorType.Arrow;
        }

        protected override void OnDraw(Context ctx,
            Rectangle dirtyRect)
        {
            
            if (_hovering)
            {
                Rectangle rect = Bounds;

                ctx.RoundRectangle(rect, BorderRadius);
                ctx.SetColor(___xxxxxx____x_x__xx_xxx.__xx_______xx________x__
                    .WithAlpha(HoverAlpha));
                ctx.Fill();

                // Inflating by -0.5 moves each edge half a unit inward. A 24x24 rect at (0,0)
                // becomes 23x23 at (0.5,0.5), so the outline sits inside the filled shape.
                rect = rect.Inflate(-0.5, -0.5);
                ctx.RoundRectangle(rect, BorderRadius);
                ctx.SetColor(___xxxxxx____x_x__xx_xxx.___x_x_x_xx__x_x_x_xxx_x);
                ctx.Stroke();
            }
            else
            {
                Rectangle rect = Bounds;

                // The idle fill is shortened by one unit at each end along the orientation axis. A
                // horizontal button 30 wide at X 0 becomes 28 wide at X 1, which leaves a gap
                // between neighbouring buttons.
                if (_owner._xxxx_____xxx_x_xxxx_ == Orientation.Horizontal)
                {
                    rect.Width -= 2;
                    rect.X++;
                }
                else
                {
                    rect.Height -= 2;
                    rect.Y++;
                }

                ctx.RoundRectangle(rect, BorderRadius);
                ctx.SetColor(___xxxxxx____x_x__xx_xxx.__xx_______xx________x__
                    .WithAlpha(IdleAlpha));
                ctx.Fill();
            }
        }
    }

    class FirstToolButton : HoverButton
    {
        private Image _horizontalIcon;
        private Image _verticalIcon;

        public FirstToolButton(__xxxx_x__xxxxxxx______x owner)
            : base(owner)
        {
            // Actions fire on release, not on press.
            ButtonReleased += HandleButtonReleased;
            _horizontalIcon =
                _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(
                    DecodeString(
                        "&\u0011åÅüôõÍ\u0084õÝÌ\u00AD¹»«Ì\u00A0\u009D\u0096\u0099c~:HREYCJ >}\t\u0011\u0004\u0006\u0002\táùÀöÔÆÚÐ\u0092³¤¶",
                        "3¦À×4Få\u0087½+Ü"), true);
            _verticalIcon =
                _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(
                    DecodeString(
                        "",
                        "ÀíIp1ÜkbQ´\u001F±\u0016é\u0012"), true);
            TooltipText =
                WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
                    DecodeString(
                        "",
                        "\u000B\u0016vEn\u009FAÓ"), 0, false);
        }
        /// <summary>
        /// The key is the sum of the first four seed characters, so the seed needs at least four,
        /// and extra ones are ignored. Each character is XORed with (key + 7*i) % 255. With key
        /// 100, index 0 uses 100, index 1 uses 107 and index 37 uses (100+259)%255 = 104. Running
        /// the result through again with the same seed gives back the input.
        /// </summary>
        static string DecodeString(string data, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] +
                seed[3]);

            var output = data.ToCharArray();
            for (int i = 0; i < output.Length; i++)
                output[i] = (char)((int)output[i] ^ ((int)key + i * 7) % 255);

            return new string(output);
        }
        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            base.OnDraw(ctx, dirtyRect);

            // The icon is centred and rounded to whole units. A 24x24 button at (0,0) with a 16x16
            // icon draws it at (4,4).
            if (_owner._xxxx_____xxx_x_xxxx_ == Orientation.Horizontal)
                ctx.DrawImage(_horizontalIcon,
                    Math.Round(Bounds.Left + (Bounds.Width - _horizontalIcon.Width) / 2),
                    Math.Round(Bounds.Top + (Bounds.Height - _horizontalIcon.Height) / 2));
            else
                ctx.DrawImage(_verticalIcon,
                    Math.Round(Bounds.Left + (Bounds.Width - _horizontalIcon.Width) / 2),
                    Math.Round(Bounds.Top + (Bounds.Height - _horizontalIcon.Height) / 2));
        }

        private void HandleButtonReleased(object sender, ButtonEventArgs e)
        {
            // The shared owner method runs first, then the one for this button. The other buttons
            // keep the same order.
            _owner.___xxxxxx_xxxx_xxx__xxxx();
            _owner.___xxxxx___x______x_xxxx();
        }
    }

    class SecondToolButton : HoverButton
    {
        private Image _verticalIcon;
        private Image _horizontalIcon;

        public SecondToolButton(__xxxx_x__xxxxxxx______x owner)
            : base(owner)
        {
            ButtonReleased += HandleButtonReleased;
            // Icons and tooltip are built the same way as in FirstToolButton, through this class's
            // own copy of DecodeString.
            _verticalIcon =
                _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(
                    DecodeString(
                        "",
                        "Çu\u0080\""), true);
            _horizontalIcon =
                _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(
                    DecodeString(
                        "",
                        ""), true);
            TooltipText =
                WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
                    DecodeString(
                        "",
                        "\u001A\u0099yC"), 0, false);
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            base.OnDraw(ctx, dirtyRect);
            
            // Orientation is read on every draw, so the icon follows the owner's orientation
            // without rebuilding the button.
            var image = _owner._xxxx_____xxx_x_xxxx_ == Orientation.Horizontal ? _horizontalIcon : _verticalIcon;
            ctx.DrawImage(image,
                    Math.Round(Bounds.Left + (Bounds.Width - image.Width) / 2),
                    Math.Round(Bounds.Top + (Bounds.Height - image.Height) / 2));
        }

        private void HandleButtonReleased(object sender, ButtonEventArgs e)
        {
            // The release action is the shared owner call followed by this button's own owner
            // call.
            _owner.___xxxxxx_xxxx_xxx__xxxx();
            _owner._xxx_xxx___x__x_x__xx__x();
        }
        /// <summary>
        /// Same algorithm as FirstToolButton.DecodeString: a key from the first four seed
        /// characters, XORed with (key + 7*i) % 255.
        /// </summary>
        static string DecodeString(string data, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] +
                seed[3]);

            var output = data.ToCharArray();
            for (int i = 0; i < output.Length; i++)
                output[i] = (char)((int)output[i] ^ ((int)key + i * 7) % 255);

            return new string(output);
        }
    }

    class ToggleToolButton : HoverButton
    {
        private Image _horizontalIcon;
        private Image _verticalIcon;
        private bool _toggled;

        public ToggleToolButton(__xxxx_x__xxxxxxx______x owner, bool toggled)
            : base(owner)
        {
            ButtonReleased += HandleButtonReleased;
            // The flag is stored once and nothing here changes it. Icons, tooltip and release
            // action stay tied to the value passed in.
            _toggled = toggled;

            if (toggled)
            {
                _horizontalIcon =
                    _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(
                        DecodeString(
                            "ÖáõÕìÄÅÝ\u0094\u0085\u00AD¼½©\u008B\u009BÜ°lihsn\nxBU)3:0.M9\u0001\u0014\u0016òùñéãÛÂØÉ\u0090¼ýª\u008F\u008F",
                            ""), true);
                _verticalIcon =
                    _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(
                        DecodeString(
                            "º\u009D\u0099FyspN\tjPO(>>(q/\0\u0015\u001Cçú¾ÄîÉÅÇÎ¤ºá\u0085\u00AD\u0088\u0082\u0086\u008DdzNdoK\\~\\&3`%2\u0004",
                            ""), true);
            }
            else
            {
                _horizontalIcon =
                    _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(
                        DecodeString(
                            ":\u001D\u0019Áøðññ\u0088éÑÈ©½¿§ð¬\u0081\u0092\u009Dgz>DnIEGN$:a\u0005-\u0008\u0002\u0006\råõÏçîÌÝõ×È¨ã¤µ\u0085",
                            "\u0008¿¾ç1"), true);
                _verticalIcon =
                    _xxx_xx____xx_xxx_xxxx_._xxxx_x_xx_xxx_xxxx_xxx(
                        DecodeString(
                            "»\u009E\u0098G~rsO\u0006kSN/?=)N.\u0003\u0014\u001Bæù¿ËïÊÄÀÏ§»þ\u0084®\u0089\u0085\u0087\u008Eg{QelJ[aS& ;x-\n\u000C",
                            ""), true);
            }

            // The tooltip text is chosen by the same flag as the icons, then looked up through
            // GetText.
            TooltipText =
                WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
                    toggled
                        ? DecodeString(
                            "cHCX]-.\u007F\u000F6\u0008\t\u001B\u000C¬Úàû÷ÑØÖÈ\u008D\u00AD¼¥",
                            "QT\u000EliNO")
                        : DecodeString(
                            "\u0002'\";<\n\u000F\\.ééêúë\u008DùÁÔÖ²¹±©¯\u0086\u0082\u0092",
                            "è=ó'ôHtµ\u0017"),
                        0, false);
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            base.OnDraw(ctx, dirtyRect);
            // Picks the icon for the owner's current orientation and centres it like the other
            // buttons do.
            var image = _owner._xxxx_____xxx_x_xxxx_ == Orientation.Horizontal ? _horizontalIcon : _verticalIcon;
            ctx.DrawImage(image,
                    Math.Round(Bounds.Left + (Bounds.Width - image.Width) / 2),
                    Math.Round(Bounds.Top + (Bounds.Height - image.Height) / 2));
        }
        static string DecodeString(string data, string seed)
        {
            // Identical to the other DecodeString copies. Only the first four seed characters form
            // the key.
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);

            var output = data.ToCharArray();
            for (int i = 0; i < output.Length; i++)
                output[i] = (char)((int)output[i] ^ ((int)key + i * 7) % 255);

            return new string(output);
        }
        private void HandleButtonReleased(object sender, ButtonEventArgs e)
        {
            _owner.___xxxxxx_xxxx_xxx__xxxx();
            
            // After the shared call, the constructor-time flag decides which of two owner methods
            // runs.
            if (_toggled)
                _owner.__x__x__xx_xxx__x_xxx_();
            else
                _owner._x__xxxx_____xxxxxx_____();
        }
    }
}
