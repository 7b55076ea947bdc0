/*
 * Builds absolute file and directory paths for the application's stored data by joining a base
 * directory with fixed segment names, most of them run through the private XOR routine when the
 * path is built. Most paths start at the user-data base directory from the injected settings
 * object. A few directory methods start instead at the location returned by the injected directory
 * utility, as do the per-child paths built on one of them. Methods that hold the path in a local
 * variable create the directory with Directory.CreateDirectory before returning it, so callers can
 * write into it at once; expression-bodied methods only compose strings.
 */
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

namespace WelreLio.___x___________xx_x_xx;

public class __x_x_xxx___x__xxx
{
    /// <summary>
    /// Computed once during type initialization, so this segment is decoded a single time and
    /// reused by every call that builds a path from it.
    /// </summary>
    public static readonly string _xxx__x_x_xx___x_xxx_x = Decode("\"\u001C\u001Bïÿ", "ùWQÈ)«\u0012i");

    /// <summary>
    /// The three dependencies are assigned only in the constructor and are not null-checked, so a
    /// null argument surfaces as a NullReferenceException on first use.
    /// </summary>
    private readonly WelreLio._xx__x_x__xx_x___x_xx_._____x_xxxx___x__x__x__x
        _userDataSettings;

    private readonly WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx._xxxxx__xx_x_xxx_xx___ _directoryUtils;

    private readonly _x__x___x_x_xx_____xx__x _storageSettingsProvider;

    public __x_x_xxx___x__xxx(
       WelreLio._xx__x_x__xx_x___x_xx_._____x_xxxx___x__x__x__x userDataSettings,
      WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx._xxxxx__xx_x_xxx_xx___ directoryUtils,
      _x__x___x_x_xx_____xx__x storageSettingsProvider)
    {
        _userDataSettings = userDataSettings;
        _directoryUtils = directoryUtils;
        _storageSettingsProvider = storageSettingsProvider;
    }

    /// <summary>
    /// Uses the storage provider's value and falls back to the user-data setting only when that
    /// value is null; an empty string from the provider is returned as is.
    /// </summary>
    public string _x___xx_x_xxxxx__xxx_xx() => _storageSettingsProvider._x_xx_x_xxxxx_xx__xxxxx_ ?? _userDataSettings._x_x___x_x_xx__xx_xxx_x;

