using WelreLio.Core;
using WelreLio.Client;

namespace WelreLio.Desktop.Commands
{
    [Command("Timeline.GoogleCalendarSettings")]
    public class GoogleCalendarSettingsCommand : TimelineCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return true;
        }

        public override bool RequiresOpenBrain { get { return false; } }

        protected override void Execute(CommandContext context)
        {
            App.Dialogs.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("^HICYZj\u000C=6\u0007\u000B\u000B6\u001DïïÿüþÔþÑÏ¶\u00A0¾°\u00ADË¸\u009A\u008Enl", "f¸ä\u0016X\u001DR"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\t=:\u000E\u0006\u0017Y9êãôöÄëÎÚØª¯³«³\u0082\u009A\u0081\u0095jla7dB^GY +%=;", ""), 0, false), new[] {
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("áßÅÌÐ¨ã\u009B\u0090", ""), 0, false) });

            if (BrainCommand.Brain.ViewState.ViewMode != ViewMode.TimelineView)
            {
                App.Dialogs.ShowMessage(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÎøùóÉÊ\u009Aü\u00AD¦·»»¦\u008D\u009F\u009FlmqeM@XGS//<x\t\r\u001F\u001E\u001C", "a#ý\u0008Í+¯Ð$"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¼ifbz{\rm^WX*(\u0017:\u000E\u000C\u001E\u0013\u001F÷ßöîÕÁÁÑÎê\u0088º¸\u008E\u0080\u0087\u009B\u009BGj~|NCOGr&/5\u000B&\u0008\u000E", "ß¯»\u00ADøæ\u0086"), 0, false), new[] {
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("mCI0$<w/,", ""), 0, false) });
                return;
            }

            var dialog = new GoogleCalendarSettingsDialog(BrainCommand.Brain.ViewState);
            dialog.ShowModal(
                AppWindows.Main);
        }

        private static string Decode(string encoded, string key)
        {
            var seed = (char) (key[0] + key[1]
                    + key[2] + key[3]);
            var chars = encoded.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);

            return new string(chars);
        }
    }
}
