/*
 * Loads, shows, clears and saves notes text in a Skia-based editor view, and keeps the window
 * title, the plain-text flag and the pinned preview in step with what is loaded. _load_notes and
 * _load_file follow the same sequence: clean up, flush pending edits when the same document is
 * reopened, clear and redraw, choose the format, set the base directory, and replace the text and
 * undo history only when the content differs. The current thought id, the owner mode and the
 * loaded file object are shared state that _update_title, _refresh_pinned and ClearAndRedrawPinned
 * read, so loaders set them before calling those methods. A per-thought cache of PinnedPreview
 * objects lets the pinned preview return to an earlier scroll position.
 */
using System;
using System.IO;
using System.Text;
using SkiaSharp;
using Xwt;
using Ixlerio.Notes;
using Ixlerio.Components;
using WelreLio.Editing;
using WelreLio.Editing.Controllers;
using WelreLio.Models;
using WelreLio.Models.Nodes;
using WelreLio.Models.Notes;
using WelreLio.Models.Resources;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.UI;

namespace WelreLio.Notes
{
	public partial class WelreLioTypeSkiaView : Xwt.VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Writes the label entry into the model only after pending edits flush successfully. A
		/// blank label is refused except in ThoughtType mode, and the selection is shown again
		/// instead. For a thought whose name has a tag, the part of the name before the old tag is
		/// kept and the new text is appended: name "Plan #a" with tag "#a" and new text "#b"
		/// becomes "Plan #b". Links only get their label replaced.
		/// </summary>
		private void _thoughtLabelEntry_changed()
		{
			if (__x__x_xxx__x_x_x_xx_x_)
			{
				if (__x_xxxxxxx_x___x_xx___.FlushEdits(_x___xxx_xx_xxxx_x___xxx))
				{
					var novo = __x__x_x__xx_x____x_x__x.GetLabelText();
					if (novo.Trim().Length == 0 && _command_mode != NotesOwnerKind.ThoughtType)
					{
						__x__x_x__xx_x____x_x__x.UpdateSelection(_current_thought, _command_mode, false);
					}
					else
					{
						__x_xxxxxxx_x___x_xx___.Touch(_x___xxx_xx_xxxx_x___xxx);
						if (_command_mode == NotesOwnerKind.Thought)
						{
							var tn = _xxxx__x_x____x___xx____.GetThoughtNode(_current_thought);
							// Comparing against the current tag skips writes that would change
							// nothing.
							if (novo != tn.Thought.Tag)
							{
								var nome = tn.Thought.Name;
								if (ThoughtNames.HasTag(nome))
								{
									novo = nome.Substring(0, nome.IndexOf(tn.Thought.Tag)) + novo;
								}
								ThoughtEditing.SetLabel(_xxxx__x_x____x___xx____, _current_thought, tn.Thought.Kind, novo, tn.Thought.Name, tn.Thought.Tag);
							}
						}
						else
						{
							var ln = _xxxx__x_x____x___xx____.GetLinkNode(_current_thought);
							if (novo != ln.Link.Tag)
							{
								_xxxx__x_x____x___xx____.SetLinkLabel(novo, _current_thought);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Uses the same flush-then-touch order as the label handler and renames only when the text
		/// differs from the current label; any mode other than Thought throws with the mode as its
		/// message.
		/// </summary>
		private void _thoughtNameEntry_changed()
		{
			if (__x__x_xxx__x_x_x_xx_x_)
			{
				if (__x_xxxxxxx_x___x_xx___.FlushEdits(__xxx___xx____xxxxxxxx__))
				{
					var novo = __x__x_x__xx_x____x_x__x.GetNameText();
					__x_xxxxxxx_x___x_xx___.Touch(__xxx___xx____xxxxxxxx__);
					if (_command_mode == NotesOwnerKind.Thought)
					{
						var tn = _xxxx__x_x____x___xx____.GetThoughtNode(_current_thought);
						if (novo != tn.Thought.Label)
						{
							_xxxx__x_x____x___xx____.RenameThought(novo, _current_thought);
						}
					}
					else
					{
						throw new Exception(string.Format("{0}", _command_mode));
					}
				}
			}
		}

		private void _update_title()
		{
			// When no file is loaded or the file is attached, an extra middle part goes between
			// the prefix and the notes text; other files get the notes text alone.
			if (__x__x________x_x_x_xx__ == null || __x__x________x_x_x_xx__.Kind == NotesFileKind.Attached)
			{
				_xxxx_x_x__xx_x____x_x__.Title = TitleText.Prefix + DecodeString("3", "Æê46Àñ\u0017\u0010ë\"\u0086%V") + TitleText.Notes;
				return;
			}
			_xxxx_x_x__xx_x____x_x__.Title = TitleText.Notes;
		}

		private void _on_format_changed()
		{
			// The toolbar refresh is posted to the application thread, while IsPlainText is set
			// immediately from the current format.
			Xwt.Application.ExecuteOnApplicationThread(() =>
			{
				__x___xx_xx__x_x_xx_x__x.RefreshToolbar(true);
			}, true);
			_xxxx_x_x__xx_x____x_x__.IsPlainText = __x_xxxxxxx_x___x_xx___.Format == EditorFormat.PlainText;
		}

		public void ClearPreview()
		{
			// Null content with empty rects and zero hides the preview.
			_xxxx_x_x__xx_x____x_x__.ShowPreview(null, SKRect.Empty, SKRect.Empty, 0f);
		}

		/// <summary>
		/// Resets the view to empty rich text with no owner.
		/// </summary>
		internal void _clear_document()
		{
			CleanUpOnHide();
			ClearAndRedraw(false);
			ClearPreview();
			__x__x_x__xx_x____x_x__x.ResetUndo();
			// The check is made before Format is forced to Rich, so _on_format_changed runs only
			// on a real switch.
			var format_changed = !(__x_xxxxxxx_x___x_xx___.Format == EditorFormat.Rich);
			__x_xxxxxxx_x___x_xx___.Format = EditorFormat.Rich;
			// These are cleared before _update_title so the title takes the no-file branch.
			_current_thought = Guid.Empty;
			_command_mode = NotesOwnerKind.None;
			__x__x________x_x_x_xx__ = null;
			_update_title();
			if (format_changed)
			{
				_on_format_changed();
			}
		}

		/// <summary>
		/// Shows the given text read-only after a full clear, tied to no thought or file.
		/// </summary>
		internal void _show_text(string text)
		{
			_clear_document();
			__x_xxxxxxx_x___x_xx___.SetText(_x_______x_xxxxxxxxxxx__, text);
			__x_xxxxxxx_x___x_xx___.IsReadOnly = true;
		}

		internal void _load_file(NotesFile setup)
		{
			CleanUpOnHide();
			var was_empty = false;
			EditorFormat wrapper;
			string by;
			// When the same file is opened again, pending edits are flushed and was_empty marks
			// that the current text may be kept.
			if (__x__x________x_x_x_xx__?.Id == setup.Id)
			{
				__x_xxxxxxx_x___x_xx___.FlushEdits(_x_______x_xxxxxxxxxxx__);
				was_empty = true;
			}
			ClearAndRedraw(false);
			// The flag stays false during loading and becomes true only after the read-only check
			// succeeds.
			__x__xx_xx_xxxx__x__xx_ = false;
			var fileExtension = Path.GetExtension(setup.Path);
			var clr = fileExtension.ToLower();
			// Only the one extension tested here, compared in lower case, selects Rich; every
			// other extension gives PlainText.
			if (clr == DecodeString("Uïí", "Aí($·^\u0015"))
			{
				wrapper = EditorFormat.Rich;
			}
			else
			{
				wrapper = EditorFormat.PlainText;
			}
			var nextAdd = !(__x_xxxxxxx_x___x_xx___.Format == wrapper);
			__x_xxxxxxx_x___x_xx___.Format = wrapper;
			__x_xxxxxxx_x___x_xx___.SetBaseDirectory(_x_______x_xxxxxxxxxxx__, Directory.GetParent(setup.Path).FullName);
			by = _load_as_string(setup.Path);
			// Text and undo history are kept when the same file is reloaded with identical
			// contents; otherwise undo is reset before the new text is set.
			if (was_empty && by == __x_xxxxxxx_x___x_xx___.GetText(_x_______x_xxxxxxxxxxx__))
			{
				ClearPreview();
			}
			else
			{
				ClearPreview();
				__x__x_x__xx_x____x_x__x.ResetUndo();
				__x_xxxxxxx_x___x_xx___.SetText(_x_______x_xxxxxxxxxxx__, by);
			}
			_current_thought = setup.ThoughtId;
			_command_mode = setup.Mode;
			__x__x________x_x_x_xx__ = setup;
			_update_title();
			if (nextAdd)
			{
				_on_format_changed();
			}
			__x__x_x__xx_x____x_x__x.DoneWithTypingSelection();
			// Editing is enabled first and then disabled again if the file's attribute is
			// read-only.
			__x_xxxxxxx_x___x_xx___.IsReadOnly = false;

			try
			{
				var fi = new FileInfo(setup.Path);
				if (fi.IsReadOnly)
					__x_xxxxxxx_x___x_xx___.IsReadOnly = true;
				__x__xx_xx_xxxx__x__xx_ = true;
			}
			catch (Exception e)
			{
				// If FileInfo fails, a warning is logged and the flag stays false.
				_xx_x_______x_x_xx___x_x.Warn(LogFormat.Format(DecodeString("8üè÷éÔÎÁÛ\u009C¤¯¥¬¶\u0088\u008AÔ\u0089fku5pHAM\u001B1=1#;E\u0003\u0015Z", "") + setup.Path + DecodeString("WT", "Ñ«-Â\u00A0\r5") + string.Format("{0}", e), Array.Empty<object>()), 1722);
			}
		}

		/// <summary>
		/// Reads the whole file as UTF-8; any exception yields null rather than propagating.
		/// </summary>
		private string _load_as_string(string path)
		{
			try
			{
				using (var r = new StreamReader(path, Encoding.UTF8))
				{
					return r.ReadToEnd();
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Refuses to overwrite an existing read-only file, showing an error and returning without
		/// writing. If the attribute check itself throws, a warning is logged and the write is
		/// still attempted.
		/// </summary>
		private void _save_as_string(string fn, string str)
		{
			if (File.Exists(fn))
			{
				try
				{
					FileInfo fi1 = new FileInfo(fn);
					if (fi1.IsReadOnly == true)
					{
						Dialogs.ShowError(Localization.GetText(DecodeString("4\n\réÿºÞÐÛßÅê¬¸¿¿", " î\u000FS\u0019"), 0, false), Localization.GetText(DecodeString("ûÐ¨¹±µ\u0096¿\u0099\u0092\u0089(_qzFf^[G\u0003%??", "\u001AÈßõ\u0092ÉÚ/%"), new string[] { Path.GetFileName(fn) }));
						return;
					}
				}
				catch (Exception exc)
				{
					_xx_x_______x_x_xx___x_x.Warn(LogFormat.Format("Unable to save the file '" + fn + DecodeString("M^", "d\u0011\u0015ìçp") + string.Format("{0}", exc), Array.Empty<object>()), 1750);
				}
			}

			try
			{
				// Overwrites rather than appends, and UTF8Encoding(true) writes a byte order mark;
				// write failures are logged, not thrown.
				using (StreamWriter w = new StreamWriter(fn, false, new UTF8Encoding(true)))
				{
					w.Write(str);
				}
			}
			catch (Exception exc)
			{
				_xx_x_______x_x_xx___x_x.Error(LogFormat.Format(DecodeString("\u000B52\u000E\u000C\u0014W\nê¬àû×Í\u008FÂÒä", "") + fn + DecodeString("ÐÚÞcuw~R]YXP\u007Fl", "Þ\u00AD«¸Æ¦î=æ\u0086Y") + string.Format("{0}", exc), Array.Empty<object>()), 1761);
			}
		}

		internal bool _load_notes(Guid doc_id, NotesOwnerKind mode, bool force_save = false)
		{
			// An empty id is rejected before any state changes.
			if (doc_id == Guid.Empty)
			{
				throw new Exception(DecodeString("\n190\n\u0018S\u0016îéë¶óËß×Êà¡¡§ü¤\u009F\u0098\u009C.BcehZ\n\u001C\u0018\\'!8{.\u0006\u0011\u0013;èüçã\u0089\u0081\u008FßÓ·¿·¸\u0084", ""));
			}
			CleanUpOnHide();
			__x_xxxxxxx_x___x_xx___.IsReadOnly = false;
			var was_empty = false;
			// Reopening the current document flushes edits; with _keep_loaded or force_save it
			// returns early, reporting only whether the text is non-blank, and reloads nothing.
			if (_current_thought == doc_id)
			{
				__x_xxxxxxx_x___x_xx___.FlushEdits(_x_______x_xxxxxxxxxxx__);
				if (_keep_loaded | force_save)
				{
					return !string.IsNullOrWhiteSpace(__x_xxxxxxx_x___x_xx___.GetText(_x_______x_xxxxxxxxxxx__));
				}
				was_empty = true;
			}
			ClearAndRedraw(false);
			__x__xx_xx_xxxx__x__xx_ = false;
			// Captured before Format is forced to Rich further down, so the format handler runs
			// only on a real switch.
			var set_to_brain = !(__x_xxxxxxx_x___x_xx___.Format == EditorFormat.Rich);
			try
			{
				// The timestamp is renewed only when switching documents; _refresh_pinned ignores
				// the first second after it.
				if (_current_thought != doc_id)
				{
					_current_thought = doc_id;
					___x_____x___x_xx_x_x_x = DateTime.UtcNow;
				}
				_command_mode = mode;
				// Clearing the file makes the title and pinned-preview logic treat this as notes
				// rather than a file.
				__x__x________x_x_x_xx__ = null;
				string str;
				bool was_reset;
				DateTime last_modified_stamp;
				str = _xxxx__x_x____x___xx____.LoadNotes(doc_id, mode, out var matching_path, out last_modified_stamp, true);
				__x_xxxxxxx_x___x_xx___.Format = EditorFormat.Rich;
				__x_xxxxxxx_x___x_xx___.SetBaseDirectory(_x_______x_xxxxxxxxxxx__, _xxxx__x_x____x___xx____.GetNotesDirectory(doc_id));

				__x__x_x__xx_x____x_x__x.PrepareForNotes(doc_id, mode);
				// Same reuse rule as _load_file: identical text keeps undo history, and different
				// text resets undo and replaces the content.
				if (was_empty && str == __x_xxxxxxx_x___x_xx___.GetText(_x_______x_xxxxxxxxxxx__))
				{
					was_reset = false;
					ClearPreview();
					__x__x_x__xx_x____x_x__x.DoneWithTypingSelection();
				}
				else
				{
					was_reset = true;

					ClearPreview();
					__x__x_x__xx_x____x_x__x.ResetUndo();
					__x_xxxxxxx_x___x_xx___.SetText(_x_______x_xxxxxxxxxxx__, str);
				}

				__x__x_x__xx_x____x_x__x.UpdateSelection(doc_id, mode, false);
				__x__x_x__xx_x____x_x__x.CommitSelection(doc_id, mode);
				__x__x_x__xx_x____x_x__x.UpdateTitle(doc_id, mode, was_empty, true);

				_update_title();
				if (set_to_brain)
				{
					_on_format_changed();
				}
				// The pinned preview is redrawn only when the text was replaced.
				if (was_reset)
				{
					ClearAndRedrawPinned(false);
				}
				__x__xx_xx_xxxx__x__xx_ = true;

				_xxxx_x_x__xx_x____x_x__.ActiveEditor.IsReadOnly = !_xxxx__x_x____x___xx____.CanEdit();

				return !string.IsNullOrWhiteSpace(str);
			}
			catch (Exception exc)
			{
				_xx_x_______x_x_xx___x_x.Error(LogFormat.Format(DecodeString("ìÐÑÓ£©ô¯\u008DÉ\u009C\u0098\u009Fb-9;QLDCW++s(\u0004\t\u000B\u0019\u0013èò²ôÏÃË\u0099\u009C°«§±±\u0081Í\u0090\u0092pkstzB\u0003\u0014~:*5'*\u000C\u0003\u001D@¡", "³\u0091\u001FFpN´ó³í¿V") + exc.Message, Array.Empty<object>()), 1839);
				_xxxx_x_x__xx_x____x_x__.ActiveEditor.IsReadOnly = true;
				throw;
			}
		}

		public void ProvideSaveProtocol()
		{
			__x__x_x__xx_x____x_x__x.CommitSelection(_current_thought, _command_mode);
		}

		public void ProvideReloadProtocol()
		{
			// The third argument is true only when both flags are set.
			if (__x__x_xxx__x_x_x_xx_x_)
			{
				__x__x_x__xx_x____x_x__x.UpdateSelection(_current_thought, _command_mode, _xxxx__xx__x___x__x_xx && _xxxx__x___x_x_xx_);
				__x__x_x__xx_x____x_x__x.UpdateTitle(_current_thought, _command_mode, true, true);
			}
		}

		private void _refresh_pinned()
		{
			// Skips the first second after a thought switch, any loaded file, and the case with no
			// thought.
			if ((DateTime.UtcNow - ___x_____x___x_xx_x_x_x).TotalSeconds < 1 || __x__x________x_x_x_xx__ != null || _current_thought == Guid.Empty)
			{
				return;
			}

			// Builds the preview on the application thread at the current client width and stores
			// it under the current thought, replacing any earlier entry.
			Xwt.Application.ExecuteOnApplicationThread(() =>
			{
				var itvsc = new PinnedPreview(_xxxx_x_x__xx_x____x_x__.PreviewRenderer, _xxx__xx_xx___xx_x_xxxx_.PlexView, _xxx__xx_xx___xx_x_xxxx_.GetClientRect().Width, _xxxx_x_x__xx_x____x_x__.PreviewOptions);
				_x_x_xxx__xxx____x__xx_x[_current_thought] = itvsc;
			}, true);
		}

		private void _ClearAndRedrawPinned()
		{
			_xxxx_x_x__xx_x____x_x__.RedrawPinned(__x_xxxxxxx_x___x_xx___.IsShown(_x_______x_xxxxxxxxxxx__), __x_xxxxxxx_x___x_xx___.IsShown(_x_______x_xxxxxxxxxxx__), false);
		}

		public void ClearAndRedrawPinned(bool sync_with_top_window = false)
		{
			SKRect wandering_rect;
			float position_top;
			// Loaded files, and a disabled pinned preview without sync, get a plain redraw at top
			// 0.
			if (__x__x________x_x_x_xx__ != null || !AppSettings.ShowPinnedPreview && !sync_with_top_window)
			{
				_ClearAndRedrawPinned();
				position_top = 0;
			}
			else
			{
				wandering_rect = _xxx__xx_xx___xx_x_xxxx_.GetClientRect();

				if (_x_x_xxx__xxx____x__xx_x.ContainsKey(_current_thought))
				{
					var cache = _x_x_xxx__xxx____x__xx_x[_current_thought];
					// A cached entry at the same width reuses its Top, and a zero scroll offset
					// gives 0; otherwise the top comes from the bounds at the cached offset, and
					// empty bounds fall back to a redraw at 0.
					if (wandering_rect.Width == cache.Width)
						position_top = cache.Top;
					else if (cache.ScrollOffset == 0)
						position_top = 0;
					else
					{
						var inside_bounds = _xxxx_x_x__xx_x____x_x__.GetBounds(new ScrollPosition(cache.ScrollOffset, 0));
						if (inside_bounds == SKRect.Empty)
						{
							_ClearAndRedrawPinned();
							position_top = 0;
						}
						else
							position_top = inside_bounds.Top;
					}

					// The cached snapshot is shown only while the editor does not report it stale.
					if (!__x_xxxxxxx_x___x_xx___.IsSnapshotStale(cache.Snapshot.ThinkingImage, cache.Snapshot.InformationImage, false, false))
					{
						_xxxx_x_x__xx_x____x_x__.ShowSnapshot(cache.Snapshot, false);
					}
					else
						_ClearAndRedrawPinned();
				}
				else
				{
					_ClearAndRedrawPinned();
					position_top = 0;
				}
			}

			Xwt.Application.ExecuteOnApplicationThread(() =>
			{
				if (WidgetState.IsVisible(_notes_widget))
				{
					_xxxx_x_x__xx_x____x_x__.PinnedPreviewShown = true;
					// The band runs from position_top over the widget's screen height: top 120 and
					// height 400 give 120 to 520, one unit wide.
					_xxx__xx_xx___xx_x_xxxx_.SetThinkingBounds(new SKRect(0, position_top, 1, position_top + (float)_notes_widget.ScreenBounds.Height));
				}
			}, true);
		}

		internal void _update_history(int value)
		{
			_xxxx_x_x__xx_x____x_x__.SetHistorySize(value);
		}

		public static void AttachPopOut(NotesButton button)
		{
			// Each button captures its own window, so a second request while it is open is
			// ignored.
			DetachedNotesWindow window = null;

			button.OpenRequested += (sender, e) =>
			{
				if (window != null && window.IsOpen)
					return;

				var current_window = GetNotesEditor(button);
				if (current_window == null)
					return;

				// The window receives the stored value minus 0.5 and its callback adds 0.5 back: a
				// stored 1.5 shows as 1.0, and a reported 2.0 is stored as 2.5.
				window = new DetachedNotesWindow(current_window, current_window._xx___x__x_xx_x__x_x___x - 0.5, (value) =>
				{
					current_window._xx___x__x_xx_x__x_x___x = value + 0.5;
				});

				Point loc = WidgetPositions.GetScreenLocation(button);
				// Places the window just below the button.
				loc.Y += button.ScreenBounds.Height;
				window.Location = loc;
				window.Show();
			};
		}

		private static WelreLioTypeSkiaView GetNotesEditor(NotesButton button)
		{
			// Returns null when the widget three parents up is not this view type.
			return button.Parent.Parent.Parent as WelreLioTypeSkiaView;
		}
	}
}
