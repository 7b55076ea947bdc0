/*
 * Renders a text string, such as an emoji, onto a transparent stage. It draws either a single
 * large glyph or a glyph with a drop shadow. DoRelayout picks the font size and positions, and
 * DoAddToStage then draws from those fields, so relayout must run first for the positions to be
 * set. A fully transparent shadow color selects the colorful mode, which forces the Helvetica
 * font, uses a fixed offset and skips the shadow layer.
 */
using CoreFx.System.Drawing;
using WelreLio.Graphics;
using WelreLio.OffscreenStage;
using Color = WelreLio.Graphics.ArgbColor;

namespace WelreLio.Client
{
    public class EmojiPngMaker : StageImageMaker
    {
        private string data;
        private Color fgCol;
        private Color shadow;
        private string font;
        private float fontSize = 12;
        private bool IsColorfulAndNoShadow => shadow.A == 0;
        private string FontName => IsColorfulAndNoShadow ? "Helvetica" : font;

        private PointF offset = new PointF(0, 0);
        private PointF shadowOffset;
        private SizeF textSize;

        public EmojiPngMaker(string data, Color foreColor,Color shadow, string font, Stage stage) :base(stage)
        {
            this.fgCol = foreColor;
            this.shadow = shadow;
            this.data = data;
            this.font = font;
        }

        public override void DoRelayout()
        {
            stage.BackgroundGradientEdgeColor = Color.Transparent;
            stage.BackgroundGradientCenterColor = Color.Transparent;

            if (IsColorfulAndNoShadow)
            {
                offset.X = 0;
                offset.Y = 40;

                textSize.Width = 256;
                textSize.Height = 256;
                fontSize = 240;
            }
            else
            {
                fontSize = 190;
                // This local textSize hides the field, and only its width is used, to center the
                // text horizontally. For example, a stage width of 256 and a measured width of 150
                // give X = 128 - 75 = 53.
                SizeF textSize = stage.PlatformGraphics.MeasureText(data, FontName, fontSize);
                offset.X = (stage.Width * 0.5f) - (textSize.Width * 0.5f);
                offset.Y = 50;
                this.textSize.Width = 256;
                this.textSize.Height = 256;

                // The shadow sits 3% of the stage size to the right of and below the text, so on a
                // 256-wide stage an X of 53 becomes 60.68.
                this.shadowOffset.X = this.offset.X + (stage.Width * 0.03f);
                this.shadowOffset.Y = this.offset.Y + (stage.Height * 0.03f);
            }
        }

        public override void DoAddToStage()
        {
            stage.Clear();
            if (!IsColorfulAndNoShadow)
            {
                // The shadow is drawn at alpha 140 on layer 0, beneath the foreground text on
                // layer 1.
                stage.FillColor = Color.FromArgb(140, shadow);
                StageTextItem shadowTextItem = stage.CreateText(shadowOffset , FontName, fontSize , data, 0);
                shadowTextItem.AddToLayer(0);
            }
            stage.FillColor = fgCol;

            StageTextItem foregroundTextItem = stage.CreateText(offset , FontName, fontSize , data,0);
            foregroundTextItem.AddToLayer(1);
        }
    }
}
