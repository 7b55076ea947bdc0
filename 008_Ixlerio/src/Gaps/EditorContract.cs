// Gap: the editor contract, the names that the macOS editor view (002 MacEditor/IxlerioEditorView.cs)
// and the desktop utilities (005 NativeDesktopUtilities.cs) call and no file declares under any name, each with only what
// its callers use (the other version of the view, 002 _x_xx__x_x___xxx_x_x___.cs, names its own, declared nowhere either).
// The notes editor (015 __xx_xxx_____xx___xxxxxx*.cs, HtmlPopup, TipsPopup, ___xx_______x_xx__.cs, ___x__x_x____xx___x____.cs),
// the context-menu handler (015 Desktop/ContextMenuHandler.cs) and the desktop utilities' copy (005 ____xxxx___xxx_xx_xx_.cs)
// read them too; the field names are those readers'. Interfaces where the callers only call members on an instance handed
// to them (the organizer, its document and selection, the context-menu target, the print sheet and settings), enums for
// the kinds. The organizer's implementation, the editor engine (008 __x_xx_xxxxxxxx_xxxxxxx.cs on the 18-part
// _xxxxxxx__xxx_x_x_xx_xx, not built), stands nowhere. Its constants are the engine's text, which no file holds: they are
// declared with no value.
using System;
using System.Collections.Generic;
using Ixlerio.TextModel;
using SkiaSharp;

namespace Ixlerio
{
    /// <summary>
    /// The kind of organizer an editor view makes (the view's constructor): the plain editor, the per-session list
    /// page, two more pages, and the main page.
    /// </summary>
    public enum DocumentKind
    {
        _xxxx_xx____x__x_x_xx_x___xxx___x_x_xxxx___xxx_,
        __x_x__xx_x_x____xxx___xxx__,
        _xx_x___xxx__xxx_x_xx_x_xx____xx,
        _xxx__xx_x_x__xx__xxx__xx_x__x,
        __x_xxx_x_xxx___x_x___xx,
        WriteableColumn = _xxxx_xx____x__x_x_xx_x___xxx___x_x_xxxx___xxx_,
        HeadColumn = __x_x__xx_x_x____xxx___xxx__,
        FootColumn = _xx_x___xxx__xxx_x_xx_x_xx____xx,
        MarginColumn = _xxx__xx_x_x__xx__xxx__xx_x__x,
        BackdropColumn = __x_xxx_x_xxx___x_x___xx,
    }

    /// <summary>Where a key moves the caret (the view's arrow, Home/End and page keys and its text-input selectors).</summary>
    public enum CaretNavigation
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
        NoScroll = None,
        CursorLeft = Left,
        CursorRight = Right,
        CursorUp = Up,
        CursorDown = Down,
        ColumnHome = LineStart,
        ColumnEnd = LineEnd,
        DocHome = DocumentStart,
        DocEnd = DocumentEnd,
    }

    /// <summary>What a copy puts on the pasteboard; the view's copy (menu and key) asks for the default one.</summary>
    public enum ClipboardCopyMode
    {
        _xx___xx_x__xxx__xxx_x,
        Copy = _xx___xx_x__xxx__xxx_x,
    }

    /// <summary>What a drop over the view would do, as the organizer's drag handler answers it.</summary>
    public enum DropEffect
    {
        __x_xxxx_xxx_x_xxxx_xx_x,
        __xx__x_____x_xxx_x___xx,
        ______x___xxx______xxxxx,
        __x___xxxxx____x___x____,
        None = __x_xxxx_xxx_x_xxxx_xx_x,
        Copy = __xx__x_____x_xxx_x___xx,
        Move = ______x___xxx______xxxxx,
        Link = __x___xxxxx____x___x____,
    }

    /// <summary>
    /// How a line of the document is set again (the view's "learn word" redraws the line's spelling marks; 015's context
    /// menu passes Refresh at the same call).
    /// </summary>
    public enum ___xx_____x_x_xx___x_xx_
    {
        ___xx_x_x_xxxx__x_,
        Spelling = ___xx_x_x_xxxx__x_,
    }

    /// <summary>The editor's drawing settings: the GL canvas, the view's first-layout flag and the indent of a list level.</summary>
    public static partial class EditorDrawingSettings
    {
        public static bool _xxxx____xxxxx_xx_x_xxx;
        public static bool ___xx__xx_xx_xx_x__x_xx_;
        public static float ____x__x_x_xx__xx_xx_x;
    }
}

