/*
 * Draws a path built by PathBuilder using a style's colors and stroke width. Initialize must run
 * before Bounds or Draw, because both read the PathData it stores. Initialize also calls Reset, so
 * a reused instance drops its earlier highlight and offset state.
 */
using CoreFx.System.Drawing;
using System;

namespace WelreLio.__xx____x____xxxx_____xx.__xx_xxx_xx_xx_x__x__xx_
{
    public sealed class PathShape : ShapeBase
    {
        /// <summary>
        /// Counts constructions. The shown code only ever increments it, alongside
        /// ShapeBase.InstanceCount.
        /// </summary>
        public static int PathShapeCount = 0;

        private PathData pathData;

        public override void Recycle()
        {
            _x_xx__xxxxx_x___xx___xx.__x_x_xxxx_xxx_xx_xxxxx_._xxxxx_xxx_xx__x______x_(this);
        }

        public PathShape()
        {
            PathShape.PathShapeCount++;
        }

        public override _xx__xxx__xx_xx____xx Bounds => pathData.Bounds;


        public void Initialize(__xxx_xxx_xxx__xx___xxxx style, PathData data)
        {
            // Clears Length, IsHighlighted, OffsetDirection and Segments left over from earlier
            // use; the colors and width are then overwritten from the style.
            Reset();
            pathData = data;
            Style = style;
            StrokeColor = style._____x__xx_xx__xxx;
            FillColor = style._x_x_xx____x__x__xx____x;
            StrokeWidth = style._xx_xxx_x__x_xxxxx__x_;
        }

        public override void Draw()
        {
            // Nothing is drawn when this member is zero on both colors.
            if (FillColor._x______x_____x_x_xxx == 0
                && StrokeColor._x______x_____x_x_xxx == 0)
            {
                return;
            }

            // A highlighted shape draws the path twice. The first pass uses a static color member
            // and no offset. The second uses the shape's own colors, offset by
            // Math.Sign(OffsetDirection) times the style value, which is the same number GetOffset
            // returns. A direction of 0 gives offset 0 and enum value 2; any other direction gives
            // 1.
            if (IsHighlighted)
            {
                Style.______xxxxx__xxxxxx_xxx_._xx____xx_____x____xxxx(
                    FillColor,
                    __x_x__x_x_xx__xx_xxx_x_._xxxx__xxx_xx__xx_x_xx_,
                    StrokeWidth,
                    pathData.Commands,
                    _xxx__x____x___x_x_xx_xx._____x__x_x____x_x___xx,
                    0);

                Style.______xxxxx__xxxxxx_xxx_._xx____xx_____x____xxxx(
                    FillColor,
                    StrokeColor,
                    StrokeWidth,
                    pathData.Commands,
                    (_xxx__x____x___x_x_xx_xx)(OffsetDirection == 0 ? 2 : 1),
                    Math.Sign(OffsetDirection) * Style.___x_xx________xx_xxx__()
                );

                return;
            }

            Style.______xxxxx__xxxxxx_xxx_._xx____xx_____x____xxxx(
                FillColor,
                StrokeColor,
                StrokeWidth,
                pathData.Commands,
                _xxx__x____x___x_x_xx_xx._____x__x_x____x_x___xx,
                0);
        }
    }
}
