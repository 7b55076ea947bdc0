/*
 * Keeps per-note scroll and selection state in pageCaches, handles the zoom value and its popup,
 * and classifies and acts on a clicked text position. RefreshPageCache snapshots the current view
 * into an entry keyed by CurrentId, and RestoreScrollPosition later reads its Width, ScrollTop,
 * TopLine and Selection back. It reuses the pixel offset only when the width is unchanged and
 * otherwise recomputes it from TopLine. Zoom is clamped, stored on the service, and turned by
 * ApplyZoom into an integer value and padding for Organizer. ResolveNoteKind combines three probes
 * into one NoteKind, which ActivateAt then dispatches on.
 */
using ICSharpCode.SharpZipLib.Zip;
using Ixlerio;
using Ixlerio._x_x__xxx_x_xx_xx_x_x_x;
using Ixlerio.____xxxxxx__x___x__x___;
using SkiaSharp;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xwt;
using Widget = Xwt.Widget;

namespace WelreLio.NotesEditor
{
	public partial class NotesEditorControl : VBox, IIxlerioNotesEditor
	{
		private void RefreshPageCache()
		{
			// Does nothing when the previous refresh was less than one second ago, when a
			// ViewState is set, or when no note is current (CurrentId is Guid.Empty).
			if ((DateTime.UtcNow - lastRefresh).TotalSeconds < 1 || ViewState != null || CurrentId == Guid.Empty)
			{
				return;
			}

			// The entry is built and stored on the application thread because it reads the view's
			// bounds, and it overwrites any earlier entry for the same id.
			Application.ExecuteOnApplicationThread(() =>
			{
				var elements = new PageCacheEntry(Organizer.___xxxxxx_x___x_xxxxxx_x, wrapperView.__x___xxx___xx__x_x__x__, wrapperView._xxx_x____xxx_xxx_x_x_x_().Width, Organizer._xxx_____x___xxxx_xxx);
				pageCaches[CurrentId] = elements;
			}, true);
		}

		private void ResetPageView()
		{
			Organizer._xxxx_xx_____xx____xxxx_(Layout.__x_xxxx_xxx_xx_x__xxxx(NodeId), Layout.__x_xxxx_xxx_xx_x__xxxx(NodeId), false);
		}

		public void RestoreScrollPosition(bool force = false)
		{
			float y;
			// Because && binds tighter than ||, a set ViewState always resets the view, even with
			// force; otherwise it resets only when RememberScrollPosition is off and force is
			// false.
			if (ViewState != null || !AppSettings.NoteSettings.RememberScrollPosition && !force)
			{
				ResetPageView();
				y = 0;
			}
			else
			{
				var bounds = wrapperView._xxx_x____xxx_xxx_x_x_x_();
				if (pageCaches.ContainsKey(CurrentId))
				{
					var elements = pageCaches[CurrentId];
					// An unchanged width means the cached pixel offset still points at the same
					// content; with a different width the offset is taken from where the cached
					// TopLine now lies.
					if (bounds.Width == elements.Width)
					{
						y = elements.ScrollTop;
					}
					else
					{
						if (elements.TopLine == 0)
						{
							y = 0;
						}
						else
						{
							var rectangle = Organizer.____x_x_xxx___xx___x__x(new _xxx_xx__x__xx__xxxx(elements.TopLine, 0));
							// An empty rectangle means the top line could not be located, so the
							// view falls back to the top.
							if (rectangle == SKRect.Empty)
							{
								ResetPageView();
								y = 0;
							}
							else
							{
								y = rectangle.Top;
							}
						}
					}

					// The cached selection is reapplied only when this check on its two ends
					// returns false; otherwise the view is reset, and the y computed above is
					// kept.
					if (!Layout._xxx_xx_xx_xxxx_xxx___x_(elements.Selection._x__x_x___xxx___x_x_x_x_, elements.Selection.__x__x_x__xxxx__xx__xx_, false, false))
					{
						Organizer._x___x____x_x__x____x__x(elements.Selection, false);
					}
					else
					{
						ResetPageView();
					}
				}
				else
				{
					ResetPageView();
					y = 0;
				}
			}

			// Scrolling is skipped when the body is not laid out yet; the requested rectangle runs
			// from y down by the body's screen height, with a width of 1.
			Application.ExecuteOnApplicationThread(() =>
			{
				if (WidgetLayout.IsLaidOut(BodyWidget))
				{
					Organizer.____xxx_x_xxxxx__x_____x = true;
					wrapperView.____xx_x_x________xxx__x(new SKRect(0, y, 1, y + (float)(BodyWidget.ScreenBounds.Height)));
				}
			}, true);
		}