namespace Ixlerio.___xxx________xx_xxx___
{
    /// <summary>The text model's break strings that the view's Return key inserts.</summary>
    public static partial class _xx__x____x__xxx____xxx_
    {
        public static readonly string __xx_____x_x___xx_x___x;
        public static readonly string ___x__xx________x__xx_;
        public static readonly string __x__x_x_x_______xx__;
    }

    /// <summary>
    /// The text model: the line text that the view's Return key lets through on a protected paragraph ("" in its piece
    /// _xxx_xx__x_x_xx__x_.8.cs, not built; this goes when that piece builds).
    /// </summary>
    public partial class _xxx_xx__x_x_xx__x_
    {
        public static readonly string _xx_x__x__x_x___xx_x_xx = "";
    }

    /// <summary>The settings a print is made with (handed on to the print exporter).</summary>
    public interface IPrintSettings
    {
    }
}

namespace Ixlerio._x_xx___x_xxx_x_x___xxx_
{
    /// <summary>
    /// The editor's organizer as the macOS editor view calls it: hit-testing, selection, text input, clipboard, drag,
    /// drawing and the document and selection it holds.
    /// </summary>
    public partial interface IIxlerioOrganizer
    {
        IIxlerioDocument Document { get; }
        IIxlerioSelection Selection { get; }
        EditorPalette ____xx____xxxx_x_x__x_xx { get; }
        float _xx_x_xx_xx____xxxxxxxx_ { get; }
        bool __x_xx______xxxx_xxx_xxx { get; }
        bool _____x_xxx___xx_x_xxx_ { get; }
        bool ____xx__x_xx_x_x___xx_ { get; }
        bool _x__xxxx_x_xxx_x__x_x_ { get; set; }
        float __x_xxxx__x_xx_x___ { get; set; }
        Func<byte[], string[]> __xxxxx_xxx__xxxxxx { get; }
        Func<object, bool> __xxxxxxxx_x_x___x_x__xx { get; }
        DropEffectHandler _xxx__x_x__xx__x__x____ { get; }
        TextPosition GetPositionAt(SKPoint point, bool nearest);
        SKRect GetPositionRect(TextPosition position);
        List<SKRect> GetHighlightRects();
        void Resize(int width, int height);
        void __x__x__xx_x__x_xxxx___(int width, int height);
        void _xxxxxxx_xx_xxx__x_xx_x_(float x, float y);
        void MouseDown(float x, float y, int clickCount, int button, bool shift, bool control, bool alt,
            bool command, bool touch, SKPoint point, out bool handled);
        void MouseMove(float x, float y, bool shift, bool control, bool alt, bool command, bool touch);
        void MouseUp(float x, float y);
        void MouseExited();
        void ___x_xxx_xxxx__x_x____x_(float x, float y);
        bool __x_____x_x_xx__x__xxx_();
        void _x____x___x_xxx_x_x___(string text, bool asLink);
        void _x____x___x_xxx_x_x___(SKBitmap image);
        void MoveCaret(CaretNavigation move, bool extend, bool fromKeyboard);
        void MoveByPages(float pages);
        void Delete(bool backward, bool word, bool fromInput);
        void ___x__xxx_x_x___x_xxx__x(bool backward);
        bool _xxxxxxx____xx_x_x__x(string characters);
        void InsertText(string text, out bool handled, bool fromInput);
        void ReplaceText(string text, TextPosition start, TextPosition end, out bool handled, bool fromInput);
        string ____x_xxxx_x__xxxxxx__x(string text, out bool changed);
        void SetSelection(TextPosition start, TextPosition end, bool fromInput);
        void SetMarkedRange(TextPosition start, TextPosition end);
        void UnmarkText();
        void CenterSelectionInVisibleArea(float visibleHeight);
        void Transpose();
        void _x__xxxx___xxxx_xxx____x();
        void __x_xx__xx__xxxxxxx_xxx_();
        void _xxxx____x___xxxx_x_x_();
        void OpenUrl(string url);
        bool _x__x_x_x___xxx_x_xxx(string word);
        void ___x_xxxxx__xxxx_xx_x__x();
    }

