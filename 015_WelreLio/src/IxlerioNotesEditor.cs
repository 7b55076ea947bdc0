/*
 * Loads, shows and saves the note editor's content: a thought's or link's note from `_brain`, a
 * file attachment, or read-only text, and it writes edited names and labels back to `_brain`.
 * LoadNote, OpenAttachment and ShowText (through ClearNote) each first save pending edits, then
 * reset the shared state: `_thoughtID`, `_thoughtOrLinkKind`, `_attachment`, and the workspace
 * format and read-only flag. Each reapplies the document format only when that format actually
 * changed. Scroll positions are kept per thought in `_scrollStates` and restored after new text is
 * set, and zoom is clamped to 0.5–1.5 and stored both on `_brain` and in preferences.
 */
using System;
using System.IO;
using System.Text;
using Ixlerio.Widgets;
using Ixlerio.Workspaces;
using SkiaSharp;
using WelreLio.Core;
using WelreLio.Utilities;
using Xwt;

namespace WelreLio {
	public partial class IxlerioNotesEditor : VBox, IIxlerioNotesEditor {
		#region Methods
		/// <summary>
		/// Only the controller acts, and only when the workspace commits the name document. A blank
		/// name is rejected for thoughts by redisplaying the stored name, while a link may take a
		/// blank name.
		/// </summary>
		private void ChangeThoughtNameInternal() {
			if (_isController && _workspace.CommitChanges(_nameDocumentId)) {
				string newThoughtName = noteEditorView.getThoughtName();
				if (newThoughtName.Trim().Length == 0 && _thoughtOrLinkKind != ThoughtOrLinkKind.Link) {
					// The name is empty: We revert to the original name.
					noteEditorView.showThoughtName(_thoughtID, _thoughtOrLinkKind, false);
					return;
				}

				_workspace.ClearModified(_nameDocumentId);
				switch (_thoughtOrLinkKind) {
					case ThoughtOrLinkKind.Thought: {
						// We need to replace in the thought name the older alias with the new one
						DataLogicUtilities.ThoughtInfo t =
							_brain.getThoughtInfo(_thoughtID);

						// When the stored name carries an alias, only the alias part is replaced.
						// For instance, stored name "Project: Alpha" with alias "Alpha" and typed
						// "Beta" keeps the prefix up to IndexOf("Alpha") = 9 and gives "Project:
						// Beta".
						string oldAlias = t.Thought.Alias;
						string thoughtNameInDb = t.Thought.Name;
						if (newThoughtName != oldAlias) {
							if (ThoughtNameAlias.hasAlias(thoughtNameInDb)) {
								newThoughtName = thoughtNameInDb.Substring(0,
									thoughtNameInDb.IndexOf(t.Thought.Alias)) +
									newThoughtName;
							}

							// The old name and alias are passed along with the new name so the
							// rename can update child views as well as the store.
							ThoughtRenaming.updateThoughtNameInDbWithChildrenViewUpdate(_brain,
								_thoughtID, t.Thought.Kind, newThoughtName, t.Thought.Name,
								t.Thought.Alias);
							break;
						}

						break;
					}
					default: {
						DataLogicUtilities.LinkInfo result =
							_brain.getLinkInfo(_thoughtID);

						// A link's edited name is compared with its stored Alias, and the store is
						// written only when they differ.
						string linkNameInDb = result.Link.Alias;
						if (newThoughtName != linkNameInDb) {
							_brain.updateLinkNameInDb(newThoughtName, _thoughtID);
						}

						break;
					}
				}
			}
		}

		/// <summary>
		/// Labels exist only for thoughts, and any other kind throws. The store is written only
		/// when the label text actually changed.
		/// </summary>
		private void ChangeThoughtLabelInternal() {
			if (!_isController || !_workspace.CommitChanges(_labelDocumentId)) return;

			string newLabelName = noteEditorView.getThoughtLabel();
			_workspace.ClearModified(_labelDocumentId);
			switch (_thoughtOrLinkKind) {
				case ThoughtOrLinkKind.Thought: {
					DataLogicUtilities.ThoughtInfo t = _brain.getThoughtInfo(_thoughtID);

					if (newLabelName != t.Thought.Label) {
						_brain.updateThoughtLabelNameInDb(newLabelName,
							_thoughtID);
					}

					break;
				}
				default: {
					throw new Exception("Should not be getting label for kind: " + _thoughtOrLinkKind);
				}
			}
		}
		#endregion

