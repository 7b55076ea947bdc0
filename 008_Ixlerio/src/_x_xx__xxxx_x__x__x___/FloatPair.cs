/*
 * Holds two public float values plus an Enabled flag that starts out true.
 */
namespace Ixlerio._x_xx__xxxx_x__x__x___
    {
    public class FloatPair
        {
        public float First;
        public float Second;
        public bool Enabled = true;
        }
    }
