/*
 * Keyboard-bound desktop commands for searching the selected text, selecting all, switching the
 * notes preview, toggling a default paste location and undoing. Each overrides AppCommand hooks to
 * decide availability from the active window, the focused text editor or the loaded brain, and to
 * build its menu label, title or description and its action. Three classes carry identical private
 * Unscramble helpers whose output feeds Localization.GetText or a description. Undo either
 * delegates to the notes editor or steps the brain's undo stack back and logs a history entry.
 */
using System;

using Xwt;
using Xwt.Drawing;

using WelreLio.Desktop;
using System.Linq;
using System.IO;
using Ixlerio;
using Ixlerio.Base;
using System.Security.Cryptography;
using WelreLio.Client;
using WelreLio.Projects;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.Exchange;
using WelreLio.TextUtils;
using WelreLio.Logic;

namespace WelreLio.Desktop.CurrentPlatform
{
  [KeyboardCommand ("Edit.SearchThis")]
  public class SearchThisCommand : AppCommand
  {
    public override bool IsEnabled (UserPreferences prefs)
    {
      // Enabled only if text input is active, a focused field has a valid selection, and the
      // selected text is neither empty nor only whitespace. A selection of three spaces leaves the
      // command disabled.
      if (IsTextInputActive && FocusedTextField != null && FocusedTextField.Owner.Selection.IsValid && !ActiveTextEditor.IsEmpty (ActiveTextEditor.Selection) && !string.IsNullOrWhiteSpace (ActiveTextEditor.Buffer.GetText (ActiveTextEditor.Selection, false))) {
        return true;
      }

      return false;
    }

    public override string GetText (UserPreferences prefs)
    {
      // The label uses the trimmed selection as the argument of Labels.Search_. If the selection
      // is blank or empty, it falls back to the plain Search label.
      var selText = ActiveTextEditor.Buffer.GetText (ActiveTextEditor.Selection, false);
      selText = selText.Trim ();
      if (string.IsNullOrWhiteSpace (selText) || ActiveTextEditor.IsEmpty (ActiveTextEditor.Selection)) {
        return Localization.GetText (Labels.Search, 1, false);
      } else {
        return Localization.GetText (Labels.Search_, new string[] { selText });
      }
    }

    public override string GetAlternateText (UserPreferences prefs)
    {
      return Localization.GetText (Unscramble ("Bgb{|JO\u001C|$.:{\u000F\u0006\u000B\u0003\u001B\u0017Òåýè", "^û¼é\rÒü\u0006;\u0013#"), 1, false);
    }
    protected override void Execute (UserPreferences prefs)
    {
      var selText = ActiveTextEditor.Buffer.GetText (ActiveTextEditor.Selection, false);
      selText = selText.Trim ();

      // Focus moves to the active window's search field, which then receives the trimmed selection
      // as its text.
      ActiveWindow.SearchField.SetFocus ();
      ActiveWindow.SearchField.Text = selText;
    }

    public override string Description {
      get {
        return base.Description + Unscramble ("", "Í\u0091*Y6'\u009D%\u00ADe\rËÃ");
      }
    }

    private static string Unscramble (string text, string key)
    {
      // The seed is the sum of the first four key characters, so the key needs at least four. Each
      // character is XORed with (seed + i * 7) % 255. For example, with a seed of 100, index 2
      // uses (100 + 14) % 255 = 114. Because XOR is its own inverse, applying this twice with the
      // same key gives back the input.
      char seed = (char)(key [0] + key [1] + key [2] + key [3]);
      char[] chars = text.ToCharArray ();
      for (int i = 0; i < chars.Length; i++) {
        chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
      }
      return new string (chars);
    }
  }

  [KeyboardCommand ("Edit.SelectAll")]
  public class SelectAllCommand : AppCommand
  {
    public override bool IsEnabled (UserPreferences prefs)
    {
      // When a text editor has focus, this command is disabled.
      return ActiveTextEditor == null || !ActiveTextEditor.IsFocused;
    }

    protected override void Execute (UserPreferences prefs)
    {
      var w = ActiveWindow;
      if (w != null) {
        // The focused notes editor gets the first chance. If its SelectAll returns true, nothing
        // else happens. Otherwise, or when the notes are not focused, the thought view selects
        // all.
        if (w.IsNotesFocused) {
          if (w.NotesEditor.SelectAll ()) {
            return;
          }
        }
      }

      DesktopApp.ThoughtView.SelectAll ();
    }
  }

  [KeyboardCommand ("Notes.ToggleNotesLayout")]
  public class ToggleNotesLayoutCommand : AppCommand
  {
    public override bool IsEnabled (UserPreferences prefs)
    {
      return ActiveWindow != null;
    }

    protected override void Execute (UserPreferences prefs)
    {
      // Off becomes On, and any other value becomes Off.
      DesktopApp.Settings.NotesPreview = DesktopApp.Settings.NotesPreview == MarkdownPreview.Off ? MarkdownPreview.On : MarkdownPreview.Off;
      // After the shared setting changes, every window returned for Guid.Empty rebuilds its notes
      // layout.
      foreach (var note in WindowManager.GetWindows (Guid.Empty)) {
        note.RefreshNotesLayout ();
      }
    }
  }

