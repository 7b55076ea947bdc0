/*
 * Implements the Edit.Copy action. CanExecute decides from focus and selection state whether
 * copying is offered. GetTitle and GetDescription pick localized text for the same focus cases,
 * and Execute performs the copy. Execute tries the focused editor or text field first. When the
 * thought canvas has focus and the action came from keyboard or menu, it instead exports the
 * selected thoughts, or the active one, attaches a brain link, puts the bytes on the clipboard
 * under the app's thoughts transfer type and shows a toast; any other case falls to the system
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;
using WelreLio.Views;
using Xwt;

namespace WelreLio.Desktop.Actions;

[ActionId("Edit.Copy")]
public partial class CopyAction : ActionBase
{
    /// <summary>
    /// Shared logger for this action; its name is produced by Unscramble when the type is
    /// initialized.
    /// </summary>
    private static readonly ILogger Logger 
        = LoggerService.GetLogger(Unscramble("n)-\r$<\r\u0005\\=åôåáóÓ\u0084ò×Ò«¬º¿\u0091Ç³\u0098\u008E\u007FN{vOH^S", "@®;\u0010äåÏ"));

    /// <summary>
    /// Checks focus targets in a fixed order: notes editor, note editor panel, search window,
    /// attachment list, then text field, and the first matching branch returns its answer. Every
    /// unmatched case ends in true, including having no brain or an exception being caught, so only
    /// a matched branch can disable the action.
    /// </summary>
    public override bool CanExecute(ActionContext context)
    {
        try
        {
            if (HasBrain)
            {
                if (FocusState.NotesHaveFocus && !WidgetContext.IsTextField)
                {
                    // A link under the caret is copyable even when no text is selected.
                    if (WidgetContext.Editor.TryGetLink(WidgetContext.Editor.CaretPosition, out _))
                    {
                        return true;
                    }
                    return WidgetContext.Editor.Content.TextSelection.HasSelection;
                }

                // Reached only when the notes lack focus or a text field is focused.
                if (WidgetContext.NoteEditor != null && WidgetContext.NoteEditor.Panel.IsShown)
                {
                    return WidgetContext.NoteEditor.Panel.Document.TextSelection.HasSelection;
                }

                if (SearchWindow.Current != null && SearchWindow.Current.HasFocus)
                {
                    var searchWindow = SearchWindow.Current;
                    // && binds tighter than ||, so this is true when the results are focused with
                    // one selected, or when the query box is focused with a text selection.
                    return searchWindow.ResultsFocused && searchWindow.HasSelectedResult
                        || searchWindow.QueryFocused && searchWindow.HasQuerySelection;
                }


                if (WidgetContext.AttachmentList != null && WidgetContext.AttachmentList.CanCopy)
                {
                    return true;
                }
                // A focused text field with an empty selection is the one case in this chain that
                // disables copying; a non-empty selection falls through to return true.
                if (WidgetContext.IsTextField && WidgetContext.TextWidget.Entry.Selection.SelectedText.Length < 1)
                {
                    return false;
                }
            }
        }
        catch (Exception exception)
        {
            // The error is logged as a warning and the method still returns true below.
            Logger.Warn(LogFormat.Format(string.Concat(Unscramble("ïÊÚÔ°\u00A0¾°þ\u0080\u0094\u0090\u009Fr}yxp\u0005E]\u001A\u0002'?/\u001E\u000B\u0006\u001F\u0018îã\u00A0ÖýÍïÉÝÜ³¹±áÂ", ""),
                $"{exception}"), Array.Empty<object>()), 39);
        }
        return true;
    }

    /// <summary>
    /// Follows the same order as Execute to label the command: the thought canvas selection count
    /// first, then a link under the caret, then the notes text selection; every other state uses
    /// the base title.
    /// </summary>
    public override string GetTitle(ActionContext context)
    {
        if (HasBrain)
        {
            if (HasActiveThought && !WidgetContext.IsTextField && SearchWindow.Current == null && FocusState.PlexHasFocus)
            {
                if (context.Source == ActionSource.Keyboard || context.Source == ActionSource.Menu)
                {
                    int count = Selection.SelectedIds.Count;
                    // With nothing selected the title names the active thought, because Execute
                    // then copies just that one.
                    if (count == 0)
                    {
                        return Strings.Get(PluralKey(0, Unscramble("", "")), 0, false) + Unscramble("ÓØ", "") + Selection.ActiveThought.Name + Unscramble("x", "\u001D¨g-\u00AD\u0003qÍè¡");
                    }
                    if (count == 1)
                    {
                        // For exactly one selected id, the name is looked up through the active
                        // panel cast to ThoughtBackPanel.
                        string name = ((ThoughtBackPanel)ActivePanel).GetThoughtInfo(Selection.SelectedIds.Single()).Thought.Name;
                        return Strings.Get(PluralKey(1, Unscramble("]JA^[/,a\u00139\r\u001F\\:ï÷÷ÁôÌßÖÐË", "¤½/\u008CiL?\u0006K")), 0, false) + Unscramble("yB", "\u0001iA\u00ADhóÈº\u0099") + name + Unscramble("Ú", "¡ÕÍ³²¼M§");
                    }
                    // For two or more, the count is passed both to PluralKey and as the format
                    // argument; for example, 3 selected gives PluralKey(3, ...) and the argument
                    // "3".
                    return Strings.Get(PluralKey(count, Unscramble("àÅÜÕÞ¨©ú\u009E\u0086\u0080\u0084Ù½i}mOJFEPV1", "odR}\u0005\u008B")), new string[] { count.ToString() });
                }
            }

            // The link title applies only while nothing is selected, so a text selection takes
            // precedence over a link under the caret.
            if (!WidgetContext.IsTextField && FocusState.NotesHaveFocus && WidgetContext.Editor.TryGetLink(WidgetContext.Editor.CaretPosition, out _) && !ActiveEditor.TextSelection.HasSelection)
            {
                return Strings.Get(Unscramble("", "\\ÓîÐ³"), 0, false);
            }

            if (FocusState.NotesHaveFocus && !WidgetContext.IsTextField)
            {
                // Chooses between a title for selected notes text and one for an empty selection.
                if (!string.IsNullOrEmpty(WidgetContext.Editor.SelectedText))
                {
                    return Strings.Get(Unscramble("@e|u~HI\u001Az6=146\u0008\t\u001D\u000E¯ËàæäåßÆØ£¯£°²\u0097", "Ü\u0011\u009Fuägjù9|\u0008äOè"), 0, false);
                }
                return Strings.Get(Unscramble("", "KV7\u0083$Ë"), 0, false);
            }
        }
        return base.GetTitle(context);
    }

    /// <summary>
    /// Uses the same branches as GetTitle, but passes 1 to Strings.Get where GetTitle passes 0. The
    /// selection count is read from AppShell.ActiveView rather than ActivePanel.
    /// </summary>
    public override string GetDescription(ActionContext context)
    {
        if (HasBrain)
        {
            if (HasActiveThought && !WidgetContext.IsTextField && SearchWindow.Current == null && FocusState.PlexHasFocus)
            {
                if (context.Source == ActionSource.Keyboard || context.Source == ActionSource.Menu)
                {
                    return Strings.Get(PluralKey(((ThoughtBackPanel)AppShell.ActiveView).Selection.SelectedIds.Count(), Unscramble("\u007F,'<91\u0002C1\u001Fëý¾ÔñÕÕçÒ®½¨¾©", "")), 1, false);
                }
            }
            if (!WidgetContext.IsTextField && FocusState.NotesHaveFocus && WidgetContext.Editor.TryGetLink(WidgetContext.Editor.CaretPosition, out _) && !ActiveEditor.TextSelection.HasSelection)
            {
                return Strings.Get(Unscramble("", "<)É¶Þ\u0001Z?Â["), 1, false);
            }
            if (FocusState.NotesHaveFocus && !WidgetContext.IsTextField)
            {
                if (!string.IsNullOrEmpty(WidgetContext.Editor.SelectedText))
                {
                    return Strings.Get(Unscramble("\u0085¢¹¶\u0083\u0087\u0094Ù¿ryuxJDUYJk\u000F<*\u0018)\u001B\u0002\u001CçãÿüÎÓ", ""), 1, false);
                }
                return Strings.Get(Unscramble("", ""), 1, false);
            }
        }
        return base.GetDescription(context);
    }

    /// <summary>
    /// Stores the active panel's brain link on the package; Execute calls this before converting
    /// the package to bytes.
    /// </summary>
    public static void AttachLink(Exporter.ExportPackage package)
    {
        package.Link = LinkHelper.GetBrainLink(ActivePanel);
    }

    protected override void Execute(ActionContext context)
    {
        WidgetActionContext widgetActionContext = WidgetContext;
        if (widgetActionContext != null)
        {
            // If CopySelection returns false, control falls through to the thought copy and system
            // copy paths below.
            if (widgetActionContext.IsEditorFocused)
            {
                if (widgetActionContext.Editor.CopySelection())
                {
                    return;
                }
            }
            else if (widgetActionContext.IsTextField)
            {
                // Copies only the field's selected text, which may be empty because this path does
                // not check for a selection.
                Clipboard.SetData(TransferDataType.Text, widgetActionContext.TextWidget.Entry.Selection.SelectedText, true);
                return;
            }
        }
        // All four conditions must hold; otherwise the system copy at the end runs.
        if (HasActiveThought
                && HasBrain
                && FocusState.PlexHasFocus
                && WidgetContext.IsPlexActive)
        {
            // Other sources skip this block and reach the system copy.
            if (context.Source == ActionSource.Keyboard
                || context.Source == ActionSource.Menu)
            {
                try
                {
                    List<Guid> guids;
                    // An empty selection falls back to the active thought, so at least one id is
                    // exported; for example, two selected ids give a toast starting with "2".
                    if (Selection.SelectedIds.Count() > 0)
                    {
                        guids = new List<Guid>(Selection.SelectedIds);
                    }
                    else
                    {
                        guids = new List<Guid>();
                        guids.Add(((Thought)Selection.ActiveThought).Id);
                    }
                    // The Item of the export result is the package that is then linked, converted
                    // to bytes and put on the clipboard.
                    var thouuu = ((ThoughtBackPanel)ActivePanel).ExportThoughts(guids, false).Item;



                    AttachLink(thouuu);


                    byte[] data = thouuu.ToBytes();
                    // The bytes are stored under the application's own transfer type rather than
                    // as text.
                    Clipboard.SetData(App.ThoughtsTransferType, data, true);

                    // The toast is the number of copied ids followed by a localized label, placed
                    // at the bottom center of the canvas screen bounds.
                    var toast = ToastNotifier.Create(guids.Count.ToString() + Unscramble("\u008A", "") + Strings.Get(Unscramble("", "Td\u0088CÝ\u000C\u0010æI"), 0, false),
                        ((ThoughtBackPanel)ActivePanel).ParentWindow,
                        ((ThoughtBackPanel)ActivePanel).Canvas.ScreenBounds,
                        ToastNotifier.Position.BottomCenter, ToastStyle.Info);
                    App.Instance.ShowToast(toast);
                }
                catch (Exception exception)
                {
                    // Failures in export or the clipboard write are logged and shown to the user;
                    // the return below still skips the system copy.
                    Logger.Error(LogFormat.Format(Unscramble("", "^Hx¯Ð¦\"·ã\u0014"), new object[]
                    {
                        exception
                    }), 153);
                    App.Instance.ShowError(Strings.Get(Unscramble("", "jå\u008FR/»"), 0, false), exception.Message);
                }
                return;
            }
        }
        // Fallback for every case not handled above.
        App.SystemEdit.Copy();
    }

    public override bool IsToggle => false;

    /// <summary>
    /// Builds a string by XOR. The key is the sum of the first four seed characters, and character
    /// i is XORed with (key + 7·i) mod 255. For example, with key 200, character 0 uses 200,
    /// character 1 uses 207 and character 8 uses 256 mod 255 = 1. Empty text gives an empty string.
    /// </summary>
    private static string Unscramble(string text, string seed)
    {
        var key = (char)((int)seed[0] + (int)seed[1] + (int)seed[2] + (int)seed[3]);

        var chars = text.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
        }
        return new string(chars);
    }
}
