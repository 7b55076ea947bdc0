/*
 * Holds two single-precision values with an on/off flag that defaults to enabled.
 */
using System;

namespace Ixlerio.Editing {
    public class ValuePair {
        public Boolean Enabled = true;
        public Single First= 0;
        public Single Second = 0;
    }
}
