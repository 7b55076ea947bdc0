using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Threading.Tasks;
using WelreLio.garvabex._x____x___x__x__xx_xx__;

namespace WelreLio.garvabex.__x___xx____xx__x_xxx_xx
{
    public class FileSyncDataStore : ISyncDataStore
    {
        private WelreLio.garvabex.__xxxxxxx____x_xx_x_.___xxxxxx_xxxx_xxxx_xxx _locationProvider;

        private INativeCoreUtilities _nativeUtilities;

        public FileSyncDataStore(WelreLio.garvabex.__xxxxxxx____x_xx_x_.___xxxxxx_xxxx_xxxx_xxx locationProvider, INativeCoreUtilities nativeUtilities)
        {
            _locationProvider = locationProvider;
            _nativeUtilities = nativeUtilities;
        }

        public ZipOutputStream _xx__xx_x__x_xx______x(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind)
        {
            string path = GetFolderPath(storeId, ___x_xxx_x___x__x_xxxx_.__x______x___xxx__x___xx);
            switch (folderKind)
            {
                case ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x:
                    path = System.IO.Path.Combine(path, WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x._x__xx_xxxx_____xx___xx);
                    break;
                case ___x_xxx_x___x__x_xxxx_._x____xx______x__x__xxx_:
                    path = System.IO.Path.Combine(path, WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x.__x___x_x_x___x______x);
                    break;
                default:
                    throw new System.ArgumentException("T" + $"{folderKind}");
            }
            var zipStream = new ZipOutputStream(File.Create(path));
            zipStream.SetLevel(6);
            return zipStream;
        }

        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private string GetFolderPath(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind)
        {
            string rootPath = _locationProvider.____xx___xxxxx_x___x__xx(storeId);
            string subfolder;
            switch (folderKind)
            {
                case ___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_:
                    subfolder = DefaultSubfolder;
                    break;
                case ___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x:
                    subfolder = PackageSubfolder;
                    break;
                case ___x_xxx_x___x__x_xxxx_._x____xx______x__x__xxx_:
                    subfolder = ArchiveSubfolder;
                    break;
                case ___x_xxx_x___x__x_xxxx_._xx_x__x_____x_xxx____x:
                    subfolder = ExportSubfolder;
                    break;
                case ___x_xxx_x___x__x_xxxx_.____xx_x_xx_x__xxxx_xx_:
                    subfolder = ImportSubfolder;
                    break;
                case ___x_xxx_x___x__x_xxxx_.__x______x___xxx__x___xx:
                    subfolder = null;
                    break;
                default:
                    throw new System.Exception(DecodeString("«hhlkGJDRZe(:(\u0004\u000B\u001B\u0019\u000Fý«æàÐÂ\u008E", "w\u009C«?ÉeÈ\u0091z") + $"{folderKind}");
            }
            if (subfolder != null)
            {
                return System.IO.Path.Combine(rootPath, subfolder);
            }
            return rootPath;
        }

        private string GetFilePath(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind, string fileName)
        {
            return System.IO.Path.Combine(GetFolderPath(storeId, folderKind), fileName);
        }

        public StreamReader ___x_____x_xxx__x__x___x(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind, string fileName)
        {
            return new StreamReader(GetFilePath(storeId, folderKind, fileName), WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx.__xxxxxx__x_x___xx__x_xx._xxxxxxxxxxx__xx___x___);
        }

        public StreamWriter __xxx_xxx___x_xx_xxxx_x_(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind, string fileName)
        {
            string text = GetFilePath(storeId, folderKind, fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(text));
            return new StreamWriter(text, append: true, WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx.__xxxxxx__x_x___xx__x_xx._xxxxxxxxxxx__xx___x___);
        }

