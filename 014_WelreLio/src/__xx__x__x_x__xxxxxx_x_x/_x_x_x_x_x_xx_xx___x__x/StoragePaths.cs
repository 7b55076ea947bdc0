using System;
using System.IO;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x____xxxx__x___;
using __xxx___xxx___xx_____ = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_xx__x_x_x__x_x____xx__x._xx_xx_xxxxx_____x__xx;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x;


/// <summary>
/// Helper class used to compute the locations of files and folders
/// within the WelreLio storage system.
/// </summary>
public class StoragePaths
{
    private readonly __x__xx____xx_xxxx__xx_x _platform;
    private readonly __xxxx_x__x___xx_x____ _appSettings;

    /// <summary>
    /// These APIs return path names as they should appear for the user desktop app.
    /// on all platforms
    /// </summary>
    /// <param name="platform">Platform information</param>
    /// <param name="appSettings">Application parameter settings</param>
    public StoragePaths(__x__xx____xx_xxxx__xx_x platform,
                                   __xxxx_x__x___xx_x____ appSettings)
    {
        _platform = platform;
        _appSettings = appSettings;
    }

    /// <summary>
    /// Decodes an encoded string literal with the given key
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
        {
            chars[index] = (char)(chars[index] ^ (seed + (index * 7)) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// The path of the image cache sub-folder for the given id
    /// </summary>
    public string GetCacheFolderPath(Guid id)
    {
        string folderName = Convert.ToBase64String(id.ToByteArray())[0..22];
        if (_platform.__x__x__x____xxxxx__xx_x == __x_xxxxx____xxxx_x_xx_.__xx__xx___xxxx_xxx_xx_x.Windows &&
            (int)_platform._x__xx__xx__xxx___xxxxxx == 0)
        {
            // Due to some weird windows limit to path names
            folderName = folderName[0..5];
        }
        return Path.Combine(GetImageCacheRoot(), folderName);
    }

    /// <summary>
    /// The path to a new blank image file in the local data folder
    /// </summary>
    /// <returns></returns>
    public string GetNewImageFilePath()
    {
        return Path.Combine(GetLocalDataFolder(), Guid.NewGuid().ToString(Decode("\u000C", "\u0085·õ\u000Fök^\u00AD")));
    }

    /// <summary>
    /// Gets the path to the new crash report
    /// </summary>
    public string GetCrashReportPath()
    {
        return Path.Combine(GetLocalDataFolder(), __xxx___xxx___xx_____.__x___xx____xxxx__x__);
    }

    /// <summary>
    /// The path to the current user config file
    /// </summary>
    /// <returns></returns>
    public string GetUserConfigPath()
    {
        return Path.Combine(GetLocalDataFolder(), Decode("", ""));
    }

    /// <summary>
    /// The path to the local data folder; the folder is created if missing.
    /// </summary>
    /// <returns></returns>
    public string GetLocalDataFolder()
    {
        var folder =
                Path.Combine(_appSettings._xx_x___x____xxxx__x___, Decode("aY.:", "ïN\u008FgêB¡`¦"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    /// The path to local cache to all cached images path downloaded from the cloud or cached
    /// by our app.
    /// </summary>
    /// <returns></returns>
    public string GetImageCacheRoot()
    {
        var folder =
                _appSettings.___x_xxxx____xxx_____x_;
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    /// Get path to log file
    /// </summary>
    public string GetLogFilePath(string fileName)
    {
        return Path.Combine(GetLocalDataFolder(), fileName);
    }

    /// <summary>
    /// Get the path to the global metadata data store that resides in the
    /// App data folder
    /// </summary>
    public string GetMetadataStorePath(string name)
    {
        var folder = _appSettings._xx_x___x____xxxx__x___;
        return Path.Combine(folder, Decode("", "ÒÕ?÷Z-{¯\u0003½T"),
            name + Decode("©íóïÉÄÁÛ\u0092³¤¶", "\u0015¡\u001B²nq"));
    }

    /// <summary>
    /// Get the path to the global database for this execution context
    /// </summary>
    public string GetDatabasePath(string name)
    {
        var folder = _appSettings._xx_x___x____xxxx__x___;
        return Path.Combine(folder, Decode("", ""), Decode("", "Å\u008FjyÒzt"),
            name + Decode("¨êòìÈËÀØ\u0093´¥µ", ""));
    }

    /// <summary>
    /// Get the path to welrelio at file
    /// </summary>
    public string GetBrainFilePath(string fileName)
    {
        var folder = _appSettings._xx_x___x____xxxx__x___;
        return Path.Combine(folder, Decode("", "¦LY}\u0012ªà\u0083"),
            fileName);
    }

    /// <summary>
    /// Get base path to files attachments
    /// </summary>
    public string GetAttachmentsPath(Guid brainId)
    {
        return Path.Combine(GetAttachmentsBasePath(), brainId.ToString());
    }

    /// <summary>
    /// Get the base path to the study and file attachment area
    /// </summary>
    public string GetAttachmentsBasePath()
    {
        var folder =
                Path.Combine(_appSettings._xx_x___x____xxxx__x___, Decode("%\n\u001Eõå", ""));
        return folder;
    }

    /// <summary>
    /// Get the path to the file itself (for record)
    /// </summary>
    public string GetAttachmentFilePath(__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx attachment, Guid id)
    {
        string fileName;
        if (attachment.Type == __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.__xx_xx__xxx__x_xx_xx__x ||
            attachment.Type == __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._xxx____xx_x_xxxx__xxx_x)
        {
            // Use the Guid itself
            fileName = attachment.Name + Decode("\u000C", "s¥fÓZ#") + id.ToString(Decode("ã", ""));
        }
        else
        {
            var baseName = Path.GetFileNameWithoutExtension(attachment.Location);
            var extension = Path.GetExtension(attachment.Location);
            fileName = baseName + Decode("¼", "") + id.ToString(Decode("ú", "îXÞn\u0099õÕ\u008Eïú")) +
                extension;
        }
        return Path.Combine(GetAttachmentsPath(attachment.BrainId), fileName);
    }

    /// <summary>
    /// Produce unique path name for this attachment that we can cache
    /// on the file system
    /// </summary>
    public string GetAttachmentFilePath(Guid brainId, Guid attachmentId,
             string location)
    {
        var baseName = Path.GetFileNameWithoutExtension(location);
        string extension = Path.GetExtension(location);
        return Path.Combine(GetAttachmentsBasePath(), brainId.ToString(),
                    baseName + Decode("\u0002", "g^\u008A\rÞv;\u001CÍ") + attachmentId.ToString(Decode("ª", "")) + extension);
    }

    /// <summary>
    /// Default name for cache
    /// </summary>
    public static readonly string DefaultCacheName = Decode("3éêç", "îjg¾X½\u001DoÔ");
}
