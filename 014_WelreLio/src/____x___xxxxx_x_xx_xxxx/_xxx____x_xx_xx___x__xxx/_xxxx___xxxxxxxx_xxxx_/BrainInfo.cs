/*
 * Holds a brain's id, name, home thought id, thumbnail date and display settings, serialized by
 * Json.NET under the names given in each JsonProperty attribute. Create sets the id and then calls
 * CopyFrom. CopyFrom overwrites every property except Id from the source object.
 */
using System;
using Newtonsoft.Json;

namespace WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_
{
    public sealed class BrainInfo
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
        public _x_xx__x_x_xxx__xxxxxx_x BrainVisibility { get; set; }

        [JsonProperty("EmbedLinkedWebPages")]
        public _x___x__xxxxx__xx______x EmbedLinkedWebPages { get; set; }

        [JsonProperty("HideTagsInPlex")]
        public bool HideTagsInPlex { get; set; }

        /// <summary>
        /// Sets six properties in turn and leaves Id alone, so calling it again on an existing
        /// instance refreshes its data but keeps its identity.
        /// </summary>
        public void CopyFrom(_x___x_x__x_xxxxxx_x_x__ source)
        {
            Name = source._xxxxxxx_xx______x__xxxx;
            HomeThoughtId = source._____x_x_x_x_x_xx_xxx_x_;
            ThumbnailDate = source._xxxx__x___xx___xx_xx_x_;
            BrainVisibility = source._xx_x_xx_x__xx____x_x_;
            EmbedLinkedWebPages = source._x__x_x_x_xx_xx___xxx___;
            HideTagsInPlex = source.____x__x_xx__xx_x;
        }

        /// <summary>
        /// The id is set before CopyFrom runs and survives it, because CopyFrom never assigns Id.
        /// </summary>
        public static BrainInfo Create(Guid id, _x___x_x__x_xxxxxx_x_x__ source)
        {
            var c = new BrainInfo
            {
                Id = id
            };
            c.CopyFrom(source);
            return c;
        }
    }
}
