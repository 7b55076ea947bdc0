/*
 * Newtonsoft.Json converter that turns a JSON object with four numeric properties into an
 * _x_x_x____xx_xx__x___x_ instance and back, with the property names produced by Decode.
 */
using System;
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio._xx__xx___xxxx_x___x____
{
    public class RectangleConverter : JsonConverter
    {
        /// <summary>
        /// Accepts _x_x_x____xx_xx__x___x_ and any type assignable to it.
        /// </summary>
        public override bool CanConvert(Type objectType) => typeof(_x_x_x____xx_xx__x___x_).IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Loads the whole object first and then reads each property as a float; existingValue
            // is ignored and a new instance is returned.
            JObject json = JObject.Load(reader);
            return new _x_x_x____xx_xx__x___x_()
            {
                __xx_x_x_x___x________ = json[Decode("ø", "ÄBÁ×Æ¬\u008dfuîü")].Value<float>(),
                __x___xx____xx__x____x_x = json[Decode("\u0095", "èôÒ\u001c\u0014!þ\n")].Value<float>(),
                _xx_x___x_____x____x__x = json[Decode("é¬¨§²", "·\u008c\tqw")].Value<float>(),
                _xx_xx_xxxxxxx_x____x_xx = json[Decode("xRW\"$'", string.Empty)].Value<float>()
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            _x_x_x____xx_xx__x___x_ rectangle = (_x_x_x____xx_xx__x___x_)value;
            writer.WriteStartObject();
            // The four names are written in the same field order that ReadJson reads them, but
            // from different encoded pairs, so a round trip needs each pair here to decode to the
            // same name as its counterpart there.
            writer.WritePropertyName(Decode("è", "ÉË\u008bÏì¹á"));
            serializer.Serialize(writer, rectangle.__xx_x_x_x___x________);
            writer.WritePropertyName(Decode("è", "6\u001B\u0084Û-¢"));
            serializer.Serialize(writer, rectangle.__x___xx____xx__x____x_x);
            writer.WritePropertyName(Decode("ôÃÕÌ×", "rv\u00819g¡§\u0002"));
            serializer.Serialize(writer, rectangle._xx_x___x_____x____x__x);
            writer.WritePropertyName(Decode("ÔÆÃÖÐË", string.Empty));
            serializer.Serialize(writer, rectangle._xx_xx_xxxxxxx_x____x_xx);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Same XOR scheme as in ClientInfo, keyed by the sum of the first four key characters.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
