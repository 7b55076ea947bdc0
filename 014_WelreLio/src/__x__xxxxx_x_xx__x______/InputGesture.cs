/*
 * Holds one input gesture as start and end snapshots of position, time, target and flag, plus
 * device, kind and free-form data. It derives the offset, the duration and a text dump from those
 * snapshots. The copy constructor copies only the start side, so a new gesture can begin from
 * another gesture's start. Clone also copies the end side and Data. Neither path copies
 * IsProcessed or Properties.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
using StackTrace = System.Diagnostics.StackTrace;

namespace WelreLio.__x__xxxxx_x_xx__x______
{
    public class InputGesture
    {
        /// <summary>
        /// Builds a seed from the sum of the key's first four characters, then XORs each character
        /// i with (seed + 7*i) mod 255. The modulo is applied before the XOR because % binds
        /// tighter than ^.
        /// </summary>
        static string Unscramble (string text, string key) { char seed = (char)(key [0] + key [1] + key [2] + key [3]); char [] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255); return new string(chars); }
        public _x_xxxxx__x_xxxx_x_xx__x Device;
        public __x_xx____xxxxx_xxx___x_ Kind;
        public _x___x_xx_xx__x_xxx_xx_ StartPosition;
        public _x___x_xx_xx__x_xxx_xx_ EndPosition;
        public DateTime StartTime;
        public DateTime EndTime;
        public object StartTarget;
        public object EndTarget;
        public object Data;
        public bool EndFlag;
        public bool StartFlag;

        public InputGesture() { }

        /// <summary>
        /// Joins Kind, the runtime type names of both targets (or a fixed placeholder when a target
        /// is null), the duration, EndFlag, and the end and then start coordinates, with decoded
        /// literals between them.
        /// </summary>
        public override string ToString() { return Unscramble ("", "«U_jèT\u000BB\u000C¬¤£\u0002") + Kind.ToString() + Unscramble ("ò", "") + (StartTarget != null ? StartTarget.GetType().ToString() : Unscramble ("o}cz", ".+URÏëü®îv")) + Unscramble ("¯", "'e3ÀÃ\u0088") + (EndTarget != null ? EndTarget.GetType().ToString() : Unscramble ("", "5\u0013i®fFi")) + Unscramble ("", "'ñx\u0097\u001BZ¤") + DurationMilliseconds.ToString() + Unscramble ("\u0083à", "\"[µ\u0086³á") + EndFlag.ToString() + Unscramble ("ÕÑ)+", "~ø=Aò\u007F}\u0083rê") + EndPosition.__xx_x_xx_xx__x__xx__xx_.ToString() + Unscramble ("w", "") + EndPosition._xx_x_____x__x___xx_xx.ToString() + Unscramble ("NZS£", "Ü\u0016\u0092è!§s\u0092[E3H<") + StartPosition.__xx_x_xx_xx__x__xx__xx_.ToString() + Unscramble ("\u0098", "") + StartPosition._xx_x_____x__x___xx_xx.ToString() + Unscramble ("\n", "\u0003c²>i;Ñ"); }
        public _x___x_xx_xx__x_xxx_xx_ CurrentPosition { get { return EndPosition; } }
        /// <summary>
        /// Subtracts start from end for each component: start (10, 20) and end (15, 18) give (5,
        /// -2).
        /// </summary>
        public _x___x_xx_xx__x_xxx_xx_ Offset { get { return new CoreFx.System.Drawing._x___x_xx_xx__x_xxx_xx_(EndPosition.__xx_x_xx_xx__x__xx__xx_ - StartPosition.__xx_x_xx_xx__x__xx__xx_, EndPosition._xx_x_____x__x___xx_xx - StartPosition._xx_x_____x__x___xx_xx); } }
        /// <summary>
        /// The result is negative when EndTime comes before StartTime, and zero while both times
        /// still hold their defaults.
        /// </summary>
        public double DurationMilliseconds { get { return EndTime.Subtract(StartTime).TotalMilliseconds; } }

        public InputGesture (InputGesture other)
        {
            // A null source leaves every field at its default instead of throwing.
            if (other == null) return;
            StartPosition = other.StartPosition;
            StartTarget = other.StartTarget;

            StartTime = other.StartTime;
            Kind = other.Kind;
            StartFlag = other.StartFlag;

            Device = other.Device;
        }
        /// <summary>
        /// The object initializer runs after the copy constructor and fills in the end-side fields
        /// and Data that the constructor leaves unset.
        /// </summary>
        public static InputGesture Clone (InputGesture source) { return new InputGesture(source) { EndTarget = source.EndTarget, EndTime = source.EndTime, EndFlag = source.EndFlag, EndPosition = source.EndPosition, Data = source.Data }; }
        public bool IsProcessed { get; set; }
        public Dictionary<string, WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x> Properties
        { get; set; }
    }
}