		/// <summary>
		/// With no attachment or an internal one, the title joins the page part and the editor part
		/// with a decoded separator, while an external attachment shows only the editor part.
		/// </summary>
		private void UpdateWindowTitle() {
			if (_attachment == null || _attachment.Location == AttachmentLocation.Internal) {
				_textEditor.TitleText = NoteEditorTitles.Texts.PageTitlePart + DecodeString("µ", "²Ø\u0093{S{") + NoteEditorTitles.Texts.EditorTitlePart;
				return;
			}

			_textEditor.TitleText = NoteEditorTitles.Texts.EditorTitlePart;
		}

		private void ApplyDocumentFormat() {
			// The toolbar refresh is marshalled to the application thread, and the plain-text flag
			// then follows the workspace format.
			Xwt.Application.ExecuteOnApplicationThread(() => {
				_formattingToolbar.Refresh(true);
			}, true);
			_textEditor.IsPlainText = _workspace.Format == DocumentFormat.PlainText;
		}

		public void ClearBackgroundImage() {
			_textEditor.SetBackgroundImage(null, SKRect.Empty, SKRect.Empty, 0f);
		}

		/// <summary>
		/// Resets the editor to an empty native-format state with no thought and no attachment,
		/// saving any pending edits first.
		/// </summary>
		internal void ClearNote() {
			SaveIfModified();
			ShowEditor(false);
			ClearBackgroundImage();
			noteEditorView.resetScrollPosition();
			bool formatChanged = _workspace.Format != DocumentFormat.Native;
			_workspace.Format = DocumentFormat.Native;
			_thoughtID = Guid.Empty;
			_thoughtOrLinkKind = ThoughtOrLinkKind.None;
			_attachment = null;
			UpdateWindowTitle();
			if (formatChanged) {
				ApplyDocumentFormat();
			}
		}

		internal void ShowText(string text) {
			// ClearNote runs first so pending edits are saved and state is reset before the text
			// is replaced, and the read-only flag is set last so ClearNote cannot undo it.
			ClearNote();
			_workspace.SetText(_noteDocumentId, text);
			_workspace.IsReadOnly = true;
		}

		internal void OpenAttachment(NoteAttachment attachment) {
			SaveIfModified();
			bool sameAttachment = false;
			DocumentFormat format;
			string text;
			// With no current attachment the nullable id is null and never equals the new id, so
			// sameAttachment stays false.
			Guid? currentId = _attachment?.Id;
			Guid newId = attachment.Id;
			if (currentId == newId) {
				_workspace.CommitChanges(_noteDocumentId);
				sameAttachment = true;
			}

			ShowEditor(false);
			_isLoaded = false;
			// The lower-cased file extension is matched against one decoded extension: a match
			// loads the file as native format, and anything else loads as plain text.
			if (Path.GetExtension(attachment.FilePath).ToLower() == DecodeString("\u0004\\\\", "ÍhÕ\u001ET6á")) {
				format = DocumentFormat.Native;
			} else {
				format = DocumentFormat.PlainText;
			}

			bool formatChanged = _workspace.Format != format;
			_workspace.Format = format;
			// The folder containing the attachment file becomes the document's base folder.
			_workspace.SetBaseFolder(_noteDocumentId, Directory.GetParent(attachment.FilePath).FullName);
			text = ReadFile(attachment.FilePath);
			// Reopening the same attachment with unchanged text keeps the current text and scroll
			// position. Otherwise the view scrolls to the top and the text is replaced.
			if (sameAttachment && text == _workspace.GetText(_noteDocumentId)) {
				ClearBackgroundImage();
			} else {
				ClearBackgroundImage();
				noteEditorView.resetScrollPosition();
				_workspace.SetText(_noteDocumentId, text);
			}

			_thoughtID = attachment.ThoughtId;
			_thoughtOrLinkKind = attachment.ThoughtKind;
			_attachment = attachment;
			UpdateWindowTitle();
			if (formatChanged) {
				ApplyDocumentFormat();
			}

			noteEditorView.refreshView();
			// The document is writable unless the file's read-only attribute is set. If reading
			// the attributes throws, the error is logged and `_isLoaded` stays false.
			_workspace.IsReadOnly = false;
			try {
				FileInfo fileInfo = new FileInfo(attachment.FilePath);
				if (fileInfo.IsReadOnly) {
					_workspace.IsReadOnly = true;
				}

				_isLoaded = true;
			} catch (Exception ex) {
				Log.Warn(TextUtils.Invariant.Format(DecodeString("\u001E\u001A\n\u0015\u0007\nìãýºÆÍÛÂÔª¬ò«\u0085\u0086\u008AØ\u0093jgk9SSOAYc%7x", "Ð½òÙ|·Í7c$\u000EI") + attachment.FilePath + DecodeString("Ã!", "") + ex, Array.Empty<object>()), 1722);
			}
		}

