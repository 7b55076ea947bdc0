/*
 * Implements the attachment actions for a media item. One action opens its attachments: it opens a
 * single attachment directly, resolves a link URL to a local attachment, or lets the user pick
 * from a popup. Other actions show the item in a new tab, in a new window, or in a content window
 * placed over the main window's frame. The last action opens the item's folder in the file
 * browser, creating the folder first if it is absent. Opening through OpenFile and OpenFolder goes
 * through CloseViewerThen, so the viewer can be closed before the file or folder opens.
 */
using System;
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Client;
using Xwt;

namespace WelreLio.Desktop.MediaItemAttachmentActions {
	/// <summary>
	/// Available only for a thought that has at least one refreshable attachment, so Execute
	/// normally sees a non-empty list.
	/// </summary>
	[MEDIA_ITEM_ATTACHMENT_ACTION ("Thought.OpenItemAttachment")]
	public class MIAA_OPEN : MediaItemAttachmentAction {
		/// <summary>
		/// Static, so all instances share it. It is replaced each time Execute reaches the popup
		/// branch.
		/// </summary>
		public static AttachmentPopup Popup { get; private set; }
		public Client.Model.AttachmentSource.Context SourceContext { get; set; }

		public override bool IsMulti => false;

		public override bool IsAvailable (ThoughtContext thoughtContext) =>
			IsThought
			&& Session.GetRefreshableMediaItemAttachments (MediaItemAttachment.Id, MediaItemAttachment.Storage).Count > 0;

		/// <summary>
		/// Picks a path by attachment count. With none it does nothing, and with exactly one it
		/// opens that one by its kind. With several, it first tries the link source's URL and falls
		/// back to the popup.
		/// </summary>
		protected override void Execute (ThoughtContext thoughtContext) {
			string url;
			var mediaItemAttachments = Session.GetRefreshableMediaItemAttachments (MediaItemAttachment.Id, MediaItemAttachment.Storage);
			if (mediaItemAttachments.Count () == 0) {
				return;
			} else if (mediaItemAttachments.Count () == 1) {
				if (mediaItemAttachments [0].Kind == Core.Attachments.AttachmentKind.File) {
					OpenFile (mediaItemAttachments [0].FilePath, SourceContext);
				} else {
					OpenFolder (mediaItemAttachments [0].FolderPath, SourceContext);
				}
				return;
			} else if (LinkSource.Links.TryGetUrl (LinkSource.Address, out url)) {
				// The attachment id is taken as the URL text after the first occurrence of this
				// tag. It is compared to each local attachment's Id string from the active
				// thought.
				var fileTag = Client.Links.BrainUrl.Scheme + Client.Links.BrainUrlTarget.File.ToString () + Unscramble ("\u0098", "Æ\u00A0Vù¼C¥");
				var mediaItemAttachment = Session.QueryAttachments (Session.ActiveThought.Id, Core.Attachments.AttachmentInfo.StorageKind.Local, false, false).Item.FirstOrDefault (attachment => attachment.Id.ToString () == url.Substring (url.IndexOf (fileTag) + fileTag.Length));
				if (mediaItemAttachment != null) {
					if (mediaItemAttachment.Kind == Core.Attachments.AttachmentKind.File) {
						// This branch calls Shell directly, so unlike OpenFile and OpenFolder it
						// never closes the viewer first.
						Shell.OpenFile (mediaItemAttachment.FilePath, true);
					} else {
						Shell.OpenFolder (mediaItemAttachment.FolderPath);
					}
				}
				return;
			}
			// The popup callback goes through OpenFile and OpenFolder, so the close-viewer
			// preference applies to picked entries.
			Popup = new AttachmentPopup (
				Session, MenuTitle,
				new Client.Model.AttachmentProperties (MediaItemAttachment, Client.Model.AttachmentPropertyFlags.All), selected => {
					if (selected.Kind == Core.Attachments.AttachmentKind.File) {
						OpenFile (selected.FilePath, SourceContext);
					} else {
						OpenFolder (selected.FolderPath, SourceContext);
					}
				}, mediaItemAttachments, DesktopUtilities.PopupPlacement.PositionAtMousePointer, false, 0
			);
			// Preselection order: the viewer's selected item first, then an open item whose entity
			// id matches this attachment, else the popup's default.
			var openedItem = Viewer.OpenItems?.FirstOrDefault (item => item.Entity.Id == (MediaItemAttachment as Core.Attachments.ThoughtEntity)?.Id);
			if (Viewer.SelectedItem != null) {
				Popup.SelectEntry (MenuTitle, Viewer.SelectedItem);
			} else if (openedItem != null) {
				Popup.SelectItem (MenuTitle, openedItem);
			} else {
				Popup.SelectDefault ();
			}
			Popup.START_FRAME_VIEW_CONTEXT_MENU (ParentWindow.Screen);
			Popup.Show ();
		}

