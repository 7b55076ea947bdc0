/*
 * Builds file and folder paths under two folders taken from the injected settings object: a base
 * folder for data, backups, places and brains, and a separate work folder. Path segments and
 * suffixes are stored encoded and turned back into text by Decode each time a path is built.
 * GetDataFolder and GetWorkFolder create their folder before returning it, while the other
 * builders only compose paths. Item paths under a brain folder join a base name and the id with a
 * decoded separator.
 */
using System.Runtime.CompilerServices;
using static WelreLio.Data.FileFolders; 
using static WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_._xx__x___x__xxx_xx_xxx_._x_xx__xx_xx_xxx_x_x;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_;

public class StoragePaths
{
    /// <summary>
    /// Supplies the platform value and the numeric field that GetShortIdFolder checks.
    /// </summary>
    private readonly __xxx_xxx___x_x_____xxx_ _platformInfo;
    private readonly __xx_xx_x_x_x____xxx_ _folderSettings;

    public StoragePaths(__xxx_xxx___x_x_____xxx_ platformInfo, __xx_xx_x_x_x____xxx_ folderSettings)
    {
        _platformInfo = platformInfo;
        _folderSettings = folderSettings;
    }

    public string GetShortIdFolder(Guid id)
    {
        // A 16-byte Guid encodes to 24 Base64 characters whose last two are padding, so the first
        // 22 characters keep all the encoded data.
        string bv = Convert.ToBase64String(id.ToByteArray()).Substring(0, 22);

        // Only when both conditions hold is the name cut to its first 5 characters; on every other
        // platform the 22-character form is used.
        if (_platformInfo.__x_xx___xx__x___x_xx_ == _xx__x___x__xxx_xx_xxx_.___x_x____xxx_____x_x.Windows && _platformInfo._xx_x_____x____xxxxxx___ == 0)
            bv = bv.Substring(0, 5);

        return Path.Combine(GetWorkFolder(), bv);
    }    

    public string GetNewDataFilePath() => 
        Path.Combine(GetDataFolder(),
          Guid.NewGuid().ToString(Decode("û", "")));
   
    public string GetDefaultDataFilePath() => 
        Path.Combine(GetDataFolder(), _x_xxx___x____x_xxx_x_x_._xxxxxx_xxxx____x__x_xxx);

    public string GetFixedDataFilePath() => 
        Path.Combine(GetDataFolder(), Decode("³\u008B\u008D\u0088AsfkADZ\\S-", "èx¸Íã¦"));

    public string GetDataFolder()
    {
        string folder = Path.Combine(_folderSettings._x__xx_x____xxxx_xx_____, Decode("\u000C:\u000B\u001D", ""));
        // CreateDirectory returns normally when the folder already exists, so calling it on every
        // request is harmless and callers always get a folder that exists.
        Directory.CreateDirectory(folder);
        return folder;
    }

    public string GetWorkFolder()
    {
        string folder = _folderSettings._x_____x_x____xx___xx___;
        Directory.CreateDirectory(folder);
        return folder;
    }

    public string GetDataFilePath(string fileName) => Path.Combine(GetDataFolder(), fileName);

    /// <summary>
    /// Unlike GetDataFolder, this builder and the ones below it never create their folders.
    /// </summary>
    public string GetBackupPath(string name) =>
        Path.Combine(_folderSettings._x__xx_x____xxxx_xx_____, Decode("òÚ´\u00A0³¸°\u0096", "º¯¸\u0091èéøJ"), name + Decode("¶ÄÈÆÞÝª¢ýª\u008F\u008F", "ù|\u008D\u0097yú0=Cô¨"));

    public string GetFilePath(string name) =>
        Path.Combine(_folderSettings._x__xx_x____xxxx_xx_____, Decode("0KJUY^VrN¬¶¾", ""), Decode("ÕÍïÑÁ×¦£½", ""), name + Decode("$vvhLO\\To8!1", "ÐBþö=å\u0005vââDï]"));

    public string GetPlacePath(string name) =>
        Path.Combine(_folderSettings._x__xx_x____xxxx_xx_____, Decode("]w|GA]A#=980", "¼yåô\u007F²"), name);

    public string GetBrainFolder(Guid brainId) => 
        Path.Combine(GetBrainsFolder(), brainId.ToString());

    public string GetBrainsFolder() => 
        Path.Combine(_folderSettings._x__xx_x____xxxx_xx_____, Decode("î³©¼¾", "ßÄKÊÁ9¸"));

    public string GetItemPath(_x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x item, Guid id) 
    {         
        // For the two listed types the file name comes from item.Name; for any other type it comes
        // from item.Location, keeping that location's extension after the id.
        string fileName = (item.Type == _xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x._x_xx_x__xx_x_xx____xx 
            || item.Type == _xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.____x_xxx_x___x_x___xx) 
            ? item.Name + Decode("^", "ü8\u0003È/\u0091õ¬") + id.ToString(Decode("\\", "óºÓ¯a\u008D")) 
            : Path.GetFileNameWithoutExtension(item.Location) + Decode("¼", "Û\u0010@·$¡") + id.ToString(Decode("5", "\u0084ãñ\u0001È¨®5'\u009DÊ+*¤xÇY")) + Path.GetExtension(item.Location); 

        return Path.Combine(GetBrainFolder(item.BrainId), fileName);
    }

    public string GetItemPath(Guid brainId, Guid id, string fileName)
    {
        string name = Path.GetFileNameWithoutExtension(fileName);
        string extension = Path.GetExtension(fileName);

        // Produces the same folder as GetBrainFolder(brainId), with the fileName extension moved
        // after the id.
        return Path.Combine(GetBrainsFolder(),
           brainId.ToString(),
           name + Decode("T", "§Ñõ\u009BÇÃ") + id.ToString(Decode("|", "\u001DìL»}\u0091ë\u001BÚäÙ\u008CQ")) + extension);
    }

    private static string Decode(string text,  string key) {
        // The shift is the sum of the first four key characters.
        char[] bv = text.ToCharArray(); char shift = (char)(key[0] + key[1] + key[2] + key[3]);
            // Character i is XORed with (shift + 7·i) mod 255; for example, with a shift of 10 at
            // i = 2 the mask is 24.
            for (int i = 0; i < bv.Length; i++) {{ bv[i] = (char)(bv[i] ^ (shift + i * 7) % 255); } } 
        return new string(bv);
    }

    public static readonly string DefaultName = Decode("ØôÅÚ", "");
}