    /// <summary>What the organizer asks of a drag over the view: whether it takes it, and with which effect.</summary>
    public delegate bool DropEffectHandler(object draggingInfo, TextPosition position, float x, float y,
        ref DropEffect dropEffect);

    /// <summary>The organizer's document as the view reads it: positions and character indexes, text, lines and words.</summary>
    public partial interface IIxlerioDocument
    {
        bool __x___xx______x_x_xx_xx { get; }
        bool _x__xxxxxx___x____x_x_x { get; }
        TextPosition __xxx_xx_xxxx_x____x__(long index);
        long ____xxx__xx_x_x___xx____(TextPosition position);
        TextPosition OffsetPosition(TextPosition position, int characters, bool forward);
        long GetLength(TextPosition start, TextPosition end);
        string GetText(TextPosition start, TextPosition end, bool asMarkup);
        bool ____x__xx_xx_x_x_x__x__(TextPosition start, TextPosition end);
        bool ___x___xxx__________xxx_(TextPosition start, TextPosition end, out bool atEnd);
        bool ____xxx____xx__x_x____x_(TextPosition start, TextPosition end, bool a, bool b);
        bool TryGetLink(IIxlerioSelection selection, out string link);
        bool _x_x_x__xx_____xx__xx_xx(int line);
        string _xxx_xx_x_xx_x_xx____x_x(int line);
        string GetWordAt(TextPosition position, ref TextPosition wordStart, ref TextPosition wordEnd);
        void _x____xxx__x__x_x_xx_x__(int line, ___xx_____x_x_xx___x_xx_ mode, IIxlerioSelection selection);
    }

    /// <summary>The organizer's selection: its ends, the caret, the marked (composed) text.</summary>
    public partial interface IIxlerioSelection
    {
        TextPosition Start { get; }
        TextPosition End { get; }
        TextPosition Caret { get; }
        bool HasSelection { get; }
        bool HasMarkedText { get; }
        TextPosition MarkedStart { get; }
        TextPosition MarkedEnd { get; }
    }

    /// <summary>The organizer's colours that the view paints with: the border, the highlights and the desktop behind the page.</summary>
    public partial class EditorPalette
    {
        public SKColor _x__xx_x_xxxx___xxx_xx_x;
        public SKColor _xxxx___xxx___x_x__xxx_;
        public SKColor _xxxxx_x__xx_xxx_x_x;
    }

    /// <summary>The sheet's measures: the inset of a highlight rectangle.</summary>
    public static class SheetMetrics
    {
        public static readonly float _xx_xx_xx__x__x_xxx__;
    }

    /// <summary>What a right click hit that takes its own menu (015's notes editor sets it); the view only tests for one.</summary>
    public interface _xx__xxx__x___xxx_x__
    {
    }

    /// <summary>A sheet made to be printed (handed on to the print exporter).</summary>
    public interface IPrintSheet
    {
    }

    /// <summary>The organizer base as the print exporter is one: the sheet it prints.</summary>
    public partial interface __xxxx_x____xxx____x__
    {
        void _xxxxx___xx__xxx_x_xx___(IPrintSheet sheet, bool forPrint);
    }

    /// <summary>
    /// The print exporter the view prints through: the document written to a PDF file with its settings, progress and end.
    /// It is made by the editor engine, which stands nowhere, so none is made.
    /// </summary>
    public abstract partial class PrintExporter
    {
        public static PrintExporter _xxx__x_x_____x_x_x_x__x(IIxlerioDocument document) =>
            throw new NotSupportedException("print exporter: the editor engine is not built");

        public abstract void ____x_x________x_xx(string path, string title, string author, Ixlerio.___xxx________xx_xxx___.IPrintSettings settings,
            int quality, bool open, Action<int, float> progress, Action done);
    }

