// Gap: the types DragInfo.cs (WelreLio.CanvasModel.DragInfo, handed to INativeDesktopUtilities.StartDrag)
// holds; declared nowhere. Its `using WelreLio.Platform.Graphics` can't name a namespace (WelreLio.Platform
// is a class), so the pointer enums stand in DragInfo's own namespace. No caller reads a member.
namespace WelreLio.CanvasModel
{
    public enum PointerDevice { }
    public enum PointerButton { }
}

namespace WelreLio.Model.Items
{
    public class ItemSnapshot { }
}
