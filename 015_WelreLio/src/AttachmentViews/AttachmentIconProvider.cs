/*
 * Turns an attachment into an icon URI string. Web links use an already-cached favicon file
 * directly when one exists; otherwise web links, notes and folder kinds each map to a fixed key,
 * and any other attachment is keyed by its file extension. The first time a key is seen, an icon
 * is rendered at 64 pixels, saved as a PNG in the icon cache directory, and its path is stored in
 * a static dictionary so later calls reuse it. The dictionary is shared across all callers and
 * guarded by one lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Model;

namespace WelreLio.AttachmentViews
{
    public class AttachmentIconProvider
    {
        /// <summary>
        /// Guards iconCache, so the lookup, render and insert run as one step and two threads
        /// cannot both add the same key.
        /// </summary>
        private static object cacheLock = new object();

        private static readonly Dictionary<string, string> iconCache = new Dictionary<string, string>();

        public static string GetIconUri(Attachment attachment)
        {
            string key = string.Empty;
            if (attachment.Type == AttachmentInfo.AttachmentType.WebLink)
            {
                if (attachment.Location.StartsWith(DecodeString("vC@\\CQ\u007F", "'Ð±q\u0084i×V")))
                {
                    key = DecodeString("", "*f\u0013!Ù=î");
                }
                else
                {
                    string favIconPath = Platform.AppPaths.GetCacheFilePath(WelreLio.Web.FavIcons.GetCacheFileName(attachment.Location));
                    // A favicon already on disk takes precedence and skips the key cache, so each
                    // such link returns its own file path.
                    if (File.Exists(favIconPath))
                    {
                        return DecodeString("", "¨ñÂ,\u000B\u0018") + favIconPath;
                    }

                    key = DecodeString("\u001455\"", "oT=8â¿\u0086");
                }
            }
            else if (attachment.Type == AttachmentInfo.AttachmentType.Note)
            {
                key = DecodeString("g293", "Ã¥L\u0094È");
            }
            else if (attachment.Type == AttachmentInfo.AttachmentType.ExternalFolder || attachment.Type == AttachmentInfo.AttachmentType.InternalFolder || attachment.Type == AttachmentInfo.AttachmentType.FolderShortcut)
            {
                key = DecodeString("", "ÛFfÒz÷\u0099¿s¹.è)");
            }
            else
            {
                // Files fall back to their extension, so all attachments with the same extension
                // share one icon. A path with no extension gives an empty key.
                key = Path.GetExtension(attachment.Location);
            }

            lock (cacheLock)
            {
                string iconUri;
                if (iconCache.Keys.Contains(key))
                {
                    iconUri = iconCache[key];
                }
                else
                {
                    // Drops one leading character when present before building the cache file
                    // name.
                    string extension = ((!key.StartsWith(DecodeString("\u009A", "ÕiÅ¯Æ®H0l"))) ? key : key.Substring(1));
                    string iconPath = Platform.AppPaths.GetIconCacheFilePath(DecodeString("ÏÎÛÕ\u009D", "") + extension);
                    // The icon is rendered from this attachment but stored under the key, so the
                    // first attachment seen for a key sets the icon for all later ones.
                    iconUri = ImageFiles.SavePng(AttachmentActions.GetIcon(attachment, 64), iconPath, -1);
                    iconCache.Add(key, iconUri);
                }

                return DecodeString("Ü¨¤ªìòË", "\ue1ff") + iconUri;
            }
        }

        /// <summary>
        /// XORs each character with (sum of the first four key characters + 7 × index) mod 255. For
        /// example, a key sum of 300 gives masks 45, 52 and 59 at positions 0, 1 and 2.
        /// </summary>
        private static string DecodeString(string value, string key)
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
}
