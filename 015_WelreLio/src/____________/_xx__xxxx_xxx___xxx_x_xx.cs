/*
 * Edits a recurrence rule in a popup. The constructor builds every widget, copies the incoming
 * rule into them, and then lays out only the rows that fit the chosen frequency. Most edits go
 * through 値_変更 or 曜日_切り替え into UIからデータに反映, which rebuilds _今回の値 from the widgets and refreshes the
 * summary text. Frequency and end-condition changes go through ウィジェットの構成 instead, which re-reads
 * the widgets and then rebuilds the table. The _構築済み flag keeps the handlers from reading
 * half-filled widgets during construction. On dispose, the final rule is handed to the completion
 * callback unless 既に再利用している事を記録する was called first.
 */
using System;
using System.Collections.Generic;
using WelreLio.コア;
using Xwt;
using Xwt.Drawing;
using 繰り返しデータ = WelreLio.コア.繰り返し設定.繰り返しルール.値;
using 頻度種別 = WelreLio.コア.繰り返し設定.頻度;
using 月内指定 = WelreLio.コア.繰り返し設定.月内指定;
using 終了条件 = WelreLio.コア.繰り返し設定.終了条件;

namespace WelreLio.ユーザーインターフェイス
{
    /// <summary>
    ///     繰り返し設定用ポップアップアプレット
    /// </summary>
    public class 繰り返し : ポップアップアプレット, CancellableDialog
    {
        #region Fields

        /// <summary>
        /// Popup size in pixels. 高さ_ is the height for the daily and yearly layouts, weekly and
        /// monthly add 行間_ for their extra row, and no repetition uses 最小の高さ_.
        /// </summary>
        private const int 幅_ = 370;
        private const int 高さ_ = 225;
        private const int 最小の高さ_ = 95;
        private const int 行間_ = 25;
        /// <summary>
        /// Count shown in the count entry when the incoming rule does not end after a count.
        /// </summary>
        private const int 既定の回数_ = 5;
        /// <summary>
        /// Subtracted from the computed height on Mac only.
        /// </summary>
        private const int 高さ補正_ = 20;

        /// <summary>
        /// Stays false until the constructor has filled the widgets from the incoming rule. While
        /// it is false, UIからデータに反映 and ウィジェットの構成 return immediately.
        /// </summary>
        private bool _構築済み;

        private Table _内容テーブル;

        private Label _頻度_ラベル;
        private Label _間隔_ラベル;
        private Label _開始_ラベル;
        private Label _終了_ラベル;
        private Label _曜日選択_ラベル;
        private Label _週指定_ラベル;
        private Label _概要_ラベル;
        private 日付選択 _開始日;
        private Label _概要;
        private ComboBox _頻度;
        private ComboBox _間隔;
        private Label _単位_ラベル;
        private HBox _間隔_パネル;
        private RadioButtonGroup _繰り返し回数のグループ;
        private RadioButton _繰り返し_無限;
        private RadioButton _繰り返し_繰り返し回数;
        private RadioButton _繰り返し_終了日;
        private TextEntry _回数_入力;
        private 日付選択 _終了日;
        private VBox _終了日パネル;
        private HBox _曜日_パネル;
        private HBox _週指定_パネル;
        private RadioButtonGroup _週指定_グループ;
        private RadioButton _週指定_日付;
        private RadioButton _週指定_曜日;

        /// <summary>
        /// Set by 既に再利用している事を記録する; when it is true, Dispose skips the completion callback.
        /// </summary>
        private bool _通知禁止中;
        private Action<繰り返しデータ> _完了;
        /// <summary>
        /// Working rule. UIからデータに反映 replaces it with a new object on each edit, and Dispose passes
        /// it to _完了.
        /// </summary>
        private 繰り返しデータ _今回の値;
        readonly List<Widget> _通知除外 = new List<Widget>();
        /// <summary>
        /// Maps each weekday to its checkbox. Weekly days are collected from it, and the incoming
        /// weekdays are shown through it.
        /// </summary>
        readonly Dictionary<DayOfWeek, CheckBox> _曜日 = new Dictionary<DayOfWeek, CheckBox>();

        #endregion

        #region Constructors

