/*
 * Builds paths from move, line, Bezier and arc commands, tracks an axis-aligned box around every
 * point passed in, and packs both into PathData. Create makes a builder, chained calls fill it and
 * each return the same instance, and Build finishes it. The static Create helpers run that chain
 * for a cross, minus, plus or single line and hand the result to a style member. The command
 * classes hold their values behind private setters, so they do not change after construction.
 */
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;

namespace WelreLio.__xx____x____xxxx_____xx.__xx_xxx_xx_xx_x__x__xx_
{
    public partial class PathBuilder
    {
        private float minX = 0;
        private float minY = 0;
        private float maxX = 0;
        private float maxY = 0;
        /// <summary>
        /// Stays false until the first point arrives, so the zero starting values above never enter
        /// the box.
        /// </summary>
        private bool hasBounds = false;
        /// <summary>
        /// Sets the style's width field to size / 7 before building (size 14 gives 2), which
        /// changes the caller's style. With x=10, y=10 and size=4, the two strokes run from (8,8)
        /// to (12,12) and from (8,12) to (12,8).
        /// </summary>
        public static __xxx_xxx_xxx__xx___xxxx._____xx____x__x_xxxx_xx_ CreateCross(float x, float y, float size, __xxx_xxx_xxx__xx___xxxx style)
        {
            style._xx_xxx_x__x_xxxxx__x_ = size / 7f;
            return style._____x_x_xx_xx__xx__x_x_(Create().MoveTo((x - size / 2), (y - size / 2)).LineTo((x + size / 2), (y + size / 2)).MoveTo((x - size / 2), (y + size / 2)).LineTo((x + size / 2), (y - size / 2)).Build());
        }
        public static __xxx_xxx_xxx__xx___xxxx._____xx____x__x_xxxx_xx_ CreateMinus(float x, float y, float size, __xxx_xxx_xxx__xx___xxxx style)
        {
            style._xx_xxx_x__x_xxxxx__x_ = size / 7f;
            return style._____x_x_xx_xx__xx__x_x_(Create().MoveTo((x - size / 2), y).LineTo((x + size / 2), y).Build());
        }
        /// <summary>
        /// Draws a horizontal stroke through (x, y) as CreateMinus does, plus a vertical stroke of
        /// the same length. For size 6 at (0,0) they span x from -3 to 3 and y from -3 to 3.
        /// </summary>
        public static __xxx_xxx_xxx__xx___xxxx._____xx____x__x_xxxx_xx_ CreatePlus(float x, float y, float size, __xxx_xxx_xxx__xx___xxxx style)
        {
            style._xx_xxx_x__x_xxxxx__x_ = size / 7f;
            return style._____x_x_xx_xx__xx__x_x_(Create().MoveTo((x - size / 2), y).LineTo((x + size / 2), y).MoveTo((x), (y - size / 2)).LineTo((x), (y + size / 2)).Build());
        }
        /// <summary>
        /// Unlike the other helpers, this one leaves the style's width field unchanged.
        /// </summary>
        public static __xxx_xxx_xxx__xx___xxxx._____xx____x__x_xxxx_xx_ CreateLine(float x1, float y1, float x2, float y2, __xxx_xxx_xxx__xx___xxxx style)
        {
            return style._____x_x_xx_xx__xx__x_x_(Create().MoveTo(x1, y1).LineTo(x2, y2).Build());
        }
        /// <summary>
        /// The first point sets all four limits; later points only widen them. For example, points
        /// (3,5) then (1,7) give min (1,5) and max (3,7).
        /// </summary>
        private void ExtendBounds(float x, float y)
        {
            if (!hasBounds)
            {
                hasBounds = true;
                minX = x;
                minY = y;
                maxX = x;
                maxY = y;
                return;
            }
            minX = Math.Min(minX, x);
            minY = Math.Min(minY, y);
            maxX = Math.Max(maxX, x);
            maxY = Math.Max(maxY, y);
        }
        private List<IPathCommand> commands = new List<IPathCommand>();

        private PathBuilder()
        {
        }

        public static PathBuilder Create() => new PathBuilder();

        public PathBuilder MoveTo(float x, float y)
        {
            this.commands.Add(new MoveToCommand(new _xxxx____x_xxx___xx_xxxx(x, y)));
            ExtendBounds(x, y);
            return this;
        }

