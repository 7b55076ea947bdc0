/*
 * Exports the editor's current brain and builds links to thoughts for a notes editor shown as an
 * Xwt VBox. There are three ways to export: LaunchExport writes to a launch path,
 * ExportForWrapperView writes to a fixed path, and ExportToFile(bool) lets the user choose a file.
 * The last two end in ExportToFile(string, string, bool, Action), which drives an export dialog
 * and publishes one progress record as the work advances. InsertBelleRen puts either
 * BuildBelleRen's output or the wrapped current selection into the notes editor, and both use
 * GetThoughtUrl. The static regexes and dictionaries are shared by every instance of the class.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Ixlerio._x__x__x_x_xx_x_xxxx___;
using Ixlerio._xxxx_x___xxx_x__x_xx_xx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using Xwt;

namespace WelreLio.____xxxxx_x_xxx___x__x_;

public partial class _x____xxxxx__xxx____xxx : VBox, IIxlerioNotesEditor
{
    private static readonly ILogger Logger = _xx_x_xxxxxxxx__x__x.GetLogger(txt_2634);

    private static bool s_flag = false;

    /// <summary>
    /// Built from three string constants at type initialization, then compiled once into
    /// FirstRegex.
    /// </summary>
    private static readonly string FirstPattern = txt_2527 + txt_2524 + txt_2680;

    private static readonly Regex FirstRegex = new Regex(FirstPattern, RegexOptions.Compiled);

    /// <summary>
    /// Static, so every editor instance in the process shares this one map.
    /// </summary>
    private static Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>> s_recentEntries = new Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>>();

    private static readonly string SecondPattern = txt_2681 + txt_2682 + txt_2683;

    private static readonly Regex SecondRegex = new Regex(SecondPattern, RegexOptions.Compiled);

    private static Dictionary<Guid, ___xx_xx___x__xxxx____x> s_entriesById = new Dictionary<Guid, ___xx_xx___x__xxxx____x>();

    /// <summary>
    /// Computed once at type initialization from the two string arguments.
    /// </summary>
    private static readonly string DefaultTag = _xx_xx__x_______xxxx_("\u0093ohwrm", "È©\u0098ïP");

    /// <summary>
    /// Starts an export that writes to a path under a directory it prepares first.
    /// </summary>
    internal void LaunchExport()
    {
        string directory = ___x__x___xxx__xxxx_____.____x_____xx_x_x_x_._x__xx_x_x_x__x___x_xxxx();
        // Ensures the directory exists before a path inside it is combined and launched.
        // CreateDirectory does nothing when the directory is already there.
        Directory.CreateDirectory(directory);
        string device = _xxxxxx_x___xxxxx_x_xxxx ? txt_2684 : _xxx_xx____xx_xxx_xxxx_.__xx__xx_xxx__xxxxx_xx_(___x_x_xx_____x___xx__x.____x___xx__x_____, txt_2685);
        string arg = $"{__xx____xx_xxx_xxxx__x_x}{txt_2686}{device}{txt_2687}";
        string launch = Path.Combine(directory, arg);
        List<_x____x__x_xx_xxxx____> list = new List<_x____x__x_xx_xxxx____>();
        // A one-entry list built from the Id and another member of the same object.
        list.Add(new _x____x__x_xx_xxxx____(((_xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).__x__xx___x___x__x__x_x_._______xx__x_x_xxx_xx__.Id, ((_xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).__x__xx___x___x__x__x_x_._______xx__x_x_xxx_xx__._xx_x____xx__xx_xxxx__x, _xx___x___x___x__x__xx.None));
        Dictionary<string, string> env = __xxxxxxx___xx__x_xx_x(__x_x_x_xxxx_____x____x_, true, _x_x______xx_x_xxx__xxx, list, directory);
        Dictionary<string, string> env2 = __xxx_xxxxx_xx_xx_x__x(__xx__xxxxx_x__xx___xxx_.__xxxxx_x___xx_xxxx_____.___x____x__x___x_x_x, __x_x_x_xxxx_____x____x_, _x_x______xx_x_xxx__xxx, directory);
        string type = _xxxxxx_x___xxxxx_x_xxxx ? ____xxxx___xx.__x_x_x___x__xxxx__x(__xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_) : ___x_x_xx_____x___xx__x.____x___xx__x_____;
        // env2 is passed ahead of env, which is the reverse of the order they were built in.
        _____xxxx___x____xxx_xx()._x_x_xxx_xx_xxx_x_x_xx_(launch, type, __xx__xxxxx_x__xx___xxx_._x__xxxx___xxx_x_x__x_, env2, env);
        // Reports the full launch path. The second argument is true.
        _xxx_xx____xx_xxx_xxxx_.__xx___x_xxxx_x______x__(txt_2688 + launch, true);
    }

    internal void ExportForWrapperView()
    {
        // Writes to a fixed path, so no save dialog is shown.
        string filePath = ___x__x___xxx__xxxx_____.____x_____xx_x_x_x_._xx_xx_xxx_x__xxx_xx__x(txt_2689);
        string type = _xxxxxx_x___xxxxx_x_xxxx ? ____xxxx___xx.__x_x_x___x__xxxx__x(__xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_) : ___x_x_xx_____x___xx__x.____x___xx__x_____;
        __x_xxx___x_xxxxx_xx____ settings = __x___x__x__x_xxxx_xxx.__x_xxx_x___x_x_________(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx____x_x__x__x_____, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x__x_x__x_x__xxx____);
        // The delegate becomes onDone, so the written file and the settings captured above are
        // handed on only after the export completes.
        ExportToFile(type, filePath, true, delegate
        {
            _x_xx_x_x_xxx_xx_x___._x__x_xx__x______x__x_x_(filePath, settings);
        });
    }

    internal void ExportToFile(bool interactive)
    {
        // Asks the user for a target file, then forwards to the four-argument overload with no
        // completion callback.
        SaveFileDialog saveFileDialog = new SaveFileDialog(_xxx__x__x__x_x_xx_x_x__.GetText(txt_2691, 0, false));
        string type = _xxxxxx_x___xxxxx_x_xxxx ? ____xxxx___xx.__x_x_x___x__xxxx__x(__xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_) : ___x_x_xx_____x___xx__x.____x___xx__x_____;
        // The suggested name is a type-based prefix, a fixed fragment, the current local time in
        // the txt_2693 format and the txt_2694 suffix.
        saveFileDialog.InitialFileName = _xxx_xx____xx_xxx_xxxx_.__xx__xx_xxx__xxxxx_xx_(type, txt_2692) + _xx_xx__x_______xxxx_("\u0090ùÑ±©\u00A0ú", "ëÁ(Ú3\n),à\u0001\u0011") + DateTime.Now.ToString(txt_2693) + txt_2694;
        FileDialogFilter fileDialogFilter = new FileDialogFilter(txt_2695, txt_1272);
        saveFileDialog.Filters.Add(fileDialogFilter);
        saveFileDialog.ActiveFilter = fileDialogFilter;
        // Run returns false when the dialog is dismissed, and in that case nothing is exported.
        if (!saveFileDialog.Run((WindowFrame)_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__))
        {
            return;
        }
        string fileName = saveFileDialog.FileName;
        // Appends txt_36 only when the name does not already end with it, ignoring case, so the
        // extension is never doubled.
        if (!fileName.EndsWith(txt_36, StringComparison.InvariantCultureIgnoreCase))
        {
            fileName += txt_36;
        }
        this.ExportToFile(type, fileName, interactive, null);
    }

    /// <summary>
    /// Runs the export through the dialog object and reports progress through one record that is
    /// updated in place and republished at each step.
    /// </summary>
    internal void ExportToFile(string rootThoughtName, string filePath, bool interactive, Action onDone)
    {
        ___x__x_xx_xx__xxx___xx_ exportDialog = ___x__x_xx_xx__xxx___xx_.__x_xx__x___x_xx_x_x__xx(_____xxxx___x____xxx_xx());
        ((___xx_xxxx_xxx_xx_x_x)exportDialog).__xxxx_xxx__x_xxx__x_ = __xx__xxxxx_x__xx___xxx_.__xxxx_xxx__x_xxx__x_;
        ((___xx_xxxx_xxx_xx_x_x)exportDialog).___xx_x_x_x_x__xx(GetOrganizerContext(), interactive);
        _xxxx______xxxxxx_x progress = _xxxx______xxxxxx_x._xxxx___xxx_x__xx__xx_xx(_xxx__x__x__x_x_xx_x_x__.GetText(txt_2696, 0, false), ((_xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).__________x_x_______x_, _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Running, _x___xx_x_x_x_x___x_xxx.Determinate);
        // Published once before the export starts, so progress is visible from 0.
        ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(progress);
        __x_xxx___x_xxxxx_xx____ settings = __x___x__x__x_xxxx_xxx.__x_xxx_x___x_x_________(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx____x_x__x__x_____, ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x__x_x__x_x__xxx____);
        // The constants 75 and false are passed through unchanged. The first delegate handles
        // progress and the second handles completion.
        exportDialog._xx__x______x_xx_xxxxx_x(filePath, rootThoughtName, _xx____x_xx_x__x_x_x_x_x.__xxxxx_x___xx__xxxxx_xx, settings, 75, false, delegate(int count, float fraction)
        {
            // The fraction is scaled to a whole percent by truncation. For example, 0.456 becomes
            // 45.6, which casts to 45.
            progress._____xx___xx___xxxxxx__ = (int)(fraction * 100f);
            ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(progress);
            Console.WriteLine(txt_2697 + count + txt_2698 + (fraction * 100f).ToString(txt_2699) + txt_2700);
        }, delegate
        {
            // Marks the record Completed and republishes it before onDone runs.
            progress._x______x__xx_xx_x__xx_ = _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Completed;
            ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(progress);
            // The null-conditional call lets callers such as ExportToFile(bool) pass null.
            onDone?.Invoke();
        });
    }

    /// <summary>
    /// The same member that ExportToFile hands to the export dialog.
    /// </summary>
    internal _xx__x___xx_______ GetOrganizerContext() => __xx__xxxxx_x__xx___xxx_._x__xxxx___xxx_x_x__x_;

    public void InsertBelleRen(_____xxxxx______xx_x___ thought, bool plainLink)
    {
        // A null thought returns without inserting anything.
        if (thought is null)
        {
            return;
        }
        // Stays empty unless the flag below is set.
        string selection = "";
        if (__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._x__x__xx____xx_xxx_xx_x)
        {
            selection = _x_x______xx_x_xxx__xxx.__x_xx_xxxx_x_xxxxx_____(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx, __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__, false);
        }
        bool inserted;
        // The non-short-circuit | evaluates both operands. With these two bools the result is the
        // same as ||.
        if (string.IsNullOrEmpty(selection) | plainLink)
        {
            // The inserted result is ignored.
            __xx__xxxxx_x__xx___xxx_._x_xxx___xx_xxxx__xxx(BuildBelleRen(thought), out inserted, false);
            return;
        }
        // Wraps the selected text and the thought's URL between fixed fragments, so the selection
        // becomes the link text.
        __xx__xxxxx_x__xx___xxx_._x_xxx___xx_xxxx__xxx(_xx_xx__x_______xxxx_("q", "") + selection + _xx_xx__x_______xxxx_("\u001Fa", "ç\u0011Ül(Ê") + GetThoughtUrl(thought) + _xx_xx__x_______xxxx_("\u0095", "ñXE-\u0085á6\u0088²_h"), out inserted, false);
    }

    /// <summary>
    /// Concatenates fixed fragments around the formatted thought name and its URL. It does not
    /// check for null, but InsertBelleRen checks before calling it.
    /// </summary>
    public string BuildBelleRen(_____xxxxx______xx_x___ thought)
    {
        return _xx_xx__x_______xxxx_("\u0005", "") + _xx_x__xx_x_xxxxx__x_xx.___x_xx___x_x___x_xx____(thought.__xxxx_xx_xxxx__xx__x_, true) + _xx_xx__x_______xxxx_(">B", "") + GetThoughtUrl(thought) + _xx_xx__x_______xxxx_("q", "ãIéAàc\u0002\\NU[6J¡");
    }

    public string FormatNumber(long value)
    {
        // Resolves INativeClientUtilities from Services on each call and delegates the formatting
        // to it.
        return ___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<INativeClientUtilities>()._x___xxx______x___x_x(value);
    }

    private string GetThoughtUrl(_____xxxxx______xx_x___ thought)
    {
        string url;
        // Compares the thought's BrainId with a member of the current object. When they match, the
        // URL is built with a null second argument and false. Otherwise it is built with a value
        // derived from the current object and true.
        if (((__xx_xx_______x___xxx___)thought).BrainId == ((_xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).___x___xxxx___xx_xx____)
        {
            url = ((_xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_)._x_xx_x_x__xx____x____x_(thought, (string)null, false);
        }
        else
        {
            url = ((_xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_)._x_xx_x_x__xx____x____x_(thought, _xxx_xx____xx_xxx_xxxx_._xx__x___xxxxx_xx_x____(__x_x_x_xxxx_____x____x_), true);
        }
        return url;
    }

    private class Entry
    {
        public readonly Guid Id;

        public readonly float X;

        public readonly float Y;

        public readonly DateTime Timestamp;

        public Entry(Guid id, float x, float y)
        {
            // Stamped in UTC when the entry is constructed. All fields are readonly, so an entry
            // never changes after that.
            Timestamp = DateTime.UtcNow;
            Id = id;
            X = x;
            Y = y;
        }
    }

    internal enum Mode
    {
        Default = 0,
        Compact = 1,
        Expanded = 2,
        Full = 3
    }

    private enum Part
    {
        Unknown = 0,
        Text = 1,
        Link = 2,
        Image = 3,
        File = 4,
        Other = 5
    }
}
