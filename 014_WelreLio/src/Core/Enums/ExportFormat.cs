/*
 * Export formats valued 1 to 3; the default zero names none of them.
 */
namespace WelreLio.Core.Enums
{
    public enum ExportFormat
    {
        Text = 0x1,
        Html = 0x2,
        Xml = 0x3
    }
}
