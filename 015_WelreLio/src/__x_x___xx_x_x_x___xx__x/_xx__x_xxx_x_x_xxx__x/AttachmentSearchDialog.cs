namespace WelreLio.__x_x___xx_x_x_x___xx__x._xx__x_xxx_x_x_xxx__x
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using WelreLio._x__xx_____x____xx_xx_x_;
    using WelreLio._x_x_xxx__x____x_xx_xx;
    using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
    using WelreLio._xxxxx_xxxx__x_xx____x;
    using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

    using Xwt;
    using Xwt.Drawing;

    internal sealed class AttachmentSearchDialog : ___xx____x_x_x_________
    {
        private static readonly ILogger Logger = _xxxx__x____x____xxx_x_.GetLogger(
            Decode("º\u009D\u0099FyspN\tjPO(>>(q\"\u0004\u0015\u0017íîã¹ÚÄØÒó¯¼ª±¯\u008D\u009F\u008B½hicyz", "04:45:19.647 - 2023年11月07日"));
        private static readonly TimeSpan MinimumCheckDuration = TimeSpan.FromSeconds(1);

        private readonly ListStore _resultStore;
        private readonly DataField<_xx_x_xxxxxx_x__x_x_xxx_._xx_x__xxxxxxx_x_x__x_x> _resultField = new DataField<_xx_x_xxxxxx_x__x_x_xxx_._xx_x__xxxxxxx_x_x__x_x>();
        private readonly DataField<string> _titleField = new DataField<string>();
        private readonly DataField<bool> _selectableField = new DataField<bool>();

        private readonly VBox _mainBox;
        private readonly Button _runButton;
        private readonly _x__x___x___x_xx_xx _spinner;
        private readonly ListView _resultList;
        private readonly Label _statusLabel;
        private readonly Label _countLabel;
        private readonly Label _reportHeaderLabel;
        private readonly Label _reportTextLabel;
        private readonly Label _detailTitleLabel;
        private readonly Label _detailDescriptionLabel;
        private readonly HBox _actionBox;
        private readonly Label _issuesHeaderLabel;
        private readonly Label _issuesLabel;
        private readonly _xx_x_xxxxxx_x__x_x_xxx_.____x_x____x__xx____x_ _checker;
        private readonly __xx__xxxxx_x__xxx_x_x__ _brainWindow;
        private readonly __xxxxxxx_x_x_x__x__xx_ _brain;

        private bool _isRunning;

        public AttachmentSearchDialog(__xx__xxxxx_x__xxx_x_x__ brainWindow)
            : this(brainWindow, ((____x_____xx_x_x_xx___xx)brainWindow.__x__x_xx_xxx__xxxxx__).__x_xx__xxxxx__xxxx_xx__)
        {
        }

        public AttachmentSearchDialog(__xxxxxxx_x_x_x__x__xx_ brain)
            : this(null, brain)
        {
        }

        private AttachmentSearchDialog(__xx__xxxxx_x__xxx_x_x__ brainWindow, __xxxxxxx_x_x_x__x__xx_ brain)
        {
            _brainWindow = brainWindow;
            _brain = brain;
            _checker = __x_xx___x__xxx____xx_.____x_xx__x_x__xx_____x._xx_xxx___xxx_xx_xx__x<_xx_x_xxxxxx_x__x_x_xxx_.____x_x____x__xx____x_>();

            _resultStore = new ListStore(_resultField, _titleField, _selectableField);
            _resultList = new ListView
            {
                DataSource = _resultStore
            };

            _resultList.Columns.Add(new ListViewColumn(
                                        "",
                                        new TextCellView(_titleField)));

            _resultList.SelectionChanged += OnResultSelectionChanged;
            _resultList.HeadersVisible = false;
            _resultList.HeightRequest = 200;
            _resultList.WidthRequest = 400;

            _runButton = new _xx__x___x__x_x__x__x_xx();
            _runButton.Clicked += (_, __) => RunCheck();

            _spinner = new _x__x___x___x_xx_xx();

            _statusLabel = new ___x_____xx_x_x_x_xx_x__();
            _statusLabel.TextAlignment = Alignment.End;

            _countLabel = new ___x_____xx_x_x_x_xx_x__();

            var line1Box = new HBox();
            line1Box.PackStart(_runButton);
            line1Box.PackStart(_spinner);
            line1Box.PackStart(_statusLabel, true);

            _detailTitleLabel = new ___x_____xx_x_x_x_xx_x__();
            _detailTitleLabel.Wrap = WrapMode.Word;
            _detailTitleLabel.Font = _detailTitleLabel.Font.WithWeight(FontWeight.Bold);
            _detailTitleLabel.MarginBottom = 5;

            _detailDescriptionLabel = new ___x_____xx_x_x_x_xx_x__();
            _detailDescriptionLabel.Wrap = WrapMode.Word;

            _actionBox = new HBox();

            var saveBox = new VBox
            {
                WidthRequest = 200
            };

            saveBox.PackStart(_detailTitleLabel);
            saveBox.PackStart(_detailDescriptionLabel);
            saveBox.PackStart(_actionBox);

            var line2Box = new HBox();
            line2Box.PackStart(_resultList);
            line2Box.PackStart(saveBox, true);

            _mainBox = new VBox();
            _mainBox.PackStart(line1Box);
            _mainBox.PackStart(_countLabel);
            _mainBox.PackStart(line2Box);

            var reportPanel = new VBox();
            _mainBox.PackStart(reportPanel);

            _reportHeaderLabel = new ___x_____xx_x_x_x_xx_x__();
            _reportHeaderLabel.Font = _reportHeaderLabel.Font.WithWeight(FontWeight.Bold);
            _reportHeaderLabel.MarginBottom = 5;

            _reportTextLabel = new ___x_____xx_x_x_x_xx_x__();

            reportPanel.PackStart(_reportHeaderLabel);
            reportPanel.PackStart(_reportTextLabel);

            _issuesHeaderLabel = new ___x_____xx_x_x_x_xx_x__();
            _issuesHeaderLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(
                Decode("", "µú\u0097µïÃÃi]E\u0088/"), 0, false);
            _issuesHeaderLabel.Font = _issuesHeaderLabel.Font.WithWeight(FontWeight.Bold);
            _issuesHeaderLabel.Visible = false;
            _issuesHeaderLabel.MarginTop = 10;

            _issuesLabel = new ___x_____xx_x_x_x_xx_x__();
            _issuesLabel.Visible = false;

            reportPanel.PackStart(_issuesHeaderLabel);
            reportPanel.PackStart(_issuesLabel);

            Width = 650;
            Content = _mainBox;
            Resizable = true;
            Title = _xxx_xx_x_x__xx__x_____x.GetText(
                Decode("", "ª/Ë}Ú%\u0011"),
                new[] { brain.__x_xxx_x__xxxx__x_____x });

            Shown += (_, __) => RunCheck();
        }

        private void RunCheck()
        {
            if (_isRunning)
                return;

            _isRunning = true;

            _resultStore.Clear();
            var i = _resultStore.AddRow();
            _resultStore.SetValue(i, _titleField, _xxx_xx_x_x__xx__x_____x.GetText(
                             Decode("\u0089½º\u008E\u0086\u0097ÙºgyuRL]UPL,8*\t\u0002\t\u0001X.çêüÐÓîÀåÎ¬\u00AD£½¬\u0095", ""),
                             0, false));
            _resultStore.SetValue(i, _selectableField, false);

            _spinner.Visible = true;
            _statusLabel.Text = "";
            _countLabel.Text = "";
            _detailTitleLabel.Text = "";
            _detailDescriptionLabel.Text = "";
            _actionBox.Clear();
            _reportHeaderLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(
                Decode("\t=:\u000E\u0006\u0017Y:äøòÓÏÜÊÑÏ\u00AD¿«\u008A\u0083\u0086\u0080Û¸e\u007FsPNSKRN*>(\u000B<\u0007\u0003", "ÞëÞ£;s"),
                0, false);
            _reportTextLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(
                Decode("y-*>6\u0007I*\u0014\u0008âÃÿìúÁßÝÏ»\u009A³¶°Ë»\u009B\u009FlZsvpl_pU,8#3)\u0001", "4w)hÑß)\u00054s"),
                0, false);
            _runButton.Label = _xxx_xx_x_x__xx__x_____x.GetText(
                Decode("7\u0013àäàñ³àÊÆØ\u0089©º°»\u0091\u0083\u0085\u0081Sdo{2pIPVQ/#3", "°2\u0015{0K6küNã\u0001"),
                0, false);
            _runButton.Sensitive = false;
            _issuesHeaderLabel.Visible = false;
            _issuesLabel.Visible = false;

            Task.Run(() =>
            {
                var result = new Tuple<List<_xx_x_xxxxxx_x__x_x_xxx_._xx_x__xxxxxxx_x_x__x_x>, List<string>>(
                    new List<_xx_x_xxxxxx_x__x_x_xxx_._xx_x__xxxxxxx_x_x__x_x>(), new List<string>());
                Exception lastException = null;
                DateTime now = DateTime.UtcNow;

                try
                {
                    result = _checker.__x_xx___xx_xxxxx_xx(_brain);
                }
                catch (Exception ex)
                {
                    Logger._xx___x__x_x__x___x_x__(
                        _xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                            Decode("jN^!;&0\u000F\tN\u0016\u001Döíùì¿ÑÅÝ×§éµ¯»\u0086\u0099\u0087\u0093ln0s\u007FQM\u0013S/<*1/\r\u001F\u000BYôæýþï\u0099\u008A", "") + $"{ex}"),
                        190);

                    lastException = ex;
                }

                finally
                {
                    TimeSpan duration = DateTime.UtcNow - now;
                    if (duration < MinimumCheckDuration)
                    {
                        Thread.Sleep(MinimumCheckDuration - duration);
                    }

                    _isRunning = false;

                    Application.Invoke(() =>
                    {
                        _resultStore.Clear();
                        foreach (var owningTable in result.Item1)
                        {
                            var j = _resultStore.AddRow();

                            _resultStore.SetValue(j, _resultField, owningTable);
                            _resultStore.SetValue(j, _titleField, owningTable._xx__x_xxx___xxxxx___x__);
                            _resultStore.SetValue(j, _selectableField, true);
                        }

                        _spinner.Visible = false;
                        _runButton.Sensitive = true;
                        _runButton.Label = _xxx_xx_x_x__xx__x_____x.GetText(
                            Decode("(\u001A\u001Bíçè¸ÙÅßÓð®³«²®\u008A\u009E\u0088«cf`;NFYEYM2\u001E7:\u000C", "Ôav¿e\u009F¸ß\t® ¯"),
                            0, false);

                        if (lastException != null)
                        {
                            _reportHeaderLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(
                                Decode("\u0019\r\n\u001E\u0016ç©ÊôèÂãßÌÚ¡¿½¯\u009Bº\u0093\u0096\u0090(JquG[YT{7><(-\u0007\u0008\u0011\u0018àÆ÷êÓÆÉÐ", "â¹Zfù"),
                                0, false);
                            return;
                        }

                        _statusLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(
                            Decode("aERV./a\u0012<\u0010\n;\u0017ôâéçõ×ÓâÛÞ¨ã\u0097´\u008F\u0099\u009C\u0092\u008Aci@rOL", "_bà\u0082\nrÇ"),
                            new[] { DateTime.Now.ToString(Decode("ª", "SÚ\u00ADðtÝ")) });
                        _countLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(
                            Decode("¯\u009B\u0098mgh8YE_Sp.3+2.\n\u001E\u0008+\u001CçãºÕ×ÄÒÒÌ\u008Aª\u009A©\u0092\u009D\u008A\u0085»jy}~sM^CT6\"<>-\u0006\0\0\u001DïØôëðÊØÀÒ\u00AD§", "侀侭穵错迴"),
                            new[] { result.Item1.Count.ToString() });

                        _reportHeaderLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(
                            Decode("ÐòÃÅßÐ\u0090\u0081\u00AD§»¨\u0086\u009B\u0093\u009AwegcrKNX\u0013\0*&8)\t\u001A\u0010\u001BñãåáÌÅÌÚø\u00AD¤\u00A0»»\u0091\u0089", "±É«mýLÝ\u0094-"),
                            0, false);

                        if (result.Item1.Count == 0)
                        {
                            _reportTextLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(
                                Decode("\u001B\u000F\u000C\u0018\u0014å§ÔöêÄåÝÎ¤¯½¿©\u009D¸\u0091\u0098o&AyTWXG\\3\u0001! 2\u00078\u0014\t\nïÿýõÅäÑÙË¤\u00A0\u0081¿\u0092\u0087\u0083\u0083\u0089lc}", "Éh#\n,ßç»ÝÈ\u0017u"),
                                0, false);
                        }
                        else
                        {
                            _reportTextLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(
                                Decode("", ""), 0, false);
                        }

                        if (result.Item2.Count > 0)
                        {
                            _issuesHeaderLabel.Visible = true;
                            _issuesLabel.Visible = true;
                            _issuesLabel.Text = string.Join(
                                Environment.NewLine,
                                result.Item2.Select(issue =>
                                                        Decode("₅\u008E", "û}ZÓb/~ûß\u0016ñ") + issue));
                        }
                    }, true);
                }
            });
        }

        private void OnResultSelectionChanged(object sender, EventArgs e)
        {
            var fileIndex = _resultList.SelectedRow;
            if (fileIndex == -1)
                return;

            if (!_resultStore.GetValue(fileIndex, _selectableField))
                return;

            _xx_x_xxxxxx_x__x_x_xxx_._xx_x__xxxxxxx_x_x__x_x file = _resultStore.GetValue(fileIndex, _resultField);
            _detailTitleLabel.Text = file._xx__x_xxx___xxxxx___x__;
            _detailDescriptionLabel.Text = file._x_xxxx_x_x_xx_x_x_xxx;

            _actionBox.Clear();

            if (file._xx_x_____xxxx____x != null)
            {
                var openButton = new Button()
                {
                    Label = file._xx_x_____xxxx____x.____xxxxx____x_x_x__xx__
                };

                openButton.Clicked += (_, __) => file._xx_x_____xxxx____x.__xx_________x_x_xx_xx_();

                _actionBox.PackStart(openButton);
            }

            if (file._x_xx_________xx___xx_x != null)
            {
                var openFolderButton = new Button()
                {
                    Label = file._x_xx_________xx___xx_x.____xxxxx____x_x_x__xx__
                };

                openFolderButton.Clicked += (_, __) => file._x_xx_________xx___xx_x.__xx_________x_x_xx_xx_();

                _actionBox.PackStart(openFolderButton);
            }

            if (_brainWindow == null)
                return;

            switch (file._x__xxx_x____xxx_x__x__x)
            {
                case __x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x topic:
                    ((____x_____xx_x_x_xx___xx)_brainWindow.__x__x_xx_xxx__xxxxx__).__xxxx__x_xx_x_xxx_xx_x_(
                        new _x_______xx_xx__x___xxxx.__x_xxxx_xxxxx_xx_x_xxx_(topic.SourceId, topic.SourceType, _x_______xx_xx__x___xxxx._x_xxx__xx_______xx_x_xx.None));
                    break;

                case __x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x tag:
                    ((____x_____xx_x_x_xx___xx)_brainWindow.__x__x_xx_xxx__xxxxx__).__xxxx__x_xx_x_xxx_xx_x_((IAttachmentSource)tag);
                    break;

                case __x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x note:
                    ((____x_____xx_x_x_xx___xx)_brainWindow.__x__x_xx_xxx__xxxxx__).__xxxx__x_xx_x_xxx_xx_x_((IAttachmentSource)note);
                    break;

                case __x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_ journalChildren:
                    _brainWindow._xxx_x_x_xxx_x___x__x___(journalChildren);
                    break;
            }
        }

        private static string Decode(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
