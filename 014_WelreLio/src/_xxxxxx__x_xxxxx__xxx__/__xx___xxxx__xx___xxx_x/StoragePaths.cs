/*
 * Builds file and folder paths under the configured data directory and short root folder. The
 * fixed name segments are stored encoded and recovered at runtime by Decode. GetWorkingFolder and
 * GetShortRootFolder create their folder on every call, so any path built through them also
 * creates its parent folder. The other methods only build a string. Versioned paths go into a
 * per-brain folder under the brains root.
 */
using System;
using System.IO;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x;

public partial class StoragePaths
{
    public static readonly string ReservedName = Decode("\u0085¿°\u00AD", "Õ\u0017.®");
    private readonly AppDescription _environment;

    private readonly CoreStartOptions _settings;

    public StoragePaths(AppDescription environment, CoreStartOptions settings)
    {
        this._environment = environment;
        _settings = settings;
    }

    /// <summary>
    /// A key shorter than four characters returns value unchanged. Otherwise the first four key
    /// characters are summed into a char seed, which wraps at 65536, and each character i is XORed
    /// with (seed + i*7) % 255. For example, seed 100 at i = 2 gives (100 + 14) % 255 = 114.
    /// </summary>
    private static string Decode(string value, string key)
    {
        if (key.Length < 4) return value;
        var num = (char)(key[0] + key[1] +
                         key[2] + key[3]);
        var array = value.ToCharArray();
        for (var i = 0; i < array.Length; i++) array[i] = (char)(array[i] ^ ((num + i * 7) % 255));

        return new string(array);
    }

    public string GetShortPath(Guid id)
    {
        // The 16 GUID bytes encode to 24 Base64 characters, and the last two are padding. Taking
        // the first 22 characters therefore keeps all of the id's data.
        var text = Convert.ToBase64String(id.ToByteArray()).Substring(0, 22);
        // When this case applies, only 5 of the 22 characters are kept, so two different ids can
        // map to the same path.
        if (_environment.OsFamily == ____xx_xxxxx__x__xx_.__x_xx_xx_x_x__xxxxx_x_.Windows &&
            _environment._xx_x_x____x__x_xxx_xx_ == 0) text = text.Substring(0, 5);

        return Path.Combine(GetShortRootFolder(), text);
    }

    public string GetNewTempFilePath(){
        return Path.Combine(GetWorkingFolder(), Guid.NewGuid().ToString(Decode("Ì", "* \u0014$\u000EâY¤z\u0097lkI")));
    }

    public string GetWellKnownWorkingFilePath()
    {
        return Path.Combine(GetWorkingFolder(), FileUtils.BrainExtension);
    }

    public string GetNamedWorkingFilePath(){
        return Path.Combine(GetWorkingFolder(), Decode("ÛóåÐîÊÍ²¦\u00AD¡µ\u008C\u0084", "&\u00A0ÉþNsj\u0019!_âÆ\u001D"));
    }

    public  string GetWorkingFolder()
    {
        // Directory.CreateDirectory does nothing if the folder already exists, so repeated calls
        // are harmless.
        var text = Path.Combine(_settings.DataDirectory, Decode("¹\u0091\u0096s", "u\u0005\u009FÓlï³"));
        Directory.CreateDirectory(text);
        return text;
    }

    public string GetShortRootFolder()
    {
        // Directory.CreateDirectory throws if ShortRootFolder is null or empty.
        var text = _settings.ShortRootFolder;
        Directory.CreateDirectory(text);
        return text;
    }

    public string GetWorkingFilePath(string fileName){
        return Path.Combine(GetWorkingFolder(), fileName);
    }

    /// <summary>
    /// Nothing is created here, so the folder may not exist yet.
    /// </summary>
    public string GetNamedFilePath(string name){
        return Path.Combine(_settings.DataDirectory,
                Decode("ü\u00A0¾¦µ²\u008A\u0098", "\u0013b\u0017.éç"),
                name + Decode("", ""));
    }

    public string GetNestedNamedFilePath(string name){
        return Path.Combine(_settings.DataDirectory, Decode("", ""),
                Decode("ÅýßÁÑÇÖÓ\u00AD", "XÏ!BÕ"),
                name + Decode("", "\tºÖ°Ôweñ\u00011DÆ9\u00A0"));
    }

    public string GetAuxiliaryFilePath(string fileName){
        return Path.Combine(_settings.DataDirectory, Decode("F~{~JDNZ6 ?9", "$\u0094'*u]Ì"), fileName);
    }

    /// <summary>
    /// The folder is named with the Guid's default hyphenated format and is not created here.
    /// </summary>
    public string GetBrainFolder(Guid brainId){
        return Path.Combine(GetBrainsRootFolder(), brainId.ToString());
    }

    public string GetBrainsRootFolder(){
        return Path.Combine(_settings.DataDirectory, Decode("öÛÑÄÖ", ""));
    }

    public string GetVersionedFilePath(WelreLio.Core.Model.Attachment attachment, Guid version)
    {
        string text;
        // Folder and WebLink attachments use Name, a separator and the version, with no extension.
        // Other attachments use Location's base name, a separator, the version, then Location's
        // extension. For example, "docs/report.pdf" gives "report", the separator, the version,
        // then ".pdf".
        if (attachment.Type == WelreLio.Core.Model.AttachmentType.Folder ||
            attachment.Type == WelreLio.Core.Model.AttachmentType.WebLink)
            text = attachment.Name + Decode("\u0008", "µm\u001E\u0016_5I¶Y5") +
                   version.ToString(Decode("ñ", ""));
        else
            text = Path.GetFileNameWithoutExtension(attachment.Location) +
                   Decode("\u0015", "aÖÀQ\u0086") +
                   version.ToString(Decode("\u0007", "")) + Path.GetExtension(attachment.Location);

        return Path.Combine(GetBrainFolder(attachment.BrainId), text);
    }

    /// <summary>
    /// Builds the same brain folder as GetBrainFolder, without creating it, and puts the version
    /// between the file's base name and its extension.
    /// </summary>
    public string GetVersionedFilePath(Guid brainId, Guid version, string fileName)
    {
        var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
        var extension = Path.GetExtension(fileName);
        return Path.Combine(GetBrainsRootFolder(), brainId.ToString(),
            fileNameWithoutExtension + Decode("Ò", "") + version.ToString(Decode("\u008F", "/smÑL?\u0090\u008Dbv")) + extension);
    }
}