		/// <summary>
		/// When a viewer exists and the preference is set, the open action runs only after the
		/// viewer's close callback fires, and then through RunLater. Otherwise it runs at once.
		/// </summary>
		static void CloseViewerThen (Client.Model.AttachmentSource.Context context, Action OpenInfoWindowInvoke) {
			if (Viewer != null && App.Preferences.CloseViewerBeforeOpening) {
				Viewer.Close (MediaItemAttachment.Id, context, () => {
					Shell.RunLater (5, () => { OpenInfoWindowInvoke (); return false; });
				});
			} else {
				OpenInfoWindowInvoke ();
			}
		}

		public static void OpenFile (string path, Client.Model.AttachmentSource.Context currentMediaItemAttachment) {
			CloseViewerThen (currentMediaItemAttachment, () => {
				Shell.OpenFile (path, true);
			});
		}

		public static void OpenFolder (string folderPath, Client.Model.AttachmentSource.Context currentMediaItemAttachment) {
			CloseViewerThen (currentMediaItemAttachment, () => {
				Shell.OpenFolder (folderPath);
			});
		}

		/// <summary>
		/// The key is the sum of the first four characters of sA. Each character i is XORed with
		/// (key + 7i) % 255, so with a key of 10, character 0 is XORed with 10 and character 1 with
		/// 17. Running it twice with the same sA restores the input.
		/// </summary>
		static string Unscramble (string txt, string sA) {
			var key = (Char)(sA [0] + sA [1] + sA [2] + sA [3]);
			var arr = txt.ToCharArray ();
			for (var i = 0; i < arr.Length; i++) {
				arr [i] = (Char)(arr [i] ^ (key + i * 7) % 255);
			}

			return new String (arr);
		}
	}


	[MEDIA_ITEM_ATTACHMENT_ACTION ("Thought.OpenInNewTab")]
	public class MIAA_OPEN_IN_NEW_TAB : MediaItemAttachmentAction {
		public override bool CanShow (ThoughtContext thoughtContext) =>
			CanOpenInNewView;

		protected override void Execute (ThoughtContext thoughtContext) {
			Guid mediaItemID = MediaItemAttachment.Id;
			// Creates a tab, shows the attachment in that tab's navigator, then activates it. The
			// cast assumes the new tab's content is a BrainTabContent.
			var LNTWXI = App.MainWindow.AddLinkNewTabWithXIndex (Session.Brain, null, Session.Brain.Layout.TabPlacement, false);
			((BrainTabContent)LNTWXI.Content).Plex.Navigator.ShowAttachment (mediaItemID, true, null);
			((BrainTabContent)LNTWXI.Content).Activate ();
		}
	}


	[MEDIA_ITEM_ATTACHMENT_ACTION ("Thought.OpenInNewWindow")]
	public class MIAA_OPEN_IN_NEW_WINDOW : MediaItemAttachmentAction {
		public override bool CanShow (ThoughtContext thoughtContext) =>
			CanOpenInNewView;

		protected override void Execute (ThoughtContext thoughtContext) {
			Guid mediaItemID = MediaItemAttachment.Id;
			// A null position lets the new window use its own placement.
			App.XX_TNWP_SW (Session.Brain, mediaItemID, null);
		}
	}


	[MEDIA_ITEM_ATTACHMENT_ACTION ("Thought.OpenContentInNewWindow")]
	public class MIAA_OPEN_CONTENT_IN_NEW_WINDOW : MediaItemAttachmentAction {
		public override bool CanShow (ThoughtContext thoughtContext) =>
			CanOpenInNewView;

