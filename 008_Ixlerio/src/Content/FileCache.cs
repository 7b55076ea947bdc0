/*
 * A single shared cache of CachedFileEntry objects, keyed by a root and path joined with forward
 * slashes. Get returns the stored entry for a key or creates one, and marks it used with Touch
 * either way. The private constructor starts a background task that releases entries left idle too
 * long, and Invalidate releases every entry under a given key prefix. Every read or change of the
 * dictionary happens while holding syncRoot, so lookups, the expiry scan and invalidation never
 * overlap.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;

namespace Ixlerio.Content
{
    public class FileCache
    {
        /// <summary>
        /// Maps normalized keys from BuildKey to entries; entries are released in place and never
        /// removed here.
        /// </summary>
        private Dictionary<string, CachedFileEntry> entries = new Dictionary<string, CachedFileEntry>();

        private object syncRoot = new object();

        private static readonly WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger Log = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(Decode("Gv`@\u0006bYY!'|\u0012\u0005\u001D\u000F<\u0011âíôÕþÈÌÓÞ°", "Gaêx¨V"));

        /// <summary>
        /// Built when the type is first used, so the expiry task starts then and runs for the life
        /// of the process.
        /// </summary>
        public static readonly FileCache Instance = new FileCache();

        public CachedFileEntry Get(string path, string root)
        {
            // A null path is logged and answered with null before any key is built.
            if (path == null)
            {
                Log.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("ÕüÔîÃÔÛ¦\u008C¾ª\u009E\u0082\u0089\u0086\u009Epy1jzEH]M'-p6~\u0017\t\u0002\u000Fäûû¶ûËÙ\u0092Øà©»¹°Ã\u008B\u0095\u009Crb}f2\u0003cVVP4$:<L", "é\u0090ì+øW\u008BîT\u0015Ä,ÆI½"), Array.Empty<object>()), 29);
                return null;
            }
            lock (syncRoot)
            {
                // Lookups keep any suffix in the path (trimSuffix false), so each distinct path
                // gets its own entry.
                string key = BuildKey(root, path, false);
                if (entries.ContainsKey(key))
                {
                    entries[key].Touch();
                    return entries[key];
                }
                CachedFileEntry entry = new CachedFileEntry(path, root);
                entry.Touch();
                entries[key] = entry;
                return entry;
            }
        }

        /// <summary>
        /// Replacing backslashes in both root and path makes "a\b" and "a/b" produce the same key.
        /// When trimSuffix is true and the path contains a marker, the path is cut at a marker
        /// index first. This yields a shorter key, which Invalidate uses as a prefix.
        /// </summary>
        private string BuildKey(string root, string path, bool trimSuffix = false)
        {
            if (trimSuffix && path.Contains(Decode("I", "¥Ät\u008B¹vU4")))
            {
                path = path.Remove(path.IndexOf(Decode("\u0095", "")));
            }
            // With an empty or null root, the key is just the normalized path, with no separator
            // in front.
            if (string.IsNullOrEmpty(root))
            {
                return path.Replace('\\', '/');
            }
            return root.Replace('\\', '/') + Decode("\u001A", "ëwcn¬\u0016½") + path.Replace('\\', '/');
        }

        private FileCache()
        {
            StartExpiryLoop();
        }

        private void StartExpiryLoop()
        {
            // The loop holds the lock only while scanning. Sleep runs outside it, so Get and
            // Invalidate can proceed between one-second passes.
            System.Threading.Tasks.Task.Run(delegate
            {
                try
                {
                    while (true)
                    {
                        lock (syncRoot)
                        {
                            foreach (CachedFileEntry entry in entries.Values)
                            {
                                // Entries already released are skipped, so each one is released at
                                // most once by this loop.
                                if (!entry.IsReleased && entry.IdleSeconds > CacheSettings.EntryIdleTimeout)
                                {
                                    entry.Release(false);
                                }
                            }
                        }
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged and ends the loop, after which idle entries are no
                    // longer released.
                    Log.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(Decode("e_MPL7#>6\u007F\u000F\u0003T0çóñÞóÄËÖ÷\u00A0¦®±¸\u0096Å¡\u008D`z{RtW[]J!+\u001A=.\u0006\u000B\u0015B_", "Á\u0001ñkÄ]Un") + ex, Array.Empty<object>()), 87);
                }
            });
        }

        public void Invalidate(string path, string root)
        {
            // The prefix is built before taking the lock, since BuildKey reads no shared state.
            string prefix = BuildKey(root, path, true);
            lock (syncRoot)
            {
                foreach (string key in entries.Keys)
                {
                    // StartsWith uses culture-sensitive comparison by default, and any key sharing
                    // the prefix is released, including longer sibling paths.
                    if (key.StartsWith(prefix))
                    {
                        entries[key].Release(true);
                    }
                }
            }
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, so the key needs at least four
            // characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, the mask is (seed + 7i) mod 255. With a seed of
                // 300, character 0 is XORed with 45 and character 1 with 52.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
