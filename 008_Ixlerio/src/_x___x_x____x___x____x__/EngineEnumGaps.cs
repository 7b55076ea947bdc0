// Gap: two enums that the notes engine _xxxxxxx__xxx_x_x_xx_xx (this folder), its organizer __x_xx_xxxxxxxx_xxxxxxx.cs,
// its text model _xx__xx__x_xx__x___x_xx_ (008 _x_x_xx__x__x_xxxxx___/) and editor files of 010 and 015 name in the
// namespace Ixlerio, and that no file declares under these names. They are the built Ixlerio.BlockType and
// Ixlerio.TextAlignment (008 ___xxx_x_____x____x.cs) under scrambled names, whose member names the obfuscator kept:
// written with those members and numbers (stored values stay the same), and only the members the callers use. The
// text model reads a heading's level as its distance from HeadingLevelOne, and a heading as lying from HeadingLevelOne
// to HeadingLevelSix: H1 and H6, as the line-syntax copy of BlockType (LineSyntaxGaps.cs, Header1 and Header6) has them.
// The alignment of a paragraph or a table cell is Ixlerio.TextAlignment itself (the same members and numbers), named here.
global using __xxxx____x_xxx____x = Ixlerio.TextAlignment;

namespace Ixlerio
{
    // The kind of a paragraph (Ixlerio.BlockType).
    public enum ParagraphBlockType
    {
        Unknown = 0,
        Normal = 1,
        H1 = 2,
        H2 = 3,
        H3 = 4,
        H4 = 5,
        H5 = 6,
        H6 = 7,
        Code = 8,
        HR = 9,
        BulletUnordered = 10,
        BulletTodo = 11,
        BulletDone = 12,
        BulletOrdered = 13,
        HeadingLevelOne = H1,
        HeadingLevelSix = H6
    }
}
