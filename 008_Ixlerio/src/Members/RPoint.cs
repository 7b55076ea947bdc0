/*
 * Point-kind outline with two lazily recorded pictures shared by all instances, a plain one and a
 * hover one. Each is cached in its own static field and cleared by its own reset method. It keeps
 * the non-interactive default of ROutline.
 */
using SkiaSharp;

namespace Ixlerio.Members
{
	public class RPoint : ROutline
	{
		private static SKPicture pointPicture, pointHoverPicture;

		public RPoint(RBoard board, SKRect bounds, SKRect hitBounds,
			Ixlerio.TextModel.TextPosition position, RFood.NameRef name, bool isHorizontal, bool isSelected)
			: base(board, bounds, hitBounds, position, name, isHorizontal, isSelected)
		{
			Kind = OutlineKind.Point;
		}


		protected override SKPicture GetPicture()
		{
			if(pointPicture == null)
			{
				using(SKPictureRecorder recorder = new SKPictureRecorder())
				{
					using(SKCanvas canvas = recorder.BeginRecording(new SKRect(-50, -50, 50, 50)))
					{
						using(var path = new SKPath() { FillType = SKPathFillType.EvenOdd })
						{
							// A single circle of radius 20 around the origin, drawn with
							// Paints.Outline.
							path.AddCircle(0, 0, 20);
							canvas.DrawPath(path, Paints.Outline);
							pointPicture = recorder.EndRecording();
						}
					}
				}
			}

			return pointPicture;
		}

		protected override SKPicture GetHoverPicture()
		{
			if(pointHoverPicture == null)
			{
				using(SKPictureRecorder recorder = new SKPictureRecorder())
				{
					using(SKCanvas canvas = recorder.BeginRecording(new SKRect(-50, -50, 50, 50)))
					{
						using(var path = new SKPath() { FillType = SKPathFillType.EvenOdd })
						{
							// A radius-40 circle plus four 25-unit spokes from the centre along ±x
							// and ±y, so the spokes stop 15 units inside the ring.
							path.MoveTo(0, 0);
							path.AddCircle(0, 0, 40);
							path.MoveTo(0, 0);
							path.LineTo(-25, 0);
							path.MoveTo(0, 0);
							path.LineTo(0, -25);
							path.MoveTo(0, 0);
							path.LineTo(25, 0);
							path.MoveTo(0, 0);
							path.LineTo(0, 25);
							canvas.DrawPath(path, Paints.PointHover);
							pointHoverPicture = recorder.EndRecording();
						}
					}
				}
			}

			return pointHoverPicture;
		}

		/// <summary>
		/// Only the plain picture is cleared; the hover picture stays cached until
		/// ResetPointHoverPicture is called.
		/// </summary>
		public static void ResetPointPicture()
		{
			pointPicture = null;
		}

		public static void ResetPointHoverPicture()
		{
			pointHoverPicture = null;
		}


	}
}
