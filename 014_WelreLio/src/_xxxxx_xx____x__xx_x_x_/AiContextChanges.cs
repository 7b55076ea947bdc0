/*
 * Collects, for one AI context, the ids and names of changed items in seven Guid-to-string maps,
 * and reports through HasModifications whether any of them holds an entry. The constructor gives
 * every map an empty dictionary and leaves AiContextId at Guid.Empty, so a new instance reports no
 * modifications until a caller adds entries.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public class AiContextChanges
    {       

        /// <summary>
        /// Map with ModifiedFieldDefinitionId as key and ModifiedFieldDefinitionName as value
        /// </summary>
        public Dictionary<Guid, string> ModifiedFieldDefinitions { get; set; }

        public Dictionary<Guid, string> ModifiedMap2 { get; set; }

        public Dictionary<Guid, string> ModifiedMap3 { get; set; }

        public Dictionary<Guid, string> ModifiedMap4 { get; set; }

        public Dictionary<Guid, string> ModifiedMap5 { get; set; }

        public Dictionary<Guid, string> ModifiedMap6 { get; set; }

        public Dictionary<Guid, string> ModifiedMap7 { get; set; }

        /// <summary>
        /// The AiContextId (Brain Guid)
        /// </summary>
        public Guid AiContextId { get; set; }

        public AiContextChanges()
        {
            // Starting each map empty rather than null lets HasModifications read Count without
            // checks; a map later set to null through its public setter makes that getter throw.
            ModifiedFieldDefinitions = new Dictionary<Guid, string>();
            ModifiedMap2 = new Dictionary<Guid, string>();
            ModifiedMap3 = new Dictionary<Guid, string>();
            ModifiedMap4 = new Dictionary<Guid, string>();
            ModifiedMap5 = new Dictionary<Guid, string>();
            ModifiedMap6 = new Dictionary<Guid, string>();
            ModifiedMap7 = new Dictionary<Guid, string>();

            AiContextId = Guid.Empty;
        }

        /// <summary>
        /// Indicates whether something has been modified.
        /// </summary>
        public bool HasModifications
        {
            get
            {
                // True as soon as any one map is non-empty; the order of the checks does not
                // change the result.
                return ModifiedFieldDefinitions.Count > 0 ||
                       ModifiedMap4.Count > 0 ||
                       ModifiedMap2.Count > 0 ||
                       ModifiedMap3.Count > 0 ||
                       ModifiedMap5.Count > 0 ||
                       ModifiedMap6.Count > 0 ||
                       ModifiedMap7.Count > 0;
            }
        }
    }
}
