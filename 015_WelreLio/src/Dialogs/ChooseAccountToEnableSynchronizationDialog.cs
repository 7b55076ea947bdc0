/*
 * Shows a dialog listing the accounts that one brain's sync service reports, so the user can
 * enable synchronization with one of them or open the account-creation web page. The constructor
 * gets the sync service for the given brain id before building widgets and starting the first
 * load, because both the reload and the button handlers use it. Fetching and enabling run on
 * thread-pool tasks. Their continuations are scheduled on the synchronization context captured
 * when the call is made, so the list store and label are updated on the UI thread.
 */
using System;
using System.Threading.Tasks;
using WelreLio.Client.Sync;
using WelreLio.Core;
using WelreLio.Core.Cloud;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Dialogs
{
    public class ChooseAccountToEnableSynchronizationDialog : DialogBase
    {
        private readonly SyncService syncService;
        private Button enableButton;
        private ListView accountsList;
        private ListStore accountsStore;
        private Label infoLabel;
        private Guid brainId;
        private DataField<string> nameField = new DataField<string>();
        private DataField<Guid> idField = new DataField<Guid>();

        public ChooseAccountToEnableSynchronizationDialog(Guid brainId)
        {
            this.brainId = brainId;
            // Assigned before BuildUi and ReloadAccounts because the load and the create-account
            // handler both dereference it.
            syncService = AppServices.Accounts.GetSyncService(brainId);
            BuildUi();
            ReloadAccounts();
        }

        private void BuildUi()
        {
            Title = Localization.GetText(Decode("\u000F;8\u000C\u0008\t[1âäðÿúãÕÀÞ°§±»\u009F\u0086\u008F\u009C\u008Fl}c9JLX__", "rÍ¢hðÑò\u0011\"N3ÑËÁj("), 0, false);
            Padding = 0;

            VBox mainBox = new VBox();
            Content = mainBox;

            VBox contentBox = new VBox();
            contentBox.Margin = 15;
            mainBox.PackStart(contentBox);

            infoLabel = new DialogLabel(Localization.GetText(Decode("¥\u0081\u008E\u009A\u0092b\"^{OIHSx<?7+\u000E\u0006\u00024\u001FàåäöëÕ\u0083øÔ£\u00AD¹¹¹", ""), 0, false));
            infoLabel.Wrap = WrapMode.Word;
            contentBox.PackStart(infoLabel);

            accountsList = new ListView();
            accountsList.WidthRequest = 250;
            accountsList.HeightRequest = 80;
            accountsStore = new ListStore(nameField, idField);
            accountsList.DataSource = accountsStore;
            accountsList.Columns.Add(Decode("\u0088¬¹¾", "\u0081éxâ\u0087ðIèÉ"), nameField);
            accountsList.HeadersVisible = false;
            accountsList.SelectionChanged += (sender, e) =>
            {
                // SelectedRow is -1 when nothing is selected, so the enable button is usable only
                // with a row picked; OnEnableClicked relies on this to read a valid row.
                enableButton.Sensitive = accountsList.SelectedRow != -1;
            };
            contentBox.PackStart(accountsList, true);

            HBox buttonBox = new HBox();

            DialogButton createAccountButton = new DialogButton(Localization.GetText(Decode("YMJ^V'i\u000342\u0002\r\u0014=\u0007òèæõÃÅñÔÝª¹½®\u0092Æ¬\u0099\u0093kipnfG@QQ!\n1:\u000F\u0012\0\u0001", "Bcø~eØxâL"), 0, false));
            buttonBox.PackStart(createAccountButton);
            createAccountButton.Clicked += OnCreateAccountClicked;

            enableButton = new DialogButton(Localization.GetText(Decode("\u0089½º\u008E\u0086\u0097Ù³gcu|GlHC[7\"26 \u000B\u000C\u0019\u0008êÿá·äÎÝÖÓ\u00AD¤´»«§\u008E\u0097\u0094vde", "ñ±Çb:kµÙ¹\u007F"), 0, false));
            buttonBox.PackStart(enableButton);
            enableButton.Sensitive = false;
            enableButton.Clicked += OnEnableClicked;

            contentBox.PackStart(buttonBox);
        }

        private void OnEnableClicked(object sender, EventArgs e)
        {
            // The id is read on the UI thread before the task starts, and the lambda captures it,
            // so the background work never touches the store.
            Guid accountId = accountsStore.GetValue(accountsList.SelectedRow, idField);
            TaskExtensions.EnableExceptionLogging(Task.Run(() =>
            {
                syncService.EnableSynchronization(accountId);
            }).ContinueWith(task =>
            {
                // The list is reloaded only when enabling succeeded; on failure the rows stay as
                // they were.
                if (!task.IsFaulted)
                {
                    ReloadAccounts();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext()));
        }

        private void ReloadAccounts()
        {
            // The account list, including its Data property, is fetched on the thread pool; the
            // continuation runs on the UI context captured here.
            Task.Run(() => syncService.GetAccountList().Data).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    // On failure the error is logged and the store and label are left unchanged.
                    Log.Error(LogMessage.Format(task.Exception.ToString()), 98);
                    return;
                }
                // The store is cleared before refilling, so a reload after enabling replaces rows
                // instead of appending duplicates.
                accountsStore.Clear();
                AccountList accounts = task.Result;
                // A null list leaves the store empty and falls through to the alternative label
                // text below.
                if (accounts != null)
                {
                    foreach (AccountList.Entry entry in accounts.Entries)
                    {
                        int row = accountsStore.AddRow();
                        // The visible text is the entry number, then a fixed separator, then the
                        // name; the id goes in a hidden field used by OnEnableClicked.
                        accountsStore.SetValue(row, nameField, string.Format("{0}", entry.Number) + Decode("}n", "f¦Tå¯B") + entry.Name);
                        accountsStore.SetValue(row, idField, entry.Id);
                    }
                    infoLabel.Text = Localization.GetText(Decode("Ó÷ÄÀÜÝï\u0085®¸¼\u0083\u008E·\u0081um}x|HjQZ/2 !/M\"\u0014\u0014\u000FÒèìï", ")\u0091\u0080\\¿iØYl"), 0, false);
                    return;
                }
                infoLabel.Text = Localization.GetText(Decode("BduwMN\u001Ev]&#&4\u0015F,\u0019\u0008èïÜöÔäÁÛÒ¦©¥\u008C°µ\u0088\u0086\u008Dfx", "5ú\rÈõ"), 0, false);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void OnCreateAccountClicked(object sender, EventArgs e)
        {
            // The page URL has one substring replaced before it is opened, and the dialog closes
            // right after.
            Browser.Open(syncService.GetWebPageUrl(WebPage.CreateAccount).String.Replace(Decode("t", "O·=\u00103]wI\\c\r"), Decode("ÅÕÞ", "")), true);
            Close();
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, wrapped to 16 bits by the char
            // cast.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7·i) mod 255; for example, seed 100 at i =
                // 2 gives mask 114. The mask stays within 0–254, so only the low eight bits
                // change, and applying the same key again restores the text.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// A static logger shared by every instance; the load continuation uses it to record fetch
        /// failures.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("¡\u0094aI`xII\0qY0!%7/H \u0015\u0015ãîõÒæÑÉÁÔ\u00A0¤\u008Eµ¾\u008B\u009E\u009C\u008DrLfwqKL", "ðÒ¼uGñ\u000F"));
    }
}
