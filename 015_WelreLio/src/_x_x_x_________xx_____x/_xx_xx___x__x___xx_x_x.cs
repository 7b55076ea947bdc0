/*
 * Shows the stored connections in a list and lets the user add, edit or remove them. LoadData
 * rebuilds both the id-keyed dictionary and the list store from the static list call, and every
 * Add, Edit or Remove that goes through ends by calling LoadData again. Each row's hidden id
 * column is the key back into the dictionary, so the handlers always act on the dictionary's
 * connection objects. OnSelectionChanged enables Edit for exactly one selected row, and enables
 * Remove only if that connection is not reported as locked.
 */
using WelreLio.__x__x_xx____x______x_x_;

namespace WelreLio._x_x_x_________xx_____x
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using WelreLio._xx__xx__x_x_x___x__xxx_;
    using WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x;
    using WelreLio.__x__x_xx_xx_xx___x__x_;
    using Xwt;

    /// <summary>
    /// Form for managing custom connections
    /// </summary>
    public class _xx_xx___x__x___xx_x_x : _xxx__xxx___xx___x_xxx
    {
        /// <summary>
        /// Computed once for the type; Add and Edit save only when the dialog's return value is
        /// equal to this string, so any other result leaves the data untouched.
        /// </summary>
        private static readonly string ConfirmedResult = _xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("", "\n~vê!M$öÂ"), 0, false);

        // UI Components
        private ListView connectionsList;

        /// <summary>
        /// Rows here mirror connectionsById one to one; the idField column is what links a selected
        /// row back to its connection.
        /// </summary>
        private ListStore connectionsStore;
        /// <summary>
        /// Kept as fields, unlike the add button, because OnSelectionChanged switches their
        /// sensitivity after construction.
        /// </summary>
        private Button editButton;

        private Button removeButton;

        // Data
        private readonly Dictionary<Guid, WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x> connectionsById = new Dictionary<Guid, WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x>();

        // Data fields
        private readonly DataField<Guid> idField = new DataField<Guid>();
        private readonly DataField<string> nameField = new DataField<string>();
        private readonly DataField<string> detailField = new DataField<string>();

        /// <summary>
        /// Initializes a new instance of the form
        /// </summary>
        public _xx_xx___x__x___xx_x_x()
        {
            // InitializeComponents must run first because LoadData writes into connectionsStore,
            // which is only created there.
            InitializeComponents();
            LoadData();
        }

        /// <summary>
        /// Initializes the UI components
        /// </summary>
        private void InitializeComponents()
        {
            Title = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("", ""), 0, false);
            Width = 400;
            Height = 220;
            VBox content = new VBox();
            connectionsList = new ListView();
            connectionsList.SelectionChanged += OnSelectionChanged;
            // The store holds three columns, but only name and detail get visible columns; the id
            // stays hidden and serves as the lookup key.
            connectionsStore = new ListStore(idField, nameField, detailField);
            connectionsList.DataSource = connectionsStore;
            connectionsList.Columns.Add(new ListViewColumn(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("F`q{qB\u0002~[/)(3\u0018\n\u000F\u0002\u0016ééúæ²íËÜÝ", "Ã\u008B1\u00819R§oð\u0005PÄ¢"), 0, false), new TextCellView() { TextField = nameField }));
            connectionsList.Columns.Add(new ListViewColumn(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("NxysIJ\u001Av#'10; \u0002\u0017\nîááâî\u008AêÖÝ²¢½¦", "D\u0098bÊÊB\u0082Ð"), 0, false), new TextCellView() { TextField = detailField }));
            content.PackStart(connectionsList, true);
            HBox buttonBox = new HBox();
            _xxxx__xx_xx_x__x_x____x addButton = new(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("", "¢«IP"), 0, false));
            addButton.Clicked += OnAddClicked;
            editButton = new _xxxx__xx_xx_x__x_x____x(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("", "5¾\u008DÞy6{W<"), 0, false));
            // Both buttons start disabled and are enabled only by OnSelectionChanged, which
            // guarantees one selected row when their handlers read SelectedRow.
            editButton.Sensitive = false;
            editButton.Clicked += OnEditClicked;
            removeButton = new _xxxx__xx_xx_x__x_x____x(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("ÇãðôðÁ\u0083ùÚ¬¨·²\u009B\u008B\u0088\u0083\u0095kgdd0wI^U7-", "ü\u0081Ï5¬lÜ¤6Fs"), 0, false));
            removeButton.Sensitive = false;
            removeButton.Clicked += OnRemoveClicked;
            buttonBox.PackStart(addButton, true);
            buttonBox.PackStart(editButton, true);
            buttonBox.PackStart(removeButton, true);
            content.PackStart(buttonBox);
            Content = content;
        }

        /// <summary>
        /// Loads data into the UI
        /// </summary>
        private void LoadData()
        {
            // Clearing both collections before refilling keeps them in step; without it,
            // Dictionary.Add would throw for every id already present on a reload.
            connectionsById.Clear();
            connectionsStore.Clear();

            var connections = __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._x_xx____xx_x__xx_xxx();

            foreach (WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x connection in connections)
            {
                // The id is read through a cast to the other connection type. A duplicate id in
                // the returned list would make Add throw part way through filling the store.
                connectionsById.Add(((WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x_x__xxxxxx_x_______x)connection).___x_____xx___x____x_xxx, connection);

                // AddRow returns the new row's index, and the three SetValue calls fill that row.
                int row = connectionsStore.AddRow();
                connectionsStore.SetValue(row, idField, ((WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x_x__xxxxxx_x_______x)connection).___x_____xx___x____x_xxx);
                connectionsStore.SetValue(row, nameField, connection._x__________x_x_____xx__);
                connectionsStore.SetValue(row, detailField, connection._x_xx_xx_xxx_xx_xxxxxx_x);
            }
        }

        /// <summary>
        /// Handles the Add button click
        /// </summary>
        private void OnAddClicked(object sender, EventArgs e)
        {
            __x___xxxx_x__x__xxx__x_ dialog = new();
            // The dialog is shown with this form as parent; its two fields are read back only
            // after a confirmed result.
            if (dialog.___xx_x_xxx_xx_x___x_xxx(this) == ConfirmedResult)
            {
                __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._xx__xx____xxxxxx_x___(dialog._x_xxxxxx_xxx__xx___xxx, dialog._____x__xxxxxx____xx);
                // Rather than inserting a single row, the whole list is rebuilt so it matches the
                // stored data.
                LoadData();
            }
        }

        /// <summary>
        /// Handles the Edit button click
        /// </summary>
        private void OnEditClicked(object sender, EventArgs e)
        {
            // SelectedRow is valid here because Edit is enabled only when exactly one row is
            // selected.
            WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x connection = connectionsById[connectionsStore.GetValue(connectionsList.SelectedRow, idField)];
            __x___xxxx_x__x__xxx__x_ dialog = new();
            dialog._x_xxxxxx_xxx__xx___xxx = connection._x__________x_x_____xx__;
            dialog._____x__xxxxxx____xx = connection._x_xx_xx_xxx_xx_xxxxxx_x;

            if (dialog.___xx_x_xxx_xx_x___x_xxx(this) == ConfirmedResult)
            {
                // The cached object is changed in place before being passed to the update call, so
                // the dictionary entry already holds the new values when that call runs.
                connection._x__________x_x_____xx__ = dialog._x_xxxxxx_xxx__xx___xxx;
                connection._x_xx_xx_xxx_xx_xxxxxx_x = dialog._____x__xxxxxx____xx;
                __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._xxx_xxx_xxx__xxx_xx_xx_(connection);
                LoadData();
            }
        }

        /// <summary>
        /// Handles the Remove button click
        /// </summary>
        private void OnRemoveClicked(object sender, EventArgs e)
        {
            // The connection is looked up only after the user confirms with Ok; declining does
            // nothing.
            if (MessageDialog.Confirm(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("6\u0010áëáò²îËßÙØ£\u0088º¿\u0092\u0086\u0099\u0099\u008Au#WtLOYES\u0001)??\u0015\r<\u0013\u0011áèæüÄâÀÑÌ¬£¿¬", "UQm^Õ\u0090l½\u0092"), 0, false), Command.Ok))
            {
                WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x connection = connectionsById[connectionsStore.GetValue(connectionsList.SelectedRow, idField)];
                // Removal is keyed by the id read through the same cast as in LoadData.
                __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._xxxx_xxxxx__xx__xx_x_x(((WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x_x__xxxxxx_x_______x)connection).___x_____xx___x____x_xxx);
                LoadData();
            }
        }

        /// <summary>
        /// Handles selection changes in the list
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // Count() comes from LINQ; zero or several selected rows disable both buttons.
            if (connectionsList.SelectedRows!.Count() == 1)
            {
                editButton.Sensitive = true;
                WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.____x_x__x__xxxxx__xxx_x selected = connectionsById[connectionsStore.GetValue(connectionsList.SelectedRow, idField)];

                // Remove follows the locked check on the selected connection, while Edit stays
                // enabled either way.
                bool isLocked = __x_xxx_xx_x_xxxxxxxx_.___x_xxx_x_x_x____x_xx_x._xxxxx_x__x_xx_x_xx_xx__(selected);
                removeButton.Sensitive = !isLocked;
            }
            else
            {
                editButton.Sensitive = false;
                removeButton.Sensitive = false;
            }
        }

        /// <summary>
        /// Decodes an embedded string
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // Adds the first four key characters into a char seed, which wraps at 65536. Each
            // character is then XORed with (seed + index * 7) % 255, because % binds tighter than
            // ^. For example, with seed 100, index 2 gives 114 as the XOR mask.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
