/*
 * Flattens a tab's TimelineWidgetValues into a subclass that the persistence code stores. The
 * constructor copies each listed setting from the source tab one by one. The only default it
 * supplies is for a zero attachments-list splitter position, which becomes 250.
 */
using ValviDex;
using WelreLio.Util;
using Xwt;
using Xwt.Drawing;
using Xwt.Accessibility;
using System.Xml.Serialization;
using Xwt.Backends;

namespace WelreLio.TimelineWidget
{
	/// <summary>
	/// Class that contain Fields to save. Used by the persistence module
	/// </summary>
	public class TimeLinePanelPersistValues : TimelineWidgetValues
	{
		/// <summary>
		/// Extra persisted state; the constructor does not assign it.
		/// </summary>
		public WelreLio.Persistence.TabState TabState;

		public TimeLinePanelPersistValues(TimelineWidgetValues source)
		{
			IsInboxTab = source.IsInboxTab;
			SelectBrain = source.SelectBrain;
			BrainId = source.BrainId;
			DisplayFilter = source.DisplayFilter;
			ShowForgottenThoughts = source.ShowForgottenThoughts;
			ShouldHidePrivateThoughts = source.ShouldHidePrivateThoughts;
			MainSplitterState = source.MainSplitterState;
			MainSplitterPosition = source.MainSplitterPosition;
			MainSplitterSwapped = source.MainSplitterSwapped;
			ContentSplitterPosition = source.ContentSplitterPosition;
			MainSplitterIsHorizontal = source.MainSplitterIsHorizontal;
			RightPanelIsOpen = source.RightPanelIsOpen;
			RightPanelSelectedTab = source.RightPanelSelectedTab;
			RightPanelSpitterPosition = source.RightPanelSpitterPosition;
			TimelinePanelIsOpen = source.TimelinePanelIsOpen;
			AttachmentId = source.AttachmentId;
			PlexPersistentUserState = source.PlexPersistentUserState;
			NotesEditorTextZoomRatio = source.NotesEditorTextZoomRatio;
			UserId = source.UserId;
			SelectedThoughtIds = source.SelectedThoughtIds;
			AttachmentsListSplitterIsHorizontal = source.AttachmentsListSplitterIsHorizontal;
			// A zero position is replaced by 250 in the source itself before copying, so both
			// objects end up with the same value.
			if (source.AttachmentsListSplitterPosition == 0)
				source.AttachmentsListSplitterPosition = 250;
			AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
		}
	}
}