    /// <summary>
    /// The wrapper view that an editor clipboard works in: its organizer and the pasteboard's text (the macOS editor view
    /// holds these members).
    /// </summary>
    public interface IIxlerioClipboardView
    {
        IIxlerioOrganizer Organizer { get; }
        void _x_x_xx_x___xx_____x_xxx(string text);
        string __x____x__xx_x____xx_();
    }

    /// <summary>
    /// The editor clipboard the view makes on itself: cut, copy and paste of the organizer's selection, as the editor's
    /// clipboard handler does (008 Editing/ClipboardHandler.cs, not built: it works on the engine's document).
    /// </summary>
    public partial class EditorClipboard
    {
        private readonly IIxlerioClipboardView _view;

        public EditorClipboard(IIxlerioWrapperView view)
        {
            _view = (IIxlerioClipboardView)view;
        }

        private IIxlerioOrganizer Organizer => _view.Organizer;

        public bool _xx___x_x__xx_xx_x___x_x()
        {
            if (!__xxxx_x________x_x____(ClipboardCopyMode._xx___xx_x__xxx__xxx_x))
                return false;
            Organizer.Delete(true, false, true);
            return true;
        }

        public bool __xxxx_x________x_x____(ClipboardCopyMode mode)
        {
            var selection = Organizer.Selection;
            if (!selection.HasSelection)
                return false;
            _view._x_x_xx_x___xx_____x_xxx(Organizer.Document.GetText(
                selection.Start, selection.End, false));
            return true;
        }

        public void ___xx_x_x_xxx___xxx__(bool asPlainText, bool fromMenu)
        {
            var text = _view.__x____x__xx_x____xx_();
            if (!string.IsNullOrEmpty(text))
                Organizer.InsertText(text, out _, true);
        }
    }

    /// <summary>
    /// What the view calls on a right click that its own menus do not take (the notes editor sets it): the point and
    /// the text position under it. It is Ixlerio.Views.ClickHandler with the text position as this view's family names
    /// it (that one takes the empty gap Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_, the other family's name
    /// for the text position).
    /// </summary>
    public delegate void ClickHandler(float x, float y, Ixlerio.TextModel.TextPosition position);

    /// <summary>The view's new size (it grows to its content); the popups read the height.</summary>
    public class EditorResizeEventArgs : EventArgs
    {
        public readonly float Height;

        public EditorResizeEventArgs(float width, float height)
        {
            Height = height;
        }
    }

    /// <summary>A press, drag, move or release at a point of the view, with its button (-1 on a move).</summary>
    public partial class EditorMouseEventArgs : EventArgs
    {
        public readonly float X;
        public readonly float Y;
        public readonly int Button;

        public EditorMouseEventArgs(float x, float y, int button)
        {
            X = x;
            Y = y;
            Button = button;
        }
    }

    /// <summary>A pinch on the view; no reader takes its zoom factor yet.</summary>
    public class MagnifyEventArgs : EventArgs
    {
        public MagnifyEventArgs(float zoom)
        {
        }
    }

    /// <summary>The modifier keys changed (shift, control, option, command); no reader takes them yet.</summary>
    public class ModifierKeysEventArgs : EventArgs
    {
        public ModifierKeysEventArgs(bool shift, bool control, bool alt, bool command)
        {
        }
    }

    /// <summary>A key pressed in the view: whether a handler has dealt with it.</summary>
    public partial class EditorKeyEventArgs : EventArgs
    {
        public bool Handled;

        /// <summary>The platform's own key event (the Windows desktop utilities turn it into Xwt's).</summary>
        public readonly object NativeEvent;

        public EditorKeyEventArgs(object nativeEvent)
        {
            NativeEvent = nativeEvent;
        }
    }

    /// <summary>A link clicked or hovered in the view: its target, whether it is hovered, whether a handler has dealt with it.</summary>
    public partial class LinkEventArgs : EventArgs
    {
        public readonly string Link;
        public readonly bool IsHover;
        public bool Handled;

        public LinkEventArgs(string link, float x, float y, Ixlerio.TextModel.TextPosition position, bool isHover)
        {
            Link = link;
            IsHover = isHover;
        }
    }

