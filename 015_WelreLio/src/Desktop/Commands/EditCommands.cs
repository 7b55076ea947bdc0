/*
 * Implements the desktop Edit copy commands. CopyCommand checks, in a fixed order, which area has
 * focus (notes editor, mind map, separate note window, file list, search field or plex) to decide
 * whether copy is enabled and which title and description to show. When run, it tries the notes
 * editor's own copy, then the search field's selected text, then exports the selected plex
 * thoughts to the clipboard with a notification, and otherwise falls back to the native edit copy.
 * CopyLocalThoughtUrlCommand puts the focused thought's URL on the clipboard. NotesExportCommand
 * gives three notes export commands one shared test that decides both whether they are enabled and
 * whether they are visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Ixlerio;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Commands {
    [CommandId("Edit.Copy")]
    public class CopyCommand : AppCommand {
        /// <summary>
        /// The branches are tried in order and the first focus area that matches decides the
        /// result. With no active brain, or when no branch matches, copy stays enabled.
        /// </summary>
        public override bool CanExecute(CommandContext context) {
            if (!HasActiveBrain) return true;

            if (FocusTracker.NotesFocused && !ActiveWindow.IsSearchFocused) {
                // editing
                Ixlerio.LinkParser.LocalLink o;
                // A selection that parses as a local link can be copied whatever the brain's copy
                // permission says.
                if (ActiveWindow.NotesEditor.TryParseLocalLink(ActiveWindow.NotesEditor.SelectedUrl, out o)) {
                   return true;
                } else {
                    return ActiveWindow.NotesEditor.Brain.Permissions.CanCopy;
                }
            }
            else if (ActiveWindow.MindMapView != null && ActiveWindow.MindMapView.Controller.HasSelection) {
                // a MindMap is selected
                return ActiveWindow.MindMapView.Controller.Brain.Permissions.CanCopy;
            } 
            else if (NoteWindow.Current != null && NoteWindow.Current.HasFocus) {
                var m = NoteWindow.Current;
                // In the separate note window, copy is enabled only when the focused title or body
                // has selected text.
                return (m.IsTitleFocused && m.TitleHasSelection) ||
                    (m.IsBodyFocused && m.BodyHasSelection);
            }
            else if (ActiveWindow.FileList != null && ActiveWindow.FileList.HasSelection) return true;
            else if (ActiveWindow.IsSearchFocused && ActiveWindow.SearchPanel.Field.Editor.SelectedText.Length < 1) return false;
            
            return true;
        }

        /// <summary>
        /// Adds the first four characters of key into one char c, then XORs character i of text
        /// with (c + 7i) mod 255. For example, if c were 100, the masks for the first three
        /// characters would be 100, 107 and 114. The output has the same length as text, and
        /// running it again with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key) {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((c + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Uses the same focus order as CanExecute. For the plex, a title based on the selection
        /// count is given only when the command comes from the menu or a shortcut. The notes editor
        /// gets its own titles, and everything else uses the base title.
        /// </summary>
        public override string GetTitle(CommandContext context) {
            // desktop thought
            if (HasActiveThought && !ActiveWindow.IsSearchFocused && HasActiveBrain && NoteWindow.Current == null && FocusTracker.PlexFocused)
            {
                if (context.Source == CommandSource.Menu
                    || context.Source == CommandSource.Shortcut)
                {
                    // With 0 selected ids the active thought's name is appended, and with 1 the
                    // single selected entry's thought name is appended. With, say, 3 ids,
                    // Pluralize gets 3 and the text is formatted with "3".
                    int num = Selection.SelectedIds.Count;
                    if (num == 0) return Localizer.GetText(Pluralize(0, Decode("", "ñ»ðL\u000EÕN\\èGª")), 0, false) + Decode("~G", "") + Selection.ActiveThought.Name + Decode("\u0088", "");
                    else if (num == 1) return Localizer.GetText(Pluralize(1, Decode("çÄßÔ¡©ªû\u0099\u0087\u0083\u0085ÖCh~lHKED_W2", "6ñõ\u0086:#é§\u000F}")), 0, false) + Decode("ÕÞ", "ãB¹\u0016\u001D1¸X") + Brain.GetEntry(Selection.SelectedIds.Single()).Thought.Name + Decode("\u001F", "");
                    return Localizer.GetText(Pluralize(num, Decode("", "")), num.ToString());
                }
            }
            // Applies only when the selected URL parses as a local link and CurrentDocument does
            // not allow copying.
            if (HasActiveBrain && !ActiveWindow.IsSearchFocused && FocusTracker.NotesFocused && ActiveWindow.NotesEditor.TryParseLocalLink(ActiveWindow.NotesEditor.SelectedUrl, out var o) && !CurrentDocument.Permissions.CanCopy)
            {
                // local thought
                return Localizer.GetText(Decode("fC^W &+x\u0018\0\u0002\u0006WÃèþìÐÊÄÚùÛ¢¿±¨\u0091", "·x°D1"), 0, false);
            }
            else if (FocusTracker.NotesFocused && !ActiveWindow.IsSearchFocused)
            {
                // Whether the editor has non-empty EditingText chooses between two different notes
                // titles.
                if (HasActiveBrain && !string.IsNullOrEmpty(ActiveWindow.NotesEditor.EditingText))
                {
                    return Localizer.GetText(Decode(";\u0010ëàõõÆ\u0087ñÃÊ¤¯»·\u0084\u0086\u009BØ¾j|j[U\\NUU).<-", "&\u0093äÙ\u001B\u0013\u00ADÍs"), 0, false);
                }
                return Localizer.GetText(Decode("", ""), 0, false);
            }
            return base.GetTitle(context);
        }
        /// <summary>
        /// Follows the same branch order as GetTitle, but passes 1 instead of 0 as the second
        /// argument to Localizer.GetText.
        /// </summary>
        public override string GetDescription(CommandContext context) {
            // desktop thought
            if (HasActiveThought && !ActiveWindow.IsSearchFocused && HasActiveBrain && NoteWindow.Current == null && FocusTracker.PlexFocused) 
            {
                if (context.Source == CommandSource.Menu
                    || context.Source == CommandSource.Shortcut) {
                    // The text is pluralized by the number of ids selected in
                    // AppState.Current.Selection.
                    return Localizer.GetText(Pluralize(AppState.Current.Selection.SelectedIds.Count(), Decode("ÙÎÅÂ×Ó\u00A0å\u0097½\u0089\u0093À¶\u0093trFqORI]H", "")), 1, false);
                }
            }
            if (HasActiveBrain && !ActiveWindow.IsSearchFocused && FocusTracker.NotesFocused && ActiveWindow.NotesEditor.TryParseLocalLink(ActiveWindow.NotesEditor.SelectedUrl, out var o) && !CurrentDocument.Permissions.CanCopy) {
                return Localizer.GetText(Decode("aF]Z_+(}\u001F\u0005\u0001\u001BX>ëûëÕÉÉÅôØ§¸´«¬", "}%*U'Z¬?¹)F"), 1, false);
            }
            else if (FocusTracker.NotesFocused && !ActiveWindow.IsSearchFocused)
            {
                if (HasActiveBrain && !string.IsNullOrEmpty(ActiveWindow.NotesEditor.EditingText)) {
                    return Localizer.GetText(Decode("", ""), 1, false);
                }
                return Localizer.GetText(Decode("", "OJPvÝ\u000EªçNÞ~\u0089\u0005!"), 1, false);
            }
            return base.GetDescription(context);
        }

        /// <summary>
        /// Sets the clip's SourceUri to the URI built for the current Brain. Execute calls this
        /// before Serialize so that the URI is part of the clipboard data.
        /// </summary>
        public static void SetSourceUri(WelreLio.Core.Model.Exchange.ThoughtClip clip) {
            clip.SourceUri = LinkBuilder.GetBrainUri(Brain);
        }

        /// <summary>
        /// Tries the paths in order: notes editor copy, then search field text, then plex thought
        /// export, and finally the native copy.
        /// </summary>
        protected override void Execute(CommandContext context) {
            BrainWindow window = ActiveWindow;
            if (window != null) {
                if (window.IsEditingNotes) {
                    // Only a true result ends here. A false result falls through to the plex check
                    // and then to the native copy.
                    if (window.NotesEditor.CopySelection()) {
                        return;
                    }
                } else if (window.IsSearchFocused) {
                    // The search field's selection goes to the clipboard as plain text, and no
                    // other path runs.
                    Clipboard.SetData(TransferDataType.Text, window.SearchPanel.Field.Editor.SelectedText);
                    return;
                }
            }
            
            // Both FocusTracker.PlexFocused and the window's IsPlexFocused must be true, and the
            // command must come from the menu or a shortcut.
            if (HasActiveThought && HasActiveBrain && FocusTracker.PlexFocused && ActiveWindow.IsPlexFocused) {
                if (context.Source == CommandSource.Menu
                    || context.Source == CommandSource.Shortcut) {
                    try {
                        // copy selected thoughts
                        List<System.Guid> Hyperlinks;
                        // With an empty selection only the active thought is copied, so the list
                        // always holds at least one id.
                        if (Selection.SelectedIds.Count() > 0) {
                            Hyperlinks = new List<Guid>(Selection.SelectedIds);
                        } else {
                            Hyperlinks = new List<Guid>();
                            Hyperlinks.Add(((Entity)Selection.ActiveThought).Id);
                        }
                        // The exported clip is serialized and stored under the custom
                        // ThoughtsTransferType format, not as text.
                        var r = Brain.ExportThoughts(Hyperlinks, false).Item;

                        SetSourceUri(r);
                        var serializedMindMap = r.Serialize();
                        Clipboard.SetData(DesktopServices.ThoughtsTransferType, serializedMindMap);
                        // The notification text starts with the number of ids copied.
                        var notification = Notification.Create(Hyperlinks.Count.ToString() + Decode("è", "\u0008?Öª\u0012") + Localizer.GetText(Decode("|]L5,3>L,\u0014\u001E\n«ÏüêØüÇÙÈ££¦", ""), 0, false), Brain.Id, Brain.Info.Name,
                            Notification.Severity.Success, NotificationCategory.UI);

                        DesktopServices.Notifications.Show(notification);
                    } catch (Exception Ex) {
                        Log.Write(WelreLio.Sys.Logging.LogFormat.Format(Decode("Uo}@\\GS.&o!5\r\u0007\u0017YãèþìõÍÍ\u008B\u0098Äö°", ""), Ex), 160);
                        DesktopServices.Notifications.ShowError(Localizer.GetText(Decode("", ""), 0, false), Ex.Message);
                    }
                    // Returning here, even after a failure, stops the native copy from also
                    // running.
                    return;
                }
            }
            // other case
            DesktopServices.NativeEdit.Copy();
        }

        public override bool IsRecordable => false;
        private static readonly WelreLio.Sys.Logging.ILogger Log =
            WelreLio.Sys.Logging.LogManager.GetLogger(Decode("", "J#iw\tx~åæ\u0013"));
    }

    [CommandId("Edit.CopyLocalThoughtURL")]
    public class CopyLocalThoughtUrlCommand : AppCommand {
        /// <summary>
        /// Enabled and visible exactly when there is an active thought.
        /// </summary>
        public override bool CanExecute(CommandContext context) {
            return HasActiveThought;
        }

        public override bool IsVisible(CommandContext context) {
            return HasActiveThought;
        }

        protected override void Execute(CommandContext context) {
            try {
                // If the focused object is not a Thought, the cast throws and the catch below
                // reports the error.
                var thought = (WelreLio.Core.Model.Thought)FocusedObject;
                Clipboard.SetText(Brain.GetThoughtUrl(thought, LinkBuilder.GetBrainUri(Brain), true));
                var notification = Notification.Create(Localizer.GetText(Decode("ëÈÇÈ£®µù\u009B\u0081\u0085\u0087ÔAf`nRJORV\u0015  #:\u000C\u001F'+Ì", "qð\u0080ÃH"), thought.Name), Brain.Id, Brain.Info.Name,
                    Notification.Severity.Success, NotificationCategory.UI);
                DesktopServices.Notifications.Show(notification);
            } catch (Exception Ex) {
               DesktopServices.Notifications.ShowError(Localizer.GetText(Decode("|]L5,3>L,\u0014\u001E\n«ÏüêØüÇÙÈ££¦\u009C\u0092\u0095\u0081\u0087", "!Ç·\u0090\u0085×4Kâ"), 0, false), Ex.Message);
            }
        }
        /// <summary>
        /// The same routine as CopyCommand.Decode, kept private to this class.
        /// </summary>
        private static string Decode(string text, string key) {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((c + i * 7) % 255));
            return new string(chars);
        }
    }

    public abstract class NotesExportCommand : AppCommand 
    {
        /// <summary>
        /// Because visibility comes from CanExecute, these items are hidden rather than shown
        /// disabled when they can't run.
        /// </summary>
        public override bool IsVisible(CommandContext context) {
            return CanExecute(context);
        }
        
        /// <summary>
        /// All five conditions must hold: an active brain, focus in the notes, the export-notes
        /// feature, copy permission, and no text being edited (EditingText null or empty).
        /// </summary>
        public override bool CanExecute(CommandContext context) {
            return HasActiveBrain && FocusTracker.NotesFocused
                && ActiveWindow.NotesEditor.Brain.Features.CanExportNotes
                && ActiveWindow.NotesEditor.Brain.Permissions.CanCopy
                && string.IsNullOrEmpty(ActiveWindow.NotesEditor.EditingText);
        }
    }

    [CommandId("Edit.CopyAsMarkdown")]
    public class CopyAsMarkdownCommand : NotesExportCommand
    {
        /// <summary>
        /// Dereferences ActiveWindow.NotesEditor directly, so it relies on CanExecute having
        /// passed.
        /// </summary>
        protected override void Execute(CommandContext context) {
            ActiveWindow.NotesEditor.CopyAsMarkdown();
        }
    }

    [CommandId("Edit.CopyAsText")]
    public class CopyAsTextCommand : NotesExportCommand
    {
        protected override void Execute(CommandContext context) {
            ActiveWindow.NotesEditor.CopyAsText();
        }
    }

    [CommandId("Edit.CopyAsHTMLSource")]
    public class CopyAsHtmlSourceCommand : NotesExportCommand
    {
        protected override void Execute(CommandContext context) {
            ActiveWindow.NotesEditor.CopyAsHtmlSource();
        }
    }
}
