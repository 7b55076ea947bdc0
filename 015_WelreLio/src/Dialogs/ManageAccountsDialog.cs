/*
 * Shows the configured server accounts in a list and lets the user add, edit or remove them
 * through AccountDialog and a confirmation prompt. Each row holds an account id, and accountsById
 * maps that id back to the ServerAccount, so handlers can turn the selected row into an object.
 * Every change made through AppServices.Accounts is followed by ReloadAccounts, which rebuilds the
 * store and the map together from the service. The Edit and Remove buttons follow the selection,
 * and Remove stays disabled for accounts the service reports as in use.
 */
using System;
using System.Collections.Generic;
using WelreLio.Client.Accounts;
using WelreLio.Core;
using Xwt;

namespace WelreLio.Dialogs
{
    public class ManageAccountsDialog : DialogBase
    {
        private ListView accountsList;
        private ListStore accountsStore;
        private Button editButton;
        private Button removeButton;
        /// <summary>
        /// Mirrors the rows of accountsStore and is rebuilt with them; the handlers look up the
        /// selected row's id here.
        /// </summary>
        private Dictionary<Guid, ServerAccount> accountsById = new Dictionary<Guid, ServerAccount>();
        private DataField<Guid> idField = new DataField<Guid>();
        private DataField<string> nameField = new DataField<string>();
        private DataField<string> urlField = new DataField<string>();

        public ManageAccountsDialog()
        {
            BuildUi();
            ReloadAccounts();
        }

        private void BuildUi()
        {
            Title = Localization.GetText(Decode("MyvrJK\u001Dw &.18!\u0005\u0016\tïîàáï\u008DþØÌÓ£", "Pb8\u001EP\tC²\u0083³¹\u00A0ô"), 0, false);
            Width = 400;
            Height = 220;

            VBox mainBox = new VBox();

            accountsList = new ListView();
            accountsList.SelectionChanged += OnSelectionChanged;
            // The id field is stored in each row but has no column, so only the name and URL are
            // shown.
            accountsStore = new ListStore(idField, nameField, urlField);
            accountsList.DataSource = accountsStore;
            accountsList.Columns.Add(new ListViewColumn(Localization.GetText(Decode("", "\u0005y«±iUiâ¯\u0012Ñ\u001C4ü"), 0, false), new TextCellView { TextField = nameField }));
            accountsList.Columns.Add(new ListViewColumn(Localization.GetText(Decode("\u008A¼½\u008F\u0085\u0096ÖMf`t{Fo_\\O)$:/\u0011G1\u0013\u001A÷éàé", "N½\u00899NÍÁ\u0098Ãî¡"), 0, false), new TextCellView { TextField = urlField }));
            mainBox.PackStart(accountsList, true);

            HBox buttonBox = new HBox();

            Button addButton = new DialogButton(Localization.GetText(Decode("\u00173\0\u0004\0\u0011SÉêüøÇÂëÛØ³¥¸¶«\u0095Ãµ\u009Fg", "?A\u00AD%b\u0080\u0081w¹"), 0, false));
            addButton.Clicked += OnAddClicked;

            editButton = new DialogButton(Localization.GetText(Decode("ðÒ£¥¿°ð¨\u008D\u009D\u009BelUyzUCZT5;a\u00139\r\u001F", "Ùë\u0002ìR!1Ø"), 0, false));
            editButton.Sensitive = false;
            editButton.Clicked += OnEditClicked;

            removeButton = new DialogButton(Localization.GetText(Decode("", ""), 0, false));
            removeButton.Sensitive = false;
            removeButton.Clicked += OnRemoveClicked;

            buttonBox.PackStart(addButton, true);
            buttonBox.PackStart(editButton, true);
            buttonBox.PackStart(removeButton, true);
            mainBox.PackStart(buttonBox);

            Content = mainBox;
        }

        private void ReloadAccounts()
        {
            // The map and store are cleared together so they stay in step. Without clearing, Add
            // would throw on the second load because the ids are already present.
            accountsById.Clear();
            accountsStore.Clear();
            foreach (ServerAccount account in AppServices.Accounts.GetAccounts())
            {
                accountsById.Add(account.Id, account);
                int row = accountsStore.AddRow();
                accountsStore.SetValue(row, idField, account.Id);
                accountsStore.SetValue(row, nameField, account.Name);
                accountsStore.SetValue(row, urlField, account.Url);
            }
        }

        private void OnAddClicked(object sender, EventArgs e)
        {
            AccountDialog dialog = new AccountDialog();
            // Run returns the label of the pressed button, so success is detected by comparing it
            // with the decoded OK label.
            if (dialog.Run(this) == OkButtonLabel)
            {
                AppServices.Accounts.AddAccount(dialog.AccountName, dialog.AccountUrl);
                ReloadAccounts();
            }
        }

        private void OnEditClicked(object sender, EventArgs e)
        {
            // The selected row is valid here because the Edit button is sensitive only when
            // exactly one row is selected.
            ServerAccount account = accountsById[accountsStore.GetValue(accountsList.SelectedRow, idField)];
            AccountDialog dialog = new AccountDialog();
            dialog.AccountName = account.Name;
            dialog.AccountUrl = account.Url;
            if (dialog.Run(this) == OkButtonLabel)
            {
                // The cached account object is changed in place and then passed to UpdateAccount;
                // the reload then replaces the map with fresh objects.
                account.Name = dialog.AccountName;
                account.Url = dialog.AccountUrl;
                AppServices.Accounts.UpdateAccount(account);
                ReloadAccounts();
            }
        }

        private void OnRemoveClicked(object sender, EventArgs e)
        {
            // The account is looked up only after the user confirms, so cancelling does nothing.
            if (MessageDialog.Confirm(Localization.GetText(Decode("", ""), 0, false), Command.Ok))
            {
                ServerAccount account = accountsById[accountsStore.GetValue(accountsList.SelectedRow, idField)];
                AppServices.Accounts.RemoveAccount(account.Id);
                ReloadAccounts();
            }
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // Exactly one selected row enables editing; zero or several rows disable both Edit and
            // Remove.
            if (accountsList.SelectedRows.Length == 1)
            {
                editButton.Sensitive = true;
                ServerAccount account = accountsById[accountsStore.GetValue(accountsList.SelectedRow, idField)];
                // Removal is allowed only when the service says the account is not in use, so the
                // Remove handler never sees an in-use account.
                bool inUse = AppServices.Accounts.IsAccountInUse(account);
                removeButton.Sensitive = !inUse;
                return;
            }
            editButton.Sensitive = false;
            removeButton.Sensitive = false;
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters; each text character is then
            // XORed with (seed + 7·i) mod 255, the same scheme as in the account-chooser dialog.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// A static label decoded once and compared with the result of AccountDialog.Run in the add
        /// and edit handlers.
        /// </summary>
        private static readonly string OkButtonLabel = Localization.GetText(Decode("NfnUGA\u0018n%=7", "½å62Â\u008F£*p³\u000C"), 0, false);
    }
}
