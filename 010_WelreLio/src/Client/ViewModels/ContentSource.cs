/*
 * Wraps a piece of work that may run once per instance. Process runs OnProcess the first time.
 * Each later call raises a localized alert through the NotificationManager instead.
 */
namespace WelreLio.Client.ViewModels;

public abstract class ContentSource
{
    private bool isProcessed;
    private readonly NotificationManager messageService;

    public abstract string Name { get; }

    protected abstract void OnProcess();

    public ContentSource(NotificationManager messageService)
    {
        this.messageService = messageService;
    }

    public void Process()
    {
        if (this.isProcessed)
        {
            this.messageService.RaiseAlert(
                Localization.GetText(Decrypt("½`|n_sPNUK)37{\u001D\0\u001E\u0018\u0017\u0011ÇáæþÃÍÉçÛ·ª¼¨\u008C\u008D\u008B¢\u0094q`v", ""), 0, false),
                Localization.GetText(Decrypt("\u00A0\u008A\u0086\u0098Hf{szVBF@n\u0006-!5\u000C\u00040\u0014\rãìðâòÌÂÑÑ·¡¶¾¥\u008D\u009C\u0095\u008Fl|gsNF", "²ÙYþ\u001F Û½\\"), 0, false));
            return;
        }

        // The flag is set before OnProcess runs, so even if OnProcess throws, later calls still
        // alert rather than run it again.
        this.isProcessed = true;
        this.OnProcess();
    }

    private static string Decrypt(string cipherText, string key)
    {
        // Same routine as in the other classes; the key needs at least four characters.
        char keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = cipherText.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((keyChar + (i * 7)) % 255));
        }

        return new string(chars);
    }
}
