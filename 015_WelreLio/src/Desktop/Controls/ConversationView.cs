/*
 * Draws the change history of one conversation on an Xwt canvas as a table, with one row per
 * modification record. ReloadData must run before anything appears. It stores the conversation
 * type and id, gets and filters the records, sizes the canvas and caches each author's user
 * record, then queues a redraw. OnDraw splits the content width into columns by fixed ratios. It
 * fills each row from GetModIcon, GetModString, GetThoughtString and, when enabled, GetUserString
 * and the date and time cells. All of these branch on the ConversationType that ReloadData last
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.ClientEx;
using WelreLio.Data;
using WelreLio.Data.Dto;

namespace WelreLio.Desktop.Controls;

public class ConversationView : Canvas
{
    /// <summary>
    /// Assigned only in the constructor and used for every fetch: modifications, users and
    /// thoughts.
    /// </summary>
    private DataClient Client;
    /// <summary>
    /// When set, OnDraw adds an avatar image plus a name column to each row.
    /// </summary>
    private bool ShowAvatar = false;
    /// <summary>
    /// Despite the name, this flag adds the date and time columns and the gray separator lines, not
    /// a user name.
    /// </summary>
    private bool ShowUserName = false;

    private const double ItemMargin = 5d;

    private const double ColumnSpacing = 5d;

    private const double IconSize = 16d;

    private const double AvatarSize = 20d;

    private const double LineOverhang = 5d;

    /// <summary>
    /// The conversation id passed to ReloadData; GetThoughtString compares link endpoints against
    /// it to find the other endpoint.
    /// </summary>
    private Guid PickedThoughtId;

    /// <summary>
    /// Drives the filtering in FilterModifications and the branches that choose icons and texts, so
    /// it must be set before filtering.
    /// </summary>
    private EntityType ConversationType;

    /// <summary>
    /// Stays null until ReloadData runs, and OnDraw draws nothing while it is null.
    /// </summary>
    private List<Modification> Modifications;

    /// <summary>
    /// The column ratios are divided by mainWidth in OnDraw, so only their proportions count. With
    /// both flags on, mainWidth = 0.54 + 0.15 + 0.09 + 0.08 = 0.86, and the thought column gets
    /// 0.34 / 0.86, about 39.5% of contentWidth.
    /// </summary>
    private const double NameWidthRatio = 0.15;

    private const double ActionWidthRatio = 0.2;

    private const double ThoughtWidthRatio = 0.34;

    private const double TBDateWidthRatio = 0.09;

    private const double TimeWidthRatio = 0.08;

    /// <summary>
    /// Used both as the left/top inset in OnDraw and, doubled, as the extra height in MinHeight.
    /// </summary>
    public double ChatPadding = 15;

    /// <summary>
    /// Height of every row; ReloadData multiplies it by the row count to set MinHeight.
    /// </summary>
    public double ItemHeight = 30;

    /// <summary>
    /// Light gray used for the horizontal separator lines.
    /// </summary>
    private readonly Color PrimaryColor = new Color(0.75, 0.75, 0.75);

    /// <summary>
    /// Filled by ReloadData for every distinct UserId and never cleared. OnDraw and GetUserString
    /// index it directly, so any drawn record's user must be present. A null entry is shown as the
    /// raw id.
    /// </summary>
    private Dictionary<Guid, User> _users = new();

    /// <summary>
    /// Each icon path goes through Decode and is loaded once per instance at construction;
    /// GetModIcon picks among these fields.
    /// </summary>
    private Image NormalIcon = ImageLoader.LoadImage(Decode("ØûÿãÚÎßÓê\u008F·ª\u008B\u0093\u0081\u0085ÒMfs~ET\0}U0>>*&H,\0\u000FãêøúûËØ\u009DÊ¯¯", "vÝ÷@)D8"), true);

    private Image HistoryIcon = ImageLoader.LoadImage(Decode("¬hbLg}JD\u001F|Z5& 4\u0012G9\u001A\u001Fâéà´éÁÜÂÒ¶²ü\u009A\u0088\u0086\u0080\u0092\u0099`%bwG", "\u000C\u0017of\u0001 #Ï"), true);

    private Image CloseIcon = ImageLoader.LoadImage(Decode("", "[5Z\u0003ÂÔÙ<\u0013_"), true);

    private Image AlertIcon = ImageLoader.LoadImage(Decode("PTw8WU5OU0BAP1tJRztCQks8PD0/P0BBQVpKSkpYSks+Pz9KRERbSUlPPD08RUVGWElISUlJSUxHRkNERENFRkZLiZabIyMjWU9PW0tLTkZGRk9IR1pLS1JKSk9TUUpKSklMS1JKSFJNTE1ORkdJKSkpPz8/SElJ", "REREMzMzKystMzMzMzM0MTAwODg4OTc3Nzc4ODk1NTUzMzMzMTExJCQkMzMzMjIyKysrISEhQkJCMDAwMzMzMzMzMzQyMjIyMjIyLCwsLCwsLCwsKioqKioqICAgLy8vMTExKysrICAgMDAw"), true);

    private Image NewsIcon = ImageLoader.LoadImage(Decode("²\u0085\u0091¹qkxv1bHGP6& y\u0017\u0008\r\u0014\u001Fò¦ÇÿîÐÄÀÀî\u0083«¹¹\u0097\u008F\u0095Öpii", " pÃ\u0092£ªf\u0007o"), true);

    private Image AlertIcon1 = ImageLoader.LoadImage(Decode("vsDHxMTGxczx1+Dpvs/Ls8v57dPVz8/P0NDPws7P9OzI9dXl0tTU2dLT4tfX0M3P6djd0tXe0M3P0NDPAQEB/////zyWV8AAAAAQdFJOU///////////////////AOAjXRkAAACiSURBVHja7M/dDYJQDAVgPq9mBri7/6bWYBRa76NNE8/3whfS/kEBBQwaw0EIKLQEBJSAgBJQAgpKQEEJKCgBBSWgwP43GE4CylChD48S0BcqQYVBGCqAYb5+BswHtQuAea928BLcbtUOAIs/8TwSmC6CTwBUHvRWAeaD3jLAdjZ8BqDyYLS2rwD3h8gDwGYZeQFE0WgXcBomuwCeRGYXQJbN7gLI8/ndACP352FlAcRxWgUmvCH8wL8wC1z/C+ACFwzFl1uAAQCR1ZMqxhR0oAAAAABJRU5ErkJggg==", "$ÎÛ\u0080#4\u0014\u000CµÄa£n;\u0003m"), true);

    private Image PaneIcon = ImageLoader.LoadImage(Decode("ßúüâÕÏÜÒí\u008E´«´\u0092\u0082\u0084ÕJgp\u007FzU\u0003|R1=?%'K \u001A\u0014êíë¸íÊÌ", "üYÑc²%F\u001F\u0080}"), true);

    private Image TextIcon = ImageLoader.LoadImage(Decode("ùÜÞ\u0080»±¾°Ë¨\u0096\u0089i}\u007Fg0lAR]$;a\u001E4\u0017\u001F\u001D\u000Bù©ÀúèÆ\u0084ÁÖØ", "\u0015\u0003\u00A0ôA}ß"), true);

    private Image AlertIcon2 = ImageLoader.LoadImage(Decode("KNHvI# >y\u001A\0\u001F\u0018\u000Eîø¡ßðÅÌ×Êî\u008F§¦¨\u008C\u0098\u0088ÖRbcpqAOC][h=:<", "Ý(ÀXl¨Îé"), true);

    private Image LinkIcon = ImageLoader.LoadImage(Decode("", "Tè±¨hA½4\u0007"), true);

    /// <summary>
    /// Sets the conversation type first, because FilterModifications depends on it.
    /// </summary>
    public void ReloadData(Guid conversationId, EntityType type, List<Modification> modifications = null)
    {
        ConversationType = type;
        PickedThoughtId = conversationId;
        // With no list supplied, the records are fetched through the client and the result's Item
        // is taken.
        if (modifications == null)
        {
            Modifications = Client.GetModificationsByConversation(conversationId, -1, true).Item;
        }
        else
        {
            Modifications = modifications;
        }

        Modifications = FilterModifications(Modifications);

        // For example, 10 rows give 10 * 30 + 15 * 2 = 330.
        MinHeight = Modifications.Count * ItemHeight + ChatPadding * 2;

        // Distinct ids mean each author is fetched only once per reload.
        Guid[] userIds = Modifications.Select((x) => x.UserId).Distinct().ToArray();

        foreach (Guid userId in userIds)
        {
            User user = Client.GetUser(userId);
            _users[userId] = user;
        }

        // Requests a repaint so OnDraw picks up the new list.
        QueueDraw();

    }

    /// <summary>
    /// The width is kept in WidthRequest, which OnDraw reads to lay out columns; nothing is drawn
    /// until ReloadData supplies data.
    /// </summary>
    public ConversationView(bool showAvatar, bool showUserName, DataClient client, double width, Color backgroundColor)
    {
        ShowAvatar = showAvatar;
        ShowUserName = showUserName;
        Client = client;
        WidthRequest = width;
        BackgroundColor = backgroundColor;
    }

    protected override void OnDraw(Context ctx, Rectangle dirtyRect)
    {
        if (Modifications == null)
        {
            return;
        }
        ctx.SetColor(Constants.BlackColor);

        double curY = ChatPadding;

        // Usable width inside the padding on both sides; separator lines extend 5 past it on each
        // side.
        double curW = WidthRequest - ChatPadding * 2;

        // 21 is the icon column, IconSize 16 plus a 5 gap, which is always drawn.
        double contentWidth = curW - 21;

        if (ShowAvatar)
        {
            // 25 is the avatar, AvatarSize 20 plus a 5 gap.
            contentWidth -= 25;
        }

        // 0.54 is ActionWidthRatio plus ThoughtWidthRatio, the two text columns always shown.
        double mainWidth = 0.54;
        if (ShowAvatar)
        {
            mainWidth += NameWidthRatio;
        }
        if (ShowUserName)
        {
            mainWidth += TBDateWidthRatio + TimeWidthRatio;
        }

        // One layout is reused for every cell, with only Text and Width changed between draws; it
        // is disposed after the last row.
        using (TextLayout layout = new TextLayout(this))
        {
            layout.Font = layout.Font.WithSize(12);
            layout.Trimming = TextTrimming.WordElipsis;

            // A fixed sample text is measured once to get the line height. The layout height is
            // pinned to it, and y centres text in a row: a 16 high line gives (30 - 16) / 2 = 7.
            layout.Text = Decode("Ajw7KEYuECg=", "\u0008\\È+äÃ");
            double labelHeight = layout.GetSize().Height;
            layout.Height = labelHeight;
            double y = (ItemHeight - labelHeight) / 2;

            // With no records, a separator and a centred localized message fill one row instead of
            // the table.
            if (Modifications.Count == 0)
            {
                ctx.SetColor(PrimaryColor);
                ctx.MoveTo(ChatPadding - 5, curY + 0.5);
                ctx.LineTo(ChatPadding + curW + 5, curY + 0.5);
                ctx.Stroke();
                ctx.SetColor(Constants.BlackColor);
                layout.Text = LocalText.GetString(Decode("çÞÜÖ\u00A0¤·º\u0096\u0080\u009F\u0099ÐHb\\rQ]_EG\u0004:23\r\t\r\u001A\u0018", "{xEq\u0011n.úÔSî"), 0, false);
                var w = layout.GetSize().Width;
                ctx.DrawTextLayout(layout, (WidthRequest - w) / 2, curY + y);
                curY += ItemHeight;
            }

            // Holds the previous row's date text so a separator is drawn only when the date
            // changes; being null, it forces a line above the first row.
            string preDate = null;
            foreach (Modification mod in Modifications)
            {
                // Running x position, advanced past each column as it is drawn.
                double curW1 = ChatPadding;

                if (ShowAvatar)
                {
                    double x1 = curW1 + AvatarSize + 5;
                    // The avatar comes from a cache keyed by the user record, with QueueDraw
                    // passed as a callback.
                    ctx.DrawImage(Imaging.AvatarCache.GetCachedBitmap(_users[mod.UserId], () => QueueDraw()),
                                curW1, curY + (ItemHeight - AvatarSize) / 2, AvatarSize, AvatarSize, 1);
                    curW1 = x1;


                    // Each column's right edge is its ratio share of contentWidth; the text width
                    // leaves a 5 gap before the next column.
                    double x = curW1 + contentWidth * NameWidthRatio / mainWidth;
                    double w = x - curW1 - 5;
                    layout.Text = GetUserString(mod);
                    layout.Width = w;
                    ctx.DrawTextLayout(layout, curW1, curY + y);
                    curW1 = x;
                }

                {
                    double x1 = curW1 + IconSize + 5;
                    ctx.DrawImage(GetModIcon(mod), curW1, curY + (ItemHeight - IconSize) / 2, IconSize, IconSize, 1);
                    curW1 = x1;
                }

                {
                    double x = curW1 + contentWidth * ActionWidthRatio / mainWidth;
                    double w = x - curW1 - 5;
                    layout.Text = GetModString(mod);
                    layout.Width = w;
                    ctx.DrawTextLayout(layout, curW1, curY + y);
                    curW1 = x;
                }

                {
                    // The thought column loses its 5 gap only when date and time columns follow
                    // it.
                    double x = curW1 + contentWidth * ThoughtWidthRatio / mainWidth;
                    double w = x - curW1;
                    if (ShowUserName)
                    {
                        w -= 5;
                    }
                    layout.Text = GetThoughtString(mod);
                    layout.Width = w;
                    ctx.DrawTextLayout(layout, curW1, curY + y);
                    curW1 = x;
                }

                if (ShowUserName)
                {
                    double x = curW1 + contentWidth * TBDateWidthRatio / mainWidth;
                    double w = x - curW1 - 5;

                    string sDateStr = DateHelper.FormatDate(mod.CreationDateTime.ToLocalTime(), false);
                    // Changes of the local date, not of the time, start a new visual group.
                    if (preDate != sDateStr)
                    {
                        ctx.SetColor(PrimaryColor);
                        ctx.MoveTo(ChatPadding - 5, curY + 0.5);
                        ctx.LineTo(ChatPadding + curW + 5, curY + 0.5);
                        ctx.Stroke();
                        ctx.SetColor(Constants.BlackColor);
                    }

                    layout.Text = sDateStr;
                    // A width of -1 lets the layout measure the natural text width, which then
                    // right-aligns the date inside the column.
                    layout.Width = -1;
                    var w1 = layout.GetSize().Width;
                    ctx.DrawTextLayout(layout, curW1 + (w - w1), curY + y);
                    preDate = sDateStr;

                    curW1 = x;
                }

                if (ShowUserName)
                {
                    double x = curW1 + contentWidth * TimeWidthRatio / mainWidth;
                    double w = x - curW1;

                    // The half-pixel offsets keep the 1 px stroke sharp. The rectangle is inset 6
                    // px top and bottom, which leaves 18 px in a 30 high row.
                    ctx.RoundRectangle(curW1 + 0.5, curY + 6.5, w - 1, ItemHeight - 12, 5);
                    var back = GetBackColor(mod.CreationDateTime.ToLocalTime());
                    ctx.SetColor(back);
                    ctx.FillPreserve();
                    ctx.SetColor(Colors.Gray);
                    ctx.Stroke();

                    // Treats a background whose channels sum below 2 as dark and draws white text
                    // on it. At hour 3 the fill is (0.455, 0.35, 0.35), sum 1.155, so the text is
                    // white; at hour 12 it is white, so the text is black.
                    var dark = (back.Red + back.Green + back.Blue < 2);

                    layout.Text = LocalText.FormatTime(mod.CreationDateTime.ToLocalTime(), false, false, true, false);
                    layout.Width = -1;
                    var w1 = layout.GetSize().Width;
                    ctx.SetColor(dark ? Colors.White : Colors.Black);
                    ctx.DrawTextLayout(layout, curW1 + (w - w1) / 2, curY + y);
                    ctx.SetColor(Constants.BlackColor);

                    curW1 = x;
                }

                curY += ItemHeight;
            }
            // Closes the table with a line under the last row.
            if (ShowUserName)
            {
                ctx.SetColor(PrimaryColor);
                ctx.MoveTo(ChatPadding - 5, curY + 0.5);
                ctx.LineTo(ChatPadding + curW + 5, curY + 0.5);
                ctx.Stroke();
                ctx.SetColor(Constants.BlackColor);
            }
        }
    }

    /// <summary>
    /// The current user gets a fixed label. Other users get first and last name when a first name
    /// exists, otherwise the username. A missing user record falls back to the id text.
    /// </summary>
    private String GetUserString(Modification mod)
    {
        if (mod.UserId == ClientState.Current.UserId)
            return Decode("Ascii85:<V0K&", "C4DAMahbGK");

        User user = _users[mod.UserId];
        if (user == null)
        {
            return mod.UserId.ToString();
        }
        else
        {
            if (!string.IsNullOrEmpty(user.FirstName))
            {
                return user.FirstName + Decode("é", "BGQCBBC") + user.LastName;
            }
            else
            {
                return user.Username;
            }
        }
    }

    /// <summary>
    /// Only the whole hour is passed on, so the tint changes in hourly steps.
    /// </summary>
    private Color GetBackColor(DateTime time)
    {
        return GetBackColor(time.TimeOfDay.Hours);
    }

    /// <summary>
    /// Four six-hour ramps: black at midnight, a red-leaning gray (a1, a, a) at 6, white at 12, a
    /// blue-leaning gray at 18, back to black. a1 = 0.3 * 0.7 + 0.7 = 0.91, so hour 9 gives (0.955,
    /// 0.85, 0.85).
    /// </summary>
    private Color GetBackColor(double hour)
    {
        double hei = 1;
        double low = 0;
        double a = 0.7;
        double a1 = (hei - a) * 0.7 + a;

        if (hour < 6)
        {
            return LinearGradient(new Color(low, low, low), new Color(a1, a, a), hour / 6f);
        }

        if (hour < 12)
        {
            return LinearGradient(new Color(a1, a, a), new Color(hei, hei, hei), (hour - 6) / 6f);
        }

        if (hour < 18)
        {
            return LinearGradient(new Color(hei, hei, hei), new Color(a, a, a1), (hour - 12) / 6f);
        }

        return LinearGradient(new Color(a, a, a1), new Color(low, low, low), (hour - 18) / 6f);
    }

    /// <summary>
    /// Mixes each channel linearly: ratio 0 returns c1, ratio 1 returns c2 and 0.5 the midpoint.
    /// </summary>
    private Color LinearGradient(Color c1, Color c2, double ratio)
    {
        return new Color(c1.Red * (1 - ratio) + c2.Red * ratio
                , c1.Green * (1 - ratio) + c2.Green * ratio
                , c1.Blue * (1 - ratio) + c2.Blue * ratio
            );
    }

    /// <summary>
    /// The checks run in priority order. Note records in thought or link conversations return
    /// before the switch: text-like types get TextIcon, the rest NormalIcon. Link records in
    /// thought conversations then get PaneIcon, and only the remaining cases are mapped by ModType.
    /// </summary>
    private Image GetModIcon(Modification modification)
    {
        if (ConversationType == EntityType.Thought || ConversationType == EntityType.Link)
        {
            if (modification.SourceType == EntityType.Note)
            {
                if (modification.ModType == Modification.ModificationType.TextAnswer || modification.ModType == Modification.ModificationType.TextQuestion
                || modification.ModType == Modification.ModificationType.TextReverseAnswer
                || modification.ModType == Modification.ModificationType.TextReverseTalk
                || modification.ModType == Modification.ModificationType.TextTalk
                || modification.ModType == Modification.ModificationType.TextUrl
                || modification.ModType == Modification.ModificationType.TextUrlTitle || modification.ModType == Modification.ModificationType.Voice
                 || modification.ModType == Modification.ModificationType.TextLocation)
                    return TextIcon;
                else
                    return NormalIcon;
            }
        }

        if (ConversationType == EntityType.Thought && modification.SourceType == EntityType.Link)
        {
            return PaneIcon;
        }
        switch (modification.ModType)
        {
            case Modification.ModificationType.Deleted:
                return NewsIcon;
            case Modification.ModificationType.AttachmentAdded:
                return AlertIcon1;
            case Modification.ModificationType.AttachmentRemoved:
                return AlertIcon2;
            case Modification.ModificationType.Created:
                return AlertIcon;
            case Modification.ModificationType.ThoughtAdded:
                return CloseIcon;
            case Modification.ModificationType.LinkCreated:
            case Modification.ModificationType.LinkUpdated:
                return LinkIcon;
            default:
                return HistoryIcon;
        }
    }

    /// <summary>
    /// XORs each char with (seed + i * 7) % 255, where seed is the first four key chars summed and
    /// truncated to 16 bits. The key needs at least four chars, and the mask advances by 7 per
    /// position, so index 2 uses (seed + 14) % 255.
    /// </summary>
    private static string Decode(string value, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// Link records in a thought conversation and note records in thought or link conversations get
    /// localized texts for specific types. For link updates the text depends on whether the new
    /// value is empty, the old value is empty, or both are set. Any other case falls back to the
    /// record's own type string.
    /// </summary>
    private String GetModString(Modification modification)
    {
        if (ConversationType == EntityType.Thought && modification.SourceType == EntityType.Link)
        {
            if (modification.ModType == Modification.ModificationType.Created)
            {
                return LocalText.GetString(Decode("ô¯£§³µ\u0080\u008B\u0085\u0091oi YuMAT\\", "<IWÜ"), 0, false);
            }
            if (modification.ModType == Modification.ModificationType.Deleted)
            {
                return LocalText.GetString(Decode("f]])!'6=\u0017\u0003\u001E\u0016QÓãøòÌÂÕÓ", "u\u00A0\n\u000BÎeÞP"), 0, false);
            }
            if (modification.ModType == Modification.ModificationType.Updated)
            {
                if (string.IsNullOrEmpty(modification.NewValue))
                {
                    return LocalText.GetString(Decode("Ascii85:<V5YVh", "ClIFMh.uCF["), 0, false);
                }
                if (string.IsNullOrEmpty(modification.OldValue))
                {
                    return LocalText.GetString(Decode("Ascii85:<V5YTL", "Ç¸]\u0008\r"), 0, false);
                }
                return LocalText.GetString(Decode("Ascii85:<V5YVL", "FskmFi.HsG"), 0, false);
            }
        }

        if ((ConversationType == EntityType.Thought || ConversationType == EntityType.Link) &&
            modification.SourceType == EntityType.Note)
        {
            if (modification.ModType == Modification.ModificationType.Created)
            {
                return LocalText.GetString(Decode("Ascii85:<W#6t", "Ã\u00972¶;\u001EÞ"), 0, false);
            }
            if (modification.ModType == Modification.ModificationType.Deleted)
            {
                return LocalText.GetString(Decode("<\u0017\u001BïëýøÃÝÙØÐë\u009E¶·\u008E\u009E\u008A\u0092¼qxryIEJXI", "\u0087¤Pô\""), 0, false);
            }
            if (modification.ModType == Modification.ModificationType.Updated)
            {
                return LocalText.GetString(Decode("Ascii85:<W#6`", "NfKA.hVL(/)O"), 0, false);
            }
            if (modification.ModType == Modification.ModificationType.ModificationByLink)
            {
                return LocalText.GetString(Decode("Ascii85:<W#6t", "Ó!äqUÒKÚ"), 0, false);
            }
        }

        return modification.GetModTypeString();
    }

    /// <summary>
    /// For a link record in a thought conversation, shows the link text joined with the name of
    /// whichever endpoint is not PickedThoughtId. That name is loaded as of the record's time, then
    /// from the thought's current state if that fails, and finally from a localized placeholder.
    /// </summary>
    private String GetThoughtString(Modification modification)
    {
        if (ConversationType == EntityType.Thought && modification.SourceType == EntityType.Link)
        {
            var a = modification.GetRealText();
            string b;
            if (modification.ExtraAId == PickedThoughtId)
                b = Client.LoadThought(modification.ExtraBId, modification.CreationDateTime).Item;
            else
                b = Client.LoadThought(modification.ExtraAId, modification.CreationDateTime).Item;

            if (b == null)
            {
                Thought t;
                if (modification.ExtraAId == PickedThoughtId)
                    t = Client.GetThought(modification.ExtraBId).Thought;
                else
                    t = Client.GetThought(modification.ExtraAId).Thought;
                if (t != null)
                {
                    b = Decode("6", "35j!")
                    + WelreLio.UICommon.Helpers.HighAndLow(t.Name)
                    + Decode("@", "Äi5¹v;\u0095A\u0083^4!©");
                }
                else
                {
                    b = Decode("E", "\n¿¤¯Ãâ3t¾")
                    + LocalText.GetString(Decode("-\u0008\n\u001C\u001AêéðìöÉÃ\u009Aÿ§¥µ£»\u0081¸\u009B\u0095wnxcPDAV", "dT/W"), 0, false)
                    + Decode("\u0088", "ßZ1jÙ\u0003\u0018");
                }
            }
            // Applied to every path's result before joining; the joined form appears only when
            // both parts are non-empty.
            b = WelreLio.UICommon.Helpers.HighAndLow(b);

            if (!string.IsNullOrEmpty(a) && !string.IsNullOrEmpty(b))
                return a + Decode("#6", "\u001Eñ\u001Aä?kDñ£ãÌH\u0089") + b;
            else if (!string.IsNullOrEmpty(a))
                return a;
            else
                return b;
        }
        return modification.GetRealText();
    }

    /// <summary>
    /// Walks by index so neighbours can be inspected. Records with an empty UserId are dropped
    /// everywhere.
    /// </summary>
    private List<Modification> FilterModifications(List<Modification> modifications)
    {
        List<Modification> results = new();
        Modification preaddmod = null;
        var c = modifications.ToArray();
        for (int i = 0; i < c.Length; i++)
        {
            var mod = c[i];
            // Taken from the unfiltered array, so a dropped predecessor still counts.
            var lastmod = i > 0 ? c[i-1] : null;
            if (mod.UserId != Guid.Empty)
            {
                if (ConversationType == EntityType.Thought)
                {
                    // In thought conversations the record right after a ThoughtAdded is hidden.
                    if (lastmod != null && lastmod.ModType == Modification.ModificationType.ThoughtAdded)
                        continue;
                    if (mod.ModType == Modification.ModificationType.ThoughtAdded)
                    {
                        // A ThoughtAdded within 200 ms of the last remembered one copies its
                        // OldValue into that earlier record, which is already in results, and is
                        // dropped. Resetting the marker stops a third one from merging into the
                        // same record.
                        if (preaddmod != null && (mod.CreationDateTime - preaddmod.CreationDateTime) < new TimeSpan(0, 0, 0, 0, 200))
                        {
                            preaddmod.OldValue = mod.OldValue;
                            preaddmod = null;
                            continue;
                        }

                        preaddmod = mod;
                    }
                }
                // A ModificationByLink2 directly followed within 200 ms by a note Created record
                // is dropped, and the Created record is kept. For example, entries at t and t +
                // 150 ms keep only the second.
                if (mod.ModType == Modification.ModificationType.ModificationByLink2 && c.Length > i+1)
                {
                    var next = c[i + 1];
                    if (next.SourceType == EntityType.Note &&
                        next.ModType == Modification.ModificationType.Created &&
                        next.CreationDateTime - mod.CreationDateTime < new TimeSpan(0, 0, 0, 0, 200))
                    {
                        continue;
                    }
                }

                // The same rule applies to note-sourced ModificationByLink records, so each such
                // link step collapses into the note creation that follows it.
                if (mod.SourceType == EntityType.Note && mod.ModType == Modification.ModificationType.ModificationByLink && c.Length > i + 1)
                {
                    var next = c[i + 1];
                    if (next.SourceType == EntityType.Note &&
                        next.ModType == Modification.ModificationType.Created &&
                        next.CreationDateTime - mod.CreationDateTime < new TimeSpan(0, 0, 0, 0, 200))
                    {
                        continue;
                    }
                }

                results.Add(mod);
            }
        }
        return results;
    }
}
