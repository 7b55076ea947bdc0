using WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
namespace WelreLio.___xxxx____x___x___xx_x_.EntityProcessing;
public abstract class ProcessingAction
{
    public abstract string Name { get; }
    private bool _executed;
    private readonly WelreLio.Client.NotificationManager _notifier;
    public ProcessingAction(WelreLio.Client.NotificationManager notifier)
    {
        _notifier = notifier;
    }
    public void Execute()
    {
        if (_executed)
        {
            _notifier.RaiseAlert(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("", "@Ä¢§ºÏ4Äç\u0083\rBS"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("", "!\u0098§ò\u0011"), 0, false));
            return;
        }
        _executed = true;
        OnExecute();
    }
    protected abstract void OnExecute();
    private static string Decrypt(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }
}
