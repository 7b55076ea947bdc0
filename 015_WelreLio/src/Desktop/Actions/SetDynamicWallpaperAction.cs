/*
 * Lets the user pick an image file and makes it the active thought's wallpaper. The dialog opens
 * in the last image folder and is limited by a filter that differs between Windows and other
 * platforms. A successful pick also saves the chosen file's folder for the next time.
 */
using System;
using System.IO;
using WelreLio.Core;
using WelreLio.Localizations;
using Xwt;

namespace WelreLio.Desktop.Actions;
[Action("Thought.SetDynamicWallpaper")]
public class SetDynamicWallpaperAction : DynamicWallpaperActionBase
{
    protected override void DoIt(ActionParameters parameters)
    {
        var thoughtId = BrainAction.ActiveThought.Id;
        // The thought is fetched before the dialog runs, and its Id is used once a file is chosen.
        var thought   = BrainAction.Brain.GetThoughts().FindById(thoughtId);

        OpenFileDialog setWallpaper = new OpenFileDialog(Strings.Get(Decode("", "yøôîþ"), 0, false));
        DialogHelper.PrepareDialog();
        setWallpaper.CurrentFolder = App.Settings.LastImageFolder;
        FileDialogFilter filter;

        // Windows and other platforms get separate filter arguments.
        if (Platform.IsWindows)
        {
            filter = new FileDialogFilter(
                                          Decode("", "\u001E±9A$AW´«?\u0002"),
                                          Decode("# 0", "\u008C\n#\u008FH/*ÈßâùÌ\u0015"),
                                          Decode("\u00AD¾°»", "\u0090fÛôëWÍ@\u009B²"),
                                          Decode("ÅÒ¤", "=\u001EQ\töØÕ\u0010c"));
        }
        else
        {
            filter = new FileDialogFilter(
                                          Decode("", "[<\u0096!µ<\të"),
                                          Decode("úù´\u0095\u008B", "\u000B87VÐ\u0017¢ò¦\u0019"),
                                          Decode("\u009F\u0092©º´¿", ""),
                                          Decode("\u0083\u009EÇÐ¢", "\r\u001B\u0084üÕ"));
        }

        setWallpaper.Filters.Add(filter);
        // Setting the filter active makes the dialog open already filtered, not showing all files.
        setWallpaper.ActiveFilter = filter;

        // Run is false when the dialog is cancelled, and an empty file name is also skipped. In
        // both cases neither the wallpaper nor the stored folder changes.
        if (setWallpaper.Run() && !string.IsNullOrEmpty(setWallpaper.FileName))
        {
            BrainAction.Brain.SetWallpaper(thought.Id, setWallpaper.FileName);

            // Keeps the parent directory's full path, so picking C:\Pics\a.png stores C:\Pics for
            // the next dialog.
            App.Settings.LastImageFolder = System.IO.Directory.GetParent(setWallpaper.FileName).FullName;
        }
    }

    /// <summary>
    /// Returns text unchanged when key has fewer than four characters. Otherwise each character is
    /// XORed with (seed + index*7) % 255, where seed is the sum of the first four key characters.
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
