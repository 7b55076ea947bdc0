/*
 * Two poolable drawing commands each record a shape or a run of text, along with the canvas's
 * current fill, stroke and stroke width, in Initialize, and later replay it onto the canvas
 * graphics in Render. Initialize must run before Render or Bounds are used: it resets and refills
 * the hash, stores the inputs and computes the bounds, widening them to the rotated extent when
 * rotation is nonzero. ReturnToPool hands each instance back to its own pool in CommandPools, so
 * one object can serve many draws.
 */
namespace WelreLio.Rendering.Commands;
public sealed class RoundedRectangleCommand : DrawingCommand {
    /// <summary>
    /// Incremented once per construction and never decremented, so it counts allocations; reusing a
    /// pooled instance through Initialize does not raise it.
    /// </summary>
    public static int InstanceCount;
    public override void ReturnToPool() { CommandPools.RoundedRectangles.Return(this); }
    public RoundedRectangleCommand() { InstanceCount++; }
    private CoreFx.System.Drawing.RectangleF _bounds;
    private CoreFx.System.Drawing.RectangleF _rectangle;
    private float _cornerRadius;
    public override CoreFx.System.Drawing.RectangleF Bounds { get { return _bounds; } }
    public void Initialize(DrawingCanvas canvas, CoreFx.System.Drawing.RectangleF rectangle, float cornerRadius, float rotation = 0) {
        // Only position, size, corner radius and rotation go into the hash, each tagged with its
        // own label; colors and stroke width are not part of it.
        ResetHash();
        AddToHash(DecodeString("®ê¨+çc(ãu=nÐÜÆ!", "­©É`N\u0018txe\u0016cë\u0015Ý:¸b"), rectangle.X);
        AddToHash(DecodeString("yõÙ/p6U9\u0016,¯ïÆé2", "\\ã3ß¤\u0018ÉZüöæqï"), rectangle.Y);
        AddToHash(DecodeString("1/2,>\u0008\n\u0018\u001E¬ÞùóêÍ", "Pìe\u00A0\u0016£pY\u0093LíØ:¢"), rectangle.Width);
        AddToHash(DecodeString("ÔÈ×Ï£§·»»Ë¤\u0096\u0093ead", "\u0098î0î\u0083äú"), rectangle.Height);
        AddToHash(DecodeString("¹Å°ê\u0017Ì>E5", "å=\t¢"), cornerRadius);
        AddToHash(DecodeString("\r\u001D\u001Díí", "Bj4\u008BwÁ\u0099TÝyëÈ\u0003"), rotation);
        _rectangle = rectangle;
        _cornerRadius = cornerRadius;
        Rotation = rotation;
        // With no rotation the bounds are the rectangle itself; otherwise they become the
        // enclosing box of the rotated rectangle, which is larger than the rectangle.
        if (Rotation == 0f) {
            _bounds = rectangle;
        } else {
            _bounds = GeometryHelper.GetRotatedBounds(rectangle, Rotation);
        }
        Canvas = canvas;
        // Colors and stroke width come from the canvas values current at this call, not at render
        // time.
        FillColor = canvas.FillColor;
        StrokeColor = canvas.StrokeColor;
        StrokeWidth = canvas.StrokeWidth;
    }
    public sealed override void Render() {
        // Nothing is drawn when both colors are fully transparent or the rectangle has no positive
        // width and height.
        if (StrokeColor.Alpha == 0 && FillColor.Alpha == 0) { return; }
        if (_rectangle.Width <= 0f || _rectangle.Height <= 0f) { return; }
        if (IsHighlighted) {
            Canvas.Graphics.DrawRoundedRectangle(FillColor, StrokeColor, StrokeWidth, _rectangle, Rotation, _cornerRadius, StrokeAlignment.Center, 0f);
            // The second pass draws only the outline in the highlight color. A HighlightOffset of
            // 0 gives Outside alignment with offset 0, while any nonzero offset switches to Inside
            // and shifts by its sign times one pixel, so -3 gives minus one pixel size.
            Canvas.Graphics.DrawRoundedRectangle(RgbaColor.Transparent, HighlightColor, StrokeWidth, _rectangle, Rotation, _cornerRadius, HighlightOffset == 0 ? StrokeAlignment.Outside : StrokeAlignment.Inside, System.Math.Sign(HighlightOffset) * Canvas.GetPixelSize());
            return;
        }
        Canvas.Graphics.DrawRoundedRectangle(FillColor, StrokeColor, StrokeWidth, _rectangle, Rotation, _cornerRadius, StrokeAlignment.Center, 0f);
    }
    /// <summary>
    /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's first
    /// four characters.
    /// </summary>
    private static string DecodeString(string encoded, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = encoded.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }
}
public sealed class TextCommand : DrawingCommand {
    public static int InstanceCount;
    public override void ReturnToPool() { CommandPools.Texts.Return(this); }
    public TextCommand() { InstanceCount++; }
    private CoreFx.System.Drawing.RectangleF _bounds;
    private CoreFx.System.Drawing.PointF _location;
    private string _fontName;
    private float _fontSize;
    private string _text;
    public override sealed CoreFx.System.Drawing.RectangleF Bounds { get { return _bounds; } }
    public void Initialize(DrawingCanvas canvas, CoreFx.System.Drawing.PointF location, string fontName, float fontSize, string text, float rotation) {
        ResetHash();
        // Only location, font size and rotation are hashed; the font name and the text itself are
        // not.
        AddToHash(DecodeString("õÁî¦±\u0019=Y4", "¸iLóç~"), location.X);
        AddToHash(DecodeString("BZ_\">871H4", "aFà¥~R\u000C@ëué"), location.Y);
        AddToHash(DecodeString("680\u0011?\u001A\0ä", "òYM¶e4¡¥Ut"), fontSize);
        AddToHash(DecodeString("\u001Fëëÿÿ", "Ý!#\\åVñ£"), rotation);
        _location = location;
        _fontName = fontName;
        _fontSize = fontSize;
        _text = text;
        // Bounds start at the location with the measured text size, then widen to the rotated box
        // when rotation is nonzero.
        CoreFx.System.Drawing.SizeF size = canvas.Graphics.MeasureString(text, fontName, fontSize);
        _bounds = new CoreFx.System.Drawing.RectangleF(location, size);
        if (rotation!=0) { _bounds = GeometryHelper.GetRotatedBounds(_bounds, rotation); }
        Rotation = rotation;
        Canvas = canvas;
        FillColor = canvas.FillColor;
        StrokeColor = canvas.StrokeColor;
        StrokeWidth = canvas.StrokeWidth;
    }
    public override void Render() {
        // Empty or null text and a nonpositive font size draw nothing. Only FillColor is used; the
        // stroke values are stored but not drawn.
        if (_fontSize <= 0f || _text == null || _text == "") { return; }
        Canvas.Graphics.DrawString(FillColor, _text, _fontName, _fontSize, _location, Rotation);
    }
    private static string DecodeString(string encoded, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = encoded.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }
}
