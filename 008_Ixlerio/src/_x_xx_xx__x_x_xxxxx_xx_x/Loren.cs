using System;

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    public class ___xxx_xxx_x_xx___xx_xx_ : __xxx___xx_x_x_xx_xxxx__
    {
        public static System.Collections.Generic.List<__xxx___xx_x_x_xx_xxxx__._x_xxxxx_xxx___x_xxxx__x> ___x_______x___x____xxx_(string __x_x_x__xxxx__xx_xx_xx_)
        {
            var matches = new System.Collections.Generic.List<__xxx___xx_x_x_xx_xxxx__._x_xxxxx_xxx___x_xxxx__x>();
            if (__x_x_x__xxxx__xx_xx_xx_ == null)
            {
                return matches;
            }
            var searchFrom = 0;
            while (true)
            {
                var start = __x_x_x__xxxx__xx_xx_xx_.IndexOf(Decode("%P", ""), searchFrom);
                if (start == -1)
                {
                    break;
                }
                var separator = __x_x_x__xxxx__xx_xx_xx_.IndexOf(Decode("\u008Bõ", ""), start);
                if (separator == -1)
                {
                    break;
                }
                var end = __x_x_x__xxxx__xx_xx_xx_.IndexOf(Decode("«", "ÑÐöè\u0090(\u0089"), separator);
                if (end == -1)
                {
                    break;
                }
                var newline = __x_x_x__xxxx__xx_xx_xx_.IndexOf('\n', start);
                if (newline > start && newline < end)
                {
                    searchFrom = start + 1;
                    continue;
                }
                var paren = __x_x_x__xxxx__xx_xx_xx_.IndexOf('(', separator + 2);
                if (paren > separator + 2 && paren < end)
                {
                    searchFrom = start + 1;
                    continue;
                }
                var match = new __xxx___xx_x_x_xx_xxxx__._x_xxxxx_xxx___x_xxxx__x(new[]
                {
                    new __xxx___xx_x_x_xx_xxxx__.__xx_x_xxxxxxxx__x__xx__(
                        start,
                        __x_x_x__xxxx__xx_xx_xx_.Substring(start, end - start + 1)),
                    new __xxx___xx_x_x_xx_xxxx__.__xx_x_xxxxxxxx__x__xx__(
                        start + 2,
                        __x_x_x__xxxx__xx_xx_xx_.Substring(start + 2, separator - (start + 2))),
                    new __xxx___xx_x_x_xx_xxxx__.__xx_x_xxxxxxxx__x__xx__(
                        separator + 2,
                        __x_x_x__xxxx__xx_xx_xx_.Substring(separator + 2, end - (separator + 2)))
                });
                matches.Add(match);
                searchFrom = end + 1;
            }
            return matches;
        }
        private static string Decode(string text, string key)
        {
            var seed = (char)
                (key[0] +
                 key[1] +
                 key[2] +
                 key[3]);

            var chars
                = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i]
                    = (char)(
                        chars[i]
                        ^
                        ((seed
                          + (i * 7)) % 255));
            }

            return new string(chars);
        }

        public static string __xxx_x_x__x______x____(string __x__x_xx__x_xxx______x_, System.Func<__xxx___xx_x_x_xx_xxxx__._x_xxxxx_xxx___x_xxxx__x, string> _xxxxxx_____xx___xx_x__, int _x_x_x_____x_x__xx___x_x = -1, int _____xx__xx_x__x__x_xx_ = 0)
        {
            return __xxx___xx_x_x_xx_xxxx__.__xxx_x_x__x______x____(__x__x_xx__x_xxx______x_, ___x_______x___x____xxx_(__x__x_xx__x_xxx______x_), _xxxxxx_____xx___xx_x__, _x_x_x_____x_x__xx___x_x, _____xx__xx_x__x__x_xx_);
        }
    }

    public class _x___x__x__x__x_____xx__
    {
        public int ____x_xxxxx_x_x______xx_ { get; set; }
        public int? __x_x_xxx_xx_xxx_x_xxxx { get; set; }
        public int? _x_xxx_xxx__xx__x_xxxxx { get; set; }
        public int _x__x_x____xx_xxxx_xx_x { get; set; }
        public bool __xx_xx___x____xx___xx__ { get; set; }
    }

    public class ____xx_xxx_xxxxxxx_x_xx_
    {
        public _x___x__x__x__x_____xx__ _____x_xx_x___xx______xx { get; set; }
        public _x___x__x__x__x_____xx__ ____xx__xx__xx_xx__xxx__ { get; set; }
        public long _xxxx__x__x__xxxxxxx_xx { get; set; }
    }

    public class ______xx__xxxxxxx_x____
    {
        public ____xx_xxx_xxxxxxx_x_xx_ ___xxxx__xx___x______xx { get; set; }
        public string _x_x____xx_xx____xx_xxxx { get; set; }
        public string _x____xx__xx___xxx___xx_ { get; set; }
    }

    public class __x_x__xx_x__x__xx___xxx
    {
        public Ixlerio._xx_xxx__x_x____x__xx_xx._xx___x__xxxxxxx_xx _x__xx__x___x_xxx__x_x(string _xxx_xxx_x_xx____x_x_x_,
                                                               string ___x_x_____x_x_x________)
        {
            if (_xxx_xxx_x_xx____x_x_x_ == null)
            {
                Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("", "\u0011QòaîÖ\u0094©d"), System.Array.Empty<object>()), 29);
                return null;
            }

            lock (_syncRoot)
            {
                var key = BuildKey(___x_x_____x_x_x________, _xxx_xxx_x_xx____x_x_x_, false);
                if (_entries.ContainsKey(key))
                {
                    _entries[key].__xxx__x_xxxxx_xxx___x();
                    return _entries[key];
                }

                var entry = new Ixlerio._xx_xxx__x_x____x__xx_xx._xx___x__xxxxxxx_xx(_xxx_xxx_x_xx____x_x_x_, ___x_x_____x_x_x________);
                entry.__xxx__x_xxxxx_xxx___x();
                _entries[key] = entry;

                return entry;
            }
        }

        private static string Decode(string text, string key)
        {
            var seed = (char)
                (key[0] +
                 key[1] +
                 key[2] +
                 key[3]);

            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i]
                    = (char)(
                        chars[i]
                        ^
                        ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }

        private string BuildKey(string folder, string path,
                                              bool trim = false)
        {
            if (trim &&
                path.Contains(Decode("â", "")))
            {
                path =
                    path.Remove(
                        path.IndexOf(Decode("Þ", "")));
            }

            if (string.IsNullOrEmpty(folder))
                return path.Replace('\\', '/');

            return $"{folder.Replace('\\', '/')}{Decode("\0", "©*Ê\u0090é¼ûj")}{path.Replace('\\', '/')}";
        }

        private System.Collections.Generic.Dictionary<string, Ixlerio._xx_xxx__x_x____x__xx_xx._xx___x__xxxxxxx_xx> _entries = new System.Collections.Generic.Dictionary<string, Ixlerio._xx_xxx__x_x____x__xx_xx._xx___x__xxxxxxx_xx>();
        private object _syncRoot = new object();

        private __x_x__xx_x__x__xx___xxx()
        {
            StartCleanupLoop();
        }

        private void StartCleanupLoop()
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        lock (_syncRoot)
                        {
                            foreach (var entry in _entries.Values)
                            {
                                if (!entry._xxx_xx___x__x_x__x__x && entry.____x_x_____xxx___xx____ > Ixlerio.____xxx___x____x___x_x.____x__xx_xxx__xx__xxx_)
                                {
                                    entry.__xxxxxx_xx___x__x_x____(false);
                                }
                            }
                        }
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(Decode("Asq|PSGZRc#?x\u0014\u0003\u0017\u00152ïè÷òÓÄÂÒÝ¤ºá\u0085©\u0085\u0099\u0086½h{\u007FynEGfQ2\"/1fC", "c¬å\u000E\u0094") + $"{ex}", System.Array.Empty<object>()), 88);
                }
            });
        }

        public void _x_x_x_x__x__x__xx__x_x_(string __x___x_xxx_xx____xxxxx_, string ____xx_x_x__xx___xx_xxx_)
        {
            var prefix = BuildKey(____xx_x_x__xx___xx_xxx_, __x___x_xxx_xx____xxxxx_, true);
            lock (_syncRoot)
            {
                foreach (var key in _entries.Keys)
                {
                    if (key.StartsWith(prefix))
                    {
                        _entries[key].__xxxxxx_xx___x__x_x____(true);
                    }
                }
            }
        }

        private static readonly WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger Logger = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.___xx__x_xx__xx_xx__x_x_(Decode("", "\u0007\u000Fø@¤½b"));
        public static readonly __x_x__xx_x__x__xx___xxx _______x____x_x____xxxxx = new __x_x__xx_x__x__xx___xxx();
    }

}
