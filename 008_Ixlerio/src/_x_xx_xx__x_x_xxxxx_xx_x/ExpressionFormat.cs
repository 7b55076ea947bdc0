/*
 * Pairs an expression string with a text color and round-trips both as prefixed JSON. Serialized
 * writes a shared prefix constant followed by this object's JSON, and Parse checks for that
 * prefix, strips it and deserializes the rest. The color travels only as the "TextColor" string,
 * because the serializer ignores Color itself.
 */
using Newtonsoft.Json;
using SkiaSharp;
using System;

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    public class ExpressionFormat
    {
        [WelreLio._xx___x___xxxxxx_xxxxxx.UmbraPreserveAttribute]
        public string Expression { get; set; }

        [JsonIgnore]
        public SKColor Color { get; set; }
        /// <summary>
        /// Both accessors go through helper conversions, so assigning ColorText during
        /// deserialization is what fills Color.
        /// </summary>
        [JsonProperty(PropertyName = "TextColor")]
        public string ColorText
        {
            get { return Ixlerio.______xxxx_xx__xx_x____.__x_____xx_x_x_x_x____x_._xxxx_xx__x_xx_____x__x_(Color); }
            set { Color = Ixlerio.______xxxx_xx__xx_x____.__x_____xx_x_x_x_x____x_._x_x___x__x___xx__xx__x(value); }
        }
        
        internal string Serialized
        {
            get { return _x_xxx__x__x___x_xx__xx_._xxxxx__x_xxxxxxx__xxxx_ + JsonConvert.SerializeObject(this); }
        }

        internal static ExpressionFormat Parse(string text)
        {
            // Text without the prefix is rejected with an exception whose message ends with the
            // offending text.
            if (!text.StartsWith(_x_xxx__x__x___x_xx__xx_._xxxxx__x_xxxxxxx__xxxx_))
                throw new Exception(Decode("TJ]SU)#n<1\u0002\r\u0014X\u001EâéæþÑÚ\u0090", "n0¹ÄÄ³ð\u0096\u009F") + text);
            return JsonConvert.DeserializeObject<ExpressionFormat>(text.Substring(_x_xxx__x__x___x_xx__xx_._xxxxx__x_xxxxxxx__xxxx_.Length));
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, and character i is XORed with
            // (seed + 7i) % 255; a seed of 10 gives a mask of 24 at i = 2.
            char seed = ((char)(key[0] + key[1] + key[2] + key[3]));
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = ((char)(chars[i] ^ (seed + i * 7) % 255));
            return new string(chars);
        }
    }
}
