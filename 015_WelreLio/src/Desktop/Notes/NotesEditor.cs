/*
 * Handles the note editor's input events. Key presses are converted to Xwt arguments and then go
 * to the line processor, become actions on the command in the editor text, or are passed on to
 * KeyPressed subscribers. When the caret leaves the name or label line, that line is committed and
 * the toolbar items are swapped; a command found on the newly selected line is stored in
 * CurrentCommand. ConfirmCommandRemoval and OpenCommand rebuild CurrentCommand from the edited
 * text before they show their dialogs. Double-clicked links are resolved to thought ids and
 * activated, and selected text can be turned into a new child thought.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Xwt;

using Ixlerio;
using WelreLio.Logic;

using XBrain = WelreLio;

namespace WelreLio.Desktop.Notes
{
  /// <summary>VBox that contains a note editor and a toolbar</summary>
  public partial class NotesEditor : VBox, IIxlerioNotesEditor
  {
    void _notesBox_KeyPressed(object sender, IxlerioKeyEventArgs e)
    {
      // Nothing below runs when the converter returns null, so such keys are neither handled nor
      // forwarded.
      KeyEventArgs keyArgs = Shell.KeyConverter.ToXwt(e);

      if (keyArgs != null)
      {
        if (_lineProcessor != null)
        {
          // Return and NumPadEnter let the line processor handle the selected line first. Setting
          // Handled here does not stop the command switch below, so a non-empty editor text is
          // still acted on.
          if (keyArgs.Key == Key.Return || keyArgs.Key == Key.NumPadEnter)
          {
            _lineProcessor.ProcessSelectedLine(_lineContext, 1, false);
            e.Handled = true;
          }
        }

        string comString = EditorText;

        // The command keys only apply while the editor holds text; with empty text every key goes
        // straight to the forwarding step.
        if (!string.IsNullOrEmpty(comString))
        {
          switch (keyArgs.Key)
          {
            case Key.Space:
              // The command is built from the whole editor text plus the current selection style;
              // the two -1f values are passed through unchanged.
              var command = new IxlerioCommand(comString, -1f, -1f, IxlerioOrganiser.Selection.Style, false);
              HandleCommandAfterTextEdited(sender, command);
              e.Handled = true;
              break;
            case Key.BackSpace:
            case Key.Delete:
              ConfirmCommandRemoval(comString);
              e.Handled = true;
              break;
            case Key.Return:
            case Key.NumPadEnter:
              OpenCommand(comString);
              e.Handled = true;
              break;
          }
        }

        // The key reaches KeyPressed subscribers only when no earlier step claimed it, and their
        // Handled flag is copied back so the editor sees their decision.
        if (!e.Handled)
        {
          KeyPressed?.Invoke(this, keyArgs);
          e.Handled = keyArgs.Handled;
        }
      }
    }

    /// <summary>Ask before removing the thought or event command of the edited line</summary>
    void ConfirmCommandRemoval(string commandText)
    {
      // Any pending command is cleared and CurrentCommand is rebuilt from the text, so the removal
      // dialogs act on this text and not on an earlier selection.
      _desktopWindow.PendingCommand = null;
      CurrentCommand = new NoteCommand(commandText);

      switch (CurrentCommand.Type)
      {
        case NoteCommandType.Thought:
          // A thought command without an id falls through to break, and the method returns without
          // asking anything.
          if (CurrentCommand.ThoughtId.HasValue)
          {
            Bubble thought = Brain.GetThought(CurrentCommand.ThoughtId.Value);
            string title = Localization.GetText(DecodeString("gCPTP!c\u0010>\u000E\u000C\u0004\u0012?ñøòùÉÅÊØÉê\u009F»\u00AD\u008C\u0082", "²¬\r¶¦A0{\n"), 0, false);
            string message = Localization.GetText(DecodeString("²\u0094d`|}\u000FlJZX0.\u0013-\u0014\u0006\r\u001D\u0011æäå¶ÒÃÞÇÚ¥¬", ""), new string[] { thought.Name });
            string confirm = Localization.GetText(DecodeString("", "Î\u0099¾µ\rÆX¶mcl"), 0, false);

            // The removal dialog opens only if the button text returned by Ask equals the confirm
            // label; any other answer leaves the command in place.
            if (Shell.MessageBoxes.Ask(title, message, new string[] { confirm, Localization.GetText(DecodeString("", "×z\u0086tAi"), 0, false) }) == confirm)
            {
              DesktopUi.GetDialog<Dialogs.RemoveBelleRenDialog>().Show(new DialogOptions(DialogPosition.Default));
              return;
            }
          }
          break;
        case NoteCommandType.Event:
          if (CurrentCommand.EventId.HasValue)
          {
            var calendarEvent = Brain.GetEvent(CurrentCommand.EventId.Value).CalendarEvent;
            string title = Localization.GetText(DecodeString("\u000C&71\u000B\u000C\\=åëëáùàËÝÝÑ¢¬¦\u009E\u0094\u008C\u009E\u0083ÐRd`wG", ""), 0, false);
            string message = Localization.GetText(DecodeString("", ""), new string[] { calendarEvent.NameForSearch });
            string confirm = Localization.GetText(DecodeString("uK18<4O'$", ""), 0, false);

            if (Shell.MessageBoxes.Ask(title, message, new string[] { confirm, Localization.GetText(DecodeString("\u00AD\u0083\u0089qc}4bIAUX(", "ØFE\u008Br\u0099"), 0, false) }) == confirm)
            {
              // The event id is stored in shared calendar state before the dialog opens, because
              // the removal dialog receives no other argument.
              AppState.Current.Calendar.Editing.EventId = CurrentCommand.EventId;
              DesktopUi.GetDialog<Dialogs.RemoveEventLinkDialog>().Show(new DialogOptions(DialogPosition.Default));
              return;
            }
          }
          break;
        default:
          // Any command type other than thought or event is treated as an error and throws.
          throw new Exception(DecodeString(".ììèçûÆØÖÞá\u0086\u00A0¢¸\u0097¾\u009Bºnebws@\u0011\u0012", "P¸Õ\u009CØÍâ=\u001F\n)Ã\u0098s-") + string.Format("{0}", CurrentCommand.Type));
      }
    }

    /// <summary>Open the dialog of the thought or event command of the edited line</summary>
    void OpenCommand(string commandText)
    {
      _desktopWindow.PendingCommand = null;
      CurrentCommand = new NoteCommand(commandText);

      switch (CurrentCommand.Type)
      {
        case NoteCommandType.Thought:
          DesktopUi.GetDialog<Dialogs.BelleRenDialog>().Show(new DialogOptions(DialogPosition.Default));
          return;
        case NoteCommandType.Event:
          // As in the removal path, the event dialog reads its target from the shared calendar
          // editing state, so this assignment must come first.
          AppState.Current.Calendar.Editing.EventId = CurrentCommand.EventId;
          DesktopUi.GetDialog<Dialogs.EventLinkDialog>().Show(new DialogOptions(DialogPosition.Default));
          return;
        default:
          throw new Exception(DecodeString("", ";Å¥\u00A0¼?³") + string.Format("{0}", CurrentCommand.Type));
      }
    }

    void _notesBox_ZoomChanged(object sender, IxlerioZoomEventArgs e)
    {
      // The offset scales with the zoom factor, so 200 at a factor of 1.5 becomes 300.
      BestEditorPositioning *= e.ZoomFactor;
    }

    void _notesBox_SelectionChanged(object sender, IxlerioSelectionChangedEventArgs e)
    {
      Guid previousId = IxlerioNoteEditor.GetThoughtIdAt(e.OldSelection.Start);
      Guid currentId = IxlerioNoteEditor.GetThoughtIdAt(e.NewSelection.Start);

      // Name and label edits are committed only when the caret moves from that line to a different
      // one; moving within the line commits nothing.
      if (previousId == NameLineId && currentId != NameLineId)
        CommitName();

      if (previousId == LabelLineId && currentId != LabelLineId)
        CommitLabel();

      // Entering the name line from the header, notes or label line shows the name toolbar items.
      // Moving from the label or name line to the header or notes line switches back, and other
      // moves leave the toolbar as it is.
      if ((previousId == HeaderLineId || previousId == NotesLineId || previousId == LabelLineId) && currentId == NameLineId)
        ToolBar.SwitchItems(_nameToolItems, _notesToolItems, true);
      else if ((previousId == LabelLineId && (currentId == HeaderLineId || currentId == NotesLineId)) || (previousId == NameLineId && (currentId == NotesLineId || currentId == HeaderLineId)))
        ToolBar.SwitchItems(_nameToolItems, _notesToolItems, false);

      _lastPosition = null;

      // Only a line that starts with the command prefix sets CurrentCommand, and the caret
      // position is kept with it; any other line clears it.
      if (IxlerioNoteEditor.TryGetLineText(e.NewSelection, out string lineText) && lineText.StartsWith(NoteCommand.Prefix))
      {
        _desktopWindow.PendingCommand = null;
        CurrentCommand = new NoteCommand(lineText) { Position = e.NewSelection.Start };
      }
      else
        CurrentCommand = null;
    }

    void _notesBox_LinkClicked(object sender, IxlerioLinkEventArgs e)
    {
      // Single clicks are ignored; only a double click resolves the link.
      if (e.ClickCount == 2)
      {
        string localPrefix = IxlerioOrganiser.LinkScheme + DecodeString("W", "wêõ ¥¬\u001C\rZIê\u0091");
        string brainPrefix = XBrain.Core.Constants.Links.BrainScheme + DecodeString("·", "\u0013\"O\u0014¤LÃ");

        if (e.Url.StartsWith(localPrefix) || e.Url.StartsWith(brainPrefix))
        {
          // Whichever prefix matched is stripped, so the id text starts right after the scheme
          // part.
          int prefixLength = e.Url.StartsWith(localPrefix) ? localPrefix.Length : brainPrefix.Length;
          string idText = e.Url.Substring(prefixLength);
          // The id runs up to a terminator. Without one, or when the remaining text is not a valid
          // Guid, a warning with the URL is logged and the thought is not activated.
          int end = idText.IndexOf(DecodeString("!", "3\u001E\u0015¨¡à"));

          if (end != -1)
          {
            idText = idText.Remove(end);

            if (Guid.TryParse(idText, out Guid thoughtId))
            {
              e.Handled = true;
              _desktopWindow.ActivateThought(thoughtId);
              return;
            }

            _logger.Warn(XBrain.Logic.Logger.LogMessage.Create(DecodeString("", "G^Îîp\u0005\u0090AKN6") + e.Url, Array.Empty<object>()), 749);
            return;
          }

          _logger.Warn(XBrain.Logic.Logger.LogMessage.Create(DecodeString("UvU^]U%i9:?\u0002\tS\u001FùüêøîÍÄÜ\u0083à", "rîTb0Íl") + e.Url, Array.Empty<object>()), 752);
          return;
        }

        // URLs with neither prefix are logged and left unhandled, so other handlers may still
        // process the click.
        _logger.Warn(XBrain.Logic.Logger.LogMessage.Create(DecodeString("", "úK>¼/\u00ADvé") + e.Url, Array.Empty<object>()), 755);
      }
    }

    /// <summary>Show the context menu of the given kind at a position relative to the editor</summary>
    void ShowContextMenu(ContextMenuKind kind, double x, double y, List<MenuItem> items = null)
    {
      // The coordinates are relative to the editor. Adding the anchor's bounds and subtracting the
      // scroll offset puts them in the parent's space: x 10 with bounds.X 50 gives 60, and y 20
      // with bounds.Y 100 and offset 30 gives 90.
      Rectangle bounds = _anchorWidget.ParentBounds;
      x += bounds.X;
      y += bounds.Y;
      y -= ParentWrapperView.VerticalOffset;

      switch (kind)
      {
        // The extra items list is passed only to the text and thought menus; the other menus
        // ignore it.
        case ContextMenuKind.Text:
          DesktopUi.ShowTextMenu(_anchorWidget.Parent, x, y, items);
          return;
        case ContextMenuKind.Link:
          DesktopUi.ShowLinkMenu(_anchorWidget.Parent, x, y);
          return;
        case ContextMenuKind.Thought:
          DesktopUi.ShowThoughtMenu(_anchorWidget.Parent, x, y, items);
          return;
        case ContextMenuKind.Attachment:
          DesktopUi.ShowAttachmentMenu(_anchorWidget.Parent, x, y);
          return;
        case ContextMenuKind.Event:
          DesktopUi.ShowEventMenu(_anchorWidget.Parent, x, y);
          return;
        case ContextMenuKind.Image:
          DesktopUi.ShowImageMenu(_anchorWidget.Parent, x, y);
          return;
        default:
          return;
      }
    }

    /// <summary>Tell whether the lines covered by the selection hold any text</summary>
    internal bool NewLineResetIdent()
    {
      if (IxlerioNoteEditor.IsEmpty)
        return false;

      // The range is widened to whole lines, from column 0 of the first selected line to the end
      // of the last one, so partly selected lines are checked in full.
      int i = IxlerioOrganiser.Selection.Start.Line;
      int j = IxlerioOrganiser.Selection.End.Line;
      IxlerioTextPosition _from = new IxlerioTextPosition(i, 0);
      IxlerioTextPosition _to = new IxlerioTextPosition(j, IxlerioNoteEditor.GetLine(j).Length);

      foreach (string line in IxlerioNoteEditor.GetText(_from, _to, true).Split(new char[] { '\n' }))
      {
        if (!string.IsNullOrWhiteSpace(line))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Create a child thought named after the first non-empty line of the text, with the following lines as its note
    /// </summary>
    /// <param name="_deleteBorder">Beginning of the text to replace</param>
    /// <param name="_deleteBorderTo">End of the text to replace</param>
    /// <param name="_newText">Text to turn into a thought</param>
    internal void SpawnBiggerNote(IxlerioTextPosition _deleteBorder, IxlerioTextPosition _deleteBorderTo, string _newText)
    {
      bool startOnALine = false;

      // The first non-blank line becomes the thought name. Blank lines right after it are skipped,
      // while blank lines after the first content line are kept. For example, "", "Title", "",
      // "a", "", "b" gives the name "Title" and a note made of "a", the blank line and "b", each
      // followed by a separator.
      string[] lines = _newText.Split(new char[] { '\n' });

      string comment = null;

      StringBuilder newcontent = new StringBuilder();

      for (int i = 0; i < lines.Length; i++)//find the comment, ignore any empty line before
      {
        if (!string.IsNullOrWhiteSpace(lines[i]))
        {
          comment = lines[i];
          startOnALine = false;
          i++;
          for (; i < lines.Length; i++)
          {
            if (!startOnALine && !string.IsNullOrWhiteSpace(lines[i]))
              startOnALine = true;

            if (startOnALine)
              newcontent.Append(lines[i] + DecodeString("Ì", ""));
          }
          break;
        }
      }

      // Text made only of blank lines creates nothing.
      if (comment == null)
        return;

      string _parsedComment = Ixlerio.CommentParser.ParseAndTrimComment(comment, false, false);

      // The new thought is added as a normal child of the current thought, and the name is parsed
      // and trimmed first.
      BubbleResult _bubble = Brain.AddBubble(_currentThoughtId, BubbleType.NormalChild, _parsedComment, SelectBehaviour.NoneCurrentProject, null, false, false, false);

      bool _replaced = false;

      if (_bubble.IsSuccess())
      {
        // Only the first returned thought gets the note; it is set silently before the text is
        // replaced in the editor.
        BubbleLink _link = _bubble.Thoughts[0];

        Brain.UpdateBubbleText(_link.Id, BubbleInfoType.NoteText, newcontent.ToString(), false, TextUpdateMode.Silent);

        IxlerioOrganiser.Editing.ReplaceRange(_deleteBorder, _deleteBorderTo, IxlerioOrganiser.Selection, ref _replaced, false);

        // The connector path is drawn only when the setting is on and the selection after the
        // replacement still spans more than one line.
        if (Shell.Settings.DropPathDisplayed && IxlerioOrganiser.IsMultiLineRange(IxlerioOrganiser.Selection.Start, IxlerioOrganiser.Selection.End))
        {
          MakeEditorConnectorPath(_link, true);
        }
      }
    }
  }
}
