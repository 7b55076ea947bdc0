namespace WelreLio._x_x__xxx_x____xxx_x_xx.__x____xx_____xx__
{
    #region Namespaces

    using System.Linq;

    #endregion

    #region IntegrityCheckDialog

    /// <summary>
    /// Represents the diagnostics window.
    /// </summary>
    internal sealed class IntegrityCheckDialog : _x__xx__xx______x_xx_xxx
    {
        #region Fields

        private readonly Xwt.ListStore resultStore;
        private readonly Xwt.VBox mainBox;
        private readonly Xwt.Button rerunButton;
        private readonly _x_xx_xx______x__x__xx spinner;
        private readonly Xwt.ListView resultList;
        private readonly Xwt.Label timestampLabel;
        private readonly Xwt.Label countLabel;
        private readonly Xwt.Label summaryTitleLabel;
        private readonly Xwt.Label summaryTextLabel;
        private readonly Xwt.Label detailTitleLabel;
        private readonly Xwt.Label detailDescriptionLabel;
        private readonly Xwt.HBox actionBox;
        private readonly Xwt.Label warningsHeaderLabel;
        private readonly Xwt.Label warningsLabel;
        private readonly WelreLio._xxxxx_____xx_xx__x_xxxx._xx_xxx___xxx_x_x_x____x._xxx___xx__x_xxxxxx__x_x checker;
        private readonly _xxx_____x____x_xxx___ window;
        private readonly WelreLio._xxxxx_____xx_xx__x_xxxx.___xxx_xx___x__x____xx_x file;

        private readonly Xwt.DataField<WelreLio._xxxxx_____xx_xx__x_xxxx._xx_xxx___xxx_x_x_x____x._xxxxx_x__x__xxxx__xx_> issueField = new Xwt.DataField<WelreLio._xxxxx_____xx_xx__x_xxxx._xx_xxx___xxx_x_x_x____x._xxxxx_x__x__xxxx__xx_>();
        private readonly Xwt.DataField<string> titleField = new Xwt.DataField<string>();
        private readonly Xwt.DataField<bool> selectableField = new Xwt.DataField<bool>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegrityCheckDialog"/> class.
        /// </summary>
        /// <param name="window">The parent window.</param>
        public IntegrityCheckDialog(_xxx_____x____x_xxx___ window)
            : this(window, window._x_xx_____x__x_xx_xx_xx_._xxx_x_____xxxx_x__xx_xx)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegrityCheckDialog"/> class.
        /// </summary>
        /// <param name="file">The file to analyze.</param>
        public IntegrityCheckDialog(WelreLio._xxxxx_____xx_xx__x_xxxx.___xxx_xx___x__x____xx_x file)
            : this(null, file)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegrityCheckDialog"/> class.
        /// </summary>
        /// <param name="window">The parent window.</param>
        /// <param name="file">The file to analyze.</param>
        private IntegrityCheckDialog(_xxx_____x____x_xxx___ window, WelreLio._xxxxx_____xx_xx__x_xxxx.___xxx_xx___x__x____xx_x file)
        {
            this.window = window;
            this.file = file;
            checker = _xxx_x__x__x__xxxx__xx__._x_xx__x__x_xx__x_xx__xx.__xx___xxx___xxxxxxxx__x<WelreLio._xxxxx_____xx_xx__x_xxxx._xx_xxx___xxx_x_x_x____x._xxx___xx__x_xxxxxx__x_x>();

            resultStore = new Xwt.ListStore(issueField, titleField, selectableField);
            resultList = new Xwt.ListView();
            resultList.DataSource = resultStore;
            resultList.Columns.Add("", new Xwt.TextCellView(titleField));
            resultList.SelectionChanged += OnSelectionChanged;
            resultList.HeadersVisible = false;
            resultList.HeightRequest = 200d;
            resultList.WidthRequest = 400d;

            rerunButton = new _xx_x____x___xxx____x__x();
            rerunButton.Clicked += (sender, e) => { RunCheck(); };

            spinner = new _x_xx_xx______x__x__xx();

            timestampLabel = new ___x__xx___xx__x_xx__x__();
            timestampLabel.TextAlignment = Xwt.Alignment.End;

            countLabel = new ___x__xx___xx__x_xx__x__();

            Xwt.HBox topBar = new Xwt.HBox();
            topBar.PackStart(rerunButton);
            topBar.PackStart(spinner);
            topBar.PackStart(timestampLabel, true);

            detailTitleLabel = new ___x__xx___xx__x_xx__x__();
            detailTitleLabel.Wrap = Xwt.WrapMode.Word;
            detailTitleLabel.Font = detailTitleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            detailTitleLabel.MarginBottom = 5;

            detailDescriptionLabel = new ___x__xx___xx__x_xx__x__();
            detailDescriptionLabel.Wrap = Xwt.WrapMode.Word;

            actionBox = new Xwt.HBox();

            Xwt.VBox detailBox = new Xwt.VBox();
            detailBox.WidthRequest = 200d;
            detailBox.PackStart(detailTitleLabel);
            detailBox.PackStart(detailDescriptionLabel);
            detailBox.PackStart(actionBox);

            Xwt.HBox contentBox = new Xwt.HBox();
            contentBox.PackStart(resultList);
            contentBox.PackStart(detailBox, true);

            mainBox = new Xwt.VBox();
            mainBox.PackStart(topBar);
            mainBox.PackStart(countLabel);
            mainBox.PackStart(contentBox);

            Xwt.VBox summaryBox = new Xwt.VBox();
            mainBox.PackStart(summaryBox);

            summaryTitleLabel = new ___x__xx___xx__x_xx__x__();
            summaryTitleLabel.Font = summaryTitleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            summaryTitleLabel.MarginBottom = 5;

            summaryTextLabel = new ___x__xx___xx__x_xx__x__();

            summaryBox.PackStart(summaryTitleLabel);
            summaryBox.PackStart(summaryTextLabel);

            warningsHeaderLabel = new ___x__xx___xx__x_xx__x__();
            warningsHeaderLabel.Text = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decrypt("{/,84\u0005G4\u0016\näÅýîÄÏÝßÉ½\u0098±¸\u008EÉ¯\u0091\u0098m\u007F{vNFBxY090?:\u0015", "\u008Ac¹\u0097Á£{ 2\tN5"), 0, false);
            warningsHeaderLabel.Font = warningsHeaderLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            warningsHeaderLabel.Visible = false;
            warningsHeaderLabel.MarginTop = 10;
            summaryBox.PackStart(warningsHeaderLabel);

            warningsLabel = new ___x__xx___xx__x_xx__x__();
            warningsLabel.Visible = false;
            summaryBox.PackStart(warningsLabel);

            Width = 650;
            Content = mainBox;
            Resizable = true;
            Title = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decrypt("\u0083\u00F5\u0019(\u00C4\u00F1+\u00CE\u0013\u000C", ""), new string[] { file._x_xx____x_xx____x_____x });
            Shown += (sender, e) => { RunCheck(); };
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Refreshes the displayed diagnostics results.
        /// </summary>
        private void RunCheck()
        {
            resultStore.Clear();
            int placeholderRow = resultStore.AddRow();
            resultStore.SetValue(placeholderRow, titleField, WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decrypt("\u0090²\u0083\u0085\u009F\u0090ÐBl`zkGDRY7%'#2\u000B\u000E\u0018S×èó÷éÔçÛì±¥¶ªº\u0095\u009E", "\u00ADÆN\u0012\u008CT"), 0, false));
            resultStore.SetValue(placeholderRow, selectableField, false);
            spinner.Visible = true;

            timestampLabel.Text = "";
            countLabel.Text = "";
            detailTitleLabel.Text = "";
            detailDescriptionLabel.Text = "";
            actionBox.Clear();
            summaryTitleLabel.Text = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decrypt(")\u001D\u001Aîæ÷¹ÚÄØÒó¯¼ª±¯\u008D\u009F\u008Bªbia8YE_Sp.3+2.\n\u001E\u0008+\u001Cçã", "¯`|à\u009C7kÚ¡"), 0, false);
            summaryTextLabel.Text = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decrypt("uQ^*\"3u&\u0008\u0004\u00167ëøöýÓÁÛÏî§ª¼÷·\u008F\u008B\u009B¯gj|PSdAXL//%=", ""), 0, false);
            rerunButton.Label = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decrypt("qU\"&>?q\"\u000C\0\u001AËçäòù×ÅÇÃ\u0092«®¸ó·\u0088\u0093\u0097oaaq", "RÞ\u0095n \u0083/"), 0, false);
            rerunButton.Sensitive = false;
            warningsHeaderLabel.Visible = false;
            warningsLabel.Visible = false;

            System.Threading.Tasks.Task.Run(() =>
            {
                System.Tuple<System.Collections.Generic.List<WelreLio._xxxxx_____xx_xx__x_xxxx._xx_xxx___xxx_x_x_x____x._xxxxx_x__x__xxxx__xx_>, System.Collections.Generic.List<string>>
                    result = new System.Tuple<System.Collections.Generic.List<WelreLio._xxxxx_____xx_xx__x_xxxx._xx_xxx___xxx_x_x_x____x._xxxxx_x__x__xxxx__xx_>, System.Collections.Generic.List<string>>(
                    new System.Collections.Generic.List<WelreLio._xxxxx_____xx_xx__x_xxxx._xx_xxx___xxx_x_x_x____x._xxxxx_x__x__xxxx__xx_>(),
                    new System.Collections.Generic.List<string>());

                System.Exception error = null;

                System.DateTime startTime = System.DateTime.UtcNow;

                try
                {
                    result = checker._x_xxxx_xxx___xx__x(file);
                }
                catch (System.Exception exception)
                {
                    Log._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_
                        ._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decrypt("{0}", "pûTöN¨\u0006") + string.Format("{0}", exception), System.Array.Empty<object>()), 182);
                    error = exception;
                }
                finally
                {
                    System.TimeSpan elapsed = System.DateTime.UtcNow - startTime;
                    if (elapsed < MinimumDuration)
                    {
                        System.Threading.Thread.Sleep(MinimumDuration - elapsed);
                    }

                    Xwt.Application.Invoke(() =>
                    {
                        resultStore.Clear();
                        foreach (WelreLio._xxxxx_____xx_xx__x_xxxx._xx_xxx___xxx_x_x_x____x._xxxxx_x__x__xxxx__xx_
                                     issue in result.Item1)
                        {
                            int row = resultStore.AddRow();
                            resultStore.SetValue(row,
                                issueField, issue);
                            resultStore.SetValue(row,
                                titleField, issue.____xx_x__xx_x____xxxx);
                            resultStore.SetValue(row,
                                selectableField, true);
                        }
                        spinner.Visible = false;
                        rerunButton.Sensitive = true;
                        rerunButton.Label = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decrypt("[", "x\u001EÎ\u0019ì'"), 0, false);

                        if (error != null)
                        {
                            summaryTitleLabel.Text =
                                WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decrypt("~()#9:J/\u0013\ráÎàáùÄØØÌÆ\u0095®µµÌ®\u0095\u0099\u009Btdw^P[_Er*+4?\u0005%\n\u0005\u000Eåì÷", "lðéò\u007Fx»Wj"), 0, false);
                        }
                        else
                        {
                            timestampLabel.Text = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decrypt("2fjQ\u007F\u007FQi", "¡tï\u0010 \u0089K"), new string[] { System.DateTime.Now.ToString(Decrypt("M", "+½bßq·Z\u001E£v")) });
                            countLabel.Text = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decrypt("\u0094¾¿\u0089\u0083\u0094ÔFhdvWKXV]3!;/\u000E\u0007\n\u001CWÎòã÷ùÑå×ñÌµ¸±¨¤\u0086\u0085\u0099\u009AThenK[YYY\u0008-=/\0\u0004=\u0013\u000EëççíÉÈÀ", "V[\"üÑÙC÷"), new string[] { result.Item1.Count.ToString() });
                            summaryTitleLabel.Text = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decrypt("Cm\u0094Æ\u0095FtM#i!:di", "ä(Ê¯,ÍÕ"), 0, false);
                            if (result.Item1.Count == 0)
                            {
                                summaryTextLabel.Text = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decrypt("sW$ <=O,\u000E\u0002\u001CÍåæüÇÕÇÁÅ\u0090©°¶ñ¨\u0082½\u0088p\u007FtkYIXZ_\u0010,!\"7\u0017\u0005\u001D\u001DÌéáãüÈù×Ê¯«»¡µ\u008C\u0084", "\u00ADYRÝv\u0094BúÒ"), 0, false);
                            }
                            else
                            {
                                summaryTextLabel.Text = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(Decrypt("{/,84\u0005G4\u0016\näÅýîÄÏÝßÉ½\u0098±¸\u008EÉ½\u0090\u0090ahfXNn]FI&", ""), 0, false);
                            }

                            if (result.Item2.Count > 0)
                            {
                                warningsHeaderLabel.Visible = true;
                                warningsLabel.Visible = true;
                                warningsLabel.Text = string.Join(
                                    System.Environment.NewLine,
                                    result.Item2.Select(warning => Decrypt("\u20FAÿ", "Éiþ¦G#Ñ0ï")
                                                                             + warning));
                            }
                        }
                    }, true);
                }
            });
        }

        private static string Decrypt(string text, string key)
        {
            char seed = (char) (key[0] + key[1] +
                                key[2] + key[3]);

            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] =
                    (char) (chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Handles the selection change of the result list.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnSelectionChanged(object sender, System.EventArgs e)
        {
            int selectedRow = resultList.SelectedRow;
            if (selectedRow == -1)
            {
                return;
            }

            if (!resultStore.GetValue(selectedRow, selectableField))
            {
                return;
            }

            WelreLio._xxxxx_____xx_xx__x_xxxx._xx_xxx___xxx_x_x_x____x._xxxxx_x__x__xxxx__xx_ issue =
                resultStore.GetValue(selectedRow,
                    issueField);

            detailTitleLabel.Text = issue.____xx_x__xx_x____xxxx;
            detailDescriptionLabel.Text = issue._x__x_x_x_x_____xx_xxx_x;
            actionBox.Clear();

            if (issue.__x__x__xx_x_x__xxxx_x != null)
            {
                Xwt.Button firstActionButton = new Xwt.Button();
                firstActionButton.Label = issue.__x__x__xx_x_x__xxxx_x.
                    ___xxx__xxxxxx__xx_x_;
                firstActionButton.Clicked += (buttonSender, buttonArgs) =>
                {
                    issue.__x__x__xx_x_x__xxxx_x.
                        _xxxxxx____x_x_xxx_xx__x();
                };
                actionBox.PackStart(firstActionButton);
            }

            if (issue._xx_x_xxxxx_x_xxx_xx_xx_ != null)
            {
                Xwt.Button secondActionButton = new Xwt.Button();
                secondActionButton.Label = issue._xx_x_xxxxx_x_xxx_xx_xx_.
                    ___xxx__xxxxxx__xx_x_;
                secondActionButton.Clicked +=
                    (buttonSender, buttonArgs) =>
                    {
                        issue._xx_x_xxxxx_x_xxx_xx_xx_.
                            _xxxxxx____x_x_xxx_xx__x();
                    };
                actionBox.PackStart(secondActionButton);
            }

            if (window == null)
            {
                return;
            }

            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x___xxxxx________x_x__x target =
                issue.__x_xxxxxxxx_xxx___x_x__;

            if (target is WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx sourceTarget)
            {
                window._x_xx_____x__x_xx_xx_xx_
                    ._x_x_xx__xxxx_xxx_x_____(new WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.___xxxx__xx_______xxxx_(
                        sourceTarget.SourceId,
                        sourceTarget.SourceType,
                        unchecked((WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.__x_x___x_xx_xx_x_xx_x)(-1))));
            }
            else if (target is WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x attachmentTarget)
            {
                window._x_xx_____x__x_xx_xx_xx_
                    ._x_x_xx__xxxx_xxx_x_____((WelreLio.Core.Model.IAttachmentSource)attachmentTarget);
            }
            else if (target is WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.___xxxx___x_x_xxx_x__x__ otherAttachmentTarget)
            {
                window._x_xx_____x__x_xx_xx_xx_
                    ._x_x_xx__xxxx_xxx_x_____((WelreLio.Core.Model.IAttachmentSource)otherAttachmentTarget);
            }
            else if (target is WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.__x_xxx_x____xx_xx_x_x itemTarget)
            {
                window._____xxx_xxx_xxx_x_x__x_(itemTarget);
            }
        }

        #endregion

        private static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger
            Log = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_
                ._x____xxxx_xxxx__x___.GetLogger(Decrypt("xx_xxx", "×,,ÕÎ\u001D\u000BË8¡Lz\u007FºóÆB\u0095"));

        private static readonly System.TimeSpan MinimumDuration = System.TimeSpan.FromSeconds(1);

    }

    #endregion
}