		/// <summary>
		/// Reads the whole file as UTF-8, and any failure returns null instead of throwing.
		/// </summary>
		private string ReadFile(string path) {
			try {
				string text;
				using (StreamReader reader = new StreamReader(path, Encoding.UTF8)) {
					text = reader.ReadToEnd();
				}

				return text;
			} catch (Exception) {
				return null;
			}
		}

		/// <summary>
		/// A file marked read-only triggers a warning dialog and is not written. If checking its
		/// attributes fails, the error is logged and the write is still tried.
		/// </summary>
		private void WriteFile(string path, string text) {
			if (File.Exists(path)) {
				try {
					FileInfo fileInfo = new FileInfo(path);
					if (fileInfo.IsReadOnly) {
						DesktopApp.Dialogs.ShowWarning(
							Localizer.GetText(DecodeString("\u0085µ¼º®Í¯\u0083\u008AouZ|hOO", ""), 0, false),
							Localizer.GetText(DecodeString("bGABX*?\u00040\u0005\u0010@'\u0019âîÞöóßëÝ×§", "\u0088#;:ÈK"), new string[] { Path.GetFileName(path) }));
						return;
					}
				} catch (Exception ex) {
					Log.Warn(TextUtils.Invariant.Format(DecodeString("", "Ù¾âÄ?Î\u0086³jð") + path + DecodeString("#\0", "UÒA¯>OYÐ\u0015ÇùÃ×¼ûÒ\u000C¿") + ex, Array.Empty<object>()), 1750);
				}
			}

			try {
				// Overwrites the file (append false) as UTF-8 with a byte-order mark, and write
				// errors are logged, not thrown.
				using (StreamWriter writer = new StreamWriter(path, false, new UTF8Encoding(true))) {
					writer.Write(text);
				}
			} catch (Exception ex) {
				Log.Error(TextUtils.Invariant.Format(DecodeString("", "") + path + DecodeString("-9;GQSRN1%<4[H", "gG¬±£Ú±\u0014¡Dv") + ex, Array.Empty<object>()), 1761);
			}
		}

