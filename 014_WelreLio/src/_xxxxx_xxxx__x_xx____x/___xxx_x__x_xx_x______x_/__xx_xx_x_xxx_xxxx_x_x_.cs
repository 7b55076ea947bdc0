/*
 * Builds file and directory paths for the program from an environment object and a folder set,
 * both supplied through the constructor. Most results are combined under one of two roots, and the
 * methods that return those roots create the directory before returning it. Text fragments for
 * path segments, suffixes and format strings are produced by the private Decode helper. The two
 * methods with three leading underscores build file names from a Guid and place them in per-item
 * subfolders.
 */
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using static WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x;

namespace WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_;

public class __xx_xx_x_xxx_xxxx_x_x_
{
    /// <summary>
    /// Read to check the operating system and a second setting when the short id is built.
    /// </summary>
    private readonly ____xx__xxxx_xx__x____xx _environment;
    /// <summary>
    /// Provides the root paths that every method here combines with.
    /// </summary>
    private readonly _x___xx_x__x____x___x_x_ _folders;

    public __xx_xx_x_xxx_xxxx_x_x_(____xx__xxxx_xx__x____xx ______x_xx__x__xx_______, _x___xx_x__x____x___x_x_
        __xx_xxx_x__x_____xx_xx)
    {
        _environment = ______x_xx__x__xx_______;
        _folders = __xx_xxx_x__x_____xx_xx;
    }


    /// <summary>
    /// Returns a directory path named by a compact form of the Guid.
    /// </summary>
    public string _____x_x__xxxxxx____(Guid __xxxxxxxx__xxxxxxx__xxx)
    {
        //Make a shorter version of the Guid
        var id = Convert.ToBase64String(__xxxxxxxx__xxxxxxx__xxx.ToByteArray()).Substring(0, 22);

        // Only on Windows, and only when the second setting holds its default value, is the id cut
        // to its first 5 characters.
        if (_environment._x__xxxxx__xx__x___x__x == _xxxx__x_x_x_x_xx__x____.Windows &&
            _environment._x_xx_x_x_xx__x____xxx_ == default)
            id = id[..5];

        return Path.Combine(_xx__x___x_x_x_x___xx_(), id);
    }

    public string _xxx_xx__xxx__x_x_xxxx__()
    {
        return Path.Combine(_x_______xxx_xxxxxx_xx_x(), Guid.NewGuid().ToString(Decode("\u0004", "\ni_w¬½E»\u0086\u0099o")));
    }

    public string _x_x___x_xxxx_xx_xxxx_x()
    {
        return Path.Combine(_x_______xxx_xxxxxx_xx_x(), __xxx___x_xxxxxxx_x_x__._xxx_x_x___x_x__xxx__x_);
    }

    public string _x__x___x____xxxxxx_x___()
    {
        return Path.Combine(_x_______xxx_xxxxxx_xx_x(), Decode("", "=CyÍ"));
    }

    /// <summary>
    /// Creates the directory before returning it, so the callers that combine a name onto it get a
    /// path whose parent exists. Calling it again does nothing more, because
    /// Directory.CreateDirectory does not fail when the directory is already there.
    /// </summary>
    public string _x_______xxx_xxxxxx_xx_x()
    {
        var d = Path.Combine(_folders._x_xxx____xxxx_xxxx__x, Decode("\u000C:\u000B\u001D", ""));
        Directory.CreateDirectory(d);
        return d;
    }


    /// <summary>
    /// Takes the key as the sum of the first four characters of the second argument, wrapped to a
    /// char. It then XORs each character of the first argument with (key + i * 7) % 255. For
    /// example, with key 100, character 0 is XORed with 100 and character 1 with 107. An empty
    /// first argument returns an empty string.
    /// </summary>
    private static string Decode(string __x_xx___x__xxxx_xx__xx_, string ___xx_x_xxx__xx__xx____)
    {
        var key = (char)(___xx_x_xxx__xx__xx____[0] + ___xx_x_xxx__xx__xx____[1] + ___xx_x_xxx__xx__xx____[2] +
                         ___xx_x_xxx__xx__xx____[3]);

        var chars = __x_xx___x__xxxx_xx__xx_.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);

