/*
 * Wraps an Attachment with a file name and an optional file-name override, and passes type, ids,
 * name, location and source kind straight through from the wrapped attachment. FileName returns
 * the override once SetFileNameOverride has set one, while OriginalFileName always returns the
 * name given to the constructor or the FileName setter. DisplayLocation shows the location for URL
 * attachments and the effective file name for all other types.
 */
using WelreLio.Search.Model;
using AttachmentType = WelreLio.Core.Model.AttachmentType;

namespace WelreLio.Search;

public class AttachmentInfo
{
    private Attachment attachment;

    private string fileName;

    private string fileNameOverride;

    public Attachment Attachment
    {
        get => attachment;
        set => attachment = value;
    }

    /// <summary>
    /// These pass-through properties read the wrapped attachment directly, so Attachment must be
    /// set first; after the parameterless constructor they throw NullReferenceException until it
    /// is.
    /// </summary>
    public AttachmentType Type => attachment.Type;

    public Guid Id => attachment.Id;

    public Guid SourceId => attachment.SourceId;

    public string Name => attachment.Name;

    public string Location => attachment.Location;

    public string DisplayLocation => Type == AttachmentType.Url
        ? Location
        : FileName;

    public Attachment.SourceKind SourceType => attachment.SourceType;

    public string FileName
    {
        // Setting FileName never clears an override: after SetFileNameOverride("b"), assigning
        // FileName = "c" still reads back "b", while OriginalFileName gives "c". Passing null to
        // SetFileNameOverride brings back the plain name.
        get => fileNameOverride ?? fileName;
        set => fileName = value;
    }

    public string OriginalFileName => fileName;

    public AttachmentInfo()
    {
    }

    public AttachmentInfo(Attachment attachment, string fileName)
    {
        this.attachment = attachment;
        FileName = fileName;
    }

    public void SetFileNameOverride(string fileName)
    {
        fileNameOverride = fileName;
    }

    public override string ToString()
    {
        return
            Decode("LL@_\\V7-+\u0017)\u0010\n\u0011\u0011íâàá¦\u0083ëÅÌÞ¥¥¹¾\u008C\u009DÍ", ">\u0013Pu\u0086ýZé1:'")
            + Attachment + Decode("Ü×ª\u007F}q&", "´\u0002B÷¹w\u0003>òûÍ¡") + Type
            + Decode("²\u0085å×\u0087", "üÂ*´±\u0086|y")
            + Id + Decode("", "á+Éyè\u0015")
            + SourceId + Decode("", "áéA&$s\u000E6È") +
            Name + Decode("±\u0084çÝÚ¡³§º²Þ", "Üq\u0087Ç\u00861lJLå~") + Location +
            Decode("\u00AD¨ÜùèÖÈ×í¹·«è", "·\u0018\u000B¦}vªY¦\u0082\na\u0004Ò.") +
            SourceType + Decode("", "H}\u0008`\u008Aðâ") + FileName +
            Decode("1", "¦\u000B\u008C.");
    }

    /// <summary>
    /// Each character is XORed with (s + 7i) mod 255, where s is the sum of the key's first four
    /// characters and i is the character's position, so the key needs at least four characters. For
    /// example, with s = 100 the character at index 2 is XORed with 114.
    /// </summary>
    private static string Decode(string encoded,
        string key)
    {
        var c = (char)(key[0] + key[1] + key[2] +
                       key[3]);
        var array = encoded.ToCharArray();
        for (var i = 0; i < array.Length; i++) array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        return new string(array);
    }
}
