// Gap: the kinds the client preferences (_x_xxx___x_x_xxx_xx_xx__.cs) store and default to, declared nowhere under any name
// (its readable copy Character/_Character.Preferences__.cs names them ModeF, ModeG ... only). Only the members it names; with
// one or two named, their order is chosen here (the first named is the first value).
// Join: the editor's static options, which the preferences write as Ixlerio.StaticEditorOptions, stand built as
// Ixlerio.EditorOptions (008 Gaps/EditorOptions.cs), written by the other client settings version
// (_xxxxx_____xx_xx__x_xxxx/_x_x__x_xx_xxx__xxxxxxxx.cs); each member below is the option at the same place in the two
// versions' load blocks (the same seventeen assignments in the same order, the true and false constants and the one value
// set twice at the same places) and in their setters, of the same type.
// Also pointed at the built names in the preferences' defaults: the spell checker's language list (Ixlerio.____xxxxxxxx__xxx_xx_,
// the base the client container resolves, Ixlerio.SpellChecker.Dictionaries) and the first known page size's name
// (the fourteen known sizes stand built twice, in Ixlerio.Styling.PageSizes and Ixlerio._x_x__xxx_x_xx_xx_x_x_x.PageSizes, the
// scrambled name's namespace; the preferences read Styling's, the one whose names its own decoder reads).
namespace WelreLio.___xxxx____x___x___xx_x_
{
    public enum ___xxx_xxxx____xxxxxx___
    {
        _x_xxx______x__xxxxx_xx,
    }

    public enum _xx_xxx___xx__xxxxx__x_
    {
        __xxx___xxxx_xx___x_,
        _xxx_xxx__xxxxx______x,
    }

    public enum _x_xxx_xx__xx_x_x____x_
    {
        _xx____xxxx_x_xxx___xx_,
    }

    public enum __xxx_xx_xxxxxx____xx__x
    {
        _x___x_x___xx_xx___xxxx_,
    }

    public enum __xxxx____xxxx_xx___x__x
    {
    }
}

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_
{
    public enum ThoughtOrder
    {
        __xxx___x__xx_x_xx__xxx_,
        _xx__x__xx_xx___x_x, // the desktop settings' default (015 __x_xxxxxx__x__xx____x_.cs)
    }

    public enum ____xx_xxx_x_xx__xx_xx
    {
        ____xx_xxxxx_____x____xxxx__xx_x____xx_xxxxx___xx,
    }
}

namespace Ixlerio
{
    public enum _x___xx___xxx_x__xxx_
    {
    }

    public enum __xxxxx__x___xxxx___x__x
    {
    }

    public enum _____x_xx___x_x_xx___xxx
    {
    }

    public static class StaticEditorOptions
    {
        public static float _xxxxxxxx__x_x___x_x_xxx { get => EditorOptions._xx_x__xx_xxxx_xx_xxx___; set => EditorOptions._xx_x__xx_xxxx_xx_xxx___ = value; }
        public static bool ___x_xxx_xx__xxxx__x____ { get => EditorOptions._xxxxx_xx_x_x_x_xxxx_xxx; set => EditorOptions._xxxxx_xx_x_x_x_xxxx_xxx = value; }
        public static bool _x__x_x__x_x_xx____x__x { get => EditorOptions._x_x__x___xxx____x__xx; set => EditorOptions._x_x__x___xxx____x__xx = value; }
        public static bool ____x_xx__xxxxxxx_x___x_ { get => EditorOptions.____x__x_xx____xxx___xxx; set => EditorOptions.____x__x_xx____xxx___xxx = value; }
        public static bool __xx__xx__xx_____x_xx_ { get => EditorOptions._x_x___xxx_x_x__x_xx_x_; set => EditorOptions._x_x___xxx_x_x__x_xx_x_ = value; }
        public static bool ____xx__xx_x_xx_x_x___x_ { get => EditorOptions._xx____xx_xx_x__x____xxx; set => EditorOptions._xx____xx_xx_x__x____xxx = value; }
        public static bool __x_xxxxxx_xx__xx_xx_x_x { get => EditorOptions.___x__x_____x__x_xxx____; set => EditorOptions.___x__x_____x__x_xxx____ = value; }
        public static bool _xxxxx__xxxx_xx__xx__x_x { get => EditorOptions._x_xx__xx_x____x_x_x_xxx; set => EditorOptions._x_xx__xx_x____x_x_x_xxx = value; }
        public static bool ___x___x___x_xxx_xx_x_x_ { get => EditorOptions._xxxxx__x__xxx_xxx_x___x; set => EditorOptions._xxxxx__x__xxx_xxx_x___x = value; }
        public static bool _x_xx_xxxxx_x____xxx_x { get => EditorOptions.___xxxx_xx_____xxx__x_x_; set => EditorOptions.___xxxx_xx_____xxx__x_x_ = value; }
        public static bool _x_x__x_x_xxxxx__xx__x_x { get => EditorOptions.___xx__x____x___xxxxx_; set => EditorOptions.___xx__x____x___xxxxx_ = value; }
        public static bool _xx__xx_xxxxx_x_x_xx_ { get => EditorOptions.____x_______xx__xxx_x_xx; set => EditorOptions.____x_______xx__xxx_x_xx = value; }
        public static bool _xx_xx_x___xxxx___x_x_x { get => EditorOptions._xxx__xxxxxxxx_xxxxxx_x; set => EditorOptions._xxx__xxxxxxxx_xxxxxx_x = value; }
        public static bool __x____xxxxx__x__x_xx_x_ { get => EditorOptions._x__xx_xx___x______x_x_; set => EditorOptions._x__xx_xx___x______x_x_ = value; }
        public static bool __x__x__xxx__x___x_x__x { get => EditorOptions._x__xx____x_x_xx_x___x__; set => EditorOptions._x__xx____x_x_xx_x___x__ = value; }
        public static string __xxxxxx_xx__x___xxx_ { get => EditorOptions._x_x___xxx_xxxxxx_x__x__; set => EditorOptions._x_x___xxx_xxxxxx_x__x__ = value; }
        public static _x___xx___xxx_x__xxx_ _xxx__xx_x___xx_xx_xx_x_ { get => EditorOptions._xx_x___xxxxxxx_xxxx_xxx; set => EditorOptions._xx_x___xxxxxxx_xxxx_xxx = value; }
        public static bool _x_____xxx_x__xxx_x__x_ { get => EditorOptions._xx______xx______xxxx___; set => EditorOptions._xx______xx______xxxx___ = value; }
    }
}
