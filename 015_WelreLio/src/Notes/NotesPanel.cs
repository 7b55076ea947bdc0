using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Ixlerio.Editing;
using Ixlerio.Formats;
using SkiaSharp;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Access;
using WelreLio.Core.Notes;
using WelreLio.Core.Notes.Owners;
using WelreLio.Core.Storage;
using WelreLio.Model;
using WelreLio.Utilities;
using WelreLio.Utilities.Text;

#nullable disable
namespace WelreLio.Notes
{
  public partial class NotesPanel : VBox, IIxlerioNotesEditor
  {
    /// <summary>
    /// Saves the main editor text only when it is dirty and no save is already running. Brain-owned
    /// notes go to the Brain store, and file-backed notes are written to the current file's path.
    /// </summary>
    private void SaveNotes()
    {
      if (!EditorState.IsDirty(this.editor) || this.isSaving)
        return;
      string text = EditorState.GetText(this.editor);
      // The dirty flag is cleared before the write. The text captured just above is therefore what
      // counts as saved, and any later edit marks the editor dirty again.
      EditorState.SetDirty(this.editor, false);
      if (this.isBrainNotes)
      {
        // While this flag is set, LoadNotes for the same owner returns early instead of reloading.
        // The finally block resets it even when the Brain save throws.
        this.isSaving = true;
        try
        {
          ((Brain) this.brain).SaveNotes(this.ownerId, this.ownerKind, text, false, NotesChangeSource.Editor);
        }
        finally
        {
          this.isSaving = false;
        }
      }
      else
      {
        // A save that is not for Brain notes needs a loaded file, so reaching here with no current
        // file raises an exception.
        if (this.currentFile == null)
          throw new Exception(DecryptString("", "\u001C¦ImgK¡å"));
        this.WriteFile(this.currentFile.FilePath, text);
      }
    }

    /// <summary>
    /// Commits an edited display name for a brain-owned thought or link. A blank name is rejected
    /// for any owner kind other than Brain: the stored name is reloaded into the header and the
    /// dirty flag stays set.
    /// </summary>
    private void SaveDisplayName()
    {
      if (!this.isBrainNotes || !EditorState.IsDirty(this.displayNameEditor))
        return;
      string displayName = this.header.GetDisplayName();
      if (displayName.Trim().Length == 0 && this.ownerKind != NotesOwnerKind.Brain)
      {
        this.header.UpdateDisplayName(this.ownerId, this.ownerKind, false);
        return;
      }
      EditorState.SetDirty(this.displayNameEditor, false);
      // For a thought, the new name replaces the current DisplayName inside the full Name and
      // keeps the prefix before it. With Name "Proj: Alpha", DisplayName "Alpha" and the new name
      // "Beta", IndexOf gives 6, Substring gives "Proj: ", and the name passed on is "Proj: Beta".
      if (this.ownerKind == NotesOwnerKind.Thought)
      {
        ThoughtAccess thoughtAccess = ((Brain) this.brain).GetThoughtAccess(this.ownerId);
        // An unchanged name is a no-op and issues no rename.
        if (displayName == thoughtAccess.Thought.DisplayName)
          return;
        string name = thoughtAccess.Thought.Name;
        if (TextUtil.IsFilled(name))
          displayName = name.Substring(0, name.IndexOf(thoughtAccess.Thought.DisplayName)) + displayName;
        ThoughtNames.Rename(this.brain, this.ownerId, thoughtAccess.Thought.Kind, displayName, thoughtAccess.Thought.Name, thoughtAccess.Thought.DisplayName);
      }
      else
      {
        // Every owner kind other than Thought is handled as a link here.
        LinkAccess linkAccess = ((Brain) this.brain).GetLinkAccess(this.ownerId, true);
        if (displayName != linkAccess.Link.DisplayName)
          ((Brain) this.brain).SetLinkDisplayName(displayName, this.ownerId);
      }
    }

