/*
 * Holds one issue as a record fixed at construction: start and end document positions, a message
 * text and untyped dynamic data.
 */
namespace Ixlerio.Issues {
        public class IssueRecord {
            public readonly Documents.DocumentPosition Start;
            public readonly Documents.DocumentPosition End;
            public readonly dynamic Data;
            public readonly string Text;

            /// <summary>
            /// Takes text before data, the reverse of the IssueSpan constructor; nothing is checked
            /// for null.
            /// </summary>
            public IssueRecord(Documents.DocumentPosition start, Documents.DocumentPosition end, string text, dynamic data) {

                Start = start;
                End = end;
                Text = text;
                Data = data;
            }
        }
    }
