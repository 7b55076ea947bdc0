/*
 * Holds one issue located by integer start and end indices, with its data, text and a list of
 * markers each paired with an int.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.Issues {
        public class IssueSpan {
            public readonly int StartIndex;
            public readonly int EndIndex;
            public readonly dynamic Data;
            public readonly string Text;
            /// <summary>
            /// Readonly fixes only the reference; the list is the caller's own instance, so later
            /// changes to it show here.
            /// </summary>
            public readonly List<Tuple<int, IssueMarker>> Markers;

            /// <summary>
            /// Takes data before text, unlike IssueRecord, and stores every argument unchecked.
            /// </summary>
            public IssueSpan(int startIndex, int endIndex, dynamic data, string text, List<Tuple<int, IssueMarker>> markers) {

                StartIndex = startIndex;
                EndIndex = endIndex;
                Data = data;
                Text = text;
                Markers = markers;
            }
        }
    }
