/*
 * Builds a fixed 400 by 170 panel with a centered, word-wrapped localized message above a centered
 * link. Activating the link asks the given WindowStateHandler to open an UpdateWindow with default
 * options. Both texts come from Localizer, with keys computed by Check_Method.
 */
using WelreLio.Core;
using WelreLio.Localizations;
using Xwt;

namespace WelreLio.Updater;

public class UpdaterInfoArea : VBox
{
    public UpdaterInfoArea(WindowStateHandler windowStateHandler)
    {
        HeightRequest = 170;
        WidthRequest = 400;
        Xwt.Label label = new TextMessageLabel(Localizer.GetText(Check_Method("bDUW-.~\u001b1\u0002\u0005\u001dTÖéæâôÊÌôÖ²\u0082£´µ\u008f©\u009e\u0096fn|x}WC^V", "r\u0007s9Ex\u001C'\ró"), 0, false))
        {
            Wrap = WrapMode.Word,
            TextAlignment = Alignment.Center
        };
        LinkLabel linkLabel = new(Localizer.GetText(Check_Method("uQ^*\"3u.\u0006\u0017\u001e\u0010«ÀüýÈÆ", ""), 0, false));
        linkLabel.HorizontalPlacement = WidgetPlacement.Center;
        linkLabel.MarginTop = 10;
        linkLabel.NavigateToUrl += (_, _) =>
        {
            windowStateHandler.OpenWindow<UpdateWindow>(UpdateOptions.Default);
        };
        // The message keeps its natural height, while the link expands into the remaining space.
        PackStart(label, false);
        PackStart(linkLabel, true);
    }

    private static string Check_Method(string value, string variable)
    {
        // This is the same transform as in UpdaterDialog: XOR with (sum of the first four chars of
        // variable + 7*index) % 255, so applying it twice with the same variable gives back the
        // input.
        var key = (char)(variable[0] + variable[1] + variable[2] + variable[3]);
        var valueArray = value.ToCharArray();
        for (var index = 0; index < valueArray.Length; index++)
        {
            valueArray[index] = (char)(valueArray[index] ^ ((key + (index * 7)) % 255));
        }
        return new string(valueArray);
    }
}
