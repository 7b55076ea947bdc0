/*
 * Draws a thought's or link's modification log as a table of fixed-height rows on an Xwt canvas.
 * SetHistory must run first: it records which kind of entity the history belongs to, loads or
 * takes the entries, filters them, sizes the canvas and caches a user record for each author.
 * Until then, OnDraw draws nothing. OnDraw lays each row out left to right: an optional avatar and
 * user name, an icon, the change description, the entity name, and an optional date and a
 * colour-coded time box. The Get* helpers pick icons and texts from the entry's source type, its
 * modification type and the stored history source.
 */
using WelreLio.Common;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Storage;
using WelreLio.Storage.Users;
using Xwt.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using ModificationType = WelreLio.Core.Model.ModificationLogEntry.ModificationType;

namespace WelreLio.HistoryView
{
	/// <summary>
	/// Column widths are fractions of the text width, each divided by the sum of the column ratios
	/// that are shown, so the visible columns always fill the row.
	/// </summary>
	public class ModificationHistoryCanvas : Xwt.Canvas
	{
		private const double CornerRadius = 5;
		private const double ColumnSpacing = 5;
		private const double IconSize = 16;
		private const double AvatarSize = 20;
		private const double LineExtension = 5;
		/// <summary>
		/// The thought whose history is shown, used by GetEntityText to tell which end of a link
		/// entry is the other thought.
		/// </summary>
		private Guid _thoughtId;
		private EntityType _historySource;
		/// <summary>
		/// Filled by SetHistory for every distinct author of the filtered entries and never
		/// cleared. OnDraw and GetUserName index it directly, so every drawn entry's UserId must be
		/// present.
		/// </summary>
		private Dictionary<Guid, UserInfo> _users = new Dictionary<Guid, UserInfo>();
		private List<ModificationLogEntry> _entries;
		private BrainStorage _storage;

		private bool _showUsers;
		private bool _showDateTime;

		//Appearance
		private readonly Color _lineColor = new Xwt.Drawing.Color(0.75, 0.75, 0.75); //line color
		private Image _attachmentIcon = ImageResources.Load(Decode("ÀóÇëÂÖ×«â\u0097¿\u0092\u0083\u009B\u0099\u008D+E~{FM\\\u0018u-8&6\u0012\u001E@4\u0008÷ëòðòÃÃÀ\u0095²§·", "³\u000E¸\u001Aé"), true);

		public double ItemMargin = 15; //margin between elements
		public double LineHeight = 30; //height of one line
		private const double UserColumnRatio = 0.15;
		private const double ModificationColumnRatio = 0.2;
		private const double NameColumnRatio = 0.34;
		private const double DateColumnRatio = 0.09;
		private const double TimeColumnRatio = 0.08;
		private Image _defaultIcon = ImageResources.Load(Decode(";} e:81!!:{", "\u000C{ðÖ£Û"), true);
		private Image _renamedIcon = ImageResources.Load(Decode("\u0001z5", "\u00803½UJS"), true);
		private Image _createdIcon = ImageResources.Load(Decode("", "(JN\u008CF¢®{"), true);
		private Image _deletedIcon = ImageResources.Load(Decode("_", "-=<ðê"), true);
		private Image _noteCreatedIcon = ImageResources.Load(Decode("ïª¬\u0092¥¿\u008C\u0082Ý¾gz{cqU\u0002zW /*%s,\u0002\u0001\rïõ÷»ÚÌØÖ×Ëè½º¼", "xT▄\u0017╙ \u0006<C"), true);
		private Image _linkIcon = ImageResources.Load(Decode("úÝÙ\u0081¸°±±È©\u0091\u0088h~~h1o@U\\':~\u001F7\u0016\u0018\u001C\u0008ø¦ÃÿóÏÎÖ\u0097°©©", "Sz▐sдк╣▒j№b"), true);
		private Image _attachmentChangedIcon = ImageResources.Load(Decode("\"▌2╠╟>╫∙Г\u001F", "½$û¨ Ü\u0090þx"), true);
		private Image _noteChangedIcon = ImageResources.Load(Decode("\u0090£·\u009B\u0092\u0086\u0087\u009BÒ@narTH^\u001Bu.+6=,H%\u001D\u0008öæâî°÷ÉÞß¬ªª¤¸\u0080Å\u0082\u0097f", ";\u001Dxói"), true);
		private Image _propertyIcon = ImageResources.Load(Decode("", "\u0017\u0003ÚR"), true);
		/// <summary>
		/// The width becomes WidthRequest, which OnDraw uses as the full drawing width. Height is
		/// set later by SetHistory.
		/// </summary>
		public ModificationHistoryCanvas(bool showUsers, bool showDateTime, BrainStorage storage, double width, Xwt.Drawing.Color backgroundColor)
		{
			_showUsers = showUsers;
			_showDateTime = showDateTime;
			_storage = storage;

			WidthRequest = width;
			BackgroundColor = backgroundColor;
		}

		protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
		{
			// _entries stays null until SetHistory has run.
			if (_entries == null)
				return;

			ctx.SetColor(ThemeColors.Text);

			var y = ItemMargin; //current y coordinat
			var totalWidth = WidthRequest - ItemMargin * 2; //total width available
			// The 21 pixels are the icon column (IconSize 16 plus a 5-pixel gap), which takes no
			// share of the ratios.
			var textWidth = totalWidth - 21; //width available for text
			// The 25 pixels are the avatar column (AvatarSize 20 plus 5), also outside the ratios.
			if (_showUsers) 
				textWidth = textWidth - 25; //width available for text and user picture

			//distribute available space for text between time creation, user, modification type and description
			var ratioSum = 0.54;
			// The base sum, 0.54, is the modification column (0.2) plus the name column (0.34).
			// With users and date/time shown, the sum is 0.86. For a width of 600, totalWidth is
			// 570 and textWidth is 524, so the name column gets 524 * 0.34 / 0.86, about 207
			// pixels.
			if (_showUsers)
				ratioSum = ratioSum + UserColumnRatio; //leave 15% for the user name
			if (_showDateTime)
				ratioSum = ratioSum + DateColumnRatio + TimeColumnRatio; //leave 17% for the date and time

			using (var layout = new Xwt.Drawing.TextLayout(this)) //used to measure text and to draw it
			{
				layout.Font = layout.Font.WithSize(12);
				layout.Trimming = (Xwt.Drawing.TextTrimming)2;

				// A fixed sample string is measured once to get the single-line text height.
				// Fixing layout.Height to it keeps every cell to one line.
				layout.Text = Decode("¿\u0097\u008Au(gstCCF", "ØÔ\u0081¼ªÖ¨");
				var textHeight = layout.GetSize().Height;
				layout.Height = textHeight;

				// Centres text vertically in the row. With LineHeight 30 and a text height of 16,
				// the offset is 7.
				var textOffset = (LineHeight - textHeight) / 2; //text offset

				// With no entries, a separator and a centred localized message fill one row
				// instead of the table.
				if (_entries.Count == 0)
				{
					ctx.SetColor(_lineColor);
					ctx.MoveTo(ItemMargin - 5, y + 0.5);
					ctx.LineTo(ItemMargin + totalWidth + 5, y + 0.5);
					ctx.Stroke();
					ctx.SetColor(ThemeColors.Text);

					layout.Text = Localization.Get(Decode("A|~HNFU\\0\"=7N)\u0001=\u0015ðþþêæçÛÕÒ®¨²»»", "\fQСPQ_rH"), 0, false);
					var emptyTextWidth = layout.GetSize().Width;
					ctx.DrawTextLayout(layout, 
						(WidthRequest - emptyTextWidth) / 2, y + textOffset);
					y = y + LineHeight;
				}

				string previousDate = null;
				foreach (var entry in _entries)
				{
					double x = ItemMargin;
					double columnWidth;

					// The avatar comes from the cache keyed by the stored user record. When an
					// image arrives later, the callback queues a redraw, so the first paint may
					// show a placeholder.
					if (_showUsers)
					{
						double pictureEnd = x + AvatarSize + 5;

						//User picture
						var picture = Avatars.AvatarCache.GetAvatar(_users[entry.UserId],
								new Action(()=> 
									{	base.QueueDraw(); //redraw the canvas when remote image is ok
									}));

						ctx.DrawImage(
							picture, 
							x, 
							y + (LineHeight - AvatarSize) / 2, 
							AvatarSize, 
							AvatarSize, 
							1);
						x = pictureEnd;

						//User name
						double userEnd = x + textWidth * UserColumnRatio / ratioSum;
						// Each text column gives up 5 pixels as the gap before the next column,
						// and its text is trimmed to that width.
						columnWidth = userEnd - x - 5;
						layout.Text = GetUserName(entry);
						layout.Width = columnWidth;
						ctx.DrawTextLayout(layout, 
							x, y + textOffset);
						x = userEnd;
					}

					double iconEnd = x + IconSize + 5;

					//Modification mode icon
					ctx.DrawImage(
						GetIcon(entry), 
						x,
						y + (LineHeight - IconSize) / 2,
						IconSize,
						IconSize, 
						1);
					x = iconEnd;

					//Modification description
					double modificationEnd = x + textWidth * ModificationColumnRatio / ratioSum;
					columnWidth = modificationEnd - x - 5;
					layout.Text = GetModificationText(entry);
					layout.Width = columnWidth;
					ctx.DrawTextLayout(layout, 
						x, y + textOffset);
					x = modificationEnd;

					//Entity name
					double nameEnd = x + textWidth * NameColumnRatio / ratioSum;
					columnWidth = nameEnd - x;
					// The name column is the last one when date/time is hidden, so it keeps its
					// gap only when more columns follow.
					if  (_showDateTime)
				    	columnWidth = columnWidth - 5;

					layout.Text = GetEntityText(entry);
					layout.Width = columnWidth;
					ctx.DrawTextLayout(layout, 
						x, y + textOffset);
					x = nameEnd;

					if (_showDateTime) //Date & time
					{
						double dateEnd = x + textWidth * DateColumnRatio / ratioSum;
						columnWidth = dateEnd - x - 5;
						string date = DateFormatting.FormatDate(entry.CreationDateTime.ToLocalTime(), false);
						// A separator is drawn above a row only when its local date differs from
						// the row before. Because previousDate starts null, the first row always
						// gets one, and rows on the same day stay grouped.
						if (previousDate != date)
						{ //show date if not same as previous
							ctx.SetColor(_lineColor);
							ctx.MoveTo(ItemMargin - 5, y + 0.5);
							ctx.LineTo(ItemMargin + totalWidth + 5, y + 0.5);
							ctx.Stroke();
							ctx.SetColor(ThemeColors.Text);
						}

						layout.Text = date;
						// Clearing the width lets GetSize report the text's natural width. The
						// date is then right-aligned by starting it at columnWidth minus that
						// width.
						layout.Width = -1;
						var dateWidth = layout.GetSize().Width;
						ctx.DrawTextLayout(layout, 
							x + (columnWidth - dateWidth), y + textOffset);
						previousDate = date;
						x = dateEnd;

						double timeEnd = x + textWidth * TimeColumnRatio / ratioSum;
						columnWidth = timeEnd - x;

						// A rounded box is inset 6 pixels from the row's top and bottom (18 pixels
						// high for a 30-pixel row). The half-pixel offsets put the 1-pixel grey
						// border on whole pixels.
						ctx.RoundRectangle(
							x + .5, y + 6.5, columnWidth - 1, LineHeight - 12, CornerRadius);

						var timeColor = GetTimeColor(entry.CreationDateTime.ToLocalTime());
						ctx.SetColor(timeColor);
						ctx.FillPreserve();

						ctx.SetColor(Xwt.Drawing.Colors.Gray);
						ctx.Stroke();

						// A fill whose channels sum below 2 counts as dark and gets white text.
						// For example, 3 a.m. gives (0.455, 0.35, 0.35), which sums to 1.155 and
						// gets white, while noon gives white fill with black text.
						var isDark = (timeColor.Red + timeColor.Green + timeColor.Blue) < 2;

						layout.Text = Localization.FormatTime(entry.CreationDateTime.ToLocalTime(), false, false, true, false);
						layout.Width = -1;
						var timeWidth = layout.GetSize().Width;
						ctx.SetColor(isDark ? Xwt.Drawing.Colors.White : Xwt.Drawing.Colors.Black);
						ctx.DrawTextLayout(layout, 
							x + (columnWidth - timeWidth) / 2, y + textOffset);
						ctx.SetColor(ThemeColors.Text);
						x = timeEnd;
					}

					y = y + LineHeight;
				}

				// When dates are shown, a closing line is drawn under the last row.
				if (_showDateTime)
				{
					ctx.SetColor(_lineColor);
					ctx.MoveTo(ItemMargin - 5, y + 0.5);
					ctx.LineTo(ItemMargin + totalWidth + 5, y + 0.5);
					ctx.Stroke();
					ctx.SetColor(ThemeColors.Text);
				}
			}
		}

