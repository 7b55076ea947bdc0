/*
 * Lists every local test list with name and description columns, plus add, edit and delete
 * buttons. `RefreshTestLists` rebuilds a Guid-keyed dictionary and the list store together from
 * `AppServices.TestLists`, so a row's hidden id field maps back to its `TestList` object. Each
 * successful add, edit or delete calls it afterwards. Add and edit go through `TestListEditDialog`
 * and apply changes only when its result string equals `OkResult`. The selection handler enables
 * edit for exactly one selected row, and enables delete only when that list has no tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client;
using WelreLio.Core.Tests;
using Xwt;

namespace WelreLio.Dialogs
{
    public class TestListDialog : BaseDialog
    {
        private ListView _listView;
        private ListStore _listStore;
        private Button _editButton;
        private Button _deleteButton;
        /// <summary>
        /// Keyed by test list id and rebuilt on every refresh; handlers look up the `TestList`
        /// behind a row through the row's `_idField` value.
        /// </summary>
        private Dictionary<Guid, TestList> _testLists = new Dictionary<Guid, TestList>();
        private DataField<Guid> _idField = new DataField<Guid>();
        private DataField<string> _nameField = new DataField<string>();
        private DataField<string> _descriptionField = new DataField<string>();

        /// <summary>
        /// Compared with the string returned by `RunDialog` to tell confirmation from any other
        /// outcome.
        /// </summary>
        private static readonly string OkResult = Localizer.GetText(Decode("\u0006\u0002\0\u000bA\0@", "uÎ:(V5"), 0, false);

        public TestListDialog()
        {
            BuildUi();
            RefreshTestLists();
        }

        private void BuildUi()
        {
            Title = Localizer.GetText(Decode("ew", "e\u0087¯Ñµ$±ØÂoÃúe"), 0, false);
            Width = 400;
            Height = 220;

            var vBox = new VBox();

            _listView = new ListView();
            _listView.SelectionChanged += OnSelectionChanged;

            _listStore = new ListStore(_idField, _nameField, _descriptionField);
            _listView.DataSource = _listStore;
            _listView.Columns.Add(new ListViewColumn(Localizer.GetText(Decode("\0\"35\u000F\0@8\u001DíëöýÚÈÉÄÔ«§¤¤ð«\u008D\u009E\u009F", "ËôÒ°¶\u000Cý£×\u009E"), 0, false), new TextCellView {TextField = _nameField}));
            _listView.Columns.Add(new ListViewColumn(Localizer.GetText(Decode("aERV./a\u001B<\n\n\u0015\u001CÅéêåóÊÄÅË\u0091\u0087©°©\u0087\u009A\u0083", "\u008f8p"), 0, false), new TextCellView {TextField = _descriptionField}));
            vBox.PackStart(_listView, true);

            var hBox = new HBox();
            var likeButtonX = new DialogButton(Localizer.GetText(Decode("\u001D\t\u0006\u0002\u001A\u001B\u00ADÇðöþÁÈñÕ¦¹¿¾°\u0091\u009FÝ»fm", "ð·Gi"), 0, false));
            likeButtonX.Clicked += OnAddClicked;
            _editButton = new DialogButton(Localizer.GetText(Decode("", "\u008E_<A"), 0, false));
            // Edit starts disabled and is enabled only by `OnSelectionChanged`.
            _editButton.Sensitive = false;
            _editButton.Clicked += OnEditClicked;
            _deleteButton = new DialogButton(Localizer.GetText(Decode("£\u0087\u0094\u0090kl<TAIORY\u0006$5(0\u000F\u0003\0\u0008¬ÛõúñÓÉ", "\u0089Åì«tG"), 0, false));
            // Delete also starts disabled; `OnSelectionChanged` enables it for a single list
            // without tests.
            _deleteButton.Sensitive = false;
            _deleteButton.Clicked += OnDeleteClicked;
            hBox.PackStart(likeButtonX, true);
            hBox.PackStart(_editButton, true);
            hBox.PackStart(_deleteButton, true);
            vBox.PackStart(hBox);

            Content = vBox;
        }

        private void RefreshTestLists()
        {
            // Both are cleared together so dictionary and rows stay in step; a repeated id from
            // `GetTestLists` would make `Dictionary.Add` throw.
            _testLists.Clear();
            _listStore.Clear();

            foreach (var expTestList in AppServices.TestLists.GetTestLists())
            {
                _testLists.Add(expTestList.Id, expTestList);

                var iterator = _listStore.AddRow();
                _listStore.SetValue(iterator, _idField, expTestList.Id);
                _listStore.SetValue(iterator, _nameField, expTestList.Name);
                _listStore.SetValue(iterator, _descriptionField, expTestList.Description);
            }
        }

        private void OnAddClicked(object sender, EventArgs e)
        {
            var likeButtonX = new TestListEditDialog();
            // Any result other than `OkResult` (cancel or close) returns without adding anything.
            if (likeButtonX.RunDialog(this) != OkResult)
            {
                return;
            }

            AppServices.TestLists.AddTestList(likeButtonX.TestListName, likeButtonX.TestListDescription);
            RefreshTestLists();
        }

        private void OnEditClicked(object sender, EventArgs e)
        {
            // `SelectedRow` is used here; the button is enabled only when exactly one row is
            // selected.
            var testList = _testLists[_listStore.GetValue(_listView.SelectedRow, _idField)];

            var likeButtonX = new TestListEditDialog();
            {
                likeButtonX.TestListName = testList.Name;
                likeButtonX.TestListDescription = testList.Description;
                // Name and description are copied back only after confirmation, so a cancelled
                // edit leaves the cached object untouched.
                if (likeButtonX.RunDialog(this) != OkResult)
                {
                    return;
                }

                // The cached object is changed in place, then persisted through `UpdateTestList`,
                // then the view is rebuilt from the service.
                testList.Name = likeButtonX.TestListName;
                testList.Description = likeButtonX.TestListDescription;
            }

            AppServices.TestLists.UpdateTestList(testList);
            RefreshTestLists();
        }

        private void OnDeleteClicked(object sender, EventArgs e)
        {
            // The selected list is looked up only after the user confirms, and refreshing
            // afterwards removes its row.
            if (MessageDialog.Confirm(Localizer.GetText(Decode("", "\u0080Î\u009A:CäÓ¹¶½y\u000E=&¥"), 0, false), Command.Ok))
            {
                var testList = _testLists[_listStore.GetValue(_listView.SelectedRow, _idField)];

                AppServices.TestLists.DeleteTestList(testList.Id);
                RefreshTestLists();
            }
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // Zero or several selected rows disable both buttons, since edit and delete act on a
            // single id.
            if (_listView.SelectedRows.Count() == 1)
            {
                _editButton.Sensitive = true;

                var testList = _testLists[_listStore.GetValue(_listView.SelectedRow, _idField)];

                // `HasTests` is queried on every selection change, so delete is disabled for any
                // list that still has tests.
                var hasTests = AppServices.TestLists.HasTests(testList);
                _deleteButton.Sensitive = !hasTests;
            }
            else
            {
                _editButton.Sensitive = false;
                _deleteButton.Sensitive = false;
            }
        }

        /// <summary>
        /// Same reversible XOR transform as the import dialog: the mask for position i is `(seed +
        /// i*7) % 255`, where seed is the char-truncated sum of the first four key characters; for
        /// seed 300 and i = 1 the mask is 307 % 255 = 52.
        /// </summary>
        private static string Decode(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var array = value.ToCharArray();
            for (var i = 0; i < array.Length; ++i)
            {
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }

            return new string(array);
        }
    }
}
