/*
 * Holds private nested data types of BracketFolder: a bracket mark (kind, line, column, state), a
 * scope mark (kind, depth, line), their kind enums, a scan-mode enum, a mark-state enum and a
 * string helper.
 */
namespace Ixlerio.CodeEditing
{
    public partial class BracketFolder
    {
        private partial class StringScrambler
        {
            /// <summary>
            /// The seed is the sum of the key's first four chars, so a shorter key throws
            /// IndexOutOfRangeException. Because % binds tighter than ^, char i is XORed with (seed
            /// + 7i) % 255, and XOR reverses itself, so a second pass restores the input.
            /// </summary>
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

        private class BracketMark
        {
            public BracketKind kind;
            public int line;
            public int column;
            public MarkState state;

            /// <summary>
            /// Every new mark starts out Pending.
            /// </summary>
            public BracketMark(BracketKind kind, int line, int column)
            {
                this.kind = kind;
                this.line = line;
                this.column = column;
                state = MarkState.Pending;
            }
        }

        private class ScopeMark
        {
            public ScopeKind kind;
            public int depth;
            public int line;

            public ScopeMark(ScopeKind kind, int depth, int line)
            {
                this.kind = kind;
                this.depth = depth;
                this.line = line;
            }
        }

        private enum BracketKind
        {
            None = 0,
            Round = 1,
            Square = 2,
            Curly = 3,
            Angle = 4,
        }

        private enum ScopeKind
        {
            None = 0,
            Block = 1,
            Comment = 2,
            String = 3,
            Preprocessor = 4,
            Region = 5,
        }

        private enum ScanMode
        {
            Idle = 0,
            Forward = 1,
            Backward = 2,
            Done = 3,
        }

        private enum MarkState
        {
            Pending = 0,
            Open = 1,
            Closed = 2,
            Orphaned = 3,
            Ignored = 4,
        }
    }
}
