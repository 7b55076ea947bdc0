/*
 * Creates a new brain from a JSON note and fills it with help content from an archive embedded in
 * the assembly. The note dialog offers the active brain's catalog name as its default. Building
 * the brain, importing the archive and opening the result happen on a background task. A progress
 * window is shown and closed through Application.Invoke, and most texts are produced at runtime by
 * Decode.
 */
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.BrainExchange;
using WelreLio.Core.DataExchange;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Commands;

[Command("Brain.CreateBrainWithHelp")]
public class CreateBrainWithHelp : Command
{
    /// <summary>
    /// EmptyId returns null without logging, and an id with no match logs an error and returns
    /// null. SingleOrDefault throws if more than one catalog entry shares the id.
    /// </summary>
    private BrainCatalog.Entry FindBrainEntry(Guid id)
    {
        if (id == BrainCatalog.Entry.EmptyId)
        {
            return null;
        }
        var entry = App.BrainManager.Brains.SingleOrDefault(item => item.Id == id);
        if (entry == null)
        {
            Logger.Error(LogText.Format(Decode("@k\u007FvpR\rXT!($2~\u0004\u000F\u0010\u0015ôæû¶ûËÙ\u0092Âðºà", "ÈÈ\u0081ïýÓ"), new object[] { id }), 29);
        }
        return entry;
    }

    protected override void Execute(CommandContext context)
    {
        var activeBrain = WindowManager.ActiveWindow.Controller.View.Document as BrainDocument;
        var entry = FindBrainEntry(activeBrain.BrainId);
        // Stays null when the active brain has no catalog entry, so the dialog opens without a
        // default name.
        string defaultName = null;
        if (entry != null)
        {
            defaultName = entry.Name;
        }

        var jsonNote = (string)null;

        new NoteDialog(
            Localizer.GetText(Decode("", "$TÊPº\u0005á}"), 0, false),
            Localizer.GetText(Decode("", "g1\u0019¢î¾a9"), 0, false),
            defaultName,
            140,
            str => jsonNote = str,
            false)
        {
            Prompt = Localizer.GetText(Decode("k_\\($5w#\u0015\u000B\u0014\u0008æÈãùöÈúÝÏª\u0081µ»®Ë¥\u009D\u009Cm{}vjLC]", "4m\u009Eî\u0096O"), 0, false)
        }.Run(Command.MainWindow);

        // Declared outside the task so that the lambdas below can assign it and read it.
        Brain brain = null;
        if (!string.IsNullOrWhiteSpace(jsonNote))
        {
            var progress = new ProgressWindow(Localizer.GetText(Decode("", "X\\`ÄÈ\u001E\"û"), 0, false));
            // Creation runs off the UI thread, and every UI action goes through
            // Application.Invoke. The progress window closes after the work whether or not a brain
            // was created.
            TaskExtensions.EnableExceptionLogging(Task.Run(() =>
            {
                Application.Invoke(() => progress.Run(WindowManager.ActiveWindow), true);

                // turn note into brain
                brain = App.BrainManager.CreateBrainFromJson(App.Client, jsonNote);

                if (brain != null)
                {
                    AddHelpContent(brain);
                    Application.Invoke(() =>
                    {
                        if (WindowManager.OpenBrainHook != null)
                        {
                            WindowManager.OpenBrainHook.Callback.Invoke(brain);
                        }
                        else
                        {
                            WindowManager.OpenBrainWindow(brain, null, null);
                        }
                    }, true);
                }

                Application.Invoke(() => progress.Close(), true);
            }));
        }
    }

    /// <summary>
    /// The early return for a missing brains directory happens before any store is opened.
    /// Otherwise the steps run in this order: open and select the store, load the package, register
    /// its path, import, record the origin setting, import attachments, and close.
    /// </summary>
    private static void AddHelpContent(Brain brain)
    {
        var brainsDirectory = App.Paths.GetBrainsDirectory();
        if (!Directory.Exists(brainsDirectory))
        {
            Logger.Error(LogText.Format(Decode("¯\u009C\u008Fnm0yqQ\u000CPH$);3}\u0010\u001E\u0006\u0016òîïù¼×ÂÞÍØ®¹§û\u0080\u008C\u0093\u0096\u008Buh4oJL\u0010E[49:(\u0004\u000CO\u0010\u0014èîá¹ÄÈ\u008EÛÓ·ê´\u00A0¶\u0095\u0099Ô\u009Aw*", "\u0016Ó1Ñ") + brainsDirectory + Decode("\u0007", ""), Array.Empty<object>()), 79);
            return;
        }
        var store = App.Services.Get<IBrainStore>();
        store.Open(brain, (string)null, false);
        store.Select(brain.Key);
        byte[] data;
        // The embedded resource is copied fully into memory because Package.Load takes a byte
        // array.
        using (var stream = typeof(CreateBrainWithHelp).Assembly.GetManifestResourceStream(Decode("?\u001A\u001CÂõïüò\u008DîÔËÔ²¢¤õµ\u008C\u009C\u0094\u0091khF~QFEE] ?}\r\u0004\u0004\u000C\u0019\u0010áÉàøÉÉ\u0080ßÏ¬¤", "¥N8?;±Ô§A")))
        using (var memory = new MemoryStream())
        {
            stream.CopyTo(memory);
            data = memory.ToArray();
        }
        var package = BrainArchive.Package.Load(data);
        // The package header's file path is mapped to the brains directory before Import, so the
        // import can resolve paths the package refers to.
        App.Services.Get<IBrainFilePathResolverFactory>().Register(package.Header.FilePath, brainsDirectory);
        store.Import(brain.Key, package, false, false);
        store.SetSetting(BrainSettingKey.CreatedFrom, Decode("", " g\u0092'Þé \tÑ"));
        // The cast requires GetEntries to return an EntryTable. Only Attachment entries are passed
        // to AttachmentImporter.
        foreach (var item in ((BrainArchive.EntryTable<BrainEntry>)store.GetEntries()).All().Where(entry => entry.Kind == EntryKind.Attachment))
        {
            AttachmentImporter.Import(store, item);
        }
        store.Close(false);
    }

    /// <summary>
    /// Unlike CreateBrain, this command also needs a main window.
    /// </summary>
    public override bool CanExecute(CommandContext context) =>
        !NoteGeneration.IsNoteGenerationInProgress &&
        !NoteGeneration.IsNoteGenerationPendingConfirmation &&
        App.IsSignedIn && Command.MainWindow != null;

    /// <summary>
    /// Each character is XORed with (s + 7·index) % 255, where s is the sum of the key's first four
    /// characters as a char. In C#, % binds tighter than ^, so the modulo happens first. For
    /// example, if s were 300, index 2 would use (300 + 14) % 255 = 59.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var magickey = (char)(key[0] + key[1] + key[2] + key[3]);
        var arrResult = text.ToCharArray();
        for (var ix = 0; ix < arrResult.Length; ix++)
            arrResult[ix] = (char)(arrResult[ix] ^ (magickey + ix * 7) % 255);
        return new(arrResult);
    }

    /// <summary>
    /// The logger name is computed by Decode when the type is initialised.
    /// </summary>
    private static readonly ILogger Logger =
        LogManager.GetLogger(Decode("m8LvINXMN|T", "¤ñ\u0082À#§«J\rã"));
}
