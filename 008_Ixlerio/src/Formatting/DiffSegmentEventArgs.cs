/*
 * Defines two event-argument types. DiffSegmentEventArgs bundles a diff model, old and new line
 * indices, comparison flags, settings and a cell reference for one segment. DiffLineMarker records
 * a cell position before and after a change.
 */
using System;

namespace Ixlerio.Formatting
{
    public class DiffSegmentEventArgs : EventArgs
    {
        public readonly CellReference Context;
        public readonly int OldLineIndex;
        public readonly int NewLineIndex;
        public readonly bool IgnoreCase;
        public readonly bool IgnoreWhitespace;
        public readonly DiffSettings Settings;
        public readonly DiffModel Model;

        public DiffSegmentEventArgs(DiffModel model, 
            int oldLineIndex, int newLineIndex,
            bool ignoreCase, bool ignoreWhitespace, 
            DiffSettings settings, 
            CellReference context)
        {
            Model = model;
            OldLineIndex = oldLineIndex;
            NewLineIndex = newLineIndex;
            IgnoreCase = ignoreCase;
            IgnoreWhitespace = ignoreWhitespace;
            Settings = settings;
            Context = context;
        }
    }

    public class DiffLineMarker : EventArgs
    {
        public readonly CellPosition Original;
        public readonly int Index;
        public readonly CellPosition Current;
        /// <summary>
        /// Relies on CellPosition's != operator between the current and original positions.
        /// </summary>
        public bool HasChanged => Current != Original;

        private DiffLineMarker(CellPosition original, CellPosition current,
            int index)
        {
            Original = original;
            Current = current;
            Index = index;
        }

        /// <summary>
        /// Marks a line whose position did not move: both positions receive the same value,
        /// together with the given index.
        /// </summary>
        public static DiffLineMarker Create(CellPosition position, int index)
        {
            return new DiffLineMarker(position, position, index);
        }

        /// <summary>
        /// Pairs an old and a new position; markers made this way always have index 0.
        /// </summary>
        public static DiffLineMarker CreatePair(CellPosition original, CellPosition current)
        {
            return new DiffLineMarker(original, current, 0);
        }
    }
}
