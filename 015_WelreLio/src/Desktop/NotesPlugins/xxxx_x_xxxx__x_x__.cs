/*
 * Defines small editor command plugins, each registered under a "Notes." key by the Plugin
 * attribute, that act on the current note through the ThoughtEditArgs given to Initialize.
 * Initialize carries out the command: toggling inline styles, setting justification or list type,
 * changing indentation, moving paragraphs, or inserting text and pasted content. CheckState tells
 * whether a toggle-style command is currently on, using CurrentArgs or the shared NotesHost.Editor
 * state. IsAvailable and IsEnabled gate commands on host capability, document protection or caret
 * position.
 */
namespace WelreLio.Desktop.NotesPlugins
{
    using Ixlerio;
    using Ixlerio.Organization;
    using Ixlerio.Text;
    using System;

    [Plugin("Notes.Font")]
    public class FontPlugin : ThoughtEditPlugin
    {
        /// <summary>
        /// Subscribes to font changes on the shared NotesHost.Editor, not on the editor in args,
        /// and passes each event's Value to UpdateTextColorDisplay so the displayed color follows
        /// the new font.
        /// </summary>
        public override void Initialize(ThoughtEditArgs args)
        {
            args.ThoughtEditor.AddFontChangedHandler(NotesHost.Editor, new EventHandler<FontChangedEventArgs>(delegate(object sender, FontChangedEventArgs eventArgs)
                {
                    NotesHost.Editor.UpdateTextColorDisplay(eventArgs.Value);
                }));
        }
    }

