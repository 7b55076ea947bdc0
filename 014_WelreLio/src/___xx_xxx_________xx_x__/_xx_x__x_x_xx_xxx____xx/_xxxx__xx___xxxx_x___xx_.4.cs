/*
 * Loads a thought, the thoughts reached from it and the link records among them by running one
 * batched SQL command on the context's connection and then filtering the returned rows in memory.
 * The command text is built from a base field plus fragments produced by a helper, two of which
 * are chosen by the flags. The command returns four result sets: three of link rows and one of
 * thought IDs. The first two link sets and the ID set decide which thoughts are loaded. All three
 * link sets decide which link records are loaded and which link descriptions are added to the
 * embedding set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Models = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;

namespace WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx
{
    public sealed partial class _xxxx__xx___xxxx_x___xx_ : IDisposable
    {
        /// <summary>
        /// Gets all of the thoughts contained by a thought.
        /// </summary>
        /// <param name="thoughtId">
        /// The ID of the thought that contains the thoughts to select.
        /// </param>
        /// <param name="appendFirstClause">
        /// A 'Boolean' indicating whether to append the first optional clause to the query.
        /// </param>
        /// <param name="appendSecondClause">
        /// A 'Boolean' indicating whether to append the second optional clause to the query.
        /// </param>
        /// <param name="thoughts">
        /// A dictionary containing the selected thoughts, keyed by their IDs.
        /// </param>
        /// <param name="links">
        /// A dictionary containing the records of the links between the selected thoughts, keyed by their IDs.
        /// </param>
        /// <param name="embeddings">
        /// A set of tuples describing the links whose ends are both known thoughts.
        /// </param>
        public void __x_xx__x_x_xx_xxxx_xxx(
            Guid thoughtId,
            bool appendFirstClause,
            bool appendSecondClause,
            out Dictionary<Guid, Models._xxx_x__x_x_x_____xx__x> thoughts,
            out Dictionary<Guid, Models.___xxxx___x_x_xxx_x__x__> links,
            out HashSet<Tuple<Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx>> embeddings)
        {
            // The out parameters are assigned before any query runs, so on a normal return the
            // caller always gets non-null collections, which are empty when no rows match.
            thoughts = new Dictionary<Guid, Models._xxx_x__x_x_x_____xx__x>();
            links = new Dictionary<Guid, Models.___xxxx___x_x_xxx_x__x__>();
            embeddings = new HashSet<Tuple<Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx>>();
            // Each tuple holds columns 0 to 4 of one row. Item1 is compared with link record IDs,
            // Item2 and Item3 are the two end thought IDs, and Item4 and Item5 are integer columns
            // cast to the two enums.
            List<Tuple<Guid, Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx>> firstLinks = new List<Tuple<Guid, Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx>>();
            List<Tuple<Guid, Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx>> secondLinks = new List<Tuple<Guid, Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx>>();
            List<Tuple<Guid, Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx>> thirdLinks = new List<Tuple<Guid, Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx>>();
            // Filled from the fourth result set; it limits which candidate thoughts are kept and
            // decides which rows become embeddings.
            HashSet<Guid> knownIds = new HashSet<Guid>();
            // ExecuteReader needs an open connection, so the connection behind the context's
            // Database facade is opened here before the command is created.
            System.Data.Common.DbConnection connection = _xx_________xx____x_x.Database.GetDbConnection();
            connection.Open();
            using (System.Data.Common.DbCommand command = connection.CreateCommand())
            {
                command.CommandText = _x_x_xxx_xxx_xxxx_x_xx;
                // Fragments are concatenated in call order, so this fragment, the optional ones
                // and the closing fragment must keep this sequence for the SQL text to stay well
                // formed.
                command.CommandText += _x___xxx_xxxxx_____xxxx_(
                    "", "Ú£>¸í\u0018]+½òk\t");

                // Each flag only adds its fragment at this point, before the closing fragment, so
                // the final text depends on both flags together.
                if (appendFirstClause)
                {
                    command.CommandText += _x___xxx_xxxxx_____xxxx_(
                        "óÓ±\u00AD¾¬«\u0083\u0083°\u009AwoEqrC\r}hb\u0007\u0005\u001B\u0012E-=>¡", "Ù\\æ\u0098¼$Ó\u0004±g³");
                }

                if (appendSecondClause)
                {
                    command.CommandText += _x___xxx_xxxxx_____xxxx_(
                        "", "");
                }

                command.CommandText += _x___xxx_xxxxx_____xxxx_(
                    "Mf\u001C8C#?XWÕÈØÞáý\u0090ãÖª¹´²\u0095¡\u008B·ÝC^\\W\u0001\u000BhSS!93-\t\u0008\0:\u0012æ£±×Í¬äÐ\u009B\u008B\u0087ðÿ\u008D\u00A0\u00A0¶¹V)D\u007FqPK[N\u0008,\rv\u001B6$?Y£ÀëûùÑËÅÑÐ¨\u0082º¾ËÉ¿¥ôOi4Rl\t\u0018d{\t\t\u0010\u000EA<\u0007\u0019\u0008ããæÐÄæ\u008Eóî\u008C\u0087ñû\u0098\u0083\u0083\u0091\u0089b~xwqrZ[\u0012b\u0006\u0002]\u0017\u0001L:4¡\u00A0ÜÓÑáèæ\u0099\u0094¯¡\u00A0»\u008B\u009E¸\u009CB'HGSn\n\u0012\u007FZ((&:\u0016\0\u001F\u0019*òãººîú¥ÿÙä\u0082\u009CùÈ´«¹¹G_2MHH[RT7\u00035\u0019\u007F ?;6¢ªÃþüÉÅÝÝ²\u009Aªº¼\u0090\u0082\u0084\u009Cr!/YO.bV\u0019\t\tn}\u000F&&4;+¦Ùüô×ÎØÃ÷¡\u008Eó\u009C³§¢ÖÞVeqvHFHEo!'3-\t\u0011\u000B\u0006Uª\u0080", "\u0006\u008AqE>");

                // The root ID goes to the database as a parameter value, not as part of the
                // command text.
                System.Data.Common.DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = _x___xxx_xxxxx_____xxxx_(
                    "", "}b£>è\u009E='k ");

                parameter.Value = thoughtId;
                command.Parameters.Add(parameter);
                // The reader returns the batch's result sets in order, and each set is copied into
                // its own collection before the next one is read.
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        firstLinks.Add(new Tuple<Guid, Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx>(
                            reader.GetGuid(0),
                            reader.GetGuid(1),
                            reader.GetGuid(2),
                            (Models._x_xxx__xxxx__xx__x_x__x)reader.GetInt32(3),
                            (Models.____x________xx____xx)reader.GetInt32(4)));
                    }

                    // NextResult moves to the next set, so which list receives which rows depends
                    // only on the order in which the command produces its sets.
                    reader.NextResult();
                    while (reader.Read())
                    {
                        secondLinks.Add(new Tuple<Guid, Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx>(
                            reader.GetGuid(0),
                            reader.GetGuid(1),
                            reader.GetGuid(2),
                            (Models._x_xxx__xxxx__xx__x_x__x)reader.GetInt32(3),
                            (Models.____x________xx____xx)reader.GetInt32(4)));
                    }

                    reader.NextResult();
                    while (reader.Read())
                    {
                        thirdLinks.Add(new Tuple<Guid, Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx>(
                            reader.GetGuid(0),
                            reader.GetGuid(1),
                            reader.GetGuid(2),
                            (Models._x_xxx__xxxx__xx__x_x__x)reader.GetInt32(3),
                            (Models.____x________xx____xx)reader.GetInt32(4)));
                    }

                    reader.NextResult();
                    // Only column 0 of the fourth set is read.
                    while (reader.Read())
                    {
                        knownIds.Add(reader.GetGuid(0));
                    }
                }
            }

            HashSet<Guid> selectedIds = new HashSet<Guid>();
            HashSet<Guid> childIds = new HashSet<Guid>();
            // Both ends of every first-set row become candidates. Item2 is also recorded as a
            // child when Item3 is the root and Item4 equals the specific enum member tested here.
            foreach (Tuple<Guid, Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx> link in firstLinks)
            {
                selectedIds.Add(link.Item2);
                selectedIds.Add(link.Item3);

                if (link.Item3 == thoughtId && link.Item4 == Models._x_xxx__xxxx__xx__x_x__x.___xxx______xxx____xx_x)
                {
                    childIds.Add(link.Item2);
                }
            }

            // The second set adds only the Item3 end of rows whose Item2 is a child and whose kind
            // matches. For example, with root R, first row (L1, A, R, member) and second rows (L3,
            // A, C, member) and (L4, D, E, member), C is added but E is not, because D is not a
            // child.
            foreach (Tuple<Guid, Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx> link in secondLinks.Where(
                entry => childIds.Contains(entry.Item2)
                && entry.Item4 == Models._x_xxx__xxxx__xx__x_x__x.___xxx______xxx____xx_x))
            {
                selectedIds.Add(link.Item3);
            }

            // Candidates missing from the ID set are dropped. The root is added afterward, so it
            // is looked up even when the fourth set does not contain it.
            selectedIds.IntersectWith(knownIds);

            selectedIds.Add(thoughtId);
            foreach (Models._xxx_x__x_x_x_____xx__x thought in _xx______x___xxx____xxx<Models._xxx_x__x_x_x_____xx__x>().Where(
                item => selectedIds.Contains(item.Id)))
            {
                // Dictionary.Add throws on a duplicate key, so the enumerated sequence must not
                // yield the same Id twice.
                thoughts.Add(thought.Id, thought);
            }

            // Link selection checks selectedIds, but embeddings check knownIds. Continuing the
            // example, if R is not in the ID set, L1 is still a selected link because R was added
            // to selectedIds, but L1 gives no embedding.
            HashSet<Guid> selectedLinkIds = new HashSet<Guid>();
            foreach (Tuple<Guid, Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx> link in firstLinks)
            {
                if (selectedIds.Contains(link.Item2)
                    && selectedIds.Contains(link.Item3))
                {
                    selectedLinkIds.Add(link.Item1);
                }

                if (knownIds.Contains(link.Item2)
                    && knownIds.Contains(link.Item3))
                {
                    // The embedding tuple drops the link ID. Tuple equality compares items, so
                    // rows with the same ends and codes, in the same set or in different sets,
                    // collapse into one entry.
                    embeddings.Add(new Tuple<Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx>(
                        link.Item2, link.Item3, link.Item4, link.Item5));
                }
            }

            foreach (Tuple<Guid, Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx> link in secondLinks)
            {
                if (selectedIds.Contains(link.Item2)
                    && selectedIds.Contains(link.Item3))
                {
                    selectedLinkIds.Add(link.Item1);
                }

                if (knownIds.Contains(link.Item2)
                    && knownIds.Contains(link.Item3))
                {
                    embeddings.Add(new Tuple<Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx>(
                        link.Item2, link.Item3, link.Item4, link.Item5));
                }
            }

            // The third set adds no thought IDs, but its rows can still become selected links or
            // embeddings when their ends qualify.
            foreach (Tuple<Guid, Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx> link in thirdLinks)
            {
                if (selectedIds.Contains(link.Item2)
                    && selectedIds.Contains(link.Item3))
                {
                    selectedLinkIds.Add(link.Item1);
                }

                if (knownIds.Contains(link.Item2)
                    && knownIds.Contains(link.Item3))
                {
                    embeddings.Add(new Tuple<Guid, Guid, Models._x_xxx__xxxx__xx__x_x__x, Models.____x________xx____xx>(
                        link.Item2, link.Item3, link.Item4, link.Item5));
                }
            }

            // Link records are fetched by the IDs collected from all three sets. A duplicate Id
            // here would also make Add throw.
            foreach (Models.___xxxx___x_x_xxx_x__x__ record in _xx______x___xxx____xxx<Models.___xxxx___x_x_xxx_x__x__>().Where(
                item => selectedLinkIds.Contains(item.Id)))
            {
                links.Add(record.Id, record);
            }
        }
    }
}
