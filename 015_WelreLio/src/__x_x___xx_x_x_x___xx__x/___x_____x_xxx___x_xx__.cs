/*
 * Shows a small single-line text dialog attached to a parent widget and passes the trimmed text to
 * a callback when it closes. Both constructors store their arguments, build the layout, and then
 * attach the key and editor handlers. That order matters because the handlers need the editor that
 * BuildContent creates. Pressing Return or keypad Enter disposes the dialog, and Dispose runs the
 * commit unless the cancel method was called first. A selection requested before the editor has
 * focus is stored and replayed from the focus override.
 */
using Ixlerio._xxx_x__xxx___x___x_xxx;
using Ixlerio.__xxxxx__x______x____xx;
using Ixlerio.__x_xxx_x_xx___x_xxxx;
using Ixlerio._____x__x_x__x______;
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxxxx_xxxx__x_xx____x._xxx__xx_xxx____x__x_x.__xxxxx_xxx_x_xx__x;
using WelreLio.__x_x___xx_x_x_x___xx__x.__xx____x_xxx_x__xx___x_;
using WelreLio.___x____xx_x_____xxx__x;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio.___x_xx_xx_x_x_____xx;
using WelreLio.___x_x__xx__x_x__x_xxx;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class ___x_____x_xxx___x_xx__ : _xxxxxx__xxxxxxx__x_xxxx, CancellableDialog
    {
        WelreLio.__x_x___xx_x_x_x___xx__x.__xx____x_xxx_x__xx___x_._xxx_xxxx_xxx__x____xx editor;
        string initialText;
        Action<string> onCommit;
        string hintText;
        ____x_xxxxxx___x__xxxx textAlignment;
        double fontSize;
        HBox mainBox;
        /// <summary>
        /// cancelled suppresses the commit in Dispose, and committing blocks a second commit while
        /// the callback is still running.
        /// </summary>
        bool cancelled, committing;
        /// <summary>
        /// The default of -1 means no limit, and only values above zero are passed to the editor,
        /// so 0 also leaves the editor unlimited.
        /// </summary>
        int maxLength = -1;
        /// <summary>
        /// A value of -1 marks that no selection is waiting to be applied.
        /// </summary>
        int pendingSelectionStart = -1, pendingSelectionEnd = -1;
        public ___x_____x_xxx___x_xx__(Widget parent, Action<string> commitAction, string text = "", string hint = null, int limit = -1) : base(parent)
        {
            onCommit = commitAction;
            initialText = text;
            hintText = hint;
            maxLength = limit;
            textAlignment = ____x_xxxxxx___x__xxxx.___x_xx____xxxxxx_____;
            fontSize = 12;
            BuildContent();
            HookKeyPressed();
            HookEditorEvents();
        }
        public ___x_____x_xxx___x_xx__(Widget parent, Action<string> commitAction, ____x_xxxxxx___x__xxxx alignment, double size, string text = "", string hint = null, int limit = -1) : base(parent)
        {
            onCommit = commitAction;
            initialText = text;
            hintText = hint;
            maxLength = limit;
            textAlignment = alignment;
            fontSize = size;
            BuildContent();
            HookKeyPressed();
            HookEditorEvents();
        }
        void HookKeyPressed()
        {
            editor.KeyPressed += delegate (object sender, KeyEventArgs e)
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    // Closing is how Enter commits, because Dispose calls Commit, so nothing is
                    // committed here directly.
                    this.Dispose();
                }
            };
            if (maxLength > 0) editor._xxx_xxxx_x_xx_x__x__x__(maxLength);
        }
        void HookEditorEvents()
        {
            this.editor.KeyReleased += delegate (object sender, KeyEventArgs e)
            {
                ;
            };
            editor.______x_x_x__xxx_ += delegate (object sender, Ixlerio.__xxxxx__x______x____xx.___xx__xxx__xxx__xxx_x__ args)
            {
                // If the editor reports 20, the dialog becomes 39 high, which is the editor's
                // value plus a fixed 19.
                int extraHeight = 19;
                Height = extraHeight + args.___x_xxx____x___xxxxxx_x;
            };
        }
        void Commit()
        {
            // This guards against reentry: if the callback disposes this dialog, Dispose would
            // call Commit again and the callback would otherwise fire twice.
            if (committing) return;
            committing = true;
            // Surrounding whitespace is dropped, so an entry of "  abc " is passed on as "abc".
            onCommit(editor._xx_x___x_____x__x__xx_x.Trim());
            committing = false;
        }
        public void _xxx__x_xxx_x___xx_____()
        {
            cancelled = true;
        }
        protected override void Dispose(bool disposing)
        {
            // Cancelling only skips the callback, and the base disposal still runs either way.
            if (!cancelled) Commit();
            base.Dispose(disposing);
        }
        void BuildContent()
        {
            // Text longer than 30 characters widens the dialog, so 31 characters give 500 and
            // exactly 30 give 320. A null text keeps the narrow width.
            if (initialText != null && initialText.Length > 30)
            {
                this.Width = 500;
            }
            else
            {
                this.Width = 320;
            }
            this.Height = 38;
            mainBox = new HBox();
            this.Content = mainBox;
            if (_xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac)
            {
                mainBox.Spacing = 6;
            }
            else
            {
                mainBox.Spacing = 3;
            }
            editor = new WelreLio.__x_x___xx_x_x_x___xx__x.__xx____x_xxx_x__xx___x_._xxx_xxxx_xxx__x____xx(
                _x_x_x__x__x__x__x_xx___.______xx_xx__x_x___x, true, false, true);
            // A null or empty value leaves the editor's own default in place.
            if (!string.IsNullOrEmpty(initialText))
            {
                editor._xx_x___x_____x__x__xx_x = initialText;
            }
            if (!string.IsNullOrEmpty(hintText))
            {
                editor.__x__x_xx_xxx_xx__xxxx = hintText;
            }
            editor.MarginLeft = 8;
            editor.MarginRight = 8;
            editor.___x_x__x_x___xxx_xx___._____x_x_xx__xxx_x___xx_ =
                textAlignment;
            editor.Font = editor.Font.WithSize(fontSize);
            VBox centerBox = new VBox();
            centerBox.VerticalPlacement = WidgetPlacement.Center;
            mainBox.PackStart(centerBox, true);
            centerBox.PackStart(editor, true);
            this.Shown += OnShown;
        }
        public void __x__x_x__x__x_x_x__(int selectionStart,
             int selectionEnd)
        {
            // Positions are computed from the editor's buffer only once it has focus; otherwise
            // the request is stored for later.
            if (editor.HasFocus)
            {
                __xx___xxxx____x_x_xx_x_ start, end, other;
                editor._xxx__xx_xx___xx__x__._xx_x_x__xxx_x___xxx_x__._x_xx__x_x__xx_xx_xxx_x(
                    editor._xxx__xx_xx___xx__x__._xx_x_x__xxx_x___xxx_x__._x____xx__x__x_xxxxxxx_x, 
                    true, out start, out other);
                start = __xx___xxxx____x_x_xx_x_.___xxxx__xxx__xxxxxxxxx(start, 
                    selectionStart);
                // The end position is offset from the already shifted start, not from the base
                // position.
                end = __xx___xxxx____x_x_xx_x_.___xxxx__xxx__xxxxxxxxx(start, 
                    selectionEnd);
                editor._xxx__xx_xx___xx__x__._xxx__xxxxxx________x_x_(start, 
                    end, false);
            }
            else
            {
                pendingSelectionStart = selectionStart;
                pendingSelectionEnd = selectionEnd;
            }
        }
        void OnShown(object sender, EventArgs e)
        {
            __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_._____x___xxxxxx____xxx__(this.Content, 
                true);
        }
        protected override void _x____xx__xxx_x____x____()
        {
            editor.SetFocus();
            // Only the start is tested, since -1 means nothing was stored. The delegate replays
            // the stored range after SetFocus and then returns false.
            if (pendingSelectionStart != -1)
            {
                ______xxx_x__xxxxxxx_x_x._x_x____x_x___x_xx____x_(0, delegate
                {
                    this.__x__x_x__x__x_x_x__(this.pendingSelectionStart, this.pendingSelectionEnd);
                    return false;
                });
            }
        }
    }
}