		/// <summary>
		/// Entries by the system user show no name. A user whose lookup returned null shows the raw
		/// Guid. Otherwise the first and last name are shown with a separator, or the username when
		/// the first name is empty.
		/// </summary>
		private string GetUserName(ModificationLogEntry entry)
		{
			if (entry.UserId == KnownUsers.SystemUserId)
				return "";
			else if (_users[entry.UserId] == null)
				return entry.UserId.ToString();
			else if (!string.IsNullOrEmpty(_users[entry.UserId].FirstName))
				return _users[entry.UserId].FirstName + Decode("[", "\u0082\u0089'H¯Ì") + _users[entry.UserId].LastName;
			else
				return _users[entry.UserId].Username;
		}

		/// <summary>
		/// Only the whole hour is passed on, so the colour changes in hourly steps rather than
		/// continuously.
		/// </summary>
		private Xwt.Drawing.Color GetTimeColor(DateTime time)
		{
			return GetTimeColor(time.TimeOfDay.Hours);
		}

		/// <summary>
		/// Each character is XORed with (seed + i * 7) % 255, where the seed is the sum of the
		/// key's first four characters. The key must therefore hold at least four characters.
		/// Applying the same key twice returns the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			return new string(chars);
		}

		/// <summary>
		/// Four six-hour ramps run from black at midnight, to a reddish tint at 6, to white at
		/// noon, to a bluish tint at 18, and back toward black. The accent channel is (1 - 0.7) *
		/// 0.7 + 0.7 = 0.91, so 6 a.m. is (0.91, 0.7, 0.7).
		/// </summary>
		private Xwt.Drawing.Color GetTimeColor(double hour)
		{
			var light = 1d;
			var dark = 0.0;
			var middle = 0.7;
			var accent = (light - middle) * middle + middle;

			if(hour < 6)
				return Blend(new Color(dark, dark, dark), new Color(accent, middle, middle), hour / 6);
			else if(hour < 12)
				return Blend(new Color(accent, middle, middle), new Color(light, light, light),(hour - 6) / 6);
			else if (hour < 18)
				return Blend(new Color(light, light, light), new Color(middle, middle, accent), (hour - 12) / 6);
			else 
				return Blend(new Color(middle, middle, accent), new Color(dark, dark, dark), (hour - 18) / 6);
		}

