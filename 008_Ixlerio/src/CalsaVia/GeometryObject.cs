/*
 * Collects rectangles through the FillRect overloads and paints them on request. Callers clear
 * with ClearFill, add rects, then call ReDraw. ReDraw paints in two passes, rects with a TypeGuid
 * first and all others second, so the second group lands on top. Each rect's fill and outline
 * colors come from the stored preferences, from the tool's transparency for a type Guid, or from
 * per-rect overrides. The fill and stroke paints are shared and recolored for every rect.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Tools;

namespace CalsaVia
{
    public class GeometryObject
    {
        /// <summary>
        /// The tool is used only to turn a rect's type Guid into a transparency percentage.
        /// </summary>
        public GeometryObject (Tool tool, DocumentPreferences preferences)
        {
            Preferences = preferences;
            _tool = tool;
        }

        public DocumentPreferences Preferences;
        Tool _tool;
        /// <summary>
        /// Drawing keeps insertion order within each pass, so rects added later paint over earlier
        /// ones.
        /// </summary>
        List<DataRect> _filledRects = new List<DataRect>();

        SKPaint _fillPaint = new SKPaint { Style = SKPaintStyle.Fill, IsAntialias = true };
        SKPaint _strokePaint = new SKPaint { Style = SKPaintStyle.Stroke, IsAntialias = true, StrokeWidth = GuiState.RectSelectWidth };
        /// <summary>
        /// The dash pattern draws 1 unit and skips 2; width is read from GuiState when the object
        /// is built.
        /// </summary>
        SKPaint _strokePaintDash = new SKPaint { Style = SKPaintStyle.Stroke, IsAntialias = true, StrokeWidth = GuiState.RectSelectWidth, PathEffect = SKPathEffect.CreateDash(new float[] { 1, 2 }, 0) };
        SKPaint _textSelectPaint = new SKPaint { IsAntialias = true, Color = new SKColor(255, 0, 0) };

        public void ClearFill()
        {
            _filledRects.Clear();
        }

        public void FillRect(SKRect rect, CellKind cellKind)
        {
            // TypeGuid stays null and LineThickness stays 0, so this rect is drawn in the second
            // pass with its left edge.
            DataRect r = new DataRect { CellKind = cellKind, Rect = rect };
            _filledRects.Add(r);
        }

        public void FillRect(SKRect rect, Guid typeGuid)
        {
            // The fill for this rect is computed at draw time from the tool, not stored here.
            DataRect r = new DataRect { TypeGuid = typeGuid, Rect = rect };
            _filledRects.Add(r);
        }

        public void FillRect(SKRect rect, FillKind fill, int lineThickness, bool hidden, bool noBottomLine, SKColor? fillColor, SKColor? strokeColor)
        {
            DataRect r = new DataRect
            {
                Fill = fill,
                Rect = rect,
                LineThickness = lineThickness,
                Hidden = hidden,
                NoBottomLine = noBottomLine,

                FillColor = fillColor,
                StrokeColor = strokeColor
            };
            _filledRects.Add(r);
        }

        internal void ReDraw(SKCanvas canvas, SKRect invalRect, bool hideSelectedText)
        {
            // ToList takes a snapshot for each pass. The TypeGuid group is drawn first so the
            // other rects cover it.
            DrawRects(_filledRects.Where(rect => rect.TypeGuid != null).ToList(), canvas, invalRect, hideSelectedText);
            DrawRects(_filledRects.Where(rect => rect.TypeGuid == null).ToList(), canvas, invalRect, hideSelectedText);
        }
        void DrawRects(List<DataRect> rects, SKCanvas canvas, SKRect invalRect, bool hideSelectedText)
        {
            // Save and Restore bracket the clip, so the invalidated-area clip does not leak into
            // the caller's later drawing.
            canvas.Save();
            canvas.ClipRect(invalRect, SKClipOperation.Intersect, false);

            foreach (DataRect typRect in rects)
            {
                DataRect r = typRect;
                // Hidden rects and rects outside the invalidated area are skipped before any paint
                // is changed.
                if (!r.Hidden && invalRect.IntersectsWith(r.Rect))
                {
                    // The solid stroke paint is used unless the Semi case switches to the dashed
                    // one.
                    SKPaint strokePaint = _strokePaint;
                    // A Fill other than None wins over a TypeGuid, which in turn wins over
                    // CellKind.
                    if (r.Fill != FillKind.None)
                    {
                        switch (r.Fill)
                        {
                            case FillKind.Solid:
                                _fillPaint.Color = Preferences.SolidFillColor;
                                _strokePaint.Color = Preferences.SolidStrokeColor;
                                break;
                            case FillKind.Half:
                                _fillPaint.Color = Preferences.HalfFillColor;
                                _strokePaint.Color = Preferences.StrokeColor;
                                break;
                            case FillKind.Transparent:
                                _fillPaint.Color = Preferences.TransparentFillColor;
                                _strokePaint.Color = Preferences.StrokeColor;
                                break;
                            case FillKind.Semi:
                                // Inside the switch, continue moves to the next rect, so Semi
                                // rects are not drawn at all when selected text is hidden.
                                if (hideSelectedText)
                                    continue;
                                _fillPaint.Color = Preferences.SemiFillColor;
                                _strokePaintDash.Color = Preferences.StrokeColor;
                                strokePaint = _strokePaintDash;
                                break;
                            default:
                                // Any Fill value not listed above throws, using a message from
                                // SENCRYPT.ProtectionObject().
                                throw new Exception(Ixlerio.SENCRYPT.ProtectionObject());
                        }
                    }
                    else if (r.TypeGuid != null)
                    {
                        var percentTransparent = _tool.ValueToTransparent(r.TypeGuid.Value);

                        // A transparency of 0 means the rect is not drawn.
                        if (percentTransparent == 0)
                            continue;

                        // The base color is blended toward black when it is bright (above 128) and
                        // toward white otherwise, so the fill stands apart from it.
                        if (ColorUtils.GetBrightness(Preferences.ValueBaseColor) > 128)
                            _fillPaint.Color = ColorUtils.BlendColors(Preferences.ValueBaseColor, SKColors.Black, percentTransparent);
                        else
                            _fillPaint.Color = ColorUtils.BlendColors(Preferences.ValueBaseColor, SKColors.White, percentTransparent);

                        _strokePaint.Color = Preferences.ValueStrokeColor;
                    }
                    else
                    {
                        // Without a Fill or TypeGuid, only Code cells are drawn.
                        if (r.CellKind != CellKind.Code)
                            continue;

                        _fillPaint.Color = Preferences.CodeFillColor;
                        _strokePaint.Color = Preferences.CodeStrokeColor;
                    }

                    if (r.FillColor != null)
                        _fillPaint.Color = r.FillColor.Value;

                    // Both paints are set because strokePaint may be the dashed paint rather than
                    // _strokePaint.
                    if (r.StrokeColor != null)
                    {
                        _strokePaint.Color = r.StrokeColor.Value;
                        strokePaint.Color = r.StrokeColor.Value;
                    }

                    canvas.DrawRect(r.Rect, _fillPaint);

                    // The left edge is drawn only for thickness 0 or 1, which includes the default
                    // 0 from the first two overloads.
                    if (r.LineThickness <= 1)
                        canvas.DrawLine(r.Rect.Left, r.Rect.Bottom, r.Rect.Left, r.Rect.Top, strokePaint);

                    // The top and right edges are always drawn, and the bottom edge is drawn
                    // unless NoBottomLine is set.
                    canvas.DrawLine(r.Rect.Left, r.Rect.Top, r.Rect.Right, r.Rect.Top, strokePaint);
                    canvas.DrawLine(r.Rect.Right, r.Rect.Top, r.Rect.Right, r.Rect.Bottom, strokePaint);

                    if (!r.NoBottomLine)
                        canvas.DrawLine(r.Rect.Right, r.Rect.Bottom, r.Rect.Left, r.Rect.Bottom, strokePaint);
                }
            }
            canvas.Restore();
        }

        /// <summary>
        /// Mutable value type, so each list entry is a copy that callers cannot change after
        /// FillRect.
        /// </summary>
        public struct DataRect
        {
            public bool Hidden;
            public bool NoBottomLine;

            public FillKind Fill;
            public CellKind CellKind;

            public SKColor? FillColor;
            public SKColor? StrokeColor;

            public int LineThickness;
            public SKRect Rect;

            public Guid? TypeGuid;
        }
    }
}
