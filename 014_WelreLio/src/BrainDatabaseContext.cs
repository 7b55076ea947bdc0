/*
 * Runs Entity Framework Core queries over brain neurons and their journal: a prefix search on
 * neuron names, the name in effect for a source at a given moment, and the newest journal time
 * linked to a source. Each query returns null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace WelreLio
{
    public sealed partial class BrainDatabaseContext : IDisposable
    {
        /// <summary>
        /// The flags pick one of four filters: oper true keeps forgotten neurons, ccc true drops
        /// Ignore types. The shortest matching name wins, so for txt "ab", "ab" beats "abc".
        /// </summary>
        public BrainNeuron? GetOnlyOneActual(string txt, Boolean oper, Boolean ccc)
        {
            if (oper && !ccc)
                return this.Set<BrainNeuron>().Where(u => (EF.Functions.Like(u.Name , $"{txt}%")) ).OrderBy(u => u.Name.Length).FirstOrDefault();

            if (oper && ccc)
                return this.Set<BrainNeuron>().Where(u => (EF.Functions.Like(u.Name , $"{txt}%") && u.ACType != (Int32)BrainNeuronACType.Ignore) ).OrderBy(u => u.Name.Length).FirstOrDefault();

            if (!oper && !ccc)
                return this.Set<BrainNeuron>().Where(u => (EF.Functions.Like(u.Name , $"{txt}%") && u.ForgottenDateTime == null) ).OrderBy(u => u.Name.Length).FirstOrDefault();

            if (!oper && ccc)
                return this.Set<BrainNeuron>().Where(u => (EF.Functions.Like(u.Name , $"{txt}%") && u.ForgottenDateTime == null && u.ACType != (Int32)BrainNeuronACType.Ignore) ).OrderBy(u => u.Name.Length).FirstOrDefault();

            throw new Exception();
        }

        public String? GetAssistantInstructions(Guid sourceId, DateTime targetDateTime)
        {
            // Only creations, renames and deletions carry the name text.
            HashSet<BrainNeuronJournal.JColumns> acdsAssits = new(){BrainNeuronJournal.JColumns.Created, BrainNeuronJournal.JColumns.ChangedName, BrainNeuronJournal.JColumns.Deleted};
            BrainNeuronJournal? bnAAssit = this.Set<BrainNeuronJournal>().Where(u => u.SourceId == sourceId && u.CreationDateTime <= targetDateTime && acdsAssits.Contains(u.ModType)).OrderByDescending(u => u.CreationDateTime).FirstOrDefault();

            // Falls back to OldValue when the newest entry has no NewValue.
            return (bnAAssit?.NewValue ?? bnAAssit?.OldValue);
        }

        public DateTime? GetassistantDateTimeDebut(Guid sourceId)
        {
            // Matches on ExtraAId, not SourceId.
            BrainNeuronJournal? bnAAssit = this.Set<BrainNeuronJournal>().Where(u => u.ExtraAId == sourceId).OrderByDescending(u => u.CreationDateTime).FirstOrDefault();
            if (bnAAssit == null)
                return null;
            return bnAAssit.CreationDateTime;
        }
    }
}
