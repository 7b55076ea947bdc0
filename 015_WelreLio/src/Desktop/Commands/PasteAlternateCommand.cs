/*
 * Pastes in an alternate way, offered only for an editable current item and enabled only when
 * editing is allowed and settings are not read-only. The focused text editor handles it when it
 * has focus, otherwise the app-wide action does; the label and shortcut are decoded from stored
 * strings on every read.
 */
namespace WelreLio.Desktop.Commands
{
	[Command("Edit.PasteAlternate")]
	public class PasteAlternateCommand : CommandBase
	{
		public override bool IsAvailable(CommandContext context)
		{
			if (CommandBase.CurrentItem == null)
			{
				return false;
			}
			return CommandBase.CurrentItem.IsEditable;
		}

		public override bool IsEnabled(CommandContext context)
		{
			return IsAvailable(context) && CommandBase.CanEdit && !CommandBase.Settings.IsReadOnly;
		}

		public override string Label => Decrypt("¹md}vpA\u0002v^(<a\u0006<\u0017\u001F\u00178ìóëçòÂÞÔ", "");

		public override string ShortcutText
		{
			get
			{
				if (App.Platform.IsMac)
				{
					return Decrypt("Fc~w@FK\u0018x \"&w0\u0006\u001D\u0001\u0019ÔãåðÙÉßÙÚ¶½¹¹¹", "\u0092GgÃ¼õÏÂ\u0008");
				}
				return Decrypt("tQ(!24\u0005F*\u0012\u0014ð¥ÂøÓÓËâÕ·¢¾\u00AD«\u00A0\u0082\u0086\u0096b~eqqA", "Æó\u0093èÃZ± ñk");
			}
		}

		private static string Decrypt(string encoded, string key)
		{
			// The base is the sum of the key's first four characters; each character is then XORed
			// with (base + 7 × index) mod 255.
			char b = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] a = encoded.ToCharArray();
			for (int i = 0; i < a.Length; i++)
			{
				a[i] = (char)(a[i] ^ ((b + (i * 7)) % 255));
			}
			return new string(a);
		}
		protected override void Execute(CommandContext context)
		{
			TextEditor editor = CommandBase.FocusedEditor;
			// An editor that exists but lacks focus falls through to the app-wide paste.
			if (editor != null && editor.HasFocus)
			{
				editor.PasteAlternate();
			}
			else
			{
				App.Actions.PasteAlternate();
			}
		}
	}
}
