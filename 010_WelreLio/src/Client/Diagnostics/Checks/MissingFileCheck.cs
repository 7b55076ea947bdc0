/*
 * Checks, for each brain file, that the copy the storage settings prefer actually exists on disk.
 * When that copy is flagged as present, a path resolver created for the brain gives its path. If
 * File.Exists fails, the file is logged and reported through the client logic with the user, brain
 * and file ids. The entity itself is not changed, and no issue or repair entry is recorded.
 */
using WelreLio.Client.Logic;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Diagnostics.Checks;

internal sealed class MissingFileCheck : EntityCheck<WelreLio.Core.Entities.BrainFile>
{
    private readonly WelreLio.Core.Files.IBrainFilePathResolverFactory _pathResolverFactory;
    private readonly IClientLogic _clientLogic;
    private readonly WelreLio.Core.StorageSettings _storageSettings;
    private static readonly ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("7)<g+:(b\u0010\u0014'&h%$(0z.85D~mlpy|r}uz/#u$v!# ¢.mjW8<D4011Y4(}()#Ï", "÷~M\u008F@\u001Añï¥"));

    public MissingFileCheck(
        WelreLio.Core.Files.IBrainFilePathResolverFactory pathResolverFactory,
        IClientLogic clientLogic,
        WelreLio.Core.StorageSettings storageSettings
    )
    {
        _pathResolverFactory = pathResolverFactory;
        _clientLogic = clientLogic;
        _storageSettings = storageSettings;
    }

    private static string Decode(string text, string key)
    {
        var a = (char)(key[0] + key[1] + key[2] + key[3]);

        char[] c = text.ToCharArray();

        for (int i = 0; i < c.Length; ++i)
        {
            c[i] = (char)(c[i] ^ ((a + (i * 7)) % 255));
        }

        return new string(c);
    }

    public override void CheckEntity(
        RunSettings context,
        WelreLio.Core.Entities.BrainFile file
    )
    {
        // && binds tighter than ||, so only the flag for the preferred copy counts. With
        // PreferLocalCopies true, a file with a cached copy but no local one is skipped entirely.
        if (_storageSettings.PreferLocalCopies && file.HasLocalCopy ||
            !_storageSettings.PreferLocalCopies && file.HasCachedCopy)
        {
            // A new resolver is created from the context's brain for each file checked.
            var path = _pathResolverFactory.Create(context.Brain)
                .GetFilePath(file);
        
            // File.Exists returns false instead of throwing for a null or malformed path, so such
            // a path is also reported as missing.
            if (!System.IO.File.Exists(path))
            {
                Logger.Warning(
                    LogMessage.Create(
                        Decode("\u000F9;;E\n\u001C\u0008¡ÉûâüÇÃßÜ®³î", "") +
                        $"{file.Id}" +
                        Decode("¤åýí\u0080ÁÁÀÒ§ê°¬ÿ\u008A\u0082\u0097\u009Awc~v?", "U`bl(´\u0011¢") +
                        path,
                        System.Array.Empty<object>()
                    ),
                    45
                );
                
                _clientLogic.ReportMissingFile(context.Brain.UserId, file.BrainId, file.Id);
            }
        }
    }
}
