/*
 * Prompts for a name, prefilled from the entry recorded for the currently open brain, then creates
 * a brain under that name on a background task while a progress dialog is shown. On that task, the
 * new brain is set up from a template embedded in the assembly and then opened, and the progress
 * dialog is closed last. Every UI call from the task goes through Application.Invoke. The task is
 * handed to exception logging rather than awaited.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio._______x____xxxxx_x_xxxx.__xx___x___xxxx_x__x__;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x;

namespace WelreLio.drasaren.____x__xxx__x_x__x__;

[_xxxxx__xx_x_xx__x_____("Brain.CreateBrainWithHelp")]
public class __xxxx_xxx__xx_xx__x_x__ : _xx__x____xx____xxxxxx
{
    /// <summary>
    /// Shared by FindBrainEntry and InitializeNewBrain for the messages they log.
    /// </summary>
    private static readonly ILogger Logger = _xx_x_xxxxxxxx__x__x.GetLogger(Unscramble("m(\"\u000C'=\n\u0004_<\u001AõæàôÒ\u0087óØÓ¨\u00AD½¾\u0092Æ¬\u0084\u0098dxvXSIFXj-?:\u0011\u0005\u000B\u001E6\u0013îçðöû", ""));

    /// <summary>
    /// Returns null at once for the sentinel id without searching. Otherwise SingleOrDefault
    /// returns the one matching entry, or null when none matches (which is also logged), and throws
    /// if two entries share the id.
    /// </summary>
    private ___x_xxx_xxxx_x_x__x_xxx? FindBrainEntry(Guid brainId)
    {
        if (brainId == ___x_xxx_xxxx_x_x__x_xxx._x__x_xxx_x_____x_xxxx)
        {
            return null;
        }

        ___x_xxx_xxxx_x_x__x_xxx? entry = ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._x__x_xx____xxxx_xx_x_xx
            .SingleOrDefault(item => item._xx___xxx_x__x_x___xxxxx == brainId);
        if (entry is null)
        {
            Logger._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(Unscramble("oAO6&>y\u001A\0\0\u0016\u000Eä", "\u0008<ãA\\\u009E:8"), brainId));
        }

        return entry;
    }

    protected override void ____x________xxxx__x__xx(
        _xxxx_xx_xx_xx___x_x parameter)
    {
        string? brainName = null;
        _xx___x_xxx_x_x_x_x_xxx? createdBrain = null;
        __x_____xxxxxx_xxxx_x__ currentBrain = _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__._____x_xx_xxxx_xxxx_x__x._x___x_xx_______x_xxx___._x______xxxx_x__xx__x_xx as __x_____xxxxxx_xxxx_x__;
        ___x_xxx_xxxx_x_x__x_xxx? entry = FindBrainEntry(currentBrain._x_xx__x_x_x_xx_xx);
        // parentName is null when no entry was found, and that null is passed straight to the
        // dialog.
        string? parentName = entry?.___x_x_x__x__x___x__x_x_;
        new __x_x__xxxx___x_x_x___x_(
            _xxx__x__x__x_x_xx_x_x__.GetText(Unscramble("", "Î¯\u0083Þv_±\u0016\u0005ÁÕ¦\u000B"), 0, false),
            _xxx__x__x__x_x_xx_x_x__.GetText(Unscramble("", "\u0016lÃûq9¤×@ü\u009FÈ³Í"), 0, false),
            parentName, 140, value =>
            {
                brainName = value;
            }, false)
        {
            ____xx___x___xxxx_x_x_xx = _xxx__x__x__x_x_xx_x_x__.GetText(Unscramble("ÙÍÊÞÖ§é\u008D§¹\u0082\u009E\u0094ºrfg{KJ^YpZ*=z\u0012\u000C\u000F\u001F\u0005\u0013äøúõÏ", ""), 0, false)
        }.___xx_x_x__x_x__xxxx___x(_xx__x____xx____xxxxxx._x_xx__x_xx_xxx___x__x_x);
        // A null, empty or whitespace name means nothing is created and no progress dialog
        // appears.
        if (!string.IsNullOrWhiteSpace(brainName))
        {
            _x__x_x_xx_xx_xx_xxxx_x_ progressDialog = new _x__x_x_xx_xx_xx_xxxx_x_(_xxx__x__x__x_x_xx_x_x__.GetText(Unscramble("\"\u0004\u0015\u0017íî¾ÔìÀÍÇß\u0083º®¿³³\u0082\u0086\u0091Imcf3gYWX4. 2\r\u0016\u0003\u0012\u0013,òìæïàÛÑÞÐ", ""), 0, false));
            // Creation and template setup run on a thread-pool thread. Every dialog or window call
            // inside is marshalled to the UI thread with Application.Invoke.
            Task creationTask = Task.Run(() =>
            {
                Application.Invoke(() => progressDialog.___xx_x_x__x_x__xxxx___x(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__), true);
                createdBrain = ___x__x___xxx__xxxx_____._xxx_xxxx_x_xx_xxxxxxxx._xxx_______x___xxxxx____(___x__x___xxx__xxxx_____.___xxxx_________xxxxx___, brainName);

                if (createdBrain is not null)
                {
                    // Runs on the background thread before the brain is opened, so the brain is
                    // already set up when it opens.
                    InitializeNewBrain(createdBrain);
                    Application.Invoke(() =>
                    {
                        if (_xx__x_xx_x_____x_x_xxx._x____xx_x_xx__xx_x__xx_ != null)
                        {
                            _xx__x_xx_x_____x_x_xxx._x____xx_x_xx__xx_x__xx_.__xx_____xxxx_x_xx__x_xx.Invoke(createdBrain);
                            // The return keeps the fallback below from opening the brain a second
                            // time.
                            return;
                        }

                        _xx__x_xx_x_____x_x_xxx.____xx_xx_x__xxxxx_xxx__(createdBrain);
                    }, true);
                }

                // Also reached when creation returned null, so the progress dialog closes in that
                // case too.
                Application.Invoke(() => progressDialog.Close(), true);
            });
            _xx_x_xx_xx_______xxx.EnableExceptionLogging(creationTask);
        }
    }

    /// <summary>
    /// Returns early, with only a log entry, when the brains folder is missing. Otherwise the steps
    /// run in order: the manager is prepared for the brain, the embedded template is read and
    /// parsed, and the path resolver is configured from the template and the folder. Then the
    /// template is applied, a setting is written, each extension of Kind Generic is processed, and
    /// a final call with false ends the sequence.
    /// </summary>
    private static void InitializeNewBrain(_xx___x_xxx_x_x_x_x_xxx brain)
    {
        string brainsFolder = ___x__x___xxx__xxxx_____._x__xxx_x_xxxxxxxxxx_x._xx____x__x__xxx__x__x_();

        bool folderExists = Directory.Exists(brainsFolder);
        if (!folderExists)
        {
            Logger._xxx_xx_x_xx_xxx_xxxx_x_(
                _xx_xxxx__x_xxx__x______.FormatMessage(
                    Unscramble("ßÌßÝÜ\u009F¨¢\u00A0û\u0081\u009B\u0095\u0096\u008Ac-`nVFB^_)l'2\u000E\u001D\u0008\u001E\t÷«ðüÃÆÛÆÙã¾¹½ÿ\u0094\u0088\u0085\u008Ejxt|?@DX^1i48~\u000B\u0003\u0007Zäðæåé\u0084ÊÆ\u0099", "³\u0099¿\u008FG¾Ñ") + brainsFolder + Unscramble("Ü", "¶\u0012èAb"))
            );
            return;
        }

        _xxx_xxxxxxxx____xx___x manager = ___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<_xxx_xxxxxxxx____xx___x>();
        manager._xxxx__xxx_xx_x__xxx__x_(
            brain,
            default,
            false
        );
        manager._xxxxx___x_x_x____xxx(brain.__xx__xx___xxx_x_____xx);

        byte[] templateData;
        // The ! only silences the nullable warning; if the resource is absent, the null stream
        // fails at CopyTo. The bytes are gathered in a MemoryStream because the parser takes a
        // byte array.
        using (Stream resourceStream = typeof(__xxxx_xxx__xx_xx__x_x__).Assembly.GetManifestResourceStream(Unscramble("\u0097¢´\u009A\u00AD\u0087\u0084\u009AÕGobskI]\u001Al'%383\0>\u0016\tîýýõø×\u0085åÜ¬¤¡¸¹¡\u0098\u0090\u0091n)dfsM", "Ê¸Õj\u0006Å%Ñi<"))!)
        {
            using MemoryStream buffer = new MemoryStream();
            resourceStream.CopyTo(buffer);
            templateData = buffer.ToArray();
        }

        __x__xx__x___xxx_ template = __x__xx__x___xxx_.____xxx___xxx_x_x_x_x(templateData);
        ___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<IBrainFilePathResolverFactory>()._xx_x_x_xx____x____x__(template._____xxx_xx_x____x__xxx._x______x_____x_xxx__xx_, brainsFolder);
        manager.___xxxx___x_x_xxxx_____(brain.__xx__xx___xxx_x_____xx, template, false, false);
        manager._x_x_x____x____x_x___xxx(BrainSettingKey.____xx_xxx_x_xx_x__xx_xx__x, Unscramble("iQW\u0010,)", "/Xe@\u009Deq÷"));
        foreach (_____xxxxx______xx_x___ extension in manager._xx__xxx_xx_xx___xxx_x__()
                     .__x_xxxx_x__xx__xxxxx_xx()
                     .Where(item => item.Kind == _xx_xx_x__xx_x__xx_xx__x.Generic))
        {
            __xxxxxxx_xx_xxxxxx____x._xxx_xx_xxx_xx__xx__x_xx(manager, extension);
        }

        manager._xx_x___x__xx___xx_x__x(false);
    }

    /// <summary>
    /// Unlike a plain availability check, this one also requires a window, because the name dialog
    /// is handed that window.
    /// </summary>
    public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x parameter)
    {
        return !__x_x____xx_x_x_____x.IsNoteGenerationInProgress
               && !__x_x____xx_x_x_____x.IsNoteGenerationPendingConfirmation
               && ___x__x___xxx__xxxx_____._xx___x__xx_x_x_xxxxx_xx
               && _xx__x____xx____xxxxxx._x_xx__x_xx_xxx___x__x_x is not null;
    }

    /// <summary>
    /// XORs each character with (seed + 7 * index) % 255, where seed is the sum of the key's first
    /// four characters. For example, a seed of 100 gives masks 100, 107 and 114 for indexes 0, 1
    /// and 2. Applying it twice with the same key returns the original text.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
        {
            chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
        }

        return new string(chars);
    }
}
