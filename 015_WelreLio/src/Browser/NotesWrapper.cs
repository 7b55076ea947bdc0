/*
 * Hosts a notes editor in a vertical box and keeps its scroll position, selection, zoom and object
 * activation in step with the wider shell. CreateOverlayWindow stores a snapshot per NotesId in a
 * dictionary: the document, the style, the visible width and the selection. ShowNotes later reads
 * that snapshot back to restore the scroll offset and selection, and otherwise collapses the
 * caret. Zoom is clamped, written to settings and turned by ApplyZoom into an editor zoom percent
 * and page margins. GetObjectKind classifies a position, and OpenObjectAt switches on that result
 * to open an editor, navigate, follow a link or warn.
 */
using System;
using System.Text.RegularExpressions;
using Ixlerio.Editing;
using Ixlerio.Text;
using SkiaSharp;
using Xwt;

namespace WelreLio.Browser
{
	//  The Wrapper in the Browser component
	public partial class NotesWrapper : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Result of GetObjectKind; OpenObjectAt sends Text, and any unmatched value, to its
		/// default warning branch.
		/// </summary>
		internal enum ObjectKind
		{
			Text,
			Link,
			Math,
			ThoughtReference
		}

		public IIxlerioDocumentHost Host { get; internal set; }

		private void CreateOverlayWindow()
		{
			// Skips the snapshot if under one second has passed since the stored timestamp, if
			// NotesId is Guid.Empty, or if the same field that makes ShowNotes skip restoration is
			// set.
			if ((DateTime.UtcNow - _x__xx_xx_x__x______xx__).TotalSeconds < 1
			    || __xxx___xx_xx_xx____x___ != null || NotesId == Guid.Empty)
			{
				return;
			}

			Application.ExecuteOnApplicationThread(() =>
			{
				// Records the visible width so ShowNotes can tell whether line wrapping has
				// changed since the snapshot.
				var window = new NotesOverlayWindow(___xxx_xxx_xxx_x_xx_x_x_.Document,
				                                    ______x_xx_x_x_x___xx_x.Style,
				                                    ______x_xx_x_x_x___xx_x.GetVisibleBounds().Width,
				                                    ___xxx_xxx_xxx_x_xx_x_x_.Selection);

				// Keyed by NotesId, so a newer snapshot replaces any older one for the same notes.
				____x_xx_xxxx_x_xxxx_xxx[NotesId] = window;
			}, true);
		}

		private void ResetCaret()
		{
			// Passes the same position as both start and end, which collapses the selection to a
			// caret.
			___xxx_xxx_xxx_x_xx_x_x_.Select(_x___xx__xxxxxx_xxxxxx.GetPositionOf(________________xx_x_x_),
			                                _x___xx__xxxxxx_xxxxxx.GetPositionOf(________________xx_x_x_),
			                                false);
		}

		/// <summary>
		/// Works out a vertical offset first, then scrolls to it. If the width is unchanged, the
		/// saved ScrollOffset is reused; if the width changed, the offset is re-derived from the
		/// saved paragraph's caret Top; paragraph 0 or a missing snapshot gives 0.
		/// </summary>
		public void ShowNotes(bool force = false) {
			float height;
			// force overrides only the settings flag; a set field still leads to a caret reset at
			// offset 0.
			if (__xxx___xx_xx_xx____x___ != null || (!Shell.Settings.ShowNotes && !force)) {
				ResetCaret();
				height = 0f;
			}
			else {
				var windowBounds = ______x_xx_x_x_x___xx_x.GetVisibleBounds();

				if (____x_xx_xxxx_x_xxxx_xxx.ContainsKey(NotesId)) {
					var window = ____x_xx_xxxx_x_xxxx_xxx[NotesId];

					if (windowBounds.Width == window.LayoutWidth) {
						height = window.ScrollOffset;
					} else if (window.ParagraphIndex == 0) {
						height = 0f;
					} else {
						// With a new width the old pixel offset is stale, so the first character
						// of the saved paragraph is measured again instead.
						var bounds = ___xxx_xxx_xxx_x_xx_x_x_.GetCaretBounds(new TextPosition(window.ParagraphIndex, 0));

						if (bounds == SKRect.Empty) {
							ResetCaret();
							height = 0f;
						} else {
							height = bounds.Top;
						}
					}

					// A saved selection is put back only when it is non-empty; an empty one just
					// resets the caret.
					if (!_x___xx__xxxxxx_xxxxxx.IsRangeEmpty(window.Selection.Start, window.Selection.End, false, false)) {
						___xxx_xxx_xxx_x_xx_x_x_.SetSelection(window.Selection, false);
					} else {
						ResetCaret();
					}
				} else {
					ResetCaret();
					height = 0f;
				}
			}
			Application.ExecuteOnApplicationThread(() =>
			{
				// Nothing scrolls unless NotesArea is shown. The target rect runs from height to
				// height plus the area's on-screen height.
				if (WidgetHelper.IsShown(NotesArea)) {
					// Set before ScrollTo so this programmatic scroll passes with scroll tracking
					// suppressed.
					___xxx_xxx_xxx_x_xx_x_x_.SuppressScrollTracking = true;
					______x_xx_x_x_x___xx_x.ScrollTo(new SKRect(0,  height, 1,  height + (float)NotesArea.ScreenBounds.Height));
				}
			}, true);
		}