		/// <summary>
		/// Linear interpolation per channel: amount 0 gives from, and 1 gives to. The time ramps
		/// keep amount within 0 to 1 for hours 0 to 23.
		/// </summary>
		private Color Blend(Color from, Color to, double amount)
		{
			return new Color(from.Red * (1-amount) + to.Red * amount,
			from.Green * (1-amount) + to.Green * amount,
			from.Blue * (1-amount) + to.Blue * amount);
		}
		
		/// <summary>
		/// In thought or link histories, attachment entries get one icon for the listed file
		/// operations and another for everything else. Link entries in a thought history always get
		/// the link icon. All other entries are chosen by modification type.
		/// </summary>
		private Image GetIcon(ModificationLogEntry entry)
		{
			if (_historySource == EntityType.Thought || _historySource == EntityType.Link)
			{
				if (entry.SourceType == EntityType.Attachment)
				{
					if (entry.ModType == ModificationType.FileRenamed
					    || entry.ModType == ModificationType.FileSaved
					    || entry.ModType == ModificationType.FileOpened
					    || entry.ModType == ModificationType.FileRestored
					    || entry.ModType == ModificationType.FileMoved
					    || entry.ModType == ModificationType.FileCopied
					    || entry.ModType == ModificationType.FileReplaced
					    || entry.ModType == ModificationType.FileLocked
					    || entry.ModType == ModificationType.FileUnlocked)
						return _attachmentChangedIcon;
					return _attachmentIcon;
				}
			}

			if (_historySource == EntityType.Thought && entry.SourceType == EntityType.Link)
			    return _linkIcon;
			
			switch (entry.ModType)
			{
				case ModificationType.Deleted: 
					return _deletedIcon;
				case ModificationType.NoteCreated: 
					return _noteCreatedIcon;
				case ModificationType.NoteChanged: 
					return _noteChangedIcon;
				case ModificationType.Created: 
					return _createdIcon;
				case ModificationType.NameChanged: 
					return _renamedIcon;
				case ModificationType.PropertySet: 
				case ModificationType.PropertyCleared: 
					return _propertyIcon;
				default:
					return _defaultIcon;
			}
		}
		
