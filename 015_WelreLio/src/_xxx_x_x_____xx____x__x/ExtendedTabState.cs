/*
 * Builds a tab-state object from a base tab state by copying its settings one field at a time, and
 * adds an AdditionalState field that the constructor does not fill. The one step that is not a
 * plain copy is the attachments-list splitter position, which gets a default when the source holds
 * zero.
 */
using WelreLio.___x_x_x_____xx___xxx_x;

namespace WelreLio._xxx_x_x_____xx____x__x
{
	public class ExtendedTabState : _xx_xxxxx_x_____xxxx_x
	{
		/// <summary>
		/// The constructor never assigns this field, so it keeps its default until other code sets
		/// it.
		/// </summary>
		public WelreLio.___xx__xxx____xx_xxx___.__xx_xx_xx____x_x_xxxx_ AdditionalState;

		public ExtendedTabState(_xx_xxxxx_x_____xxxx_x source)
		{
			IsInboxTab = source.IsInboxTab;
			SelectBrain = source.SelectBrain;
			BrainId = source.BrainId;
			_x___xx__x_x_x_x_xx___x_ = source._x___xx__x_x_x_x_xx___x_;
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
			// Zero is treated as "no position stored". The default is written back into the source
			// too, so a source holding 0.0 ends up at 250.0, and so does the new copy.
			if (source.AttachmentsListSplitterPosition == 0.0)
			{
				source.AttachmentsListSplitterPosition = 250.0;
			}
			AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
		}
	}
}
