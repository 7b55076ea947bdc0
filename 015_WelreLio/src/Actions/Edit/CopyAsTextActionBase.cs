/*
 * Base for actions that copy the selected thoughts as plain outline text. Enabled and visible only
 * while a brain is open with the plex active and thoughts selected; Execute exports those
 * thoughts, builds the outline, puts it on the clipboard and reports the count, with subclasses
 * choosing whether notes are included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Data;

namespace WelreLio.Actions.Edit
{
	public abstract class CopyAsTextActionBase : ActionBase
	{
        public override bool IsEnabled(IActionContext context)
        {
            if (IsBrainOpen && ActiveView.IsPlexActive)
            {
                if (Selection.SelectedThoughtIds.Count() > 1 || HasThoughtSelection)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Visibility mirrors IsEnabled, so the command is hidden rather than greyed out when it
        /// cannot run.
        /// </summary>
        public override bool IsVisible(IActionContext context)
		{
			return IsEnabled(context);
		}

		public void Execute(bool withNotes)
		{
            try
            {
                // An empty selection falls back to the current thought, giving a count of 1 in the
                // notification.
                var lid = (Selection.SelectedThoughtIds.Count == 0) ?  
                    new List<Guid>() { CurrentThought.Id }
                    : new List<Guid>(Selection.SelectedThoughtIds);

                var item = ((LocalBrain)Brain).GetThoughtsForExport(lid, false).Item;
                var wb =  new OutlineTextBuilder(Brain, item);
                // Build must run before GetText, which returns the outline with or without notes
                // according to withNotes.
                wb.Build();
                AppState.SetBusy(false);
                Xwt.Clipboard.SetText(wb.GetText(withNotes));
                InformationNotification information =InformationNotification.Create(lid.Count.ToString() + Decode("ó", "Gß\u001E\u008E|Ð³[_â") + Localizer.GetText(Decode("6çúãöùÀ\u0082öÞ¨¼á\u0095²\u0094\u0092¦\u0091n}h~i", "÷ä®ïí%"), 0, false), ((LocalBrain)Brain).Name, ((LocalBrain)Brain).Identity.Id, InformationNotification.InformationNotificationSeverity.Success, ButtonFlags.None);
                MainWindow.Notifications.Show(information);
            }
            catch (Exception ex)
            {
                // Errors are shown to the user but, unlike in CopyAction, not logged.
                MainWindow.Notifications.ShowError(Localizer.GetText(Decode("¦\u0097\u008Arihs3aO[Mn\u0004!%%7\u0002\u001E\r\u0018îùÑéÐÆÂ", "J\u000Eg,\u0081¯wªjù,Ü"), 0, false), ex.Message);
            }
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
