/*
 * Loads, shows, saves and resets the notes editor, whose content is either a thought's or link's
 * notes held by a LocalBrain or a notes file opened from disk. LoadNotes and OpenFile each run
 * FlushEdits, stop watching and clear _xx_x_xx_xx_xxx___xx___, then swap editor mode, base folder,
 * text, target and title, and set that flag again only once loading succeeds. SaveNotes, SaveName
 * and SaveLabel each check a dirty flag on one section of _x_x__xx__xxxxxxx_xx_xx, clear it, and
 * push changed text to the brain or the open file. currentThoughtId, currentTarget, the open file
 * in _x__xx_xxx__x_xxxx_xxx_x and isSaving are shared by all of these paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixlerio.Editing;
using Ixlerio.Text;
using SkiaSharp;
using WelreLio.Data;
using WelreLio.Model;
using WelreLio.Utilities;
using WelreLio.Utilities.Logging;
using Xwt;
using ChangeSource = WelreLio.Data.DataTypes.ChangeSource;
using FileSource = WelreLio.Data.DataTypes.FileSource;
using NotesTarget = WelreLio.Data.DataTypes.NoteKinds.NotesTarget;

namespace WelreLio.Notes
{
    public partial class NotesEditorPanel : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Acts only when the body section is dirty and no save is already running. The text is
        /// read before the dirty flag is cleared. The target is the brain when __x_xxxx_xx_x_xx__x
        /// is set, otherwise the open file, and with neither an exception is thrown.
        /// </summary>
        private void SaveNotes() {
            if (_x_x__xx__xxxxxxx_xx_xx.IsDirty(___xx_x___xx__xxxxxx____) && !isSaving) {
                string text = _x_x__xx__xxxxxxx_xx_xx.GetText(___xx_x___xx__xxxxxx____);
                _x_x__xx__xxxxxxx_xx_xx.SetDirty(___xx_x___xx__xxxxxx____, false);
                if (__x_xxxx_xx_x_xx__x) {
                    // While isSaving is true, a LoadNotes call for the same thought returns early
                    // instead of reloading the editor over the text being saved.
                    isSaving = true;
                    try {
                        ((LocalBrain)_________xx__x__x_x__xx_).SaveNotes(currentThoughtId, currentTarget, text, false, ChangeSource.NotesEditor);
                    }
                    finally {
                        // The finally block resets the flag even when the brain's SaveNotes
                        // throws, so later saves and loads are not blocked.
                        isSaving = false;
                    }
                }
                else {
                    if (_x__xx_xxx__x_xxxx_xxx_x != null) {
                        // WriteFile reports failures only through a message or the log, so this
                        // path never throws for I/O errors.
                        WriteFile(_x__xx_xxx__x_xxxx_xxx_x.Path, text);
                        return;
                    }
                    throw new Exception(DecodeString("ÁæâíÙ\u0087ÊÚß¶§´¶«Æ\u009E\u009C\u0094vfu8qC[QIb+5w:\u000C\u001E\u0007\u0003", ""));
                }
            }
        }

        /// <summary>
        /// Acts only in brain mode when the name section is dirty. A blank name for anything but a
        /// link is rejected by reloading the labels from the brain, and the dirty flag is left set.
        /// Thoughts and links are renamed only when the text differs from the stored EditableLabel.
        /// </summary>
        private void SaveName() {
            if (__x_xxxx_xx_x_xx__x && _x_x__xx__xxxxxxx_xx_xx.IsDirty(__x_xx_xx_x_xx___xxxx_x_)) {
                string editorText = ________x____x.GetNameText();
                if (editorText.Trim().Length == 0 && currentTarget != NotesTarget.Link) {
                    ________x____x.LoadLabels(currentThoughtId, currentTarget, false);
                    return;
                }
                _x_x__xx__xxxxxxx_xx_xx.SetDirty(__x_xx_xx_x_xx___xxxx_x_, false);
                if (currentTarget == NotesTarget.Thought) {
                    Lookups.ThoughtResult thoughtResult = ((LocalBrain)_________xx__x__x_x__xx_).FindThought(currentThoughtId);
                    if (editorText != thoughtResult.Thought.EditableLabel) {
                        string name = thoughtResult.Thought.Name;
                        if (TextHelper.HasValue(name)) {
                            // The editor shows only EditableLabel, which sits at the end of Name,
                            // so the part of Name before it is kept. For example, Name "Proj:
                            // Alpha", EditableLabel "Alpha" and typed "Beta" give IndexOf 6 and
                            // the new name "Proj: Beta".
                            editorText = name.Substring(0, name.IndexOf(thoughtResult.Thought.EditableLabel)) + editorText;
                        }
                        ThoughtNaming.Rename(_________xx__x__x_x__xx_, currentThoughtId, thoughtResult.Thought.Kind, editorText, thoughtResult.Thought.Name, thoughtResult.Thought.EditableLabel);
                        return;
                    }
                }
                else {
                    // For link targets, currentThoughtId holds the link's id.
                    Lookups.LinkResult linkResult = ((LocalBrain)_________xx__x__x_x__xx_).FindLink(currentThoughtId, true);
                    if (editorText != linkResult.Link.EditableLabel) {
                        ((LocalBrain)_________xx__x__x_x__xx_).RenameLink(editorText, currentThoughtId);
                    }
                }
            }
        }

        /// <summary>
        /// Same dirty-check pattern as SaveName, but only thought labels can be saved. Any other
        /// target throws with the target's value appended to the message. The label is written only
        /// when it differs from the stored one.
        /// </summary>
        private void SaveLabel() {
            if (__x_xxxx_xx_x_xx__x && _x_x__xx__xxxxxxx_xx_xx.IsDirty(__xxxxx__x__xxxx_x__xxx)) {
                string text = ________x____x.GetLabelText();
                _x_x__xx__xxxxxxx_xx_xx.SetDirty(__xxxxx__x__xxxx_x__xxx, false);
                if (currentTarget == NotesTarget.Thought) {
                    Lookups.ThoughtResult thoughtResult = ((LocalBrain)_________xx__x__x_x__xx_).FindThought(currentThoughtId);
                    if (text != thoughtResult.Thought.Label) {
                        ((LocalBrain)_________xx__x__x_x__xx_).SetThoughtLabel(text, currentThoughtId);
                        return;
                    }
                }
                else {
                    throw new Exception(DecodeString("\u000B>\u0010\u0004\u001A\u001C¢åñõûÉ\u008CÀÒ®½£²ý\u008A\u008E\u0084\u009Cs(gwmTN\\\u0019&(<u2\u000C\u0004\\\u000C\u0017éøóóÖ\u0089ÄÎÎ\u00A0öó", "k8\r§") + $"{currentTarget}");
                }
            }
        }

        private void UpdateTitle() {
            if (_x__xx_xxx__x_xxxx_xxx_x == null || _x__xx_xxx__x_xxxx_xxx_x.Source == FileSource.Internal) {
                // With no file open, or an internal one, the title joins the folder name, a
                // DecodeString result and the file prefix. An external file shows only the prefix.
                ____x__x_xxxx______x_xxx.Title = Paths.NoteFiles.FolderName + DecodeString("º", "déïWÐ2I\u008Dþ$8\u0098") + Paths.NoteFiles.FilePrefix;
                return;
            }
            ____x__x_xxxx______x_xxx.Title = Paths.NoteFiles.FilePrefix;
        }

        /// <summary>
        /// Callers run this only when the mode actually changed. The canvas invalidation is
        /// marshalled to the application thread, and PlainTextLayout follows whether the mode is
        /// Plain.
        /// </summary>
        private void ApplyEditorMode() {
            Application.ExecuteOnApplicationThread(() => {
                _x_xx____x____xxx_x____x.Invalidate(true);
            }, true);
            ____x__x_xxxx______x_xxx.PlainTextLayout = _x_x__xx__xxxxxxx_xx_xx.Mode == EditorMode.Plain;
        }

        public void ClearPreview() {
            ____x__x_xxxx______x_xxx.SetPreview(null, SKRect.Empty, SKRect.Empty, 0f);
        }

        internal void Clear() {
            // FlushEdits runs while the old thought, target and file are still set, before they
            // are reset below.
            FlushEdits();
            SetWatching(false);
            ClearPreview();
            ________x____x.Clear();
            // The mode is compared before being forced to Rich, so ApplyEditorMode runs only on a
            // real switch.
            bool modeChanged = _x_x__xx__xxxxxxx_xx_xx.Mode != EditorMode.Rich;
            _x_x__xx__xxxxxxx_xx_xx.Mode = EditorMode.Rich;
            currentThoughtId = Guid.Empty;
            currentTarget = NotesTarget.None;
            _x__xx_xxx__x_xxxx_xxx_x = null;
            UpdateTitle();
            if (modeChanged) {
                ApplyEditorMode();
            }
        }

        /// <summary>
        /// Clear runs first, so the shown text replaces any loaded notes. The editor is then
        /// locked, because there is no thought or file to save to.
        /// </summary>
        internal void ShowText(string text) {
            Clear();
            _x_x__xx__xxxxxxx_xx_xx.SetText(___xx_x___xx__xxxxxx____, text);
            _x_x__xx__xxxxxxx_xx_xx.IsReadOnly = true;
        }

        internal void OpenFile(NotesFile file) {
            FlushEdits();
            bool sameFile = false;
            EditorMode mode;
            string text;
            if (_x__xx_xxx__x_xxxx_xxx_x?.Id == file.Id) {
                _x_x__xx__xxxxxxx_xx_xx.IsDirty(___xx_x___xx__xxxxxx____);
                sameFile = true;
            }
            SetWatching(false);
            _xx_x_xx_xx_xxx___xx___ = false;
            // Lower-casing makes the extension test case-insensitive. Only the one matching
            // extension opens in Rich mode, and every other file is Plain.
            if (Path.GetExtension(file.Path).ToLower() == DecodeString("Pèè", "Ú*ë\u008Dq")) {
                mode = EditorMode.Rich;
            } else {
                mode = EditorMode.Plain;
            }
            bool modeChanged = _x_x__xx__xxxxxxx_xx_xx.Mode != mode;
            _x_x__xx__xxxxxxx_xx_xx.Mode = mode;
            // The base folder is set to the file's parent directory, taken from the full path.
            _x_x__xx__xxxxxxx_xx_xx.SetBaseFolder(___xx_x___xx__xxxxxx____, Directory.GetParent(file.Path).FullName);
            // ReadFile returns null on any read error, and that null is what gets compared and
            // passed to SetText.
            text = ReadFile(file.Path);
            // Reopening the same file with unchanged text keeps the editor content and the header
            // state, and only drops the preview.
            if (sameFile && text == _x_x__xx__xxxxxxx_xx_xx.GetText(___xx_x___xx__xxxxxx____)) {
                ClearPreview();
            } else {
                ClearPreview();
                ________x____x.Clear();
                _x_x__xx__xxxxxxx_xx_xx.SetText(___xx_x___xx__xxxxxx____, text);
            }
            currentThoughtId = file.ThoughtId;
            currentTarget = file.Target;
            _x__xx_xxx__x_xxxx_xxx_x = file;
            UpdateTitle();
            if (modeChanged) {
                ApplyEditorMode();
            }
            ________x____x.Refresh();
            // Read-only is cleared first, then set again only if the file's attribute says so.
            _x_x__xx__xxxxxxx_xx_xx.IsReadOnly = false;
            try {
                var fileInfo = new FileInfo(file.Path);
                if (fileInfo.IsReadOnly) {
                    _x_x__xx__xxxxxxx_xx_xx.IsReadOnly = true;
                }
                // The flag is set only when the attribute check succeeded. On an exception it
                // stays false and only a warning is logged.
                _xx_x_xx_xx_xxx___xx___ = true;
            } catch (Exception ex) {
                _x___x_xx_xxxxxx___xxx__.Warning(LogText.Format(DecodeString("¾{ithkOBZ\u001B%,$#7\u000B\u000BS\u0008äéë»òÊÇË\u0099³³¯¡¹Ã\u0085\u0097Ø", "#Ì¸S\u00023Ø\u0080") + file.Path + DecodeString("pq", "È*ãsu©Þª{\u009B¼\u0097/´0»") + $"{ex}"));
            }
        }

        /// <summary>
        /// Reads the whole file as UTF-8 and turns any exception into a null result.
        /// </summary>
        private string ReadFile(string path) {
            try {
                using StreamReader streamReader = new StreamReader(path, System.Text.Encoding.UTF8);
                return streamReader.ReadToEnd();
            }
            catch (Exception) {
                return null;
            }
        }

        private void WriteFile(string path, string text) {
            // An existing read-only file is refused with a localized warning to the user, and
            // nothing is written.
            if (File.Exists(path)) {
                try {
                    var fileInfo = new FileInfo(path);
                    if (fileInfo.IsReadOnly) {
                        Messages.Default.ShowWarning(Localization.GetText(DecodeString("£\u009F\u0086\u0094q$TjmI_`R6%5", "%t5\u0018Èë\u009E¿"), 0, false), Localization.GetText("xxx_xxx__xxxx_xx_x__", new string[] { Path.GetFileName(path) }));
                        return;
                    }
                }
                catch (Exception ex) {
                    // If the attribute check itself fails, the failure is only logged and the
                    // write is still attempted.
                    _x___x_xx_xxxxxx___xxx__.Warning(LogText.Format(DecodeString("uO] <'3\u000E\u0006O\u0011\u0018ðÿû÷Ç\u0087ÜÐÝ§ç¾¶³\u009FÍ\u0087\u008Fb~t8p@\r", "") + path + DecodeString("l}", "") + $"{ex}"));
                }
            }
            try {
                using StreamWriter streamWriter = new StreamWriter(path, append: false, new System.Text.UTF8Encoding(encoderShouldEmitUTF8Identifier: true));
                streamWriter.Write(text);
            }
            catch (Exception ex2) {
                _x___x_xx_xxxxxx___xxx__.Error(LogText.Format(DecodeString("ý£\u00A0¼²ºÅ\u0098\u009CÚqhfr>QC\u0013", "ÚÆò'fï\u008A\u0005îRá\u009FÝ") + path + DecodeString("¨¢¶øÜÈ×É´®¡»æÃ", "c\u009BO:o") + $"{ex2}"));
            }
        }

        /// <summary>
        /// Returns whether the loaded notes contain any non-whitespace text. An empty id is
        /// rejected outright.
        /// </summary>
        internal bool LoadNotes(Guid thoughtId, NotesTarget target, bool force = false) {
            if (thoughtId == Guid.Empty) {
                throw new Exception("??");
            }
            FlushEdits();
            _x_x__xx__xxxxxxx_xx_xx.IsReadOnly = false;
            bool sameThought = false;
            if (currentThoughtId == thoughtId) {
                _x_x__xx__xxxxxxx_xx_xx.IsDirty(___xx_x___xx__xxxxxx____);
                // A reload of the current thought during a save, or with force set, returns at
                // once, and the result reflects the text already in the editor.
                if (isSaving || force) {
                    return !string.IsNullOrWhiteSpace(_x_x__xx__xxxxxxx_xx_xx.GetText(___xx_x___xx__xxxxxx____));
                }
                sameThought = true;
            }
            SetWatching(false);
            _xx_x_xx_xx_xxx___xx___ = false;
            bool modeChanged = _x_x__xx__xxxxxxx_xx_xx.Mode != EditorMode.Rich;
            try {
                if (currentThoughtId != thoughtId) {
                    currentThoughtId = thoughtId;
                    // The timestamp moves only when the thought changes. CacheLayout uses it to
                    // skip snapshots within one second of a switch.
                    _x_xxxxx__x__x__xx__ = DateTime.UtcNow;
                }
                currentTarget = target;
                // Brain notes and an open file are exclusive, so the file reference is dropped
                // here.
                _x__xx_xxx__x_xxxx_xxx_x = null;
                bool textChanged;
                string text = ((LocalBrain)_________xx__x__x_x__xx_).GetNotes(thoughtId, target, out string _, out DateTime _, true);
                _x_x__xx__xxxxxxx_xx_xx.Mode = EditorMode.Rich;
                _x_x__xx__xxxxxxx_xx_xx.SetBaseFolder(___xx_x___xx__xxxxxx____, _________xx__x__x_x__xx_.GetNotesFolder(thoughtId));
                ________x____x.Bind(thoughtId, target);
                // If the same thought's stored text equals the editor text, the content is kept
                // and the header is only refreshed. Otherwise the header is cleared and the text
                // is replaced, and ResetView runs afterwards.
                if (sameThought && text == _x_x__xx__xxxxxxx_xx_xx.GetText(___xx_x___xx__xxxxxx____)) {
                    textChanged = false;
                    ClearPreview();
                    ________x____x.Refresh();
                }
                else {
                    textChanged = true;
                    ClearPreview();
                    ________x____x.Clear();
                    _x_x__xx__xxxxxxx_xx_xx.SetText(___xx_x___xx__xxxxxx____, text);
                }
                ________x____x.LoadLabels(thoughtId, target, false);
                ________x____x.UpdateHeader(thoughtId, target);
                ________x____x.UpdateLayout(thoughtId, target, sameThought, true);
                UpdateTitle();
                if (modeChanged) {
                    ApplyEditorMode();
                }
                if (textChanged) {
                    ResetView(false);
                }
                _xx_x_xx_xx_xxx___xx___ = true;
                // Editability comes from the brain's CanEditNotes after the load, overriding the
                // earlier reset at the top.
                ____x__x_xxxx______x_xxx.Document.IsReadOnly = !((LocalBrain)_________xx__x__x_x__xx_).CanEditNotes();
                // This may rewrite and re-save the notes just loaded.
                MoveReferencedFiles();
                return !string.IsNullOrWhiteSpace(text);
            }
            catch (Exception ex) {
                // On failure the document is locked before rethrowing, so partly loaded content
                // cannot be edited.
                _x___x_xx_xxxxxx___xxx__.Error(LogText.Format("? " + ex.Message));
                ____x__x_xxxx______x_xxx.Document.IsReadOnly = true;
                throw;
            }
        }

        /// <summary>
        /// Each match of the _xxx__xx__xx_xxxx___xx pattern has group 2 taken as a file name and is
        /// rewritten as group1 + a DecodeString result + group2 + group3. Each named file moves
        /// from root/FolderName/(prefix+name) into a root/FolderName/prefix subfolder under its
        /// bare name. For example, prefix "p" and name "a.png" move root/F/pa.png to
        /// root/F/p/a.png.
        /// </summary>
        private void MoveReferencedFiles() {
            string text = _x_x__xx__xxxxxxx_xx_xx.GetText(___xx_x___xx__xxxxxx____);
            var filesToMove = new List<string>();
            string newText = _xxx__xx__xx_xxxx___xx.Replace(text, match => {
                filesToMove.Add(match.Groups[2].Value);
                return match.Groups[1].Value + DecodeString("Ô", "ÔÏT\u0003\u00A0") + match.Groups[2].Value + match.Groups[3].Value;
            });
            if (filesToMove.Count > 0) {
                string root = _________xx__x__x_x__xx_.GetNotesFolder(currentThoughtId);
                string targetFolder = Path.Combine(root, Paths.NoteFiles.FolderName, Paths.NoteFiles.FilePrefix);
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(targetFolder);
                foreach (string fileName in filesToMove) {
                    string filePath = Path.Combine(root, Paths.NoteFiles.FolderName, Paths.NoteFiles.FilePrefix + fileName);
                    if (File.Exists(filePath)) {
                        string newFilePath = Path.Combine(targetFolder, fileName);
                        File.Move(filePath, newFilePath);
                        // Each moved file is announced through the same handler used for newly
                        // created files.
                        OnFileCreated(null, new FileCreatedEventArgs(newFilePath));
                    }
                    else {
                        // A missing source file is only logged, and its reference in the text is
                        // still rewritten.
                        _x___x_xx_xxxxxx___xxx__.Warning(LogText.Format(DecodeString("Ìæäòí\u0085ÅÞÛ¦\u00ADï°´\u0088\u008EÒ\u008E`{/xrP\u000BTV5)*u=\u0017J", "Ö34Dzé\u008Dw") + filePath));
                    }
                }
                // The rewritten text is applied and saved only when at least one reference
                // matched.
                _x_x__xx__xxxxxxx_xx_xx.SetText(___xx_x___xx__xxxxxx____, newText);
                ((LocalBrain)_________xx__x__x_x__xx_).SaveNotes(currentThoughtId, currentTarget, newText, false, ChangeSource.NotesEditor);
                _x___x_xx_xxxxxx___xxx__.Info(LogText.Format(DecodeString("o_BP!l24\u0005H\t\u001F\u0005áï²", "") + $"{filesToMove.Count}" + " files written (x_xx_xx_xxx_x)" + $"{__xx_x_x_xxx_x___xx_xxx_}"));
            }
        }

        public void UpdateHeader() {
            ________x____x.UpdateHeader(currentThoughtId, currentTarget);
        }

        public void RefreshLabels() {
            if (__x_xxxx_xx_x_xx__x) {
                // Label reloading and layout run only in brain mode.
                ________x____x.LoadLabels(currentThoughtId, currentTarget, _xx_xxxxxxxxxx_xxxx_xxx_ && _x______x_xxxxxxx___xx);
                ________x____x.UpdateLayout(currentThoughtId, currentTarget, true, true);
            }
        }

        private void CacheLayout() {
            // Skips when a file is open, when no thought is loaded, or within one second of
            // switching thoughts.
            if ((DateTime.UtcNow - _x_xxxxx__x__x__xx__).TotalSeconds < 1 || _x__xx_xxx__x_xxxx_xxx_x != null || currentThoughtId == Guid.Empty) {
                return;
            }
            Application.ExecuteOnApplicationThread(() => {
                LayoutSnapshot snapshot = new LayoutSnapshot(____x__x_xxxx______x_xxx.Canvas, __x__xx_xxx_xxxxx___xx__.Theme, __x__xx_xxx_xxxxx___xx__.GetViewSize().Width, ____x__x_xxxx______x_xxx.Zoom);
                // Snapshots are stored per thought id, and each new one replaces the previous
                // entry.
                __xx___xx__x___x__xx__x_[currentThoughtId] = snapshot;
            }, true);
        }

        private void RestoreSelection() {
            // Passing the caret as both start and end gives an empty selection at the caret.
            ____x__x_xxxx______x_xxx.Select(_x_x__xx__xxxxxxx_xx_xx.GetCaret(___xx_x___xx__xxxxxx____), _x_x__xx__xxxxxxx_xx_xx.GetCaret(___xx_x___xx__xxxxxx____), false);
        }
    }
}
