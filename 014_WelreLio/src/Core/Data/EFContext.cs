/*
 * Answers lookups over the Change and Log sets reached through Query<T>; each query filters,
 * orders, and returns the first row or null. Change lookup matches names with a LIKE pattern built
 * from the given name plus a decoded suffix, with optional filters on forgotten rows and ACType.
 * Log lookups take the latest entry for a source up to a given time, or for an ExtraAId overall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using WelreLio.Sys;
using System.Data;
using WelreLio.Core;
using System.Diagnostics.Metrics;
using WelreLio.Core.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio.Core.Data {
    public sealed partial class EFContext : IDisposable
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecodeText(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// The two flags choose one of four queries: a false includeForgotten adds
        /// ForgottenDateTime == null, and a true excludeAcType adds ACType != 1. Ordering by name
        /// length returns the shortest matching name, or null when nothing matches.
        /// </summary>
        public Change GetChangeByName(string name, bool includeForgotten, bool excludeAcType) {
                if (includeForgotten && !excludeAcType)
                    return Query<Change>().Where(c => EF.Functions.Like(c.Name, $"{name}{DecodeText("r",
                        "R#P\u0091\u000B)\u0091")}")).OrderBy(c => c.Name.Length).FirstOrDefault();
                if (includeForgotten & excludeAcType)
                    return Query<Change>().Where(c => EF.Functions.Like(c.Name, $"{name}{DecodeText("&",
                        "U|ÞRE:{7\u009EhsotÝ")}") && c.ACType != 1).OrderBy(c => c.Name.Length).FirstOrDefault();
                if (!includeForgotten && !excludeAcType)
                    return Query<Change>().Where(c => EF.Functions.Like(c.Name, $"{name}{DecodeText("\u0087",
                        "")}") && c.ForgottenDateTime == null).OrderBy(c => c.Name.Length).FirstOrDefault();
                if (!includeForgotten & excludeAcType)
                    return Query<Change>().Where(c => EF.Functions.Like(c.Name, $"{name}{DecodeText("\"",
                        "")}") && c.ForgottenDateTime == null && c.ACType != 1).OrderBy(c => c.Name.Length).FirstOrDefault();
            
                throw new Exception(DecodeText("\u0000",
                    "Ô7¦ø[\u0088§\u0083ÌZÖ"));
        }
        public string GetNameAt(Guid sourceId, DateTime at) {
            // Only these log kinds record a name, so other entries cannot hide the name in force
            // at the given time.
            var nameModTypes = new HashSet<Log.ModType>
            {
                Log.ModType.Created,
                Log.ModType.ChangedName,
                Log.ModType.Deleted
            };
            var s = Query<Log>()
                .Where(l => l.SourceId == sourceId && l.CreationDateTime <= at && nameModTypes.Contains(l.ModType))
                .OrderByDescending(l => l.CreationDateTime)
                .FirstOrDefault();
            // NewValue is used first and OldValue only when NewValue is null; with no matching log
            // the result is null.
            return s?.NewValue ?? s?.OldValue;
        }

        public DateTime? GetLastLogDate(Guid extraAId) {
            var s = Query<Log>()
                .Where(l => l.ExtraAId == extraAId)
                .OrderByDescending(l => l.CreationDateTime)
                .FirstOrDefault();
            // Null when no log has that ExtraAId.
            return s?.CreationDateTime;
        }
    }
}
