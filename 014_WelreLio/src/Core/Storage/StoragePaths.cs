/*
 * Builds file and folder paths under the configured data and work folders. GetLocalFolder and
 * GetWorkFolder create their directory before returning it, so every path built on them has an
 * existing parent; the backup, export, subfolder and attachment getters only combine segments
 * under DataFolder and create nothing. Segment names, suffixes and GUID format specifiers come
 * from Decode at each call, while ReservedName is decoded once when the type is first used.
 * Attachments nest under one root, with a folder per brain id and the version added to the file
 * name.
 */
using WelreLio.Core.Services.Platform;
using WelreLio.Core.Configuration.Folders;
using WelreLio.Core.Constants.Files;
using WelreLio.Core.Services.Sync.Paths;
using WelreLio.Core.Utilities.Text;
using WelreLio.Core.Model;

namespace WelreLio.Core.Storage;

public class StoragePaths
{
    private readonly PlatformInfo _platformInfo;
    private readonly AppFolders _appFolders;

    public StoragePaths(PlatformInfo platformInfo,
        AppFolders appFolders)
    {
        _platformInfo = platformInfo;
        _appFolders = appFolders;
    }

    /// <summary>
    /// Derives a short folder name from the id rather than its full string form.
    /// </summary>
    public string GetWorkPath(Guid id)
    {
        // Sixteen GUID bytes encode to 24 Base64 characters whose last two are padding, so keeping
        // the first 22 drops only the padding.
        var text = Convert.ToBase64String(id.ToByteArray()).Substring(0, 22);
        if (_platformInfo.OperatingSystem ==
            OperatingSystemType.Windows && _platformInfo.LongPathMode == 0)
        {
            // Windows without long path mode gets only a 5-character name, which keeps paths
            // shorter but lets different ids share a folder.
            text = text.Substring(0, 5);
        }
        return Path.Combine(GetWorkFolder(), text);
    }

    public string GetNewTempFilePath()
    {
        return Path.Combine(GetLocalFolder(), Guid.NewGuid().ToString(Decode("5", "NúÏb")));
    }

    public string GetSettingsFilePath()
    {
        return Path.Combine(GetLocalFolder(), FileNames.SettingsFileName);
    }

    public string GetConfigFilePath()
    {
        return Path.Combine(GetLocalFolder(), Decode("", "CUJø` ¦Hü\\®ÖW"));
    }

    /// <summary>
    /// Creates the folder on every call, which the temp, settings, config and local file getters
    /// rely on.
    /// </summary>
    public string GetLocalFolder()
    {
        var text = Path.Combine(_appFolders.DataFolder, Decode("", ""));
        Directory.CreateDirectory(text);
        return text;
    }

    public static readonly string ReservedName = Decode("\u001D78\u0015", "ä\u009EÄ\t`ËhÅu~ël\u0019\u000F");

    public string GetWorkFolder()
    {
        var text = _appFolders.WorkFolder;
        Directory.CreateDirectory(text);
        return text;
    }

    public string GetLocalFilePath(string fileName)
    {
        return Path.Combine(GetLocalFolder(), fileName);
    }

    /// <summary>
    /// Sums the first four key characters into a seed and XORs each text character with (seed + 7 *
    /// index) modulo 255; an empty text returns an empty string without any XOR step.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var c = (char)(key[0] + key[1] + (int)key[2] +
                       key[3]);
        var array = text.ToCharArray();
        for (var i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }
        return new string(array);
    }

    public string GetBackupFilePath(string name)
    {
        return Path.Combine(_appFolders.DataFolder, Decode("", "p¯ìÏt\u0088³®I¥X\u000E"),
            name + Decode("´ÆÆØÜß¬¤ÿ¨±\u0081", "\u001D]BÜX"));
    }

    public string GetExportFilePath(string name)
    {
        return Path.Combine(_appFolders.DataFolder,
            Decode("²\u009AucrwqU", ""), Decode("", "i+©\u0005<ÃóÞèQ\u00A0"),
            name + Decode("", "H¢±\u00AD¶\u001E5\u009D"));
    }

    public string GetSubFolderPath(string folderName)
    {
        return Path.Combine(_appFolders.DataFolder, Decode("", ""),
            folderName);
    }

    public string GetBrainAttachmentFolder(Guid brainId)
    {
        return Path.Combine(GetAttachmentsRoot(), brainId.ToString());
    }

    public string GetAttachmentsRoot()
    {
        return Path.Combine(_appFolders.DataFolder, Decode("»\u0084\u009Cvd", "àpe9"));
    }

    /// <summary>
    /// Folders and web links have no file of their own, so their name is built from the attachment
    /// name; other types keep the base name and extension of Location around the version.
    /// </summary>
    public string GetAttachmentPath(Attachment attachment, Guid version)
    {
        string text;
        if (attachment.Type == AttachmentType.Folder ||
            attachment.Type ==
            AttachmentType.WebLink)
        {
            text = attachment.Name + Decode("´", "") + version.ToString(Decode("é", "HMi\u0088\u0007µ^©OÏF"));
        }
        else
        {
            text = Path.GetFileNameWithoutExtension(attachment.Location) + Decode("s", "") +
                   version.ToString(Decode("[", "")) +
                   Path.GetExtension(attachment.Location);
        }
        return Path.Combine(GetBrainAttachmentFolder(attachment.BrainId), text);
    }

    /// <summary>
    /// For "report.pdf", the extension ".pdf" stays last, after the separator and the formatted
    /// version.
    /// </summary>
    public string GetAttachmentPath(Guid brainId, Guid version,
        string fileName)
    {
        var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
        var extension = Path.GetExtension(fileName);
        return Path.Combine(GetAttachmentsRoot(), brainId.ToString(), fileNameWithoutExtension +
            Decode("y", "íÏZ\u000EL\u001B¡)Ñ\u0095é\u0016Ïò") +
            version.ToString(Decode("ù", "U\u0082üÂa\u0010·8½ý\"")) + extension);
    }
}
