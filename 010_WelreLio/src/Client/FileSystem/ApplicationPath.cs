using WelreLio.Sys;
using WelreLio.Sys.Storage;

namespace WelreLio.Client.FileSystem;

public class ApplicationPath
{
    public static readonly string DataFolderName = Decode("N`ws[", "k&{ùG");

    private readonly AppEnvironment _environment;
    private readonly LocalPaths _localPaths;
    private readonly ClientSettings _clientSettings;

    public ApplicationPath(AppEnvironment environment, LocalPaths localPaths, ClientSettings clientSettings)
    {
        _environment = environment;
        _localPaths = localPaths;
        _clientSettings = clientSettings;
    }

    public string GetDataDirectory()
    {
        return _clientSettings.DataDirectoryOverride ?? _environment.DefaultDataDirectory;
    }

    public string GetBrainArchivePath(Guid brainId, bool compressed)
    {
        return System.IO.Path.Combine(_environment.RootDirectory,
            Decode("", "ì\u0088Ø\u007F£bLqT"),
            brainId.ToString() + (compressed
                ? Decode("9i@NC", "\u008FÇîÐih?K\u001E")
                : Decode("", "½-\u009DÔ¨«Iãä!:/E\u0097y\"")));
    }

    public string GetDataFolderPath()
    {
        return System.IO.Path.Combine(_environment.RootDirectory,
            DataFolderName);
    }

    private string GetDownloadsDirectory()
    {
        return System.IO.Path.Combine(_environment.RootDirectory, Decode("KnuuA", "ë\u0018+Øß\u0093\u008C6AþËæ`¦"));
    }

    public string GetNamedDataPath(string name)
    {
        return System.IO.Path.Combine(_environment.RootDirectory,
            Decode("", "¨ÕåN1¦Åâmùµ¿\u00130\u0017È"), name);
    }

    public string GetMainFilePath()
    {
        return System.IO.Path.Combine(_environment.RootDirectory,
            Decode("òÎ¢¼¸¬¾\u0094®\u0095\u0098ko", ""));
    }

    public string GetDownloadPath(string fileName)
    {
        return System.IO.Path.Combine(GetDownloadsDirectory(), fileName);
    }

    private static string Decode(string value, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    public string GetDatabaseDirectory()
    {
        return System.IO.Path.Combine(_environment.RootDirectory, LocalPaths.DatabaseFolderName);
    }

    public string GetDatabaseFilePath()
    {
        return System.IO.Path.Combine(GetDatabaseDirectory(), Decode("", ";´px2ñ\u007F"));
    }

    public string GetCacheFolderPath()
    {
        return System.IO.Path.Combine(_environment.RootDirectory,
            Decode("", "AJ?d\u0088Íffg\u0081\r"));
    }

    public string GetTempFolderPath()
    {
        return System.IO.Path.Combine(_environment.RootDirectory,
            Decode("", "Äa·þÇ¢}\u0011dä³"));
    }

    public string GetLogFolderPath()
    {
        return System.IO.Path.Combine(_environment.RootDirectory,
            Decode("ÔöÎÓÝ", "¢;\u0012¢3\u009Aý8"));
    }

    public string GetSyncFolderPath()
    {
        return System.IO.Path.Combine(_environment.RootDirectory,
            Decode("ÝõÒÜÄõ×«¨º´\u0086\u009BÁ\u0082\u0085q", "\u001FÚx\"\u008Bn=Â"));
    }

    public string GetBackupFolderPath()
    {
        return System.IO.Path.Combine(_environment.RootDirectory,
            Decode("OfiUGB\u007FS4>&\u001B\t\t\n\u001C\u0012äù¿ìçÒ", "óà¾x}½"));
    }

    public string GetNestedFilePath()
    {
        return System.IO.Path.Combine(_environment.RootDirectory,
            Decode("qI^J-);3.", ""),
            Decode("ðÓÂÌÚ«", "°IçÁÕ"));
    }

    public string GetNestedItemPath()
    {
        return System.IO.Path.Combine(_environment.RootDirectory,
            Decode(":\u0010\u0011óæðìúÕ", "\u0012É\u0096ûòñZ`^"),
            Decode("4\u001B\n\u0004", "ÁT»\u008F½lþæ®Ñ"));
    }

    public string GetWorkingDirectory()
    {
        var directory = System.IO.Path.Combine(_environment.RootDirectory,
            Decode("ÇòÄÅÊÅ", "¿Ó(×u¡H¾E"));
        System.IO.Directory.CreateDirectory(directory);
        return directory;
    }

    public string GetLocalStoreDirectory()
    {
        var directory = System.IO.Path.Combine(_localPaths.GetLocalDirectory(),
            Decode("Vauz{VxVW1", "²Xê\u000C\u0090"));
        System.IO.Directory.CreateDirectory(directory);
        return directory;
    }

    public string GetLocalCacheDirectory()
    {
        var directory = System.IO.Path.Combine(_localPaths.GetLocalDirectory(),
            Decode("XrPNAm%*>", "\u001B\u00A0¡¸&\u000E¢ÝëÌ"));
        System.IO.Directory.CreateDirectory(directory);
        return directory;
    }

    public string GetLocalTempDirectory()
    {
        var directory = System.IO.Path.Combine(_localPaths.GetLocalDirectory(),
            Decode("ìÝï§¤\u00A0", "4o\u0016ó\u001D3Î\u001BÇs"));
        System.IO.Directory.CreateDirectory(directory);
        return directory;
    }

    public string GetProfileDirectory(string profileName)
    {
        var directory = System.IO.Path.Combine(GetLocalStoreDirectory(), profileName);
        System.IO.Directory.CreateDirectory(directory);
        return directory;
    }

    public string GetProfileSettingsPath(string profileName)
    {
        return System.IO.Path.Combine(GetProfileDirectory(profileName),
            FileNames.SettingsFileName);
    }

    public string GetProfileStatePath(string profileName)
    {
        return System.IO.Path.Combine(GetProfileDirectory(profileName),
            FileNames.StateFileName);
    }

    public string GetWorkingArchivePath(string name)
    {
        return System.IO.Path.Combine(GetWorkingDirectory(),
            name + FileNames.ArchiveExtension);
    }

    public string GetItemFilePath(Guid itemId)
    {
        var directory = System.IO.Path.Combine(_environment.RootDirectory,
            Decode("", "à\u008B-Cß\u0090\u007FyÕ²/e£"));
        System.IO.Directory.CreateDirectory(directory);
        return System.IO.Path.Combine(directory, itemId.ToString() + Decode("\u0095¨º¿¹", ""));
    }
}