        return new string(chars);
    }


    /// <summary>
    /// Like the method above, this ensures the directory exists on every call.
    /// </summary>
    public string _xx__x___x_x_x_x___xx_()
    {
        var d = _folders._xxx_xx_x__xx_xx___;
        Directory.CreateDirectory(d);
        return d;
    }

    public string __xx__xxxxx___x_x__x_x_(string _x_xx___xxxxx_xx_x____x)
    {
        return Path.Combine(_x_______xxx_xxxxxx_xx_x(), _x_xx___xxxxx_xx_x____x);
    }

    /// <summary>
    /// Unlike the methods that use the common root, this and the next two methods do not create any
    /// directory.
    /// </summary>
    public string _x_xx_xxx__x_xx__xxxxxxx(string _x______xxx_x_x_x____xxx)
    {
        return Path.Combine(_folders._x_xxx____xxxx_xxxx__x, Decode("4\u0018öîíúòÐ", "4K\u0005íL¾=\u0008"),
            _x______xxx_x_x_x____xxx + Decode("", "4ßÈáC\u0097O\u00A0§ýÓ"));
    }

    public string _x____xxx__xx_xx__x_xx(string __x_xx______x__xx__x_x_x)
    {
        return Path.Combine(_folders._x_xxx____xxxx_xxxx__x, Decode("òÚ´\u00A0³¸°\u0096", ""), Decode("êÄôØ¶®\u00ADº²", ""),
            __x_xx______x__xx__x_x_x + Decode("TææøüÿÌÄ\u009FÈÑ¡", "+0ÓJòêÈd¸W\u009C\n"));
    }

    public string ___xx__xxx_xx_x_xxxx_x_(string ___x__x__xx_xxx__xx____x)
    {
        return Path.Combine(_folders._x_xxx____xxxx_xxxx__x, Decode("#\u0019\u001EåçûãÁÓÇÚÒ", "Ï×sTz£mÇ\u000B\u0084Ñ\u00A0AU"), ___x__x__xx_xxx__xx____x);
    }


    /// <summary>
    /// Names the folder after the Guid in its default hyphenated form, under the root returned
    /// below.
    /// </summary>
    public string _x_x_xxx__xx_x____x_xx(Guid _x__x___xx___xx__xxx_xxx)
    {
        return Path.Combine(_x_x___xxx_____x____x_x(), _x__x___xx___xx__xxx_xxx.ToString());
    }

    public string _x_x___xxx_____x____x_x()
    {
        return Path.Combine(_folders._x_xxx____xxxx_xxxx__x, Decode("#\u000Cäÿû", "¾®¢g\\Á×\u0099\u0080\u0089rw.RRç\t"));
    }

    /// <summary>
    /// Builds the file name in one of two ways, depending on the item's Type.
    /// </summary>
    public string ___xxx____xxxx___xx_xx_(_x__x_xx__x_x_xxx_xx_x __x__xx_x_xx___xx__x__x,
        Guid _xx__xxxx_x_xx_____xx_xx)
    {
        string name;

        // For these two Type values, the name comes from Name and has no extension. Any other type
        // keeps the file name and extension from Location.
        if (__x__xx_x_xx___xx__x__x.Type is _x_xx__x_xxxx__x_xxxxx_x._x___x____xxx__xxx__x_xx or
            _x_xx__x_xxxx__x_xxxxx_x._x__x__x_x__x__x_____)
            name = __x__xx_x_xx___xx__x__x.Name + Decode("à", "Ò`\u008Fü>ÍH") + _xx__xxxx_x_xx_____xx_xx.ToString(Decode("i", "\u0094ôÁ»6ëØ"));
        else
            name = Path.GetFileNameWithoutExtension(__x__xx_x_xx___xx__x__x.Location) + Decode("|", "àéfñ½\u008D\u008Cîo") +
                   _xx__xxxx_x_xx_____xx_xx.ToString(Decode(",", "")) + Path.GetExtension(__x__xx_x_xx___xx__x__x.Location);

        // The file goes in the folder for the item's BrainId, not the folder for the Guid
        // argument.
        return Path.Combine(_x_x_xxx__xx_x____x_xx(__x__xx_x_xx___xx__x__x.BrainId), name);
    }

    /// <summary>
    /// Keeps the extension of the given file name and inserts the formatted Guid before it, in a
    /// folder named after the first Guid.
    /// </summary>
    public string ___xxx____xxxx___xx_xx_(Guid _xx_x________x______x_x, Guid _x_xx_x___x____x_xx__xxx, string _x_x_x___x__x_xx____xxx_)
    {
        var name = Path.GetFileNameWithoutExtension(_x_x_x___x__x_xx____xxx_);
        var ext = Path.GetExtension(_x_x_x___x__x_xx____xxx_);

        return Path.Combine(_x_x___xxx_____x____x_x(), _xx_x________x______x_x.ToString(),
            name + Decode("º", "\u008A^¦Vb(¢~\u007F\u000Cn[c\\'ê") + _x_xx_x___x____x_xx__xxx.ToString(Decode("¶", "È\u0001:Ôã²q¥]¬Ä!\n\u0089+")) + ext);
    }

    public static readonly string _x_x__xxxx_xx_x_xx_xx = Decode("", "F\u0003ä©ºò");
}
