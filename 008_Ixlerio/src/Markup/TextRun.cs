/*
 * Describes a text span by start and length, with its text, an untyped payload and position-tagged
 * markers.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.Markup {
    public class TextRun {
        public readonly int Start;
        public readonly int Length;
        public readonly object Payload;
        public readonly string Text;
        /// <summary>
        /// Readonly guards only the reference; the caller's list is kept as is, so its entries can
        /// still change.
        /// </summary>
        public readonly List<Tuple<int, Marker>> Markers;
        public TextRun(int start, int length, object payload, string text, List<Tuple<int, Marker>> markers) {
            Start = start;
            Length = length;
            Payload = payload;
            Text = text;
            Markers = markers;
        }
    }
}
