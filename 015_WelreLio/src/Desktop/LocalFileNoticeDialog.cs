/*
 * Shows a notice dialog whose title and message come from Strings.Get over Decode. It forwards the
 * openLocalFile callback and the further values null, 140 and false to the NoticeDialog base. It
 * adds one action button that closes the dialog and then publishes an AppCommand of kind Primary
 * on the CommandBus obtained from ServiceLocator.
 */
using System;
using WelreLio.Localizations;

namespace WelreLio.Desktop;

public class LocalFileNoticeDialog : NoticeDialog
{
    public LocalFileNoticeDialog(Action<string> openLocalFile)
        : base(Strings.Get(Decode("QuBF^_\u0011\u0005?1:\u0016\u000C2\u0005\u001Fìâ½ÎÈÜÃÓ", "ቂػㄬ酔䂵"), 0, false), Strings.Get(Decode("铭䒁⽙ࡦᘄȺ솼⩹焼\ua648뤍㿵ﾾɥㆎ\uf827吁ܴ\u0b6c\ue9e7奚䧽镽⩽ꁧ雎螘躋禄䰯䛀㐎ꃍὰﹷ", "\u009ABÅ\u001CE"), 0, false), null, 140, openLocalFile, false)
    {
        AddActionButton(Strings.Get(Decode("ÐòÃÅßÐ\u0090\u0086¾¶»\u0095\u008D\u00AD\u0084\u009Clb=SLX@DI", "¦?êÃS\u0019\n_¶\t"), 0, false), new Action(delegate
        {
            // Close runs before Publish, so the dialog is already dismissed when command handlers
            // react.
            base.Close();
            ServiceLocator.Get<MainWindow.CommandBus>().Publish(new AppCommand(AppCommandKind.Primary));
        }));
    }

    private static string Decode(string text, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            // Same scheme as the other dialogs: the seed is the sum of four key characters, and
            // each character is XORed with (seed + 7i) % 255.
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }

        return new string(array);
    }
}
