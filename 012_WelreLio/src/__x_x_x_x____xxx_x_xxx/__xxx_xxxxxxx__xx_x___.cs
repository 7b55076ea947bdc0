/*
 * Part of a searcher type that also implements IDisposable. It holds a shared logger, string
 * constants and lookup sets built once when the type initializes, two compiled regular
 * expressions, and three checks that decide whether a source must be indexed again. Every string
 * constant comes from one helper that takes two string arguments, so all of them are fixed before
 * any instance method runs. The three checks differ only in how they read an identifier and a
 * modification time from their argument. Each passes that pair to one shared lookup and reports
 * that indexing is needed exactly when the lookup answers false. NoteId, AttachmentId and ModelId
 * all alias System.Guid, so the compiler does not tell them apart and passing one where another is
 * expected compiles silently.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using NoteId = System.Guid;
using AttachmentId = System.Guid;
using ModelId = System.Guid;
using WelreLio._x_xxxx__xxxx__x_x___._xxxxx_x_xx_____x;
using WelreLio.__x__xxx_________xx_xx;
using WelreLio.__x_xxxxx_x_x_x_x_x_____x;

namespace WelreLio.__x_x_x_x____xxx_x_xxx;


public partial class __xxx_xxxxxxx__xx_x___ : ISearcher, System.IDisposable
{
    /// <summary>
    /// One logger serves every instance; its name is produced by the same two-argument helper as
    /// the other constants and is resolved once during static initialization.
    /// </summary>
    private static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger _x_xx_x__xxxx______x_x_ = WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(__xxx_xxx_x_xx_xxx_x_x__("sFP~1+86q5\u0008\u0015\táá¾ÛëÆÉÝßï\u0084ºµ¸\u008A\u008E¡\u009C`zl~xV", ""));

    private static readonly string ____xx_xxx_x_x_x___xxx_ = __xxx_xxx_x_xx_xxx_x_x__("^\"):-/H\u0004\u001A\u0018íäàûûÑÉ", "þÖâ\u0083");

    /// <summary>
    /// Built from helper results during static initialization; as a HashSet, repeated results
    /// collapse into one entry and membership checks cost constant time.
    /// </summary>
    private static readonly HashSet<string> __xxxx___xx_xx_xx___x = [__xxx_xxx_x_xx_xxx_x_x__("\r", ""), __xxx_xxx_x_xx_xxx_x_x__("âä", ""), __xxx_xxx_x_xx_xxx_x_x__("_+(", "â\u009FPkb´à®\u009A"), __xxx_xxx_x_xx_xxx_x_x__("¯§¹", "HÍ\u0014¤\u000E"), __xxx_xxx_x_xx_xxx_x_x__("\u0013\n", ""), __xxx_xxx_x_xx_xxx_x_x__(", ", ""), __xxx_xxx_x_xx_xxx_x_x__("\u000F\u0011", "ôc¿UØ\u0093·"), __xxx_xxx_x_xx_xxx_x_x__("\u001Fñÿ", "A(\u0098{ê\u0081÷ô¢9Áá"), __xxx_xxx_x_xx_xxx_x_x__("±£", "WH\u0007-§Ç\u0090É\u0091sµLÄ"), __xxx_xxx_x_xx_xxx_x_x__("gg}", "Ú\u0017å)oÌé¸"), __xxx_xxx_x_xx_xxx_x_x__("DR", ""), __xxx_xxx_x_xx_xxx_x_x__("\u0003\u001F", ""), __xxx_xxx_x_xx_xxx_x_x__("c\u007Flp", ""), __xxx_xxx_x_xx_xxx_x_x__("2\u0011", "Ýéæ¬\u0095ÄBEMY*\u0014"), __xxx_xxx_x_xx_xxx_x_x__("3\u0015", "È(.;p:\u001D[Z¦@"), __xxx_xxx_x_xx_xxx_x_x__("òÌ", "ðSI\u000F@Ç\u0014¸C?R"), __xxx_xxx_x_xx_xxx_x_x__("ãûï", "\n\u0090½5Öy\u009F"), __xxx_xxx_x_xx_xxx_x_x__("ÃÕ", ""), __xxx_xxx_x_xx_xxx_x_x__("~v", ".Õ)ã\u0014ËË"), __xxx_xxx_x_xx_xxx_x_x__("BF", ""), __xxx_xxx_x_xx_xxx_x_x__("%(\u0007\u0003", "Ñ'Þ~mö³"), __xxx_xxx_x_xx_xxx_x_x__("u`nb", "S\u009BºW4"), __xxx_xxx_x_xx_xxx_x_x__("\u0081\u0094a", ""), __xxx_xxx_x_xx_xxx_x_x__("ÑÄÖÓ³", "\u0016à}1\u009CBgÞc«"), __xxx_xxx_x_xx_xxx_x_x__("6!59", "èÜ?=3\u00ADJ)\u001FË¢"), __xxx_xxx_x_xx_xxx_x_x__("ÐÃ×Ë¥", "®\u0013Ù\tÇüë0"), __xxx_xxx_x_xx_xxx_x_x__("buAXW", ""), __xxx_xxx_x_xx_xxx_x_x__("\u0008ëïè", "}\u009FeùqÌ"), __xxx_xxx_x_xx_xxx_x_x__("\u007FzpS", "\né\u0098~Þb\u009A"), __xxx_xxx_x_xx_xxx_x_x__("\u0088k", ""), __xxx_xxx_x_xx_xxx_x_x__(">1$", "\u0091#ß´ð"), __xxx_xxx_x_xx_xxx_x_x__("", ""), __xxx_xxx_x_xx_xxx_x_x__("~ycv", "")];

    /// <summary>
    /// Twenty-two punctuation characters, among them operators, brackets, wildcard marks, the
    /// quote, the backslash and comparison signs; the set gives constant-time lookups when scanning
    /// text one character at a time.
    /// </summary>
    private static readonly HashSet<char> _xxxxx__x_x_xxx__xx_x_ = ['+', '-', '&', '|', '!', '(', ')', '{', '}', '[', ']', '^', '~', '*', '?', ':', '"', '\\', '/', '=', '<', '>'];

    /// <summary>
    /// A small set of helper results with the same lookup behaviour as the larger set above.
    /// </summary>
    private static readonly HashSet<string> _x____xx____xxxxx__x_x_ = [__xxx_xxx_x_xx_xxx_x_x__("ôò\u0087", "\u0090ç3\n¹\u000C"), __xxx_xxx_x_xx_xxx_x_x__(",8", "·Mß~ \u0090H¤"), __xxx_xxx_x_xx_xxx_x_x__("åýí", "")];

    /// <summary>
    /// RegexOptions.Compiled pays a one-time build cost during static initialization in exchange
    /// for faster matching afterwards; unlike its neighbour, this field is not readonly, so any
    /// code in the class may replace it.
    /// </summary>
    private static Regex _x____x_xx____x_xx_xxx_x = new(__xxx_xxx_x_xx_xxx_x_x__("", "ö~¬\tG¯ý\u0092|\u0012#^Yå"), RegexOptions.Compiled);

    private static readonly Regex _x____x_x___xxxxx__xxx_x = new(__xxx_xxx_x_xx_xxx_x_x__("", "û¯\u008B(Ì½u?ô¥"), RegexOptions.Compiled);

    /// <summary>
    /// Each string constant from here down is computed once by the helper when the type initializes
    /// and shared by all instances.
    /// </summary>
    private static readonly string _xxx_xx_xx__x_x__xx__x = __xxx_xxx_x_xx_xxx_x_x__("Þ±«¸¶¶\u0082", "");

    private static readonly string _xx__x____x_____x__xxx_ = __xxx_xxx_x_xx_xxx_x_x__("", "Åm¤^0`Â\u0089\u0014Xµ");

    private static readonly string _xxxx_x_xx_xx_xx_x = __xxx_xxx_x_xx_xxx_x_x__("Z^", "âX\u0094cåê");

    private static readonly string _x_x_x_xx___x__xxx_xx_x_ = __xxx_xxx_x_xx_xxx_x_x__("", "\u009C2'ç\u009Bì");

    private static readonly string _xx__xxxx_xxx____xxxxxx_ = __xxx_xxx_x_xx_xxx_x_x__("K!0 41\u0006", "");

    private static readonly string __x__xx_x_x___xxxxx_xx__ = __xxx_xxx_x_xx_xxx_x_x__("brwDAA_I-*>0\u0013\n", "¹ã\u0093Ú\u0089ýðáçÜÏÐ1ßÚ");


    /// <summary>
    /// The only public constant in this group, so code outside the class can read it.
    /// </summary>
    public static readonly string _xx_xxxx___xx_x_____x__x = __xxx_xxx_x_xx_xxx_x_x__("üøÍÂÝÚÎ·", "\u008D~4RX©");

    private static readonly string __xxxx_x__xx_x_x___xxx__ = __xxx_xxx_x_xx_xxx_x_x__("", "\u009E'¹mc");

    private static readonly string __x_x_____xx_____x_xxx = __xxx_xxx_x_xx_xxx_x_x__("\ue283\ue281\ue281\ue283\ue281\ue281\ue283", "\ue282\ue283\ue281\ue281\ue281\ue281\ue281\ue283\ue281\ue283\ue28agrÑ´¢Ü®\ue2bf~\ue291ö¶n\u008c\uf46c~¾Èn\u0088\ue28b.\u0003t:S\u0097ùbk,\u0001FÙ6\u0086f\u0010= . null");

    private static readonly string __xxxxx_x__x__xxxxxxx__x = __xxx_xxx_x_xx_xxx_x_x__("\ue283\ue283\ue283\ue283\ue283", ";»1\u0010\u0098h");

    private static readonly string _______xxx_xxx___x_xx_ = __xxx_xxx_x_xx_xxx_x_x__("}xzLJZY <&93\0\n\u0006\u001C", "\ue29d\ue2997\ue2ac\ue29b\ue2982\ue296\ue5af\ue4b3\ue5b1\ue303\ue2c6\ue2b8\ue2ae\ue2a7\ue2c6a\ue2cc");
    private static readonly string _x_xx_____xxx__x__x_x_xx = __xxx_xxx_x_xx_xxx_x_x__("", "");

    private static readonly string __x_x__x_________x = __xxx_xxx_x_xx_xxx_x_x__("èêðüÌ", "ñ®\u009EEh");

    private static readonly string _xxxxx______xx_x_xxxxxxx = __xxx_xxx_x_xx_xxx_x_x__("\u0090eiwuIIGAU\"&8+2", "\u0007ÎKÛåÐ0k");

    private static readonly string _x__xx___xxxxx_x_xxxx_x = __xxx_xxx_x_xx_xxx_x_x__("ó÷åùÊÎ", "\ue287$ \u0085Õy^furÖß=4Ì«\ue2babÆã");

    private static readonly string _x___x_x_xxxx___x_x__xxx = __xxx_xxx_x_xx_xxx_x_x__("", "½NÚO\u0083öÆG");

    private static readonly string ___x_xx__x_xxx__xx___xxx = __xxx_xxx_x_xx_xxx_x_x__("\"5\u000B\u001E\u0015\u0011ôèüùõÍÁÃÙÈ¨¬¹¾", "íV%ìb");

    private static readonly string _x__xxx_xx_xxx__x____x__ = __xxx_xxx_x_xx_xxx_x_x__("UX60 2", "âVÅ5\u009E\\[\u0085ëààè=©");

    private static readonly string __x__xxxx____xxxxx = __xxx_xxx_x_xx_xxx_x_x__("iEL[]3", "");

    private static readonly string _____xxxx_x___x_xx__xxx = __xxx_xxx_x_xx_xxx_x_x__("", "");

    private static readonly string __xxx___x__xx_xx__xxx_x_ = __xxx_xxx_x_xx_xxx_x_x__("òÌÂØÑ¨¦«", "\u0096°Ú|r");

    private static readonly string _xx__xx_________xxxx__xx = __xxx_xxx_x_xx_xxx_x_x__("ÛÀÃÏ§®»½", "ãi\nQ²1\u0092");

    private static readonly string __x____x__xx__xxxxxx_ = __xxx_xxx_x_xx_xxx_x_x__("ïÛÙÕ", "");

    private static readonly string _xx_x_xxxx_x__x___xx___ = __xxx_xxx_x_xx_xxx_x_x__("\u0091jornHGA", "\u0092Sl«/Ì¬\u008A");

    private static readonly string __xxxxxxx_x_xx_xx_x_x = __xxx_xxx_x_xx_xxx_x_x__("", "(\u0081-\t\u008A¶[tBJ");

    private static readonly string _xx____x__x__x_xxx_xx_xx = __xxx_xxx_x_xx_xxx_x_x__("k`xiAEF", "fÂ\u0015É¨");

    /// <summary>
    /// Ticks count 100-nanosecond steps, so any change in modification time, even under a second,
    /// gives the lookup a different pair; a null source throws when its Id is read.
    /// </summary>
    private bool AttachmentNeedsIndexing(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.IAttachmentSource _____x_x_x_xxx__xx_x_xx_)
    {
        return !_xxxxxx_xx_xxxxxxx___x__(_____x_x_x_xxx__xx_x_xx_.Id, _____x_x_x_xxx__xx_x_xx_.ModificationDateTime.Ticks);
    }
    /// <summary>
    /// The argument is cast to two different types, one to read Id and one to read
    /// ModificationDateTime. An object that lacks either type throws InvalidCastException before
    /// the lookup runs.
    /// </summary>
    private bool ItemNeedsIndexing(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x __x__xx_xx__xx_x_x_____)
    {
        return !_xxxxxx_xx_xxxxxxx___x__(((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)__x__xx_xx__xx_x_x_____).Id, ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x_x_x_x__xx_xx____)__x__xx_xx__xx_x_x_____).ModificationDateTime.Ticks);
    }
    /// <summary>
    /// Uses the same two casts as ItemNeedsIndexing. For example, if an entry's modification time
    /// moves forward one second, Ticks grows by 10,000,000, and the result depends only on whether
    /// the lookup recognises the new pair.
    /// </summary>
    private bool EntryNeedsIndexing(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_ ___xx_xxxxxxxx____x_xx)
    {
        return !_xxxxxx_xx_xxxxxxx___x__(((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)___xx_xxxxxxxx____x_xx).Id, ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x_x_x_x__xx_xx____)___xx_xxxxxxxx____x_xx).ModificationDateTime.Ticks);
    }
}
