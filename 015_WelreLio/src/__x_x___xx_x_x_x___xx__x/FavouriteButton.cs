/*
 * Draws a button with an optional icon at the left and a 13-point caption, both centred
 * vertically. The constructor sets an icon only for two particular kind values. OnDraw calls one
 * base helper before painting and another after it, and setting Caption queues a redraw.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class FavouriteButton : ____x___xx_x___xxx___x_
    {
        const Double FontSize = 13;

        private String caption;

        public String Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                QueueDraw();
            }
        }

        private Image icon;

        public FavouriteButton(String caption, _x______xx_________xx_x_ kind) : base(____x_x_x_x_x___x__x_x__.___xxxxxx__x_x_xx_x_x_xx, kind, null, null, null, null, false)
        {
            Caption = caption;
            // For any other kind, icon stays null and the caption starts at the left edge.
            if (kind == _x______xx_________xx_x_._x___x___xxxx__xx__x__ || kind == _x______xx_________xx_x_.__x_x____x___xx___x_x__x) icon = ____x___xx_x___xxx___x_.___xx__x____xxxx__xxx_;
        }

        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            __xxx____xx__x__x__x___(context);

            var layout = new TextLayout();
            layout.Font = layout.Font.WithSize(FontSize);
            layout.Text = Caption;
            var textSize = layout.GetSize();

            // Text starts 2 from the left, or after the icon width plus 2 more when there is an
            // icon; a 16-wide icon puts the text at 20.
            var textX = 2d;
            if (icon != null)
            {
                textX = textX + this.icon.Width + 2;
                context.DrawImage(icon, 2, (Bounds.Height - icon.Height) / 2, 1);
            }

            double textY = Bounds.Height * 0.5 - textSize.Height * 0.5;
            context.SetColor(______x___x___x_xx_xxxx);
            context.DrawTextLayout(layout, textX, textY);
            // Disposed after drawing because a new layout is created on every draw.
            layout.Dispose();


            _x_xxx_x__x_x_xx_xxx_xx_(context);
        }
    }
}
