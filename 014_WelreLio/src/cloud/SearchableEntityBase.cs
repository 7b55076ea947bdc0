/*
 * Plain storage record for a search entry; SearchableEntity.FromSearchableEntityBase copies these
 * fields, reading Data as extractor output and Sentence or Summary by entity type.
 */
using System;
using WelreLio.cloud.Types;

namespace WelreLio.cloud
{
    public class SearchableEntityBase
    {
        public Guid Id { get; set; }
        public String Data { get; set; }
        public Guid BrainId { get; set; }
        public Guid SearchableEntityId { get; set; }
        public string Summary { get; set; }
        public string Sentence { get; set; }
        public SearchableEntityType SearchableEntityType { get; set; }
        public BrainUpdater.TaskBySentences TaskBySentences { get; set; }
        public SearchableEntitySubType SearchableEntitySubType { get; set; }
        public SearchIndexType SearchableIndexType { get; set; }
    }
}
