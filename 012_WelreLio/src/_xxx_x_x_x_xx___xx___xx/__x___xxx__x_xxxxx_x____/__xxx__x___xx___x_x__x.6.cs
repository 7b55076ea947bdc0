/*
 * Holds the per-item indexing step, a filter for indexing thoughts, and a restore routine for a
 * Lucene index backup. hn looks up which keys link to an item and passes the item, those keys and
 * the shared counters held by reference to a call on hl.he.hc. It then sends progress at most
 * about every 500 ms and runs a heavier step roughly once a minute. IndexThoughtAsync skips
 * thoughts according to the indexing mode. RestoreIndexAsync checks a backup folder and then
 * replaces the live index folder with the backup's files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio.____xx_x_xxxxx_xxxxx___;

namespace WelreLio._xxx_x_x_x_xx___xx___xx.__x___xxx__x_xxxxx_x____;

public partial class __xxx__x___xx___x_x__x
{
    private sealed partial class z
    {
        internal void hn(_xxxx_____xx____xxx escapedWordsCurrentThought)
        {
            // This is a reverse lookup that yields every key whose list contains this Id. For
            // example, {A:[x,y], B:[z]} with Id x yields only A. The query is lazy, so it runs
            // only when the callee enumerates it.
            IEnumerable<Guid> linkedIds = ____xxx____xx_x__xx____x.Where((KeyValuePair<Guid, List<Guid>> entry)=> entry.Value.Contains(escapedWordsCurrentThought.Id)).Select((KeyValuePair<Guid, List<Guid>> entry)=> entry.Key);
            hl.he.hc._x_xx_x_xxx_xx_______xxx(hl.he.__xx__x_x___x_xx______x, escapedWordsCurrentThought, linkedIds, ref hl.__xx___x_x_x_x_x____x__, ref hl.__xx_xx__________x_x__xx, false, hl.hh);
            // This count of processed items feeds both the progress branch and the periodic branch
            // below.
            hl._x__xxx___x___xx_xxx__xx++;
            // The stopwatch is passed by ref, so the callee may reset or replace it. Unlike the
            // 60-second branch, nothing here restarts it.
            if (hl.__xxx__xxxx_x_x_xxx___.ElapsedMilliseconds > 500)
            {
                hl.he.hc.___xxx__xxxx__xxxx__xxx_(hl.he.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__, hl.he.____xxxx__xxx_xx__x_xxx_, hl.he._xxxxx_x_xxxxx___xx___x_, hl._x__xxx___x___xx_xxx__xx, hl.__x_xxx_x__xxxx__xxxx__, hl.__xx___x_x_x_x_x____x__, ref hl.__xxx__xxxx_x_x_xxx___);
            }
            // After more than 60000 ms, three calls run with this item's Id and the current
            // counts. The stopwatch is then restarted, so this branch repeats about once a minute.
            if (hl.__xxx__xxxxx__xxxxx__x.ElapsedMilliseconds > 60000)
            {
                hl.he.hc.___xxx_xx_x_xx__x_xxx_x_();
                hl.he._xx___x__xx_xxx____xxx_x.__x___xx__x_x_x_x__x_x_x(hl.____xxxx_xxx___xx___x_xx, escapedWordsCurrentThought.Id, hl._x__xxx___x___xx_xxx__xx, Guid.Empty, hl.__x_xxx_x__xxxx__xxxx__, Guid.Empty, hl.__xx_xx__________x_x__xx, hl.__xx___x_x_x_x_x____x__);
                hl.he.hc.__xxx__x_x_____xx______.__xxx_xx_x_x_x_x__x_xxx(hl.he.__xx__x_x___x_xx______x.__xx_xx_xxxxx___xx_xxx__, hl.he.__xx__x_x___x_xx______x._xxxxxx_x__xxxxxxxx_xxx_._xxx_x_xxx_xxxxx, hl.he._xx___x__xx_xxx____xxx_x._x_x_xx_xxx_xxx__xx__x());
                hl.__xxx__xxxxx__xxxxx__x.Restart();
            }
        }
    }
    private sealed class aa
    {
        public _xxxx_____xx____xxx escapedWordsCurrentThought;
        public aa()
        {
        }

        /// <summary>
        /// This is the same containment test as the lambda in hn. The field must be set first, or
        /// reading its Id throws.
        /// </summary>
        internal bool ho(KeyValuePair<Guid, List<Guid>> entry)
        {
            return entry.Value.Contains(escapedWordsCurrentThought.Id);
        }
    }

    private async Task IndexThoughtAsync(__xx___xxxx__xx__xxxxxx thought, IAttachmentSource attachment, _xxx__xxx__x____x____x__ context)
    {
        if (__xx_xx__x___xxx_xx_xx__)
        {
            return;
        }
        // && binds tighter than ||, so a thought is skipped when the mode is None, or when the
        // mode is Restricted and the thought lacks the flag. Any other mode lets every thought
        // through.
        if (_______xx__xx_xx___x__ == ______xx_xxxxx_x____x__x.None || _______xx__xx_xx___x__ == ______xx_xxxxx_x____x__x.Restricted && !thought._xx__x____x__xxxxx__xx_)
        {
            return;
        }
        // Any attachment that is not this type, including null, gets type 1.
        int attachmentType = (attachment as _xxxx_____xx____xxx)?.ACType ?? 1;
        _xx___x_xx_xxxx___xx___x(thought.Id);
        // A null attachment contributes an empty string.
        ___x_x_xx__xx_xxx_xxx__x(thought, context, attachment?.___x__xx____xxxxx_xxxx ?? "", attachmentType, ___xx_xxx__x_____x____x);
        _xx_xxx______x_x_x_xxxxx();
    }

    private async Task<bool> RestoreIndexAsync(string backupPath)
    {
        try
        {
            if (!Directory.Exists(backupPath))
            {
                _xxx____xx__xxx_xxxx__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__x_xx_xxx____x_x("OcjpT\rF^1=?%7\u000B\u000BS\u0013ïìêî½ÂÙÝÔà¥¯¶·\u0096\u009AßØTok5~BIZMOf)=)\u0007\n\u0004\u0018\u000Cü¬÷õÄÛ\u008FØÒ°ë·¡\u0089\u0094\u009AÛ", ""), Array.Empty<object>()), 2913);
                return false;
            }
            // A backup containing this file is rejected before the index is opened.
            if (File.Exists(Path.Combine(backupPath, _xxx______x_x__xxx__xx__)))
            {
                _xxx____xx__xxx_xxxx__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__x_xx_xxx____x_x("ÑéÐÆÂ\u0097Ì\u00A0¿§µ\u0093\u0081\u0081\u0091Ýlbw\u007FY\u0008IDR)k08\u0003\u000C\u001B\u0005R£Þùý¿ÄÌ×Ð·¹ð³·\u0097\u0089\u0090\u008Em{i7}JBG[(&<v<\nK\u001B\u0017ãèãåðÆÞÔ\u0098Ý§®¿®\u0092É\u0099\u0099\u009AonuoM[\u0010QW))}", ""), Array.Empty<object>()), 2919);
                return false;
            }
            // Opening the reader checks that the folder holds a readable Lucene index. A folder
            // with no index makes Open throw, and the catch turns that into false.
            using (Lucene.Net.Store.FSDirectory backupDirectory = Lucene.Net.Store.FSDirectory.Open(backupPath))
            using (Lucene.Net.Index.DirectoryReader reader = Lucene.Net.Index.DirectoryReader.Open(backupDirectory))
            {
                if (reader == null)
                {
                    _xxx____xx__xxx_xxxx__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__x_xx_xxx____x_x("SoVD@\u00192\"=!3\u0011\u0003\u001F\u001F_ïãðþÚ\u0089ÖÅÑ¨ì±»\u0082\u0083\u009A\u0086Ó%O|oML\u000FXR0k1+\u0005\u0006\u001A\u0010\\êäõýç\u0086ßÑÚ¦¬¢ù", ""), Array.Empty<object>()), 2926);
                    return false;
                }
                // An empty index is rejected, so the live index is never replaced with one that
                // has no documents.
                if (reader.NumDocs == 0)
                {
                    _xxx____xx__xxx_xxxx__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__x_xx_xxx____x_x("RlWCA\u001A3-<\"2\u0016\u0002\u001C\u001E\u00A0îàñùÛ\u008A×ÊÐ«í¶º\u0081\u0082\u0085\u0087Ð&Y|~\u0002KQTU0<s>\u0008\u001A\n\u0015\tëùë¹ÉÔ\u008EÐÑ³¾¨ö", "ù\u008DP?)Ï"), Array.Empty<object>()), 2931);
                    return false;
                }
                // The target is deleted recursively only after every check has passed. Because it
                // is then recreated empty, File.Copy never meets an existing file.
                if (Directory.Exists(__x_xxx_xx_x_xx_xx____x_))
                {
                    Directory.Delete(__x_xxx_xx_x_xx_xx____x_, true);
                }
                Directory.CreateDirectory(__x_xxx_xx_x_xx_xx____x_);
                // Only top-level files are copied, and subfolders are ignored.
                foreach (string file in Directory.GetFiles(backupPath))
                {
                    // One file name is left out, matched case-insensitively.
                    if (!string.Equals(Path.GetFileName(file), _x___xx__x_xx_xxx____x_x("", "\u0019S(1"), StringComparison.InvariantCultureIgnoreCase))
                    {
                        File.Copy(file, Path.Combine(__x_xxx_xx_x_xx_xx____x_, Path.GetFileName(file)));
                    }
                }
            }
            // This call runs only after every file has been copied.
            __x_x_x___x_x___x_x(_xxx_____xxx_xxxxxx_x__x);
            return true;
        }
        catch (Exception ex)
        {
            // Any exception, including one from the delete or a copy, is logged with its text and
            // gives false. A failure partway through the copy leaves the target partly filled.
            _xxx____xx__xxx_xxxx__xx.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_x___xx__x_xx_xxx____x_x("àÞÁÕ³è½³®\u0090\u0084\u0080\u0090oo/\u007Fs@NJ\u0019&5!8|\u0001\u000B\u0012\u0013\nö£´ÞÚÊÕÇÊ¬£½àÁ", "ü*û\u0082çm¹") + ex, Array.Empty<object>()), 2962);
            return false;
        }
    }
}
