// Types and namespaces that files of this part name and no file declares (under any name: no twin
// found), each with only what its callers use; scrambled names as the callers write them.

// The text position, the box state, the change enums and the format token of this folder are also named,
// unqualified, by CalsaVia.ContainerBox, CalsaVia.EncodedDiffArgs and Ixlerio.Styling.StyleScopes (the same
// version of the editor).
global using __xxx_x___x__xxx__x_x_xx = Ixlerio.TextModel.TextPosition;
global using ContainerBoxState = Ixlerio.__xxxx__xx__x_xxxxxx___.ContainerBoxState;
using System;

namespace Ixlerio.__xxxx__xx__x_xxxxxx___
{
    // The text position of this folder (__xxx_x___x__xxx__x_x_xx: line, column, None, ordering, the shifts for a deletion and an
    // insertion) is the built Ixlerio.TextModel.TextPosition under other names; the name is
    // joined to that one above, and the three members CalsaVia.ContainerBox calls under this folder's names are handed on
    // to it at the end of this file (ScrambledTextPositionNames).

    // The state a CalsaVia.ContainerBox holds (copied, and locked when the bool is true): outer and inner start
    // and end, anchor, the range, and whether it is closed and valid.
    public class ContainerBoxState
    {
        public __xxx_x___x__xxx__x_x_xx OuterStart = new __xxx_x___x__xxx__x_x_xx(0, 0);
        public __xxx_x___x__xxx__x_x_xx InnerStart = new __xxx_x___x__xxx__x_x_xx(0, 0);
        public __xxx_x___x__xxx__x_x_xx InnerEnd = new __xxx_x___x__xxx__x_x_xx(0, 0);
        public __xxx_x___x__xxx__x_x_xx OuterEnd = new __xxx_x___x__xxx__x_x_xx(0, 0);
        public __xxx_x___x__xxx__x_x_xx Anchor = new __xxx_x___x__xxx__x_x_xx(0, 0);
        public bool IsClosed;
        public __xxx_x___x__xxx__x_x_xx RangeStart = Ixlerio.TextModel.TextPosition.None;
        public __xxx_x___x__xxx__x_x_xx RangeEnd = Ixlerio.TextModel.TextPosition.None;
        public bool IsValid;
        public readonly bool IsLocked;

        public ContainerBoxState()
        {
        }

        public ContainerBoxState(ContainerBoxState source, bool locked)
        {
            OuterStart = source.OuterStart;
            InnerStart = source.InnerStart;
            InnerEnd = source.InnerEnd;
            OuterEnd = source.OuterEnd;
            Anchor = source.Anchor;
            IsClosed = source.IsClosed;
            RangeStart = source.RangeStart;
            RangeEnd = source.RangeEnd;
            IsValid = source.IsValid;
            IsLocked = locked;
        }

        // Takes the positions and flags of a box.
        public void CopyFrom(global::CalsaVia.ContainerBox box)
        {
            OuterStart = box.OuterStart;
            InnerStart = box.InnerStart;
            InnerEnd = box.InnerEnd;
            OuterEnd = box.OuterEnd;
            Anchor = box.Anchor;
            IsClosed = box.IsClosed;
            RangeStart = box.RangeStart;
            RangeEnd = box.RangeEnd;
            IsValid = box.IsValid;
        }
    }
}

namespace Ixlerio.__xxxx__xx__x_xxxxxx___
{
    // The kind of a format change; the members its callers name.
    public enum FormatMarkKind
    {
        _______xx__xx_____x_x__x,
        ______x___x___xxxxxxxxx,
        _____x_x________x__xx_xx,
        ____x__xxx_x_xx___xxxxx_,
        ___x___xxxx_____x_xx_x,
        ___xx____xx_xx___xxx____,
        ___xx_x__xx_xxx___xxxx__,
        ___xx_x_x_x_x___x_xxx_x_,
        ___xx_xx___________xxx__,
        ___xxxxx__xx___x_____xx,
        __x____x_x__xx__xxxxx_x,
        __x__x_xxx_xxx__x__x____,
        __x__xx_x_x__x__xx_____,
        __x_x__xx_xxxx___xxx_xxx,
        __x_xxx__x____xxxxx____,
        __xx___x____x_x_x_xx,
        __xxx______x_xx__x_x___x,
        __xxx__xxx_xx___x_xx_xxx,
        __xxxx_xxxx__xxx_xxxx__x,
        _x___xxx___xxxxxxxxx_xxx,
        _x__x__xxx__x___x_xxxxx_,
        _x__xx__x__x__xx_xxx,
        _x__xx_x__xx____x_xxx_,
        _x__xxxxxxxxxx_xx____xx_,
        _x_x_xx_xx_x_x___x,
        _x_xx_xxx_x___x_xx______,
        _xx__x_____xxxxx_xx_x_xx,
        _xx__x__xxx_x___xx______,
        _xx__xxxx___xx_xx___x_,
        _xx_x_x_xxx__x___xxxx,
        _xx_x_xx_x_xx___x_xxxxxx,
        _xxx___x_x_xx_x__x__xx,
        _xxx__xxx__x_x_x_xx___xx,
        _xxx_x_x_xx___x___xxx__
    }

    // A format token: its kind, offset, whether it switches the format on, and its two texts (counted by
    // FormatMarkCounter, read by Ixlerio.Styling.StyleScopes).
    public class FormatMark
    {
        public FormatMarkKind Kind;
        public int Offset;
        public bool IsOn;
        public string FirstText;
        public string SecondText;

        public FormatMark()
        {
        }

        public FormatMark(FormatMarkKind kind, int offset, bool on, string firstText, string secondText)
        {
            Kind = kind;
            Offset = offset;
            IsOn = on;
            FirstText = firstText;
            SecondText = secondText;
        }
    }
}

namespace CalsaVia
{
    // What CalsaVia.ContainerBox calls on its positions under this folder's names, handed on to the built
    // Ixlerio.TextModel.TextPosition: None, the position after a deletion, the position after an insertion.
    internal static class ScrambledTextPositionNames
    {
        extension(Ixlerio.TextModel.TextPosition)
        {
            public static Ixlerio.TextModel.TextPosition None => Ixlerio.TextModel.TextPosition.None;
        }

        extension(Ixlerio.TextModel.TextPosition position)
        {
            public Ixlerio.TextModel.TextPosition AdjustForDelete(Ixlerio.TextModel.TextPosition start, int length) => position.AdjustForDelete(start, length);

            public Ixlerio.TextModel.TextPosition AdjustForInsert(Ixlerio.TextModel.TextPosition start, string text) => position.AdjustForInsert(start, text);
        }
    }
}
