/*
 * Builds a window that fetches `_report` data on a background task and lists each entry as a text
 * row with a hidden Guid. Selecting a row enables `_fixButton`, and clicking it runs a call with
 * that Guid off the UI thread, then reloads the list if the call did not fault. The other button
 * passes a string taken from `_report` to `_____x______xx______xxxx.______x_x__xxx___x__` and
 * closes the window. Results of background work reach the widgets through the UI synchronization
 * context.
 */
using Xwt;
using System;
using System.Threading.Tasks;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class ______xx_xxxxxxxx_xx_xxx : _x__x_x__x__xx___xx_xxx_
    {
        #region fields

        static readonly
            WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Logger =
                WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(
                    Decode(@"¨•˜™™‡–˜‘•", "\rCø} ±&ð"));

        readonly WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__x_xxxxx_x_x_xxx_xx_._x_x_xxxxx___xxx_x__xxxx
            _report;

        /// <summary>
        /// Display text of a row, and the only column shown in `_listView`.
        /// </summary>
        readonly DataField<string> _textField = new DataField<string>();
        /// <summary>
        /// Hidden column with each row's Guid, which OnFixClicked reads back to identify the
        /// selected entry.
        /// </summary>
        readonly DataField<Guid> _idField = new DataField<Guid>();
        Button _fixButton;
        ListView _listView;
        ListStore _listStore;
        Label _statusLabel;
        Guid _id;

        #endregion

        #region initialization

        public ______xx_xxxxxxxx_xx_xxx(Guid id)
            : base()
        {
            _id = id;

            // Resolved once from the Guid; every later load, fix and apply call goes through this
            // instance.
            _report =
                _x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx.
                    _x_x__xxx_xxx_xxx_xxxx_x(id);

            // Layout must come before loading, because the load continuation writes into
            // `_listStore` and `_statusLabel`, which BuildLayout creates.
            BuildLayout();
            LoadReport();
        }

        void BuildLayout()
        {
            base.Title =
                WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                    Decode(@",+**)@d>¶Õccabee", "ÁÄÃÆÅÇÆÆÍÉ¯²ÏÊÎÉÒËÒÖÂÅ"), 0, false);

            base.Padding = 0;

            var mainV = new VBox();

            Content = mainV;

            var contentV = new VBox();
            contentV.Margin = 15;
            mainV.PackStart(contentV);

            _statusLabel =
                new _x_xx___xxx___xx__xx_x(
                    WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                        Decode(@"üàüá~üùí¶¹", "°¤³±±¹¼²¥É±¼"), 0, false));

            _statusLabel.Wrap = WrapMode.Word;
            contentV.PackStart(_statusLabel);

            _listView = new ListView();
            _listView.WidthRequest = 250;
            _listView.HeightRequest = 80;

            _listStore = new ListStore(_textField,
                _idField);

            _listView.DataSource = _listStore;
            _listView.Columns.Add(Decode("6\u001Eëè", "¼1 jì®\u000E\u00ADKf¦R\u001C\u0018[b"), _textField);
            _listView.HeadersVisible = false;

            // SelectedRow is -1 when nothing is selected, so the button is enabled only while a
            // row is chosen; the handler relies on `_fixButton` being assigned further down before
            // the first selection event.
            _listView.SelectionChanged += (sender, e) =>
            {
                _fixButton.Sensitive = (_listView.SelectedRow != -1);
            };

            contentV.PackStart(_listView, true);

            var btnH = new HBox();

            var ok_button =
                new ____xx_xxxxxx_____xxxxx(
                    WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                        Decode("ÁåòöÎÏ\u0081ûÜªªµ¼¥\u009F\u009A\u0090\u008Ejj~XCDA@R79\u007F\u001B0\u0008\u0003\u0011\u0018öÎÿøùÉÉòÙ¢§º¸©", "úÄùËy©µ\u0016"), 0, false));

            ok_button.Clicked += OnApplyClicked;
            btnH.PackStart(ok_button);

            _fixButton =
                new ____xx_xxxxxx_____xxxxx(
                    WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                        Decode("", "\u0096ûfðGSh"), 0, false));
            btnH.PackStart(_fixButton);
            _fixButton.Sensitive = false;
            _fixButton.Clicked += OnFixClicked;

            contentV.PackStart(btnH);
        }

        /// <summary>
        /// The first four key characters are summed and cut to 16 bits by the char cast, and
        /// character i is XORed with (sum + 7*i) % 255. For example, a sum of 300 gives character 2
        /// the mask (300 + 14) % 255 = 59. Running it again with the same key restores the input,
        /// and a key shorter than four characters throws IndexOutOfRangeException.
        /// </summary>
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

        void LoadReport()
        {
            // The continuation uses the synchronization context that is current at this call, so
            // this must run on the UI thread, or FromCurrentSynchronizationContext throws.
            Task
                .Run(() => _report._x___xxxx_____xx_xx_____().Data)
                .ContinueWith(task =>
                {
                    // On failure only the exception text is logged, and the list and status keep
                    // their previous contents.
                    if (task.IsFaulted)
                    {
                        Logger._xx_x___xx_xxxx_xx_x__x(
                            WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.
                                __xxx__x____x_xxx_xx_x__(task.Exception.ToString()), 108);

                        return;
                    }

                    // The list is cleared before refilling so that a reload after a fix does not
                    // duplicate rows, and it stays empty when the result is null.
                    _listStore.Clear();

                    var result = task.Result;

                    if (result != null)
                    {
                        foreach (var info in result._x_x___xxxxx_x__x____xx_)
                        {
                            int newRow = _listStore.AddRow();

                            // The visible text joins two fields of the entry with a separator from
                            // Decode.
                            _listStore.SetValue(newRow, _textField,
                                String.Format("{0}", info.___x___x___xxx_x____xxx_) +
                                Decode("\u0012\u000F", "î±î°î²") +
                                info._xxx_xx____x_xx_xx_x_xx);

                            _listStore.SetValue(newRow, _idField, info._x_x_xx_xx_x___x_xx___x_);
                        }

                        // Which status text is shown depends on whether the background call
                        // returned data or null.
                        _statusLabel.Text =
                            WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                                Decode("gCPTP!c\u0019:\u000C\u0008\u0017\u0012;ýøöèÏÉÃ÷Þ§¤§·\u0094\u0094À½\u0099h{F|XS", "\u008E2K\u0017F"), 0, false);
                    }
                    else
                    {
                        _statusLabel.Text =
                            WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                                Decode("[OLXT%g\u00114=\n\u0019\u001D\u000E¯ËàãñÀåÝÍ\u0083¨\u00A0»¹\u0080\u009E¥\u0097Sb|cyQ", "¼)äTj\"¢©½\u0096"), 0, false);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        #endregion

        #region events

        void OnFixClicked(object sender, EventArgs e)
        {
            // The Guid is read on the UI thread before the task starts, so a selection change
            // during the background call cannot alter it.
            Guid selectedId = _listStore.GetValue(_listView.SelectedRow, _idField);

            WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.EnableExceptionLogging(
                Task
                    .Run(() => { _report._xx_x____xx_xxx_x____xx(selectedId); })
                    .ContinueWith(task =>
                    {
                        // A faulted task skips the reload.
                        if (!task.IsFaulted)
                        {
                            LoadReport();
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext()));
        }

        void OnApplyClicked(object sender, EventArgs e)
        {
            // Takes `String` from the value returned for the Xml argument, swaps one substring for
            // another and passes the result along with true, and the window closes once this
            // returns.
            _____x______xx______xxxx.______x_x__xxx___x__(
                _report.________xx_xxx_x________(
                    WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x_x__xxx_xxxxx____x_x_.Xml).
                    String.Replace(
                        Decode("3", "r8²µO¿®\u0083\u00A0¦\u008CSY\u0095x"),
                        Decode("TJO", "Àa\u0003L2H")),
                true);

            Close();
        }

        #endregion
    }
}
