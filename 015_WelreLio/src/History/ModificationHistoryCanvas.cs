/*
 * Renders the change history of one entity as a table of rows on an Xwt canvas. Load takes an
 * entity id and type and either fetches its modifications or accepts a supplied list. It then
 * filters out redundant entries, looks up each distinct user through the brain client and queues a
 * redraw. OnDraw paints one row per kept modification, choosing the icon, action text and details
 * text from the modification's type and source type together with the stored entity type. Until
 * Load has run, drawing does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Text;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.History
{
	public class ModificationHistoryCanvas : Canvas
	{
		/// <summary>
		/// Client that Load uses to fetch modifications and users, and that the details text uses
		/// to resolve the names at either end of a link.
		/// </summary>
		private BrainClient _brain;

		/// <summary>
		/// When set, each row gets an avatar and a user name column, and the flexible width loses
		/// room for the avatar.
		/// </summary>
		private bool _showUsers;

		/// <summary>
		/// When set, each row gets a date column and a coloured time pill, and separator lines are
		/// drawn between days.
		/// </summary>
		private bool _showDates;

		private const double HorizontalPadding = 5d;

		private const double VerticalPadding = 5d;

		private const double IconSize = 16d;

		private const double AvatarSize = 20d;

		private const double ColumnGap = 5d;

		/// <summary>
		/// Entity whose history is shown; Load sets it, and the details text compares it with a
		/// link's two ends to find the other thought.
		/// </summary>
		private Guid _entityId;

		private EntityType _entityType;

		/// <summary>
		/// Null until Load runs; afterwards it holds only the filtered list, in the order the
		/// source supplied it.
		/// </summary>
		private List<Modification> _modifications;

		/// <summary>
		/// Share of the flexible width that each text column takes. OnDraw divides each share by
		/// the sum of the shares of the visible columns, so the visible columns always fill that
		/// width together.
		/// </summary>
		private const double UserColumnRatio = 0.15;

		private const double ActionColumnRatio = 0.2;

		private const double DetailsColumnRatio = 0.34;

		private const double DateColumnRatio = 0.09;

		private const double TimeColumnRatio = 0.08;

		/// <summary>
		/// Outer gap around the table, used both when drawing and in the MinHeight that Load sets.
		/// </summary>
		public double Margin = 15d;

		/// <summary>
		/// Height of every row; text and icons are centred vertically inside it.
		/// </summary>
		public double RowHeight = 30d;

		private readonly Color _separatorColor = new Color(0.75, 0.75, 0.75);

		/// <summary>
		/// Load fills this for every user id in the filtered list; OnDraw and GetUserName index it
		/// directly, so the entries must exist before a draw.
		/// </summary>
		private Dictionary<Guid, User> _users = new Dictionary<Guid, User>();

		/// <summary>
		/// Icons are loaded once per canvas from resource names built by DecodeString.
		/// </summary>
		private Image _attachmentIcon = ImageLoader.Load(DecodeString("»\u009E\u0098G~rsO\u0006kSN/?=)N.\u0003\u0014\u001Bæù¿ÐöÕÙÛÉ»ç\u0091£ª\u0084\u008F\u009B\u0097ggd9nKK", "\u0004y<6u¥"), true);

		private Image _defaultIcon = ImageLoader.Load(DecodeString("ñÄÖø³©¦¸ó\u00A0\u008E\u0081\u0092ug\u007F8TIJU\\3i\u0006</\u0017\u0005\u0003\u0001QÅåõõÅÌÔ\u0099Î««", ""), true);

		private Image _nameChangedIcon = ImageLoader.Load(DecodeString("", "D\u0013\u000B\\Y\u0099\u000BI ù.u\u000B"), true);

		private Image _createdIcon = ImageLoader.Load(DecodeString("\u0017\"4\u001A-\u0007\u0004\u001AUÆìãüêÊÜ\u009Dó¬©¨³®Ê£\u009B\u008Aug}o3gYWX4\"*{,\r\r", "ú\u0016Ïb"), true);

		private Image _deletedIcon = ImageLoader.Load(DecodeString("d_[\u0007>23\u000FF+\u0013\u000Eïÿýé\u008EîÃÔÛ¦¹ÿ\u0090¶\u0095\u0099\u009B\u0089z$U}sCYQ_l9>0", ""), true);

		private Image _linkAddedIcon = ImageLoader.Load(DecodeString("wBTzM'$:u&\u000C\u0003\u001C\nêü½ÓÌÉÈÓÎê\u0083»ª\u0094\u0088\u009C\u008CÒBd`~OS\0ER$", "c¢ÙC\u0008~\u0081ù*\u001BpË\u009D"), true);

		private Image _linkIcon = ImageLoader.Load(DecodeString("ÍÈÂìÇÝª¤ÿ\u009Cº\u0095\u0086\u0080\u0094s$Xu~AHG\u0015\n ##1\u0017\u0015]6èæäóù\u008AÛÜÞ", "å0p\u0013ª\u001Cb©Ñ\u0087op-ûp¾,\n"), true);

		private Image _contentIcon = ImageLoader.Load(DecodeString("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tgX]$/\"v\u0017\u000F\u001E\0\u0014ðð¾ÙñÑÉ\u009DÊ¯¯", ""), true);

		private Image _linkRemovedIcon = ImageLoader.Load(DecodeString(">\u0019\u001D=ôìýõ\u008CíÕÄÕ±££ô¨\u0085\u008E\u0091\u0098v\"[sR\\@DDj\u001974\u0005\n\u000C\u0010\u000Eæî¿èñÁ", "\u008CÖ\u00ADYá\u009F"), true);

		private Image _propertyChangedIcon = ImageLoader.Load(DecodeString("|GS\u007F6*;7N#\u000B\u0006\u0017÷åá¶ÖËÌÓÞ±ç\u0098¾\u00AD\u0091\u0083\u0081\u0083,J\u007F{qWIW\u00141&(", "\u0001 !åêbÔ\u0015+`»"), true);

		/// <summary>
		/// The width is stored as WidthRequest, which OnDraw reads to lay out the columns.
		/// </summary>
		public ModificationHistoryCanvas(bool showUsers, bool showDates, BrainClient brain, double width, Color backgroundColor)
		{
			_showUsers = showUsers;
			_showDates = showDates;
			_brain = brain;
			WidthRequest = width;
			BackgroundColor = backgroundColor;
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			if (_modifications == null)
			{
				return;
			}
			ctx.SetColor(Theme.TextColor);
			double y = Margin;
			// contentWidth is the span between the margins. Subtracting 21 (the 16-point icon plus
			// a 5-point gap) and, with users shown, 25 (the 20-point avatar plus a 5-point gap)
			// leaves flexibleWidth for the ratio-based columns.
			double contentWidth = WidthRequest - Margin * 2.0;
			double flexibleWidth = contentWidth - 21.0;
			if (_showUsers)
			{
				flexibleWidth -= 25.0;
			}
			// 0.54 is the action plus details shares (0.2 + 0.34), and 0.17 is the date plus time
			// shares (0.09 + 0.08). Example: width 600 with users and dates gives content 570,
			// flexible 524 and a total of 0.86, so the action column gets 524 × 0.2 / 0.86 ≈
			// 121.9.
			double ratioTotal = 0.54;
			if (_showUsers)
			{
				ratioTotal += UserColumnRatio;
			}
			if (_showDates)
			{
				ratioTotal += 0.16999999999999998;
			}
			using (TextLayout layout = new TextLayout(this))
			{
				layout.Font = layout.Font.WithSize(12.0);
				layout.Trimming = TextTrimming.WordElipsis;
				// Sample text is measured once to get the height of a single line. Fixing
				// layout.Height to that value keeps each cell to one trimmed line, and textOffset
				// centres the line within the row.
				layout.Text = DecodeString("", "ó^9©");
				double textHeight = layout.GetSize().Height;
				layout.Height = textHeight;
				double textOffset = (RowHeight - textHeight) / 2.0;
				// An empty history still draws a top line and a centred localized message, and
				// takes up one row.
				if (_modifications.Count == 0)
				{
					ctx.SetColor(_separatorColor);
					ctx.MoveTo(Margin - 5.0, y + 0.5);
					ctx.LineTo(Margin + contentWidth + 5.0, y + 0.5);
					ctx.Stroke();
					ctx.SetColor(Theme.TextColor);
					layout.Text = Localization.GetString(DecodeString("", "\u008AÑ\u0008ônQàZ§"), 0);
					double emptyTextWidth = layout.GetSize().Width;
					ctx.DrawTextLayout(layout, (WidthRequest - emptyTextWidth) / 2.0, y + textOffset);
					y += RowHeight;
				}
				// Holds the last date drawn, so that a separator is stroked above the first row of
				// each new day; because it starts as null, the first row gets a top line.
				string previousDate = null;
				foreach (Modification modification in _modifications)
				{
					double x = Margin;
					double columnWidth;
					if (_showUsers)
					{
						double avatarEnd = x + AvatarSize + 5.0;
						columnWidth = avatarEnd - x - 5.0;
						// The callback queues a redraw whenever the avatar cache calls it.
						Image avatar = AvatarCache.Instance.GetAvatar(_users[modification.UserId], delegate
						{
							QueueDraw();
						});
						ctx.DrawImage(avatar, x, y + (RowHeight - AvatarSize) / 2.0, AvatarSize, AvatarSize, 1.0);
						x = avatarEnd;
						double userEnd = x + flexibleWidth * UserColumnRatio / ratioTotal;
						columnWidth = userEnd - x - 5.0;
						layout.Text = GetUserName(modification);
						layout.Width = columnWidth;
						ctx.DrawTextLayout(layout, x, y + textOffset);
						x = userEnd;
					}
					// Each column advances x by its width and subtracts the 5-point gap from its
					// text width, so that trimming stops before the next column starts.
					double iconEnd = x + IconSize + 5.0;
					columnWidth = iconEnd - x - 5.0;
					ctx.DrawImage(GetIcon(modification), x, y + (RowHeight - IconSize) / 2.0, IconSize, IconSize, 1.0);
					x = iconEnd;
					double actionEnd = x + flexibleWidth * ActionColumnRatio / ratioTotal;
					columnWidth = actionEnd - x - 5.0;
					layout.Text = GetActionText(modification);
					layout.Width = columnWidth;
					ctx.DrawTextLayout(layout, x, y + textOffset);
					x = actionEnd;
					double detailsEnd = x + flexibleWidth * DetailsColumnRatio / ratioTotal;
					// The details column keeps a trailing gap only when a date column follows it.
					columnWidth = detailsEnd - x;
					if (_showDates)
					{
						columnWidth -= 5.0;
					}
					layout.Text = GetDetailsText(modification);
					layout.Width = columnWidth;
					ctx.DrawTextLayout(layout, x, y + textOffset);
					x = detailsEnd;
					if (_showDates)
					{
						double dateEnd = x + flexibleWidth * DateColumnRatio / ratioTotal;
						columnWidth = dateEnd - x - 5.0;
						string dateText = DateFormatting.FormatDate(modification.CreationDateTime.ToLocalTime(), false);
						if (previousDate != dateText)
						{
							ctx.SetColor(_separatorColor);
							ctx.MoveTo(Margin - 5.0, y + 0.5);
							ctx.LineTo(Margin + contentWidth + 5.0, y + 0.5);
							ctx.Stroke();
							ctx.SetColor(Theme.TextColor);
						}
						layout.Text = dateText;
						// A width of -1 lets the layout measure its natural width, so the date can
						// be right-aligned inside its column.
						layout.Width = -1.0;
						double dateWidth = layout.GetSize().Width;
						ctx.DrawTextLayout(layout, x + (columnWidth - dateWidth), y + textOffset);
						previousDate = dateText;
						x = dateEnd;
						double timeEnd = x + flexibleWidth * TimeColumnRatio / ratioTotal;
						columnWidth = timeEnd - x;
						// The time pill is inset 6 points at the top and bottom and half a point
						// at the edges. FillPreserve keeps the path, so the same shape is then
						// outlined in gray.
						ctx.RoundRectangle(x + 0.5, y + 6.5, columnWidth - 1.0, RowHeight - 12.0, 5.0);
						Color timeColor = GetTimeOfDayColor(modification.CreationDateTime.ToLocalTime());
						ctx.SetColor(timeColor);
						ctx.FillPreserve();
						ctx.SetColor(Xwt.Drawing.Colors.Gray);
						ctx.Stroke();
						// The text colour follows the pill: when red, green and blue sum to less
						// than 2.0 the text is white, otherwise black. Example: 03:00 gives about
						// (0.455, 0.35, 0.35), which sums to 1.155, so the text is white; 15:00
						// gives about (0.85, 0.85, 0.955), which sums to 2.655, so the text is
						// black.
						bool isDark = timeColor.Red + timeColor.Green + timeColor.Blue < 2.0;
						layout.Text = Localization.FormatDateTime(modification.CreationDateTime.ToLocalTime(), invariant: false, forShortUniqueDateTime: false, useYesterday: true, dontFormatSeconds: false);
						layout.Width = -1.0;
						double timeWidth = layout.GetSize().Width;
						ctx.SetColor(isDark ? Xwt.Drawing.Colors.White : Xwt.Drawing.Colors.Black);
						ctx.DrawTextLayout(layout, x + (columnWidth - timeWidth) / 2.0, y + textOffset);
						ctx.SetColor(Theme.TextColor);
						x = timeEnd;
					}
					y += RowHeight;
				}
				// When dates are shown, a closing line under the last row ends the table.
				if (_showDates)
				{
					ctx.SetColor(_separatorColor);
					ctx.MoveTo(Margin - 5.0, y + 0.5);
					ctx.LineTo(Margin + contentWidth + 5.0, y + 0.5);
					ctx.Stroke();
					ctx.SetColor(Theme.TextColor);
				}
			}
		}

		/// <summary>
		/// Rebuilds a string by XOR-ing each character with (seed + 7 × position) modulo 255, where
		/// the seed is the sum of the first four key characters. Calling it again with the same key
		/// on the result gives back the input.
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
		/// Rows from the system user show no name, and a user the client returned as null shows the
		/// raw id. Otherwise the first and last names are joined by a decoded separator, or the
		/// username is used when no first name is set.
		/// </summary>
		private string GetUserName(Modification modification)
		{
			if (modification.UserId == ClientDefaults.Users.SystemUserId)
			{
				return "";
			}
			if (_users[modification.UserId] == null)
			{
				return modification.UserId.ToString();
			}
			if (!string.IsNullOrEmpty(_users[modification.UserId].FirstName))
			{
				return _users[modification.UserId].FirstName + DecodeString("õ", "¾\u0014ø\nÆÆäÈ1") + _users[modification.UserId].LastName;
			}
			return _users[modification.UserId].Username;
		}

		private Color GetTimeOfDayColor(DateTime dateTime)
		{
			// Only the whole hour is passed on, so the colour changes in hourly steps.
			return GetTimeOfDayColor(dateTime.TimeOfDay.Hours);
		}

		/// <summary>
		/// Blends across four six-hour spans: black to a reddish tint by 6, to white by 12, to a
		/// bluish tint by 18, and back toward black by 24. strongTint is 0.3 × 0.7 + 0.7 = 0.91, so
		/// the two tints are (0.91, 0.7, 0.7) and (0.7, 0.7, 0.91).
		/// </summary>
		private Color GetTimeOfDayColor(double hour)
		{
			double full = 1.0;
			double none = 0.0;
			double tint = 0.7;
			double strongTint = (full - tint) * 0.7 + tint;
			if (hour < 6.0)
			{
				return BlendColors(new Color(none, none, none), new Color(strongTint, tint, tint), hour / 6.0);
			}
			if (hour < 12.0)
			{
				return BlendColors(new Color(strongTint, tint, tint), new Color(full, full, full), (hour - 6.0) / 6.0);
			}
			if (hour < 18.0)
			{
				return BlendColors(new Color(full, full, full), new Color(tint, tint, strongTint), (hour - 12.0) / 6.0);
			}
			return BlendColors(new Color(tint, tint, strongTint), new Color(none, none, none), (hour - 18.0) / 6.0);
		}

		/// <summary>
		/// Linear blend per channel: an amount of 0 gives from, 1 gives to, and 0.5 gives the
		/// midpoint.
		/// </summary>
		private Color BlendColors(Color from, Color to, double amount)
		{
			return new Color(from.Red * (1.0 - amount) + to.Red * amount, from.Green * (1.0 - amount) + to.Green * amount, from.Blue * (1.0 - amount) + to.Blue * amount);
		}

		/// <summary>
		/// Attachment changes on a thought or link get the content icon for content-related types
		/// and the attachment icon for the rest. Link changes on a thought get the link icon.
		/// Everything else is chosen by modification type, with TypeChanged sharing the property
		/// icon and unmatched types falling back to the default icon.
		/// </summary>
		private Image GetIcon(Modification modification)
		{
			if (_entityType == EntityType.Thought || _entityType == EntityType.Link)
			{
				if (modification.SourceType == EntityType.Attachment)
				{
					if (modification.ModType == Modification.ModificationType.ContentChanged || modification.ModType == Modification.ModificationType.ContentDeleted || modification.ModType == Modification.ModificationType.ContentCreated || modification.ModType == Modification.ModificationType.ContentRestored || modification.ModType == Modification.ModificationType.ContentRenamed || modification.ModType == Modification.ModificationType.ContentMoved || modification.ModType == Modification.ModificationType.ContentLocationChanged || modification.ModType == Modification.ModificationType.ContentCopied || modification.ModType == Modification.ModificationType.ContentOpened)
					{
						return _contentIcon;
					}
					return _attachmentIcon;
				}
			}
			if (_entityType == EntityType.Thought && modification.SourceType == EntityType.Link)
			{
				return _linkIcon;
			}
			return modification.ModType switch
			{
				Modification.ModificationType.Deleted => _deletedIcon, 
				Modification.ModificationType.LinkAdded => _linkAddedIcon, 
				Modification.ModificationType.LinkRemoved => _linkRemovedIcon, 
				Modification.ModificationType.Created => _createdIcon, 
				Modification.ModificationType.NameChanged => _nameChangedIcon, 
				Modification.ModificationType.PropertyChanged => _propertyChangedIcon, 
				Modification.ModificationType.TypeChanged => _propertyChangedIcon, 
				_ => _defaultIcon, 
			};
		}

		/// <summary>
		/// Link rows seen from a thought, and attachment rows on a thought or link, get localized
		/// labels by type; any case not matched here falls through to the modification's own
		/// description.
		/// </summary>
		private string GetActionText(Modification modification)
		{
			if (_entityType == EntityType.Thought && modification.SourceType == EntityType.Link)
			{
				if (modification.ModType == Modification.ModificationType.Created)
				{
					return Localization.GetString(DecodeString("", "pÈø\u0097\u0017AÉrH"), 0);
				}
				if (modification.ModType == Modification.ModificationType.Deleted)
				{
					return Localization.GetString(DecodeString("ßöÄÎÈÜß¢¾¸·±È¸\u009A\u0097jdz}{", "©x\u0085êaÔ®"), 0);
				}
				if (modification.ModType == Modification.ModificationType.Changed)
				{
					// For a changed link, an empty new value and an empty old value each select
					// their own label before the general one is used.
					if (string.IsNullOrEmpty(modification.NewValue))
					{
						return Localization.GetString(DecodeString("ByyMM[Z!3':2M8\u0014\u0015\u0010ðèð×ËÇÛûß§©¿", "=d\u001AS\u001Ct×ðKbk"), 0);
					}
					if (string.IsNullOrEmpty(modification.OldValue))
					{
						return Localization.GetString(DecodeString("", ""), 0);
					}
					return Localization.GetString(DecodeString("", ""), 0);
				}
			}
			if (_entityType == EntityType.Thought || _entityType == EntityType.Link)
			{
				if (modification.SourceType == EntityType.Attachment)
				{
					if (modification.ModType == Modification.ModificationType.Created)
					{
						return Localization.GetString(DecodeString("°jhz|HKNBT+%|\u0018\u0004\u0003\u000B\u0011=÷þðû÷ËÈÚÏ", ""), 0);
					}
					if (modification.ModType == Modification.ModificationType.Deleted)
					{
						return Localization.GetString(DecodeString("", ""), 0);
					}
					if (modification.ModType == Modification.ModificationType.Changed)
					{
						return Localization.GetString(DecodeString("CzxJLX[^2$;5L;\u0015\u0019\u001Fèé÷ÛÕÜÎÕÕ©®¼\u00AD", ""), 0);
					}
					if (modification.ModType == Modification.ModificationType.AttachmentAdded)
					{
						return Localization.GetString(DecodeString("", ""), 0);
					}
				}
			}
			return modification.GetDescription();
		}

		private string GetDetailsText(Modification modification)
		{
			// For a link change seen from a thought, the other end is whichever of ExtraAId and
			// ExtraBId is not this entity, named as it was at the modification time.
			if (_entityType == EntityType.Thought && modification.SourceType == EntityType.Link)
			{
				string valueText = modification.GetValueText();
				string otherName;
				if (modification.ExtraAId == _entityId)
				{
					otherName = _brain.GetThoughtNameAt(modification.ExtraBId, modification.CreationDateTime).Item;
				}
				else
				{
					otherName = _brain.GetThoughtNameAt(modification.ExtraAId, modification.CreationDateTime).Item;
				}
				// With no historical name, the current thought name is used, wrapped in decoded
				// delimiters; if that thought is also missing, a localized placeholder is used
				// instead.
				if (otherName == null)
				{
					Thought otherThought;
					if (modification.ExtraAId == _entityId)
					{
						otherThought = _brain.GetThought(modification.ExtraBId).Thought;
					}
					else
					{
						otherThought = _brain.GetThought(modification.ExtraAId).Thought;
					}
					if (otherThought != null)
					{
						otherName = DecodeString("Í", "") + TextCleaner.Clean(otherThought.Name) + DecodeString("\u009A", "");
					}
					else
					{
						otherName = DecodeString("Û", "") + Localization.GetString(DecodeString("", ""), 0) + DecodeString("©", "");
					}
				}
				otherName = TextCleaner.Clean(otherName);
				// The value text and the other name are joined by a decoded separator when both
				// exist; otherwise whichever one is non-empty is returned.
				if (!string.IsNullOrEmpty(valueText) && !string.IsNullOrEmpty(otherName))
				{
					return valueText + DecodeString(",'", "âbCw\u008Cp\u0015\"") + otherName;
				}
				if (!string.IsNullOrEmpty(valueText))
				{
					return valueText;
				}
				return otherName;
			}
			return modification.GetValueText();
		}

		/// <summary>
		/// Builds a new list in source order, dropping entries that have an empty user id and
		/// collapsing bursts of related entries recorded within 200 ms of each other.
		/// </summary>
		private List<Modification> FilterModifications(List<Modification> modifications)
		{
			List<Modification> list = new List<Modification>();
			Modification pendingNameChange = null;
			Modification[] array = modifications.ToArray();
			for (int i = 0; i < array.Length; i++)
			{
				Modification current = array[i];
				Modification previous = ((i > 0) ? array[i - 1] : null);
				if (!(current.UserId == Guid.Empty))
				{
					if (_entityType == EntityType.Thought)
					{
						// For thoughts, any entry that directly follows a NameChanged entry in the
						// raw list is dropped, whether or not that earlier entry was kept.
						if (previous != null && previous.ModType == Modification.ModificationType.NameChanged)
						{
							continue;
						}
						// A NameChanged entry within 200 ms of the pending one is folded into it:
						// its OldValue is copied onto the pending entry, it is dropped, and
						// pairing starts over.
						if (current.ModType == Modification.ModificationType.NameChanged)
						{
							if (pendingNameChange != null && current.CreationDateTime - pendingNameChange.CreationDateTime < TimeSpan.FromMilliseconds(200.0))
							{
								pendingNameChange.OldValue = current.OldValue;
								pendingNameChange = null;
								continue;
							}
							pendingNameChange = current;
						}
					}
					// An AttachmentReplaced or AttachmentAdded entry is dropped when the next raw
					// entry is an attachment Created within 200 ms, so only the creation row
					// remains.
					if (current.ModType == Modification.ModificationType.AttachmentReplaced && array.Length > i + 1)
					{
						Modification next = array[i + 1];
						if (next.SourceType == EntityType.Attachment && next.ModType == Modification.ModificationType.Created && next.CreationDateTime - current.CreationDateTime < TimeSpan.FromMilliseconds(200.0))
						{
							continue;
						}
					}
					if (current.SourceType == EntityType.Attachment && current.ModType == Modification.ModificationType.AttachmentAdded && array.Length > i + 1)
					{
						Modification next = array[i + 1];
						if (next.SourceType == EntityType.Attachment && next.ModType == Modification.ModificationType.Created && next.CreationDateTime - current.CreationDateTime < TimeSpan.FromMilliseconds(200.0))
						{
							continue;
						}
					}
					list.Add(current);
				}
			}
			return list;
		}

		public void Load(Guid entityId, EntityType entityType, List<Modification> modifications = null)
		{
			_entityType = entityType;
			_entityId = entityId;
			if (modifications == null)
			{
				// Without a supplied list, the history is fetched from the brain client.
				_modifications = _brain.GetModifications(entityId, -1, processActions: true).Item;
			}
			else
			{
				_modifications = modifications;
			}
			_modifications = FilterModifications(_modifications);
			// The height covers every row plus both margins; for example, 10 rows of 30 with a
			// margin of 15 give 330.
			MinHeight = _modifications.Count * RowHeight + Margin * 2.0;
			// Each distinct user id is fetched once and cached in _users, which OnDraw and
			// GetUserName index directly.
			foreach (Guid userId in (from modification in _modifications
				select modification.UserId).Distinct())
			{
				User user = _brain.GetUser(userId);
				_users[userId] = user;
			}
			// The redraw is queued only after both the list and the user cache are filled.
			QueueDraw();
		}
	}
}
