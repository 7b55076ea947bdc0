/*
 * Part of an Xwt VBox editor that writes exports to disk and builds address strings for thought
 * objects. The save-dialog method and the temp-file method both end in the four-argument
 * _x_x_xxxx_x_x_____xxxx_, which sets up an exporter, publishes a Running task, copies progress
 * into that task and marks it Ended before running an optional callback. ___xx_xxxxxxx___x____xx_
 * instead gathers files and resources itself and hands them in one call to the object returned by
 * _x__xxx_xx_xxxx__x___xx_(). Both exporter paths choose the display name from the flag
 * _xx__xx_xxxxx_xxx__xx__x in the same way. Address text for a thought comes from
 * __xx___xx_xxxxx__x__x_x, whose arguments depend on how the thought's BrainId compares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xwt;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public partial class _xx_xx_x_xxxx____x_x__ : VBox, Ixlerio.Notes.IIxlerioNotesEditor
    {
        /// <summary>
        /// Writes one export into a fixed folder, then reports the written path through
        /// _xxx__xxxxxxx_x_______x_.___x___xxxxx__x_xxxx___x with the flag true.
        /// </summary>
        internal void ___xx_xxxxxxx___x____xx_()
        {
            var folder = __x__x____xx__x___x___xx._x___x_x_xxx__x__xxxx__.__x_xx__xx______xx__x___();
            // The folder must exist before the writer opens filePath inside it.
            // Directory.CreateDirectory does nothing if the folder is already there, so calling
            // this on every export is harmless.
            Directory.CreateDirectory(folder);

            // When the flag is set, the name is fixed text. Otherwise it is derived from
            // ___x_xx_x_x_x_xxx_x__xxx through _x_____xx_xx_____xxx__.
            var name = _xx__xx_xxxxx_xxx__xx__x ? ______xxx___xxx__xxxx(";\u0013÷ïâ", "") : _xxx__xxxxxxx_x_______x_._x_____xx_xx_____xxx__(__x_x___x_xx_x_____x_.___x_xx_x_x_x_xxx_x__xxx, ______xxx___xxx__xxxx("\u0089¿±\u0081", "Sê\u0007\u008A+ïXA\"!R"));
            // The file name is the interpolated value of ____x___xxx_xxx_x___xx_, then a
            // separator, the name and a suffix, so two exports with the same value and name
            // produce the same path.
            var fileName = $"{____x___xxx_xxx_x___xx_}" + ______xxx___xxx__xxxx("o", "") + name + ______xxx___xxx__xxxx("", "");
            var filePath = Path.Combine(folder, fileName);
            var thoughts = new List<WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.____x____xxxx___x_____x_>();
            // The list holds a single entry built from the Id and a second property of the same
            // cast object, with scope All. It is the only selection passed to the file gathering
            // below.
            thoughts.Add(new WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.____x____xxxx___x_____x_(((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx)_x__xxxxx__xx_xxxx_x___)._xx__x_xx__x_xx_xxx__xxx.__x__xxxxx___x__x_xxx_x_.Id, ((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx)_x__xxxxx__xx_xxxx_x___)._xx__x_xx__x_xx_xxx__xxx.__x__xxxxx___x__x_xxx_x_._xx___x_x_xxx_xx______x_, WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.___xx_x_x_xx_______x__.All));
            
            // Files are collected first, passing the flag true and the target folder, and
            // resources are collected next. Both lists must exist before the single write call on
            // the next lines.
            var files = _x____xx_x__xxxxxx___x_x(_x__xxxxx__xx_xxxx_x___, true, ___x____xxxx___x____xx__, thoughts, folder);
            var resources = ____xxxx_xxxx__x___x__x_(_xxxx_xx__x_x___xx_x__x.__x_xxx_____xxxx_xx_xxxx._x_____xx_x__x__x_xxxx, _x__xxxxx__xx_xxxx_x___, ___x____xxxx___x____xx__, folder);
            var title = _xx__xx_xxxxx_xxx__xx__x ? ___x_xxx___x_x__xxxxxxx._x_xx_xx______x_x_xx_xx(____x___xxx_xxx_x___xx_, __x________x_x_x___x_xx_) : __x_x___x_xx_x_____x_.___x_xx_x_x_x_xxx_x__xxx;
            _x__xxx_xx_xxxx__x___xx_().__xxxx____x_x____xxxx_x_(filePath, title, _xxxx_xx__x_x___xx_x__x.___x_xxx_xx_x_xxx___xxxx, resources, files);

            _xxx__xxxxxxx_x_______x_.___x___xxxxx__x_xxxx___x(______xxx___xxx__xxxx("\u0012\u0012îìª¸±", "\r\n\u0091ËK\u0005,\u00AD") + filePath, true);
        }

        /// <summary>
        /// Exports with attachments to a temporary path and, only after the export reports
        /// completion, passes that path and the same format to
        /// _xxxx_x_xxxx___x_xx_____._xxx_xxx__xxxx_x___x_x_x.
        /// </summary>
        internal void ___xxx_xxx__xxxxxxx_x___()
        {
            var tempFile = __x__x____xx__x___x___xx._x___x_x_xxx__x__xxxx__._____xxxxxxx_xx_________(______xxx___xxx__xxxx("ðòÖ\u0086ÂË©©ºû¬\u0087\u008C", "Ê4W@´¶¬l\u001B±."));
            var name = _xx__xx_xxxxx_xxx__xx__x ? ___x_xxx___x_x__xxxxxxx._x_xx_xx______x_x_xx_xx(____x___xxx_xxx_x___xx_, __x________x_x_x___x_xx_) : __x_x___x_xx_x_____x_.___x_xx_x_x_x_xxx_x__xxx;
            // The format is built from two settings values. It is computed here so the completion
            // callback uses the same format as the export itself.
            var format = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._x__x_xx__xx_x__x_xx_._x_xxx_x____x__x_x____xx(__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xxx_xxx_xxxx_____xx, __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.____xx__xx_x_xxxxxxxx_x_);

            // The lambda captures tempFile and format and runs inside the exporter's completion
            // callback, so the file is only used after it has been written.
            _x_x_xxxx_x_x_____xxxx_(name, tempFile, true, () => { _xxxx_x_xxxx___x_xx_____._xxx_xxx__xxxx_x___x_x_x(tempFile, format); });
        }

        /// <summary>
        /// Lets the user pick a target path and then runs the export with no completion callback.
        /// If the dialog is cancelled, nothing is exported.
        /// </summary>
        internal void _x_x_xxxx_x_x_____xxxx_(bool includeAttachments)
        {
            Xwt.SaveFileDialog dialog = new Xwt.SaveFileDialog(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(______xxx___xxx__xxxx("+\r\u000CìøåÜöÇÁÛÜì\u009Aµ»»\u0086\u0098µ\u0093nlT~\u007FICTn(<#3", ""), 0, false));
            var name = _xx__xx_xxxxx_xxx__xx__x ? ___x_xxx___x_x__xxxxxxx._x_xx_xx______x_x_xx_xx(____x___xxx_xxx_x___xx_, __x________x_x_x___x_xx_) : __x_x___x_xx_x_____x_.___x_xx_x_x_x_xxx_x__xxx;
            // The suggested name is the name passed through _x_____xx_xx_____xxx__, a separator,
            // the current local time formatted with a fixed pattern and a suffix, so each run
            // suggests a different name.
            dialog.InitialFileName = _xxx__xxxxxxx_x_______x_._x_____xx_xx_____xxx__(name, "") + ______xxx___xxx__xxxx("", "\u009EC-¸KÐ*ÁP") + System.DateTime.Now.ToString(______xxx___xxx__xxxx("", "É\u009C\u0015oÚê")) + ______xxx___xxx__xxxx("´ÑÌÉ", "ß¶Nµ\"\u0088;\u0017Eþ@W\u0088ó");

            var filter = new Xwt.FileDialogFilter(______xxx___xxx__xxxx("Ëæï\u0090ñ×©©", "\u0097uÇÆ\u008B\t"), new string[] { ______xxx___xxx__xxxx("", "Ä².=À/#F{¨Îó") });
            dialog.Filters.Add(filter);
            dialog.ActiveFilter = filter;
            if (!dialog.Run(_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_)) 
                return;
            var extension = ______xxx___xxx__xxxx("\u0082ÃÞ§", "¼/\"\u009E&²a\u0090");
            var fileName = dialog.FileName;
            // The extension is added only when it is missing, and the check ignores case. For
            // example, a name chosen as "notes" gets the extension appended, while a name that
            // already ends in it with other capitalisation is kept as entered.
            if (!fileName.EndsWith(extension, System.StringComparison.InvariantCultureIgnoreCase)) 
                fileName += extension;
            _x_x_xxxx_x_x_____xxxx_(name, fileName, includeAttachments, null);
        }

        /// <summary>
        /// Sets up the exporter, publishes a task, then starts the export. The two callbacks keep
        /// the task in step with the export, and onCompleted may be null.
        /// </summary>
        internal void _x_x_xxxx_x_x_____xxxx_(string name, string filePath, bool includeAttachments, Action onCompleted)
        {
            var exporter = Ixlerio.______xxxx_xx__xx_x____._xx_xxxxx__x_xxx_xx_xx_._x_x_xx__x_xxx__________(_x__xxx_xx_xxxx__x___xx_());
            exporter.__x_xxxx__x____xx_x_x_ = _xxxx_xx__x_x___xx_x__x.__x_xxxx__x____xx_x_x_;
            exporter.__x___xxxxxx____x__xx___(_x__x_x_x_x_xx_____xx_xx(), includeAttachments);

            var task = WelreLio._xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx.____xx____x__xx__x_x__x_(WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(______xxx___xxx__xxxx("", "Fp©\u0003\u001C"), 0, false), ((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx)_x__xxxxx__xx_xxxx_x___).________xxxxxxxxxx_x_x__, WelreLio._xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.Running, WelreLio._xxxxx_xx____x__xx_x_x_._xxxxx_x_xx_x__x__xx____.Export);
            // The task is published once in the Running state before the export begins, so it is
            // visible even before the first progress report arrives.
            __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(task);
            var format = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._x__x_xx__xx_x__x_xx_._x_xxx_x____x__x_x____xx(__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xxx_xxx_xxxx_____xx, __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.____xx__xx_x_xxxxxxxx_x_);

            // Progress arrives as a fraction and is scaled and truncated to an int percent, so
            // 0.427 becomes 42. Each report publishes the task again and writes the index and
            // percent to the console.
            exporter._x_x__x_x_x_xx___xxxx__(filePath, name, ____xx__x_xxx_xx___xx_x.___xx____xxx_xxx_xxx_x_x, format, 75, false,
                (index, progress) => { task.__x_xxx__xxxxx_x_x_xxxx_ = (int)(progress * 100f); __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(task); Console.WriteLine(______xxx___xxx__xxxx("ÈÛà\u008DÑÃ²¦¢£»\u0081Ì", "\u0088R\u0091,\u000B'") + index + ______xxx___xxx__xxxx("\u0084ÛÓÞ¥´îý", "") + (progress * 100f).ToString(______xxx___xxx__xxxx("\u0099ï", "\u009Ec·\u001Eõ°¶<:¹´ q<÷\\")) + ______xxx___xxx__xxxx("5>", "")); },
                () => { task.____x____x_x___xx__xx___ = WelreLio._xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.Ended; __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__(task); onCompleted?.Invoke(); });
        }

        internal Ixlerio.______xxxx_xx__xx_x____._x__x__x_xxx__xxx_x_ _x__x_x_x_x_xx_____xx_xx()
        {
            return _xxxx_xx__x_x___xx_x__x.___x_xxx_xx_x_xxx___xxxx;
        }

        private static readonly WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger _x_____x_x_xxxx____x____ = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(______xxx___xxx__xxxx("", "ÃOtÑb&~*B"));

        private static bool _x_xx_x__x__xx__xx_x___x = false;

        private static readonly string ____________xx____xxx_xx = ______xxx___xxx__xxxx("\u00AD×(RU%1\u001Aw\u001A\u0011cie\u0016\0RDI*U¬Ð¼²ú\u0098\u0082\u008Füé\u008D³ô\u0086º\u0095Í\u0081)P\"4\u0019f\u0003s]n,\u000C#k\u001B@/K¯°ÑºØÄ\u0081Õçºü²û\u0086ÔÆË¸,Nn;{yP\u0006Dm\u001C~xe\"G7\u0019RàÐïª\u0090Ô\u0099ë\u0091ë¨²®\u0080´À\u009B\u0099(e~{FM\\j\u0012l\u0010btY&C3\u001D®ìÌã§Û\u0080ï\u008Bïð\u0091ú\u0098\u0084Á\u0095§y=m:E\u0015\u0001\n{l\u000E.{;9\u0010F\u0004\u00ADÜ¾¸¥â\u0087÷Ù\u0092\u00A0\u0090¯ï\u009FÄ«ÇÓ?L9]C\u0004VjEt~.s=FG\u0006\u0013ã÷åüÂ×ÒßÌ¤¶¢®¸\u009A\u008A\u009D\u009D*", "\u0092þÓ\u008CN/");

        private static readonly Regex _xx___x_xxx__x___x_x_x__ = new Regex(____________xx____xxx_xx, RegexOptions.Compiled);

        /// <summary>
        /// Static, so it is shared by every instance of the editor. Keys pair a Guid with an int
        /// and values pair a DateTime with an int.
        /// </summary>
        private static Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>> __xx_x______x_xx___x__x_ = new Dictionary<Tuple<Guid, int>, Tuple<DateTime, int>>();

        private readonly static string ___x____xxx_xx__xx___x_x = ______xxx___xxx__xxxx("¬×³Åûüðéá\u009Eà\u008D\u0085\u0083Î±Ú\u009Fb~pD0KI\u0019R/(72-LD(J¬±î»ûå\u0086ôä»ÿ³ø\u0087ÓÇÈ\u0099-aO8Z~Q\u0005E\u0012\u001D}yb\u0003D\u00166SÃÑè®Ü\u0085ô\u0086\u0090ýªÿ¿¡Ê¨¨\u00870v?B\u0010\n\u0017T\u0011%\u000B|\u001E\u0002\u001D\\F\u0006Þ§Ë§³\u009CÍ\u009EÀ\u0080å\u0095\u008B¦×\u0096Û", "á\u0084ö'3\u0080y");

        private static readonly Regex ___x_____x____xxxxxx_ = new Regex(___x____xxx_xx__xx___x_x, RegexOptions.Compiled);

        /// <summary>
        /// Static map from Guid to _____xx____xx_____x_xx__, shared by every instance of the
        /// editor.
        /// </summary>
        private static Dictionary<System.Guid, _____xx____xx_____x_xx__> __xx_x__x__x___x__xx____ = new Dictionary<System.Guid, _____xx____xx_____x_xx__>();

        private static readonly string ____xxx___xxx_x___xx_x = ______xxx___xxx__xxxx("ABWZ!8", "");

        internal enum _x______xxx_xx_xxxxx__x
        {
            _x_x____x________xx__xx_ = 0,
            __x__xx__xx___xx____xxx = 1,
            _xx___x_x__x_x_x_x___x_x = 2,
            _x_x__xxxx___xx_x_xx__ = 3,
        }

        private enum _x_x__x_xx_xx_x______x__
        {
            _xxx___x__x__x = 0,
            __xx_x_x_x__x_x_xx_x_x_ = 1,
            __x___xx__x_xxx__x_xx = 2,
            __xxxxx_x_xxxx____x_x__ = 3,
            _x__xxx___x____xx_x_xx__ = 4,
            _xx_xx_x_xx_x__x_ = 5,
        }

        /// <summary>
        /// Immutable record of a Guid and two floats. Its timestamp is taken in UTC at the moment
        /// of construction.
        /// </summary>
        private class ____x_xxxx______x_x___xx
        {
            public readonly DateTime _x_xxxx_xx_x_x_xxx__xxx = DateTime.UtcNow;
            public readonly Guid _x_x_x_______xxx__x__x_;
            public readonly float _x_xx_xxxx__xx_x_x__xx_;
            public readonly float _x_xx__xx___xx__xxxxxx;

            public ____x_xxxx______x_x___xx(Guid id, float first, float second)
            {
                _x_x_x_______xxx__x__x_ = id;
                _x_xx_xxxx__xx_x_x__xx_ = first;
                _x_xx__xx___xx__xxxxxx = second;
            }
        }

        /// <summary>
        /// Sets an address from a thought. A null thought is ignored, and the short address is used
        /// when no path was found or when forceAddress is true.
        /// </summary>
        public void _____x__xx__x_x_x__xxxxx(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x thought, bool forceAddress)
        {
            if (thought is null) 
                return;

            var path = "";
            if (_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_) 
                path = ___x____xxxx___x____xx__._xx___xx___x_x__xxx_x_(_xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx___xxxx__x_______x_x, _xxxx_xx__x_x___xx_x__x._x___x_____x_____xxx_xx_._xx_x_xx___xxxx__xxxxx__, false);
            // The non-short-circuit | evaluates both operands, which here are plain booleans, so
            // the result is the same as with ||.
            if (string.IsNullOrEmpty(path) | forceAddress)
            {
                _xxxx_xx__x_x___xx_x__x.__xx___x____x_x__xx__(___x_xxxx_x__xxx___xxx_x(thought), out _, false);
                return;
            }

            // The long form wraps the path and the thought's address text in fixed pieces of text,
            // and the out result is discarded.
            _xxxx_xx__x_x___xx_x__x.__xx___x____x_x__xx__(______xxx___xxx__xxxx("h", "\u00AD\u0015)G>¾üáõ\u0085Ã4") + path +
                                      ______xxx___xxx__xxxx("Ü\u00A0", "I;d\u0098L»\u009AS") + __xx___xx_xxxxx__x__x_x(thought) + ______xxx___xxx__xxxx("Ð", "]up¶A¡}"), out _, false);
        }

        /// <summary>
        /// Builds the short address from fixed text, the thought's _x__x________x___x__x___
        /// formatted with the flag true, and the text from __xx___xx_xxxxx__x__x_x.
        /// </summary>
        public string ___x_xxxx_x__xxx___xxx_x(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x thought)
        {
            return ______xxx___xxx__xxxx("c", ",U\u001F\u0097?t") + Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._xxx_____xx____x____x_x.____xxx_xx_xxx__x(thought._x__x________x___x__x___, true) + ______xxx___xxx__xxxx("\u0080Ì", "") + __xx___xx_xxxxx__x__x_x(thought) + ______xxx___xxx__xxxx("®", "");
        }

        public string ___x__x__xxx____xx_(long value)
        {
            // Resolves INativeClientUtilities at each call and passes value straight to it, so the
            // result depends entirely on that service.
            return __x__x____xx__x___x___xx.__xx__x__x____x_____x_x_.___xx_xx_x_xx____x_x_x_<WelreLio._xx__x_x_x_x__x___x__xxx.INativeClientUtilities>().____xx_xxxxxxxx__x___(value);
        }

        /// <summary>
        /// When the thought's BrainId matches the cast object's __xxxxx_x___xx_x____x___, the call
        /// gets null and false. Otherwise it gets a value derived from _x__xxxxx__xx_xxxx_x___ and
        /// true.
        /// </summary>
        private string __xx___xx_xxxxx__x__x_x(WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x thought)
        {
            if (thought.BrainId == ((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx)_x__xxxxx__xx_xxxx_x___).__xxxxx_x___xx_x____x___)
                return ((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx)_x__xxxxx__xx_xxxx_x___)._xxxx_x_x__xx_____xx__(thought, null, false);
            return ((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx)_x__xxxxx__xx_xxxx_x___)._xxxx_x_x__xx_____xx__
                (thought, _xxx__xxxxxxx_x_______x_.___xx__xx__xx__xx___x__x(_x__xxxxx__xx_xxxx_x___), true);
        }
    }
}
