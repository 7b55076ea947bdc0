/*
 * Brings a per-brain search index up to date. The batch method keeps only the sources, attachments
 * and entries that fail a check on their Id and modification ticks. It returns early when nothing
 * changed and nothing was deleted, or when the brain's key is already in a shared key collection.
 * Otherwise it adds that key, reindexes each changed item by removing its id and then re-adding
 * it, and removes each deleted id. It runs the parameterless finishing step once if anything was
 * indexed, and finally awaits a call with the brain key. The single-attachment method reindexes
 * one attachment, subject to the configured mode, and runs the finishing step straight away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio.__x_xxx____x_xxx___xx__x.__x_x_x_x____xxx_x_xxx;

public partial class __xxx_xxxxxxx__xx_x___ : ISearcher, IDisposable
{
    #region Public Methods

    public async Task _xxxx__xx_xxx__xxxx___x_(____x_____xx_x_x_xx___xx brain, List<IAttachmentSource> sources, List<_x__x_xx__x_x_xxx_xx_x> attachments, List<__x___xx_xxxxxx__xx___x_> entries, List<Guid> deletedIds)
    {
        // Each item is passed its Id and ModificationDateTime.Ticks, and only items the check
        // rejects are kept, so items that pass are not reindexed.
        List<IAttachmentSource> changedSources = sources.Where(source => !_xxxxxx_xx_xxxxxxx___x__(source.Id, source.ModificationDateTime.Ticks)).ToList();
        List<_x__x_xx__x_x_xxx_xx_x> changedAttachments = attachments.Where(attachment => !_xxxxxx_xx_xxxxxxx___x__(attachment.Id, attachment.ModificationDateTime.Ticks)).ToList();
        List<__x___xx_xxxxxx__xx___x_> changedEntries = entries.Where(entry => !_xxxxxx_xx_xxxxxxx___x__(entry.Id, entry.ModificationDateTime.Ticks)).ToList();

        // Deleted ids are never filtered, so a non-empty deletedIds alone keeps the batch going.
        if (changedSources.Count == 0 && changedAttachments.Count == 0 && changedEntries.Count == 0 && deletedIds.Count == 0)
        {
            return;
        }

        // If the key is already present, the batch is logged and dropped before the key is added
        // and before the closing awaited call, so none of the lists are processed.
        if (__xxxxx_x____x__x_xx__x_.Contains(brain.__x___xxxx__x_x______x__))
        {
            _x_xx_x__xxxx______x_x_.___x__xx___xxxxxxx_x____(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x($"{__xxx_xxx_x_xx_xxx_x_x__("\u00160\u0012M\u0001\u000BæèäþðÂ\u008CÜÏµ¬®¢¸\u0080Ë\u0097\u0097ua{\u007FxW\u000B[W`%<45\rPQ", "\u0006]X瑥O")}{brain.__x___xxxx__x_x______x__}{__xxx_xxx_x_xx_xxx_x_x__("õ¾\u0086\u0089\u0090\u008Dsb.|h\u0003CB\u0018^*?1:\u0006\u0010P\u0015\u001BìâôºÈÆËÓÅ¡¯ü", "áÎÀd\u0005øü")}"));
            return;
        }

        __xxxxx_x____x__x_xx__x_.__xxxxxxxx_x__x_xx_x_x(brain.__x___xxxx__x_x______x__);

        // Set by every indexed source, attachment and entry, so the finishing step runs once per
        // batch rather than once per item; deletions alone leave it false.
        var indexed = false;


        foreach (var source in changedSources)
        {
            int acFlag = 0;
            int resultFlag = 0;
            IEnumerable<Guid>? relatedIds = null;

            // Only sources of this type look up related ids. A failed lookup is logged and leaves
            // thoughtData null, so the source is still indexed, just with null related ids.
            if (source._xx__xxx_x_xx__x_xxxx__ == _x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.__x___xxx_xx_xx_x_x____)
            {
                _xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx._xxxx__x_xx__x__xx___? thoughtData = null;

                try
                {
                    thoughtData = brain.__xx___xxx______x____x_(source.Id, false, false).Data;
                }
                catch (Exception ex)
                {
                    _x_xx_x__xxxx______x_x_._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x($"{ex.Message}"));
                }

                // Null rather than an empty sequence when no data was loaded.
                relatedIds = thoughtData != null ? thoughtData._x_x_xx__xx_x_xx_xx____.Select(related => related.Id) : null;
            }

            // acFlag and resultFlag start at 0 and are passed by ref; acFlag's value after the
            // call is what the log line reports.
            _xx_xxx_xxxxxxxx__xx_x(brain, source, relatedIds, ref acFlag, ref resultFlag, true, null);
            _x_xxx__x_x__xxx_xx_xx_x++;
            indexed = true;

            _x_xx_x__xxxx______x_x_._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x($"{__xxx_xxx_x_xx_xxx_x_x__("¿\u0093aikSO\\JQO-?+\u001A\u0008\u0002\r\u001E\u0019ñªäèûÇÙÑßâº¿¢¬\u0086\u0089Ó\u008Ejhd7iD_\u0013U4<o9;D\u000F\u0013\rå§çû¼ÁØÐÑÑæ", "È\u000C_Â^ìòVÂ·")}{brain.__x___xxxx__x_x______x__}{__xxx_xxx_x_xx_xxx_x_x__("£´ÞÌÝÙÃÇå¥·àÁ", "h\u009Ba(\u009FßÜ]Úe;ø")}{source.Id}{__xxx_xxx_x_xx_xxx_x_x__("ÛÜAefpT^\u000E{]./kx", "W5ists3\u0004*Æ^")}{source.Name}{__xxx_xxx_x_xx_xxx_x_x__("\u001F\u0018h/9<{", "ùÅ¸¸\u000CIÊ")}{acFlag}{__xxx_xxx_x_xx_xxx_x_x__("", "¹9ïv\u008FäÀ\u001B3ò\u0087(")}"));
        }

        foreach (var item in changedAttachments)
        {
            IAttachmentSource? sourceObj = null;
            // The attachment's SourceType selects how its source is loaded; any other type hits
            // continue, so that attachment is neither removed nor re-added nor counted.
            if (item.SourceType == _x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.__x____xxxx___x_xxx__x_xx)
            {
                sourceObj = brain._x_x__x_xx___x__xx___xxx(item.SourceId, true).Link;
            }
            else
            {
                if (item.SourceType == _x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.__x___xxx_xx_xx_x_x____)
                {
                    sourceObj = brain.____x__xxxxxx___x_xxx(item.SourceId).Thought;
                }
                else
                {
                    continue;
                }
            }

            // ACType falls back to 1 when the source is null or not of that type; entries fall
            // back to 0 instead.
            var acFlag = (sourceObj as _x_x__xxxx_xxxx_____x)?.ACType ?? 1;
            // The id is removed before indexing, so a changed attachment replaces its old index
            // data instead of adding a second copy.
            _x_x___xxxxxx____(item.Id);


            // A null source, or a null value from it, is passed on as an empty string.
            ___x_x___x_x________x(item, brain, sourceObj != null ? sourceObj.__x_xx_x___xxxx_xx_x ?? "" : "", acFlag, __xxxxxxxx_x___xx_xxxx_);
            _x_xxx__x_x__xxx_xx_xx_x++;
            indexed = true;

            _x_xx_x__xxxx______x_x_._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x($"{__xxx_xxx_x_xx_xxx_x_x__("Xv{CU}U6,7%7\u0011\u00150\u0012äëäóï\u0084ÞÂÝ¡³«±ü\u0082\u009E\u0085\u0099cocprW\nEP^2m#:\u0011I\u001F\u0002\n¥ãõºÅÉÛÓ\u009D\u00AD¥ò»\u0092\u0086\u0087\u009BÜ", "~9Ö\u0082\u0018ß")}{brain.__x___xxxx__x_x______x__}{__xxx_xxx_x_xx_xxx_x_x__("0\u0005mGN +';8\n\u001FR\u0010ä½®", "Ëfn}f\u007Fà&")}{item.Id}{__xxx_xxx_x_xx_xxx_x_x__("úû£\u009D\u0084\u0096\u009Dn`quV\t~VS vs", "¦Ìü¤¿è.ó")}{item.Name}{__xxx_xxx_x_xx_xxx_x_x__("Z", "/\u00A0/uæ")}"));
        }

        foreach (var entry in changedEntries)
        {
            IAttachmentSource? entrySourceObj = null;
            // An entry with no SourceId, or with an unmatched source type, is still indexed, with
            // a null source value and acFlag 0.
            if (entry.SourceId.HasValue)
            {
                if (entry.SourceType == __x___xx_xxxxxx__xx___x_.__x_xx__xxx_x_x_xx_xx_xx.__x____xxxx___x_xxx__x_xx)
                {
                    entrySourceObj = brain._x_x__x_xx___x__xx___xxx(entry.SourceId.Value, true).Link;
                }
                else if (entry.SourceType == __x___xx_xxxxxx__xx___x_.__x_xx__xxx_x_x_xx_xx_xx.__x___xxx_xx_xx_x_x____)
                {
                    entrySourceObj = brain.____x__xxxxxx___x_xxx(entry.SourceId.Value).Thought;
                }
            }

            var acFlag = (entrySourceObj as _x_x__xxxx_xxxx_____x)?.ACType ?? 0;
            _x_x___xxxxxx____(entry.Id);

            _x_x_x__xx_xx__x___x_xx(entry, brain.__x_xx__xxxxx__xxxx_xx__._x_______xx___x_x_x__, entrySourceObj != null ? entrySourceObj.__x_xx_x___xxxx_xx_x : null, acFlag);
            _x_xxx__x_x__xxx_xx_xx_x++;
            indexed = true;

            _x_xx_x__xxxx______x_x_._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x($"{__xxx_xxx_x_xx_xxx_x_x__("2ìíõï×ËØÖÝ³¡»¯\u009E\u008C\u008E\u0091\u0092dz/cm@JF\\$g+#9\r\u001EQ\u000C\u0017çù´ìÃÚ\u0090ØË±ì¼¼Á\u008C\u008E\u0082\u0098%e}:CZN_Sd", "·F#ZÇ\u0096a£\u0098\u000BÖ8ÓÈ")}{brain.__x___xxxx__x_x______x__}{__xxx_xxx_x_xx_xxx_x_x__("9>`ZVT5h&2gD", "\u00ADÏKNNaQèû0\u0095ËØt\u0006")}{entry.Id}{__xxx_xxx_x_xx_xxx_x_x__("JK7\u000FåéúµÒÂÇÔ\u0082\u009Fä", "ÄØ5\u0091Þ\u0010¼")}{entry.NameForSearch}{__xxx_xxx_x_xx_xxx_x_x__("ÁÄ", "\u0001Ip)üÜÌC\u00A0\u0017")}"));
        }

        // Deletions only remove ids and do not set indexed.
        foreach (var deletedId in deletedIds)
        {
            _x_x___xxxxxx____(deletedId);
            _x_xx_x__xxxx______x_x_._xx_x_x_xxxx_x_x__x__xxx(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x($"{__xxx_xxx_x_xx_xxx_x_x__(")\t\n\u0010\u0004ÊäåýøÔÄÀÂ\u0081¡µ´µ\u0080\u009EÓ\u0088gd\u007Fa{A\u000CW_--;39D\u000E\u001C\réó÷µèËËÅ\u0098È§¾ô´\u0097\u009DÐ\u0098\u0098&iuoG\tYY\u001E'>23\u000FH", "±jxË\u0006\u0017pü")}{brain.__x___xxxx__x_x______x__}{__xxx_xxx_x_xx_xxx_x_x__("4_\u0085ÜÑÝÇùçÕÔÐÍÊû", "*\n\u0080\u001CNuF")}{deletedId}{__xxx_xxx_x_xx_xxx_x_x__("\u0003", "")}"));
        }


        if (indexed)
        {             
            __xx_x_x__x______x_xx_();
        }


        // Reached on every path that got past the key check, including batches that only deleted
        // ids.
        await _xxxxxxx_x_x__xxxx___x_(brain.__x___xxxx__x_x______x__);
    }

    public async Task UpdateAttachmentIndexAsync(_x__x_xx__x_x_xxx_xx_x attachment, IAttachmentSource source, ____x_____xx_x_x_xx___xx brain)
    {
        // When this flag is set, the single update does nothing at all.
        if (_xxx__xx_xxxx_x___x___x_)
        {
            return;
        }

        // && binds tighter than ||, so this reads None || (Partial && !flag): with mode None
        // nothing is indexed, and with Partial only attachments whose flag is true are indexed.
        if (__xx_x_x__xx_xx__xx__x_x == _x_x_xxx_x____x__xxx___.None || __xx_x_x__xx_xx__xx__x_x == _x_x_xxx_x____x__xxx___.Partial && !attachment.___x___x__x_xxx___x____)
        {
            return;
        }

        // Same default of 1 as the batch path; a null source gives an empty string through ?. and
        // ??.
        var acFlag = (source as _x_x__xxxx_xxxx_____x)?.ACType ?? 1;
        _x_x___xxxxxx____(attachment.Id);
        ___x_x___x_x________x(attachment, brain, source?.__x_xx_x___xxxx_xx_x ?? "", acFlag, __xxxxxxxx_x___xx_xxxx_);
        // Unlike the batch path, the finishing step runs after every single attachment update.
        __xx_x_x__x______x_xx_();
    }

    #endregion Public Methods
}
