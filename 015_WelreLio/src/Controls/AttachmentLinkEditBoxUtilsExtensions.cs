using Ixlerio.Markup;
using WelreLio.Core.Models;
using WelreLio.Services.Formatting;

namespace WelreLio.Controls;

internal static class AttachmentLinkEditBoxUtilsExtensions
{

    public static string GenerateToolTip(this Event calendarEvent)
    {
        System.Text.StringBuilder toolTip = new System.Text.StringBuilder();
        
        toolTip.Append(Obfuscate("`j", "Rùê\u000C¤Âò") + MarkupText.EncodeValue(calendarEvent.Summary, false) + Obfuscate("e", "\u009E\u000FF{\r+¾½ÔX×'"));
        
        toolTip.Append(Obfuscate("¨±¹", "") + MarkupText.EncodeValue(EventDateFormatter.EventDateTimesToString(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, true, true, false), false) + Obfuscate("X", "\tñ÷_Â\u009EÓ¸M\u00AD\u0016\u000B´I"));
        
        if(!string.IsNullOrEmpty(calendarEvent.Location))
            toolTip.Append(MarkupText.EncodeValue(calendarEvent.Location, false) + Obfuscate("\u0084\u009F", ""));
        
        if(!string.IsNullOrEmpty(calendarEvent.Description))
            toolTip.Append(MarkupText.EncodeValue(calendarEvent.Description, false) + Obfuscate("¡", "ðÂ\u001AÝ\u0012¶Ë\u00AD"));

        return toolTip.ToString();
    }

    /// <summary>
    /// Each character i is XORed with (k + 7i) % 255, where k is the sum of the first four key
    /// characters.
    /// </summary>
    private static string Obfuscate(string what, string key)
    {
        var k = (char) (key[0] + key[1] + key[2] + key[3]);
        var chars = what.ToCharArray();
        for (var i = 0; i < chars.Length; ++i)
        {
            chars[i] = (char) (chars[i] ^ (int) ((k + i * 7) % 255));
        }

        return new string(chars);
    }
}
