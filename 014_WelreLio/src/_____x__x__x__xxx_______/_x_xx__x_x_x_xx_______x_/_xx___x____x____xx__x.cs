using Newtonsoft.Json;

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    public class _xx___x____x____xx__x
    {
        /// <summary>
        ///     Gets or sets a value indicating whether this receiving exchange contains changed thoughts.
        /// </summary>
        [JsonProperty("HasChanges")]
        public bool __xx_xxxx_xxx__x__xx { get; set; }
    }
}
