// Gap: PointerGesture keeps an event type and control properties by these names; no file declares them.
namespace WelreLio
{
    public enum PointerEventType
    {
    }
}

namespace WelreLio.View.Controls
{
    public class ControlProperty
    {
    }
}
