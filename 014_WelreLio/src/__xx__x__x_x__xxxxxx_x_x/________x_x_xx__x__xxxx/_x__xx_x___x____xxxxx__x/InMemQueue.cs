/*
 * Routes each item to one of two queues that the setup method creates together with the same
 * handler, so normal and high-priority items reach one callback. Setup must run once before any
 * enqueue: a second call throws, and until it runs both queue fields are null.
 */
using System;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx._x__xx_x___x____xxxxx__x
{
    public sealed class InMemQueue : ICoreQueue
    {
        private WelreLio.__xxx_xxxxx_xxxx__xxx_.___x_x_x_xx___x__xxxx__x<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.___xx_xx_xx__x_xxxx____> _normalQueue;

        private WelreLio.__xxx_xxxxx_xxxx__xxx_.___x_x_x_xx___x__xxxx__x<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.___xx_xx_xx__x_xxxx____> _priorityQueue;

        public void _xxx__x__x__xx__x_x__xxx(Action<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.___xx_xx_xx__x_xxxx____> handler)
        {
            // Checking only the normal queue is enough, since both fields are assigned together.
            if (_normalQueue != null)
            {
                throw new Exception(DecodeString("eLZU-=p6:\u0001L\u0015\u0013ííëùêÊÇÝØ¤¢¼õ´\u0082\u0084\u0095\u0094eu.8<J^\u0011YS4(5?\u001BI\u0015\u000F\u0017öøà»", ""));
            }

            _normalQueue = new WelreLio.__xxx_xxxxx_xxxx__xxx_.___x_x_x_xx___x__xxxx__x<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.___xx_xx_xx__x_xxxx____>(1, handler);
            _priorityQueue = new WelreLio.__xxx_xxxxx_xxxx__xxx_.___x_x_x_xx___x__xxxx__x<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.___xx_xx_xx__x_xxxx____>(1, handler);
        }

        public void _xx_x__xx_x_x_x____x_x_(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.___xx_xx_xx__x_xxxx____ item, bool highPriority)
        {
            // High-priority items go only to the priority queue; each item lands in exactly one
            // queue.
            if (highPriority)
            {
                _priorityQueue._x_x_x____x_xx__xx__xx_(item);
                return;
            }

            _normalQueue._x_x_x____x_xx__xx__xx_(item);
        }

        /// <summary>
        /// Sums the first four key characters into a base, so the key must hold at least four
        /// characters. It then XORs each character with (base + 7 × index) % 255; at index 3 the
        /// mask is (base + 21) % 255. The output has the same length as the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = value.ToCharArray();
            for (int t = 0; t < s.Length; t++)
            {
                s[t] = (char)(s[t] ^ ((e + t * 7) % 255));
            }

            return new string(s);
        }
    }
}
