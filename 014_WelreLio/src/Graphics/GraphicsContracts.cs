/*
 * Declares the rendering contracts: a graphics manager that creates surfaces and offscreen
 * renderers, a platform drawing layer with state, clip and primitive calls, a stage controller
 * that takes input and advances by steps, and a pointer interaction pair. Color in these
 * signatures is the ArgbColor alias, not a System.Drawing color.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using WelreLio.Core.Model;
using WelreLio.Graphics.Drawing.Paths;
using WelreLio.Graphics.Imaging;
using WelreLio.Rendering;
using Color = WelreLio.Graphics.ArgbColor;

namespace WelreLio.Graphics {
    public interface IGraphicsManager {
        IImageManager ImageManager { get; }

        RenderSurface CreateSurface();

        /// <summary>
        /// Width and height set the offscreen size for the given stage, and the returned renderer
        /// writes its output to a stream.
        /// </summary>
        IOffscreenStageRenderer CreateOffscreenRenderer(IStageController stage, int width, int height);
    }

    public interface IPlatformGraphics {
        IImageManager ImageManager { get; }

        object Context { get; set; }

        void Begin(object target);

        /// <summary>
        /// MeasureText returns a float size for a named font, while MeasureTextWidth returns only
        /// an int width and takes no font name.
        /// </summary>
        SizeF MeasureText(string text, string fontName, float fontSize);

        int MeasureTextWidth(string text, int fontSize);

        void DrawLine(Vector2D start, Vector2D end, float width, Color color, float opacity);

        void DrawCurve(Vector2D start, Vector2D end, float width, RectangleF bounds, float startAngle, float sweepAngle, LineStyle style, float opacity);

        void DrawPolygon(Vector2D origin, float size, Color[] colors, bool filled, float opacity);

        /// <summary>
        /// Style and opacity have defaults, so a caller that passes only start, end, width and
        /// commands draws Solid at opacity 0f.
        /// </summary>
        void DrawPath(Vector2D start, Vector2D end, float width, List<IPathCommand> commands, LineStyle style = LineStyle.Solid, float opacity = 0f);

        void DrawText(Vector2D position, string text, string fontName, float fontSize, Color color, float opacity);

        void DrawImage(ImageHandle image, RectangleF bounds, float opacity, bool highQuality);

        Vector2D GetImageSize(ImageHandle image);

        void SaveState();

        void RestoreState();

        void SetClip(RectangleF clip);

        void ResetClip();

        void Flush();

        void DrawThoughtImage(ImageHandle image, Vector2D position, Vector2D size, RectangleF source, RectangleF destination, ThoughtShape shape);
    }

    public interface IStageController {
        RenderSurface GetSurface();

        Action RedrawRequested { get; set; }

        bool IsAnimating();

        /// <summary>
        /// handled defaults to false, so a plain HandleInput call passes the event as not yet
        /// handled.
        /// </summary>
        void HandleInput(InputEvent inputEvent, bool handled = false);

        void Activate();

        void Deactivate();

        bool Step();
    }

    /// <summary>
    /// Generic over the target type; each callback receives the target together with the input
    /// event that triggered it.
    /// </summary>
    public interface Interact<T> {
        void OnPointerDown(T target, InputEvent inputEvent);

        void OnPointerUp(T target, InputEvent inputEvent);
    }

    public enum RenderQuality : int {
        Normal = 0,
        High = 1,
    }

    public enum CursorKind : int {
        Default = 0,
        Hand = 1,
        Move = 2,
        ResizeVertical = 3,
        ResizeHorizontal = 4,
        ResizeDiagonalDown = 5,
        ResizeDiagonalUp = 6,
        Wait = 7,
        Cross = 8,
        IBeam = 9,
        None = 10,
    }

    public enum LineStyle : int {
        Solid = 0,
        Dashed = 1,
        Dotted = 2,
    }
}
