using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio.____x___xx__xxxxx__xxxxx;

#pragma warning disable CS1591

namespace WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_
{
    public class Bundle
    {
        #region Variables

        /// <summary>
        /// Search by GUID
        /// </summary>
        [JsonProperty("Id")]
        public Guid _x_xxxx__xxxx__xxxxxx___ { get; set; }

        /// <summary>
        /// Search by attachments types and locations
        /// </summary>
        [JsonProperty("SourceAccessContext")]
        public __x____xx__xxx_x____xxxx
           _x_x_x_xxx____xxxxx_x_ { get; set; }

        /// <summary>
        /// List of attachment
        /// </summary>
        [JsonProperty("Attachments")]
        public HashSet<__xx_x__xxxxx_xx___x_x_> __xxxx__x_xx____xx__xxx { get; set; }

        public Bundle()
        {
            _x_xxxx__xxxx__xxxxxx___ = Guid.NewGuid();
            __xxxx__x_xx____xx__xxx = new HashSet<__xx_x__xxxxx_xx___x_x_>();
        }
        #endregion Variables

        #region Methods
        /// <summary>
        /// Transform the IApisObject into an array of bytes
        /// </summary>
        /// <returns></returns>
        public byte[] _x__xx____x__xxxxxx__x__()
        {
            var json = JsonConvert.SerializeObject(this);
            return Encoding.UTF8.GetBytes(json);
        }

        /// <summary>
        /// Generate an APIsObject from an array of byte
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static Bundle __xx_x__x_x_x_x__x_xxxx(byte[] bytes)
        {
            return JsonConvert
                .DeserializeObject<Bundle>(Encoding.UTF8.GetString(bytes));
        }

        public static Bundle __xxxxxx__x_____x_x_____
            (IEnumerable<__xx_x__xxxxx_xx___x_x_> attachments)
        {
            return new Bundle()
            {
                __xxxx__x_xx____xx__xxx = new HashSet<__xx_x__xxxxx_xx___x_x_>(attachments)
            };
        }

        #endregion Methods
    }
}
