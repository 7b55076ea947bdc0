/*
 * Shows a dialog of properties for one brain session: its name, ID, owner, last sync time, counts
 * of thoughts, tags, links and entries, and storage sizes. BuildUi lays out an icon beside a
 * vertical list of headings and key/value rows. Some rows are filled at once; others show a
 * loading text and are filled later by a background task that marshals its query back to the UI
 * thread. The thought, tag and link rows store their counts in shared fields so that a ratio row
 * can be computed once all three have arrived. All label and format strings come from Unscramble.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Data;
using WelreLio.Common.Data.Collections;
using WelreLio.Common.Results;
using WelreLio.Core;
using WelreLio.Core.Accounts;
using WelreLio.Core.Statistics;
using WelreLio.Diagnostics;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop {
	public class BrainPropertiesWindow : DialogWindow {
		private const int IconSize = 100;

		private VBox contentBox;
		private Brain brain;
		private ImageView iconView;
		private BrainStatistics statistics;
		private BrainSession session;
		private string loadingText;
		private Label ratioLabel;
		/// <summary>
		/// -1 means the count has not arrived yet; UpdateRatio waits until none of the three is -1.
		/// </summary>
		private long thoughtCount = -1L;
		private long tagCount = -1L;
		private long linkCount = -1L;

		public Guid BrainId { get; private set; }

		private delegate string NumToStringConverter(long value);

		/// <summary>
		/// The brain, its statistics and the loading text are cached before BuildUi, because every
		/// deferred row shows loadingText until its query completes.
		/// </summary>
		public BrainPropertiesWindow(BrainSession session) {
			BrainId = session.Brain.Id;
			this.session = session;
			brain = session.Brain;
			statistics = session.Brain.Statistics;
			loadingText = Localization.GetString(Unscramble("\u00A0\u0091\u0088pkv}1eLXX7%1#7\u000B\u000B", "5@Ô£Ù"), 0, false);
			BuildUi();
		}

		private void BuildUi() {
			Title = Localization.GetString(Unscramble("", "È)B²|j5Ò\u000Fä"), 0, false);
			Width = 500;
			Height = 320;
			Padding = 0;
			HBox mainBox = new HBox { Margin = 15 };
			Content = mainBox;
			iconView = new ImageView();
			iconView.WidthRequest = iconView.HeightRequest = IconSize;
			iconView.VerticalPlacement = WidgetPlacement.Start;
			// Not awaited, so the layout continues while the icon path is fetched; the icon
			// appears later, or never if it cannot be loaded.
			LoadIconAsync();
			mainBox.PackStart(iconView);
			contentBox = new VBox { Spacing = 0, MarginLeft = 5 };
			mainBox.PackStart(contentBox);

			AddHeading(brain.Name, true);
			AddRow(Unscramble(":äøöÝÄÆÊÄÜ°®¶", "De$°\u000Fy\u008Ckµ"), Localization.FormatDateTime(DateTime.Now, true, true, true, true), true);
			Label idLabel = AddRow(Unscramble("qH-/", "@X_>Ùs"), BrainId.ToString(), true);
			// Clicking the ID value copies the label's text to the clipboard.
			idLabel.ButtonReleased += (sender, e) => {
				ClipboardHelper.CopyLabelText(idLabel);
			};
			AddRow(Unscramble("^vCFB|X", ""), AppServices.Client.GetUserName(brain.Account.UserId) + Unscramble("@", "") + AppServices.Client.GetServerName(brain.Account.UserId, brain.Id), true);

			// Single throws unless exactly one known account matches both the server URL and the
			// user ID.
			UserAccount account = AppServices.Client.UserAccounts.Single(a => a.ServerUrl == brain.Account.ServerUrl && a.UserId == brain.Account.UserId);
			string lastSync;
			// DateTime.MinValue marks an account that has never synced, so a fixed localized text
			// is shown instead of a relative time.
			if (account.LastSyncTime != DateTime.MinValue) {
				lastSync = DateFormatter.FormatRelative(account.LastSyncTime.ToLocalTime(), true);
			} else {
				lastSync = Localization.GetString(Unscramble("ÿ«¨¼¸¹Ë¿\u008A\u0094a'^rh@^", "º¤\u009BÀ\u009CBNNc÷"), 0, false);
			}
			AddRow(Unscramble("´atzFeMIuYK#", ""), lastSync, true);

			AddSectionHeader(Unscramble("Toa`{K^ByQ\"\u0001=5\t\u001A", "À¡ITÏ\u008E»9Ö"), false);
			// Each of the three count converters stores its value and then calls UpdateRatio, so
			// the ratio fills in no matter which query finishes last.
			AddRow(Unscramble("¦\u0091n}h~iW", "\u0096À¥õ\u001C¹M"), () => statistics.GetThoughtCount(BrainId), count => {
				thoughtCount = count;
				UpdateRatio();
				return count.ToString(Unscramble("\u0080å", "3nn¾\rå½7"));
			});
			AddRow(Unscramble("", "!b\u0003X\u0085\râ"), () => statistics.GetTagCount(BrainId), count => {
				tagCount = count;
				UpdateRatio();
				return count.ToString(Unscramble("\u0093Ô", ""));
			});
			AddRow(Unscramble("", "\u0015yíYîév\u0099"), () => statistics.GetLinkCount(BrainId), count => {
				linkCount = count;
				UpdateRatio();
				return count.ToString(Unscramble("K<", "±\u001B_Øç;§\u0013\u001AÊy·"));
			});
			// Created after the count rows but used by their converters through UpdateRatio, so it
			// must exist before any of their UI callbacks run.
			ratioLabel = new SelectableLabel(loadingText);
			AddRow(Unscramble("q-%9*0\u0002\u001C!\u0014ìÿöðë", ""), ratioLabel, true);

			AddSectionHeader(Unscramble("¾\u0088\u0088etO{xwKVK", ""), false);
			// These counts are read at once from the session's tables and use the int overload, so
			// they show no loading text.
			AddRow(Unscramble("ÓæúéÄÂÅìÆ¶¨§", ""), ((IEntityTable<Thought>)session.GetThoughtTable()).GetAll().Count);
			AddRow(Unscramble("", ""), ((IEntityTable<Link>)session.GetLinkTable()).GetAll().Count);
			AddRow(Unscramble("#\u001Fâÿ", "Ã\u0084Ò\\×13Þ"), ((IEntityTable<Thought>)session.GetArchivedThoughtTable()).GetAll().Count);

			AddSectionHeader(Unscramble("", "]ª\u0088;U\u001EÞf³"), false);
			AddRow(Unscramble("", ""), () => statistics.GetNoteCount(BrainId));
			AddRow(Unscramble("", ""), () => statistics.GetEventCount(BrainId));
			AddRow(Unscramble("", "&:\u0019)ö\u0010m\rÒã"), () => statistics.GetEntryCount(BrainId, EntryKind.Image));
			AddRow(Unscramble("ÉëîÄÚÁ×Ñ\u0082¢¾¼\u0093", ""), () => statistics.GetEntryCount(BrainId, EntryKind.InternalFile));
			AddRow(Unscramble("", "Î\u008EÎ`"), () => statistics.GetEntryCount(BrainId, EntryKind.Folder));
			AddRow(Unscramble("qHVw+';$", ""), () => statistics.GetEntryCount(BrainId, EntryKind.ExternalFile));
			AddRow(Unscramble("At}|{MOUq\\)#'", ""), () => statistics.GetEntryCount(BrainId, EntryKind.WebLink));
			AddRow(Unscramble("ÃÿìúÔÃÕ×\u0084\u00A0¼²\u00AD¶\u0085\u0089\u009F", ""), () => statistics.GetDatabaseSize(BrainId), size => {
				return AppServices.Services.Get<INativeClientUtilities>().FormatFileSize(size);
			});
			AddRow(Unscramble("êÉÞÖù¯¡±¨±\u0080\u008A\u0092", "\u0005$Ì\u00ADW\u0004"), () => statistics.GetFilesSize(BrainId), size => {
				return AppServices.Services.Get<INativeClientUtilities>().FormatFileSize(size);
			});
		}

		private void AddSectionHeader(string key, bool large = false) {
			AddHeading(Localization.GetString(Unscramble("®\u0098\u0099lhi;OWKEQL2$7(L", "\u009D¶.hlTõ<¢\u009CØÞ") + key, 0, false), large);
		}

		private void AddHeading(string text, bool large) {
			Label label = new SelectableLabel(text);
			if (large) {
				label.Font = label.Font.WithSize(15).WithWeight(FontWeight.Bold);
			} else {
				label.Font = label.Font.WithWeight(FontWeight.Bold);
				label.MarginTop = 10;
			}
			contentBox.PackStart(label);
		}

		/// <summary>
		/// Divides links by thoughts plus tags as a float, for example 30 links over 10 thoughts
		/// and 5 tags gives 2. A zero sum gives infinity or NaN instead of an exception.
		/// </summary>
		private void UpdateRatio() {
			if (thoughtCount != -1L && linkCount != -1L && tagCount != -1L) {
				ratioLabel.Text = ((float)linkCount / (thoughtCount + tagCount)).ToString(Unscramble("è\u009F", ""));
			}
		}

		/// <summary>
		/// Adds a row showing loadingText. It then starts a task whose only work is to post
		/// valueGetter to the UI thread, so the query itself runs there.
		/// </summary>
		private void AddRow(string key, Func<object> valueGetter, NumToStringConverter converter = null) {
			Label valueLabel = AddRow(key, loadingText, true);
			TaskLogging.EnableExceptionLogging(Task.Run(() => {
				Application.Invoke(() => {
					object result = valueGetter();
					bool hasValue;
					long value;
					// Only QueryResult<int> or QueryResult<long> are accepted; int items are
					// widened to long so one converter type serves both.
					if (result is QueryResult<int> intResult) {
						hasValue = ((IOptional<QueryResult<int>>)intResult).HasValue();
						value = intResult.Item;
					} else if (result is QueryResult<long> longResult) {
						hasValue = ((IOptional<QueryResult<long>>)longResult).HasValue();
						value = longResult.Item;
					} else {
						// Any other result type throws inside the UI callback, and the task is
						// passed to TaskLogging.EnableExceptionLogging.
						throw new Exception(Unscramble("vzABWEQ0\"7\u000B\u0014\r\u001D\u000F]éþáí\u0080ÕËÁÉ±¤ñ\u009Fº\u0088\u0088\u0086\u0092`XtkoICG^~ >#`E\u0003\u0001ZÆíáóïÍÈàÜ³·¡»¯\u0086Ö\u009D\u0097n`0", "|'\u001CT6+¨Ú\u0007"));
					}
					if (result != null & hasValue) {
						string text;
						if (converter == null) {
							text = value.ToString(Unscramble("\u001Fh", "¨aÍyÄi"));
						} else {
							text = converter(value);
						}
						valueLabel.Text = text;
						return;
					}
					// A result without a value clears the loading text, leaving the value empty.
					valueLabel.Text = "";
				}, true);
			}));
		}

		private Label AddRow(string key, int value) {
			return AddRow(key, value.ToString(Unscramble("H=", "¬/õ4\u001Dâ\u00AD")), true);
		}

		private Label AddRow(string key, float value) {
			return AddRow(key, value.ToString(Unscramble("Ê¹", "")), true);
		}

		private Label AddRow(string key, string value, bool keyFirst = true) {
			Label valueLabel = new SelectableLabel(value);
			AddRow(key, valueLabel, keyFirst);
			return valueLabel;
		}

		/// <summary>
		/// With keyFirst the key is 120 wide and is followed by the value; otherwise the value
		/// comes first, right-aligned in 120, and the key is 300 wide.
		/// </summary>
		private void AddRow(string key, Label valueLabel, bool keyFirst) {
			HBox row = new HBox { Spacing = 0 };
			if (!keyFirst) {
				valueLabel.WidthRequest = 120;
				valueLabel.TextAlignment = Alignment.End;
				row.PackStart(valueLabel);
			}
			// The key is localized by appending it to a fixed prefix, and a suffix is added when
			// the key comes first.
			string keyText = Localization.GetString(Unscramble("", "\u009AÝ9[ä¼ÌÀ") + key, 0, false);
			if (keyFirst) {
				keyText += Unscramble("¹", "÷Ç6\u008Dà®");
			}
			row.PackStart(new SelectableLabel(keyText) { WidthRequest = keyFirst ? 120 : 300 });
			if (keyFirst) {
				row.PackStart(valueLabel);
			}
			contentBox.PackStart(row);
		}

		/// <summary>
		/// The icon is loaded on the UI thread. A missing file or a NotSupportedException from the
		/// loader leaves the view without an image.
		/// </summary>
		private async Task LoadIconAsync() {
			string iconPath = await AppServices.Client.GetBrainIconPathAsync(brain);
			Application.Invoke(() => {
				Image icon = null;
				if (File.Exists(iconPath)) {
					try {
						icon = AppServices.Images.LoadImage(iconPath, -1, -1);
					} catch (NotSupportedException) {
					}
				}
				if (icon is not null) {
					iconView.Image = icon.WithSize(IconSize);
				}
			}, true);
		}

		/// <summary>
		/// XORs each character with (seed + 7·i) mod 255, where seed is the sum of the key's first
		/// four characters truncated to a char. If those characters summed to 10, the character at
		/// index 2 would be XORed with 24. The same key applied twice returns the input.
		/// </summary>
		private static string Unscramble(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
