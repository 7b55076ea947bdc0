/*
 * Holds a JSON-serializable summary of a brain's settings and keeps it in step with a Brain by
 * copying that brain's fields across; Create builds a fresh header with a given id and then fills
 * in the rest from the brain.
 */
using Newtonsoft.Json;
using System;

namespace WelreLio.Core.Brains
{
    public sealed class BrainHeader
    {
        [JsonProperty("Id")]
        public Guid Id { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("HomeThoughtId")]
        public Guid HomeThoughtId { get; set; }

        [JsonProperty("ThumbnailDate")]
        public DateTime ThumbnailDate { get; set; }

        [JsonProperty("BrainVisibility")]
        public BrainVisibility BrainVisibility { get; set; }

        [JsonProperty("EmbedLinkedWebPages")]
        public EmbedLinkedWebPagesMode EmbedLinkedWebPages { get; set; }

        [JsonProperty("HideTagsInPlex")]
        public bool HideTagsInPlex { get; set; }

        public void Update(Brain brain)
        {
            // A null brain leaves every field unchanged, so Create(id, null) yields a header with
            // only Id set.
            if (brain == null)
            {
                return;
            }

            Name = brain.Name;
            HomeThoughtId = brain.HomeThoughtId;
            ThumbnailDate = brain.ThumbnailDate;
            BrainVisibility = brain.Visibility;
            EmbedLinkedWebPages = brain.EmbedLinkedWebPages;
            HideTagsInPlex = brain.HideTagsInPlex;
        }

        public static BrainHeader Create(Guid id, Brain brain)
        {
            BrainHeader result = new BrainHeader();
            // Id is set here rather than in Update because Update never touches Id.
            result.Id = id;
            result.Update(brain);
            return result;
        }
    }
}
