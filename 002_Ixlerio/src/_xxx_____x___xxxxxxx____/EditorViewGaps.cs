// Gap: the enums and event arguments the macOS editor view (___x__x_x_x_xx___xx____x.cs, 002) names and no file declares
// (under any name: the other version of the view, _x_xx__x_x___xxx_x_x___.cs, names its own, declared nowhere either),
// with only what their callers use: the view makes them, the notes editor (015 __xx_xxx_____xx___xxxxxx*.cs, HtmlPopup,
// TipsPopup, ___xx_______x_xx__.cs, ___x__x_x____xx___x____.cs) and the desktop utilities' copy (005
// ____xxxx___xxx_xx_xx_.cs) read them; the field names are those readers'.
using System;

namespace Ixlerio
{
    /// <summary>
    /// The kind of organizer an editor view makes (the view's constructor): the plain editor, the per-session list
    /// page, two more pages, and the main page.
    /// </summary>
    public enum ____x_xxx_x_xxx_xxxx_x_x
    {
        _xxxx_xx____x__x_x_xx_x___xxx___x_x_xxxx___xxx_,
        __x_x__xx_x_x____xxx___xxx__,
        _xx_x___xxx__xxx_x_xx_x_xx____xx,
        _xxx__xx_x_x__xx__xxx__xx_x__x,
        __x_xxx_x_xxx___x_x___xx,
    }

    /// <summary>Where a key moves the caret (the view's arrow, Home/End and page keys and its text-input selectors).</summary>
    public enum _x_xx____xxxxx___x___
    {
        None,
        Left,
        Right,
        Up,
        Down,
        WordLeft,
        WordRight,
        LineStart,
        LineEnd,
        ParagraphStart,
        ParagraphEnd,
        DocumentStart,
        DocumentEnd,
        PageUp,
        PageDown,
    }

    /// <summary>What a copy puts on the pasteboard; the view's copy (menu and key) asks for the default one.</summary>
    public enum __x____x_x_x_xxx___x___x
    {
        _xx___xx_x__xxx__xxx_x,
    }
}

namespace Ixlerio._x_xx___x_xxx_x_x___xxx_
{
    /// <summary>
    /// What the view calls on a right click that its own menus do not take (the notes editor sets it): the point and
    /// the text position under it. It is Ixlerio.Views.ClickHandler with the text position as this view's family names
    /// it (that one takes the empty gap Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_, the other family's name
    /// for the text position).
    /// </summary>
    public delegate void ClickHandler(float x, float y, Ixlerio.TextModel.TextPosition position);

    /// <summary>The view's new size (it grows to its content); the popups read the height.</summary>
    public class ____xxx____x__x______ : EventArgs
    {
        public readonly float ____xx____x_x___x_x_x_;

        public ____xxx____x__x______(float width, float height)
        {
            ____xx____x_x___x_x_x_ = height;
        }
    }

    /// <summary>A press, drag, move or release at a point of the view, with its button (-1 on a move).</summary>
    public class _x___x__x_xxxxxxx__xxxxx : EventArgs
    {
        public readonly float _x______xx__x_x____xx_;
        public readonly float _xxxx_xxxxx_____xxxxxx;
        public readonly int __x___x_x_xx__x____x__x;

        public _x___x__x_xxxxxxx__xxxxx(float x, float y, int button)
        {
            _x______xx__x_x____xx_ = x;
            _xxxx_xxxxx_____xxxxxx = y;
            __x___x_x_xx__x____x__x = button;
        }
    }

    /// <summary>A pinch on the view; no reader takes its zoom factor yet.</summary>
    public class _x_xxxx_x_x_xxx__xxx_xx : EventArgs
    {
        public _x_xxxx_x_x_xxx__xxx_xx(float zoom)
        {
        }
    }

    /// <summary>The modifier keys changed (shift, control, option, command); no reader takes them yet.</summary>
    public class ___xxxx____x_xx_x_x___ : EventArgs
    {
        public ___xxxx____x_xx_x_x___(bool shift, bool control, bool alt, bool command)
        {
        }
    }

    /// <summary>A key pressed in the view: whether a handler has dealt with it.</summary>
    public class _xxxx________xxx__xx__xx : EventArgs
    {
        public bool __x______xx__xx_xxxx_;

        public _xxxx________xxx__xx__xx(object nativeEvent)
        {
        }
    }

    /// <summary>A link clicked or hovered in the view: whether a handler has dealt with it.</summary>
    public class __xx_x___xx___xxxx_x_x__ : EventArgs
    {
        public bool __x___x__xxxxxx__xx_xxxx;

        public __xx_x___xx___xxxx_x_x__(string link, float x, float y, Ixlerio.TextModel.TextPosition position, bool isHover)
        {
        }
    }

    /// <summary>A click on a word of the view: whether a handler has dealt with it.</summary>
    public class _xxxxx_xx_xx__xx_x__xxxx : EventArgs
    {
        public bool __x___x_xxxx__xxx_;

        public _xxxxx_xx_xx__xx_x__xxxx(string text, float x, float y, Ixlerio.TextModel.TextPosition position, int clickCount)
        {
        }
    }
}
