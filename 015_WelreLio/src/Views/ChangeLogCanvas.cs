/*
 * Draws the change history of one record as a table of fixed-height rows on an Xwt canvas.
 * LoadChanges must run first: it stores the record id and category, fetches or takes the change
 * list, filters it, sizes the canvas and caches a User for every author. OnDraw then lays out each
 * row across optional avatar and user-name columns, then icon, action and detail columns, and
 * optional date and time-of-day columns. GetIcon, GetActionText and GetDetailText each choose
 * their output from the stored category together with the change's source type and modification
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Desktop;
using Xwt;
using Xwt.Drawing;
using ChangeType = WelreLio.Core.Data.ThoughtChangeRecord.ChangeType;

namespace WelreLio.Views;
public class ChangeLogCanvas : Canvas
{
    /// <summary>
    /// Supplies thought changes, thought names, thought info and users to LoadChanges and
    /// GetDetailText.
    /// </summary>
    private MainWindow           _mainWindow;
    /// <summary>
    /// Fixed at construction. It adds the avatar and user-name columns to OnDraw and takes 25 units
    /// from the shared column width.
    /// </summary>
    private readonly bool        _showUsers;
    /// <summary>
    /// Fixed at construction. It adds the date and time columns and the date separator lines to
    /// OnDraw.
    /// </summary>
    private readonly bool        _showDates;
    private const  double  ColumnGap      = 5;
    private const  double  TextGap        = 5;
    private const  double  IconSize = 16;
    private const  double  AvatarSize = 20;
    private const  double  BadgeRadius       = 5;

    /// <summary>
    /// Id of the record whose history is shown. GetDetailText compares it with a change's ExtraAId
    /// to find the other side of a link.
    /// </summary>
    private Guid                       _thoughtId = Guid.Empty;
    /// <summary>
    /// Category of the shown record. Set by LoadChanges before filtering, because FilterChanges,
    /// GetIcon, GetActionText and GetDetailText all branch on it.
    /// </summary>
    private RecordType            _category;
    /// <summary>
    /// Null until LoadChanges runs, and OnDraw draws nothing while it is null. After loading it
    /// holds the filtered list.
    /// </summary>
    private List<ThoughtChangeRecord> _changes;
    /// <summary>
    /// Share of the column width given to each column. OnDraw divides each share by the sum of the
    /// visible columns' shares, so the visible columns always fill the whole column width.
    /// </summary>
    private const double              UserColumnRatio = 0.15;
    private const double              ActionColumnRatio = 0.2;
    private const double              DetailColumnRatio  = 0.34;
    private const double              DateColumnRatio = 0.09;
    private const double              TimeColumnRatio = 0.08;

    /// <summary>
    /// Public and mutable. It is the inset on all sides of the table and also feeds the MinHeight
    /// computed in LoadChanges.
    /// </summary>
    public  double OuterMargin = 15;
    /// <summary>
    /// Height of every row. LoadChanges multiplies it by the row count for MinHeight, and OnDraw
    /// centres text, icons and avatars inside it.
    /// </summary>
    public  double RowHeight = 30;
    private readonly Color _separatorColor          = new Color(.75,.75,.75);
    /// <summary>
    /// Maps each author id seen by LoadChanges to the User it fetched. OnDraw and GetUserName index
    /// it directly, so every drawn change's UserId must be a key. Entries are never removed between
    /// loads.
    /// </summary>
    private Dictionary<Guid, User> _users = new Dictionary<Guid, User>();

    /// <summary>
    /// Icons are loaded once per canvas from ImageAssets, with asset names produced by
    /// DecodeString. GetIcon picks one of them for each row.
    /// </summary>
    private Image _linkIcon = ImageAssets.
        Load(DecodeString("u@JtO%\"<w$\u0002\u001D\u001E\u0008ìú¿ÑòÇÊÑÈì\u0081¹¤ª\u008A\u009E\u008AÔC}dv}MAVT5f?8:", ""), true);

    private Image _defaultIcon =
        ImageAssets.
            Load(DecodeString("Ðã÷ÛÒÆÇÛ\u0092\u0087¯¢³«\u0089\u009DÚ²nkv}l\u0008e]H6&\".p&\u0004\u0012\u0014æíë¸íÊÌ", ""), true);

    private Image _nameChangeIcon = ImageAssets.
        Load(DecodeString("\u0090£·\u009B\u0092\u0086\u0087\u009BÒ@narTH^\u001Bu.+6=,H9\u001B\u0014îëñå°ëÍÅÓ¦©»³ó¥\u0088\u0086\u0090wi{sI][W\u00170))", "Â4eh$\u001CÛCÓ"), true);

    private Image _addedIcon = ImageAssets.
        Load(DecodeString("¢\u0095`Na{HF\u0001rX7 &6\u0010I'\u0018\u001Däïâ¶×ÏÞÀÔ°°þ\u0094¬\u0080\u008D\u0087\u009Ff'`yy", "&6ßº\u0086\u0092a"), true);

    private Image _removedIcon = ImageAssets.
        Load(DecodeString("ªnhViC@^\u0019z ?8.\u000E\u0018A?\u0010åì÷ê\u008EïÇÆÈ¬¸¨ö\u009B\u0083\u0081\u0091\u008Ffn?hqA", "p\u008DÙ'M\u001E_"), true);

    private Image _childShowIcon = ImageAssets.
        Load(DecodeString("u@JtO%\"<w$\u0002\u001D\u001E\u0008ìú¿ÑòÇÊÑÈì\u0081¹¤ª\u008A\u009E\u008AÔDfbpqQ\u0002CT&", ""), true);

    private Image _thoughtIcon = ImageAssets.Load(DecodeString("", "1àdP"), true);

    private Image _linkPropertyIcon = ImageAssets.
        Load(DecodeString("ïª¬\u0092¥¿\u008C\u0082Ý¾gz{cqU\u0002zW /*%s,\u0002\u0001\rïõ÷»ÒÌÞÔ\u0096Ï¨ª", ",È¶\u0010åæÔÑþÁï`\n"), true);

    private Image _parentHideIcon = ImageAssets.
        Load(DecodeString("@sGkBVW+b\u0017?\u0012\u0003\u001B\u0019\rªÂÿøÇÂÝ\u009Bôª¹¥·\u00AD\u009FÃ¦\u009Eno|zzTHP\u00152'7", "ûç¶yHß+Ä_"), true);

    private Image _linkNewIcon = ImageAssets.Load(DecodeString("", "FE\u008A8Å\u0011?ó"), true);

    /// <summary>
    /// The width is set once as WidthRequest, and OnDraw lays out every column from WidthRequest
    /// rather than from the current bounds.
    /// </summary>
    public ChangeLogCanvas(bool           showUsers, bool           showDates
                                  , MainWindow mainWindow, double    width, Color backgroundColor)
    {
        _showUsers       = showUsers;
        _showDates = showDates;
        _mainWindow                = mainWindow;
        WidthRequest                   = width;
        BackgroundColor                = backgroundColor;
    }

    /// <summary>
    /// XORs each character with a value built from the key. The seed is the sum of the first four
    /// key characters, so the key needs at least four. For position i the mask is (seed + i*7) %
    /// 255, because % binds tighter than ^. For example, seed 100 at i = 2 gives the mask 114. The
    /// text's length is kept.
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

    protected override void OnDraw(Context    ctx, Rectangle  dirtyRect)
    {
        // Nothing to draw until LoadChanges has run.
        if (_changes == null)
        {
            return;
        }

        ctx.SetColor(ThemeColors.Text);

        double y = OuterMargin;
        // The icon column takes IconSize plus a 5-unit gap, which is the 21 subtracted here. The
        // avatar column takes AvatarSize plus a gap, which is 25. For example, a width of 600 and
        // margin 15 give contentWidth 570, columnsWidth 549, and 524 with users shown.
        double contentWidth = WidthRequest - OuterMargin * 2;
        double columnsWidth = contentWidth - 21;
        if (_showUsers)
        {
            columnsWidth -= 25;
        }

        // Action and detail columns are always present. With every column shown the sum is 0.86,
        // so in the example above the action column gets 524*0.2/0.86 ≈ 121.9 units.
        double ratioSum = ActionColumnRatio + DetailColumnRatio;
        if (_showUsers)
        {
            ratioSum += UserColumnRatio;
        }

        if (_showDates)
        {
            ratioSum += DateColumnRatio + TimeColumnRatio;
        }

        using (TextLayout layout = new TextLayout(this))
        {
            layout.Font = layout.Font.WithSize(12);
            layout.Trimming = TextTrimming.WordAndEllipsis;
            // Measures a sample text once and fixes the layout height to it. Together with
            // word-and-ellipsis trimming, this keeps every cell to one trimmed line. textOffset
            // then centres that line in the row.
            layout.Text = DecodeString("", "æ\u001DÇ÷");
            double textHeight = layout.GetSize().Height;
            layout.Height = textHeight;
            double textOffset = (RowHeight - textHeight) / 2;

            // An empty list still gets a top separator and one centred localized message row.
            if (_changes.Count == 0)
            {
                ctx.SetColor(_separatorColor);
                ctx.MoveTo(OuterMargin - 5, y + 0.5);
                ctx.LineTo(OuterMargin + contentWidth + 5, y + 0.5);
                ctx.Stroke();
                ctx.SetColor(ThemeColors.Text);

                layout.Text = Localization.GetText(DecodeString("", ""), 0, false);
                double emptyTextWidth = layout.GetSize().Width;
                // Centred across the whole canvas width, not just the content area.
                ctx.DrawTextLayout(layout, (WidthRequest - emptyTextWidth) / 2, y + textOffset);
                y += RowHeight;
            }

            // Holds the date text of the previous row. Because it starts as null, the first row
            // always gets a separator line above it.
            string previousDate = null;
            foreach (ThoughtChangeRecord change in _changes)
            {
                double x = OuterMargin;
                double columnWidth;

                if (_showUsers)
                {
                    double avatarEnd = x + AvatarSize + 5;
                    // The indexer throws if LoadChanges did not cache this UserId. The callback
                    // queues a redraw of this canvas.
                    Image avatar = AvatarCache.Shared.GetAvatar(_users[change.UserId], () => QueueDraw());
                    ctx.DrawImage(avatar, x, y + (RowHeight - AvatarSize) / 2, AvatarSize, AvatarSize, 1);
                    x = avatarEnd;

                    // Each column end is computed from its start plus its normalized share. The
                    // text width then drops a 5-unit gap, so neighbouring cells never touch.
                    double userEnd = x + columnsWidth * UserColumnRatio / ratioSum;
                    columnWidth = userEnd - x - 5;
                    layout.Text = GetUserName(change);
                    layout.Width = columnWidth;
                    ctx.DrawTextLayout(layout, x, y + textOffset);
                    x = userEnd;
                }

                double iconEnd = x + IconSize + 5;
                ctx.DrawImage(GetIcon(change), x, y + (RowHeight - IconSize) / 2, IconSize, IconSize, 1);
                x = iconEnd;

                double actionEnd = x + columnsWidth * ActionColumnRatio / ratioSum;
                columnWidth = actionEnd - x - 5;
                layout.Text = GetActionText(change);
                layout.Width = columnWidth;
                ctx.DrawTextLayout(layout, x, y + textOffset);
                x = actionEnd;

                double detailEnd = x + columnsWidth * DetailColumnRatio / ratioSum;
                // The detail column keeps its trailing gap only when a date column follows it.
                columnWidth = detailEnd - x;
                if (_showDates)
                {
                    columnWidth -= 5;
                }

                layout.Text = GetDetailText(change);
                layout.Width = columnWidth;
                ctx.DrawTextLayout(layout, x, y + textOffset);
                x = detailEnd;

                if (_showDates)
                {
                    double dateEnd = x + columnsWidth * DateColumnRatio / ratioSum;
                    columnWidth = dateEnd - x - 5;
                    string date = DateFormatter.FormatDate(change.CreationDateTime.ToLocalTime(), false);
                    // A separator is drawn above the first row of each run of rows whose formatted
                    // local date matches. For example, three rows on one day followed by one on
                    // the next give two separators.
                    if (previousDate != date)
                    {
                        ctx.SetColor(_separatorColor);
                        ctx.MoveTo(OuterMargin - 5, y + 0.5);
                        ctx.LineTo(OuterMargin + contentWidth + 5, y + 0.5);
                        ctx.Stroke();
                        ctx.SetColor(ThemeColors.Text);
                    }

                    layout.Text = date;
                    // Width -1 lets GetSize report the natural width, which right-aligns the date
                    // inside its column.
                    layout.Width = -1;
                    double dateWidth = layout.GetSize().Width;
                    ctx.DrawTextLayout(layout, x + (columnWidth - dateWidth), y + textOffset);
                    previousDate = date;
                    x = dateEnd;

                    double timeEnd = x + columnsWidth * TimeColumnRatio / ratioSum;
                    columnWidth = timeEnd - x;
                    // The badge is inset 6 units from the row's top and bottom. FillPreserve keeps
                    // the path, so the same rounded rectangle can then be stroked gray.
                    ctx.RoundRectangle(x + 0.5, y + 6.5, columnWidth - 1, RowHeight - 12, 5);
                    Color timeColor = GetTimeOfDayColor(change.CreationDateTime.ToLocalTime());
                    ctx.SetColor(timeColor);
                    ctx.FillPreserve();
                    ctx.SetColor(Colors.Gray);
                    ctx.Stroke();

                    // Picks white text on dark badges. For example, hour 3 gives (0.455, 0.35,
                    // 0.35), whose channels sum to 1.155 < 2, so the text is white.
                    bool isDark = timeColor.Red + timeColor.Green + timeColor.Blue < 2;
                    layout.Text = Translations.FormatTime(change.CreationDateTime.ToLocalTime(), false, false, true, false);
                    layout.Width = -1;
                    double timeWidth = layout.GetSize().Width;
                    ctx.SetColor(isDark ? Colors.White : Colors.Black);
                    ctx.DrawTextLayout(layout, x + (columnWidth - timeWidth) / 2, y + textOffset);
                    ctx.SetColor(ThemeColors.Text);
                }

                y += RowHeight;
            }

            // Closes the table with a bottom separator when dates are shown.
            if (_showDates)
            {
                ctx.SetColor(_separatorColor);
                ctx.MoveTo(OuterMargin - 5, y + 0.5);
                ctx.LineTo(OuterMargin + contentWidth + 5, y + 0.5);
                ctx.Stroke();
                ctx.SetColor(ThemeColors.Text);
            }
        }
    }

    private string GetUserName(ThoughtChangeRecord change)
    {
        // Changes by the session's current user show no name.
        if (change.UserId == DesktopApp.Session.CurrentUserId)
        {
            return "";
        }

        // A null cached user falls back to the id's text. Otherwise the first name joined to the
        // last name wins over Username.
        if (_users[change.UserId] == null)
        {
            return change.UserId.ToString();
        }

        if (!string.IsNullOrEmpty(_users[change.UserId].FirstName))
        {
            return _users[change.UserId].FirstName + DecodeString("Ú", "\u000FÈÜF\u0016\u0003õÛ\u0002kHSJÏtlü") + _users[change.UserId].LastName;
        }

        return _users[change.UserId].Username;
    }

    private Color GetTimeOfDayColor(DateTime time)
    {
        // Uses only the whole hour, so 09:59 is coloured like 09:00.
        return GetTimeOfDayColor(time.TimeOfDay.Hours);
    }

    /// <summary>
    /// Interpolates linearly through four anchor colours, and v4 works out to 0.91. Midnight is
    /// black, 6 is a reddish (0.91, 0.7, 0.7), noon is white and 18 is a bluish (0.7, 0.7, 0.91),
    /// with a return to black at 24. For example, hour 9 is halfway from the reddish anchor to
    /// white: (0.955, 0.85, 0.85).
    /// </summary>
    private Color GetTimeOfDayColor(double hour)
    {
        double v1 = 1.0;
        double v2 = 0.0;
        double v3 = 0.7;
        double v4 = (v1 - v3) * 0.7 + v3;

        if (hour < 6)
        {
            return Blend(new Color(v2, v2, v2), new Color(v4, v3, v3), hour / 6);
        }
        if (hour < 12)
        {
            return Blend(new Color(v4, v3, v3), new Color(v1, v1, v1), (hour - 6) / 6);
        }
        if (hour < 18)
        {
            return Blend(new Color(v1, v1, v1), new Color(v3, v3, v4), (hour - 12) / 6);
        }
        return Blend(new Color(v3, v3, v4), new Color(v2, v2, v2), (hour - 18) / 6);
    }

    /// <summary>
    /// amount 0 returns from, 1 returns to, and values in between mix each channel linearly.
    /// </summary>
    private Color Blend(Color from, Color to, double amount)
    {
        return new Color(from.Red * (1.0 - amount) + to.Red * amount,
                  from.Green * (1.0 - amount) + to.Green * amount,
                  from.Blue * (1.0 - amount) + to.Blue * amount);
    }

    private Image GetIcon(ThoughtChangeRecord change)
    {
        // Link changes shown under an action or thought come first. Link property modifications
        // get the property icon, and any other link change gets the plain link icon.
        if (_category == RecordType.Action || _category == RecordType.Thought)
        {
            if (change.SourceType == RecordType.Link)
            {
                if (change.ModType == ChangeType.LinkName || change.ModType == ChangeType.LinkKind || change.ModType == ChangeType.LinkSourceType
                    || change.ModType == ChangeType.LinkThought || change.ModType == ChangeType.LinkTarget || change.ModType == ChangeType.LinkTargetType
                    || change.ModType == ChangeType.LinkDirectionType || change.ModType == ChangeType.LinkDirection || change.ModType == ChangeType.LinkModifiedDate)
                {
                    return _linkPropertyIcon;
                }
                return _linkIcon;
            }
        }

        // Thought-sourced changes under an action all share one icon, whatever their modification
        // type.
        if (_category == RecordType.Action && change.SourceType == RecordType.Thought)
        {
            return _thoughtIcon;
        }

        // Any modification type not listed here falls through to the default icon.
        switch (change.ModType)
        {
            case ChangeType.Removed:
            {
                return _removedIcon;
            }
            case ChangeType.ChildShow:
            {
                return _childShowIcon;
            }
            case ChangeType.ParentHide:
            {
                return _parentHideIcon;
            }
            case ChangeType.Added:
            {
                return _addedIcon;
            }
            case ChangeType.NameChange:
            {
                return _nameChangeIcon;
            }
            case ChangeType.LinkNewRight:
            case ChangeType.LinkNewLeft:
            {
                return _linkNewIcon;
            }
        }

        return _defaultIcon;
    }

    private string GetActionText(ThoughtChangeRecord change)
    {
        // Under an action, thought-sourced changes use localized texts. A Modified change is
        // worded by whether its new value or its old value is empty.
        if (_category == RecordType.Action && change.SourceType == RecordType.Thought)
        {
            if (change.ModType == ChangeType.Added)
            {
                return Localization.GetText(DecodeString("", "Û¶-\u0017´@?0lW"), 0, false);
            }

            if (change.ModType == ChangeType.Removed)
            {
                return Localization.GetText(DecodeString("", ";®î\u0010"), 0, false);
            }

            if (change.ModType == ChangeType.Modified)
            {
                if (string.IsNullOrEmpty(change.NewValue))
                {
                    return Localization.GetText(DecodeString("\u000C'+?;\r\u0008\u0013\réèà»ÎÆÇÞÎÚ¢\u0081½µ\u0089¥\u0091\u0095\u009Bj", ""), 0, false);
                }

                if (string.IsNullOrEmpty(change.OldValue))
                {
                    return Localization.GetText(DecodeString("nEUQY/.5/\u000B\u0006\u001EY?áèöþíÁÁÝñ¥©·µ", ""), 0, false);
                }

                return Localization.GetText(DecodeString("", "¥7Ò®²$AE·"), 0, false);
            }
        }

        //Σύνδεσμος
        if (_category == RecordType.Action || _category == RecordType.Thought)
        {
            if (change.SourceType == RecordType.Link)
            {
                if (change.ModType == ChangeType.Added)
                {
                    return Localization.GetText(DecodeString("", ""), 0, false);
                }

                if (change.ModType == ChangeType.Removed)
                {
                    return Localization.GetText(DecodeString("?\u0016äîèüÿÂÞØ×Ñè\u009F±¶\u008D\u009F\u0095\u0093¿ryuxJDUYJ", "¹³%ß'1r×"), 0, false);
                }

                if (change.ModType == ChangeType.Modified)
                {
                    return Localization.GetText(DecodeString("ÖÍÍÙÑ×¦\u00AD§³\u008E\u0086Á¤\u0098km~\u007FEi[B\\'#?<\u000E\u0013", ""), 0, false);
                }

                if (change.ModType == ChangeType.LinkLabel)
                {
                    return Localization.GetText(DecodeString("ÅàòôÂÂÑØ´®¡»ò®\u0085\u0095\u0091fnkq]W^P[W+(:/", "g\u008A{\u001B\u0083"), 0, false);
                }
            }
        }

        // Every case not matched above uses the record's own title.
        return change.GetTitle();
    }

    private string GetDetailText(ThoughtChangeRecord change)
    {
        // Under an action, a thought-sourced change's detail is joined with the name of the linked
        // thought. That thought is whichever of ExtraAId and ExtraBId is not the shown record.
        if (_category == RecordType.Action && change.SourceType == RecordType.Thought)
        {
            string detail = change.GetDetail();

            string linkedName;

            if (change.ExtraAId == _thoughtId)
            {
                // Looks up the name as it was when the change was made.
                linkedName = _mainWindow.GetThoughtNameAt(change.ExtraBId, change.CreationDateTime).Item;
            }
            else
            {
                linkedName = _mainWindow.GetThoughtNameAt(change.ExtraAId, change.CreationDateTime).Item;
            }

            // When no historical name exists, the current thought's name is used, wrapped by
            // DecodeString pieces. If the thought itself is missing, a wrapped localized
            // placeholder is used instead.
            if (linkedName==null)
            {
                Thought thought;

                if (change.ExtraAId == _thoughtId)
                {
                    thought = _mainWindow.GetThoughtInfo(change.ExtraBId).Thought;
                }
                else
                {
                    thought = _mainWindow.GetThoughtInfo(change.ExtraAId).Thought;
                }

                if (thought != null)
                {
                    linkedName = DecodeString("$", "È\u0013LW]\u0016Ëæ'") + TextHelper.ToSingleLine(thought.Name) + DecodeString("Ó", "");
                }
                else
                {
                    linkedName = DecodeString("\u0081", "-¸c\u0091Z\u0081I") +
                                           Localization.GetText(DecodeString("=\u0018\u001AìêúùÀÜÆÙÓê\u008F·µ\u0085\u0093\u008B\u0091¨ldg~HS`TQ&", "\u000Fwðø\u0005SÀDnh§u"), 0, false) +
                                           DecodeString("\u001C", "");
                }
            }

            linkedName = TextHelper.ToSingleLine(linkedName);


            // With both parts present they are joined by a separator. Otherwise whichever part
            // exists is returned.
            if (!string.IsNullOrEmpty(detail) && !string.IsNullOrEmpty(linkedName))
            {
                return detail + DecodeString("\u0090ã", "uT\u0089i\u0002êr¶") + linkedName;
            }

            if (!string.IsNullOrEmpty(detail))
            {
                return detail;
            }

            return linkedName;
        }

        return change.GetDetail();
    }

    /// <summary>
    /// Builds a new list in the input order and never reorders it. Several rules look at the
    /// neighbouring records in the unfiltered array, so a dropped record still counts as a
    /// neighbour.
    /// </summary>
    private List<ThoughtChangeRecord> FilterChanges(List<ThoughtChangeRecord> changes)
    {
        List<ThoughtChangeRecord> result = new List<ThoughtChangeRecord>();

        ThoughtChangeRecord pendingNameChange = null;

        ThoughtChangeRecord[] records = changes.ToArray();

        for (int i = 0; i < records.Length; i++)
        {
            ThoughtChangeRecord current = records[i];
            ThoughtChangeRecord previous = i > 0 ? records[i - 1] : null;

            // Records with an empty user id are always dropped, in every category.
            if (current.UserId == Guid.Empty)
            {
                continue;
            }



            if (_category == RecordType.Action)
            {
                // Under an action, any record directly after a NameChange in the unfiltered array
                // is dropped. This check runs before the merge below.
                if (previous != null && previous.ModType == ChangeType.NameChange)
                {
                    continue;
                }

                if (current.ModType == ChangeType.NameChange)
                {
                    // A NameChange within 200 ms after the pending one is merged into it and
                    // dropped. For example, pending at 1000 ms and current at 1150 ms differ by
                    // 150 ms, so they merge. The merge copies the old value onto the pending
                    // record object, which is shared with the caller's list.
                    if (pendingNameChange != null && (current.CreationDateTime - pendingNameChange.CreationDateTime)
                        < TimeSpan.FromMilliseconds(200))
                    {
                        pendingNameChange.OldValue = current.OldValue;

                        pendingNameChange = null;

                        continue;
                    }

                    pendingNameChange = current;
                }
            }

            // A LinkModify is dropped when the next record is a link Added less than 200 ms later.
            // A negative difference also passes this test.
            if (current.ModType == ChangeType.LinkModify)
            {
                if (records.Length > i + 1)
                {
                    ThoughtChangeRecord next = records[i + 1];

                    if (next.SourceType == RecordType.Link
                        && next.ModType == ChangeType.Added
                        && (next.CreationDateTime - current.CreationDateTime)
                        < TimeSpan.FromMilliseconds(200))
                    {
                        continue;
                    }
                }
            }

            // The same look-ahead drops a link label change that is directly followed by a link
            // Added.
            if (current.SourceType == RecordType.Link && current.ModType == ChangeType.LinkLabel)
            {
                if (records.Length > i + 1)
                {
                    ThoughtChangeRecord next =
                        records[i				+ 1];
                    if (next.SourceType == RecordType.Link
                        && next.ModType == ChangeType.Added
                        && (next.CreationDateTime - current.CreationDateTime)
                        < TimeSpan.FromMilliseconds(200))
                    {
                        continue;
                    }
                }
            }

            result.Add(current);
        }

        return result;
    }

    /// <summary>
    /// Call this before drawing, and again to show another record. When changes is null, the full
    /// history is fetched through the main window, with -1 as the count.
    /// </summary>
    public void LoadChanges(Guid                        thoughtId, RecordType     category,
                                          List<ThoughtChangeRecord> changes = null)
    {
        // The category must be set before FilterChanges, which reads it.
        _category = category;

        _thoughtId = thoughtId;


        if (changes == null)
        {
            _changes =_mainWindow.GetThoughtChanges(thoughtId,-1, true).Item;
        }
        else
        {
            _changes = changes;
        }


        _changes = FilterChanges(_changes);

        // Reserves one row per change plus both margins. For example, 10 rows at 30 units with a
        // margin of 15 give 330.
        MinHeight                = _changes.Count * RowHeight + OuterMargin*2;


        // Fetches each distinct author once. OnDraw and GetUserName depend on these entries.
        foreach (Guid userId in _changes.Select(p=>p.UserId).Distinct())
        {
            User user = _mainWindow.GetUser(userId);
            _users[userId]=user;
        }

        // Triggers OnDraw with the newly loaded rows.
        base.QueueDraw();
    }
}
