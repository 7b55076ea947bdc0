/*
 * Maps a Guid id and a folder-type value onto paths under a per-id root from _pathProvider, and
 * does the file work for that id. Every path comes from GetFolderPath, which adds a per-type
 * subfolder name from the static strings at the end of the class, or uses the root itself for one
 * type. Most writing methods create the target directory before opening or moving anything.
 * Chunked writes take two calls in order: each part goes to its own numbered file, then the parts
 * are joined into the final file by index.
 */
namespace WelreLio._x_xxx__xx_xxx___.CoreStorage
{
    public class ______xx_x_xxxxx_x_xxx_x : ISyncDataStore
    {
        private _x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___xx___xx________xx_x _pathProvider;
        private INativeCoreUtilities _nativeUtilities;
        public ______xx_x_xxxxx_x_xxx_x(_x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___xx___xx________xx_x pathProvider, INativeCoreUtilities nativeUtilities)
        {
            _pathProvider = pathProvider;
            _nativeUtilities = nativeUtilities;
        }
        /// <summary>
        /// Creates a new zip archive file whose name is chosen by folderType and placed directly in
        /// the id's root folder, not in a subfolder. Only two folder types are accepted; any other
        /// throws ArgumentException. The root directory is not created here.
        /// </summary>
        public ICSharpCode.SharpZipLib.Zip.ZipOutputStream _____x___xxx__x___xx__(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType)
        {
            string path = GetFolderPath(id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____.____x____xxx___xxxxxx___);
            switch (folderType)
            {
                case _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____.____xx___x_x_x_xxxxxx__x:
                    path = System.IO.Path.Combine(path, _x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xx_x____xxxx_xx_xx____);
                    break;
                case _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____._xx___x___xx_xx_xxx_:
                    path = System.IO.Path.Combine(path, _x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._x_xxx_xx_xxx__x__xx);
                    break;
                default:
                    throw new System.ArgumentException(Decode("", "\u008C¨sú^®\u008FQwPN\u0084¿") + $"{folderType}");
            }
            ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream = new(System.IO.File.Create(path));
            // SharpZipLib levels run from 0 (store only) to 9 (smallest output); 6 is a middle
            // setting.
            zipStream.SetLevel(6);
            return zipStream;
        }
        /// <summary>
        /// Symmetric XOR transform: applying it twice with the same key gives back the input. The
        /// key must have at least four characters, because the first four are read unconditionally.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // char plus char adds as int; the cast back to char keeps only the low 16 bits of the
            // sum.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each character is XORed with (seed + 7i) mod 255.
                // With seed S the masks are S%255, (S+7)%255, (S+14)%255 and so on. Only the low 8
                // bits ever change.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Subfolder names come from the static fields below. The root type maps to null and so
        /// returns the root unchanged, and an unlisted value throws.
        /// </summary>
        private string GetFolderPath(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType)
        {
            string root = _pathProvider._x_x__xx_xxx______x_x___(id);
            string subFolder = folderType switch
            {
                _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____.________x_____x___x__xx_ => __xx__xxxx_xx_x_xxx___xx,
                _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____.____xx___x_x_x_xxxxxx__x => _x_xxxx__x_x___xxxxxxxx,
                _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____._xx___x___xx_xx_xxx_ => _xxxx___x___x_xx__xxx__x,
                _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____._xxx___xx___xxx__x_x___ => _x__x____x_x__xx_xx__xxx,
                _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____._x____xxxxx_x__xx_____ => _xxx___xxxxx_xx_xx_x__x,
                _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____.____x____xxx___xxxxxx___ => null,
                _ => throw new System.Exception(Decode("[{y[ZT[K#)t?\u000B\u001B\u0015\u0014\nêþêºÕÑßÓ\u009D", "n3\u00A0Ë6¥") + $"{folderType}"),
            };
            if (subFolder != null)
            {
                return System.IO.Path.Combine(root, subFolder);
            }
            return root;
        }
        private string GetFilePath(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType, string fileName)
        {
            return System.IO.Path.Combine(GetFolderPath(id, folderType), fileName);
        }
        /// <summary>
        /// Opens an existing file for reading with the encoding shared with the writer below. A
        /// missing file throws at construction.
        /// </summary>
        public System.IO.StreamReader _x__x__xxxxx_x_x_x_x__xx(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType, string fileName)
        {
            return new System.IO.StreamReader(GetFilePath(id, folderType, fileName), _x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x.__xxxx_x______xx_xx____x._x_x_x_xx_x___x_xxx__xxx);
        }
        /// <summary>
        /// The true argument opens in append mode, so repeated calls add to the end of an existing
        /// file rather than replacing it.
        /// </summary>
        public System.IO.StreamWriter ___xxx_x__xxx_x_x_____(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType, string fileName)
        {
            string path = GetFilePath(id, folderType, fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            return new System.IO.StreamWriter(path, true, _x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x.__xxxx_x______xx_xx____x._x_x_x_xx_x___x_xxx__xxx);
        }
        /// <summary>
        /// Returns a raw stream for reading or writing. Read opens an existing file and seeks to
        /// offset when it is positive. Write only starts at offset 0. Any other access value,
        /// including ReadWrite, throws.
        /// </summary>
        public System.IO.Stream __xxxx___x_x__xxxx__x___(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType, string fileName, System.IO.FileAccess access, long offset, long length)
        {
            string path = GetFilePath(id, folderType, fileName);
            if (access == System.IO.FileAccess.Read)
            {
                System.IO.FileStream stream = new(path, System.IO.FileMode.Open, access);
                if (offset > 0)
                {
                    stream.Position = offset;
                }
                return stream;
            }
            if (access == System.IO.FileAccess.Write)
            {
                if (offset > 0)
                {
                    throw new System.ArgumentException(Decode("", ""));
                }
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
                // OpenOrCreate keeps existing content. Bytes are overwritten from the start and
                // the file is not truncated to the new length.
                return new System.IO.FileStream(path, System.IO.FileMode.OpenOrCreate, access);
            }
            throw new System.ArgumentException(Decode("m{uEfMVY09q5*\u0015\u0019T\u0019ç©ÂòÿÁ\u008CÜÈá\u009F½¿©\u0081", "9»e°\u009Bå"));
        }
        public bool _xx____x_x_xx_xx__xx_x(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType, string fileName)
        {
            return System.IO.File.Exists(GetFilePath(id, folderType, fileName));
        }
        /// <summary>
        /// FileInfo.Length throws FileNotFoundException when the file does not exist.
        /// </summary>
        public long _xxx_xxxxxx__xxx_xx_xx__(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType, string fileName)
        {
            System.IO.FileInfo fileInfo = new(GetFilePath(id, folderType, fileName));
            return fileInfo.Length;
        }
        /// <summary>
        /// Counts line-feed characters, so a final line without a trailing newline is not counted.
        /// For example, "a\nb\n" gives 2 and "a\nb" gives 1.
        /// </summary>
        public int _x_xx___x_x_xx__xx__x_x(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType, string fileName)
        {
            // The using block closes the file even if reading throws.
            using (System.IO.StreamReader reader = _x__x__xxxxx_x_x_x_x__xx(id, folderType, fileName))
            {
                return CountCharacter('\n', reader);
            }
        }
        /// <summary>
        /// Reads one character at a time until Read returns -1 at end of stream.
        /// </summary>
        private int CountCharacter(char character, System.IO.StreamReader reader)
        {
            int count = 0;
            int current;
            while ((current = reader.Read()) != -1)
            {
                if (current == character)
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// Removes the whole root folder for the id recursively, including every subfolder of every
        /// type. Nothing happens if the folder is absent.
        /// </summary>
        public void ___x_xx__x_xxxxx__x_x_xx(System.Guid id)
        {
            string path = GetFolderPath(id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____.____x____xxx___xxxxxx___);
            if (System.IO.Directory.Exists(path))
            {
                System.IO.Directory.Delete(path, true);
            }
        }
        /// <summary>
        /// Returns the character count of the folder path built for the empty Guid, not a file or
        /// folder count.
        /// </summary>
        public int _xxx___xxx___xxxxxx_xxx()
        {
            return GetFolderPath(System.Guid.Empty, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____._xx___x___xx_xx_xxx_).Length;
        }
        public void _x_xxx__xxx_xx____xxxx(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType, string folderName)
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(GetFolderPath(id, folderType), folderName));
        }
        public void _x_xx_x____x_x_xxxx____(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType, long requiredBytes)
        {
            string root = _pathProvider._x_x__xx_xxx______x_x___(id);
            // Free space is measured on the volume holding the id's root, whatever folderType is
            // passed.
            if (_nativeUtilities.GetFreeSpace(root) < requiredBytes)
            {
                throw new __x_xxxxxx_x_xxx_xxx_x__(root, requiredBytes);
            }
        }
        public void _xx_xx____x__x__xx_x_xx_(System.Guid id)
        {
            _xx_x___x_x____x__xxx___(id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____.________x_____x___x__xx_);
        }
        /// <summary>
        /// Deletes just one type's folder recursively. For the root type this is the same as
        /// deleting everything for the id.
        /// </summary>
        public void _xx_x___x_x____x__xxx___(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType)
        {
            string path = GetFolderPath(id, folderType);
            if (System.IO.Directory.Exists(path))
            {
                System.IO.Directory.Delete(path, true);
            }
        }
        /// <summary>
        /// Moves the file between two folder types. If the status check on the source reports
        /// Ready, a move is tried first and falls back to a copy on any exception. Otherwise it
        /// only copies, leaving the source in place.
        /// </summary>
        public void _x__xx__x__xxx_xxxx_xxx_(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ sourceType, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ targetType, string fileName)
        {
            string sourcePath = GetFilePath(id, sourceType, fileName);
            string targetPath = GetFilePath(id, targetType, fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
            if (_xx__xx_xxx__x__xxx__xx.___x_xx__xx____x____x_x_(sourcePath) == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x__xxxx__xx_xx____x.Ready)
            {
                try
                {
                    System.IO.File.Move(sourcePath, targetPath);
                }
                catch (System.Exception)
                {
                    // After a failed move the source still exists. File.Copy without overwrite
                    // throws if the target already exists.
                    System.IO.File.Copy(sourcePath, targetPath);
                }
            }
            else
            {
                System.IO.File.Copy(sourcePath, targetPath);
            }
        }
        public void _x__x__xxx_x_xx_x_x__xx_(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ sourceType, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ targetType, string fileName)
        {
            string sourcePath = GetFilePath(id, sourceType, fileName);
            string targetPath = GetFilePath(id, targetType, fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
            System.IO.File.Copy(sourcePath, targetPath);
        }
        public void __xx_xxxxxxxx_x_x__xx__(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType, string fileName, string targetPath)
        {
            string sourcePath = GetFilePath(id, folderType, fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
            System.IO.File.Move(sourcePath, targetPath);
        }
        public void _x_xxxx_xxxxx__xxxx_xxx(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType, string fileName, string targetPath)
        {
            string sourcePath = GetFilePath(id, folderType, fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
            System.IO.File.Copy(sourcePath, targetPath);
        }
        /// <summary>
        /// Moves each immediate subdirectory of the source folder into the target folder under the
        /// same name. Files lying directly in the source folder stay where they are.
        /// </summary>
        public void _x_x_________xx__xx__x__(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ sourceType, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ targetType)
        {
            string sourceRoot = GetFolderPath(id, sourceType);
            string targetRoot = GetFolderPath(id, targetType);
            string[] directories = System.IO.Directory.GetDirectories(sourceRoot);
            foreach (string directory in directories)
            {
                // Strips the root plus one separator to get the child name. For example, root
                // "/r/a" and directory "/r/a/x" give "x".
                string name = directory.Substring(sourceRoot.Length + 1);
                string target = System.IO.Path.Combine(targetRoot, name);
                // Directory.Move throws if a directory of that name already exists at the target.
                System.IO.Directory.Move(directory, target);
            }
        }
        public string _xx____x_xxxx_xxxxx_x___(System.Guid id)
        {
            return GetFolderPath(id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____._xxx___xx___xxx__x_x___);
        }
        public string __xx_x_xx_x_x_____x_xx_(System.Guid id)
        {
            return GetFolderPath(id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____._x____xxxxx_x__xx_____);
        }
        /// <summary>
        /// Stores one chunk as a separate file named from fileName, a fixed suffix and partIndex,
        /// using the Write path above with offset 0.
        /// </summary>
        public async System.Threading.Tasks.Task _xx____x_xxxxx_x__x__x(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType, string fileName, System.IO.Stream source, int partIndex)
        {
            System.IO.Stream target = __xxxx___x_x__xxxx__x___(id, folderType, fileName + Decode("c73\u0017\u0007\u001B(", "Ör£`ÈßÊµ") + $"{partIndex}", System.IO.FileAccess.Write, 0L, 0L);
            try
            {
                await source.CopyToAsync(target);
            }
            finally
            {
                if (target != null)
                {
                    target.Dispose();
                }
            }
        }
        /// <summary>
        /// Concatenates part files 0 through partCount-1, in index order, into fileName and returns
        /// the resulting length. With partCount 0 the output is only opened, or created if absent.
        /// Part files are left in place, and a missing part throws.
        /// </summary>
        public async System.Threading.Tasks.Task<long> _xxxx____xx___x___x_x___(System.Guid id, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____ folderType, string fileName, int partCount)
        {
            System.IO.Stream output = __xxxx___x_x__xxxx__x___(id, folderType, fileName, System.IO.FileAccess.Write, 0L, 0L);
            try
            {
                int index = 0;
                while (index < partCount)
                {
                    using (System.IO.Stream part = __xxxx___x_x__xxxx__x___(id, folderType, fileName + Decode("+o{oOCp", "\u0017\u0006Æ!Å") + $"{index}", System.IO.FileAccess.Read, 0L, 0L))
                    {
                        await part.CopyToAsync(output);
                    }
                    index++;
                }
                // Length is read before the finally block disposes the stream.
                return output.Length;
            }
            finally
            {
                if (output != null)
                {
                    output.Dispose();
                }
            }
        }
        /// <summary>
        /// These static readonly names are the subfolder names used by GetFolderPath and the zip
        /// file names. Static initialisation runs them through Decode once per process, before
        /// first use of the class.
        /// </summary>
        public static readonly string _x_xxxx__x_x___xxxxxxxx = Decode("/", "");
        public static readonly string _xxxx___x___x_xx__xxx__x = Decode("¶", "");
        public static readonly string _x__x____x_x__xx_xx__xxx = Decode("\u0006", "Á\u0003\u0013sÚ?ð");
        public static readonly string _xxx___xxxxx_xx_xx_x__x = Decode("Ý", "Þ\u000FDb(À`ý\u0008±ëî\u0008");
        public static readonly string __xx__xxxx_xx_x_xxx___xx = Decode("\u000B", "©°Q¯ú");
    }
}
