/*
 * Shows one picture record as a 256-pixel square tile, with a row of small icons along its bottom
 * edge. Pic stacks a caption, the image and a rounded PicBorder inside a PicFrame, and then lays
 * the icons over them. The image path is resolved asynchronously and the image is applied on the
 * Xwt UI loop. Button presses are routed by pointer position either to a shared static call, after
 * the record is stored in ContextPic, or to the PicClicked callback. LoadingSpinner is a separate
 * canvas that redraws on each tick it registers for.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    /// <summary>
    /// Ixlerio picture wrapper
    /// </summary>
    public class Pic : Canvas
    {
        /// <summary>
        /// Side length of the square tile. The frame, the image size and the icon positions in the
        /// constructor are all derived from it.
        /// </summary>
        public const int Width = 256;

        public const int VerticalPadding = 20;

        /// <summary>
        /// One logger is created per type when the class is first used. Its name is built with
        /// Decode.
        /// </summary>
        private static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Log =
            WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(
                Decode("ÄÿûçÞÒÓ¯æ\u008B³®\u008F\u009F\u009D\u0089/J}wtJg[J4\u000E:01", "\u001BDjÆED¸Ä\u0082P"));

        /// <summary>
        /// Record currently shown by this tile. UpdatePic replaces it, and the icons, the load path
        /// and the press handler all read it.
        /// </summary>
        private WelreLio._xxxxx_____xx_xx__x_xxxx.___xxx_xx___x__x____xx_x rictusPic;

        private bool showDashedBorder;

        /// <summary>
        /// Invoked with the current record on a plain left single press that is not on any icon.
        /// </summary>
        public Action<WelreLio._xxxxx_____xx_xx__x_xxxx.___xxx_xx___x__x____xx_x> PicClicked;

        private Rectangle picBorderPlusButtonBounds; //Keep reference to check if mouse pressed within bounds

        private Rectangle picBorderResetBounds; //Keep reference to check if mouse pressed within bounds

        private Rectangle metadataIconBounds; //Keep reference to check if mouse pressed within bounds

        private ImageView plusButton;

        private ImageView resetButton;

        private readonly ImageView ixlerioPicture = new ImageView();

        /// <summary>
        /// Static, so every Pic instance shares it. It is set to the pressed tile's record just
        /// before the static call in OnButtonPressed, so that call can find which record was
        /// pressed.
        /// </summary>
        public static WelreLio._xxxxx_____xx_xx__x_xxxx.___xxx_xx___x__x____xx_x ContextPic { get; set; }

        public Pic(WelreLio._xxxxx_____xx_xx__x_xxxx.___xxx_xx___x__x____xx_x pic, bool showDashedBorder)
        {
            rictusPic = pic;
            this.showDashedBorder = showDashedBorder;

            // Not awaited, so the constructor keeps building the tile while the path resolves. The
            // image is filled in later on the UI loop.
            LoadPictureAsync();

            var frame = new PicFrame(ixlerioPicture, pic._x_xx____x_xx____x_____x, showDashedBorder);

            // Records with this flag cleared are drawn at a quarter opacity. The same flag makes
            // OnButtonPressed ignore presses and makes LoadPictureAsync use the stored path
            // directly.
            if (!pic.__xxxxx_xx_x___xxx___xx)
                frame.Opacity = .25d;

            AddChild(frame, 0, 0);

            ixlerioPicture.WidthRequest = ixlerioPicture.HeightRequest = Width;
            ixlerioPicture.VerticalPlacement = WidgetPlacement.Center;

            plusButton = new ImageView();
            resetButton = new ImageView();

            // Both ImageViews must exist before this call, because it sets images and tooltips on
            // them.
            UpdateIcons();

            ImageView metadataIcon = new ImageView(__x_xxx__xx__xx__x__x__.___x__xx__x____x__x__(
                Decode("¿\u009A\u009CCzn\u007Fs\noWJ+3!%r*\u0007\u0010\u001F\u001Aõ£ÖéÃÀÞäÊ¤¸¦©Ï©\u008C\u0082\u0094jb=jOO",
                    "ù\u001B*¬cv\u00A0Kj\u001D"), false));

            var iconDimensions = new Rectangle();
            const double spaceX = 19d;
            // With Width 256 and a spacing of 19, the first icon sits at Left 256 - 57 = 199 and
            // Top 237, and is 14 by 14. Each later icon moves 19 to the right, to 218 and then to
            // 237.
            iconDimensions.Left = Width - spaceX * 3d;
            iconDimensions.Top = Width - spaceX;
            iconDimensions.Height = 14;
            iconDimensions.Width = 14;

            AddChild(resetButton, iconDimensions);
            // Each rectangle is saved after AddChild so OnButtonPressed can hit-test it. The order
            // reset, plus, metadata runs left to right.
            picBorderResetBounds = iconDimensions;


            iconDimensions.Left += spaceX;
            AddChild(plusButton, iconDimensions);
            picBorderPlusButtonBounds = iconDimensions;


            iconDimensions.Left += spaceX;
            AddChild(metadataIcon, iconDimensions);
            metadataIconBounds = iconDimensions;

            if (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac)
                frame.Border.ButtonPressed += OnButtonPressed;

            ButtonPressed += OnButtonPressed;

            WidthRequest = Width;
            Margin = 20;
        }

        /// <summary>
        /// Only the icons are refreshed. The picture and caption keep what the constructor built.
        /// </summary>
        public void UpdatePic(WelreLio._xxxxx_____xx_xx__x_xxxx.___xxx_xx___x__x____xx_x pic)
        {
            rictusPic = pic;

            UpdateIcons();
        }

        /// <summary>
        /// Chooses the plus button's image and tooltip from the record's Local, Shared or Synced
        /// value. Any other value leaves the previous image in place. The reset button is handled
        /// after that.
        /// </summary>
        private void UpdateIcons()
        {
            if (rictusPic._xxx_x___xxxxx__x_x_x__ == WelreLio._xxxxx_____xx_xx__x_xxxx._xx_____xxxx_x_xx__xx.Local)
            {
                plusButton.Image =
                    Xwt.Drawing.Image.FromResource(
                        Decode("_z|bUO\\Rm\u000E4+4\u0012\u0002\u0004UËäñðûÖ\u0082ñÈ\u00A0¡¡\u0085©\u0085\u009F\u0087\u008A/Zj{rPN\u001CI. ",
                            "Ò¸o\u0010\u0088ïUOS^"));
                plusButton.TooltipText =
                    WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(
                        Decode("^\u007FR[NQXj\t 8\t\t=\u0001\u001D÷ÿâ¶ÍÃÀÛÏ§", "Û\u00AD@I¢Z-\u0017Í\u0013C\u0088\nh"), 0, false);
            }
            else if (rictusPic._xxx_x___xxxxx__x_x_x__ == WelreLio._xxxxx_____xx_xx__x_xxxx._xx_____xxxx_x_xx__xx.Shared)
            {
                plusButton.Image =
                    Xwt.Drawing.Image.FromResource(
                        Decode("@sGkBVW+b\u0017?\u0012\u0003\u001B\u0019\rªÂÿøÇÂÝ\u009Bþ±«¸¶\u008C\u0092\u008C\u0080\u008Ep$BaqEHP\u00152'7",
                            "ù\u008FÑ¸c "));
                plusButton.TooltipText =
                    WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(
                        Decode("´d{|wzA\u0005pK!. \u0006(\u0002\u001E\u0004\u000BQÕôúøÇÍ", "ÈRÆ\u0018\u0018D´"), 0, false);
            }
            else if (rictusPic._xxx_x___xxxxx__x_x_x__ == WelreLio._xxxxx_____xx_xx__x_xxxx._xx_____xxxx_x_xx__xx.Synced)
            {
                plusButton.Image =
                    Xwt.Drawing.Image.FromResource(
                        Decode("0\u0003\u0017;òæçû²çÏÂÓË©½ú\u0092\u008F\u0088\u0097\u0092\u008D(OfzKGcC_19 t-\u0007\u000C\u0017\u0011ªûüþ", ""));
                plusButton.TooltipText =
                    WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(
                        Decode("", "¼kðÅGØ6."), 0, false);
            }

            // Edited gives the reset button an image and tooltip. The early return skips the
            // Original branch.
            if (rictusPic._x_xxxxx___xx_xxxx_x_x_x == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xx__xxx___xx_xxx__xx_x.Edited)
            {
                resetButton.Image =
                    Xwt.Drawing.Image.FromResource(
                        Decode("fQ%\u0005<45\rD5\u001D\u000Cíùûë\u008CàÝÖÙ\u00A0¿ý\u0098\u0093\u0089\u0086\u0098®qmgoR\u0006\u007FC_(\"1w\u0010\t\t",
                            "ILSIb\"\u0091"));
                resetButton.TooltipText =
                    WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(
                        Decode("RC^GZ%,~\u0015,\u0004\u0005\u001D,èûæôôÈÂÆÀî\u0097»·°\u008A\u0089", "ìf\r¾P"), 0, false);
                return;
            }
            if (rictusPic._x_xxxxx___xx_xxxx_x_x_x == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xx__xxx___xx_xxx__xx_x.Original)
            {
                // Original hides the reset button but still gives it a tooltip.
                resetButton.Visible = false;
                resetButton.TooltipText =
                    WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(
                        Decode("«\u0088\u0087\u0088bmt6]TL]U\u0014 #><\u000C\0\u001A\u000Eø¦ßäôÒÊÆÜ", "ë$ûÚ#\u000CAJ\u008Fïiç"), 0, false);
            }
        }

        /// <summary>
        /// The key is the sum of the first four characters of keyText, so keyText needs at least
        /// four characters. Each character is XORed with (key + 7·i) mod 255, where i is its
        /// position. For example, position 2 uses (key + 14) mod 255. Applying the same key twice
        /// gives back the input.
        /// </summary>
        private static string Decode(string text, string keyText)
        {
            var key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);

            return new string(chars);
        }

        /// <summary>
        /// Takes the stored path when the record's flag is cleared. Otherwise it awaits a static
        /// call that returns a path for the record, and then loads the file on the UI loop.
        /// </summary>
        private async Task LoadPictureAsync()
        {
            string path;
            if (!rictusPic.__xxxxx_xx_x___xxx___xx)
            {
                path = rictusPic.__xxx_x_x_x_xxxx___xxxx;
            }
            else
            {
                var downloadedPath = await _xxx_x__x__x__xxxx__xx__.___x_x_x_x_____xxxx__xx_._x_xx___x_x__xxxx_xxx_x(rictusPic);

                path = downloadedPath;
            }

            // Xwt's Application.Invoke runs the delegate on the UI loop, where it is safe to set
            // ixlerioPicture.Image.
            Xwt.Application.Invoke(() =>
            {
                Xwt.Drawing.Image image = null;
                // If no file exists at the path, image stays null and the picture is left empty.
                if (File.Exists(path))
                    try
                    {
                        image = _xxx_x__x__x__xxxx__xx__.Images.___x_xxx__x____x__x___x(
                            path, -1, -1);
                    }
                    catch (Exception ex)
                    {
                        Log.__xx_xxxxxxxx___xxxxx_xx(
                            WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
                                "Err: " + path + "\n" +
                                $"{ex}"));
                        // A file that fails to load is deleted after the error is logged, so the
                        // same broken file is not kept at that path.
                        File.Delete(path);
                    }

                if (image != null)
                    ixlerioPicture.Image = image.WithSize(Width);
            }, true);
        }

        /// <summary>
        /// Handles presses from the canvas and, on Mac, from the border. It marks the event as
        /// handled before any check, so even dimmed tiles absorb presses.
        /// </summary>
        private void OnButtonPressed(object sender, ButtonEventArgs args)
        {
            args.Handled = true;
            if (!rictusPic.__xxxxx_xx_x___xxx___xx)
                return;

            // When this static test accepts the event, the record goes into ContextPic and the
            // same static call as the metadata icon runs, whatever the pointer position.
            if (___x___xxx__x__xx_xxx_xx.___xx_xxxxxx_xxxxx__xx(args))
            {
                ContextPic = rictusPic;
                _xx__xx_x__x___xx__xxx._x_x_xx_xxx_xxxx__x_x_x();
            }
            else
            {
                // A left single press on the plus or reset rectangle is ignored here. A press on
                // the metadata rectangle goes to the static call, and any other spot on the tile
                // invokes PicClicked.
                if (args.Button == PointerButton.Left && args.MultiplePress == 1 &&
                    !picBorderPlusButtonBounds.Contains(args.X, args.Y) && !picBorderResetBounds.Contains(args.X, args.Y))
                    if (metadataIconBounds.Contains(args.X, args.Y))
                    {
                        ContextPic = rictusPic;
                        _xx__xx_x__x___xx__xxx._x_x_xx_xxx_xxxx__x_x_x();
                    }
                    else
                    {
                        PicClicked.Invoke(rictusPic);
                    }
            }
        }

        /// <summary>
        /// Caption, picture and border stacked on top of each other
        /// </summary>
        private class PicFrame : Canvas
        {
            private Label captionLabel;

            public PicBorder Border;

            /// <summary>
            /// The caption label, the picture and the border all get the same 0,0,256,256 bounds,
            /// so they are layered in the order they are added. The caption sits underneath and is
            /// centred and wrapped to the tile.
            /// </summary>
            public PicFrame(ImageView picture, string caption, bool showDashedBorder)
            {
                WidthRequest = HeightRequest = Width;
                var bounds = new Rectangle(0, 0, Width, Width);

                captionLabel = new ___x__xx___xx__x_xx__x__(
                    caption + Decode("`Y", "c\u0080h\u001EØ") +
                    WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(
                        Decode("", "K·ý¥³§\u0018d"), 0, false) +
                    Decode("º", "\u0002¢µ9¾"))
                {
                    Wrap = WrapMode.WordAndCharacter,
                    TextAlignment = Alignment.Center,
                    VerticalPlacement = WidgetPlacement.Center
                };
                AddChild(captionLabel);
                SetChildBounds(captionLabel, bounds);

                AddChild(picture);
                SetChildBounds(picture, bounds);

                // A corner radius of 25.6 is a tenth of the 256 Width.
                Border = new PicBorder(25.6, __xxx___x__xx__xx__x_.___xxx____x____xxxx__,
                    __xxx___x__xx__xx__x_.___x_xxxx__xx___xx_____x, __xxx___x__xx__xx__x_.__xx_xx___xxxx____xx,
                    showDashedBorder);
                AddChild(Border);
                SetChildBounds(Border, bounds);
            }

            /// <summary>
            /// Same algorithm as Pic.Decode. It must stay in step with it for the caption text to
            /// come out the same.
            /// </summary>
            private static string Decode(string text, string keyText)
            {
                var key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
                var chars = text.ToCharArray();
                for (var i = 0; i < chars.Length; i++)
                    chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);

                return new string(chars);
            }
        }
    }

    /// <summary>
    /// Border around the Ixlerio picture
    /// </summary>
    public class PicBorder : Canvas
    {
        private readonly double cornerRadius;

        private readonly Color fillColor;
        private readonly Color highlightColor;
        private readonly Color buttonDownHighlightColor;
        private readonly bool showDashedBorder;

        public PicBorder(double cornerRadius,
            Color fillColor,
            Color highlightColor,
            Color buttonDownHighlightColor,
            bool showDashedBorder)
        {
            this.cornerRadius = cornerRadius;
            this.fillColor = fillColor;
            this.highlightColor = highlightColor;
            this.buttonDownHighlightColor = buttonDownHighlightColor;
            this.showDashedBorder = showDashedBorder;
        }

        /// <summary>
        /// Strokes a 2-pixel outer rectangle in the fill colour and fills three corner wedges in
        /// the fill colour. It then strokes a 1-pixel rounded outline, either dashed or solid.
        /// </summary>
        protected override void OnDraw(Context context, Rectangle rectangle)
        {
            var strokeWidth = 1d;
            var outerStrokeWidth = 2d;
            var halfWidth = strokeWidth * .5d;

            // The 2-pixel stroke is centred on Bounds, so only the inner pixel of it falls inside
            // the canvas.
            context.SetColor(fillColor);
            context.SetLineWidth(outerStrokeWidth);
            context.Rectangle(Bounds);
            context.Stroke();

            context.SetColor(fillColor);
            context.SetLineWidth(strokeWidth);

            /* Bottom left */
            context.MoveTo(0, Bounds.Height);
            context.LineTo(cornerRadius, Bounds.Height);
            context.Arc(cornerRadius, Bounds.Height - cornerRadius, cornerRadius, 90, 180);
            context.LineTo(0, Bounds.Height - cornerRadius);
            context.ClosePath();

            // FillPreserve keeps the path, so the following Stroke outlines the same wedge that
            // was just filled.
            context.FillPreserve();
            context.Stroke();

            /* Top left */

            context.MoveTo(0, 0);
            context.LineTo(0, cornerRadius);
            // Xwt arc angles are in degrees. 180 to 270 traces the top-left quarter circle from
            // the left side round to the top.
            context.Arc(cornerRadius, cornerRadius, cornerRadius, 180, 270);
            context.LineTo(cornerRadius, 0);
            context.ClosePath();

            context.FillPreserve();
            context.Stroke();


            /* Top right */
            context.MoveTo(Bounds.Width, 0);
            context.LineTo(Bounds.Width - cornerRadius, 0);
            context.Arc(Bounds.Width - cornerRadius, cornerRadius, cornerRadius, 270, 0);
            context.LineTo(Bounds.Width, cornerRadius);
            context.ClosePath();

            context.FillPreserve();
            context.Stroke();

            // The outline path is inset by half the 1-pixel stroke, 0.5, so the whole line stays
            // inside Bounds. It runs from the bottom-right point through the bottom-left, top-left
            // and top-right arcs.
            context.MoveTo(Bounds.Width - halfWidth, Bounds.Height - halfWidth);
            context.LineTo(cornerRadius + halfWidth, Bounds.Height - halfWidth);
            context.Arc(cornerRadius + halfWidth, Bounds.Height - halfWidth - cornerRadius, cornerRadius, 90, 180);
            context.LineTo(halfWidth, cornerRadius + halfWidth);
            context.Arc(cornerRadius + halfWidth, cornerRadius + halfWidth, cornerRadius, 180, 270);
            context.LineTo(Bounds.Width - halfWidth - cornerRadius, halfWidth);
            context.Arc(Bounds.Width - halfWidth - cornerRadius, cornerRadius + halfWidth, cornerRadius, 270, 0);
            // ClosePath returns from the end of the top-right arc straight to the starting point,
            // so the bottom-right corner of the outline is square.
            context.ClosePath();

            if (showDashedBorder)
            {
                context.SetColor(buttonDownHighlightColor);
                context.SetLineWidth(strokeWidth);
                // Dash offset 0 with 5 on and 5 off. SetLineDash(0) in the other branch clears the
                // dashes for a solid line.
                context.SetLineDash(0, 5, 5);
            }
            else
            {
                context.SetColor(highlightColor);
                context.SetLineWidth(strokeWidth);
                context.SetLineDash(0);
            }

            context.Stroke();
        }
    }

    /// <summary>
    /// Loading animation
    /// </summary>
    public class LoadingSpinner : Canvas
    {
        /// <summary>
        /// Length of one full rotation in seconds. With 3, the spinner turns once every 3000 ms.
        /// </summary>
        public double impulsW = 3;
        public Color color = Colors.Black;
        /// <summary>
        /// Number of strokes drawn around the centre. Each one is rotated 360/spokes degrees from
        /// the one before.
        /// </summary>
        public int spokes = 12;
        private DateTime startTime;

        public LoadingSpinner()
        {
            startTime = DateTime.Now;

            // Registers OnTick with a static source. Dispose must remove it again, or the canvas
            // would keep being queued for redraws.
            _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__xxx__xx____x_xx_xx___(OnTick);
            WidthRequest = 20;
            HeightRequest = 20;

            // A static flag switches the spoke colour from black to white.
            if (_xxx_x__x__x__xxxx__xx__._xx_____x_xxx___xxxxxxx)
                color = Colors.White;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.____x__xxxxx__xxx_x__xx_(OnTick);
        }

        private void OnTick(object sender, EventArgs e)
        {
            QueueDraw();
        }

        protected override void OnDraw(Context ctx, Xwt.Rectangle dirtyRect)
        {
            // Phase in [0, 1) within one rotation. For example, 4500 ms elapsed with impulsW 3
            // gives 4500 % 3000 = 1500, so t = 1500 / 3000 = 0.5, which becomes a 180 degree
            // rotation.
            var t = (DateTime.Now - startTime).TotalMilliseconds % (impulsW * 1000) / (impulsW * 1000);
            DrawLoader(ctx, Bounds, t);
        }

        private void DrawLoader(Context ctx, Rectangle r, double t)
        {
            // The smaller side sets the size. For the default 20 by 20, the line width is 2 and
            // each spoke runs from 4 to 9 pixels out from the centre.
            var rad = Math.Min(r.Height, r.Width);

            ctx.SetLineWidth(rad / 10);
            ctx.Translate(r.Center);
            ctx.Rotate(t * 360.0);

            for (var i = 0; i < spokes; i++)
            {
                // The second argument grows with i from 0.25 to 0.25 + 0.75/12·11 = 0.9375 for 12
                // spokes. The rotations add up, so each spoke is 30 degrees further on than the
                // last.
                ctx.SetColor(_____x_____xxx_xx_x_._x_x___xxx_x_xxx_x__xxxx(color, 0.25 + 0.75 / spokes * i));
                ctx.Rotate(360.0 / spokes);
                ctx.MoveTo(rad * 0.2, 0);
                ctx.LineTo(rad * 0.45, 0);
                ctx.Stroke();
            }
        }
    }
}
