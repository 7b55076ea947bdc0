/*
 * Draws a read-only table of modification log entries onto an Xwt canvas. Load takes or fetches
 * the entries, thins them with FilterLogs, caches each entry's user in _users, sets the minimum
 * height and queues a redraw. OnDraw then lays out one row per entry. Each row has an optional
 * avatar and user name, an icon, an action text and a detail text, plus optional date and time
 * columns, all sized as weighted shares of the free width. The icon, action and detail for a row
 * depend on both the viewed source type set by Load and the entry's own source type, so Load must
 * run before anything is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Model;
using WelreLio.Model.Entities;
using WelreLio.Storage;
using WelreLio.Utilities;
using Xwt;
using Xwt.Drawing;


namespace WelreLio.Desktop.Views
{
	public class ModificationHistoryCanvas : Xwt.Canvas
	{
		private const double CellPadding = 5d;

		private const double RowPadding = 5d;

		private const double IconSize = 16d;

		private const double AvatarSize = 20d;

		private const double LinePadding = 5d;

		/// <summary>
		/// Id of the viewed item; GetDetailText compares it with a link entry's two endpoints to
		/// find the other end.
		/// </summary>
		private Guid _sourceId;

		private SourceType _sourceType;

		/// <summary>
		/// Stays null until Load runs, and OnDraw draws nothing while it is null.
		/// </summary>
		private List<ModificationLog> _logs;

		public double ContentMargin = 15.0;

		/// <summary>
		/// The column weights are divided by their running total in OnDraw, so only their ratios
		/// matter. Action 0.2 plus detail 0.34 always count, user adds 0.15, and date 0.09 plus
		/// time 0.08 add 0.17.
		/// </summary>
		private const double UserColumnWeight = 0.15;

		private readonly Color _separatorColor = new Color(0.75, 0.75, 0.75);

		public double RowHeight = 30.0;

		/// <summary>
		/// Filled by Load for every user id in the filtered logs and never cleared, so entries pile
		/// up across loads; a value may be null when the user lookup finds nothing.
		/// </summary>
		private Dictionary<Guid, User> _users = new Dictionary<Guid, User>();

		/// <summary>
		/// The icon images are loaded once per canvas instance, as its fields are initialized.
		/// </summary>
		private Image _attachmentIcon = ImageLoader.Load(DecodeString("¦\u0091dJ}wtJ\u0005v\\3,::,M#\u001C\u0019\u0018ãþºÓËÚÄØÌ¼â\u0092®\u0095\u0089\u008C\u009E\u0090`bg4QFH", "C£\u0001\u000B«Dâ|C"), true);

		private Image _defaultIcon = ImageLoader.Load(DecodeString("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AâßØ§¢½û\u0094\u008A\u0099\u0085\u0097r~ VtBDV][h=:<", ""), true);

		private Image _changedIcon = ImageLoader.Load(DecodeString("í¨¢\u008C§½\u008A\u0084ß¼eteasS\u0004xU^!('u6\u0006\u001F\u001B\u001Cäþ½ÔÀÞÆÑÜ°®ü\u0098\u0083\u0093\u0087\u0083\u009DpnF`PB\0ER$", "×;ËÚÕ\u000CM\u009A\u0004"), true);

		private Image _createdIcon = ImageLoader.Load(DecodeString("÷ÂÔúÍ§¤ºõ¦\u008C\u0083\u009C\u008Ai}:ROHWRMk\u0004:)\u0015\u0007\u001D\u000FSÇù÷øÔÂÊ\u009BÌ\u00AD\u00AD", "àñ\u0080P~÷;f\u00834z\""), true);

		private Image _deletedIcon = ImageLoader.Load(DecodeString("\u0017\"4\u001A-\u0007\u0004\u001AUÆìãüêÊÜ\u009Dó¬©¨³®Ê£\u009B\u008Aug}o3`N^\\4\"*{,\r\r", "Ú9}±±ø\\\u0010"), true);

		private Image _typeIcon = ImageLoader.Load(DecodeString("", ""), true);

		private Image _linkIcon = ImageLoader.Load(DecodeString("", "\u008C\u008BZ`Pû9ü6"), true);

		private Image _contentIcon = ImageLoader.Load(DecodeString("", ""), true);

		private Image _labelIcon = ImageLoader.Load(DecodeString("OJLrE_,\"}\u001E\u0004\u001B\u0004\u0002\u0012ô¥ÛôÁÀËÆ\u0092\u008B£¢¬°\u0094\u0094Ú©fgtu}C_Q_l9>0", "'\r\u0003ãÁ*!\u0083\u0088¨-]\u000B"), true);

		private Image _propertyIcon = ImageLoader.Load(DecodeString("¯koSj~OC\u001A\u007F':;#1\u0015B:\u0017àïêå³ìÂÁÍ¯µ·û\u009F\u008C\u0086\u009E\u008Aec erD", "D~ßYp"), true);

		private bool _showUsers;

		private bool _showDates;

		private const double ActionColumnWeight = 0.2;

		private BrainDatabase _brain;

		private const double DetailColumnWeight = 0.34;

		private const double DateColumnWeight = 0.09;

		private const double TimeColumnWeight = 0.08;

		/// <summary>
		/// WidthRequest, not the allocated size, is the width OnDraw lays the table out in.
		/// </summary>
		public ModificationHistoryCanvas(bool showUsers, bool showDates, BrainDatabase brain, double width, Color backgroundColor)
		{
			_showUsers = showUsers;
			_showDates = showDates;
			_brain = brain;
			base.WidthRequest = width;
			base.BackgroundColor = backgroundColor;
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{

			if (_logs == null)
			{
				return;
			}
			ctx.SetColor(ThemeColors.Text);
			double y = ContentMargin;
			// Fixed parts come off first: 21 for the icon (16 plus 5 padding) and, with users
			// shown, 25 for the avatar (20 plus 5). For example a WidthRequest of 600 gives width
			// 570 and flexibleWidth 549 without users.
			double width = base.WidthRequest - ContentMargin * 2.0;
			double flexibleWidth = width - 21.0;
			if (_showUsers)
			{
				flexibleWidth -= 25.0;
			}
			// With only action and detail columns (total 0.54), 549 splits into about 203.3 and
			// 345.7, which fill the free width exactly.
			double totalWeight = 0.54;
			if (_showUsers)
			{
				totalWeight += UserColumnWeight;
			}
			if (_showDates)
			{
				totalWeight += 0.16999999999999998;
			}
			using (TextLayout textLayout = new TextLayout(this))
			{
				textLayout.Font = textLayout.Font.WithSize(12.0);
				textLayout.Trimming = (TextTrimming)2;
				textLayout.Text = DecodeString("$\u0012\rñ¬ûÿÈÏÇÂ", "ö?\u0083¶nÀ¥K \u000F");
				// A sample line is measured once to get the single-line height. The layout height
				// is pinned to it, and textOffset centres text vertically: a height of 16 in a
				// 30-high row gives an offset of 7.
				double height = textLayout.GetSize().Height;
				textLayout.Height = height;
				double textOffset = (RowHeight - height) / 2.0;
				// With no entries, one row shows a top rule and a localized message centred across
				// the whole requested width.
				if (_logs.Count == 0)
				{
					ctx.SetColor(_separatorColor);
					ctx.MoveTo(ContentMargin - 5.0, y + 0.5);
					ctx.LineTo(ContentMargin + width + 5.0, y + 0.5);
					ctx.Stroke();
					ctx.SetColor(ThemeColors.Text);
					textLayout.Text = Localizer.GetText(DecodeString("", "Q¦QÝûm"), 0, false);
					double emptyTextWidth = textLayout.GetSize().Width;
					ctx.DrawTextLayout(textLayout, (base.WidthRequest - emptyTextWidth) / 2.0, y + textOffset);
					y += RowHeight;
				}
				// Holds the date text of the previous row, so a rule is drawn only where the date
				// changes. It starts null, so the first row with dates shown always gets a rule.
				string previousDate = null;
				foreach (ModificationLog log in _logs)
				{
					double left = ContentMargin;
					if (_showUsers)
					{
						double avatarEnd = left + AvatarSize + 5.0;
						double avatarWidth = avatarEnd - left - 5.0;
						// The callback queues a redraw of this canvas. The dictionary indexer
						// throws for a user id that Load did not cache.
						Image avatar = AvatarCache.Instance.GetAvatar(_users[log.UserId], delegate
						{
							base.QueueDraw();
						});
						ctx.DrawImage(avatar, left, y + (RowHeight - AvatarSize) / 2.0, AvatarSize, AvatarSize, 1.0);
						left = avatarEnd;
						double userEnd = left + flexibleWidth * UserColumnWeight / totalWeight;
						double userWidth = userEnd - left - 5.0;
						textLayout.Text = GetUserName(log);
						textLayout.Width = userWidth;
						ctx.DrawTextLayout(textLayout, left, y + textOffset);
						left = userEnd;
					}
					double iconEnd = left + IconSize + 5.0;
					double iconWidth = iconEnd - left - 5.0;
					// The icon is centred vertically: (30 - 16) / 2 = 7 below the row top.
					ctx.DrawImage(GetIcon(log), left, y + (RowHeight - IconSize) / 2.0, IconSize, IconSize, 1.0);
					left = iconEnd;
					double actionEnd = left + flexibleWidth * ActionColumnWeight / totalWeight;
					double actionWidth = actionEnd - left - 5.0;
					textLayout.Text = GetActionText(log);
					textLayout.Width = actionWidth;
					ctx.DrawTextLayout(textLayout, left, y + textOffset);
					left = actionEnd;
					double detailEnd = left + flexibleWidth * DetailColumnWeight / totalWeight;
					double detailWidth = detailEnd - left;
					// The detail column keeps its trailing 5 px gap only when a date column
					// follows it.
					if (_showDates)
					{
						detailWidth -= 5.0;
					}
					textLayout.Text = GetDetailText(log);
					textLayout.Width = detailWidth;
					ctx.DrawTextLayout(textLayout, left, y + textOffset);
					left = detailEnd;
					if (_showDates)
					{
						double dateEnd = left + flexibleWidth * DateColumnWeight / totalWeight;
						double dateWidth = dateEnd - left - 5.0;
						// Creation times are converted to local time before formatting and
						// colouring.
						string text = DateFormatter.FormatDate(((Entity)log).CreationDateTime.ToLocalTime(), false);
						if (previousDate != text)
						{
							ctx.SetColor(_separatorColor);
							ctx.MoveTo(ContentMargin - 5.0, y + 0.5);
							ctx.LineTo(ContentMargin + width + 5.0, y + 0.5);
							ctx.Stroke();
							ctx.SetColor(ThemeColors.Text);
						}
						textLayout.Text = text;
						// A width of -1 lifts the column constraint, so GetSize returns the
						// natural text width; the date is then right-aligned inside dateWidth.
						textLayout.Width = -1.0;
						double dateTextWidth = textLayout.GetSize().Width;
						ctx.DrawTextLayout(textLayout, left + (dateWidth - dateTextWidth), y + textOffset);
						previousDate = text;
						left = dateEnd;
						double timeEnd = left + flexibleWidth * TimeColumnWeight / totalWeight;
						double timeWidth = timeEnd - left;
						// The pill is inset 6 px above and below the row. The 0.5 offsets put the
						// one-pixel outline on pixel centres.
						ctx.RoundRectangle(left + 0.5, y + 6.5, timeWidth - 1.0, RowHeight - 12.0, 5.0);
						Color color = GetTimeColor(((Entity)log).CreationDateTime.ToLocalTime());
						ctx.SetColor(color);
						// FillPreserve keeps the path so the same rounded rectangle can be stroked
						// grey afterwards.
						ctx.FillPreserve();
						ctx.SetColor(Colors.Gray);
						ctx.Stroke();
						// When the channel sum is below 2 the text is white, otherwise black:
						// midnight black (sum 0) gets white text, noon white (sum 3) gets black.
						bool isDark = color.Red + color.Green + color.Blue < 2.0;
						textLayout.Text = Localizer.FormatTime(((Entity)log).CreationDateTime.ToLocalTime(), false, false, true, false);
						textLayout.Width = -1.0;
						double timeTextWidth = textLayout.GetSize().Width;
						ctx.SetColor(isDark ? Colors.White : Colors.Black);
						ctx.DrawTextLayout(textLayout, left + (timeWidth - timeTextWidth) / 2.0, y + textOffset);
						ctx.SetColor(ThemeColors.Text);
						left = timeEnd;
					}
					y += RowHeight;
				}
				// A closing rule under the last row finishes the table when dates are shown.
				if (_showDates)
				{
					ctx.SetColor(_separatorColor);
					ctx.MoveTo(ContentMargin - 5.0, y + 0.5);
					ctx.LineTo(ContentMargin + width + 5.0, y + 0.5);
					ctx.Stroke();
					ctx.SetColor(ThemeColors.Text);
				}
			}
		}

		/// <summary>
		/// The system user shows no name. An uncached (null) user falls back to the raw id text,
		/// and first and last names are joined by a decoded separator when a first name exists.
		/// </summary>
		private string GetUserName(ModificationLog log)
		{

			if (log.UserId == KnownIds.Users.SystemUserId)
			{
				return "";
			}
			if (_users[log.UserId] == null)
			{
				return log.UserId.ToString();
			}
			if (!string.IsNullOrEmpty(_users[log.UserId].FirstName))
			{
				return _users[log.UserId].FirstName + DecodeString("ý", "\u0084Tç\u001D§B±Läq\r") + _users[log.UserId].LastName;
			}
			return _users[log.UserId].Username;
		}

		/// <summary>
		/// Only the whole hour is used, so the colour changes in hourly steps.
		/// </summary>
		private Color GetTimeColor(DateTime dateTime)
		{
			return GetTimeColor((double)dateTime.TimeOfDay.Hours);
		}

		/// <summary>
		/// The day is split into four 6-hour ramps: black at 0, a warm tint (0.91, 0.7, 0.7) at 6,
		/// white at 12, a cool tint (0.7, 0.7, 0.91) at 18, and back towards black. For example
		/// hour 3 blends black and the warm tint at 0.5, giving (0.455, 0.35, 0.35). Hours from a
		/// DateTime stop at 23, so the last ramp reaches at most 5/6.
		/// </summary>
		private Color GetTimeColor(double hours)
		{
			double bright = 1.0;
			double dark = 0.0;
			double muted = 0.7;
			// (1 - 0.7) * 0.7 + 0.7 = 0.91.
			double accent = (bright - muted) * 0.7 + muted;
			if (hours < 6.0)
			{
				return Blend(new Color(dark, dark, dark), new Color(accent, muted, muted), hours / 6.0);
			}
			if (hours < 12.0)
			{
				return Blend(new Color(accent, muted, muted), new Color(bright, bright, bright), (hours - 6.0) / 6.0);
			}
			if (hours < 18.0)
			{
				return Blend(new Color(bright, bright, bright), new Color(muted, muted, accent), (hours - 12.0) / 6.0);
			}
			return Blend(new Color(muted, muted, accent), new Color(dark, dark, dark), (hours - 18.0) / 6.0);
		}

		/// <summary>
		/// Linear interpolation per channel: an amount of 0 returns from, and 1 returns to.
		/// </summary>
		private Color Blend(Color from, Color to, double amount)
		{
			return new Color(from.Red * (1.0 - amount) + to.Red * amount, from.Green * (1.0 - amount) + to.Green * amount, from.Blue * (1.0 - amount) + to.Blue * amount);
		}

		/// <summary>
		/// The seed is the sum of the key's first four characters, so the key must have at least
		/// four. Each character is XORed with (seed + i * 7) % 255, because % binds tighter than ^.
		/// XOR undoes itself, so running the result through again with the same key restores the
		/// input.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// In a thought or link view, attachment entries get one of two icons, chosen by whether
		/// the kind is content related. In a thought view, link entries get the link icon whatever
		/// their kind. Everything else is chosen by kind alone.
		/// </summary>
		private Image GetIcon(ModificationLog log)
		{
			if (_sourceType == SourceType.Thought || _sourceType == SourceType.Link)
			{
				if (log.SourceType == SourceType.Attachment)
				{
					if (log.ModType == ModificationLog.ModificationKind.ContentRemoved || log.ModType == ModificationLog.ModificationKind.ContentChanged || log.ModType == ModificationLog.ModificationKind.ContentAdded || log.ModType == ModificationLog.ModificationKind.ContentRestored || log.ModType == ModificationLog.ModificationKind.ContentRenamed || log.ModType == ModificationLog.ModificationKind.ContentMoved || log.ModType == ModificationLog.ModificationKind.ContentExported || log.ModType == ModificationLog.ModificationKind.ContentOpened || log.ModType == ModificationLog.ModificationKind.ContentImported)
					{
						return _contentIcon;
					}
					return _attachmentIcon;
				}
			}
			if (_sourceType == SourceType.Thought && log.SourceType == SourceType.Link)
			{
				return _linkIcon;
			}
			switch (log.ModType)
			{
				case ModificationLog.ModificationKind.Deleted:
					return _deletedIcon;
				case ModificationLog.ModificationKind.TypeChanged:
					return _typeIcon;
				case ModificationLog.ModificationKind.LabelChanged:
					return _labelIcon;
				case ModificationLog.ModificationKind.Created:
					return _createdIcon;
				case ModificationLog.ModificationKind.PropertyChanged:
					return _changedIcon;
				case ModificationLog.ModificationKind.PropertyAdded:
				case ModificationLog.ModificationKind.PropertyRemoved:
					return _propertyIcon;
				default:
					return _defaultIcon;
			}
		}

		/// <summary>
		/// Each branch checks only certain kinds; an entry whose kind matches none of them falls
		/// through to the next check and finally to the log's own text.
		/// </summary>
		private string GetActionText(ModificationLog log)
		{
			if (_sourceType == SourceType.Thought && log.SourceType == SourceType.Link)
			{
				if (log.ModType == ModificationLog.ModificationKind.Created)
				{
					return Localizer.GetText(DecodeString("\u001B2\0\u0002\u0014\u0010ãæúüóÍ\u0084ýÑÑ\u00AD¨°", ""), 0, false);
				}
				if (log.ModType == ModificationLog.ModificationKind.Deleted)
				{
					return Localizer.GetText(DecodeString("@{\u007FKOYT_1%<4O=\u0001\u001A\u0014êà÷ý", ""), 0, false);
				}
				// For renames the text depends on whether the new value is empty, then whether the
				// old value is empty, then neither.
				if (log.ModType == ModificationLog.ModificationKind.NameChanged)
				{
					if (string.IsNullOrEmpty(log.NewValue))
					{
						return Localizer.GetText(DecodeString("", "ñÛ¥Êø²wH\u0084"), 0, false);
					}
					if (string.IsNullOrEmpty(log.OldValue))
					{
						return Localizer.GetText(DecodeString("WNLFPT'*&0\u000F\t@4\u0018çïõÔöÈÆøÚ\u00A0¬¼", "9\u001BùË¨\u008B\u009A}ò"), 0, false);
					}
					return Localizer.GetText(DecodeString("", ""), 0, false);
				}
			}
			if (_sourceType == SourceType.Thought || _sourceType == SourceType.Link)
			{
				if (log.SourceType == SourceType.Attachment)
				{
					if (log.ModType == ModificationLog.ModificationKind.Created)
					{
						return Localizer.GetText(DecodeString("", ";8!3,Ú\u0083"), 0, false);
					}
					if (log.ModType == ModificationLog.ModificationKind.Deleted)
					{
						return Localizer.GetText(DecodeString("", "\u0003Uø\u0019X´"), 0, false);
					}
					if (log.ModType == ModificationLog.ModificationKind.NameChanged)
					{
						return Localizer.GetText(DecodeString("", "¾xv\u000C¨\u000E"), 0, false);
					}
					if (log.ModType == ModificationLog.ModificationKind.AttachmentAdded)
					{
						return Localizer.GetText(DecodeString("", "ñoíý¥"), 0, false);
					}
				}
			}
			return log.GetModTypeText();
		}

		/// <summary>
		/// For a link shown in a thought view, the detail combines the entry's description with the
		/// name of the link's other end.
		/// </summary>
		private string GetDetailText(ModificationLog log)
		{
			if (_sourceType == SourceType.Thought && log.SourceType == SourceType.Link)
			{
				string text = log.GetDescription();
				string otherName;
				// Whichever endpoint is not the viewed thought is the other end. Its name is first
				// looked up as it was at the entry's creation time.
				if (log.ExtraAId == _sourceId)
				{
					otherName = _brain.GetThoughtNameAt(log.ExtraBId, ((Entity)log).CreationDateTime).Item;
				}
				else
				{
					otherName = _brain.GetThoughtNameAt(log.ExtraAId, ((Entity)log).CreationDateTime).Item;
				}
				// With no historic name, the current thought's name is used, wrapped in decoded
				// delimiters. If the thought is gone, a localized placeholder is wrapped the same
				// way.
				if (otherName == null)
				{
					Thought thought;
					if (log.ExtraAId == _sourceId)
					{
						thought = _brain.GetThoughtInfo(log.ExtraBId).Thought;
					}
					else
					{
						thought = _brain.GetThoughtInfo(log.ExtraAId).Thought;
					}
					if (thought != null)
					{
						otherName = DecodeString("Ø", "êÌòØôz\u001Fj") + StringHelper.ToSingleLine(thought.Name) + DecodeString("Æ", "");
					}
					else
					{
						otherName = DecodeString("\u008F", "") + Localizer.GetText(DecodeString("\"\u0019\u0019ííûúÁÓÇÚÒí\u008E´´º\u0092\u0088\u0090¯ked\u007FwRcUV'", ""), 0, false) + DecodeString("\u000F", ".RüÔº6,\u000Cï");
					}
				}
				otherName = StringHelper.ToSingleLine(otherName);
				// The two parts are joined by a decoded separator. When one part is empty, the
				// other is returned alone.
				if (!string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(otherName))
				{
					return text + DecodeString(">9", "") + otherName;
				}
				if (!string.IsNullOrEmpty(text))
				{
					return text;
				}
				return otherName;
			}
			return log.GetDescription();
		}

		/// <summary>
		/// Walks the raw entries in order and returns a new list, so a dropped entry still counts
		/// as previous or next for its neighbours.
		/// </summary>
		private List<ModificationLog> FilterLogs(List<ModificationLog> logs)
		{
			List<ModificationLog> list = new List<ModificationLog>();
			ModificationLog pendingChange = null;
			ModificationLog[] array = logs.ToArray();
			for (int i = 0; i < array.Length; i++)
			{
				ModificationLog current = array[i];
				ModificationLog previous = null;
				if (i > 0)
				{
					previous = array[i - 1];
				}
				// Entries with an empty user id are dropped.
				if (!(current.UserId == Guid.Empty))
				{
					if (_sourceType == SourceType.Thought)
					{
						// In a thought view, any entry directly after a PropertyChanged entry in
						// the input is dropped, whatever its kind.
						if (previous != null && previous.ModType == ModificationLog.ModificationKind.PropertyChanged)
						{
							continue;
						}
						if (current.ModType == ModificationLog.ModificationKind.PropertyChanged)
						{
							// A PropertyChanged entry close to the pending one gives its OldValue
							// to the pending entry and is dropped; otherwise it becomes the
							// pending entry. The pending entry is not reset by other kinds. The
							// difference is signed, so an entry earlier than the pending one also
							// passes.
							if (pendingChange != null && ((Entity)current).CreationDateTime - ((Entity)pendingChange).CreationDateTime < TimeSpan.FromMilliseconds(200.0))
							{
								pendingChange.OldValue = current.OldValue;
								pendingChange = null;
								continue;
							}
							pendingChange = current;
						}
					}
					// An AttachmentModified entry followed within 200 ms by an attachment Created
					// entry is dropped.
					if (current.ModType == ModificationLog.ModificationKind.AttachmentModified && array.Length > i + 1)
					{
						ModificationLog next = array[i + 1];
						if (next.SourceType == SourceType.Attachment && next.ModType == ModificationLog.ModificationKind.Created && ((Entity)next).CreationDateTime - ((Entity)current).CreationDateTime < TimeSpan.FromMilliseconds(200.0))
						{
							continue;
						}
					}
					// The same applies to an attachment's AttachmentAdded entry followed by an
					// attachment Created entry within 200 ms.
					if (current.SourceType == SourceType.Attachment && current.ModType == ModificationLog.ModificationKind.AttachmentAdded && array.Length > i + 1)
					{
						ModificationLog next = array[i + 1];
						if (next.SourceType == SourceType.Attachment && next.ModType == ModificationLog.ModificationKind.Created && ((Entity)next).CreationDateTime - ((Entity)current).CreationDateTime < TimeSpan.FromMilliseconds(200.0))
						{
							continue;
						}
					}
					list.Add(current);
				}
			}
			return list;
		}

		/// <summary>
		/// When logs are passed in they are used instead of a database fetch. Either way they pass
		/// through FilterLogs, and the source fields must be set first because FilterLogs reads
		/// _sourceType.
		/// </summary>
		public void Load(Guid sourceId, SourceType sourceType, List<ModificationLog> logs = null)
		{
			_sourceType = sourceType;
			_sourceId = sourceId;
			if (logs == null)
			{
				_logs = _brain.GetModificationLogs(sourceId, -1, true).Item;
			}
			else
			{
				_logs = logs;
			}
			_logs = FilterLogs(_logs);
			// The minimum height is set from the filtered count: 10 entries give 10 * 30 + 2 * 15
			// = 330. RowHeight or ContentMargin changed later has no effect here until the next
			// Load.
			base.MinHeight = _logs.Count * RowHeight + ContentMargin * 2.0;
			// Every distinct user is fetched once, so OnDraw's dictionary lookups find a key for
			// each row.
			foreach (Guid userId in _logs.Select((ModificationLog log) => log.UserId).Distinct())
			{
				User value = _brain.GetUser(userId);
				_users[userId] = value;
			}
			base.QueueDraw();
		}
	}
}
