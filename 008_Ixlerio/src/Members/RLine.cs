/*
 * Line-kind outline drawn as a chevron. Four static slots cache one picture for each combination
 * of direction and selection; each is created by the first instance that needs it, and the reset
 * methods drop the pair for one direction.
 */
using SkiaSharp;

namespace Ixlerio.Members
{
	public class RLine : ROutline
	{
		/// <summary>
		/// One drawing is shared by all lines of each direction and selection state.
		/// </summary>
		private static SKPicture horizontalPicture, verticalPicture;
		private static SKPicture selectedHorizontalPicture, selectedVerticalPicture;

		public RLine(RBoard board, SKRect bounds, SKRect hitBounds,
			Ixlerio.TextModel.TextPosition position, RFood.NameRef name, bool isHorizontal, bool isSelected)
			: base(board, bounds, hitBounds, position, name, isHorizontal, isSelected)
		{
			Kind = OutlineKind.Line;
		}

		protected override SKPicture GetPicture()
		{
			if(IsHorizontal)
			{
				// CreatePicture reads this instance's IsHorizontal and IsSelected, so the picture
				// it returns matches the slot it is stored in.
				if(IsSelected)
				{
					if(selectedHorizontalPicture == null)
						selectedHorizontalPicture = CreatePicture();
					return selectedHorizontalPicture;
				}
				if(horizontalPicture == null)
					horizontalPicture = CreatePicture();
				return horizontalPicture;
			}
			else
			{
				if(IsSelected)
				{
					if(selectedVerticalPicture == null)
						selectedVerticalPicture = CreatePicture();
					return selectedVerticalPicture;
				}
				if(verticalPicture == null)
					verticalPicture = CreatePicture();
				return verticalPicture;
			}
		}

		private SKPicture CreatePicture()
		{
			using(SKPictureRecorder recorder = new SKPictureRecorder())
			{
				using(SKCanvas canvas = recorder.BeginRecording(new SKRect(-50, -50, 50, 50)))
				{
					using(var path = new SKPath() { FillType = SKPathFillType.EvenOdd })
					{
						// The outline runs (0,-30), (30,0), (0,30), (-30,30), (0,0), (-30,-30).
						// Because height - width is 0, the notch sits at the origin and the
						// chevron points toward +x.
						int width = 30, height = 30;
						path.MoveTo(0, -height);
						path.LineTo(height, 0);
						path.LineTo(0, height);
						path.LineTo(-width, height);
						path.LineTo(height - width, 0);
						path.LineTo(-width, -height);
						path.MoveTo(0, -height);
						
						if(IsHorizontal)
						{
							// A 90-degree rotation maps +x to +y, turning the chevron a quarter
							// turn for horizontal lines.
							SKMatrix rotation = SKMatrix.CreateRotationDegrees(90);
							path.Transform(rotation);
						}
						canvas.DrawPath(path, IsSelected ? Paints.SelectedOutline : Paints.Outline);
					}
					return recorder.EndRecording();
				}
			}
		}

		/// <summary>
		/// Clears both the selected and unselected horizontal pictures, so the next GetPicture in
		/// either state records a new one.
		/// </summary>
		public static void ResetHorizontalPicture()
		{
			horizontalPicture = null;
			selectedHorizontalPicture = null;
		}

		public static void ResetVerticalPicture()
		{
			verticalPicture = null;
			selectedVerticalPicture = null;
		}

		public override bool IsInteractive
		{
			get { return true; }
		}
	}
}
