/*
 * Holds two float values together with an Enabled flag that starts out true.
 */
namespace Ixlerio.TextEditing
{
    public class FloatPairOption
    {
        public float First;

        public float Second;

        public bool Enabled = true;
    }
}
