/*
 * Flips the setting that makes paste insert plain text, then announces the new state in the main
 * window's status bar. The action is visible only while the active view's notes have focus, and it
 * is enabled only when it is also visible and pasting is possible. StateImageName picks its image
 * from the current setting. Image names and message keys are produced by DecodeString.
 */
using System;
using WelreLio.Core;
using WelreLio.Windows;

namespace WelreLio.Desktop.Actions
{
	[Action("Edit.TogglePasteDefault")]
	public class TogglePasteDefaultAction : ActionBase
	{
		public override Boolean IsVisible(KeyboardHandlingResult keyboardResult)
		{
            if (ActionBase.ActiveView == null)
                return false;

            return ActionBase.ActiveView.IsNotesFocused;
		}

		public override Boolean IsEnabled(KeyboardHandlingResult keyboardResult)
		{
			// Because IsVisible is reused here, a hidden action is never enabled.
			return IsVisible(keyboardResult) && ActionBase.CanPaste;
		}

        public override string ImageName
        {
            get
            {
                return DecodeString("ÄáøñÂÄÕ\u0096ú¢¤\u00A0õ¶\u0086\u0097\u0090\u0092c]uhVLtRX$9?.", "\u008Cbm+ù$+");
            }
        }

        public override string StateImageName
        {
            get
            {
                // The state image follows the setting as it is now, so it changes after every
                // Execute.
                if (App.Settings.PasteAsPlainText)
                {
                    return DecodeString("Gd\u007FtAIJ\u001By'#%v\u000F\u0007\u001E\0\u001EÕàäÿØÊÞÞÛµ¼¦¸º", "");
                }
                else
                {
                    return DecodeString("", "k`¨p2Q((");
                }
            }
        }

		protected override void Execute(KeyboardHandlingResult keyboardResult)
		{
			// The setting is flipped first, so the branch below reports the new value rather than
			// the old one.
			App.Settings.PasteAsPlainText = !App.Settings.PasteAsPlainText;

            if (App.Settings.PasteAsPlainText)
                ((MainWindow)ActionBase.Window).StatusBar.Messages.Show(
                    StatusMessage.Create(Localizer.GetText(DecodeString("", "\u0080¾>l\u0008ï"), 0, false),
                    StatusMessage.MessageKind.Notice,
                    MessagePriority.Normal));
            else
                ((MainWindow)ActionBase.Window).StatusBar.Messages.Show(
                    StatusMessage.Create(Localizer.GetText(DecodeString("", "åµô`\u0089Ö4á"), 0, false),
                    StatusMessage.MessageKind.Notice,
                    MessagePriority.Normal));
        }

        /// <summary>
        /// Same XOR scheme as in the other actions. The mask at position i is (sum of the key's
        /// first four chars + 7 * i) % 255, and the key needs at least four characters.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
	}
}
