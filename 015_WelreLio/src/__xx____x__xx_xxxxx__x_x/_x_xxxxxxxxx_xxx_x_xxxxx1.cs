/*
 * Holds four writers, one per target, which CreateAsync calls with the file name without extension
 * and the full path. CreateVisualization lays out MainDocument with the current style, zoom and
 * include setting, and tracks its progress through a job that it reports on each step and on
 * completion. ExportDirectory writes the thoughts and their resources into the folder of the path.
 * ExportFile and ExportText write the preview text as UTF-8.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public partial class _x_xxxxxxxxx_xxx_x_xxxxx
    {
        internal void CreateVisualization(String name, String path)
        {
            // The layout is built from MainDocument and takes the main view's value and the
            // current theme setting.
            var layout = Ixlerio.______xxxx_xx__xx_x____._xx_xxxxx__x_xxx_xx_xx_._x_x_xx__x_xxx__________ ( MainDocument );
            ((Ixlerio.______xxxx_xx__xx_x____._xx____xxx__xx__x_x_x)layout).__x_xxxx__x____xx_x_x_ = _mainView.__x__xx_xxxxxx__xx___x_.__x_xxxx__x____xx_x_x_;
            ((Ixlerio.______xxxx_xx__xx_x____._xx____xxx__xx__x_x_x)layout).__x___xxxxxx____x__xx___ (_context, __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x___xx__x_xx___xx_x___);

            // The job starts in the Running state and is reported before layout begins.
            var job = WelreLio._xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx.____xx____x__xx__x_x__x_ (WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(Decode ( "ß÷ëÃÞñß«½¿¥ð\u00A0\u0094\u0083\u0095p}yyyuHU" , "" ), 0, false), ((WelreLio._xx__x_x_x_x__x___x__xxx._xxxx__xx_xx___x__x_xxx)_brain).________xxxxxxxxxx_x_x__, WelreLio._xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.Running, WelreLio._xxxxx_xx____x__xx_x_x_._xxxxx_x_xx_x__x__xx____.Export);
            __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__ (job);

            var style = Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._x__x_xx__xx_x__x_xx_._x_xxx_x____x__x_x____xx(__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xxx_xxx_xxxx_____xx, __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.____xx__xx_x_xxxxxxxx_x_);

            layout._x_x__x_x_x_xx___xxxx__ (path, name, ____xx__x_xxx_xx___xx_x.___xx____xxx_xxx_xxx_x_x, style, _mainView.__x__xx_xxxxxx__xx___x_._xx_xxxxxx________x_xxx_, __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xxxx____x_x_x_x__,
                delegate (int step, float fraction)
                {
                    // Turns the 0 to 1 fraction into a percentage: 0.42 gives 42, and the cast
                    // truncates, so 0.999 gives 99.
                    job.__x_xxx__xxxxx_x_x_xxxx_ = (int)(fraction * 100f);
                    __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__ (job);
                    Console.WriteLine (Decode ( "" , "ý\u0006È\u0089$\u0006åSÀ'\u001E6w×J¿+U³" ) + $"{step}" + Decode ( "v-\u0005\u000C\u0017\n\u00A0¯" , "à<>ú" ) + (fraction * 100f).ToString (Decode ( "\u0012R" , "\u0094l`úR4¾<è" )) + Decode ( "\u0018m" , "ù¹a(vYµØW" ));
                },
                delegate
                {
                    // On completion the job is marked Completed and reported again; only then is
                    // the written path passed on.
                    job.____x____x_x___xx__xx___ = WelreLio._xxxxx_xx____x__xx_x_x_.____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.Completed;
                    __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x__xx____x______x__xx__ (job);
                    _xxx__xxxxxxx_x_______x_._x__x____x_xx_xxxx_xxx_x (path);
                });
        }

        internal void ExportDirectory(String name, String path)
        {
            String directory = Path.GetDirectoryName (path);
            // Builds one item per thought, each with Markdown and the All option.
            var items = new List<WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.____x____xxxx___x_____x_> ();
            foreach (Guid thoughtId in _thoughtIds)
            {
                items.Add (new WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.____x____xxxx___x_____x_ (thoughtId, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.Markdown, WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.___xx_x_x_xx_______x__x.All));
            }
            // Files and resources are both collected for the folder that contains the path, and
            // the document writes them together with its main file.
            var files = _xx_xx_x_xxxx____x_x__._x____xx_x__xxxxxx___x_x (_brain, false, _mainView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_, items, directory);
            var resources = _xx_xx_x_xxxx____x_x__.____xxxx_xxxx__x___x__x_ (_mainView.__x__xx_xxxxxx__xx___x_.__x_xxx_____xxxx_xx_xxxx._x_____xx_x__x__x_xxxx, _brain, MainDocument, directory);
            MainDocument.__xxxx____x_x____xxxx_x_ (path, name, _mainView.__x__xx_xxxxxx__xx___x_.___x_xxx_xx_x_xxx___xxxx, resources, files);
            _xxx__xxxxxxx_x_______x_.___x___xxxxx__x_xxxx___x (Decode ( "|HDJ\u000C\u0012k" , "fI\u0080éáÁ\u009F`£z" ) + path, true);
        }

        internal void ExportFile(String name, String path)
        {
            String text = _previewView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_.__x___xxxxx_xx_x__xxx (_previewView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_._xx__x_xxxx_x_x_xxx__x_);
            // UTF8Encoding(true) writes a byte order mark at the start of the file.
            File.WriteAllText (path, text, new UTF8Encoding (true));
            _xxx__xxxxxxx_x_______x_._x__x____x_xx_xxxx_xxx_x (path);
        }

        internal void ExportText(String name, String path)
        {
            String text = _previewView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_.__x___xxxxx_xx_x__xxx (_previewView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_._xx__x_xxxx_x_x_xxx__x_);
            // Same steps as ExportFile. For this target the preview text was already converted in
            // UpdateTarget, and it is written with a byte order mark.
            File.WriteAllText (path, text, new UTF8Encoding (true));
            _xxx__xxxxxxx_x_______x_._x__x____x_xx_xxxx_xxx_x (path);
        }
    }
}
