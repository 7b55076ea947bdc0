/*
 * Loads the neighbourhood of one id in a single database round trip and then filters it in memory.
 * A raw command, built from a base text plus fragments chosen by two flags, returns three sets of
 * five-column rows and a fourth set of ids. The endpoint ids reachable from the given id are
 * narrowed to those in the fourth set, and the given id is always kept. Entities with those ids
 * fill thoughts, and the row ids joining two of them fill links. Endpoint pairs whose ids both
 * appear in the fourth set fill connections.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx {
    public sealed partial class __x_xx_xx_xxxxxx__xx___: System.IDisposable {
        /// <summary>
        /// Each out collection is created fresh here, so nothing from an earlier call carries over
        /// into the results.
        /// </summary>
        public void __xxxx_xxxx____x_x_xx___(Guid thoughtId, bool firstFilter, bool secondFilter, out Dictionary<Guid, _____xxxxx______xx_x___> thoughts, out Dictionary<Guid, __x_xx_xx__xx__x_x_xxx> links, out HashSet<Tuple<Guid, Guid, _x_xx_x__x_x__x_xxx__x__, _x____x__xxxxxxx__xxxxxx>> connections) {
            thoughts = new Dictionary<Guid, _____xxxxx______xx_x___>();
            links = new Dictionary<Guid, __x_xx_xx__xx__x_x_xxx>();
            connections = new HashSet<Tuple<Guid, Guid, _x_xx_x__x_x__x_xxx__x__, _x____x__xxxxxxx__xxxxxx>>();
            // Each row is stored as (row id, first endpoint, second endpoint, two enum values read
            // from int columns). All three sets share this layout so the filtering loops below can
            // treat them alike.
            var firstRows = new List<Tuple<Guid, Guid, Guid, _x_xx_x__x_x__x_xxx__x__, _x____x__xxxxxxx__xxxxxx>>();
            var secondRows = new List<Tuple<Guid, Guid, Guid, _x_xx_x__x_x__x_xxx__x__, _x____x__xxxxxxx__xxxxxx>>();
            var thirdRows = new List<Tuple<Guid, Guid, Guid, _x_xx_x__x_x__x_xxx__x__, _x____x__xxxxxxx__xxxxxx>>();
            var knownIds = new HashSet<Guid>();
            // GetDbConnection returns the EF Core context's own connection. It is opened here
            // because a raw DbCommand cannot execute on a closed connection.
            var connection = __xx_____x____xx__x_x___.Database.GetDbConnection();
            connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = _x__x_xx_x___xxx___x_xx_;
                command.CommandText += _xxxxx_x__xxxx_xx_xxx("÷îþü\u0083\u0093î\u009C¸Ã¬£·M'Z}sVMYLLf\u001A\u001C\u001E0,P", "");
                // The flags only append extra text. Whatever the flags, the final text must still
                // yield the four result sets read below, in the same order.
                if (firstFilter)
                {
                    command.CommandText += _xxxxx_x__xxxx_xx_xxx("\u008B»©\u0085\u0086\u0084\u0083\u009BhIuoG}YZ[e\u0005\0z/=#:]ÅÅÖ¹", "");
                }
                if (secondFilter)
                {
                    command.CommandText += _xxxxx_x__xxxx_xx_xxx("lwo;95wcE\\S;ÏÌ¯", "M½d½Å\tF\u0088ç`");
                }
                command.CommandText += _xxxxx_x__xxxx_xx_xxx("*\u000FgQ\u001C\n\u0004qp\u000C#!18Ö©ÄÿñÐËÛÎ\u0088¬\u008Eö\u009B¶¤¿Ù\"OjxxVJFP/)\u0001;9JJ>*uÏé´Òì\u0089\u0098äû\u0089\u0089\u0090\u008EÁ¼\u0087\u0099\u0088bdgSEj\u000Fpo\u000B\u0006rz'\u0002\0\u0010\u000Eâþø÷ñéÃÑ\u0092â\u0086\u0082Ý\u0097\u0081Ìº´\"!CRR`og\u001A\u0015  #:\u000C\u001F;\u001DÁ§ÈÇÓî\u008A\u0092ÿÚ¨¨¦º\u0096\u0080\u009F\u0099ªqb=;m{:~Ze\u0005\u001DzI;*:8Çß²ÍÈÈÛÒÔ·\u0083µ\u009Aÿ\u00A0¿»¶#)V}qC_UO+&>\u0003)\nES5Ó\u0082Æò½íå\u0092\u0091\u0093\u0082\u0082\u0090\u009F·Ê¥\u0090ori}hjNp\u0018y\u0014\u0002\u0019{A:\u0019\u0015\u0012ìâôéóÍÃ×É\u00AD½·ªÉÇ¡§öMo2Pn\u0007\u0006fy\u000F\u000F\u0012\u000C\u007F2\u0005\u001B\u000EåáäÞúç\u008Cõè\u008E\u0085ïõ\u008E\u008D\u0089\u009E\u0090oo|DxHJFP6\"=|ui", "");
                // The parameter name comes from _xxxxx_x__xxxx_xx_xxx, like the command text, so
                // it must match the placeholder used in that text.
                var id = command.CreateParameter();
                id.ParameterName = _xxxxx_x__xxxx_xx_xxx("", "î¦«\u00853~}Ð");
                id.Value = thoughtId;
                command.Parameters.Add(id);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Columns are read by position. Columns 0 to 2 must be non-null Guids and
                        // columns 3 and 4 integers, or GetGuid and GetInt32 throw.
                        firstRows.Add(new Tuple<Guid, Guid, Guid, _x_xx_x__x_x__x_xxx__x__, _x____x__xxxxxxx__xxxxxx>(reader.GetGuid(0), reader.GetGuid(1), reader.GetGuid(2), (_x_xx_x__x_x__x_xxx__x__)reader.GetInt32(3), (_x____x__xxxxxxx__xxxxxx)reader.GetInt32(4)));
                    }
                    // The result sets are consumed strictly in order, and NextResult is the only
                    // way to reach the second, third and fourth sets.
                    reader.NextResult();
                    while (reader.Read())
                    {
                        secondRows.Add(new Tuple<Guid, Guid, Guid, _x_xx_x__x_x__x_xxx__x__, _x____x__xxxxxxx__xxxxxx>(reader.GetGuid(0), reader.GetGuid(1), reader.GetGuid(2), (_x_xx_x__x_x__x_xxx__x__)reader.GetInt32(3), (_x____x__xxxxxxx__xxxxxx)reader.GetInt32(4)));
                    }
                    reader.NextResult();
                    while (reader.Read())
                    {
                        thirdRows.Add(new Tuple<Guid, Guid, Guid, _x_xx_x__x_x__x_xxx__x__, _x____x__xxxxxxx__xxxxxx>(reader.GetGuid(0), reader.GetGuid(1), reader.GetGuid(2), (_x_xx_x__x_x__x_xxx__x__)reader.GetInt32(3), (_x____x__xxxxxxx__xxxxxx)reader.GetInt32(4)));
                    }
                    reader.NextResult();
                    while (reader.Read())
                    {
                        knownIds.Add(reader.GetGuid(0));
                    }
                }
            }
            var relatedIds = new HashSet<Guid>();
            var matchedIds = new HashSet<Guid>();
            // Every endpoint in the first set counts as related. Ids whose row points at thoughtId
            // with the given enum value become the starting points for the second set.
            foreach (var row in firstRows)
            {
                relatedIds.Add(row.Item2);
                relatedIds.Add(row.Item3);
                if (row.Item3 == thoughtId && row.Item4 == _x_xx_x__x_x__x_xxx__x__.___x______x____xxx___x)
                {
                    matchedIds.Add(row.Item2);
                }
            }
            // Second-set rows extend the related ids one hop further, but only from matched ids
            // and only through the same enum value. Example: with thoughtId T, first row (L1, A,
            // T, V) marks A. Second row (L2, A, B, V) then adds B, while (L3, A, C, W) adds
            // nothing.
            foreach (var row in secondRows.Where(x => matchedIds.Contains(x.Item2) && x.Item4 == _x_xx_x__x_x__x_xxx__x__.___x______x____xxx___x))
            {
                relatedIds.Add(row.Item3);
            }
            // Related ids missing from the fourth set are dropped. Adding thoughtId afterwards
            // keeps the root in thoughts even when the fourth set omits it.
            relatedIds.IntersectWith(knownIds);
            relatedIds.Add(thoughtId);
            // Add throws on a duplicate key, so the sequence from ____x_xxx_____x_x_xxxx_ must
            // hold each Id only once.
            foreach (var thought in ____x_xxx_____x_x_xxxx_<_____xxxxx______xx_x___>().Where(x => relatedIds.Contains(x.Id)))
            {
                thoughts.Add(thought.Id, thought);
            }
            // A row id becomes a link id when both of its endpoints are related, checked across
            // all three sets. Third-set rows never widen relatedIds but can still contribute links
            // here.
            var linkIds = new HashSet<Guid>();
            foreach (var row in firstRows.Where(x => relatedIds.Contains(x.Item2) && relatedIds.Contains(x.Item3)))
            {
                linkIds.Add(row.Item1);
            }
            foreach (var row in secondRows.Where(x => relatedIds.Contains(x.Item2) && relatedIds.Contains(x.Item3)))
            {
                linkIds.Add(row.Item1);
            }
            foreach (var row in thirdRows.Where(x => relatedIds.Contains(x.Item2) && relatedIds.Contains(x.Item3)))
            {
                linkIds.Add(row.Item1);
            }
            // Connections test knownIds rather than relatedIds, so they can include pairs outside
            // the returned thoughts. The row id is dropped, and Tuple value equality lets the
            // HashSet merge identical pairs coming from different rows or sets.
            foreach (var row in firstRows.Where(x => knownIds.Contains(x.Item2) && knownIds.Contains(x.Item3)))
            {
                connections.Add(new Tuple<Guid, Guid, _x_xx_x__x_x__x_xxx__x__, _x____x__xxxxxxx__xxxxxx>(row.Item2, row.Item3, row.Item4, row.Item5));
            }
            foreach (var row in secondRows.Where(x => knownIds.Contains(x.Item2) && knownIds.Contains(x.Item3)))
            {
                connections.Add(new Tuple<Guid, Guid, _x_xx_x__x_x__x_xxx__x__, _x____x__xxxxxxx__xxxxxx>(row.Item2, row.Item3, row.Item4, row.Item5));
            }
            foreach (var row in thirdRows.Where(x => knownIds.Contains(x.Item2) && knownIds.Contains(x.Item3)))
            {
                connections.Add(new Tuple<Guid, Guid, _x_xx_x__x_x__x_xxx__x__, _x____x__xxxxxxx__xxxxxx>(row.Item2, row.Item3, row.Item4, row.Item5));
            }
            // Links are filled the same way as thoughts, with the same duplicate-key rule.
            foreach (var link in ____x_xxx_____x_x_xxxx_<__x_xx_xx__xx__x_x_xxx>().Where(x => linkIds.Contains(x.Id)))
            {
                links.Add(link.Id, link);
            }
        }
    }
}
