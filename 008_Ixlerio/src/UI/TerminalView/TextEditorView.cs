/*
 * Sets up a terminal view for text editing. The constructor installs a text input handler that
 * displays typed input, puts Settings into editor mode and enables mouse input on the wrapper
 * view. Each resize then reapplies fixed margins and word wrap.
 */
using Ixlerio.Terminal;
using static Ixlerio.Terminal.InputModes;
using Ixlerio.UI.Controls;
using System;

namespace Ixlerio.UI.TerminalView {
    /// <summary>
    /// A text editor... in THE CONSOLE BOX!!<br />
    /// Demonstrates mouse events (clicking somewhere in the buffer)
    /// and fast enough terminal updates
    /// </summary>
    public class TextEditorView : TerminalViewBase {
        public TextEditorView
                                        ( IIxlerioWrapperView wrapperView
                                        )
                                        : base(wrapperView) {
            InputHandler = new TextInputHandler(TextEditing, displayInput: true);
            Settings.CurrentMode = Settings.EditorMode;
            wrapperView.EnableMouseInput();
        }
        public override void OnResize
                                                     ( int width
                                                     , int height
                                                     ) {
            base.OnResize(width, height);
            // These run after base.OnResize on every resize, so the buffer ends up with these
            // margins and word wrap and is scrolled back to position 0.
            Buffer.SetMargins(left: 5, top: 15, right: 4, bottom: 5);
            Buffer.WordWrap = true;
            Buffer.ScrollTo(0);
        }
        public override bool IsEditable {
            get;
            set;
        }
    }
}
