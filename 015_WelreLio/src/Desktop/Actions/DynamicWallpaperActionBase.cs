/*
 * Base class for the wallpaper actions. It is available only with pro features, edit rights and an
 * active thought of kind Type. Subclasses can ask whether that thought already has a wallpaper.
 */
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Actions;
public abstract class DynamicWallpaperActionBase : BrainAction
{
    protected static readonly ILogger Log = LogManager.GetLogger(Decode("º\u009D\u0099FyspN\tjPO(>>(q%\u0002\u0019\u0016ãçôä°áÕÝÛ¬¡¬\u0081¼\u0088\u0087\u0082\u0098qm}UrIFSW$\u0005/&9", ""));
    public override bool IsAvailable(ActionParameters parameters)
        => App.HasProFeatures && BrainAction.CanEdit &&
           IsEnabled(parameters);

    public override bool IsEnabled(ActionParameters parameters) =>
        BrainAction.HasActiveThought && BrainAction.ActiveThought.Kind == ThoughtKind.Type;

    /// <summary>
    /// Looks the active thought up again in the brain's thought collection. A thought that is not
    /// found there counts as having no wallpaper.
    /// </summary>
    protected bool HasWallpaper()
    {
        var thought = BrainAction.Brain.GetThoughts().FindById(BrainAction.ActiveThought.Id);
        if (thought != null)
        {
            return thought.WallpaperId.HasValue;
        }

        return false;
    }

    /// <summary>
    /// Returns text unchanged when key has fewer than four characters. Otherwise seed is the sum of
    /// the first four key characters, and each character is XORed with (seed + index*7) % 255; with
    /// seed 100, index 2 uses 114.
    /// </summary>
    private static string Decode(string text, string key)
    {
        if (key.Length < 4) return text;
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        return new string(chars);
    }
}