		/// <summary>
		/// Link entries in a thought history get localized texts for Created, Deleted and Changed.
		/// Changed is split by whether the new value, the old value or neither is empty. Attachment
		/// entries get texts for four modification types. Anything unmatched falls back to the
		/// entry's own description.
		/// </summary>
		private string GetModificationText(ModificationLogEntry entry)
		{
			if (_historySource == EntityType.Thought && entry.SourceType == EntityType.Link)
			{
				if (entry.ModType == ModificationType.Created)
				    return Localization.Get(Decode("\u009f·óðfu·▐Φнв", "p\u0098õl\u0095"), 0, false);
				if (entry.ModType == ModificationType.Deleted)
				    return Localization.Get(Decode("ÏæôþøÌÏÒÎ¨§¡ø\u0088\u008A\u0087\u009B\u0097jmk", "´\u009FbËD\u009D"), 0, false);
				if (entry.ModType == ModificationType.Changed)
				{
					if (string.IsNullOrEmpty(entry.NewValue))
						return Localization.Get(Decode("ëÂÐÒ¤\u00A0³¶ª\u008C\u0083\u009DÔPl}xh@H\u007FS/#\u00037?\u0001\u0007", " k\"øp·"), 0, false);
					if (string.IsNullOrEmpty(entry.OldValue))
						return Localization.Get(Decode("Zлџ┤I║~]Улбцд░╜оВ╩╬╚D(4<3", "Õ\u0080«é\"\u001BZ\u0018f"), 0, false);
					return Localization.Get(Decode("d_SW#%0;\u0015\u0001\0\u0018SÇãó÷ÇÂÊùÕ\u00AD¡\u009D¹½\u0083\u0081", "S\u007FyÜò"), 0, false);
				}
			}

			if (_historySource == EntityType.Thought || _historySource == EntityType.Link)
			{
				if (entry.SourceType == EntityType.Attachment)
				{
					if (entry.ModType == ModificationType.Created)
					    return Localization.Get(Decode("C┼▐сю́шЇє№\u007fmostrqnmgu·ВЖ╕└p", "УпРзкюфю▓Н/\"S7:1y\n"), 0, false);
					if (entry.ModType == ModificationType.Deleted)
					    return Localization.Get(Decode(" // {ХіЄяS\u0099X\u001cERј▀Т▌ефп┐\nCB\u0081Ж¤¤·╚¤", "pI\u000f\u000f\u001eLт"), 0, false);
					if (entry.ModType == ModificationType.Changed)
					    return Localization.Get(Decode("½\u0098\u009Aok}xC]YXPk\u001E64\0\u0005\n\u0012<ðÿóúÈÊËÛÈ", "\u0097.Í]fT¼d¼"), 0, false);
					if (entry.ModType == ModificationType.LocationChanged)
					    return Localization.Get(Decode("kBPR$ 36*\u000C\u0003\u001DTÌçëÿûÍÎÖø´³¯¶´\u008E\u008F\u009F\u008C", "еV╞▄╩╤\u0014╒"), 0, false);
				}
			}

			return entry.GetModificationDescription();
		}
		
		/// <summary>
		/// For a link entry in a thought history, the other end is whichever of ExtraAId and
		/// ExtraBId is not the shown thought. Its name is taken as it was when the entry was
		/// written. If that is missing, the thought's current name is used in wrapping characters,
		/// or a localized text when the thought is gone. The link name and the other name are
		/// joined when both are non-empty.
		/// </summary>
		private string GetEntityText(ModificationLogEntry entry)
		{
			if (_historySource == EntityType.Thought && entry.SourceType == EntityType.Link)
			{
				var name = entry.GetDisplayName();
				string otherName;
				if (entry.ExtraAId == _thoughtId)
					otherName = _storage.GetThoughtNameAt(entry.ExtraBId, entry.CreationDateTime).Item;
				else
					otherName = _storage.GetThoughtNameAt(entry.ExtraAId, entry.CreationDateTime).Item;

				if (otherName == null)
				{
					Thought otherThought;
					if (entry.ExtraAId == _thoughtId)
						otherThought = _storage.GetThoughtInfo(entry.ExtraBId).Thought;
					else
						otherThought = _storage.GetThoughtInfo(entry.ExtraAId).Thought;

					if (otherThought != null)
						otherName = Decode("ï", "") +
							TextHelper.Normalize(otherThought.Name) +
							Decode("$", "");
					else
						otherName = Decode("\u009E", "") +
							Localization.Get(Decode("", ""), 0, false) +
							Decode("æ", "");
				}
				otherName = TextHelper.Normalize(otherName);

				if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(otherName))
					return name + Decode("U\u00A0", "\u000FüÉ£fY\u008D") + otherName;
				else if (!string.IsNullOrEmpty(name))
					return name;
				else
					return otherName;
			}

