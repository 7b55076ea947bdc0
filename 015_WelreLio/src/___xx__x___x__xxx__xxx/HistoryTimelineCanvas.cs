/*
 * Renders a list of history entries as fixed-height rows on an Xwt canvas, with optional user and
 * date/time columns. Load records the mode and subject id, takes the entries from brain unless a
 * list is passed in, and filters out or merges some entries. It then caches the user record for
 * every user id that remains, sets MinHeight and queues a redraw. OnDraw splits WidthRequest into
 * proportional columns and draws each row: avatar and name, an icon from GetIcon, text from
 * GetDescription and GetSubject, the date, and a time badge tinted by the hour. The mode and
 * subjectId set in Load drive the icon, text and filtering choices, so nothing is drawn until Load
 * has run.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using Xwt;
using Xwt.Backends;
using Xwt.Drawing;
using Xwt.Formats;
using ModificationKind = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    /// <summary>
    /// Rows are laid out purely from WidthRequest and RowHeight, so both must be set before a draw
    /// for the columns and MinHeight to agree.
    /// </summary>
    public class HistoryTimelineCanvas : Canvas
    {
        /// <summary>
        /// The width goes into WidthRequest, which OnDraw reads on every draw to size the columns.
        /// Changing WidthRequest later re-flows the columns on the next draw.
        /// </summary>
        public HistoryTimelineCanvas(bool showUsers, bool showDates, __xx__xxx__xx__xxx brain, double width, Color backgroundColor)
        {
            this.showUsers = showUsers;
            this.showDates = showDates;
            this.brain = brain;

            WidthRequest = width;
            BackgroundColor = backgroundColor;
        }


        /// <summary>
        /// Source of the history list and the user records used in Load, and of the linked names
        /// looked up in GetSubject.
        /// </summary>
        private __xx__xxx__xx__xxx brain;

        private bool showUsers;
        private bool showDates;

        /// <summary>
        /// EdgePadding and RowHeight are public and writable. Load reads them to compute MinHeight,
        /// and OnDraw reads them to place rows, so a change after Load only shows correctly after
        /// Load runs again.
        /// </summary>
        public double EdgePadding = 15f;
        public double RowHeight = 30f;

        private const double TextPadding = 5f;
        private const double CellSpacing = 5f;
        private const double IconSize = 16f;
        private const double AvatarSize = 20f;
        private const double SeparatorInset = 5f;
        /// <summary>
        /// Relative shares of the flexible width. OnDraw divides each one by the sum of the shares
        /// of the visible columns, so the visible columns always fill the width together.
        /// </summary>
        private const double UserColumnShare = 0.15;
        private const double DescriptionColumnShare = 0.2;
        private const double SubjectColumnShare = 0.34;
        private const double DateColumnShare = 0.09;
        private const double TimeColumnShare = 0.08;

        private readonly Xwt.Drawing.Color separatorColor = new Color(0.75f, 0.75f, 0.75f);


        /// <summary>
        /// The id passed to Load. GetSubject compares it with both ends of a link entry to find the
        /// other end.
        /// </summary>
        private Guid subjectId;

        private WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____xxxx_x__xx_xx__xx___ mode;

        /// <summary>
        /// Stays null until Load runs. OnDraw checks for null and draws nothing before that.
        /// </summary>
        private List<_xx_x__x___xxx__x_xx___> entries;

        /// <summary>
        /// Filled in Load for every distinct UserId in entries, so the lookups in OnDraw and
        /// GetUserName find a key. The dictionary is never cleared, so entries from earlier loads
        /// remain.
        /// </summary>
        private Dictionary<System.Guid, ___xx___xx_xxx___x__x_> users = new Dictionary<Guid, ___xx___xx_xxx___x__x_>();

        /// <summary>
        /// Icons are loaded once per canvas instance and reused for every row. GetIcon picks one
        /// per entry.
        /// </summary>
        private Image attachmentIcon = ___x_xx_xx_x__xx______xx.GetImage(Decode("vAUuL$%=t%\r\u001C\u001D\tëû¼ÐÍÆÉÐÏí\u0082¸««\u0089\u009F\u008DÕB~ey|N@QU6g 99", ""), true);
        private Image defaultIcon = ___x_xx_xx_x__xx______xx.GetImage(Decode("ÛþøæÙÓÐ®é\u008A°¯\u0088\u009E\u009E\u0088.Nct{FY\u001FpV59;)\u001BG3\u001F\u001Fëëöþ\u008FØÁÑ", "[Ò\u0085Û¶\u0083²×y"), true);
        private Image notesIcon = ___x_xx_xx_x__xx______xx.GetImage(Decode("\u008F\u008A\u008C²\u0085\u009Foc:_GZ[CQ5b\u001A7\0\u000F\n\u0005SÐäýõÂÆÜ\u009Bò¢¼¸¿¾\u0092\u0088Úº`~xn~RH`B2,~'0\u0002", "2aiÞ»Äbá{t"), true);
        private Image createdIcon = ___x_xx_xx_x__xx______xx.GetImage(Decode("tOKwN\"#?v\u001B\u0003\u001E\u001F\u000Fíù¾ÞóÄËÖÉï\u0080¦¥©\u008B\u0099\u008B×BzjwiAO\u001CI. ", "&,\u009D0à¥Ön¼Ò-\u0013h&ì"), true);
        private Image deletedIcon = ___x_xx_xx_x__xx______xx.GetImage(Decode("TokWnBC_\u0016{#>?/\r\u0019^>\u0013äëöé\u008FàÆÅÉ«¹«÷¤\u0082\u0082\u0090\u0088ao<iN@", ""), true);
        private Image forgottenIcon = ___x_xx_xx_x__xx______xx.GetImage(Decode("¹\u009C\u009EAxpqq\u0008iQH)=?'p,\u0001\u0012\u001Däû¡Þô×ßÝË¹é\u0088º®\u0084\u0085\u0085Öpii", "êèý\u001CÉ\u0011ðÞò\u00A00\u008DûH8Ì|"), true);
        private Image linkIcon = ___x_xx_xx_x__xx______xx.GetImage(Decode("", ""), true);
        private Image attachmentChangeIcon = ___x_xx_xx_x__xx______xx.GetImage(Decode("", "ÏV÷hZ-d\u009FÓ"), true);
        private Image rememberedIcon = ___x_xx_xx_x__xx______xx.GetImage(Decode("%\u0010\u001AÄÿõòÌ\u0087ôÒÍ®¸¼ªÏ¡\u0082\u0097\u009A`\u007F=RH[[YO=e\0<\r\u0002\u0003\u0017\u0019ñïõ¶ïÈÊ", "Þoñ1²]±\u0004/µô\u0011\u0084"), true);
        private Image propertyIcon = ___x_xx_xx_x__xx______xx.GetImage(Decode("\u0085°º¤\u009F\u0095\u0092m$U}lMY[Kl\0=69\0\u001F]2èûûùïÝ\u0085ñÖ¬¨¼°¸Í\u009A\u009F\u009F", "\u0087ó÷^ê\u001Dóà\u00A0\u0001;µ_"), true);


        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            // Load has not been called yet, so there are no rows to draw.
            if (entries == null)
            {
                return;
            }

            ctx.SetColor(_x_x_____x____xx___xx_.Text);

            double y = EdgePadding;
            
            // Worked example: WidthRequest 600 and EdgePadding 15 give availableWidth 570.
            double availableWidth = WidthRequest - EdgePadding * 2f;

            
            // Subtracts the fixed columns: 21 for the icon (16 plus 5 spacing) and, when users are
            // shown, 25 for the avatar (20 plus 5). With both shown, 570 becomes 524.
            double flexibleWidth = availableWidth - 21f;
            if (showUsers)
            {
                flexibleWidth -= 25f;
            }

            // 0.54 is the description share plus the subject share. The user share and the
            // combined date and time share (0.09 + 0.08) are added only for visible columns. With
            // everything shown the total is 0.86, so the user column gets 524 × 0.15 / 0.86 ≈
            // 91.4, the description ≈ 121.9, the subject ≈ 207.2, the date ≈ 54.8 and the time ≈
            // 48.7, which adds up to 524.
            double totalShare = 0.54;
            if (showUsers)
            {
                totalShare += UserColumnShare;
            }
            if (showDates)
            {
                totalShare += 0.16999999999999998;
            }

            using (var layout = new TextLayout(this))
            {
                layout.Font = layout.Font.WithSize(12f);

                layout.Trimming = (TextTrimming)2;

                // A sample text is measured only to learn the single-line height. The layout
                // height is then fixed to that height so every cell draws one line.
                layout.Text = Decode("ÛóîÐ\u008BÚÜ©\u00A0¦¡", "");

                double lineHeight = layout.GetSize().Height;
                layout.Height = lineHeight;

                // Centres a line vertically in its row. For example, RowHeight 30 and a line
                // height 16 give an offset of 7.
                double textOffset = (RowHeight - lineHeight) / 2f;

                // With no entries left after filtering, one row is drawn: a top separator and a
                // localized message centred across the full width.
                if (entries.Count == 0)
                {
                    ctx.SetColor(separatorColor);

                    // The half-unit offset puts a one-unit stroke on pixel centres. The line runs
                    // 5 beyond the padding on each side.
                    ctx.MoveTo(EdgePadding - 5f, y + 0.5f);
                    ctx.LineTo(EdgePadding + availableWidth + 5f, y + 0.5f);
                    ctx.Stroke();

                    ctx.SetColor(_x_x_____x____xx___xx_.Text);

                    layout.Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", "4v8{\u0013\u007F"), 0, false);

                    double messageWidth = layout.GetSize().Width;
                    ctx.DrawTextLayout(layout, (WidthRequest - messageWidth) / 2f, y + textOffset);

                    y += RowHeight;
                }

                // Holds the formatted date of the previous row. Because it starts as null, the
                // first row always gets a separator above it when dates are shown.
                string lastDate = null;

                foreach (_xx_x__x___xxx__x_xx___ entry in entries)
                {
                    double x = EdgePadding;

                    double cellWidth = 0f;
                    if (showUsers)
                    {
                        // The avatar takes a fixed 20-unit cell followed by 5 of spacing.
                        double avatarEnd = x + AvatarSize + 5f;

                        cellWidth = avatarEnd - x - 5f;

                        // The avatar is requested from the cached user record, with a callback
                        // that queues a redraw of this canvas.
                        Image avatar = _xx_____xx_xxxx_xx__xxx_.___x_x___x_x_x.___xxxx_xx_xxx__x__xx___(users[entry.UserId], () => base.QueueDraw());
                        ctx.DrawImage(avatar, x, y + (RowHeight - AvatarSize) / 2f, AvatarSize, AvatarSize);

                        x = avatarEnd;

                        double userEnd = x + flexibleWidth * UserColumnShare / totalShare;
                        // Every column except the last subtracts 5 from its width so that trimmed
                        // text leaves a gap before the next column.
                        cellWidth = userEnd - x - 5f;

                        layout.Text = GetUserName(entry);
                        layout.Width = cellWidth;

                        ctx.DrawTextLayout(layout, x, y + textOffset);

                        x = userEnd;
                    }


                    double iconEnd = x + IconSize + 5f;

                    cellWidth = iconEnd - x - 5f;

                    ctx.DrawImage(GetIcon(entry), x, y + (RowHeight - IconSize) / 2f, IconSize, IconSize);

                    x = iconEnd;

                    double descriptionEnd = x + flexibleWidth * DescriptionColumnShare / totalShare;
                    cellWidth = descriptionEnd - x - 5f;

                    layout.Text = GetDescription(entry);
                    layout.Width = cellWidth;

                    ctx.DrawTextLayout(layout, x, y + textOffset);

                    x = descriptionEnd;


                    double subjectEnd = x + flexibleWidth * SubjectColumnShare / totalShare;

                    // The subject keeps its full width when it is the last column. It only leaves
                    // the 5-unit gap when the date column follows it.
                    cellWidth = subjectEnd - x;

                    if (showDates)
                    {
                        cellWidth -= 5f;
                    }

                    layout.Text = GetSubject(entry);
                    layout.Width = cellWidth;

                    ctx.DrawTextLayout(layout, x, y + textOffset);

                    x = subjectEnd;

                    if (showDates)
                    {
                        double dateEnd = x + flexibleWidth * DateColumnShare / totalShare;

                        cellWidth = dateEnd - x - 5f;

                        // The date is formatted from the entry's creation time converted to local
                        // time. Comparing the formatted strings groups rows by calendar day.
                        string date = WelreLio._x_x___xxx_xx___xxx__x_._______x_____x_xxxx_x__._xxxxx__xxx__x_x_x_x_xx_(((__x__x___x____xxxx_xxx) entry).CreationDateTime.ToLocalTime(), false);

                        // A separator is drawn above the first row of each new date, and the text
                        // colour is then restored.
                        if (lastDate != date)
                        {
                            ctx.SetColor(separatorColor);

                            ctx.MoveTo(EdgePadding - 5f, y + 0.5f);
                            ctx.LineTo(EdgePadding + availableWidth + 5f, y + 0.5f);
                            ctx.Stroke();

                            ctx.SetColor(_x_x_____x____xx___xx_.Text);
                        }

                        layout.Text = date;
                        // Removes the width limit so GetSize returns the natural width, which is
                        // used to right-align the date within its cell.
                        layout.Width = -1;

                        double dateWidth = layout.GetSize().Width;
                        ctx.DrawTextLayout(layout, x + (cellWidth - dateWidth), y + textOffset);

                        lastDate = date;

                        x = dateEnd;

                        double timeEnd = x + flexibleWidth * TimeColumnShare / totalShare;

                        cellWidth = timeEnd - x;

                        // The time badge is a rounded rectangle inset 6 units from the top and
                        // bottom of the row. FillPreserve keeps the path so the gray outline can
                        // be stroked on the same shape.
                        ctx.RoundRectangle(x + 0.5f, y + 6.5f, cellWidth - 1f, RowHeight - 12f, 5f);

                        Xwt.Drawing.Color timeColor = GetTimeOfDayColor(((__x__x___x____xxxx_xxx) entry).CreationDateTime.ToLocalTime());

                        ctx.SetColor(timeColor);
                        ctx.FillPreserve();

                        ctx.SetColor(Xwt.Drawing.Colors.Gray);
                        ctx.Stroke();

                        // The text colour is picked from the badge brightness. At midnight the
                        // colour is (0,0,0), whose sum 0 is below 2, so the text is white. At noon
                        // it is (1,1,1), whose sum is 3, so the text is black.
                        bool isDark = timeColor.Red + timeColor.Green + timeColor.Blue < 2;

                        layout.Text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__._x_____xxx_x__x__x______(((__x__x___x____xxxx_xxx)entry).CreationDateTime.ToLocalTime(), false, false, true, false);
                        layout.Width = -1;

                        double timeWidth = layout.GetSize().Width;
                        ctx.SetColor(isDark == true ? Xwt.Drawing.Colors.White : Xwt.Drawing.Colors.Black);
                        // The time text is centred horizontally inside the badge.
                        ctx.DrawTextLayout(layout, x + (cellWidth - timeWidth) / 2, y + textOffset);

                        ctx.SetColor(_x_x_____x____xx___xx_.Text);

                        x = timeEnd;
                    }


                    y += RowHeight;
                }
                
                // Closes the last date group with a separator under the final row.
                if (showDates)
                {
                    ctx.SetColor(separatorColor);

                    ctx.MoveTo(EdgePadding - 5f, y + 0.5f);
                    ctx.LineTo(EdgePadding + availableWidth + 5f, y + 0.5f);
                    ctx.Stroke();

                    ctx.SetColor(_x_x_____x____xx___xx_.Text);
                }
            }
        }

        /// <summary>
        /// Builds the label for the user column from the user record that Load cached.
        /// </summary>
        private string GetUserName(_xx_x__x___xxx__x_xx___ entry)
        {
            // Entries whose UserId equals this specific id get no name.
            if (entry.UserId == _xxx_x_xx_x________xx_._xx___xx_____xxxxxx_xx__.______xxxxx_xxxx_x______)
            {
                return "";
            }
            // When no user record was found, the raw id string is shown instead.
            if (users[entry.UserId] == null)
            {
                return entry.UserId.ToString();
            }
            // A non-empty first name gives "first, separator, last". Otherwise the username is
            // shown.
            if (!string.IsNullOrEmpty(users[entry.UserId].FirstName))
            {
                return users[entry.UserId].FirstName + Decode("è", "íäúúÎµâ\u00AD»ü´v\u001E") + users[entry.UserId].LastName;
            }
            return users[entry.UserId].Username;
        }

        private Color GetTimeOfDayColor(DateTime time)
        {
            // Only the whole hour is used, so the badge colour changes in hourly steps.
            return GetTimeOfDayColor((double)time.TimeOfDay.Hours);
        }
        /// <summary>
        /// Cycles through four 6-hour segments: from black to a warm tint (0.91, 0.7, 0.7) by 6, to
        /// white by 12, to a cool tint (0.7, 0.7, 0.91) by 18, and back towards black. For example,
        /// hour 3 gives (0.455, 0.35, 0.35), hour 9 gives (0.955, 0.85, 0.85), and hour 21 gives
        /// (0.35, 0.35, 0.455).
        /// </summary>
        private Color GetTimeOfDayColor(double hour)
        {
            double bright = 1f;
            double dark = 0f;
            double shade = 0.7;
            // tint = 0.3 × 0.7 + 0.7 = 0.91, which is slightly brighter than shade.
            double tint = (bright - shade) * 0.7 + shade;

            if (hour < 6f)
            {
                return Blend(new Xwt.Drawing.Color(dark, dark, dark), new Xwt.Drawing.Color(tint, shade, shade), hour / 6f);
            }
            else if (hour < 12f)
            {
                return Blend(new Xwt.Drawing.Color(tint, shade, shade), new Xwt.Drawing.Color(bright, bright, bright), (hour - 6f) / 6f);
            }
            else if (hour < 18f)
            {
                return Blend(new Xwt.Drawing.Color(bright, bright, bright), new Xwt.Drawing.Color(shade, shade, tint), (hour - 12f) / 6f);
            }
            else
            {
                return Blend(new Xwt.Drawing.Color(shade, shade, tint), new Xwt.Drawing.Color(dark, dark, dark), (hour - 18f) / 6f);
            }
        }
        /// <summary>
        /// Linear interpolation of each colour channel: an amount of 0 returns from and an amount
        /// of 1 returns to. Only red, green and blue are blended.
        /// </summary>
        private Xwt.Drawing.Color Blend(Color from, Color to, double amount)
        {
            return new Xwt.Drawing.Color(
                from.Red * (1 - amount) + to.Red * amount,
                from.Green * (1 - amount) + to.Green * amount,
                from.Blue * (1 - amount) + to.Blue * amount
           );
        }

        /// <summary>
        /// Rules are checked in order, and the first match wins.
        /// </summary>
        private Image GetIcon(_xx_x__x___xxx__x_xx___ entry)
        {
            // In Thought and Link modes, attachment entries get one icon for any of the nine
            // content kinds and another icon for every other kind.
            if (mode == ____xxxx_x__xx_xx__xx___.Thought || mode == ____xxxx_x__xx_xx__xx___.Link)
            {
                if (entry.SourceType == ____xxxx_x__xx_xx__xx___.Attachment)
                {
                    if (entry.ModType == ModificationKind.ContentChanged || entry.ModType == ModificationKind.ContentRemoved || entry.ModType == ModificationKind.ContentAdded || entry.ModType == ModificationKind.ContentReplaced || entry.ModType == ModificationKind.ContentRenamed || entry.ModType == ModificationKind.ContentMoved || entry.ModType == ModificationKind.ContentTypeChanged || entry.ModType == ModificationKind.ContentLocationChanged || entry.ModType == ModificationKind.ContentPositionChanged)
                    {
                        return attachmentChangeIcon;
                    }
                    return attachmentIcon;
                }
            }
            // Link entries only get the link icon in Thought mode. In Link mode they fall through
            // to the switch on ModType.
            if (mode == ____xxxx_x__xx_xx__xx___.Thought && entry.SourceType == ____xxxx_x__xx_xx__xx___.Link)
            {
                return linkIcon;
            }

            switch (entry.ModType)
            {
                case ModificationKind.Deleted:
                    return deletedIcon;
                case ModificationKind.Forgotten:
                    return forgottenIcon;
                case ModificationKind.Remembered:
                    return rememberedIcon;
                case ModificationKind.Created:
                    return createdIcon;
                case ModificationKind.ChangedNotes:
                    return notesIcon;
                // Label and type changes share one icon. Kinds not listed here get the default
                // icon.
                case ModificationKind.ChangedLabel:
                case ModificationKind.ChangedType:
                    return propertyIcon;
                default:
                    return defaultIcon;
            }
        }

        /// <summary>
        /// Localized text replaces the entry's own description only for link entries in Thought
        /// mode and attachment entries in Thought or Link mode. Every other case uses the entry's
        /// own method.
        /// </summary>
        private string GetDescription(_xx_x__x___xxx__x_xx___ entry)
        {
            if (mode == ____xxxx_x__xx_xx__xx___.Thought && entry.SourceType == ____xxxx_x__xx_xx__xx___.Link)
            {
                if (entry.ModType == ModificationKind.Created)
                {
                    return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", ""), 0, false);
                }
                if (entry.ModType == ModificationKind.Deleted)
                {
                    return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("ÙôÆÀÖÞÝ¤¸ºµ\u008FÆº\u0098\u0091lbx\u007FE", "µèS¢\u0098¨÷:"), 0, false);
                }
                // A rename gets one of three texts, depending on whether the new value is empty,
                // the old value is empty, or both are present.
                if (entry.ModType == ModificationKind.ChangedName)
                {
                    if (string.IsNullOrEmpty(entry.NewValue))
                    {
                        return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("!\u001C\u001EèîæõüÐÂÝ×î\u0095«¸³\u0095\u008F\u0095´iieY}AO]", "brÛ»\u007F\u000FÎD"), 0, false);
                    }
                    if (string.IsNullOrEmpty(entry.OldValue))
                    {
                        return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("ßöÄÎÈÜß¢¾¸·±È¬\u0090\u009Ffn]qqMaUY'%", "Èñ¬+"), 0, false);
                    }
                    return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("ÃúøÊÌØÛÞ²¤»µÌª\u0098\u0096\u0090ahpWKG[{_')?", "Ëw+ %ªkG\u0091ð"), 0, false);
                }
            }
            if (mode == ____xxxx_x__xx_xx__xx___.Thought || mode == ____xxxx_x__xx_xx__xx___.Link)
            {
                if (entry.SourceType == ____xxxx_x__xx_xx__xx___.Attachment)
                {
                    if (entry.ModType == ModificationKind.Created)
                    {
                        return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", "\u0087`õ\r<´Ö¢DCÈk1"), 0, false);
                    }
                    if (entry.ModType == ModificationKind.Deleted)
                    {
                        return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("¦\u009D\u009Dhnfu|PB]Wn\u0015+83\u0015\u000F\u00159\u000Bòì÷óÏÌÞÃ", "d\u0088\rñ\u0083;"), 0, false);
                    }
                    if (entry.ModType == ModificationKind.ChangedName)
                    {
                        return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", "qÑÐ>D_¼x\""), 0, false);
                    }
                    if (entry.ModType == ModificationKind.Linked)
                    {
                        return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("@{\u007FKOYT_1%<4O%\0\u0012\u0014ââ÷ýáÓÚÔß«§´¶«", ""), 0, false);
                    }
                }
            }

            return entry.__xx_x__x_x__xx_x_x_();
        }

        /// <summary>
        /// For link entries in Thought mode, the subject combines the entry's own text with the
        /// name of the thought at the other end of the link.
        /// </summary>
        private string GetSubject(_xx_x__x___xxx__x_xx___ entry)
        {
            if (mode == ____xxxx_x__xx_xx__xx___.Thought && entry.SourceType == ____xxxx_x__xx_xx__xx___.Link)
            {
                string details = entry._x_xx_xxxx___xxxxx_xx();

                string otherName = null;

                // A link joins ExtraAId and ExtraBId. The end that is not subjectId is taken, and
                // ExtraAId is used when neither end matches.
                if (entry.ExtraAId == subjectId)
                {
                    // The name lookup is given the entry's creation time along with the id.
                    otherName = brain._xx_x_x__x_xxxxx__xx__x(entry.ExtraBId, ((_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx)entry).CreationDateTime).Item;
                }
                else
                {
                    otherName = brain._xx_x_x__x_xxxxx__xx__x(entry.ExtraAId, ((_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx)entry).CreationDateTime).Item;
                }

                // When that lookup gives no name, the thought is fetched by id. Its name, or a
                // localized placeholder when no thought is found, is placed between two short
                // delimiter strings.
                if (otherName == null)
                {
                    ___xxx_x_____xxxxx_xxx_ otherThought;
                    if (entry.ExtraAId == subjectId)
                    {
                        otherThought = brain.__xxxx___xx__xxx___xxx_x(entry.ExtraBId).Thought;
                    }
                    else
                    {
                        otherThought = brain.__xxxx___xx__xxx___xxx_x(entry.ExtraAId).Thought;
                    }

                    if (otherThought != null)
                    {
                        otherName = Decode("\u0086", "\u00ADY¢4ðl\tØ") + WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._x_xxxxx_x_xx__x___xxx_(otherThought.Name) + Decode("í", "±ZYKi");
                    }
                    else
                    {
                        otherName = Decode("z", "]þJz\u0015·2") + WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", ""), 0, false) + Decode("\u001C", "î§¸ñ\u000B\u0096\"öN×½Å");
                    }
                }

                otherName = WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._x_xxxxx_x_xx__x___xxx_(otherName);

                // Joins the two parts with a separator only when both are non-empty. Otherwise it
                // returns whichever part exists, which may be empty.
                if (!string.IsNullOrEmpty(details) && !string.IsNullOrEmpty(otherName))
                {
                    return details + Decode("bu", "\u0014\u0086ßÓGßâ3") + otherName;
                }
                else if (!string.IsNullOrEmpty(details))
                {
                    return details;
                }
                else
                {
                    return otherName;
                }
            }
            return entry._x_xx_xxxx___xxxxx_xx();
        }

        /// <summary>
        /// Builds a new list and leaves the source list's order as it is. The merge step, however,
        /// writes OldValue into an entry object that the source list also holds.
        /// </summary>
        private System.Collections.Generic.List<_xx_x__x___xxx__x_xx___> FilterEntries(System.Collections.Generic.List<_xx_x__x___xxx__x_xx___> source)
        {
            List<_xx_x__x___xxx__x_xx___> result = new List<_xx_x__x___xxx__x_xx___>();

            _xx_x__x___xxx__x_xx___ lastNotesChange = null;

            var items = source.ToArray();
            for (int index = 0; index < items.Length; index++)
            {
                _xx_x__x___xxx__x_xx___ item = items[index];

                _xx_x__x___xxx__x_xx___ previous = index > 0 ? items[index - 1] : null;

                // Entries without a user id are dropped in every mode.
                if (item.UserId != Guid.Empty)
                {
                    if (mode == ____xxxx_x__xx_xx__xx___.Thought)
                    {
                        // In Thought mode, any entry directly after a notes change is dropped,
                        // whether or not that notes change was itself kept.
                        if (previous != null && previous.ModType == ModificationKind.ChangedNotes)
                        {
                            continue;
                        }
                        if (item.ModType == ModificationKind.ChangedNotes)
                        {
                            // A notes change within 200 ms of the last kept one is merged into it.
                            // Example: notes at 0 ms, another entry at 50 ms, notes at 100 ms. The
                            // 50 ms entry is dropped by the rule above, and the 100 ms one gives
                            // its OldValue to the first and is removed. Resetting lastNotesChange
                            // makes a third notes change start a new group.
                            if (lastNotesChange != null && ((_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx)(item)).CreationDateTime - ((_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx)(lastNotesChange)).CreationDateTime < System.TimeSpan.FromMilliseconds(200))
                            {
                                lastNotesChange.OldValue = item.OldValue;
                                lastNotesChange = null;

                                continue;
                            }

                            lastNotesChange = item;
                        }
                    }


                    // A Relinked entry is dropped when the very next entry is an attachment
                    // creation less than 200 ms later.
                    if (item.ModType == ModificationKind.Relinked && items.Length > index + 1)
                    {
                        _xx_x__x___xxx__x_xx___ next = items[index + 1];
                        if (next.SourceType == ____xxxx_x__xx_xx__xx___.Attachment && next.ModType == ModificationKind.Created && ((_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx)(next)).CreationDateTime - ((_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx)(item)).CreationDateTime < System.TimeSpan.FromMilliseconds(200))
                        {
                            continue;
                        }
                    }

                    // Likewise, an attachment Linked entry is dropped when the next entry is an
                    // attachment creation less than 200 ms later. The bounds check keeps the last
                    // item from reading past the array.
                    if (item.SourceType == ____xxxx_x__xx_xx__xx___.Attachment && item.ModType == ModificationKind.Linked && items.Length > index + 1)
                    {
                        _xx_x__x___xxx__x_xx___ following = items[index + 1];
                        if (following.SourceType == ____xxxx_x__xx_xx__xx___.Attachment && following.ModType == ModificationKind.Created && ((_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx)(following)).CreationDateTime - ((_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx)(item)).CreationDateTime < System.TimeSpan.FromMilliseconds(200))
                        {
                            continue;
                        }

                    }

                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// The explicit history argument replaces the fetch from brain. Either way the list goes
        /// through FilterEntries before it is stored.
        /// </summary>
        public void Load(Guid id, ____xxxx_x__xx_xx__xx___ historyMode, List<_xx_x__x___xxx__x_xx___> history = null)
        {
            mode = historyMode;

            subjectId = id;

            if (history == null)
            {
                entries = brain.__xxxxxxxxxx_xx_x_xxx_(id, -1, true).Item;
            }
            else
            {
                entries = history;
            }

            entries = FilterEntries(entries);

            // MinHeight counts only the rows plus top and bottom padding. For example, 10 entries
            // with RowHeight 30 and EdgePadding 15 give 330.
            MinHeight = entries.Count * RowHeight + EdgePadding * 2f;


            // Each distinct user id is looked up once, so later lookups by UserId in drawing find
            // a key.
            foreach (Guid userId in entries.Select(entry => entry.UserId).Distinct())
            {
                ___xx___xx_xxx___x__x_ user = brain._x__x_xxxxx_____x_xxx_xx(userId);
                users[userId] = user;
            }

            // Requests a repaint so OnDraw runs with the new entries.
            QueueDraw();
        }

        /// <summary>
        /// Only the first four characters of the key matter: their code units are summed into a
        /// char seed.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Each character is XORed with (seed + 7 × index) mod 255. For example, with seed
                // 300, index 0 uses 45 and index 2 uses 59. Applying the same key twice returns
                // the input.
                chars[index] = (char)((int)chars[index] ^ (((int)seed + (index * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
