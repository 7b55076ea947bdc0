/*
 * Toolbar variant of the show-in-folder action: always visible but kept out of the main and
 * context menus, while enabling, label and execution come from ShowInFolderAction.
 */
using System;
using WelreLio.Core.DataExchange.Models;
using WelreLio.Common;
using WelreLio.Common.Attachments;
using WelreLio.Utilities;
using WelreLio.Model;
using Xwt;

namespace WelreLio.Desktop.Actions
{
	[Action("Attachment.ShowInFolderToolbar")]
	public class ShowInFolderToolbarAction : ShowInFolderAction
	{
		public override bool IsVisible(InputUIContext context)
		{
			return true;
		}
		public override bool ShowInMainMenu
		{
			get
			{
				return false;
			}
		}
		public override bool ShowInContextMenu
		{
			get
			{
				return false;
			}
		}
	}
}