		internal void SetDocumentWidth(int width) {
			___xxx_xxx_xxx_x_xx_x_x_.SetWidth(width);
		}

		/// <summary>
		/// Each button captures its own popup. A click while that popup is visible does nothing;
		/// otherwise a new popup opens under the button. The popup sees Zoom shifted by -0.5: Zoom
		/// 1.0 shows 0.5, and picking 0.2 sets Zoom to 0.7.
		/// </summary>
		public static void AttachZoomPopup(ZoomButton button) {
			ZoomPopup popup = null;

			button.Clicked += (sender, args) => {
				if ((popup != null) && popup.IsVisible) {
					return;
				}

				var box = FindWrapper(button);

				if (box == null) {
					return;
				}

				popup = new ZoomPopup(box, box.Zoom - 0.5, value => {
					box.Zoom = value + 0.5;
				});

				var location = Shell.ScreenLocator.GetScreenLocation(button);
				location.Y += button.ScreenBounds.Height;

				popup.Location = location;
				popup.Show();
			};
		}

		static NotesWrapper FindWrapper(ZoomButton button) {
			// Relies on the button sitting exactly three parents below the wrapper; any other type
			// there yields null.
			return button.Parent.Parent.Parent as NotesWrapper;
		}

		public double Zoom {
			get {
				if (__xxx_xxxxxx_x__x_xxxx_x != null) {
					// A ZoomFactor of 0.0 counts as unset, so the saved setting is used instead.
					if (__xxx_xxxxxx_x__x_xxxx_x.ZoomFactor == 0.0) {
						return Shell.Settings.NotesZoom;
					}
					return __xxx_xxxxxx_x__x_xxxx_x.ZoomFactor;
				}
				return Shell.Settings.NotesZoom;
			}
			set {
				if (__xxx_xxxxxx_x__x_xxxx_x != null) {
					var z = value;

					// Clamps to the range 0.5 to 1.5, so 2.0 is stored as 1.5 and 0.3 as 0.5, in
					// both the editor and the settings.
					if (z < 0.5) {
						z = 0.5;
					}

					if (z > 1.5) {
						z = 1.5;
					}

					__xxx_xxxxxx_x__x_xxxx_x.ZoomFactor = z;

					Shell.Settings.NotesZoom = z;
				}
				// Runs even when nothing was stored, and then applies the zoom read back through
				// the getter.
				ApplyZoom();
			}
		}

		public bool SelectionHasList {
			get {
				// Inclusive range, so a selection within a single paragraph still checks that
				// paragraph.
				for (int x = ___xxx_xxx_xxx_x_xx_x_x_.Selection.Start.Paragraph; x <= ___xxx_xxx_xxx_x_xx_x_x_.Selection.End.Paragraph; x++) {
					if (_x___xx__xxxxxx_xxxxxx.IsListParagraph(x))
						return true;
				}
				return false;
			}
		}

		public bool IsInHeaderSection {
			get {
				return _x___xx__xxxxxx_xxxxxx.GetSectionId(___xxx_xxx_xxx_x_xx_x_x_.Selection.Start) == _x_x_xx_xxxxx_x____xxx_;
			}
		}

		public bool IsInFooterSection {
			get {
				return _x___xx__xxxxxx_xxxxxx.GetSectionId(___xxx_xxx_xxx_x_xx_x_x_.Selection.Start) == ___x_______x__x_x_;
			}
		}

		public bool SelectionIsEmpty {
			get
			{
				return _x___xx__xxxxxx_xxxxxx.IsRangeEmpty(___xxx_xxx_xxx_x_xx_x_x_.Selection.Start, ___xxx_xxx_xxx_x_xx_x_x_.Selection.End, false, false);
			}
		}

