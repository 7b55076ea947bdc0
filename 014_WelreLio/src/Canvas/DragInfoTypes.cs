// Gap: the pointer enums the built InteractionState (_x__xx___x_xx___xx_x____) names in WelreLio.CanvasModel (also
// named by DragInfo.cs there, listed out as its copy; DragInfo's `using WelreLio.Platform.Graphics` can't name
// a namespace, WelreLio.Platform being a class), and the item snapshot a scrambled 014 record holds; declared nowhere.
// No caller reads a member.
namespace WelreLio.CanvasModel
{
    public enum PointerDevice { }
    public enum PointerButton { }
}

namespace WelreLio.Model.Items
{
    public class ItemSnapshot { }
}
