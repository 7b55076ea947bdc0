/*
 * Loads a neighbourhood of records around one Guid in a single database round trip and returns it
 * as three collections. One command is built from a base text plus fragments chosen by the two
 * flags, then read as four result sets in a fixed order: three sets of five-column link rows and
 * one set of Guids. The link rows decide which node Ids are kept, which link Ids are kept, and
 * which endpoint pairs are returned. Entities for the kept Ids are then fetched through
 * _xx___xxx_x_xxx_x_xx_xx and put in the two dictionaries keyed by Id.
 */
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace WelreLio._x_xxx__xx_xxx___.CoreStorage
{
    public sealed partial class ______x___xx_xxx_xxxx : IDisposable
    {
        /// <summary>
        /// Every out collection is assigned at the start, so each one is non-null even when the
        /// queries return no rows.
        /// </summary>
        public void _xxxxx__x_x_xxx___xxx__(Guid ___xx_xx_xx_xx____x_x, bool ___xx_______x_xxxxx_x__x, bool _x_x__x__x_x___xx_xx_x__, out Dictionary<Guid, ___xxxxx_x_xx___xx__xx_> ___x___x_xx_x__x___xxxx, out Dictionary<Guid, ___xxx__xx_x_x_x_xxxx_x> _xxx_x___xxx__x____xxx_x, out HashSet<Tuple<Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__>> __x___xxxx______x_x__xx_)
        {
            ___x___x_xx_x__x___xxxx = new Dictionary<Guid, ___xxxxx_x_xx___xx__xx_>();
            _xxx_x___xxx__x____xxx_x = new Dictionary<Guid, ___xxx__xx_x_x_x_xxxx_x>();
            __x___xxxx______x_x__xx_ = new HashSet<Tuple<Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__>>();
            // Each row holds an Id in Item1, two endpoint Ids in Item2 and Item3, and two enum
            // values in Item4 and Item5, read from columns 0 to 4.
            List<Tuple<Guid, Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__>> firstRows = new List<Tuple<Guid, Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__>>();
            List<Tuple<Guid, Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__>> secondRows = new List<Tuple<Guid, Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__>>();
            List<Tuple<Guid, Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__>> thirdRows = new List<Tuple<Guid, Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__>>();
            // Ids from the fourth result set; kept node Ids and returned pairs are both limited by
            // this set.
            HashSet<Guid> knownIds = new HashSet<Guid>();
            DbConnection connection = ___xx___x__xxxx___xxx_xx.Database.GetDbConnection();
            // The raw connection of the context is opened here so the command can run outside
            // entity tracking.
            connection.Open();
            using (DbCommand command = connection.CreateCommand())
            {
                command.CommandText = ___x_____x_xxxxxxxxxx_;
                command.CommandText += __x_x_x_x_x_xxx_____x___("¹´´EDZ5UG\nwjp\u000Bm\03\r\u001C\u0017\u001F\nö¬ÄÒäúê\u0096", "");
                // Each flag appends one more fragment to the command text, so the order of these
                // appends shapes the final batch.
                if (___xx_______x_xxxxx_x__x)
                {
                    command.CommandText += __x_x_x_x_x_xxx_____x___("", "");
                }
                if (_x_x__x__x_x___xx_xx_x__)
                {
                    command.CommandText += __x_x_x_x_x_xxx_____x___("", "x\u000FùÄT");
                }
                command.CommandText += __x_x_x_x_x_xxx_____x___("\u00127oI\u0014r\u000Cix\u0004\u001B))0.¡ÜçùèÃÃÆð¤\u0086î\u0093\u008E¬§ÑÛGb`pnB^XWQ\t#1rB&\"}7á¬ÚÔ\u0081\u0080üóñ\u0081\u0088\u0086ù´\u008F\u0081\u0080\u009Bl\u007F[}b\u0007hgs\u000Ejr\u001F:\u0008\u0008\u0006\u001AöàÿùÑËÉ\u009A\u009A\u008E\u009AÅ\u009F¹Ä¢¼Ù)[JZXg\u007F\u0012m((;24\u0017#\u00159_ÀßÛÖ\u0082\u008A÷ÒÐ\u00A0¾²®\u0088\u0087\u0081¢\u008Aj%3Us\"fR\u001D\r\u0005rq3\"\"0?×ªÅððÓÊÜÏ\u008B\u00AD\u0092÷\u0098·£¾Ú!Nuy{WMGS.&\u001B!2MK=+\u008AÎêµÕí\u008A\u0099ëú\u008A\u0088\u0097\u008FÂ½\u0098\u0098\u008Bae`RFh\u0010ql\n\u0001sy2\u0001\r\u001A\u0014êìáËÅËÏÁÕµ¯¢ñÿ©¿þ²g*XV?\u000E~qw\u0007\n\u0004w\n\r\u0003\u0006\u001DéüÆòß\u0084íàö\u008Dçí\u0086µ\u0081\u0086\u0098\u0096gt\\ppB^XNZ5d}Q", "\u000Fì\u000C\u0010e$ú»âãy");
                // The query is parameterised by the root Guid rather than concatenating it into
                // the text.
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = __x_x_x_x_x_xxx_____x___("3;âüæàøðÃÝÌ§¯º\u009C¸", "ìuø\u0018s¯ª");
                parameter.Value = ___xx_xx_xx_xx____x_x;
                command.Parameters.Add(parameter);
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        firstRows.Add(new Tuple<Guid, Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__>(reader.GetGuid(0), reader.GetGuid(1), reader.GetGuid(2), (__x_xx____x_xx__x_xx_)reader.GetInt32(3), (_xxx__xxx__x_____x__xx__)reader.GetInt32(4)));
                    }
                    // The result sets must be read in this order; NextResult moves on even when
                    // the set before it was empty.
                    reader.NextResult();
                    while (reader.Read())
                    {
                        secondRows.Add(new Tuple<Guid, Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__>(reader.GetGuid(0), reader.GetGuid(1), reader.GetGuid(2), (__x_xx____x_xx__x_xx_)reader.GetInt32(3), (_xxx__xxx__x_____x__xx__)reader.GetInt32(4)));
                    }
                    reader.NextResult();
                    while (reader.Read())
                    {
                        thirdRows.Add(new Tuple<Guid, Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__>(reader.GetGuid(0), reader.GetGuid(1), reader.GetGuid(2), (__x_xx____x_xx__x_xx_)reader.GetInt32(3), (_xxx__xxx__x_____x__xx__)reader.GetInt32(4)));
                    }
                    reader.NextResult();
                    while (reader.Read())
                    {
                        knownIds.Add(reader.GetGuid(0));
                    }
                }
            }
            // The first set holds the kept node Ids; the second holds the Item2 ends of first-set
            // rows that point at the root with member ___xxxxx__xxx_xx__x____x.
            HashSet<Guid> _xxx______x_x__x_xx_xx_ = new HashSet<Guid>();
            HashSet<Guid> ___x__xxxx__x_______x_x_ = new HashSet<Guid>();
            foreach (Tuple<Guid, Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__> row in firstRows)
            {
                _xxx______x_x__x_xx_xx_.Add(row.Item2);
                _xxx______x_x__x_xx_xx_.Add(row.Item3);
                if (row.Item3 == ___xx_xx_xx_xx____x_x && row.Item4 == __x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x) {
                    ___x__xxxx__x_______x_x_.Add(row.Item2);
                }
            }
            // A second-set row with that same member, starting at one of those ends, adds its
            // Item3. Example: with first row (L1, A, Root, that member) and second row (L2, A, B,
            // that member), B is added.
            foreach (Tuple<Guid, Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__> row in secondRows.Where(candidate => ___x__xxxx__x_______x_x_.Contains(candidate.Item2) && candidate.Item4 == __x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x))
            {
                _xxx______x_x__x_xx_xx_.Add(row.Item3);
            }
            // The kept node Ids are cut down to known Ids, and then the root is added back, so the
            // root stays in the set even when it is not known.
            _xxx______x_x__x_xx_xx_.IntersectWith(knownIds);
            _xxx______x_x__x_xx_xx_.Add(___xx_xx_xx_xx____x_x);
            foreach (___xxxxx_x_xx___xx__xx_ item in _xx___xxx_x_xxx_x_xx_xx<___xxxxx_x_xx___xx__xx_>().Where(___xxxxx___x__x_x__x_xxx => _xxx______x_x__x_xx_xx_.Contains(___xxxxx___x__x_x__x_xxx.Id)))
            {
                // Dictionary.Add throws if two entities share an Id.
                ___x___x_xx_x__x___xxxx.Add(item.Id, item);
            }
            // Link Ids whose two ends are both kept nodes; all three row sets feed this set.
            HashSet<Guid> _x__xxxxxxx___xx_xx__xx = new HashSet<Guid>();
            foreach (Tuple<Guid, Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__> row in firstRows)
            {
                if (_xxx______x_x__x_xx_xx_.Contains(row.Item2) && _xxx______x_x__x_xx_xx_.Contains(row.Item3))
                {
                    _x__xxxxxxx___xx_xx__xx.Add(row.Item1);
                }
                // Pairs are filtered by knownIds and not by the kept node set. In the example,
                // with knownIds {A, B}, L1 is kept as a link because the root was added back, but
                // its (A, Root) pair is not returned.
                if (knownIds.Contains(row.Item2) && knownIds.Contains(row.Item3))
                {
                    // Tuple equality compares the items, so the same endpoints and enum values
                    // coming from several rows or sets collapse into one entry.
                    __x___xxxx______x_x__xx_.Add(new Tuple<Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__>(row.Item2, row.Item3, row.Item4, row.Item5));
                }
            }
            foreach (Tuple<Guid, Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__> row in secondRows)
            {
                if (_xxx______x_x__x_xx_xx_.Contains(row.Item2) && _xxx______x_x__x_xx_xx_.Contains(row.Item3))
                {
                    _x__xxxxxxx___xx_xx__xx.Add(row.Item1);
                }
                if (knownIds.Contains(row.Item2) && knownIds.Contains(row.Item3))
                {
                    __x___xxxx______x_x__xx_.Add(new Tuple<Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__>(row.Item2, row.Item3, row.Item4, row.Item5));
                }
            }
            foreach (Tuple<Guid, Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__> row in thirdRows)
            {
                if (_xxx______x_x__x_xx_xx_.Contains(row.Item2) && _xxx______x_x__x_xx_xx_.Contains(row.Item3))
                {
                    _x__xxxxxxx___xx_xx__xx.Add(row.Item1);
                }
                if (knownIds.Contains(row.Item2) && knownIds.Contains(row.Item3))
                {
                    __x___xxxx______x_x__xx_.Add(new Tuple<Guid, Guid, __x_xx____x_xx__x_xx_, _xxx__xxx__x_____x__xx__>(row.Item2, row.Item3, row.Item4, row.Item5));
                }
            }
            // Only links whose Id was collected above are loaded; Add again throws on a repeated
            // Id.
            foreach (___xxx__xx_x_x_x_xxxx_x item in _xx___xxx_x_xxx_x_xx_xx<___xxx__xx_x_x_x_xxxx_x>().Where(___xxxxx___x__x_x__x_xxx => _x__xxxxxxx___xx_xx__xx.Contains(___xxxxx___x__x_x__x_xxx.Id)))
            {
                _xxx_x___xxx__x____xxx_x.Add(item.Id, item);
            }
        }
    }
}