		public bool CanFormatSelection {
			get {
				// The decision comes from the first text paragraph in the range. A multi-paragraph
				// selection gives false. Otherwise a non-collapsed selection gives true, and so
				// does a caret outside a word.
				for (int x = ___xxx_xxx_xxx_x_xx_x_x_.Selection.Start.Paragraph; x <= ___xxx_xxx_xxx_x_xx_x_x_.Selection.End.Paragraph; x++) {
					if (_x___xx__xxxxxx_xxxxxx.IsTextParagraph(x)) {
						return _x___xx__xxxxxx_xxxxxx.SpansParagraphs(___xxx_xxx_xxx_x_xx_x_x_.Selection.Start, ___xxx_xxx_xxx_x_xx_x_x_.Selection.End) ? false : (!___xxx_xxx_xxx_x_xx_x_x_.Selection.IsCollapsed || !___xxx_xxx_xxx_x_xx_x_x_.IsWithinWord(___xxx_xxx_xxx_x_xx_x_x_.Selection));
					}
				}
				return false;
			}
		}

		public bool SelectionTouchesFormatting {
			get {
				string startText = _x___xx__xxxxxx_xxxxxx.GetParagraphText(___xxx_xxx_xxx_x_xx_x_x_.Selection.Start.Paragraph);
				string endText = _x___xx__xxxxxx_xxxxxx.GetParagraphText(___xxx_xxx_xxx_x_xx_x_x_.Selection.End.Paragraph);
				var startParsed = TextParser.Parse(startText);
				var endParsed = TextParser.Parse(endText);

				// Counts as formatted only when the characters on both sides of the boundary are
				// formatted: start at offset and offset-1, end at offset and offset+1.
				bool startFormatted = (startParsed.IsFormatted(___xxx_xxx_xxx_x_xx_x_x_.Selection.Start.Offset) &&
				                       startParsed.IsFormatted(___xxx_xxx_xxx_x_xx_x_x_.Selection.Start.Offset - 1));


				bool endFormatted = (endParsed.IsFormatted(___xxx_xxx_xxx_x_xx_x_x_.Selection.End.Offset) &&
				                     endParsed.IsFormatted(___xxx_xxx_xxx_x_xx_x_x_.Selection.End.Offset + 1));

				return startFormatted || endFormatted;
			}
		}

		public bool SelectionHasAttachment {
			get {
				Attachment attachment;
				// Checks both endpoints first, then each object match in the selected text.
				if (_x___xx__xxxxxx_xxxxxx.TryGetAttachment(___xxx_xxx_xxx_x_xx_x_x_.Selection.Start, out attachment) ||
				        _x___xx__xxxxxx_xxxxxx.TryGetAttachment(___xxx_xxx_xxx_x_xx_x_x_.Selection.End, out attachment)) {
					return true;
				}

				string selectedText = _x___xx__xxxxxx_xxxxxx.GetText(___xxx_xxx_xxx_x_xx_x_x_.Selection.Start, ___xxx_xxx_xxx_x_xx_x_x_.Selection.End, false);

				foreach (Match match in TextParser.ObjectPattern.Matches(selectedText)) {
					// The match index is added to the start offset within the start paragraph to
					// get the position it checks.
					if (_x___xx__xxxxxx_xxxxxx.TryGetAttachment(new TextPosition(___xxx_xxx_xxx_x_xx_x_x_.Selection.Start.Paragraph, ___xxx_xxx_xxx_x_xx_x_x_.Selection.Start.Offset + match.Index), out attachment)) {
						return true;
					}
				}
				return false;
			}
		}

		void ApplyZoom() {
			// Zoom 1.0 gives (1.0-0.25)*200 = 150 percent; 0.5 gives 50 and 1.5 gives 250.
			___xxx_xxx_xxx_x_xx_x_x_.ZoomPercent = (int)((Zoom - 0.25) * 200);
			var padding = PagePadding;
			___xxx_xxx_xxx_x_xx_x_x_.SetMargins(padding, padding, padding, padding);
		}

		private int PagePadding {
			get {
				// The margin scales with zoom: 1.0 gives 40, 0.5 gives 20 and 1.5 gives 60.
				return (int)(Zoom * 40);
			}
		}

		///  <returns>The kind.</returns>
		///  <param name="position">The position</param>
		internal ObjectKind GetObjectKind(TextPosition position) {
			TextPosition formulaPosition;

			bool isMath = IsMath(position, out formulaPosition);

			bool isLink = IsLink(position);

			bool isThoughtReference = ___xxx_xxx_xxx_x_xx_x_x_.GetThoughtReference(position) != null;

			bool isInLinkPrefix;

			if (isLink) {
				int prefixLength;
				EditorCommand prefixCommand;
				string prefixText;
				string paragraphText = _x___xx__xxxxxx_xxxxxx.GetParagraphText(position.Paragraph);

				prefixLength = TextParser.ParsePrefix(paragraphText, out prefixCommand, out prefixText);

				// Inclusive bound, so with a prefix length of 5 an offset of 5 still counts as
				// inside the link prefix.
				isInLinkPrefix = position.Offset <= prefixLength;
			} else
				isInLinkPrefix = false;

			// Priority order: link prefix, then a plain link that is neither math nor a thought
			// reference, then math, then thought reference, then text.
			if (isInLinkPrefix || (isLink && !isMath && !isThoughtReference)) {
				return ObjectKind.Link;
			} else if (isMath) {
				return ObjectKind.Math;
			} else if (isThoughtReference) {
				return ObjectKind.ThoughtReference;
			} else
				return ObjectKind.Text;
		}

