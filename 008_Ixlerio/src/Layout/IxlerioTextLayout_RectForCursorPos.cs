/*
 * Builds caret and character rectangles from the baseline point and run metrics returned by
 * GetXYForCursorPos. There is a zero-width band covering the run's height, a caret scaled from the
 * text height and centred on the point, and a character box reaching to the next position's X.
 * Each returns SKRect.Empty when the point cannot be found.
 */
using SkiaSharp;
using CalsaVia;

namespace Ixlerio.Layout
{
    public partial class IxlerioTextLayout
    {
        /// <summary>
        /// Gets a zero-width rectangle spanning the height of the run line at the given position.
        /// </summary>
        public SKRect GetLineRectForCursorPos(CursorTextPosition pos, out TextRoleRun run)
        {
            SKPoint offset = GetXYForCursorPos(pos, out float lineHeight, out float descent, out float textHeight, out float baselineOffset, out run);
            if (offset.IsEmpty)
            {
                return SKRect.Empty;
            }
            // GetXYForCursorPos returns lineTop + summed run heights - descent + baselineOffset,
            // so this rectangle covers exactly the run's vertical band. Example: lineTop 100, one
            // run of height 24, descent 5 and baselineOffset 0 give Y = 119 and a rect from 100 to
            // 124.
            return new SKRect(offset.X, offset.Y - baselineOffset - lineHeight + descent, offset.X, offset.Y - baselineOffset + descent);
        }

        internal SKRect GetRectForCursorPos(CursorTextPosition pos, out float lineHeight, out float descent, out TextRoleRun run)
        {
            SKPoint offset = GetXYForCursorPos(pos, out lineHeight, out descent, out float textHeight, out float baselineOffset, out run);
            if (offset.IsEmpty)
            {
                return SKRect.Empty;
            }
            // The caret is CURSOR_HEIGHT_FACTOR times the text height and drops below the baseline
            // by CURSOR_DESCENT_FACTOR of that height. With factors 1.1 and 0.2 and a text height
            // of 20, it is 22 tall, running from Y - 17.6 to Y + 4.4, and CURSOR_WIDTH wide,
            // centred on X.
            textHeight *= GlobalSettings.CURSOR_HEIGHT_FACTOR;
            float drop = textHeight * GlobalSettings.CURSOR_DESCENT_FACTOR;
            return new SKRect(offset.X - GlobalSettings.CURSOR_WIDTH / 2f, offset.Y - textHeight + drop, offset.X + GlobalSettings.CURSOR_WIDTH / 2f, offset.Y + drop);
        }

        /// <summary>
        /// Gets the rectangle covering the character that follows the given position.
        /// </summary>
        public SKRect GetRectForCharacter(CursorTextPosition pos)
        {
            SKPoint offset = GetXYForCursorPos(pos, out float lineHeight, out float descent, out float textHeight, out float baselineOffset, out TextRoleRun run);
            if (offset.IsEmpty)
            {
                return SKRect.Empty;
            }
            SKPoint next;
            // A line end has no following character, so the box is 1 wide. Otherwise the next
            // position's point sets the right edge, and its metrics replace the first call's
            // before the height is computed.
            if (Cache.GetLineEndPosition(pos.Line) == pos)
            {
                next = new SKPoint(offset.X + 1f, offset.Y);
            }
            else
            {
                next = GetXYForCursorPos(CursorTextPosition.Offset(pos, 1), out lineHeight, out descent, out textHeight, out baselineOffset, out run);
            }
            textHeight *= GlobalSettings.CURSOR_HEIGHT_FACTOR;
            float drop = textHeight * GlobalSettings.CURSOR_DESCENT_FACTOR;
            return new SKRect(offset.X, offset.Y - textHeight + drop, next.X, offset.Y + drop);
        }

        public SKRect GetRectForCursorPos(CursorTextPosition pos)
            => GetRectForCursorPos(pos, out _, out _, out _);
    }
}
