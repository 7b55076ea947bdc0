/*
 * Toggles whether pasting uses plain text by default. The action applies only when the main window
 * exists and its notes editor is active, and is enabled only when pasting is also possible. The
 * Label getter reads the current setting, so the menu text follows the state. Execute flips the
 * setting, then shows an info notification in the brain window's status bar, chosen by the new
 * value.
 */
using System;
using System.Linq;
using WelreLio.Core;
using WelreLio.Desktop.Actions;
using WelreLio.Desktop.UI.Windows.Main;

namespace WelreLio.Desktop.EditActions
{
    [Action("Edit.TogglePasteDefault")]
    public class TogglePasteDefaultAction : AbstractAction
    {
        #region Overrides

        public override bool IsApplicable(ActionContext context)
        {
            // Guards against a missing main window before IsNotesEditorActive is read.
            if (MainWindow == null) return false;
            return MainWindow.IsNotesEditorActive;
        }

        public override bool InitIsEnabled(ActionContext context)
        {
            // Reuses IsApplicable so the enabled state can never be true where the action does not
            // apply.
            return IsApplicable(context) && CanPaste;
        }

        public override string Key
        {
            get
            {
                return Decode("", "");
            }
        }

        /// <summary>
        /// Returns the custom label that should be used for the UI for this action
        /// </summary>
        public override string Label
        {
            get
            {
                // Evaluated on every read, so the label changes as soon as Execute flips the
                // setting.
                if (DesktopApp.Settings.PastePlainTextByDefault)
                {
                    return Decode("ÃèãøýÍÎ\u009FýÛ¯¹ú\u008B\u0083\u009A\u0084\u0092©oy|]M[]VJ1%==", "");
                }
                else
                {
                    return Decode("èÝÔ\u00AD¦\u00A0±ò¦\u008E\u0098\u008C.WofhF}XLW)8 \u001D\r\u001B\u001D\u0016\nñåýý", "");
                }
            }
        }
        #endregion

        private static string Decode(string text, string key)
        {
            // Sums the first four key characters into a char seed, then XORs each character with
            // (seed + index * 7) % 255; XOR is its own inverse, so decoding the result again with
            // the same key restores the input.
            char seed = (char)(key[0] +
            key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new string(chars);
        }

        #region Overrides
        /// <summary>
        /// Execute action as triggered by a keyboard shortcut or menu fired from the main menu
        /// </summary>
        protected override void Execute(ActionContext context)
        {
            DesktopApp.Settings.PastePlainTextByDefault = !DesktopApp.Settings.PastePlainTextByDefault;
            // Tested after the flip, so the message describes the value just stored.
            if (DesktopApp.Settings.PastePlainTextByDefault)
            {
                Brain.Window.StatusBar.Show(Notification.Create(Localizer.GetText(Decode("'\u0014\u000B\u000CçêñµçÍÙÃ\u0090\u0095\u00AD\u00A0®\u0084¿\u0086\u0082\u0095jyg\\NZBWI0\"<>$\u0002\u0008\u0014\tïþ", ""), 0, false), Notification.Kind.Info, NotificationPriority.Normal));
            }
            else
            {
                Brain.Window.StatusBar.Show(Notification.Create(Localizer.GetText(Decode("PAXAX'\"`\u00108\n\u001E_(\u001EõùñÌËÝØñÑ·¡²®\u0095\u0081\u0081\u0091¹`jroM\\", "\u0088QzÈAéùðõE7j"), 0, false), Notification.Kind.Info, NotificationPriority.Normal));
            }
        }
        #endregion

    }
}
