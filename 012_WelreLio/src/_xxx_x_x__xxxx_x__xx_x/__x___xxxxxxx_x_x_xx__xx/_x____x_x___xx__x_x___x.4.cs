/*
 * Brings a search index up to date with a brain's sources, attachments and entries, and watches
 * items that stay pending too long. UpdateIndexAsync first filters each input list by its Id and
 * modification ticks. It then processes what is left, one kind at a time, and handles removed ids
 * last. It calls _____xxxx_xxxxx_____xxx once at the end, and only when a source, attachment or
 * entry was processed. IndexEntryAsync does the same work for a single entry, on demand.
 * MonitorPendingItemsAsync runs without end: it stamps pending guids with a first-seen time and
 * hands any guid past the time limit to two handlers.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WelreLio._xxx_x_x__xxxx_x__xx_x.__x___xxxxxxx_x_x_xx__xx;

public partial class _x____x_x___xx__x_x___x : WelreLio._xxx_x_x__xxxx_x__xx_x.__x___xxxxxxx_x_x_xx__xx.ISearcher, IDisposable
{
    private async Task UpdateIndexAsync(List<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.IAttachmentSource> sources, List<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx> attachments, List<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_> entries, WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x brain, List<Guid> removedIds)
    {
        // An item is kept only when _xxx_x__x______x_xx__x returns false for the pair (Id,
        // ModificationDateTime.Ticks). ToList evaluates all three filters before any item is
        // processed, so work done in the loops below cannot change which items were selected.
        List<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.IAttachmentSource> pendingSources = sources.Where((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.IAttachmentSource source) => !_xxx_x__x______x_xx__x(source.Id, source.ModificationDateTime.Ticks)).ToList();
        // Attachments and entries are cast to two interfaces: one supplies Id and the other
        // supplies ModificationDateTime.
        List<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx> pendingAttachments = attachments.Where((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx attachment) => !_xxx_x__x______x_xx__x(((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)attachment).Id, ((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)attachment).ModificationDateTime.Ticks)).ToList();
        List<WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_> pendingEntries = entries.Where((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_ entry) => !_xxx_x__x______x_xx__x(((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)entry).Id, ((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)entry).ModificationDateTime.Ticks)).ToList();
        // This flag is set by the source, attachment and entry loops but not by the removal loop,
        // so a run with only removals skips the final call.
        bool changed = false;
        foreach (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.IAttachmentSource item in pendingSources)
        {
            // Both counters are passed by ref to _xx_xx_x__xxx____x_x_xxx, which fills them; only
            // firstCount appears in the log line afterwards.
            int firstCount = 0;
            int secondCount = 0;
            // This stays null for sources that are not of the Thought type, and the indexing call
            // then receives null in place of a tag list.
            IEnumerable<Guid> directFineTags = null;
            if (item._xx_x____xx__xx_xxxx__x == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_.Thought)
            {
                WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__xx_xx_x_xxxxxx_____xxx thoughtData = null;
                try
                {
                    // If loading the thought data throws, the exception message is logged with
                    // 1300 and thoughtData stays null. The source is still indexed, with null
                    // tags, instead of the whole update being aborted.
                    thoughtData = brain.__xx_x__x__xx_x___x__xx(item.Id, false, false).Data;
                }
                catch (Exception ex)
                {
                    _x____x_x___xx__x_x___x._xx___xx_x_xxxxx_xx__xx.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(ex.Message), 1300);
                }
                // Select is lazy, so the tag Ids are read only when the callee enumerates them.
                directFineTags = ((thoughtData != null) ? thoughtData._x_____x_x___x__xx__x_x_.Select((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ tag) => ((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)tag).Id) : null);
            }
            _xx_xx_x__xxx____x_x_xxx(brain, item, directFineTags, ref firstCount, ref secondCount, true, null);
            // This counter grows by one for each processed source, attachment and entry; removals
            // do not add to it.
            __xx_xxxxxxx_xxxx___xx_++;
            changed = true;
            // The message joins decoded text fragments with the brain value, the item's Id, its
            // Name and firstCount.
            _x____x_x___xx__x_x___x._xx___xx_x_xxxxx_xx__xx._x__xxx_xx_______x_xxxx_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(string.Concat(_x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("KgtrflBG_&:&\"$'\u0003\u0017\u001AëâüµéÓÎÐÌÚ¢í§´\u0097\u009B\u0093\u0092Þreuo\u0002^QD\u001E*9'z\u000E\u000EO\u0012\u001Cðî²ðÎ\u0087ÌÇÝª¤ñ", "\u0006Çü7vGÕî_?"), $"{brain.___x___xxxx___xx_xx____}", _x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("«ÅÒ×ÑÐßòÇÙ×ÏÏ\"i¢\u009b\u009e\u0081§\u00ad§\u00adÅÊËÄ\\]_X![bb\\Ö\u0093\u0093±²¸ªÂÄÎ\u001b`.NPF\006\004", "û¦8q\u0015"), $"{item.Id}", _x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("áèçË\u0095Â¥7ýûþüXSPHWLIIJÿ½·Ì±ëèòì\u0085KGPZUQ`!R\u0015SWADNDF^ÃÁÃË×Õ×Ù\t\r\u0019May\u00133$", "¯³ÈÄÞÂíàÑ×Ý5016äêå×â"), item.Name, _x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("óÄ¼\u009B\u008Di(", "92ã\u008Eã×±\u0086dí\u000C"), $"{firstCount}", _x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("e-'.\0\u000B\u0007\u001B\u0018êÿá·", "ùóááÑÕÙÑÏÞ±çû\u0005ûúá±³õÄÚÅç,RV~Öòá"))), 1313);
        }

        foreach (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx attachment in pendingAttachments)
        {
            WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.IAttachmentSource thought = null;
            // Hyperlink attachments are resolved through the link lookup. Thought attachments use
            // the thought lookup.
            if (attachment.SourceType == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_.Hyperlink)
            {
                thought = brain.__xx_x_x_x_xx___xx_xx_x_(attachment.SourceId, true).Link;
            }
            else
            {
                // Any other SourceType skips the attachment entirely: it is not indexed, counted
                // or logged, and changed is not set.
                if (attachment.SourceType != WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_.Thought)
                {
                    continue;
                }
                thought = brain._x__xxx_x_x__x_xxxx_xx_(attachment.SourceId).Thought;
            }
            // When the resolved source is null or is not the thought type, acType falls back to 1.
            // The entry path below falls back to 0 instead.
            int acType = ((thought as WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___)?.ACType ?? 1);
            // The same method that handles removed ids is called for this Id before the attachment
            // is indexed again.
            ___xxx_______xx_xxx___x(((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)attachment).Id);
            // When thought or its property is null, an empty string is passed, so the callee never
            // receives null here.
            _x_x_x__x_x_x_xx__x___x(attachment, brain, thought?.__xxxx_xx_xxxx__xx__x_ ?? "", acType, _x__x___xxx_x__x);
            __xx_xxxxxxx_xxxx___xx_++;
            changed = true;
            _x____x_x___xx__x_x___x._xx___xx_x_xxxxx_xx__xx._x__xxx_xx_______x_xxxx_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(string.Concat(_x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("<\u0012çïéÑñÒÈÓÉ«½©\u0094¶\u0080\u008F\u0098\u009Fp)egzDXV^a);\"<\u0007\u0003\u001F\u001Cîó®áôÂÞ\u0091ÏÞµí»®\u0096É\u009F\u0091Þbl`~\u0002@^\u0017\\7-:4A", "w\u009EÅ\u0099ò"), $"{brain.___x___xxxx___xx_xx____}", _x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("©·¶¨§¬¡¢“ç´ß¹øúÔÞ¼\u009CÖ\u00882 *0*;(5,0GFJMKGUM__\\ZpnxfgË\u008E\u0094ü÷ë÷úó§©­¥\u001b+\036$(\030 *\026>>BÅÊÄÔË¢·¶¾ÂÍè\u001d-\033\005 k\u0081~¿­±¡¨ìöïúÿþìîô,ü\u0006\b\u000f\b\022~à¦F\u00870FOI5ÃËäÒ÷ÍòöÜ¸¸Ú\032-\025è\u000eÔåÏßÞ2)8$«­­ªß³Û°­FG/@", ""), $"{((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)attachment).Id}", _x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("ÂÓ»v}qtvHI]Na\u0006.;8^K", "¿\u007FZSQ¼x\u0003"), attachment.Name, _x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("\u0081", "½ÄÞN\u0093d¨%\u0016"))), 1338);
        }

        foreach (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_ entry in pendingEntries)
        {
            WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.IAttachmentSource link = null;
            // An entry without a SourceId, or with any other SourceType, leaves link null. Unlike
            // an unknown attachment, it is still indexed, with acType 0 and a null value.
            if (entry.SourceId.HasValue)
            {
                if (entry.SourceType == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_.__x_xx_x__x_x__xxxxx____.Attachment)
                {
                    link = brain.__xx_x_x_x_xx___xx_xx_x_(entry.SourceId.Value, true).Link;
                }
                else if (entry.SourceType == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_.__x_xx_x__x_x__xxxxx____.Thought)
                {
                    link = brain._x__xxx_x_x__x_xxxx_xx_(entry.SourceId.Value).Thought;
                }
            }
            int acType = ((link as WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___)?.ACType ?? 0);
            ___xxx_______xx_xxx___x(((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)entry).Id);
            // Unlike the attachment path, this may pass null when link is null, because no ""
            // fallback is applied.
            ______xxxx_xxx_x____x_(entry, brain._xxxx____x__x_xxx_x_x__._xx___x__xxx__xx, link?.__xxxx_xx_xxxx__xx__x_, acType);
            __xx_xxxxxxx_xxxx___xx_++;
            changed = true;
            _x____x_x___xx__x_x___x._xx___xx_x_xxxxx_xx__xx._x__xxx_xx_______x_xxxx_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(string.Concat(_x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("IijpdjDE]X4$ \"!\u0001\u0015\u0014\u0015àþ³ïÑÌÎÂØ\u00A0ë·¯\u0085\u0089\u009AÕ\u0088ljf9WF]\u0015S6>q79F\t\u0015\u000Fç©ùù¾ÇÞÒÓ¯è", "@zÄ\u0080\u0019Ôf"), $"{brain.___x___xxxx___xx_xx____}", _x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("\u000B\u000CvL$&;v4\0QR", "b\u00818\t\u000B"), $"{((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)entry).Id}", _x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("¤©¥ąƽǾ\u009csû´¸·ØÞÙÏÊÑÔLG;8774ʉͼҢўрЮ*(#$8W]]۴߿޾־Ҿտɼ̸ݺ³Ď¾[:0YJLGFDҌ׺ѷԻ8]d`\034\036eYXņÄučÈÇËï߳ڕ6@OIGOAIN¿öü³¯¯ÿüû×¹´¿æÖÎáããÞÛÛÙ055ޭ³­%p?KQ¹ÏϾּԷ׫/½Ù¶{y\b(?'Gï\r(3Oä÷ø\u008cԀǣǣǟûðé\036 !ܳ¹Ûñ§ÊÜ´ı\n", "Ú\u00AD!úq¡Ù"), entry.NameForSearch, _x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("\r\u0018", ""))), 1362);
        }

        // Removed ids are handled after all additions: each goes through the same removal method
        // and gets its own log line.
        foreach (Guid removedId in removedIds)
        {
            ___xxx_______xx_xxx___x(removedId);
            _x____x_x___xx__x_x___x._xx___xx_x_xxxxx_xx__xx._x__xxx_xx_______x_xxxx_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(string.Concat(_x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("\r%6<\u0018.\0\u0001\u0019äøøìæåÅÑØ©¬¢÷¬\u0080\u0081\u009C\u008Cgm0s{IIG_%h*8)\r\u001F\u000BYôïïá¼ÔËÂ\u0098Ð³¹ô´\u0084É\u0094\u0096\u008Ac-}u\u0002KBVW+l", "'>\u0088VÉþ\u009DÌ"), $"{brain.___x___xxxx___xx_xx____}", _x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("Ѹ̽ҳ㔨Ѹ⴦ĥ¥ãõȻÎ×æ×", "ÊM6\u0086wâ\u0084"), $"{removedId}", _x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("%", ""))), 1368);
        }

        if (changed)
        {
            // This runs once per batch, after all four loops, rather than once per item.
            _____xxxx_xxxxx_____xxx();
        }
    }

    private async Task IndexEntryAsync(WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x brain, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.IAttachmentSource source, WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_ entry)
    {
        // Nothing happens unless the flag is set and the brain, its member and that member's value
        // are all non-null. A null brain short-circuits through ?. and the method returns
        // silently.
        if (__x___x_xx__x_x____xxx && brain?._xxxx____x__x_xxx_x_x__?._xx___x__xxx__xx != null)
        {
            // The type pattern gives 0 when the source is null or not the thought type, matching
            // the batch entry path.
            int acType = ((source is WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ thought) ? thought.ACType : 0);
            ___xxx_______xx_xxx___x(((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)entry).Id);
            ______xxxx_xxx_x____x_(entry, brain._xxxx____x__x_xxx_x_x__._xx___x__xxx__xx, source?.__xxxx_xx_xxxx__xx__x_, acType);
            // Unlike the batch method, this calls _____xxxx_xxxxx_____xxx after every single
            // entry.
            _____xxxx_xxxxx_____xxx();
        }
    }

    private async Task MonitorPendingItemsAsync()
    {
        // The loop has no exit condition, so only an exception ends the task.
        while (true)
        {
            // On the first pass that sees a guid, it only records a first-seen time; later passes
            // compare that time with the clock. With a 120 s sleep between passes, a guid is
            // caught up to about 120 s plus the pass time after it crosses the limit.
            foreach (Guid guid in ___x_x___xxx__xx_xxx_x_)
            {
                if (____x__xx__x_x__xxx__.TryGetValue(guid, out DateTime firstSeen))
                {
                    // The comparison is strictly greater than the limit, so an age exactly equal
                    // to it waits for the next pass.
                    if (DateTime.UtcNow - firstSeen > _xxx_xx___xx_xx__xxxxx__)
                    {
                        // The warning is built from decoded fragments, the time limit and the
                        // guid.
                        _x____x_x___xx__x_x___x._xx___xx_x_xxxxx_xx__xx._x_xxx_xx__xxx______x__(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(string.Concat(_x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("4î¨æøùÁÓ\u0092É²¨©§¹\u0090\u0099Ñ\u0091n'", "#P\u0094rÞfÚ\u009Eî5vT}î"), $"{_xxx_xx___xx_xx__xxxxx__}", _x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("Ư¥\u0096Árè\u009eÆ´¸¿²þ¸±³,ĖÌÌΗĠ,#U\u0087¾Õ¾Þ¾֘ǿK4O[cf@!C\u000fÎ´¡ÚÍÇÛāϋ\036!6&8B),2,2#&then", "¦\tSèÁC"), $"{guid}", _x____x_x___xx__x_x___x.__xx_xx___x_xx_x_xxxx_x("\u0087ÏÆ\u009C°¾¤»´È", "³ÁÚWØY8ÐÖ"))), 1966);
                        // An expired guid goes to this handler first and then to
                        // _x___x_xxx__x_x_xx_x_xxx; the first-seen entry is not removed here.
                        _x_x_____x_x__xx_x_xxxx_(guid);
                        _xxx____x____x__x__x._x___x_xxx__x_x_xx_x_xxx(guid);
                    }
                }
                else
                {
                    // TryAdd does not overwrite an existing time, so the first recorded timestamp
                    // is kept.
                    ____x__xx__x_x__xxx__.TryAdd(guid, DateTime.UtcNow);
                }
            }
            // This runs once after each full pass over the pending guids, before the sleep.
            _xx_x____x_x___x__x__xx();
            // 120000 ms is two minutes between passes.
            await Task.Delay(120000);
        }
    }
}