    /// <summary>A click on a word of the view: whether a handler has dealt with it.</summary>
    public partial class WordClickEventArgs : EventArgs
    {
        public bool Handled;

        public WordClickEventArgs(string text, float x, float y, Ixlerio.TextModel.TextPosition position, int clickCount)
        {
        }
    }
}

// The same contract as the Windows editor view (009 WpfEditor/IxlerioView.cs) calls it: the
// members above under the names that view gives them (read call by call beside the macOS view: the same steps of its
// mouse, key, drag, scroll, clipboard and print handling), and the few that only it calls.
namespace Ixlerio._x_xx___x_xxx_x_x___xxx_
{
    public partial interface IIxlerioOrganizer
    {
        IIxlerioDocument __xxx_x_____xx__xx___x_ => Document;
        IIxlerioSelection ___xxxx_x_x___x___xx => Selection;
        EditorPalette _x______xxxx_xx_x__x___ => ____xx____xxxx_x_x__x_xx;
        float _x____x_x_xxxxx_xxxx_x_x => _xx_x_xx_xx____xxxxxxxx_;
        bool _x__xxxxxx_x_x_x__xx__ => ____xx__x_xx_x_x___xx_;
        bool _x__xxx_xx_xx______xxx_x
        {
            get => _x__xxxx_x_xxx_x__x_x_;
            set => _x__xxxx_x_xxx_x__x_x_ = value;
        }
        Func<byte[], string[]> __xx_xx____xx____xx_xx_ => __xxxxx_xxx__xxxxxx;
        Func<object, bool> _____xx_x_____xxx___x__ => __xxxxxxxx_x_x___x_x__xx;
        DropEffectHandler _x__x_xx______x_xx_xx__ => _xxx__x_x__xx__x__x____;
        TextPosition __x_xx_xxxxx_xx___xx____(SKPoint point, bool nearest) => GetPositionAt(point, nearest);
        void _xxxx_xxx___xx__x___x_(int width, int height) => Resize(width, height);
        void _xx_x__xx_xxxxx__x(int width, int height) => __x__x__xx_x__x_xxxx___(width, height);
        void ____x__x_x_xx___xxx___xx(float x, float y, int clickCount, int button, bool shift, bool control, bool alt,
            bool command, bool touch, SKPoint point, out bool handled) =>
            MouseDown(x, y, clickCount, button, shift, control, alt, command, touch, point, out handled);
        void __x__x__xxxxxxxx___xx_x(float x, float y, bool shift, bool control, bool alt, bool command, bool touch) =>
            MouseMove(x, y, shift, control, alt, command, touch);
        void _xxxx_x_xxxx__x____xxx_(float x, float y) => MouseUp(x, y);
        void _xxxx_x_x__x__xxx__x__x_() => MouseExited();
        void _____x_xx__xx___xxxxx_x_(float x, float y) => ___x_xxx_xxxx__x_x____x_(x, y);
        void ______x____x__x_x_x_____() => _xxxx____x___xxxx_x_x_();
        bool _xxxx___xx__x_x_____() => __x_____x_x_xx__x__xxx_();
        void ___xxxxx_xxx_xxxxxx_x_x_(float x, float y) => _xxxxxxx_xx_xxx__x_xx_x_(x, y);
        void _x____x____x________xx_x(string text, bool asLink) => _x____x___x_xxx_x_x___(text, asLink);
        void _x____x____x________xx_x(SKBitmap image) => _x____x___x_xxx_x_x___(image);
        void _____xxx_x_x_xxx_xx__x__(CaretNavigation move, bool extend, bool fromKeyboard) =>
            MoveCaret(move, extend, fromKeyboard);
        void ___x__x__xxxxx___xx__xx(float pages) => MoveByPages(pages);
        void _xx__xx_x__xxx_x_xxx_xxx(bool backward, bool word, bool fromInput) => Delete(backward, word, fromInput);
        void _x_xxx_xxx___xx_x__xx___(bool backward) => ___x__xxx_x_x___x_xxx__x(backward);
        bool __xxx__x_x___xx_xx_xxx_(string characters) => _xxxxxxx____xx_x_x__x(characters);
        void _x___x____xxxx_x__xx_x(string text, out bool handled) => InsertText(text, out handled, true);
        string _xx_____xxx___xxxx_xx(string text, out bool changed) => ____x_xxxx_x__xxxxxx__x(text, out changed);
        void ___xxx__x_xxxx_xxxx__xx_(string text, TextPosition start, TextPosition end, out bool handled, bool fromInput) =>
            ReplaceText(text, start, end, out handled, fromInput);
        bool ___xxxxxxxxxxxx__xxx_x_x(string word) => _x__x_x_x___xxx_x_xxx(word);
        void __xxxx_xx_x_xxx____xx__x() => _x__xxxx___xxxx_xxx____x();
        void __xx_x__xxx__xx__x___x() => __x_xx__xx__xxxxxxx_xxx_();

