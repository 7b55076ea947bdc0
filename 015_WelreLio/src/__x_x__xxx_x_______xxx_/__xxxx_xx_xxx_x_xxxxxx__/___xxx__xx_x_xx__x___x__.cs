/*
 * Shows a resizable window that lists items fetched from a provider for one brain, and shows
 * details for the selected item. Reload runs each time the window is shown and each time refresh
 * is clicked. It shows a placeholder row and a spinner, then fetches on a background task that
 * lasts at least one second, and applies the results on the UI thread. OnSelectionChanged fills
 * the details pane and action buttons for the selected item. When an owner was given, it also
 * passes the item's attachment value to that owner according to its type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using WelreLio._x__x_xx___x___xxx__xxx_;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
using WelreLio._x__x__xxx_x_____x___xxx______xxxx___x___x_x_x._x_xx___x____x_x_____xx;
using WelreLio._x_x_x_x_x___xxx__xx_x_._x_x___xxx__xx_x_x_xx__;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____;
using Xwt;

namespace WelreLio.__x_x__xxx_x_______xxx_.__xxxx_xx_xxx_x_xxxxxx__ {
	
	sealed class ___xxx__xx_x_xx__x___x__ : __x__xx_x__xxx_x__xxx {
	
		static readonly ILogger Log = _x___xxxx_x_____xxx.GetLogger(Decode("ØûÿãÚÎßÓê\u008F·ª\u008B\u0093\u0081\u0085Ò@bsuO@]\u001Bx\">0\u00111\u0012\u0008\u0013\tëýéÓ÷ÄÀÜÝ", "\u0092\u0094&?\u00A0Æ8Ý8¨¡Ì"));
		/// <summary>
		/// Keeps the spinner visible for at least this long, even when the provider returns at
		/// once.
		/// </summary>
		static readonly TimeSpan MinimumLoadTime = TimeSpan.FromSeconds(1);
		readonly DataField<__xx__x__xxxx_x_xx___xx> itemField = new DataField<__xx__x__xxxx_x_xx___xx>();
		readonly DataField<string> titleField = new DataField<string>();
		/// <summary>
		/// True for rows that hold a real item and false for the placeholder row that Reload adds
		/// while loading, so a click on the placeholder is ignored.
		/// </summary>
		readonly DataField<bool> isItemField = new DataField<bool>();
		readonly ListStore store;
		readonly VBox mainBox;
		readonly Button refreshButton;
		readonly __xx__x_x___x_xx__xx_xx_ spinner;
		readonly ListView listView;
		readonly Label timeLabel;
		readonly Label countLabel;
		readonly Label headingLabel;
		readonly Label summaryLabel;
		readonly Label itemTitleLabel;
		readonly Label itemDescriptionLabel;
		readonly HBox itemActionsBox;
		readonly Label messagesHeadingLabel;
		readonly Label messagesLabel;
		readonly __xx_x___x__x__xx__x_ provider;
		readonly _xxxx___x__x_xx_xxxxx__x owner;
		readonly _x_x_x_xxxx_xxxxx__xx_xx._x_x___xxx__xx_x_x_xx__ brain;
		/// <summary>
		/// Takes the brain from a member of the owner, so the attachment handling in
		/// OnSelectionChanged is available.
		/// </summary>
		public ___xxx__xx_x_xx__x___x__(_xxxx___x__x_xx_xxxxx__x owner): this(owner, owner.____x__x_________x__xx._xxx___x__x___xxxxxxxx_x) { }

		/// <summary>
		/// Without an owner, OnSelectionChanged fills in only the details pane and buttons and
		/// stops before the attachment switch.
		/// </summary>
		public ___xxx__xx_x_xx__x___x__(_x_x_x_xxxx_xxxxx__xx_xx._x_x___xxx__xx_x_x_xx__ brain): this(null, brain) { }

		___xxx__xx_x_xx__x___x__(_xxxx___x__x_xx_xxxxx__x owner, _x_x_x_xxxx_xxxxx__xx_xx._x_x___xxx__xx_x_x_xx__ brain) {
			this.owner = owner;
			this.brain = brain;
			provider = _x_x__x_xx_xx_xx__xx._x____xxxx_xx_x_xx_xx_x_._x_x__xxxx_x___xx_xxx__<__xx_x___x__x__xx__x_>();
			// The fields passed here are the only columns the store holds, so GetValue and
			// SetValue calls must use these same field objects.
			store = new ListStore(itemField, titleField, isItemField);
			listView = new ListView { DataSource = store };
			// Shows only the title column, with headers hidden, and keeps the item itself as
			// hidden row data.
			listView.Columns.Add("", new TextCellView(titleField));
			listView.SelectionChanged += OnSelectionChanged;
			listView.HeadersVisible = false;
			listView.HeightRequest = 200;
			listView.WidthRequest = 400;
			refreshButton = new ____xx_xxxxxx_____xxxxx();
			refreshButton.Clicked += (sender, e) => Reload();
			spinner = new __xx__x_x___x_xx__xx_xx_();
			timeLabel = new _x_xx___xxx___xx__xx_x();
			timeLabel.TextAlignment = Alignment.End;
			countLabel = new _x_xx___xxx___xx__xx_x();
			var headerBox = new HBox();
			headerBox.PackStart(refreshButton);
			headerBox.PackStart(spinner);
			// Only the time label expands, which pushes it to the right edge of the header row.
			headerBox.PackStart(timeLabel, true);
			itemTitleLabel = new _x_xx___xxx___xx__xx_x {
				Wrap = WrapMode.Word
			};
			itemTitleLabel.Font = itemTitleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			itemTitleLabel.MarginBottom = 5;
			itemDescriptionLabel = new _x_xx___xxx___xx__xx_x {
				Wrap = WrapMode.Word
			};
			itemActionsBox = new HBox();
			var detailsBox = new VBox {
				WidthRequest = 200
			};
			detailsBox.PackStart(itemTitleLabel);
			detailsBox.PackStart(itemDescriptionLabel);
			detailsBox.PackStart(itemActionsBox);
			var listBox = new HBox();
			listBox.PackStart(listView);
			// The details pane takes any extra width, while the list keeps its requested size.
			listBox.PackStart(detailsBox, true);
			mainBox = new VBox();
			mainBox.PackStart(headerBox);
			mainBox.PackStart(countLabel);
			mainBox.PackStart(listBox);
			var summaryBox = new VBox();
			mainBox.PackStart(summaryBox);
			headingLabel = new _x_xx___xxx___xx__xx_x();
			headingLabel.Font = headingLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			headingLabel.MarginBottom = 5;
			summaryLabel = new _x_xx___xxx___xx__xx_x();
			summaryBox.PackStart(headingLabel);
			summaryBox.PackStart(summaryLabel);
			messagesHeadingLabel = new _x_xx___xxx___xx__xx_x {
				Text = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("uQ^*\"3u&\u0008\u0004\u00167ëøöýÓÁÛÏî§ª¼÷¡\u0083\u008A\u009C\u0088md|xLjKFO\"-4+", "QNY8\u0096\n"), 0, false)
			};
			messagesHeadingLabel.Font = messagesHeadingLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			// Hidden until a load returns at least one message.
			messagesHeadingLabel.Visible = false;
			messagesHeadingLabel.MarginTop = 10;
			messagesLabel = new _x_xx___xxx___xx__xx_x {
				Visible = false
			};
			summaryBox.PackStart(messagesHeadingLabel);
			summaryBox.PackStart(messagesLabel);
			Width = 650;
			Content = mainBox;
			Resizable = true;
			Title = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("003#\"0))30/;$5$à÷ïûÕÉÎÔÓÆì¦·¦°¥¢¡ÝÑÒÎØÍÅÅÕ½ª¤£³¨»¤cmaegoninvZbtK@@@;BA@KdBZ", "%n+\u001F»ª\u0017ú\";"), new string[] { brain.__xx_xx_x__xx_xx__x_x_x_ });
			// Reloads on every show, so reopening the window always fetches fresh data.
			Shown += (sender, e) => Reload();
		}

		void Reload() {
			// Replaces any previous rows with one placeholder row whose isItemField is false.
			store.Clear();
			var placeholderRow = store.AddRow();
			store.SetValue(placeholderRow, titleField, _x__x__xx_______xxxxx__x.Translator.GetText(Decode("\r962\n\u000B]>àüîßóÐÎÕË©³·\u0086¿\u0082\u0084ß«cf`\\ojDaJP!?1(\u0011", "µ®ykÄ\r^I_ª0"), 0, false));
			store.SetValue(placeholderRow, isItemField, false);
			spinner.Visible = true;
			timeLabel.Text = "";
			countLabel.Text = "";
			itemTitleLabel.Text = "";
			itemDescriptionLabel.Text = "";
			itemActionsBox.Clear();
			headingLabel.Text = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("[OLXT%g\u00146*\u0004%\u001D\u000EäïýÿéÝøÑØ®é\u008A´¨\u0082£\u009F\u008Ce`||hZyRYQ", "ÕgW\u008Amu"), 0, false);
			summaryLabel.Text = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("ÃçôðÌÍ\u009FüÞ²¬\u009Dµ\u0096\u008C\u0097\u0085\u0097rtGxCG\u001E`V \"\09\0\u0006&\u0005>ëæâõÅÓË", ""), 0, false);
			refreshButton.Label = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("", ""), 0, false);
			// Stays disabled until the UI callback below finishes, so a second load cannot start
			// while one is running.
			refreshButton.Sensitive = false;
			messagesHeadingLabel.Visible = false;
			messagesLabel.Visible = false;
			Task.Run(new Action(() => {
				// Starts as two empty lists, so that if the provider throws, the finally block
				// still shows an empty list.
				var result = Tuple.Create(new List<__xx__x__xxxx_x_xx___xx>(), new List<string>());
				Exception error = null;
				var startTime = DateTime.UtcNow;
				try {
					// Item1 holds the items to list and Item2 holds messages to show below the
					// summary.
					result = provider._xxx_x_xx___x__x_x_x_(brain);
				} catch(Exception ex) {
					Log._xx_x___xx_xxxx_xx_x__x(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Decode("''-?W”<S˜<Š•Œˆ”rxR|P@T+&'t", "EZ²M´H\u00965Q") + string.Format("{0}", ex), Array.Empty<object>()), 0xb6);
					error = ex;
				} finally {
					var elapsed = DateTime.UtcNow - startTime;
					// Sleeps on the worker thread, not the UI thread. For example, if the load
					// took 0.3 seconds it sleeps 0.7 seconds; if it took 1.2 seconds it does not
					// sleep.
					if(elapsed < MinimumLoadTime)
						Thread.Sleep(MinimumLoadTime - elapsed);
					// Store and label changes must run on the UI thread, so they are queued here
					// from the background task.
					Application.Invoke(() => {
						// Removes the placeholder row before adding the fetched items.
						store.Clear();
						foreach(var item in result.Item1) {
							var row = store.AddRow();
							store.SetValue(row, itemField, item);
							store.SetValue(row, titleField, item._x__xxxx_x__x_xxx_xxxx_);
							store.SetValue(row, isItemField, true);
						}
						spinner.Visible = false;
						refreshButton.Sensitive = true;
						refreshButton.Label = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("023ýøôùÞ¸¯½«¬«", ""), 0, false);
						// After an error, only the heading changes and the method returns, so the
						// time, count and summary labels keep the values set at the start of
						// Reload, and messages stay hidden.
						if(error != null) {
							headingLabel.Text = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("Âäõ÷ÍÎ\u009Eóß±\u00AD\u009A´\u0095\u008D\u0088\u0084\u0094qu@y@F\u0001qX*. 0\u0003\"\u001C\u0007\u0013ñÆþÿøÃÉùÞ±º±°»", "\u00ADÐÅB\u00AD-7"), 0, false);
							return;
						}
						// Uses local time for display, although the elapsed time above is measured
						// in UTC.
						timeLabel.Text = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("\u008B¿¼\u0088\u0084\u0095×Ei{wTJ_W^2.:,\u000F\0\u000B\u001FV<éàä÷ÇÝÕÓê¬¡¶", ""), new string[] { DateTime.Now.ToString(Decode("\r", "ª\u0097¯y@ªH")) });
						countLabel.Text = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("ñÕ¢¦¾¿ñ¢\u008C\u0080\u009AJde}xTD@B\u0011*19p+\u0019\u001E\u0018äúÀðÔ×ØÇÜ³\u0081¡\u00A0²\u0087¸\u0094\u0089un||rDgPVJ'!\u0006>\u0011\u0006\u001C\u0002\nìãý", ""), new string[] { result.Item1.Count.ToString() });
						headingLabel.Text = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("})&\":;M.\u0010\u000C\u001EÏãàþÅÛÙÃÇ\u0096¯²´Ï¬\u008E\u0082\u009CLbg\u007FFZFBD\u0017(37#\u0008\u0003\u0005\u0010æþô", "P\u001B\u008D@\u0091"), 0, false);
						// Picks one summary text for an empty result and another for a non-empty
						// one.
						if(result.Item1.Count == 0) summaryLabel.Text = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("GcptpA\u0003pZ6(\u00199*\0\u000B\u0001\u0013õñÜõüÊ\u0085üÖ\u0089´½\u00A0¹\u0090¬\u009E\u008Dnc\\pmVCCQQ!\055\u0017\u0008\u001C%\u001BöãÿïÕÁÀØ", "é^^\\\u0011\\"), 0, false);
						else summaryLabel.Text = _x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "\u0081\u0084bÁýðÃc¤Ìq,"), 0, false);
						if(result.Item2.Count > 0) {
							messagesHeadingLabel.Visible = true;
							messagesLabel.Visible = true;
							// Prefixes each message and puts each one on its own line.
							messagesLabel.Text = string.Join(Environment.NewLine, result.Item2.Select(message => Decode("―\u001E", "") + message));
						}
					}, true);
				}
			}));
		}

		void OnSelectionChanged(object sender, EventArgs e) {
			var selectedRow = listView.SelectedRow;
			// A SelectedRow of -1 means no row is selected, for example after the store is
			// cleared.
			if(selectedRow == -1) return;
			// The placeholder row holds no item, so it is skipped here before itemField is read.
			if(!store.GetValue(selectedRow, isItemField)) return;
			var item = store.GetValue(selectedRow, itemField);
			itemTitleLabel.Text = item._x__xxxx_x__x_xxx_xxxx_;
			itemDescriptionLabel.Text = item._x___xx__xxxxx_x____x_;
			// Removes the buttons of the previously selected item before adding up to two new
			// ones.
			itemActionsBox.Clear();
			if(item._x_xx_x___xx_x_xxx__x_ != null) {
				var firstActionButton = new Button(item._x_xx_x___xx_x_xxx__x_._x__xx__xxxxxx___xx_____);
				// The handler captures this item, so the button still acts on it even after the
				// selection changes.
				firstActionButton.Clicked += (buttonSender, buttonArgs) => item._x_xx_x___xx_x_xxx__x_._xx__xx___xxxx_x_x_x__xx();
				itemActionsBox.PackStart(firstActionButton);
			}
			if(item.__x_x_x_x___x_____x_x_x_ != null) {
				var secondActionButton = new Button(item.__x_x_x_x___x_____x_x_x_._x__xx__xxxxxx___xx_____);
				secondActionButton.Clicked += (buttonSender, buttonArgs) => item.__x_x_x_x___x_____x_x_x_._xx__xx___xxxx_x_x_x__xx();
				itemActionsBox.PackStart(secondActionButton);
			}
			// Only the constructor that takes an owner sets it; with the brain-only constructor
			// the selection ends here.
			if(owner == null) return;
			// Cases are tested in order and the first type that matches wins; a value of any other
			// type, or null, is passed on to nothing.
			switch(item._x__x_x_xxx_xxxxxxx__x__) {
				// A cloud attachment is not passed as is; a new object is built from its SourceId,
				// its SourceType and a fixed third argument.
				case __x__xx_x__xx__xx__xx___ cloudAttachment: owner.____x__x_________x__xx.__xxx__x_xxx_x____x_xxxx(new __xx_xxx_xxx_x_xx_x__x_.__xx_x_xxx__xx__x_____x_(cloudAttachment.SourceId, cloudAttachment.SourceType, unchecked((__xx_xxx_xxx_x_xx_x__x_.____x_____xx_xx__xx_x_xx)(-1))));break;
				case __xx_____x_xx___x___xx_ normalAttachment: owner.____x__x_________x__xx.__xxx__x_xxx_x____x_xxxx(normalAttachment);break;
				case ___x________xxxxx__xx pictureAttachment: owner.____x__x_________x__xx.__xxx__x_xxx_x____x_xxxx(pictureAttachment);break;
				// Web links go to a different method on the owner than the other three attachment
				// types.
				case ____xxxx_x_x___xx_x__xx webLinkAttachment: owner._xx_x______xxxx__xx__(webLinkAttachment);break;
			}
		}

		/// <summary>
		/// XORs each character with (seed + 7 × index) % 255, where the seed is the sum of the
		/// key's first four characters. For example, a seed of 300 masks index 0 with 45 and index
		/// 1 with 52. Applying the same key twice gives back the input, since XOR undoes itself.
		/// </summary>
		static string Decode(string text, string key) {
			var seed = (char) (key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for(var i = 0; i < chars.Length; i++)
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}
}
