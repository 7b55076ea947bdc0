/*
 * Records one editing step: a removal of a length at a position, an insertion of text, or a
 * whole-content snapshot or replace, each with a selection state. The factory methods choose which
 * fields are filled: Remove sets Length, Insert sets Text, and Snapshot and Replace set Content
 * and leave Position null. ShiftFrom moves the stored positions by a line delta, and IsWithin
 * tests whether Position falls in a range.
 */
using System;

namespace Ixlerio.Editing
{
    public class EditAction
    {
        /// <summary>
        /// Filled only by CreateSnapshot and CreateReplace, through an object initializer after the
        /// private constructor runs.
        /// </summary>
        internal string Content;
        public TextPosition Position { get; private set; }
        public readonly EditActionKind Kind;
        public readonly string Text;
        public readonly int Length;
        public SelectionState State { get; set; }

        public static EditAction CreateRemove(TextPosition position, int length, SelectionState state)
        {
            return new EditAction(EditActionKind.Remove, position, null, length, state);
        }

        public static EditAction CreateInsert(TextPosition position, string text, SelectionState state)
        {
            return new EditAction(EditActionKind.Insert, position, text, 0, state);
        }

        public static EditAction CreateSnapshot(SelectionState state, string content)
        {
            return new EditAction(EditActionKind.Snapshot, null, null, 0, state)
            {
                Content = content
            };
        }

        public static EditAction CreateReplace(SelectionState state, string content)
        {
            return new EditAction(EditActionKind.Replace, null, null, 0, state)
            {
                Content = content
            };
        }

        /// <summary>
        /// Private, so every instance comes from one of the four factories.
        /// </summary>
        private EditAction(EditActionKind kind, TextPosition position, string text, int length, SelectionState state)
        {
            Kind = kind;
            Position = position;
            Text = text;
            Length = length;
            State = state;
        }

        /// <summary>
        /// Moves every stored position at or after `from` down by lineDelta lines and keeps its
        /// column. For example, with from (5,0) and delta 2, a Position of (7,3) becomes (9,3).
        /// Returns true if Position or any part of State moved.
        /// </summary>
        public bool ShiftFrom(TextPosition from, int lineDelta)
        {
            bool positionShifted = false;

            // Snapshot and Replace actions have no Position, so only their State can shift.
            if (Position != null && Position >= from)
            {
                Position = new TextPosition(Position.Line + lineDelta, Position.Column);
                positionShifted = true;
            }

            SelectionStateBuilder builder = new SelectionStateBuilder();
            bool stateShifted = false;

            builder.CopyFrom(State);
            if (builder.Caret >= from)
            {
                builder.Caret = new TextPosition(builder.Caret.Line + lineDelta, builder.Caret.Column);
                stateShifted = true;
            }
            if (builder.SelectionStart >= from)
            {
                builder.SelectionStart = new TextPosition(builder.SelectionStart.Line + lineDelta, builder.SelectionStart.Column);
                stateShifted = true;
            }
            if (builder.SelectionEnd >= from)
            {
                builder.SelectionEnd = new TextPosition(builder.SelectionEnd.Line + lineDelta, builder.SelectionEnd.Column);
                stateShifted = true;
            }

            // State is rebuilt only when something moved, so an unchanged action keeps its
            // original SelectionState instance.
            if (stateShifted)
            {
                State = new SelectionState(builder);
            }

            return positionShifted || stateShifted;
        }

        /// <summary>
        /// Both ends are inclusive. Returns false when Position is null.
        /// </summary>
        public bool IsWithin(TextPosition start, TextPosition end)
        {
            if (Position == null)
                return false;
            return Position >= start && Position <= end;
        }

        public override string ToString()
        {
            return $"{Kind}" + Decode("¦Í´", "") + $"{Position}" +
                   Decode("([seP\u0011", "åS_oyÛ\u0083") + Text + Decode("", "n^Ö¿c\u00A0") +
                   $"{Length}" + Decode("", "éÜú,") + Content;
        }

        /// <summary>
        /// Takes the sum of the key's first four characters as a seed. It XORs character i of the
        /// text with (seed + 7·i) % 255, so for i = 0 the mask is seed % 255. An empty text gives
        /// an empty string.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

    }
}
