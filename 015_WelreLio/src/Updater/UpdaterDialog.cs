/*
 * Shows a 600-wide dialog with a word-wrapped message and one command action. Running the action
 * applies the update through the injected UpdateManager, closes the dialog and then shows an alert
 * built from the two numbers the update returns. All displayed text comes from Localizer, with
 * keys produced by Check_Method.
 */
using WelreLio.Alerts;
using WelreLio.Core;
using WelreLio.Localizations;
using WelreLio.Logging;
using Xwt;

namespace WelreLio.Updater;

public class UpdaterDialog : CommandDialog
{
    private static readonly ILogger _logger = LoggingService.GetLogger(Check_Method("°\u0083\u0097»sifx3`NAR4(>{\u001D\u0007\u000E?\u0017\u000BãþÖÔïíÙÖÒª«", "é\u000B~qoE"));

    /// <summary>
    /// Set once in the constructor and read only by RunUpdate.
    /// </summary>
    private UpdateManager _updateManager;

    public UpdaterDialog(UpdateManager updateManager)
    {
        _updateManager = updateManager;
        BuildContent();
    }

    private void BuildContent()
    {
        Title = Localizer.GetText(Check_Method("ºgn_wkC^vt\u000F\r962\n\u000B].èüãó", "ÜÓOû\u00AD0-9"), 0, false);
        Width = 600.0;
        Xwt.Label content = new TextMessageLabel(Localizer.GetText(Check_Method("æûî5=2& )\u001e\u0010#p¡À½¹¯»¶\u008cùÆëìÎ«½\u00a0qqzfC", "R¶\u0002»ªBey\u0096"), 0, false))
        {
            Wrap = WrapMode.Word
        };
        VBox vBox = new();
        Content = vBox;
        vBox.PackStart(content);
        AddCommandAction(()=>{
            RunUpdate();
        });
        // Called only after the content and the command action are in place.
        FinishLayout();
    }

    private void RunUpdate()
    {
        // Both out values are turned into strings and passed as arguments to the second localized
        // text.
        _updateManager.ApplyUpdate(out int firstValue, out int secondValue);
        Close();
        NHotkeyHelpAlert.ShowAlert(Localizer.GetText(Check_Method("æÊÑò¬¾´«\u009D©\u00A0°\u0092bf~\u007F1rD@W'", ""), 0, false), Localizer.GetText(Check_Method("", "ð\u009Ak\u00A0!rFÛÏ"), new string[] { firstValue.ToString(Check_Method("%B", "")), secondValue.ToString(Check_Method("ß¨", "h¡¶ÐÄî©")) }));
    }

    private static string Check_Method(string value, string variable)
    {
        // The key is the char sum of the first four characters of variable. Each char is XORed
        // with (key + 7*index) % 255; for example, key 300 at index 2 gives 314 % 255 = 59. A
        // second call with the same variable restores the input.
        var key = (char)(variable[0] + variable[1] + variable[2] + variable[3]);
        var valueArray = value.ToCharArray();
        for (var index = 0; index < valueArray.Length; index++)
        {
            valueArray[index] = (char)(valueArray[index] ^ ((key + (index * 7)) % 255));
        }
        return new string(valueArray);
    }
}
