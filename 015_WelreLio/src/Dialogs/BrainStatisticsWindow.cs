/*
 * Builds a read-only dialog of statistics for one brain session: static facts, local record
 * counts, and values fetched from the sync service. BuildContent fills a vertical list of
 * label/value rows once, in the constructor. Each server-backed row first shows the pending text,
 * and a queued callback then replaces it with the formatted result. The thought, link and synced
 * count rows also store their numbers in shared fields, so that UpdateRatio can fill the ratio row
 * once all three have arrived. Every label passes through TextUtils.Localize, and most literals go
 * through Unscramble first.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Sync;
using WelreLio.Common;
using WelreLio.Common.Records;
using WelreLio.Common.Results;
using WelreLio.Diagnostics;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Dialogs
{
    public class BrainStatisticsWindow : DialogWindow
    {
        /// <summary>
        /// Turns a fetched numeric result into display text; a converter may also record the value
        /// as a side effect.
        /// </summary>
        private delegate string NumToStringConverter(long value);

        private VBox _rows;
        private BrainDescriptor _brain;

        private ImageView _icon;
        private const int IconSize = 100;

        private SyncService _service;
        private BrainSession _session;

        public Guid BrainId { get; private set; }
        private string _pendingText;

        /// <summary>
        /// The three counts below use -1 to mean "not received yet"; UpdateRatio waits until none
        /// is -1.
        /// </summary>
        private long _serverThoughtCount = -1;
        private long _serverLinkCount = -1;
        private long _syncedCount = -1;
        private Label _ratioLabel;
        
        /// <summary>
        /// The session fields are assigned before BuildContent because it reads BrainId, _brain and
        /// _service.
        /// </summary>
        public BrainStatisticsWindow(BrainSession session)
        {
	        BrainId = session.Brain.Id;
			_session = session;
			_brain = session.Brain;
			_service = session.Brain.Service;

			_pendingText = TextUtils.Localize(Unscramble("{X783>\u0005I-\u0014\u0010àÿýùëÏÃÓ", "\u0002tEz1;ú"), 0, false);

			BuildContent();
		}

        private void BuildContent()
        {
            Title = TextUtils.Localize(Unscramble("ðÒ£¥¿°ð¶\u0098\u0092\u008Ekzd~}V\u0002gS5$*", "vw\u00906oØ\u0011"), 0, false);
            
            base.Width = 500;
            base.Height = 320;
            base.Padding = 0;

            
            var mainBox = new HBox()
            {
	            Margin  = 15,
            };
            Content = mainBox;
            _icon = new ImageView();
            _icon.WidthRequest = _icon.HeightRequest = IconSize;
            _icon.VerticalPlacement = WidgetPlacement.Start;
            // Not awaited, so the icon appears later on the UI thread while the rest of the layout
            // is built now.
            LoadIconAsync();
            
            mainBox.PackStart(_icon);
            _rows = new VBox()
            {
	            Spacing = 0,
	            MarginLeft  = 5,
            };
            mainBox.PackStart(_rows);

			AddHeading(_session.Brain.Name, true);
            

			AddRow(Unscramble("S\u007FQIt_/-=7)\u0001\u000F", "Zð-\u009Eê\u0014×ÄÚ1"), TextUtils.FormatDateTime(DateTime.Now, true, true, true, true), true);
			var idLabel = AddRow(Unscramble("PkLH", "\u0018þ¤[UÂ¨\u009BJ\u00A0"), BrainId.ToString(), true);
			// Releasing the mouse on the ID value copies its text.
			idLabel.ButtonReleased += (sender, args) =>
			{
				LabelActions.CopyText(idLabel);
			};
			
			
			AddRow(Unscramble("áÛØ£¥\u0099³", "9¡4\u009EÕ¢ñ\u0004:ß"), DesktopApp.Instance.FormatUserName(_brain.Account.UserName) + Unscramble("µ", "\u000BÐ\u009D!áÚý\u009E") + DesktopApp.Instance.GetBrainFolderPath(_brain.Account.UserName, _brain.Id), true);

			// Single throws unless exactly one stored account matches both server and user name.
			var account = DesktopApp.Instance.Accounts.Single(entry => entry.Server == _brain.Account.Server && entry.UserName == _brain.Account.UserName);

			string lastSyncText;
			// DateTime.MinValue marks an account that has never synced, so the fallback text is
			// shown instead of a relative time.
			if (account.LastSyncTime != DateTime.MinValue)
			{
				lastSyncText = RelativeTime.Format(account.LastSyncTime.ToLocalTime(), true);
			}
			else
			{
				lastSyncText = TextUtils.Localize(Unscramble(" \u0002\u0013\u0015ïà\u00A0ÆåÍÉ\u009FöÚ°¨¦", "TfhAØ\u0087¡íóq"), 0, false);
			}
			
			AddRow(Unscramble("ØúÑÝãÎÐ¦\u0088²®\u0084", "\\ñÏvîÃßÔ"), lastSyncText, true);

			AddSectionHeader(Unscramble("¼\u0087\u0099\u0088bdgi`FKzT* !", "_{h¥"), false);
			// Each count converter stores its value and calls UpdateRatio, so the ratio fills
			// after the last of the three arrives, in any order.
			AddRow(Unscramble("- .18", "4\u001BóùM\u009D"), () => _service.GetServerThoughtCount(BrainId), new NumToStringConverter(value =>
			{
				_serverThoughtCount = value;
				UpdateRatio();
	            return value.ToString("¿Ñîë»ýÞ");
            }));
			AddRow(Unscramble("=&5.('\"4=^Zgqv", "\u0002\u008BÀS GnîÎåß\u0008»ôÇ"), () => _service.GetServerLinkCount(BrainId), new NumToStringConverter(value =>
			{
				_serverLinkCount = value;
				UpdateRatio();
		        return value.ToString(Unscramble("\u0019n", "µ±\u009DR\u001Cï"));
	        }));
			AddRow(Unscramble("iE]Q2", "+î\u000Eüæ"), () => _service.GetServerSyncedCount(BrainId), new NumToStringConverter(value =>
			{
				_syncedCount = value;
				UpdateRatio();
	            return value.ToString(Unscramble(",Y", "5UubªÖî6@"));
            }));
            
            // Created here rather than through AddRow so UpdateRatio can reach it later through
            // _ratioLabel.
            _ratioLabel = new SelectableLabel(_pendingText);

			AddRow(Unscramble("Oc\u007FslvHFo*&%06\u0011", "\u0085T`È]ï"), _ratioLabel, true);
			AddSectionHeader("eróýëÛâ÷ôôöì¡öîâ", false);

			// These counts come from the local session, not the server, and are read once when the
			// dialog is built.
			AddRow("CLL(-", ((RecordSet.IRecordCollection<ThoughtRecord>)_session.GetThoughts()).GetItems().Count);
			AddRow(Unscramble("?\u0013ïãÛïíÁØ", "l)µ((\u0091>Ã¥"), ((RecordSet.IRecordCollection<LinkRecord>)_session.GetLinks()).GetItems().Count);
			AddRow(Unscramble("n /<", "e}*-\u0016]®¸\u0003"), ((RecordSet.IRecordCollection<ThoughtRecord>)_session.GetArchivedThoughts()).GetItems().Count);



			AddSectionHeader("zV6¦ÞÊÒ÷1+Ï_LYÞÛ)&$\x0003&\x003òÞ", false);

			AddRow(Unscramble("\u0087¿£»\u0096", " ìuG"), () => _service.GetServerRevision(BrainId));
			AddRow("âÉü×ñåàå×ÕúÝØèóÊïûòô÷îÎ»ÓºÈð", () => _service.GetServerVersion(BrainId));

			AddRow("6\x06\x06", () => _service.GetQuota(BrainId, QuotaKind.DevicesCapacity));

			AddRow("âþ÷öû£ìóûó£íëï", () => _service.GetQuota(BrainId, QuotaKind.EventsCapacity));

			AddRow(Unscramble("¡\u0093\u0086\u009Csfnz[KGV\\24", "üBÄàhB×À\u0086Á%ýN\u009Aòð"), () => _service.GetQuota(BrainId, QuotaKind.LinkGroupsCapacity));

			AddRow("ìáðâ¿ý¶ÖÏºâ¼áð÷¶·¾·®Ê²Ñ¹²µýãàç¡èÉÓ", () => _service.GetQuota(BrainId, QuotaKind.DevicesLimit));

			AddRow(Unscramble("ö×ÛÐ÷ïùÿºàÙ", "þ:'DØ\u0018\u0084ñê"), () => _service.GetQuota(BrainId, QuotaKind.EventsLimit));


			AddRow(Unscramble("¢\u009C\u008DdzawqbB^\\3\u0014'/9", "E\u0087\r\u0012"), () => _service.GetStorageUsed(BrainId), new NumToStringConverter(value => DesktopApp.Services.Resolve<INativeClientUtilities>().FormatFileSize(value)));


			AddRow(Unscramble("ÂñöÎáÇÙÙ°\u0099¸¢º", "ÛxpÆ\u0016©¥c"), () => _service.GetStorageLimit(BrainId), new NumToStringConverter(value => DesktopApp.Services.Resolve<INativeClientUtilities>().FormatFileSize(value)));
        }
		
		/// <summary>
		/// The heading text is the unscrambled prefix joined to the given text, localized as a
		/// whole.
		/// </summary>
		private void AddSectionHeader(string text, bool isTitle = false)
		{
			AddHeading(TextUtils.Localize(Unscramble("9íêþöÇ\u0089ýÁÝ·£¢¬¶\u0085\u009EÚ", "\u0015¢æÞ\u009ESß") + text, 0, false), isTitle);
		}
		
		private void AddHeading(string text, bool isTitle)
		{
			Label heading = new SelectableLabel(text);
			// Title headings are larger and bold; section headings are bold and get a top margin
			// to separate groups.
			if (isTitle)
			{
				heading.Font = heading.Font.WithSize(15).WithWeight(Xwt.Drawing.FontWeight.Bold);
			}
			else
			{
				heading.Font = heading.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
				heading.MarginTop = 10;
			}

			_rows.PackStart(heading);
		}

		private void UpdateRatio()
		{
			// Example: synced 150, thoughts 100, links 50 gives 150 / 150 = 1. Float division does
			// not throw, so a zero total yields Infinity, or NaN when synced is also zero.
			if (_serverThoughtCount != -1 && _syncedCount != -1 && _serverLinkCount != -1)
			{
				_ratioLabel.Text = ((float)_syncedCount / (float)(_serverThoughtCount + _serverLinkCount)).ToString(Unscramble("\u0015P", "(tüÁ\u0019ò"));
			}
		}

		/// <summary>
		/// Adds the row at once with the pending text and returns before the fetch; the label
		/// updates later.
		/// </summary>
		private void AddRow(string label, Func<object> fetch, NumToStringConverter converter = null)
		{
			var valueLabel = AddRow(label, _pendingText, true);

			TaskLogging.EnableExceptionLogging(Task.Run(() =>
			{
				// The fetch itself runs inside the Invoke callback, on the UI thread, so the label
				// can be set directly.
				Application.Invoke(() =>
				{
					var result = fetch();

					bool succeeded;
					long value;
					// Only Result<int> and Result<long> are accepted; both are widened to long for
					// the converter. Any other result type throws.
					if (result is Result<int> intResult)
					{
						succeeded = ((IResult<Result<int>>)intResult).IsSuccess();
						value = intResult.Item;
					}
					else if (result is Result<long> longResult)
					{
						succeeded = ((IResult<Result<long>>)longResult).IsSuccess();
						value = longResult.Item;
					}
					else throw new Exception(Unscramble("", "§Ú\u0098<öÂï"));
	
					if (result != null && succeeded)
					{
						string text;
						if (converter == null)
						{
							text = value.ToString(Unscramble("\u0099î", "èÊÜG¼P]^\u0080\u009C"));
						}
						else
						{
							text = converter(value);
						}
						valueLabel.Text = text;
						return;
					}
					// A failed result clears the pending text and leaves the value empty.
					valueLabel.Text = "";
        		}, true);
			}));
		}


		private Label AddRow(string label, int value)
		{
			return AddRow(label, value.ToString(Unscramble("¾Ç", "ë8eg\u0094_ªJíè")), true);
		}

		private Label AddRow(string label, float value)
		{
			return AddRow(label, value.ToString("'t"), true);
		}

		private Label AddRow(string label, string value, bool labelFirst = true)
		{
			var valueLabel = new SelectableLabel(value);
			AddRow(label, valueLabel, labelFirst);
			return valueLabel;
		}

		/// <summary>
		/// With labelFirst, the row is label (width 120) then value. Otherwise the value comes
		/// first, right-aligned at width 120, followed by a wider label of width 300.
		/// </summary>
		private void AddRow(string label, Label valueLabel, bool labelFirst)
		{
			var row = new HBox()
			{
				Spacing = 0,
			};

			if (!labelFirst)
			{
				valueLabel.WidthRequest = 120;
				valueLabel.TextAlignment = Alignment.End;
				row.PackStart(valueLabel);
			}
			var labelText = TextUtils.Localize(Unscramble("nó£ì¦¹÷¶", "\u009Aí\u0097|+á¾") + label, 0, false);
			// The extra suffix is appended only when the label comes before its value.
			if (labelFirst)
			{
				labelText += "ÚÏðüÈáÍÍÙ";
			}
			row.PackStart(new SelectableLabel(labelText)
			{
				WidthRequest = labelFirst ? 120 : 300,
			});
			if (labelFirst)
			{
				row.PackStart(valueLabel);
			}

			_rows.PackStart(row);
		}

		/// <summary>
		/// The icon path is awaited off the UI thread; loading and assigning the image is
		/// marshalled back through Application.Invoke.
		/// </summary>
		private async Task LoadIconAsync()
		{
			var iconPath = await DesktopApp.Instance.GetBrainIconPathAsync(_brain);
			var path = iconPath;
			
			Application.Invoke(() =>
            {
	            Image image = null;
	            // A missing file, or a format that throws NotSupportedException, leaves the icon
	            // view empty instead of failing.
	            if (File.Exists(path))
	            {
		            try
		            {
			            image = DesktopApp.Images.LoadImage(path, -1, -1);
		            }
		            catch (NotSupportedException)
		            {
		            }
	            }
	            
	            if (image != null)
		            _icon.Image = image.WithSize(IconSize);
            }, true);
		}

		/// <summary>
		/// The key must have at least four characters, or indexing throws. The seed is the sum of
		/// the first four key chars, wrapped to 16 bits by the char cast.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// % binds tighter than ^, so each char is XORed with (seed + 7i) mod 255. Example:
				// seed 300 at i = 2 gives mask (300 + 14) % 255 = 59. Applying the same key again
				// restores the input.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
    }
}
