/*
 * Rewrites GUID references inside a text file using an object that maps one Guid to another. The
 * entry method reads the file and runs a delimiter-based pass. For the MarkdownText kind it then
 * runs a regex-based pass as well, and it writes the file back only when the text changed. The
 * delimiter pass picks start and end markers by content kind and splits the text between them on
 * '/'. It replaces the first segment, or in four-segment references the second and third segments.
 * The regex pass replaces every GUID in capture group 1 through the same mapping.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public static class _x___x_xx_xx_x__x__xx__x
    {

        /// <summary>
        /// The logger key comes from the XOR helper, like every marker string in this class.
        /// </summary>
        private static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger _x_____x_x_xx_xxxxx___ = WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(_x_xxxxxx__x_xxxxx_xxx_("", "8¡Ê°\u008E"));

        /// <summary>
        ///     Updates Guids in data object, based on a dictionary of
        ///     Guid -> GuidItem
        /// </summary>
        public static void _x___xxxx__x__xxx_xxxxx(System.Guid _x_xxxx___xx_xxxxx____, System.Guid ___x___x__xxx_____xxxxxx, _xxx_xxx___x_x_x_x_x_x __xxx__x_xx_x_xxx_xxx_, string _xx__x__xxx_xxx__xx, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___ ______xxx_x_x___xx______)
        {
            // A missing file is silently skipped; nothing is read or written.
            if (System.IO.File.Exists(_xx__x__xxx_xxx__xx))
            {
                var currentContents = System.IO.File.ReadAllText(_xx__x__xxx_xxx__xx);
                var newContents = _xx_xx_xxx__x___x_x____x(currentContents, __xxx__x_xx_x_xxx_xxx_, _x_xxxx___xx_xxxxx____, ___x___x__xxx_____xxxxxx, ______xxx_x_x___xx______);

                // FIX-UP LOST TEXTS IN -- UPGRADES to a new version of the SDK
                if (______xxx_x_x___xx______ == __x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___.MarkdownText)
                {
                    // Only MarkdownText goes through the regex pass, and that pass works on the
                    // output of the delimiter pass rather than on the original file text.
                    newContents = _____x___xx_xx__x_x__x(newContents, __xxx__x_xx_x_xxx_xxx_);
                }

                // Writing only when the text changed leaves unchanged files untouched, including
                // their modification time.
                if (!currentContents.Equals(newContents))
                {
                    System.IO.File.WriteAllText(_xx__x__xxx_xxx__xx, newContents);
                }
            }
        }

        /// <summary>
        ///     Updates Guids in data object, based on a dictionary of
        ///     Guid -> GuidItem
        /// </summary>
        public static string _____x___xx_xx__x_x__x(string _xx_xxxx_____x_x_x_xxx_, _xxx_xxx___x_x_x_x_x_x _xxx__x_______xxxx___x_)
        {
            // The output is built from slices: the text from the cursor to each match's group 1 is
            // copied, then the mapped GUID stands in for group 1.
            System.Text.StringBuilder _____xxxx___x_xx___x = new System.Text.StringBuilder();
            var _xxxxx_x______x___x_xx = __x__x__x____x___xx___xx.Matches(_xx_xxxx_____x_x_x_xxx_);
            int _x_xx___xxxx___x__x___ = 0;

            foreach (Match match in _xxxxx_x______x___x_xx)
            {
                var g1 = match.Groups[1];
                int _xxxxxxx__x_xx___x_x = g1.Index;

                _____xxxx___x_xx___x.Append(_xx_xxxx_____x_x_x_xxx_.Substring(_x_xx___xxxx___x__x___, _xxxxxxx__x_xx___x_x - _x_xx___xxxx___x__x___));

                // Guid.Parse throws FormatException when group 1 is not a GUID, and this method
                // does not catch it.
                Guid g = Guid.Parse(g1.Value);
                Guid ___xx_x_xxxxx_xx___x = _xxx__x_______xxxx___x_._xxx_xx___xx__x_xxxx_xxx(g);

                // ToString produces the 36-character hyphenated form.
                string newGuid = ___xx_x_xxxxx_xx___x.ToString();
                _____xxxx___x_xx___x.Append(newGuid);

                // The cursor moves past the new GUID's length, which equals the replaced length
                // only when group 1 also has the 36-character form. For example, group 1 at index
                // 10 moves the cursor to 46. Any part of the match after group 1 is copied with
                // the next slice.
                _x_xx___xxxx___x__x___ = _xxxxxxx__x_xx___x_x + newGuid.Length;
            }


            // The tail after the last match is copied; with no matches the input comes back
            // unchanged.
            _____xxxx___x_xx___x.Append(_xx_xxxx_____x_x_x_xxx_.Substring(_x_xx___xxxx___x__x___));
            return _____xxxx___x_xx___x.ToString();
        }

        /// <summary>
        ///     Updates Guids in data object, based on a dictionary of
        ///     Guid -> GuidItem
        /// </summary>
        public static string _xx_xx_xxx__x___x_x____x(string _x_____x___xxxx__xx___, _xxx_xxx___x_x_x_x_x_x _xx____x__xx_xxx_x_x__x_, Guid _xx____x_xx_____x___xxxx, Guid _xxx_____xxx_xx_xxx_xx_x, __x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___ __xxx_xx_xx__x__x_xx_xxx)
        {
            System.Text.StringBuilder _x_xxxxx__x__x_xx_x__x__ = new System.Text.StringBuilder();
            int _x_xx__xx__xxx___x____ = 0;

            // Non-markdown content uses one start marker and MarkdownText uses the other; the end
            // markers are chosen the same way, and all searches ignore case.
            var _x_xxx__x_x_xx_xx_x____ = 
                __xxx_xx_xx__x__x_xx_xxx != __x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___.MarkdownText	
                ? __xxxx_____xxxxxxx____xx 
                : ___xxxx_xxx_xx_______;

            var _x__x_x__x____xx__x___ = 
                __xxx_xx_xx__x__x_xx_xxx != __x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___.MarkdownText	
                ? __xxxx_x_xxxx__x________
                : __xx__xxxxx___x_______x;

            // Each round handles one marker pair, and the cursor only moves forward, so the loop
            // ends once no further start marker is found.
            while (true)
            {
                int firstPos = _x_____x___xxxx__xx___.IndexOf(_x_xxx__x_x_xx_xx_x____, _x_xx__xx__xxx___x____, System.StringComparison.InvariantCultureIgnoreCase);
                if (firstPos == -1)
                {
                    // With no further start marker, the rest of the text is copied; text without
                    // markers comes back unchanged.
                    _x_xxxxx__x__x_xx_x__x__.Append(_x_____x___xxxx__xx___.Substring(_x_xx__xx__xxx___x____));
                    break;
                }

                firstPos += _x_xxx__x_x_xx_xx_x____.Length;

                // Copies everything from the cursor through the start marker, including the
                // previous end marker, which the last round left for this step.
                _x_xxxxx__x__x_xx_x__x__.Append(_x_____x___xxxx__xx___.Substring(_x_xx__xx__xxx___x____, firstPos - _x_xx__xx__xxx___x____));

                // Each start marker must be followed by an end marker; a secondPos of -1 gives
                // Substring a negative length, and it throws ArgumentOutOfRangeException.
                var secondPos = _x_____x___xxxx__xx___.IndexOf(_x__x_x__x____xx__x___, firstPos, System.StringComparison.InvariantCultureIgnoreCase);
                var xxxx = _x_____x___xxxx__xx___.Substring(firstPos, secondPos - firstPos);
                // The number of segments decides the rewrite: one or two segments, four segments,
                // or any other count.
                var guids = xxxx.Split('/');

                if (guids.Length <= 2)
                {

                    try
                    {
                        // One- or two-segment form: segment 0 is parsed, mapped and formatted
                        // back. If any step throws, the failure is logged with the reference body,
                        // and segment 0 keeps its original text.
                        Guid check = WelreLio._x_x_xxx__x____x_xx_xx._x__x_xx_x_x_xx____xxxxx.__x_x_xx_x_x_x__x__xx_x(guids[0]);
                        var xxx = WelreLio._x_x_xxx__x____x_xx_xx._x__x_xx_x_x_xx____xxxxx.__xxx__x___x_xx_x__xxx_(_xx____x__xx_xxx_x_x__x_._xxx_xx___xx__x_xxxx_xxx(check));
                        guids[0] = xxx;
                    }
                    catch (Exception)
                    {
                        _x_____x_x_xx_xxxxx___.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_x_xxxxxx__x_xxxxx_xxx_("\u0081¯¼°\u0086\u008EÑ\u008Co'~tnPO\u0011\u007Fj\u000F\tt2\u000C\u001A\u0019\u0013\u001B¥ãõºÏÇÛÓÎþë©é\u009DÇÃÕ\u0088lba9LN@^\u001C4#=4\u007F\u0008\u0002\0[àì°úñÁÅÕÓ¤¬", ""), xxxx));
                    }

                    _x_xxxxx__x__x_xx_x__x__.Append(guids[0]);

                    // A second segment is appended unchanged after the helper-produced separator.
                    if (guids.Length == 2)
                    {
                        _x_xxxxx__x__x_xx_x__x__.Append(_x_xxxxxx__x_xxxxx_xxx_("\u0084", "") + guids[1]);
                    }
                }
                else if (guids.Length == 4)
                {

                    try
                    {
                        // Four-segment form: only when segment 1 equals the first Guid argument is
                        // it replaced by the second Guid argument, and segment 2 is then mapped.
                        // If parsing segment 2 throws, segment 1 keeps its new value.
                        Guid check = WelreLio._x_x_xxx__x____x_xx_xx._x__x_xx_x_x_xx____xxxxx.__x_x_xx_x_x_x__x__xx_x(guids[1]);
                        if (check == _xx____x_xx_____x___xxxx)
                        {
                            guids[1] = WelreLio._x_x_xxx__x____x_xx_xx._x__x_xx_x_x_xx____xxxxx.__xxx__x___x_xx_x__xxx_(_xxx_____xxx_xx_xxx_xx_x);
                            Guid check2 = WelreLio._x_x_xxx__x____x_xx_xx._x__x_xx_x_x_xx____xxxxx.__x_x_xx_x_x_x__x__xx_x(guids[2]);
                            var xxx = WelreLio._x_x_xxx__x____x_xx_xx._x__x_xx_x_x_xx____xxxxx.__xxx__x___x_xx_x__xxx_(_xx____x__xx_xxx_x_x__x_._xxx_xx___xx__x_xxxx_xxx(check2));
                            guids[2] = xxx;
                        }
                    }
                    catch (Exception)
                    {
                        _x_____x_x_xx_xxxxx___.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_x_xxxxxx__x_xxxxx_xxx_("®\u008E\u009F\u0091`h3nN\u0008_WO7.r\u001E5.*U\u0015íùøüú\u0086ÂÒ\u009B¬¦¤²\u00ADßÌ\u0088Ê\u007F)=7jME@\u001A-!!=}\u0013\u0002\u001E\u0015\u00A0éáá¼ÁÏ\u0091ÕÐ¢¤²²\u0087\u008D", "¾©\u008Eñì¨HjY"), xxxx));
                    }

                    _x_xxxxx__x__x_xx_x__x__.Append(guids[0]);

                    // Segments 1 to 3 are each appended after the helper-produced separator;
                    // segment 0 is never altered in this form.
                    for (int _x_x___x__xxx__xx___ = 1; _x_x___x__xxx__xx___ < 4; _x_x___x__xxx__xx___++)
                    {
                        _x_xxxxx__x__x_xx_x__x__.Append(_x_xxxxxx__x_xxxxx_xxx_("Ý", "Ä\u0083`J|¦¶\u001Fº[") + guids[_x_x___x__xxx__xx___]);
                    }
                }
                else
                {
                    // Bodies with three, five or more segments are copied verbatim.
                    _x_xxxxx__x__x_xx_x__x__.Append(xxxx);
                }

                // The cursor stays on the end marker, so that marker is copied at the start of the
                // next round.
                _x_xx__xx__xxx___x____ = secondPos;
            }

            return _x_xxxxx__x__x_xx_x__x__.ToString();
        }

        static string _x_xxxxxx__x_xxxxx_xxx_(string _x_xxx_________xxxxxx, string _xxxx_xxx__xxx____xxx_)
        {
            // Same XOR scheme as the helper in the import code: the key is the char-wrapped sum of
            // four characters, and each mask is (key + 7·i) mod 255.
            char num = (char)(_xxxx_xxx__xxx____xxx_[0] + _xxxx_xxx__xxx____xxx_[1] + _xxxx_xxx__xxx____xxx_[2] + _xxxx_xxx__xxx____xxx_[3]);
            char[] array = _x_xxx_________xxxxxx.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
            }
            return new string(array);
        }

        /// <summary>
        /// The start markers combine a helper string with a shared constant from another class; the
        /// end markers below are helper strings alone.
        /// </summary>
        static readonly string ___xxxx_xxx_xx_______ = _x_xxxxxx__x_xxxxx_xxx_("z", "") + _xxx__x_xx____x__x___xxx._x_x___xxx_____x_x__xxx;

        static readonly string __xxxx_____xxxxxxx____xx = _x_xxxxxx__x_xxxxx_xxx_("^íþöü\u009C\u008A", "<7é!ú\u000EF\n'¶ÄÝj\u0018ô\u0092") + _xxx__x_xx____x__x___xxx._x_x___xxx_____x_x__xxx;

        static readonly string __xx__xxxxx___x_______x = _x_xxxxxx__x_xxxxx_xxx_("\\", "½hìb4Ü\u009D");

        static readonly string __xxxx_x_xxxx__x________ = _x_xxxxxx__x_xxxxx_xxx_("u", "\"Ðc\u0001W¯¶");

        /// <summary>
        /// Static initializers run in textual order, so this pattern must stay above the Regex
        /// built from it; otherwise the Regex constructor receives null and throws.
        /// </summary>
        static readonly string _x_x_x_xxxx____xx__x_ = _x_xxxxxx__x_xxxxx_xxx_("", "");

        /// <summary>
        /// Compiled once and shared by every call of the regex pass.
        /// </summary>
        static readonly Regex __x__x__x____x___xx___xx = new Regex(_x_x_x_xxxx____xx__x_, RegexOptions.Compiled);
    }
}
