/*
 * Looks up thoughts and modification history through the generic Query method, with each public
 * method running one filtered, ordered query and taking its first row. FindThoughtByName builds a
 * LIKE pattern from the given name and a decoded suffix, then applies optional filters on
 * forgotten and ACType. GetNameAtDate and GetModificationDateTime both pick the most recent
 * Modification by CreationDateTime, so their results depend on that timestamp being set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using WelreLio.Core.Entities;

namespace WelreLio.Core.Data
{
    public sealed partial class BrainDataAccess : IDisposable
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// ATTENTION on ne peut trouver qu'un mot, le premier match des "mots" est trouvé le mot le plus petit correspondant
        /// </summary>
        public Thought FindThoughtByName(string name, bool includeForgotten, bool excludePrivate)
        {
            // The four branches cover the flag combinations: includeForgotten drops the
            // ForgottenDateTime == null filter, and excludePrivate adds ACType != 1.
            if (includeForgotten && !excludePrivate)
            {
                // Ordering by name length makes the shortest matching name win, and FirstOrDefault
                // gives null when nothing matches.
                return Query<Thought>().Where(thought => EF.Functions.Like(thought.Name, $"{name}" + DecryptString("]", "")))
                       .OrderBy(thought => thought.Name.Length).FirstOrDefault();
            }
            else if (includeForgotten && excludePrivate)
            {
                return Query<Thought>().Where(thought => EF.Functions.Like(thought.Name, $"{name}" + DecryptString("\u0006", "")) && thought.ACType != 1)
                       .OrderBy(thought => thought.Name.Length).FirstOrDefault();
            }
            else if (!includeForgotten && !excludePrivate)
            {
                return Query<Thought>().Where(thought => EF.Functions.Like(thought.Name, $"{name}" + DecryptString("¹", ""))
                       && thought.ForgottenDateTime == null)
                       .OrderBy(thought => thought.Name.Length).FirstOrDefault();
            }
            else if (!includeForgotten && excludePrivate)
            {
                return Query<Thought>().Where(thought => EF.Functions.Like(thought.Name, $"{name}" + DecryptString("4", "ÐþéW>\"¯ü7àw¹\u001B\u000E"))
                       && thought.ForgottenDateTime == null && thought.ACType != 1)
                       .OrderBy(thought => thought.Name.Length).FirstOrDefault();
            }
            else
            {
                throw new Exception(DecryptString("ZrCBQX,g+'.\u000C\u0018", "¼ýC\u0018\u0016Ç§»"));
            }
        }

        /// <summary>
        /// Get the name held by a source at a given date, according to its Modifications
        /// </summary>
        public string GetNameAtDate(Guid sourceId, DateTime date)
        {
            // Only these three kinds of modification are treated as changing or fixing a source's
            // name.
            HashSet<Modification.ModificationType> modificationTypes = new HashSet<Modification.ModificationType>()
                    {
                        Modification.ModificationType.Created,
                        Modification.ModificationType.ChangedName,
                        Modification.ModificationType.Deleted
                    };
            // The date bound is inclusive, so a change stamped exactly at the given date already
            // counts. For example, Created "A" on day 1 and ChangedName "B" on day 5 give "A" for
            // day 3 and "B" for day 5.
            var s = Query<Modification>().Where(modification => modification.SourceId == sourceId
                && modification.CreationDateTime <= date &&
                modificationTypes.Contains(modification.ModType))
                .OrderByDescending(modification => modification.CreationDateTime)
                .FirstOrDefault();
            // Falls back to OldValue when the latest record has no NewValue, and returns null when
            // no record exists.
            return s?.NewValue ?? s?.OldValue;
        }

        /// <summary>
        /// Get the Datetime of the latest Modification referring to the given id
        /// </summary>
        public DateTime? GetModificationDateTime(Guid extraAId)
        {
            // Gives null when no modification refers to this id.
            var s = Query<Modification>().Where(modification => modification.ExtraAId == extraAId)
                .OrderByDescending(modification => modification.CreationDateTime)
                .FirstOrDefault();
            return s?.CreationDateTime;
        }
    }
}
