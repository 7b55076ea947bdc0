using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______;
using Xwt;
using static WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public class EntriesDialog : __xxxx_xx_x__x___x_x_xx
    {
        private readonly static string AcceptedResult = ______x____xx_x_x__xx_xx(Decode("ÝÓÙÀÔ¬ç\u0083¶¨\u0080", "hOi~/:¼b\u0017c@ïô"), 0, false);

        private ListView listView;

        private ListStore listStore;

        private DataField<Guid> idField = new DataField<Guid>();

        private DataField<string> nameField = new DataField<string>();

        private DataField<string> detailField = new DataField<string>();

        private Dictionary<Guid, __xx_xx_x___x___xxxx___> itemsById = new Dictionary<Guid, __xx_xx_x___x___xxxx___>();

        private Button editButton;

        private Button deleteButton;

        public EntriesDialog()
        {
            BuildUi();
            Reload();
        }

        private void BuildUi()
        {
            Title = ______x____xx_x_x__xx_xx(Decode("SwD@\\]o\u0005.8<\u0003\u000E7\u0017ä÷áüò×Ù\u009FìÖ²¡±", ""), 0, false);
            Width = 400.0;
            Height = 220.0;
            VBox val = new VBox();
            listView = new ListView();
            listView.SelectionChanged += OnSelectionChanged;
            listStore = new ListStore(idField, nameField, detailField);
            listView.DataSource = listStore;
            listView.Columns.Add(new ListViewColumn(______x____xx_x_x__xx_xx(Decode("Hz{MGH\u0018p%%3>\u0005\"\0\u0011\u000Cìãÿìì\u0088ãÕÖ§", "¬°%\u0089°¤I"), 0, false), new TextCellView { TextField = nameField }));
            listView.Columns.Add(new ListViewColumn(______x____xx_x_x__xx_xx(Decode("\u0087£°´°\u0081Ã¹\u009Amkv}ZHIDT+'$$p$\u0008\u0017\u0008äûü", "3,\u00A0ÃÃ-"), 0, false), new TextCellView { TextField = detailField }));
            val.PackStart(listView, true);
            HBox val2 = new HBox();
            Button val3 = new __x_xx___xx_x___x__x_xx_(______x____xx_x_x__xx_xx(Decode("wS $ 1s)\n\u001C\u0018çâËûøÓÅØÖËµã\u0095¿\u0086", "Ù\u00AD\r\u009E-\u00917S.\u001B"), 0, false));
            val3.Clicked += OnAddClicked;
            editButton = new __x_xx___xx_x___x__x_xx_(______x____xx_x_x__xx_xx(Decode("", ""), 0, false));
            editButton.Sensitive = false;
            editButton.Clicked += OnEditClicked;
            deleteButton = new __x_xx___xx_x___x__x_xx_(______x____xx_x_x__xx_xx(Decode("ÆàñûñÂ\u0082þÛ¯©¨³\u0098\u008A\u008F\u0082\u0096hf{e3vN_V6\"", "é\u0004ÌÇs\u00A0¬$]Ê"), 0, false));
            deleteButton.Sensitive = false;
            deleteButton.Clicked += OnDeleteClicked;
            val2.PackStart(val3, true);
            val2.PackStart(editButton, true);
            val2.PackStart(deleteButton, true);
            val.PackStart(val2);
            Content = val;
        }

        private static string Decode(string cipher, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = cipher.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private void Reload()
        {
            itemsById.Clear();
            listStore.Clear();
            foreach (__xx_xx_x___x___xxxx___ item in ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___._xxx__x__x___x_x_x_x__xx())
            {
                itemsById.Add(((EntityBase)item).__xxx_xxx__x_x____x_x___, item);
                int row = listStore.AddRow();
                listStore.SetValue(row, idField, ((EntityBase)item).__xxx_xxx__x_x____x_x___);
                listStore.SetValue(row, nameField, item.____xx___xx__xxxx_x_xx);
                listStore.SetValue(row, detailField, item._xxx_xxxxxx__x__x_x_x_x_);
            }
        }

        private void OnAddClicked(object sender, EventArgs e)
        {
            _xxxxx____x_x_x___xxxx val = new _xxxxx____x_x_x___xxxx();
            if (val._x__xx_x__x___x_xxxxxxx(this) == AcceptedResult)
            {
                ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___.__x__xxxxxxx__x___xx__x_(val.___xxxxx_xxxx_x_xxx_____, val._xx____x_x_x______x_xxx);
                Reload();
            }
        }

        private void OnEditClicked(object sender, EventArgs e)
        {
            __xx_xx_x___x___xxxx___ val = itemsById[listStore.GetValue(listView.SelectedRow, idField)];
            _xxxxx____x_x_x___xxxx val2 = new _xxxxx____x_x_x___xxxx();
            val2.___xxxxx_xxxx_x_xxx_____ = val.____xx___xx__xxxx_x_xx;
            val2._xx____x_x_x______x_xxx = val._xxx_xxxxxx__x__x_x_x_x_;
            if (val2._x__xx_x__x___x_xxxxxxx(this) == AcceptedResult)
            {
                val.____xx___xx__xxxx_x_xx = val2.___xxxxx_xxxx_x_xxx_____;
                val._xxx_xxxxxx__x__x_x_x_x_ = val2._xx____x_x_x______x_xxx;
                ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___.______xxx_x_xxxxxx_xxxxx(val);
                Reload();
            }
        }

        private void OnDeleteClicked(object sender, EventArgs e)
        {
            if (MessageDialog.Confirm(______x____xx_x_x__xx_xx(Decode("", "_èôY&á\u0008"), 0, false), Command.Ok))
            {
                __xx_xx_x___x___xxxx___ val = itemsById[listStore.GetValue(listView.SelectedRow, idField)];
                ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___.__x__x__x_x_xx__xxxx____(((EntityBase)val).__xxx_xxx__x_x____x_x___);
                Reload();
            }
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (listView.SelectedRows.Count() == 1)
            {
                editButton.Sensitive = true;
                __xx_xx_x___x___xxxx___ val = itemsById[listStore.GetValue(listView.SelectedRow, idField)];
                bool flag = ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___.__x____x_x_x__xxxxxx_xx(val);
                deleteButton.Sensitive = !flag;
            }
            else
            {
                editButton.Sensitive = false;
                deleteButton.Sensitive = false;
            }
        }
    }
}
