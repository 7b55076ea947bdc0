/*
 * Renders the change history of one entity as rows on an Xwt canvas, one row per modification,
 * with optional avatar and user-name columns and optional date and time-of-day columns. SetEntity
 * records the entity id and type, loads or accepts the modification list, runs FilterModifications
 * to drop or merge entries, caches each author's User record and queues a redraw. OnDraw then lays
 * out each row from left to right, calling GetIcon, GetTypeText, GetDescription and GetUserName,
 * which read the entityType and entityId stored by SetEntity. Nothing is drawn until SetEntity has
 * run, because modifications stays null until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Storage;
using WelreLio.Text;

namespace WelreLio.History
{
	public class ModificationHistoryCanvas : Canvas
	{
		/// <summary>
		/// Used by SetEntity to load modifications and users, and by GetDescription to resolve the
		/// names of link endpoints.
		/// </summary>
		BrainStore storage = null;

		bool showUsers;
		bool showDates;
		const double ColumnSpacing = 5;
		const double LineOverhang = 5;
		const double IconSize = 16;
		const double AvatarSize = 20;
		const double CornerRadius = 5;

		Guid entityId;

		EntityType entityType;
		List<Modification> modifications = null;

		/// <summary>
		/// Relative widths of the flexible columns. They need not sum to one: OnDraw divides each
		/// by the sum of the ratios of the columns actually shown, so the shown columns fill the
		/// flexible width exactly.
		/// </summary>
		const double UserColumnRatio = 0.15;
		const double TypeColumnRatio = 0.2;
		const double DescriptionColumnRatio = 0.34;
		const double DateColumnRatio = 0.09;
		const double TimeColumnRatio = 0.08;

		public double ContentPadding = 15;
		public double RowHeight = 30;
		Color separatorColor = new Xwt.Drawing.Color (0.75, 0.75, 0.75);

		/// <summary>
		/// Authors keyed by user id, filled by SetEntity for each id in the filtered list; OnDraw
		/// and GetUserName index it directly, so they rely on SetEntity having run for the current
		/// list. Entries are never removed, so it grows across SetEntity calls.
		/// </summary>
		Dictionary<Guid, User> users = new Dictionary<Guid, User> ();

		/// <summary>
		/// Icons are loaded per instance from resource paths produced by DecodeString; GetIcon
		/// picks one per row.
		/// </summary>
		Xwt.Drawing.Image attachmentImage = ImageResources.Load (DecodeString ("º\u009D\u0099FyspN\tjPO(>>(q/\0\u0015\u001Cçú¾ß÷ÖØÜÈ¸æ\u008E¢©\u0085\u0088\u009A\u0094df{8mJL", "\u00A0WE±Ú!à"), true);
		Xwt.Drawing.Image defaultImage = ImageResources.Load (DecodeString ("advanced/chat/ev-del.png", "D\u009B\u0080;"), true);
		Xwt.Drawing.Image noteImage = ImageResources.Load (DecodeString ("advanced/chat/ev-edit-status.png", "Ó\u008BO\u0088Lq^¸"), true);
		Xwt.Drawing.Image createdImage = ImageResources.Load (DecodeString ("d_[\u0007>23\u000FF+\u0013\u000Eïÿýé\u008EîÃÔÛ¦¹ÿ\u0090¶\u0095\u0099\u009B\u0089z$RjzGYQ_l9>0", ""), true);
		Xwt.Drawing.Image deletedImage = ImageResources.Load (DecodeString ("fQ%\u0005<45\rD5\u001D\u000Cíùûë\u008CàÝÖÙ\u00A0¿ý\u0092\u0088\u009B\u009B\u0099\u008F|\"W\u007FMM[SYj;<>", "ô§þ\u0096\u009F©\u0014Ú8ìºhg"), true);
		Xwt.Drawing.Image tagAddedImage = ImageResources.Load (DecodeString (";\u001E\u0018ÆùóðÎ\u0089êÐÏ¨¾¾¨ñ¯\u0080\u0095\u009Cfy?PvUY[I;g\u00168,\u0002\u0003\u0007Tñæè", "à7\\ú\u0010×\u000E"), true);
		Xwt.Drawing.Image linkImage = ImageResources.Load (DecodeString ("advanced/chat/r4.png", "\u0006Q\u0007ïÌ¥L7"), true);
		Xwt.Drawing.Image attachmentChangedImage = ImageResources.Load (DecodeString ("advanced/chat/r6.png", ""), true);
		Xwt.Drawing.Image tagRemovedImage = ImageResources.Load (DecodeString ("m(\"\u000C'=\n\u0004_<\u001AõæàôÒ\u0087ùÚß¢©\u00A0ô©\u0081\u009C\u0082\u0092wu=HDEJ[_!97=N\u0017\0\u0012", "\u0014çæV]\u0093U"), true);
		Xwt.Drawing.Image labelImage = ImageResources.Load (DecodeString ("½\u0098\u0092¼tl}u\u000CmUDU1##t(\u0005\u000E\u0011\u0018÷¥ÚðÓÓÁÇÅí\u0089¾´°\u0094\u0088\u0090Õsdv", "µ*â'û"), true);

		/// <summary>
		/// The width becomes WidthRequest, which OnDraw uses for all column layout; SetEntity must
		/// be called before anything is drawn.
		/// </summary>
		public ModificationHistoryCanvas (bool showUsers, bool showDates, BrainStore storage, double width, Xwt.Drawing.Color backgroundColor) : base ()
		{
			this.showUsers = showUsers;
			this.showDates = showDates;
			this.storage = storage;

			this.WidthRequest = width;
			this.BackgroundColor = backgroundColor;
		}

		protected override void OnDraw (Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect)
		{
			// modifications stays null until SetEntity runs, so there is nothing to lay out yet.
			if (modifications == null) {
				return;
			}
			ctx.SetColor (Theme.TextColor);

			// width is the content width inside the padding; flexibleWidth is what remains for the
			// proportional columns after the fixed icon column and, with users shown, the fixed
			// avatar column. Example: WidthRequest 600 gives width 570, flexibleWidth 570 − 16 − 5
			// = 549, and 524 with avatars.
			double y = ContentPadding, width = WidthRequest - ContentPadding * 2;
			double flexibleWidth = width - IconSize - ColumnSpacing;

			if (showUsers) {
				flexibleWidth -= AvatarSize + ColumnSpacing;
			}

			// ratioSum adds only the ratios of visible columns. With every column shown it is
			// 0.86, so at flexibleWidth 524 the user column gets 524 × 0.15 / 0.86 ≈ 91.4 and the
			// description column ≈ 207.2.
			double ratioSum = TypeColumnRatio + DescriptionColumnRatio;
			if (showUsers) {
				ratioSum += UserColumnRatio;
			}
			if (showDates) {
				ratioSum += DateColumnRatio + TimeColumnRatio;
			}

			using (var layout = new TextLayout (this)) {

				layout.Font = layout.Font.WithSize (12);
				// Together with the fixed layout.Width set per column, character trimming cuts
				// text that overflows its column.
				layout.Trimming = TextTrimming.Character;

				// A fixed sample string is measured only to get the line height; pinning
				// layout.Height to it limits each cell to that height, and textOffset centres it
				// vertically, e.g. RowHeight 30 and a 16-pixel line give an offset of 7.
				layout.Text = DecodeString ("º\u0090\u008Fp+z|I@FA", "");
				double textHeight = layout.GetSize ().Height;
				layout.Height = textHeight;
				double textOffset = (RowHeight - textHeight) / 2;
				// An empty list still gets one row: a top separator and a localized message
				// centred across the whole WidthRequest rather than the content width.
				if (modifications.Count == 0) {
					ctx.SetColor (separatorColor);
					ctx.MoveTo (ContentPadding - LineOverhang, y + 0.5);
					ctx.LineTo (ContentPadding + width + LineOverhang, y + 0.5);
					ctx.Stroke ();
					ctx.SetColor (Theme.TextColor);
					layout.Text = Localization.GetText (DecodeString ("ÓÊÈÚÜ¨«®¢´\u008B\u0085Ü·n@feiKYKx6&'9=\u0001\u0006\u0014", "k\u00A0QA\u0012[\u008Cyö"), 0, false);
					double textWidth = layout.GetSize ().Width;
					ctx.DrawTextLayout (layout, (WidthRequest - textWidth) / 2, y + textOffset);

					y += RowHeight;
				}

				// Holds the date text of the row above; starting at null means the first row
				// always gets a separator when dates are shown.
				string previousDate = null;

				// Each row advances x through the columns: a column ends at its start plus its
				// share of flexibleWidth, and ColumnSpacing is taken from the text width rather
				// than added to x, so column edges line up regardless of text length.
				foreach (var modification in modifications) {
					double x = ContentPadding;

					double columnWidth;

					if (showUsers) {
						double avatarEnd = x + AvatarSize + ColumnSpacing;

						// The id must already be in users, which SetEntity fills; QueueDraw is
						// handed to the provider as a callback.
						var avatar = AvatarProvider.Default.GetAvatar (users[modification.UserId], () => QueueDraw ());

						ctx.DrawImage (avatar,
						               x,
						               y + (RowHeight - AvatarSize) / 2,
						               AvatarSize, AvatarSize, 1);
						x = avatarEnd;

						double userEnd = x + flexibleWidth * UserColumnRatio / ratioSum;
						columnWidth = userEnd - x - ColumnSpacing;

						layout.Text = GetUserName (modification);
						layout.Width = columnWidth;
						ctx.DrawTextLayout (layout, x, y + textOffset);
						x = userEnd;
					}

					double iconEnd = x + IconSize + ColumnSpacing;

					ctx.DrawImage (GetIcon (modification), x, y + (RowHeight - IconSize) / 2, IconSize, IconSize, 1);
					x = iconEnd;

					double typeEnd = x + flexibleWidth * TypeColumnRatio / ratioSum;
					columnWidth = typeEnd - x - ColumnSpacing;

					layout.Text = GetTypeText (modification);
					layout.Width = columnWidth;
					ctx.DrawTextLayout (layout, x, y + textOffset);
					x = typeEnd;

					double descriptionEnd = x + flexibleWidth * DescriptionColumnRatio / ratioSum;
					// The description column gives up ColumnSpacing only when a date column
					// follows it, since otherwise it is the last column.
					columnWidth = descriptionEnd - x;

					if (showDates) {
						columnWidth -= ColumnSpacing;
					}

					layout.Text = GetDescription (modification);
					layout.Width = columnWidth;
					ctx.DrawTextLayout (layout, x, y + textOffset);
					x = descriptionEnd;

					if (showDates) {
						double dateEnd = x + flexibleWidth * DateColumnRatio / ratioSum;
						columnWidth = dateEnd - x - ColumnSpacing;

						string date = DateFormatting.FormatDate (((BaseEntity)modification).CreationDateTime.ToLocalTime (), false);

						// A separator is drawn above a row only when its date text differs from
						// the row above, grouping rows by day.
						if (previousDate != date) {
							ctx.SetColor (separatorColor);
							ctx.MoveTo (ContentPadding - LineOverhang, y + 0.5);
							ctx.LineTo (ContentPadding + width + LineOverhang, y + 0.5);
							ctx.Stroke ();
							ctx.SetColor (Theme.TextColor);
						}

						layout.Text = date;
						// Width −1 lets the layout report the text's natural width so the date can
						// be right-aligned in its column.
						layout.Width = -1;
						double dateWidth = layout.GetSize ().Width;
						ctx.DrawTextLayout (layout, x + (columnWidth - dateWidth), y + textOffset);
						previousDate = date;
						x = dateEnd;

						double timeEnd = x + flexibleWidth * TimeColumnRatio / ratioSum;
						columnWidth = timeEnd - x;

						// The time cell is a rounded pill inset 6 pixels top and bottom; the 0.5
						// offsets put the one-pixel outline on pixel centres. FillPreserve keeps
						// the path so the same shape is then stroked gray.
						ctx.RoundRectangle (x + 0.5, y + 6.5, columnWidth - 1, RowHeight - 12, CornerRadius);
						Color timeColor = GetTimeColor (((BaseEntity)modification).CreationDateTime.ToLocalTime ());
						ctx.SetColor (timeColor);
						ctx.FillPreserve ();
						ctx.SetColor (Colors.Gray);
						ctx.Stroke ();

						// Text colour is chosen for contrast with the pill: a channel sum below 2
						// counts as dark. Example: 03:00 gives about (0.455, 0.35, 0.35), sum
						// 1.155, so white text; 09:00 gives about (0.955, 0.85, 0.85), so black.
						bool isDark = timeColor.Red + timeColor.Green + timeColor.Blue < 2;

						layout.Text = Localization.FormatDateTime (((BaseEntity)modification).CreationDateTime.ToLocalTime (), false, false, true, false);
						layout.Width = -1;
						double timeWidth = layout.GetSize ().Width;
						ctx.SetColor (isDark ? Colors.White : Colors.Black);
						ctx.DrawTextLayout (layout, x + (columnWidth - timeWidth) / 2, y + textOffset);
						ctx.SetColor (Theme.TextColor);
					}

					y += RowHeight;

				}

				// Closes the last day group with a separator under the final row.
				if (showDates) {
					ctx.SetColor (separatorColor);

					ctx.MoveTo (ContentPadding - LineOverhang, y + 0.5);
					ctx.LineTo (ContentPadding + width + LineOverhang, y + 0.5);
					ctx.Stroke ();
					ctx.SetColor (Theme.TextColor);
				}
			}
		}


		/// <summary>
		/// The system user shows as an empty name; a null cached user falls back to the id's string
		/// form; otherwise first and last name are joined by a decoded separator, or the username
		/// is used when the first name is empty.
		/// </summary>
		string GetUserName (Modification modification)
		{
			if (modification.UserId == KnownIds.Users.SystemUserId) {
				return "";
			}

			if (users[modification.UserId] == null) {
				return modification.UserId.ToString () ;
			}
			if (!string.IsNullOrEmpty (users[modification.UserId].FirstName)) {
				return users[modification.UserId].FirstName + DecodeString ("\u001C", "\u0095Ê\u0082YÈNê") + users[modification.UserId].LastName;
			}

			return users[modification.UserId].Username;
		}
		/// <summary>
		/// Only the whole hour is passed on, so the colour changes in hourly steps.
		/// </summary>
		Color GetTimeColor (DateTime time)
		{
			return GetTimeColor (time.TimeOfDay.Hours);
		}

		/// <summary>
		/// Maps an hour in 0–24 onto four six-hour linear blends: black at midnight to a reddish
		/// tint at 6, white at noon, a bluish tint at 18 and black again at 24, so the colour is
		/// continuous at each boundary. strongTint is (1 − 0.7) × 0.7 + 0.7 = 0.91, giving (0.91,
		/// 0.7, 0.7) and (0.7, 0.7, 0.91). Example: hour 23 is 5/6 of the way from the bluish tint
		/// to black, about (0.117, 0.117, 0.152).
		/// </summary>
		Color GetTimeColor (double hour)
		{
			double light = 1, dark = 0, tint = 0.7, strongTint = (light - tint) * 0.7 + tint;

			if (hour < 6) {
				return Blend (
					new Color (dark, dark, dark),
					new Color (strongTint, tint, tint),
					hour / 6);
			}

			if (hour < 12) {
				return Blend (
					new Color (strongTint, tint, tint),
					new Color (light, light, light),
					(hour - 6) / 6);
			}

			if (hour < 18) {
				return Blend (
					new Color (light, light, light),
					new Color (tint, tint, strongTint),
					(hour - 12) / 6);
			}

			return Blend (
				new Color (tint, tint, strongTint),
				new Color (dark, dark, dark),
				(hour - 18) / 6);
		}

		/// <summary>
		/// Per-channel linear interpolation; amount 0 returns from, 1 returns to.
		/// </summary>
		Color Blend (Color from, Color to, double amount)
		{
			return new Color (from.Red * (1 - amount) + to.Red * amount,
			              from.Green * (1 - amount) + to.Green * amount,
			              from.Blue * (1 - amount) + to.Blue * amount);
		}


		/// <summary>
		/// Adds the first four key characters into a seed, then XORs the character at index i with
		/// (seed + 7i) mod 255; the modulo binds before the XOR. Applying it again to its own
		/// output with the same key restores the input.
		/// </summary>
		static string DecodeString(string text, string key)
		{
			char seed = (char)(key [0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		/// <summary>
		/// Checks run in priority order: attachment-sourced entries on thoughts and links come
		/// first, split by the listed numeric mod types into the changed-attachment icon or the
		/// generic attachment icon; then link-sourced entries on a thought; only then the
		/// modification's own type, with label and colour changes sharing one icon and any other
		/// type getting the default.
		/// </summary>
		Image GetIcon(Modification modification)
		{
			if (entityType == EntityType.Thought || entityType == EntityType.Link) {
				if (modification.SourceType == EntityType.Attachment) {
					if ((int)modification.ModType == 803 ||
					    (int)modification.ModType == 802 ||
					    (int)modification.ModType == 801 ||
					    (int)modification.ModType == 806 ||
					    (int)modification.ModType == 804 ||
					    (int)modification.ModType == 805 ||
					    (int)modification.ModType == 809 ||
					    (int)modification.ModType == 807 ||
					    (int)modification.ModType == 808)
						return attachmentChangedImage;

					return attachmentImage;
				}
			}

			if (entityType == EntityType.Thought && modification.SourceType == EntityType.Link) {
				return linkImage;
			}

			switch (modification.ModType) {
				case Modification.ModificationType.Deleted:
					return deletedImage;
				case Modification.ModificationType.AddedTag:
					return tagAddedImage;
				case Modification.ModificationType.RemovedTag:
					return tagRemovedImage;
				case Modification.ModificationType.Created:
					return createdImage;
				case Modification.ModificationType.ChangedNote:
					return noteImage;
				case Modification.ModificationType.ChangedLabel:
				case Modification.ModificationType.ChangedColor:
					return labelImage;

				default:
					return defaultImage;
			}
		}

		/// <summary>
		/// Overrides the type text for link-sourced entries on a thought and attachment-sourced
		/// entries on a thought or link, via Localization.GetText; any other case, including types
		/// not listed here, falls through to the modification's own GetTypeText. A renamed link
		/// picks one of three texts, testing for an empty new value before an empty old one.
		/// </summary>
		string GetTypeText(Modification modification)
		{
			if (entityType == EntityType.Thought &&
			    modification.SourceType == EntityType.Link) {
				if (modification.ModType == Modification.ModificationType.Created) {
					return Localization.GetText (DecodeString ("ßÙâÀçÓÃÍáÕ¸", "^´3%«ö\u0094GO×"), 0, false);
				} else if (modification.ModType == Modification.ModificationType.Deleted) {
					return Localization.GetText (DecodeString ("íãèÎñÙÏå", "\u0019G\u0092ö\u000CP\u00ADd"), 0, false);
				} else if (modification.ModType == Modification.ModificationType.ChangedName) {
					if (string.IsNullOrEmpty(modification.NewValue)) {
						return Localization.GetText (DecodeString ("êÁÑÕ¥£²¹«\u008F\u0082\u009AÕQo|wiCIxR,\"\u001C6<\0\0", "Þ¦2ï\u0092Äf\u0018#Z"), 0, false);
					} else if (string.IsNullOrEmpty(modification.OldValue)) {
						return Localization.GetText (DecodeString ("«§¨£¥«­®Ç¸ßÏÎÚÂÇ¬É§©", ""), 0, false);
					}
					return Localization.GetText (DecodeString ("××ÓÍÓÇÍÙ©ÌÉÇÔäÒæºÃ´ÞÀ", ""), 0, false);
				}
			}

			if (entityType == EntityType.Thought ||
			    entityType == EntityType.Link) {
				if (modification.SourceType == EntityType.Attachment) {
					if (modification.ModType == Modification.ModificationType.Created) {
						return Localization.GetText (DecodeString ("äÔèÎÞÐ¢¢¯®¤", "÷\u001ByÆ\u0086ð¤Ô,j¯\u0084"), 0, false);
					} else if (modification.ModType == Modification.ModificationType.Deleted) {
						return Localization.GetText (DecodeString ("ÅÛÅÛÊÜÔãÃÙ", "Ô0Õ\u008Få9¸"), 0, false);
					} else if (modification.ModType == Modification.ModificationType.ChangedName) {
						return Localization.GetText (DecodeString ("´nlfptGJFP/)`\u00079\r\u000B\u001C\u001D\u001BÇùàúÁÁÝÒÐ±", "%üÜúöö\u000BT"), 0, false);
					} else if ((int)modification.ModType == 501) {
						return Localization.GetText (DecodeString ("±§ ¯¼­ÇÔÅ´Ø¨¾§Æ¨²¡âÄÏÉÀÀ±«ÇÄÀÐÁµÍÚ", ""), 0, false);
					}
				}
			}

			return modification.GetTypeText();
		}

		string GetDescription(Modification modification)
		{
			if (entityType == EntityType.Thought &&
			    modification.SourceType == EntityType.Link) {
				string description = modification.GetDescription();

				string otherName = null;

				// The link's ends are ExtraAId and ExtraBId; whichever is not this entity is the
				// other end, whose name is looked up as it was when the modification was created.
				if (modification.ExtraAId == entityId) {
					otherName = storage.GetNameAtTime(modification.ExtraBId, ((BaseEntity)modification).CreationDateTime).Item;
				} else {
					otherName = storage.GetNameAtTime(modification.ExtraAId, ((BaseEntity)modification).CreationDateTime).Item;
				}

				// Without a name from that time, falls back to the thought's current name made
				// single-line and wrapped in decoded delimiters, or to a wrapped localized text
				// when no thought is found.
				if (otherName == null) {

					Thought thought;

					if (modification.ExtraAId == entityId) {
						thought = storage.GetThought(modification.ExtraBId).Thought;
					} else {
						thought = storage.GetThought(modification.ExtraAId).Thought;
					}

					if (thought != null) {
						otherName = DecodeString("\u009B", "t\u001ETÙÍè]N_\u0002?") + TextCleaner.ToSingleLine(thought.Name) + DecodeString("\u0092", "Q\u0001ô\u0088µx4È");
					} else {
						otherName = DecodeString("Ý", ",ò\u000FX÷3p") + Localization.GetText(DecodeString("Æ¼ÀÞã Äãõßãææ", "ØT\u0099òûÔ¥\u0002¥T¦Ð"), 0, false) + DecodeString("ë", "@¢fmT\u009B7\"");
					}
				}

				otherName = TextCleaner.ToSingleLine(otherName);

				// Joins description and name with a decoded separator; when only one is non-empty
				// it is returned alone, and when both are empty otherName is returned as it is.
				if (!string.IsNullOrEmpty(description) && !string.IsNullOrEmpty(otherName)) {
					return description + DecodeString("\u008D\u0088", "ÉA\u00ADè$ôY¢\u0089Óï") + otherName;
				} else if (!string.IsNullOrEmpty(description)) {
					return description;
				} else {
					return otherName;
				}
			}

			return modification.GetDescription();
		}

		/// <summary>
		/// Walks the raw source order and returns a new list; previous and next entries come from
		/// source, not from the kept results.
		/// </summary>
		List<Modification> FilterModifications (List<Modification> source)
		{
			var result = new List<Modification> ();
			Modification pendingNoteChange = null;
			Modification[] items = source.ToArray ();

			for (int i = 0; i < items.Length; i++) {
				Modification current = items[i];
				Modification previous = i > 0 ? items[i - 1] : null;

				if (current.UserId == Guid.Empty) {
					continue;
				}

				// For thoughts, any entry directly after a mod type 203 entry is dropped. A 203
				// less than 200 ms after the pending 203 copies its OldValue into it and is
				// dropped; otherwise it becomes pending. Example: 203 at 0 ms, X at 50 ms, 203 at
				// 120 ms keep only the first 203, which takes the third's OldValue.
				if (entityType == EntityType.Thought) {
					if (previous != null && (int)previous.ModType == 203) {
						continue;
					}
					if ((int)current.ModType == 203) {
						if (pendingNoteChange != null &&
						    ((BaseEntity)current).CreationDateTime - ((BaseEntity)pendingNoteChange).CreationDateTime < TimeSpan.FromMilliseconds (200)) {
							pendingNoteChange.OldValue = current.OldValue;
							pendingNoteChange = null;
							continue;
						}
						pendingNoteChange = current;
					}
				}

				// A mod type 503 entry is dropped when the very next raw entry is an attachment
				// creation less than 200 ms later; that creation entry is judged on its own.
				if ((int)current.ModType == 503 && items.Length > i + 1) {
					Modification next = items[i + 1];
					if (next.SourceType == EntityType.Attachment &&
					    next.ModType == Modification.ModificationType.Created &&
					    ((BaseEntity)next).CreationDateTime - ((BaseEntity)current).CreationDateTime < TimeSpan.FromMilliseconds (200)) {
						continue;
					}
				}

				// The same rule applied to attachment-sourced entries of mod type 501.
				if (current.SourceType == EntityType.Attachment && (int)current.ModType == 501 && items.Length > i + 1) {
					Modification following = items[i + 1];
					if (following.SourceType == EntityType.Attachment &&
					    following.ModType == Modification.ModificationType.Created &&
					    ((BaseEntity)following).CreationDateTime - ((BaseEntity)current).CreationDateTime < TimeSpan.FromMilliseconds (200)) {
						continue;
					}
				}

				result.Add (current);
			}

			return result;
		}

		public void SetEntity(Guid id, EntityType type, List<Modification> items = null)
		{
			// entityType and entityId are set first because FilterModifications, and later the
			// drawing helpers, read them.
			entityType = type;
			entityId = id;

			// Without items, modifications for id are loaded from storage; passed items are
			// filtered in the same way.
			if (items == null) {
				modifications = storage.GetModifications (id, -1, true).Item;
			} else {
				modifications = items;
			}

			modifications = FilterModifications (modifications);
			// Reserves one row per kept entry plus padding above and below, e.g. 10 rows give 10 ×
			// 30 + 30 = 330.
			MinHeight = modifications.Count * RowHeight + ContentPadding * 2;

			// Each distinct author is looked up once and cached for OnDraw and GetUserName.
			foreach (var userId in modifications.Select (m => m.UserId).Distinct ()) {
				User user = storage.GetUser (userId);
				users[userId] = user;
			}
			QueueDraw ();
		}
	}
}
