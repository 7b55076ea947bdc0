/*
 * Asks for a name in a text input window placed at the pointer. It then creates an empty file with
 * that name plus a fixed suffix inside a fresh temp subfolder and adds it to the active brain as
 * an internal attachment. The source is captured before the window opens, and the callback falls
 * back to the current selection only if that value was null. Changes go through BrainController
 * only when SyncAfterAttach is on.
 */
using System;
using Xwt;

namespace WelreLio.Desktop.Commands
{
	[CommandId("Attachment.AddMarkdownFile")]
	public class AddMarkdownFileCommand : AttachmentCommandBase
	{
		public override bool CanExecute(CommandContext context)
		{
			return CommandBase.IsThoughtSelected && DesktopSettings.CanEditAttachments;
		}


		protected override void OnExecute(CommandContext context)
		{
			WelreLio.Core.Model.IAttachmentSource source = CommandBase.SelectedAttachmentSource;

			TextInputWindow inputWindow = new TextInputWindow(DesktopApp.ActiveView, fileName =>
			{
				// 去掉首尾空格
				fileName = fileName.Trim();
				// RemoveInvalidChars with an empty replacement deletes disallowed characters, so
				// input made only of spaces or such characters ends at length zero and the
				// callback returns before touching disk.
				fileName = FileNameHelper.RemoveInvalidChars(fileName, "");
				if (fileName.Length == 0)
					return;

				// 1. 创建临时文件夹
				string tempFolder = System.IO.Path.Combine(DesktopSettings.Paths.GetTempFolder(), System.Guid.NewGuid().ToString());
				// A new GUID-named subfolder per call keeps two files with the same name apart in
				// the temp folder.
				System.IO.Directory.CreateDirectory(tempFolder);

				// 2. 生成文件路径
				string name = fileName + DecodeString("i#1", "YÉ±ré");
				string filePath = System.IO.Path.Combine(tempFolder, name);

				// 3. 创建空文件
				System.IO.File.Create(filePath).Dispose();

				WelreLio.Core.Model.IAttachmentSource target = source ?? CommandBase.SelectedAttachmentSource;
				// The single temp path is added with AttachmentLocation.Internal, and its display
				// name comes from GetAttachmentName for that path.
				WelreLio.Core.Results.ChangeSet changes = ((WelreLio.Storage.LocalBrain)CommandBase.ActiveBrain).AddAttachments(target, WelreLio.Storage.LocalBrain.GetAttachmentName(WelreLio.Core.Attachments.AttachmentKind.Internal, new string[] { filePath }), WelreLio.Storage.AttachmentLocation.Internal, false, new string[] { filePath });

				if (DesktopSettings.Preferences.SyncAfterAttach)
					CommandBase.BrainController.ApplyChanges(changes);
			}, "", global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("Ch`ayM^gQZ1c\u00115\u0016\u000C\u0002:\u001F÷ç÷õÖÆéßÑ¡¥³´\u0085·\u0082\u0094\u009Fac}uDB\\", "Þ©\u0010g\u009B[õ"), 0, false), 145);
			Point mouseLocation = Xwt.Desktop.MouseLocation;

			// Subtracting half the window size from the pointer centres the window on it.
			mouseLocation.X -= inputWindow.Width / 2;
			mouseLocation.Y -= inputWindow.Height / 2;

			inputWindow.Location = mouseLocation;
			inputWindow.Show();
		}

		/// <summary>
		/// XORs each character with (seed + 7i) mod 255, where seed is the sum of the first four
		/// key characters, so the key needs at least four characters; for seed 300 and i = 2 the
		/// mask is 314 mod 255 = 59.
		/// </summary>
		private static string DecodeString(string encoded, string key)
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
