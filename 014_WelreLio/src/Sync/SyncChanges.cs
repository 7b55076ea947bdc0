/*
 * Collects pending changes for seven entity kinds, each a map from Guid to string. The constructor
 * starts every map empty and FirstMerge at Guid.Empty. HasChanges is true when any of the seven
 * maps has an entry, and FirstMerge plays no part in it. Assigning null to a map through its
 * public setter makes HasChanges throw.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Sync
{
    public class SyncChanges
    {
        public Dictionary<Guid, string> PrimaryKeys { get; set; }
        public Dictionary<Guid, string> Brains { get; set; }
        public Dictionary<Guid, string> FieldDefinitions { get; set; }
        public Dictionary<Guid, string> Fields { get; set; }
        public Dictionary<Guid, string> Subjects { get; set; }
        public Dictionary<Guid, string> Validations { get; set; }
        public Dictionary<Guid, string> Cards { get; set; }

        public Guid FirstMerge { get; set; }

        public SyncChanges()
        {
            PrimaryKeys = new Dictionary<Guid, string>();
            Brains = new Dictionary<Guid, string>();
            FieldDefinitions = new Dictionary<Guid, string>();
            Fields = new Dictionary<Guid, string>();
            Subjects = new Dictionary<Guid, string>();
            Validations = new Dictionary<Guid, string>();
            Cards = new Dictionary<Guid, string>();
            FirstMerge = Guid.Empty;
        }

        public bool HasChanges => PrimaryKeys.Count > 0 ||
        Fields.Count > 0 ||
        Brains.Count > 0 ||
        FieldDefinitions.Count > 0 ||
        Subjects.Count > 0 ||
        Validations.Count > 0 ||
        Cards.Count > 0;

    }
}
