/*
 * Base for an action that runs at most once per instance. Execute forwards the first call to the
 * subclass's OnExecute, and every later call raises a localized alert through the notifier
 * instead.
 */
namespace WelreLio.__xxx_x__xxx_x____x_x___._x_____x_xxxxxx_xxxx_xx_;

public abstract class RunOnceAction
{
    private bool _hasRun;

    private readonly WelreLio.Client.NotificationManager _notifier;

    public RunOnceAction(WelreLio.Client.NotificationManager notifier)
    {
        _notifier = notifier;
    }

    public void Execute()
    {
        if (_hasRun)
            _notifier.RaiseAlert(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÛÇÙÕò¬½µ°¬\u008C\u0098\u008AÔCjd~qKm_H$)+/\r\u0001\u0019\u0014\u0016òêëñÈÊÞÝÝ", "C\u0098£ \u0094þâÆ;¶ï["), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "Nm½W&{"), 0, false));
        else
        {
            // The flag is set before OnExecute runs, so an action whose OnExecute throws still
            // counts as run.
            _hasRun = true;
            OnExecute();
        }
    }

    protected abstract void OnExecute();

    public abstract string Title { get; }

    private static string DecodeString(string encoded, string key)
    {
        // The key needs at least four chars. Because % binds tighter than ^, each char is XORed
        // with (seed + 7 * i) % 255.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = encoded.ToCharArray();
        for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
        return new string(chars);
    }
}
