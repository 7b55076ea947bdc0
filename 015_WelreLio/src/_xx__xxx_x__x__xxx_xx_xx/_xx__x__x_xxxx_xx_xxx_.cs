using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xx__x___x_xxxx____x_x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class _xx__x__x_xxxx_xx_xxx_ : __x_x_xxxxxxxxx__xxx_x_x
    {
        #region private fields
        private ListView entryList;
        private ListStore entryStore;
        private Button editButton;
        private Button removeButton;
        private Dictionary<Guid, WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x._x_x__x_xxx_x_x____xx_> entriesById = new Dictionary<Guid, WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x._x_x__x_xxx_x_x____xx_>();
        private DataField<Guid> idField = new DataField<Guid>();
        private DataField<string> nameField = new DataField<string>();
        private DataField<string> kindField = new DataField<string>();
        #endregion

        #region public methods
        public _xx__x__x_xxxx_xx_xxx_()
        {
            BuildLayout();
            ReloadEntries();
        }

        #endregion

        #region private methods
        private void BuildLayout()
        {
            {
                this.Title = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "©¾Y£~ó\u000BL¾\u009D"), 0, false);
                this.Width = 400;
                this.Height = 220;

                var mainBox = new VBox();

                {
                    entryList = new ListView();
                    entryList.SelectionChanged += OnSelectionChanged;

                    entryStore = new ListStore(idField, nameField, kindField);
                    entryList.DataSource = entryStore;

                    entryList.Columns.Add(new ListViewColumn(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\u0007#040\u0001C9\u001Aìè÷òÛËÈÃÕ¨¦»¥óª\u008A\u009F\u009C", "y,\t\u0094"), 0, false), new TextCellView { TextField = nameField }));
                    entryList.Columns.Add(new ListViewColumn(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("+\u001F\u001Cèäõ·íÆÀÔÛ¦\u008F¿¼¯\u0089\u0084\u009A\u008Fp$P|{THGH", "å¡Ã$7£"), 0, false), new TextCellView { TextField = kindField }));

                    mainBox.PackStart(entryList, expand: true);
                }

                {
                    var buttonBox = new HBox();

                    {
                        var addButton = new __xxx_____x___x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("µ\u0091akar2nK_YX#\u0008:?\u0012\u0006\u0019\u0019\nö¢ÒþÅ", "ðã\n\u0013Ò"), 0, false));
                        addButton.Clicked += OnAddClicked;

                        buttonBox.PackStart(addButton, expand: true);
                    }

                    {
                        editButton = new __xxx_____x___x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", ""), 0, false));
                        editButton.Sensitive = false;
                        editButton.Clicked += OnEditClicked;

                        buttonBox.PackStart(editButton, expand: true);
                    }

                    {
                        removeButton = new __xxx_____x___x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "Û\u0098.þj©"), 0, false));
                        removeButton.Sensitive = false;
                        removeButton.Clicked += OnRemoveClicked;

                        buttonBox.PackStart(removeButton, expand: true);
                    }

                    mainBox.PackStart(buttonBox);
                }

                Content = mainBox;
            }
        }

        private void ReloadEntries()
        {
            this.entriesById.Clear();
            {
                this.entryStore.Clear();

                foreach (var entry in __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._x_xxxxxxxx_x__x_xx___x())
                {
                    this.entriesById.Add(entry._____xx_______xx___xxx, entry);

                    var row = entryStore.AddRow();
                    {
                        this.entryStore.SetValue(row, idField, entry._____xx_______xx___xxx);
                        this.entryStore.SetValue(row, nameField, entry.____x_x__xx__xx_xxx__x__);
                        this.entryStore.SetValue(row, kindField, entry.__x____x_xxx_xx_xx___x__);
                    }
                }
            }
        }

        private void OnAddClicked(object sender, EventArgs e)
        {
            var editor = new ____x_xxx____xxxx__xxxxx();
            if (editor.__x_x_x_xx_x_____xx__x_x(this) == AcceptResult)
            {
                __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_.__x___x_xxx____xx__xx(
                    editor._xxxx___x__xx__xx__xx__,
                    editor.__x_____xxx__________xxx);
                ReloadEntries();
            }
        }

        private void OnEditClicked(object sender, EventArgs e)
        {
            var entry = entriesById[entryStore.GetValue(
                this.entryList.SelectedRow, idField)];

            var editor = new ____x_xxx____xxxx__xxxxx
            {
                _xxxx___x__xx__xx__xx__ = entry.____x_x__xx__xx_xxx__x__,
                __x_____xxx__________xxx = entry.__x____x_xxx_xx_xx___x__,
            };

            if (editor.__x_x_x_xx_x_____xx__x_x(this) == AcceptResult)
            {
                entry.____x_x__xx__xx_xxx__x__ = editor._xxxx___x__xx__xx__xx__;
                entry.__x____x_xxx_xx_xx___x__ = editor.__x_____xxx__________xxx;
                __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_.__xx__x_x_xxxx__xx_____x(entry);
                ReloadEntries();
            }
        }

        private void OnRemoveClicked(object sender, EventArgs e)
        {
            if (MessageDialog.Confirm(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "Æ\u0083£íÞÕz\u000C"), 0, false), Command.Ok))
            {
                var entry = entriesById[entryStore.GetValue(
                    this.entryList.SelectedRow, idField)];

                __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._x_xxx____x_x___xxxxxx(
                    entry._____xx_______xx___xxx);
                ReloadEntries();
            }
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (entryList.SelectedRows.Count() == 1)
            {
                this.editButton.Sensitive = true;

                var entry = entriesById[entryStore.GetValue(
                    this.entryList.SelectedRow, idField)];

                var isInUse = __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._x_x_xx_xx_x___x_______(entry);
                this.removeButton.Sensitive = !isInUse;
            }
            else
            {
                this.editButton.Sensitive = false;
                this.removeButton.Sensitive = false;
            }
        }

        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        #endregion

        #region private constants
        private static readonly string AcceptResult = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("_Q_FV.i\u001D4*\u0006", "0dI?2/7TRð"), 0, false);
        #endregion
    }

    public class _xx___xxx__x___xx____x_x : __x_x_xxxxxxxxx__xxx_x_x
    {
        #region private fields
        private Guid groupId;
        private Button selectButton;
        private ListView userList;
        private ListStore userStore;
        private Label messageLabel;
        #endregion

        #region data fields
        private readonly WelreLio.__xx__x___x_xxxx____x_x._x__x_______x__x__xx__xx.__x_xxxx___xx___xx_x_x_ connection;
        private DataField<string> labelField = new DataField<string>();
        private DataField<Guid> userIdField = new DataField<Guid>();
        #endregion

        #region public methods
        public _xx___xxx__x___xx____x_x(Guid id)
        {
            this.groupId = id;

            connection = __x____x__x_xx_xxxx_xxx.________x__xx_x_xx__xx_._xxx_x_xx_xx_xxx__x__x(id);
            BuildLayout();
            LoadUsers();
        }
        #endregion

        #region private methods
        private void BuildLayout()
        {
            this.Title = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("RtEG]^n\n/;=\u0004\u000F4\0\u000BãÿúúÎèÓÔÑ°¢§©Ï¼\u0086\u0082\u0091`", "\u001C:¤\u001B\u008DÛá"), 0, false);
            this.Padding = 0;

            var outerBox = new VBox();
            Content = outerBox;

            var innerBox = new VBox();
            innerBox.Margin = 15;
            outerBox.PackStart(innerBox);

            messageLabel = new _xxx__xxx__x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "/0è\u008F¾"), 0, false));
            messageLabel.Wrap = WrapMode.Word;
            innerBox.PackStart(messageLabel);

            userList = new ListView();
            userList.WidthRequest = 250;
            userList.HeightRequest = 80;

            userStore = new ListStore(labelField, userIdField);
            userList.DataSource = userStore;
            userList.Columns.Add(Unscramble("\041\u0006", "\u0012Ù\u001BGø\u008Cñµ)u"), new[] {labelField});
            userList.HeadersVisible = false;
            userList.SelectionChanged += (sender, e) =>
            {
                selectButton.Sensitive = userList.SelectedRow != -1;
            };
            innerBox.PackStart(userList, true);

            var buttonBox = new HBox();
            innerBox.PackStart(buttonBox);

            var openButton = new __xxx_____x___x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ÅáîúòÃ\u0085ÿØ®¦©°\u0099\u009B\u009E\u0094\u008AnfbT\u007F@EDVK5c\u00174\u000C\u0007\u0015\u0014\nÂãüýÍÍîÕÞ«¾¼\u00AD", "\u009DgÛ\u00A0|g½ê»"), 0, false));
            buttonBox.PackStart(openButton);
            openButton.Clicked += OnOpenClicked;

            selectButton = new __xxx_____x___x_xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("gCPTP!c\u0019:\u000C\u0008\u0017\u0012;ýøöèÏÉÃ÷Þ§¤§·\u0094\u0094À±\u0095wh}wNBMA} )>-1\u0012", ""), 0, false));
            buttonBox.PackStart(selectButton);
            selectButton.Sensitive = false;
            selectButton.Clicked += OnSelectClicked;
        }

        private void OnSelectClicked(object sender, EventArgs e)
        {
            var selectedUserId = userStore.GetValue(this.userList.SelectedRow, userIdField);

            WelreLio.__xxxx_x__xx_x_xx_x_x___.____xxx_xx_____xx.EnableExceptionLogging(
                Task.Run(() =>
                {
                    this.connection._x_____xx_xxx_____x_x(selectedUserId);
                }).ContinueWith((task) =>
                {
                    if (!task.IsFaulted)
                    {
                        LoadUsers();
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext()));
        }

        private void LoadUsers()
        {
            Task.Run(() =>
            {
                return connection._x_x_xx__xxx____xxx___xx().Data;
            }).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    Logger.____x____x__xx___xx_x_x_(
                        WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(task.Exception.ToString()),
                        108);
                    return;
                }

                userStore.Clear();
                {
                    var result = task.Result;
                    if (result != null)
                    {
                        foreach (var user in result._x_x_x__x_x_xx__xx_x)
                        {
                            var row = userStore.AddRow();
                            userStore.SetValue(row, labelField, $"{user.___x_x___xxxxx___x_x__xx}" + Unscramble("øé", "´íx§\u0007S6\u0094Þ6n|Ð\u00ADG4G") + user._x_xxxxx_xxx__x_x_xxxx__);
                            userStore.SetValue(row, userIdField, user.___xx__x_x_xxxxx_x_);
                        }

                        messageLabel.Text = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\u0008:;\r\u0007\u0008X0ååóþÅâÖÁÙ±¤°´\u009E\u0085\u008E\u009B\u008Em~b6WCADo'1$", "k \u001A¦§3&"), 0, false);
                    }
                    else
                    {
                        messageLabel.Text = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "'ê\u009C?Qûï'8"), 0, false);
                    }
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void OnOpenClicked(object sender, EventArgs e)
        {
            _x_x_x___x__x_xx__xx__x.__xxx__xxxx_xx_x______x(
                connection.__xx_______xx_xxxx___x(WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xx___xx__xxx_x_x_x_x_x.GetUsersDirectory).String.Replace
                (
                    Unscramble("k", "R\u0018\u0012Î"),
                    Unscramble("\u0092\u008Cõ", "\u0018*úzP½´·\u0019")
                ),
                true);
            Close();
        }

        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
        #endregion

        #region private constants
        private static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Logger = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(Unscramble("", "¸uÜQßI\u0006"));
        #endregion
    }
}