    /// <summary>
    /// Labels are stored only on thoughts. Any other owner kind throws an exception carrying the
    /// kind's name, and the label's dirty flag has already been cleared by then.
    /// </summary>
    private void SaveLabel()
    {
      if (!this.isBrainNotes || !EditorState.IsDirty(this.labelEditor))
        return;
      string label = this.header.GetLabel();
      EditorState.SetDirty(this.labelEditor, false);
      if (this.ownerKind != NotesOwnerKind.Thought)
        throw new Exception(string.Concat(DecryptString("-äúúôÆ\u0088Ã×ß¡§òª\u0088\u0088\u009B\u0099\u0098$ewoEU\u000E]]3:46\u007F\0\u0002\u0006[ìæþºêÍÃÆÝ©¼ï¢¤\u0094\u008EÈÙ", "°ÕP§àm'"), string.Format("{0}", (object) this.ownerKind)));
      ThoughtAccess thoughtAccess = ((Brain) this.brain).GetThoughtAccess(this.ownerId);
      if (label != thoughtAccess.Thought.Label)
        ((Brain) this.brain).SetThoughtLabel(label, this.ownerId);
    }

    /// <summary>
    /// Notes with no file, or stored in the Brain, report the notes folder joined to the
    /// attachments folder by a fixed separator string. External files report the attachments folder
    /// alone.
    /// </summary>
    private void UpdateLocation()
    {
      if (this.currentFile == null || this.currentFile.Location == NotesFileLocation.Brain)
      {
        this.host.NotesLocation = StorageFolders.NotesFolder + DecryptString("²", "\u0018ï}\u0018") + StorageFolders.AttachmentsFolder;
        return;
      }
      this.host.NotesLocation = StorageFolders.AttachmentsFolder;
    }

    /// <summary>
    /// The toolbar rebuild is marshalled to the application thread. The host is flagged as plain
    /// text exactly when the format is Text.
    /// </summary>
    private void OnFormatChanged()
    {
      Application.ExecuteOnApplicationThread(() => formatToolbar.Rebuild(true), true);
      this.host.IsPlainText = EditorState.Format == NotesFormat.Text;
    }

    public void ClearBackgroundImage()
    {
      this.host.SetBackgroundImage((SKImage) null, SKRect.Empty, SKRect.Empty, 0.0f);
    }

    /// <summary>
    /// Saves pending edits, then resets the panel to having no owner and the Markdown format. The
    /// flag records whether the format actually changes, so OnFormatChanged fires only when needed.
    /// </summary>
    internal void Clear()
    {
      this.SaveIfDirty();
      this.SetEditing(false);
      this.ClearBackgroundImage();
      this.header.Clear();
      bool flag = EditorState.Format != NotesFormat.Markdown;
      EditorState.Format = NotesFormat.Markdown;
      this.ownerId = Guid.Empty;
      this.ownerKind = NotesOwnerKind.None;
      this.currentFile = null;
      this.UpdateLocation();
      if (!flag)
        return;
      this.OnFormatChanged();
    }

    /// <summary>
    /// Read-only is set after Clear, which leaves it untouched. LoadFile and LoadNotes set it back
    /// to false.
    /// </summary>
    internal void ShowReadOnlyText(string text)
    {
      this.Clear();
      EditorState.SetText(this.editor, text);
      EditorState.IsReadOnly = true;
    }

