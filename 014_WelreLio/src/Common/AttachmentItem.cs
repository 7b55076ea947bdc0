/*
 * Wraps an Attachment model for display, forwarding its identity and location properties and
 * pairing it with a caption. Text returns the override once one is set, and otherwise the base
 * caption. OriginalText always exposes the base caption. For external links, DisplayText shows
 * Location instead of the caption.
 */
using System;
using WelreLio.Common.Models;
using WelreLio.Core.Model;

namespace WelreLio.Common;

public class AttachmentItem
{
    private Attachment attachment;

    private string text;

    private string overrideText;

    /// <summary>
    /// Leaves attachment null, so the forwarding properties throw until Attachment is assigned.
    /// </summary>
    public AttachmentItem()
    {
    }

    public AttachmentItem(Attachment attachment, string text)
    {
        this.attachment = attachment;
        Text = text;
    }

    public Attachment Attachment
    {
        get
        {
            return attachment;
        }
        set
        {
            attachment = value;
        }
    }

    public AttachmentType Type => attachment.Type;

    public Guid Id => attachment.Id;

    public Guid SourceId => attachment.SourceId;

    public string Name => attachment.Name;

    public string Location => attachment.Location;

    public string DisplayText
    {
        get
        {
            if (Type != AttachmentType.ExternalLink)
            {
                return Text;
            }

            return Location;
        }
    }

    public Attachment.SourceKind SourceType => attachment.SourceType;

    public string Text
    {
        get
        {
            return overrideText ?? text;
        }
        // Changes only the base caption. An active override still wins until SetOverrideText(null)
        // is called.
        set
        {
            text = value;
        }
    }

    public string OriginalText => text;

    /// <summary>
    /// Passing null removes the override, so Text falls back to the base caption.
    /// </summary>
    public void SetOverrideText(string value)
    {
        overrideText = value;
    }

    /// <summary>
    /// Joins the attachment, its forwarded fields and the current Text (override included) between
    /// fixed separator pieces into one string.
    /// </summary>
    public override string ToString()
    {
        return string.Concat(Unscramble("¶¦\u009Epe}nzBl@O#*8:;\u000B\u0018IZÀüû÷þÌÆ××´ú", "¿ãùPOý\u001B¼\u009B^\u008Ag\u009ETI"), $"{Attachment}", Unscramble("ni\u0004..\0Q", "¶4½\u0099\u00A0"), $"{Type}", Unscramble("¾¹éÃ\u0093", "\u0085_\u0008¥"), $"{Id}", "\",\"SourceType\":\"",
            $"{SourceId}", Unscramble("\u008D\u0088á×Ð¡ö", "ä\u0019`CóÛF$yøñ\u0012"), Name, "\",\"Location\":\"", Location, Unscramble("FQ+\u0010óÿ÷þöÐÀÒ\u0083", "\u0014\u001DèP"), $"{SourceType}", "\",\"Text\":\"",
            Text, Unscramble("R", "ÝÐÅ\u009AC06¥íh"));
    }

    /// <summary>
    /// Same transform as the helpers in the sibling classes: XOR with (sum of key[0..3] + 7i) mod
    /// 255.
    /// </summary>
    private static string Unscramble(string value, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }

        return new string(array);
    }
}
