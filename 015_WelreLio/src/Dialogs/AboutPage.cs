/*
 * Builds a dialog that describes one brain: an icon, its name, account details and statistics laid
 * out as label rows in a vertical box. Fixed values are formatted right away, while statistics
 * rows first show a loading placeholder and are filled in later through queued UI callbacks. The
 * thought, link and record counters start at -1 and are set as their rows resolve; once all three
 * are known, a ratio row is computed from them. The icon is fetched without blocking and applied
 * on the UI thread if the file loads.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using Application = Xwt.Application;

namespace WelreLio.Dialogs;

public class AboutPage : DialogBase
{
	/// <summary>
	/// Turns a resolved long statistic into the display text for its row, and lets a row run extra
	/// work such as recording a counter.
	/// </summary>
	private delegate string NumToStringConverter(long value);

	private VBox rowsBox;

	private Core.Brain brain;

	private ImageView iconView;

	private const int IconSize = 100;

	private Core.Statistics.BrainStatistics statistics;

	private Core.BrainContext context;

	private string loadingText;

	private Label ratioLabel;

	public Guid BrainId { get; private set; }

	/// <summary>
	/// -1 means the count has not arrived yet; UpdateRatio waits until none of the three counters
	/// is -1.
	/// </summary>
	private long thoughtCount = -1L;

	private long linkCount = -1L;

	private long recordCount = -1L;

	public AboutPage(Core.BrainContext brainContext)
	{
		BrainId = brainContext.Brain.Id;
		context = brainContext;
		brain = brainContext.Brain;
		statistics = brainContext.Brain.Statistics;
		// Placeholder text that async rows and the ratio label show until their values are set.
		loadingText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false);
		BuildContent();
	}

	private static string DecodeString(string data, string key)
	{
		// The seed is the sum of the first four key characters, so the key needs at least four
		// characters; each output char is the input XORed with (seed + 7·i) mod 255.
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = data.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}

	private void BuildContent()
	{
		base.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("XJK]WXh\u001E :\u0016\0\u0003\u0003\u0017æÿ½ÎÈÜÃÓ", "a°õ\u0014\u0008\u001B+ý"), 0, false);
		base.Width = 500.0;
		base.Height = 320.0;
		base.Padding = 0.0;
		HBox mainBox = new HBox
		{
			Margin = 15.0
		};
		base.Content = mainBox;
		iconView = new ImageView();
		iconView.WidthRequest = iconView.HeightRequest = 100.0;
		iconView.VerticalPlacement = WidgetPlacement.Start;
		// Not awaited, so the dialog is built and shown while the icon path is still being
		// resolved.
		LoadIconAsync();
		mainBox.PackStart(iconView);
		// rowsBox must exist before the AddHeading and AddRow calls below, because they all pack
		// into it.
		rowsBox = new VBox
		{
			Spacing = 0.0,
			MarginLeft = 5.0
		};
		mainBox.PackStart(rowsBox);
		AddHeading(context.Brain.Name, true);
		AddRow(DecodeString("\u00146*\0+\u0016\u0014äúîâøÀ", "ÝF\u0081ª-6"), Common.Localizer.FormatDateTime(DateTime.Now, true, true, true, true), true);
		Label idLabel = AddRow(DecodeString("éÀÕ§", ""), BrainId.ToString(), true);
		// Releasing a mouse button on the id value copies it to the clipboard.
		idLabel.ButtonReleased += delegate
		{
			ClipboardHelper.CopyText(idLabel);
		};
		AddRow(DecodeString("", "øMK:\u0082ìZ`"), Platform.BrainManager.GetUserName(brain.Account.UserId) + DecodeString("Â", "Ñ$Ü\u001BÂiqb´\u008C\r\\©3\u0012\u000B0Vv") + Platform.BrainManager.GetBrainPath(brain.Account.UserId, brain.Id), true);
		// Single throws if no entry, or more than one, matches both the server and the user of
		// this brain's account.
		Core.Sync.BrainEntry entry = Platform.BrainManager.Brains.Single((Core.Sync.BrainEntry candidate) => candidate.ServerId == brain.Account.ServerId && candidate.UserId == brain.Account.UserId);
		// DateTime.MinValue marks a brain that has never synced, so localized fallback text is
		// shown; any other value is converted to local time and formatted.
		string text = ((!(entry.LastSyncTime != DateTime.MinValue)) ? global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("¬\u0086\u0097\u0091jk=IXFL\u0018s!=7+", "î]²é"), 0, false) : Common.TimeFormatting.Format(entry.LastSyncTime.ToLocalTime(), true));
		AddRow(DecodeString("", "\"Ë2«\u0002þ"), text, true);
		AddSection(DecodeString("æÑ¯²©½¨\u0090«\u009F\u009CLn`~o", ""), false);
		// Each counter converter stores its value before formatting it, so that the ratio row can
		// be computed once the last of the three counts arrives.
		AddRow(DecodeString("+îâáüÊÝÃ", ">ekp<"), new System.Func<object>(() => statistics.GetThoughtCount(BrainId)), new NumToStringConverter(delegate(long value)
		{
			thoughtCount = value;
			UpdateRatio();
			return value.ToString(DecodeString("\u0097Ð", "©îêVa¢°\u0012E\u009B\u008CKUu"));
		}));
		AddRow(DecodeString("", "\u00176´ÝÉÈñGÎÃ"), new System.Func<object>(() => statistics.GetLinkCount(BrainId)), new NumToStringConverter(delegate(long value)
		{
			linkCount = value;
			UpdateRatio();
			return value.ToString(DecodeString("rs", "èýçm7"));
		}));
		AddRow(DecodeString("TvHFG", "Ûê\u0014=E÷"), new System.Func<object>(() => statistics.GetRecordCount(BrainId)), new NumToStringConverter(delegate(long value)
		{
			recordCount = value;
			UpdateRatio();
			return value.ToString(DecodeString("[,", "\u00855äu.ìÙew.?kz¢|ó\u0093"));
		}));
		// The ratio label is built directly so UpdateRatio can set its text later; it shows the
		// loading text until then.
		ratioLabel = new SelectableLabel(loadingText);
		AddRow(DecodeString("\u001D11\r\u001E$\u001EðÝøøëÂÄÇ", "ØÊÔØ\u0008\u001A1{$®¼NØ|"), ratioLabel, true);
		AddSection(DecodeString("j<<6) \u0006\u000B\"\u001Cãø", "?@[c²#ÒË\u001B95¼"), false);
		// These counts are read synchronously from the context collections and use the int
		// overload.
		AddRow(DecodeString("", ""), context.GetThoughtTypes().GetAll().Count);
		AddRow(DecodeString("", "5u\u001B\u009E=·"), context.GetTags().GetAll().Count);
		AddRow(DecodeString("", ""), context.GetLinkTypes().GetAll().Count);
		AddSection(DecodeString("", "¸PÓõéý²ì»\u008A"), false);
		AddRow(DecodeString("÷¯³«¦", "W¾§ûwèLÍ(v!ª"), new System.Func<object>(() => statistics.GetNoteCount(BrainId)));
		AddRow(DecodeString("", "êûóCÝnÁò"), new System.Func<object>(() => statistics.GetEventCount(BrainId)));
		AddRow(DecodeString("", "Cüªt¤]3¬7±"), new System.Func<object>(() => statistics.GetAttachmentCount(BrainId, Common.Data.AttachmentKind.Notes)));
		AddRow(DecodeString("", "Ònò¦ÁM§ÞöçT"), new System.Func<object>(() => statistics.GetAttachmentCount(BrainId, Common.Data.AttachmentKind.Files)));
		AddRow(DecodeString("qC6,\"9?\t*\u001C\u0016åíýå", " @en)|\u000CÉ\u0086à\u0087"), new System.Func<object>(() => statistics.GetAttachmentCount(BrainId, Common.Data.AttachmentKind.Images)));
		AddRow(DecodeString(">\u0015\u00152ìâøé", "\tÂð¬uÉA"), new System.Func<object>(() => statistics.GetAttachmentCount(BrainId, Common.Data.AttachmentKind.Folders)));
		AddRow(DecodeString("¬\u0087\u0088jm\u007F}{oN[U1", "n°^póuØ"), new System.Func<object>(() => statistics.GetAttachmentCount(BrainId, Common.Data.AttachmentKind.WebLinks)));
		// Byte sizes are turned into readable text by the native client utilities service instead
		// of the default number format.
		AddRow(DecodeString("B|mEU@TP\u0005#==,5\u0004\u000E\u001E", "Sù4\u0089q¸"), new System.Func<object>(() => statistics.GetDatabaseSize(BrainId)), new NumToStringConverter(delegate(long value)
		{
			return Platform.ServiceLocator.Get<Core.INativeClientUtilities>().FormatFileSize(value);
		}));
		AddRow(DecodeString("4çäüßÉËËÆïª°´", ""), new System.Func<object>(() => statistics.GetFilesSize(BrainId)), new NumToStringConverter(delegate(long value)
		{
			return Platform.ServiceLocator.Get<Core.INativeClientUtilities>().FormatFileSize(value);
		}));
	}

	private void AddSection(string key, bool header = false)
	{
		// The section key is joined to a fixed prefix before lookup, so the text shown is the
		// localized string, not the key itself.
		AddHeading(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "\u0013þ¹çHZWí\u009D§") + key, 0, false), header);
	}

	private void AddHeading(string text, bool header)
	{
		// header true gives 15-point bold for the top heading; section headings keep the default
		// size in bold and get a 10-point top margin to separate them.
		Label label = new SelectableLabel(text);
		if (header)
		{
			label.Font = label.Font.WithSize(15.0).WithWeight(FontWeight.Bold);
		}
		else
		{
			label.Font = label.Font.WithWeight(FontWeight.Bold);
			label.MarginTop = 10.0;
		}
		rowsBox.PackStart(label);
	}

	private void UpdateRatio()
	{
		// Example: 300 records, 100 thoughts and 50 links give 300 / (100 + 50) = 2.0. Float
		// division means zero thoughts and links give infinity or NaN, not an exception.
		if (thoughtCount != -1 && recordCount != -1 && linkCount != -1)
		{
			ratioLabel.Text = ((float)recordCount / (float)(thoughtCount + linkCount)).ToString(DecodeString("Ü«", "\u0083²\u0002Z."));
		}
	}

	private void AddRow(string key, Func<object> valueSource, NumToStringConverter converter = null)
	{
		// The row is added at once with the loading text, so its place in the layout does not
		// depend on when the value arrives.
		Label valueLabel = AddRow(key, loadingText, true);
		Logging.TaskExtensions.EnableExceptionLogging(Task.Run(delegate
		{
			// Task.Run hands straight back to the UI thread, so valueSource and the label update
			// both run in the UI callback.
			Application.Invoke(delegate
			{
				object obj = valueSource();
				long num;
				bool hasValue;
				// Only Option<int> and Option<long> are accepted; null or any other type reaches
				// the throw below.
				if (obj is Common.Functional.Option<int>)
				{
					Common.Functional.Option<int> intValue = (Common.Functional.Option<int>)obj;
					hasValue = intValue.IsSome();
					num = intValue.Item;
				}
				else
				{
					if (!(obj is Common.Functional.Option<long>))
					{
						throw new Exception(DecodeString("|DOX]3':895\u001E\u0017\u000Bù§ãàï×\u008AÃÝË³¿ºû¥\u008C\u009E\u0092\u008ConF~QY_YM p:4\u0015VO\u0019\u000F¤Ì÷÷ÅÕÇÖî¦¹¡·±\u0095\u0088È\u0097ldv&", ""));
					}
					Common.Functional.Option<long> longValue = (Common.Functional.Option<long>)obj;
					hasValue = longValue.IsSome();
					num = longValue.Item;
				}
				// An empty option clears the row text instead of leaving the loading placeholder.
				if (obj != null && hasValue)
				{
					// With no converter the number uses the fixed default format.
					valueLabel.Text = ((converter != null) ? converter(num) : num.ToString(DecodeString("\u0090Õ", "")));
				}
				else
				{
					valueLabel.Text = "";
				}
			}, true);
		}));
	}

	private Label AddRow(string key, int value)
	{
		return AddRow(key, value.ToString(DecodeString("e\u0002", "\u0011Î\u0094¶(")), true);
	}

	private Label AddRow(string key, float value)
	{
		return AddRow(key, value.ToString(DecodeString("g\u0002", "S[~ûS\u009AÉ\u0016")), true);
	}

	private Label AddRow(string key, string value, bool labelFirst = true)
	{
		Label label = new SelectableLabel(value);
		AddRow(key, label, labelFirst);
		return label;
	}

	private void AddRow(string key, Label valueLabel, bool labelFirst)
	{
		// labelFirst true puts a 120-wide key label with a suffix before the value; false puts a
		// 120-wide right-aligned value first, followed by a 300-wide key label.
		HBox row = new HBox
		{
			Spacing = 0.0
		};
		if (!labelFirst)
		{
			valueLabel.WidthRequest = 120.0;
			valueLabel.TextAlignment = Alignment.End;
			row.PackStart(valueLabel);
		}
		// As in AddSection, the key is joined to a fixed prefix and localized before display.
		string text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("û¯¬¸´\u0085Ç£\u0083\u009FrdgoKJC\u0019", "") + key, 0, false);
		if (labelFirst)
		{
			text += DecodeString("\u0010", "ãÇ÷\u0086\"°ñ");
		}
		row.PackStart(new SelectableLabel(text)
		{
			WidthRequest = (labelFirst ? 120 : 300)
		});
		if (labelFirst)
		{
			row.PackStart(valueLabel);
		}
		rowsBox.PackStart(row);
	}

	private async Task LoadIconAsync()
	{
		string iconPath = await Platform.BrainManager.GetBrainIconPathAsync(brain);
		Application.Invoke(delegate
		{
			Image image = null;
			// A missing file or a NotSupportedException from the loader leaves image null, and the
			// icon view then stays empty.
			if (File.Exists(iconPath))
			{
				try
				{
					image = Platform.ImageLoader.Load(iconPath, -1, -1);
				}
				catch (NotSupportedException)
				{
				}
			}
			if (image != null)
			{
				// The loaded image is scaled to 100, matching the 100×100 request set on the view.
				iconView.Image = image.WithSize(100.0);
			}
		}, true);
	}
}
