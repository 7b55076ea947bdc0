/*
 * Draws parts of a sheet with SkiaSharp: a cached arrow picture, strips under a run of rectangles,
 * an outlined bounds rectangle and one band per row inside a clip area. The row drawing relies on
 * another object's per-row top and bottom lookups, plus a vertical offset that is added to every
 * row position.
 */
using System;
using SkiaSharp;
using Ixlerio._x_x_xx__x__x_xxxxx___;

namespace Ixlerio._x___x_x____x___x____x__
{
   public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, IDisposable
   {
      
      #region P r o p e r t i e s

      public bool __x__xxxxx____x_xxx_x_xx 
         => _xxx___xx_xx_x_x_xxxxxxx._xx______x____x_x___x__x;

      /// <summary>
      /// Built on first read and then cached in the field, so later reads return the same recorded
      /// picture.
      /// </summary>
      private SKPicture ____xxx__xxx__x_xx_xx__
      {
         get
         {
            if (_xx_xx_xx_xx_x_x_x_xx__x != null)
               return _xx_xx_xx_xx_x_x_x_xx__x;
            using (var recorder = new SKPictureRecorder())
            {
               using (var canvas = recorder.BeginRecording(
                  new SKRect(-20, -20, +20, +20)))
               using (var path = new SKPath())
               {
                  // The path is an arrowhead pointing left with its tip at the origin and a shaft
                  // out to x = 11. It fits well inside the 40-by-40 recording rectangle centred on
                  // the origin.
                  path.FillType = SKPathFillType.EvenOdd;
                  path.MoveTo(0, 0);
                  path.LineTo(4, -4);
                  path.LineTo(4, -1);
                  path.LineTo(9, -1);
                  path.LineTo(9, -4);
                  path.LineTo(11, -4);
                  path.LineTo(11, 1);
                  path.LineTo(4, 1);
                  path.LineTo(4, 4);
                  path.LineTo(0, 0);
                  path.Close();
                  canvas.DrawPath(path, 
                     ____x_x_xxxx_x__xxx_____);
                  _xx_xx_xx_xx_x_x_x_xx__x = recorder.EndRecording();
               }
            }
            return _xx_xx_xx_xx_x_x_x_xx__x;
         }
      }
      #endregion

      #region M e t h o d s

      /// <summary>
      /// Draws one strip per rectangle returned between start and end. Rectangles outside the clip
      /// area are skipped.
      /// </summary>
      private void ____xxx__x_x__xx____x_x_(
         SKCanvas canvas,
         SKRect clipRect,
         _xx___x_xx_x_x__xxxxxxx start,
         _xx___x_xx_x_x__xxxxxxx end,
         SKPaint paint, bool flag)
      {
         foreach (var rc in _x__x__xx_x_x_x_xxxx____.__x_xxxx_x__xxxx_x_x____(start,
            end, clipRect, false, false, out var points))
         {
            if (!rc.IntersectsWith(clipRect)) continue;
            var r1 = rc;
            // The bottom moves down by one constant and the top sits another constant above it, so
            // each strip has a fixed height. The left edge moves in by one unit.
            r1.Bottom += _xx_____x_x__x_x_xxx___x._xx_xxx__x_x___xx_xx_x_x;
            r1.Top = r1.Bottom - _xx_____x_x__x_x_xxx___x.__xxxx___xx_x_x____x__x_;
            r1.Left++;
            canvas.DrawRect(r1, paint);
         }
      }

      private void _xx___x___x_x___xx__x(
         SKCanvas canvas, SKRect bounds)
      {
         // Pulling the right and bottom edges in by one keeps the drawn rectangle inside bounds.
         var r = new SKRect(bounds.Left, bounds.Top,
            bounds.Right - 1, bounds.Bottom - 1);
         canvas.DrawRect(r, _xx_xxx_xxxx_xxx___xx_x_);
         canvas.DrawRect(r, ____xxxxx___x___x_xx__);
      }

      private void _x___x__x__x_____xx__xxx(SKCanvas canvas,
         SKRect clipRect)
      {
         // The offset is taken off the clip top here and added back to each row below, so the
         // lookup and the drawing use the same origin.
         var row = _xxx___xx_xx_x_x_xxxxxxx._x_xx___x_xxxx_xx_xx_xx_(
            clipRect.Top - _xx_x___x_xx__xx_x_xxx__, out var offset, true);
         float left = 0,
            right = _xxx______x_xxxx___xx_x,
            top = _xx_x___x_xx__xx_x_xxx__ +
               _xxx___xx_xx_x_x_xxxxxxx.____xxxx_x_xxxxxx_x_x_x_(row),
            bottom = _xx_x___x_xx__xx_x_xxx__ +
            _xxx___xx_xx_x_x_xxxxxxx.____xxxx_x_xxxxxx_x_x_x_(row);
         // A do-while loop, so at least one row is drawn even when the first row is already at the
         // row limit.
         do
         {
            top = _xx_x___x_xx__xx_x_xxx__ + 
               _xxx___xx_xx_x_x_xxxxxxx.____xxxx_x_xxxxxx_x_x_x_(row);
            bottom = _xx_x___x_xx__xx_x_xxx__ +
               _xxx___xx_xx_x_x_xxxxxxx._x_x_xx_x_xxx_x____xx__(row);
            canvas.DrawRect(new SKRect(left, top,
               right, bottom), ____xxxxx___x___x_xx__);
            row++;
         } while (bottom < clipRect.Bottom && 
            row < ____xxx_x___x____x_x__._xxx__x_x__xxx__x_xx_x);
      }
      #endregion
   }
}
