using System;
using System.IO;
using WelreLio.AppServices;
using WelreLio.AppServices.Configuration;
using WelreLio.Core.DataAccessLayer.Entities;

namespace WelreLio.Core.Configuration;

/// <summary>
/// Hard-coded utilities to return common storage locations
/// </summary>
public class Paths
{
    private readonly IOperatingSystemService _operatingSystem;
    private readonly IDataService _dataService;

    public Paths(
        IOperatingSystemService operatingSystem,
        IDataService dataService)
    {
        _operatingSystem = operatingSystem;
        _dataService = dataService;
    }


    /// <summary>
    /// Returns the full path for the folder to be created using welrelio_id as part of the name
    /// </summary>
    public string GetBrainStoragePathLocation(Guid id)
    {
        var s = Convert.ToBase64String(id.ToByteArray()).Substring(0, 22);
        if (_operatingSystem.OperatingSystemType == OperatingSystemType.Windows && _dataService.DataStorageScope == DataStorageScope.Local)
        {
            // Windows restricts path lengths to 260 characters while by default the brains can be deep and nested. By limiting the
            // characters that make up the unique identifier we have a better chance of the brains being allowed to be store locally.
            // By adding the idea of a brain store in the configuration we can also direct on a per brain basis where they might be
            // stored on that operating system.
            s = s.Substring(0, 5);
        }
        return Path.Combine(_dataService.BrainStorePath, s);
    }

    /// <summary>
    /// Get a unique path in the BrainsPath storage location for a new share
    /// </summary>
    public string GetUniqueShareDirectory()
    {
        return Path.Combine(GetPackagePath(), Guid.NewGuid().ToString(Decode("ä", "\u0003\u0007ü£\u000B<")));
    }

    /// <summary>
    /// Get a unique path in the BrainsPath storage location to import a share that does not yet have a corresponding brain version folder
    /// </summary>
    public string GetLoadingShareDirectory()
    {
        return Path.Combine(GetPackagePath(), Constants.LoadingShareDirectoryName);
    }

    /// <summary>
    /// Get the path to  the working folder where BDTO instances are created, updated, and stored
    /// </summary>
    public string GetPackagePath()
    {
        var path = Path.Combine(_dataService.BrainsPath, Decode(";\u0013\u0010ô", "åÄzJô\u0012£À"));
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        return path;
    }

    /// <summary>
    /// Returns the full path for where we will store a copy of the zip file from the repository. We can use this later to import
    /// brains at installation time or when selected from the ContentStore
    /// </summary>
    public string GetImportPath(string path)
    {
        return Path.Combine(GetPackagePath(), path);
    }

    public static readonly string InternalCaseOnlyBrainId = Decode(":\u0012ãø", "@6P¯'");

    private static string Decode(string value, string key) {
        var dyn_key = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = value.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (dyn_key + (i * 7)) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// Path for where the image can be found
    /// </summary>
    public string GetThumbImageStorePath(string path)
    {
        return Path.Combine(_dataService.BrainsPath, Decode("ËLºÛXº»Zç", "Ãx\u0084þpñ~\u0086lPg×"), path);
    }

    /// <summary>
    /// Path for where welrelio data can be found
    /// </summary>
    public string GetBrainDataPath(string key)
    {
        return Path.Combine(_dataService.BrainsPath, Decode("bJDP#( &", "\u000FCH\u0089B"), key + Decode(".db", "k±É]ÃØK"));
    }

    /// <summary>
    /// Path for where welrelio data can be found
    /// </summary>
    public string GetBrainDataFilePath(string key)
    {
        return Path.Combine(_dataService.BrainsPath, Decode("SË·@", "¾N¿\u0016"), Decode("^xXDZZY.&", "Pq\tEËc\u000BÅ&ýEtJ\u0094I¨\u0097\nk"), key + Decode(".db", "k±É]ÃØK"));
    }

    /// <summary>
    /// Complete path that you can use to save a file
    /// </summary>
    public string GetBrainFileSavePath(BrainFile file, Guid brain_file_id)
    {
        string fileName;

        if (file.Type == FileType.URL || file.Type == FileType.YOUTUBE)
        {
            // Handle URL or YOUTUBE type by appending the file ID part
            fileName = file.Name + Decode("2", "\u008Bà{\u0085¿ÚüÏ") + brain_file_id.ToString("N");
        }
        else
        {
            // For other types, combine file name without extension, '_' + brain_file_id, and extension
            var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(file.Location);
            var extension = Path.GetExtension(file.Location);
            fileName = fileNameWithoutExtension + Decode("2", "cmÆÕ¤9\u0080X") + brain_file_id.ToString(Decode("Ð", "âðE¥\u009A\u0084")) + extension;
        }

        return Path.Combine(GetBrainFilesDirectory(file.BrainId), fileName);
    }

    public string GetBrainFilesDirectory(Guid brainId) {
        return Path.Combine(GetBrainFilesRootDirectory(), brainId.ToString());
    }

    public string GetBrainFilesRootDirectory() {
        return Path.Combine(_dataService.BrainsPath, Decode("dE_6$", ""));
    }

    /// <summary>
    /// Complete path that you can use to save a file
    /// </summary>
    public string GetBrainFileSavePath(Guid brain_id, Guid brain_file_id, string path)
    {
        var fileName = Path.GetFileNameWithoutExtension(path);
        var extension = Path.GetExtension(path);

        return Path.Combine(GetBrainFilesRootDirectory(), brain_id.ToString(),
            fileName + Decode("ï", "M\u008C4¢ymò\u0099ª?¢-Ë.") + brain_file_id.ToString("N") + extension);
    }
}
