/*
 * These methods connect note text to thoughts inside an Xwt VBox that implements the notes editor
 * interface. A resolver takes the link at the caret, or a stored pending link, and finds its
 * thought. If several thoughts share that name, it shows a popup for the user to pick one;
 * otherwise it passes the id straight to a callback. One method uses this resolver to rewrite the
 * link text with the chosen thought's address, and another finds a screen point for a thought's
 * link in a text range. The last opens a dialog that creates or links a thought from the selection
 * and restores the selection when the dialog ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using NotePosition = Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x;
using NoteLink = Ixlerio._x______xx__xxxxxxx_xxx._x____x__x___________x_;
using NoteSelection = Ixlerio._x__xx__x_xxxxx_xx______._xxxxx_xx_____x__;
using NoteText = Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_;
using CaretMove = Ixlerio.__xx_xxx___x_x___xxx____;
using ThoughtEntity = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____;
using RelationKind = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x;
using ThoughtSearchResult = WelreLio._xxx_x__xx_x_x_xx_xxxxx_._____x___x__x_x__x___x;
using SearchKind = WelreLio._x_____x_xxxxxx__xx___x.__x_xxx___xx___xxx__x___;
using PendingLink = WelreLio._x_____x_xxxxxx__xx___x._xx___x___x__xxx_xx_x__;
using LogMessage = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___;

namespace WelreLio._xxx__xx_x_xx__xx___x_x {

	public partial class _xx__x_x__x_xxx_x___xxxx : VBox, Ixlerio.Notes.IIxlerioNotesEditor {

		/// <summary>
		/// The callback runs at once when at most one thought has the link's exact name, or later
		/// from the popup's handler. It never runs if the linked thought cannot be found.
		/// </summary>
		internal void __x__xxx_xx__xxx__xxx___(Action<Guid> onThoughtChosen) {
			Guid thoughtId;
			NotePosition linkStart;
			// When the field is null, the thought id and start position come from the link read
			// from the editor. Otherwise they come from the stored object.
			if (___x_xxx_x_xxx_xx_xxx___ == null) {
				NoteLink link = _x__x___x___xx_xx_xx_._xxx__xxxxxx_x____xxxx_x(___x_xx______xx_x__xx_xx);
				thoughtId = link._xx__xxx___x__xx___xx_x_;
				linkStart = link.__xxxx_x___xxxx__x_x__;
			} else {
				thoughtId = ___x_xxx_x_xxx_xx_xxx___._xx__xxx___x__xx___xx_x_;
				linkStart = ___x_xxx_x_xxx_xx_xxx___.__xxxx_x___xxxx__x_x__;
			}
			ThoughtEntity thought = _xxxxxxxx__x__xx__xx_x_._____xxx__xx_____xxx____(thoughtId).Thought;
			int minimumPopupWidth = 250;
			// The name is cut to this maximum only to build the search text. For example, with a
			// maximum of 50, an 80-character name is searched by its first 50 characters, because
			// Remove(50) keeps indices 0 to 49.
			int maximumNameLength = __x_x_x_x__x__xxx__x__x_;
			if (thought == null) {
				return;
			}
			string searchText = thought.___x_xxx_x_xx__x__x_x.Length > maximumNameLength ? thought.___x_xxx_x_xx__x__x_x.Remove(maximumNameLength) : thought.___x_xxx_x_xx__x__x_x;
			List<ThoughtSearchResult> results = _xxxxxxxx__x__xx__xx_x_._____x__xx__x_xx_x_____x(searchText, SearchKind.Name);
			// This exact comparison with the full name narrows the wider truncated search back to
			// thoughts with the same name, so the linked thought itself can be one of the matches.
			List<ThoughtSearchResult> matches = results.Where(result => result.__xx____xxx_xxx_____x_xx.NameForSearch == thought.___x_xxx_x_xx__x__x_x).ToList();
			// A popup opens only when the name is ambiguous. With zero or one match, control falls
			// through to the direct callback at the end.
			if (matches.Count > 1) {
				Rectangle popupBounds = default(Rectangle);
				popupBounds.Location = _x__xx_x____xxx_xx__xx_x(linkStart, false);
				// Find returns the first match whose string length equals the maximum length among
				// all matches, so ties resolve to the earliest in the list.
				int widestName = matches.Find(match => match._xx__xx___x__xx___xx____.Length == matches.Max(other => other._xx__xx___x__xx___xx____.Length))._xx__xx___x__xx___xx____.Length;
				popupBounds.Width = minimumPopupWidth;
				// The width is clamped between 250 and the reference width. For example, a widest
				// value of 300 against a width of 280 gives 280, and a widest value of 200 stays
				// at 250.
				if (widestName > minimumPopupWidth) {
					popupBounds.Width = widestName <= __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx.Width ? widestName : __x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx.Width;
				}
				// The popup is kept in a field so the Disposed handler below can clear it and the
				// rest of the class can see whether a popup is open.
				_xx_x__x_x__x_xxx_xxxx__ = new __x_x_x_x___x_x_____x_xx(this, this, false, popupBounds, base.ParentWindow, _xxxxxxxx__x__xx__xx_x_, null, true);
				_xx_x__x_x__x_xxx_xxxx__._xx_xx_x_x_x_xx__x__xx(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx.Screen);
				List<__xxx__x______xx_x_> items = new List<__xxx__x______xx_x_>();
				items.AddRange(__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x.___xxx_xxx__x__xx__x._x___x___xx_xx_xxx____(matches, false));
				_xx_x__x_x__x_xxx_xxxx__._x__xx_xx__xx_xxx_x_xxx(items);
				// Every activation records the item, but the callback runs and the popup closes
				// only when the item carries a ThoughtEntity and the count argument is positive.
				_xx_x__x_x__x_xxx_xxxx__._xx_xxx__x_____xxxxxx_xx += (sender, args) => {
					_xxx__xx_xxxx_xxxxxxx_xx = args._xx_x_xxx___x___xx;
					if (args._xx_x_xxx___x___xx.______xx__x_x_x___xx___x is ThoughtEntity chosen && args._xxxx_x_x_xx_______x > 0) {
						onThoughtChosen(chosen.Id);
						_xx_x__x_x__x_xxx_xxxx__.Dispose();
					}
				};
				_xx_x__x_x__x_xxx_xxxx__.Disposed += (sender, args) => {
					_xx_x__x_x__x_xxx_xxxx__ = null;
				};
				return;
			}
			onThoughtChosen(thoughtId);
		}

		/// <summary>
		/// Returns null when either flag is off or the thought id's text is not found in the range.
		/// Otherwise it returns a point for the link that contains that id.
		/// </summary>
		internal Point? ___xxx___xxxxxx___xx_(Guid thoughtId) {
			if (!___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x____xx_xxx_x_x_x_xxxx || !____xx__xxxx__xxx___x_._xx___x_x____x____x__xxx) {
				return default(Point?);
			}
			NotePosition rangeStart;
			NotePosition rangeEnd;
			__x__xx_______xx___x_xx._______xx__xxxx_xx_xx_x_(___xx_x_x_xx__xxxx_xxx_x, false, out rangeStart, out rangeEnd);
			// The id is searched in its default Guid string form between the two range ends.
			NotePosition position = __x__xx_______xx___x_xx.__x_xxxxxx_x___xxx_xx_x(thoughtId.ToString(), rangeStart, rangeEnd);
			if (position == NotePosition._x_x_____xxxxxx_xxx__xx_) {
				return default(Point?);
			}
			// LastIndexOf starts at the id's column and scans backward, so it finds the nearest
			// opening sequence at or before the id on that line.
			int index = __x__xx_______xx___x_xx.__xx____x_xxxxxx_x_xx_x_(position.____x_x___x__xxxxx_x_x_).LastIndexOf(_xx___xxxxxxx_xxxxxx__x("\u0081À³²Þ", "\u008F¸0bÃ\u0011?"), position.______xxx___x__x__x__x_x);
			if (index == -1) {
				// When no opening sequence is found, a message with the id is logged and the point
				// is taken at the id itself.
				_x_x__xx__xx__xx_x____xx._x_______x_xx__x_xxx____(LogMessage.______x__x___x_x_x_x_x(_xx___xxxxxxx_xxxxxx__x("\u00174\u0017\u0005\u0014W\u0010êø³ùÎÅßÚØ°®ò¿\u0089\u0089\u008A\u009C\u0092c+amAUZ\u0015P,)0,6\t\u0003T\u0014ä©ñãêÄÏÛ×¤¦»ö", "") + string.Format("{0}", thoughtId), Array.Empty<object>()), 2295);
			} else {
				position = new NotePosition(position.____x_x___x__xxxxx_x_x_, index);
			}
			return new Point?(_x__xx_x____xxx_xx__xx_x(position, true));
		}

		internal void ___xx_xx_xx___xx_x_xx_x()
		{
			// Reads the link at the selection start. If none is found, a pending link is used
			// instead, but only if its kind is Thought.
			NoteLink link = _x__x___x___xx_xx_xx_._xxx__xxxxxx_x____xxxx_x(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_);
			if (link == null)
			{
				if (_xxx_x__xx_xx_x_xxxxx__x != null && _xxx_x__xx_xx_x_xxxxx__x._______xx_xxxxx__xxx___ == PendingLink.________x__xx__x____xxx.Thought)
				{
					____xx_xxxx___xx_x__(_xxx_x__xx_xx_x_xxxxx__x);
				}
				return;
			}
			// If the link's range fails this check, a localized message is shown and no text is
			// changed.
			if (!_x__x___x___xx_xx_xx_._x______x__x__x_x_x_x__(link.__xxxx_x___xxxx__x_x__, link.________xx_xx__x___x_xxx))
			{
				string message = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xxxxxxx_xxxxxx__x("=\u0015õíüÓùÍßÝËî\u008E\u00A0£½\u008F\u0083\u0095«ekkvhJE_~P4\u0001=5\t", "4N>²æ\u0010Ó+÷k>Û"), 0, false);
				string title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xxxxxxx_xxxxxx__x("WOSKFy'#%7-H$\u001A\rãåùóÍÀÀÖÙµ¡\u00A0¸\u009B\u008B\u0099¾\u0090oc", "\u00AD\u0081+¾|Ð]"), 1, false);
				___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(message, title);
				return;
			}
			// After the thought is resolved, the whole link range is replaced by the old link text
			// and the chosen thought's address, with fixed pieces before, between and after them.
			// The replaced flag is ignored.
			__x__xxx_xx__xxx__xxx___(new Action<Guid>((Guid thoughtId) => {
				string linkText = __x__xx_______xx___x_xx.__x___xx_xxxxxxx____x_(link.__xxxx_x___xxxx__x_x__, link.________xx_xx__x___x_xxx, false);
				ThoughtEntity thought = _xxxxxxxx__x__xx__xx_x_._____xxx__xx_____xxx____(thoughtId).Thought;
				string thoughtAddress = _x_x_x______x__xx_x_x_x(thought);
				bool replaced;
				_x__x___x___xx_xx_xx_.___x_xxx__x___xx_xxx(_xx___xxxxxxx_xxxxxx__x("K", "") + linkText + _xx___xxxxxxx_xxxxxx__x("\u0092þ", "B¤Ü\u000CDìÏ") + thoughtAddress + _xx___xxxxxxx_xxxxxx__x("\u001F", "/&1¯V\u008B¥2"), link.__xxxx_x___xxxx__x_x__, link.________xx_xx__x___x_xxx, out replaced, false);
			}));
		}

		internal void _x_xxx__xx__xx_x_______x()
		{
			// The command runs only when the value computed for the caret's line equals the field
			// value.
			if (__x__xx_______xx___x_xx._x___xx_xx___xx___x__xxx(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_) != ____x_xx___xxxx_____xxxx)
			{
				return;
			}
			_x__x___x___xx_xx_xx_._x__xx_xxx__xxxx___xxx_x(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_, out string _, out string linkTarget, out NotePosition _, out bool _);
			// If the caret is already inside a link that has a target, another method handles it
			// and no dialog opens.
			if (linkTarget != null)
			{
				_xxx_xxxx_x_x__xx__xx__x(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_);
				return;
			}
			NoteLink link = null;
			bool selectWordAtCaret = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__xx_xxx_xx___x_x_xx_x;
			// When nothing is selected and the option is on, a link at the caret is used only if
			// its thought still exists. That link's range is then selected.
			if (!_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.___x__x___x____x__x_xxxx & selectWordAtCaret)
			{
				link = _x__x___x___xx_xx_xx_._xxx__xxxxxx_x____xxxx_x(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_);
				if (link != null)
				{
					if (_xxxxxxxx__x__xx__xx_x_._____xxx__xx_____xxx____(link._xx__xxx___x__xx___xx_x_).Thought == null)
					{
						link = null;
					}
					else
					{
						_x__x___x___xx_xx_xx_._xx_xx__xxxxx_____x__x_(link.__xxxx_x___xxxx__x_x__, link.________xx_xx__x___x_xxx, false);
					}
				}
			}
			string selectedText = "";
			string selectedMarkup = "";
			// The selection is captured after any link selection but before the word-at-caret
			// selection, and the Closed-style handler below restores it.
			NoteSelection originalSelection = _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_;
			// This is read after the link selection, so a found link counts as a prior selection
			// and the word-at-caret step is skipped.
			bool hadSelection = _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.___x__x___x____x__x_xxxx;
			if (!hadSelection && selectWordAtCaret)
			{
				_x__x___x___xx_xx_xx_.____xxx_x_xxxx____xx_x_(true, true);
			}
			_x__x___x___xx_xx_xx_.__x_x_x____x_x___xxxx();
			selectedText = _x__x___x___xx_xx_xx_.___x__x_x_xxxxx___x_x._x_x_xx_x__xx_____x_x__(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_, false);
			selectedMarkup = __x__xx_______xx___x_xx.__x___xx_xxxxxxx____x_(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_, _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x, false);
			// The selection range is checked before the dialog opens. If the check fails, a
			// localized message is shown and the command stops.
			if (!_x__x___x___xx_xx_xx_._x______x__x__x_x_x_x__(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_, _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x))
			{
				string message = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xxxxxxx_xxxxxx__x("(\u0002\0\u001EñÌôþêÊÞ\u009Dó¯¾®º´\u0080¸\u0097\u0095dk{\u007FrJm]K\u000C. >", "çXÅ`d0Ë"), 0, false);
				string title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_xx___xxxxxxx_xxxxxx__x("xz~{pq", "5X¿z"), 1, false);
				___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(message, title);
				return;
			}
			_xxx___x__x__xx__xx___x dialog = new _xxx___x__x__xx__xx___x(__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x, true, true, true);
			dialog.__xxxx_xxxx_x_x__xx_x_xx(_x__xx_x____xxx_xx__xx_x(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_, false));
			bool containsMarkup = NoteText._x_xxxx___xx___x_xxx_xx_(selectedMarkup);
			// The dialog's text field is prefilled with the linked thought's name, or with plain
			// selected text if it has no markup. A caret-word selection moves the cursor to the
			// end instead of calling the method used for a real selection.
			if (link != null)
			{
				ThoughtEntity linkedThought = _xxxxxxxx__x__xx__xx_x_._____xxx__xx_____xxx____(link._xx__xxx___x__xx___xx_x_).Thought;
				dialog._xx_x__x___x_x_x__x_____._x_xxxxx__xxxxx_____xxxx = linkedThought.___x_xxx_x_xx__x__x_x;
				dialog._xx_x__x___x_x_x__x_____.__xx_xxxx_xxxxxxx_______();
			}
			else if (selectedText != "" && !containsMarkup)
			{
				dialog._xx_x__x___x_x_x__x_____._x_xxxxx__xxxxx_____xxxx = selectedText;
				if (hadSelection)
				{
					dialog._xx_x__x___x_x_x__x_____.__xx_xxxx_xxxxxxx_______();
				}
				else
				{
					dialog._xx_x__x___x_x_x__x_____._x_x_xx___xxx_x___x_._x__xx_xxx_____xx_xxxxx(CaretMove.End, false, true);
				}
			}
			dialog.__x_xxxxx_x__x__x_x_xxxx += delegate
			{
				// The result is activated only when the user had no prior selection and the
				// selection had no markup.
				bool activate = !hadSelection && !containsMarkup;
				// The dialog result is handled as one of three cases in order: exactly one chosen
				// thought, a new name that creates a child thought whose first created thought is
				// used, or a plain string.
				if (dialog._xx__x____x_xx_x____x__x.Count == 1)
				{
					ThoughtEntity createdThought = _xxxxxxxx__x__xx__xx_x_._____xxx__xx_____xxx____(dialog._xx__x____x_xx_x____x__x[0]._xx___xx_x_x_x__xxx____x).Thought;
					_x___x_xx___xx___xx__x_x(createdThought, activate);
				}
				else if (dialog._x___x___x_x_x__x__xxx_x != null)
				{
					var created = _xxxxxxxx__x__xx__xx_x_.___xx_xx__x_xxx___xxx__x(_xxxxxxxx__x__xx__xx_x_._x___x_xxx___xx__x_x_x_x.Id, _____xx_x___xx__xxxx___x.___xxx____x_xxxx__x_xxxx.___xxx_x__x_xxxx_____xx_(), dialog._x___x___x_x_x__x__xxx_x, RelationKind.Child, default(Guid?), ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xxx_____xx_xxxx_xx_x_xx, false, ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x_x_xxx_xx_xxx_xx____);
					if (created.Thoughts.Count > 0)
					{
						_x___x_xx___xx___xx__x_x(created.Thoughts[0], activate);
					}
				}
				else if (dialog._xx__xx__x_xx_xx_x__x_x_ != null)
				{
					// With a selection, the selected markup and the string are wrapped together
					// and replace the selection. Without one, the string is only inserted.
					if (_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.___x__x___x____x__x_xxxx)
					{
						_x__x___x___xx_xx_xx_.___x__xx_xx__xx____xxx_(_xx___xxxxxxx_xxxxxx__x("ä", "") + selectedMarkup + _xx___xxxxxxx_xxxxxx__x("\u0005w", ";Ã\u000FJ\u0097L\u00AD±AÂèü") + dialog._xx__xx__x_xx_xx_x__x_x_ + _xx___xxxxxxx_xxxxxx__x("]", ""), out bool replaced);
					}
					else
					{
						_x__x___x___xx_xx_xx_.___xxxxx___x__xxx_xxx_xx(dialog._xx__xx__x_xx_xx_x__x_x_, false);
					}
				}
			};
			dialog._____________xx_____xxxx += delegate
			{
				_x__x___x___xx_xx_xx_.__x_x__xx_xxx___x__xxxxx(originalSelection, true);
			};
			((WindowFrame)dialog).Show();
		}
	}
}
