using System;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class LinkedItemsDialog : ______x_x__xx_xx_xxx_
    {
        public LinkedItemsDialog(Guid id)
        {
            ownerId = id;
            service = __x_x_____xx___x___xx_xx
                ._xxxxxxx_x___xxxxx____x_
                ._x_x____xx_xx__x__xx_xxx(id);
            BuildContent();
            LoadItems();
        }

        private void BuildContent()
        {
            Title = garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                Decode(
                    "èÚÛ\u00AD§¨ø\u0090\u0085\u0085\u0093\u009EdMwbxVESU\u0001$-:)\r\u001E\u0002V+ïùøþ",
                    "\u0082fµ\u000EAfå¶Ý"
                ),
                0,
                false
            );
            Padding = 0;

            VBox outerBox = new();
            Content = outerBox;
            VBox innerBox = new();
            innerBox.Margin = 15;
            outerBox.PackStart(innerBox);
            statusLabel = new __x__x______x_xxxx_(
                garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                    Decode("ϤϸϩͽϹсһ޺їݢ׻ٻػͺԨո", "ତӣࡔ"),
                    0,
                    false
                )
            )
            { Wrap = WrapMode.Word };
            innerBox.PackStart(statusLabel);
            listView = new ListView
            {
                WidthRequest = 250,
                HeightRequest = 80
            };
            listView.DataSource =
                listStore = new ListStore(
                    textField,
                    idField
                );
            listView.Columns.Add(
                Decode("\u000356\u0007", "xJÌ½t#¦\t"),
                textField
            );
            listView.HeadersVisible = false;
            listView.SelectionChanged += (sender,
            e) =>
                removeButton.Sensitive =
                    listView.SelectedRow != -1;
            innerBox.PackStart(listView, true);

            HBox buttonBox = new();
            __xxx_____x__x_x_x___ openButton =
                new __xxx_____x__x_x_x___(
                    garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                        Decode("D\f5\x08\x04", "\u0002¯k½®'"),
                        0,
                        false
                    )
                );
            buttonBox.PackStart(openButton);
            openButton.Clicked += OnOpenClicked;
            removeButton =
                new __xxx_____x__x_x_x___(
                    garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(
                        Decode(
                            "?ëèüøù\u008BáÒÔ\u00A0¯ª\u0093¥\u0090\u008E\u0080\u0097`dNu~K^\\M3i\n</\0\u0005\u001F\u0016\u001AåùÕøÁÆÅÙÊ",
                            "ºV\u001APpVµ"
                        ),
                        0,
                        false
                    )
                );
            buttonBox.PackStart(removeButton);
            removeButton.Sensitive = false;
            removeButton.Clicked += OnRemoveClicked;
            innerBox.PackStart(buttonBox);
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
                chars[index] = (char)(
                    chars[index]
                    ^ (seed
                        + index * 7) % 255
                );
            }
            return new string(chars);
        }

        private void OnRemoveClicked(
            object sender,
            EventArgs e
        )
        {
            Guid selectedId = listStore.GetValue(
                listView.SelectedRow,
                idField
            );
            _x__x____xx___x__x_xx_x_.__xx______x__xxx_xx_.EnableExceptionLogging(
                Task.Run(() =>
                    {
                        service
                            ._xxxxxxxx______xxxxxx_x_(selectedId);
                    })
                    .ContinueWith(task =>
                    {
                        if (!task.IsFaulted)
                        {
                            LoadItems();
                        }
                    },
                    TaskScheduler.FromCurrentSynchronizationContext())
            );
        }

        private void LoadItems()
        {
            Task.Run(() =>
                    service
                        ._x_x__x___xx_xxxxx_x__xx()
                        .Data
            )
                .ContinueWith(task =>
                    {
                        if (task.IsFaulted)
                        {
                            Log
                                .__xxx__xx_x____xx__x_xx(
                                    _x__x____xx___x__x_xx_x_
                                        .__xxx__x____xxxx_x_x_xx
                                        ._x_x_x_xxx_xxx__xx__x_xx
                                        ._xx_x_xx_xxxxx_xxxxx___x(
                                            task.Exception
                                                .ToString()
                                        )
                                );
                            return;
                        }
                        listStore.Clear();
                        if (task.Result is garvabex
                                ._x____x___x__x__xx_xx__
                                ._x_xxxx__xx__x_xxxx_____ data)
                        {
                            foreach (
                                garvabex._x____x___x__x__xx_xx__
                                    ._x_xxxx__xx__x_xxxx_____
                                    ._xxx_xxxxx_x__x_____ item in
                                data._xxx__xx_xx_____x__xx_x_
                            )
                            {
                                int row =
                                    listStore.AddRow();
                                listStore.SetValue(
                                    row,
                                    textField,
                                    $"{
                                        item.___x_x_xxx___x____x_x_x}{
                                            Decode(
                                                "øé",
                                                "ð\u00A0\t(¥"
                                            )}{
                                            item._xxxx__________xx_______}"
                                );
                                listStore.SetValue(
                                    row,
                                    idField,
                                    item._____xx__xxx___xxx_x_xx_
                                );
                            }
                            statusLabel
                                .Text = garvabex
                                ._xx__xxx_xx_______xx__xx
                                ._x_x_x_xx_xxxxx__x__x__x(
                                    Decode(
                                        "gCPTP!c\u0019:\u000C\u0008\u0017\u0012;ýøöèÏÉÃ÷Þ§¤§·\u0094\u0094À½\u0099h{F|XS",
                                        "ўȱҪΩϯϺʹȳ޷ګӿܿ֨ӽ׈ĶѣϬӪͶ՚"
                                    ),
                                    0,
                                    false
                                );
                            return;
                        }
                        statusLabel.Text =
                            garvabex._xx__xxx_xx_______xx__xx
                                ._x_x_x_xx_xxxxx__x__x__x(
                                    Decode(
                                        "ƩƳƸ",
                                        "ù}'\u0088r\u009FP¼\u0082eÁ¡nÉ\u0087×)Ñ"
                                    ),
                                    0,
                                    false
                                );
                    },
                    TaskScheduler.FromCurrentSynchronizationContext()
                );
        }

        private void OnOpenClicked(
            object sender,
            EventArgs e
        )
        {
            __xxx__xxxxxx_xx_x_xxx.______xx_xx_xxx_x__xx__(
                service
                    ._x_x___xx__xx__xx_xxx__x(garvabex
                            ._x____x___x__x__xx_xx__
                            ._xx__xxxxx___x__x__x__x.Web)
                    .String
                    .Replace(
                        Decode("L", "\n1\u009C\u00944~gCp"),
                        Decode("îàé", "Ì¼)\u0019qYÃâ")
                    ),
                true
            );
            Close();
        }

        private static readonly _x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.ILogger Log
                =
            _x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx
                .___x__xx_x_____x__x_x.GetLogger(
                    Decode(
                        "·\u0082\u0094ºrfg{2gOBSK)=z\u0016\u0003\u0007\u0011\u0010\u001BÀôçÿÓÆÎÚü§¨½¬\u008E\u0093\u009D±\u0095eg}~",
                        "\u007FËBV\u008C"
                    )
                );
        private Label statusLabel;
        private ListView listView;
        private ListStore listStore;
        private Button removeButton;
        private readonly ___xx__xxx____xx_xxx___.______x_____x__x_x__xx_.____x_xxxxx__x___xx__x_
            service;
        private Guid ownerId;
        private DataField<string> textField = new();
        private DataField<Guid> idField = new();
    }
}