        public 繰り返し(Widget 依存つノード, 繰り返しデータ 前回値, Action<繰り返しデータ> 完了)
            : base(依存つノード)
        {
            _今回の値 = 前回値;
            _完了 = 完了;

            // The order matters here. Widgets must exist before データからUIに反映 writes to them, and
            // _構築済み is still false during that step, so change events raised while filling the
            // widgets cannot overwrite _今回の値 with partly set values.
            ウィジェットの配置();
            データからUIに反映();

            _構築済み = true;
            // Only now are the widgets read back into _今回の値 and the table filled for the chosen
            // frequency.
            ウィジェットの構成();
        }

        #endregion

        #region Methods

        private void ウィジェットの配置()
        {
            Width = 幅_;
            Height = 高さ_;
            Padding = 0;

            // ウィジェットの構成 empties and refills this table, so the widgets are created once here and
            // only attached there.
            _内容テーブル = new Table { Margin = 10 };
            _通知除外.Add(_内容テーブル);
            var 外枠 = new VBox { Margin = 10 };
            外枠.PackStart(_内容テーブル);
            Content = 外枠;

            // Each field label is a translated text followed by a second 復号 result, shown in bold.
            _頻度_ラベル = new 標準ラベル(ユーザー言語.翻訳(復号("§\u0093ol|~p@\u0002a_\"==$8\n\u0008\u0017WÒâþðý×Ù", "\u008DIc¹¤7\u001EB"), 0, false) + 復号("â", "\\b+î\u001Ee\u009DT>êØ¸§"));
            _頻度_ラベル.Font = _頻度_ラベル.Font.WithWeight(FontWeight.Bold);
            _頻度 = new 標準コンボボックス();
            // Each item's value is the frequency enum itself, so UIからデータに反映 can cast SelectedItem
            // straight back to 頻度種別.
            _頻度.Items.Add(頻度種別.なし, ユーザー言語.翻訳(復号("ÇóÌÍÃßÓ¡å\u0080¼\u0083\u0092\u009C\u0087\u0099jhw7nBXPN", "Ò>,VHu"), 0, false));
            _頻度.Items.Add(頻度種別.毎日, ユーザー言語.翻訳(復号("\u007F[T%+';9M8\u0014\u001B\nôÿñõÁÌ\u009Eóß¬\u00A0ª", "ðìOý\u0097ô\u009F9h×Õ"), 0, false));
            _頻度.Items.Add(頻度種別.毎週, ユーザー言語.翻訳(復号("Y}vGEYY[k\u001E69\u0014\u001A\u001D\u0013\u0013çî¼ÎÅÂÅÙÅ", "¹E\u000B\u0003\u000C¬\\C"), 0, false));
            _頻度.Items.Add(頻度種別.毎月, ユーザー言語.翻訳(復号("GsLMC_S!e\0<\u0003\u0012\u001C\u0007\u0019íéô¶ÒÉÃÀÓ®°", "(\u001AdlH\u0095"), 0, false));
            _頻度.Items.Add(頻度種別.毎年, ユーザー言語.翻訳(復号("", ""), 0, false));
            // A frequency change alters which rows exist, so it goes through 構成_変更 rather than
            // 値_変更.
            _頻度.SelectionChanged += 構成_変更;

            _間隔_ラベル = new 標準ラベル(ユーザー言語.翻訳(復号("", "\u001A8TumÍ}-\ræn\u0088"), 0, false) + 復号("C", ""));
            _間隔_ラベル.Font = _間隔_ラベル.Font.WithWeight(FontWeight.Bold);
            _間隔 = new 標準コンボボックス();
            _間隔.SelectionChanged += 値_変更;
            // Interval choices run from 1 to 30. The item values are ints, which matches the cast
            // in UIからデータに反映.
            for (int 数 = 1; 数 <= 30; 数++)
            {
                _間隔.Items.Add(数);
            }
            _単位_ラベル = new 標準ラベル();
            _間隔_パネル = new HBox();
            _間隔_パネル.PackStart(_間隔);
            _間隔_パネル.PackStart(_単位_ラベル);

            _曜日選択_ラベル = new 標準ラベル(ユーザー言語.翻訳(復号("\u000B\u000F\0\u0011\u0017ëçõ¹ÌÀÏÆÈ³\u00AD¡µ¸Ê¹\u0097\u0089di{Ys", ""), 0, false) + 復号("Æ", "J\u0080\u007F²üCÈ"));
            _曜日選択_ラベル.Font = _曜日選択_ラベル.Font.WithWeight(FontWeight.Bold);
            var 日曜 = new 標準チェックボックス(ユーザー言語.翻訳(復号("ìÖ«¨¸²\u008C\u008CÞ¥\u009BexfiGGSR\u0010\u0003%!)\u0015$\n\u0002\táùÁìÎÃÏÌ", ",c8ðM\u0007Ü"), 0, false));
            // Every weekday box shares 曜日_切り替え, which keeps at least one day checked.
            日曜.Toggled += 曜日_切り替え;
            _曜日.Add(DayOfWeek.Sunday, 日曜);
            var 月曜 = new 標準チェックボックス(ユーザー言語.翻訳(復号("", "_ð\u0084°é\""), 0, false));
            月曜.Toggled += 曜日_切り替え;
            _曜日.Add(DayOfWeek.Monday, 月曜);
            var 火曜 = new 標準チェックボックス(ユーザー言語.翻訳(復号("{_P!';7\u0005I<\u0010\u001FöøãýñÅÈ\u009Aý«»££\u0092\u0080\u0098\u0087\u009Fp]ermAMJ", "lÛj|\u0018"), 0, false));
            火曜.Toggled += 曜日_切り替え;
            _曜日.Add(DayOfWeek.Tuesday, 火曜);
            var 水曜 = new 標準チェックボックス(ユーザー言語.翻訳(復号("ÜæûøÈÂÜÜî\u0095«¶©\u0091\u0098\u0094\u0096cb SuQYEtZ291)5\u000C\u0014\u0019\u001Böèòã", "YðÏnfM*\u0080¥\u008Dø³Ü"), 0, false));
            水曜.Toggled += 曜日_切り替え;
            _曜日.Add(DayOfWeek.Wednesday, 水曜);
            var 木曜 = new 標準チェックボックス(ユーザー言語.翻訳(復号("HJGTTV((z\t\u0007\n\u0005\u0005\u000Càâðÿ\u008FîÆÄÎ°\u0087·\u00AD\u0094\u0082\u009C¡\u0094qya}A^", "¾Õ\u009Déð\u0005["), 0, false));
            木曜.Toggled += 曜日_切り替え;
            _曜日.Add(DayOfWeek.Thursday, 木曜);
            var 金曜 = new 標準チェックボックス(ユーザー言語.翻訳(復号("'\u0013ìíãÿóÁ\u0085àÜ£²¼§¹\u008D\u0089\u0094ÖFn|fhoOELZ4\u000B&2\u0006\u0008\t", "\ri\\\u00A0-\u00087> °§"), 0, false));
            金曜.Toggled += 曜日_切り替え;
            _曜日.Add(DayOfWeek.Friday, 金曜);
            var 土曜 = new 標準チェックボックス(ユーザー言語.翻訳(復号("", "L\u0017X¾²\r\u0088À5"), 0, false));
            土曜.Toggled += 曜日_切り替え;
            _曜日.Add(DayOfWeek.Saturday, 土曜);
            _曜日_パネル = new HBox();
            _曜日_パネル.PackStart(日曜);
            _曜日_パネル.PackStart(月曜);
            _曜日_パネル.PackStart(火曜);
            _曜日_パネル.PackStart(水曜);
            _曜日_パネル.PackStart(木曜);
            _曜日_パネル.PackStart(金曜);
            _曜日_パネル.PackStart(土曜);

            _週指定_ラベル = new 標準ラベル(ユーザー言語.翻訳(復号("_{tEKG[Ym\u00184;*\u0014\u001F\u0011\u0015áì¾ÅûÕÉÒÎ\u0083±", "ØÔ·¥`\r+N©\nöàí\u008B"), 0, false) + 復号("*", ""));
            _週指定_ラベル.Font = _週指定_ラベル.Font.WithWeight(FontWeight.Bold);
            _週指定_グループ = new RadioButtonGroup();
            _週指定_グループ.ActiveRadioButtonChanged += 値_変更;
            // The Tag of each radio button carries the enum that UIからデータに反映 casts back into the
            // rule.
            _週指定_日付 = new 標準ラジオボタン
            {
                Label = ユーザー言語.翻訳(復号("»\u009F\u0090``ztD\u0006}S^19 <\u000E\u0004\u000B[8âóÞþÒÉÃÀÓ", "3ÄÂ5\u0088.J\u008FéÖx¼\u0097"), 0, false),
                Group = _週指定_グループ,
                Tag = 月内指定.日付
            };
            _週指定_曜日 = new 標準ラジオボタン
            {
                Label = ユーザー言語.翻訳(復号("¥\u0091mbb|rF\u0004c]\\3?&>\u000C\n\u0015Y:äõÜüöÍÊÝ", ""), 0, false),
                Group = _週指定_グループ,
                Tag = 月内指定.曜日
            };
            _週指定_パネル = new HBox();
            _週指定_パネル.PackStart(_週指定_日付);
            _週指定_パネル.PackStart(_週指定_曜日);

            _開始_ラベル = new 標準ラベル(ユーザー言語.翻訳(復号("", "\u0087xèÛL÷ü\u0014u¬Bù\u0017·Ö¥Ù\u000C"), 0, false) + 復号("°", "\u0081`è¿\u008D"));
            _開始_ラベル.Font = _開始_ラベル.Font.WithWeight(FontWeight.Bold);
            // 36500 selectable days is about a hundred years of range.
            _開始日 = new 日付選択 { 選択可能日数 = 36500 };
            _開始日.WidthRequest = 100;
            _開始日.値変更 += 値_変更;

            _終了_ラベル = new 標準ラベル(ユーザー言語.翻訳(復号("", "@HpPæIì\u0086\u009AQ"), 0, false) + 復号("Ü", "¶\u001Dñ!\niÌKiG"));
            _終了_ラベル.Font = _終了_ラベル.Font.WithWeight(FontWeight.Bold);
            _繰り返し回数のグループ = new RadioButtonGroup();
            // Switching the end condition re-runs ウィジェットの構成, so the count entry and the end-date
            // picker are each enabled only for their own option.
            _繰り返し回数のグループ.ActiveRadioButtonChanged += 構成_変更;
            _繰り返し_無限 = new 標準ラジオボタン
            {
                Label = ユーザー言語.翻訳(復号("3\u0007\u0018\u0019ïãÿý±ôÈ×Î°»µ¹½\u0080Â½\u009Ftlb", ""), 0, false),
                Group = _繰り返し回数のグループ,
                Tag = 終了条件.無期限
            };
            _繰り返し_繰り返し回数 = new 標準ラジオボタン
            {
                Label = ユーザー言語.翻訳(復号("", "s\u000E\u000C;\u0015!>O\u000CúxN"), 0, false),
                Group = _繰り返し回数のグループ,
                Tag = 終了条件.回数
            };
            _繰り返し_終了日 = new 標準ラジオボタン
            {
                Label = ユーザー言語.翻訳(復号("", ""), 0, false),
                Group = _繰り返し回数のグループ,
                Tag = 終了条件.終了日
            };
            _回数_入力 = new 標準テキスト入力();
            _回数_入力.WidthRequest = 30;
            // The count is parsed again on every keystroke.
            _回数_入力.Changed += 値_変更;
            _終了日 = new 日付選択 { 選択可能日数 = 36500 };
            _終了日.値変更 += 値_変更;
            _終了日パネル = new VBox();
            var 回数の行 = new HBox();
            var 終了日の行 = new HBox();
            回数の行.PackStart(_繰り返し_繰り返し回数);
            回数の行.PackStart(_回数_入力);
            回数の行.PackStart(new 標準ラベル(ユーザー言語.翻訳(復号("", "\u0080\u0005bÒ%"), 0, false)));
            終了日の行.PackStart(_繰り返し_終了日);
            終了日の行.PackStart(_終了日);
            _終了日パネル.PackStart(_繰り返し_無限);
            _終了日パネル.PackStart(回数の行);
            _終了日パネル.PackStart(終了日の行);

            _概要_ラベル = new 標準ラベル(ユーザー言語.翻訳(復号("¢\u0094hi\u007FsOM\u0001dX'> +\u0005\t\r\u0010RÐÿüõþÔÔ", "0\u008A\u0099¢X/"), 0, false) + 復号("E", "®Y2Eñ"));
            _概要_ラベル.Font = _概要_ラベル.Font.WithWeight(FontWeight.Bold);
            _概要 = new 標準ラベル { Wrap = WrapMode.Word };
            _概要.Font = _概要.Font.WithWeight(FontWeight.Bold);

            Shown += 表示時;

            // Activating the buttons in turn leaves each group with an active button, the later
            // one of each pair. This holds until データからUIに反映 sets the real choice. UIからデータに反映 reads
            // _週指定_グループ.ActiveRadioButton without a null check.
            _繰り返し_無限.Active = true;
            _繰り返し_繰り返し回数.Active = true;
            _週指定_日付.Active = true;
            _週指定_曜日.Active = true;
        }

