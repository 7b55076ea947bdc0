/*
 * Event data for one encoded change: the source, a start and end offset, insertion and removal
 * flags, a context and the affected ContainerBox. All fields are readonly and set once by the
 * constructor, which does not check that the two flags exclude each other.
 */
using System;

namespace CalsaVia
{
    public class EncodedDiffArgs : EventArgs
    {
        public readonly int StartOffset,EndOffset;
        public readonly bool IsInsertion;
        public readonly bool IsRemoval;
        public readonly ContainerBox Box;
        public readonly _x_xx__xxxx_x__xx____xxx Context;
        public readonly _xxxx_x_______x___x___x Source;

        public EncodedDiffArgs(_xxxx_x_______x___x___x source, int startOffset, int endOffset, bool isInsertion, bool isRemoval, _x_xx__xxxx_x__xx____xxx context, ContainerBox box)
        {
            Source = source;
            StartOffset = startOffset;
            EndOffset = endOffset;
            IsInsertion = isInsertion;
            IsRemoval = isRemoval;
            Context = context;
            Box = box;
        }
    }
}