    /// <summary>
    /// Loads an external notes file. The format is Markdown when the lower-cased extension equals a
    /// fixed string and Text otherwise.
    /// </summary>
    internal void LoadFile(NotesFile file)
    {
      this.SaveIfDirty();
      bool flag1 = false;
      // When the same file is loaded again and its disk text equals the editor text, the editor
      // text and header are left as they are. Only the background image is cleared.
      if (this.currentFile?.FileId == file.FileId)
      {
        EditorState.IsDirty(this.editor);
        flag1 = true;
      }
      this.SetEditing(false);
      this.isLoaded = false;
      NotesFormat format = Path.GetExtension(file.FilePath).ToLower() == DecryptString("?u{", "~\u001F6={Ë[\u009C") ? NotesFormat.Markdown : NotesFormat.Text;
      bool flag2 = EditorState.Format != format;
      EditorState.Format = format;
      // The editor's base directory becomes the folder that contains the file.
      EditorState.SetBaseDirectory(this.editor, Directory.GetParent(file.FilePath).FullName);
      string str = this.ReadFile(file.FilePath);
      if (flag1 && str == EditorState.GetText(this.editor))
      {
        this.ClearBackgroundImage();
      }
      else
      {
        this.ClearBackgroundImage();
        this.header.Clear();
        EditorState.SetText(this.editor, str);
      }
      this.ownerId = file.OwnerId;
      this.ownerKind = file.OwnerKind;
      this.currentFile = file;
      this.UpdateLocation();
      if (flag2)
        this.OnFormatChanged();
      this.header.Refresh();
      // Read-only is reset and then set again from the file's attribute. isLoaded becomes true
      // only if that attribute check succeeds. On failure the error is logged and isLoaded stays
      // false.
      EditorState.IsReadOnly = false;
      try
      {
        FileInfo fileInfo = new FileInfo(file.FilePath);
        if (fileInfo.IsReadOnly)
          EditorState.IsReadOnly = true;
        this.isLoaded = true;
      }
      catch (Exception ex)
      {
        AppLog.Warning(StringFormatter.Format(string.Concat(
          DecryptString("ø¼¨·©\u0094\u008E\u0081\u009BÜcnfmIII\u0015N&+5u0\u0008\u0001\r[ñýñãû\u0085ÃÕ\u009A", "I\"\u0091À\u009EôÏÙo"),
          file.FilePath,
          DecryptString("}n", "¬K\u0008GõÚ"),
          string.Format("{0}", (object) ex))), 1740);
      }
    }

    /// <summary>
    /// Reads the whole file as UTF-8 and returns null on any failure, so callers receive null
    /// rather than an exception.
    /// </summary>
    private string ReadFile(string path)
    {
      try
      {
        using (StreamReader streamReader = new StreamReader(path, Encoding.UTF8))
          return streamReader.ReadToEnd();
      }
      catch (Exception)
      {
        return (string) null;
      }
    }

    /// <summary>
    /// A read-only existing file triggers a message naming the file, and nothing is written. If the
    /// attribute check itself throws, the error is logged and the write still goes ahead.
    /// </summary>
    private void WriteFile(string path, string text)
    {
      if (File.Exists(path))
      {
        try
        {
          if (new FileInfo(path).IsReadOnly)
          {
            MessageBoxes.Instance.ShowMessage(Localization.GetText(DecryptString("\x0080\x0080", "+²_v\x001DÿC"), 0, false), Localization.GetText(DecryptString("9îæûóóÐýÛÜ·é\u009C°½\u0087¥\u009F\u0094yAgyy", "D\\6£Ñ\u0015óÍBæ"), Path.GetFileName(path)));
            return;
          }
        }
        catch (Exception ex)
        {
          AppLog.Warning(StringFormatter.Format(string.Concat(
            DecryptString("fRR]O2$;5B\u000E\u0015\u0003\nìâôºÓÍÎÒ\u0090«¥¾\u00A0À\u0094\u009A\u0094\u0088a+}\u007F\0", "±\u009C(¬pB¡sÙ"),
            path,
            DecryptString("«­", "^;7+"),
            string.Format("{0}", (object) ex))), 1768);
        }
      }
      try
      {
        // Overwrites the file instead of appending, using UTF-8 with a byte-order mark. Write
        // errors are logged, not thrown, so SaveNotes has already cleared the dirty flag.
        using (StreamWriter streamWriter = new StreamWriter(path, false, new UTF8Encoding(true)))
          streamWriter.Write(text);
      }
      catch (Exception ex)
      {
        AppLog.Error(StringFormatter.Format(string.Concat(
          DecryptString("dT\\fcZ\"bgoZ\\", "´\x00B8¯\x0093±D\b\x00B0"),
          path,
          DecryptString("\x008C®Ì§A", "ù%J¡b0"),
          string.Format("{0}", (object) ex))), 1779);
      }
    }

