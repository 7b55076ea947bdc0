using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class EntriesDialog : ______x_x__xx_xx_xxx_
    {
        public EntriesDialog()
        {
            BuildContent();
            LoadEntries();
        }

        private void BuildContent()
        {
            Title = garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                    Decode(
                        "ÞÈÉÃÙÚê\u0086³·\u0081\u0080\u008B°\u0092`{}pNS]\u001Bh*>==",
                        "\x80"
                    ),
                    0,
                    false
                );
            Width = 400;
            Height = 220;

            VBox box = new();
            listView = new ListView();
            listView.SelectionChanged += OnSelectionChanged;
            listStore = new ListStore(idField,
            nameField, valueField);
            listView.DataSource = listStore;
            listView.Columns.Add(
                new ListViewColumn(
                    garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                        Decode(
                            "e¥xË¢ª·º",
                            "«å¥/\u0012Y§âù"
                        ),
                        0,
                        false
                    ),
                    new TextCellView { TextField = nameField }
                )
            );
            listView.Columns.Add(
                new ListViewColumn(
                    garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                        Decode(
                            "pR#%?0p(\r\u001D\u001BæíÊøùÔÄÛ×´´à\u0094¸\u0087\u0098\u0094\u008Bs",
                            "®"
                        ),
                        0,
                        false
                    ),
                    new TextCellView { TextField = valueField }
                )
            );
            box.PackStart(
                listView,
                true
            );

            HBox buttonBox = new();
            Button addButton =
                new __xxx_____x__x_x_x___(
                    garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                        Decode(
                            "ʄ̡̂̇̅ʆ̆̇̚̚̕̕",
                            "ªS¾ñ\u0090¥§qï"
                        ),
                        0,
                        false
                    )
                );
            addButton.Clicked += OnAddClicked;
            editButton =
                new __xxx_____x__x_x_x___(
                    garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                        Decode(
                            "8êëý÷ø\u0088àÕÕ£®µ\u0092°\u0081\u009C\u009C\u0093l}c9[AEG",
                            "ÐÑ2§@ò¯2N®\u0085"
                        ),
                        0,
                        false
                    )
                ) { Sensitive = false };
            editButton.Clicked += OnEditClicked;
            deleteButton =
                new __xxx_____x__x_x_x___(
                    garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                        Decode(
                            "&\0\u0011\u001B\u0011â¢ÞûÏÉÈÓøª¯¢¶\u0089\u0089\u009A\u0086ÒVn\u007FvVB",
                            "ãä\n\u008F\në³\u0018"
                        ),
                        0,
                        false
                    )
                ) { Sensitive = false };
            deleteButton.Clicked += OnDeleteClicked;
            buttonBox.PackStart(addButton, true);
            buttonBox.PackStart(editButton, true);
            buttonBox.PackStart(deleteButton, true);
            box.PackStart(buttonBox);
            Content = box;
        }

        private static string Decode(
            string text,
            string key
        )
        {
            char seed = (char)(
                1
                * key[0]
                + key[1]
                + key[2]
                + key[3]
            );
            char[] chars = text.ToCharArray();
            for (int index = 0;
                index < chars.Length;
                index++)
            {
                chars[index] =
                    (char)(
                        chars[index]
                        ^ (seed + index * 7)
                            % 255
                    );
            }
            return new string(chars);
        }

        private void LoadEntries()
        {
            entriesById.Clear();
            listStore.Clear();
            foreach (
                ___xx__xxx____xx_xxx___._x__x__x_x__xxxx_x___x__._x__xx_____xxx____x_xx_x entry in
                __x_x_____xx___x___xx_xx
                    ._xxxxxxx_x___xxxxx____x_
                    ._xxxx___x_x____xxx_xxx_()
            )
            {
                entriesById.Add(
                    ((___xx__xxx____xx_xxx___._x__x__x_x__xxxx_x___x__.___xxx_x_xxx__x_xxxx__xx)entry)
                        ._xx_x___x_x_x___x_x_xx_x,
                    entry
                );
                int row = listStore.AddRow();
                listStore.SetValue(
                    row,
                    idField,
                    ((___xx__xxx____xx_xxx___._x__x__x_x__xxxx_x___x__.___xxx_x_xxx__x_xxxx__xx)entry)
                        ._xx_x___x_x_x___x_x_xx_x
                );
                listStore.SetValue(
                    row,
                    nameField,
                    entry._x______x_x_xxx_x_____xx
                );
                listStore.SetValue(
                    row,
                    valueField,
                    entry._x__x____xx____x_xxx____
                );
            }
        }

        private void OnAddClicked(
            object sender,
            EventArgs e
        )
        {
            _xxxxxx__xxxxxxxxxx_x__ dialog = new();
            if (
                dialog.__x___xxx_x__xxxxx__(this)
                == okResult
            )
            {
                __x_x_____xx___x___xx_xx
                    ._xxxxxxx_x___xxxxx____x_
                    ._xxxxxxxxxxxx__x__x_xxx_(
                        dialog.____x_x_xx_x_xxxx__x_x_x,
                        dialog.___xx___x__xxxxxxx__xxxx
                    );
                LoadEntries();
            }
        }

        private void OnEditClicked(
            object sender,
            EventArgs e
        )
        {
            ___xx__xxx____xx_xxx___._x__x__x_x__xxxx_x___x__._x__xx_____xxx____x_xx_x entry =
                entriesById[
                    listStore.GetValue(
                        listView.SelectedRow,
                        idField
                    )
                ];
            _xxxxxx__xxxxxxxxxx_x__ dialog = new()
            {
                ____x_x_xx_x_xxxx__x_x_x = entry._x______x_x_xxx_x_____xx,
                ___xx___x__xxxxxxx__xxxx = entry._x__x____xx____x_xxx____
            };
            if (
                dialog.__x___xxx_x__xxxxx__(this)
                == okResult
            )
            {
                entry._x______x_x_xxx_x_____xx =
                    dialog.____x_x_xx_x_xxxx__x_x_x;
                entry._x__x____xx____x_xxx____ =
                    dialog.___xx___x__xxxxxxx__xxxx;
                __x_x_____xx___x___xx_xx
                    ._xxxxxxx_x___xxxxx____x_
                    .__x____xxxx_xxx__x__x_xx(entry);
                LoadEntries();
            }
        }

        private void OnDeleteClicked(
            object sender,
            EventArgs e
        )
        {
            if (
                MessageDialog.Confirm(
                    garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                        Decode(
                            "4\u001E\u001Féãô´ìÉÁ×Ú¡\u008E¼½\u0090\u0088\u0087\u009B\u0088w%QvNAGGQ\u0007/==+\u0003>\u0011\u0017çêäòúàÂ×Ê®¡¡¢",
                            "ÂÄe\u0083ç\u00867,{n"
                        ),
                        0,
                        false
                    ),
                    Command.Ok
                )
            )
            {
                ___xx__xxx____xx_xxx___._x__x__x_x__xxxx_x___x__._x__xx_____xxx____x_xx_x entry =
                    entriesById[
                        listStore.GetValue(
                            listView.SelectedRow,
                            idField
                        )
                    ];
                __x_x_____xx___x___xx_xx
                    ._xxxxxxx_x___xxxxx____x_
                    .___x_x__xxxxxx__xxxxx_x_(
                        ((___xx__xxx____xx_xxx___._x__x__x_x__xxxx_x___x__.___xxx_x_xxx__x_xxxx__xx)entry)
                            ._xx_x___x_x_x___x_x_xx_x
                    );
                LoadEntries();
            }
        }

        private void OnSelectionChanged(
            object sender,
            EventArgs e
        )
        {
            if (listView.SelectedRows.Count() == 1)
            {
                editButton.Sensitive = true;
                ___xx__xxx____xx_xxx___._x__x__x_x__xxxx_x___x__._x__xx_____xxx____x_xx_x entry =
                    entriesById[
                        listStore.GetValue(
                            listView.SelectedRow,
                            idField
                        )
                    ];
                bool inUse =
                    __x_x_____xx___x___xx_xx
                        ._xxxxxxx_x___xxxxx____x_
                        .__x_x_xx__xx__xx_xxx_xx_(entry);
                deleteButton.Sensitive =
                    !inUse;
            }
            else
            {
                editButton.Sensitive = false;
                deleteButton.Sensitive = false;
            }
        }

        private readonly static string okResult =
            garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                Decode("[\x98\x9eÊ«´wƼÅļʾǽ˿é¼\xa0", "7¶Ó%59¡´"),
                0,
                false
            );
        private ListView listView;
        private ListStore listStore;
        private Button editButton;
        private Button deleteButton;
        private Dictionary<Guid, ___xx__xxx____xx_xxx___._x__x__x_x__xxxx_x___x__._x__xx_____xxx____x_xx_x> entriesById =
            new();
        private DataField<Guid> idField = new();
        private DataField<string> nameField = new();
        private DataField<string> valueField = new();
    }
}