		internal void OnLevelChanged(int level)
		{
			Organizer._______xx_x_x_x________x(level);
		}

		public static void AttachPopupHandler(ZoomLabel label)
		{
			// A single popup variable is shared by every click on this label, so clicking while it
			// is showing does nothing.
			ZoomPopup popup = null;
			label.Clicked += (sender, args) =>
			{
				if (popup != null && popup.IsShowing)
				{
					return;
				}

				var editor = GetOwnerEditor(label);
				if (editor == null)
				{
					return;
				}

				// The popup works on the zoom shifted down by 0.5 and adds 0.5 back when it
				// reports a value, so a zoom of 1.0 shows as 0.5.
				popup = new ZoomPopup(editor, editor.Zoom - 0.5, v =>
				{
					editor.Zoom = v + 0.5;
				});

				// Places the popup directly below the label.
				var location = AppSettings.WidgetHelper.GetScreenLocation(label);
				location.Y += label.ScreenBounds.Height;
				popup.Location = location;
				popup.Show();
			};
		}

		private static NotesEditorControl GetOwnerEditor(ZoomLabel label)
		{
			// Yields null when the third ancestor is not a NotesEditorControl, which the click
			// handler treats as a no-op.
			return label.Parent.Parent.Parent as NotesEditorControl;
		}

		public double Zoom
		{
			// The service's NotesZoom is used only when a service exists and that value is
			// nonzero; otherwise DefaultZoom from the settings applies.
			get => Service != null ? ((BrainHost.BrainService)Service).NotesZoom != 0 ? ((BrainHost.BrainService)Service).NotesZoom : AppSettings.NoteSettings.DefaultZoom : AppSettings.NoteSettings.DefaultZoom;

			set
			{
				if (Service != null)
				{
					double zoom = value;
					// Clamps to the range 0.5 to 1.5, so 2.0 becomes 1.5, and saves the result
					// both on the service and as the default.
					if (zoom < 0.5)
					{
						zoom = 0.5;
					}

					if (zoom > 1.5)
					{
						zoom = 1.5;
					}

					((BrainHost.BrainService)Service).NotesZoom = zoom;
					AppSettings.NoteSettings.DefaultZoom = zoom;
				}

				// ApplyZoom runs even without a service, then reading the default zoom.
				ApplyZoom();
			}
		}

		public bool HasMatchingPages
		{
			get
			{
				// Walks every line from the selection's start line to its end line, inclusive, and
				// stops at the first line that passes.
				for (var i = Organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_; i <= Organizer._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_._xxxx__x___xxx_x__x___x_; i++)
				{
					if (Layout.__x_xxxxx_x__xxxxxxx___x(i))
					{
						return true;
					}
				}

				return false;
			}
		}

		public bool IsAtRoot => Layout._xx_xx_x_x___xxx__xx__x(Organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_) == RootId;

		public bool IsAtFocus => Layout._xx_xx_x_x___xxx__xx__x(Organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_) == FocusId;

		public bool HasSelectedRange => Layout._xxx_xx_xx_xxxx_xxx___x_(Organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_, Organizer._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_, false, false);

		public bool HasUnresolvedPages
		{
			get
			{
				for (var i = Organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_; i <= Organizer._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_._xxxx__x___xxx_x__x___x_; i++)
				{
					if (Layout._x_xxx_x__xxx_x_xxx__xx(i))
					{
						// The first line that passes the outer check decides the result; later
						// lines are not examined.
						if (Layout._____x_xxx___x_x_x__x_x(Organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_, Organizer._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_))
						{
							return false;
						}

						return !Organizer._xxx_____x___xxxx_xxx._x__x_x_xx_xx_x_xx_ || !Organizer._xxxx_xx________xx__x(Organizer._xxx_____x___xxxx_xxx);
					}
				}

				return false;
			}
		}

