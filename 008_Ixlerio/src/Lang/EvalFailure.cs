/*
 * Records an evaluation failure as readonly fields set once by the constructor, which stores every
 * argument as given without checks.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.Lang {
    public class EvalFailure {
        public readonly int Line;
        public readonly int Index;
        public readonly object Subject;
        public readonly string Message;
        /// <summary>
        /// Only the reference is readonly; the list itself can still be changed after construction.
        /// </summary>
        public readonly List<Tuple<int, ParseFailure>> Children;

        public EvalFailure(int line, int index, object subject, string message, List<Tuple<int, ParseFailure>> children) {
            Line = line;
            Index = index;
            Subject = subject;
            Message = message;
            Children = children;
        }
    }
}
