// Gap: types that the native-desktop interfaces of WidgetHelper.cs hand on in their signatures
// (INativeDesktopUtilities, IFileTypeAccessor); declared nowhere under these full names. Bare: no caller reads a member.
namespace Ixlerio
{
    public interface IIxlerioWrapperViewInitializer { }
}

namespace Ixlerio.IxlerioInternals
{
    public interface IEventArgsInternal { }
}

namespace WelreLio.Services
{
    public class SelectionInfo { }
}

namespace WelreLio.Services.Native.Keyboard
{
    public class KeyboardEvent { }
}

namespace WelreLio.Testing
{
    public interface ISkiaTestView { }
}

namespace WelreLio.Design
{
    // One file type the platform's accessor lists (005 MacFileTypeAccessor.cs, 006 WindowsFileTypeAccessor.cs build it as
    // (extension, description, icon, path)); the attachment lists read Extension, Name, Icon (set late) and Path.
    public class FileType
    {
        public FileType(string extension, string name, global::Xwt.Drawing.Image icon, string path)
        {
            Extension = extension;
            Name = name;
            Icon = icon;
            Path = path;
        }

        public string Extension { get; }
        public string Name { get; }
        public global::Xwt.Drawing.Image Icon { get; set; }
        public string Path { get; }
    }
}
