/*
 * Holds a brain's identity and display settings, serialized with Json.NET under the listed
 * property names. Create builds an instance with a caller-supplied Id and then fills the other six
 * properties through Update, so both paths copy the same values from the source.
 */
using System;
using Newtonsoft.Json;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx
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

        /// <summary>
        /// Serialized under the key "BrainVisibility" rather than the property's own name.
        /// </summary>
        [JsonProperty("BrainVisibility")]
        public __x_xx___x___x__x Visibility { get; set; }

        [JsonProperty("EmbedLinkedWebPages")]
        public _xx_____xx____xx_xx___ EmbedLinkedWebPages { get; set; }

        [JsonProperty("HideTagsInPlex")]
        public bool HideTagsInPlex { get; set; }

        /// <summary>
        /// Overwrites every property except Id from source. Source must not be null, because each
        /// line reads a member of it.
        /// </summary>
        public void Update(__xxx_xx____xxx__xxx__xx source)
        {
            Name = source._x___x_xxx___xxxxx_x_xx;
            HomeThoughtId = source.__xxx___x__x_x_xx_x____;
            ThumbnailDate = source._xxxxx___xxx__xxxxxxx;

            Visibility = source._x_xx_x_x__x___x_x___x_x;
            EmbedLinkedWebPages = source.__x__x_x_x_xxx___x__xx_x;
            HideTagsInPlex = source._xx_x_xxx_xxx__x____x___;
        }

        public static BrainInfo Create(Guid id, __xxx_xx____xxx__xxx__xx source)
        {
            // A null source yields null rather than an instance with only Id set.
            if (source == null) return null;

            BrainInfo info = new BrainInfo { Id = id };
            info.Update(source);
            return info;
        }
    }
}
