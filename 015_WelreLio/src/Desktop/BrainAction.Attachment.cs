/*
 * Defines attachment commands, each registered under a string key by its BrainActionType
 * attribute. CouldBeVisible and IsVisible decide when a command is offered, and DoAction runs it
 * against the selected Attachments, the active thought and the active brain. The inbox-copy
 * commands set the static ShowActionItemDialog.UseSourceFromThoughtMap flag to true just before
 * each add call and back to false right after it. Several classes keep an identical private
 * Decrypt helper to turn stored strings into text at runtime.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.Data;
using WelreLio.Data.Model;
using WelreLio.Services;
using WelreLio.Utilities.Logging;
using Xwt;
using WelreLio.Desktop.Services;
using System.IO;
using CalsaVia.Common;
using Xwt.Drawing;
using WelreLio.Utilities;
using WelreLio.Desktop.Dialogs;
using WelreLio.Processors;
using WelreLio.Desktop;

namespace WelreLio.Desktop
{
	[BrainActionType("Attachment.CopyFaviconToIcon")]
	public class CopyFaviconToIcon: BrainAction
	{
		private static readonly ILogger _logger = Logger.Create(Decrypt("", "}ý¤ø"));

		public override bool CouldBeVisible(BrainActionWhere where)
		{
			if (MainWindow.ActiveBrainView == null || !CanWrite)
			{
				return false;
			}
			// Only the first selected attachment is checked; the command is a candidate only when
			// it is a favicon.
			WelreLio.Data.Attachment a = this.Attachments[0];
			if (a == null)
			{
				return false;
			}
			return a.AttachmentType == Data.Model.AttachmentType.Favicon;
		}

		/// <summary>
		/// Builds the expected icon path from the active thought's id and the hostname of the first
		/// attachment's location, and gives null when no such file exists on disk, so callers can
		/// treat null as "no favicon available".
		/// </summary>
		private string FaviconFile
		{
			get
			{
				Thought f = MainWindow.ActiveThought as Thought;
				var url = UrlTools.Hostname(Attachments[0].Location);
				var iconFilename = MainWindow.ActiveBrain.LocalWorkspace.ComputeIconFilenameFromUrl(f.Id, url, false);
				if (!File.Exists(iconFilename))
				{
					return null;
				}
				else
				{
					return iconFilename;
				}
			}
		}

		public override bool IsVisible(BrainActionWhere where)
		{
			var f = MainWindow.ActiveThought as Thought;
			// The null check on f comes first so FaviconFile, which reads f.Id, is never evaluated
			// without an active thought.
			return f != null && HasSingleAttachment && FaviconFile != null;
		}

		protected override void DoAction(BrainActionWhere where)
		{
			var f = MainWindow.ActiveThought as Thought;
			var filename = this.FaviconFile;
			MainWindow.ActiveBrain.CopyFaviconToIcon(f.Id, filename);
		}

		private static string Decrypt(string text, string keySource)
		{
			// The key is the sum of the first four characters of keySource truncated to a char, so
			// keySource needs at least four characters and any further characters are ignored.
			var key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);
			var data = text.ToCharArray();
			for (var i = 0; i < data.Length; ++i)
			{
				// Each character is XORed with (key + i * 7) % 255, a mask below 255, so only the
				// low eight bits change; with a key of 100, index 2 uses mask 114. Running the
				// same call again restores the input.
				data[i] = (char)(data[i] ^ ((key + i * 7) % 255));
			}
			return new string(data);

		}
	}

	[BrainActionType("Attachment.CopyFilePath")]
    public class CopyFilepath : BrainAction
    {
        public override bool IsVisible(BrainActionWhere where)
        {
            // Requires exactly one attachment because DoAction copies only the first attachment's
            // path.
            return IsCopyFilepathMenu && Attachments.Count == 1;
        }

        public override bool CouldBeVisible(BrainActionWhere where)
        {
            return IsCopyFilepathMenu;
        }

        protected override void DoAction(BrainActionWhere where)
        {
            Xwt.Clipboard.SetText(Attachments[0].Path);
        }
    }

	[BrainActionType("Attachment.CopyFromInboxToActionItem")]
	public class CopyFromInboxToActionItem : CopyFromInboxToAttachable
	{
		public override string GetLabel(BrainActionWhere where)
		{
			// The thought's name is passed as the substitution value for the localized label.
			return Localizer.GetText(GetLabelKey(Attachments.Count, null), new string[] { Thought.Name });
		}

		public override string ComputeToolbarItemLabel(BrainActionWhere where)
		{
			return Localizer.GetText(GetLabelKey(Attachments.Count, null), 1, false);
		}

		public override bool IsVisible(BrainActionWhere where)
		{
			return ShowOnThoughtMap;
		}

		public override bool CouldBeVisible(BrainActionWhere where)
		{
			return CanCopyFromInbox;
		}

		public override string ImageKey
		{
			get
			{
				// The image key is the base key plus a suffix, so this action uses its own variant
				// of the inherited icon.
				return base.ImageKey + Decrypt("R~pAE]]", "û\u009E°Äþ\u0090¡t@óKò3®\u0092\u008E&");
			}
		}

		private static string Decrypt(string text, string keySource)
		{
			var key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);
			var data = text.ToCharArray();
			for (var i = 0; i < data.Length; ++i)
			{
				data[i] = (char)(data[i] ^ ((key + i * 7) % 255));
			}
			return new string(data);
		}

		protected override void DoAction(BrainActionWhere where)
		{
			foreach (var attachment in Attachments)
			{
				string name;
				ThoughtType thoughtType;
				// Derives the new thought's name and type from each attachment before adding it.
				this.ComputeSourceInformation(attachment, false, out name, out thoughtType);
				ShowActionItemDialog.UseSourceFromThoughtMap = true;
				// Each attachment is added from the inbox and linked to the current thought with
				// an IsAlsoPartOf relation.
				MainWindow.ActiveBrain.AddThoughtFromInbox(attachment.LocationId, Thought, thoughtType, ParentRelation.IsAlsoPartOf, false, name);
				ShowActionItemDialog.UseSourceFromThoughtMap = false;
			}
		}
	}

	[BrainActionType("Attachment.CopyFromInboxToChild")]
	public class CopyFromInboxToChild : CopyFromInboxToAttachable
	{
		public override string GetLabel(BrainActionWhere where)
		{
			return Localizer.GetText(GetLabelKey(Attachments.Count, null), 0, false);
		}

		public override string ComputeToolbarItemLabel(BrainActionWhere where)
		{
			return Localizer.GetText(GetLabelKey(Attachments.Count, null), 1, false);
		}

		public override bool IsVisible(BrainActionWhere where)
		{
			return ShowOnThoughtMap;
		}
		public override bool CouldBeVisible(BrainActionWhere where)
		{
			return CanCopyFromInbox;
		}

		protected override void DoAction(BrainActionWhere where)
		{
			// The parent id is read once so every attachment in the loop becomes a child of the
			// same thought.
			var parentId = Thought.Id;
			foreach (var attachment in Attachments)
			{
				string name;
				ThoughtType thoughtType;
				this.ComputeSourceInformation(attachment, false, out name, out thoughtType);
				ShowActionItemDialog.UseSourceFromThoughtMap = true;
				MainWindow.ActiveBrain.AddChildThoughtFromInbox2(thoughtType, ParentRelation.IsAlsoPartOf, attachment.LocationId, name, false, parentId);
				ShowActionItemDialog.UseSourceFromThoughtMap = false;
			}
		}
	}

	[BrainActionType("Attachment.CopySelectionFromInboxToChild")]
	public class CopySelectionFromInboxToChild : CopyFromInboxToAttachable
	{
		public override bool IsVisible(BrainActionWhere where)
		{
			// Reuses CouldBeVisible, so the action is shown only for a multi-attachment selection
			// that is also on the thought map.
			return CouldBeVisible(where) && ShowOnThoughtMap;
		}

		public override bool CouldBeVisible(BrainActionWhere where)
		{
			return CanCopyFromInbox && Attachments.Count > 1;
		}

		protected override void DoAction(BrainActionWhere where)
		{
			// The attachment list is read into a local now because the callback below runs later
			// and uses this reference.
			var attachments = Attachments;
			UserActions.EnsureAction(BrainDataType.Attachment, BrainDataFilter.Attachment, true, new Action<List<Thought>>(thoughts =>
			{
				// Only the first returned thought is used as the target; an empty list leaves the
				// callback doing nothing.
				var a = thoughts.Count > 0 ? thoughts[0] : null;
				if (a != null)
				{
					foreach (var attachment in attachments)
					{
						string name;
						ThoughtType thoughtType;
						this.ComputeSourceInformation(attachment, false, out name, out thoughtType);
						ShowActionItemDialog.UseSourceFromThoughtMap = true;
						MainWindow.ActiveBrain.AddThoughtFromInbox(attachment.LocationId, (IAttachmentSource)a, thoughtType, ParentRelation.IsAlsoPartOf, false, name);
						ShowActionItemDialog.UseSourceFromThoughtMap = false;
					}
				}
			}));
		}
	}

	[BrainActionType("Attachment.CutAttachment")]
	public class CutAttachment : BrainAction
	{
		public override bool IsVisible(BrainActionWhere where)
		{
			return CanWrite && MainWindow.HasSelectedAttachments;
		}

		protected override void DoAction(BrainActionWhere where)
		{
			// The attachments are placed on the application clipboard before the history entry is
			// recorded.
			SystemServices.Clipboard.SetAttachments(Attachments);
			// One attachment gets a label with no count; more than one gets a label formatted with
			// the count. The return keeps both entries from being added.
			if (Attachments.Count == 1)
			{
				MainWindow.ActiveBrain.ModifManager.History.Add(BrainModifDescription.Create(Localizer.GetText(Decrypt("èÉÀÉ\u00A0¯ªø\u009C\u0090\u009F\u0093\u009Aiejxi\nh^P0%!4.\u0007", "&&É\u008F\u008CÖ"), 0, false), BrainModifDescription.ItemType.Thought, BrainModifModification.Updated));
				return;
			}
			MainWindow.ActiveBrain.ModifManager.History.Add(BrainModifDescription.Create(Localizer.GetText(Decrypt("\"\u0013\u000E÷êõü\u008EæÚÁÝ\u00A0¢¼½±\u0092\u009EÚ¸ocazpG_P", "ü\u0098\tÐ©\u0096y4"), new string[] { Attachments.Count.ToString() }), BrainModifDescription.ItemType.Thought, BrainModifModification.Updated));
		}

		private static string Decrypt(string text, string keySource)
		{
			var key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);
			var data = text.ToCharArray();
			for (var i = 0; i < data.Length; ++i)
			{
				data[i] = (char)(data[i] ^ ((key + i * 7) % 255));
			}
			return new string(data);
		}
	}

	[BrainActionType("Attachment.DeleteAttachmentToolbar")]
	public class DeleteAttachmentToolBarItem : DeleteAttachmentMenu
	{
		/// <summary>
		/// Always a candidate for the toolbar, regardless of the selection.
		/// </summary>
		public override bool CouldBeVisible(BrainActionWhere where)
		{
			return true;
		}
		
		public override bool IsSmall
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Kept out of pulldown menus so it appears only as a full-size toolbar button.
		/// </summary>
		public override bool ShowInPulldownMenu
		{
			get
			{
				return false;
			}
		}
	}
}