			return entry.GetDisplayName();
		}
		
		/// <summary>
		/// Entries are compared against their neighbours in the unfiltered array, so skipped
		/// entries still count as "previous" or "next" for the ones around them.
		/// </summary>
		private List<ModificationLogEntry> FilterEntries(List<ModificationLogEntry> entries)
		{
			var result = new List<ModificationLogEntry>();
			ModificationLogEntry lastNameEntry = null;

			var entryArray = entries.ToArray();
			foreach (var index in Enumerable.Range(0, entryArray.Length) )
			{
				var current = entryArray[index]; //current message
				var previous = index > 0 ? entryArray[index - 1] : null; //previous message

				//Скрываем сообщения пользователя с ID = 0
				if (current.UserId == Guid.Empty)
					continue;

				if (_historySource == EntityType.Thought)
				{
					// In thought histories, any entry directly after a NameChanged entry is
					// hidden.
					if (previous != null && previous.ModType == ModificationType.NameChanged)
						continue;
					    
					//Для названий мы оставляем одно сообщение
					//а именно где указано старое значение, потому что это более запоминающееся сообщение
					if (current.ModType == ModificationType.NameChanged)
					{
						// A second rename within 200 ms of the last kept one is folded into it.
						// Its OldValue is copied onto the kept entry, which changes that entry
						// object in place, and the second rename is dropped. Clearing
						// lastNameEntry stops a third rename from merging as well.
						if (lastNameEntry != null && current.CreationDateTime -
							lastNameEntry.CreationDateTime < TimeSpan.FromMilliseconds(200))
						{
							lastNameEntry.OldValue = current.OldValue;
							lastNameEntry = null;
							continue;
						}
						else
							lastNameEntry = current;
					}
				}

				//Скрываем сообщения на которое накладывается другое сообщение с разницей менее 200 милисекунд
				//если следующий элемент есть
				if (current.ModType == ModificationType.ContentChanged
				    && entryArray.Length > index + 1)
				{
					var next = entryArray[index + 1];
					// A content change followed within 200 ms by an attachment being created is
					// dropped, leaving only the creation row.
					if (next.SourceType == EntityType.Attachment
					    && next.ModType == ModificationType.Created
					    && next.CreationDateTime - current.CreationDateTime
					    					< TimeSpan.FromMilliseconds(200))
						continue;
				}

				// The same 200 ms rule drops an attachment move that is immediately followed by an
				// attachment creation.
				if (current.SourceType == EntityType.Attachment
				    && current.ModType == ModificationType.LocationChanged
				    && entryArray.Length > index + 1)
				{
					var next = entryArray[index + 1];
					if (next.SourceType == EntityType.Attachment
					    && next.ModType == ModificationType.Created
					    && next.CreationDateTime - current.CreationDateTime
					    					< TimeSpan.FromMilliseconds(200))
					    continue;
				}

				result.Add(current);
			}

			return result;
		}

		/// <summary>
		/// The source and thought id are stored before filtering, because FilterEntries and the
		/// text helpers read them. Without explicit entries, the full log is loaded from storage.
		/// </summary>
		public void SetHistory(Guid thoughtId, EntityType historySource, List<ModificationLogEntry> entries = null)
		{
			_historySource = historySource;
			_thoughtId = thoughtId;

			if (entries == null)
				_entries = _storage.GetModificationLog(thoughtId, -1, true).Item;
			else
				_entries = entries;

			_entries = FilterEntries(_entries);

			// One row per filtered entry plus top and bottom margins. For example, 10 entries give
			// 10 * 30 + 30 = 330.
			MinHeight = _entries.Count * LineHeight + ItemMargin * 2; 

			//Request all unknow users from the server
			//but take only unique names
			foreach (var userId in _entries.Select(entry => entry.UserId).Distinct())
			{
				// One lookup is done per distinct author. A null result is stored as well, which
				// GetUserName then shows as the Guid.
				var user = _storage.GetUser(userId);
					
				_users[userId] = user;
			}
			
			// Entries and users are ready, so the next draw shows the new history.
			QueueDraw();
		}
	}
}
