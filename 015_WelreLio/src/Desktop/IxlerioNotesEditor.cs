/*
 * Editor actions that link note text to thoughts. They find which thought a selection or trail
 * slot refers to, offer a chooser popup when several thoughts share that name, locate a thought's
 * reference in the loaded document, and open a link popup for the current selection.
 * OpenEligibleThoughtList is the shared step. LinkSelectionToThought calls it with a callback that
 * rewrites the slot text as link markup, and PopupTrailPath routes the popup result either into a
 * thought choice or into a URL link. All of them read the editor's shared selection and trail
 * state, and some change the selection before acting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Ixlerio;
using Ixlerio.Text;
using WelreLio.Client;
using WelreLio.Client.Links;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Search;
using WelreLio.Logging;

namespace WelreLio.Desktop
{
	using K=Ixlerio;

	/// <summary>
	/// Notes editor for Ixlerio.
	/// </summary>
	public partial class IxlerioNotesEditor : VBox, K.IIxlerioNotesEditor
	{
		/// <summary>
		/// Internal use
		/// </summary>
		internal void OpenEligibleThoughtList(Action<Guid> onAddSelected)
		{
			Guid id;
			TextPosition position;
			// With no current trail, the trail slot at the stored position supplies the thought id
			// and start position; otherwise the current trail supplies both.
			if (CurrentTrail == null) {
				K.IxlerioTrailSlot t = __x_xxxx___xxxx_x_xxx.GetTrailAt (____xx___x____xxx__x_x);
				id = t.ThoughtID;
				position = t.Start;
			} else {
				id = CurrentTrail.ThoughtID;
				position = CurrentTrail.Start;
			}
			Thought thought = _x_x_x__xxxxxx_xx__x___x.GetThought (id).Thought;
			int searchResultsTextWidth = 250;
			int maxCharactersCountInSearch = ______x_xx__xx_xx_xx____;
			if (thought != null) {
				// The search text is the thought's name cut to the configured maximum, e.g. a
				// 40-character name with a maximum of 30 searches on its first 30 characters only.
				string theSearch = thought.Name.Length > maxCharactersCountInSearch ? thought.Name.Remove(maxCharactersCountInSearch) : thought.Name;
				List<SearchResult> results = _x_x_x__xxxxxx_xx__x___x.FindThoughts (theSearch, SearchKind.BrainThought);
				// A shortened search can return broader hits, so only results whose search name
				// equals the full thought name are kept as same-named candidates.
				List<SearchResult> thoughs = results.Where((c) => { return c.Entry.NameForSearch == thought.Name; }).ToList();
				// Zero or one exact match skips the popup and reports the original id straight to
				// the callback.
				if (thoughs.Count > 1) {
					//
					// Several thoughts share the name: size the popup to an estimated width,
					// widened to fit the longest matching result but not beyond the main window.
					//
					Rectangle rect = new Rectangle { Location = GetPositionLocation(position, false), };
					// Takes the length of the longest matching name; e.g. names of 12, 300 and 40
					// characters give 300, which widens the popup from 250 to 300 unless the main
					// window is narrower.
					int lengthOfLongestSearchResult = thoughs.Find (c => { return c.Name.Length ==  thoughs.Max(l => l.Name.Length); }).Name.Length;
					rect.Width = searchResultsTextWidth;
					if (lengthOfLongestSearchResult > searchResultsTextWidth) {
						rect.Width = lengthOfLongestSearchResult > Shell.MainWindow.Width ? Shell.MainWindow.Width : lengthOfLongestSearchResult;
					}
					// The popup is held in a field that the Disposed handler below resets to null.
					__xxx__xx__xxxxx____x___ = new InputBox (this, this, false, rect, ParentWindow, _x_x_x__xxxxxx_xx__x___x, null, true);
					__xxx__xx__xxxxx____x___.ChangeWindowLocationIfPositionoutsideScreen(Shell.MainWindow.Screen);
					var newList = new List<SearchResultBox>();
					newList.AddRange(Shell.Workspace.SearchResults.ToResultBoxes (thoughs, false));
					__xxx__xx__xxxxx____x___.SetTrailContents (newList);
					// Only choosing a Thought with at least one click reports its id and closes
					// the popup; any other selection is just recorded in the field.
					__xxx__xx__xxxxx____x___.Done += (sender, args) => 
		            {
						____xx___x_xx__x__x_____ = args.SelectedBox;
		                if (args.SelectedBox.Entry is Thought && args.ClickCount > 0)
		                {
							Guid thoughtID = ((ITrailBarEntry)(args.SelectedBox.Entry as Thought)).Id;
							onAddSelected(thoughtID);
							__xxx__xx__xxxxx____x___.Dispose();
   		                }
						return;
					};
					__xxx__xx__xxxxx____x___.Disposed += (sender, s) => 
					{
		              	__xxx__xx__xxxxx____x___ = null;
						return;
					};
				}
				else
				{
					onAddSelected(id);
				}
			}
		}

		internal Point? GetBelleRenLocation(Guid thoughtId)
		{
			// No location is returned when the preference is off or the document is not loaded.
			if (!AppServices.Preferences.ShowBelleRenLocations || !_xxx_xxx_x_______x__xxx.IsLoaded)
			{
				return null;
			}
			TextPosition start, end;
			______x_xx_xx_xx_xxxxxxx.GetBlockRange(_xx__xx_xxxxxxx_xxxx__x_, false, out start, out end);
			// The thought id is looked up as text, only within the range GetBlockRange reports.
			TextPosition position = ______x_xx_xx_xx_xxxxxxx.Find(thoughtId.ToString(), start, end);
			if (position == TextPosition.None)
			{
				return null;
			}
			// Steps back from the id to the last occurrence of a marker string before it, so the
			// location points at the start of the reference; without a marker, a warning is logged
			// and the id's own position is used.
			int index = ______x_xx_xx_xx_xxxxxxx.GetBlockText(position.Block).LastIndexOf(DecryptString("B\u0001|s\u001D", ""), position.Offset);
			if (index == -1)
			{
				___xxxxx______x_xx_xx__.Warn(LogText.Format(DecryptString("\u0007$'5\u0004G\0\u001A\u0008£éþõïÊÈÀÞâ¯¹¹º\u008C\u0082\u0094Úq}qej\u0005@\\Y <&93D\u0004\u0014YáóúôÿËÇÔÖËæ", "`(óÇá×") + string.Format("{0}", thoughtId)), 2295);
			}
			else
			{
				position = new TextPosition(position.Block, index);
			}
			return GetPositionLocation(position, true);
		}

		internal void LinkSelectionToThought()
		{
			// Linking needs a trail slot at the selection start; without one, an existing thought
			// link target is opened instead and nothing else happens.
			K.IxlerioTrailSlot trail = __x_xxxx___xxxx_x_xxx.GetTrailAt(__x_xxxx___xxxx_x_xxx.Selection.Start);
			if (trail == null)
			{
				if (___x___xxxxx__xx__x__xxx != null && ___x___xxxxx__xx__x__xxx.Kind == LinkTargetKind.Thought)
				{
					OpenLinkTarget(___x___xxxxx__xx__x__xxx);
				}
				return;
			}
			// When the slot's range cannot be linked, a localized message is shown and no chooser
			// opens.
			if (!__x_xxxx___xxxx_x_xxx.CanLink(trail.Start, trail.End))
			{
				string title = Localization.GetText(DecryptString("f@BX7\u000E60\u0014\u0008\u001C[5íüðôöÂþÑ×§ª¤¾±\u008Bª\u009C\u0088N`~|", "°5ðQ\u0015x\u0003B"), 0, false);
				string message = Localization.GetText(DecryptString("", "G£\tÓÌ"), 1, false);
				AppServices.Dialogs.ShowMessage(title, message);
				return;
			}
			OpenEligibleThoughtList((thoughtId) =>
			{
				// The slot text is read only when the callback runs, after any chooser has closed,
				// and is wrapped together with the chosen thought's link into markup that replaces
				// the slot range.
				string text = ______x_xx_xx_xx_xxxxxxx.GetText(trail.Start, trail.End, false);
				Thought thought = _x_x_x__xxxxxx_xx__x___x.GetThought(thoughtId).Thought;
				string link = GetBelleRen(thought);
				bool replaced;
				__x_xxxx___xxxx_x_xxx.ReplaceText(DecryptString("¦", "\u00A0k'ÊùÏ7") + text + DecryptString("ú\u0086", "ùÛÚöøg\u0017") + link + DecryptString("\u008F", "ã,ëª\u0096ß\u000B6Å"), trail.Start, trail.End, out replaced, false);
			});
		}
				
		internal void PopupTrailPath() 
		{
			// Acts only when the selection's block belongs to the owner this editor tracks.
			if (______x_xx_xx_xx_xxxxxxx.GetBlockOwnerId(__x_xxxx___xxxx_x_xxx.Selection.Start.Block) != _xx___xxx___x_xxxxx__x)
			{
				return;
			}
			string linkText, linkUrl;
			TextPosition linkStart;
			bool isBelleRen;
			__x_xxxx___xxxx_x_xxx.GetLinkAt(__x_xxxx___xxxx_x_xxx.Selection.Start, out linkText, out linkUrl, out linkStart, out isBelleRen);
			// An existing link at the selection start is edited instead of a new one being
			// created.
			if (linkUrl != null)
			{
				EditLinkAt(__x_xxxx___xxxx_x_xxx.Selection.Start);
				return;
			}
			K.IxlerioTrailSlot areaImage = null;			
			bool hideRetracted = AppServices.Preferences.HideRetractedThoughtsInPages;
			// When retracted thoughts are hidden, a non-empty selection inside a trail slot is
			// widened to that slot, but only if its thought still exists; otherwise the slot is
			// dropped.
			if (!__x_xxxx___xxxx_x_xxx.Selection.IsEmpty & hideRetracted)
			{
				areaImage = __x_xxxx___xxxx_x_xxx.GetTrailAt(__x_xxxx___xxxx_x_xxx.Selection.Start);
				if (areaImage != null)
				{
					if (_x_x_x__xxxxxx_xx__x___x.GetThought(areaImage.ThoughtID).Thought == null)
					{
						areaImage = null;
					}
					else
					{
						__x_xxxx___xxxx_x_xxx.Select(areaImage.Start, areaImage.End, false);
					}
				}
			}
			string areaText = string.Empty;			
			string selectedText = "";
			TextSelection selection = __x_xxxx___xxxx_x_xxx.Selection;
			bool isEmpty = __x_xxxx___xxxx_x_xxx.Selection.IsEmpty;
			// The selection is widened to whole words and refreshed before its plain and raw text
			// are read, so both reflect the final range.
			if (!isEmpty & hideRetracted)
			{
				__x_xxxx___xxxx_x_xxx.ExpandSelectionToWord(true, true);
			}
			__x_xxxx___xxxx_x_xxx.UpdateSelection();
			areaText = __x_xxxx___xxxx_x_xxx.TextFormatter.GetPlainText(__x_xxxx___xxxx_x_xxx.Selection, false);
			selectedText = ______x_xx_xx_xx_xxxxxxx.GetText(__x_xxxx___xxxx_x_xxx.Selection.Start, __x_xxxx___xxxx_x_xxx.Selection.End, false);
			if (!__x_xxxx___xxxx_x_xxx.CanLink(__x_xxxx___xxxx_x_xxx.Selection.Start, __x_xxxx___xxxx_x_xxx.Selection.End))
			{
				string title = Localization.GetText(DecryptString("âÜÎ¤»\u008A²´\u0090\u0084\u0080×HfywqMOa\\,\"-!5\u000C\u00047\u0017\rÊäúð", "Ï£ôDÎ¥\u0017ô½"), 0, false);
				string message = Localization.GetText(DecryptString("QIYQH\u0007-9#1\u0017B:\u0014÷éãÿù÷ÎÞÜ£³§º²¥\u0085\u0083´iie", ""), 1, false);
				AppServices.Dialogs.ShowMessage(title, message);
				return;
			}
			LinkPopupBox popupBox = new LinkPopupBox(Shell.Workspace, true, true, true);
			popupBox.ChangeWindowLocationIfPositionoutsideScreen(GetPositionLocation(__x_xxxx___xxxx_x_xxx.Selection.Start, false));
			bool isUrl = UrlHelper.IsUrl(selectedText);
			// The popup is seeded from the slot's thought name if a slot was kept, else from the
			// selected text unless it is a URL; an empty selection queries everything, a non-empty
			// one runs a thought search.
			if (areaImage != null)
			{
				Thought linkThought = _x_x_x__xxxxxx_xx__x___x.GetThought(areaImage.ThoughtID).Thought;
				popupBox.Data.LinkURL = linkThought.Name;
				popupBox.Data.QueryAll();
			}
			else if (areaText != "" && !isUrl)
			{
				popupBox.Data.LinkURL = areaText;
				if (isEmpty)
				{
					popupBox.Data.QueryAll();
				}
				else
				{						
					popupBox.Data.Search.CalculateSearchResults(SearchScope.Thoughts, false, true);
				}
			}
			popupBox.Done += (sender, args) => 
				{
					// The update flag is true only for a non-empty selection that is not a URL.
					bool update = !isEmpty && !isUrl;						
					// A single result goes straight to the thought chooser. Otherwise, typed
					// search text is resolved by exact name match and the first hit is used. With
					// no search text, a URL is inserted as markup at an empty selection or applied
					// to the selected text.
					if (popupBox.Results.Count == 1)
					{
						Thought thought = _x_x_x__xxxxxx_xx__x___x.GetThought(popupBox.Results[0].ThoughtId).Thought;							
						OpenEligibleThoughtList(thought, update);
						return;
					}
					if (popupBox.SearchText != null)
					{
						GetTrailResult ctrl = _x_x_x__xxxxxx_xx__x___x.SearchAndLoadForName(((ITrailBarEntry)_x_x_x__xxxxxx_xx__x___x.ActiveThought).Id, Domain.BrainResources.GetCurrent(), popupBox.SearchText, NameMatch.Exact, default(Guid?), AppServices.Preferences.MaxSearchResults, false, AppServices.Preferences.SearchDepth);
		                if (ctrl.Thoughts.Count > 0)
						{
						    OpenEligibleThoughtList(ctrl.Thoughts[0], update);
						    return;
		                }
					}
		            else if (popupBox.Url != null)
					{
						if (__x_xxxx___xxxx_x_xxx.Selection.IsEmpty)
						{	
							bool inserted;								
							__x_xxxx___xxxx_x_xxx.InsertMarkup(DecryptString(".", "\u009B\u008E\tB") + selectedText + DecryptString("F\n", "") + popupBox.Url + DecryptString("\u001B", "\u001B6N\u0092"), out inserted);
							return;
						}
						__x_xxxx___xxxx_x_xxx.LinkSelectionTo(popupBox.Url, false);
					}
					return;
				};
			popupBox.OpenLink += (sender, args) => 
			{
				// Opening a link from the popup first restores the selection captured before the
				// popup was shown.
				__x_xxxx___xxxx_x_xxx.RestoreSelection(selection, true);
				return;
			};
			popupBox.Show();
		}
	}
}
