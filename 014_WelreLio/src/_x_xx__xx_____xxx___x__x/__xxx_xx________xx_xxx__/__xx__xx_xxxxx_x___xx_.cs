/*
 * Keeps files for each id on the local file system, under a base folder that the settings object
 * supplies for that id and a subfolder chosen by the kind enum. GetRootFolderPath maps an id and a
 * kind to a folder, and nearly every open, count, copy, move and delete goes through it or through
 * GetFilePath. An upload can arrive as numbered part files, which a later call joins in index
 * order into one file. Free-space checks go to the injected native utilities, and the text
 * constants are stored masked and restored by DecodeString.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Extensions;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx;
using WelreLio._x_xx__xx_____xxx___x__x.__xxxx_____xx____x__xxx;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio._x_xx__xx_____xxx___x__x.__xxx_xx________xx_xxx__;

public class __xx__xx_xxxxx_x___xx_ : ISyncDataStore {

    _xxxxxx_xxx_xx_xx__x_ _settings;
    INativeCoreUtilities _calls;

    /// <summary>
    /// These subfolder names are unmasked once when the type is initialized, and GetRootFolderPath
    /// hands them out by kind.
    /// </summary>
    public static readonly string ___xxx_x__x_xx__xx__x__ = DecodeString("\u001E","_m`%¿£\u0094[¿þAz");

    public static readonly string ___xxx_xxxxxx___x_xxx___ = DecodeString("º","?\u001BÍÀ4üü\u008FÛI¬");

    public static readonly string _xxx__xx__xx_x_____x_ = DecodeString("¡","·¢f,&õ\t");


    public static readonly string _xxx___xx_x_xxxxxx_x_xxx = DecodeString("z","Ïç²È\u0098\u000F[ÉN");
    public static readonly string __xx_x__x_x____x_xxxx___ = DecodeString("\u001F","");

    public __xx__xx_xxxxx_x___xx_(_xxxxxx_xxx_xx_xx__x_ settings, INativeCoreUtilities calls) {
        _settings = settings;
        _calls = calls;
    }

    /// <summary>
    /// The archive file always sits directly in the id's base folder, because the root is taken for
    /// the kind that adds no subfolder. Only two kinds choose a file name, and any other kind
    /// throws ArgumentException. File.Create empties an existing file. The caller owns the returned
    /// stream and must dispose it.
    /// </summary>
    public ZipOutputStream ___x____x_x_x_xxx_xx_(Guid id, ___xxxxx_xx_x_x___xx__xx kind) {
        var d = GetRootFolderPath(id, ___xxxxx_xx_x_x___xx__xx._xx_xx_x_xxxxx__xxx__x_x);
        switch (kind) {
            case ___xxxxx_xx_x_x___xx__xx.__xx__xx_x_xx___x_x__x:
                d = Path.Combine(d, _xx_x_xx____xx_x_x_xx_x_.__xx______xx_xx_x_x___xx);
                break;
            case ___xxxxx_xx_x_x___xx__xx._x_x____xx_xx__x_x___x:
                d = Path.Combine(d, _xx_x_xx____xx_x_x_xx_x_._x__xxxxx_x__xx_x_x_x__x);
                break;
            default:
                throw new ArgumentException(
                    $"{DecodeString("¯llhg{FXV^a,.\"<0\u0012\u0002\u001Cº§", "")}{kind}");
        }
        var f = File.Create(d);
        var z = new ZipOutputStream(f);
        // Sets a middle compression level on SharpZipLib's 0 to 9 scale.
        z.SetLevel(6);
        return z;
    }

    /// <summary>
    /// Each kind adds its own subfolder name to the per-id base path. The _xx_xx_x_xxxxx__xxx__x_x
    /// kind returns the base path itself, and an unknown kind throws.
    /// </summary>
    string GetRootFolderPath(Guid id, ___xxxxx_xx_x_x___xx__xx kind) {
        var basePath = _settings.__xxxx_xxx__xx_xx____xx_(id);
        string add;
        switch (kind) {

            case ___xxxxx_xx_x_x___xx__xx.__x_xx___x_x_x_xx__:
                add = __xx_x__x_x____x_xxxx___;
                break;
            case ___xxxxx_xx_x_x___xx__xx.__xx__xx_x_xx___x_x__x:
                add = ___xxx_x__x_xx__xx__x__;
                break;
            case ___xxxxx_xx_x_x___xx__xx._x_x____xx_xx__x_x___x:
                add = ___xxx_xxxxxx___x_xxx___;
                break;
            case ___xxxxx_xx_x_x___xx__xx._x_x_x_xx_xx_x_xxx___xx_:
                add = _xxx__xx__xx_x_____x_;
                break;
            case ___xxxxx_xx_x_x___xx__xx.__x_x_x____x_xx__x_xxxx:
                add = _xxx___xx_x_xxxxxx_x_xxx;
                break;
            case ___xxxxx_xx_x_x___xx__xx._xx_xx_x_xxxxx__xxx__x_x:
                add = null;
                break;
            default:
                throw new Exception(
                    $"{DecodeString("", "`ô\u0083ñ\u0003´¢]É_<")}{kind}");
        }
        // A null add stands for the base folder itself.
        return add != null ? Path.Combine(basePath, add) : basePath;
    }

    string GetFilePath(Guid id, ___xxxxx_xx_x_x___xx__xx kind,
        string fileName) {
        string rootFolderPath = GetRootFolderPath(id, kind);
        return Path.Combine(rootFolderPath, fileName);
    }

    /// <summary>
    /// XOR masking is its own inverse, so the same call both masks and unmasks. Only the first four
    /// key characters count: their sum n wraps to 16 bits, and character i is XORed with (n + 7i) %
    /// 255. For example, if the four characters sum to 300, the mask is 45 at i=0 and 52 at i=1.
    /// </summary>
    static string DecodeString(string encoded, string key) {
        char n = (char)(key[0] +
                        key[1] +
                        key[2] +
                        key[3]);
        char[] ch = encoded.ToCharArray();
        for (int i = 0; i < ch.Length; i++) {
            ch[i] = (char)(ch[i] ^ ((n + i * 7) % 255));
        }
        return new string(ch);
    }

    /// <summary>
    /// Gets a Stream Reader to read the stored file
    /// </summary>
    public StreamReader _xxx_x____xx_x__x_x_xxx_(Guid id, ___xxxxx_xx_x_x___xx__xx kind,
        string fileName) =>
        new StreamReader(
            GetFilePath(id, kind, fileName),
            _x__x__x_xx_xxx_xx_x_xx.___xx_x_xxx_xxx__xxxx_x_);

    /// <summary>
    /// Gets a Stream Writer to append to the stored file
    /// </summary>
    public StreamWriter _xx__xx_xxxx_x_xx_xx___x(Guid id, ___xxxxx_xx_x_x___xx__xx kind,
        string fileName) {
        // This creates any missing folders so that the first append to a new file works.
        string p = GetFilePath(id, kind, fileName);
        Directory.CreateDirectory(Path.GetDirectoryName(p));
        return new StreamWriter(p, true, _x__x__x_xx_xxx_xx_x_xx.___xx_x_xxx_xxx__xxxx_x_);
    }

    /// <summary>
    /// In read mode the file must already exist, and a positive position seeks to that offset. In
    /// write mode only position 0 is allowed. Any other access value, ReadWrite included, throws.
    /// </summary>
    public Stream _xxx_____x___x__xxxx_xx(Guid id, ___xxxxx_xx_x_x___xx__xx kind,
        string fileName, FileAccess access, long position, long length) {
        string p = GetFilePath(id, kind, fileName);
        if (access == FileAccess.Read) {
            FileStream oReader = new FileStream(p, FileMode.Open, access);
            if (position > 0) {
                oReader.Position = position;
            }
            return oReader;
        }
        else if (access == FileAccess.Write) {
            if (position > 0) {
                throw new ArgumentException(DecodeString("M{uEfMVY09\u007F\u000F-\u000F\u0019\u0011[ãçô·ñÃÊÀßµ\u009B»·¯\u0090Ë\u0093\u008Bd(ayi\u0004H]T0&:<>\u000F\u000F_","jä\u0095&zB¹\u0086yWðÆS"));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(p));
            // OpenOrCreate does not empty an existing file. Writing starts at offset 0, and bytes
            // beyond the written length stay in place.
            return new FileStream(p, FileMode.OpenOrCreate, access);
        }
        throw new ArgumentException(DecodeString("","oæíl\u000CË\u0081\\"));
    }

    public bool __xxxx__x_x__xx_xx__x__(Guid id, ___xxxxx_xx_x_x___xx__xx kind,
        string fileName) =>
        File.Exists(GetFilePath(id, kind,
            fileName));

    public long ___x_x_x_x___x__xx_xx_(Guid id, ___xxxxx_xx_x_x___xx__xx kind,
        string fileName) {
        // FileInfo.Length throws FileNotFoundException when the file is missing.
        var file = new FileInfo(GetFilePath(id, kind, fileName));
        return file.Length;
    }

    /// <summary>
    /// This returns the number of '\n' characters, so a last line with no line break is not
    /// counted. For example, "a\nb" gives 1.
    /// </summary>
    public int ___x_xxxxx_xxx_____xx_x(Guid id, ___xxxxx_xx_x_x___xx__xx kind,
        string fileName) {
        using (StreamReader oReader = _xxx_x____xx_x__x_x_xxx_(id, kind, fileName)) {
            return CountCharacter('\n', oReader);
        }
    }

    int CountCharacter(char character, StreamReader reader) {
        int count = 0;
        int read;
        // StreamReader.Read returns -1 at end of stream. Otherwise it returns the character code,
        // which is compared with the target character.
        while ((read = reader.Read()) != -1) {
            if (read == character) {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Deleting the base folder recursively removes the folders of every kind for that id.
    /// </summary>
    public void _____xxx___xx_x_____x__x(Guid id) {
        string folder =
            GetRootFolderPath(id, ___xxxxx_xx_x_x___xx__xx._xx_xx_x_xxxxx__xxx__x_x);
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
    }

    /// <summary>
    /// This returns the character length of the _x_x____xx_xx__x_x___x root path for Guid.Empty,
    /// not a file size.
    /// </summary>
    public int _xx__x_xx__x____xxx___xx() => GetRootFolderPath(Guid.Empty, ___xxxxx_xx_x_x___xx__xx._x_x____xx_xx__x_x___x).Length;

    public void _______x____xx_x____x__(Guid id, ___xxxxx_xx_x_x___xx__xx kind,
        string folderName) =>
        Directory.CreateDirectory(Path.Combine(GetRootFolderPath(id, kind),
            folderName));

    public void _x___xxxxxxxx_x____xxxx(Guid id, ___xxxxx_xx_x_x___xx__xx kind,
        long requiredSpace) {
        // Free space is measured on the per-id base path, whatever the kind.
        string path = _settings.__xxxx_xxx__xx_xx____xx_(id);
        if (_calls.GetFreeSpace(path) < requiredSpace)
            throw new __x__xx_xxxxxxx_xxx_(path, requiredSpace);
    }

    public void _____x_xx___x___x___xx_x(Guid id) {
        __x_xx____x__x_xx_xxx_xx(id, ___xxxxx_xx_x_x___xx__xx.__x_xx___x_x_x_xx__);
    }

    /// <summary>
    /// A missing folder is ignored, so repeated calls do not fail.
    /// </summary>
    public void __x_xx____x__x_xx_xxx_xx(Guid id, ___xxxxx_xx_x_x___xx__xx kind) {
        string folder =
            GetRootFolderPath(id, kind);

        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
    }

    public void _x__xxx____xxxx_xx(Guid id, ___xxxxx_xx_x_x___xx__xx sourceKind,
        ___xxxxx_xx_x_x___xx__xx targetKind, string fileName) {
        string source = GetFilePath(id, sourceKind,
            fileName);
        string target = GetFilePath(id, targetKind, fileName);
        Directory.CreateDirectory(Path.GetDirectoryName(target));

        // The source is moved only when its status reads Ready. If the move fails for any reason,
        // the file is copied instead and the source stays in place. File.Copy without overwrite
        // throws when the target already exists.
        if (__x_xxx_xxxx_xxxx_x_x__._xxx__x_x_x_x_xx____x(source) == _xx__xxxx__x__x____xxxx_.Ready) {
            try {
                File.Move(source, target);
            }
            catch (Exception) {
                File.Copy(source, target);
            }
        }
        else {
            File.Copy(source, target);
        }
    }


    public void _xxx_xxxx_x_xxxx_x__x_x(Guid id, ___xxxxx_xx_x_x___xx__xx sourceKind,
        ___xxxxx_xx_x_x___xx__xx targetKind, string fileName) {
        string source = GetFilePath(id, sourceKind, fileName);
        string target = GetFilePath(id, targetKind, fileName);
        Directory.CreateDirectory(Path.GetDirectoryName(target));
        // File.Copy throws if the target file already exists.
        File.Copy(source, target);
    }

    public void _xx_xx_xx_x___xx__xxxx(Guid id, ___xxxxx_xx_x_x___xx__xx kind,
        string fileName, string targetPath) {
        string source = GetFilePath(id, kind,
            fileName);
        // Only the target's parent folder is created, and the source must exist.
        Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
        File.Move(source, targetPath);
    }

    public void __x__x____xxx_xxxxx(Guid id, ___xxxxx_xx_x_x___xx__xx kind,
        string fileName, string targetPath) {
        string source = GetFilePath(id, kind,
            fileName);
        Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
        File.Copy(source, targetPath);
    }

    /// <summary>
    /// Only the subfolders are moved, and files directly in the source root stay where they are.
    /// The relative name drops the source path and one separator. For example, with source "/a/b",
    /// the folder "/a/b/c" becomes "c". Directory.Move throws if the target already exists.
    /// </summary>
    public void _xxxx_xxx___xxxxxxxx_xxx(Guid id,
        ___xxxxx_xx_x_x___xx__xx sourceKind, ___xxxxx_xx_x_x___xx__xx targetKind) {
        string sourceFolder = GetRootFolderPath(id, sourceKind);
        string targetFolder = GetRootFolderPath(id, targetKind);

        foreach (string folder in Directory.GetDirectories(sourceFolder)) {
            var relativePath = folder.Substring(sourceFolder.Length + 1);
            var targetPath = Path.Combine(targetFolder, relativePath);
            Directory.Move(folder, targetPath);
        }

    }

    public string ___x__x__xx__x_____x___(Guid id) =>
        GetRootFolderPath(id, ___xxxxx_xx_x_x___xx__xx._x_x_x_xx_xx_x_xxx___xx_);

    public string __x_xxxx__xx___xx_x_x_xx(Guid id) => GetRootFolderPath(id,
        ___xxxxx_xx_x_x___xx__xx.__x_x_x____x_xx__x_xxxx);

    /// <summary>
    /// A part is stored as fileName plus a suffix plus partIndex, written from offset 0, so parts
    /// can arrive in any order.
    /// </summary>
    public async Task ___xxxxxx_xx__xxxx_x_xx_(Guid id,
        ___xxxxx_xx_x_x___xx__xx kind, string fileName,
        Stream input, int partIndex) {
        using Stream _output = _xxx_____x___x__xxxx_xx(id, kind,
            fileName + DecodeString("","ú1ª\u000EÒRÔ/õ\u00AD")+partIndex, FileAccess.Write, 0, 0);
        await input.CopyToAsync(_output);
    }

    /// <summary>
    /// Parts 0 through partCount-1 are appended in index order to fileName. The part names built
    /// here must match those written by the part-storing method. Part files are not deleted
    /// afterwards, and a missing part makes the read open throw.
    /// </summary>
    public async Task<long> ____x___x____x_x___x_x_(Guid id,
        ___xxxxx_xx_x_x___xx__xx kind, string fileName,
        int partCount) {
        using Stream _output = 
            _xxx_____x___x__xxxx_xx(
                id, 
                kind,
                fileName, 
                FileAccess.Write, 
                0, 
                0);
        
        for (int i = 0; i < partCount; i++) {
            using (Stream _input = _xxx_____x___x__xxxx_xx(
                             id, 
                             kind,
                             fileName + DecodeString("±ÅÅÁÕ©\u0096","")+i, 
                             FileAccess.Read, 
                             0,
                             0)) {
                await _input.CopyToAsync(_output);
            }
        }

        // The length is that of the open output stream after all parts are copied.
        return _output.Length;
    }
}
