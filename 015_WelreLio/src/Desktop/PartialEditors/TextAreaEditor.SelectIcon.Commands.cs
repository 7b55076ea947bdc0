/*
 * Lets the user pick an image file for the selected icon. The command is visible only for image,
 * image2 and attached-file icons, and runs only when icons are also editable. It opens a
 * single-file dialog with a platform-specific filter. The chosen file goes to the active icon
 * editor panel if there is one; otherwise it goes through icon storage to the selected icon. While
 * the dialog is open, the panel is flagged as capturing.
 */
using Newtonsoft.Json;
using WelreLio.BaseDto;
using WelreLio.Brains;
using WelreLio.Commands.Base;
using WelreLio.Controls.LabelReferenceControl;
using WelreLio.Controls.TextAreaEditing;
using WelreLio.Core.DataExchange.BaseDtoConverters;
using WelreLio.Data;
using WelreLio.Data.Helpers;
using WelreLio.Data.Orgs;
using WelreLio.Extensions;
using WelreLio.Panels.Icon;
using Xwt;

namespace WelreLio.Desktop.PartialEditors
{
[CommandAttribute("Icon.ChooseIconFile")]
public class ChooseIconFileCommand : IconCommandBase
{
	/// <summary>
	/// Same transform as the selection canvas: the key's first four characters are summed into a
	/// seed, and each character is XORed with (seed + 7·i) % 255.
	/// </summary>
	private static string Decode(string encoded, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = encoded.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ (c + i * 7) % 255);
		}
		return new string(array);
	}

	public override bool CanExecute(CommandContext context)
	{
		return IsVisible(context) && IconCommandBase.IsEditable;
	}

	public override bool IsVisible(CommandContext context)
	{
		return IconCommandBase.HasSelection && (((global::WelreLio.Shared.IconData.IconInfo)(object)IconCommandBase.SelectedItem).Kind == global::WelreLio.Shared.IconData.IconKind.Image || ((global::WelreLio.Shared.IconData.IconInfo)(object)IconCommandBase.SelectedItem).Kind == global::WelreLio.Shared.IconData.IconKind.Image2 || ((global::WelreLio.Shared.IconData.IconInfo)(object)IconCommandBase.SelectedItem).Kind == global::WelreLio.Shared.IconData.IconKind.AttachedFile);
	}

	protected override void OnExecute(CommandContext context)
	{
		if (IconEditorPanel.Active != null)
		{
			// Raising IsCapturing here and clearing it afterwards brackets the dialog; the screen
			// selection canvas ignores releases while a panel exists but is not capturing.
			IconEditorPanel.Active.IsCapturing = true;
		}
		OpenFileDialog openFileDialog = new OpenFileDialog(global::WelreLio.Shared.Strings.Get(Decode("qU\"&>?q/\u000E\u001B\u0015¬ÚõûûÆØúÙ®¦\u0089¿±\u0081", "ahL\u001F{"), 0, false));
		FileDialogFilter fileDialogFilter;
		// Windows and other platforms get different filter labels and extension lists; either way,
		// this filter becomes the only and active one.
		if (global::WelreLio.Shared.PlatformInfo.IsWindows)
		{
			fileDialogFilter = new FileDialogFilter(Decode("", ""), new string[4]
			{
				Decode("\"?1", ""),
				Decode("ÜÍ¡¬", "\u0014ùÕÒ"),
				Decode("É®\u00A0", ""),
				Decode("Ú\u00AD\u00AD", "rJÜ$ý\u0018")
			});
		}
		else
		{
			fileDialogFilter = new FileDialogFilter(Decode("xU^!('", "à\u001BÛY¢a\u0082"), new string[4]
			{
				Decode("\u008E\u0085ØÉ§", "uDË\u001F\u0007Úëq"),
				Decode("\\Sîû÷þ", "8ï\u0001MÃ\u0010ô®,"),
				Decode("äû¬\u008D\u008D", "w«ãÇ0Ç\u0005¿`"),
				Decode("\u00A0¿ÿöÀ", "")
			});
		}
		openFileDialog.Filters.Add(fileDialogFilter);
		openFileDialog.ActiveFilter = fileDialogFilter;
		openFileDialog.Multiselect = false;
		// If the dialog is cancelled, the icon is left unchanged.
		if (openFileDialog.Run())
		{
			string fileName = openFileDialog.FileName;
			if (IconEditorPanel.Active != null)
			{
				IconEditorPanel.Active.LoadImageFile(fileName);
			}
			else
			{
				((global::WelreLio.Storage.IIconStorage)IconCommandBase.BrainData).SetIconFromFile(IconCommandBase.SelectedItem.Id, fileName);
			}
		}
		if (IconEditorPanel.Active != null)
		{
			IconEditorPanel.Active.IsCapturing = false;
		}
	}
}
}
