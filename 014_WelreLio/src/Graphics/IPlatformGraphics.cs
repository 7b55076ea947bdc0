/*
 * Declares the platform drawing surface. Begin receives a native context object, which is also
 * exposed through NativeContext. Shapes, text, images and icons are then drawn using DrawColor
 * stroke and fill values and CoreFx geometry types. SaveState, RestoreState, Clip, Flush and Reset
 * give callers control over surface state.
 */
using System.Collections.Generic;
using System.Drawing;
using WelreLio;
using WelreLio.Graphics.Images;
using WelreLio.Graphics;

namespace WelreLio.Graphics {
    public interface IPlatformGraphics
    {
        IImageManager ImageManager { get; }
        void Begin(object nativeContext);
        CoreFx.System.Drawing.SizeF MeasureText(string text, string fontName, float fontSize);
        /// <summary>
        /// Unlike MeasureText, FitText takes no font arguments and returns an int for a given
        /// maximum width.
        /// </summary>
        int FitText(string text, int maxWidth);
        void DrawCircle(DrawColor stroke, DrawColor fill, float lineWidth, CoreFx.System.Drawing.PointF center, float radius);
        void DrawRoundedRectangle(DrawColor stroke, DrawColor fill, float lineWidth, CoreFx.System.Drawing.RectangleF rectangle, float radiusX, float radiusY, TransformMode mode, float angle);
        void DrawLines(DrawColor color, float lineWidth, CoreFx.System.Drawing.PointF[] points, bool closed, float dashLength);
        /// <summary>
        /// Only DrawPath gives TransformMode and angle default values; DrawRoundedRectangle
        /// requires both.
        /// </summary>
        void DrawPath(DrawColor stroke, DrawColor fill, float lineWidth, System.Collections.Generic.List<WelreLio.Graphics.Shapes.Paths.IPathCommand> commands, TransformMode mode = TransformMode.Normal, float angle = 0f);
        void DrawText(DrawColor color, string text, string fontName, float fontSize, CoreFx.System.Drawing.PointF location, float maxWidth);
        void DrawImage(WelreLio.Graphics.Images.ImageReference image, CoreFx.System.Drawing.RectangleF rectangle, float opacity, bool clip);
        /// <summary>
        /// Returns a DrawColor built from an image, so a pattern can be passed wherever a stroke or
        /// fill color is accepted.
        /// </summary>
        DrawColor CreatePattern(WelreLio.Graphics.Images.ImageReference image);
        void SaveState();
        void RestoreState();
        void Clip(CoreFx.System.Drawing.RectangleF rectangle);
        void Flush();
        void Reset();
        void DrawIcon(WelreLio.Graphics.Images.ImageReference image, DrawColor stroke, DrawColor fill, CoreFx.System.Drawing.RectangleF bounds, CoreFx.System.Drawing.RectangleF imageBounds, WelreLio.Core.Model.IconStyle style);
        object NativeContext { get; set; }
    }
}
