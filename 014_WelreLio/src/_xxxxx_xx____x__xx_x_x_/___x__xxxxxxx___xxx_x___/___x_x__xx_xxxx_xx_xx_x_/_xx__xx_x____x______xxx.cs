using System;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using Newtonsoft.Json;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_
{
    public sealed class _xx__xx_x____x______xxx
    {
        #region Variables

        /// <summary>
        /// Id of the service
        /// </summary>
        [JsonProperty("Id")]
        public Guid _xxxxx______x_xx__xx { get; set; }

        /// <summary>
        /// Name of the service
        /// </summary>
        [JsonProperty("Name")]
        public string _x_______xx___ { get; set; }

        /// <summary>
        /// Id of the Home Thought
        /// </summary>
        [JsonProperty("HomeThoughtId")]
        public Guid _xxxx__x_xxxxx_x___x__x { get; set; }

        /// <summary>
        /// Date of last time the thumbnail was uploaded or modified
        /// </summary>
        [JsonProperty("ThumbnailDate")]
        public DateTime _x__x_____x_xx_x_xx { get; set; }

        /// <summary>
        /// Visibility of welrelio
        /// </summary>
        [JsonProperty("BrainVisibility")]
        public ____xxxxxxx__x__xxxx_x_x __xx_x___x_x____x__xxxxx { get; set; }

        /// <summary>
        /// Determine if web pages linked in welreLio can be embeded in the Neuron UI
        /// </summary>
        [JsonProperty("EmbedLinkedWebPages")]
        public _xxx_x___x_x_xxxxx_x_xx _xxxx__x____x_x_x__x__x { get; set; }

        /// <summary>
        /// Determine if tags text that resembles the reserved format, ie: [TagName], will be displayed under the Plex mode
        /// </summary>
        [JsonProperty("HideTagsInPlex")]
        public bool _xxx_x__xxxxxx_x_xxxx { get; set; }
        #endregion Variables

        public void _xxx_x_x___x_xx__x_x___x(_xxxx_xx__x___x_xxx source)
        {
            if (source == null)
            {
                return;
            }

            _x_______xx___ = source._xxx_x__x__x_x_;

            _xxxx__x_xxxxx_x___x__x = source._xx_xxx___xx_x___xxx__x_;

            _x__x_____x_xx_x_xx = source._____xxx____xx__x_x___x;

            __xx_x___x_x____x__xxxxx = source.__xx_x_xxxxxxx__xx_;

            _xxxx__x____x_x_x__x__x = source._x___x_x______xxxxxx___;

            _xxx_x__xxxxxx_x_xxxx = source.__xxx_x_x_xxxx_x_x_xx;
        }

        public static _xx__xx_x____x______xxx ________x_xxx__x_xxx__xx(Guid id,
            _xxxx_xx__x___x_xxx source)
        {
            var service = new _xx__xx_x____x______xxx
            {
                _xxxxx______x_xx__xx = id
            };
            service._xxx_x_x___x_xx__x_x___x(source);
            return service;
        }
    }
}