        public Stream __x__x__x__x_xx_xx_x_x_(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind, string fileName, System.IO.FileAccess access, long offset, long length)
        {
            string text = GetFilePath(storeId, folderKind, fileName);
            if (access == System.IO.FileAccess.Read)
            {
                FileStream fileStream = new FileStream(text, System.IO.FileMode.Open, access);
                if (offset > 0)
                {
                    fileStream.Position = offset;
                }
                return fileStream;
            }
            if (access == System.IO.FileAccess.Write)
            {
                if (offset > 0)
                {
                    throw new System.ArgumentException(DecodeString("Ì_ÀÍõ\f ¼ä\\Be:Î¨¸U\u0011\u0003Ë\u001B'÷íÌ%Vå¯\u0097\u0002û\u0006?\u0007ËÞâ\u001Aô¢å\b«ä", "K1\u0080¦l\"-\u008BÌòÀ"));
                }
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(text));
                return new FileStream(text, System.IO.FileMode.OpenOrCreate, access);
            }
            throw new System.ArgumentException(DecodeString("ÿ", "àè7\u0007:¢½`ªÐ"));
        }

        public bool __xx__x__xxx_xx________(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind, string fileName)
        {
            return System.IO.File.Exists(GetFilePath(storeId, folderKind, fileName));
        }

        public long __x_xx__xxxxxxxxx_xxxxxx(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind, string fileName)
        {
            FileInfo fileInfo = new FileInfo(GetFilePath(storeId, folderKind, fileName));
            return fileInfo.Length;
        }

        public int _x__xxx_x___xxxx__x____(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind, string fileName)
        {
            using StreamReader sr = ___x_____x_xxx__x__x___x(storeId, folderKind, fileName);
            return CountOccurrences('\n', sr);
        }

        private int CountOccurrences(char character, StreamReader reader)
        {
            int count = 0;
            int num;
            while ((num = reader.Read()) != -1)
            {
                if ((char)num == character)
                {
                    count++;
                }
            }
            return count;
        }

        public void ___xxxxxxx_x____x___x_xx(System.Guid storeId)
        {
            string text = GetFolderPath(storeId, ___x_xxx_x___x__x_xxxx_.__x______x___xxx__x___xx);
            if (System.IO.Directory.Exists(text))
            {
                System.IO.Directory.Delete(text, recursive: true);
            }
        }

        public int _x__x__xx___x_____x_xxx_()
        {
            return GetFolderPath(System.Guid.Empty, ___x_xxx_x___x__x_xxxx_._x____xx______x__x__xxx_).Length;
        }

