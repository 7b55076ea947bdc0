/*
 * Draws a scrollable-style change log as a table on an Xwt canvas, one row per modification entry.
 * LoadModifications must run first: it stores the view kind and the current item id, fetches or
 * accepts the entries, filters them, caches a user record per distinct user id and queues a
 * redraw. OnDraw then lays out the icon, optional user, modification, description and optional
 * date/time columns. It uses the Get* helpers to pick each row's icon, texts and time-of-day
 * colour. Those helpers read the same sourceKind and currentId that LoadModifications set, so the
 * same entry can render differently in a thought view than in a link view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using BrainModel = WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__;
using BrainUser = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___xx_xxxxxxxxxx_;
using ModificationEntry = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x;
using ModificationSource = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x;
using ModificationType = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x;
using ThoughtEntity = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx;
using TimedEntity = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___;
using TextHelper = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x;
using DateHelper = WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_;
using TextCleaner = WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx;

namespace WelreLio.History
{
    /// <summary>
    /// Custom-drawn canvas; nothing is drawn until LoadModifications has filled entries, and its
    /// height follows the entry count.
    /// </summary>
    public class ModificationLogCanvas : Xwt.Canvas
    {
        /// <summary>
        /// Used both to fetch entries and users in LoadModifications and to resolve the far end of
        /// link entries in GetDescription.
        /// </summary>
        private BrainModel brain;
        /// <summary>
        /// When true, every row gets an avatar and a user-name column, and their widths are taken
        /// out of the text space.
        /// </summary>
        private bool showUsers;
        /// <summary>
        /// When true, every row gets date and time columns, and separator lines are drawn where the
        /// day changes.
        /// </summary>
        private bool showDates;
        /// <summary>
        /// Gap left at the right edge of a text column before the next one; the description column
        /// skips it when it is the last column.
        /// </summary>
        private const double ColumnSpacing = 5d;
        /// <summary>
        /// Separator lines extend this far beyond the padded text area on both sides.
        /// </summary>
        private const double LineOverhang = 5d;
        private const double IconSize = 16d;
        private const double AvatarSize = 20d;
        private const double ImageSpacing = 5d;
        /// <summary>
        /// Id passed to LoadModifications; GetDescription compares link ends against it to find the
        /// other end.
        /// </summary>
        private Guid currentId;
        /// <summary>
        /// View kind set by LoadModifications; FilterEntries, GetImage, GetModificationText and
        /// GetDescription branch on it.
        /// </summary>
        private ModificationSource sourceKind;
        /// <summary>
        /// Stays null until LoadModifications runs, which makes OnDraw draw nothing.
        /// </summary>
        private List<ModificationEntry> entries;
        /// <summary>
        /// These ratios are relative weights, not fractions: OnDraw divides each by the sum of the
        /// ratios of the visible columns, so the shown columns always share the full text width.
        /// </summary>
        private const double UserColumnRatio = 0.15;
        private const double ModificationColumnRatio = 0.2;
        private const double DescriptionColumnRatio = 0.34;
        private const double DateColumnRatio = 0.09;
        private const double TimeColumnRatio = 0.08;
        /// <summary>
        /// Empty margin around the table; it is also counted twice into MinHeight.
        /// </summary>
        public double OuterPadding = 15d;
        public double RowHeight = 30d;
        private readonly Color separatorColor = new Color(0.75d, 0.75d, 0.75d);
        /// <summary>
        /// Filled in LoadModifications for every user id in the loaded entries, and never cleared,
        /// so OnDraw's direct indexing finds each row's user.
        /// </summary>
        private Dictionary<Guid, BrainUser> users = new Dictionary<Guid, BrainUser>();
        /// <summary>
        /// Each icon is fetched once, when the canvas is constructed, through a helper given a
        /// decoded name.
        /// </summary>
        private Image attachmentImage = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(Decode("M\u001El_B`Z\u001Cys>N8\u000B*=?", "kâVAÕ<ÄÅç¡zúD"), true);
        private Image defaultImage = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(Decode("tOKwN\"#?v\u001B\u0003\u001E\u001F\u000Fíù¾ÞóÄËÖÉï\u0080¦¥©\u008B\u0099\u008B×B`nxzAO\u001CI. ", "?½\u001A\tß°Êj"), true);
        private Image tagAddImage = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(Decode("ÅðúäßÕÒ¬ç\u0094²\u00AD\u008E\u0098\u009C\u008A,@}vy@_\u001Dn.'#4<\u0016E<\u0018öîéôèÆ\u0084ðÛË¯»µ¯\u0087½\u0089\u0087\u009B(}z|", "F¢\u009D\u000B\u0081"), true);
        private Image createdImage = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(Decode("cV \u000E!;\u0008\u0006A2\u0018÷àæöÐ\u0089çØÝ¤¯¢ö\u0097\u008F\u009E\u0080\u0094qs?[mCL@^&g 99", "{ÊÔ\u001C3dê\u0016¾\u000B\tð"), true);
        private Image deletedImage = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(Decode("3\u0006\u0010>ñëøö±âÈÇÐ¶¦\u00A0ù\u0097\u0088\u008D\u0094\u009Fq'X~mQCACo\u000C*:8\u0010\u000E\u0016Wðéé", "¬\u000C\u000B£\r\u001E\u000BÆ!\""), true);
        private Image typeChangeImage = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(Decode("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008AâßØ§¢½û\u0094\u008A\u0099\u0085\u0097r~ SsQM^L\u00116#3", "ÜÃGL´ùï\u008C\u00055F"), true);
        private Image linkImage = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(Decode("(ëïÓêþÏÃ\u009Aÿ§º»£±\u0095Âº\u0097cnud0mE@N.:6x\u0011\r\u0005\u0019\u001Cä©þûû", "ß¾\u008DPzÇEÕ\u0093U"), true);
        private Image attachmentChangeImage = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(Decode("Êõè\u0086´Í¾ãñ\u0081\u0086\u0096Ø¢d>.<TRFU\rä¨\u0097\u009C\u0086\u0088\u009Eê´&)&3%p", "h`\u000CýÅHÙÚR-s"), true);
        private Image directionChangeImage = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(Decode("bU!\t 8\t\t@1\u0019ðáå÷ï\u0088äÙÚ¥¬£ù\u0096\u008C\u009F\u0087\u0095pp>E{HI^X$:*2s\u0014\u0005\u0015", "\u0006UyaæØnº\u008DÇçÈM:¶"), true);
        private Image labelChangeImage = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(Decode("ÓæðÞÑËØÖ\u0091\u0082¨§°\u0096\u0086\u0080Ù·kls~Q\u0007x^M1#!#O+\0\u001A\u0012öîö·ÐÉÉ", "Ý8'J\u000E=\u0082¾äÒõ"), true);

        /// <summary>
        /// Only stores settings; WidthRequest set here is what OnDraw later splits into columns.
        /// </summary>
        public ModificationLogCanvas(bool showUsers, bool showDates, BrainModel brain, double width, Color backgroundColor)
        {
            this.showUsers = showUsers;
            this.showDates = showDates;
            this.brain = brain;

            WidthRequest = width;
            BackgroundColor = backgroundColor;
        }

        /// <summary>
        /// Walks the entries top to bottom, advancing y by RowHeight per row, and draws each column
        /// left to right by moving x to a precomputed next boundary.
        /// </summary>
        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            // Without LoadModifications there is no list to draw.
            if (entries == null) return;

            // Every block below that switches colour for lines or pills sets it back to this one
            // afterwards.
            ctx.SetColor(___xx_xx_____x_x__x_x.____x__x__x__xxx__x_xxx_);

            double y = OuterPadding;
            // Example: WidthRequest 600 and padding 15 give 570; minus icon and gap leaves 549,
            // and with users shown another 25 goes, leaving 524.
            double widthForText = WidthRequest - OuterPadding * 2;
            double availableForText = widthForText - (IconSize + ImageSpacing);
            if (showUsers) availableForText -= (AvatarSize + ImageSpacing);

            // Example: both flags on gives 0.2 + 0.34 + 0.15 + 0.09 + 0.08 = 0.86, so with 524
            // available the modification column gets 524 * 0.2 / 0.86 ≈ 121.9.
            double widthRatio = ModificationColumnRatio + DescriptionColumnRatio;
            if (showUsers) widthRatio += UserColumnRatio;
            if (showDates) widthRatio += DateColumnRatio + TimeColumnRatio;

            using (TextLayout layout = new TextLayout(this))
            {
                // Middle trimming shortens over-long cell text in the middle, so both its start
                // and its end stay visible.
                layout.Font = layout.Font.WithSize(12);
                layout.Trimming = TextTrimming.Middle;

                // A sample string is measured once to get a single-line height; fixing
                // layout.Height to it keeps every cell to one line.
                layout.Text = Decode("ÈÆÙÅ\u0098×£¤³³\u0096", "ÇÙ\u0015å%»S?B");
                var defaultHeight = layout.GetSize().Height;
                layout.Height = defaultHeight;

                // Vertical offset that centres text in a row; with a measured height of 16 and
                // RowHeight 30 it is 7.
                var relY = (RowHeight - defaultHeight) / 2;

                // With no entries, a top separator and a centred message fill one row instead.
                if (entries.Count == 0)
                {
                    ctx.SetColor(separatorColor);
                    ctx.MoveTo(OuterPadding - LineOverhang, y + 0.5);
                    ctx.LineTo(OuterPadding + widthForText + LineOverhang, y + 0.5);
                    ctx.Stroke();
                    ctx.SetColor(___xx_xx_____x_x__x_x.____x__x__x__xxx__x_xxx_);

                    layout.Text = TextHelper.GetText(Decode("²ä¿éæ§Æ£Ùî", "êãe,\u008A\u0014ä#\u000C"), 0, false);
                    var width = layout.GetSize().Width;

                    ctx.DrawTextLayout(layout, (WidthRequest - width) / 2, y + relY);

                    y += RowHeight;
                }

                // Date of the previous drawn row; starting at null makes the first non-null date
                // draw a separator above the first row.
                string printDate = null;

                foreach (var t in entries)
                {
                    double x = OuterPadding;
                    double width;
                    double next;

                    if (showUsers)
                    {
                        next = x + AvatarSize + ImageSpacing;

                        // Looks up the row's cached user and hands the helper a callback that
                        // queues a redraw of this canvas.
                        var d = ___xx__x_x__x_______x.______xx_xxxx_xx_xxxx_xx._xxx___xx__x_xxxxx_x____(users[t.UserId], new Action(() => QueueDraw()));
                        ctx.DrawImage(
                            d,
                            x, y + (RowHeight - AvatarSize) / 2,
                            AvatarSize, AvatarSize, 1
                            );
                        x = next;

                        // User name
                        next = x + availableForText * UserColumnRatio / widthRatio;
                        // Column spacing is taken from the cell width, not the step, so the next
                        // column still starts at next.
                        width = next - x - ColumnSpacing;
                        layout.Text = GetUserName(t);
                        layout.Width = width;

                        ctx.DrawTextLayout(layout, x, y + relY);

                        x = next;
                    }

                    // The icon column has a fixed width and is not part of the ratio split.
                    next = x + IconSize + ImageSpacing;
                    ctx.DrawImage(GetImage(t),
                                  x, y + (RowHeight - IconSize) / 2, IconSize, IconSize, 1);

                    x = next;

                    next = x + availableForText * ModificationColumnRatio / widthRatio;
                    width = next - x - ColumnSpacing;
                    layout.Text =
                      GetModificationText(t);
                    layout.Width = width;

                    ctx.DrawTextLayout(layout, x, y + relY);
                    x = next;

                    // The description width keeps the full step when it is the last visible
                    // column.
                    next = x + availableForText * DescriptionColumnRatio / widthRatio;
                    width = next - x;
                    if (showDates) width -= ColumnSpacing;

                    layout.Text = GetDescription(t);
                    layout.Width = width;

                    ctx.DrawTextLayout(layout, x, y + relY);
                    x = next;

                    if (showDates)
                    {
                        next = x + availableForText * DateColumnRatio / widthRatio;
                        width = next - x - ColumnSpacing;

                        // The row's creation time is converted to local time before formatting, so
                        // day boundaries follow the local clock.
                        var date = DateHelper._x______x_xx____xx_x___x(((TimedEntity)t).CreationDateTime.ToLocalTime(), false);
                        // Rows are assumed to arrive grouped by day; a line is drawn only where
                        // the formatted date differs from the row above.
                        if (printDate != date)
                        {
                            // separator line when the day changes
                            ctx.SetColor(separatorColor);
                            ctx.MoveTo(OuterPadding - LineOverhang, y + 0.5);
                            ctx.LineTo(OuterPadding + widthForText + LineOverhang, y + 0.5);
                            ctx.Stroke();
                            ctx.SetColor(___xx_xx_____x_x__x_x.____x__x__x__xxx__x_xxx_);
                        }

                        layout.Text =
                          date;
                        // Removes the column width set for earlier cells so GetSize returns the
                        // text's own width, which is used to right-align the date.
                        layout.Width = -1;

                        var w = layout.GetSize().Width;
                        ctx.DrawTextLayout(layout,
                                           x + (width - w),
                                           y + relY);
                        printDate = date;

                        x = next;
                        // The time column is the last one and gets no trailing spacing.
                        next = x + availableForText * TimeColumnRatio / widthRatio;
                        width = next - x;

                        // An 18-pixel-high rounded pill with 6 pixels above and below at RowHeight
                        // 30; the half-pixel offsets place the 1-pixel outline on pixel centres.
                        ctx.RoundRectangle(x + 0.5, y + 6.5, width - 1, RowHeight - 12, 5);
                        var col = GetTimeColor(((TimedEntity)t).CreationDateTime.ToLocalTime());
                        ctx.SetColor(col);
                        // FillPreserve keeps the pill path so the following Stroke outlines the
                        // same shape.
                        ctx.FillPreserve();
                        ctx.SetColor(Colors.Gray);
                        ctx.Stroke();

                        // Dark pills get white text. Example: at 3 o'clock the colour is (0.455,
                        // 0.35, 0.35), which sums to 1.155 and gives white; at 9 it is (0.955,
                        // 0.85, 0.85), which sums to 2.655 and gives black.
                        var isWhite = (col.Red + col.Green + col.Blue) < 2;

                        layout.Text = TextHelper._xx___x_xxx_x_xx__xxxxx_(((TimedEntity)t).CreationDateTime.ToLocalTime(), false, false, true, false);
                        layout.Width = -1;

                        w = layout.GetSize().Width;

                        ctx.SetColor(isWhite ? Colors.White : Colors.Black);
                        ctx.DrawTextLayout(layout, x + (width - w) / 2, y + relY);
                        ctx.SetColor(___xx_xx_____x_x__x_x.____x__x__x__xxx__x_xxx_);
                        x = next;
                    }

                    y += RowHeight;
                }

                // Closes the table with a bottom line, but only in the dated layout.
                if (showDates)
                {
                    ctx.SetColor(separatorColor);
                    ctx.MoveTo(OuterPadding - LineOverhang, y + 0.5);
                    ctx.LineTo(OuterPadding + widthForText + LineOverhang, y + 0.5);
                    ctx.Stroke();
                    ctx.SetColor(___xx_xx_____x_x__x_x.____x__x__x__xxx__x_xxx_);
                }
            }
        }

        /// <summary>
        /// Returns an empty name for the user id matched below, the raw id when no user record was
        /// cached, "first + separator + last" when a first name exists, and otherwise the username.
        /// </summary>
        private string GetUserName(ModificationEntry entry)
        {
            if (entry.UserId == WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x.__x__x_xxxx_x_xx___x__x_._______x_xx___x__x_____)
            {
                return "";
            }
            else if ((object)users[entry.UserId] == null)
            {
                // The user lookup returned null for this id, so the GUID text is shown.
                return entry.UserId.ToString();
            }
            else if (!string.IsNullOrEmpty(users[entry.UserId].FirstName))
            {
                return users[entry.UserId].FirstName + Decode("·", "ÇÙ\u0015å%»S?B") + users[entry.UserId].LastName;
            }
            else
            {
                return users[entry.UserId].Username;
            }
        }

        /// <summary>
        /// XOR-transforms each character with a mask made from the first four key characters, so
        /// applying it twice with the same key returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The four character codes are summed in int and cast to char, so only that sum's low
            // 16 bits are kept.
            char hash = (char)(key[0] + key[1] + key[2] + key[3]);

            var orginal = text.ToCharArray();
            for (var i = 0; i < orginal.Length; i++)
                orginal[i] = (char)(orginal[i] ^ ((hash + (i * 7)) % 255));
            return new string(orginal);
        }

        private Color GetTimeColor(DateTime time)
        {
            // Only the whole hour is used, so all times within an hour get the same colour.
            return GetTimeColor((double)time.TimeOfDay.Hours);
        }

        /// <summary>
        /// Cycles through four 6-hour segments: black to a reddish tint by 6, to white by 12, to a
        /// bluish tint by 18, and back to black by 24.
        /// </summary>
        private Color GetTimeColor(double hour)
        {

            double white = 1.0;
            double black = 0.00;
            double notBlackNotWhite = 0.7;
            // 0.3 * 0.7 + 0.7 = 0.91, the stronger channel of the tinted colours.
            double biDiff = (white - notBlackNotWhite) * 0.7 + notBlackNotWhite;
            // Example: hour 3 blends black toward (0.91, 0.7, 0.7) at amount 0.5, giving (0.455,
            // 0.35, 0.35); with whole hours the amount only reaches 5/6, at hour 23.
            if (hour < 6)
            {
                return Blend(new Color(black, black, black), new Color(biDiff, notBlackNotWhite, notBlackNotWhite), hour / 6);
            }
            else if (hour < 12)
            {

                return Blend(new Color(biDiff, notBlackNotWhite, notBlackNotWhite), new Color(white, white, white), (hour - 6) / 6);
            }
            else if (hour < 18)
            {

                return Blend(new Color(white, white, white), new Color(notBlackNotWhite, notBlackNotWhite, biDiff), (hour - 12) / 6);
            }
            else
            {
                return Blend(new Color(notBlackNotWhite, notBlackNotWhite, biDiff), new Color(black, black, black), (hour - 18) / 6);
            }
        }

        /// <summary>
        /// Linear interpolation per channel: amount 0 returns from, 1 returns to.
        /// </summary>
        private Color Blend(Color from, Color to, double amount)
        {
            return new Color(
                   (from.Red * (1d - amount)) + to.Red * amount,
                   (from.Green * (1d - amount)) + to.Green * amount,
                   (from.Blue * (1d - amount)) + to.Blue * amount);
        }

        /// <summary>
        /// Order matters: attachment entries in thought or link views are handled first, then links
        /// in a thought view, then the generic modification type, with defaultImage for anything
        /// unmatched.
        /// </summary>
        private Image GetImage(ModificationEntry entry)
        {
            // Attachment entries get the change icon for the listed property and tag edits, and
            // the plain attachment icon for everything else.
            if (sourceKind == ModificationSource.Thought || sourceKind == ModificationSource.Link)
            {
                if (entry.SourceType == ModificationSource.Attachment)
                {
                    switch (entry.ModType)
                    {
                        case ModificationType.ThoughtRename:
                        case ModificationType.ThoughtTypeModification:
                        case ModificationType.IconChange:
                        case ModificationType.ThoughtColorModification:
                        case ModificationType.ThoughtLabelModification:
                        case ModificationType.ThoughtAlwaysVisibleModification:
                        case ModificationType.TagChange:
                        case ModificationType.TagColorChange:
                        case ModificationType.TagTypeChange:
                            return attachmentChangeImage;
                    }
                    return attachmentImage;
                }
            }
            // In a thought view every link entry gets the link icon, whatever its modification
            // type.
            if (sourceKind == ModificationSource.Thought && entry.SourceType == ModificationSource.Link)
            {
                return linkImage;
            }
            // NameChange and LabelChange share one icon.
            switch (entry.ModType)
            {
                case ModificationType.Deleted:
                    return deletedImage;
                case ModificationType.TypeChange:
                    return typeChangeImage;
                case ModificationType.DirectionChange:
                    return directionChangeImage;
                case ModificationType.Created:
                    return createdImage;
                case ModificationType.TagAdd:
                    return tagAddImage;
                case ModificationType.NameChange:
                case ModificationType.LabelChange:
                    return labelChangeImage;
            }
            return defaultImage;
        }

        /// <summary>
        /// Gives specific localized texts for link entries in a thought view and for attachment
        /// entries in thought or link views; any other combination, including unmatched
        /// modification types, falls back to the entry's own text.
        /// </summary>
        private string GetModificationText(ModificationEntry entry)
        {

            if (sourceKind == ModificationSource.Thought && entry.SourceType == ModificationSource.Link)
            {
                if (entry.ModType == ModificationType.Created)
                {
                    return TextHelper.GetText(Decode("ÎíÅðÉ£Ðæç«²\u008AuÀë[º", "\u0019×ÈÊidg"), 0, false);
                }
                else if (entry.ModType == ModificationType.Deleted)
                {

                    return TextHelper.GetText(Decode("IdvpFNMTH*%?v\n\u0008\u0001\u001D\u0015éìô", "\"av\nê"), 0, false);
                }
                else if (entry.ModType == ModificationType.Changed)
                {
                    // A change with an empty new value, an empty old value, or both values set
                    // selects one of three texts, checked in that order.
                    if (string.IsNullOrEmpty(entry.NewValue))
                    {
                        return TextHelper.GetText(Decode("2ééýýËÊÑÃ×ª¢ý\u0088\u0084\u0085\u0080\u0080\u0098a@ztJdNTX(", ""), 0, false);
                    }
                    else if (string.IsNullOrEmpty(entry.OldValue))
                    {
                        return TextHelper.GetText(Decode("ÖÞàÏÍ£Û¦¯°õ\u0086\u008Epn¦b6C\"ñÑ¸ºâÃQ18", ""), 0, false);
                    }
                    return TextHelper.GetText(Decode("-\"l\u008DrP{\u007Fù¨ûÕíÂÇÌØpËæÐðÜí¶", ""), 0, false);
                }
            }

            if (sourceKind == ModificationSource.Thought || sourceKind == ModificationSource.Link)
            {
                if (entry.SourceType == ModificationSource.Attachment)
                {
                    if (entry.ModType == ModificationType.Created)
                    {

                        return TextHelper.GetText(Decode("æ\u0089³\u0080\u0087Ô©ý öÿ\u0090Ö¦\u0092£Ç\"@\u001Fóíäè³c|àäp", "\u009F\u001A¿iÔIê¯Ñ]ÔØ\u0081×Ú\u0085 "), 0, false);
                    }
                    else if (entry.ModType == ModificationType.Deleted)
                    {

                        return TextHelper.GetText(Decode("\u008Aøðë²á¡¡Ä×Ï¹ÿººÆ¼§\u007F@.Wpz\\TrdM@^ZQÌ?A?7;/.34ã", "#ñ\u0090¦Ýõ8àÇèñK"), 0, false);
                    }
                    else if (entry.ModType == ModificationType.Changed)
                    {
                        return TextHelper.GetText(Decode("ÁüþÈÎÆÕÜ°¢½·Îµ\u008B\u009B\u009DinvXTSOVT./?,", "CÊê\u0093V9´9ÑûõØÎjB"), 0, false);
                    }
                    else if (entry.ModType == ModificationType.NoteChange)
                    {
                        return TextHelper.GetText(Decode("ô¯£§³µ\u0080\u008B\u0085\u0091oi XsGCWQZ\"\u000C /\u0003\n\u0018\u001A\u001Bëø", "\u001E^éS"), 0, false);
                    }
                }
            }
            // Fallback for every case not matched above.
            return entry.__x_xx_x__xxxx__xx____();
        }

        /// <summary>
        /// For link entries in a thought view, the result is the entry's text joined with the name
        /// of the link's other end; otherwise it is just the entry's text.
        /// </summary>
        private string GetDescription(ModificationEntry entry)
        {
            if (sourceKind == ModificationSource.Thought && entry.SourceType == ModificationSource.Link)
            {
                // The entry's own text, which is either used alone or prefixed to the other end's
                // name.
                var tL = entry.__x__xxx___x_xxxxx__xx();

                string end;
                // The other end is B when A is the current item, and A otherwise, including when
                // neither end matches.
                if (entry.ExtraAId == currentId)
                {
                    // The name is looked up with the entry's creation time passed along.
                    end = brain._x_xxxxxxx__x_xxxxx_x_x(entry.ExtraBId, ((TimedEntity)entry).CreationDateTime).Item;
                }
                else
                {
                    end = brain._x_xxxxxxx__x_xxxxx_x_x(entry.ExtraAId, ((TimedEntity)entry).CreationDateTime).Item;
                }

                // With no name found by the timed lookup, the thought record is used: its cleaned
                // name wrapped in decoded delimiters, or a decoded placeholder text when the
                // record is null.
                if (end == null)
                {
                    ThoughtEntity th;
                    if (entry.ExtraAId == currentId)
                    {
                        th = brain._xx_xxxx_xx__x__x_xx_xx_(entry.ExtraBId).Thought;
                    }
                    else
                    {
                        th = brain._xx_xxxx_xx__x__x_xx_xx_(entry.ExtraAId).Thought;
                    }

                    if ((object)th != null) end = Decode("\u0083", "Ò\u0017ì\u0002") + TextCleaner._x__xx_xxxxxx_xxx__x__xx(th.Name) + Decode("\u001A", "wA©ä)\u009D");
                    else end = Decode("\u0003", "Gf¶óu\u0096") + TextHelper.GetText(Decode("k\t\u001Eò\u000F^GÐÉs¿Ë7", "O\t\u0081\u0003ç8\u000B\u0014Ö\r*djÙ"), 0, false)
                    + Decode("Æ", "^$");
                }

                // Cleaned again, so names from both lookups pass through the same cleaner.
                end = TextCleaner._x__xx_xxxxxx_xxx__x__xx(end);

                // Both parts present gives "text + separator + end"; with only the text it is
                // returned alone; otherwise end is returned, which may itself be empty.
                if (!string.IsNullOrEmpty(tL) && !string.IsNullOrEmpty(end))
                {
                    return tL + Decode("2\u0005", "þé\u008EôÞ¯û") + end;
                }
                else if (!string.IsNullOrEmpty(tL))
                {
                    return tL;
                }
                else
                {
                    return end;
                }
            }

            return entry.__x__xxx___x_xxxxx__xx();
        }

        /// <summary>
        /// Builds a new list in source order, dropping entries by the rules below; the source list
        /// itself is not shortened.
        /// </summary>
        private List<ModificationEntry> FilterEntries(List<ModificationEntry> source)
        {
            List<ModificationEntry> result = new List<ModificationEntry>();
            ModificationEntry attributeAdd = null;

            var arr = source.ToArray();
            for (var i = 0; i < arr.Length; i++)
            {
                var cur = arr[i];
                // Compared against the raw predecessor in source, even when that predecessor was
                // dropped.
                var last = i > 0 ? arr[i - 1] : null;

                // Entries with an empty user id never reach the table.
                if (cur.UserId == Guid.Empty) continue;

                if (sourceKind == ModificationSource.Thought)
                {
                    // In a thought view, any entry directly after a TagAdd is dropped, so a TagAdd
                    // is only merged below when something sits between two of them.
                    if (((object)last != null && last.ModType == ModificationType.TagAdd)) continue;

                    if (cur.ModType == ModificationType.TagAdd)
                    {
                        // Example: TagAdd at t, X at t+50 ms, TagAdd at t+120 ms. X is dropped
                        // because it follows a TagAdd, and the second TagAdd is merged into the
                        // first because it came within 200 ms.
                        if ((object)attributeAdd != null && ((TimedEntity)cur).CreationDateTime - ((TimedEntity)attributeAdd).CreationDateTime <
                            TimeSpan.FromMilliseconds(200))
                        {
                            // Changes the pending entry object itself, which is also in the
                            // caller's list; clearing attributeAdd lets one merge happen per
                            // pending TagAdd.
                            attributeAdd.OldValue = cur.OldValue;
                            attributeAdd = null;
                            continue;
                        }

                        attributeAdd = cur;
                    }
                }

                // A LinkChange that is followed within 200 ms by an attachment Created entry is
                // dropped; for the last entry there is no next entry to check.
                if (cur.ModType == ModificationType.LinkChange && arr.Length > i + 1)
                {
                    var next = arr[i + 1];

                    if (next.SourceType == ModificationSource.Attachment && next.ModType == ModificationType.Created &&
                        ((TimedEntity)next).CreationDateTime - ((TimedEntity)cur).CreationDateTime < TimeSpan.FromMilliseconds(200))
                    {
                        continue;
                    }
                }

                // The same 200 ms rule drops an attachment NoteChange that comes right before an
                // attachment Created entry.
                if (cur.SourceType == ModificationSource.Attachment && cur.ModType == ModificationType.NoteChange && arr.Length > i + 1)
                {
                    var next = arr[i + 1];

                    if (next.SourceType == ModificationSource.Attachment && next.ModType == ModificationType.Created &&
                        ((TimedEntity)next).CreationDateTime - ((TimedEntity)cur).CreationDateTime < TimeSpan.FromMilliseconds(200))
                    {
                        continue;
                    }
                }

                result.Add(cur);
            }
            return result;
        }

        /// <summary>
        /// Must be called before anything is drawn; calling it again replaces the shown list.
        /// </summary>
        public void LoadModifications(Guid id, ModificationSource source, List<ModificationEntry> modifications = null)
        {
            // Set before filtering, because FilterEntries branches on sourceKind and drawing later
            // reads both values.
            sourceKind = source;
            currentId = id;

            // Without a list from the caller, the entries are loaded from the brain for this id.
            if (modifications == null)
            {
                entries = brain._x_xx__x__xx______xxx_(id, -1, true).Item;
            }
            else
            {
                entries = modifications;
            }

            entries = FilterEntries(entries);
            // Example: 10 rows give 10 * 30 + 2 * 15 = 330. The empty-list message row is not
            // counted here.
            MinHeight = entries.Count * RowHeight + OuterPadding * 2;

            // One lookup per distinct user; this fills the dictionary that OnDraw and GetUserName
            // index directly.
            foreach (var userId in entries.Select(entry => entry.UserId).Distinct())
            {
                var user = brain.___xxxxx_xxxx_x_______x_(userId);
                users[userId] = user;
            }

            // Asks for a repaint so OnDraw picks up the new entries.
            QueueDraw();
        }
    }
}
