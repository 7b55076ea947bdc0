// Gap: NoteResponse.Notes hands back an empty string when the text helper's check holds for the stored notes (null
// among them, as its comment says); the check is declared nowhere (the helper's other member stands in 008
// Gaps/DefaultCultureNames.cs). A text with nothing but white space counts as empty.
namespace WelreLio._xx_x__x__x_x__x_x_xx
{
    public static partial class __xxxxxxx_xxxx_xxxx_xxx
    {
        public static bool IsNullOrWhiteSpace(string text) => string.IsNullOrWhiteSpace(text);
    }
}
