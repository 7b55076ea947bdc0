/*
 * Rebuilds the search index of the open brain after the user confirms. Execute counts thoughts,
 * estimates a duration, asks the user, then calls RebuildIndex. RebuildIndex hands
 * Platform.SearchIndex.Rebuild four callbacks that share and update one StatusInfo. The thought
 * count is kept in a field so the progress callback can turn running totals into a percentage.
 */
using System;
using WelreLio.Data;
using WelreLio.Search;
using WelreLio.UI;
using WelreLio.Utils.Logging;

namespace WelreLio.Desktop.AppActions
{
    [Action("Brain.RebuildBrainIndex")]
    public class RebuildBrainIndexAppAction : AppAction
    {
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("%\u0010\u001AÄÿõòÌ\u0087ôÒÍ®¸¼ªÏ«\u0080\u009B\u0090dbwi\u000FzJTH-'6\u001B\u0012\u0006\u0007\u001B5íîôàÜÉÀÙÚ¬\u00AD", "SRJ\u00813õ"));
        /// <summary>
        /// Set by Execute before any callback runs, and read as the percentage base by the progress
        /// callback.
        /// </summary>
        long thoughtCount;

        #region Check
        public override bool CanExecute(ActionContext actionContext)
        {
            // Needs an open brain, because every step casts AppAction.CurrentBrain to Brain.
            return AppAction.IsBrainOpen;
        }
        #endregion

        #region Change
        protected override void Execute(ActionContext context)
        {
            this.thoughtCount = BrainStatistics.CountThoughts(((Brain)AppAction.CurrentBrain).Info);
            // Allows 4 ms per thought: 30,000 thoughts give 30,000 × 4 / 60,000 = 2 minutes.
            double estMinutes = this.thoughtCount * 4d / 60000d;
            string confirmButton = Localizer.GetText("Discard_Launcher_ActionsContainer_DistributionEffect", 0, false);

            // AskUser returns the text of the clicked button. Any answer other than the confirm
            // text, such as the second button, stops before rebuilding.
            if (Platform.Ui.AskUser(
                Localizer.GetText(Decode("ßÌÇÜÙÑ¢ã\u0096©\u0083\u0080\u009EÙ¬coarNMrE_,\"\u001A4\u0005\r\u0017", "Î¾\u001CòÚ\u00A0_B¡"), 0, false),
                string.Format(Localizer.GetText(Decode("ÂõïüòðÏÐÊÜ®¨¦õ¡\u0086\u009E\u0091\u0097t`F~@\\Y[Z\u000C\"7?\u0019", "V9ñþ\u0016\u00ADcðÑ"), 0, false), estMinutes.ToString(Decode("\u009FÑ", "¸Íoã"))),
                new[] { confirmButton, Localizer.GetText(Decode("\u0005;!(\u000C\u0004_;\u001Eèîñ÷", "\u0087Cï\u008CPCuGÓg"), 0, false) }) != confirmButton)
            {
                return;
            }

            this.RebuildIndex();
        }

        /// <summary>
        /// Creates one in-progress status and reuses it in the callbacks. They change its State or
        /// Progress and show it again, rather than creating new progress entries.
        /// </summary>
        void RebuildIndex()
        {
            IUiHost ui = Platform.Ui;
            StatusInfo status = StatusInfo.Create(
                string.Format(Localizer.GetText(Decode("", "ÃE\u0093\u001DÃd"), 0, false), ((Brain)AppAction.CurrentBrain).Info.Name),
                ((Brain)AppAction.CurrentBrain).Store,
                ((Brain)AppAction.CurrentBrain).Info.Id,
                StatusInfo.StatusState.InProgress,
                StatusKind.Progress);
            // The first callback only shows the initial status. The count callbacks handle
            // completion and progress, and the last handles errors.
            Platform.SearchIndex.Rebuild(((Brain)AppAction.CurrentBrain).Info.Id, ((Brain)AppAction.CurrentBrain).Store, brainId =>
            {
                ui.ShowStatus(status);
            }, (brainId, thoughts, links, attachments) =>
            {
                // On completion the shared status is marked Done, then a separate text message
                // with the thought, link and attachment totals is shown.
                status.State = StatusInfo.StatusState.Done;
                ui.ShowStatus(status);
                string message = string.Format(Localizer.GetText(Decode("Ãúîÿó÷ÎÓË£¯«§ò¡\u0098\u0090\u0091nN`qy[xTKJ*9", "¸Ab%\u008B\u0088"), 0, false), thoughts, links, attachments);
                Platform.Ui.ShowStatus(StatusInfo.Create(message, ((Brain)AppAction.CurrentBrain).Store, ((Brain)AppAction.CurrentBrain).Info.Id, StatusInfo.StatusState.Message, StatusKind.Text));
            }, (brainId, thoughts, links, attachments) =>
            {
                // Percent of thoughtCount, capped at 99, so progress stays below 100 until
                // completion marks Done. Example: thoughtCount 1,000 and totals 500 + 200 + 100
                // give 80. Totals of 1,200 give 120, which is capped to 99.
                status.Progress = (int)Math.Min((thoughts + links + attachments) * 100d / this.thoughtCount, 99d);
                Platform.Ui.ShowStatus(status);
            }, (brainId, error) =>
            {
                // On error the status is closed the same way, the error is logged, and a message
                // naming the brain is shown.
                status.State = StatusInfo.StatusState.Done;
                ui.ShowStatus(status);
                Logger.Write(LogText.Format(Decode("Ç\u00ADäéÍËÜÒÓå£°¹\u0094\u009A\u009D\u0093\u0099%m}~\u0001\\GS\u001D-%6<\u0018G\u0003\u0014\u0005£äþì¿ÎÌÂÞâª¿º®\u0089\u0089\u0087\u009Ff'0RfFICN('!l}", "") + error + Decode("g", ""), Array.Empty<object>()), 46);
                string message = string.Format(Localizer.GetText(Decode("ÉàøÉÉýÐÝ±©¹½\u00ADÈ¯\u0086\u009AjdXv{CU}U!&='2\0\u0018\u0016", "=n÷çp\u0006ø´"), 0, false), ((Brain)AppAction.CurrentBrain).Info.Name);
                Platform.Ui.ShowStatus(StatusInfo.Create(message, ((Brain)AppAction.CurrentBrain).Store, ((Brain)AppAction.CurrentBrain).Info.Id, StatusInfo.StatusState.Message, StatusKind.Text));
            });
        }
        #endregion

        /// <summary>
        /// XORs each character with (seed + 7·i) mod 255, where seed is the sum of the key's first
        /// four characters. Applying it twice with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