    [Plugin("Notes.ColorFore")]
    public class ForeColorPlugin : ThoughtEditPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            // Hands the whole foreground-color action to the editor; this plugin keeps no state
            // and reports none.
            args.ThoughtEditor.ActivateForeColor();
        }
    }

    [Plugin("Notes.ColorBack")]
    public class BackColorPlugin : ThoughtEditPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            args.ThoughtEditor.ActivateBackColor();
        }
    }

    [Plugin("Notes.Underline")]
    public class UnderlinePlugin : ThoughtEditPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            // Toggling flips underline on or off for the current text, and the display refresh
            // after it keeps the toolbar state in step with CheckState.
            args.TextEdit.ToggleStyle(InlineStyle.Underline);
            args.ThoughtEditor.UpdateTextStyleDisplay();
        }

        public override bool CheckState(IAction action)
        {
            // Short-circuits to false while no edit context is active, so IsStyleActive is only
            // queried on a live editor.
            return CurrentArgs != null && CurrentArgs.ThoughtEditor.IsStyleActive(InlineStyle.Underline);
        }
    }

    [Plugin("Notes.Strikethrough")]
    public class StrikethroughPlugin : ThoughtEditPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            // Same toggle-then-refresh order as the underline plugin, applied to strikeout.
            args.TextEdit.ToggleStyle(InlineStyle.Strikeout);
            args.ThoughtEditor.UpdateTextStyleDisplay();
        }

        public override bool CheckState(IAction action)
        {
            return CurrentArgs != null && CurrentArgs.ThoughtEditor.IsStyleActive(InlineStyle.Strikeout);
        }
    }

    [Plugin("Notes.Superscript")]
    public class SuperscriptPlugin : ThoughtEditPlugin
    {
        /// <summary>
        /// Same toggle-then-refresh pattern as the other inline styles; superscript and subscript
        /// are toggled independently here, each by its own plugin.
        /// </summary>
        public override void Initialize(ThoughtEditArgs args)
        {
            args.TextEdit.ToggleStyle(InlineStyle.Superscript);
            args.ThoughtEditor.UpdateTextStyleDisplay();
        }

        public override bool CheckState(IAction action)
        {
            return CurrentArgs != null && CurrentArgs.ThoughtEditor.IsStyleActive(InlineStyle.Superscript);
        }
    }

    [Plugin("Notes.Subscript")]
    public class SubscriptPlugin : ThoughtEditPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            args.TextEdit.ToggleStyle(InlineStyle.Subscript);
            args.ThoughtEditor.UpdateTextStyleDisplay();
        }

        public override bool CheckState(IAction action)
        {
            return CurrentArgs != null && CurrentArgs.ThoughtEditor.IsStyleActive(InlineStyle.Subscript);
        }
    }

    /// <summary>
    /// Clears inline formatting in a single call; unlike the toggle plugins it does not refresh the
    /// style display or report a checked state.
    /// </summary>
    [Plugin("Notes.RemoveInline")]
    public class RemoveInlinePlugin : ThoughtEditPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            args.TextEdit.RemoveInlineFormatting();
        }
    }

    [Plugin("Notes.JustLeft")]
    public class JustifyLeftPlugin : JustificationPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            args.TextEdit.SetJustification(Justification.Left);
        }

        /// <summary>
        /// Checked only when the current justification is exactly Left; the Center and Right
        /// plugins use the same comparison with their own value.
        /// </summary>
        public override bool CheckState(IAction action)
        {
            return CurrentJustification == Justification.Left;
        }
    }

    [Plugin("Notes.JustCenter")]
    public class JustifyCenterPlugin : JustificationPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            args.TextEdit.SetJustification(Justification.Center);
        }

        public override bool CheckState(IAction action)
        {
            return CurrentJustification == Justification.Center;
        }
    }

    [Plugin("Notes.JustRight")]
    public class JustifyRightPlugin : JustificationPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            args.TextEdit.SetJustification(Justification.Right);
        }

        public override bool CheckState(IAction action)
        {
            return CurrentJustification == Justification.Right;
        }
    }

    [Plugin("Notes.SwitchJustification")]
    public class SwitchJustificationPlugin : ThoughtEditPlugin
    {
        /// <summary>
        /// Delegates the choice of the next justification to SwitchJustification on the text edit.
        /// </summary>
        public override void Initialize(ThoughtEditArgs args)
        {
            args.TextEdit.SwitchJustification();
        }

        /// <summary>
        /// Reports checked only when the current justification is Center, whatever
        /// SwitchJustification moved from.
        /// </summary>
        public override bool CheckState(IAction action)
        {
            return CurrentJustification == Justification.Center;
        }
    }

    [Plugin("Notes.ListBullets")]
    public class ListBulletsPlugin : ThoughtEditPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            // Forwards to the private overload with args.TextEdit as the organizer that applies
            // the list type.
            Initialize(args, args.TextEdit);
        }

        /// <summary>
        /// Toggles bullets: the current paragraph style is read from NotesHost.Editor's document,
        /// and if it is already bulleted the list type is cleared to None, otherwise set to
        /// Bullets. For example, a plain paragraph becomes bulleted and a second call turns it back
        /// into a plain one. The style display is refreshed afterwards in both cases.
        /// </summary>
        private void Initialize(ThoughtEditArgs args, IIxlerioOrganizer organizer)
        {
            ParagraphStyle style;
            ListToggleState toggled;
            NotesHost.Editor.Formatting.GetParagraphStyle(NotesHost.Editor.Document, out style, out toggled);
            if (style.IsBulleted)
            {
                organizer.SetListType(ListType.None);
            }
            else
            {
                organizer.SetListType(ListType.Bullets);
            }

            args.ThoughtEditor.UpdateTextStyleDisplay();
        }

        public override bool CheckState(IAction action)
        {
            // Returns false before touching NotesHost when there is no active edit context.
            if (CurrentArgs == null)
            {
                return false;
            }

            ParagraphStyle style;
            ListToggleState toggled;
            NotesHost.Editor.Formatting.GetParagraphStyle(NotesHost.Editor.Document, out style, out toggled);
            return style.IsBulleted;
        }
    }

    [Plugin("Notes.ListNumbers")]
    public class ListNumbersPlugin : ThoughtEditPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            Initialize(args, args.TextEdit);
        }

        /// <summary>
        /// Same toggle as the bullets plugin, keyed on IsNumbered: a numbered paragraph goes back
        /// to None, any other becomes Numbers.
        /// </summary>
        private void Initialize(ThoughtEditArgs args, IIxlerioOrganizer organizer)
        {
            ParagraphStyle style;
            ListToggleState toggled;
            NotesHost.Editor.Formatting.GetParagraphStyle(NotesHost.Editor.Document, out style, out toggled);
            if (style.IsNumbered)
            {
                organizer.SetListType(ListType.None);
            }
            else
            {
                organizer.SetListType(ListType.Numbers);
            }

            args.ThoughtEditor.UpdateTextStyleDisplay();
        }

        public override bool CheckState(IAction action)
        {
            if (CurrentArgs == null)
            {
                return false;
            }

            ParagraphStyle style;
            ListToggleState toggled;
            NotesHost.Editor.Formatting.GetParagraphStyle(NotesHost.Editor.Document, out style, out toggled);
            return style.IsNumbered;
        }
    }

    [Plugin("Notes.ListCheckbox")]
    public class ListCheckboxPlugin : ThoughtEditPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            Initialize(args, args.TextEdit);
        }

        /// <summary>
        /// Same toggle again, keyed on IsCheckbox: a checkbox paragraph goes back to None, any
        /// other becomes Checkboxes.
        /// </summary>
        private void Initialize(ThoughtEditArgs args, IIxlerioOrganizer organizer)
        {
            ParagraphStyle style;
            ListToggleState toggled;
            NotesHost.Editor.Formatting.GetParagraphStyle(NotesHost.Editor.Document, out style, out toggled);
            if (style.IsCheckbox)
            {
                organizer.SetListType(ListType.None);
            }
            else
            {
                organizer.SetListType(ListType.Checkboxes);
            }

            args.ThoughtEditor.UpdateTextStyleDisplay();
        }

        /// <summary>
        /// Reads the same paragraph style the toggle uses, so the checked state matches what the
        /// next toggle will undo.
        /// </summary>
        public override bool CheckState(IAction action)
        {
            if (CurrentArgs == null)
            {
                return false;
            }

            ParagraphStyle style;
            ListToggleState toggled;
            NotesHost.Editor.Formatting.GetParagraphStyle(NotesHost.Editor.Document, out style, out toggled);
            return style.IsCheckbox;
        }
    }

    [Plugin("Notes.Indent")]
    public class IndentPlugin : ThoughtEditPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            // Indents by one step; the outdent plugin passes -1 to the same method.
            args.ChangeIndentation(1);
        }
    }

    [Plugin("Notes.Outdent")]
    public class OutdentPlugin : ThoughtEditPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            args.ChangeIndentation(-1);
        }
    }

    [Plugin("Notes.Insert")]
    public class InsertContentPlugin : InsertPlugin
    {
        /// <summary>
        /// Available only when the base class allows it and the host reports that insertion is
        /// possible.
        /// </summary>
        public override bool IsAvailable(IAction action)
        {
            return base.IsAvailable(action) && NotesHost.CanInsert;
        }

        /// <summary>
        /// Pastes whatever content and options the editor currently holds for pasting, rather than
        /// anything taken from args.
        /// </summary>
        public override void Initialize(ThoughtEditArgs args)
        {
            ThoughtEditor editor = args.ThoughtEditor;
            editor.Paste(editor.PasteContent, editor.PasteOptions);
        }
    }

    [Plugin("Notes.HorizontalRule")]
    public class HorizontalRulePlugin : InsertPlugin
    {
        /// <summary>
        /// When the selection is mid-paragraph the decoded text is wrapped between two NewParagraph
        /// markers and the method returns early; otherwise a different decoded string is inserted
        /// as it stands.
        /// </summary>
        public override void Initialize(ThoughtEditArgs args)
        {
            bool shortcutUsed;
            if (NotesHost.Editor.Layout.IsMidParagraph(NotesHost.Editor.Document.SelectionStart, NotesHost.Editor.Document.Caret))
            {
                args.TextEdit.InsertText(TextConstants.NewParagraph + Decode("JCX", "i'®(Æ\t\u001D") + TextConstants.NewParagraph, out shortcutUsed, false);
                return;
            }

            args.TextEdit.InsertText(Decode("$\u0018\u0011n@", "ßl\u009DD\\Ù \u0014°d"), out shortcutUsed, false);
        }

        /// <summary>
        /// Each character is XORed with (seed + index * 7) % 255, where seed is the sum of the
        /// first four key characters cast to char; key characters after the fourth are ignored, and
        /// a key shorter than four throws. Since % binds tighter than ^, the mask stays in 0 to
        /// 254. For example, a seed of 300 gives masks 45, 52 and 59 for the first three
        /// characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }

    [Plugin("Notes.PageBreak")]
    public class PageBreakPlugin : InsertPlugin
    {
        public override void Initialize(ThoughtEditArgs args)
        {
            // Inserts only when the selection is not mid-paragraph; inside a paragraph the command
            // does nothing.
            if (!NotesHost.Editor.Layout.IsMidParagraph(NotesHost.Editor.Document.SelectionStart, NotesHost.Editor.Document.Caret))
            {
                bool shortcutUsed;
                args.TextEdit.InsertText(Decode("\u001B52\u000B\0\u0019\u0016od}zT", "yÛ]^\u0093"), out shortcutUsed, false);
            }
        }

        /// <summary>
        /// Same per-character XOR as the decoder in HorizontalRulePlugin, with mask (seed + index *
        /// 7) % 255 built from the first four key characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }

    [Plugin("Notes.DateTime")]
    public class DateTimePlugin : TextCommandPlugin
    {
        /// <summary>
        /// Hidden when the current document is protected, as well as when the base class rules it
        /// out.
        /// </summary>
        public override bool IsAvailable(IAction action)
        {
            // CurrentArgs is dereferenced only after base.IsAvailable returns true, because &&
            // short-circuits.
            return base.IsAvailable(action) && !CurrentArgs.TextEdit.IsProtected(CurrentArgs.TextEdit.Document);
        }

        public override void Initialize(ThoughtEditArgs args)
        {
            args.InsertDateTime();
        }
    }

    [Plugin("Notes.SpecialCharacter")]
    public class SpecialCharacterPlugin : TextCommandPlugin
    {
        public override bool IsAvailable(IAction action)
        {
            return base.IsAvailable(action) && !CurrentArgs.TextEdit.IsProtected(CurrentArgs.TextEdit.Document);
        }

        public override void Initialize(ThoughtEditArgs args)
        {
            args.ShowSpecialCharacters();
        }
    }

    [Plugin("Notes.LookupWord")]
    public class LookupWordPlugin : TextCommandPlugin
    {
        /// <summary>
        /// Enabled depends only on the system's word-lookup support and not on the base class or
        /// the current document.
        /// </summary>
        public override bool IsEnabled(IAction action)
        {
            return SystemServices.Instance.SupportsWordLookup;
        }

        public override void Initialize(ThoughtEditArgs args)
        {
            args.ShowLookupWord();
        }
    }

    [Plugin("Notes.MoveLineUp")]
    public class MoveLineUpPlugin : TextCommandPlugin
    {
        public override bool IsAvailable(IAction action)
        {
            // The base check runs first, so the paragraph bounds are queried only when the command
            // could apply at all.
            if (!base.IsAvailable(action))
            {
                return false;
            }

            TextPosition xFrom, xTo;
            // Available only when the caret's paragraph index is greater than the first paragraph
            // in the bounds returned here. For example, with the bounds starting at paragraph 2, a
            // caret in paragraph 2 makes the command unavailable and a caret in paragraph 3 makes
            // it available.
            CurrentArgs.TextNavigator.GetParagraphBounds(CurrentArgs.SelectionTracker.Current, true, out xFrom, out xTo);
            return CurrentArgs.TextEdit.Document.Caret.Paragraph > xFrom.Paragraph;
        }

        public override void Initialize(ThoughtEditArgs args)
        {
            // Moves the paragraphs by one position toward the start; the down plugin passes +1.
            args.TextEdit.MoveParagraphs(-1);
        }
    }

    [Plugin("Notes.MoveLineDown")]
    public class MoveLineDownPlugin : TextCommandPlugin
    {
        public override bool IsAvailable(IAction action)
        {
            if (!base.IsAvailable(action))
            {
                return false;
            }

            TextPosition xFrom, xTo;
            // Mirror of the move-up check: false is passed for the bounds, and the command is
            // available only while the caret's paragraph index is below the last paragraph in
            // those bounds.
            CurrentArgs.TextNavigator.GetParagraphBounds(CurrentArgs.SelectionTracker.Current, false, out xFrom, out xTo);
            return CurrentArgs.TextEdit.Document.Caret.Paragraph < xTo.Paragraph;
        }

        public override void Initialize(ThoughtEditArgs args)
        {
            args.TextEdit.MoveParagraphs(1);
        }
    }
}
