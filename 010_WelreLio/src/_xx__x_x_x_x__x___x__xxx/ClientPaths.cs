/*
 * Builds file and directory paths for the client. Most sit under the directory held in the
 * settings field _x_x__xx_xx__x_x_x__xx_; the user-level ones sit under the directory returned by
 * the environment method. Fixed name parts come from the private Decrypt helper on each call,
 * except MainFileName, which is computed once at type initialization. Methods that return a
 * directory under the environment base, or the export folder, create it on the way so callers can
 * write into it at once. The other paths are only composed.
 */
using System;
using System.IO;
using WelreLio._xxxxx_xx____x__xx_x_x_;

namespace WelreLio._xx__x_x_x_x__x___x__xxx;

public class ClientPaths
{
    /// <summary>
    /// Computed once when the class is first used; GetMainFilePath joins it to the settings base.
    /// </summary>
    public static readonly string MainFileName = Decrypt("", "\u000Eú¾\u0083)îBG");

    private readonly ____xxxx___xxx___x__xx__ _settings;

    private readonly WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._x_xx__x___x____xx_x__x _environment;

    private readonly __xx__x__xxxx_x___xxxxx_ _overrides;

    public ClientPaths(____xxxx___xxx___x__xx__ settings, WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._x_xx__x___x____xx_x__x environment, __xx__x__xxxx_x___xxxxx_ overrides)
    {
        _settings = settings;
        _environment = environment;
        _overrides = overrides;
    }

    /// <summary>
    /// Same routine as in AccountLicenseMonitor: a mask built from the sum of the first four key
    /// chars plus 7 per position, modulo 255, is XORed into each char.
    /// </summary>
    private static string Decrypt(string value, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((int)c + i * 7) % 255);
        }

        return new string(array);
    }

    public string GetEffectiveSetting()
    {
        // The override wins whenever it is non-null, even when empty; only null falls back to the
        // settings value.
        return _overrides._x___x_x__x_x__x_____x_ ?? _settings.___xxx__x_x_x__xxx___x;
    }

    /// <summary>
    /// Guid.ToString() gives the hyphenated 32-digit form, and isAlternate picks which of two
    /// suffixes follows it.
    /// </summary>
    public string GetBrainFilePath(Guid brainId, bool isAlternate)
    {
        return Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, Decrypt("", "bÞK-=}"), brainId.ToString() + (isAlternate ? Decrypt("", "ÌÉ=\u0003´Ô\u000Bá\u008AG") : Decrypt("Ü\u0089oo", ";\u0011ÊÛì")));
    }

    public string GetMainFilePath()
    {
        return Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, MainFileName);
    }

    private string GetStorageDirectory()
    {
        return Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, Decrypt("±\u0098b`j", ",úøÒ:\u008A"));
    }

    public string GetNamedFilePath(string name)
    {
        // Path.Combine drops the earlier parts when a later one is rooted, so an absolute name
        // yields that name alone and ignores the base directory.
        return Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, Decrypt("", "\u0015îyI^"), name);
    }

    public string GetDataFilePath()
    {
        return Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, Decrypt("o]WK-?3+#\u0006\r\u001D\u0019", "§Öt5Nð@"));
    }

    public string GetStorageFilePath(string fileName)
    {
        // The storage folder is not created here, unlike the user directories, and a rooted
        // fileName replaces it entirely.
        return Path.Combine(GetStorageDirectory(), fileName);
    }

    public string GetEnvironmentDirectory()
    {
        return Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._x_xx__x___x____xx_x__x._xxx____xx_xxx__xxxxxxx);
    }

    public string GetEnvironmentFilePath()
    {
        return Path.Combine(GetEnvironmentDirectory(), Decrypt("ÈæéÍÛ\u0090åÛµ£¡®\u0092", ""));
    }

    public string GetConfigFilePath()
    {
        return Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, Decrypt("¡\u0098io|wDj]WT*", "ë(\u0008Ú\u0014züOc\u009FK¬Áá3"));
    }

    public string GetAuxiliaryPath()
    {
        return Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, Decrypt("", ""));
    }

    public string GetSecondaryPath()
    {
        return Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, Decrypt("", ""));
    }

    public string GetStatusFilePath()
    {
        return Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, Decrypt("LbcoUjFXY-%5*N\u0013\u0016\u0001", "é\u00181Ñ\n\u0082Dîø"));
    }

    public string GetPreferencesFilePath()
    {
        return Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, Decrypt("\0?\",0\u000B$\u001A\u000B÷ýÒþðÁÅÝÝ²æ»®©", "üÑC1ÐH\u0006J\u0095K"));
    }

    public string GetNestedFilePath()
    {
        return Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, Decrypt("", ""), Decrypt("bAL2(9", ""));
    }

    public string GetSubfolderFilePath()
    {
        return Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, Decrypt("ÄòóÕÀÒÎ¤»", ""), Decrypt("\u0012=0.", "\u000EE\u0013àÞèÛUk;ÈVï"));
    }

    public string GetExportDirectory()
    {
        string text = Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, Decrypt(":\u001D\u0019îïâ", ""));
        // Directory.CreateDirectory does nothing when the folder already exists, so repeated calls
        // are fine.
        Directory.CreateDirectory(text);
        return text;
    }

    public string GetUserDataDirectory()
    {
        string text = Path.Combine(_environment._________xxxx_x_xxx__x__(), Decrypt("qDVW$;\u001B30\u0014", "îZF\u0095"));
        Directory.CreateDirectory(text);
        return text;
    }

    public string GetUserCacheDirectory()
    {
        string text = Path.Combine(_environment._________xxxx_x_xxx__x__(), Decrypt("", "ú\u000B\u0087Ðä'¡"));
        Directory.CreateDirectory(text);
        return text;
    }

    public string GetUserTempDirectory()
    {
        string text = Path.Combine(_environment._________xxxx_x_xxx__x__(), Decrypt(")\u0006\"\u0018éû", "\u008CÙ>Ã©.!G"));
        Directory.CreateDirectory(text);
        return text;
    }

    /// <summary>
    /// GetUserDataDirectory creates the parent first, so both levels exist when this returns.
    /// </summary>
    public string GetUserSubdirectory(string name)
    {
        string text = Path.Combine(GetUserDataDirectory(), name);
        Directory.CreateDirectory(text);
        return text;
    }

    public string GetPrimaryFilePath(string name)
    {
        // Calling this creates the per-name folder as a side effect, though the file itself is not
        // touched.
        return Path.Combine(GetUserSubdirectory(name), WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__.__x_xx_x__x____x_x__xx__);
    }

    public string GetSecondaryFilePath(string name)
    {
        return Path.Combine(GetUserSubdirectory(name), WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__.___x_____x_x_x_x__x_xx_x);
    }

    public string GetExportFilePath(string name)
    {
        // The constant is appended to name directly rather than joined as a path part, and the
        // export folder is created first.
        return Path.Combine(GetExportDirectory(), name + WelreLio._xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__.__x_x__x___xx____xxxx_xx);
    }

    /// <summary>
    /// Creates the folder on every call before building the id-based file name.
    /// </summary>
    public string GetItemFilePath(Guid id)
    {
        string text = Path.Combine(_settings._x_x__xx_xx__x_x_x__xx_, Decrypt("", ""));
        Directory.CreateDirectory(text);
        return Path.Combine(text, id.ToString() + Decrypt("", "ó6hÊ"));
    }
}
