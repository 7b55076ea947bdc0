/*
 * ToolbarButton is a toolbar widget that paints an optional icon and a text label onto its own
 * DrawingCanvas. In horizontal layout the icon sits at the left with left-aligned text beside it;
 * in vertical layout the icon sits at the top with centered text below it. The constructor fixes
 * the cross-axis size and shrinks an oversized icon to fit. Mouse enter, move and exit events keep
 * a hover flag that drives the highlight and opacity. A button release raises Clicked only while
 * the button is hovered and sensitive. Every property that affects appearance queues a canvas
 * redraw only when its value actually changes.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Controls
{
    using ColorUtil = Graphics.ColorUtil;
    using ThemeColors = Styling.ThemeColors;

    public class ToolbarButton : Widget
    {
        private Image icon;
        private string text;
        private DrawingCanvas canvas;
        private bool isHovered;

        private bool IsHovered
        {
            get { return isHovered; }
            set
            {
                if (isHovered == value)
                {
                    return;
                }
                isHovered = value;
                canvas.QueueDraw();
            }
        }

        private Color BackgroundColor { get; set; }
        private Color HoverColor { get; set; }
        private Color BorderColor { get; set; }

        private bool horizontal;

        /// <summary>
        /// A public delegate field rather than an event. It is invoked with the canvas as sender.
        /// </summary>
        public EventHandler Clicked;

        public string Text
        {
            get { return text; }
            set
            {
                if (text == value)
                {
                    return;
                }
                text = value;
                canvas.QueueDraw();
            }
        }

        public Image Icon
        {
            get { return icon; }
            set
            {
                if (icon == value)
                {
                    return;
                }
                icon = value;
                canvas.QueueDraw();
            }
        }

        /// <summary>
        /// Overridden so that enabling or disabling the button repaints it in the dimmed or normal
        /// state.
        /// </summary>
        public override bool Sensitive
        {
            get { return base.Sensitive; }
            set
            {
                if (base.Sensitive == value)
                {
                    return;
                }
                base.Sensitive = value;
                canvas.QueueDraw();
            }
        }

        /// <summary>
        /// This is the callback the canvas uses to paint itself. bounds is the canvas area.
        /// </summary>
        public void Draw(Context ctx, Rectangle dirtyRect, Rectangle bounds)
        {
            // The 1.5 inset places the 1-pixel stroke fully inside the bounds.
            Rectangle rect = bounds;
            rect.X += 1.5;
            rect.Y += 1.5;
            rect.Width -= 3;
            rect.Height -= 3;
            double cornerRadius = WelreLio.Interface.Appearance.RoundedCorners ? 2 : 0;
            (ctx as DrawingPath).RoundRectangle(rect, cornerRadius);
            if (IsHovered && Sensitive)
            {
                ctx.SetColor(HoverColor);
                // FillPreserve keeps the rounded path, so the border stroke that follows traces
                // the same shape.
                ctx.FillPreserve();
            }
            ctx.SetColor(BorderColor);
            ctx.SetLineWidth(1);
            ctx.Stroke();
            // Icon and text opacity is 0.2 when disabled, 0.6 when enabled but not hovered, and 1
            // when hovered.
            double alpha = Sensitive ? IsHovered ? 1 : 0.6 : 0.2;
            double iconWidth = 0;
            double iconHeight = 0;
            if (icon != null)
            {
                iconWidth = icon.Width;
                iconHeight = icon.Height;
                rect = bounds;
                rect.Width = iconWidth;
                rect.Height = iconHeight;
                if (horizontal)
                {
                    rect.X += 2;
                    // The icon is centered across the thin axis, and the int cast snaps it to a
                    // whole pixel. With a height of 24 and an 18-high icon, Y becomes 3.
                    rect.Y = (int)((bounds.Height / 2) - (iconHeight / 2));
                }
                else
                {
                    rect.Y += 2;
                    rect.X = (int)((bounds.Width / 2) - (iconWidth / 2));
                }
                ctx.DrawImage(icon, rect, alpha);
            }
            // The text area starts at the full bounds and then excludes the icon plus margins
            // along the layout direction.
            rect = bounds;
            bool centerText;
            if (horizontal)
            {
                rect.Left += 2 + iconWidth;
                rect.Width -= 4 + iconWidth;
                centerText = false;
            }
            else
            {
                rect.Top += 2 + iconHeight;
                rect.Height -= 4 + iconHeight;
                centerText = true;
            }
            ctx.SetColor(ColorUtil.WithAlpha(ThemeColors.Text, alpha));
            // A new layout is built from the canvas on each draw and disposed at the end.
            using (TextLayout layout = new TextLayout(canvas))
            {
                layout.Text = text;
                layout.Font = layout.Font.WithSize(12);
                double textHeight = layout.GetSize().Height;
                // The layout height is set to the measured height before the width is read. The
                // text is then centered vertically in the remaining area.
                layout.Height = textHeight;
                double textWidth = layout.GetSize().Width;
                double textX;
                if (centerText)
                {
                    textX = rect.X + (rect.Width / 2) - (textWidth / 2);
                }
                else
                {
                    textX = rect.X + 2;
                }
                ctx.DrawTextLayout(layout, textX, rect.Y + (rect.Height / 2) - (textHeight / 2));
            }
        }

        /// <summary>
        /// size sets only the cross-axis extent: the height for a horizontal button, the width for
        /// a vertical one. The other axis is left to the layout.
        /// </summary>
        public ToolbarButton(string text, string iconName, int size, bool horizontal = true)
        {
            this.text = text;
            this.horizontal = horizontal;
            canvas = new DrawingCanvas(Draw);
            if (horizontal)
            {
                canvas.HeightRequest = size;
            }
            else
            {
                canvas.WidthRequest = size;
            }
            HoverColor = ThemeColors.Hover;
            BackgroundColor = ThemeColors.Background;
            BorderColor = ColorUtil.WithAlpha(ThemeColors.Text, 0.25);
            Content = canvas;
            // The icon is loaded after the canvas is created; a missing icon is skipped by the size
            // checks below.
            icon = ImageLoader.LoadImage(iconName, true);
            // An icon larger than size minus 2 is scaled proportionally. With size 24 and a 32x32
            // icon, the scale is 22/32 and the icon becomes 22x22.
            if (icon != null && horizontal && icon.Height > size - 2)
            {
                double scale = (size - 2) / icon.Height;
                icon = icon.WithSize(icon.Size * scale);
            }
            else if (icon != null && !horizontal && icon.Width > size - 2)
            {
                double scale = (size - 2) / icon.Width;
                icon = icon.WithSize(icon.Size * scale);
            }
            MouseEntered += (sender, e) => { IsHovered = true; };
            MouseExited += (sender, e) => { IsHovered = false; };
            // MouseMoved sets the hover flag again, so hover comes back after a click has cleared
            // it.
            MouseMoved += (sender, e) => { IsHovered = true; };
            canvas.ButtonReleased += OnCanvasButtonReleased;
        }

        /// <summary>
        /// A click counts only if the pointer is still over the enabled button at release. Hover is
        /// then cleared, which removes the highlight until the mouse moves again.
        /// </summary>
        void OnCanvasButtonReleased(object sender, ButtonEventArgs e)
        {
            if (IsHovered && Sensitive)
            {
                Clicked?.Invoke(sender, e);
                IsHovered = false;
            }
        }
    }
}