		protected override void Execute (ThoughtContext thoughtContext) {
			Guid mediaItemID = MediaItemAttachment.Id;
			var position = DesktopUtilities.Screens.GetScreenRectangle (App.MainWindow.What.MenuFrame);
			// If the menu frame is under 100 in either dimension, the main window rectangle inset
			// by 30 on every side is used instead. For example, 1200x800 at (0,0) becomes (30,30)
			// with size 1140x740.
			if (position.Width < 100 || position.Height < 100) {
				position = DesktopUtilities.Screens.GetScreenRectangle (App.MainWindow.What);
				position.X += 30;
				position.Y += 30;
				position.Width -= 60;
				position.Height -= 60;
			}
			// Growing the height and lifting Y by the title bar size keeps the content area where
			// the rectangle was, before the 30-pixel cascade offset. Continuing the example with
			// 75: X 60, Y -15, height 815.
			var titleBarSize = Core.PlatformInfo.UsesCompactTitleBar ? 75 : 86;
			position.Height += titleBarSize;
			position.Y -= titleBarSize;
			position.X += 30;
			position.Y += 30;
			App.XX_TNWP_SW (Session.Brain, mediaItemID, position).What.Activate ();
		}
	}

	[MEDIA_ITEM_ATTACHMENT_ACTION ("Thought.OpenItemFolder")]
	public class MIAA_OPEN_FOLDER : MediaItemAttachmentAction {
		/// <summary>
		/// Shown only when the item has a folder and the platform can open folders.
		/// </summary>
		public override bool CanShow (ThoughtContext thoughtContext) =>
			HasItemFolder && DesktopUtilities.CanOpenFolders;

		protected override void Execute (ThoughtContext thoughtContext) {
			OPEN_IN_FILE_EXPLORER (Session, MediaItemAttachment.Id);
		}

		/// <summary>
		/// Format index 0 is used for non-thoughts and index 1 for thoughts. For thoughts, the
		/// argument is a localized word chosen by whether storage is local.
		/// </summary>
		public override string DisplayName (ThoughtContext thoughtContext) {
			if (!IsThought) {
				return string.Format (
					Core.Localization.GetText (ResourceKey, 0, false), 
					Core.Localization.GetText (
						Unscramble ("", "tà¾C\u0087\u001B¹èÅ."), 0, false
					)
				);
			}
			var isLocal = MediaItemAttachment.Storage == Core.Attachments.AttachmentInfo.StorageKind.Local;
			return string.Format (
				Core.Localization.GetText (ResourceKey, 1, false), 
				isLocal ?
				Core.Localization.GetText (
					Unscramble ("", "tà¾C\u0087\u001B¹èÅ."), 0, false
				)
				: Core.Localization.GetText (
					Unscramble ("WD[\\WZ!e\u001E0\u000E\u000C", "\u0095ÃOq^\t(V"), 0, false
				)
			);
		}
		/// <summary>
		/// Both branches use format index 2. Only the localized argument differs, by thought-ness
		/// and storage.
		/// </summary>
		public override string DescriptionText (ThoughtContext thoughtContext) {
			if (!IsThought) {
				return string.Format (
					Core.Localization.GetText (ResourceKey, 2, false), 
					Core.Localization.GetText (
						Unscramble ("aVI2)(3s+\t\u0018\u001Cãó", "Mýïðl=\u00AD "), 0, false
					)
				);
			}
			var isLocal = MediaItemAttachment.Storage == Core.Attachments.AttachmentInfo.StorageKind.Local;
			return string.Format (
				Core.Localization.GetText (ResourceKey, 2, false), 
				isLocal ?
				Core.Localization.GetText (
					Unscramble ("", "{üO\u0002À\n8x"), 0, false
				)
				: Core.Localization.GetText (
					Unscramble ("[xWXS^%i\u0002<2\u0008", "ûYd\\\\?È®®Ó"), 0, false
				)
			);
		}

		public override string GetSortKeyWord {
			get {
				return base.GetSortKeyWord + Unscramble ("r^P!%==", "");
			}
		}


		/// <summary>
		/// Creating the folder first means Shell always receives an existing directory.
		/// CreateDirectory also creates any missing parent directories.
		/// </summary>
		public static void OPEN_IN_FILE_EXPLORER (BrainSession session, Guid mediaItemAttachmentID) {
			var path = session.GetAttachmentFolderPath (mediaItemAttachmentID);
			if (!Directory.Exists (path)) {
				Directory.CreateDirectory (path);
			}
			Shell.OpenFolder (path);
		}


		/// <summary>
		/// Same routine as the copy in MIAA_OPEN. sA must have at least four characters.
		/// </summary>
		static string Unscramble (string txt, string sA) {
			var key = (Char)(sA [0] + sA [1] + sA [2] + sA [3]);
			var arr = txt.ToCharArray ();
			for (var i = 0; i < arr.Length; i++) {
				arr [i] = (Char)(arr [i] ^ (key + i * 7) % 255);
			}

			return new String (arr);
		}
	}
}
