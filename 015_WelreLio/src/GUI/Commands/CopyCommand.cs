/*
 * Implements the Edit.Copy command, which picks one copy target from where focus is: a text
 * selection, the search box text, or selected thoughts serialized to the clipboard in the app's
 * own data format. IsEnabled, GetMenuText and GetToolTip each check the same focus and feature
 * flags in roughly the same order, so the label and tooltip match the action Execute will take.
 * Execute falls through to the platform's native copy when no case handles the request. Display
 * and log strings are stored encoded and turned back into text at run time by Decode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Engine;
using WelreLio.Sys.Logging;

namespace WelreLio.Gui.Commands;

[Command("Edit.Copy")]
public class CopyCommand : BrainCommand
{
  private static readonly ILogger Log = LogManager.GetLogger(
    Decode("\u0097¢´\u009A\u00AD\u0087\u0084\u009AÕGobskI]\u001Ax-$=60\u0001\u001F]9îøöÕòÉÆÓ×¤", "÷$!\u0086@.Q¬0\u0088"));

  /// <summary>
  /// Checks text-copy states first, then the notes panel, the note window, the info panel and the
  /// search box. If no case matches, or a lookup throws, the result is true, so the command stays
  /// enabled; when HasBrain is false it is also true.
  /// </summary>
  public override bool IsEnabled(CommandArgs args)
  {
    try
    {
      if (HasBrain)
      {
        if (Features.TextCopy && !Window.IsSearching)
        {
          if (Window.Plex.TryGetTextSelection(Window.Plex.FocusedElement, out _))
          {
            return true;
          }

          return Window.Plex.TitleEditor.TextSelection.HasText;
        }

        if (Window.NotesPanel != null && Window.NotesPanel.Editor.HasFocus)
        {
          return Window.NotesPanel.Editor.Document.TextSelection.HasText;
        }

        if (NoteWindow.Current != null && ((Xwt.WindowFrame)NoteWindow.Current).HasFocus)
        {
          NoteWindow noteWindow = NoteWindow.Current;
          return noteWindow.EditorHasSelection && noteWindow.EditorFocused ||
                 noteWindow.TitleHasSelection && noteWindow.TitleFocused;
        }

        if (Window.InfoPanel != null && Window.InfoPanel.HasSelection)
        {
          return true;
        }

        // This is the only case that disables the command: searching with an empty search entry.
        if (Window.IsSearching && Window.SearchPanel.SearchBar.Entry.Text.Length < 1)
        {
          return false;
        }
      }
    }
    catch (Exception ex)
    {
      // The exception is logged as a warning and then the method falls through to return true.
      Log.Warn(LogFormat.Format(string.Concat(
        Decode("«\u008E\u009E\u0098\u008Cocs;GQSRN1%<4A\u0001\u0001V>ëûëÚÏÊÃÔÒ§ä\u0092¹±£\u0095\u0091\u0098v~t\"?", "\u0082{-·È¨Íãg\u0015ÒeÜ"),
        $"{ex}"), Array.Empty<object>()), 39);
    }

    return true;
  }

  public override string GetMenuText(CommandArgs args)
  {
    if (HasBrain)
    {
      // The thought-copy label is used only when the plex has focus, no search is running, no note
      // window is open and thought copying is enabled.
      if (PlexHasFocus && !Window.IsSearching && NoteWindow.Current == null && Features.ThoughtCopy)
      {
        if (args.Source == CommandSource.None || args.Source == CommandSource.MainMenu)
        {
          int count = Selection.SelectedIds.Count;
          // With nothing selected the label names the active thought, which matches what Execute
          // copies in this case.
          if (count == 0)
          {
            return Strings.Localize(Pluralize(0, Decode("¸lg|yqB\u0003q_+=~\u00141\u0015\u0015'\u0012îýèþé", "c\u0095\u008Ax8ëÛuÇÓF")), 0, false) +
                   Decode(";\0", "¨ü;:\u0089") + Selection.ActiveThought.Name + Decode("\u0008", "");
          }

          if (count == 1)
          {
            // A count of exactly one means the single id can be looked up to show that thought's
            // name.
            string name = ((LocalBrain)Brain).GetThoughtInfo(Selection.SelectedIds.Single()).Thought.Name;
            return Strings.Localize(Pluralize(1, Decode("[pK@UU&g\u001537\u0011B0\u0015ññÛþòÑÌÚÍ", "")), 0, false) +
                   Decode("\u0012\u001B", "\u001F`\u0002°Ø") + name + Decode("ù", "çw![ä");
          }

          // For two or more selected thoughts the count is passed as the format argument, so the
          // label can read like "Copy 3 thoughts".
          return Strings.Localize(
            Pluralize(count, Decode("WtODQYZk\t73\u0015F,\u0019\rýßúöÕÀÆÁ", "\u0084\u009A©K7\u0087¹ºA{gý6")),
            new[] { count.ToString() });
        }
      }

      // This case covers a text selection found on the plex's focused element while the main text
      // editor has no selected text.
      if (!Window.IsSearching && Features.TextCopy &&
          Window.Plex.TryGetTextSelection(Window.Plex.FocusedElement, out _) &&
          !TextEditor.TextSelection.HasText)
      {
        return Strings.Localize(Decode("0\u0015ìåîøù\u008AîÖÐ´é\u008Dº¬\u009A¦\u0098\u0096kFjqnFYB", "M\"|\u0087\\Õ"), 0, false);
      }

      if (Features.TextCopy && !Window.IsSearching)
      {
        if (!string.IsNullOrEmpty(Window.Plex.SelectedText))
        {
          return Strings.Localize(
            Decode("ÅâùöÃÇÔ\u0099ÿ±¸²¹\u0089\u0085\u008A\u0098\u0089+O|jXi[B\\'#?<\u000E\u0013", "íY\u009D¡Í gô+nÎS"), 0, false);
        }

        return Strings.Localize(Decode("", ""), 0, false);
      }
    }

    return base.GetMenuText(args);
  }

  /// <summary>
  /// Sums the first four key characters into a seed, then XORs each text character with (seed + i *
  /// 7) % 255. For example, a seed of 300 gives 300 % 255 = 45 at i = 0 and (300 + 14) % 255 = 59
  /// at i = 2. The % is applied before the XOR because it binds tighter.
  /// </summary>
  private static string Decode(string text, string key)
  {
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = text.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
    {
      chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
    }

    return new string(chars);
  }

  public override string GetToolTip(CommandArgs args)
  {
    if (HasBrain)
    {
      if (PlexHasFocus && !Window.IsSearching && NoteWindow.Current == null && Features.ThoughtCopy)
      {
        if (args.Source == CommandSource.None || args.Source == CommandSource.MainMenu)
        {
          return Strings.Localize(
            Pluralize(((LocalBrain)Session.Brain).Selection.SelectedIds.Count(),
              Decode("þ«¦¿¸\u008E\u0083À°\u0098m\u007F<ZOWWaT,?60+", "\u0097çÌqßõ½ñ¿e")),
            1, false);
        }
      }

      if (!Window.IsSearching && Features.TextCopy &&
          Window.Plex.TryGetTextSelection(Window.Plex.FocusedElement, out _) &&
          !TextEditor.TextSelection.HasText)
      {
        return Strings.Localize(Decode("sXS(-=>O-\u000B\u001F\tªÈýéÙëÇÛ×\u0082®µªº\u0095\u009E", ""), 1, false);
      }

      if (Features.TextCopy && !Window.IsSearching)
      {
        if (!string.IsNullOrEmpty(Window.Plex.SelectedText))
        {
          return Strings.Localize(
            Decode("¦\u0083\u009E\u0097cgt9_QXRY)%*8)J(\u001D\tùÆúáýÀÂÜÝÑ²", "ÞjÄ×Ló{\u009Abù"), 1, false);
        }

        return Strings.Localize(Decode("", "\u0085ÃÂÎ'JXO\u0016Æª"), 1, false);
      }
    }

    return base.GetToolTip(args);
  }

  public static void ApplySettings(Exchange.Package package)
  {
    package.Settings = PackageSettings.For(Brain);
  }

  /// <summary>
  /// Tries the cases in order: copy a text selection, copy the search text, copy the selected
  /// thoughts, and finally the native copy.
  /// </summary>
  protected override void Execute(CommandArgs args)
  {
    BrainWindow window = Window;

    if (window != null)
    {
      if (window.IsEditingText)
      {
        // If CopySelection returns false, control falls through to the thought and native copy
        // cases instead of returning.
        if (window.Plex.CopySelection())
        {
          return;
        }
      }
      else if (window.IsSearching)
      {
        Xwt.Clipboard.SetData(Xwt.TransferDataType.Text, window.SearchPanel.SearchBar.Entry.Text, true);
        return;
      }
    }

    if (PlexHasFocus && HasBrain && Features.ThoughtCopy && Window.IsActive)
    {
      // Thought copying runs only when the command comes from the main menu or has no source.
      // Other sources skip to the native copy.
      if (args.Source == CommandSource.None || args.Source == CommandSource.MainMenu)
      {
        try
        {
          List<Guid> ids;
          // An empty selection falls back to the active thought, so exactly one id is copied.
          if (Selection.SelectedIds.Count() > 0)
          {
            ids = new List<Guid>(Selection.SelectedIds);
          }
          else
          {
            ids = new List<Guid>();
            ids.Add(((Thought)Selection.ActiveThought).Id);
          }

          Exchange.Package package = ((LocalBrain)Brain).CreatePackage(ids, false).Item;
          ApplySettings(package);
          byte[] data = package.ToBytes();
          // The serialized package goes on the clipboard under the app's own data type rather than
          // as plain text.
          Xwt.Clipboard.SetData(App.BrainDataType, data, true);
          Notification notification = Notification.Create(
            ids.Count.ToString() + Decode("=", " ô¸O\"\u001E") + Strings.Localize(Decode("", "TÐÝjÇñ\u000Cwôß"), 0, false),
            ((LocalBrain)Brain).Id,
            ((LocalBrain)Brain).Info.Name,
            Notification.Kind.Success,
            Origin.Local);
          App.Notifications.Show(notification);
        }
        catch (Exception ex)
        {
          // A failure is both logged and shown to the user. The method still returns, so the
          // native copy does not run.
          Log.Error(LogFormat.Format(
            Decode("^ZJUGJ,#=z\u0016\0\u0006\u001A\u0018¤èýéÙÎÀÒ\u0086ã±á¥", ""), new object[] { ex }), 163);
          App.Notifications.ShowError(
            Strings.Localize(Decode("ÊëæïÂÍÔ\u0096ú¢¤\u00A0õ¡\u0086\u0080\u008Eªnba|J]uEL*>", "UÐlôO¿-\u001B\u0007"), 0, false),
            ex.Message);
        }

        return;
      }
    }

    App.Native.Copy();
  }

  public override bool ModifiesBrain => false;
}
