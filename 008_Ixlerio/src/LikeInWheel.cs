using CSharpMath.SkiaSharp;
using Ixlerio;
using SkiaSharp;
// using WelreLio.Tools; (no file of the project declares this namespace; nothing here uses it)

namespace Ixlerio
{
	public class LikeInWheel
	{
		public bool IsDragging = true;
		public float LeftLeftLeftLeftLeftLeft;
		public float RightRightRightRightRightRightRightRightRightRight;
	}
}
