/*
 * Keeps sync data on the local disk under a root directory that the injected provider resolves for
 * each Guid, with a subfolder picked by the kind value. Every file operation builds its path
 * through GetDirectory, and GetFilePath adds a file name, so the kind-to-segment mapping decides
 * where all data lands. Callers get back readers, writers, streams or zip archives, and they own
 * and dispose them. Chunked uploads are stored as separate numbered files and later joined in
 * index order. The file also declares an attribute with two boolean flags that can only be applied
 * to properties.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x
{
    /// <summary>
    /// Local filesystem-based implementation of sync data storage
    /// </summary>
    public class FileSystemSyncDataStore : ISyncDataStore
    {
        /// <summary>
        /// Path segments decoded once, when the type is initialized; GetDirectory maps each kind to
        /// one of them.
        /// </summary>
        public static readonly string __x___x__xxx__x_x_x__xx_ = DecodeString("`", "\u0019ß\t*\u0010³ê8Zõ{1");
        public static readonly string _xxx___xxx_x_x__xxx_x_ = DecodeString("r", "ôÅ·\u00ADS\u0005w");
        public static readonly string __x___xxxxx_xxx____xxxxx = DecodeString("\u007F", "êºS9ñ2\u008F¾");
        public static readonly string __xxx_x_xxxxxxxxxxxx_xx = DecodeString("[", "");
        public static readonly string _x__x__xxxx___x_xx__xxx_ = DecodeString("á", "q\u008Bô¿D\u008Cu[¦Ó");

        /// <summary>
        /// Resolves the per-id root directory that every path in this class starts from.
        /// </summary>
        private WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx_x__xxx_x_xx__x__xx_ _directoryProvider;
        /// <summary>
        /// Used only by the free-space check.
        /// </summary>
        private INativeCoreUtilities _nativeUtilities;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="directoryProvider">Resolves the root directory for an identifier</param>
        /// <param name="nativeUtilities">Native helpers, used to query free disk space</param>
        public FileSystemSyncDataStore(WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx_x__xxx_x_xx__x__xx_ directoryProvider, INativeCoreUtilities nativeUtilities)
        {
            _directoryProvider = directoryProvider;
            _nativeUtilities = nativeUtilities;
        }

        /// <inheritdoc/>
        public ZipOutputStream ___xx___x__x_xx_x_x__x__(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind)
        {
            // Archives go directly into the root directory, and the kind only picks the file name.
            // Only two kinds are accepted, and any other kind throws before a file is created.
            string path = GetDirectory(id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x._____xxxxx_xx_xx_x__x__);
            switch (kind)
            {
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x._x_xxx__xxxx_xxx_x_xxxx_:
                    path = System.IO.Path.Combine(path, WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____.__xx_x_xx_xxx___x___xx_);
                    break;
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x.___xxxx_xxxxx__x___x_xxx:
                    path = System.IO.Path.Combine(path, WelreLio.____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._x___xx_x___x_xxx_x_xxx);
                    break;
                default:
                    throw new ArgumentException(DecodeString("", "") + $"{kind}");
            }

            // File.Create truncates an existing archive of the same name. The returned stream
            // wraps the file, so the caller must dispose it to finish the archive.
            var zipStream = new ZipOutputStream(System.IO.File.Create(path));
            // SharpZipLib levels run from 0 to 9, so 6 is a middle setting between speed and size.
            zipStream.SetLevel(6);
            return zipStream;
        }

        private string GetDirectory(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind)
        {
            // The provider's directory is the same for every kind, and only the segment chosen
            // below differs.
            var directory = _directoryProvider._____xxxx_xxxxxx_x__xxxx(id);
            // Kinds that aren't listed throw, so a new kind value needs a case here before any
            // path can be built for it.
            string segment = null;

            switch (kind)
            {
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x.__xx_x_x_x____x_x__x_x_x:
                    segment = _x__x__xxxx___x_xx__xxx_;
                    break;
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x._x_xxx__xxxx_xxx_x_xxxx_:
                    segment = __x___x__xxx__x_x_x__xx_;
                    break;
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x.___xxxx_xxxxx__x___x_xxx:
                    segment = _xxx___xxx_x_x__xxx_x_;
                    break;
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x._x__x__x_xx__xxx______x_:
                    segment = __x___xxxxx_xxx____xxxxx;
                    break;
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x._x__x__x_xx_xxxxxxx_:
                    segment = __xxx_x_xxxxxxxxxxxx_xx;
                    break;
                case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x._____xxxxx_xx_xx_x__x__:
                    segment = null;
                    break;
                default:
                    throw new Exception(DecodeString("xZ^:954*\0\u0008S\u001EèúêõéËÙË\u0099´¾¾°ü", "¿)êY") + $"{kind}");
            }

            // For the root backup directory we don't want to add another segment to the path
            if (segment != null)
            {
                return System.IO.Path.Combine(directory, segment);
            }
            return directory;
        }

        private string GetFilePath(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind, string fileName)
        {
            // GetDirectory throws for an unknown kind, so no file path can be built for one.
            return System.IO.Path.Combine(GetDirectory(id, kind), fileName);
        }

        /// <summary>
        /// Decodes an encoded string literal
        /// </summary>
        /// <param name="encoded">The encoded string</param>
        /// <param name="salt">Key material for decoding</param>
        /// <returns>Decoded string</returns>
        private static string DecodeString(string encoded, string salt)
        {
            // The key is the sum of the first four salt characters, truncated to 16 bits by the
            // char cast.
            char key = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each character is XORed with (key + 7·i) mod 255. For
                // a key of 300, i=0 uses mask 45 and i=1 uses mask 52. XOR undoes itself, so the
                // same routine both encodes and decodes.
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <inheritdoc/>
        public System.IO.StreamReader _x_x__xxxxxx_x__xxxx_(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind, string fileName)
        {
            // Unlike the writer, this creates no directories, so a missing file or folder throws
            // when the reader is opened.
            return new System.IO.StreamReader(GetFilePath(id, kind, fileName), WelreLio.____xx__x__x__x__x._x__xxx_xx_x__xxxx_xx__x._x___xxxx__xx___xxx__x__._xxx__x__x_xxx___xx_xxxx);
        }

        /// <inheritdoc/>
        public System.IO.StreamWriter _x_xxxxx_x____xx___xx(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind, string fileName)
        {
            var filePath = GetFilePath(id, kind, fileName);
            // The folder for the kind may not exist yet. CreateDirectory does nothing if it
            // already does.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
            // The second argument, true, opens the file for appending, so repeated calls add to
            // the file and don't replace it.
            return new System.IO.StreamWriter(filePath, true, WelreLio.____xx__x__x__x__x._x__xxx_xx_x__xxxx_xx__x._x___xxxx__xx___xxx__x__._xxx__x__x_xxx___xx_xxxx);
        }

        /// <inheritdoc/>
        public System.IO.Stream ___xx_x__x_x_xxx___x_x__(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind, string fileName, System.IO.FileAccess access, long offset, long length)
        {
            var filePath = GetFilePath(id, kind, fileName);

            if (access == System.IO.FileAccess.Read)
            {
                // FileMode.Open requires the file to exist. A positive offset moves the start of
                // reading, and zero or a negative offset leaves it at 0.
                var fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, access);
                if (offset > 0)
                {
                    fileStream.Position = offset;
                }
                return fileStream;
            }
            else if (access == System.IO.FileAccess.Write)
            {
                // Writes always start at position 0, so any positive offset is rejected.
                if (offset > 0)
                {
                    throw new ArgumentException(DecodeString("WqsClWX':#y\t\u0017\u0005\u0007\u001F¡éáò½ËÍÔÊ¥³\u009D¡½\u0091\u009EÑ\u0099rb.{sW\nRWR6, 2\0\u0005\u0015Y", " Òö'ºt/kN"));
                }

                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
                // OpenOrCreate doesn't truncate, so writing over an existing longer file leaves
                // its old tail bytes after what is written.
                return new System.IO.FileStream(filePath, System.IO.FileMode.OpenOrCreate, access);
            }

            // Any other access value, such as ReadWrite, reaches this throw.
            throw new ArgumentException(DecodeString("", "9êRrp\u0019"));
        }

        /// <inheritdoc/>
        public bool _xx_x_x_x__xx___xx_x_x_x(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind, string fileName)
        {
            return System.IO.File.Exists(GetFilePath(id, kind, fileName));
        }

        /// <inheritdoc/>
        public long __x_xx___xxx_x__x_xxx__(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind, string fileName)
        {
            // FileInfo.Length throws FileNotFoundException when the file is missing, so check
            // existence first if that can happen.
            var fileInfo = new System.IO.FileInfo(GetFilePath(id, kind, fileName));
            return fileInfo.Length;
        }

        /// <inheritdoc/>
        public int ____x_____x_x__xx_x_xxx_(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind, string fileName)
        {
            // The reader is disposed even if counting throws.
            using (var reader = _x_x__xxxxxx_x__xxxx_(id, kind, fileName))
            {
                return CountOccurrences('\n', reader);
            }
        }

        /// <summary>
        /// Reads one character at a time until Read returns -1 at the end of the stream. Counting
        /// '\n' means a final line without a newline isn't counted, so "a\nb" gives 1 and "a\nb\n"
        /// gives 2.
        /// </summary>
        private int CountOccurrences(char character, System.IO.StreamReader reader)
        {
            int count = 0;
            int current = 0;
            
            while ((current = reader.Read()) != -1)
            {
                if (current == character)
                {
                    count++;
                }
            }
            
            return count;
        }

        /// <inheritdoc/>
        public void _x_xxxx_______xxxx_xx_x_(Guid id)
        {
            // The root kind adds no segment, so this removes the id's whole tree, every kind
            // included, recursively.
            var directory = GetDirectory(id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x._____xxxxx_xx_xx_x__x__);
            if (System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.Delete(directory, true);
            }
        }

        /// <inheritdoc/>
        public int _x_x_x__x_xx_x_xxx__x__()
        {
            // Builds the path for the empty Guid and returns the length of that path string, not a
            // file or folder count.
            var directory = GetDirectory(Guid.Empty, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x.___xxxx_xxxxx__x___x_xxx);
            return directory.Length;
        }

        /// <inheritdoc/>
        public void _x_x__xx_x__x_xx_xxxxxx_(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind, string directoryName)
        {
            var directory = GetDirectory(id, kind);
            // Creating a directory that already exists is not an error, so repeated calls are
            // harmless.
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(directory, directoryName));
        }

        /// <inheritdoc/>
        public void __xx_xxxx_xxx_xx__xx____(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind, long requiredBytes)
        {
            // The check always uses the id's root directory from the provider, whatever kind is
            // passed.
            var rootDirectory = _directoryProvider._____xxxx_xxxxxx_x__xxxx(id);
            
            // The check passes when free space equals the request, so 100 bytes free and 100
            // required doesn't throw.
            if (_nativeUtilities.GetFreeSpace(rootDirectory) < requiredBytes)
            {
                throw new _xxx_x___x_xx__xx_xxxx_(rootDirectory, requiredBytes);
            }
        }

        /// <inheritdoc/>
        public void _xxxx__x_x_x___x_x_xxxxx(Guid id)
        {
            // Removes only the subfolder for one fixed kind, leaving the other kinds' data in
            // place.
            __x________xxxxxxxx_xx__(id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x.__xx_x_x_x____x_x__x_x_x);
        }

        /// <inheritdoc/>
        public void __x________xxxxxxxx_xx__(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind)
        {
            // If the root kind is passed, this deletes the id's whole tree.
            var directory = GetDirectory(id, kind);
            if (System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.Delete(directory, true);
            }
        }

        /// <inheritdoc/>
        public void _x_x__xxxxx___x__x_x___(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x sourceKind, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x targetKind, string fileName)
        {
            var sourcePath = GetFilePath(id, sourceKind, fileName);
            var targetPath = GetFilePath(id, targetKind, fileName);
            
            // The target folder is created first, so a move or copy into a new kind succeeds.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
            
            // A move is tried only when the helper reports Ready for the source. Otherwise, or if
            // the move throws, the file is copied and the source file stays. Both Move and Copy
            // throw if the target file already exists.
            if (__xx___x_x__xxxx__x_xxxx.__xxx__x___x__xxxxx__x(sourcePath) == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x__xx_x_xxxx_xx_x__x__x.Ready)
            {
                try
                {
                    System.IO.File.Move(sourcePath, targetPath);
                }
                catch (System.Exception)
                {
                    System.IO.File.Copy(sourcePath, targetPath);
                }
            }
            else
            {
                System.IO.File.Copy(sourcePath, targetPath);
            }
        }

        /// <inheritdoc/>
        public void _x_x_______xx_x_x____xx(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x sourceKind, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x targetKind, string fileName)
        {
            var sourcePath = GetFilePath(id, sourceKind, fileName);
            var targetPath = GetFilePath(id, targetKind, fileName);
            
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
            // This copy never overwrites, so a file already at the target makes it throw.
            System.IO.File.Copy(sourcePath, targetPath);
        }

        /// <inheritdoc/>
        public void _x_xx_x_x__xxx_xx_x_(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind, string fileName, string targetPath)
        {
            var sourcePath = GetFilePath(id, kind, fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
            // The target is a full path outside the kind folders. Only its parent folder is
            // created, and the source file is removed by the move.
            System.IO.File.Move(sourcePath, targetPath);
        }

        /// <inheritdoc/>
        public void ________x_x_xx_x_xxx(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind, string fileName, string targetPath)
        {
            var sourcePath = GetFilePath(id, kind, fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
            // Copies to an arbitrary path. The source stays, and an existing target throws.
            System.IO.File.Copy(sourcePath, targetPath);
        }

        /// <inheritdoc/>
        public void _xxxxx___xxxxx__xx_x___x(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x sourceKind, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x targetKind)
        {
            var sourceDirectory = GetDirectory(id, sourceKind);
            var targetDirectory = GetDirectory(id, targetKind);

            // Only immediate subdirectories are moved, so files lying directly in the source
            // folder stay behind. The target folder isn't created here and must already exist.
            foreach (var subDirectory in System.IO.Directory.GetDirectories(sourceDirectory))
            {
                // Strips the source path plus one separator. For source "/r/a" and subfolder
                // "/r/a/x", relativeName is "x".
                var relativeName = subDirectory.Substring(sourceDirectory.Length + 1);
                var destination = System.IO.Path.Combine(targetDirectory, relativeName);
                // Directory.Move throws if a folder with that name already exists in the target.
                System.IO.Directory.Move(subDirectory, destination);
            }
        }

        /// <inheritdoc/>
        public string _x___x_xxxxx_x___xxx_x_x(Guid id)
        {
            return GetDirectory(id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x._x__x__x_xx__xxx______x_);
        }

        /// <inheritdoc/>
        public string _xx_x_xxxx_______xxxxx__(Guid id)
        {
            return GetDirectory(id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x._x__x__x_xx_xxxxxxx_);
        }

        // ASYNC VERSIONS OF CORE METHODS

        /// <inheritdoc/>
        public async System.Threading.Tasks.Task _x__xx_x_x_x__x____xxxx(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind, string fileName, System.IO.Stream source, int chunkIndex)
        {
            // Each chunk goes to its own file, named from the file name, an encoded suffix and the
            // chunk index. The write branch allows only offset 0 and creates the folder.
            using (var chunkStream = ___xx_x__x_x_xxx___x_x__(id, kind, $"{fileName}{DecodeString("í©¹\u00AD±\u008D²", "cOÛ5\u0087\u0081¹Ö")}{chunkIndex}", System.IO.FileAccess.Write, 0L, 0L))
            {
                await source.CopyToAsync(chunkStream);
            }
        }

        /// <inheritdoc/>
        public async System.Threading.Tasks.Task<long> _xx__x_x_xx____xxxx____x(Guid id, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__x_____xxxxx___xx__xx_x kind, string fileName, int chunkCount)
        {
            // Chunks 0 to chunkCount−1 are read in ascending order and appended one after another.
            // With a chunkCount of 0 nothing is copied, and chunk files aren't deleted afterwards.
            using (var outputStream = ___xx_x__x_x_xxx___x_x__(id, kind, fileName, System.IO.FileAccess.Write, 0L, 0L))
            {
                for (int chunkIndex = 0; chunkIndex < chunkCount; chunkIndex++)
                {
                    // Each chunk is opened for reading with FileMode.Open, so a missing index
                    // throws and stops the merge partway.
                    using (var chunkStream = ___xx_x__x_x_xxx___x_x__(id, kind, $"{fileName}{DecodeString("<zHR@^c", "O\u000FàÒ·\u00A0\u0096V*e")}{chunkIndex}", System.IO.FileAccess.Read, 0L, 0L))
                    {
                        await chunkStream.CopyToAsync(outputStream);
                    }
                }

                // Returns the stream's length after copying. Because the output is opened without
                // truncation, this includes any older bytes past the written data.
                return outputStream.Length;
            }
        }

    }

    /// <summary>
    /// The attribute is limited to properties and carries two boolean flags that the reading code
    /// sets or checks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class _xx_x_xx_x_xxxx__x____x_Attribute : Attribute
    {
        public bool ______xxxxxxx____xx____x { get; set; }

        public bool __x__xx_x_x_xx_x__xx____ { get; set; }
    }
}
