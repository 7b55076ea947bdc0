using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._x_xxx__xx_xxx___;
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx;

public class ________x__x______x_xx__ : __x_x__xx__xxxx______
{
    public const int __x__xxxx_x_x_x___xx__xx = 50;
    private readonly _x_x___xxxxx_x_x___x_xxx _source;
    private List<_xxx___xx_xxx_x___xx_x_x> _records;
    private Widget _formWidget, _progressWidget;
    /// <summary>
    /// Filter text
    /// </summary>
    private TextEntry _filterEntry, _extraFilterEntry;
    /// <summary>
    /// Record type
    /// </summary>
    private ComboBox _typeCombo;
    private Button _queryButton;
    private Label _resultLabel, _listLabel;
    private ListView _listView;
    private CheckBox _firstOption, _secondOption, _thirdOption;
    private ListStore _listStore;
    private string _typeText1 = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("$\0\u001E\u0013?ëèÁÿÑÄÎÕØ\u0080¢³µ\u008F\u0080À¡\u0094k~uqTiOXY0", ""));
    private string _typeText2 = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "\u0013vÂÕI\u000EîÝ\""));
    private string _typeText3 = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("ª\u009A\u0094fH~sL@\\_[\"-\u000B?<\u0008\u0004\u0015WÌîàþÐÂÈÔÔÌ", "î\u0010;²\rãØ\u001E¼j³È\u0016^7\u000FÍ "));
    private string _typeText4 = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÁçûøâÄÕêÚ¶¡µ¸\u0087\u00AD\u0099\u0096\u0092ij:^Z]UEP$ \u001F5\u0002\t\u001B\u001F\u0012êø", "ù¬óìa\u009A\u0096v7Lq6Z\u0096"));
    private string _typeText5 = _xx___x_xx__x__xx_xxxxx_.GetText(Decode(">\u0016èéÕõÆûÕÇÒ¤¯¶\u009E\u0088\u0089\u0083\u0099\u009A+Mgn@KGSY\u00119>*", "£6\u001B\u0083^"));
    private string _lastQueryKey = "";
    /// <summary>
    /// A flag of whether this window is ready to be closed.
    /// </summary>
    private bool _canClose = true;
    private readonly DataField<string> _firstColumnField = new DataField<string>();
    private readonly DataField<string> _secondColumnField = new DataField<string>();
    private static readonly ILogger Logger = _x___x_xx___x____x_xxx__.GetLogger(Decode("ßúüâÕÏÜÒí\u008E´«´\u0092\u0082\u0084ÕEc\u007F|^HIf^2%14;!\u0005\u0012\u0016îï", "m½\u008CÓ¡ð\u0017×=w"));

    /// <summary>
    /// Create a window that queries records and processes them
    /// </summary>
    /// <param name="source">The source whose records are queried</param>
    public ________x__x______x_xx__(_x_x___xxxxx_x_x___x_xxx source)
    {
        _source = source;
        BuildLayout();
        AttachEvents();
    }
    private void AttachEvents()
    {
        _filterEntry.Changed += (sender, args) => { UpdateQueryButton(); }; _extraFilterEntry.Changed += (sender, args) => { UpdateQueryButton(); }; _typeCombo.SelectionChanged += (sender, args) =>
        {
            if (_typeCombo.SelectedText == _typeText3)
            {
                //Disable the third option for this record type
                _thirdOption.Sensitive = false; _thirdOption.State = CheckBoxState.Off;
            }
            else
            {
                _thirdOption.Sensitive = _source._x__xxxxxx____xxx__.Count > 0;
            }
            UpdateQueryButton();
        };
        _firstOption.Toggled += (sender, args) => { UpdateQueryButton(); }; _secondOption.Toggled += (sender, args) => { UpdateQueryButton(); }; _thirdOption.Toggled += (sender, args) => { UpdateQueryButton(); }; _queryButton.Clicked += (sender, args) =>
        {
            RunQuery();
        };
    }
    /// <summary>
    /// To be invoked internally to query.
    /// </summary>
    private void RunQuery()
    {
        _xxx_x_x_xxx_xxxxxxxx_x_._xxx____xxx_xxx___xx__x recordType;
        if (_typeCombo.SelectedText == _typeText1)
        {
            recordType = _xxx_x_x_xxx_xxxxxxxx_x_._xxx____xxx_xxx___xx__x.OBJECTS;
        }
        else if (_typeCombo.SelectedText == _typeText2)
        {
            recordType = _xxx_x_x_xxx_xxxxxxxx_x_._xxx____xxx_xxx___xx__x.METHODS;
        }
        else if (_typeCombo.SelectedText == _typeText3)
        {
            recordType = _xxx_x_x_xxx_xxxxxxxx_x_._xxx____xxx_xxx___xx__x.__x___xx__x___xx_x_xx_xx;
        }
        else if (_typeCombo.SelectedText == _typeText4)
        {
            recordType = _xxx_x_x_xxx_xxxxxxxx_x_._xxx____xxx_xxx___xx__x.__xx_x___xxxx__x_x_x;
        }
        else if (_typeCombo.SelectedText == _typeText5)
        {
            recordType = _xxx_x_x_xxx_xxxxxxxx_x_._xxx____xxx_xxx___xx__x.CHANGELOG;
        }
        else
        {
            throw new NotImplementedException();
        }

        _queryButton.Sensitive = false;
        _formWidget.Visible = false;
        _progressWidget.Visible = true;

        var progress = _xxx__x_x_x__x_xx__x_x_x.___x_x_xx_x_xxxx_____x_x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("M{wDf@Qn&:=9<\u0003)\u001D\u001Aîæ÷¹ØÌÂ×Ó¯¯", "\u00AD»l5ò\u009ClÈPÚr\u0083áê")),
            _source.__xx_xxxx__xxxx_x__xxx_, _source._x_xxx_x__x_x_xxx__x____.____x_x__x_xx_xxx_xxxx_x, _xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.RUNNING, __x_______x__xxx_x__xxxx.QUERY);
        __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__.__xxxxx__xxxx____xx_x___(progress);

        string filterText = _filterEntry.Text;
        string extraFilterText = _extraFilterEntry.Text;
        bool firstOption = _firstOption.State == CheckBoxState.On;
        bool secondOption = _secondOption.State == CheckBoxState.On;
        bool thirdOption = _thirdOption.State == CheckBoxState.On;
        /*Query the records*/
        Task.Run(() =>
        {
            bool failed = false;
            try
            {
                _records = _source._xx__x_xxx_xxxx_x_xxxxx(recordType, filterText, extraFilterText,
                                                firstOption, secondOption, thirdOption);

            }
            catch (Exception ex) 
            {
                Logger._x____xxx__xx_xxxx_x(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Decode("wA#\">!5\u000C\u0004Q\u001C\nôäúü\u0082ùÂÒÈ¬©¤\u009C\u0088\u0086\u008B·\u0093a^vjMILS\u001Dik", "¡z\u0098}>") + ex.Message + Decode("ïÂ", "`Ã^?¬\u000F¥Åºæ") + $"{ex}"));
                failed = true; _records = new(); 
            }
            progress._____xxxxx__xx_x_____xx = _xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.SUCCEEDED;
            __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__.__xxxxx__xxxx____xx_x___(progress);
            //Prepare the UI
            Application.Invoke(() =>
            {
                _formWidget.Visible = true;
                _progressWidget.Visible = false;

                int totalCount = _records.Count;
                _listStore.Clear();
                List<_xxx___xx_xxx_x___xx_x_x> shownRecords;
                List<_xxx___xx_xxx_x___xx_x_x> blockingRecords = _records.Where(record => record.__xx__x_xx__xxx_x__x_xx != _xxx_x_x_xxx_xxxxxxxx_x_.___xx_xx____xx_xx__xxx_.DELETED).ToList();
                bool hasBlockingRecords = blockingRecords.Count > 0;
                if (hasBlockingRecords)
                {
                    shownRecords = blockingRecords;
                    _listLabel.Text = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("QwKHrT%\u001A*&1\u0005\u0008\u0017=éæâúû\u008DïÃÊÐ´¾", "÷§<;<D)")) + Decode("ö", "«l¢\u0012YAÞt");
                }
                else
                {
                    shownRecords = _records;
                    _listLabel.Text = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÈÝãé×ÚÕæÊÏÕ½®¼¿¦¢\u008F\u0093\u0093wm° îä~QeZ_AFPWY<)(8\u0006\b\u001C\u0018\u001E\u001D«Ââçññó_ÿØÌÀ£»¹´°\u0085\u0097xgo", "")) + Decode("±", "2¥¶ü\u0096\u0017");

                }
                int shownCount = shownRecords.Count;
                int rowCount = 0;
                foreach (var record in shownRecords)
                {
                    int row = _listStore.AddRow();
                    _listStore.SetValue(row, _firstColumnField, record._x_x__x_xx_xxxxxx_x_x_x_);
                    _listStore.SetValue(row, _secondColumnField, record.__x_x_x_xx_xx_x_xxxx__xx);
                    if (++rowCount == __x__xxxx_x_x_x___xx__xx)
                    {
                        break;
                    }
                }
                string resultText;
                if (!hasBlockingRecords && !failed)
                {
                    resultText = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("°\u0081¿ÍÕØÏ\u0095°±³¶\u00A4\u008C\u0085\u007FmGF(tq{\\SYO25:>0\r", "V×ë\u0088¹Ì(r"), new[] { totalCount.ToString(Decode("«Ü", "")) ?? "" });
                }
                else if (failed)
                {
                    resultText = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("x,\"7\u001B\u000F\u000C=\u0013\rèêñüäÎÏÙÓ¤ä\u0094\u00A0¼\u0083\u009D\u0080\u0092ldRyjAE@", "Äïå£Mhf\u0096j¹òÈ"));
                }
                else
                {
                    resultText = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("Ú´Ð¿ÕÒÕÉ×ñÒçèãîòû¥¦µ¿£\u00A8\u0082À´¨V\u008F_Y\\Ld+脸\u008DiN:\u0004\n\u0004", "¨¤1\u001BS"), new[] { shownCount.ToString(Decode("¿È", "")) ?? "", totalCount.ToString(Decode("k\u001C", "")) ?? "" });
                }
                if (shownCount > __x__xxxx_x_x_x___xx__xx)
                {
                    resultText += Decode("l", "") + _xx___x_xx__x__xx_xxxxx_.GetText(Decode("°\u0094khRtEzJFQ%(7\u001D\t\u0006\u0002\u001A\u001B\u00ADÌøêìÒàÕÃ\u0091¡¿\u00A0°", ""), new[] { __x__xxxx_x_x_x___xx__xx.ToString(Decode("\u0092Ó", "")) ?? "" });
                }
                _resultLabel.Text = resultText;

                _x__xx_xxx_x_x___x_xxxx_.Sensitive = !hasBlockingRecords && totalCount > 0;
                _listLabel.Visible = true;
                _listView.Visible = true;
            }, true);
        });
    }
    /// <summary>
    /// Process the queried records and close the window
    /// </summary>
    private void ProcessRecords()
    {
        _x__xx_xxx_x_x___x_xxxx_.Sensitive = wh.Sensitive = false;
        _formWidget.Visible = false;
        _progressWidget.Visible = true;
        _canClose = false;

        var progress = _xxx__x_x_x__x_xx__x_x_x.___x_x_xx_x_xxxx_____x_x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "ñ`Ø\u0080|££C")),
            _source.__xx_xxxx__xxxx_x__xxx_, _source._x_xxx_x__x_x_xxx__x____.____x_x__x_xx_xxx_xxxx_x, _xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.RUNNING, __x_______x__xxx_x__xxxx.PROCESS);
        __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__.__xxxxx__xxxx____xx_x___(progress);

        Task.Run(() =>
        {
            bool failed = false;
            try
            {
                _source.___xxxx___x_xxxxx_______(_records, value =>
                {
                    progress._xx_xxxxxx__xx_x_x__xxx_ = value;
                    __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__.__xxxxx__xxxx____xx_x___(progress);
                });
            }
            catch (Exception ex)
            {
                Logger._x____xxx__xx_xxxx_x(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Decode("", "uÍa$mïC") + ex.Message + Decode("\n!", "òøTã;+÷\u0013À\u001E") + $"{ex}"));
                failed = true;
            }
            progress._____xxxxx__xx_x_____xx = _xxx__x_x_x__x_xx__x_x_x._x__x__xxx_x______x_xx_x.SUCCEEDED;
            __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__.__xxxxx__xxxx____xx_x___(progress);
            Application.Invoke(() =>
            {
                _canClose = true;
                Close();
                if (failed)
                {
                    __x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._x_x_x_xx_x__xxxxxxxx_xx(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "DKüò0òàlåj-n£")), _xx___x_xx__x__xx_xxxxx_.GetText(Decode("\u001D\u000B\u0007\u00146\u0010áÞöêÍÉÌÓù\u00ADª¾¶\u0087É«\u008D\u009Fa{fpOImTI$\"%", "")));
                }
            }, true);
        });
    }
    protected override bool OnCloseRequested()
    {
        return _canClose;
    }
    /// <summary>
    /// Update the query button when the query input changes
    /// </summary>
    private void UpdateQueryButton()
    {
        string queryKey = _filterEntry.Text + Decode("\u0016", "è\u0015Ë\u00A0ðÉ²\u000Bh") + _extraFilterEntry.Text +
                             Decode("Ø", "Ox5§bÈà¤^øÚdØ") + _typeCombo.SelectedIndex + Decode("+", "") + (_firstOption.State == CheckBoxState.On) +
                             Decode("P", "ÇÚâ¦hm\u001DA6½") + (_secondOption.State == CheckBoxState.On) + Decode("\u0086", "¦Ís\u0013EË") + (_thirdOption.State == CheckBoxState.On);
        if (_filterEntry.Text.Length == 0)
        {
            _queryButton.Sensitive = false;
        }
        else if (queryKey != _lastQueryKey)
        {
            _queryButton.Sensitive = true; _x__xx_xxx_x_x___x_xxxx_.Sensitive = false;
        }
        _lastQueryKey = queryKey;
    }

    private void BuildLayout()
    {
        Title = _xx___x_xx__x__xx_xxxxx_.GetText(Decode("\u00122\u000C\r1\u0019\u001A×éãöÀËÊòÔ¥§½¾Î³\u0087\u0081\u0090a", "\u001C7I·Ï\u001B_\u00A0[Y"));
        var table = new Table();
        _formWidget = table;
        _progressWidget = new _xxx__xxxxxx___xx____xx._xx___x__xx_xxxxx_x__x_x._x_x_x______x_xx___x___(_source._x_xxx_x__x_x_xxx__x____.____x_x__x_xx_xxx_xxxx_x, _source, false, false, 4, null)
        { HeightRequest = 100.0, MarginTop = 25, MarginLeft = 200.0, MarginRight = 200.0, Visible = false };
        var box = new VBox();
        Content = box;
        box.PackStart(_formWidget);
        box.PackStart(_progressWidget);
        table.Add(new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("\u00AD\u009B\u0097eIarOA[^X#\"\n<=\u000F\u0005\u0016V9ïãð", "B\t<d\u00135ª-e³GF")) + Decode("\u0014", "")), 0, 0);
        _filterEntry = new  __x_xx__x_xxx______x { WidthRequest = 300 };
        table.Add(_filterEntry, 1, 0, vpos: WidgetPlacement.Center);
        table.Add(new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "")) + Decode("h", "á\nc\u0003gù")), 0, 1);
        _extraFilterEntry = new  __x_xx__x_xxx______x();
        table.Add(_extraFilterEntry, 1, 1);
        table.Add(new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "3;ô9}#³")) + Decode("\n", "")), 2, 0);
        _typeCombo = new __xxx_x_xx__x_____x_xx_() { WidthRequest = 300.0, Items = { _typeText1, _typeText2, _typeText3, _typeText4, _typeText5 }, SelectedIndex = 0 };
        table.Add(_typeCombo, 3, 0);
        _firstOption = new ___xx__x_x___xxx_x__xxx_(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("£\u0085\u009D\u009ECgtE{U@RY$\u000C&71\u000B\u000C\\0çéáçùàËÂÝ", "¨m·\u0018\u001C\"")))
        { State = CheckBoxState.Off };
        _secondOption = new ___xx__x_x___xxx_x__xxx_(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("", "Ç\u0018\u000E¾")))
        { State = CheckBoxState.Off };

        var optionBox = new HBox();
        optionBox.PackStart(_firstOption);
        optionBox.PackStart(_secondOption);
        table.Add(optionBox, 3, 1);
        _thirdOption = new ___xx__x_x___xxx_x__xxx_(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÂâüýáÉÊçÙ³¦°»º¢\u0084\u0095\u0097lm?WqJTg^.,3#7\n\u0002", "Ãº1Ô³x>p··º°Ä¶\u000F")))
        { Sensitive = _source._x__xxxxxx____xxx__.Count > 0, State = CheckBoxState.Off };

        var thirdOptionBox = new HBox();
        thirdOptionBox.PackStart(_thirdOption);
        table.Add(thirdOptionBox, 3, 2);
        _queryButton = new _x_x___x__xx___xx___x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÇááòÜÊÏàÜ°«¯¶¹§\u0083\u0090\u0094o` EnF\\X]H", ""))) { Sensitive = false };
        _resultLabel = new __xxx__x______x_x__x();
        var queryBox = new HBox();
        queryBox.PackStart(_queryButton);
        queryBox.PackStart(_resultLabel);
        table.Add(queryBox, 1, 2, 1, 2, hpos: WidgetPlacement.Start, vpos: WidgetPlacement.Center);
        _listLabel = new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("\u00A0\u0084\u009A\u009FBduJzVAUX'\r962\n\u000B](äûúúé×", "")) + Decode("õ", "ù\u0087\tE\u000E³Ö"));
        table.Add(_listLabel, 0, 3);
        _listView = new ListView { HeightRequest = 180 };
        table.Add(_listView, 1, 3, 1, 3);
        _listStore = new ListStore(_firstColumnField, _secondColumnField);
        _listView.DataSource = _listStore;
        _listView.Columns.Add(new ListViewColumn(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("µ\u0093lmQyzwICV +*\u00124\u0005\u0007\u001D\u001E®ÅëóóÑÏ", "")), new TextCellView(_firstColumnField)));
        _listView.Columns.Add(new ListViewColumn(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("ÀäúÿãÇÔåÛµ\u00A0²¹\u0084¬\u0086\u0097\u0091jk=[G\\JD", "")), new TextCellView(_secondColumnField)));
        _listLabel.Visible = _listView.Visible = false;
        Label infoLabel = new __xxx__x______x_x__x(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("±\u0097hiUuF{UGR$/6\u001E\u0008\t\u0003\u0019\u001AªÜóëÎÎÀÒ", "®-à;\u0084ùÑ±ýF")))
        { Wrap = WrapMode.Word };
        table.Add(infoLabel, 1, 4, 1, 3);
        _xx____x____x___x___x_xx(_xx___x_xx__x__xx_xxxxx_.GetText(Decode("]KGTvP!\u001E6*\r\t\u000C\u00139íêþöÇ\u0089üÐÌ¯«²½", "Ë§ÙÍÏaî")), () =>
        {
            ProcessRecords();
        });
        _x__xx_xxx_x_x___x_xxxx_.Sensitive = false;
        _______xxxx_xxxxx_x_xx_();
    }

    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
