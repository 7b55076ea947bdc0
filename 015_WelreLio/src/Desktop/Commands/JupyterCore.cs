/*
 * Copy commands for the thoughts of an open brain. CopyAsTextCommand takes the selected thought
 * ids, or the active thought when nothing is selected, and exports them to a TransferPackage. It
 * then puts a text outline built by TextOutlineExporter on the clipboard; the outline subclass
 * asks for the non-extended form. CopyCommand handles general Copy. It tries the focused thought
 * editor or notes panel first, then copies selected plex thoughts as serialized package bytes
 * under Shell.BrainDataType, and otherwise falls back to native editing copy. Both classes pass
 * their string literals through the same private XOR routine before localizing or showing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transfer;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Commands {
    [Command("Edit.CopyAsTextOutline")]
    public class CopyAsTextOutlineCommand : CopyAsTextCommand {
        /// <summary>
        /// Passes false, so GetText on the exporter is asked for the plain outline rather than the
        /// extended one.
        /// </summary>
        protected override void Execute(CommandContext context) {
            CopyToClipboard(false);
        }
    }

    /// <summary>
    /// Shared base for the text-copy commands. Subclasses only choose the extended flag passed to
    /// CopyToClipboard.
    /// </summary>
    public abstract class CopyAsTextCommand : AppCommand {
        public override bool CanExecute(CommandContext context) {
            // Requires an open brain and plex focus. The command is then available with more than
            // one selected thought or with an active thought, so a single selected thought alone,
            // without an active thought, leaves it disabled.
            if (AppCommand.BrainIsOpen && AppCommand.ActiveWindow.PlexHasFocus) {
                if (AppCommand.Selection.SelectedThoughtIds.Count() > 1 || AppCommand.HasActiveThought) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Enabled state mirrors CanExecute exactly, so menus and execution agree.
        /// </summary>
        public override bool IsEnabled(CommandContext context) {
            return CanExecute(context);
        }

        /// <summary>
        /// Exports the chosen thoughts, renders them through TextOutlineExporter and reports the
        /// copied count in a notification. Any exception along the way is caught and turned into an
        /// error notification carrying its message.
        /// </summary>
        public void CopyToClipboard(bool extended) {
            try {
                List<Guid> ids;
                // An empty selection falls back to the active thought, which CanExecute lets
                // through only when one exists.
                if (AppCommand.Selection.SelectedThoughtIds.Count == 0) {
                    ids = new List<Guid>();
                    ids.Add(AppCommand.ActiveThought.Id);
                } else {
                    // Copies the selection into a new list, so later selection changes do not
                    // affect the export or the count shown.
                    ids = new List<Guid>(AppCommand.Selection.SelectedThoughtIds);
                }
                TransferPackage package = ((ClientBrain)AppCommand.Brain).ExportThoughts(ids, false).Item;
                TextOutlineExporter exporter = new TextOutlineExporter(AppCommand.Brain, package);
                // Prepare runs before GetText, which reads the text from the prepared exporter.
                exporter.Prepare();
                // Busy state is cleared before the clipboard write and the notification.
                App.SetBusy(false);
                Xwt.Clipboard.SetText(exporter.GetText(extended));
                // The message starts with the number of ids copied, for example "3" followed by
                // the decoded separator and localized text when three thoughts were selected.
                Notification notification = Notification.Create(ids.Count.ToString() + Decode(":", "Ú$î,,×s") + Localizer.GetText(Decode("ÚûÖßÒÝ¤æ\u008A²´\u0090Å±\u0096qq[~rQLZM", "ÎYØ\u0096z%Ù\u000B³<<(j"), 0, false), ((ClientBrain)AppCommand.Brain).BrainId, ((ClientBrain)AppCommand.Brain).Info.Name, Notification.NotificationKind.Clipboard, NotificationLevel.Info);
                Shell.Notifier.Show(notification);
            } catch (Exception ex) {
                Shell.Notifier.ShowError(Localizer.GetText(Decode("Hi`i@OJ\u0018x \"&w#\u0008\u001E\u000C(ëåäÿ÷ÒèÆÉ\u00AD»", "ñïIÙ\rF\u001Eä"), 0, false), ex.Message);
            }
        }

        /// <summary>
        /// Reverses a per-character XOR mask. The seed is the sum of the first four key characters,
        /// and character i is XORed with (seed + 7 * i) % 255, because % binds tighter than ^. For
        /// example, index 2 uses (seed + 14) % 255. Applying the routine twice with the same key
        /// restores the input.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    [Command("Edit.Copy")]
    public class CopyCommand : AppCommand {
        /// <summary>
        /// Logger for warnings from CanExecute and errors from the plex copy in Execute.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("", "\u0008ÂÙ¡\u0012®HC"));

        /// <summary>
        /// Checks focus targets in a fixed order, and the first one that matches decides the
        /// result. Every path that matches none of them, including a closed brain, returns true, as
        /// does an exception, which is only logged as a warning.
        /// </summary>
        public override bool CanExecute(CommandContext context) {
            try {
                if (AppCommand.BrainIsOpen) {
                    if (FocusState.TextEditingActive && !AppCommand.ActiveWindow.NotesHaveFocus) {
                        Ixlerio.Widgets.IxlerioTextBox textBox;
                        // A text box found for the focused widget is enough. Otherwise
                        // availability depends on the editor's own selection.
                        if (AppCommand.ActiveWindow.ThoughtEditor.TryGetTextBox(AppCommand.ActiveWindow.ThoughtEditor.FocusedWidget, out textBox)) {
                            return true;
                        }
                        return AppCommand.ActiveWindow.ThoughtEditor.TextBox.Selection.HasSelection;
                    }
                    if (AppCommand.ActiveWindow.SearchPanel != null && AppCommand.ActiveWindow.SearchPanel.SearchBox.IsFocused) {
                        return AppCommand.ActiveWindow.SearchPanel.SearchBox.Editor.Selection.HasSelection;
                    }
                    if (DetachedEditorWindow.Current != null && ((Xwt.WindowFrame)DetachedEditorWindow.Current).HasFocus) {
                        DetachedEditorWindow window = DetachedEditorWindow.Current;
                        return window.NameFieldFocused && window.NameHasSelection || window.BodyFocused && window.BodyHasSelection;
                    }
                    if (AppCommand.ActiveWindow.AttachmentList != null && AppCommand.ActiveWindow.AttachmentList.HasSelectedItems) {
                        return true;
                    }
                    // The notes panel blocks Copy only when its selected text is empty.
                    if (AppCommand.ActiveWindow.NotesHaveFocus && AppCommand.ActiveWindow.NotesPanel.Editor.Document.SelectedText.Length < 1) {
                        return false;
                    }
                }
            } catch (Exception ex) {
                Log.Warn(LogFormat.Format(string.Concat(Decode("", ""), $"{ex}"), Array.Empty<object>()), 39);
            }
            return true;
        }

        /// <summary>
        /// Builds the menu title from the same focus context that Execute uses. Plex copies are
        /// named by thought count, and the text-editing cases have fixed localized titles. Anything
        /// else falls back to the base title.
        /// </summary>
        public override string GetTitle(CommandContext context) {
            if (AppCommand.BrainIsOpen) {
                int count;
                string name;
                if (AppCommand.HasActiveThought && !AppCommand.ActiveWindow.NotesHaveFocus && DetachedEditorWindow.Current == null && FocusState.PlexActive) {
                    if (context.Source == 0 || context.Source == CommandSource.Plex) {
                        // With zero selected ids the title names the focus thought. With one, the
                        // name comes from GetThoughtInfo on the single id. With two or more, the
                        // count is passed both to Pluralize and as a format argument.
                        count = AppCommand.Selection.SelectedThoughtIds.Count;
                        if (count == 0) {
                            return Localizer.GetText(Pluralize(0, Decode("ãÈÃØÝ\u00AD®ÿ\u009D»\u008F\u0099Ú¸lzhLwIXSS6", "")), 0, false) + Decode("-6", "") + AppCommand.Selection.FocusThought.Name + Decode("N", "×Ù\u000B¯");
                        }
                        if (count == 1) {
                            name = ((ClientBrain)AppCommand.Brain).GetThoughtInfo(AppCommand.Selection.SelectedThoughtIds.Single()).Thought.Name;
                            return Localizer.GetText(Pluralize(1, Decode("äÁØÑ¢¤µö\u009A\u0082\u0084\u0080Õ@eaaKNBA\\*=", "")), 0, false) + Decode("ÌÑ", "\u009DÀKC\n·ã,J\u0006ì") + name + Decode("5", "×rÛð7Ý");
                        }
                        return Localizer.GetText(Pluralize(count, Decode("~+&?8\u000E\u0003@0\u0018êþ¿ÛðÖÔàÓ\u00AD¼·¿ª", "")), new string[] { count.ToString() });
                    }
                }
                Ixlerio.Widgets.IxlerioTextBox textBox;
                // A focused text box with no selection gets its own title, which is checked before
                // the general text-editing cases.
                if (!AppCommand.ActiveWindow.NotesHaveFocus && FocusState.TextEditingActive && AppCommand.ActiveWindow.ThoughtEditor.TryGetTextBox(AppCommand.ActiveWindow.ThoughtEditor.FocusedWidget, out textBox) && !AppCommand.ActiveTextField.Selection.HasSelection) {
                    return Localizer.GetText(Decode("", "\u001C,·ðå\u0082ç7<"), 0, false);
                }
                if (FocusState.TextEditingActive && !AppCommand.ActiveWindow.NotesHaveFocus) {
                    if (!string.IsNullOrEmpty(AppCommand.ActiveWindow.ThoughtEditor.SelectedText)) {
                        return Localizer.GetText(Decode("", "-Æv¡\u000CÅÌt-l\u007F"), 0, false);
                    }
                    return Localizer.GetText(Decode("", "\u0090Â¢["), 0, false);
                }
            }
            return base.GetTitle(context);
        }

        /// <summary>
        /// Follows the same branch order as GetTitle but passes 1 instead of 0 to GetText. The plex
        /// case pluralizes on the current selection count.
        /// </summary>
        public override string GetDescription(CommandContext context) {
            if (AppCommand.BrainIsOpen) {
                if (AppCommand.HasActiveThought && !AppCommand.ActiveWindow.NotesHaveFocus && DetachedEditorWindow.Current == null && FocusState.PlexActive) {
                    if (context.Source == 0 || context.Source == CommandSource.Plex) {
                        return Localizer.GetText(Pluralize(((ClientBrain)App.CurrentBrain).Selection.SelectedThoughtIds.Count(), Decode("", "®&*à")), 1, false);
                    }
                }
                Ixlerio.Widgets.IxlerioTextBox textBox;
                if (!AppCommand.ActiveWindow.NotesHaveFocus && FocusState.TextEditingActive && AppCommand.ActiveWindow.ThoughtEditor.TryGetTextBox(AppCommand.ActiveWindow.ThoughtEditor.FocusedWidget, out textBox) && !AppCommand.ActiveTextField.Selection.HasSelection) {
                    return Localizer.GetText(Decode("", "\u0081\u0017««tHä"), 1, false);
                }
                if (FocusState.TextEditingActive && !AppCommand.ActiveWindow.NotesHaveFocus) {
                    if (!string.IsNullOrEmpty(AppCommand.ActiveWindow.ThoughtEditor.SelectedText)) {
                        return Localizer.GetText(Decode("", "Xr¦¥\u0081c7\u001FÐòw"), 1, false);
                    }
                    return Localizer.GetText(Decode("~+&?8\u000E\u0003@0\u0018êþ¿ÛðÖÔòÉ\u00AD¤\u009E¸ª\u0080", "òû\u008DÀ<k"), 1, false);
                }
            }
            return base.GetDescription(context);
        }

        /// <summary>
        /// Stamps the package with the current brain as its origin before it is serialized.
        /// </summary>
        public static void SetPackageOrigin(TransferPackage package) {
            package.Origin = PackageOrigin.FromBrain(AppCommand.Brain);
        }

        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Execute tries copy targets by priority. First the thought editor, whose CopySelection
        /// result decides whether to stop. Next the notes panel, which copies its selected text.
        /// Then plex thoughts for requests whose Source is 0 or Plex. Only if none applies does it
        /// fall back to the platform's native copy.
        /// </summary>
        protected override void Execute(CommandContext context) {
            BrainWindow window = AppCommand.ActiveWindow;
            if (window != null) {
                if (window.ThoughtEditorHasFocus) {
                    // If CopySelection returns false, execution continues to the plex and native
                    // paths instead of returning.
                    if (window.ThoughtEditor.CopySelection()) {
                        return;
                    }
                } else if (window.NotesHaveFocus) {
                    Xwt.Clipboard.SetData(Xwt.TransferDataType.Text, window.NotesPanel.Editor.Document.SelectedText, true);
                    return;
                }
            }
            if (AppCommand.HasActiveThought && AppCommand.BrainIsOpen && FocusState.PlexActive && AppCommand.ActiveWindow.PlexHasFocus) {
                if (context.Source == 0 || context.Source == CommandSource.Plex) {
                    try {
                        List<Guid> ids;
                        // An empty selection falls back to the focus thought, unlike
                        // CopyAsTextCommand, which uses the active thought.
                        if (AppCommand.Selection.SelectedThoughtIds.Count() > 0) {
                            ids = new List<Guid>(AppCommand.Selection.SelectedThoughtIds);
                        } else {
                            ids = new List<Guid>();
                            ids.Add(((Thought)AppCommand.Selection.FocusThought).Id);
                        }
                        TransferPackage package = ((ClientBrain)AppCommand.Brain).ExportThoughts(ids, false).Item;
                        // The origin is set before ToBytes, so it is part of the serialized
                        // clipboard data.
                        SetPackageOrigin(package);
                        byte[] data = package.ToBytes();
                        // The raw package bytes go on the clipboard under the application's brain
                        // data type rather than as text.
                        Xwt.Clipboard.SetData(Shell.BrainDataType, data, true);
                        Notification notification = Notification.Create(ids.Count.ToString() + Decode("³", "\u0011?\u0014/Mî") + Localizer.GetText(Decode("", "@¼0¢\u00113§½Í~> Ø[e\u0080½û¼ã"), 0, false), ((ClientBrain)AppCommand.Brain).BrainId, ((ClientBrain)AppCommand.Brain).Info.Name, Notification.NotificationKind.Clipboard, NotificationLevel.Info);
                        Shell.Notifier.Show(notification);
                    } catch (Exception ex) {
                        Log.Error(LogFormat.Format(Decode("", ""), new object[] { ex }), 163);
                        Shell.Notifier.ShowError(Localizer.GetText(Decode("mB]F]$/\u007F\u001D;\u000F\u0019Z8íùéÃöÊÙÔÒµ\u008D½¤²\u0096", "û(ó\u0008"), 0, false), ex.Message);
                    }
                    // Returns after both success and failure, so a failed plex copy never falls
                    // through to native copy.
                    return;
                }
            }
            Shell.NativeEditing.Copy();
        }

        /// <summary>
        /// Copy is a plain action, never a toggle.
        /// </summary>
        public override bool IsToggle {
            get {
                return false;
            }
        }
    }
}
