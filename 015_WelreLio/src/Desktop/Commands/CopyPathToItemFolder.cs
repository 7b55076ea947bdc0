/*
 * Puts the folder path of the active item on the clipboard, creating that folder on disk first if
 * it is missing. The command is enabled only when there is an active item and local storage.
 * GetTitle and GetDescription fill a localized template (index 0 of TextKey for the title, 1 for
 * the description) with a second localized word chosen by focus and item kind. Every lookup key is
 * stored encoded and passed through Decode when the text is built.
 */
namespace WelreLio.Desktop.Commands
{
	[CommandId("Edit.CopyPathToItemFolder")]
	public class CopyPathToItemFolder : Command
	{
		public override bool IsEnabled(CommandContext context)
		{
			return Command.HasActiveItem && DesktopApp.HasLocalStorage;
		}

		protected override void OnExecute(CommandContext context)
		{
			// Hands the work to the static helper, which takes the session and id as arguments
			// instead of reading the active command state.
			CopyPathToItemFolder.CopyItemFolderPath(Command.ActiveSession, Command.ActiveItem.Id);
		}

		public override string GetTitle(CommandContext context)
		{
			if (!Command.HasFocusedItem)
			{
				return string.Format(Localizer.GetText(TextKey, 0, false), Localizer.GetText(Decode("°`\u007F`{FM\u0001y_..1-", "À÷óQ)ô"), 0, false));
			}
			// Only Link items get the first word; every other kind falls to the second branch.
			bool flag = Command.ActiveItem.Kind == WelreLio.Core.Model.Item.ItemKind.Link;
			return string.Format(Localizer.GetText(TextKey, 0, false), flag ? Localizer.GetText(Decode("", "þ­\u0094Þ\u007FÔØí"), 0, false) : Localizer.GetText(Decode("\u0008) )\0\u000F\nX1íåù", "ÍS@ã"), 0, false));
		}

		public override string GetDescription(CommandContext context)
		{
			if (!Command.HasFocusedItem)
			{
				return string.Format(Localizer.GetText(TextKey, 1, false), Localizer.GetText(Decode("m~][gkqüèÉßÐìÓÒ", "±\xd704\xf51\xc41\x1ff8\xa321\x96fb\xae03\xe126m"), 0, false));
			}
			bool flag = Command.ActiveItem.Kind == WelreLio.Core.Model.Item.ItemKind.Link;
			return string.Format(Localizer.GetText(TextKey, 1, false), flag ? Localizer.GetText(Decode("nöéñÅñï×Ïòòæáææ", "U\u0082a¥ù*YÛ+þ®Ù\u001Då"), 0, false) : Localizer.GetText(Decode("àÐõú½ãº°ê¦þæ)*DÌ¢í§ð", "\x02ÛÛÅæéå\xe55\f9p"), 0, false));
		}

		public static void CopyItemFolderPath(WelreLio.Sessions.BrainSession session, System.Guid itemId)
		{
			string value = session.GetItemFolderPath(itemId);
			// Creating the folder before copying means the pasted path names a folder that exists;
			// CreateDirectory also creates any missing parent folders.
			if (!System.IO.Directory.Exists(value))
			{
				System.IO.Directory.CreateDirectory(value);
			}

			Xwt.Clipboard.SetText(value);
		}

		public override string HelpTopic
		{
			get
			{
				return base.HelpTopic + Decode("Ô¡Â¯¾¸×¼ß³Üôüú¨÷ôü","øÍë1\"Ó>\x163'6\f^\x161\x1a+5:ð¢©");
			}
		}

		private static string Decode(string text, string key)
		{
			// The mask base is the sum of the first four key characters, wrapped to a char.
			// Character i is XORed with (c + 7i) % 255, so for c = 400 and i = 2 the mask is 414 %
			// 255 = 159. A key shorter than four characters throws IndexOutOfRangeException.
			char c = ((char)(key[0] + key[1] + key[2] + key[3]));
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (((c + i * 7) % 255)));
			}

			return new string(array);
		}
	}
}