        private void 表示時(object sender, EventArgs e)
        {
            // Tab order follows the visual order of all rows, including rows that the current
            // frequency leaves out of the table.
            ウィジェット補助.フォーカス順.設定(new Widget[]
            {
                _頻度,
                _間隔,
                _曜日[DayOfWeek.Sunday],
                _曜日[DayOfWeek.Monday],
                _曜日[DayOfWeek.Tuesday],
                _曜日[DayOfWeek.Wednesday],
                _曜日[DayOfWeek.Thursday],
                _曜日[DayOfWeek.Friday],
                _曜日[DayOfWeek.Saturday],
                _週指定_日付,
                _週指定_曜日,
                _開始日,
                _繰り返し_無限,
                _繰り返し_繰り返し回数,
                _回数_入力,
                _繰り返し_終了日,
                _終了日
            });
        }

        private void 曜日_切り替え(object sender, EventArgs e)
        {
            // Scans all seven boxes. If the toggle just cleared the last checked day, the sender
            // is switched back on, so at least one weekday stays checked.
            bool いずれか選択 = false;
            foreach (var pair in _曜日)
            {
                いずれか選択 = いずれか選択 || pair.Value.State == CheckBoxState.On;
            }
            if (!いずれか選択)
            {
                (sender as CheckBox).State = CheckBoxState.On;
            }
            UIからデータに反映();
        }

