/*
 * Grid-kind outline whose drawing is one recorded picture shared by every instance whatever its
 * direction or selection. The picture is built on first request and kept in a static field until
 * ResetGridPicture clears it, so the next request records it again.
 */
using SkiaSharp;

namespace Ixlerio.Members
{
	public class RGrid : ROutline
	{
		private static SKPicture gridPicture;

		public RGrid(RBoard board, SKRect bounds, SKRect hitBounds,
			Ixlerio.TextModel.TextPosition position, RFood.NameRef name, bool isHorizontal, bool isSelected)
			: base(board, bounds, hitBounds, position, name, isHorizontal, isSelected)
		{
			// Replaces the None kind that the base constructor set.
			Kind = OutlineKind.Grid;
		}


		protected override SKPicture GetPicture()
		{
			if(gridPicture == null)
			{
				using(SKPictureRecorder recorder = new SKPictureRecorder())
				{
					using(SKCanvas canvas = recorder.BeginRecording(new SKRect(-20, -20, 20, 20)))
					{
						using(var path = new SKPath() { FillType = SKPathFillType.EvenOdd })
						{
							// Four horizontal strokes, then four vertical ones, at -30, -10, 10
							// and 30 give a 3×3 lattice of 20-unit cells centred on the origin.
							path.MoveTo(-30, -30);
							path.LineTo(30, -30);
							path.MoveTo(-30, -10);
							path.LineTo(30, -10);
							path.MoveTo(-30, 10);
							path.LineTo(30, 10);
							path.MoveTo(-30, 30);
							path.LineTo(30, 30);

							path.MoveTo(-30, -30);
							path.LineTo(-30, 30);
							path.MoveTo(-10, -30);
							path.LineTo(-10, 30);
							path.MoveTo(10, -30);
							path.LineTo(10, 30);
							path.MoveTo(30, -30);
							path.LineTo(30, 30);
							canvas.DrawPath(path, Paints.Grid);
							gridPicture = recorder.EndRecording();
						}
					}
				}
			}

			return gridPicture;
		}

		public static void ResetGridPicture()
		{
			gridPicture = null;
		}
	}
}
