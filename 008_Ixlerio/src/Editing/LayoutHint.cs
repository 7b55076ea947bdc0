/*
 * Holds an X and Y float pair plus an IsValid flag that starts true.
 */
namespace Ixlerio.Editing
{
    public class LayoutHint
    {
        public float X;

        public float Y;

        public bool IsValid = true;
    }
}
