/*
 * Builds a 500 by 400 themed dialog whose content is an attachment category proposal menu model
 * packed into a padded horizontal box. The constructor stores the given attachment source in a
 * static field shared by all instances and in a per-instance field, then builds the content. The
 * menu model gets a callback that disposes the dialog.
 */
using Xwt;
using System;
using System.Collections.Concurrent;
using WelreLio.Core.Applications.DominantColors;
using WelreLio.Core.Proposals;
using WelreLio.Core.Attachments;
using WelreLio.ViewModels.Preferences;
using WelreLio.Preferences;
using WelreLio.ViewModels.AttachmentView;
using WelreLio._60_MenuModel;

namespace WelreLio.Desktop
{
	public class AttachmentCategoryProposalDialog : ThemedDialog
	{
		/// <summary>
		/// Static, so each newly constructed dialog overwrites the source stored by any earlier
		/// one.
		/// </summary>
		public static WelreLio.Core.Model.IAttachmentSource MainAttachmentSource;
		/// <summary>
		/// Kept so disposal can tell whether the shared field still holds this dialog's source.
		/// </summary>
		WelreLio.Core.Model.IAttachmentSource _ownSource;

		WelreLio.ViewModels.AttachmentView.AttachmentCategoryProposal _attachmentCategoryProposal;
		AttachmentCategoryProposalMenuModel _attachmentCategoryProposalMenuModel;
		WelreLio.ViewModels.DataExchange.SRThemeVM _sRThemeVM;

		public WelreLio.Desktop.AttachmentView.AttachmentCategoryProposalView CategoryProposalView;

		public AttachmentCategoryProposalDialog(WelreLio.Core.Model.IAttachmentSource attachmentSource, WelreLio.ViewModels.AttachmentView.AttachmentCategoryProposal attachmentCategoryProposal, WelreLio.ViewModels.DataExchange.SRThemeVM sRThemeVM, bool closeWhenEscapePressed) : base(sRThemeVM)
		{
			MainAttachmentSource = attachmentSource;
			_ownSource = attachmentSource;
			_attachmentCategoryProposal = attachmentCategoryProposal;
			_sRThemeVM = sRThemeVM;

			InitializeProposalDialog(closeWhenEscapePressed);
		}

		void InitializeProposalDialog(bool closeWhenEscapePressed)
		{
			Height = 400;
			Width = 500;

			var TpdCont = new HBox { Margin = 10 };

			// Invoking this callback disposes the dialog, running the cleanup below.
			_attachmentCategoryProposalMenuModel = new AttachmentCategoryProposalMenuModel(_attachmentCategoryProposal, _sRThemeVM, () =>
			{
				Dispose();
			});

			// Static initialization, called before the source is registered.
			AttachmentCategoryProposalMenuModel.InitializeAttachmentModel();

			// Reads the static field, which the constructor has just set to this dialog's source.
			_attachmentCategoryProposalMenuModel.RegisterAttachmentSource(MainAttachmentSource, closeWhenEscapePressed);
			CategoryProposalView = _attachmentCategoryProposalMenuModel.ProposalView;
			TpdCont.PackStart(_attachmentCategoryProposalMenuModel, true, true);

			Content = TpdCont;
		}

		protected override void Dispose(bool disposing)
		{
#pragma warning disable S2953 // Methods named "Dispose" should implement "IDisposable.Dispose"
			// Clears the shared static source on close, unless another dialog set it later.
			if (object.ReferenceEquals(MainAttachmentSource, _ownSource))
				MainAttachmentSource = null;

			base.Dispose(disposing);
		}
	}
}