    /// <summary>
    /// The result is base/segment/&lt;id&gt;&lt;suffix&gt;. The Guid is written in its default
    /// hyphenated 36-character form, and isDeleted picks which decoded suffix follows it.
    /// </summary>
    public string ___x________xxxx__xxx___(
        System.Guid messageId,
        bool isDeleted) =>
        System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            Decode("AxpqqrEAV '1>2\u0016", "Attachment_Cache"),
            messageId + (isDeleted ? Decode("Uõìòç", "TÉùc\u0003ä\u008Cñ¡") : Decode("\u009AË¬®", "{\u0018(øÇ¥üEø!\u00895")));

 public string _xxx_x_x___x__x__x_xxx() =>
        System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            _xxx__x_x_xx___x_xxx_x);

 /// <summary>
 /// Private, so this directory is reached only through the public method that appends a ciphered
 /// value to it.
 /// </summary>
 private string GetCipheredValueDirectory() =>
        System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            Decode("%\u000C\u0017\u0013ç", "\u008Cç\u00A0Qu)ë\u0086¢"));

 /// <summary>
 /// A reversible XOR transform. The seed is the sum of the key's first four chars, truncated to 16
 /// bits, and char i is XORed with (seed + 7i) % 255. Only the low byte changes, so running it
 /// twice with the same key restores the input. A key shorter than four chars throws
 /// IndexOutOfRangeException, and chars past the fourth are ignored. Example: a seed of 300 gives
 /// masks 45, 52 and 59 for i = 0, 1 and 2.
 /// </summary>
 private static string Decode(string encoded, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = encoded.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
        }
        return new string(chars);
    }

    /// <summary>
    /// localFileName is appended unchecked; if it is a rooted path, Path.Combine discards the
    /// earlier segments and returns it alone.
    /// </summary>
    public string _xx_________xxxx_xx_x_x_(
        string localFileName) =>
        System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            Decode("ÞðÈÙ÷Ú¡¡µ", "0=èBÇRsë\u0011\u009Dð"), localFileName);

 public string __xx_xx_x___xxxxx_x___() =>
        System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            Decode("", ""));

 /// <summary>
 /// The same Path.Combine rule applies here: a rooted cipheredValue replaces the directory part
 /// entirely.
 /// </summary>
 public string ___x_xxx___xx_xxx_x__x__(
        string cipheredValue) =>
        System.IO.Path.Combine(
            GetCipheredValueDirectory(),
            cipheredValue);

 /// <summary>
 /// This segment comes from a constant on the directory utility type rather than from a decoded
 /// literal.
 /// </summary>
 public string _x_____xx__xxx_____x_x_() =>
        System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx._xxxxx__xx_x_xxx_xx___
                ._xxx__x__x_____xx_xx_xx_);

 /// <summary>
 /// Nests under the previous method's directory and does not create it.
 /// </summary>
 public string __xxxx__x_x______xx_x_() =>
        System.IO.Path.Combine(
            _x_____xx__xxx_____x_x_(),
            Decode("8öùýë\u0080õËÅÓ±¾¢", "Electron_Drop" + ".link"));

 public string ___x__x_x___xxxxxx__x___() =>
        System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            Decode("½\u0094\u0094chcp^QKXV", "Library_IndexVersion"));

 public string _x_x_xx___xx_x___x____() =>
        System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            Decode("¤\u0097\u0094my", "}¸²\u0005"));

 public string ___xx_xx__x_xxx___xx____() =>
        System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            Decode("Backup", "Ê$\u009FD\u0096º¯w"));

 public string __x__x__x_x_xx___xx_xx_x() =>
        System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            Decode("ÅýêÔÜíßÓ\u00A0¢¼¾\u0093É\u009A\u008D\u0088", "\u0094\u000Cþì\n\u001C"));

 public string _x__xxxx_xxxx_xx____xx_() =>
        System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            Decode("ÊåäêÊÁúÔ±½»\u0094´\u008A\u008F\u009B\u0097f{!beP", "=zÕûJ\u008CJ\u00A07\u0016v#E\u0099"));

 /// <summary>
 /// Two decoded segments give a path two levels below the base directory.
 /// </summary>
 public string _xxx__xxxx____x_x__xx_xx() =>
        System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            Decode(")áæâõÁÓËÆ", "Cache"), Decode(">\r\u0008öìý", "!¿°Û@:×H\u0004\"\u000BJzO<"));

 public string _____x__x____x___xxx___() =>
        System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            Decode("(æçáôþÒÈÇ", "pD$£o(Îª+¼È4¨"),
            Decode("ÂíÀÞ", "\u0091iæµmHYºtÜe"));

 /// <summary>
 /// Directory.CreateDirectory creates any missing parent directories and does not fail if the path
 /// already exists, so repeated calls are idempotent.
 /// </summary>
 public string _x_xx____x_x_xxxx_______() {
        string path = System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            Decode("EbWebViewCache", "ÊÊæM\u0004\u0096413"));
        System.IO.Directory.CreateDirectory(path);
        return path;
    }
 /// <summary>
 /// Rooted at the directory utility's location rather than the user-data base directory; the next
 /// two methods follow the same pattern.
 /// </summary>
 public string _x_xxxx_x_x_xxxxx___x_x()
    {
        string path = System.IO.Path.Combine(
            _directoryUtils._xx_x___x__x_____xxxxxxx(),
            Decode("LocalData" + "_TEMP", ".Ö½#éÉ\u0002ÆÊyQ"));
        System.IO.Directory.CreateDirectory(path);
        return path;
    }
 public string _xxxxxx_xxxx__x___xx_xx() {
        string path = System.IO.Path.Combine(
            _directoryUtils._xx_x___x__x_____xxxxxxx(),
            Decode("Temp", "Temp"));
        System.IO.Directory.CreateDirectory(path);
        return path;
    }
 public string ___x__x____xxx_x__x_x___() {
        string path = System.IO.Path.Combine(
            _directoryUtils._xx_x___x__x_____xxxxxxx(),
            Decode("®\u009F©`ac", "\u0083(\u0097¬<"));
        System.IO.Directory.CreateDirectory(path);
        return path;
    }
 /// <summary>
 /// The child name is not validated. Calling this method, or either per-user method below, creates
 /// both the parent and the child directory as a side effect.
 /// </summary>
 public string _x_x___x_______x__xx___(
        string childDirectoryName)
    {
        string path = System.IO.Path.Combine(
            _x_xxxx_x_x_xxxxx___x_x(),
            childDirectoryName);
        System.IO.Directory.CreateDirectory(path);
        return path;
    }

    /// <summary>
    /// Only the per-user directory is created; the entry named by the appended constant is not.
    /// </summary>
    public string _xx___xxxxx__xxx__xx_x_(
        string userGuid) =>
        System.IO.Path.Combine(
            _x_x___x_______x__xx___(userGuid),
            WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_
                ._xxxx_x_x___xxx___x___x_);

    public string _xx___x_x_xx_x__xx_xx__x(
        string userGuid) =>
        System.IO.Path.Combine(
            _x_x___x_______x__xx___(userGuid),
            WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_
                ._xxx_xx__x_xx__x_xxx_xx_);

    /// <summary>
    /// Names the entry by the user Guid followed by a constant suffix, inside the directory that
    /// the earlier method creates on every call.
    /// </summary>
    public string __xx____xx__x_x_x___x(
        string userGuid) =>
        System.IO.Path.Combine(
            _x_xx____x_x_xxxx_______(),
            userGuid +
            WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_
                ._x___x_____x_x__xx_x___x);

    /// <summary>
    /// Ensures the upgrade directory exists but does not create the archive file. The Guid is
    /// written in its default hyphenated form, followed by the decoded suffix.
    /// </summary>
    public string ____x____x__xx__x_x___(
        System.Guid archiveId)
    {
        string directory = System.IO.Path.Combine(
            _userDataSettings.___x_xx_x_x_xxx__x_x__x,
            Decode("ApplicationUpgradeX", "ApplicationUpgradeX"));
        System.IO.Directory.CreateDirectory(directory);

        return System.IO.Path.Combine(
            directory,
            archiveId +
            Decode("\u001E]M*\"", ".zip"));
    }
}