        public void _x_x__x__x_xx_xx___xxxxx(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind, string folderName)
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(GetFolderPath(storeId, folderKind), folderName));
        }

        public void ___xxxx_x__xx___x_x_xxxx(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind, long requiredBytes)
        {
            string rootPath = _locationProvider.____xx___xxxxx_x___x__xx(storeId);
            if (_nativeUtilities._x_x_x_xx__x_x__xxx__xx_(rootPath) < requiredBytes)
            {
                throw new __x__xxxx_x______x_xx_x_(rootPath, requiredBytes);
            }
        }

        public void _xx___xx_x__x_xx_xx_x_x(System.Guid storeId)
        {
            __x_x_x_xxx__xx__x__x_(storeId, ___x_xxx_x___x__x_xxxx_._x_xxxxxxxxx__x_xxx__xx_);
        }

        public void __x_x_x_xxx__xx__x__x_(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind)
        {
            string text = GetFolderPath(storeId, folderKind);
            if (System.IO.Directory.Exists(text))
            {
                System.IO.Directory.Delete(text, recursive: true);
            }
        }

        public void _xx_xx______x_xxx_____(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ sourceKind, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ targetKind, string fileName)
        {
            string text = GetFilePath(storeId, sourceKind, fileName);
            string text2 = GetFilePath(storeId, targetKind, fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(text2));
            if (__x_____xxxx__xxxx_xxxx_._x_xx__x_xx___xx_xx_x__x(text) == WelreLio.garvabex._x____x___x__x__xx_xx__.____xx_xxx_xx_x_x__x___.Ready)
            {
                try
                {
                    System.IO.File.Move(text, text2);
                }
                catch (System.Exception)
                {
                    System.IO.File.Copy(text, text2);
                }
            }
            else
            {
                System.IO.File.Copy(text, text2);
            }
        }

        public void __xx_xxx_x_xx_x_x_x_x_xx(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ sourceKind, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ targetKind, string fileName)
        {
            string text = GetFilePath(storeId, sourceKind, fileName);
            string text2 = GetFilePath(storeId, targetKind, fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(text2));
            System.IO.File.Copy(text, text2);
        }

        public void _______x_x_xxxxx_x_____(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind, string fileName, string targetPath)
        {
            string text = GetFilePath(storeId, folderKind, fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
            System.IO.File.Move(text, targetPath);
        }

        public void __xxx_x____xx___x_x_x_x(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind, string fileName, string targetPath)
        {
            string text = GetFilePath(storeId, folderKind, fileName);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
            System.IO.File.Copy(text, targetPath);
        }

        public void __xx_x_x__xxxx_xx_x_x_x(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ sourceKind, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ targetKind)
        {
            string text = GetFolderPath(storeId, sourceKind);
            string text2 = GetFolderPath(storeId, targetKind);
            string[] directories = System.IO.Directory.GetDirectories(text);
            foreach (string text3 in directories)
            {
                string name = text3.Substring(text.Length + 1);
                string destDirName = System.IO.Path.Combine(text2, name);
                System.IO.Directory.Move(text3, destDirName);
            }
        }

        public string _x__x_xx_xx___x_x__xxxx(System.Guid storeId)
        {
            return GetFolderPath(storeId, ___x_xxx_x___x__x_xxxx_._xx_x__x_____x_xxx____x);
        }

        public string __x_xxxx_xxxxxxxx__xxxx_(System.Guid storeId)
        {
            return GetFolderPath(storeId, ___x_xxx_x___x__x_xxxx_.____xx_x_xx_x__xxxx_xx_);
        }

        public async Task _x_x__xx___x__xxxxxxx__(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind, string fileName, Stream source, int chunkIndex)
        {
            Stream stream = __x__x__x__x_xx_xx_x_x_(storeId, folderKind, fileName + DecodeString("\u008BÏÛÏ¯£\u0090", "Ïû\u001c\u0013") + $"{chunkIndex}", FileAccess.Write, 0L, 0L);
            try
            {
                await source.CopyToAsync(stream);
            }
            finally
            {
                stream?.Dispose();
            }
        }

        public async Task<long> ___x_x__xx___xx__x____xx(System.Guid storeId, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ folderKind, string fileName, int chunkCount)
        {
            Stream destination = __x__x__x__x_xx_xx_x_x_(storeId, folderKind, fileName, FileAccess.Write, 0L, 0L);
            try
            {
                for (int i = 0; i < chunkCount; i++)
                {
                    using Stream stream = __x__x__x__x_xx_xx_x_x_(storeId, folderKind, fileName + DecodeString("%qqUIEj", "X¤2Û£ÇS°\u008A") + $"{i}", FileAccess.Read, 0L, 0L);
                    await stream.CopyToAsync(destination);
                }
                return destination.Length;
            }
            finally
            {
                destination?.Dispose();
            }
        }

        private static readonly string PackageSubfolder = DecodeString("í", "\u0006aiÐ0^é\u0084");

        private static readonly string ArchiveSubfolder = DecodeString("=", "");

        private static readonly string ExportSubfolder = DecodeString("b", "\u0002\u0091^=/¤");

        private static readonly string ImportSubfolder = DecodeString("è", "XùíaûR");

        private static readonly string DefaultSubfolder = DecodeString("ù", "\u000Eí·õ44S¡®A6\u0007\nè");
    }
}