		public bool HasLinkedNotes
		{
			get
			{
				// Checks the character offsets just before and at the selection start, and at and
				// just after the selection end; the single | evaluates both flags.
				var video = Layout.__xxxxx_x_xx___xxx_x__x(Organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_);
				var startId = Layout.__xxxxx_x_xx___xxx_x__x(Organizer._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_._xxxx__x___xxx_x__x___x_);
				var element = Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x.__xxx____xx__x___xxxx(video);
				var element2 = Ixlerio._x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x.__xxx____xx__x___xxxx(startId);
				var flag = element._x__x_xxx____xxx__x__x_x(Organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_.___xx______xx__xx_xx_xx_) && element._x__x_xxx____xxx__x__x_x(Organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_.___xx______xx__xx_xx_xx_ - 1);
				var flag2 = element2._x__x_xxx____xxx__x__x_x(Organizer._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_.___xx______xx__xx_xx_xx_) && element2._x__x_xxx____xxx__x__x_x(Organizer._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_.___xx______xx__xx_xx_xx_ + 1);
				return flag | flag2;
			}
		}

		public bool HasTextReferences
		{
			get
			{
				// A hit at either end of the selection answers true before the text in between is
				// scanned.
				if (Layout._xxx_x__x__x__x____x__xx(Organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_, out _) || Layout._xxx_x__x__x__x____x__xx(Organizer._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_, out _))
				{
					return true;
				}

				var values = Layout._xxx__x___xxx__xx_x_x_(Organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_, Organizer._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_, false);
				// Each match index, added to the start position's offset, is paired with its first
				// component to form the probed position.
				foreach (Match element in _xxxx_xxx___xxxx____x__x.__x_x_xxx__xx______x_xx.Matches(values))
				{
					if (Layout._xxx_x__x__x__x____x__xx(new _xxx_xx__x__xx__xxxx(Organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_, Organizer._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_.___xx______xx__xx_xx_xx_ + element.Index), out _))
					{
						return true;
					}
				}

				return false;
			}
		}

		public __x_xx_x__xxx_x__x__x_x NoteSource { get; internal set; }

		private void ApplyZoom()
		{
			// Maps zoom linearly: 0.5 gives 50, 1.0 gives 150 and 1.5 gives 250.
			Organizer._x__x__x_x__xx___x___x = (int)((Zoom - 0.25) * 200);

			// Padding is zoom times 40, such as 40 at a zoom of 1.0, applied equally to all four
			// sides.
			var num = ZoomPadding;
			Organizer._xx__x_____x_xx__x__xx_(num, num, num, num);
		}

		private int ZoomPadding => (int)(Zoom * 40);

		internal NotesEditorControl.NoteKind ResolveNoteKind(_xxx_xx__x__xx__xxxx position)
		{
			// All three probes run before any decision, even when a later one is not needed.
			var flag = TryGetLinkTarget(position, out _);
			var flag2 = IsCheckItemAt(position);
			var flag3 = Organizer.__x___x__xxxx___x_x_____(position) != null;
			var flag4 = false;
			if (flag2)
			{
				var item = _xxxx_xxx___xxxx____x__x.__xxxx____x_x__x_x___xx_(Layout.__xxxxx_x_xx___xxx_x__x(position._xxxx__x___xxx_x__x___x_), out _, out _);
				// True when the click's offset is at or before the offset returned for the line's
				// item.
				flag4 = position.___xx______xx__xx_xx_xx_ <= item;
			}

			// A checklist item wins when the click is at or before the item's offset. Past that
			// point it wins only when neither kind of link is present. A plain link outranks a
			// belleren.
			if (flag4 || (flag2 && !flag && !flag3))
			{
				return NotesEditorControl.NoteKind.CheckItem;
			}

			if (flag)
			{
				return NotesEditorControl.NoteKind.Link;
			}

			if (flag3)
			{
				return NotesEditorControl.NoteKind.BelleRen;
			}

			return NotesEditorControl.NoteKind.Plain;
		}

