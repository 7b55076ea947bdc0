/*
 * Collects, for one root id, a set of entities, a set of link entities and a set of relation
 * tuples by running one batched database command and then filtering its rows in memory. The
 * command returns four result sets, which are read strictly by position: three sets of link rows
 * (link id, first endpoint, second endpoint, two integer-coded enum values) and one set of plain
 * ids. The first two link sets, starting at the root, decide which entity ids are included, and
 * the fourth set limits both those ids and the relations. Entities and link entities are then
 * taken from the generic `_x_x__x__x___x_x_xxx__xx<T>()` sequence and keyed by their Id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____
{
    public sealed partial class __xx_xxxxxx__xx_x_x____ : IDisposable
    {
        /// <summary>
        /// Every out collection is assigned at the very start, so on normal return none is null;
        /// with no matching rows, items can hold at most the root entity, and links and relations
        /// stay empty.
        /// </summary>
        public void __x__xx__x_xx___x_xx__(
            Guid rootId,
            bool firstOption,
            bool secondOption,
            out Dictionary<Guid, __xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx> items,
            out Dictionary<Guid, __xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x> links,
            out HashSet<Tuple<Guid, Guid, __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_, __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_>> relations)
        {
            items = new Dictionary<Guid, __xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>();
            links = new Dictionary<Guid, __xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>();
            relations = new HashSet<Tuple<Guid, Guid, __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_, __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_>>();
            // Each tuple holds the link id, the first endpoint, the second endpoint and the two
            // enum values cast from integer columns 3 and 4.
            var firstLinks = new List<Tuple<Guid, Guid, Guid, __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_, __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_>>();
            var secondLinks = new List<Tuple<Guid, Guid, Guid, __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_, __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_>>();
            var thirdLinks = new List<Tuple<Guid, Guid, Guid, __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_, __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_>>();
            // Ids from the fourth result set; both the included ids and the relations are
            // restricted to this set.
            var knownIds = new HashSet<Guid>();
            // The command runs on the context's own connection, which is opened here by hand
            // because a raw ADO.NET command is used instead of a LINQ query.
            var connection = _xx_x__xx_xxxxx_xx____x.Database.GetDbConnection();
            connection.Open();
            using (var command = connection.CreateCommand())
            {
                // The command text is built by concatenation, and the two flags only add optional
                // fragments in the middle; the reading code below depends on the result sets
                // keeping their fixed order.
                command.CommandText = ___x_x_xx__x__x____x__x_;
                command.CommandText += _xxx__xxx_xx___xx_x___xx("\n%++6(£Ãõ¸Ùôâù\u009B\u0096¡¿¢¹\u008D\u0098\u0080ÚUAUE[\u0005", "ÉCåf\u0010ÜÍoù");

                if (firstOption)
                {
                    command.CommandText +=
                        _xxx__xxx_xx___xx_x___xx("", "");
                }

                if (secondOption)
                {
                    command.CommandText +=
                        _xxx__xxx_xx___xx_x___xx("z\u0001\u001D)';EQSJ¡ÉÁÒ½", "0t\"t>W>°");
                }

                command.CommandText += _xxx__xxx_xx___xx_x___xx("\u0096\u008BãÕ\u0098ö\u0088íü\u0088§¥µ´ª&Y|tWNXCw!\rs\u001C3'\"V^ÃîüüÒÆÚÜÓ\u00AD\u0085¿½öÆ¢¦ñJn1QQ\u0006\u0005g~\u000E\u000C\u0013\u0003~1\u0004\u001C\u000Fæàûßùæ\u008Bôë\u008F\u008Aîö\u009B\u0086\u0084\u0094\u008AasgzrlDT\u0011\u001F\t\u001F^\u0012\u0006I99^\u00ADßÖÖäëû\u0096é¬¤§¾\u0088\u0093§\u0091½$M@Vm\u0007\rrY-/#9+\u000F\u0002\u001A/õæ¹·Ñ÷¦úÞá\u0081\u0081öõ·®¾¼B\\/BuK^UQ4\u000E*\u0017|%8>5_¥ÊñõÇÛÑÃ×ª¢\u0087\u00AD\u008EÁÏ¹¯\u000FEw:hf\u000F\u001En\u0001\u0007\u0017\u001A4G:\u001D\u0013öíùìÖÂì\u0094ý\u0090\u0086\u009D÷ý¶\u0085\u0091\u0096kgwdL@@RN(>*%tD$ sÉã®ÜÒ\u0083\u0082âýó\u0083\u008E\u0080û¶\u0081\u009F\u0082\u0099ny]\u007F`\tveq\u0008lp\t\u0008\n\u0003\u001F\u0013ãøÀüÌÆÚÜÊ¦¹øñÕ", "\u000B\u008CÌ8r\r");
                {
                    // The root id is bound as a command parameter, not concatenated into the text.
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = _xxx__xxx_xx___xx_x___xx("goVH*<4\u000C7\t\u0018\u0013\u0013öÀô", "");
                    parameter.Value = rootId;
                    command.Parameters.Add(parameter);
                }

                // Columns are read by ordinal, and GetGuid and GetInt32 throw if a column is NULL
                // or of another type.
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        firstLinks.Add(new Tuple<Guid, Guid, Guid, __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_,
                                __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_>(reader.GetGuid(0), reader.GetGuid(1),
                                reader.GetGuid(2), (__xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_)reader.GetInt32(3),
                                (__xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_) reader.GetInt32(4)));
                    }

                    // Moves on to the second result set; the loops below repeat the same
                    // five-column mapping for the second and third sets.
                    reader.NextResult();
                    while (reader.Read())
                    {
                        secondLinks.Add(new Tuple<Guid, Guid, Guid, __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_,
                                __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_>(reader.GetGuid(0), reader.GetGuid(1),
                                reader.GetGuid(2), (__xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_)reader.GetInt32(3),
                                (__xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_) reader.GetInt32(4)));
                    }

                    reader.NextResult();
                    while (reader.Read())
                    {
                        thirdLinks.Add(new Tuple<Guid, Guid, Guid, __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_,
                                __xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_>(reader.GetGuid(0), reader.GetGuid(1),
                                reader.GetGuid(2), (__xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_)reader.GetInt32(3),
                                (__xx_xxxxx___xxxx_x__x_.__xx_x_xxx___xxx___xx_) reader.GetInt32(4)));
                    }

                    // The fourth result set has a single Guid column.
                    reader.NextResult();
                    while (reader.Read())
                    {
                        knownIds.Add(reader.GetGuid(0));
                    }
                }
            }

            // Every endpoint of the first set is included before any filtering.
            var includedIds = new HashSet<Guid>();
            var rootNeighbourIds = new HashSet<Guid>();
            foreach (var link in firstLinks)
            {
                includedIds.Add(link.Item2);
                includedIds.Add(link.Item3);
                // A first-set row whose second endpoint is the root and whose first enum value
                // equals this member marks its first endpoint as a neighbour of the root. Example:
                // row (L1, A, root, member, x) adds A.
                if (link.Item3 == rootId &&
                    link.Item4 == __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_._x_____xx__xx_x_xx)
                {
                    rootNeighbourIds.Add(link.Item2);
                }
            }

            // Extends one step from each root neighbour: a second-set row starting at a neighbour
            // with the same enum member adds its second endpoint. Example: with A a neighbour, row
            // (L2, A, B, member, x) adds B.
            foreach (var link in secondLinks.Where(candidate => rootNeighbourIds.Contains(
                                                                    candidate.Item2) &&
                                                                candidate.Item4 ==
                                                                __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_
                                                                    ._x_____xx__xx_x_xx))
            {
                includedIds.Add(link.Item3);
            }

            // Ids absent from the fourth set are dropped, and the root is added only afterwards,
            // so it is kept even when that set lacks it. Example: included {A, B, C}, known {A, B}
            // gives {A, B, root}.
            includedIds.IntersectWith(knownIds);
            includedIds.Add(rootId);

            // Dictionary.Add throws if two entities share an Id.
            foreach (var item in _x_x__x__x___x_x_xxx__xx<__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>()
                .Where(entity => includedIds.Contains(entity.Id)))
            {
                items.Add(item.Id, item);
            }

            var linkIds = new HashSet<Guid>();
            foreach (var link in firstLinks)
            {
                // A link id is kept only when both of its endpoints survived the filtering above.
                if (includedIds.Contains(link.Item2) && includedIds.Contains(link.Item3))
                {
                    linkIds.Add(link.Item1);
                }

                // Relations are tested against knownIds, not includedIds, so they may cover pairs
                // outside the included entities. The link id is not part of the tuple, and Tuple
                // compares by value, so two links with equal endpoints and enum values yield one
                // relation.
                if (knownIds.Contains(link.Item2) && knownIds.Contains(link.Item3))
                {
                    relations.Add(
                        new Tuple<Guid, Guid, __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_, __xx_xxxxx___xxxx_x__x_.
                            __xx_x_xxx___xxx___xx_>(link.Item2, link.Item3, link.Item4, link.Item5));
                }
            }

            foreach (var link in secondLinks)
            {
                if (includedIds.Contains(link.Item2) && includedIds.Contains(link.Item3))
                {
                    linkIds.Add(link.Item1);
                }

                if (knownIds.Contains(link.Item2) && knownIds.Contains(link.Item3))
                {
                    relations.Add(
                        new Tuple<Guid, Guid, __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_, __xx_xxxxx___xxxx_x__x_.
                            __xx_x_xxx___xxx___xx_>(link.Item2, link.Item3, link.Item4, link.Item5));
                }
            }

            // The third set never adds included ids; it only adds link ids and relations.
            foreach (var link in thirdLinks)
            {
                if (includedIds.Contains(link.Item2) && includedIds.Contains(link.Item3))
                {
                    linkIds.Add(link.Item1);
                }

                if (knownIds.Contains(link.Item2) && knownIds.Contains(link.Item3))
                {
                    relations.Add(
                        new Tuple<Guid, Guid, __xx_xxxxx___xxxx_x__x_._x___x_x__x__xxxx_x_xxx_, __xx_xxxxx___xxxx_x__x_.
                            __xx_x_xxx___xxx___xx_>(link.Item2, link.Item3, link.Item4, link.Item5));
                }
            }

            // Only link entities whose Id was collected above are kept; Dictionary.Add throws on a
            // duplicate Id.
            foreach (var linkEntity in _x_x__x__x___x_x_xxx__xx<__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>()
                .Where(entity => linkIds.Contains(entity.Id)))
            {
                links.Add(linkEntity.Id, linkEntity);
            }
        }
    }
}
