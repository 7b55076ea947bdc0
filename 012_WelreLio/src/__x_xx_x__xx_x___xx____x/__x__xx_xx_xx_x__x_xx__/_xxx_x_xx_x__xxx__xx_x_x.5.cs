/*
 * Keeps an index in step with attachment sources, attachments and entries. SyncIndexAsync handles
 * only the items whose id and modification ticks fail the ___xx_x__xx___x_xxxx__x_ check. For each
 * one it passes the id to _x__xxxxxx_xx_xx_xx_x__, makes the call that takes the item itself and
 * bumps the shared counter __xxxx_x____xxxx_xxxx_x. It ends with _xxxxxxxx__xxx_xx__xxx_x, which
 * RefreshAttachmentAsync also calls after handling a single entry. WatchExpiredEntriesAsync polls
 * forever and acts on ids that stay in __x_x_xx__x_x_xx__xxx___ for longer than
 * _x__xxx__xx___x_x__x_xx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.garvabex._x____x___x__x__xx_xx__;

namespace WelreLio.__x_xx_x__xx_x___xx____x.__x__xx_xx_xx_x__x_xx__
{
    public partial class _xxx_x_xx_x__xxx__xx_x_x : ISearcher, IDisposable
    {
        private async Task RefreshAttachmentAsync(WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_ context, IAttachmentSource source, _x_x_x_x___x_x_x__xxx_xx attachment)
        {
            // Nothing happens unless _xx_xx__x_x__x___xxxx__ is true and __xx_x_xx_x_xxxxxxxx__x_
            // is non-null; because of the null-conditional, a null context takes the same early
            // return.
            if (!_xx_xx__x_x__x___xxxx__ || context?.__xx_x_xx_x_xxxxxxxx__x_ == null)
            {
                return;
            }
            // A source that is null or not a _xxxx__xxx__xxxxxxx_x gives type 0, and a null source
            // also sends a null third argument below.
            int acType = (source as _xxxx__xxx__xxxxxxx_x)?.ACType ?? 0;
            _x__xxxxxx_xx_xx_xx_x__(((__x__x_x_xx_xx_x_x___)attachment).Id);
            _xxxxx_xx_xxx__xxx_x_x(attachment, context.__xx_x_xx_x_xxxxxxxx__x_.__xx___xx_x___x_xx___xxx, source?.___xx_xxxxx_xx_x_xxxx_x_, acType);
            // This runs after the single entry, just as SyncIndexAsync runs it after its batch.
            _xxxxxxxx__xxx_xx__xxx_x();
        }

        private async Task SyncIndexAsync(List<IAttachmentSource> sources, List<____x_______xxx_x_x__xxx> attachments, List<_x_x_x_x___x_x_x__xxx_xx> entries, WelreLio.___xx__xxx____xx_xxx___._x____xx_x_xx_xx_xxx_xx_ context, List<Guid> removedIds)
        {
            // Each of the three filters keeps only the items for which ___xx_x__xx___x_xxxx__x_
            // returns false for their id and modification ticks, so an item that passes that check
            // is not touched again.
            List<IAttachmentSource> sourcesToUpdate = sources.Where((IAttachmentSource source) => !___xx_x__xx___x_xxxx__x_(source.Id, source.ModificationDateTime.Ticks)).ToList();
            List<____x_______xxx_x_x__xxx> attachmentsToUpdate = attachments.Where((____x_______xxx_x_x__xxx attachment) => !___xx_x__xx___x_xxxx__x_(((__x__x_x_xx_xx_x_x___)attachment).Id, ((_x___x__xxx_xx_x____xx__)attachment).ModificationDateTime.Ticks)).ToList();
            List<_x_x_x_x___x_x_x__xxx_xx> entriesToUpdate = entries.Where((_x_x_x_x___x_x_x__xxx_xx entry) => !___xx_x__xx___x_xxxx__x_(((__x__x_x_xx_xx_x_x___)entry).Id, ((_x___x__xxx_xx_x____xx__)entry).ModificationDateTime.Ticks)).ToList();
            // Any processed source, attachment or entry sets this; removals alone leave it false,
            // so the closing call is skipped when ids were only removed.
            bool indexed = false;
            foreach (IAttachmentSource source in sourcesToUpdate)
            {
                int attributeType = 0;
                int groupIndex = 0;
                IEnumerable<Guid> relatedIds = null;
                // Only sources of this type look up related ids; all others pass null.
                if (source._xx_xxxxx_xxxxx_xxxxx_x == ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.____x_xx___xx_xx_xxx_x_x)
                {
                    __xxx_x_____x___x__xx_xx._x________xx_xx_____x___ data = null;
                    try
                    {
                        data = context._________x__xxx_xx____x(source.Id, false, false).Data;
                    }
                    catch (Exception ex)
                    {
                        // A failed lookup is reported with its message and code 1156. The source
                        // is still processed, with data left null, so the related ids stay null.
                        ____xxx____x_xx___xxxx_x.__xxx__xx_x____xx__x_xx(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(ex.Message), 1156);
                    }
                    // Select is deferred, so the ids are read only when the callee enumerates
                    // them.
                    relatedIds = data?.__xxxx_xxxxx_xxx_x_x___x.Select((_xxxx__xxx__xxxxxxx_x thought) => ((__x__x_x_xx_xx_x_x___)thought).Id);
                }
                // attributeType and groupIndex start at 0 and come back through ref; attributeType
                // then appears in the report.
                _xxx_x___x__x_xx____x_(context, source, relatedIds, ref attributeType, ref groupIndex, true, null);
                // This goes up once for each item processed by any of the three loops.
                __xxxx_x____xxxx_xxxx_x = __xxxx_x____xxxx_xxxx_x + 1L;
                indexed = true;
                ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x($"{_x___xx_x_xx_x__xxx_xx("", "")}{context._______x__xxx__xx_x_x__}{_x___xx_x_xx_x__xxx_xx("P¥ÉýîÈÜÖ\u0096Ô\u00A0ñò", "KþäO\u0080\u009D]°")}{source.Id}{_x___xx_x_xx_x__xxx_xx("", "")}{source.Name}{_x___xx_x_xx_x__xxx_xx("ÄÑ¯isf5", "\u0016\u0013HyyM¢Àráx°vmÌ")}{attributeType}{_x___xx_x_xx_x__xxx_xx("", "Í³\n0z")}"), 1169);
            }
            foreach (____x_______xxx_x_x__xxx attachment in attachmentsToUpdate)
            {
                IAttachmentSource owner;
                // Only these two source types have an owner to look up. Any other attachment is
                // skipped without a counter change and without setting the flag.
                if (attachment.SourceType == ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.__x_xx___xxx_x_xx__x__xx)
                {
                    owner = context.__xx_x_xx__x__x_xx_x____(attachment.SourceId, true).Link;
                }
                else
                {
                    if (attachment.SourceType != ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.____x_xx___xx_xx_xxx_x_x)
                    {
                        continue;
                    }
                    owner = context.___x_xxxx____x_x_xxx_xx(attachment.SourceId).Thought;
                }
                // Unlike sources and entries, an attachment whose owner is not a
                // _xxxx__xxx__xxxxxxx_x defaults to type 1. A missing owner value also becomes an
                // empty string instead of null.
                int acType = (owner as _xxxx__xxx__xxxxxxx_x)?.ACType ?? 1;
                _x__xxxxxx_xx_xx_xx_x__(((__x__x_x_xx_xx_x_x___)attachment).Id);
                ____xx_x_x___xxxxx__xx__(attachment, context, owner?.___xx_xxxxx_xx_x_xxxx_x_ ?? "", acType, __xxx__x_____x_xx__xx__);
                __xxxx_x____xxxx_xxxx_x = __xxxx_x____xxxx_xxxx_x + 1L;
                indexed = true;
                ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x($"{_x___xx_x_xx_x__xxx_xx("ÞðÁÉËó¯¼ª±¯\u008D\u009F\u008Bºiml}xV\u000BGI$&:08C\u000B\u0005\u000C\u001EååùþÌÝ\u0090ÃÖ¤¸ó\u00AD\u0080\u009BÏ\u0099\u0088q,||\u0001LNBXd\"<y\u0002\u0015\u000F\u001C\u0012£", "\roë/¸")}{context._______x__xxx__xx_x_x__}{_x___xx_x_xx_x__xxx_xx("ÂÓ»v}qtvHI]Na!+l}", "")}{((__x__x_x_xx_xx_x_x___)attachment).Id}{_x___xx_x_xx_x__xxx_xx("", "»\u000Bq\u0004\u000C\u009BÈC")}{attachment.Name}{_x___xx_x_xx_x__xxx_xx("\u00A0", "¦I\u00A0ý\u0090d\u0016ñ.\r\u0092Sl")}"), 1194);
            }
            foreach (_x_x_x_x___x_x_x__xxx_xx entry in entriesToUpdate)
            {
                IAttachmentSource owner = null;
                // An entry with no SourceId, or with a source type other than the two handled,
                // keeps a null owner; it then passes type 0 and a null owner value.
                if (entry.SourceId.HasValue)
                {
                    if (entry.SourceType == _x_x_x_x___x_x_x__xxx_xx._x_xxxxx_xxxx__x__x__xx._x_x_xxxxx_xxx_x_x___x_)
                    {
                        owner = context.__xx_x_xx__x__x_xx_x____(entry.SourceId.Value, true).Link;
                    }
                    else if (entry.SourceType == _x_x_x_x___x_x_x__xxx_xx._x_xxxxx_xxxx__x__x__xx.____x_xx___xx_xx_xxx_x_x)
                    {
                        owner = context.___x_xxxx____x_x_xxx_xx(entry.SourceId.Value).Thought;
                    }
                }
                int acType = (owner as _xxxx__xxx__xxxxxxx_x)?.ACType ?? 0;
                _x__xxxxxx_xx_xx_xx_x__(((__x__x_x_xx_xx_x_x___)entry).Id);
                _xxxxx_xx_xxx__xxx_x_x(entry, context.__xx_x_xx_x_xxxxxxxx__x_.__xx___xx_x___x_xx___xxx, owner?.___xx_xxxxx_xx_x_xxxx_x_, acType);
                __xxxx_x____xxxx_xxxx_x = __xxxx_x____xxxx_xxxx_x + 1L;
                indexed = true;
                ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x($"{_x___xx_x_xx_x__xxx_xx("ßóÀÎÊð®³«²®\u008A\u009E\u0088»hbm~yQ\nDH['91?B\u000C\u0006\u0012\u0010ñ¬çòÀÜ\u008FÁÜ·ë½¬\u0094Ç\u0081\u0093Ü`jf|\0N@\u0015^1+86\u007F", "ß²æ\u001Dã\u0011D\u000BP¸!")}{context._______x__xxx__xx_x_x__}{_x___xx_x_xx_x__xxx_xx("¹¾àÚÖÔµè¦²çÄ", "GDn\u009D×\u009FÀb\"¶")}{((__x__x_x_xx_xx_x_x___)entry).Id}{_x___xx_x_xx_x__xxx_xx("", "WËÔGÝ\u0013N¼[È")}{entry.NameForSearch}{_x___xx_x_xx_x__xxx_xx("h\u007F", "êÕÒ¶¯\u00AD")}"), 1218);
            }
            // Removed ids go only through _x__xxxxxx_xx_xx_xx_x__ and a report, and they do not
            // change the counter.
            foreach (Guid removedId in removedIds)
            {
                _x__xxxxxx_xx_xx_xx_x__(removedId);
                ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x($"{_x___xx_x_xx_x__xxx_xx("ÎàñùÛãßÌÚ¡¿½¯\u009Bª\u0098\u0092\u009Dmhf;PL]XH (s>\u0004\u0004\n\u0002\u0018à«÷÷ÔÎÚÌ\u009C·¢°¬ÿ\u0091\u008C\u0087Ûl\u007Fe8p@\rPZ6,p>0E\u000E\u0001\u001Bèæ¯", "RÝßw\u0095B")}{context._______x__xxx__xx_x_x__}{_x___xx_x_xx_x__xxx_xx("\n\u000BwW4.:,|\n\u000EKX", "3oÖª\u001BÉ&µR")}{removedId}{_x___xx_x_xx_x__xxx_xx("\u000B", "8¹4þ%\u0099^\u00A0Ô")}"), 1224);
            }
            if (indexed)
            {
                _xxxxxxxx__xxx_xx__xxx_x();
            }
        }

        /// <summary>
        /// This never returns: each pass visits every id in __x_x_xx__x_x_xx__xxx___ and then waits
        /// 120000 ms, which is two minutes.
        /// </summary>
        private async Task WatchExpiredEntriesAsync()
        {
            while (true)
            {
                foreach (Guid id in (IEnumerable<Guid>)__x_x_xx__x_x_xx__xxx___)
                {
                    // On an id's first pass the time is only recorded; action comes on a later
                    // pass, once the elapsed time exceeds _x__xxx__xx___x_x__x_xx. With a
                    // five-minute limit and an id first seen at minute 0, the passes at minutes 2
                    // and 4 do nothing and the pass at minute 6 acts, so action can lag the limit
                    // by up to one wait.
                    if (______x_xxxxxx_xx_xx_x_.TryGetValue(id, out DateTime firstSeen))
                    {
                        if (DateTime.UtcNow - firstSeen > _x__xxx__xx___x_x__x_xx)
                        {
                            // The id is reported along with the limit first, and then handed to
                            // both calls in this order.
                            ____xxx____x_xx___xxxx_x._xx_x_x__xx_xx___xxx___x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x($"{_x___xx_x_xx_x__xxx_xx("ª\u0084Ò\u0090oljn=TY]^2\"=&|\n\u0004Q", "\u00038k>.µÇ$")}{_x__xxx__xx___x_x__x_xx}{_x___xx_x_xx_x__xxx_xx("\u0016P-%'-\u0005\u0014@U1âøúññÁ\u008DÖÉ£\u00A0¾÷", "Õé\u000Fg\u00850ð\n$F/û\n")}{id}{_x___xx_x_xx_x__xxx_xx("", "i3Tèy.á!¹")}"), 1818);
                            __x__x_xx_x__xx__xxxxx_x(id);
                            _xx____x____xxxxx_x_xxx._____xx____xx___xxx___(id);
                        }
                    }
                    else
                    {
                        // TryAdd leaves an existing time untouched, so the earliest recorded time
                        // is the one that counts.
                        ______x_xxxxxx_xx_xx_x_.TryAdd(id, DateTime.UtcNow);
                    }
                }
                await Task.Delay(120000);
            }
        }

        /// <summary>
        /// Four states backed by int, numbered 0 to 3.
        /// </summary>
        private enum IndexingState : int
        {
            None = 0,
            Pending = 1,
            Running = 2,
            Completed = 3
        }
    }
}
