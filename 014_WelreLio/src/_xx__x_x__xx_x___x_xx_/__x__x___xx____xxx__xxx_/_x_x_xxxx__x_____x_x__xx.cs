/*
 * Keeps per-brain files on local disk, under a root folder that the path provider supplies for
 * each brain id. GetFolderPath maps each area value to a named subfolder of that root, or to the
 * root itself, and every other method builds its paths through it. The public methods open
 * streams, append text, move or copy files between areas, merge numbered chunk files, delete
 * areas, and check free disk space. The folder names and message texts are held encoded and are
 * turned back into text by Decode.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using static WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio._xx__x_x__xx_x___x_xx_.__x__x___xx____xxx__xxx_
{
    public class _x_x_xxxx__x_____x_x__xx : ISyncDataStore
    {
        private readonly _xxxxx__xx_x_xxx_xx___ _pathProvider;
        private readonly INativeCoreUtilities _nativeUtilities;


        public _x_x_xxxx__x_____x_x__xx(_xxxxx__xx_x_xxx_xx___ pathProvider,INativeCoreUtilities nativeUtilities)
        {
            _pathProvider = pathProvider;
            _nativeUtilities = nativeUtilities;
        }

        /// <summary>
        /// Creates, or overwrites, a zip file straight inside the brain folder, named by one of two
        /// fixed names chosen by area; any other area throws. The brain folder must already exist,
        /// because File.Create makes no directories. The caller owns the returned stream and must
        /// dispose it so the zip is finished and the file released.
        /// </summary>
        public ZipOutputStream _xxx_xxxx__x__x____x___(Guid brainId, _x__x__x_xx___xxx_x_____ area)
        {
            
            var zipPath = GetFolderPath(brainId, _x__x__x_xx___xxx_x_____.__x___xx_xx__x_x___xx_);

            switch (area)
            {
                case _x__x__x_xx___xxx_x_____._xxxxxx__xxx____xxxx___x:
                    zipPath =System.IO. Path.Combine(zipPath, ___xxxxx___xx____xxxx_x_._x___xxx____x___x_x_xx_);
                    break;
                case _x__x__x_xx___xxx_x_____.__x_xxxx__xx_x_x____xxxx:
                    zipPath = System.IO.Path.Combine(zipPath, ___xxxxx___xx____xxxx_x_._x__x__xxx_x_xx_xxxxxxx);
                    break;
                default:
                    throw new ArgumentException(Decode("\u0084¶º\u009E\u009D\u0091\u0098wou8{GYUo;95m~", "¾ý¦n_R\u001Eo") + $"{area}");
            }

            var zipStream = new ZipOutputStream(File.Create(zipPath));
            // SharpZipLib levels run from 0 (store) to 9 (smallest); 6 trades speed against size.
            zipStream.SetLevel(6);

            return zipStream;
        }

        /// <summary>
        /// The area value __x___xx_xx__x_x___xx_ maps to null, so it stands for the brain folder
        /// itself; any unknown area value throws.
        /// </summary>
        private string GetFolderPath(Guid brainId, _x__x__x_xx___xxx_x_____ area)
        {
            var brainFolder = _pathProvider.__xxxx_____xxx_x____x__x(brainId);

            string folderName = area switch
            {
                                              _x__x__x_xx___xxx_x_____._xxxx_x__x_x_xxxx_______ => _primaryFolderName,
                                              _x__x__x_xx___xxx_x_____._xxxxxx__xxx____xxxx___x => _zipFolderName,
                                              _x__x__x_xx___xxx_x_____.__x_xxxx__xx_x_x____xxxx => _archiveFolderName,
                                              _x__x__x_xx___xxx_x_____._xxxxxx_x_x___xx_x__x__x => _exchangeFolderName,
                                              _x__x__x_xx___xxx_x_____._x___x_x____xxx__xx__xxx => _transferFolderName,
                                              _x__x__x_xx___xxx_x_____.__x___xx_xx__x_x___xx_ => null,
                                              _ => throw new Exception(Decode("R`pdSORLZ\"m02\u0010\u000C\u0013\u0003\u0011÷õ³îØØÊ\u0096", "") + $"{area}")
                                          };

            if (folderName != null)
                return System.IO.Path.Combine(brainFolder, folderName);
            return brainFolder;
        }

        private string GetFilePath(Guid brainId, _x__x__x_xx___xxx_x_____ area, string fileName)
        {
            return Path.Combine(GetFolderPath(brainId, area), fileName);
        }

        /// <summary>
        /// Throws if the file is missing; the text encoding is the one that the writer below uses
        /// too.
        /// </summary>
        public StreamReader _______x_x__xxxx__xxx(Guid brainId, _x__x__x_xx___xxx_x_____ area, string fileName)
        {
            return new StreamReader(GetFilePath(brainId, area, fileName), ___xxxxxxx__xxxxx__x___.______xxx____xx_x__.__xx_xx___x__x_x_xx__xxx);
        }

        /// <summary>
        /// Creates the area folder first and opens in append mode, so repeated calls add to the end
        /// of an existing file instead of replacing it.
        /// </summary>
        public StreamWriter ____xx_xx_xx_xx_x_x_xxxx(Guid brainId, _x__x__x_xx___xxx_x_____ area, string fileName)
        {
            var filePath = GetFilePath(brainId, area, fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
            return new StreamWriter(filePath, true, ___xxxxxxx__xxxxx__x___.______xxx____xx_x__.__xx_xx___x__x_x_xx__xxx);
        }

        /// <summary>
        /// Undoes a per-character XOR. The seed is the sum of the key's first four characters, so
        /// the key needs at least four; character i is XORed with (seed + 7*i) % 255, since % binds
        /// tighter than ^. For example, with a seed of 100, index 2 is XORed with 114.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();


            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Read opens an existing file and seeks to offset; Write accepts only offset 0 and creates
        /// the folder and the file as needed; every other access value throws.
        /// </summary>
        public Stream ___xx__xx_xx__x_xx___xx_(Guid brainId, _x__x__x_xx___xxx_x_____ area, string fileName, FileAccess access, long offset, long length)
        {
            string filePath = GetFilePath(brainId, area, fileName);

            if (access == FileAccess.Read)
            {
                var readStream = new FileStream(filePath, FileMode.Open, access);
                if (offset > 0)
                {
                    readStream.Position = offset;
                }
                return readStream;
            }
            else if (access == FileAccess.Write)
            {
                if (offset > 0)
                    throw new ArgumentException(Decode("6\u001E\u0012àÍðùÄÛÜ\u0098ê¶¢¦¼À\u0086\u0080\u0091ÜkmtjES}A]1>q9-\u0003M\u001A\u0014ö©óøóÕÍÇÓ£¤ªø", "Tþ8ä\"\u0089"));

                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                // OpenOrCreate keeps an existing file's bytes and length; writing starts at
                // position 0.
                return new FileStream(filePath, FileMode.OpenOrCreate, access);
            }
            else
                throw new ArgumentException(Decode("", "¶é\u0006ó"));
        }

        public bool ___xxx_xx__xx_x_xxxxx_x_(Guid brainId, _x__x__x_xx___xxx_x_____ area, string fileName)
        {
            var filePath = GetFilePath(brainId, area, fileName);


            return File.Exists(filePath);
        }

        /// <summary>
        /// FileInfo.Length throws FileNotFoundException when the file does not exist.
        /// </summary>
        public long __xx___x_x_x_xx_x_____xx(Guid brainId, _x__x__x_xx___xxx_x_____ area, string fileName)
        {
            var fileInfo = new FileInfo(GetFilePath(brainId, area, fileName));
            return fileInfo.Length;
        }

        /// <summary>
        /// Counts '\n' characters, not lines as a reader sees them: "a\nb" gives 1 and "a\nb\n"
        /// gives 2.
        /// </summary>
        public int _x_xx_xx_xx__x__x_x_x__x(Guid brainId, _x__x__x_xx___xxx_x_____ area, string fileName)
        {
            using (var reader = _______x_x__xxxx__xxx(brainId, area, fileName))
            {
                return CountOccurrences('\n', reader);
            }
        }

        /// <summary>
        /// Reads one character at a time until Read returns -1 at the end of the stream, so the
        /// whole file is scanned.
        /// </summary>
        private int CountOccurrences(char character, StreamReader reader)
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

        /// <summary>
        /// Deletes the whole brain folder with every area in it, recursively; nothing happens if it
        /// does not exist.
        /// </summary>
        public void _xxxxxxx_xxx_xxx__x___x(Guid brainId)
        {
            var brainFolder = GetFolderPath(brainId, _x__x__x_xx___xxx_x_____.__x___xx_xx__x_x___xx_);

            if (System.IO.Directory.Exists(brainFolder))
            {
                System.IO.Directory.Delete(brainFolder, true);
            }
        }

        /// <summary>
        /// Returns the character length of the archive folder path built for the empty Guid.
        /// </summary>
        public int __x___x_xx_x_x__xx__()
        {
            return GetFolderPath(Guid.Empty, _x__x__x_xx___xxx_x_____.__x_xxxx__xx_x_x____xxxx).Length;
        }

        public void __xxx_xxxxxxxx___xx_xxx_(Guid brainId, _x__x__x_xx___xxx_x_____ area, string folderName)
        {
            System.IO.Directory.CreateDirectory(Path.Combine(GetFolderPath(brainId, area), folderName));
        }

        /// <summary>
        /// Free space is measured on the brain folder, and the exception carries that folder and
        /// the byte count that was asked for.
        /// </summary>
        public void _xx_xx_x_xx_xx__x_(Guid brainId, _x__x__x_xx___xxx_x_____ area, long requiredBytes)
        {
            var brainFolder = _pathProvider.__xxxx_____xxx_x____x__x(brainId);

            if (_nativeUtilities.GetFreeSpace(brainFolder) < requiredBytes)
            {
                throw new ________x______x_xx_xx__(brainFolder, requiredBytes);
            }
        }

        public void __x_x_x____x_________xxx(Guid brainId)
        {
            _x_xxx___x_x__x____x___x(brainId, _x__x__x_xx___xxx_x_____._xxxx_x__x_x_xxxx_______);
        }

        /// <summary>
        /// Recursive delete; for the area that maps to the brain folder itself, this removes all
        /// areas.
        /// </summary>
        public void _x_xxx___x_x__x____x___x(Guid brainId, _x__x__x_xx___xxx_x_____ area)
        {
            var areaFolder = GetFolderPath(brainId, area);

            if (System.IO.Directory.Exists(areaFolder))
            {
                System.IO.Directory.Delete(areaFolder, true);
            }
        }

        /// <summary>
        /// The source's status is read before moving: only a Ready source is moved, and a move that
        /// throws for any reason falls back to a copy. Otherwise the file is copied, so the source
        /// stays in place. File.Copy throws if the target already exists.
        /// </summary>
        public void __xx___xxxxx_x_xx__xx(Guid brainId, _x__x__x_xx___xxx_x_____ sourceArea, _x__x__x_xx___xxx_x_____ targetArea, string fileName)
        {
            var sourcePath = GetFilePath(brainId, sourceArea, fileName);
            var targetPath = GetFilePath(brainId, targetArea, fileName);

            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));

            if (__xx__xx____xxxx_xx__x_.___xxx________x___xx__xx(sourcePath) == ___xx___xx____x__xx_x_.Ready)
            {
                try
                {
                    File.Move(sourcePath, targetPath);
                }
                catch (Exception)
                {
                    // If move fails due to locking, copy instead
                    File.Copy(sourcePath, targetPath);
                }
            }
            else
            {
                // If file is in another tier and not ready, copy instead of move for safety
                File.Copy(sourcePath, targetPath);
            }
        }

        /// <summary>
        /// Leaves the source in place and throws if the target file already exists.
        /// </summary>
        public void _xx__x__xxx__xx_____x_xx(Guid brainId, _x__x__x_xx___xxx_x_____ sourceArea, _x__x__x_xx___xxx_x_____ targetArea, string fileName)
        {
            var sourcePath = GetFilePath(brainId, sourceArea, fileName);
            var targetPath = GetFilePath(brainId, targetArea, fileName);

            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            File.Copy(sourcePath, targetPath);
        }

        /// <summary>
        /// targetPath is used as given, not resolved through an area; its parent folder is created
        /// first.
        /// </summary>
        public void _x__x_xxx__x__x___xx_(Guid brainId, _x__x__x_xx___xxx_x_____ area, string fileName, string targetPath)
        {
            var sourcePath = GetFilePath(brainId, area, fileName);

            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));

            File.Move(sourcePath, targetPath);
        }

        public void ___xx____xx_x_x____x_x__(Guid brainId, _x__x__x_xx___xxx_x_____ area, string fileName, string targetPath)
        {
            string sourcePath = GetFilePath(brainId, area, fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));

            File.Copy(sourcePath, targetPath);
        }

        /// <summary>
        /// Moves only the direct subfolders; files that sit directly in the source area stay where
        /// they are.
        /// </summary>
        public void _xx_xxx____x_x___x_x____(Guid brainId, _x__x__x_xx___xxx_x_____ sourceArea, _x__x__x_xx___xxx_x_____ targetArea)
        {
            var sourceFolder = GetFolderPath(brainId, sourceArea);
            var targetFolder = GetFolderPath(brainId, targetArea);
            foreach (var subFolder in System.IO.Directory.GetDirectories(sourceFolder))
            {
                // Drops the source path and its separator: with source "/b/z", subfolder
                // "/b/z/abc" gives "abc".
                var subFolderName = subFolder.Substring(sourceFolder.Length + 1);
                var targetSubFolder = System.IO.Path.Combine(targetFolder, subFolderName);
                System.IO.Directory.Move(subFolder, targetSubFolder);
            }
        }

        public string _xx__x_x___xx_x_x_xxxxxx(Guid brainId)
        {
            return GetFolderPath(brainId, _x__x__x_xx___xxx_x_____._xxxxxx_x_x___xx_x__x__x);
        }

        public string _x_x_x____xxxxx_x____xx(Guid brainId)
        {
            return GetFolderPath(brainId, _x__x__x_xx___xxx_x_____._x___x_x____xxx__xx__xxx);
        }

        /// <summary>
        /// Stores one chunk as its own file, named from fileName, a suffix and the chunk index,
        /// opened for writing at offset 0.
        /// </summary>
        public async Task ___xx_xxx_x_xx__xx_____x(Guid brainId, _x__x__x_xx___xxx_x_____ area, string fileName, Stream chunkData, int chunkIndex)
        {
            using (Stream chunkStream = ___xx__xx_xx__x_xx___xx_(brainId, area, fileName + Decode("ç³¿«\u008B\u0087¬", "") + $"{chunkIndex}", FileAccess.Write, 0L, 0L))
            {
                await chunkData.CopyToAsync(chunkStream);
            }
        }

        /// <summary>
        /// Appends chunk files 0 to chunkCount-1 to the target in index order and returns the
        /// target's final length; with a chunkCount of 0 it only opens the target and returns its
        /// current length. The chunk files are not deleted.
        /// </summary>
        public async Task<long> _x___x___x_x_xxxxxxx_(Guid brainId, _x__x__x_xx___xxx_x_____ area, string fileName, int chunkCount)
        {
            // Opened outside the try, so the finally block disposes it on every path after this
            // point, including a chunk that fails to open.
            Stream targetStream = ___xx__xx_xx__x_xx___xx_(brainId, area, fileName, FileAccess.Write, 0L, 0L);
            try
            {
                for (System.Int32 chunkIndex = 0; chunkIndex < chunkCount; chunkIndex++)
                {
                    using (Stream chunkStream = ___xx__xx_xx__x_xx___xx_(brainId, area,
                         fileName + Decode("\u0093§£§·\u008B¸", "") + $"{chunkIndex}", FileAccess.Read, 0, 0))
                    {
                        await chunkStream.CopyToAsync(targetStream);
                    }
                }

                return targetStream.Length;
            }
            finally
            {
                if (targetStream != null)
                    ((IDisposable)targetStream).Dispose();
            }
        }

        #region Other

        /// <summary>
        /// Decoded once, when the type is first used; GetFolderPath reads these names for every
        /// path it builds.
        /// </summary>
        private static readonly string _zipFolderName = Decode("\u009F", "4\u007Fp¯\u0098îäañn\u001B²O×²");
        private static readonly string _archiveFolderName = Decode("s", "\u00065\u000E×]V");
        private static readonly string _exchangeFolderName = Decode("\u00AD", "é1\u008E7'ûÍ\u0098.");

        private static readonly string _transferFolderName = Decode("¬", "");
        private static readonly string _primaryFolderName = Decode("ø", "");

        #endregion
    }
}
