/*
 * Loads a graph around one starting id in a single database round trip. One command returns four
 * result sets: three lists of rows holding a row id, two endpoint ids and two enum values, plus a
 * set of known ids. The endpoint ids are narrowed to a set of node ids, and that set decides which
 * entities and which rows are then loaded through the context. The two flags only add text to the
 * command, so they change which rows come back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;

namespace WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework {
    public sealed partial class _x_xx_x_xx_xx_xx__xx_x : IDisposable {
        /// <summary>
        /// Fills three out collections. The first two are keyed by Id and loaded from the context
        /// after the raw query. The third holds (Item2, Item3, Item4, Item5) of every row whose two
        /// endpoints are both known ids. On a duplicate Id, Dictionary.Add throws
        /// ArgumentException.
        /// </summary>
        public void _xx_x_x_xxxx______x___x(Guid ____x__xxx_xx_x_x__xxx_, bool ___xxx__x___xx__xx___, bool __x____xx__xxxx_x__xx,
                                                out Dictionary<Guid, ____xx__xx_x___x_xxxx_x_> __________x_x_x_x___,
                                                out Dictionary<Guid, _x___________x_x__x__xxx> __xx_x_x_xxx_x_x_x_____,
                                                out HashSet<Tuple<Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__>> _____xx__xxxxx____xxx_xx) {
            // The outputs are assigned first, so callers always receive non-null collections even
            // when no rows match.
            __________x_x_x_x___ = new Dictionary<Guid, ____xx__xx_x___x_xxxx_x_>();
            __xx_x_x_xxx_x_x_x_____ = new Dictionary<Guid, _x___________x_x__x__xxx>();
            _____xx__xxxxx____xxx_xx = new HashSet<Tuple<Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__>>();

            // Each tuple is (row id, first endpoint, second endpoint, enum, enum) in the column
            // order read by GetGuid(0..2) and GetInt32(3..4).
            List<Tuple<Guid, Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__>>
                firstRows = new List<Tuple<Guid, Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__>>(),
                secondRows = new List<Tuple<Guid, Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__>>(),
                thirdRows = new List<Tuple<Guid, Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__>>();
            HashSet<Guid> knownIds = new HashSet<Guid>();

            DbConnection connection = _____x_x________x_x_x__.Database.GetDbConnection();
            // The command runs directly on the ADO.NET connection rather than through the context,
            // so the connection must be open before ExecuteReader.
            connection.Open();
            using (DbCommand command = connection.CreateCommand()) {
                // The command text is a base string plus appended pieces, and every piece must
                // keep producing four result sets in the order the reader consumes them.
                command.CommandText = _xxx_xxx__xx__xxxxxx_xx_;
                command.CommandText += _x_x_x_x_xx_x_xxxxxx_x__("ùôôú\u0085\u0099ô\u0092\u0086É¶¥±K-@sM\\W_J6l\u0004\u0012$:*V", "");

                if (___xxx__x___xx__xx___) {
                    command.CommandText += _x_x_x_x_xx_x_xxxxxx_x__("äÆÂÐÑ±¸¶´¥\u0089\u009B\u0093©lav:h{\u000Fxh\u0008\u0007r\u0018.#N", "");
                }

                if (__x____xx__xxxx_x__xx) {
                    command.CommandText += _x_x_x_x_xx_x_xxxxxx_x__("", "?¿\u009AÓ$¥\u008C[");
                }

                command.CommandText += _x_x_x_x_xx_x_xxxxxx_x__("üÕLh3So\u0008\u0007ex\u0008\u000E\u0011\r@3\u0006\u001A\täâåÑûç\u008Dòé\u008D\u0084ðô\u0099\u0080\u0082\u0096\u0088c}yxpjBV\u0013a\u0007\u001D\\\u0014\0K;7\u00A0¯ÝÐÐæéå\u0098ë®¢¡¼\u008A\u009D¹\u0093¼&KFTo\t\u0013p[+)!;\u0015\u0001\0\u00182êî»¹ïõ¤üØã\u0083\u009Fø÷µ¨¸¾@^1LwIXSS6\04\u0016~#><7¡«ÈóóÁÙÓÍ©¨\u00A0\u0081«\u008CÃÑ·R\rGq<jd\u0011\u0010l\u0003\u0001\u0011\u00186I$\u001F\u0011ðëûîèÌí\u0096û\u0096\u0084\u009FùÃ\u00A0\u008B\u009B\u0099vjfpOIzBSjj\u001E\nU/\tT2Ì©¸ÄÛééðîá\u009C§¹¨\u0083\u0083\u0086°eI/POkf\u0012\u001A\u0013.,95\r\r\u0002*\u001AêìàòÔÌÃ\u009E\u009E\u008A\u009EÙ\u0093\u0085È¦¸Ý-_VVdk{\u0016i,$'>\u0008\u0013'\u0011>£ÌÃ×Ò\u0086\u008EçÒ\u00A0¥¹¹¹\u0096¾\u0096\u0096c}ya{V\u0005\u001A0", "\\Öc`¸Ç*\u008D");
                // The starting id is passed as a parameter rather than placed in the command text.
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = _x_x_x_x_xx_x_xxxxxx_x__("IQtjLZVn)':15\u0010\"\u0016", "ën$\u008A_<2 ¼\u0089*£óÊ");
                parameter.Value = ____x__xxx_xx_x_x__xxx_;
                command.Parameters.Add(parameter);

                using (IDataReader reader = command.ExecuteReader()) {
                    while (reader.Read()) {
                        // The enum casts take the raw integers as they are, so a value outside the
                        // defined members still becomes an enum value here.
                        firstRows.Add(new Tuple<Guid, Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__>(reader.GetGuid(0), reader.GetGuid(1), reader.GetGuid(2), (_xxxx_x__xx__x_x_x___x_x)reader.GetInt32(3), (__xxxxxx_xx_x__xx__)reader.GetInt32(4)));
                    }

                    // Each NextResult moves to the next result set; without it the next loop would
                    // keep reading the first set.
                    reader.NextResult();

                    while (reader.Read()) {
                        secondRows.Add(new Tuple<Guid, Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__>(reader.GetGuid(0), reader.GetGuid(1), reader.GetGuid(2), (_xxxx_x__xx__x_x_x___x_x)reader.GetInt32(3), (__xxxxxx_xx_x__xx__)reader.GetInt32(4)));
                    }

                    reader.NextResult();

                    while (reader.Read()) {
                        thirdRows.Add(new Tuple<Guid, Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__>(reader.GetGuid(0), reader.GetGuid(1), reader.GetGuid(2), (_xxxx_x__xx__x_x_x___x_x)reader.GetInt32(3), (__xxxxxx_xx_x__xx__)reader.GetInt32(4)));
                    }

                    reader.NextResult();

                    // The fourth result set supplies only one id column, and these ids filter both
                    // the node set and the tuple output.
                    while (reader.Read()) {
                        knownIds.Add(reader.GetGuid(0));
                    }
                }
            }

            // The first set collects node ids; the second holds first-set endpoints that point at
            // the starting id with the chosen enum value.
            HashSet<Guid> ____xxx_x___xx__x_xxx_x = new HashSet<Guid>(), _x_xxxx____xx_x__xx_x_x_ = new HashSet<Guid>();

            // Every endpoint of every first-set row is taken, not only rows that touch the
            // starting id.
            foreach (Tuple<Guid, Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__> row in firstRows) {
                ____xxx_x___xx__x_xxx_x.Add(row.Item2);
                ____xxx_x___xx__x_xxx_x.Add(row.Item3);
                if (row.Item3 == ____x__xxx_xx_x_x__xxx_ && row.Item4 == _xxxx_x__xx__x_x_x___x_x._x_xxxxxxxx_x___xx__x_x) {
                    _x_xxxx____xx_x__xx_x_x_.Add(row.Item2);
                }
            }

            // One extra hop through the second set. For example, first-set row (r1, B, A, X) with
            // A as the starting id puts B in the hop set, and a second-set row (r2, B, C, X) then
            // adds C.
            foreach (Tuple<Guid, Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__> row in secondRows.Where(___x_x_x_x_xx_xxxx_xxxxx => _x_xxxx____xx_x__xx_x_x_.Contains(___x_x_x_x_xx_xxxx_xxxxx.Item2) && ___x_x_x_x_xx_xxxx_xxxxx.Item4 == _xxxx_x__xx__x_x_x___x_x._x_xxxxxxxx_x___xx__x_x)) {
                ____xxx_x___xx__x_xxx_x.Add(row.Item3);
            }

            // Drops node ids absent from the fourth result set. In the example, if the known ids
            // are {A, B}, C is removed here.
            ____xxx_x___xx__x_xxx_x.IntersectWith(knownIds);

            // The starting id is added after the intersection, so it stays a node even when it is
            // not among the known ids.
            ____xxx_x___xx__x_xxx_x.Add(____x__xxx_xx_x_x__xxx_);

            // The node entities are looked up through the context using the final node set.
            foreach (____xx__xx_x___x_xxxx_x_ entity in this.____x_x_xx_x_x__x_x_x_<____xx__xx_x___x_xxxx_x_>().Where(_xx_x___x____xx__xx__x__ => ____xxx_x___xx__x_xxx_x.Contains(_xx_x___x____xx__xx__x__.Id))) {
                __________x_x_x_x___.Add(entity.Id, entity);
            }

            // Holds the row ids (Item1) whose two endpoints both survived as nodes.
            HashSet<Guid> _xxxx____x__x_xx_x_xx_x = new HashSet<Guid>();

            // In the example, r1 qualifies because B and A are nodes, while r2 does not because C
            // was removed.
            foreach (Tuple<Guid, Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__> row in firstRows) {
                if (____xxx_x___xx__x_xxx_x.Contains(row.Item2) && ____xxx_x___xx__x_xxx_x.Contains(row.Item3)) {
                    _xxxx____x__x_xx_x_xx_x.Add(row.Item1);
                }

                // This test uses the known ids, not the node set, so a tuple can be added even
                // when its row id was not kept. Tuple equality is by value, so repeated rows add
                // only one entry.
                if (knownIds.Contains(row.Item2) && knownIds.Contains(row.Item3)) {
                    _____xx__xxxxx____xxx_xx.Add(new Tuple<Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__>(row.Item2, row.Item3, row.Item4, row.Item5));
                }
            }

            // The second set gets the same two tests as the first.
            foreach (Tuple<Guid, Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__> row in secondRows) {
                if (____xxx_x___xx__x_xxx_x.Contains(row.Item2) && ____xxx_x___xx__x_xxx_x.Contains(row.Item3)) {
                    _xxxx____x__x_xx_x_xx_x.Add(row.Item1);
                }

                if (knownIds.Contains(row.Item2) && knownIds.Contains(row.Item3)) {
                    _____xx__xxxxx____xxx_xx.Add(new Tuple<Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__>(row.Item2, row.Item3, row.Item4, row.Item5));
                }
            }

            // The third set joins only here, with the same two tests; it never adds nodes.
            foreach (Tuple<Guid, Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__> row in thirdRows) {
                if (____xxx_x___xx__x_xxx_x.Contains(row.Item2) && ____xxx_x___xx__x_xxx_x.Contains(row.Item3)) {
                    _xxxx____x__x_xx_x_xx_x.Add(row.Item1);
                }

                if (knownIds.Contains(row.Item2) && knownIds.Contains(row.Item3)) {
                    _____xx__xxxxx____xxx_xx.Add(new Tuple<Guid, Guid, _xxxx_x__xx__x_x_x___x_x, __xxxxxx_xx_x__xx__>(row.Item2, row.Item3, row.Item4, row.Item5));
                }
            }

            // Only rows whose Id was collected above are loaded from the context into the second
            // dictionary.
            foreach (_x___________x_x__x__xxx relation in this.____x_x_xx_x_x__x_x_x_<_x___________x_x__x__xxx>().Where(_xx_x___x____xx__xx__x__ => _xxxx____x__x_xx_x_xx_x.Contains(_xx_x___x____xx__xx__x__.Id))) {
                __xx_x_x_xxx_x_x_x_____.Add(relation.Id, relation);
            }
        }
    }
}