        /// <summary>The height the view scrolls by for a line (Control with the arrow keys).</summary>
        float ___x___x_x______x_xx__xx { get; }

        /// <summary>What the print exporter takes over from the organizer that prints.</summary>
        object __x___x___x__xxx__xxxx__ { get; }

        /// <summary>Takes the selection it is given (the view's Select All).</summary>
        void _x__xxxx__xxxx___xxxx_x(Ixlerio._xxxxx_____x_x_x_xx_____._xx__xx_x__x__xx_xx___xx change, bool fromInput);
    }

    public partial interface IIxlerioDocument
    {
        bool _x_xxx_xx_x_xxx_x___ => __x___xx______x_x_xx_xx;
        bool __x_____xx_x___x => _x__xxxxxx___x____x_x_x;
        bool _xxxxxx__xxxx_x___xxx_(int line) => _x_x_x__xx_____xx__xx_xx(line);
        string _xx_____xxx_x_x_x_x____x(int line) => _xxx_xx_x_xx_x_xx____x_x(line);
        bool ____xx__x__xxx____xx_x__(IIxlerioSelection selection, ref string link) => TryGetLink(selection, out link);
        bool _x_xxx__xxxxx__x___x_(TextPosition start, TextPosition end) => ____x__xx_xx_x_x_x__x__(start, end);
        bool _xx___xx_x___xxx_x_x_(TextPosition start, TextPosition end, ref Ixlerio._xxxxx_____x_x_x_xx_____._x___x_x_x_x_xxx___xx item) =>
            ___x___xxx__________xxx_(start, end, out _);
        bool _xx___xxxxxxxx_xx__xxx_(TextPosition start, TextPosition end, bool a, bool b) => ____xxx____xx__x_x____x_(start, end, a, b);
        string _x_xxxx_x_x__x_xxx____(TextPosition position, out TextPosition wordStart, out TextPosition wordEnd)
        {
            wordStart = position;
            wordEnd = position;
            return GetWordAt(position, ref wordStart, ref wordEnd);
        }
        void __x_x__x__xx__________x_(int line, ___xx_____x_x_xx___x_xx_ mode, IIxlerioSelection selection) =>
            _x____xxx__x__x_x_xx_x__(line, mode, selection);
    }

    public partial interface IIxlerioSelection
    {
        TextPosition ___xxxxxx___x___xx__x_x_ => Start;
        TextPosition __x_x_xxx_x_xxx__x_x_ => End;
        TextPosition ____xx__x_xx____xx_xx___ => Caret;
        bool _x__xxxx____xxxx_xxx_ => HasSelection;
    }

    public partial class EditorPalette
    {
        public SKColor _xxxxx_x___x__x_x_x___x => _x__xx_x_xxxx___xxx_xx_x;
        public SKColor _x___xxxx___x__xx => _xxxxx_x__xx_xxx_x_x;
    }

    public partial interface __xxxx_x____xxx____x__
    {
        object __x___x___x__xxx__xxxx__ { set; }
        void __x_xxxx_xxx___x__xx___(IPrintSheet sheet, bool forPrint) => _xxxxx___xx__xxx_x_xx___(sheet, forPrint);
    }

    public abstract partial class PrintExporter
    {
        public static PrintExporter _xxx_x___x____x__x____x(IIxlerioDocument document) => _xxx__x_x_____x_x_x_x__x(document);

