/*
 * Maps an attachment to a string made of a fixed prefix and the path of an icon image on disk. Web
 * links can use a stored favicon file directly. Otherwise the attachment gets a key: a web-link
 * kind, placeholder, folder, or the Location's file extension. The first request for a key renders
 * a 64-pixel icon through AttachmentHelper and saves it with ImageFileWriter under the cache path;
 * later requests reuse that saved path from a static, lock-guarded dictionary.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio.NoteElements;

public class AttachmentIconCache
{
    private static object _cacheLock = new object();

    /// <summary>
    /// Maps an icon key to its saved file path; it is static, so every caller shares it for the
    /// process lifetime, and entries are never removed.
    /// </summary>
    private static readonly Dictionary<string, string> _iconPathsByKey = new Dictionary<string, string>();

    public static string GetIconUri(WelreLio.Model.Attachment attachment)
    {
        string iconPath;
        string key;
        if (attachment.Type == WelreLio.Model.AttachmentDefinitions.AttachmentType.WebLink)
        {
            if (attachment.Location.StartsWith(DecodeString("ÍÆÇÙÈ¬ð", "¦ôAÃñ")))
            {
                key = DecodeString("Û\u0090de\u007FnN", "");
            }
            else
            {
                iconPath = ClientServices.Paths.GetFaviconPath(WelreLio.Web.UrlUtilities.GetHost(attachment.Location));
                // An existing favicon is returned without touching the cache, so it is never
                // stored under a key.
                if (File.Exists(iconPath))
                {
                    return DecodeString("", "") + iconPath;
                }
                key = DecodeString("À\u0081\u0089o", "m\u0012/?\u008Dø");
            }
        }
        else if (attachment.Type == WelreLio.Model.AttachmentDefinitions.AttachmentType.Placeholder)
        {
            key = DecodeString("9xCE", "þMõÑR\u0097È ¬f%di\u0016");
        }
        else if (attachment.Type == WelreLio.Model.AttachmentDefinitions.AttachmentType.InternalFolder || attachment.Type == WelreLio.Model.AttachmentDefinitions.AttachmentType.ExternalFolder || attachment.Type == WelreLio.Model.AttachmentDefinitions.AttachmentType.LinkedFolder)
        {
            key = DecodeString("±ÅÅÝÜÚ´", "\u0098N7~¦H");
        }
        else
        {
            // Any other type is keyed by its extension, so all files with one extension share the
            // icon of whichever attachment requested it first.
            key = Path.GetExtension(attachment.Location);
        }
        // The check and the insert happen under one lock, so two threads asking for a new key
        // cannot both render the icon and Add it, which would throw on the duplicate.
        lock (_cacheLock)
        {
            if (_iconPathsByKey.Keys.Contains(key))
            {
                iconPath = _iconPathsByKey[key];
            }
            else
            {
                // A matching leading character is stripped before the key becomes part of the
                // cache file name.
                string extension = ((!key.StartsWith(DecodeString("$", "8µ'ôy\u0012}\u001FÝê>¿("))) ? key : key.Substring(1));
                string targetPath = ClientServices.Paths.GetCacheFilePath(DecodeString("", "") + extension);
                iconPath = ImageFileWriter.Save(AttachmentHelper.GetAttachmentIcon(attachment, 64), targetPath, -1);
                _iconPathsByKey.Add(key, iconPath);
            }
        }
        return DecodeString("", "Ê\u0015jI°¬ÒfqJ\u0096") + iconPath;
    }

    /// <summary>
    /// Same routine as in AttachmentDetailsCanvas: each character is XORed with (seed + 7·i) mod
    /// 255, and the key needs at least four characters.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = encoded.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
