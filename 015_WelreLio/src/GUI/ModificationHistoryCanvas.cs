/*
 * Draws the modification history of a single entity as rows on an Xwt canvas, one row per
 * modification. LoadModifications is the entry point. It records the entity id and type, takes or
 * fetches the list, filters it, caches an account for each user in it, sets MinHeight and queues a
 * redraw. OnDraw then lays out each row in weighted columns, using the helper methods for the
 * icon, type text, details, user name and time-of-day badge colour. Those helpers read the
 * entityId, entityType and accounts state that LoadModifications sets, so nothing is drawn until
 * it has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xwt;
using Xwt.Drawing;

using Account = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_x___xxxx_x_x_x__xx_;
using AvatarProvider = WelreLio.____xxxxx_x_xxx___x__x_.___x__x___xxx__xxxx_____;
using BrainData = WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x;
using DateFormatting = WelreLio.__xx__x__x_x__xxxxxx_x_x._____x_xx__x_xx_xxxxx___;
using EntityType = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___xxx_____x___x_xx;
using ImageLoader = WelreLio.____xxxxx_x_xxx___x__x_._xxx_xx____xx_xxx_xxxx_;
using Localization = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__;
using Modification = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_____xxxxx___xx__x;
using ModificationType = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx;
using Session = WelreLio._______x____xxxxx_x_xxxx.__xx___x___xxxx_x__x__;
using TextHelper = WelreLio.__xxx_xxxxx_xxxx__xxx_._xxx__x_x_____xx____xx__;
using Theme = WelreLio.____xxxxx_x_xxx___x__x_.___xxxxxx____x_x__xx_xxx;
using Thought = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___;
using TimedEntity = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___;

namespace WelreLio.GUI
{
	public class ModificationHistoryCanvas: Canvas
	{
		/// <summary>
		/// Source of the modification lists, paths, thoughts and accounts used when loading and
		/// describing rows.
		/// </summary>
		private BrainData brain;

		/// <summary>
		/// Both flags are set only by the constructor. Each one adds its columns to the row layout
		/// and its weights to the width split in OnDraw.
		/// </summary>
		private bool showUsers = false;
		private bool showDates = false;

		/// <summary>
		/// Filled by LoadModifications for every distinct UserId in the filtered list. OnDraw and
		/// GetUserName index it directly, so each shown modification's user must have an entry,
		/// which may be null.
		/// </summary>
		private Dictionary<Guid, Account> accounts = new Dictionary<Guid, Account>();

		/// <summary>
		/// Each instance loads its row icons once, when it is constructed. GetModificationImage
		/// picks one of them for each row.
		/// </summary>
		private Image attachmentImage = ImageLoader._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("ë®¨\u0096©\u0083\u0080\u009EÙºc~\u007FoMY\u001E~S$+6)O \u0006\u0005\tëùë·áÓÚÔß«§´¶«È\u009D\u009A\u009C", "Vxxl"), true);
		private Image defaultImage = ImageLoader._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("VxDPhD)+ì\u008D¾w1I_6k\u008C~", "F\u008F-¼\u000CíÉ¸ù"), true);
		private Image renamedImage = ImageLoader._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("ÞùýÝÔÌÝÕì\u008Dµ¤µ\u0091\u0083\u0083ÔKdqp{V\u0002gU.$-7/J%\u0013\u000Féàïáù\u008DëÒÌÖ°¬\u00A0¾¶\u0090\u0080\u0092Ðvcs", "Ì\u009D¿`Ý"), true);
		private Image createdImage = ImageLoader._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("ÓæðÞÑËØÖ\u0091\u0082¨§°\u0096\u0086\u0080Ù·kls~Q\u0007x^M1#!#O+\u001D\u0013\u001Cðîö·ÐÉÉ", "½¥è;\u00ADÛz}RÌ\u00A0\u0018L])"), true);
		private Image deletedImage = ImageLoader._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("¼\u009Eßø¦\u0087¯\u0086Æ·ÖÐíåÏ", "¼è¬J\u00A0¹²Hù\u0089"), true);
		private Image forgottenImage = ImageLoader._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("ÖáõÕìÄÅÝ\u0094\u0085\u00AD¼½©\u008B\u009BÜ°lihsn\nc[J4(<,r%\u0005\u0003\u001F\u0010ò£äõÅ", "\u000E¯Þå¢+1"), true);
		private Image linkImage = ImageLoader._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("Ý¢òåëîå", "y®Vã¶\u008D¾)å"), true);
		private Image fileActionImage = ImageLoader._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("VauUlDE]\u0014\u0005-<=)\u000B\u001B\\0íæéðï\u008DâØËË©¿\u00ADõ¬\u0086\u0084\u0092Ðvcs", "\u0018ëÚ#\u0081N\u000B"), true);
		private Image rememberedImage = ImageLoader._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("ÑäöØÓÉÆØ\u0093\u0080®¡²\u0094\u0088\u009EÛµiju|S\tf\\O7%#!q4\u0008\u0019\u001EïëõåûÁ\u0082ÃÔ¦", "í\u0088dª:§:£t÷Ì¿"), true);
		private Image editedImage = ImageLoader._xxxx_x_xx_xxx_xxxx_xxx(DecodeString("XI\u001B)yÀ\u008AËÏË@uw\u009Bn*+è\u0093\ní\u0002-\u000Cè²©\u0095\u00ADÔÒÕ", "]fS*oLJ\u001D·"), true);

		public ModificationHistoryCanvas (bool showUsers, bool showDates, BrainData brain, double width, Color backgroundColor)
		{
			this.showUsers = showUsers;
			this.showDates = showDates;
			this.brain = brain;
			WidthRequest = width;
			BackgroundColor = backgroundColor;
		}

		private const double ColumnSpacing = 5;
		private const double LineOverhang = 5;
		private const double IconSize = 16;
		private const double AvatarSize = 20;
		/// <summary>
		/// Column weights are relative. OnDraw divides each by the sum of the weights of the
		/// columns actually shown, so the shown columns always fill the flexible width exactly.
		/// </summary>
		private const double UserColumnWeight = 0.15;
		private const double TypeColumnWeight = 0.2;
		private const double DescriptionColumnWeight = 0.34;
		private const double DateColumnWeight = 0.09;
		private const double TimeColumnWeight = 0.08;
		private const double BadgeCornerRadius = 5;

		/// <summary>
		/// Both are read while drawing and when MinHeight is computed in LoadModifications.
		/// Changing them later does not update MinHeight until the next load.
		/// </summary>
		public double ContentMargin = 15;
		public double RowHeight = 30;

		private Color separatorColor = new Color (0.75, 0.75, 0.75);

		private Guid entityId;
		private EntityType entityType;
		private List<Modification> modifications;

		/// <summary>
		/// Stays blank until LoadModifications has set the list. Rows start at ContentMargin and
		/// each row advances y by RowHeight.
		/// </summary>
		protected override void OnDraw(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect)
		{
			if (modifications == null)
				return;
			context.SetColor(Theme.__x_x__xx__xx_x_x__x_x);
			double y = ContentMargin;
			// Fixed parts are the 16-pixel icon plus 5 spacing, and, with users shown, the avatar
			// plus 5. For example, width 600 and margin 15 give a content width of 570 and a
			// flexible width of 549, or 524 with users shown.
			double contentWidth = WidthRequest - ContentMargin * 2;
			double flexibleWidth = contentWidth - 16 - 5;
			if (showUsers)
				flexibleWidth -= 5 + AvatarSize;
			// With every column shown the weights sum to 0.86, so on the 524-pixel example the
			// user column gets 524 × 0.15 / 0.86 ≈ 91 pixels.
			double totalWeight = TypeColumnWeight + DescriptionColumnWeight;
			if (showUsers)
				totalWeight += UserColumnWeight;
			if (showDates)
				totalWeight += DateColumnWeight + TimeColumnWeight;
			using (TextLayout layout = new TextLayout (this))
			{
				layout.Font = layout.Font.WithSize (12);
				layout.Trimming = TextTrimming.WordElipsis;
				// Sets a sample text only to measure the single-line height. Fixing layout.Height
				// to that height keeps every cell to one line, with word ellipsis trimming.
				layout.Text = DecodeString("\x020", "");
				double textHeight = layout.GetSize().Height;
				layout.Height = textHeight;
				// Centres text vertically in a row. A 30-pixel row and 14-pixel text give an
				// offset of 8.
				double textOffset = (RowHeight - textHeight) / 2;
				// Starts as null, so the first dated row always gets a separator line above it.
				string lastDate = null;
				// An empty list draws one separator and a centred localized message in a single
				// row. MinHeight does not reserve space for this row.
				if (modifications.Count == 0)
				{
					context.SetColor(separatorColor);
					context.MoveTo(ContentMargin - 5, y + 0.5);
					context.LineTo(ContentMargin + contentWidth + 5, y + 0.5);
					context.Stroke();
					context.SetColor(Theme.__x_x__xx__xx_x_x__x_x);
					layout.Text = Localization.GetText(DecodeString(">\u0015åáéÿþÅßÛÖ®é\u0080º\u0094\u008A\u0099\u0085\u0097r~Oc}JFPZS#", "Ó@Ì\u0092X÷µ"), 0, false);
					double textWidth = layout.GetSize().Width;
					context.DrawTextLayout(layout, (WidthRequest - textWidth) / 2, y + textOffset);
					y += RowHeight;
				}
				foreach (Modification modification in modifications)
				{
					double x = ContentMargin;
					double columnWidth;
					if (showUsers)
					{
						// The avatar cell is a fixed width. The callback passed to the avatar
						// provider queues a redraw of this canvas.
						double avatarEnd = x + AvatarSize + 5;
						columnWidth = avatarEnd - x - 5;
						Image avatar = AvatarProvider._xxxx___xx_x_xx__xxxxx_._x____x_x___xxxx___xxxx_(accounts[modification.UserId], new System.Action (() => {
							base.QueueDraw();
						}));
						context.DrawImage(avatar, x, y + (RowHeight - AvatarSize) / 2, AvatarSize, AvatarSize, 1);
						x = avatarEnd;
						double userEnd = x + flexibleWidth * UserColumnWeight / totalWeight;
						columnWidth = userEnd - x - 5;
						layout.Text = GetUserName(modification);
						layout.Width = columnWidth;
						context.DrawTextLayout(layout, x, y + textOffset);
						x = userEnd;
					}
					double iconEnd = x + 16 + 5;
					columnWidth = iconEnd - x - 5;
					context.DrawImage(GetModificationImage(modification), x, y + (RowHeight - 16) / 2, 16, 16, 1);
					x = iconEnd;
					double typeEnd = x + flexibleWidth * TypeColumnWeight / totalWeight;
					columnWidth = typeEnd - x - 5;
					layout.Text = GetModificationText(modification);
					layout.Width = columnWidth;
					context.DrawTextLayout(layout, x, y + textOffset);
					x = typeEnd;
					double descriptionEnd = x + flexibleWidth * DescriptionColumnWeight / totalWeight;
					// The description column gets the trailing 5-pixel gap only when a date column
					// follows it.
					columnWidth = descriptionEnd - x;
					if (showDates)
						columnWidth -= 5;
					layout.Text = GetModificationDetails(modification);
					layout.Width = columnWidth;
					context.DrawTextLayout(layout, x, y + textOffset);
					x = descriptionEnd;
					if (showDates)
					{
						double dateEnd = x + flexibleWidth * DateColumnWeight / totalWeight;
						columnWidth = dateEnd - x - 5;
						// The date is the modification's creation time converted to local time,
						// which is also used for the time badge and its colour.
						string date = DateFormatting._x__x__xxx_x_xxx_x_xx__x(((TimedEntity)modification).CreationDateTime.ToLocalTime(), false);
						// A separator is drawn above a row only when its date string differs from
						// the previous row's, which groups rows by day.
						if (lastDate != date)
						{
							context.SetColor(separatorColor);
							context.MoveTo(ContentMargin - 5, y + 0.5);
							context.LineTo(ContentMargin + contentWidth + 5, y + 0.5);
							context.Stroke();
							context.SetColor(Theme.__x_x__xx__xx_x_x__x_x);
						}
						layout.Text = date;
						// Clears the column width so GetSize reports the text's own width,
						// allowing the date to be right-aligned within its column.
						layout.Width = -1;
						double dateWidth = layout.GetSize().Width;
						context.DrawTextLayout(layout, x + (columnWidth - dateWidth), y + textOffset);
						lastDate = date;
						x = dateEnd;
						double timeEnd = x + flexibleWidth * TimeColumnWeight / totalWeight;
						columnWidth = timeEnd - x;
						// The 0.5 offsets align the 1-pixel outline to pixel centres. The badge
						// sits 6 pixels in from the top and bottom of the row, so it is 18 pixels
						// tall in a 30-pixel row.
						context.RoundRectangle(x + 0.5, y + 6.5, columnWidth - 1, RowHeight - 12, 5.0);
						Color badgeColor = GetTimeOfDayColor(((TimedEntity)modification).CreationDateTime.ToLocalTime());
						context.SetColor(badgeColor);
						context.FillPreserve();
						context.SetColor(Xwt.Drawing.Colors.Gray);
						context.Stroke();
						// Text is white when the badge's channel sum is under 2. At 19:00 the
						// badge is about (0.58, 0.58, 0.76), a sum of 1.93, so the text is white.
						// At 18:00 the sum is 2.31, so the text is black.
						bool isDark = badgeColor.Red + badgeColor.Green + badgeColor.Blue < 2;
						layout.Text = Localization._x__xxxx___xxx_xx__xxxxx(((TimedEntity)modification).CreationDateTime.ToLocalTime(), false, false, true, false);
						layout.Width = -1;
						double timeWidth = layout.GetSize().Width;
						context.SetColor(isDark ? Xwt.Drawing.Colors.White : Xwt.Drawing.Colors.Black);
						context.DrawTextLayout(layout, x + (columnWidth - timeWidth) / 2, y + textOffset);
						context.SetColor(Theme.__x_x__xx__xx_x_x__x_x);
						x = timeEnd;
					}
					y += RowHeight;
				}
				// Closes the last dated group with a line under the final row.
				if (showDates)
				{
					context.SetColor(separatorColor);
					context.MoveTo(ContentMargin - 5, y + 0.5);
					context.LineTo(ContentMargin + contentWidth + 5, y + 0.5);
					context.Stroke();
					context.SetColor(Theme.__x_x__xx__xx_x_x__x_x);
				}
			}
		}

		/// <summary>
		/// The seed is the sum of the key's first four characters, truncated to a char. Each
		/// character is XORed with (seed + 7 × index) modulo 255, so applying the same key again
		/// gives back the input.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		/// <summary>
		/// Returns an empty name when the user matches the Session value compared here. For an
		/// unknown account it returns the id as text. Otherwise it returns "FirstName LastName"
		/// when a first name exists, or the username.
		/// </summary>
		private string GetUserName(Modification modification)
		{
			if (modification.UserId == Session.___x_xxx_xxxx_x_x__x_xxx._x__x_xxx_x_____x_xxxx)
				return "";
			if (accounts[modification.UserId] == null)
				return modification.UserId.ToString();
			if (!string.IsNullOrEmpty (accounts[modification.UserId].FirstName))
				return accounts[modification.UserId].FirstName + " " + accounts[modification.UserId].LastName;
			return accounts[modification.UserId].Username;
		}

		private Xwt.Drawing.Color GetTimeOfDayColor(DateTime time)
		{
			// Only the whole hour is used, so every minute within an hour gets the same colour.
			return GetTimeOfDayColor((double) time.TimeOfDay.Hours);
		}

		/// <summary>
		/// Four six-hour segments blend through black, a reddish pale, white, a bluish pale and
		/// back to black. The tint channel is 0.3 × 0.7 + 0.7 = 0.91. For example, hour 3 blends
		/// halfway from black to (0.91, 0.7, 0.7), giving (0.455, 0.35, 0.35).
		/// </summary>
		private Xwt.Drawing.Color GetTimeOfDayColor(double hour)
		{
			double light = 1;
			double dark = 0;
			double pale = 0.7;
			double tinted = (light - pale) * 0.7 + pale;
			if (hour < 6)
			{
				return BlendColors(new Color(dark, dark, dark), new Color(tinted, pale, pale), hour / 6);
			}
			else if (hour < 12)
			{
				return BlendColors(new Color(tinted, pale, pale), new Color(light, light, light), (hour - 6) / 6);
			}
			else if (hour < 18)
			{
				return BlendColors(new Color(light, light, light), new Color(pale, pale, tinted), (hour - 12) / 6);
			}
			return BlendColors(new Color(pale, pale, tinted), new Color(dark, dark, dark), (hour - 18) / 6);
		}

		/// <summary>
		/// Linear per-channel interpolation: an amount of 0 returns from, and 1 returns to.
		/// </summary>
		private Xwt.Drawing.Color BlendColors(Color from, Color to, double amount)
		{
			return new Color(from.Red * (1 - amount) + to.Red * amount, from.Green * (1 - amount) + to.Green * amount, from.Blue * (1 - amount) + to.Blue * amount);
		}

		/// <summary>
		/// Precedence goes from the most specific case to the least. First come attachment-sourced
		/// changes on thoughts or links: the nine file actions get the file-action icon and the
		/// rest get the attachment icon. Next, link-sourced changes get the link icon, but only on
		/// thoughts. Only then does the choice fall back to the modification type. On a link
		/// entity, a link-sourced change therefore falls through to the type switch.
		/// </summary>
		private Xwt.Drawing.Image GetModificationImage(Modification modification)
		{
			if (entityType == EntityType.Thought || entityType == EntityType.Link)
			{
				if (modification.SourceType == EntityType.Attachment)
				{
					if (modification.ModType == ModificationType.FileAction3 || modification.ModType == ModificationType.FileAction2 || modification.ModType == ModificationType.FileAction1 || modification.ModType == ModificationType.FileAction6 || modification.ModType == ModificationType.FileAction4 || modification.ModType == ModificationType.FileAction5 || modification.ModType == ModificationType.FileAction9 || modification.ModType == ModificationType.FileAction7 || modification.ModType == ModificationType.FileAction8)
						return fileActionImage;
					return attachmentImage;
				}
			}
			if (entityType == EntityType.Thought && modification.SourceType == EntityType.Link)
				return linkImage;
			switch (modification.ModType)
			{
			case ModificationType.Deleted:
				return deletedImage;
			case ModificationType.Forgotten:
				return forgottenImage;
			case ModificationType.Remembered:
				return rememberedImage;
			case ModificationType.Created:
				return createdImage;
			case ModificationType.NameChanged:
				return renamedImage;
			case ModificationType.PropertyChanged:
			case ModificationType.TypeChanged:
				return editedImage;
			default:
				return defaultImage;
			}
		}

		/// <summary>
		/// Overrides the modification's own text with localized strings in the same two contexts
		/// that GetModificationImage singles out. Any other type in those contexts falls through to
		/// the modification's own text at the end.
		/// </summary>
		private string GetModificationText(Modification modification)
		{
			if (entityType == EntityType.Thought && modification.SourceType == EntityType.Link)
			{
				if (modification.ModType == ModificationType.Created)
				{
					return Localization.GetText(DecodeString("2=c2 \u00A0!}\x001߭ϻ%;ȹYsXQ[NAI", "n\x0007\x0002ր۹\r\x0019ȯ"), 0, false);
				}
				if (modification.ModType == ModificationType.Deleted)
				{
					return Localization.GetText(DecodeString("\u000B\"02\u0004\0\u0013\u0016\nìãý´ôÆÃßÓ¯®¶", "%I\u001A½\u0006¡ò©¬íbÎ3\u0015"), 0, false);
				}
				// For a link value change, an empty NewValue is tested first, then an empty
				// OldValue. Only when both are non-empty is the third text used.
				if (modification.ModType == ModificationType.ValueChanged)
				{
					if (string.IsNullOrEmpty(modification.NewValue))
						return Localization.GetText(DecodeString("\"\u0019\u0019ííûúÁÓÇÚÒí\u0098´µ°\u0090\u0088\u0090·jdzT~DHX", "J=cԱӁ,yYA<"), 0, false);
					if (string.IsNullOrEmpty(modification.OldValue))
						return Localization.GetText(DecodeString("6!@1:? \nʯϮX0", ":\u008Cu\u00AD\u0004"), 0, false);
					return Localization.GetText(DecodeString("\u0093\u008A\u0088\u009A\u009CkjqcwJB\u001Dy))!18\0'\u001B\u0017ëËï÷ùÏ", "\x02G؂ܦk92>ˬ\u0099Ť"), 0, false);
				}
			}
			if (entityType == EntityType.Thought || entityType == EntityType.Link)
			{
				if (modification.SourceType == EntityType.Attachment)
				{
					if (modification.ModType == ModificationType.Created)
					{
						return Localization.GetText(DecodeString("µocgsu@KEQP(c\u0015?\u0006\u000C\u00146\nñíðòÌÍÁÂ", "ÞÛTé÷¸E '\u00A0"), 0, false);
					}
					else if (modification.ModType == ModificationType.Deleted)
					{
						return Localization.GetText(DecodeString("2ééýýËÊÑÃ×ª¢ý\u0088\u0084\u0085\u0080\u0080\u0098aMgn@KG[X*?", "â²\u0082g}7Ñt"), 0, false);
					}
					else if (modification.ModType == ModificationType.ValueChanged)
					{
						return Localization.GetText(DecodeString("½\u0098\u009Aok}xC]YXPk\u001E64\0\u0005\n\u0012<ðÿóúÈÊËÛÈ", "ÇÏ\u0095Ãý"), 0, false);
					}
					else if (modification.ModType == ModificationType.Replaced)
					{
						return Localization.GetText(DecodeString("¶lnx~vEL@R-'~\u001A1\u0001\u0005\u0015\u0013äìÎâéÅÈÚÔ¥©º", "ìøOÆ½qÝpf\u000Cò"), 0, false);
					}
				}
			}
			return modification._x___x_xxx__xx_xxxxxxxx();
		}

		private string GetModificationDetails(Modification modification)
		{
			// For a link on a thought, the other end is whichever of ExtraAId and ExtraBId is not
			// this entity.
			if (entityType == EntityType.Thought && modification.SourceType == EntityType.Link)
			{
				string name = modification._xxxx_x_xxxxxxxx__xxxxx_();
				string path;
				if (modification.ExtraAId == entityId)
					path = brain.____xx_x___xx_xxx_x_xx(modification.ExtraBId, ((TimedEntity)modification).CreationDateTime).Item;
				else
					path = brain.____xx_x___xx_xxx_x_xx(modification.ExtraAId, ((TimedEntity)modification).CreationDateTime).Item;
				// When no path exists, it falls back to the other thought's wrapped name, or to a
				// wrapped localized text if that thought is also missing.
				if (path == null)
				{
					Thought otherThought;
					if (modification.ExtraAId == entityId)
						otherThought = brain._x__xxx_x_x__x_xxxx_xx_(modification.ExtraBId).Thought;
					else
						otherThought = brain._x__xxx_x_x__x_xxxx_xx_(modification.ExtraAId).Thought;
					if (otherThought != null)
					{
						path = DecodeString("`", "\u0098:oø×·§d³") + TextHelper._xx____xx__x__x_x______(otherThought.Name) + DecodeString("°", "\\ÁÎ\u0001¸HÖBu4è\u0095â");
					}
					else
					{
						path = DecodeString("\n", "") + Localization.GetText(DecodeString("Mhj|zJIPLV)#z\u001F\u0007\u0005\u0015\u0003\u001BáØûõÔÏÇÂó¥¦·", "\u0005Õ\u000C\u0019\t®!=¢åiV"), 0, false) + DecodeString("x", "");
					}
				}
				path = TextHelper._xx____xx__x__x_x______(path);
				// Joins name and path with a separator when both are present. Otherwise it returns
				// whichever exists, and returns the path when the name is empty.
				if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(path))
				{
					return name + DecodeString("Ü×", "3\u001B/sH\u0003È©ñWÜØªêÈ") + path;
				}
				else if (!string.IsNullOrEmpty(name))
				{
					return name;
				}
				else
				{
					return path;
				}
			}
			return modification._xxxx_x_xxxxxxxx__xxxxx_();
		}

		/// <summary>
		/// entityType is assigned before filtering because FilterModifications branches on it.
		/// Passing a preloaded list skips the brain query.
		/// </summary>
		public void LoadModifications(Guid id, EntityType type, List<Modification> preloadedModifications = null)
		{
			entityType = type;
			entityId = id;
			if (preloadedModifications == null)
				modifications = brain._xxx_x_x__x_________x_(id, -1, true).Item;
			else
				modifications = preloadedModifications;
			modifications = FilterModifications(modifications);
			// Uses the filtered count. For example, 10 rows of 30 with a 15 margin give 10 × 30 +
			// 30 = 330.
			MinHeight = modifications.Count * RowHeight + ContentMargin * 2;
			// One account lookup per distinct user, so later indexing by UserId while drawing
			// finds every key.
			foreach (var userId in modifications.Select((Modification modification) =>
			{
				return modification.UserId;
			}).Distinct())
			{
				Account account = brain._____xx__x_xxxxx__x__x(userId);
				accounts[userId] = account;
			}
			QueueDraw();
		}

		/// <summary>
		/// Walks the source in order. Here "previous" and "next" are neighbours in the source, not
		/// in the result, even when a neighbour was itself dropped.
		/// </summary>
		private List<Modification> FilterModifications(List<Modification> source)
		{
			List<Modification> result = new List<Modification>();
			Modification pendingNameChange = null;
			Modification[] items = source.ToArray();
			for (int i = 0; i < items.Length; i++)
			{
				Modification current = items[i];
				Modification previous = i > 0 ? items[i - 1] : null;
				// Entries with an empty user id are never shown.
				if (current.UserId == System.Guid.Empty)
					continue;
				if (entityType == EntityType.Thought)
				{
					// On thoughts, any entry directly following a NameChanged entry in the source
					// is dropped, including another NameChanged.
					if (previous != null && previous.ModType == ModificationType.NameChanged)
						continue;
					if (current.ModType == ModificationType.NameChanged)
					{
						// A NameChanged entry less than 200 ms after the pending one is merged
						// into it. The kept object's OldValue is overwritten in place, which
						// changes the shared Modification instance.
						if (pendingNameChange != null && ((TimedEntity) current).CreationDateTime - ((TimedEntity) pendingNameChange).CreationDateTime < TimeSpan.FromMilliseconds(200))
						{
							pendingNameChange.OldValue = current.OldValue;
							pendingNameChange = null;
							continue;
						}
						pendingNameChange = current;
					}
				}
				// An AttachmentAdded entry followed within 200 ms by an attachment Created entry
				// is dropped, leaving only the Created row.
				if (current.ModType == ModificationType.AttachmentAdded && items.Length > i + 1)
				{
					Modification next = items[i + 1];
					if (next.SourceType == EntityType.Attachment && next.ModType == ModificationType.Created && ((TimedEntity) next).CreationDateTime - ((TimedEntity) current).CreationDateTime < TimeSpan.FromMilliseconds(200))
						continue;
				}
				// The same collapse applies to an attachment Replaced entry followed within 200 ms
				// by an attachment Created entry.
				if (current.SourceType == EntityType.Attachment && current.ModType == ModificationType.Replaced && items.Length > i + 1)
				{
					Modification next = items[i + 1];
					if (next.SourceType == EntityType.Attachment && next.ModType == ModificationType.Created && ((TimedEntity) next).CreationDateTime - ((TimedEntity) current).CreationDateTime < TimeSpan.FromMilliseconds(200))
						continue;
				}
				result.Add(current);
			}
			return result;
		}
	}
}
