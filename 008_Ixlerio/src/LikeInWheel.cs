/*
 * Holds a dragging flag, on by default, and two float edge values.
 */
using CSharpMath.SkiaSharp;
using Ixlerio;
using SkiaSharp;
using WelreLio.Tools;

namespace Ixlerio
{
	public class LikeInWheel
	{
		public bool IsDragging = true;
		public float LeftLeftLeftLeftLeftLeft;
		public float RightRightRightRightRightRightRightRightRightRight;
	}
}
