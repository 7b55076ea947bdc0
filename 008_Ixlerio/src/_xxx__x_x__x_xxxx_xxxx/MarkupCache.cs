/*
 * Holds one shared cache of markup objects keyed by a normalized folder-and-source path, created
 * on demand by GetMarkup. A background task started by the private constructor checks entries
 * every second, and Invalidate flags entries whose key starts with a given path. All three take
 * cacheLock, so the dictionary is not enumerated while another thread changes it. Entries are
 * flagged through their own members rather than removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;
using WelreLio.SkiaCommon;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx
{
    public class MarkupCache
    {
        public _xx__xxx__xxxxxxx_x__x_ GetMarkup(string source, string folder)
        {
            // A null source is logged and returns null without touching the cache.
            if (source == null)
            {
                Logger._x____xxx__xx_xxxx_x(
                    WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Decrypt("\u0018\u0003\u0019=\u0016ãîõÑñ×í×Þ³\u00AD¼¥ý\u0096\u008E\u0091\u009Ch~jr=E\u000B@\\12+&(C\u000C\u001E\n_ç\u00ADúîÎÅ\u0090ÖÚ¡¾¶©\u0092ÆÏ¿\u009AkcasOO\u0001", "")), 29);
                return null;
            }

            lock (cacheLock)
            {
                string key = BuildKey(folder, source);
                
                // A hit and a freshly created entry both receive the same member call before being
                // returned.
                if(cachedMarkups.ContainsKey(key))
                {
                    cachedMarkups[key].___x_x__xx_x_xxxx_______();
                    return cachedMarkups[key];
                }

                _xx__xxx__xxxxxxx_x__x_ markup = new _xx__xxx__xxxxxxx_x__x_(source, folder);
                markup.___x_x__xx_x_xxxx_______();
                cachedMarkups[key] = markup;
                return markup;
            }
        }

        /// <summary>
        /// Backslashes become forward slashes so both path styles map to one key: folder "a\b" and
        /// source "c\d" give "a/b", a one-character joiner, then "c/d". With trimQuery the source
        /// is first cut at the first trim character.
        /// </summary>
        private string BuildKey(string folder, string source, bool trimQuery = false)
        {
            if(trimQuery && source.Contains(Decrypt("\x000F", "{J¹¬\\\x007F\x0089`{X")))
                source = source.Remove(source.IndexOf(Decrypt("9", "Î>{\x0091")));

            
            
            if (string.IsNullOrEmpty(folder))
                return source.Replace('\\', '/');



            return folder.Replace('\\', '/') + Decrypt("ü", "30É¦") + source.Replace('\\', '/');
        }

        private Dictionary<string, _xx__xxx__xxxxxxx_x__x_> cachedMarkups =
            new Dictionary<string, _xx__xxx__xxxxxxx_x__x_>();
        private object cacheLock = new object();



        /// <summary>
        /// Static initializers run in declaration order, so Logger is set before Instance's
        /// constructor starts the loop.
        /// </summary>
        private static readonly WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger Logger =
            WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__
            .GetLogger(Decrypt("¦\u0091\u0081b$\\w{CA\u001Ap'31\u001E3\u0004\u000B\u00167àæîñøÖ", ""));
        public static readonly MarkupCache Instance = new MarkupCache();
        private MarkupCache()
        {
            StartExpirationLoop();
        }

        private void StartExpirationLoop()
        {
            // Runs for the life of the process, pausing 1000 ms between passes; an exception is
            // logged once and ends the loop, after which no entry is checked again.
            Task.Run(
            () =>
            {
                try
                {
                    while (true)
                    {
                        lock (cacheLock)
                        {
                            foreach (_xx__xxx__xxxxxxx_x__x_ cachedMarkup in cachedMarkups.Values)
                            {
                                // expire ?
                                if(!cachedMarkup._xxx___x_xx_x_x____x_x__ && cachedMarkup._x_xx___xxx__x_xxx_x___x >
                                    _xx_x_xxx__xxx_xx__x_x_.__x_xxxxxx_xx____x_)
                                {
                                    cachedMarkup._____xxx_xxxxxx_x__x_xxx(false);
                                }                                
                            }
                        }

                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch(Exception ex) 
                {
                    Logger._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Decrypt("¹|hwiTNA[\u001C*$q\u0013:\u001C\u000C=\u0016ãîõÚÿËÍÔß³æ\u009C¢¼\u0096\u009F¶\u0090rx`e|H\u007FZK%&*o|", "") + $"{ex}"), 87);
                }
            });
        }

        /// <summary>
        /// The key is built with trimming, so cached keys for the same source that differ only
        /// after the trim character pass the prefix test and are passed true; any longer key that
        /// starts with the same text is caught as well.
        /// </summary>
        public void Invalidate(string source, string folder)
        {
            string key = BuildKey(folder, source, 
                true); 

            lock (cacheLock)
            {
                foreach (var cachedKey in cachedMarkups.Keys)
                {
                    if (cachedKey.StartsWith(key)) 
                    {

                        cachedMarkups[cachedKey]._____xxx_xxxxxx_x__x_xxx(true);
                    }
                }
            }
        }

        private static string Decrypt(string data, string key)
        {
            char seed = ((char)(key[0] + key[1] + key[2] + key[3]));
            char[] chars = data.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = ((char) (chars[i] ^ ((seed + (i * 7)) % 255)));
            }

            return new string(chars);
        }
    }
}
