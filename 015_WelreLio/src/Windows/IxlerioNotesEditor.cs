/*
 * Loads, displays and saves the note shown in the editor. A note either belongs to a brain owner
 * (a thought or a link) and goes through INoteStore, or is a standalone file read and written as
 * UTF-8. OpenNote, OpenFile, ShowText and CloseNote each call SaveAll before switching, then reset
 * the shared editor state: mode, base directory, image folder, owner fields and the read-only
 * flag. The _isSaving flag lets OpenNote return early if a reload for the same owner arrives while
 * a save is running. _isLoaded is false during loading, and _ownerChangedUtc controls when
 * TakeSnapshot may record view state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SkiaSharp;
using Xwt;
using Ixlerio.Documents;
using Ixlerio.Notes;
using CalsaVia.Main;
using WelreLio.Data;
using WelreLio.Logic;
using WelreLio.Utility;

namespace WelreLio.Windows
{
    public partial class IxlerioNotesEditor : VBox, IIxlerioNotesEditor
    {
        void SaveCurrentContent()
        {
            // Nothing is written unless the body document reports changes, so calling this
            // repeatedly is cheap.
            if (_editor.HasChanges(_bodyDocument))
            {
                var text = _editor.GetText(_bodyDocument);
                // The modified flag is cleared before the write, so any edit made from here on
                // counts as a new change.
                _editor.SetModified(_bodyDocument, false);

                if (_isBrainNote)
                {
                    // While this flag is set, an OpenNote call for the same owner returns at once
                    // instead of reloading the body it is saving; the finally block clears it even
                    // if SaveNote throws.
                    _isSaving = true;

                    try
                    {
                        ((INoteStore)_brain).SaveNote(_ownerId, _ownerType,
                            text, false, DataTypes.ChangeSource.TextEdition);
                    }
                    finally
                    {
                        _isSaving = false;
                    }
                }
                else if (_fileNote != null)
                {
                    WriteFile(_fileNote.FilePath, text);
                }
                else
                {
                    // With no brain owner and no file note there is nowhere to store the text, so
                    // this is treated as an error.
                    throw new Exception(DecryptString("ZK]@Bb-?4+\u0008\t\u001D\u000E¡ûçùèÈÏ\u0092×¥±«§ü\u0081\u008FÑ\u009Ciuzl", ""));
                }
            }
        }

        void SaveTitle()
        {
            // Titles are only stored for brain notes; file notes have no editable title.
            if (_isBrainNote && _editor.HasChanges(_titleDocument))
            {
                var text = _header.GetTitle();

                // A blank title is refused for every owner type except links: the header shows the
                // stored title again and nothing is saved.
                if (text.Trim().Length == 0 && _ownerType != DataTypes.NoteInfo.OwnerType.Link)
                {
                    _header.ShowTitle(_ownerId, _ownerType, false);
                    return;
                }

                _editor.SetModified(_titleDocument, false);

                if (_ownerType == DataTypes.NoteInfo.OwnerType.Thought)
                {
                    var thoughtEntry = ((INoteStore)_brain).GetThought(_ownerId);

                    if (text != thoughtEntry.Thought.Title)
                    {
                        var name = thoughtEntry.Thought.Name;

                        if (Utilities.HasNamePrefix(name))
                        {
                            // The part of the old name before the old title is kept. For example,
                            // with name "12. Plan" and title "Plan", IndexOf gives 4, so the new
                            // title "Goals" becomes "12. Goals".
                            text = name.Substring(0, name.IndexOf(thoughtEntry.Thought.Title)) + text;
                        }

                        ThoughtRenamer.Rename(_brain, _ownerId, thoughtEntry.Thought.Kind, text, thoughtEntry.Thought.Name, thoughtEntry.Thought.Title);
                        return;
                    }
                }
                else
                {
                    // Every owner type other than Thought is handled as a link here.
                    var linkEntry = ((INoteStore)_brain).GetLink(_ownerId, true);

                    // The store is only called when the title differs from the link's current
                    // title.
                    if (text != linkEntry.Link.Title)
                    {
                        ((INoteStore)_brain).SetLinkName(text, _ownerId);
                    }
                }
            }
        }

        void SaveLabel()
        {
            if (_isBrainNote && _editor.HasChanges(_labelDocument))
            {
                var text = _header.GetLabel();

                _editor.SetModified(_labelDocument, false);

                // Labels exist only for thoughts; any other owner type throws, with the type added
                // to the message.
                if (_ownerType == DataTypes.NoteInfo.OwnerType.Thought)
                {
                    var thoughtEntry = ((INoteStore)_brain).GetThought(_ownerId);

                    if (text != thoughtEntry.Thought.Label)
                    {
                        ((INoteStore)_brain).SetThoughtLabel(text, _ownerId);
                    }
                }
                else
                {
                    throw new Exception(DecryptString("ÙðîöÈÊ\u0094×£«µ»þ\u0096\u0084\u009C\u008Fnm0y{SIA\u001A))?&8\nK\u0014\u0016ò§àúò\u008EÞÙ×Ê¡¥\u00A0û\u0096\u0090\u0080\u0092Ä&", "bocU è7UI~Löá\u008B") + $"{_ownerType}");
                }
            }
        }

        void UpdateImageFolder()
        {
            // Brain notes, and file notes at the Normal location, use the images folder inside the
            // notes folder, joined by a separator string. Other file notes use the images folder
            // name alone.
            if (_fileNote == null || _fileNote.Location == DataTypes.AttachmentLocation.Normal)
            {
                _view.ImageFolder = Paths.Folders.NotesFolder + DecryptString("Û", "") + Paths.Folders.ImagesFolder;
                return;
            }

            _view.ImageFolder = Paths.Folders.ImagesFolder;
        }

        void OnDocumentModeChanged()
        {
            // The toolbar is rebuilt on the application thread, because this can be called while a
            // note is loading.
            Application.ExecuteOnApplicationThread(() =>
            {
                _toolbar.Rebuild(true);
            }, true);

            _view.IsPlainText = _editor.Mode == DocumentMode.PlainText;
        }

        public void ClearBackground()
        {
            // Passing default values for the image and both rectangles removes any background
            // picture from the view.
            _view.SetBackground(default(SKImage), default(SKRect), default(SKRect), default);
        }

        internal void CloseNote()
        {
            // Pending body, title and label edits must be saved while the owner fields still
            // identify the note; they are cleared below.
            SaveAll();
            SetTrackingEnabled(false);
            ClearBackground();
            _header.Reset();

            // The mode is compared before it is reset, so toolbar and view listeners are only told
            // when it really changes.
            var modeChanged = _editor.Mode != DocumentMode.Markdown;
            _editor.Mode = DocumentMode.Markdown;
            _ownerId = Guid.Empty;
            _ownerType = DataTypes.NoteInfo.OwnerType.None;
            _fileNote = null;

            // This must run after _fileNote is nulled so the brain-note image folder is chosen.
            UpdateImageFolder();

            if (modeChanged)
            {
                OnDocumentModeChanged();
            }
        }

        internal void ShowText(string text)
        {
            // CloseNote leaves the owner empty, so this text is not stored as a note and
            // TakeSnapshot ignores it.
            CloseNote();

            _editor.SetText(_bodyDocument, text);
            _editor.ReadOnly = true;
        }

        internal void OpenFile(FileNote fileNote)
        {
            SaveAll();

            var sameNote = false;
            // A null current file note never matches, so opening a different or first file always
            // counts as a new note.
            if (_fileNote?.Id == fileNote.Id)
            {
                _editor.HasChanges(_bodyDocument);
                sameNote = true;
            }

            SetTrackingEnabled(false);

            // Stays false until the read-only check below succeeds; if FileInfo throws, the file
            // is shown but _isLoaded remains false.
            _isLoaded = false;
            DocumentMode mode;
            // The lower-cased extension decides the mode: one value gives Markdown, anything else
            // gives plain text.
            if (System.IO.Path.GetExtension(fileNote.FilePath).ToLower() == DecryptString("?u{", ""))
            {
                mode = DocumentMode.Markdown;
            }
            else
            {
                mode = DocumentMode.PlainText;
            }

            var modeChanged = _editor.Mode != mode;
            _editor.Mode = mode;

            // Relative paths in the file are resolved against the file's own directory.
            _editor.SetBaseDirectory(_bodyDocument, System.IO.Directory.GetParent(fileNote.FilePath).FullName);
            var text = ReadFile(fileNote.FilePath);

            // When the same file is reopened and its disk text equals the editor text, the editor
            // content is left as it is and only the background is cleared.
            if (sameNote && text == _editor.GetText(_bodyDocument))
            {
                // No change
                ClearBackground();
            }
            else
            {
                // Else update it.
                ClearBackground();
                // The header is reset only when the body is replaced.
                _header.Reset();
                _editor.SetText(_bodyDocument, text);
            }

            _ownerId = fileNote.OwnerId;
            _ownerType = fileNote.OwnerType;
            _fileNote = fileNote;

            UpdateImageFolder();

            if (modeChanged)
            {
                OnDocumentModeChanged();
            }

            _header.Refresh();
            // Editing is allowed by default and is turned off below only when the file has the
            // read-only attribute.
            _editor.ReadOnly = false;

            try
            {
                var x = new System.IO.FileInfo(fileNote.FilePath);
                if (x.IsReadOnly)
                {
                    _editor.ReadOnly = true;
                }

                _isLoaded = true;
            }
            catch (Exception ex)
            {
                CalsaVia.Main.IxlerioLogger.Warn(Strings.Invariant.Format(DecryptString(",\u0008\u0014\u001BõøúõÏ\u0088ÈÓÉ°¢¼¾À\u0095\u008B\u0094\u0098)d|uY\u0007]A]7/q79F", "©OO!-ï)ºßR") + fileNote.FilePath + DecryptString("\u0080á", "\u0003l\u00129.oÕÀu4") + ex));
            }
        }

        /// <summary>Return the text or null</summary>
        string ReadFile(string path)
        {
            try
            {
                // Any read failure, such as a missing file or denied access, returns null instead
                // of throwing.
                using (var reader = new StreamReader(path, System.Text.Encoding.UTF8))
                    return reader.ReadToEnd();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Save (and overwrite) text</summary>
        void WriteFile(string path, string text)
        {
            /*
             * Try to write the note
             */
            if (System.IO.File.Exists(path))
            {
                try
                {
                    var fileInfo = new FileInfo(path);

                    // For an existing read-only file the user gets a warning naming the file, and
                    // nothing is written.
                    if (fileInfo.IsReadOnly == true)
                    {
                        MessageDialogs.Current.ShowWarning(Localization.Translate(DecryptString("iAH.:a\u0013/\u0016\u0004\0-éóâð", "+¾<\u0006÷\u001A>ëù4"), 0, false), Localization.Translate(DecryptString("MzrWO_Li/(#u0\u000C\u0011\u00131ëàêÜÈÄÊ", "÷\t²Z\u0087\u0099\"º"), System.IO.Path.GetFileName(path)));
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // If the attribute cannot be read, the failure is only logged and the write
                    // below is still tried.
                    CalsaVia.Main.IxlerioLogger.Warn(Strings.Invariant.Format(DecryptString(")\u000B\u0019äøûÿòÊ\u008BÕÜ´³§»»Ã\u0098\u0094\u0099d*a{pZ\nBL^2(t4\u0004I", "") + path + DecryptString("\u008E\u009B", "") + ex));
                }
            }

            try
            {
                // The file is overwritten, not appended to, and UTF8Encoding(true) writes a
                // byte-order mark first.
                using (var writer = new StreamWriter(path, false, new System.Text.UTF8Encoding(true)))
                    writer.Write(text);
            }
            catch (Exception ex)
            {
                // A failed write is logged and not thrown, so the caller does not learn that the
                // save failed.
                CalsaVia.Main.IxlerioLogger.Error(Strings.Invariant.Format(DecryptString("ý£\u00A0¼²ºÅ\u0098\u009CÚqhfr>QC\u0013", "cÙ÷\u0086¹#") + path + "" + ex));
            }
        }

        internal bool OpenNote(Guid ownerId, DataTypes.NoteInfo.OwnerType ownerType, bool force = false)
        {
            // An empty Guid is the "no owner" value that CloseNote sets, so it cannot be opened as
            // a note.
            if (ownerId == Guid.Empty)
            {
                throw new Exception(DecryptString("ÀëÿöðÒ\u008DØÔ£\u00ADð¹±\u0091\u0089\u0080Údfb7YPEW\u0014\u0004%?\"$DFR\u001AáëâµÐÌËÕýÒ¶¹\u00ADóËÉ\u0099\u0099\u008Drhu\u007F", "ý¸>\u008EõwFL:9¢"));
            }

            SaveAll();

            _editor.ReadOnly = false;

            var sameOwner = false;
            if (_ownerId == ownerId)
            {
                _editor.HasChanges(_bodyDocument);

                // During a save, or when forced, the current text is kept and the result only says
                // whether the body is non-blank.
                if (_isSaving | force)
                {
                    return !string.IsNullOrWhiteSpace(_editor.GetText(_bodyDocument));
                }

                sameOwner = true;
            }

            SetTrackingEnabled(false);

            _isLoaded = false;
            var modeChanged = _editor.Mode != DocumentMode.Markdown;

            try
            {
                // The time is updated only when the owner changes, so reloading the same note does
                // not postpone snapshots.
                if (_ownerId != ownerId)
                {
                    _ownerId = ownerId;
                    _ownerChangedUtc = DateTime.UtcNow;
                }

                _ownerType = ownerType;
                _fileNote = null;

                string text;
                // The store returns the note text; the id and date it also returns are not used
                // here.
                text = ((INoteStore)_brain).LoadNote(ownerId, ownerType, out var id, out var date, true);

                bool textChanged;

                _editor.Mode = DocumentMode.Markdown;
                // Relative links and images in the note resolve against that owner's note folder.
                _editor.SetBaseDirectory(_bodyDocument, _brain.GetNoteFolder(ownerId));

                _header.Load(ownerId, ownerType);

                // If the same owner's stored text equals the editor text, the body and its scroll
                // position are kept and only the header is refreshed.
                if (sameOwner && text == _editor.GetText(_bodyDocument))
                {
                    textChanged = false;
                    ClearBackground();
                    _header.Refresh();
                }
                else
                {
                    textChanged = true;
                    ClearBackground();
                    _header.Reset();
                    _editor.SetText(_bodyDocument, text);
                }

                _header.ShowTitle(ownerId, ownerType, false);
                _header.ShowLabel(ownerId, ownerType);
                _header.UpdateState(ownerId, ownerType, sameOwner, true);

                UpdateImageFolder();

                if (modeChanged)
                {
                    OnDocumentModeChanged();
                }

                if (textChanged)
                {
                    // Only a replaced body scrolls back to the top.
                    ScrollToTop(false);
                }

                _isLoaded = true;
                // Even after a successful load, editing depends on the store's CanEdit.
                _view.Editor.ReadOnly = !((INoteStore)_brain).CanEdit();
                MigrateLinkedImages();

                return !string.IsNullOrWhiteSpace(text);
            }
            catch (Exception ex)
            {
                CalsaVia.Main.IxlerioLogger.Error(Strings.Invariant.Format(DecryptString("\u0019\u0007\u0004\u0018\u001Eæ©äø¾ÉÃÒÞáåï¥¸\u0090\u009F\u009B\u0097f(}s|@D\\U9g#:8\u0006FQ\u000B\u001Eðäúü\u0082ÍÙÄß§\u00A0¶¾ÏÈª\u008E\u009E`|gsNF\u0015\u0016", "\u0002ÓCFGî") + ex.Message));
                // A failed load leaves the editor read-only, so partly loaded content cannot be
                // edited and saved over the note; the exception is then rethrown.
                _view.Editor.ReadOnly = true;
                throw;
            }
        }

        void MigrateLinkedImages()
        {
            var text = _editor.GetText(_bodyDocument);

            var imageNames = new System.Collections.Generic.List<string>();
            // Each legacy image reference is rewritten as group 1, a fixed separator, group 2 and
            // group 3. Group 2 is collected as the image name.
            var newText = LegacyImagePattern.Replace(text, m =>
            {
                imageNames.Add(m.Groups[2].Value);
                return m.Groups[1].Value + DecryptString("ä", "¢sÒâÒ\r\u0083A,") + m.Groups[2].Value + m.Groups[3].Value;
            });

            if (imageNames.Count > 0)
            {
                var noteFolder = _brain.GetNoteFolder(_ownerId);
                var imageFolder = System.IO.Path.Combine(noteFolder, Paths.Folders.NotesFolder, Paths.Folders.ImagesFolder);
                // The target images folder is created before any moves; this does nothing if it
                // already exists.
                System.IO.Directory.CreateDirectory(imageFolder);

                foreach (var imageName in imageNames)
                {
                    // The old location joins the images folder name directly to the image name,
                    // without a separator, so the file sits beside the folder and not inside it.
                    var oldPath =
                        System.IO.Path.Combine(noteFolder, Paths.Folders.NotesFolder, Paths.Folders.ImagesFolder + imageName);
                    if (System.IO.File.Exists(oldPath))
                    {
                        var newPath = System.IO.Path.Combine(imageFolder
                            , imageName);
                        // Each moved image is reported through OnImageInserted with its new path,
                        // the same way a freshly inserted image is.
                        System.IO.File.Move(oldPath, newPath);

                        OnImageInserted(null,
                            new ImageEventArgs(newPath));
                    }
                    else
                    {
                        // A missing source file is only logged; its reference in the text is still
                        // rewritten.
                        CalsaVia.Main.IxlerioLogger.Warn(Strings.Invariant.Format(DecryptString("»\u0093pna9IJORYc,84:F\u001A\u0015\u0008¢çÿã¾ÃÃÆÔ¥è®¢ý", ",tàtÈë") + oldPath));
                    }
                }

                // Save
                _editor.SetText(_bodyDocument, newText);

                ((INoteStore)_brain).SaveNote(_ownerId, _ownerType, newText
                    , false, DataTypes.ChangeSource.TextEdition);

                // The log line records how many references were rewritten, not how many files were
                // moved.
                CalsaVia.Main.IxlerioLogger.Info(Strings.Invariant.Format("ࢥؠᚖ᎟៙⧉񪜃Ṗ€" + imageNames.Count + DecryptString("z\u000C\u0001\u001C\u0006\u0011åè÷ý\u0080ÎÃÔÛ¦¹ñ±±Æ", "") + _brainId));
            }
        }

        public void RefreshLabel()
        {
            // Shows the label stored for the current owner again.
            _header.ShowLabel(_ownerId, _ownerType);
        }

        public void RefreshHeader()
        {
            if (_isBrainNote)
            {
                // The title is made visible only when both the header and the title are set to be
                // shown.
                _header.ShowTitle(_ownerId, _ownerType, _headerVisible && _titleVisible);
                _header.UpdateState(_ownerId, _ownerType, true, true);
            }
        }

        void TakeSnapshot()
        {
            // A snapshot needs a brain note with an owner that has been open for at least one
            // second, so a note that is just opening does not overwrite the snapshot of its owner.
            if ((DateTime.UtcNow - _ownerChangedUtc).TotalSeconds >= 1 && _fileNote == null && _ownerId != System.Guid.Empty)
            {
                Application.ExecuteOnApplicationThread(() =>
                {
                    // Each owner keeps one snapshot (surface, scroll offset, visible width and
                    // zoom), and a new one replaces the old.
                    _snapshots[_ownerId] = new EditorSnapshot(this._view.Surface, _scroller.Offset, _scroller.GetVisibleSize().Width, this._view.Zoom);
                }, true);
            }
        }
    }
}
