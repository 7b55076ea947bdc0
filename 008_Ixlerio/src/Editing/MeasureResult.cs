/*
 * Carries a measured width and height, plus an IsValid flag that starts true.
 */
namespace Ixlerio.Editing
{
    public class MeasureResult
    {
        public float Width;
        public float Height;
        public bool IsValid = true;
    }
}
