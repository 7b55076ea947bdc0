using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___._x_x_x_xx_____x_x_xxx_xx;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using Xwt;

namespace WelreLio.____x_xxx__xxx___x_x_._x_x_x_x_xxx_xx__xx___xx;

internal sealed class IntegrityCheckDialog : _x___x___xx__xx__x_x__xx
{
    static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Log =
        WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(DecodeString("ÖáõÕìÄÅÝ\u0094\u0085\u00AD¼½©\u008B\u009BÜ½hicyzW\u0005vX4&\u0007;(\u0006\r\u0003\u0011\u000BÿÉýúÎÆ×", "¡ÎÀÐ¹ü"));

    static string DecodeString(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] +
                          key[3]);
        var chars = text.ToCharArray();
        for (var index = 0; index < chars.Length; ++index)
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        return new string(chars);
    }

    static readonly TimeSpan MinimumLoadTime = TimeSpan.FromSeconds(1.0);

    readonly ListStore _store;
    readonly DataField<__x__xxx_x_x__________x> _itemField = new();
    readonly DataField<string> _textField = new();
    readonly DataField<bool> _selectableField = new();

    readonly VBox _mainBox;
    readonly Button _refreshButton;
    readonly _x__x_x___x__x__xx_xx_xx _spinner;
    readonly ListView _listView;
    readonly Label _checkedAtLabel;
    readonly Label _countLabel;
    readonly Label _headerLabel;
    readonly Label _statusLabel;
    readonly Label _titleLabel;
    readonly Label _descriptionLabel;
    readonly HBox _actionsBox;
    readonly Label _messagesHeaderLabel;
    readonly Label _messagesLabel;
    readonly _x_x___xx_x_x___xx___x_x _provider;
    readonly __xxx_xxxx_x_x__x__x_x_x _owner;
    readonly _x__xx_xxx_xxxxxx__xx_ _document;

    bool _isLoading;

    public IntegrityCheckDialog(__xxx_xxxx_x_x__x__x_x_x owner) : this(
        owner, ((_xxx__xxx__x____x____x__)owner.__x_x_xx__xx____x_xx_xxx)._xxxxxx_x__xxxxxxxx_xxx_)
    {
    }

    public IntegrityCheckDialog(_x__xx_xxx_xxxxxx__xx_ document) : this(null, document)
    {
    }

    IntegrityCheckDialog(__xxx_xxxx_x_x__x__x_x_x owner, _x__xx_xxx_xxxxxx__xx_ document)
    {
        _owner = owner;
        _document = document;
        _provider = ___xx__x_x__x_______x.__x__xx_x_x_x_xxxxx___.__x_xxxx_xxxx__xxx__x__<_x_x___xx_x_x___xx___x_x>();


        _store = new ListStore(_itemField, _textField, _selectableField);
        _listView = new ListView { DataSource = _store };
        _listView.Columns.Add(new ListViewColumn("", new TextCellView(_textField)));
        _listView.SelectionChanged += OnSelectionChanged;
        _listView.HeadersVisible = false;
        _listView.HeightRequest = 200;
        _listView.WidthRequest = 400;

        _refreshButton = new _x____x__x_x__xxx____x_();
        _refreshButton.Clicked += (sender, e) => Refresh();


        _spinner = new _x__x_x___x__x__xx_xx_xx();

        _checkedAtLabel = new _x____xxx__x_x__x__x_xx();
        _checkedAtLabel.TextAlignment = Alignment.End;

        _countLabel = new _x____xxx__x_x__x__x_xx();

        var toolbarBox = new HBox();
        toolbarBox.PackStart(_refreshButton);
        toolbarBox.PackStart(_spinner);
        toolbarBox.PackStart(_checkedAtLabel, true);


        _titleLabel = new _x____xxx__x_x__x__x_xx();
        _titleLabel.Wrap = WrapMode.Word;
        _titleLabel.Font = _titleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
        _titleLabel.MarginBottom = 5;


        _descriptionLabel = new _x____xxx__x_x__x__x_xx();
        _descriptionLabel.Wrap = WrapMode.Word;

        _actionsBox = new HBox();


        var detailsBox = new VBox { WidthRequest = 200 };
        detailsBox.PackStart(_titleLabel);
        detailsBox.PackStart(_descriptionLabel);
        detailsBox.PackStart(_actionsBox);


        var listBox = new HBox();
        listBox.PackStart(_listView);
        listBox.PackStart(detailsBox, true);


        _mainBox = new VBox();
        _mainBox.PackStart(toolbarBox);
        _mainBox.PackStart(_countLabel);
        _mainBox.PackStart(listBox);

        var summaryBox = new VBox();
        _mainBox.PackStart(summaryBox);


        _headerLabel = new _x____xxx__x_x__x__x_xx();
        _headerLabel.Font = _headerLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
        _headerLabel.MarginBottom = 5;
        _statusLabel = new _x____xxx__x_x__x__x_xx();
        summaryBox.PackStart(_headerLabel);
        summaryBox.PackStart(_statusLabel);


        _messagesHeaderLabel = new _x____xxx__x_x__x__x_xx();
        _messagesHeaderLabel.Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
            DecodeString("àÂÓÕ¯\u00A0à\u0091½\u0097\u008B¸\u0096tbiguWSb[^(c\u0015?\u0006\0\u0004\u001E\u0011ëíÿ×ÄÛÜ×Ú¡¸", "Ø\u0087\u001F%K«"),
            0, false);
        _messagesHeaderLabel.Font = _messagesHeaderLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
        _messagesHeaderLabel.Visible = false;
        _messagesHeaderLabel.MarginTop = 10;
        _messagesLabel = new _x____xxx__x_x__x__x_xx();
        _messagesLabel.Visible = false;
        summaryBox.PackStart(_messagesHeaderLabel);
        summaryBox.PackStart(_messagesLabel);

        Width = 650;
        Content = _mainBox;
        Resizable = true;
        Title = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
            DecodeString("^HICYZj\u000F3-\u0001.\0\u0001\u0019äøøìæõÎÕÕì\u009D¹£²\u0080", "\ngz.{@sª\u007F\u0019tÞ"),
            document.__x_x_xx__x_xxx_x____xx_);

        Shown += (sender, e) => { Refresh(); };
    }

    void Refresh()
    {
        if (_isLoading) return;
        _isLoading = true;

        _store.Clear();
        var placeholderRow = _store.AddRow();
        _store.SetValue(placeholderRow, _textField, WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
            DecodeString("", "") , 0, false));
        _store.SetValue(placeholderRow, _selectableField, false);

        _spinner.Visible = true;

        _checkedAtLabel.Text = "";
        _countLabel.Text = "";
        _titleLabel.Text = "";
        _descriptionLabel.Text = "";
        _actionsBox.Clear();
        _headerLabel.Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
            DecodeString("ÀâóõÏÀ\u0080ñÝ·«\u0098¶«\u0083\u008A\u0086\u0092wsB{~H\u0003pZ6(\u00199*\0\u000B\u0001\u0013õñÜõüÊ", "\u008C\u0018\rÒÙaHhËq"), 0,
            false);
        _statusLabel.Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
            DecodeString("\\vGA[\\l\r1#?,\u0002\u0007\u001Fæúæâä÷ÈÓ×î\u0090¦°²°\u0089\u0090\u0096ItMzqSFTLZ", "2vL#\u000E'Î\u0096²\u0091V¿,»"),
            0, false);

        _refreshButton.Label = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
            DecodeString("êÜÝ¯¥¶ö\u009B\u0087\u0099\u0095²m~t\u007FmOYMh!(>y\r\u0006\r\u001D\u0014èæè", "\u0007X\u00A0®ÎÍÁ"), 0,
            false);
        _refreshButton.Sensitive = false;

        _messagesHeaderLabel.Visible = false;
        _messagesLabel.Visible = false;

        Task.Run(delegate
        {
            var result = new Tuple<List<__x__xxx_x_x__________x>, List<string>>(new List<__x__xxx_x_x__________x>(), new List<string>());
            Exception loadError = null;
            var startTime = DateTime.UtcNow;
            try
            {
                result = _provider.__xx__x__x_x___xxx__xx__(_document);
            }
            catch (Exception ex)
            {
                Log.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                    DecodeString("lHT[58:5\u000FH\u000C\u0017\u0008ããæ¹×ÏÇÙÙã¯©½¼\u0093\u0099\u009D\u0095d*uykG\r]U6,7%7\u0011\u0015S\u000Eàûäå§\u0084", ".y@A$U\u000Ei~\u007F\u000C÷)óôa") + ex, []));
                loadError = ex;
            }
            finally
            {
                var elapsed = DateTime.UtcNow - startTime;
                if (elapsed < MinimumLoadTime)
                    Thread.Sleep(MinimumLoadTime - elapsed);
                _isLoading = false;
                Application.Invoke(delegate
                {
                    _store.Clear();
                    foreach (var item in result.Item1)
                    {
                        var row = _store.AddRow();
                        _store.SetValue(row, _itemField, item);
                        _store.SetValue(row, _textField, item.__xxx_xxx_x___x____xx_);
                        _store.SetValue(row, _selectableField, true);
                    }

                    _spinner.Visible = false;
                    _refreshButton.Sensitive = true;
                    _refreshButton.Label = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                        DecodeString("®\u0098\u0099lhi;XB^PqQ2(3)\u000B\u001D\t$\u001Däâ½ÈÄÛÛ×Ï°\u0098±¸\u008E", ""), 0, false);
                    if (loadError != null)
                    {
                        _headerLabel.Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                            DecodeString("üÖ§¡»¼Ì\u00AD\u0091\u0083\u009FOc`~E[YCG\u0016/24O/\n\u0018\u0018öâñÜÒÕÁÇð¬\u00AD¶½»«\u0088\u0087\u0088bmt", "\u0089«å\u009D¸¸Ê"),
                            0, false);
                    }
                    else
                    {
                        _checkedAtLabel.Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                            DecodeString("®\u0098\u0099lhi;XB^PqQ2(3)\u000B\u001D\t$\u001Däâ½ÙÎÅßÚØ°®¶\u008D\u0089\u008A\u008B", ""),
                            DateTime.Now.ToString(DecodeString("h", "")));
                        _countLabel.Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                            DecodeString("pR#%?0p!\r\u0007\u001BÈæûóúÖÂÆÀ\u0093¤¯»ò\u00AD\u009F\u009C\u009AeuAsUPYD]L\0\"!5\u0006;\u0015\u0006\u000BìþúôÆåÎØÈ¥§\u0080¼\u0093\u0088\u0082\u0080\u0088md|", "aü¥0$Ð\t¸æ«"),
                            result.Item1.Count.ToString());
                        _headerLabel.Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                            DecodeString("÷Ó\u00A0¤\u00A0±ó\u00A0\u008A\u0086\u0098Hf{szVBF@\u0013$/;r'\u000B\u0005\u00196èùñüÐÀÄÎí¦\u00AD½\u0099\u008E\u0085\u009F\u009A\u0098qi", "\u0089]£)iò\u0005\rñØ}"), 0,
                            false);
                        if (result.Item1.Count == 0)
                            _statusLabel.Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                                DecodeString("", ""), 0, false);
                        else
                            _statusLabel.Text = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(
                                DecodeString("ôÞß©£´ô¥\u0089\u009B\u0097´kxv}SA[On'*<w3\u0002\u0002\u0010\u001F÷ËÿÑìÕØÑ", "ÎNé©DH"),
                                0, false);
                        if (result.Item2.Count > 0)
                        {
                            _messagesHeaderLabel.Visible = true;
                            _messagesLabel.Visible = true;
                            _messagesLabel.Text = string.Join(Environment.NewLine, result.Item2.Select(message => DecodeString("⁽F", "ðX\u0084\u0091 Õ&") + message));
                        }
                    }
                }
                );
            }
        });
    }

    void OnSelectionChanged(object sender, EventArgs e)
    {
        var index = _listView.SelectedRow;
        if (index == -1)
            return;
        if (!_store.GetValue(index, _selectableField))
            return;
        var item = _store.GetValue(index, _itemField);
        _titleLabel.Text = item.__xxx_xxx_x___x____xx_;
        _descriptionLabel.Text = item.____xx_xx_xxxx___x_xxx_x;
        _actionsBox.Clear();
        if (item._xxx_x_x_xx______xx____x != null)
        {
            var primaryButton = new Button
            {
                Label = item._xxx_x_x_xx______xx____x._x__x_x__x______xxxx___
            };
            primaryButton.Clicked += (buttonSender, buttonArgs) =>
                item._xxx_x_x_xx______xx____x._xx________x____xx_x_x();
            _actionsBox.PackStart(primaryButton);
        }

        if (item._x_xx_xxx_x___xx__ != null)
        {
            var secondaryButton = new Button
            {
                Label = item._x_xx_xxx_x___xx__._x__x_x__x______xxxx___
            };
            secondaryButton.Clicked += (buttonSender, buttonArgs) =>
                item._x_xx_xxx_x___xx__._xx________x____xx_x_x();
            _actionsBox.PackStart(secondaryButton);
        }

        if (_owner == null)
            return;
        switch (item.__xx_xxxx____xxxx__x_xxx)
        {
            case __xx___xxxx__xx__xxxxxx sourceLink:
                ((_xxx__xxx__x____x____x__)_owner.__x_x_xx__xx____x_xx_xxx)._x_xx_x_xx_x_x_x_xx__xx(
                    new WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___._xxxxx_xxx__x_xxxx_xx(sourceLink.SourceId,
                        sourceLink.SourceType, unchecked((WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.__x_x__x___xxx__xx__x_)(-1))));
                break;
            case _xxxx_____xx____xxx note:
                ((_xxx__xxx__x____x____x__)_owner.__x_x_xx__xx____x_xx_xxx)._x_xx_x_xx_x_x_x_xx__xx((IAttachmentSource)note);
                break;
            case ___xx_xxxx_xxxx___x_ attachment:
                ((_xxx__xxx__x____x____x__)_owner.__x_x_xx__xx____x_xx_xxx)._x_xx_x_xx_x_x_x_xx__xx((IAttachmentSource)attachment);
                break;
            case ____x_xxx__x_xx_x___x__ graphLink:
                _owner._x_xx_xxxxx__xxxx______(graphLink);
                break;
        }
    }
}
