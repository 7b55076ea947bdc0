/*
 * Shared base that works out which attachments an action applies to and builds its enablement
 * checks from them. Attachments takes the first non-empty source: the active list's selection,
 * then the selection in the focused attachments window, then a single attachment from the viewer
 * or the thought view. The Has, Can and Are properties each read Attachments again, so every
 * access recomputes the selection. FindListItem maps an attachment back to its row in a list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Attachments;

namespace WelreLio.Toolbar.AttachmentActions
{
	public abstract class AttachmentToolbarAction : ToolbarAction
	{
		/// <summary>
		/// Never null: if nothing is selected anywhere, it returns a new empty list.
		/// </summary>
		protected List<Attachment> Attachments
		{
			get
			{
				List<Attachment> listAttachments = this.SelectedListAttachments;
				if (listAttachments != null && listAttachments.Count > 0)
				{
					return listAttachments;
				}
				List<Attachment> windowAttachments = AttachmentToolbarAction.SelectedWindowAttachments;
				if (windowAttachments != null && windowAttachments.Count > 0)
				{
					return windowAttachments;
				}
				List<Attachment> list = new List<Attachment>();
				// In list mode the viewer's selected item is used; otherwise the open view's
				// attachment is fetched again from Brain by id, and last comes the thought's
				// attachment id.
				if (IsAttachmentListMode && AttachmentViewer?.SelectedAttachment != null)
				{
					list.Add(AttachmentViewer.SelectedAttachment);
				}
				else if (AttachmentViewer?.CurrentView != null && AttachmentViewer.CurrentView.Attachment != null)
				{
					list.Add(Brain.GetAttachment(AttachmentViewer.CurrentView.Attachment.Id));
				}
				else if (ThoughtView?.Content != null && ThoughtView.Content.HasAttachment)
				{
					list.Add(Brain.GetAttachment(ThoughtView.Content.AttachmentId.Value));
				}
				return list;
			}
		}

		protected List<Attachment> SelectedListAttachments
		{
			get
			{
				return AttachmentList.Active?.GetSelectedAttachments();
			}
		}

		protected static WelreLio.Storage.Folder SelectedFolder
		{
			get
			{
				return AttachmentList.Active?.SelectedFolder;
			}
		}

		/// <summary>
		/// Returns null unless the window exists, is not disposed and has focus, so Attachments
		/// then falls through to the viewer.
		/// </summary>
		protected static List<Attachment> SelectedWindowAttachments
		{
			get
			{
				if (AttachmentsWindow.Instance != null && !AttachmentsWindow.Instance.IsDisposed && AttachmentsWindow.Instance.HasFocus)
				{
					return AttachmentsWindow.Instance.Items.Where(item => item.IsSelected).Select(item => item.Attachment).ToList<Attachment>();
				}
				return null;
			}
		}

		protected bool HasAttachments
		{
			get
			{
				return this.Attachments.Count > 0;
			}
		}

		/// <summary>
		/// Whenever the active list reports a selection, even an empty one, this returns true
		/// without checks; otherwise every attachment must pass Brain.CanEditAttachment.
		/// </summary>
		protected bool CanModifyAttachments
		{
			get
			{
				if (!this.HasAttachments)
				{
					return false;
				}
				if (this.SelectedListAttachments != null)
				{
					return true;
				}
				foreach (Attachment attachment in this.Attachments)
				{
					if (!Brain.CanEditAttachment(attachment.BrainId, attachment.ThoughtId))
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// True for the first Normal attachment whose extension equals the shortcut extension; the
		/// == comparison is case-sensitive.
		/// </summary>
		protected bool HasShortcutAttachment
		{
			get
			{
				if (!this.HasAttachments)
				{
					return false;
				}
				foreach (Attachment attachment in this.Attachments)
				{
					if (attachment != null && attachment.Type == AttachmentType.Normal && Path.GetExtension(attachment.Location) == FileExtensions.Shortcut)
					{
						return true;
					}
				}
				return false;
			}
		}

		protected bool HasResolvableShortcutAttachment
		{
			get
			{
				if (!this.HasAttachments)
				{
					return false;
				}
				foreach (Attachment attachment in this.Attachments)
				{
					if (attachment != null && attachment.Type == AttachmentType.Normal && Path.GetExtension(attachment.Location) == FileExtensions.Shortcut && ShortcutFile.IsResolvable(attachment.FullPath))
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Normal, Data, StylesheetNote and MailNote count as file attachments; any other type, or
		/// an empty selection, gives false.
		/// </summary>
		protected bool AreAllFileAttachments
		{
			get
			{
				if (!this.HasAttachments)
				{
					return false;
				}
				foreach (Attachment attachment in this.Attachments)
				{
					if (attachment.Type != AttachmentType.Normal && attachment.Type != AttachmentType.Data && attachment.Type != AttachmentType.StylesheetNote && attachment.Type != AttachmentType.MailNote)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Prefers the active list, and searches the open panels for the first AttachmentListPanel
		/// only when there is none; returns null if neither exists.
		/// </summary>
		protected AttachmentListItem FindListItem(Attachment attachment)
		{
			List<AttachmentListItem> items;
			if (AttachmentList.Active != null)
			{
				items = AttachmentList.Active.Items;
				return this.FindListItem(items, attachment);
			}
			AttachmentListPanel panel = Panel.GetOpenPanels().FirstOrDefault(openPanel => openPanel is AttachmentListPanel) as AttachmentListPanel;
			if (panel != null)
			{
				return this.FindListItem(panel.Items, attachment);
			}
			return null;
		}

		/// <summary>
		/// Matches by Id and skips rows without an attachment; the first match wins.
		/// </summary>
		private AttachmentListItem FindListItem(List<AttachmentListItem> items, Attachment attachment)
		{
			if (items != null)
			{
				foreach (AttachmentListItem item in items)
				{
					if (item.Attachment != null && item.Attachment.Id == attachment.Id)
					{
						return item;
					}
				}
			}
			return null;
		}
	}
}
