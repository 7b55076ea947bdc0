/*
 * Holds the state of one pointer interaction: the device, the interaction kind, start and current
 * positions, start and end times, three payload objects and two flags, all as public fields that
 * callers fill in directly. Location, Delta and DurationMilliseconds derive their values from
 * those fields each time they are read rather than storing them. The copy constructor copies only
 * the start-side fields, and CreateCopy adds the end-side fields on top of it. ToString joins the
 * field values with text pieces produced by the private helper at the bottom.
 */
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;

namespace WelreLio._x__x_xxxxx__xxx_xx
{
    public class PointerInteraction
    {
        public WelreLio.CanvasModel.PointerDevice       Device;
        public InteractionKind     Kind;
        /// <summary>
        /// StartPoint is the fixed origin of the interaction, while CurrentPoint is what Location
        /// returns and what Delta measures against StartPoint.
        /// </summary>
        public PointF                       StartPoint;
        public PointF                       CurrentPoint;
        public DateTime                     StartTime;
        /// <summary>
        /// EndTime stays at default(DateTime) until it is assigned, so DurationMilliseconds is
        /// negative for an interaction that has not had its end time set.
        /// </summary>
        public DateTime                     EndTime;
        /// <summary>
        /// StartData and EndData appear in ToString only as their runtime type names, with a fixed
        /// text piece used in place of a null.
        /// </summary>
        public object                       StartData;
        public object                       EndData;
        public object                       ExtraData;
        public bool                         PrimaryFlag;
        public bool                         SecondaryFlag;


        public PointerInteraction()
        {
        }

        /// <summary>
        /// Reports the kind, the payload types, the duration, PrimaryFlag, the current point and
        /// the start point, in that order, with each text piece coming from the helper.
        /// </summary>
        public override string ToString()
        {
            return _x__xx_x___xx___xxxxx__("\01 5M^", "y\u0018\u00954L") + Kind.ToString() +
                _x__xx_x___xx___xxxxx__("^", "£\u001CÆ÷.ÁÈ\u007Fù\u000CYk") +
                (StartData?.GetType().ToString() ?? _x__xx_x___xx___xxxxx__("ïýãú", "\u0097\u00AD*\u0012")) +
                _x__xx_x___xx___xxxxx__("\u00AD", "g)Ó\u001E,\u0003¿") +
                (EndData?.GetType().ToString() ?? _x__xx_x___xx___xxxxx__("ääôó", "")) +
                _x__xx_x___xx___xxxxx__("¢¤½·", "") +
                DurationMilliseconds.ToString() +
                _x__xx_x___xx___xxxxx__("\u009E\u008B", "") +
                PrimaryFlag.ToString() +
                _x__xx_x___xx___xxxxx__("£§¼¸", "\u0017A|®\u009CÛº@^Í\u009CoSMz") +
                this.CurrentPoint.X.ToString() +
                _x__xx_x___xx___xxxxx__("«", "\u009Aî6Ç?Á!Wr\u008CyX*") +
                this.CurrentPoint.Y.ToString() +
                _x__xx_x___xx___xxxxx__("ÌÜÕ\"", "©î)+C\nÆ") +
                StartPoint.X.ToString() +
                _x__xx_x___xx___xxxxx__("F", "p¿_ÚÀ±\u0008") +
                StartPoint.Y.ToString() +
                _x__xx_x___xx___xxxxx__("'", "2\u0083¶\u000EÞþä/");
        }

        public PointF Location
        {
            get
            {
                return this.CurrentPoint;
            }
        }

        /// <summary>
        /// For example, a start of (10, 20) and a current point of (15, 12) give a Delta of (5,
        /// -8).
        /// </summary>
        public PointF Delta
        {
            get
            {
                return new PointF(this.CurrentPoint.X - this.StartPoint.X, this.CurrentPoint.Y - this.StartPoint.Y);
            }
        }

        public double DurationMilliseconds
        {
            get
            {
                return this.EndTime.Subtract(this.StartTime).TotalMilliseconds;
            }
        }

        /// <summary>
        /// Copies only the start-side state: points, data, time, Kind, SecondaryFlag and Device. A
        /// null argument leaves every field at its default.
        /// </summary>
        public PointerInteraction(PointerInteraction ___x_xxxxx_x_x_x_x___)
        {
            if (___x_xxxxx_x_x_x_x___ == null)
            {
                return;
            }
            StartPoint = ___x_xxxxx_x_x_x_x___.StartPoint;
            StartData = ___x_xxxxx_x_x_x_x___.StartData;
            StartTime = ___x_xxxxx_x_x_x_x___.StartTime;
            Kind = ___x_xxxxx_x_x_x_x___.Kind;
            SecondaryFlag = ___x_xxxxx_x_x_x_x___.SecondaryFlag;
            Device = ___x_xxxxx_x_x_x_x___.Device;
        }

        /// <summary>
        /// Unlike the constructor, this method needs a non-null argument, because the initializer
        /// reads its end-side fields after the constructor has run. Handled and Items are copied by
        /// neither path.
        /// </summary>
        public static PointerInteraction CreateCopy(PointerInteraction _xx_________xx__xxx__xxx)
        {
            return new PointerInteraction(_xx_________xx__xxx__xxx)
            {
                EndData = _xx_________xx__xxx__xxx.EndData,
                EndTime = _xx_________xx__xxx__xxx.EndTime,
                PrimaryFlag = _xx_________xx__xxx__xxx.PrimaryFlag,
                CurrentPoint = _xx_________xx__xxx__xxx.CurrentPoint,
                ExtraData = _xx_________xx__xxx__xxx.ExtraData
            };
        }

        public bool Handled { get; set; }

        public Dictionary<string, WelreLio.Model.Items.ItemSnapshot> Items { get; set; }

        /// <summary>
        /// Derives one key from the sum of the first four characters of the second argument, so
        /// that argument needs at least four characters. It then XORs each character of the first
        /// argument with (key + 7 * index) % 255.
        /// </summary>
        private static string _x__xx_x___xx___xxxxx__(string _xx__x_xxx_____xxxx_x__x, string __xxx_x_xx___x_x____x_)
        {
            var _x_xxx_xx___xx_x____x = (char)(__xxx_x_xx___x_x____x_[0] + __xxx_x_xx___x_x____x_[1] + __xxx_x_xx___x_x____x_[2] + __xxx_x_xx___x_x____x_[3]);
            var __x__x_xxxxx_xx___x_x = _xx__x_xxx_____xxxx_x__x.ToCharArray();
            for (int i = 0; i < __x__x_xxxxx_xx___x_x.Length; i++)
            {
                // Because % binds tighter than ^, the modulo is applied to the key expression
                // before the XOR.
                __x__x_xxxxx_xx___x_x[i] = (char)(__x__x_xxxxx_xx___x_x[i] ^ (_x_xxx_xx___xx_x____x + (i * 7)) % 255);
            }
            return new string(__x__x_xxxxx_xx___x_x);
        }
    }
}