        public PathBuilder LineTo(float x, float y)
        {
            this.commands.Add(new LineToCommand(new _xxxx____x_xxx___xx_xxxx(x, y)));
            ExtendBounds(x, y);
            return this;
        }

        /// <summary>
        /// The control points enter the box as well as the end point, so the box can be larger than
        /// the drawn curve.
        /// </summary>
        public PathBuilder BezierTo(float control1X, float control1Y, float control2X, float control2Y, float endX, float endY)
        {
            this.commands.Add(new BezierToCommand(new _xxxx____x_xxx___xx_xxxx(control1X, control1Y), new _xxxx____x_xxx___xx_xxxx(control2X, control2Y), new _xxxx____x_xxx___xx_xxxx(endX, endY)));
            ExtendBounds(control1X, control1Y);
            ExtendBounds(control2X, control2Y);
            ExtendBounds(endX, endY);
            return this;
        }

        /// <summary>
        /// Adds the circle's full square whatever the sweep: center (0,0) with radius 2 gives
        /// (-2,-2) to (2,2).
        /// </summary>
        public PathBuilder Arc(float centerX, float centerY, float radius, float startAngle, float sweepAngle, bool counterClockwise)
        {
            this.commands.Add(new ArcCommand(centerX, centerY, radius, startAngle, sweepAngle, counterClockwise));
            ExtendBounds((centerX - radius), (centerY - radius));
            ExtendBounds((centerX + radius), (centerY - radius));
            ExtendBounds((centerX - radius), (centerY + radius));
            ExtendBounds((centerX + radius), (centerY + radius));
            return this;
        }

        /// <summary>
        /// Hands over this builder's list itself rather than a copy, so further calls on the
        /// builder also change the returned Commands. If no commands were added, the box is built
        /// from four zeros.
        /// </summary>
        public PathData Build()
        {
            return new PathData
            {
                Commands = this.commands,
                Bounds = _xx__xxx__xx_xx____xx.___x_x___x_xx_____x_x_(this.minX, this.minY, this.maxX, this.maxY)
            };
        }

        public class MoveToCommand : IPathCommand
        {
            public MoveToCommand(_xxxx____x_xxx___xx_xxxx point)
            {
                this.Point = point;
            }

            public _xxxx____x_xxx___xx_xxxx Point { get; private set; }
        }

        public class LineToCommand : IPathCommand
        {
            public LineToCommand(_xxxx____x_xxx___xx_xxxx point)
            {
                this.Point = point;
            }

            public _xxxx____x_xxx___xx_xxxx Point { get; private set; }
        }

        public class BezierToCommand : IPathCommand
        {
            public BezierToCommand(_xxxx____x_xxx___xx_xxxx controlPoint1, _xxxx____x_xxx___xx_xxxx controlPoint2, _xxxx____x_xxx___xx_xxxx endPoint)
            {
                this.ControlPoint1 = controlPoint1;
                this.ControlPoint2 = controlPoint2;
                this.EndPoint = endPoint;
            }

            public _xxxx____x_xxx___xx_xxxx ControlPoint1 { get; private set; }

            public _xxxx____x_xxx___xx_xxxx ControlPoint2 { get; private set; }

            public _xxxx____x_xxx___xx_xxxx EndPoint { get; private set; }
        }

        public class ArcCommand : IPathCommand
        {
            public ArcCommand(float centerX, float centerY, float radius, float startAngle, float sweepAngle, bool counterClockwise)
            {
                this.CenterX = centerX;
                this.CenterY = centerY;
                this.Radius = radius;
                this.StartAngle = startAngle;
                this.SweepAngle = sweepAngle;
                this.CounterClockwise = counterClockwise;
            }

            public float CenterX { get; private set; }

            public float CenterY { get; private set; }

            public float Radius { get; private set; }

            public float StartAngle { get; private set; }

            public float SweepAngle { get; private set; }

            public bool CounterClockwise { get; private set; }
        }
    }

    /// <summary>
    /// Holds the result of PathBuilder.Build: the command list in call order, and the box built
    /// from the builder's bounds fields.
    /// </summary>
    public class PathData
    {
        public List<PathBuilder.IPathCommand> Commands { get; set; }

        public _xx__xxx__xx_xx____xx Bounds { get; set; }
    }
}