		internal bool LoadNote(Guid thoughtId, ThoughtOrLinkKind kind, bool force = false) {
			// An empty id is rejected outright.
			if (thoughtId == Guid.Empty) {
				throw new Exception(DecodeString("{^(#;/B\u0005\u001F\u0016\u001A¥âüîÄÛ\u008FÐÒ¶ë\u0095¬\u0089\u0083À°\u0091t\u007Fk9\r\u0007MTP/j\u001D7>\u0002(\u0019\u000Böð¸¾¾ÌÂÀÎ¤©«", ""));
			}

			SaveIfModified();
			_workspace.IsReadOnly = false;
			bool sameThought = false;
			// Reloading the current thought commits its edits first. With `_skipReload` or force
			// set, it returns early without reloading, reporting whether the current text is
			// non-blank.
			if (_thoughtID == thoughtId) {
				_workspace.CommitChanges(_noteDocumentId);
				if (_skipReload | force) {
					return !string.IsNullOrWhiteSpace(_workspace.GetText(_noteDocumentId));
				}

				sameThought = true;
			}

			ShowEditor(false);
			_isLoaded = false;
			bool formatChanged = _workspace.Format != DocumentFormat.Native;
			try {
				// `_loadTime` is reset only when the thought changes, so SaveScrollPosition's
				// one-second guard applies only just after switching thoughts.
				if (_thoughtID != thoughtId) {
					_thoughtID = thoughtId;
					_loadTime = DateTime.UtcNow;
				}

				_thoughtOrLinkKind = kind;
				_attachment = null;
				string text;
				bool textReplaced;
				string notePath;
				DateTime modifiedTime;
				text = _brain.getNoteText(thoughtId, kind, out notePath, out modifiedTime, true);
				_workspace.Format = DocumentFormat.Native;
				_workspace.SetBaseFolder(_noteDocumentId, _brain.getNoteFolder(thoughtId));
				noteEditorView.setThought(thoughtId, kind);
				// Unchanged text for the same thought is kept as is and only the view is
				// refreshed, so scroll and caret are not disturbed.
				if (sameThought && text == _workspace.GetText(_noteDocumentId)) {
					textReplaced = false;
					ClearBackgroundImage();
					noteEditorView.refreshView();
				} else {
					textReplaced = true;
					ClearBackgroundImage();
					noteEditorView.resetScrollPosition();
					_workspace.SetText(_noteDocumentId, text);
				}

				noteEditorView.showThoughtName(thoughtId, kind, false);
				noteEditorView.showThoughtDetails(thoughtId, kind);
				noteEditorView.showThoughtContext(thoughtId, kind, sameThought, true);
				UpdateWindowTitle();
				if (formatChanged) {
					ApplyDocumentFormat();
				}

				// The saved scroll position is restored only when the text was replaced.
				if (textReplaced) {
					RestoreScrollPosition(false);
				}

				_isLoaded = true;
				// The editor is read-only whenever `_brain` reports it cannot write.
				_textEditor.Options.IsReadOnly = !_brain.canWrite();
				return !string.IsNullOrWhiteSpace(text);
			} catch (Exception ex) {
				// On failure the error is logged, the editor is made read-only and the exception
				// is rethrown, leaving `_isLoaded` false.
				Log.Error(TextUtils.Invariant.Format(DecodeString("S}JFT\\\u001F2\"t7\r\u0008\u0014WS¥ÿöîÕÁÁÑ\u009D¶®³½\u008F\u0089\u0082\u008CÜidv|\u000C\u0007]TJ*$6x;\u000F\u001E\u0015\u0019îìô¹¾àÔÐß±¼¦¹³ÞË", "Ïnõà>=D?Æf\u0008\u000BÅ\u0092") + ex.Message, Array.Empty<object>()), 1839);
				_textEditor.Options.IsReadOnly = true;
				throw;
			}
		}

		public void RefreshThoughtDetails() {
			noteEditorView.showThoughtDetails(_thoughtID, _thoughtOrLinkKind);
		}

		public void RefreshThoughtHeader() {
			if (_isController) {
				// The name is shown as editable only if editing is allowed and the name field has
				// focus.
				noteEditorView.showThoughtName(_thoughtID, _thoughtOrLinkKind, _canEditName && _isNameFocused);
				noteEditorView.showThoughtContext(_thoughtID, _thoughtOrLinkKind, true, true);
			}
		}

		private void SaveScrollPosition() {
			// Nothing is saved within one second of loading, for attachments, or when no thought
			// is loaded.
			if ((DateTime.UtcNow - _loadTime).TotalSeconds < 1d || _attachment != null || _thoughtID == Guid.Empty) {
				return;
			}

			Xwt.Application.ExecuteOnApplicationThread(() => {
				// The state is captured on the application thread and stored under the thought id,
				// replacing any earlier entry.
				ScrollState state = new ScrollState(_textEditor.FirstVisibleLine, _scrollView.VerticalOffset,
					_scrollView.GetVisibleRect().Width, _textEditor.CaretPosition);
				_scrollStates[_thoughtID] = state;
			}, true);
		}

		private void ResetSelection() {
			_textEditor.SetSelection(_workspace.GetCaretPosition(_noteDocumentId), _workspace.GetCaretPosition(_noteDocumentId), false);
		}

