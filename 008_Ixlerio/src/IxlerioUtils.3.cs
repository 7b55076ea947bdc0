using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ixlerio._x_x__xxx_x_xx_xx_x_x_x;
using Ixlerio.____xxxxxx__x___x__x___;
using SkiaSharp;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;

namespace Ixlerio;

public static class IxlerioUtils
{
    private static readonly ILogger Logger;

    public static HttpClient __xx____x_xx_x_xx___xxx_;

    public static HttpClient __xxxx___xxx_____xxx;

    private static IIxlerioWrapperView _wrapperView;

    private static char[] TrimChars;

    public static readonly string _x__xxxxx_x__x__x_x___xx;

    public static readonly string _x_xx_xxxxx_xx_xxx___x;

    public static readonly Regex _xxx_x_x_x__x__x__xx_xxx;

    private static readonly string SecondaryPattern;

    public static readonly Regex ______xxxx__xxx_xx;

    private static readonly string TertiaryPattern;

    public static readonly Regex _xxx__xxxx_x_xx_xxx__x_x;

    private static readonly string[] KnownExtensions;

    private static readonly string[] MimeTypeExtensionPairs;

    static IxlerioUtils()
    {
        Logger =
            WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._______xx_x__x___xxxx_xxx.
            GetLogger(DecodeString("\u0084³§\u0085Å¹\u009C{iZbtHBFP%4", ""));
        __xx____x_xx_x_xx___xxx_ = new HttpClient();
        __xxxx___xxx_____xxx = new HttpClient();
        _wrapperView = null;
        TrimChars = new char[]
        {
            ' '
        };
        _x__xxxxx_x__x__x_x___xx = DecodeString("\u008FÆÁÈ³¹î¤¹\u0092\u009DÝ§_5+D0z\u0002\u001C\u0013\u0019(}-nHUW%Ý¦Ó½¼ø\u0081î\u009E\u009Cï\u0092üðØ¶ÎÞ=[#kA_\u000Fj\u0008\u0012\u007F,y=?\u0012B\nW®¤ÏÆ\u009E\u0092\u0087íÜé±âôÙÃ±©ÒX 3E\n{\ti\u0014\u001Fc}c\u0003YKI'¯÷Íë»þ\u009C\u009E\u0083\u00A0å©\u008B¦Ö\u0096ÛÒ(7O?\"\u000C\u0003\u001Ab!j4eqZ7-$@Ú£èÀÃ\u0084Ê\u0087\u0093ü\u0091\u0088»Ì\u0092ßÛÄ(Q9A@\u0005U\u0006\u0010}\u0016\u000E\u0005_;@\\VØë¼âÂýÌ\u0099Áòäéú\u0083Ï·\u0092×x9=.CY\u0004\u001Bf%4\u0014gp]6.\u001Dü¶Òñç\u0091×Í\u008Aäöàà\u0086¹ÙÝÎ£z?!@\u0012\u0004\u0005j\u0017\u0019\u0010l\u0006OA\u0014E\0¬¹§Â\u0090\u008A\u009BèÀñ\u0091áõë»¶ÄÖ:Wm)CBV\u0006F>\u00154+\u0005TAJ'Ýì¦¿µø÷\u008D\u0083\u009C£åüãÊÂÙÐ\\(%=GB\u0007K\u0008\u0012\u007Fi\u000B\u0007L5[+Q¤Ð¹Æ\u0086ô\u0087ê\u0094èðè\u0099ÆÚ²Ø\u0082Yw7B\u0010\n\u0017T\u0011%\u0017*j\"OG]QªÕ¯¿ÅÄ\u0081É\u008Aìñë\u0089\u0081Ê·Ù¥.)S<A\u0003w\u001Aeikuo\u001CEW-U\u0001Ûñ±À\u0092\u0084\u0089Ö\u0093£\u0091¨è\u009CÁÅßÂ,3:%\tts\t\u001El\u00103t\u001AWCLXÜÖ¿Ä´ú\u0082\u0095çè\u0095÷\u008Bö¹ÅßÁ8I6*B\u0008RnFd\u0013\u007F{d\u0005F\u0014$ûµó¼¶\u008A\u0095", "");
        _x_xx_xxxxx_xx_xxx___x = DecodeString("8(${PoIh", "\u001DàOÂ\u0091aÆZ(Qj%") + _x__xxxxx_x__x__x_x___xx;
        _xxx_x_x_x__x__x__xx_xxx = new Regex(_x_xx_xxxxx_xx_xxx___x, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        SecondaryPattern = "";
        ______xxxx__xxx_xx = new Regex(SecondaryPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        TertiaryPattern = DecodeString("!/+#{Pomh`pl\u00018T.R¿¯Òñç\u0092\u0086\u0082Å\u0096ïò\u0088\u0087Ý²ÝÙÞ.P>3~MK\u0004Cl\u0010\u000Fe:EAVTÙ¡ºÅÄÜ\u009DÈ\u0095\u009F\u0096î\u0083òÈÍ©Ñ+Vuc+[\u0004\u001C\u0004xiz/v9\u0008XS¨·§©\u00A0\u0080×îîé", "«»HY\u0096");
        _xxx__xxxx_x_xx_xxx__x_x = new Regex(TertiaryPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        KnownExtensions = new string[6]
        {
            DecodeString("\u0016O(*", ""),
            DecodeString("¤ûèø", "jX?\u0088È\u0092"),
            DecodeString("d;(:\u0001", "5ü9Þ"),
            DecodeString("d619", "x;PF@ç½\u0082(Ã·üÝ"),
            DecodeString("£ãþÀÙ", "±ç®EÑkEw(¾àe"),
            DecodeString("a%+\u0003", "")
        };
        MimeTypeExtensionPairs = new string[10]
        {
            DecodeString("C\\YX#b$5\u0005", ""), DecodeString("Tñæè", ""), DecodeString("KDQP[j&#?\u0006", "ºíY L\rÈ,Àpf"), DecodeString("\u009BÖ³\u00AD", ""), DecodeString("", "\u001F\u0088ãL*Ü¯9 "), DecodeString("", "¸o\u009D\u0099&³½ú-"), "", DecodeString("n0+7,", ""), DecodeString("", "¥S+\u0084<tC\u000BÑ\u008F\u00AD"), DecodeString("Tòþè", "JF¾+\u0087þ\u0016¤óØ")
        };
        __xxxx___xxx_____xxx.DefaultRequestHeaders.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue
        {
            NoCache = true
        };
    }

    public static string _xx_xxx_xx_x_xxx_xxxxx_(string text, bool convertTables, bool option = false)
    {
        if (_wrapperView == null)
        {
            _wrapperView = new _____x___x__x_xx___x__();
        }

        _x_____xx_x__x_x__x_ editor = _wrapperView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_;
        editor._x_x___x__x__xxxx_____x_(editor.__xxxxxxx__x_xxx_____xx_, text);
        _wrapperView._x_xxx_x_x__xxx_xx_xxx_.__x_xx_xxxx__x____xx__(option);
        string result = editor.__xxx_x__xxx_x__x_____(editor.__xxxxxxx__x_xxx_____xx_);
        editor._x_x___x__x__xxxx_____x_(editor.__xxxxxxx__x_xxx_____xx_, "");
        result = result.Replace(_x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x._x___xxxxxxxxxx_x_, DecodeString(":", "¡_cË"));
        if (convertTables)
        {
            string[] lines = result.Split('\n');
            StringBuilder builder = new StringBuilder();
            bool previousWasRow = false;
            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                string line = lines[lineIndex];
                if (_x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x._x_xx___x_x_xx_x_xx___x_(line, out _))
                {
                    if (previousWasRow)
                    {
                        builder.Append(DecodeString("\u0008", ""));
                    }

                    string[] cells = _x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x._xxxx__x_x__xx_x___x___x(line, false);
                    for (int cellIndex = 1; cellIndex < cells.Length - 1; cellIndex++)
                    {
                        builder.Append(
                            cells[cellIndex].Replace(_x_x__xxx_x_xx_xx_x_x_x._xxxx_xxx___xxxx____x__x.__x_xx_xxx_x_xx____xxx_x,
                                DecodeString("<", "")) + DecodeString("\u009F", "¨\u008CÛ\u0084]¦{Ï7Þé¬"));
                    }

                    previousWasRow = true;
                    continue;
                }

                builder.Append(line);
                if (lineIndex < lines.Length - 1)
                {
                    builder.Append(DecodeString("}", ""));
                }

                previousWasRow = false;
            }

            result = builder.ToString();
        }


        return result;
    }

    public static string __x__xx__xxxx___xxx___x(string text)
    {
        text =
            text.Replace(DecodeString("é\u0096", ""), DecodeString("¬\u009BunukGMcC_7\u0011", "\u0098S;Ð\u0014t'\n"));
        text =
            text.Replace(DecodeString("ax", "¯\u001B\u0019gââN@Ï]"), "");
        return text.Replace(
            DecodeString("", "8\t\u009Ch¸cè"), DecodeString("¿À", ""));
    }

    private static string DecodeString(string encoded, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = encoded.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
        {
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        }

        return new string(chars);
    }

    private static IIxlerioOrganizer CreateOrganizer(string text, bool useMarkers)
    {
        IIxlerioWrapperView wrapperView = new _____x___x__x_xx___x__();
        IIxlerioOrganizer organizer = wrapperView._x_xxx_x_x__xxx_xx_xxx_;
        _x_____xx_x__x_x__x_ editor = organizer._xx_xx_x_x___xx__x_;
        editor._x_x___x__x__xxxx_____x_(editor.__xxxxxxx__x_xxx_____xx_, text);
        editor._x____xxxx__xxxxxxxx__x(editor.__xxxxxxx__x_xxx_____xx_, false,
            out _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx documentStart,
            out _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx documentEnd);
        if (useMarkers)
        {
            _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx selectionStart =
                editor
                    ._xx_xxxx_xx_x__xxxxx____(_x_x__xxx_x_xx_xx_x_x_x._x_____xx_x__x_x__x_._x_xxx___x__xxxxxx_xxx_x,
                        editor.__x_xxxx_xxx_xx_x__xxxx(editor.__xxxxxxx__x_xxx_____xx_),
                        editor._x_x_x_xx_xx_x__x__xx_(editor.__xxxxxxx__x_xxx_____xx_));
            if (selectionStart != _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___)
            {
                editor.__xxx__xxxx_x_x_x__xxxx(selectionStart,
                    _x_x__xxx_x_xx_xx_x_x_x._x_____xx_x__x_x__x_._x_xxx___x__xxxxxx_xxx_x.Length,
                    organizer._xxx_____x___xxxx_xxx, out _);
            }
            else
            {
                selectionStart = documentStart;
            }

            _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx selectionEnd =
                editor
                    ._xx_xxxx_xx_x__xxxxx____(_x_x__xxx_x_xx_xx_x_x_x._x_____xx_x__x_x__x_.__x_x__x_x__x___x_x__xx_,
                        editor.__x_xxxx_xxx_xx_x__xxxx(editor.__xxxxxxx__x_xxx_____xx_),
                        editor._x_x_x_xx_xx_x__x__xx_(editor.__xxxxxxx__x_xxx_____xx_));
            if (selectionEnd != _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___)
            {
                editor.__xxx__xxxx_x_x_x__xxxx(selectionEnd, _x_x__xxx_x_xx_xx_x_x_x._x_____xx_x__x_x__x_.__x_x__x_x__x___x_x__xx_.Length,
                    organizer._xxx_____x___xxxx_xxx, out _);
            }
            else
            {
                selectionEnd = documentEnd;
            }

            if (selectionStart == _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___ &&
                selectionEnd == _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___)
            {
                throw new Exception(
                    DecodeString("jQYP*8s<\u0008\u0006\u000BV\u001EñùáöÒ\u0087ÞÙÝ\u00A0¯¹·³\u0082\u0088\u0086\u0088#c\u007F8kCU@\u0015b\u001C>6<\t\tS\u000Eî¨üóé\u0084ÈÇË³¨¼õ¯\u0097\u008B\u0085\u009D n`5oVH\u0011\\P%89>\u000C\u001D^", ""));
            }

            _x_x__xxx_x_xx_xx_x_x_x._xx_xx_xxxx__x_x__xxxx range =
                new _x_x__xxx_x_xx_xx_x_x_x._xx_xx_xxxx__x_x__xxxx
                {
                    _x__x_____x_x_xx____xxx = selectionStart,
                    _x__xxx___x__xx_x___xx_x = selectionEnd,
                    _____xxxx__xx_xx_x__x___ = selectionEnd
                };
            organizer._x___x____x_x__x____x__x(new _x_x__xxx_x_xx_xx_x_x_x._xx_x_x___x____xxx_x_x_(range), false);
        }
        else
        {
            organizer._xxxx_xx_____xx____xxxx_(documentStart, documentEnd, false);
        }

        return organizer;
    }

    internal static IIxlerioOrganizer __xxx___x_____xx_x_x__x_(string text,
        bool useMarkers, Action<IIxlerioOrganizer> action)
    {
        IIxlerioOrganizer organizer =
            CreateOrganizer(text, useMarkers);
        action.Invoke(organizer);
        return organizer;
    }

    internal static List<_x_x__xxx_x_xx_xx_x_x_x.____x_x___x__xxxx__x_xx> _x__x_x____xxx_xx_____x_(
        string text)
    {
        List<_x_x__xxx_x_xx_xx_x_x_x.____x_x___x__xxxx__x_xx> items = null;
        __xxx___x_____xx_x_x__x_(text, false,
            delegate(IIxlerioOrganizer organizer)
            {
                List<_x_x__xxx_x_xx_xx_x_x_x.____x_x___x__xxxx__x_xx> found = organizer
                    ._xx___xx_xxxxxx_x__xx__._______xx_xxx___xxx___x_(
                        organizer._xxx_____x___xxxx_xxx, false, false, false);
                items = organizer
                    ._xx___xx_xxxxxx_x__xx__._x_x___x_x_x_xx____x___(found, false);
            });
        return items;
    }

    internal static _xx_x_x___x____xxx_x_x_ ______xxxxx_x__xxx___xxx(string text,
        int paragraph, out string cleanedText)
    {
        int startIndex = text.IndexOf(_x_x__xxx_x_xx_xx_x_x_x._x_____xx_x__x_x__x_
            ._x_xxx___x__xxxxxx_xxx_x);
        if (startIndex == -1)
        {
            throw new Exception(
                DecodeString("÷Ú¬§¿£þ\u0083\u0085\u009D\u009E\"lhg{FXV^a+:$.\u000B\u0019R\tìæíðôÌÆÕÝÍæ¤ºû\u0096\u008C\u0088\u0083Ð",
                "\u0019<¨¶3íHãß\u0018\u000Bù"));
        }

        text = text.Remove(startIndex,
            _x_x__xxx_x_xx_xx_x_x_x._x_____xx_x__x_x__x_._x_xxx___x__xxxxxx_xxx_x.Length);
        int endIndex = text.IndexOf(_x_x__xxx_x_xx_xx_x_x_x._x_____xx_x__x_x__x_
            .__x_x__x_x__x___x_x__xx_);
        if (endIndex == -1)
        {
            throw new Exception(DecodeString("", "26\u0091ØòÚ1²Ê"));
        }

        cleanedText = text.Remove(endIndex,
            _x_x__xxx_x_xx_xx_x_x_x._x_____xx_x__x_x__x_.__x_x__x_x__x___x_x__xx_.Length);
        return new _xx_x_x___x____xxx_x_x_(new _x_x__xxx_x_xx_xx_x_x_x._xx_xx_xxxx__x_x__xxxx()
        {
            _x__x_____x_x_xx____xxx =
                new _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx(paragraph, startIndex),
            _x__xxx___x__xx_x___xx_x =
                new _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx(paragraph, endIndex),
            _____xxxx__xx_xx_x__x___ =
                new _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx(paragraph, endIndex)
        });
    }

    public static string _x_x_xx_x_xxxxx__x__xx_(string text, bool option,
        _xx_x_x___x____xxx_x_x_ range, Dictionary<string, string> properties = null,
        string firstArgument = null, string secondArgument = null)
    {
        _x_____xx_x__x_x__x_ editor =
            new _x_____xx_x__x_x__x_(Ixlerio._x_x__xxx_x_xx_xx_x_x_x.__xxxx__xxx__xx_xx_xxx.___x_x__xx_xxx____x___xx,
                false);
        editor
            ._x_x___x__x__xxxx_____x_(editor.__xxxxxxx__x_xxx_____xx_, text);
        if (range != null)
        {
            range =
                new _xx_x_x___x____xxx_x_x_(
                    new _x_x__xxx_x_xx_xx_x_x_x._xx_xx_xxxx__x_x__xxxx()
                    {
                        _x__x_____x_x_xx____xxx =
                            new _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx(
                                range.____x_____xxx_xxx__x___x._xxxx__x___xxx_x__x___x_ + 1,
                                range.____x_____xxx_xxx__x___x.___xx______xx__xx_xx_xx_),
                        _x__xxx___x__xx_x___xx_x =
                            new _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx(
                                range.____x_x__x_xx__xxxx_x__x._xxxx__x___xxx_x__x___x_ + 1,
                                range.____x_x__x_xx__xxxx_x__x.___xx______xx__xx_xx_xx_),
                        _____xxxx__xx_xx_x__x___ =
                            new _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx(
                                range._x____xx_xx_x_x_xxx___xx._xxxx__x___xxx_x__x___x_ + 1,
                                range._x____xx_xx_x_x_xxx___xx.___xx______xx__xx_xx_xx_)
                    });
        }

        return editor.____x_x_xxx______xx___x_(
            editor
                .__x_xxxx_xxx_xx_x__xxxx(editor
                    .__xxxxxxx__x_xxx_____xx_)._xxxx__x___xxx_x__x___x_,
            editor.
            _x_x_x_xx_xx_x__x__xx_(editor
                .__xxxxxxx__x_xxx_____xx_)._xxxx__x___xxx_x__x___x_,
            option, false, range, properties,
            false, null, firstArgument, secondArgument, null, null);
    }

    public static string _xxx_x_xxxx_x_x_x__xxxx_(string text, int position)
    {
        if (position > text.Length)
        {
            return text;
        }

        _xx_x_xxx_xxx_x__x___xxx organizer =
            new _xx_x_xxx_xxx_x__x___xxx(new _____x___x__x_xx___x__())
            {
                _xxx__xxxxx____x__x_xxx = null
            };
        organizer.__x_xxxxxxxx___xx_x_xxxx = true;
        _x_____xx_x__x_x__x_ editor = organizer._xx_xx_x_x___xx__x_;
        editor._x_x___x__x__xxxx_____x_(editor.__xxxxxxx__x_xxx_____xx_, text);
        _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx start =
            editor._xxx_x__xx_x_______xx_x(position);
        start =
            editor._xx_x_x__xxxxxxx_x_x___x(start, __x_xxx_xxx__x_xxxx___xx._x___xxx_xxx_x_x__x__xx_,
                true, true, false, false);
        _x_x__xxx_x_xx_xx_x_x_x._xxx_xx__x__xx__xxxx end =
            editor._x_x_x_xx_xx_x__x__xx_(editor.__xxxxxxx__x_xxx_____xx_);
        organizer._xxxx_xx_____xx____xxxx_(start, end, false);
        organizer.__xxx_x_xxx__xxxx_xx_x(true, false, false);
        return editor.__xxx_x__xxx_x__x_____(editor.__xxxxxxx__x_xxx_____xx_);
    }

    public static bool _x_xxxx___xxx_x__x__x_xx(SKBitmap bitmap, string path,
        SKEncodedImageFormat format, int quality)
    {
        using (SKImage image = SKImage.FromBitmap(bitmap))
        {
            using (SKData encoded = image.Encode(format, quality))
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using FileStream stream = File.Create(path);
                    byte[] data = encoded.ToArray();
                    stream.Write(data, 0, data.Length);
                }
                catch (Exception ex)
                {
                    Logger
                            .___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_
                                .________x___xx_____x_x_(DecodeString("aY@V2g=4*\n\u0004\u0016X\u0016ëìóþ\u0082", "") + $"{ex}", Array.Empty<object>()))
                        ;
                    return false;
                }

                return true;
            }
        }
    }

    public static bool __xx__xx__x__xxxx___xx(string text, string marker)
    {
        return text.EndsWith("" + marker + DecodeString("ÉÌ", "\u001BjlùkX") + marker +
                             DecodeString("ÒÚ\u009D:", "¿¶¾¹J\u0008qv\u0015\u00A0++·ûu"));
    }

    public static void _x_____x_xx_xxx__x__x_x(int delay, Action action)
    {
        System.Timers.Timer timer =
            new System.Timers.Timer(delay <= 0 ? 1 : delay);
        timer.Start();
        timer.Elapsed += delegate(object sender,
            System.Timers.ElapsedEventArgs args)
        {
            action();
            timer.Stop();
        };
    }

    public static string ____x__xxx__x___xxx_(this string text)
    {
        return text.Replace(DecodeString("E", "s¡6\u0001]\u0016>ä"), __x_xxx_xxx_x___x___xx_x.___x_xxxx__xxxxxx__x__);
    }

    public static string ___xxxx_x___xx___x_____x(this string text)
    {
        return text.Trim(TrimChars);
    }

    public static string ____x_xxx_x_xx__x__xx___(this string text)
    {
        return text.TrimEnd(TrimChars);
    }

    public static string[] ___xx__xxx__xxxx_xxxx_(this Regex regex, string input,
        int groupIndex, int maxCount = -1)
    {
        MatchCollection matches = regex.Matches(input);
        List<string> parts = new List<string>();
        int position = 0;
        int count = 0;
        foreach (Match item in matches)
        {
            int index = item.Groups[groupIndex].Index;
            int start = position;
            parts.Add(input.Substring(start, index - start));
            position = index + item.Groups[groupIndex].Length;
            count++;
            if (maxCount != -1 && count > maxCount - 1)
            {
                break;
            }
        }

        if (maxCount != -1 && count > maxCount - 1)
        {
            parts.Add(input.Substring(position));
        }
        else
        {
            parts.Add(input.Substring(position));
        }

        return parts.ToArray();
    }

    public static string _x__xxxxxx_x_x__x__x__(this Regex regex, string input,
        string replacement, int groupIndex)
    {
        MatchCollection matches = regex.Matches(input);
        StringBuilder builder = new StringBuilder();
        int position = 0;
        foreach (Match match in matches)
        {
            int index = match.Groups[groupIndex].Index;
            int start = position;
            builder.Append(input.Substring(start, index - start));
            position = index + match.Groups[groupIndex].Length;
            builder.Append(replacement);
        }

        builder.Append(input.Substring(position));
        return builder.ToString();
    }

    public static bool __xx____x____x_x__x_xxx_(this Regex regex,
        string input)
    {
        Match match = regex.Match(input);
        return match.Success && match.Index == 0 && match.Length == input.Length;
    }

    public static bool _x_xxx____xx_xx_x_xx__x_(string dataUri, out string extension)
    {
        extension = null;
        if (!dataUri.StartsWith(DecodeString("\\^2,n", "-\u0011,ÍFÔ]X"), StringComparison.InvariantCultureIgnoreCase))
        {
            return false;
        }

        int separatorIndex = dataUri.IndexOf(';');
        if (separatorIndex == -1)
        {
            return false;
        }

        string mimeType = dataUri.Substring(5, separatorIndex - 5);
        for (int index = 0; index < MimeTypeExtensionPairs.Length; index += 2)
        {
            if (!mimeType.Equals(MimeTypeExtensionPairs[index], StringComparison.InvariantCultureIgnoreCase)) continue;
            extension = MimeTypeExtensionPairs[index + 1];
            return true;
        }

        return false;
    }

    public static bool _x__xx_xx_xx_____x_xx_x_(string url,
        out string extension)
    {
        if (!_xxx__x_xxx_xx___x_x_xx_(url))
        {
            extension = null;
            return false;
        }

        foreach (string text in KnownExtensions)
        {
            if (!url.EndsWith(text, StringComparison.OrdinalIgnoreCase)) continue;
            extension = text;
            return true;
        }

        extension = null;
        return false;
    }

    public static bool ___x_____x_xx_xx_xx__xx_(string url, int timeout,
        out string extension)
    {
        if (!_xxx__x_xxx_xx___x_x_xx_(url))
        {
            extension = null;
            return false;
        }

        HttpWebResponse response = null;
        Task.Run(async delegate
        {
            response =
                await WelreLio._x_xxxx___xx_xx_xx_x_.__x___xx_x_xxxx_x__xxx_._xx____x__xx___xxx_x__xx(url, timeout);
        }).GetAwaiter().GetResult();
        if (response != null)
        {
            string mimeType = response.GetResponseHeader(DecodeString("", "ÚL«sh`Áv:Ëcé"));
            response.Close();
            for (int index = 0; index < MimeTypeExtensionPairs.Length; index += 2)
            {
                if (!mimeType.Equals(MimeTypeExtensionPairs[index], StringComparison.InvariantCultureIgnoreCase)) continue;
                extension = MimeTypeExtensionPairs[index + 1];
                return true;
            }
        }

        extension = null;
        return false;
    }

    public static bool __xx_x_x_x_x__xx_x_x___(string path, out string extension)
    {
        if (!File.Exists(path))
        {
            extension = null;
            return false;
        }

        foreach (string text in KnownExtensions)
        {
            if (!path.EndsWith(text, StringComparison.OrdinalIgnoreCase)) continue;
            extension = text;
            return true;
        }

        extension = null;
        return false;
    }

    public static void __xx__x__x_x_x__xx___xx(string sourcePath, string targetPath)
    {
        using (SKData data = SKImage.FromEncodedData(sourcePath).Encode(SKEncodedImageFormat.Png, 100))
        {
            using (FileStream stream = new FileStream(targetPath, FileMode.Create))
            {
                using (Stream source = data.AsStream())
                {
                    source.CopyTo(stream);
                }
            }
        }
    }

    public static Stream _xxxxx____x_x_xx_x__xxx_(Stream source)
    {
        return SKImage.FromEncodedData(source).Encode(SKEncodedImageFormat.Png, 100).AsStream();
    }

    public static bool _xxx__x_xxx_xx___x_x_xx_(string url)
    {
        if (url.Trim() != url)
        {
            return false;
        }

        MatchCollection matches = _xxx_x_x_x__x__x__xx_xxx.Matches(url);
        if (matches.Count != 1)
        {
            return false;
        }

        if (matches[0].Index != 0 || matches[0].Length != url.Length)
        {
            return false;
        }

        return true;
    }

    public static string ___x___x__xx_______x___(string path)
    {
        return path + DecodeString("\u001DV.+$", "");
    }

    internal static async Task ___x_xx_x_xx___xx_xxxxxx(string url, bool noCache,
        string targetPath, Action onCompleted)
    {
        string markerPath = ___x___x__xx_______x___(targetPath);
        try
        {
            Directory.CreateDirectory(Directory.GetParent(targetPath).FullName);
            if (_x_xxx____xx_xx_x_xx__x_(url, out _))
            {
                int commaIndex = url.IndexOf(',');
                byte[] bytes = Convert.FromBase64String(url.Substring(commaIndex + 1));
                File.WriteAllBytes(targetPath, bytes);
            }
            else
            {
                File.Create(markerPath).Dispose();
                using (FileStream stream = File.Create(targetPath))
                {
                    await DownloadToStream(url, noCache,
                        stream);
                }
            }

            onCompleted.Invoke();
        }
        catch (Exception ex)
        {
            if (File.Exists(targetPath))
            {
                File.Delete(targetPath);
            }

            Logger
                    .___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_
                        .________x___xx_____x_x_("" + url + DecodeString("¥øüº", "þì¹ß¦ÃÊq_ço")
                                                 + targetPath + DecodeString("òï", "5DI\u0006m\u0089¬f") + $"{ex}", Array.Empty<object>()))
                ;
        }
        finally
        {
            if (File.Exists(markerPath))
            {
                File.Delete(markerPath);
            }
        }
    }

    internal static async Task<string> _xx__xxx__xx___x______(string url,
        bool noCache)
    {
        try
        {
            using (MemoryStream stream = new MemoryStream(10000))
            {
                await DownloadToStream(url, noCache,
                    stream);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
        catch (Exception ex)
        {
            Logger.
                    ___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_
                        .________x___xx_____x_x_("" + url + DecodeString("óð", "!Íàù¬!Âs+") + $"{ex}", Array.Empty<object>()))
                ;
        }

        return null;
    }

    private static async Task DownloadToStream(string url, bool noCache,
        Stream target)
    {
        using (Stream source = await (noCache
                   ? __xxxx___xxx_____xxx
                   : __xx____x_xx_x_xx___xxx_).GetStreamAsync(url))
        {
            await source.CopyToAsync(target);
        }
    }

    internal static async Task __xx_____x___xx_x_x_x_xx(string sourcePath, string targetPath,
        Action onCompleted)
    {
        try
        {
            Directory.CreateDirectory(Directory.GetParent(targetPath).FullName);
            await using (FileStream source = new FileStream(sourcePath, FileMode.Open,
                             FileAccess.Read, FileShare.Read, 100000,
                             FileOptions.SequentialScan | FileOptions.Asynchronous))
            {
                await using (FileStream target = new FileStream(targetPath,
                                 FileMode.CreateNew, FileAccess.Write, FileShare.None, 100000,
                                 FileOptions.SequentialScan | FileOptions.Asynchronous))
                {
                    await source.CopyToAsync(target);
                }
            }

            onCompleted.Invoke();
        }
        catch (Exception ex)
        {
            Logger
                    .___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_
                        .________x___xx_____x_x_(DecodeString("$\u0010\u000C\u0013\rðâý÷\u0080ÄÁÅÅª¤¶ø", "j¬Ñx\u0090") + sourcePath + DecodeString("\u00ADàô\u0082", "")
                                                 + targetPath + DecodeString("+8", "ð\u0005SÇâ¤HJ\u0087") + $"{ex}", Array.Empty<object>()))
                ;
        }
    }

    public static string ______x__xxx__x___xx_xx_(string name)
    {
        string url = "";
        try
        {
            url = "" + name + DecodeString("", "²e¶t\u001DöTtË$");
            HttpClient httpClient = new HttpClient();
            if (httpClient.SendAsync(new HttpRequestMessage(HttpMethod.Head, url)).Result.StatusCode !=
                HttpStatusCode.NotFound)
            {
                return url;
            }
        }
        catch (Exception ex)
        {
            Logger
                    ._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(DecodeString("cUW^2=980E\u000B\u0016\u000Eõááñ½ÍÆÓÞ¥ç»§°Ã\u0098\u0094\u008Bph`fy\u0003YEYK3>n{", "ü×§©e\u0013\u0011h\"") + url + DecodeString("", "°\u001B\u0013Rî|Å") + $"{ex}", Array.Empty<object>()))
                ;
        }

        return DecodeString("", "5In\u0005:6ò\u0016") + name + DecodeString("\0^L .48\u0015\u000B\u001A[\u0016óí", "");
    }

    public static bool __x_x__x_xx__x__x____x_x(string text)
    {
        return text.StartsWith("", StringComparison.OrdinalIgnoreCase);
    }

    internal static bool ____xx__xx_x_____xxxx(string dataUri, out string extension,
        out byte[] bytes)
    {
        bytes = null;
        extension = null;
        if (!dataUri.StartsWith(DecodeString("\u001Fãýñ\u00AD", ""), StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        dataUri = dataUri.Substring(5);
        int separatorIndex = dataUri.IndexOf(DecodeString("ò²¶\u00AD\u0080ÚÇÖ", ""), StringComparison.OrdinalIgnoreCase);
        if (separatorIndex == -1)
        {
            return false;
        }

        string mimeType = dataUri.Substring(0, separatorIndex);
        for (int index = 0; index < MimeTypeExtensionPairs.Length; index += 2)
        {
            if (!mimeType.Equals(MimeTypeExtensionPairs[index], StringComparison.InvariantCultureIgnoreCase)) continue;
            extension = MimeTypeExtensionPairs[index + 1];
        }

        if (extension == null)
        {
            return false;
        }

        bytes = Convert.FromBase64String(dataUri.Substring(separatorIndex + 8));
        return true;
    }

    public static string _xx___x____x_x_xxx__xx_(
        _xxx_x____xx_xx_x_x___x format)
    {
        List<string> labels = new List<string>();
        if (format.__x_x_xx____x__x_xxx_x)
        {
            labels.Add(DecodeString("}SAX^6:", ""));
        }

        if (format.__xx__xx__x_xx_x_x__x__x)
        {
            labels.Add(DecodeString(">\"3\u0007\t\u0001\t", "L\u000C\u0096a%Ì[Û¸CØ"));
        }

        if (format._x_xx_x__x__x_x_xx____)
        {
            labels.Add("");
        }

        if (format._x_xxxxxx__x_xxxxxx___xx)
        {
            labels.Add(DecodeString("ñúê", "WÞ@\u000B§zÐR$"));
        }

        if (format.__x___x_x_x_____xxxx_xxx == _x_xx_xxxxxx_xxx__x__.______x__xx__x___x_x_x_x &&
            labels.Count == 0)
        {
            return DecodeString("c`pWCATZ59-7\u0007\u001A", "");
        }

        switch (format.__x___x_x_x_____xxxx_xxx)
        {
            case _x_xx_xxxxxx_xxx__x__.__x_xxxx__x__x___x_x__:
                labels.Add(DecodeString("Ú\u0088", "¡\u000Fõ\u000CìtdÈ\u009A"));
                break;
            case _x_xx_xxxxxx_xxx__x__._x_x_xx_xxx_x____xx__xxx:
                labels.Add(DecodeString("y*", "TøWlÍb+/"));
                break;
            case _x_xx_xxxxxx_xxx__x__.__xx____x___xx_xxx__:
                labels.Add(DecodeString("¶Ö", "NçXP\u0087A\u0003æ"));
                break;
            case _x_xx_xxxxxx_xxx__x__._xx_x______xx__x___xx_x:
                labels.Add(DecodeString("\u001CO", "×ÓsUOøÅr\u000E{."));
                break;
            case _x_xx_xxxxxx_xxx__x__._xxxx______xx__x_xxx_x_:
                labels.Add(DecodeString("\u0003G", ""));
                break;
            case _x_xx_xxxxxx_xxx__x__.___x____xxxx_____xxx_:
                labels.Add(DecodeString("Öó", ""));
                break;
            case _x_xx_xxxxxx_xxx__x__.___x_xxxxx___xxx_xxx___:
                labels.Add(DecodeString("\u0090", "°|cPu"));
                break;
        }

        if (labels.Count == 0)
        {
            return "";
        }

        if (labels.Count == 1)
        {
            return labels[0];
        }

        return DecodeString("\u009E\u008Fn}ygr@_GC--<", "Yß_[§X\u0015Ñ}\u009B");
    }

    public static string __x___x_x_xxxx__x__xxx_x(_xxx_x__xxx_____x_xx__ style)
    {
        string label = "";
        switch (style)
        {
            case _xxx_x__xxx_____x_xx__.H1:
                label = DecodeString("¸æ", "");
                break;
            case _xxx_x__xxx_____x_xx__.H2:
                label = DecodeString("ø¥", "");
                break;
            case _xxx_x__xxx_____x_xx__.H3:
                label = DecodeString("Óñ", "Òã/Õi");
                break;
            case _xxx_x__xxx_____x_xx__.H4:
                label = DecodeString(")|", "");
                break;
            case _xxx_x__xxx_____x_xx__.H5:
                label = DecodeString("Æ\u0080", "");
                break;
            case _xxx_x__xxx_____x_xx__.H6:
                label = DecodeString("e\"", "°Ïå¦ëvç\u0091");
                break;
            case _xxx_x__xxx_____x_xx__.BulletUnordered:
                label = DecodeString("zjJAQO1", "´\u0082Ê\u0016Ò-");
                break;
            case _xxx_x__xxx_____x_xx__.BulletOrdered:
                label = DecodeString("ÙË¨®¶¨\u0092", "");
                break;
            case _xxx_x__xxx_____x_xx__.BulletTodo:
                label = DecodeString("ÀÂÔÛÔ¤¢¬¾\u0091", "ËâC±¦Èý[,!Ä0$úe\u0010¦×");
                break;
            case _xxx_x__xxx_____x_xx__.BulletDone:
                label = DecodeString("", "h@µ\tôS{Ü°d\u00116\u00A0");
                break;
            case _xxx_x__xxx_____x_xx__.Code:
                label = DecodeString("BK%", "");
                break;
            case _xxx_x__xxx_____x_xx__.Normal:
                label = DecodeString("×", "]¡ÎÙ\u00AD±Ëí`ö\u0007Û");
                break;
        }

        return label;
    }
}