		internal bool TryGetLinkTarget(_xxx_xx__x__xx__xxxx position, out _xxx_xx__x__xx__xxxx target)
		{
			Organizer._xx_xxxxx_xxxxx_x_x_xxx(position, out var _, out var text, out target, out var _, out var _);
			// A position counts as a link whenever the lookup returns non-null text; the target is
			// passed back out unchanged.
			return text != null;
		}

		internal bool IsPrefixedLink(_xxx_xx__x__xx__xxxx position)
		{
			Organizer._xx_xxxxx_xxxxx_x_x_xxx(position, out var _, out var text, out _, out _, out _);
			// The prefix match ignores case.
			return text != null && text.StartsWith(NodeModel.NodeLinks.BelleRenPrefix, StringComparison.OrdinalIgnoreCase);
		}

		internal bool IsCheckItemAt(_xxx_xx__x__xx__xxxx position)
		{
			// Start, end and caret are all set to the same position, giving an empty range at the
			// click.
			var request = new _xx_x_x___x____xxx_x_x_(new _xx_xx_xxxx__x_x__xxxx
			{
				_x__x_____x_x_xx____xxx = position,
				_x__xxx___x__xx_x___xx_x = position,
				_____xxxx__xx_xx_x__x___ = position
			});

			Organizer._xx___xx_xxxxxx_x__xx__._xxxxxxx_xx__xx__xx_____(request, out var result, out var _);
			return result._x_xx_x__x__x_x_xx____;
		}

		internal void ShowContextEditor()
		{
			ShowEditor(Context);
		}

		internal void ActivateAt(_xxx_xx__x__xx__xxxx position)
		{
			var num = ResolveNoteKind(position);
			switch (num)
			{
				case NotesEditorControl.NoteKind.Link:
					// Only the title from the lookup is passed to HandleChangeRequest.
					Organizer._xx_xxxxx_xxxxx_x_x_xxx(position, out var _, out var title, out var guid, out var subtitle, out var _);
					var tracker = new _x___x_xx_x_xxx__xxxx(title, 0, 0, _xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___, false);
					HandleChangeRequest(this, tracker);
					break;
				case NotesEditorControl.NoteKind.BelleRen:
					// The return value is discarded before the user is asked to choose a thought,
					// which is then activated on the service.
					Organizer.__x___x__xxxx___x_x_____(position);
					ChooseThought(delegate(Guid uuid)
					{
						((BrainHost.BrainService)Service).ActivateThought(uuid, true, null);
					});
					break;
				case NotesEditorControl.NoteKind.CheckItem:
					{
						var element = new _xx_x_x___x____xxx_x_x_(new _xx_xx_xxxx__x_x__xxxx
						{
							_x__x_____x_x_xx____xxx = position,
							_x__xxx___x__xx_x___xx_x = position,
							_____xxxx__xx_xx_x__x___ = position
						});
						Organizer._xx___xx_xxxxxx_x__xx__._xxxxxxx_xx__xx__xx_____(element, out var character, out _);
						// Toggles the state: a Checked item becomes unchecked, and any other state
						// becomes checked.
						if (character.____xx_x_x___xx__x_x___ == __x_x_xx___x_xxx___xxx_.Checked)
						{
							Organizer._x__x__xxxxx_x__xx___x__(_xxx_x__xxx_____x_xx__.CheckboxUnchecked);
						}
						else
						{
							Organizer._x__x__xxxxx_x__xx___x__(_xxx_x__xxx_____x_xx__.CheckboxChecked);
						}

						break;
					}
				default:
					{
						// Plain text gets no action; only an informational message is posted to
						// the status bar for the active brain.
						var message = NodeModel.NodeMessage.Create(NodeModel.DateFormatter.TextStyle(XorDecode("|V4\"=\u00108\n\u001E\u001E\nQÈâÕøÖÀßÙîª¿\u00A0³\u0083\u0084\u008A", "ah\u008BÜhîC\u0093Ê¼"), 0, false), ((BrainHost.BrainService)Service).ActiveBrain, NodeModel.NodeMessage.Level.Information, NodeModel.MessageTarget.StatusBar);
						AppSettings.Notifier.Post(message);
						break;
					}
			}
		}
	}
}
