/*
 * Handles the timeline's calendar-settings command, which is always enabled but left out of the
 * menu. Running it first shows an informational message. Unless the active brain's sync client is
 * at the online cloud location, it then shows a second message and stops. Only online cloud brains
 * get the settings dialog, which is built on their sync client.
 */
using WelreLio.Core;
using WelreLio.Common;

namespace WelreLio.Desktop.Actions
{
    [Action("Timeline.GoogleCalendarSettings")]
    public class GoogleCalendarSettingsAction : TimelineAction
    {
        public override bool IsEnabled(ActionContext context)
        {
            return true;
        }

        public override bool ShowInMenu => false;

        protected override void Execute(ActionContext context)
        {
            Platform.Dialogs.ShowMessage(Localization
            .GetString(Decode("", "fªÊ\u0087Û\u0094\u008EXfq\ty7í"), 0, false), Localization
            .GetString(Decode("[OLXT%g\u001781\u0002\0\u00169àäêøùÅÙáÜ´³§»»\u0090Äµ\u009Dpukv}WOU", "yT[õ\u0096lF"), 0, false), new[] {
                Localization
                .GetString(Decode("ËåãêÊÂ\u009Dõ\u008A", ""), 0, false)
            });

            // Any location other than OnlineCloud ends the action after the notice, so the dialog
            // never opens for those brains.
            if (((Brain)BrainAction.ActiveBrain).SyncClient.Location !=
            BrainLocation.OnlineCloud) {
                Platform.Dialogs.ShowMessage(Localization
                .GetString(Decode("", "_ÃÉêX½\t\u00A0ÚQ3\u001C"), 0, false), Localization
                .GetString(Decode("", "¿kbC×\u0092¨øØjg"), 0, false), new[] {
                    Localization
                    .GetString(Decode("\u000B%#*\n\u0002]5Ê", "\u0085r()Ëo\\k#8ø\u0085%r;"), 0, false)
                });
                return;
            }

            var dialog = new GoogleCalendarSettingsDialog(((Brain)BrainAction.ActiveBrain)
            .SyncClient);
            dialog.Run(App.MainWindow);
        }

        /// <summary>
        /// Only the first four key characters matter: their sum seeds the XOR value, which rises by
        /// 7 per character, mod 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++) {
                array[i] = (char)((int)(array[i]) ^ (int)(c + i * 7) % 255);
            }

            return new string(array);
        }
    }
}
