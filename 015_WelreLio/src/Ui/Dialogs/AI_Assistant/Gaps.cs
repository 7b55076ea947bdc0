// Gap: TypingIndicatorEventArgs carries the buttons to show beside the assistant's typing indicator as a
// List<ButtonDefinition> of WelreLio.AI.Models; no file declares that namespace or type, and the event arguments read
// none of its members.
namespace WelreLio.AI.Models
{
    /// <summary>A button the assistant offers.</summary>
    public class ButtonDefinition
    {
    }
}
