/*
 * Builds a properties window for one brain session: an icon, a bold name header, rows of identity,
 * location and sync details, then sections of counts and sizes. Rows whose value is expensive are
 * first shown with a loading text and filled in later through a value callback queued with
 * Application.Invoke. The link, thought and tag rows also store their counts in shared fields, and
 * once all three have arrived a computed ratio row is updated. Every caption, header and format
 * string passes through DecryptString before use.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio.Client;
using WelreLio.Client.Statistics;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Threading;


namespace WelreLio.Dialogs
{
	public class BrainPropertiesWindow : BaseWindow
	{
		VBox contentBox;
		Brain brain;
		ImageView iconView;
		const int IconSize = 100;
		/// <summary>
		/// Source of the deferred counts and sizes; every query is keyed by BrainId.
		/// </summary>
		BrainStatistics statistics;
		BrainSession session;
		string loadingText;
		Label ratioLabel;

		public Guid BrainId { get; private set; }

		/// <summary>
		/// -1 means the count has not arrived yet; UpdateRatio waits until none of the three is -1.
		/// </summary>
		long thoughtCount = -1;
		long tagCount = -1;
		long linkCount = -1;

		public BrainPropertiesWindow(BrainSession brainSession)
		{
			BrainId = brainSession.Brain.Id;
			session = brainSession;
			brain = brainSession.Brain;
			statistics = brainSession.Brain.Statistics;
			loadingText = Localizer.GetText(DecryptString("ÉúîçÚÕâý×Ò÷", "WÑ\u0007u¼Gt"), 0, false);

			BuildContent();
		}

		void BuildContent()
		{
			Title = Localizer.GetText(DecryptString("", ""), 0, false);
			Width = 500;
			Height = 320;
			Padding = 0;

			var mainHBox = new HBox { Margin = 15 };

			Content = mainHBox;

			iconView = new ImageView() { WidthRequest = IconSize, HeightRequest = IconSize, VerticalPlacement = WidgetPlacement.Start };
			// Not awaited, so the window finishes building and the icon appears once the path
			// lookup and image load finish.
			LoadIconAsync();
			mainHBox.PackStart(iconView);

			contentBox = new VBox { Spacing = 0, MarginLeft = 5, };
			mainHBox.PackStart(contentBox);

			AddHeader(session.Brain.Name, true);

			// Shows the current time when the window is built, not a value read from the brain.
			AddRow(DecryptString("?ãýõÐûËÉÁÛµ\u00AD«", "ãÙÌðm\u008Cù^y"), Localizer.FormatDateTime(DateTime.Now, true, true, true, true), true);

			var idLabel = AddRow(DecryptString("ïÚßÙ", "PDl§§Fw_X\u000F±\u009D"), BrainId.ToString(), true);

			idLabel.ButtonReleased += delegate { ClipboardHelper.CopyLabelText(idLabel); };

			AddRow(DecryptString("=\u0017\u001CçáÝÿ", "Äz\u0082¯¢¦¿$º;"), Services.Brains.GetServerName(brain.Location.ServerId) + DecryptString("\u001F",
				"´Ø\u0019\u0089D×ðN=Ó¯}+{\u0098Þ\u0090") + Services.Brains.GetLocationDescription(brain.Location.ServerId, brain.Id), true);

			// Single throws if no device, or more than one, matches both the user and the server
			// of the brain's location.
			var myDevice = Services.Brains.Devices.Single(device => device.UserId == brain.Location.UserId && device.ServerId == brain.Location.ServerId);

			string lastSyncText;
			// DateTime.MinValue marks a device that has never synced, which gets a localized
			// fallback text instead of a relative time.
			if (myDevice.LastSyncTime != DateTime.MinValue)
			{
				lastSyncText = RelativeTime.Format(myDevice.LastSyncTime.ToLocalTime(), true);
			}
			else
			{
				lastSyncText = Localizer.GetText(DecryptString("ÅÂÆÊÓ", "¥¢¦¥®²£²¦±¡©"), 0, false);
			}
			AddRow(DecryptString("Úü×ßáÀ®¤\u008A´¨\u0086", "~\n{\u0092öý®§\u001C"), lastSyncText, true);
			AddSectionHeader(DecryptString("¤±¬¦¯¬¡²ª", "9*\u001E×yI\u000BT¹\n¶Ö¬)\u001D"), false);
			// The converter also records the count for the ratio before formatting it; it only
			// runs when a value is present, so a missing count leaves the ratio showing the
			// loading text.
			AddRow(DecryptString("üÇÙÈ££¦ª", "ÉÍÚÇÐÌ·¨¶±·¾¤©§"), () => statistics.GetThoughtCount(BrainId), new NumToStringConverter(count =>
			{
				thoughtCount = count; UpdateRatio(); return count.ToString(DecryptString("\u0011V", "C±~ë$=\u0084µ\u0013akh"));
			}));
			AddRow(DecryptString("¬~¨z¬~¨ú", "\u00ADj0C{UgT"), () => statistics.GetTagCount(BrainId), new NumToStringConverter(count =>
			{
				tagCount = count; UpdateRatio(); return count.ToString(DecryptString("Å¢", "oí\u0089¤Ö\u008CZY\u0091é~Æ§â5{\u0016"));
			}));

			AddRow(DecryptString("\u000E ><-", "íéëòñíòéäé"), () => statistics.GetLinkCount(BrainId), new NumToStringConverter(count =>
			{
				linkCount = count; UpdateRatio(); return count.ToString(DecryptString("N7", "¤Ì\t\u0085"));
			}));

			ratioLabel = new SelectableLabel(loadingText);
			AddRow(DecryptString("\u0017\u000B\u0007\u001B\u0004.àþÇòÎÝÈÞÉ", "$M÷ñ(©RÚ/2"), ratioLabel, true);
			AddSectionHeader(DecryptString("ÂäÔÎÁø®£\u009A´»\u0090", "¾­·°³³­·¼±», §"), false);
			// These three counts are read immediately from the session's tables, which are cast to
			// Store.Table, so they go through the synchronous int overload of AddRow rather than
			// the deferred one.
			AddRow(DecryptString("º\u009D\u0093qlzmt^^PO", "\u0093µ+zúU¦_"), ((Store.Table<Thought>)session.GetThoughts()).GetItems().Count);
			AddRow(DecryptString("©ªª©«¥ª", "ÆøØ÷"), ((Store.Table<Link>)session.GetLinks()).GetItems().Count);
			AddRow(DecryptString("ÏÃÎÃ", "Q\u00AD%wÇuÊ+k\u0094\u0094Ç"), ((Store.Table<Thought>)session.GetForgottenThoughts()).GetItems().Count);
			AddSectionHeader(DecryptString("Kcg\u007FRiAR|0?3:\u0008\n\u000B\u001B\u0008ð", "Ìû¨Á¦¨«£¤¶·³"), false);
			AddRow(DecryptString("lFDRM", "-×«qºe?\u000F!Y"), () => statistics.GetNoteCount(BrainId), (NumToStringConverter)null);
			AddRow(DecryptString("ÀÓÒÖÚÀÅÎµ¿»ÊÎ¹¼ÇÁÚÐÇ", "~\u0091Sº¡¯Ã°X"), () => statistics.GetAttachmentCount(BrainId), (NumToStringConverter)null);
			AddRow(DecryptString("¡\u0081\u0082\u0098wbrvgGCRX68", "ê¦nèÎxµ»\u0094s$PÈ"), () => statistics.GetAttachmentCountByType(BrainId, AttachmentType.InternalFile), (NumToStringConverter)null);
			AddRow(DecryptString("ÉÑÄÒÃÅÓ", "}pUãe\u0089Â"), () => statistics.GetAttachmentCountByType(BrainId, AttachmentType.ExternalFile), (NumToStringConverter)null);
			AddRow(DecryptString("ÛÝØÖÞÝ", "[º\u0005EQ.\t9"), () => statistics.GetAttachmentCountByType(BrainId, AttachmentType.WebLink), (NumToStringConverter)null);
			AddRow(DecryptString("=\u0014\u001A3ïãÿè", "é6\u009A¯\u0097793-"), () => statistics.GetAttachmentCountByType(BrainId, AttachmentType.ExternalFolder), (NumToStringConverter)null);
			AddRow(DecryptString("¬\u0087\u0088jm\u007F}{oN[U1",
"÷^ý\u0099¢í|¡è`'@\u009BË©"), () => statistics.GetAttachmentCountByType(BrainId, AttachmentType.InternalFolder), (NumToStringConverter)null);
			// Byte sizes are rendered by the platform's file-size formatter instead of as plain
			// numbers.
			AddRow(DecryptString("ò¬½µ¥°\u0084\u0080µ\u0093nlcDw_I", "BC«\u008A%³|"), () => statistics.GetAttachmentsSize(BrainId), new NumToStringConverter(size => Services.Container.Resolve<INativeClientUtilities>().FormatFileSize(size)));
			AddRow(DecryptString("ÕÃÎÉÄÎÁÖ×²ÄÍÌÝ", "<QhI\u0019&trh\u001B"), () => statistics.GetDatabaseSize(BrainId), new NumToStringConverter(size => Services.Container.Resolve<INativeClientUtilities>().FormatFileSize(size)));
		}

		void AddSectionHeader(string key, bool large = false)
		{
			// Header keys get a fixed prefix before localization, so callers pass only the suffix.
			AddHeader(Localizer.GetText(DecryptString("ÍÐÌÅÆÂÔÏÆ", "") + key, 0, false), large);
		}

		void AddHeader(string text, bool large)
		{
			var headerLabel = new SelectableLabel(text);
			// Large headers are bigger and have no top margin; section headers keep the default
			// size and get a 10-pixel gap above them.
			if (large)
			{
				headerLabel.Font = headerLabel.Font.WithSize(15).WithWeight(FontWeight.Bold);
			}
			else
			{
				headerLabel.Font = headerLabel.Font.WithWeight(FontWeight.Bold);
				headerLabel.MarginTop = 10;
			}
			contentBox.PackStart(headerLabel);
		}

		void UpdateRatio()
		{
			// Example: 30 links, 20 thoughts and 10 tags give 30 / (20 + 10) = 1. Float division
			// means zero thoughts and tags yield Infinity, or NaN if links are also zero, rather
			// than an exception.
			if (thoughtCount != -1 && linkCount != -1 && tagCount != -1)
			{
				ratioLabel.Text = ((float)linkCount / (float)(thoughtCount + tagCount)).ToString(DecryptString("û\u008E", "ãæ¹¶"));
			}
		}

		void AddRow(string key, Func<object> getValue, NumToStringConverter converter = null)
		{
			// Creates the row at once with the loading text; the returned label is filled in
			// later.
			var valueLabel = AddRow(key, loadingText, true);

			TaskLoggingExtensions.EnableExceptionLogging(Task.Run(() =>
			{
				// The pool task only queues the work, so getValue and the label update run inside
				// the Application.Invoke callback.
				Application.Invoke(() =>
				{
					var result = getValue();
					bool hasValue;
					long number;
					// Only Maybe<int> and Maybe<long> results are accepted; any other result type
					// throws, and that exception reaches the logging that EnableExceptionLogging
					// adds to the task.
					if (result is Maybe<int>)
					{
						var intResult = result as Maybe<int>;
						hasValue = ((IMaybe<Maybe<int>>)intResult).HasValue();
						number = intResult.Item;
					}
					else if (result is Maybe<long>)
					{
						var longResult = result as Maybe<long>;
						hasValue = ((IMaybe<Maybe<long>>)longResult).HasValue();
						number = longResult.Item;
					}
					else
						throw new Exception(DecryptString("cil}zVDGW$\u0016;0.\u001AJ\u001C\r\u000Cò\u00ADæþÖÜÂÙ\u009E\u0082©½¿\u0093\u0081\u008C¤\u0098v||tRM\u0013_S0ur6\u0012G)\u0010\u0012æøøûÍÃÞÄÔ¬ºµë²\u008A\u0082\u0094Ä", "\u0083äµâE"));
					// An empty Maybe clears the label rather than showing a zero.
					if (result != null && hasValue)
						valueLabel.Text = converter != null ? converter(number) : number.ToString(DecryptString("N7", "§Ü§¢¦©»ä¥¦¥ª"));
					else
						valueLabel.Text = "";
				}, true);
			}));
		}

		Label AddRow(string key, int value)
		{
			return AddRow(key, value.ToString(DecryptString("æ\u009F", "# A$^\u001F\u0098")), true);
		}
		Label AddRow(string key, float value)
		{
			return AddRow(key, value.ToString(DecryptString("¡Ä", "ÆÔÚ¨Ò§ÝÕ")), true);
		}
		Label AddRow(string key, string value, bool captionFirst = true)
		{
			var valueLabel = new SelectableLabel(value);
			AddRow(key, valueLabel, captionFirst);
			return valueLabel;
		}

		void AddRow(string key, Label valueLabel, bool captionFirst)
		{
			var rowBox = new HBox { Spacing = 0 };
			// With the caption after the value, the value sits in a 120-wide right-aligned column
			// and the caption gets 300; with the caption first, the caption takes 120 and the
			// value follows.
			if (!captionFirst)
			{
				valueLabel.WidthRequest = 120;
				valueLabel.TextAlignment = Alignment.End;
				rowBox.PackStart(valueLabel);
			}
			// Caption keys are prefixed before localization, just as section headers are.
			var caption = Localizer.GetText(DecryptString("¦\u0080\u0091\u009B\u0091a#GoC]YDJ,/ t", "") + key, 0, false);
			if (captionFirst)
			{
				// Only a leading caption gets this suffix appended.
				caption += DecryptString("¾", "p\u001B»=\u00A0½ãì´T\u0014K\u008AÂ1¿Á&ñ");
			}
			rowBox.PackStart(new SelectableLabel(caption) { WidthRequest = captionFirst ? 120 : 300 });
			if (captionFirst)
			{
				rowBox.PackStart(valueLabel);
			}
			contentBox.PackStart(rowBox);
		}

		async Task LoadIconAsync()
		{
			var iconPath = await Services.Brains.GetBrainIconPathAsync(brain);

			Application.Invoke(() =>
			{
				Xwt.Drawing.Image icon = null;
				// File.Exists returns false for a null or empty path, so a brain without an icon
				// leaves the view empty.
				if (File.Exists(iconPath))
				{
					try
					{
						icon = Services.Images.LoadImage(iconPath, -1, -1);
					}
					catch (NotSupportedException)
					{

					}
				}

				if (icon != null)
					iconView.Image = icon.WithSize(IconSize);
			}, true);
		}

		static string DecryptString(string text,
			string key)
		{
			// The seed is the sum of the first four key characters, so the key must have at least
			// four characters; later characters have no effect.
			var seed =
			  (char)(key[0] +
			  key[1] + key[2] +
			  key[3]);
			var chars = text.ToCharArray();
			for (int index = 0; index <
			  chars.Length; index++)
			{
				// Each character is XOR-ed with (seed + index * 7) % 255, which always lies
				// between 0 and 254. For example, with a seed of 100 the character at index 2 is
				// XOR-ed with 114.
				chars
       [index] =
				(char)(chars[index] ^
				(seed + index * 7) %
				255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Turns a loaded number into display text; the converters in BuildContent may also record
		/// the value as a side effect.
		/// </summary>
		delegate string NumToStringConverter(long value);
	}
}
