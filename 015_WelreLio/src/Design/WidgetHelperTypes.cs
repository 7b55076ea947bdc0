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

namespace WelreLio.Graphics
{
    public interface IStageController { }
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
    public class FileType { }
}
