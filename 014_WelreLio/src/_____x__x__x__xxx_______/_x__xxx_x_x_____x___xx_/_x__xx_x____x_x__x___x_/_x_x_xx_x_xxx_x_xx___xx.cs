/*
 * Sends work items to one of two internal queues, a normal one and a priority one, both driven by
 * the same processor callback. The setup method must run before any item is added, and only once:
 * it creates both queues and throws if called again. Adding before setup finds the queue fields
 * still null.
 */
using System;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx;

namespace WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_._x__xx_x____x_x__x___x_
{
    public sealed class _x_x_xx_x_xxx_x_xx___xx : ICoreQueue
    {
        private __xxx_______xxx_xx___xxx<_x_xxx_xxxxx_x___x_x_xx_> _queue;
        private __xxx_______xxx_xx___xxx<_x_xxx_xxxxx_x___x_x_xx_> _priorityQueue;

        public void _x_x_xx_x__x_xxxxx__xx__(Action<_x_xxx_xxxxx_x___x_x_xx_> processor)
        {
            // A non-null normal queue marks setup as done, and both queues are always created
            // together, so checking one of them is enough.
            if (_queue != null)
            {
#pragma warning disable CA1303  // Do not pass literals as localized parameters
                throw new Exception(DecodeString("\u001291\u0008\u0002\0[ãíô·øÌÀÖÞ®¿¡º²\u0085\u008F\u0097\u008B!`nxyHN@\u0019mg'!|\u0002\u0006\u0003\u001D\u001Eâô´þÚÀÃÃÍä", "\tß H\u0014Ë\u0019z$·ÄKäë>\u0090"));
#pragma warning restore CA1303  // Do not pass literals as localized parameters
            }

            _queue = new __xxx_______xxx_xx___xxx<_x_xxx_xxxxx_x___x_x_xx_>(1, processor);
            _priorityQueue = new __xxx_______xxx_xx___xxx<_x_xxx_xxxxx_x___x_x_xx_>(1, processor);
        }

        public void _x__x_xx__x_x__xx__x___x(_x_xxx_xxxxx_x___x_x_xx_ workItem, bool isPriority)
        {
            // The caller's flag alone picks the queue.
            if (isPriority)
            {
                _priorityQueue.__xxx__xxxxxxx_x_xx_xxx(workItem);
            }
            else
            {
                _queue.__xxx__xxxxxxx_x_xx_xxx(workItem);
            }
        }

        private static string DecodeString(string encoded, string key)
        {
            // Only the first four key characters are used; their sum, cast to char, wraps at 16
            // bits and seeds the mask.
            char x = key[0];
            char y = key[1];
            char z = key[2];
            char w = key[3];
            char k = (char)(x + y + z + w);

            char[] val = encoded.ToCharArray();

            for (int i = 0; i < val.Length; i++)
            {
                // Each character is XORed with (k + 7i) % 255, a value from 0 to 254, so only its
                // low byte changes. For example, at i = 3 the mask is (k + 21) % 255.
                val[i] = (char)(val[i] ^ ((k + (i * 7)) % 255));
            }

            return (new string(val));
        }
    }
}
