/*
 * Resolves a brain's Guid and a folder kind to paths under the folder the path provider returns
 * for that brain, then does file and directory work at those paths. Each file path goes through
 * GetFilePath and then GetFolderPath, so a folder kind that has no mapping throws before any file
 * is touched. Subfolder names are decoded once into static fields when the type is initialized. A
 * file can be written as numbered part files and then joined in index order into one file, so
 * every part must exist before the join runs.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx
{
    public class _x___x_x__________xxxxx_ : ISyncDataStore
    {
        /// <summary>
        /// Gives the root folder for each brain; every path built here starts from it.
        /// </summary>
        private _x_x_x_x_x_xx_xx___x__x._x_xxxx__x_______x_x__x_ brainPathProvider;
        /// <summary>
        /// Used only for the free-space check.
        /// </summary>
        private INativeCoreUtilities nativeCoreUtilities;

        public _x___x_x__________xxxxx_(_x_x_x_x_x_xx_xx___x__x._x_xxxx__x_______x_x__x_ pathProvider, INativeCoreUtilities coreUtilities)
        {
            brainPathProvider=pathProvider;
            nativeCoreUtilities=coreUtilities;
        }

        /// <summary>
        /// The zip file is placed in the brain's root folder, not in a subfolder, and its name
        /// comes from the folder kind; only two kinds are accepted. File.Create replaces any
        /// existing file of that name. The caller owns the returned stream, and disposing it also
        /// closes the file.
        /// </summary>
        public ZipOutputStream _x_xxx_x_xxxx__x___(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x folderKind)
        {
            string folderPath=GetFolderPath(brainId,__x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x._xx____xxxx_x____x_xx_x);
            switch (folderKind)
            {
                case __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x.___xx___xx___xx__xx__x_:
                    folderPath=Path.Combine(folderPath,_x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.____x__x__x____x_x___xxx);
                    break;
                case __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x.__x________x___x_xx____:
                    folderPath=Path.Combine(folderPath,_x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.__x_x__xxx_x_xx_x__xxx__);
                    break;
                // Any other kind, including the shared and work kinds, is rejected here before any
                // file is created.
                default:throw new ArgumentException(Decode("®moihzEYQ_b-1#?1\u0015\u0003\u001F»¨","¬Öå\u0092±¼åÎ\u001Aú")+$"{folderKind}");
            }

            ZipOutputStream zipStream=new(File.Create(folderPath));

            // Level 6 is the middle of SharpZipLib's range from 0 (store) to 9 (best compression).
            zipStream.SetLevel(6);
            return zipStream;
        }

        /// <summary>
        /// Maps each known kind to its subfolder under the brain folder. The root kind maps to
        /// null, which returns the brain folder itself. Any other enum value throws.
        /// </summary>
        private string GetFolderPath(Guid brainId,
                                        __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x folderKind)
        {
            string brainFolder=brainPathProvider.__x_xx__xxxxx____xxx__xx(brainId);
            string? subFolder=folderKind switch
            {
                __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x.__x_xx_x______xx__xx_xx_=>workFolderName,
                __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x.___xx___xx___xx__xx__x_=>primaryArchiveFolderName,
                __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x.__x________x___x_xx____=>secondaryArchiveFolderName,
                __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x.___x_xx_x_x_x_____x___x=>firstSharedFolderName,
                __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x._x_x_x_xxxx__x_xx_xx___x=>secondSharedFolderName,
                __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x._xx____xxxx_x____x_xx_x=>null,
                _=>throw new Exception(Decode("Wguon@OG_%h+?/\u0001\u0008\u0006\u0016òþ®áåÓÏ\u0091","#ý\u00adäÈßéö²")+$"{folderKind}")
            };
            if (subFolder!=null) return Path.Combine(brainFolder,subFolder);
            return brainFolder;
        }

        private string GetFilePath(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x folderKind, string fileName)
        {
            return Path.Combine(GetFolderPath(brainId,folderKind),fileName);
        }

        public StreamReader _x_x_xx_xxxxx_xxx__x__(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x folderKind, string fileName)
        {
            // Throws if the file does not exist; no directory is created on the read path.
            return new StreamReader(GetFilePath(brainId,folderKind,fileName),_xxx_xxx___xxx_x__xx_x_.____x_x_x_x_____x_xxxxx_.__x_x_xxx_x_x__xxx_____);
        }

        /// <summary>
        /// Creates any missing folders, then opens the file in append mode, so existing content is
        /// kept and new text goes at the end.
        /// </summary>
        public StreamWriter _xx_x_xxx_x__x_xxx_xx_(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x folderKind, string fileName)
        {
            string filePath=GetFilePath(brainId,folderKind,fileName);

            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            return new StreamWriter(filePath,true,_xxx_xxx___xxx_x__xx_x_.____x_x_x_x_____x_xxxxx_.__x_x_xxx_x_x__xxx_____);
        }

        /// <summary>
        /// Read mode opens an existing file and seeks to offset when it is positive. Write mode
        /// accepts only offset 0 and creates missing folders. OpenOrCreate does not truncate, so
        /// bytes past the newly written data stay in the file. Any other access value, such as
        /// ReadWrite, throws.
        /// </summary>
        public Stream __x_____xxxx___x__xxxx_(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x folderKind, string fileName, FileAccess access, long offset, long length)
        {
            string filePath=GetFilePath(brainId,folderKind,fileName);

            if (access==FileAccess.Read)
            {
                FileStream fileStream=new(filePath,FileMode.Open,access);

                if (offset > 0) fileStream.Position=offset;
                return fileStream;
            }
            else if (access==FileAccess.Write)
            {
                if (offset > 0) throw new ArgumentException(Decode("+\u001D\u0017çÈóôûÖß\u009Dí³¡»³ý\u0085\u0085\u0096ÙnniexPxFX23n4.\u0006J\u001F\u0017\u000B¦îûöÒÈÄÞÜ©©ý","¡YÜ\u0095óÂRØ"));
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                return new FileStream(filePath,FileMode.OpenOrCreate,access);
            }
            throw new ArgumentException(Decode("\0\u0004\u0018\u001EÃêóòíÖ\u008CÞÏ²¼ï´¸Ä¹\u0097\u0098e(`d=sY[M%","d\u0008\u0005ô$"));
        }

        /// <summary>
        /// XORs each character with a value built from the key. The key's first four characters are
        /// summed into seed, so the key needs at least four characters. Because % binds tighter
        /// than ^, character i is XORed with (seed + 7*i) % 255. For example, with a seed of 10,
        /// index 2 is XORed with 24.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed=(char)(key[0]+key[1]+key[2]+key[3]);
            char[] chars=text.ToCharArray();
            for (int index=0;index < chars.Length;++index) chars[index]=(char)(chars[index] ^ (seed + index * 7) % 255);
            return new(chars);
        }

        public bool _x___x_x_xxxxx__xx__x_(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x folderKind, string fileName)
        {
            string filePath=GetFilePath(brainId,folderKind,fileName);

            return File.Exists(filePath);
        }

        /// <summary>
        /// FileInfo.Length throws FileNotFoundException when the file is missing, rather than
        /// returning zero.
        /// </summary>
        public long ______xxxxxxx_xx_xx___x(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x folderKind, string fileName)
        {
            string filePath=GetFilePath(brainId,folderKind,fileName);

            FileInfo fileInfo =new(filePath);
            return fileInfo.Length;
        }

        /// <summary>
        /// Counts newline characters, not lines. A last line without a trailing newline is not
        /// counted, and an empty file gives 0.
        /// </summary>
        public int ___x_xx__xx___xx_xxxx___(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x folderKind, string fileName)
        {
            using StreamReader reader= _x_x_xx_xxxxx_xxx__x__(brainId,folderKind,fileName);

            return CountChar('\n',reader);
        }

        /// <summary>
        /// Reads one character at a time until Read returns -1 at end of stream.
        /// </summary>
        private int CountChar(char target, StreamReader reader)
        {
            int count=0;

            for (int ch; (ch=reader.Read()) != -1; )
            {
                if (ch==target)
                {
                    ++count;
                }
            }

            return count;
        }

        /// <summary>
        /// Recursively deletes the whole brain folder, including every subfolder. It does nothing
        /// if the folder does not exist.
        /// </summary>
        public void _x_x____xxxxxxx__x_x__x(Guid brainId)
        {
            string folderPath=GetFolderPath(brainId,__x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x._xx____xxxx_x____x_xx_x);

            if (Directory.Exists(folderPath))
            {
                Directory.Delete(folderPath,true);
            }
        }

        /// <summary>
        /// Returns the character length of the secondary archive path for Guid.Empty, not a file
        /// size.
        /// </summary>
        public int ________x___xx_xxx_x__()
        {
            string folderPath=GetFolderPath(Guid.Empty,__x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x.__x________x___x_xx____);

            return folderPath.Length;
        }

        /// <summary>
        /// CreateDirectory also creates missing parent folders and does nothing if the folder
        /// already exists.
        /// </summary>
        public void ____xxxx___x___xx_xx(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x folderKind, string folderName)
        {
            string folderPath=Path.Combine(GetFolderPath(brainId,folderKind),folderName);
            Directory.CreateDirectory(folderPath);
        }

        public void __xx_x___x__x_xx____x_x_(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x folderKind, long requiredBytes)
        {
            string brainFolder=brainPathProvider.__x_xx__xxxxx____xxx__xx(brainId);

            // Free space is measured on the brain root folder. The folder kind is not used in the
            // check.
            if (nativeCoreUtilities.GetFreeSpace(brainFolder) < requiredBytes)
            {
                throw new _____x_x___xx_x___x____(brainFolder,requiredBytes);
            }
        }

        /// <summary>
        /// Deletes only the work subfolder and leaves the rest of the brain folder in place.
        /// </summary>
        public void __xxx_____xxxx_xx__x(Guid brainId)
        {
            __x_xx_____x_x_x_x____x(brainId,__x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x.__x_xx_x______xx__xx_xx_);
        }

        public void __x_xx_____x_x_x_x____x(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x folderKind)
        {
            string folderPath=GetFolderPath(brainId,folderKind);

            if (Directory.Exists(folderPath))
            {
                Directory.Delete(folderPath,true);
            }
        }

        /// <summary>
        /// Moves the file only when the source path reports Ready; otherwise it copies the file and
        /// leaves the source in place. If the move fails, it falls back to a copy. File.Copy here
        /// does not overwrite, so an existing target throws.
        /// </summary>
        public void ____xxxxx_xx___x__x_x__x(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x sourceKind, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x targetKind, string fileName)
        {
            string sourcePath=GetFilePath(brainId,sourceKind,fileName);
            string targetPath=GetFilePath(brainId,targetKind,fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));

            if (_____x_xx__x_xx_xxxxx___.__xx_xxxxx_x_x_xxxx_xxxx(sourcePath)==__x_xxxxx____xxxx_x_xx_._x__xx____xxx__xx____x_x.Ready)
            {
                try
                {
                    File.Move(sourcePath,targetPath);
                }
                catch (Exception)
                {
                    File.Copy(sourcePath,targetPath);
                }
            }
            else
            {
                File.Copy(sourcePath,targetPath);
            }
        }

        public void __x_xx_xxx__xx__x__x_xxx(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x sourceKind, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x targetKind, string fileName)
        {
            string sourcePath=GetFilePath(brainId,sourceKind,fileName);
            string targetPath=GetFilePath(brainId,targetKind,fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            // No overwrite: throws if the target file already exists.
            File.Copy(sourcePath,targetPath);
        }

        /// <summary>
        /// targetPath is used as given and is not resolved under the brain folder.
        /// </summary>
        public void ___xx____xxx__x___x_x__x(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x sourceKind, string fileName, string targetPath)
        {
            string sourcePath=GetFilePath(brainId,sourceKind,fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            File.Move(sourcePath,targetPath);
        }

        public void _x_x_xxx__xxxxx__xxxxxxx(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x sourceKind, string fileName, string targetPath)
        {
            string sourcePath=GetFilePath(brainId,sourceKind,fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            File.Copy(sourcePath,targetPath);
        }

        /// <summary>
        /// Moves only subdirectories; files directly inside the source folder stay where they are.
        /// Each name is taken by cutting off the source path and one separator, so a source of /a/b
        /// and a child of /a/b/c give c. Directory.Move needs the target folder to exist already
        /// and throws if that folder already holds a directory with the same name.
        /// </summary>
        public void __x_xx_x__xxx___xx_xx_xx(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x sourceKind, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x targetKind)
        {
            string sourceFolder=GetFolderPath(brainId,sourceKind);
            string targetFolder=GetFolderPath(brainId,targetKind);

            foreach (string directory in Directory.GetDirectories(sourceFolder))
            {
                string directoryName=directory.Substring(sourceFolder.Length+1);
                string targetDirectory=Path.Combine(targetFolder,directoryName);

                Directory.Move(directory,targetDirectory);
            }
        }

        public string __x_x____xxxxx__xxx_x(Guid brainId)
        {
            return GetFolderPath(brainId,__x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x.___x_xx_x_x_x_____x___x);
        }

        public string _xx_x___xx_x_xx__x_____(Guid brainId)
        {
            return GetFolderPath(brainId,__x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x._x_x_x_xxxx__x_xx_xx___x);
        }

        /// <summary>
        /// Writes source into a part file named fileName plus a decoded suffix and partIndex. The
        /// write-mode stream does not truncate, so rewriting a part with shorter data leaves old
        /// bytes at its end.
        /// </summary>
        public async Task _xx_xxxx___x_xxx_xxxx(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x folderKind, string fileName, Stream source, int partIndex)
        {
            Stream partStream=__x_____xxxx___x__xxxx_(brainId,folderKind,fileName+Decode("\u0017#/;;7<","\u000CÕ&1\n\t+")+$"{partIndex}",FileAccess.Write,0,0);
            try
            {
                await source.CopyToAsync(partStream);
            }
            finally
            {
                partStream?.Dispose();
            }
        }

        /// <summary>
        /// Appends parts 0 to partCount-1 to the target in order and returns the target's final
        /// length. A missing part throws partway through, after earlier parts have been written.
        /// Part files are not deleted. With partCount 0, it returns the existing target length.
        /// </summary>
        public async Task<long> _x_xx_xx__xxxxxxx_x_xxx_(Guid brainId, __x_xxxxx____xxxx_x_xx_._xx____xx_xx_xxx_xxx_x_x folderKind, string fileName, int partCount)
        {
            Stream targetStream=__x_____xxxx___x__xxxx_(brainId,folderKind,fileName,FileAccess.Write,0,0);
            try
            {
                for (int partIndex=0;partIndex < partCount;++partIndex)
                {
                    using (Stream partStream=__x_____xxxx___x__xxxx_(brainId,folderKind,fileName+Decode("F\u000C\u001E\u0008êàÍ","üNq«Çã=0Ò\u001CÐ\u008BH")+$"{partIndex}",FileAccess.Read,0,0))
                    {
                        await partStream.CopyToAsync(targetStream);
                    }
                }
                return targetStream.Length;
            }
            finally
            {
                targetStream?.Dispose();
            }
        }

        /// <summary>
        /// Static initializers run once, in order, before the type is first used; each decodes a
        /// one-character name.
        /// </summary>
        private static readonly string primaryArchiveFolderName=Decode("\u001F","¿m¹l\r'Ù\u008Bì");
        private static readonly string secondaryArchiveFolderName=Decode("´","¨W¾(");
        private static readonly string firstSharedFolderName=Decode("ø","\rT¥®\u009DÏºÍçñ&");
        private static readonly string secondSharedFolderName=Decode("\u0083","«\u008Aà³Íà!\u0004¨Io¶°");
        private static readonly string workFolderName=Decode("O","GhÂ¬s\u0013\u009FÙ)¿LÑh\u0080C");
    }
}