		///  <summary>
		///  Determines whether the position holds a math formula.
		///  </summary>
		internal bool IsMath(TextPosition position, out TextPosition formulaPosition) {
			string name;
			string formula;
			TextPosition end;
			bool isInline;

			___xxx_xxx_xxx_x_xx_x_x_.GetEmbeddedObject(position, out name, out formula, out formulaPosition, out end, out isInline);
			// The third output counts as the formula, and a non-null value means math.
			return formula != null;
		}

		///  <summary>
		///  Determines whether the position holds a reference.
		///  </summary>
		internal bool IsReference(TextPosition position)
		{
			string name, type;
			TextPosition start, end;
			bool isInline;
			___xxx_xxx_xxx_x_xx_x_x_.GetEmbeddedObject(position, out name, out type, out start, out end, out isInline);

			// The type prefix is matched case-insensitively.
			return type != null && type.StartsWith(Common.ObjectTypes.ReferencePrefix, StringComparison.OrdinalIgnoreCase);
		}

		///  <summary>
		///  Determines whether the position holds a link.
		///  </summary>
		internal bool IsLink(TextPosition position)
		{
			// A zero-length span at the position, with the caret there too, so Find looks for the
			// link covering that point.
			var query = new LinkQuery(new TextSpan() {
				Start = position,
				End = position,
				Caret = position,
			});

			LinkInfo link;
			LinkTarget target;
			___xxx_xxx_xxx_x_xx_x_x_.Links.Find(query, out link, out target);
			return link.Exists;
		}

		internal void ActivateClickedObject() {
			// Delegates to ActivateAt with the position held in a field.
			ActivateAt(__x__x___xxxx_______xxx);
		}

		internal void OpenObjectAt(TextPosition position) {
			switch (GetObjectKind(position)) {
			case ObjectKind.Math: {
					string name;
					string formula;
					TextPosition formulaPosition, end;
					bool isInline;
					___xxx_xxx_xxx_x_xx_x_x_.GetEmbeddedObject(position, out name, out formula, out formulaPosition, out end, out isInline);
					// Only the formula goes into the request; the other arguments are zero,
					// TextPosition.Invalid and false.
					var request = new MathEditRequest(formula, 0f, 0f, TextPosition.Invalid, false);
					OpenMathEditor(this, request);
					return;
				}
			case ObjectKind.ThoughtReference:
				// This result is not used. Navigation instead uses the thought id that
				// SelectThought hands to the callback.
				___xxx_xxx_xxx_x_xx_x_x_.GetThoughtReference(position);
				SelectThought(thoughtId => {
					__xxx_xxxxxx_x__x_xxxx_x.NavigateToThought(thoughtId, true, null);
				});
				return;
			case ObjectKind.Link: {
					var query = new LinkQuery(new TextSpan() {
						Start = position,
						End = position,
						Caret = position,
					});
					LinkInfo link;
					LinkTarget target;
					___xxx_xxx_xxx_x_xx_x_x_.Links.Find(query, out link, out target);
					// File links open with OpenFileLink; every other link kind goes through
					// OpenWebLink.
					if (link.Kind == LinkKind.File) {
						___xxx_xxx_xxx_x_xx_x_x_.ExecuteCommand(EditorCommand.OpenFileLink);
						return;
					}
					___xxx_xxx_xxx_x_xx_x_x_.ExecuteCommand(EditorCommand.OpenWebLink);
					return;
				}
			default: {
					// Plain text, or any kind not handled above, shows a warning notification
					// centered over the owner window.
					var notification = Common.Notification.Create(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\\vTB]pX*>>*q(\u00025\u0018öàÿùÎÊßÀÓ£¤ª", "\u0005H`dUÓ®ÀØ\u008BO@A"), 0, false),
					                                              __xxx_xxxxxx_x__x_xxxx_x.OwnerWindow,
					                                              Common.Notification.Kind.Warning,
					                                              Common.NotificationPlacement.Center);
					Shell.Notifications.Show(notification);
					return;
				}
			}
		}
	}
}
