/*
 * Copies the current icon's source file to the clipboard. Both the enabled check and execution
 * prefer the active icon editor panel's icon over the selected item. The command is enabled when
 * the icon's status is GreenCheck or DoneMaskWindow.
 */
using System.Runtime.CompilerServices;
using Xwt;
using URM = WelreLio.UserRelationMasks;
using WelreLio.BaseDto;
using WelreLio.Commands.Base;
using WelreLio.Controls.TextAreaEditing;
using WelreLio.Data;
using WelreLio.Data.Helpers;
using WelreLio.Extensions;
using static WelreLio.Extensions.DrawingExtensions;

namespace WelreLio.Desktop.PartialEditors
{
[CommandAttribute("Icon.CopyIcon")]
public class CopyIconCommand : IconCommandBase
{
	public override bool CanExecute(CommandContext context)
	{
		// While an editor panel is active, only its icon's status decides whether the command is
		// enabled, regardless of the selection.
		if (IconEditorPanel.Active != null)
		{
			return IconEditorPanel.Active.Icon.State.Status == global::WelreLio.Shared.IconData.IconStatus.GreenCheck || IconEditorPanel.Active.Icon.State.Status == global::WelreLio.Shared.IconData.IconStatus.DoneMaskWindow;
		}
		return IconCommandBase.HasSelection && ((global::WelreLio.Shared.IconData.IconInfo)(object)IconCommandBase.SelectedItem).State.Status == global::WelreLio.Shared.IconData.IconStatus.GreenCheck || ((global::WelreLio.Shared.IconData.IconInfo)(object)IconCommandBase.SelectedItem).State.Status == global::WelreLio.Shared.IconData.IconStatus.DoneMaskWindow;
	}

	protected override void OnExecute(CommandContext context)
	{
		global::WelreLio.Shared.IconData.IconInfo arg;
		if (IconEditorPanel.Active != null)
		{
			arg = IconEditorPanel.Active.Icon;
		}
		else
		{
			arg = (global::WelreLio.Shared.IconData.IconInfo)(object)IconCommandBase.SelectedItem;
		}
		// The clipboard receives the icon's source file path, which the platform service handles.
		PlatformServices.Screens.CopyIconToClipboard(arg.Source.FilePath);
	}
}
}