        private void 値_変更(object sender, EventArgs e)
        {
            UIからデータに反映();
        }

        private void 構成_変更(object sender, EventArgs e)
        {
            ウィジェットの構成();
        }

        private void ウィジェットの構成()
        {
            if (!_構築済み) return;

            // Reads the widgets first, so the layout below uses the frequency just chosen rather
            // than the previous one.
            UIからデータに反映();
            _内容テーブル.Clear();

            // Height starts at the default and is adjusted per frequency. For example, weekly adds
            // one row, giving 225 + 25 = 250, which becomes 250 − 20 = 230 on Mac.
            var 高さ = 高さ_;
            var 行 = 0;
            _内容テーブル.Add(_頻度_ラベル, 0, 行, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
            _内容テーブル.Add(_頻度, 1, 行, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);

            // With no repetition, only the frequency and summary rows remain, at the minimum
            // height.
            if (_今回の値.頻度 == 頻度種別.なし)
            {
                高さ = 最小の高さ_;
            }
            else
            {
                行++;
                _内容テーブル.Add(_間隔_ラベル, 0, 行, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
                _内容テーブル.Add(_間隔_パネル, 1, 行, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
                if (_今回の値.頻度 == 頻度種別.毎日)
                {
                    _単位_ラベル.Text = ユーザー言語.翻訳(復号("FpMBB\\R&d\u0003=<\u0013\u001F\u0006\u001Eìêõ¹ÚÄÕÀ", "ÂåÜ\u008C¢.Õþ»S.?è"), 0, false);
                }
                else if (_今回の値.頻度 == 頻度種別.毎週)
                {
                    _単位_ラベル.Text = ユーザー言語.翻訳(復号("(êçôôöÈÈ\u009Aé§ª¥¥¬\u0080\u0082\u0090\u009F,^uruV", "Gª\u00A0é£J\u000CW"), 0, false);
                    行++;
                    _内容テーブル.Add(_曜日選択_ラベル, 0, 行, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
                    _内容テーブル.Add(_曜日_パネル, 1, 行, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
                    高さ += 行間_;
                }
                else if (_今回の値.頻度 == 頻度種別.毎月)
                {
                    _単位_ラベル.Text = ユーザー言語.翻訳(復号("", ""), 0, false);
                    行++;
                    _内容テーブル.Add(_週指定_ラベル, 0, 行, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
                    _内容テーブル.Add(_週指定_パネル, 1, 行, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
                    高さ += 行間_;
                }
                else if (_今回の値.頻度 == 頻度種別.毎年)
                {
                    _単位_ラベル.Text = ユーザー言語.翻訳(復号(";\u001F\u0010áçû÷Å\u0089üÐß¶¸£½±\u0085\u0088Ú¢fkck", "\u0019\u0091!£Â°vã"), 0, false);
                }

                行++;
                _内容テーブル.Add(_開始_ラベル, 0, 行, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
                _内容テーブル.Add(_開始日, 1, 行, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);

                行++;
                _内容テーブル.Add(_終了_ラベル, 0, 行, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Start);
                _内容テーブル.Add(_終了日パネル, 1, 行, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
            }

            行++;
            _内容テーブル.Add(_概要_ラベル, 0, 行, 1, 1, false, false, WidgetPlacement.End, WidgetPlacement.Center);
            _内容テーブル.Add(_概要, 1, 行, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);

            // Only the input belonging to the chosen end condition is editable.
            _回数_入力.Sensitive = _今回の値.終了 == 終了条件.回数;
            _終了日.Sensitive = _今回の値.終了 == 終了条件.終了日;

            Height = 環境.Macである ? 高さ - 高さ補正_ : 高さ;

            // Repositions the popup after a height change once it is on screen; during
            // construction it is not yet visible.
            if (Visible) 位置を合わせる(Screen);
        }

        private void UIからデータに反映()
        {
            if (!_構築済み) return;

            // Builds a fresh rule each time, so the weekdays and other fields reflect only what
            // the widgets show now.
            _今回の値 = new 繰り返しデータ();
            _今回の値.頻度 = (頻度種別)_頻度.SelectedItem;
            _今回の値.間隔 = (int)_間隔.SelectedItem;
            // If no end radio is active, the rule falls back to no end.
            if (_繰り返し回数のグループ.ActiveRadioButton != null)
            {
                _今回の値.終了 = (終了条件)_繰り返し回数のグループ.ActiveRadioButton.Tag;
            }
            else
            {
                _今回の値.終了 = 終了条件.無期限;
            }

            if (_今回の値.終了 == 終了条件.回数)
            {
                if (int.TryParse(_回数_入力.Text, out var 回数))
                {
                    // Counts below 1 are raised to 1; for example, 0 or -3 become 1.
                    回数 = 回数 < 1 ? 1 : 回数;
                    _今回の値.回数 = 回数;
                }
                else
                {
                    // Unparsable text is not used. Instead, the entry is overwritten with the
                    // count string of the new rule.
                    _回数_入力.Text = _今回の値.回数.ToString();
                }
            }
            else if (_今回の値.終了 == 終了条件.終了日)
            {
                // The end is stored in UTC as one second before the same clock time on the next
                // day. A picker value at local midnight becomes 23:59:59 of that day, so the
                // chosen end date itself is included.
                _今回の値.終了日 = _終了日.値.ToUniversalTime().AddDays(1).AddSeconds(-1);
            }

            _今回の値.月の指定 = (月内指定)_週指定_グループ.ActiveRadioButton.Tag;
            _今回の値.開始日 = _開始日.値;

            // Weekday checkboxes only feed the rule when the frequency is weekly.
            if (_今回の値.頻度 == 頻度種別.毎週)
            {
                foreach (var pair in _曜日)
                {
                    if (pair.Value.State == CheckBoxState.On)
                    {
                        _今回の値.曜日.Add(pair.Key);
                    }
                }
            }

            // For a monthly rule by weekday, both the week number and the weekday come from the
            // start date.
            if (_今回の値.頻度 == 頻度種別.毎月 && _今回の値.月の指定 == 月内指定.曜日)
            {
                var 開始日 = _開始日.値;
                // Days 1–7 give week 1 and days 8–14 give week 2. Day 15 gives 14 / 7 + 1 = 3, and
                // day 30 gives 29 / 7 + 1 = 5.
                var 第何週 = (開始日.Day - 1) / 7 + 1;
                // A fifth week (days 29–31) is stored as -1 rather than 5, so only 1–4 or -1 reach
                // the rule.
                if (第何週 == 5)
                {
                    第何週 = -1;
                }
                _今回の値.第何週 = 第何週;
                _今回の値.曜日.Add(_開始日.値.DayOfWeek);
            }

            // The summary is recomputed from the new rule after every edit.
            _概要.Text = _今回の値.説明文(_開始日.値);
        }

        private void データからUIに反映()
        {
            _開始日.値 = _今回の値.開始日;

            _頻度.SelectedItem = _今回の値.頻度;
            _間隔.SelectedItem = _今回の値.間隔;

            _繰り返し_無限.Active = _今回の値.終了 == 終了条件.無期限;
            _繰り返し_繰り返し回数.Active = _今回の値.終了 == 終了条件.回数;
            _繰り返し_終了日.Active = _今回の値.終了 == 終了条件.終了日;
            if (_繰り返し_繰り返し回数.Active)
            {
                _回数_入力.Text = _今回の値.回数.ToString();
            }
            else
            {
                _回数_入力.Text = 既定の回数_.ToString();
            }
            if (_繰り返し_終了日.Active)
            {
                // The rule keeps the end in UTC, and the picker shows it in local time.
                _終了日.値 = _今回の値.終了日.Value.ToLocalTime();
            }
            else
            {
                // Without an end date, the picker starts at the rule's start date.
                _終了日.値 = _今回の値.開始日;
            }

            _週指定_曜日.Active = _今回の値.月の指定 == 月内指定.曜日;
            _週指定_日付.Active = _今回の値.月の指定 == 月内指定.日付;

            // An empty weekday set is filled with the start date's weekday. This changes _今回の値
            // itself and ensures at least one box is checked.
            if (_今回の値.曜日.Count == 0)
            {
                _今回の値.曜日.Add(_今回の値.開始日.DayOfWeek);
            }
            foreach (var pair in _曜日)
            {
                pair.Value.State = _今回の値.曜日.Contains(pair.Key) ? CheckBoxState.On : CheckBoxState.Off;
            }
        }

        /// <summary>
        /// Call this before disposing when the result should not be delivered; Dispose then skips
        /// _完了.
        /// </summary>
        public void 既に再利用している事を記録する()
        {
            _通知禁止中 = true;
        }

        private static string 復号(string 暗号文, string 鍵)
        {
            // The base is the sum of the four leading key characters, truncated to a char. Each
            // character is XORed with (base + 7 × index) % 255, since % binds tighter than ^. For
            // example, a base of 300 at index 2 gives 314 % 255 = 59. Applying it twice with the
            // same key restores the input.
            char 基数 = (char)(鍵[0] + 鍵[1] + 鍵[2] + 鍵[3]);
            char[] 文字 = 暗号文.ToCharArray();
            for (int i = 0; i < 文字.Length; i++)
            {
                文字[i] = (char)(文字[i] ^ (基数 + i * 7) % 255);
            }
            return new string(文字);
        }

        protected override void Dispose(bool disposing)
        {
            // Delivers the last rule built by UIからデータに反映 to the caller, then lets the base class
            // release its resources.
            if (!_通知禁止中)
            {
                _完了.Invoke(_今回の値);
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Cancellable 実装

        /// <summary>
        /// Returns the calendar areas reported by the two date pickers, so clicks inside them do
        /// not dismiss the popup.
        /// </summary>
        public override IEnumerable<Rectangle> DoNotDismissInsideRects
        {
            get
            {
                if (_開始日.日付_カレンダー位置.HasValue) yield return _開始日.日付_カレンダー位置.Value;
                if (_終了日.日付_カレンダー位置.HasValue) yield return _終了日.日付_カレンダー位置.Value;
            }
        }

        public override bool CanClose
        {
            get
            {
                // Closing is refused while either combo box's list is open.
                return !_頻度.IsDropDownOpen && !_間隔.IsDropDownOpen;
            }
        }

        #endregion
    }
}
