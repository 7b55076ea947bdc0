/*
 * Shows a panel that swaps between a viewer for the selected source and a preview child for one of
 * that source's attachments. The panel owns the source viewer. Opening an attachment closes any
 * current preview, opens the item, works out its previous and next siblings, and puts a new child
 * into the frame. Closing the preview disposes the child and puts the source viewer back. Each
 * constructed panel is added to a static list until it is disposed, so a static call can close
 * previews for one source across all panels.
 */
using Ixlerio;
using System;
using System.Collections.Generic;
using System.Linq;
namespace WelreLio._xxx__xxxxxx___xx____xx {
	public class _x_x_x_x___xx_x__xx_x___ : Xwt.Widget {
		/// <summary>
		/// Lookup object passed in as brain; every attachment, source and path-order lookup below
		/// goes through it.
		/// </summary>
		public readonly WelreLio._xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_ ___xx___xxx_x__xx__x_x_x;
		/// <summary>
		/// Display mode fixed at construction; the two boolean properties below compare it against
		/// two values.
		/// </summary>
		public readonly __xx_x____xxx_xxxxx_x__ __x_x_x_x_x_x_____xxxxx_;
		private Xwt.FrameBox _frame;
		/// <summary>
		/// Backing field for the highlight property, whose setter also resizes the frame border.
		/// </summary>
		private bool _isHighlighted;
		/// <summary>
		/// Created once in the constructor and shown as frame content whenever no preview child is
		/// open and the panel is not in the first compared mode.
		/// </summary>
		private readonly _x_xxx__x_x_xx_x____x__x _sourceViewer;
		public __x____xxx__x_x_x__xxx _x_xx____x_xxx______x___ { get { return _xxxx_x_x____x__x____x__?._x_xx__x__x__x_x_xx_x___; } }
		public ____x__xxxxx______x_x__ _x__xxxx__x_xx_x___xx_x { get { return _xxxx_x_x____x__x____x__?.__x__xx_xx_xxx_x_xx_x_xx; } }
		/// <summary>
		/// True when no preview is open, or when the open preview carries its own viewer.
		/// </summary>
		public bool __xx__xxxxx_xxx___x__x_x { get { return _xxxx_x_x____x__x____x__ == null || _xxxx_x_x____x__x____x__._x___x__x_xxx_xx_x__xxxx != null; } }
		public bool ___xx___xx__x_xxxx_x___ { get { return __xx_x____x__xxx_x_x___x._xxxxxxx_x_x__xx_xxxx__; } }
		/// <summary>
		/// True exactly when no preview child is open.
		/// </summary>
		public bool _x_x__x___xx___x_xx___x { get { return _xxxx_x_x____x__x____x__ == null; } }
		public bool _xxx______xxx__x_xx_x_x_ { get { return _xxxx_x_x____x__x____x__?.__x__xx_xx_xxx_x_xx_x_xx != null; } }
		/// <summary>
		/// The first compared mode makes the panel show no viewer when idle and take sibling lists
		/// from a static source.
		/// </summary>
		public bool _x_x_x_xxx_x____x____xx { get { return __x_x_x_x_x_x_____xxxxx_ == __xx_x____xxx_xxxxx_x__._xxx_xx__x__x__x____xx_; } }
		/// <summary>
		/// The second compared mode is passed as the in-preview flag when opening attachments and
		/// also shapes the viewer flags.
		/// </summary>
		public bool __x__xxxx___xxxxxx__xxx { get { return __x_x_x_x_x_x_____xxxxx_ == __xx_x____xxx_xxxxx_x__._xx____x_x______xxxx___x; } }
		private System.Guid SourceId { get { return _sourceViewer.___xxx_x_xxx_x_x___xxx__; } }
		private WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ SourceType { get { return _sourceViewer._xxxx_x_x_xx_x__xxxxxx; } }
		/// <summary>
		/// Resolves the source object by the viewer's source type: Thought and Link are looked up
		/// through the brain by source id, and any other type throws with that type appended to the
		/// message.
		/// </summary>
		public WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource __x___x__xx____x___x_xx { get { if (_sourceViewer._xxxx_x_x_xx_x__xxxxxx == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Thought) return ___xx___xxx_x__xx__x_x_x.____x_x_xxxxxx____xx_(_sourceViewer.___xxx_x_xxx_x_x___xxx__).Thought; if (_sourceViewer._xxxx_x_x_xx_x__xxxxxx == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Link) return ___xx___xxx_x__xx__x_x_x.____x_xx__x__xx____x_x_x(_sourceViewer.___xxx_x_xxx_x_x___xxx__, true).Link; throw new System.Exception(Unscramble("\u0099½¿\u0099\u0098\u008A\u0095\u0089`h3^H[_Z\\=\u0018=,\u0012\u0004\u000BU9íþøìæòÔÄÞøé", "³µ¯Ñè±¹´") + _sourceViewer._xxxx_x_x_xx_x__xxxxxx); } }
		/// <summary>
		/// Current preview child; null means the source viewer or nothing is shown, so most members
		/// read it with null-conditional access.
		/// </summary>
		public _x_x__x__xx_xxx___x___x_ _xxxx_x_x____x__x____x__ { get; set; }
		public WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx __x__x____x_x____xx__xx_ { get; set; }
		/// <summary>
		/// The viewer that counts as active: the preview's own viewer when present, otherwise the
		/// source viewer.
		/// </summary>
		public _x_xxx__x_x_xx_x____x__x __xx_x____x__xxx_x_x___x => _xxxx_x_x____x__x____x__ != null && _xxxx_x_x____x__x____x__._x___x__x_xxx_xx_x__xxxx != null ? _xxxx_x_x____x__x____x__._x___x__x_xxx_xx_x__xxxx : _sourceViewer;
		/// <summary>
		/// Applies the same false flag to the preview's viewer (when one exists) and to the source
		/// viewer.
		/// </summary>
		public void _x_xxxxx_____xx_x_x_x_xx() { _xxxx_x_x____x__x____x__?._x___x__x_xxx_xx_x__xxxx?._x_xxxx_x__xxx___xx___(false); _sourceViewer?._x_xxxx_x__xxx___xx___(false); }
		public _x_x_x_x___xx_x__xx_x___(WelreLio._xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_ brain, __xx_x____xxx_xxxxx_x__ mode) {
			___xx___xxx_x__xx__x_x_x = brain;
			__x_x_x_x_x_x_____xxxxx_ = mode;
			// Any setting value other than SelectedChild falls back to SelectedParent.
			var role = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.____x___xx___x_xxxxx___ == _xx___xxxxxxxxxxxx_xxx__.SelectedChild ? _xx___xxxxxxxxxxxx_xxx__.SelectedChild : _xx___xxxxxxxxxxxx_xxx__.SelectedParent;
			// The editable-style flags depend on the brain's state and on whether the panel is in
			// the second compared mode.
			_sourceViewer = new _x_xxx__x_x_xx_x____x__x(___xx___xxx_x__xx__x_x_x, this, _xxx__x_x__x_xxxx_xxxx.__x_x__x_xx_xxxxxx___x_.Attachment, role, !___xx___xxx_x__xx__x_x_x._xxx___x_xxx__x_xx____x() || __x__xxxx___xxxxxx__xxx, false, !__x__xxxx___xxxxxx__xxx);
			_frame = new Xwt.FrameBox { BorderColor = _x_xxx_x_xxx_xx_xx__x_x_.____x_x_____xxxx_xx_xx_ };
			Content = _frame;
			// Fills the frame with the initial content; the default argument also moves focus to
			// the source viewer.
			___xxx_x___x__xx____x_x();
			// Registering here is what lets the static close-by-source method reach this panel;
			// Dispose removes it again.
			Instances.Add(this);
		}
		/// <summary>
		/// Reads and writes the frame's content, so assigning here is how the viewer and preview
		/// are swapped.
		/// </summary>
		protected Xwt.Widget _xx__x__xx__x_x____xxxx_ { get => _frame.Content; set => _frame.Content = value; }
		public bool ______xxxx_x______x_x___ {
			get {
				return _isHighlighted;
			}
			private set {
				_isHighlighted = value;
				// A highlight shows as a 2-pixel border; no highlight sets the width to 0.
				if (_isHighlighted) { _frame.BorderWidth = 2; } else { _frame.BorderWidth = 0; }
			}
		}
		/// <summary>
		/// Builds the sibling list for navigation. A current entry of kind ContextChildren gets
		/// only context-children entries, filtered and ordered by stored path order. A null current
		/// or any other kind gets the plain list without context entries.
		/// </summary>
		public List<WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx> _xx_x_x_xx__xxxxx_xx__xx(WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx current) {
			if (current != null && current._x_xx__xxxxxx_x_xxx_xxx_ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.ContextChildren) {
				List<WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx> contextChildren = GetAttachments(true).Where(entry => entry._x_xx__xxxxxx_x_xxx_xxx_ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.ContextChildren).ToList();
				return FilterAndSortContextChildren(contextChildren);
			} return GetAttachments(false);
		}
		/// <summary>
		/// Opens an attachment by id and returns the open result. If the open preview's viewer
		/// already shows this id, that viewer is updated in place and KeptLinkTextOnTextPage is
		/// returned without rebuilding the child.
		/// </summary>
		public WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__ _x_x_x___x__xx_x__x_x___(System.Guid attachmentId) {
			var attachment = ___xx___xxx_x__xx__x_x_x._x_x____xxxx__xx___x__x(___xx___xxx_x__xx__x_x_x.____x_x_x_x_xxx_xx_x____(attachmentId));
			if (attachment != null && _xxxx_x_x____x__x____x__ != null && _xxxx_x_x____x__x____x__._x___x__x_xxx_xx_x__xxxx != null && _xxxx_x_x____x__x____x__._x___x__x_xxx_xx_x__xxxx.__x_xxxxx____x__xxx_x__x == attachmentId) {
				_xxxx_x_x____x__x____x__._x___x__x_xxx_xx_x__xxxx._x_xxxxxxx_xx_xxx_xx_x_x(attachment);
				return WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__.KeptLinkTextOnTextPage;
			}
			// The old preview is closed before the null check, so an unknown id leaves the panel
			// back on its viewer rather than on a stale preview.
			__x__xxx_____x_xx_x_xx_x();
			if (attachment == null) {
				// An id that does not resolve is logged and reported as Failed, and no preview is
				// built.
				Log._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Unscramble("È¯Á®ÇÝÄÐÙÙ\fH0@;.\u0029%\u0014\u0007", "\u00AD§l\u0012ÂÓ\u008C1D") + attachmentId), 136);
				return WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__.Failed;
			}
			// The open result is computed first because it is both handed to the new child and
			// returned to the caller.
			WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__ result = _xx___x_x_xx_xxxxxx_x_x_(attachment, __x__xxxx___xxxxxx__xxx);
			__xx_x____x__xxx_x_x___x?._x_xxxx_x__xxx___xx___(false);
			List<WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx> siblings = _xx_x_x_xx__xxxxx_xx__xx(attachment);
			int index, count;
			System.Action showNext, showPrevious;
			// Also fills index and count for the child's position display.
			System.Guid? nextId = __x_x_xxx_xxx____xx___xx(attachment, siblings, out index, out count);
			// A next callback exists only when a following sibling exists; it dispatches a command
			// instead of opening directly.
			if (nextId.HasValue) { showNext = () => _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_._xxxx_xx____x_x_x_xxx_x_>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_)); } else { showNext = null; }
			int previousCount;
			// Recomputes index from the same list, so it ends at the same position; the count goes
			// to a separate variable.
			System.Guid? previousId = __x_x___xxx_xx__x_xxxx(attachment, siblings, out index, out previousCount);
			// The previous callback is kept for the first sibling as well. For example, at
			// position 0 of three the previous id is null but index is 0, so showPrevious is still
			// set; an entry not found in the list gives -1 and no callback.
			if (previousId.HasValue || index == 0) { showPrevious = () => _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_.___xxxx_x_xxxx__xx_xxx_>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_)); } else { showPrevious = null; }
			// The last callback opens a LinkText entry through its link member and any other entry
			// through its path.
			_xxxx_x_x____x__x____x__ = new _x_x__x__xx_xxx___x___x_(this, ___xx___xxx_x__xx__x_x_x._____x___xxxxx_____x_xx(attachment.___xxxx___xxx___xxxx__, attachment._xx_xxxxx___xx_xx__x_x_), attachment, index, count, result, () => _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_._____xxx_xxx___x_x___x__>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_)), showNext, showPrevious, () => {
				if (attachment._x_xx__xxxxxx_x_xxx_xxx_ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.LinkText) {
					_x____xxx_x_x_xxxxxx__._xxxxx_xxxx___xx___xx(attachment._xx_x____xxx_x_x_x_xxx_, true);
				} else {
					_x____xxx_x_x_xxxxxx__._x__x__xx_xxxxx_x_x_x__x(attachment._x_xx_xx_x__xxxx__xxx___);
				}
			});
			// The child is initialised before it replaces the frame content; in the first compared
			// mode the opened attachment is also passed to a static holder.
			_xxxx_x_x____x__x____x__._xxxxxxxxxx_x_x_xxxx___(); _xx__x__xx__x_x____xxxx_ = _xxxx_x_x____x__x____x__; if (_x_x_x_xxx_x____x____xx) { ______x_xxx____xx__xx_xx.___xx__x___xxxx_______x_.____xx______x__x_x___x__._xx__xxxx__xx__x_x___xx(attachment); }
			return result;
		}
		/// <summary>
		/// Shows plain text in a preview child with no sibling navigation; its last callback
		/// restores the source viewer with focus, then opens the text.
		/// </summary>
		public void _x___xxxxxx_xx_x___xxxx_(string text) {
			__x__xxx_____x_xx_x_xx_x(); WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__ result = WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__.Ok; _xxxx_x_x____x__x____x__ = new _x_x__x__xx_xxx___x___x_(this, ___xx___xxx_x__xx__x_x_x._____x___xxxxx_____x_xx(_sourceViewer.___xxx_x_xxx_x_x___xxx__, _sourceViewer._xxxx_x_x_xx_x__xxxxxx), text, result, () => _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_._____xxx_xxx___x_x___x__>()._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_)), null, null, () => {
				___xxx_x___x__xx____x_x(true);
				_x____xxx_x_x_xxxxxx__._xxxxx_xxxx___xx___xx(text, true);
			}); _xxxx_x_x____x__x____x__._xxxxxxxxxx_x_x_xxxx___(); _xx__x__xx__x_x____xxxx_ = _xxxx_x_x____x__x____x__;
		}
		/// <summary>
		/// Focus is restored only when the preview's attachment source id matches the active
		/// viewer's source id. This check must run before Dispose, because afterwards the preview
		/// field is null and the active viewer falls back to the source viewer.
		/// </summary>
		internal void __x__xxx_____x_xx_x_xx_x() { var restoreFocus = false; if (_xxxx_x_x____x__x____x__?.__x_x_x_xx__x_____x_x__?.___xxxx___xxx___xxxx__ != null && __xx_x____x__xxx_x_x___x?.___xxx_x_xxx_x_x___xxx__ != null) { restoreFocus = _xxxx_x_x____x__x____x__.__x_x_x_xx__x_____x_x__.___xxxx___xxx___xxxx__ == __xx_x____x__xxx_x_x___x.___xxx_x_xxx_x_x___xxx__; } _xxxx_x_x____x__x____x__?.Dispose(); _xxxx_x_x____x__x____x__ = null;  ___xxx_x___x__xx____x_x(restoreFocus); }
		/// <summary>
		/// Resets the frame: blank in the first compared mode, otherwise the source viewer, focused
		/// unless told not to.
		/// </summary>
		internal void ___xxx_x___x__xx____x_x(bool setFocus = true) { if (_x_x_x_xxx_x____x____xx) { _xx__x__xx__x_x____xxxx_ = null; } else { _xx__x__xx__x_x____xxxx_ = _sourceViewer; if (setFocus) { _sourceViewer.SetFocus(); } } }
		/// <summary>
		/// Cleanup used by Dispose: disposes the preview and resets the source viewer's flag.
		/// </summary>
		public void __xxx_x_x_x___xxxx_x__x() { _xxxx_x_x____x__x____x__?.Dispose(); _sourceViewer?._x_xxxx_x__xxx___xx___(false); }
		/// <summary>
		/// Iterates over a snapshot of the registry and closes the preview in every panel whose
		/// source id matches; returns true if at least one matched.
		/// </summary>
		internal static bool __xx_x___xxx_x__xx___x_x(System.Guid sourceId) { bool closedAny = false; foreach (var panel in Instances.ToArray()) { if (panel._sourceViewer.___xxx_x_xxx_x_x___xxx__ == sourceId) { panel.__x__xxx_____x_xx_x_xx_x(); closedAny = true; } } return closedAny; }
		/// <summary>
		/// Looks only at the first attachment in the change. If it belongs to this panel's source,
		/// that attachment is opened and returned; otherwise null is returned.
		/// </summary>
		internal WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ __xxx__x_xx___xxx__xxxxx(WelreLio._x_xxx__xx_xxx___.ServiceResults._xx_xx_______xx___xx_x__ change) {
			if (change.Data != null && change.Data.Attachments.Count > 0 && change.Data.Attachments[0].SourceId == SourceId) {
				_x_x_x___x__xx_x__x_x___(((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)change.Data.Attachments[0]).Id); return change.Data.Attachments[0];
			} return null;
		}
		/// <summary>
		/// Moves the panel to a new source or refreshes the current one. A null source only clears
		/// the viewer.
		/// </summary>
		internal void _xxxxx_x__x_x__x___x____(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.IAttachmentSource source, bool highlight, bool keepSelection) {
			if (source == null) {
				_sourceViewer.__x_x______xx_x_xx__x_x(); return;
			} bool sourceChanged = SourceId != source.Id; bool highlightChanged = !(______xxxx_x______x_x___ == highlight); ______xxxx_x______x_x___ = highlight; if (highlightChanged && !sourceChanged) { return; }
			// The viewer reports whether it handled the source itself, which later suppresses the
			// automatic open.
			var handled = _sourceViewer.__xx__xxxx___xx___x__xxx(source.Id, source._x_x__x_xx_xxx_x__xxx_xx, keepSelection);
			if (_xxxx_x_x____x__x____x__ != null) {
				// A source change closes the preview. On the same source, the preview reopens its
				// attachment if it still appears among its siblings, or closes if it no longer
				// does.
				if (sourceChanged) { __x__xxx_____x_xx_x_xx_x(); } else if (_xxxx_x_x____x__x____x__.__x_x_x_xx__x_____x_x__ != null) { if (!_xx_x_x_xx__xxxxx_xx__xx(_xxxx_x_x____x__x____x__.__x_x_x_xx__x_____x_x__).Any(entry => entry._xx____x__x__x____x__x_ == _xxxx_x_x____x__x____x__.__x_x_x_xx__x_____x_x__._xx____x__x__x____x__x_)) { __x__xxx_____x_xx_x_xx_x(); } else { _x_x_x___x__xx_x__x_x___(_xxxx_x_x____x__x____x__.__x_x_x_xx__x_____x_x__._xx____x__x__x____x__x_); } }
			}
			// An automatic open needs all of these: no preview, the setting enabled, the viewer
			// not handling the source, a changed source, and the flag below false.
			if (_xxxx_x_x____x__x____x__ == null && __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xxx_xxx_xx_x____xxx_xx_ && !handled && sourceChanged && !___xxx_x__xx__xxx___x_) {
				var attachmentsResult = ___xx___xxx_x__xx__x_x_x.___xx__xxxxxxxxxx___x_x_(source.Id, source._x_x__x_xx_xxx_x__xxx_xx, false); if (!attachmentsResult.Succeeded()) { return; }
				// The primary attachment, when there is one, is inserted at the front so it
				// becomes the first entry opened.
				var primary = ___xx___xxx_x__xx__x_x_x._x_xx_xxx_x_x___x(source.Id); if (primary != null) attachmentsResult.Item.Insert(0, primary);
				if (attachmentsResult.Item.Count > 0) {
					// Opens the first entry, then shows it in the panel unless the result is
					// CouldNotFindLink or Failed.
					var entries = ___xx___xxx_x__xx__x_x_x._x___xx_x___xx__x_xxxxxx(attachmentsResult.Item); WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__ result = _xx___x_x_xx_xxxxxx_x_x_(entries[0], __x__xxxx___xxxxxx__xxx); if (result != WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__.CouldNotFindLink && result != WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__.Failed) _x_x_x___x__xx_x__x_x___(((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)attachmentsResult.Item[0]).Id);
				}
			}
		}
		/// <summary>
		/// When true, suppresses the automatic first-attachment open in the update method above.
		/// </summary>
		public bool ___xxx_x__xx__xxx___x_ { get; set; }
		/// <summary>
		/// In the first compared mode the list comes from the static holder. Otherwise the brain's
		/// attachments for this source are converted into entries.
		/// </summary>
		private List<WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx> GetAttachments(bool includeContext) { if (_x_x_x_xxx_x____x____xx) { return ______x_xxx____xx__xx_xx.___xx__x___xxxx_______x_.____xx______x__x_x___x__._____x__xx_____xx_x__x__._xx____xxxx_x___x__x____(); } List<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__> attachments = ___xx___xxx_x__xx__x_x_x.___xx__xxxxxxxxxx___x_x_(SourceId, SourceType, includeContext).Item; return ___xx___xxx_x__xx__x_x_x._x___xx_x___xx__x_xxxxxx(attachments); }
		/// <summary>
		/// Keeps only candidates whose path suffix appears in the brain's stored path list, then
		/// sorts them by their position in that list.
		/// </summary>
		private List<WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx> FilterAndSortContextChildren(List<WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx> candidates) {
			List<WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx> result = new List<WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx>();
			foreach (var candidate in candidates) {
				// The suffix starts where the combined folder path first occurs in the entry path,
				// and then one character string replacement is applied.
				string relativePath = candidate._x_xx_xx_x__xxxx__xxx___.Substring(candidate._x_xx_xx_x__xxxx__xxx___.IndexOf(System.IO.Path.Combine(WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xxxxx_xxx___xxxx__xx_x, WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._x_x_xx_xx_xx__x___xxxx_))).Replace(Unscramble("Y", "\u0018\u0001Ë "), Unscramble("°", ""));
				if (___xx___xxx_x__xx__x_x_x._x___x_x____xxx_xxxxxx__(SourceId, SourceType, out _, out _, false).Contains(relativePath)) { result.Add(candidate); }
			}
			// The comparer asks the brain for the path list again on every comparison. For
			// example, with a stored order a, b, c and kept candidates c then a, the result is a
			// then c.
			result.Sort((left, right) => {
				string leftPath = left._x_xx_xx_x__xxxx__xxx___.Substring(left._x_xx_xx_x__xxxx__xxx___.IndexOf(System.IO.Path.Combine(WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xxxxx_xxx___xxxx__xx_x, WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._x_x_xx_xx_xx__x___xxxx_))).Replace(Unscramble("y", "\u009Dk0ëû\u00ADÐ»"), Unscramble("\u0017", ""));
				string rightPath = right._x_xx_xx_x__xxxx__xxx___.Substring(right._x_xx_xx_x__xxxx__xxx___.IndexOf(System.IO.Path.Combine(WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xxxxx_xxx___xxxx__xx_x, WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._x_x_xx_xx_xx__x___xxxx_))).Replace(Unscramble("\u0003", "£§¢¯£±¡¯"), Unscramble("¼", "z.÷ò\u001FAÒ="));
				int leftIndex = ___xx___xxx_x__xx__x_x_x._x___x_x____xxx_xxxxxx__(SourceId, SourceType, out _, out _, false).IndexOf(leftPath);
				int rightIndex = ___xx___xxx_x__xx__x_x_x._x___x_x____xxx_xxxxxx__(SourceId, SourceType, out _, out _, false).IndexOf(rightPath);
				if (leftIndex < rightIndex) { return -1; } else if (leftIndex > rightIndex) { return 1; } else { return 0; }
			});
			return result;
		}
		/// <summary>
		/// Finds the next sibling id. An empty list gives index -1, count 0 and null; a null
		/// current gives the first id at index 0. For ids A, B, C: current B gives index 1 and
		/// returns C, current C gives index 2 (the last) and null, and an id not in the list gives
		/// -1 and null.
		/// </summary>
		internal System.Nullable<System.Guid> __x_x_xxx_xxx____xx___xx(WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx current, System.Collections.Generic.List<WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx> entries, out int index, out int count) { System.Collections.Generic.List<System.Guid> ids = entries.Select(entry => entry._xx____x__x__x____x__x_).ToList(); count = ids.Count; if (count == 0) { index = -1; count = 0; return default; } if (current == null) { index = 0; return ids[index]; } index = ids.IndexOf(current._xx____x__x__x____x__x_); if (index == -1 || index == count - 1) return default; return ids[index + 1]; }
		/// <summary>
		/// Each char is XORed with (seed + 7 × its position) mod 255, where the seed is the sum of
		/// the key's first four chars. For example, with a seed of 100 the char at position 2 uses
		/// mask 114.
		/// </summary>
		private static string Unscramble(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }
		/// <summary>
		/// Mirror of the next lookup. A null current gives the last id. The first position, or an
		/// id not in the list, returns null with index 0 or -1.
		/// </summary>
		internal System.Nullable<System.Guid> __x_x___xxx_xx__x_xxxx(WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx current, System.Collections.Generic.List<WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx> entries, out int index, out int count) { System.Collections.Generic.List<System.Guid> ids = entries.Select(entry => entry._xx____x__x__x____x__x_).ToList(); count = ids.Count; if (count == 0) { index = -1; count = 0; return default; } if (current == null) { index = count - 1; return ids[index]; } index = ids.IndexOf(current._xx____x__x__x____x__x_); if (index == -1 || index == 0) { return default; } return ids[index - 1]; }
		/// <summary>
		/// Disposes the preview, then the source viewer, and unregisters the panel before the base
		/// disposal.
		/// </summary>
		protected override void Dispose(bool disposing) { __xxx_x_x_x___xxxx_x__x(); _sourceViewer?.Dispose(); Instances.Remove(this); base.Dispose(disposing); }
		/// <summary>
		/// Opens an attachment and returns the result. ThoughtAttachment entries are always Failed.
		/// The open goes external when the setting asks for it or when the panel is not in preview
		/// mode.
		/// </summary>
		public WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__ _xx___x_x_xx_xxxxxx_x_x_(WelreLio._x_xxx__xx_xxx___._x__xx_x_x_xx_x_x____xxx attachment, bool inPreviewMode) {
			bool openExternally = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.___x_x__x__________x_x__ || !inPreviewMode;
			if (attachment._x_xx__xxxxxx_x_xxx_xxx_ == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.ThoughtAttachment) { return WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___.____xxx_xx_x_xxx____x__.Failed; }
			// For File entries that pass both helper checks, the helper-derived value is written
			// to the entry and to the underlying source attachment record before the open.
			if (attachment._x_xxx___x_x___xx_x_xx__.Type == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_.File && _xxxxx__xx_______xx_xxx._____x_xxx__xxxx_xx_xxxx(attachment._x_xx_xx_x__xxxx__xxx___) && _xxxxx__xx_______xx_xxx._x___xx__x__x___x__x__x_(attachment._x_xx_xx_x__xxxx__xxx___)) { attachment._xxx_x_xxxx_x_x___x_xxxx(_xxxxx__xx_______xx_xxx.__x___xx__x_x__xx__xx___(attachment._x_xx_xx_x__xxxx__xxx___)); var sourceAttachment = ___xx___xxx_x__xx__x_x_x.____x_x_x_x_xxx_xx_x____(attachment._xx____x__x__x____x__x_); ___xx___xxx_x__xx__x_x_x._x_x____xxxx__xx___x__x(sourceAttachment)._xxx_x_xxxx_x_x___x_xxxx(_xxxxx__xx_______xx_xxx.__x___xx__x_x__xx__xx___(attachment._x_xx_xx_x__xxxx__xxx___)); }
			// The final open gets one callback for platform-level path handling and one for the
			// in-app path handler.
			return WelreLio._x_xxx__xx_xxx___._xxxx__xx_xx_x_xx__x___._xxx_xx___x_x_xx_x__xx_(attachment, __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._______x__xx_______x, openExternally, path => __x__x_xx__x_x_xx___x_x.Platform.__x___xx___________x_x_x(path), path => _x____xxx_x_x_xxxxxx__._xxx_x_x__xxxx____xx___(path));
		}
		/// <summary>
		/// Logger created once per type; its name is produced at runtime by Unscramble.
		/// </summary>
		private static readonly WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger Log = WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(Unscramble("º\u009D\u0099FyspN\tjPO(>>(q%\u0002\u001A\u000FççäÔñËØÒÓ¯\u00AD½", "µú¸ýÑë£È"));
		/// <summary>
		/// Registry of live panels, filled in the constructor and emptied in Dispose.
		/// </summary>
		private static System.Collections.Generic.List<_x_x_x_x___xx_x__xx_x___> Instances = new System.Collections.Generic.List<_x_x_x_x___xx_x__xx_x___>();
	}
}
