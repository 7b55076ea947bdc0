/*
 * Turns a link ending in Constants.IMG_EXT into an entry path from the client service, then checks
 * for that file or deletes it. The lookup name joins the parent directory name, cut to eight
 * characters, with the file name before the extension.
 */
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Client;

namespace WelreLio.Common
{
    public static class References
    {
        public static bool IsRefPath(string p)
        {
            return p.EndsWith(Constants.IMG_EXT);
        }

        public static bool IsRef(string path)
        {
            return File.Exists(GetRefPath(path));
        }

        public static string GetRefPath(string link)
        {
            if (!IsRefPath(link))
            {
                return link;
            }

            var fn = Path.GetFileName(link);
            var we = Directory.GetParent(link).Name;
            // For example, a parent directory "abcdefghij" with file "photo" plus IMG_EXT gives
            // Path.Combine("abcdefgh", "photo").
            if (we.Length > 8)
            {
                we = we.Remove(8);
            }

            // IndexOf finds the first match, so anything after it is dropped too.
            var index = fn.IndexOf(Constants.IMG_EXT);
            if (index == -1)
            {
                return null;
            }
            fn = Path.Combine(we, fn.Remove(index));
            return App.Services.Get<IClientService>().GetEntryPath(fn);
        }

        public static bool DeleteFile(string p)
        {
            if (!IsRefPath(p) || !File.Exists(GetRefPath(p)))
            {
                return false;
            }
            File.Delete(GetRefPath(p));
            // Success means the resolved file no longer exists after the delete.
            return !File.Exists(GetRefPath(p));
        }
    }
}
