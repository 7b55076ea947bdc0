/*
 * Opens the properties dialog for the focused thought, with only one open at a time. If an
 * instance is already open, Execute returns at once. Otherwise it tells the dialog whether the
 * active history query is of the Properties kind. It then loads that query or the defaults,
 * centers the dialog and shows it.
 */
using WelreLio.Common.History;

namespace WelreLio.Desktop.ThoughtActions
{
    [ATransmitTag("Thought.ShowThoughtProperties")]
    public class ShowThoughtProperties : BaseThoughtAction
    {
        public override bool IsEnabled(ThoughtActionContext context)
        {
            return BaseThoughtAction.HasCurrentThought;
        }

        public override string IconName
        {
            get
            {
                // The icon name is decoded again on every read, because nothing caches it.
                return DecodeString("\\I@YZ,-~\u0015,\u0004\u0005\u001DTÕààãúÌßâË¯·«§¨\u008A\u008F\u0082", "\u009E©\u0015Á°Í");
            }
        }

        protected override void Execute(ThoughtActionContext context)
        {
            // An open instance blocks a second dialog; the existing one is neither focused nor
            // reloaded.
            if (ThoughtPropertiesDialog.OpenInstance != null)
            {
                return;
            }
            // The flag stays false without an active query, so the dialog then starts in its
            // non-Properties mode.
            bool flag = false;
            HistoryQuery historyQuery = BaseThoughtAction.Focus.ActiveHistoryQuery;
            if (historyQuery != null)
            {
                flag = BaseThoughtAction.Focus.GetHistoryKind(historyQuery.QueryId) == HistoryKind.Properties;
            }
            ThoughtPropertiesDialog dialog = new ThoughtPropertiesDialog(BaseThoughtAction.MainController, BaseThoughtAction.Brain, BaseThoughtAction.Focus.Thought.Id, flag);
            if (historyQuery != null)
            {
                dialog.LoadQuery(BaseThoughtAction.MainController, historyQuery);
            }
            else
            {
                dialog.LoadDefault();
            }
            dialog.CenterOnScreen(BaseThoughtAction.MainWindow.Screen);
            dialog.Show();
        }

        /// <summary>
        /// This is the XOR decoder whose mask is built from the sum of the first four key
        /// characters plus 7 per position, mod 255.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