    /// <summary>
    /// Loads Brain notes for an owner and returns true when the loaded text has non-whitespace
    /// content. An empty Guid throws. For the same owner, a save in progress or force returns a
    /// result based on the current editor text without reloading.
    /// </summary>
    internal bool LoadNotes(Guid id, NotesOwnerKind kind, bool force = false)
    {
      if (id == Guid.Empty)
        throw new Exception(DecryptString("\u007F\"$?7+F\u0001\u001B\u001Aæ©þøêÀß\u0093Ü®ºï\u0091¨\u008D\u008FÜ¼lx{o=\t\u000BQX,+n\u00193\u0002\u000E4\u0015\u000Fòô¼²\u0082ÀÞÄÊ\u00A0\u00AD·", "M®Ír_\u0012\u0092X¦úÊh"));
      this.SaveIfDirty();
      EditorState.IsReadOnly = false;
      bool flag = false;
      if (this.ownerId == id)
      {
        EditorState.IsDirty(this.editor);
        if (this.isSaving | force)
          return !string.IsNullOrWhiteSpace(EditorState.GetText(this.editor));
        flag = true;
      }
      this.SetEditing(false);
      this.isLoaded = false;
      bool flag1 = EditorState.Format != NotesFormat.Markdown;
      try
      {
        // ownerChangedAt moves only on a real owner change. CachePreview waits at least one second
        // after it.
        if (this.ownerId != id)
        {
          this.ownerId = id;
          this.ownerChangedAt = DateTime.UtcNow;
        }
        this.ownerKind = kind;
        this.currentFile = null;
        // The two out values are discarded, and the format is always Markdown for Brain notes.
        string str = ((Brain) this.brain).LoadNotes(id, kind, out string _, out DateTime _, true);
        EditorState.Format = NotesFormat.Markdown;
        EditorState.SetBaseDirectory(this.editor, this.brain.GetNotesFolder(id));
        this.header.UpdateOwner(id, kind);
        bool flag2;
        // If the owner and text are unchanged, the editor content stays and the scroll position is
        // kept. Otherwise the text is replaced and the scroll is reset below.
        if (flag && str == EditorState.GetText(this.editor))
        {
          flag2 = false;
          this.ClearBackgroundImage();
          this.header.Refresh();
        }
        else
        {
          flag2 = true;
          this.ClearBackgroundImage();
          this.header.Clear();
          EditorState.SetText(this.editor, str);
        }
        this.header.UpdateDisplayName(id, kind, false);
        this.header.UpdateLabel(id, kind);
        this.header.UpdateIcon(id, kind, flag, true);
        this.UpdateLocation();
        if (flag1)
          this.OnFormatChanged();
        if (flag2)
          this.ResetScroll(false);
        this.isLoaded = true;
        // The edit toolbar follows the brain's editability. On any error in this block it is made
        // read-only, the message is logged and the exception is rethrown.
        this.host.EditToolbar.IsReadOnly = !((Brain) this.brain).IsEditable();
        // Runs after isLoaded is set, and may rewrite and re-save the text just loaded.
        this.MoveAttachments();
        return !string.IsNullOrWhiteSpace(str);
      }
      catch (Exception ex)
      {
        AppLog.Error(StringFormatter.Format(DecryptString("4`zz¢cQQ\x0088{\x005C§u,", "¡\x0010/^O`¡¼Ð\x0017Ü") + ex.Message), 1859);
        this.host.EditToolbar.IsReadOnly = true;
        throw;
      }
    }

