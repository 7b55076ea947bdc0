/*
 * Measures a scale factor as the ratio of the current point's distance from Center to the start
 * point's distance. The gesture counts as active only while Target is set.
 */
using Ixlerio;
using SkiaSharp;

namespace CalsaVia
{
    public partial class ScaleGesture
	{
		public GestureTarget Target;

		private SKPoint _startPoint;
		private SKPoint _currentPoint;

		public bool IsActive { get { return Target != null; } }
		/// <summary>
		/// Example: Center (0,0), start (10,0), current (20,0) gives 20/10 = 2.
		/// </summary>
		public float Scale { get { if (_startPoint == _currentPoint) return 1; else return SKPoint.Distance(Center, _currentPoint) / SKPoint.Distance(Center, _startPoint); } }

		public void Start(float x, float y)
		{
			_startPoint = _currentPoint = new SKPoint(x, y);
		}

		public void Move(float x, float y)
		{
			_currentPoint = new SKPoint(x, y);
		}

		public ScaleGesture()
		{
			Reset();
		}

		public void Reset()
		{
			Target = null;
		}
	}
}
