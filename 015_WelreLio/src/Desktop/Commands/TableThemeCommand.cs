/*
 * Base for table-theme commands. A command is available only while the static table-theme member
 * is non-null and, if a context is given, a numeric field on it is non-zero; execution runs the
 * virtual ExecuteThemeCommand. It also holds the logger, Messages, and the file extension and
 * filter pattern shared by table import and export.
 */
using Xwt;

namespace WelreLio.Desktop.Commands;

public class TableThemeCommand : _x__xx__x__xx_x_x____x_
{
    public override bool __x__x_xxxxx_x_x__x____x(___x_x_x__x____x__xxxx__ context)
    {
        // With a null context only the theme's presence matters.
        return __x___xx_x_xx_____xxx.___x__xx___xx__xxx__xxx_ != null && (context == null || context._xxxx_xx__xx_x__x_xxx_x_ != 0);
    }

    /// <summary>
    /// Character i is XORed with (s + 7*i) % 255, where s is the sum of key's first four characters
    /// cast to char. Running it twice with one key returns the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var num = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (var i = 0; i < array.Length; i++) array[i] = (char)(array[i] ^ (num + (i * 7)) % 255);
        return new string(array);
    }

    protected override void _____xx__x_xx_x_xx_xx___(___x_x_x__x____x__xxxx__ context)
    {
        // All real work is in the subclass override of ExecuteThemeCommand.
        ExecuteThemeCommand();
    }

    /// <summary>
    /// The default body is empty, so the base class itself does nothing when executed.
    /// </summary>
    public virtual void ExecuteThemeCommand()
    {
    }

    public override bool ___x__xx_xxxx_x________x => false;

    public override bool __x__xxx_xx__xxx_x__x_x => false;

    /// <summary>
    /// Reads the static member on every access, so the value can change between calls or be null.
    /// </summary>
    public _x_______xx__x__xxxxxx TableTheme => __x___xx_x_xx_____xxx.___x__xx___xx__xxx__xxx_;

    /// <summary>
    /// Filled from a static source when each instance is constructed.
    /// </summary>
    protected readonly WelreLio._xx__xx__x_x_x___x__xxx_.___xxxx_x__x___xx__x__x Messages = __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x;

    public TableThemeCommand()
    {
    }

    protected static readonly global::WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger Logger = global::WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger(Decode("", "gX\u0001î»{\u009aé©h"));

    /// <summary>
    /// It must come before FileFilterPattern because static fields initialize in text order.
    /// </summary>
    public static string FileExtension = Decode("79%!3\u0003", "ã!öG$Ä²>ÈÞÍnãÄ");
    /// <summary>
    /// macOS gets the bare extension. Other systems prefix it with a Decode string.
    /// </summary>
    public static string FileFilterPattern = WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsMacOS ? FileExtension : Decode("ÿò", "sã#[\u0081â\u0082ÏÁÈº°\u0086") + FileExtension;
}
