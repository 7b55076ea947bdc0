// Gap of WindowsFileTypeAccessor.cs: PlatformServices.Icons.GetFileTypeIcon, the system's icon for a file type, declared
// nowhere. The Windows shell gives it from the extension alone (SHGetFileInfo); handed on to Xwt as a PNG.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace PlatformServices
{
    public static class Icons
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct ShFileInfo
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)] public string szTypeName;
        }

        private const uint ShgfiIcon = 0x100, ShgfiSmallIcon = 0x1, ShgfiUseFileAttributes = 0x10, FileAttributeNormal = 0x80;

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string path, uint attributes, ref ShFileInfo info, uint size, uint flags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr icon);

        /// <summary>The shell's icon for files with the extension (the small one for a size of 16 or less); null if none.</summary>
        public static Xwt.Drawing.Image GetFileTypeIcon(string extension, int? size)
        {
            var info = new ShFileInfo();
            uint flags = ShgfiIcon | ShgfiUseFileAttributes | (size <= 16 ? ShgfiSmallIcon : 0);
            if (SHGetFileInfo(extension, FileAttributeNormal, ref info, (uint)Marshal.SizeOf(info), flags) == IntPtr.Zero || info.hIcon == IntPtr.Zero)
                return null;
            try
            {
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(Imaging.CreateBitmapSourceFromHIcon(info.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions())));
                using var stream = new MemoryStream();
                encoder.Save(stream);
                stream.Position = 0;
                return Xwt.Drawing.Image.FromStream(stream);
            }
            finally
            {
                DestroyIcon(info.hIcon);
            }
        }
    }
}
