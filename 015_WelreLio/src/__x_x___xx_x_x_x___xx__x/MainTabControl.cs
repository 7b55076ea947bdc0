/*
 * Turns saved pane state into per-tab records for serialization. MainTabStateData copies each pane
 * setting field by field from a PaneStateData. SerializableMainTabStateData copies the
 * window-level settings of a TabsStateData and wraps each of its panes, in order, as a
 * MainTabStateData in MainTabs, which takes the place of the inherited Panes list.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class MainTabStateData : PaneStateData
    {
		public WelreLio._x__xx_____x____xx_xx_x_.MainTab SelectedTab;

		/// <summary>
		/// SelectedTab is not assigned here, so it keeps its default value until a caller sets it.
		/// </summary>
		public MainTabStateData(PaneStateData source)
		{
			IsInboxTab = source.IsInboxTab;
			SelectBrain = source.SelectBrain;
			BrainId = source.BrainId;
			ActiveThoughtId = source.ActiveThoughtId;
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
			// A zero attachments-list splitter position becomes 250.0, and that value is also
			// written back into source, so the caller's object changes too.
			if (source.AttachmentsListSplitterPosition == 0.0)
			{
				source.AttachmentsListSplitterPosition = 250.0;
			}
			AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
		}
    }

	public class SerializableMainTabStateData : TabsStateData
	{
		/// <summary>
		/// The setter ignores any value, so the constructor's Panes = null does nothing, and pane
		/// data is held only in MainTabs.
		/// </summary>
		public override List<PaneStateData> Panes
		{
			get
			{
				throw new InvalidOperationException(Decode("", ""));
			}
			set
			{
			}
		}

		public List<MainTabStateData> MainTabs { get; set; }

		public SerializableMainTabStateData(TabsStateData source)
		{
			Version = source.Version;
			WindowBounds = source.WindowBounds;
			WindowState = source.WindowState;
			ActiveTabIndex = source.ActiveTabIndex;
			Panes = null;
			ActivePaneId = source.ActivePaneId;
			LayoutVersion = source.LayoutVersion;
			Settings = source.Settings;
			MainTabs = new List<MainTabStateData>();
			// A null source.Panes makes this foreach throw a NullReferenceException.
			foreach (PaneStateData pane in source.Panes)
			{
				MainTabs.Add(new MainTabStateData(pane));
			}
		}

		/// <summary>
		/// Each character is XORed with (seed + i * 7) % 255, where seed is the first four key
		/// characters summed and cut to a char; for example, seed 100 gives masks 100, 107 and 114
		/// for the first three characters.
		/// </summary>
		static string Decode(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
