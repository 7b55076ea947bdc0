/*
 * Records one pointer drag: its device and button, start and end positions and times, source and
 * target objects, attached data and a handled flag. Derived properties compute the displacement
 * from start to end and the elapsed time in milliseconds. The copy constructor carries over only
 * the start-side fields, so a new record can continue from an existing drag, and FullCopy adds the
 * end-side fields on top of it. ToString builds a readable summary from literal pieces passed
 * through the private DecodeString helper.
 */
using System;
using System.Collections.Generic;
using WelreLio.Platform.Graphics;
using CoreFx.System.Drawing;
using WelreLio.Model;

namespace WelreLio.Canvas {
    public class DragInfo {
        public PointerDevice Device;
        public PointerButton Button;
        public PointF StartPoint;
        public PointF EndPoint;
        public DateTime StartTime;
        public DateTime EndTime;
        public object SourceObject;
        public object TargetObject;
        public object Data;
        public bool Handled;
        public bool IsPrimary;
        public DragInfo() { }

        /// <summary>
        /// Joins decoded literal pieces with the button, the source and target type names (or a
        /// decoded placeholder when either is null), the duration, the handled flag and the end and
        /// start coordinates.
        /// </summary>
        public override string ToString() => DecodeString("ßØÛÜ\u009A\u0087", "\u001B\u0014ù[\u0013£") +
            Button +
            DecodeString("ì", "") +
            (SourceObject != null ? SourceObject.GetType().ToString() : DecodeString("Ô´¤£", "\u0098(b\u0097MrÛú")) +
            DecodeString(":", "x#T%%é£") +
            (TargetObject != null ? TargetObject.GetType().ToString() : DecodeString("ÀÀÐ¯", "")) +
            DecodeString("ôöÏÉ", "{%âQ\u008A¾") +
            DurationMilliseconds +
            DecodeString("\u0004e", "") +
            Handled +
            DecodeString("àêãõ", "FNáJñ&²®8Ðd") +
            EndPoint.X +
            DecodeString("p", "ø·¼î") +
            EndPoint.Y +
            DecodeString("", "òttF;Ï\u001D\u000F") +
            StartPoint.X +
            DecodeString("\u0013", "ò¤4s\u0008`\u001Fu¨ä6") +
            StartPoint.Y +
            DecodeString("]", "µIU«Ç\u0082ào!ñA");

        public PointF CurrentLocation => EndPoint;
        /// <summary>
        /// Displacement from start to end; start (10,20) and end (15,12) give (5,-8).
        /// </summary>
        public PointF Offset => new PointF(
            EndPoint.X -
            StartPoint.X,
            EndPoint.Y -
            StartPoint.Y);

        /// <summary>
        /// Negative when EndTime is earlier than StartTime, for example when StartTime was set but
        /// EndTime still holds its default value.
        /// </summary>
        public double DurationMilliseconds => EndTime.Subtract(StartTime).TotalMilliseconds;

        /// <summary>
        /// Copies only start-side state; end point, end time, target, data, Handled, Canceled and
        /// ItemSnapshots keep their defaults. A null source yields an empty record rather than
        /// throwing.
        /// </summary>
        public DragInfo(DragInfo source) {
            if(source == null) return;
            StartPoint = source.StartPoint;
            SourceObject = source.SourceObject;
            StartTime = source.StartTime;
            Button = source.Button;
            IsPrimary = source.IsPrimary;
            Device = source.Device;
        }

        /// <summary>
        /// Canceled and ItemSnapshots are not copied. The original must not be null, since the
        /// initializer reads its fields directly after the constructor returns.
        /// </summary>
        public static DragInfo FullCopy(DragInfo
            original) => new DragInfo(original) {
                TargetObject = original.TargetObject,
                EndTime = original.EndTime,
                Handled = original.Handled,
                EndPoint = original.EndPoint,
                Data = original.Data
            };

        public bool Canceled { get; set; }

        public Dictionary<string, WelreLio.Model.Items.ItemSnapshot>
            ItemSnapshots { get; set; }
        /// <summary>
        /// XORs each character with (sum of the first four key characters + 7 × index) mod 255, so
        /// the key needs at least four characters; an empty text returns an empty string.
        /// </summary>
        private static string DecodeString(string text,
        string key)
        {
            char a = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);
            char[] c = text.ToCharArray();
            for(int o = 0; o < c.Length; o++)
                c[o] =
                    (char)(c[o] ^ ((a + (o * 7)) % 255));
            return new String(c);
        }
    }
}