        /// <summary>The export as the Windows view starts it, with the drawing settings' print settings and page setup.</summary>
        public abstract void _x_x__xxxxx_xxx_x_xx_xx(string path, string title, string author, Ixlerio.___xxx________xx_xxx___.IPrintSettings settings,
            object pageSetup, int quality, bool open, Action<int, float> progress, Action done);
    }

    public partial class EditorClipboard
    {
        public void _____xx__x______x_x_x_x(bool asPlainText, bool fromMenu) => ___xx_x_x_xxx___xxx__(asPlainText, fromMenu);
        public bool _x__x___x_x_xx_xx__x_xxx() => _xx___x_x__xx_xx_x___x_x();
        public bool _xx___x____xx__x_xxxxx_(ClipboardCopyMode mode) => __xxxx_x________x_x____(mode);
    }

    public partial class EditorMouseEventArgs
    {
        /// <summary>Whether a handler has dealt with the press.</summary>
        public bool ____x_x_____xx_x__x_xxx_;
    }

    public partial class EditorKeyEventArgs
    {
        public bool _xxx___x___xxxx__x_xx__
        {
            get => Handled;
            set => Handled = value;
        }
    }

    public partial class LinkEventArgs
    {
        public bool _xx___x__x_x_____xx_x__x
        {
            get => Handled;
            set => Handled = value;
        }
    }

    public partial class WordClickEventArgs
    {
        public bool _xx_x_xxx__x_x_xxxxx_x_
        {
            get => Handled;
            set => Handled = value;
        }
    }
}

namespace Ixlerio
{
    public static partial class EditorDrawingSettings
    {
        public static bool _x___x____xxxx___x_xxxx;
        public static string __xxx_xx_xx_x__xx__xx___;
        public static Ixlerio.___xxx________xx_xxx___.IPrintSettings _xxxxx_x_x___xx_x___xx_;
        public static object __x_xxx_x_x_x___x_x__;
        public static float ___xx_x__xx__x_x__x__x_;
    }
}

namespace Ixlerio._xxxxx_____x_x_x_xx_____
{
    /// <summary>The text model's break strings under the Windows view's names.</summary>
    public static class _________x_xx_xx_x____x_
    {
        public static string ____xx_xx_____xx_xx_xxxx => Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.__xx_____x_x___xx_x___x;
        public static string ________x_x__xx___x___x => Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.___x__xx________x__xx_;
        public static string _xx___xxx__x____x______ => Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.__x__x_x_x_______xx__;
    }

    /// <summary>
    /// The text model under the Windows view's name: the line text of a protected paragraph (its pieces
    /// _x__xx_______x_x______xx*.cs, not built; this goes when they build).
    /// </summary>
    public partial class _x__xx_______x_x______xx
    {
        public static string _x_xxx_xx__xx_x_x____x_ => Ixlerio.___xxx________xx_xxx___._xxx_xx__x_x_xx__x_._xx_x__x__x_x___xx_x_xx;
    }

    /// <summary>A list item of the document (the view only hands one to the organizer to fill).</summary>
    public struct _x___x_x_x_x_xxx___xx
    {
    }

    /// <summary>A selection the view hands the organizer to take: the ends copied from the organizer's selection.</summary>
    public class _____xx__xx_xx__xx_x__x_
    {
        public TextPosition Start { get; private set; }

        public TextPosition End { get; private set; }

        public void _xxxx__x_____x___xx_x__x(Ixlerio._x_xx___x_xxx_x_x___xxx_.IIxlerioSelection selection)
        {
            Start = selection.Start;
            End = selection.End;
        }

        /// <summary>Readies the copy for the organizer; what that asks of it is the engine's, which stands nowhere.</summary>
        public void _xx______x_xx_xx__x__xx_()
        {
        }
    }

    /// <summary>The change a selection makes, as the organizer takes it.</summary>
    public class _xx__xx_x__x__xx_xx___xx
    {
        public _xx__xx_x__x__xx_xx___xx(_____xx__xx_xx__xx_x__x_ selection)
        {
            Selection = selection;
        }

        public _____xx__xx_xx__xx_x__x_ Selection { get; }
    }
}
