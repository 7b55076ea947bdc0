/*
 * Copies the dashboard item a context menu was opened on to the clipboard as a thought, under the
 * app's context-copy data type, and confirms with a toast naming the thought. The entry is shown
 * and enabled only when a context item exists, is not checkable and never appears on the toolbar.
 * Any exception during the copy is logged and shown in an alert instead of propagating.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Infrastructure.Sys;
using WelreLio.Desktop.Commands.Dashboard;
using WelreLio.Desktop.Commands.File;
using WelreLio.Infrastructure;
using Xwt;

namespace WelreLio.Desktop.Commands.Edit
{
    [CommandId("Edit.ContextCopyThought")]
    public class ContextCopyThoughtCommand : CommandHandler
    {
        private static readonly WelreLio.Infrastructure.ILogger Log = WelreLio.Infrastructure.LogProvider.For(Decode("4\u000F\u000B7\u000Eâãÿ¶ÛÃÞßÏ\u00AD¹þ\u0094±\u0088\u0081\u0092\u0094fz>TqKXVB5\u000B &$0\u0003\u001D\u000CçïúÖóÎÇÐÖÛ", "\u0012yü×\u00967ñ"));
        public override string GetText(CommandInfo info)
        {
            // With no dashboard item the title argument is an empty string, so the label is still
            // built.
            var value = DashboardItem == null ? "" : DashboardItem.Title;
            // The localization key is a fixed prefix joined with the command name, and the item
            // title fills the text.
            return Localization.GetText(Decode("G½]FÿDÁ¸ê", "ÊÛö8¹þ\u0092Ã\u0017mWFíV") + CommandName, new[] { value });
        }
        protected override void Run(CommandInfo info)
        {
            // With no active view the command does nothing.
            if (ActiveView != null)
            {
                try
                {
                    // The item's id is passed as a one-element list, and Item on the result is the
                    // copied thought data.
                    var copiedTrace = ((BrainView)ActiveView).CopyThoughts(new List<Guid> { DashboardItem.Id }, false).Item;
                    // Plugins get the copied data before it reaches the clipboard.
                    PluginsManager.BeforeNewThoughtAdded(copiedTrace);
                    Clipboard.SetData(App.ContextCopyThoughtDataType, copiedTrace.ToDataString(), true);

                    // The dashboard item is cast to a thought so its Name fills the toast text,
                    // and the notification is tied to the brain and its account.
                    var notication = Notification.Create(Localization.GetText(Decode("4\u000f À l»¼®ÿ7m**y2i#\t!9, /gv{ár5!7-)%tf*(3", "/\u00A0hrh+.\u0010"), new[] { ((ThoughtModel.Thought)DashboardItem).Name }), ((BrainView)ActiveView).BrainId, ((BrainView)ActiveView).Brain.AccountId, Notification.Kind.Toast, NotificationAction.None);
                    App.Dialogs.ShowNotification(notication);
                }
                catch (Exception ex)
                {
                    // The exception is the format argument of the logged error, and its message
                    // then appears in the alert.
                    Log.Error(WelreLio.Infrastructure.LogFormatter.Format(Decode("½xdkehJE_\u0018H.$8>B\n\u001F\u0007\u0007ìâô\u00A0\u0081Ó\u009FË", "W\u000B:\\\u008BÖ9Lè"), new object[] { ex }), 42);
                    App.Dialogs.ShowAlert(Localization.GetText(Decode("[xWXS^%i\u000B15\u0017D2\u0017\u000FÿÙüô×ÎØÃû·¾¼¨", "Gw\u0094Â°òF"), 0, false), ex.Message);
                }
            }
        }
        public override bool IsVisible(CommandInfo info)
        {
            // Visibility and enabled state both depend only on HasContextItem.
            return HasContextItem;
        }

        public override bool IsEnabled(CommandInfo info)
        {
            return HasContextItem;
        }

        public override bool IsCheckable
        {
            get { return false; }
        }

        public override bool ShowInToolbar
        {
            get { return false; }
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }
}