  [KeyboardCommand ("Edit.TogglePasteDefault")]
  public class TogglePasteDefaultCommand : AppCommand
  {
    public override bool IsVisible (UserPreferences prefs)
    {
      var w = ActiveWindow;
      if (w == null) {
        return false;
      }
      return w.IsNotesFocused;
    }

    public override bool IsEnabled (UserPreferences prefs)
    {
      // Requires the notes to be focused, as IsVisible checks, and a brain to be open.
      return IsVisible (prefs) && IsBrainOpen;
    }

    public override string Description {
      get {
        return Unscramble ("ïÜ×¬©¡²ó¡\u008F\u009B\u008D/\\`qzHNbX33+\u00119\u0005\u000B\u0004\u0014\u000B", "´5>\u0084");
      }
    }

    private static string Unscramble (string text, string key)
    {
      char seed = (char)(key [0] + key [1] + key [2] + key [3]);
      char[] chars = text.ToCharArray ();
      for (int i = 0; i < chars.Length; i++) {
        chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
      }
      return new string (chars);
    }

    public override string Title {
      get {
        // The title offers the opposite of the current state: clear when a default location is
        // set, set when it is not.
        if (DesktopApp.Settings.UseDefaultPasteLocation) {
          return Labels.ClearDefaultPasteLocation;
        } else {
          return Labels.SetDefaultPasteLocation;
        }
      }
    }

    protected override void Execute (UserPreferences prefs)
    {
      // The flag is flipped first, so the status message below reflects the new state.
      DesktopApp.Settings.UseDefaultPasteLocation = !DesktopApp.Settings.UseDefaultPasteLocation;
      if (DesktopApp.Settings.UseDefaultPasteLocation) {
        Brain.Status.Messages.Add (HistoryEntry.CreateMessage (Localization.GetText (Unscramble ("", "ÆáÜÑòTjÇ'$"), 0, false), HistoryEntry.EntryKind.Command, EntryOrigin.Local));
      } else {
        Brain.Status.Messages.Add (HistoryEntry.CreateMessage (Localization.GetText (Unscramble ("\u008D¢½¦½\u0084\u008Fß½dnz;LBYE]h/9<\u001D\r\u001B\u001D\u0016\nñåýýåÍÉ×È¨¿", ""), 0, false), HistoryEntry.EntryKind.Command, EntryOrigin.Local));
      }
    }
  }

  [KeyboardCommand ("Edit.Undo")]
  public class UndoCommand : AppCommand
  {
    public override string GetText (UserPreferences prefs)
    {
      // While a text field has focus, the label carries an empty argument instead of a brain undo
      // caption.
      if (IsTextInputActive && FocusedTextField.HasFocus) {
        return Localization.GetText (Labels.Undo + ArgumentSuffix, new string[] { "" });
      }
      string undoItemText = "";
      if (IsBrainLoaded) {
        // The caption of the newest step on the undo stack is used. It stays empty when no brain
        // is loaded or the stack has no steps.
        var undo = Brain.GetUndoStack ().Steps.LastOrDefault ();
        if (undo != null) {
          undoItemText = undo.Caption;
        }                
      }
      
      return Localization.GetText (Unscramble (">ëæÿøÎÃ\u0080", "¶l\u000BO:\u0082ý·M¿") + ArgumentSuffix, new string[] { undoItemText });
    }

    public override bool IsEnabled (UserPreferences prefs)
    {
      // Notes text input has its own undo history, so availability follows the notes editor's
      // CanUndo rather than the brain stack.
      if (IsTextInputActive && ActiveWindow.IsNotesFocused) {
        return ActiveWindow.NotesEditor.CanUndo;
      }

      return IsBrainLoaded && Brain.GetUndoStack ().Steps.Count > 0;
    }

    private static string Unscramble (string text, string key)
    {
      char seed = (char)(key [0] + key [1] + key [2] + key [3]);
      char[] chars = text.ToCharArray ();
      for (int i = 0; i < chars.Length; i++) {
        chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
      }
      return new string (chars);
    }

    protected override void Execute (UserPreferences prefs)
    {
      if (IsTextInputActive && ActiveWindow.IsNotesFocused) {
        ActiveWindow.NotesEditor.Undo ();
      } else {
        // The caption is read before the undo position moves back one step. The entry is then
        // recorded in the app history with the brain and active thought ids.
        var undoItem = Brain.GetUndoStack ().Steps.LastOrDefault ();
        var undoItemText = undoItem !=  null ? undoItem.Caption : "";
        Brain.MoveUndoPosition (-1);
        var historyEntry = HistoryEntry.Create (Localization.GetText (Labels.Undo + ArgumentSuffix, new string[] { undoItemText }), Brain.Id, Brain.ActiveThought.Id, HistoryEntry.EntryKind.Command, EntryOrigin.Local);
        DesktopApp.History.Add (historyEntry);
      }
    }

    /// <summary>
    /// Running undo does not itself add an undo step.
    /// </summary>
    public override bool CreatesUndoStep {
      get {
        return false;
      }
    }    
  }
}