		public void RestoreScrollPosition(bool withAnim = false) {
			float offset;
			// Because && binds tighter than ||, this goes to the top for any attachment, or when
			// the preference is off and no animation is asked for.
			if (_attachment != null || !DesktopApp.Preferences.RestoreNoteScrollPosition && !withAnim) {
				ResetSelection();
				offset = 0f;
			} else {
				SKRect visibleRect = _scrollView.GetVisibleRect();
				if (_scrollStates.ContainsKey(_thoughtID)) {
					ScrollState state = _scrollStates[_thoughtID];
					// At the same viewport width the saved pixel offset is reused. At another
					// width lines may wrap differently, so the offset is taken from the saved
					// first visible line's current top instead.
					if (visibleRect.Width == state.ViewportWidth) {
						offset = state.VerticalOffset;
					} else if (state.FirstVisibleLine == 0) {
						offset = 0f;
					} else {
						SKRect lineRect = _textEditor.GetLineRect(new TextPosition(state.FirstVisibleLine, 0));
						if (lineRect == SKRect.Empty) {
							ResetSelection();
							offset = 0f;
						} else {
							offset = lineRect.Top;
						}
					}

					// The saved caret is restored only if it still lies inside the document.
					// Otherwise the selection falls back to the workspace caret.
					if (!_workspace.IsBeyondEnd(state.Caret.Line, state.Caret.Column, false, false)) {
						_textEditor.MoveCaret(state.Caret, false);
					} else {
						ResetSelection();
					}
				} else {
					ResetSelection();
					offset = 0f;
				}
			}

			Xwt.Application.ExecuteOnApplicationThread(() => {
				if (WidgetUtils.IsOnScreen(_editorFrame)) {
					_textEditor.WasPositioned = true;
					// This scrolls only when the editor frame is on screen. For instance, offset
					// 120 with frame height 400 targets the rect (0, 120, 1, 520).
					_scrollView.ScrollTo(new SKRect(0f, offset, 1f, offset + (float)_editorFrame.ScreenBounds.Height));
				}
			}, true);
		}

		internal void SetTextSize(int textSize) {
			_textEditor.SetFontSize(textSize);
		}

		/// <summary>
		/// One popup is tracked per button, so presses while it is open are ignored. The popup
		/// works in values shifted by 0.5: zoom 1.0 appears as 0.5, and the 0.5–1.5 zoom range
		/// appears as 0–1.
		/// </summary>
		public static void AttachZoomPopup(ZoomButton zoomButton) {
			ZoomPopup popup = null;
			zoomButton.Pressed += (sender, e) => {
				if (popup != null && popup.IsOpen) {
					return;
				}

				IxlerioNotesEditor editor = FindEditor(zoomButton);
				if (editor == null) {
					return;
				}

				popup = new ZoomPopup(editor, editor.ZoomFactor - 0.5, value => {
					editor.ZoomFactor = value + 0.5;
				});
				Point location = DesktopApp.ScreenPositions.GetScreenLocation(zoomButton);
				location.Y += zoomButton.ScreenBounds.Height;
				popup.Location = location;
				popup.Show();
			};
		}

		private static IxlerioNotesEditor FindEditor(ZoomButton zoomButton) {
			// The editor is looked up three parents above the button. Any other layout gives null,
			// and the press does nothing.
			return zoomButton.Parent.Parent.Parent as IxlerioNotesEditor;
		}

		public double ZoomFactor {
			// A nonzero zoom stored on `_brain` wins, and otherwise the preference value is used.
			get {
				if (_brain != null) {
					if (_brain.NoteZoomFactor != 0d) {
						return _brain.NoteZoomFactor;
					}

					return DesktopApp.Preferences.NoteZoomFactor;
				}

				return DesktopApp.Preferences.NoteZoomFactor;
			}
			set {
				// Zoom is clamped and stored only when `_brain` exists, for example 2.0 becomes
				// 1.5. ApplyZoom runs in every case.
				if (_brain != null) {
					double zoom = value;
					if (zoom < 0.5) {
						zoom = 0.5;
					}

					if (zoom > 1.5) {
						zoom = 1.5;
					}

					_brain.NoteZoomFactor = zoom;
					DesktopApp.Preferences.NoteZoomFactor = zoom;
				}

				ApplyZoom();
			}
		}
	}
}
