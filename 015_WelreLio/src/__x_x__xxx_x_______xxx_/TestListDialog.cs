using Xwt;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class TestListDialog : _x__x_x__x__xx___xx_xxx_
    {
        #region fields

        ListView _listView;
        ListStore _listStore;
        Button _editButton;
        Button _deleteButton;

        readonly
            Dictionary<Guid, WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._x__x__xx_xx_xxxx_x__xx_>
            _itemsById =
                new Dictionary<Guid, WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxxxx__xxxx___x__x___x_._x__x__xx_xx_xxxx_x__xx_>();

        readonly DataField<Guid> _idField = new DataField<Guid>();
        readonly DataField<string> _nameField = new DataField<string>();
        readonly DataField<string> _typeField = new DataField<string>();

        static readonly string AcceptedResult =
            WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                Decode("¶\u008Ew~~v1uLB^", "\u0096M\u0017ùû"), 0, false);

        #endregion

        #region initialization

        public TestListDialog()
            : base()
        {
            BuildLayout();
            LoadItems();
        }

        void BuildLayout()
        {
            base.Title = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("\u0094¾¿\u0089\u0083\u0094ÔOh~vy@i]^1'&8)\u0017E&\u0010ôëë", "¼QTní\u0097 "), 0, false);
            base.Width = 400;
            base.Height = 220;

            var mainV = new VBox();

            _listView = new ListView();
            _listView.SelectionChanged += OnSelectionChanged;

            _listStore = new ListStore(_idField, _nameField,
                _typeField);
            _listView.DataSource = _listStore;

            _listView.Columns.Add(
                new ListViewColumn(
                    WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                        Decode("pR#%?0p(\r\u001D\u001BæíÊøùÔÄÛ×´´à\u009B½\u008E\u008F", "üSá\u0002ÄS\u008A"), 0, false),
                    new TextCellView() { TextField = _nameField }));

            _listView.Columns.Add(
                new ListViewColumn(
                    WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                        Decode("\u001A\u000C\r\u001F\u0015æ¦Â÷óÅÌ×ü®£¾ºµ\u008D\u009E\u0082ÖAcjgyPY", "Vy\u0015yxpùØ«\u000BJ8ÁÊ"), 0, false),
                    new TextCellView() { TextField = _typeField }));

            mainV.PackStart(_listView, true);

            var btnH = new HBox();

            var addBtn =
                new ____xx_xxxxxx_____xxxxx(
                    WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                        Decode("µ\u0091akar2nK_YX#\u0008:?\u0012\u0006\u0019\u0019\nö¢ÒþÅ", "Ì"), 0, false));
            addBtn.Clicked += OnAddClicked;

            _editButton =
                new ____xx_xxxxxx_____xxxxx(
                    WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                        Decode("\u001C6\u0007\u0001\u001B\u001C¬ÄñùÿÂÉöÔ¥¸\u00A0¿³\u0090\u0098Ü¼ea{", "é"), 0, false));
            _editButton.Sensitive = false;
            _editButton.Clicked += OnEditClicked;

            _deleteButton =
                new ____xx_xxxxxx_____xxxxx(
                    WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                        Decode("¿¹¾¶¿", "\u00A0\u007F*ß|Þv:Ã/"), 0, false));
            _deleteButton.Sensitive = false;
            _deleteButton.Clicked += OnDeleteClicked;

            btnH.PackStart(addBtn, true);
            btnH.PackStart(_editButton, true);
            btnH.PackStart(_deleteButton, true);

            mainV.PackStart(btnH);

            Content = mainV;
        }

        void LoadItems()
        {
            _itemsById.Clear();
            _listStore.Clear();

            foreach (var band in
                _x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx.
                    _xxxx_x_xxxx__xx_xxxxx__())
            {
                _itemsById.Add(band._xxx___x____xxxxx___xxx_, band);

                int newRow = _listStore.AddRow();
                _listStore.SetValue(newRow, _idField, band._xxx___x____xxxxx___xxx_);
                _listStore.SetValue(newRow, _nameField, band._x_x_xx____xx_____xxx_x);
                _listStore.SetValue(newRow, _typeField, band._xx_x__x__________xxx);
            }
        }

        #endregion

        #region events

        void OnAddClicked(object sender, EventArgs e)
        {
            var win = new _xx_xxxx_____x_xxx_xx__x();

            if (win.___xx_x_x___x__xx__xx_(this) == AcceptedResult)
            {
                _x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx.
                    __xxxxx_x_xx__x_xxx_____(win._xxx_xxx___xxxx_x_xx_x_x,
                        win.__x_xxxxxx__xxx__x____xx);

                LoadItems();
            }
        }

        void OnEditClicked(object sender, EventArgs e)
        {
            var band = _itemsById[
                _listStore.GetValue(_listView.SelectedRow, _idField)];

            var win = new _xx_xxxx_____x_xxx_xx__x();

            win._xxx_xxx___xxxx_x_xx_x_x = band._x_x_xx____xx_____xxx_x;
            win.__x_xxxxxx__xxx__x____xx = band._xx_x__x__________xxx;

            if (win.___xx_x_x___x__xx__xx_(this) == AcceptedResult)
            {
                band._x_x_xx____xx_____xxx_x = win._xxx_xxx___xxxx_x_xx_x_x;
                band._xx_x__x__________xxx = win.__x_xxxxxx__xxx__x____xx;

                _x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx.
                    _x__x_x_x__x___xx_x_x_x(band);

                LoadItems();
            }
        }

        void OnDeleteClicked(object sender, EventArgs e)
        {
            if (MessageDialog.Confirm(
                WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                    Decode("\u0081l", "¢(\u0081ÉLÎà"), 0, false), Command.Ok))
            {
                var appliedBand = _itemsById[
                    _listStore.GetValue(_listView.SelectedRow, _idField)];

                _x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx.
                    _xx__xxxxxx_xxxx_x_x_xx(appliedBand._xxx___x____xxxxx___xxx_);

                LoadItems();
            }
        }

        void OnSelectionChanged(object sender, EventArgs e)
        {
            if (_listView.SelectedRows.Count() == 1)
            {
                _editButton.Sensitive = true;

                var band = _itemsById[
                    _listStore.GetValue(_listView.SelectedRow, _idField)];

                var isInUse =
                    _x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx.
                        ___xxxxx_____xx_x__x__xx(band);
                _deleteButton.Sensitive = !isInUse;
            }
            else
            {
                _editButton.Sensitive = false;
                _deleteButton.Sensitive = false;
            }
        }

        #endregion

        static string Decode(string text, string key)
        {
            char mod = (char)
                (key[0] +
                 key[1] +
                 key[2] +
                 key[3]);

            var chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((mod + (i * 7)) % 255));
            }

            return new string(chars);
        }
    }
}
