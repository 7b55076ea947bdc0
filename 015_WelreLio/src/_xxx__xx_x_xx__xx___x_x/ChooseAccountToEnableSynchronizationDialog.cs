using System;
using System.Threading.Tasks;
using WelreLio._x_____x_xxxxxx__xx___x.___x__x____xxxxxxxxx___;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using Xwt;
using static WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public class ChooseAccountToEnableSynchronizationDialog : __xxxx_xx_x__x___x_x_xx
    {
        private static readonly ILogger Log = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("", "Ñòo\u0098ü ^\u009Ey½¿"));

        private readonly __x_x_x___xx_xxxxx_x_x client;

        private DataField<string> textField = new DataField<string>();

        private DataField<Guid> idField = new DataField<Guid>();

        private Button removeButton;

        private ListView listView;

        private ListStore listStore;

        private Label statusLabel;

        private Guid targetId;

        public ChooseAccountToEnableSynchronizationDialog(Guid id)
        {
            targetId = id;
            client = ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___._x______x_x_x_x__xxx_x_(id);
            BuildUi();
            LoadEntries();
        }

        private void BuildUi()
        {
            Title = ______x____xx_x_x__xx_xx(Decode("", "\u0003\u0018qO\u00AD¶`³"), 0, false);
            Padding = 0.0;
            VBox val = new VBox();
            Content = val;
            VBox val2 = new VBox();
            val2.Margin = 15.0;
            val.PackStart(val2);
            statusLabel = new _x_xx__xx_x__xxx_xx_x_x(______x____xx_x_x__xx_xx(Decode("åÁÎÚÒ£å\u009F¸\u008E\u0086\u0089\u0090¹|\u007FwkNFBt_ %$6+\u0015C8\u0014ãíùùù", "\u0097Í%\u0017ýsW\u0080){z>Ö"), 0, false));
            statusLabel.Wrap = WrapMode.Word;
            val2.PackStart(statusLabel);
            listView = new ListView();
            listView.WidthRequest = 250.0;
            listView.HeightRequest = 80.0;
            listStore = new ListStore(textField, idField);
            listView.DataSource = listStore;
            listView.Columns.Add(Decode("", "u%¼\u0080~âÀó±É"), textField);
            listView.HeadersVisible = false;
            listView.SelectionChanged += delegate(object sender, EventArgs e)
            {
                removeButton.Sensitive = listView.SelectedRow != -1;
            };
            val2.PackStart(listView, true);
            HBox val3 = new HBox();
            __x_xx___xx_x___x__x_xx_ @do = new __x_xx___xx_x___x__x_xx_(______x____xx_x_x__xx_xx(Decode("QuBF^_\u0011\u000B,::\u0005\u000C5\u000F\nàþýûÍéÌÕÒ±¥¦ªÎ¤\u0081\u009B\u0092ahf^OHIYY\u0002)27*\u0008\u0019", "×Bì\u000E\u001EúB<#r"), 0, false));
            val3.PackStart(@do);
            @do.Clicked += OnOpenClicked;
            removeButton = new __x_xx___xx_x___x__x_xx_(______x____xx_x_x__xx_xx(Decode("", "À\u008Eïp:\u0092[f"), 0, false));
            val3.PackStart(removeButton);
            removeButton.Sensitive = false;
            removeButton.Clicked += OnRemoveClicked;
            val2.PackStart(val3);
        }

        private void LoadEntries()
        {
            Task.Run(() => client._x_xxx_____xx___x_x_x_x().Data).ContinueWith(delegate(Task<__xx_xxxxx_xxx__x_xxxx__> task)
            {
                if (task.IsFaulted)
                {
                    Log._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(task.Exception.ToString(), Array.Empty<object>()), 98);
                }
                else
                {
                    listStore.Clear();
                    __xx_xxxxx_xxx__x_xxxx__ result = task.Result;
                    if (result != null)
                    {
                        foreach (__xx_xxxxx_xxx__x_xxxx__._____x_xxx_x____xx_xx item in result._x_xx__x____xx___x_xxx)
                        {
                            int row = listStore.AddRow();
                            listStore.SetValue(row, textField, string.Format("{0}", item.____x_xx__xx__x_x_xxxx_) + Decode("\u0087ä", "X\u001A(#\u0087PaN") + item._x__x_xx_____x_x_x_x__x);
                            listStore.SetValue(row, idField, item._xx_x_xx_xx_xx__x_xx_x_x);
                        }
                        statusLabel.Text = ______x____xx_x_x__xx_xx(Decode("", ""), 0, false);
                    }
                    else
                    {
                        statusLabel.Text = ______x____xx_x_x__xx_xx(Decode("ÏûøÌÈÉ\u009Bý\u00A0©¾\u00AD±\u0092Ã·\u0094vfuVpRn[U,,3#\n\n?\u0016\u0008÷íý", "²ÃÂRÓ\u008E´£\u0015"), 0, false);
                    }
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void OnOpenClicked(object sender, EventArgs e)
        {
            ____xxxxx_xxx__xx___x_x_._xx____x___xx__x_xxx_xx_(client.____xx_x__xxxxxx__xx_x_x((_x___xx__x_xxxxx_xxxxx__)1).String.Replace(Decode("\u0015", "ërv`;GÈ\u009Aw"), Decode("%5>", "\u0088\u0085¨IGÍ7ßºéa")), true);
            base.Close();
        }

        private void OnRemoveClicked(object sender, EventArgs e)
        {
            Guid entryId = listStore.GetValue(listView.SelectedRow, idField);
            _x_x___x_xxxx__x_xx_xx_.EnableExceptionLogging(Task.Run(delegate
            {
                client._____x___x_x_xx___xxx__x(entryId);
            }).ContinueWith(delegate(Task task)
            {
                if (!task.IsFaulted)
                {
                    LoadEntries();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext()));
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
    }
}
