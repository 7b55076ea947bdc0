using System;
using Newtonsoft.Json;
using WelreLio._x_x___xxx_xx___xxx__x_._xxxx__x__xx_xx__x__._x____x__xx_x______x_xx;
using WelreLio._x_xxx_xx____xxxxx____.__xx__xx___xxx_x______xx;
using WelreLio._x_xxx_xx____xxxxx____;

namespace WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__
{
    /// <summary>
    /// Contains all Thought type information.
    /// </summary>
    public sealed class ThoughtType
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [JsonProperty("Id")]
        public Guid Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [JsonProperty("Name")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the home thought id.
        /// </summary>
        /// <value>The home thought id.</value>
        [JsonProperty("HomeThoughtId")]
        public Guid HomeThoughtId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the thumbnail date.
        /// </summary>
        /// <value>The thumbnail date.</value>
        [JsonProperty("ThumbnailDate")]
        public DateTime ThumbnailDate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets welrelio visibility.
        /// </summary>
        /// <value>Welrelio visibility.</value>
        [JsonProperty("BrainVisibility")]
        public __xx_xx_x___xxxx__x_x_ BrainVisibility
        {
            get;
            set;
        }

        /// <summary>
        /// Determines whether [embed linked web pages].
        /// </summary>
        /// <value>The setting for embedding linked web pages.</value>
        [JsonProperty("EmbedLinkedWebPages")]
        public __x___xxxx_xxx_____x_x__ EmbedLinkedWebPages
        {
            get;
            set;
        }

        /// <summary>
        /// Determines whether if tags should be hidden in the plex.
        /// </summary>
        /// <value><c>true</c> if tags should be hidden; otherwise, <c>false</c>.</value>
        [JsonProperty("HideTagsInPlex")]
        public bool HideTagsInPlex
        {
            get;
            set;
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        /// <param name="type">The type to update with.</param>
        public void Update(_xxx_x_xx__x_xx______xx_ type)
        {
            if (type == null)
            {
                return;
            }
            Name = type._x_xxxxxxxxx____x_xxx_x_;
            HomeThoughtId = type.__x__x_xxxxxx_xxx_xxx_x_;
            ThumbnailDate = type._x__x_xxxxx_x_x___x_xx_;
            BrainVisibility = type._x_xxxxx_x_x_xx_xx_x__;
            EmbedLinkedWebPages = type._x___xxxxx_xxx____x_____;
            HideTagsInPlex = type._xxxx_x__xx_xx__xx__xxx;
        }

        /// <summary>
        /// Creates from identifiers.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static ThoughtType Create(Guid id, _xxx_x_xx__x_xx______xx_ type)
        {
            var e = new ThoughtType
            {
                Id = id
            };
            e.Update(type);

            return e;
        }
    }
}
