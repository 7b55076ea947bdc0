/*
 * Holds the state of one pointer interaction: button and event type, where and when it started,
 * where it is now and when it ended, plus source, target and handling flags. Delta and DurationMs
 * are computed on each read from the start fields and the current or end fields. The copy
 * constructor carries only the start-side fields, and Clone adds the rest on top, so together they
 * duplicate every field except Cancelled and Properties.
 */
using System;
using System.Collections.Generic;

namespace WelreLio
{
    namespace GFX
    {
        public class PointerGesture
        {
            public PointerButton Button;
            public PointerEventType EventType;
            public CoreFx.System.Drawing.PointF StartPoint;
            public CoreFx.System.Drawing.PointF CurrentPoint;
            public DateTime StartTime;
            public DateTime EndTime;
            public object Source;
            public object Target;
            public object Tag;
            public bool Handled;
            public bool Captured;

            public PointerGesture()
            {
            }

            /// <summary>
            /// A null other leaves every field at its default instead of throwing.
            /// </summary>
            public PointerGesture(PointerGesture other)
            {
                if (other == null)
                {
                    return;
                }
                StartPoint = other.StartPoint;
                Source = other.Source;
                StartTime = other.StartTime;
                EventType = other.EventType;
                Captured = other.Captured;
                Button = other.Button;
            }

            public CoreFx.System.Drawing.PointF Position
            {
                get { return CurrentPoint; }
            }

            /// <summary>
            /// Current minus start on each axis; start (10, 10) and current (13, 6) give (3, -4).
            /// </summary>
            public CoreFx.System.Drawing.PointF Delta
            {
                get
                {
                    return new CoreFx.System.Drawing.PointF(CurrentPoint.X - StartPoint.X, CurrentPoint.Y - StartPoint.Y);
                }
            }

            /// <summary>
            /// If EndTime still holds its default DateTime value, the result is a large negative
            /// number.
            /// </summary>
            public double DurationMs
            {
                get { return EndTime.Subtract(StartTime).TotalMilliseconds; }
            }

            public bool Cancelled { get; set; }

            public Dictionary<string, WelreLio.View.Controls.ControlProperty> Properties { get; set; }

            /// <summary>
            /// Reads source directly, so unlike the copy constructor a null source throws
            /// NullReferenceException. Cancelled and Properties are not carried over, which leaves
            /// the clone with false and null.
            /// </summary>
            public static PointerGesture Clone(PointerGesture source)
            {
                return new PointerGesture(source)
                {
                    Target = source.Target,
                    EndTime = source.EndTime,
                    Handled = source.Handled,
                    CurrentPoint = source.CurrentPoint,
                    Tag = source.Tag
                };
            }

            /// <summary>
            /// Joins the event type, the type names of Source and Target, DurationMs, Handled and
            /// the current and start coordinates, with separator pieces produced by Unscramble
            /// placed between them.
            /// </summary>
            public override string ToString()
            {
                string sourceName = Source != null ? Source.GetType().ToString() : Unscramble("``pO", "");
                string targetName = Target != null ? Target.GetType().ToString() : Unscramble("¡£±\u0088", "O\u0083ó\tÒç²ê");
                return Unscramble("rc~{\u007Fl", "Êm±?tN\u009EöÐÏ") + EventType.ToString()
                    + Unscramble("\u0099", "]\u0018\u000C8ð\u000CY") + sourceName
                    + Unscramble("1", "\u00A0«+¦Ë°8Ä\u0010A") + targetName
                    + Unscramble("", "K\u0099\u0014\u00A0éab") + DurationMs.ToString()
                    + Unscramble("ÓÐ", "ìï'å\u0004\u0087") + Handled.ToString()
                    + Unscramble("\u0019mjn", "8ü\u0085~²r6¦\"\u000B9") + CurrentPoint.X.ToString()
                    + Unscramble("Ò", "") + CurrentPoint.Y.ToString()
                    + Unscramble("\u0014\u0014mi", "ÄGÓTk\u008D§C") + StartPoint.X.ToString()
                    + Unscramble("Ý", "ñæð(ß") + StartPoint.Y.ToString()
                    + Unscramble("\u00A0", "");
            }

            private static string Unscramble(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }
        }
    }
}