    /// <summary>
    /// Rewrites each attachment link matched by the regex by inserting a fixed string between
    /// groups 1 and 2, collecting each group 2 name. The matching files are then moved into the
    /// notes attachments folder, and the rewritten text is set and saved to the Brain.
    /// </summary>
    private void MoveAttachments()
    {
      string text = EditorState.GetText(this.editor);
      List<string> movedNames = new List<string>();
      string replacement = attachmentLinkRegex.Replace(text, (MatchEvaluator) (match =>
      {
        movedNames.Add(match.Groups[2].Value);
        return match.Groups[1].Value + DecryptString("\x0086", "©ZGB") + match.Groups[2].Value + match.Groups[3].Value;
      }));
      // With no matches, neither the text nor any file is touched.
      if (movedNames.Count <= 0)
        return;
      string str = this.brain.GetNotesFolder(this.ownerId);
      string str1 = Path.Combine(str, StorageFolders.NotesFolder, StorageFolders.AttachmentsFolder);
      // CreateDirectory does nothing when the folder already exists.
      Directory.CreateDirectory(str1);
      foreach (string path2 in movedNames)
      {
        string path = Path.Combine(str, StorageFolders.NotesFolder, StorageFolders.AttachmentsFolder + path2);
        // Missing source files are only logged. The rewritten text is still saved afterwards, so
        // their links change too.
        if (File.Exists(path))
        {
          string str2 = Path.Combine(str1, path2);
          File.Move(path, str2);
          this.OnAttachmentAdded(null, new AttachmentEventArgs(str2));
        }
        else
          AppLog.Warning(StringFormatter.Format(DecryptString("àÛàê\x0096Ð¡àß", "·ÐÀ") + path), 1892);
      }
      EditorState.SetText(this.editor, replacement);
      ((Brain) this.brain).SaveNotes(this.ownerId, this.ownerKind, replacement, false, NotesChangeSource.Editor);
      AppLog.Info(StringFormatter.Format(string.Concat(
        DecryptString("«¨¬© àÙ", "F\x0098ÙwJN"),
        string.Format("{0}", (object) movedNames.Count),
        DecryptString("a%&%-\u0008\n\u0011\u001Cä§çøýÄÏÂ\u0098Ö¨í", "#»\u000FS§\u0004©+h"),
        string.Format("{0}", (object) ownerDescription))), 1898);
    }

    public void RefreshLabel() => this.header.UpdateLabel(this.ownerId, this.ownerKind);

    /// <summary>
    /// Applies only to Brain notes. The display-name update's third argument is true only while the
    /// editor is focused and the notes have changed.
    /// </summary>
    public void RefreshHeader()
    {
      if (!this.isBrainNotes)
        return;
      this.header.UpdateDisplayName(this.ownerId, this.ownerKind, this.editorFocused && this.notesChanged);
      this.header.UpdateIcon(this.ownerId, this.ownerKind, true, true);
    }

    /// <summary>
    /// Skipped within one second of an owner change, for file-backed notes, or when there is no
    /// owner. Otherwise a preview is built on the application thread and replaces any cached
    /// preview for that owner.
    /// </summary>
    private void CachePreview()
    {
      if ((DateTime.UtcNow - this.ownerChangedAt).TotalSeconds < 1.0 || this.currentFile != null || this.ownerId == Guid.Empty)
        return;
      Application.ExecuteOnApplicationThread(() =>
      {
        NotePreview preview = new NotePreview(this.host.Theme, ScreenInfo.Current, ScreenInfo.GetBounds().Width, this.host.Zoom);
        previewCache[this.ownerId] = preview;
      }, true);
    }

    /// <summary>
    /// The editor's single scroll offset is passed for both offset arguments.
    /// </summary>
    private void RestoreScroll() => this.host.UpdateScroll(EditorState.GetScrollOffset(this.editor), EditorState.GetScrollOffset(this.editor), false);
  }
}
