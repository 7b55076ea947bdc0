/*
 * Reads change history and a graph around a root id from the database context. The first two
 * methods each return one value from the newest matching modification record, found through the
 * generic set accessor and sorted newest-first. The third method runs a single raw SQL batch and
 * reads four result sets: three lists of edge rows and one set of known ids. From these it picks
 * node ids and link ids, then loads the matching node and link entities. It also collects endpoint
 * tuples for edges whose two ends are both known.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x
{
    public sealed partial class ______x_____xxxxx_xxx___ : IDisposable
    {
        /// <summary>
        /// Returns the newest matching record created at or before asOf, counting only the three
        /// kinds listed below. For example, with Created at t1 and Deleted at t3, a query at t2
        /// picks Created. The result is null when no record qualifies.
        /// </summary>
        public string __x_xxxxx__x_xxx_x_xxxxx(Guid sourceId, DateTime asOf)
        {
            _x___xx__xx___x__xx_xxx_._xx_x__x_xxx__xx_xxx__xx[] modTypes = new _x___xx__xx___x__xx_xxx_._xx_x__x_xxx__xx_xxx__xx[]
            {
                _x___xx__xx___x__xx_xxx_._xx_x__x_xxx__xx_xxx__xx.Created,
                _x___xx__xx___x__xx_xxx_._xx_x__x_xxx__xx_xxx__xx.ChangedName,
                _x___xx__xx___x__xx_xxx_._xx_x__x_xxx__xx_xxx__xx.Deleted
            };
            var modification = ___xx___xxxx_xx__xx_x_xx<_x___xx__xx___x__xx_xxx_>()
                .Where(m => m.SourceId == sourceId &&
                m.CreationDateTime <= asOf &&
                modTypes.Contains(m.ModType))
                .OrderByDescending(m => m.CreationDateTime)
                .FirstOrDefault();
            // NewValue is preferred, and OldValue is used when NewValue is null. Both
            // null-conditional operators give null when nothing matched.
            return modification?.NewValue ?? modification?.OldValue;
        }

        /// <summary>
        /// Takes the newest modification tied to extraAId, with no time bound and no kind filter,
        /// and returns its creation time or null.
        /// </summary>
        public DateTime? ______x____x____x_xx_x_(Guid extraAId)
        {
            _x___xx__xx___x__xx_xxx_ modification = ___xx___xxxx_xx__xx_x_xx<_x___xx__xx___x__xx_xxx_>()
            .Where(m => m.ExtraAId == extraAId)
            .OrderByDescending(m => m.CreationDateTime)
            .FirstOrDefault();
            return modification?.CreationDateTime;
        }

        /// <summary>
        /// All three outputs are always assigned new collections, even when the queries return no
        /// rows. In the row tuples, Item1 is the link id, Item2 and Item3 are the endpoints, and
        /// Item4 and Item5 are enum values read from int columns.
        /// </summary>
        public void _x__xx__x_____xx_x_x_x(Guid rootId, bool firstOption, bool secondOption, out Dictionary<Guid, __x_x__xx_x__xxx_x_x____> nodes, out Dictionary<Guid, _______x____xxxx___x___> links, out HashSet<Tuple<Guid, Guid, _x_xxx__xxx_xx__xxxxx_, __x_xx_xxxx_x____x__x__>> connections)
        {
            nodes = new Dictionary<Guid, __x_x__xx_x__xxx_x_x____>();
            links = new Dictionary<Guid, _______x____xxxx___x___>();
            connections = new HashSet<Tuple<Guid, Guid, _x_xxx__xxx_xx__xxxxx_, __x_xx_xxxx_x____x__x__>>();
            var firstRows = new List<Tuple<Guid, Guid, Guid, _x_xxx__xxx_xx__xxxxx_, __x_xx_xxxx_x____x__x__>>();
            var secondRows = new List<Tuple<Guid, Guid, Guid, _x_xxx__xxx_xx__xxxxx_, __x_xx_xxxx_x____x__x__>>();
            var thirdRows = new List<Tuple<Guid, Guid, Guid, _x_xxx__xxx_xx__xxxxx_, __x_xx_xxxx_x____x__x__>>();
            var knownIds = new HashSet<Guid>();
            // The underlying connection is taken from the context's Database and opened before the
            // command is created on it.
            DbConnection connection = _xx_xx__xx__x_x_xx_xx_xx.Database.GetDbConnection();
            connection.Open();
            using (DbCommand command = connection.CreateCommand())
            {
                // The text is built by appending fragments in order, so each fragment continues
                // the previous one. The optional fragment sits between the first fragment and the
                // closing one.
                command.CommandText = __xxxx_x__x_xxxx___x__x;
                command.CommandText += ________x_x__x___xx_xxx("¼³±@OG:hL\u000Fpo\u000B\u0006r\r\u0008\u0008\u001B\u0012\u0014÷ù±Ï×ãÿñ\u009B", "ùÑ8ëÂ\u009C\u008EL");
                if (firstOption)
                {
                    command.CommandText += ________x_x__x___xx_xxx("ÏÿåùÊØÇß¯\u008C®¢¸°\u0082\u009F\u009C!A\\6Sqg~\u0019\u0001\t\nu", "!\\ÅFöO\u0019ú");
                }
                if (secondOption)
                {
                    command.CommandText += " AND 1=0 ";
                }
                command.CommandText += ________x_x__x___xx_xxx("\u0081ºÐÄ\u0087çû\u009Cë\u0099\u0094\u0094\u009A¥¹Ô¯ked\u007FwRdPzb\u000F\u0002\u0018\u0013EO4\u001Fïíý÷éÍÄÜö®¢çõ\u0093±à¸\u009C N@54po}}|\u0012m\03\r\u001C\u0017\u001F\nÌèÑºçúàû\u009Dç\u008C··\u0085\u0095\u008F\u0081\u0095ke]wE\u000E\u000EznI\u00035x\u0016(M\\(ÇÅÕÔÊ\u0085øÛÕ´¯§¢\u0094\u0080ªÒ¿SGB6>cN\\\\2&:<3\r>\u0006\u0017V¦ÂÆ\u0091ëÍ\u0090þðåä\u0080\u009F\u00AD\u00AD¬¢ÝQd|oF@[\u007FY\u0006k\u0014\u000B/*NV;æäôêþÒÄÛÕ\u0096¾¿þþª¾ù³f)YY>\r\u007Fvv\u0004\u000B\u001Bv\t\u000C\u0004\u0007\u001EèóÇñÝ\u0083ìã÷òæî\u0087²\u0080\u0085\u0099\u0099\u0099u_qwC]YA[6es\u00153b&\u0012]ÍÅ²±óââðÿ\u0097ê\u0085°°\u0093\u008A\u009C\u008FJnS8Ytby\u001Ba\u001A952\u000C\u0002\u0014\tÓíã÷éÍÝ×ÊéîÄ", "A8ó\u001Eú");
                var parameter = command.CreateParameter();
                // This name must match the placeholder in the command text, or rootId will not be
                // bound.
                parameter.ParameterName = "@___x__xxx_xxx_______x______x";
                parameter.Value = rootId;
                command.Parameters.Add(parameter);
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Columns are read by ordinal. The int casts accept any value, with no
                        // range check on the enums.
                        firstRows.Add(new Tuple<Guid, Guid, Guid, _x_xxx__xxx_xx__xxxxx_, __x_xx_xxxx_x____x__x__>(reader.GetGuid(0), reader.GetGuid(1), reader.GetGuid(2), (_x_xxx__xxx_xx__xxxxx_)reader.GetInt32(3), (__x_xx_xxxx_x____x__x__)reader.GetInt32(4)));
                    }
                    // Moves to the next result set. The batch must return its four sets in exactly
                    // this order for each list to receive the right rows.
                    reader.NextResult();
                    while (reader.Read())
                    {
                        secondRows.Add(new Tuple<Guid, Guid, Guid, _x_xxx__xxx_xx__xxxxx_, __x_xx_xxxx_x____x__x__>(reader.GetGuid(0), reader.GetGuid(1), reader.GetGuid(2), (_x_xxx__xxx_xx__xxxxx_)reader.GetInt32(3), (__x_xx_xxxx_x____x__x__)reader.GetInt32(4)));
                    }
                    reader.NextResult();
                    while (reader.Read())
                    {
                        thirdRows.Add(new Tuple<Guid, Guid, Guid, _x_xxx__xxx_xx__xxxxx_, __x_xx_xxxx_x____x__x__>(reader.GetGuid(0), reader.GetGuid(1), reader.GetGuid(2), (_x_xxx__xxx_xx__xxxxx_)reader.GetInt32(3), (__x_xx_xxxx_x____x__x__)reader.GetInt32(4)));
                    }
                    reader.NextResult();
                    while (reader.Read())
                    {
                        // The fourth set has one guid column, and those ids form the known set
                        // used below.
                        knownIds.Add(reader.GetGuid(0));
                    }
                }
            }
            var nodeIds = new HashSet<Guid>();
            var directIds = new HashSet<Guid>();
            // Every first-set row adds both of its endpoints. A row whose Item3 is the root and
            // whose Item4 is the named member also marks its Item2.
            foreach (var row in firstRows)
            {
                nodeIds.Add(row.Item2);
                nodeIds.Add(row.Item3);
                if (row.Item3 == rootId && row.Item4 == _x_xxx__xxx_xx__xxxxx_.__x___x_xx__x__xx___)
                {
                    directIds.Add(row.Item2);
                }
            }
            // Second-set rows add only their Item3, and only when their Item2 was marked above
            // with the same member. Third-set rows never add nodes.
            foreach (var row in secondRows.Where(r => directIds.Contains(r.Item2) && r.Item4 == _x_xxx__xxx_xx__xxxxx_.__x___x_xx__x__xx___))
            {
                nodeIds.Add(row.Item3);
            }
            // Drops ids that are not in the fourth set, then re-adds the root so it stays even if
            // unknown. For example, rows (A, root) and (B, C) with known {A, B} give {A, root, B,
            // C}, then {A, B}, then {A, B, root}.
            nodeIds.IntersectWith(knownIds);
            nodeIds.Add(rootId);
            var nodeList = ___xx___xxxx_xx__xx_x_xx<__x_x__xx_x__xxx_x_x____>()
            .Where(n => nodeIds.Contains(n.Id))
            .ToList();
            // Ids that have no matching entity are simply absent from nodes.
            foreach (var node in nodeList)
            {
                nodes.Add(node.Id, node);
            }
            HashSet<Guid> linkIds = new HashSet<Guid>();
            // Link ids need both endpoints among the selected nodes. Connections use the looser
            // known-id test, so they may join known ids outside nodes. An edge touching an unknown
            // root enters links but not connections.
            foreach (var row in firstRows)
            {
                if (nodeIds.Contains(row.Item2) && nodeIds.Contains(row.Item3))
                {
                    linkIds.Add(row.Item1);
                }
                if (knownIds.Contains(row.Item2) && knownIds.Contains(row.Item3))
                {
                    // The HashSet compares tuples by value, so rows with identical endpoints and
                    // enums collapse to a single entry across all three sets.
                    connections.Add(new Tuple<Guid, Guid, _x_xxx__xxx_xx__xxxxx_, __x_xx_xxxx_x____x__x__>(row.Item2, row.Item3, row.Item4, row.Item5));
                }
            }
            foreach (var row in secondRows)
            {
                if (nodeIds.Contains(row.Item2) && nodeIds.Contains(row.Item3))
                {
                    linkIds.Add(row.Item1);
                }
                if (knownIds.Contains(row.Item2) && knownIds.Contains(row.Item3))
                {
                    connections.Add(new Tuple<Guid, Guid, _x_xxx__xxx_xx__xxxxx_, __x_xx_xxxx_x____x__x__>(row.Item2, row.Item3, row.Item4, row.Item5));
                }
            }
            foreach (var row in thirdRows)
            {
                if (nodeIds.Contains(row.Item2) && nodeIds.Contains(row.Item3))
                {
                    linkIds.Add(row.Item1);
                }
                if (knownIds.Contains(row.Item2) && knownIds.Contains(row.Item3))
                {
                    connections.Add(new Tuple<Guid, Guid, _x_xxx__xxx_xx__xxxxx_, __x_xx_xxxx_x____x__x__>(row.Item2, row.Item3, row.Item4, row.Item5));
                }
            }
            // Link ids with no matching entity are left out of links.
            var linkList = ___xx___xxxx_xx__xx_x_xx<_______x____xxxx___x___>()
            .Where(l => linkIds.Contains(l.Id))
            .ToList();
            foreach (var link in linkList)
            {
                links.Add(link.Id, link);
            }

        }
    }
}
