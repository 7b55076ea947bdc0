/*
 * Handles one text-entry request on the sheet. It first refuses the request, returning the root,
 * when protection rules or a block apply. It then pads editable text with a space mark at its
 * start or end and enters the request, either through the preview path or after deleting the
 * current selection. It moves to the normalized result and marks state for redraw and as dirty. It
 * may then retry a shortened request when duplicate groups appear, validate, and apply an
 * auto-replacement while holding queued events aside. Returns after PrepareEdit skip FinishEdit,
 * which only the full path reaches.
 */
using System;
using System.Collections.Generic;
using CalsaVia;

namespace Ixlerio.Sheets
{
	public partial class IxlerioSheet_ : IIxlerioSheet, IDisposable
	{
	    private static string Decode(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
		/// <summary>
		/// Returns the caret to move to. DoAnyWay skips the preview path and auto-replacement and
		/// uses forced entry instead.
		/// </summary>
		public IxlerioKText ValuePreview(string Request, out bool Changed, out bool RefreshParent, bool DoAnyWay = false)
		{
			// Both outs are cleared first, so every early return reports no change and no parent
			// refresh.
			Changed = false;
			RefreshParent = false;
			if (IxlerioBrain.ProtectionActive)
			{
				// A locked sheet ignores the request completely, before PrepareEdit runs.
				if (IsLocked(___x_xx_____xxx___x__x_x))
				{
					return _x__x__x__xx_x_x____x__x.Root;
				}
				// These two requests skip the text-rule check below, so they are not refused by
				// locked, hidden or read-only root text.
				bool isUnlockRequest = Request == Decode("ß", string.Empty) || Request == Decode("\u001E", "\u009E·±\u000C.«?NtâI\u0006\n");
				if (__x_xxxx_xxxx_x_xxx && !isUnlockRequest)
				{
					bool isLocked = IxlerioTextRules.IsLocked(IxlerioBrain.GetText(_x__x__x__xx_x_x____x__x.Root.KId));
					bool isHidden = IxlerioTextRules.IsHidden(IxlerioBrain.GetText(_x__x__x__xx_x_x____x__x.Root.KId));
					bool isReadOnly = IxlerioTextRules.IsReadOnly(IxlerioBrain.GetText(_x__x__x__xx_x_x____x__x.Root.KId));
					if (isLocked | isHidden | isReadOnly)
					{
						return _x__x__x__xx_x_x____x__x.Root;
					}
				}
			}
			PrepareEdit();
			// Kept so the duplicate-group branch can restore this sheet info after refreshing
			// dependents.
			IxlerioSheetInfo previousSheet = ___x_xx_____xxx___x__x_x;
			SyncSelection();
			IxlerioKText Cursor = _x__x__x__xx_x_x____x__x.Address;
			int kId = Cursor.KId;
			// For these two requests inside a link, the cursor jumps to the end of the first link
			// that contains it, and the request itself is never entered.
			if (Request == Decode("ê", "|Á´ô·ìö×Y\u0017") || Request == Decode("«", string.Empty))
			{
				if (IxlerioBrain.IsInsideLink(Cursor))
				{
					foreach (IxlerioLink link in IxlerioBrain.GetLinks(Cursor.KId))
					{
						if (link.Contains(Cursor))
						{
							GoTo(link.End);
							RefreshView(RefreshKind.Cursor, false, true);
							return _x__x__x__xx_x_x____x__x.Root;
						}
					}
				}
			}
			// Outside selection mode, and for any request except two, editable text gets a space
			// mark at its start or end. The mark is added when the request does not start or end
			// with the first value, or when it does start or end with the second value.
			if (!_x__x__x__xx_x_x____x__x.SelectionMode && Request != Decode("·", "Mx\u007FuM,äP\u0084\u00ADË") && Request != Decode("\u0085", "\u0008.\u0017B") && IxlerioBrain.IsEditable(kId))
			{
				string text = __xx_xxxx___xxx_x_xxx_x_.TextStore.GetText(___x_xx_____xxx___x__x_x.Anchor.KId);
				// textEnd excludes a parsed trailer: with a 20-character text whose trailer prints
				// as 5 characters, a cursor at RId 15 counts as the end.
				int textEnd = text.Length;
				IxlerioTrailer trailer = IxlerioTextRules.ParseTrailer(text, out int _, out int _);
				if (trailer != null)
				{
					textEnd = text.Length - trailer.ToString().Length;
				}
				if (Cursor.RId == 0)
				{
					if (!Request.StartsWith(Decode("~", "Nß\u0014¿R\u000E}h®j"), StringComparison.OrdinalIgnoreCase) || Request.StartsWith(Decode("¢z", "÷£|æ\u0086\u0013?}Û8ÊZ"), StringComparison.OrdinalIgnoreCase))
					{
						InsertMark(Cursor, MarkKind.Space, null);
						// At the start the cursor moves past the new space; at the end it stays
						// where it is.
						Cursor = IxlerioKText.Offset(Cursor, 1);
						Changed = true;
					}
				}
				else if (Cursor.RId == textEnd)
				{
					if (!Request.EndsWith(Decode("9", "'Þ\u0012-¥Wn\u0002æÂ¡PX£X\u00979x"), StringComparison.OrdinalIgnoreCase) || Request.EndsWith(Decode("i@", "ÏáÓ¯\u008Fî"), StringComparison.OrdinalIgnoreCase))
					{
						InsertMark(Cursor, MarkKind.Space, null);
						Changed = true;
					}
				}
			}
			// A blocked range refuses the request, but Changed may already be true from the
			// padding above.
			if (IxlerioBrain.IsBlocked(_x__x__x__xx_x_x____x__x.Address, _x__x__x__xx_x_x____x__x.SelectionEnd, true, false))
			{
				return _x__x__x__xx_x_x____x__x.Root;
			}
			GarbageCollector(Decode("␒␒␅␐␆␉␕", "Í3\rP¢ã_\u0012X"), false);
			IxlerioKText selStart;
			IxlerioKText selEnd;
			// A split range takes precedence over a plain selection; both null means there is
			// nothing to delete first.
			if (_x__x__x__xx_x_x____x__x.SplitMode)
			{
				selStart = _x__x__x__xx_x_x____x__x.SplitStart;
				selEnd = _x__x__x__xx_x_x____x__x.SplitEnd;
			}
			else if (_x__x__x__xx_x_x____x__x.SelectionMode)
			{
				selStart = _x__x__x__xx_x_x____x__x.Address;
				selEnd = _x__x__x__xx_x_x____x__x.SelectionEnd;
			}
			else
			{
				selStart = null;
				selEnd = null;
			}
			IxlerioKText result = null;
			bool contentChanged = false;
			// The preview path needs preview enabled, no split and no link between anchor and
			// focus. With a selection, the active sheet content is reparsed and set again rather
			// than deleted.
			if (!DoAnyWay && !_x__x__x__xx_x_x____x__x.SplitMode && __xx_xxxx___xxx_x_xxx_x_.PreviewEnabled && IxlerioBrain.IsValid(__xx_xxxx___xxx_x_xxx_x_.ActiveSheet.Anchor) && !IxlerioBrain.TryGetLink(__xx_xxxx___xxx_x_xxx_x_.ActiveSheet.Anchor, __xx_xxxx___xxx_x_xxx_x_.ActiveSheet.Focus, out IxlerioLink _))
			{
				if (selStart != null)
				{
					string content = __xx_xxxx___xxx_x_xxx_x_.Content.ParseContent(__xx_xxxx___xxx_x_xxx_x_.ActiveSheet, out IxlerioSheetInfo parsedSheet, false, false, false);
					__xx_xxxx___xxx_x_xxx_x_.Content.SetContent(__xx_xxxx___xxx_x_xxx_x_, content, parsedSheet, null, null, false);
				}
				if (Request == Decode("V", "üQ`\u00ADZ") || Request == Decode("ú", "*?æ§I") || Request == IxlerioTextRules.FormulaTag || Request == IxlerioTextRules.TableTag)
				{
					if (IxlerioBrain.IsEditable(__xx_xxxx___xxx_x_xxx_x_.ActiveSheet.Anchor.KId) && !IxlerioBrain.IsAtFocus(__xx_xxxx___xxx_x_xxx_x_.ActiveSheet.Anchor, __xx_xxxx___xxx_x_xxx_x_.ActiveSheet.Focus))
					{
						result = IxlerioBrain.EnterText(Cursor, Request, ___x_xx_____xxx___x__x_x, out bool _, out contentChanged, false);
					}
					else
					{
						// This branch never sets contentChanged, so Changed reflects only the
						// earlier padding.
						string newContent = __xx_xxxx___xxx_x_xxx_x_.Content.ApplyRequest(Request, __xx_xxxx___xxx_x_xxx_x_.ActiveSheet, out IxlerioSheetInfo appliedSheet);
						__xx_xxxx___xxx_x_xxx_x_.Content.SetContent(__xx_xxxx___xxx_x_xxx_x_, newContent, null, null, null, false);
						result = appliedSheet.Caret;
					}
				}
				else
				{
					result = IxlerioBrain.EnterText(Cursor, Request, ___x_xx_____xxx___x__x_x, out bool _, out contentChanged, false);
				}
			}
			else
			{
				if (selStart != null)
				{
					// Cursor was taken before the deletion, so it is shifted to account for the
					// removed span.
					IxlerioSheetInfo currentSheet = ___x_xx_____xxx___x__x_x;
					GoTo(selStart);
					IxlerioBrain.DeleteRange(selStart, selEnd, currentSheet, out bool _, false);
					Cursor = Cursor.AfterRemoval(selStart, selEnd);
				}
				if (!DoAnyWay)
				{
					result = IxlerioBrain.EnterText(Cursor, Request, ___x_xx_____xxx___x__x_x, out bool _, out contentChanged, false);
				}
				else
				{
					result = IxlerioBrain.EnterTextForced(Cursor, Request, ___x_xx_____xxx___x__x_x, out bool _, out contentChanged, false);
				}
			}
			Changed = Changed | contentChanged;
			// Normalization always runs, and the caret moves to whatever it returns.
			result = __xx_xxxx___xxx_x_xxx_x_.NormalizeResult(result, ResultMode.Trimmed, __x_xxxx_xxxx_x_xxx, false, false, false);
			GoTo(result);
			_x__x__x__xx_x_x____x__x.NeedsRedraw = true;
			ClearEvent(Decode(" \u001E\u0004\u001B÷øÇÿÙÜýÓÍ¨ª±°\u008E\u0080½\u0090\u0090ahfpOI", "ñ9\r1\u0082\u0019\nûÉ$"));
			__x_x__xxx_x_x____xx____.IsDirty = true;
			InvalidateBar();
			if (__xx_xxxx___xxx_x_xxx_x_.DetectDuplicates)
			{
				// Any group with more than one entry triggers a retry with the last character
				// dropped. For example, "abc" recurses with "ab" and then "a", and when only one
				// character is left it returns Cursor. This call discards the recursive outs and
				// skips FinishEdit.
				foreach (IxlerioGroup<IxlerioEntry> item in GetGroups(0, false, -1))
				{
					if (item.Count > 1)
					{
						Changed = true;
						IxlerioBrain.ForEachDependent(___x_xx_____xxx___x__x_x, new Action<IxlerioSheetInfo>(RefreshDependent));
						_x__x__x__xx_x_x____x__x.Restore(previousSheet);
						IxlerioBrain.Recalculate();
						if (Request.Length > 1)
						{
							return ValuePreview(Request.Substring(0, Request.Length - 1), out _, out _);
						}
						return Cursor;
					}
				}
			}
			if (IxlerioOptions.AutoValidate)
			{
				Validate(___x_xx_____xxx___x__x_x, false, true);
			}
			if (!DoAnyWay)
			{
				// A non-null ur is the replacement text, and it forces both Changed and
				// RefreshParent to true.
				string ur = CheckAutoReplace(Request, ___x_xx_____xxx___x__x_x, out _, out RefreshParent);
				if (ur != null)
				{
					Changed = true;
					RefreshParent = true;
					Stack<string> pPipes = new Stack<string>();
					// Queued events are cleared before replacing and then passed to
					// GarbageCollector afterwards in reverse order, because the stack pops last-in
					// first.
					while (IxlerioBrain.HasQueuedEvents)
					{
						string aPipe = IxlerioBrain.QueuedEvent;
						ClearEvent(aPipe);
						pPipes.Push(aPipe);
					}
					if (ur == Decode("¯¶", "û¯\u0093L") + IxlerioSkyDriver.ComputedLabel + Decode("öý", "d<«\u0086-"))
					{
						string yTag = Decode("ãâ\u0091ð", string.Empty);
						// The replacement covers yTag.Length characters before the cursor. The
						// selection then runs from yStart+2 to yStart+ur.Length−2, so two
						// characters at each end of ur stay unselected.
						IxlerioKText yStart = new IxlerioKText(_x__x__x__xx_x_x____x__x.Address.KId, _x__x__x__xx_x_x____x__x.Address.RId - yTag.Length);
						IxlerioKText yEnd = new IxlerioKText(_x__x__x__xx_x_x____x__x.Address.KId, yStart.RId + 2);
						IxlerioKText yP2 = new IxlerioKText(_x__x__x__xx_x_x____x__x.Address.KId, yStart.RId + ur.Length - 2);
						ReplaceText(ur, yStart, _x__x__x__xx_x_x____x__x.Address, out bool _, false);
						__xx_xxxx___xxx_x_xxx_x_.Select(yEnd, yP2, true);
					}
					else
					{
						// Otherwise all text from position 0 up to the cursor is replaced.
						ReplaceText(ur, new IxlerioKText(_x__x__x__xx_x_x____x__x.Address.KId, 0), _x__x__x__xx_x_x____x__x.Address, out bool _, false);
					}
					while (pPipes.Count > 0)
					{
						GarbageCollector(pPipes.Pop(), false);
					}
				}
			}
			// Only requests that reach this point close the edit.
			FinishEdit(false, true);
			return result;
		}
	}
}
