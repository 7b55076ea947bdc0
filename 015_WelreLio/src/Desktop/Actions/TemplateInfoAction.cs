/*
 * Asks the user a two-choice question and, when the open-folder choice is picked, creates the
 * templates folder if needed and opens it. Enabled only when the app allows template editing.
 */
using System;
using System.IO;
using WelreLio.Core.DataExchange.Models;
using WelreLio.Common;
using WelreLio.Common.Attachments;
using WelreLio.Utilities;
using WelreLio.Model;

namespace WelreLio.Desktop.Actions
{
	[Action("Attachment.TemplateInfo")]
	public class TemplateInfoAction : BrainAction
	{
		public override bool IsEnabled(InputUIContext context)
		{
			return App.CanEditTemplates;
		}
		protected override void Execute(InputUIContext context)
		{
			string openFolderChoice = Localizer.GetText(Unscramble("IgmTH@\u001Be&9", "ðGv\\\u008BúßÀ|\u009EïÉ"), 0, false);
			string cancelChoice = Localizer.GetText(Unscramble("", "¦þô6W\u0085"), 0, false);
			// The answer is matched against the open-folder label itself, so the choice is
			// identified by its translated text; cancel or any other answer does nothing.
			if ((App.Messages.AskQuestion(Localizer.GetText(Unscramble("Ýù\u0084ÌíÃ¸ßÊÄ", "½s^Aå=\u0002"), 0, false), Localizer.GetText(Unscramble("ÈÜÌÀÁ\u0094áÏìüûÍ\u0095ÃÕùµÖÒ®", "Ää(íÅgC\u0081\u00120¹È\u009A®"), 0, false), 0, new string[]{openFolderChoice, cancelChoice}) == openFolderChoice))
			{
				string templatesFolder = App.Paths.GetTemplatesFolder();
				// CreateDirectory does nothing when the folder already exists, so the folder is
				// present before it is opened.
				Directory.CreateDirectory(templatesFolder);
				FileLauncher.OpenFolder(templatesFolder);
			}
		}
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		private static readonly WelreLio.Utilities.Logging.ILogger Log = WelreLio.Utilities.Logging.LogManager.GetLogger(Unscramble(")ìîÐëÁÎÀ\u009Bø¦¹º¬°\u0096Ã·\u0094ngpv{U\u0003`^/9<6*\0%\u001D\u001CîËàûðÅÅÖ", ""));
    }
}
