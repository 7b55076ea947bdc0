/*
 * Builds the program's file-system paths from the base folders in the injected settings. The
 * platform info decides whether the short ID directory name is cut down. Temp and app-data getters
 * create their directory on every call, so paths built on them have an existing parent. The
 * attachment getters only build paths and create nothing.
 */
using System;
using System.IO;
using WelreLio._xxxxxx___xxx_____xxxx_x__.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio.Core.Foundations.General;
using WelreLio.Sys.Types.Implementation._8._.Web;

namespace WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__;

public class AppPaths
{
    private readonly ClientInfo _platform;

    private readonly _xx_xx__xx__x___x_x___xx _settings;

    public AppPaths(ClientInfo platform, _xx_xx__xx__x___x_x___xx settings)
    {
        _platform = platform;
        _settings = settings;
    }

    public string GetShortIdDirectory(Guid id)
    {
        // A Guid's 16 bytes give 24 Base64 characters, and the last two are padding, so taking 22
        // keeps every data character.
        string text = Convert.ToBase64String(id.ToByteArray()).Substring(0, 22);
        // On Windows, when this platform value is zero, only the first 5 of the 22 characters are
        // kept.
        if (_platform._x__xx__x__xxx_xxx_x__x_ == ___x_xx_x___xxx_x__xxxx_._x____x___xx__x_x__xx_x.Windows && (int)_platform.__xx__xx_x__x______x__ == 0)
        {
            text = text.Substring(0, 5);
        }
        return Path.Combine(GetAppDataDirectory(), text);
    }

    public string GetNewTempPath()
    {
        return Path.Combine(GetTempDirectory(), Guid.NewGuid().ToString(DecodeString(";", "")));
    }

    public string GetTempMarkerPath()
    {
        return Path.Combine(GetTempDirectory(), ___x_____x__x__xxxxx__xx._xxxxxxxx__xx_);
    }

    /// <summary>
    /// Takes the sum of the first four key characters and XORs each character with (that sum + 7 ×
    /// index) mod 255. For example, with a sum of 100, index 2 is XORed with 114. Running the
    /// result through again with the same key gives back the input.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = encoded.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }
        return new string(array);
    }

    public string GetTempNamedPath()
    {
        return Path.Combine(GetTempDirectory(), DecodeString("ÂøÜß÷Á´µ¯¶¨\u008A\u0085\u009F", ":I¸Z\u008B-îüå"));
    }

    public string GetTempDirectory()
    {
        string path = Path.Combine(_settings._x_xx_x_xx_x__xx_x______, DecodeString("Øö÷Ñ", ""));
        // Calling CreateDirectory on a folder that already exists does nothing, so repeated calls
        // are harmless.
        Directory.CreateDirectory(path);
        return path;
    }

    public string GetAppDataDirectory()
    {
        string txAppDataDirectory = _settings.__xx__x_x__x__xxxxx___xx;
        Directory.CreateDirectory(txAppDataDirectory);
        return txAppDataDirectory;
    }

    public string GetTempPath(string name)
    {
        return Path.Combine(GetTempDirectory(), name);
    }

    public string GetFolderFilePath(string name)
    {
        return Path.Combine(_settings._x_xx_x_xx_x__xx_x______, DecodeString("²\u009AucrwqU", "Åy<y\u008CX6Y:&\u001FïHª¸"), name + DecodeString("", "\u0003Ù¬O:âúÍ°òG\u0096"));
    }

    public string GetNestedFolderFilePath(string name)
    {
        return Path.Combine(_settings._x_xx_x_xx_x__xx_x______, DecodeString("\u007F!1'63\r\u0019", "æ½\u000F\u0085nm\u001B.õv$\u0008om"), DecodeString("", ""), name + DecodeString("", ""));
    }

    public string GetFolderPath(string name)
    {
        return Path.Combine(_settings._x_xx_x_xx_x__xx_x______, DecodeString("", "Nç(t\u0013"), name);
    }

    public string GetBrainAttachmentsDirectory(Guid brainId)
    {
        return Path.Combine(GetAttachmentsRootDirectory(), brainId.ToString());
    }

    /// <summary>
    /// Unlike the temp and app-data getters, this one does not create the folder.
    /// </summary>
    public string GetAttachmentsRootDirectory()
    {
        return Path.Combine(_settings._x_xx_x_xx_x__xx_x______, DecodeString("s\\TO+", ""));
    }

    public string GetAttachmentVersionPath(__xx___xxxx__xx__xxxxxx attachment, Guid versionId)
    {
        string fileName;
        // These two attachment types take their base name from Name and get no extension. Every
        // other type takes the stem and extension of Location, with the version ID between them.
        if (attachment.Type == __x___x__xx_x_xx_xx_xxxx.___xx____xxxx__x____xxx_ || attachment.Type == __x___x__xx_x_xx_xx_xxxx._x__x________x____xxx_x)
        {
            fileName = attachment.Name + DecodeString("(", "ÅMôo\u0001a<íâ") + versionId.ToString(DecodeString("<", "Ûw6È\u008D_\u008A"));
        }
        else
        {
            fileName = Path.GetFileNameWithoutExtension(attachment.Location) + DecodeString("º", "µ\u0093)s@_¶»ã«E") + versionId.ToString(DecodeString("B", "Ø6o\u00ADPÚd\u000E1¿&Jñ")) + Path.GetExtension(attachment.Location);
        }
        return Path.Combine(GetBrainAttachmentsDirectory(attachment.BrainId), fileName);
    }

    /// <summary>
    /// Builds the same stem, separator, version and extension shape as the non-Name branch of the
    /// other overload, for callers that hold only the IDs and location.
    /// </summary>
    public string GetAttachmentVersionPath(Guid brainId, Guid versionId, string location)
    {
        string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(location);
        string extension = Path.GetExtension(location);
        return Path.Combine(GetAttachmentsRootDirectory(), brainId.ToString(), fileNameWithoutExtension + DecodeString("\u000E", "r'\t®½þ\\\u0014N\u0096") + versionId.ToString(DecodeString("S", "")) + extension);
    }

    /// <summary>
    /// This value is set once, when the type is first initialized.
    /// </summary>
    public static readonly string ReservedName = DecodeString("ÓÉÊÇ", "");
}
