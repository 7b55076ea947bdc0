using CoreFx.System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
namespace WelreLio.____x___xxxxx_x_xx_xxxx
{
    /// <summary>
    /// This class converts JSON to a Rectangle and the reverse.
    /// </summary>
    /// <seealso cref="JsonConverter" />
    public class RectangleFJsonConverter : JsonConverter
    {
        /// <summary>
        /// Determines whether this instance can convert the specified object type.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns><c>true</c> if this instance can convert the specified object type; otherwise, <c>false</c>.</returns>
        public override bool CanConvert(Type objectType)
        {
            return typeof(_x_xx_x_xx_xxx___x___xx_).IsAssignableFrom(objectType);
        }

        /// <summary>
        /// Reads the JSON representation of the object.
        /// </summary>
        /// <param name="reader">The <see cref="JsonReader" /> to read from.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value of object being read.</param>
        /// <param name="serializer">The calling serializer.</param>
        /// <returns>The object value.</returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jsonObject = JObject.Load(reader);

            return new _x_xx_x_xx_xxx___x___xx_
            {
                _xx______xx___xxxxx_xx_ = jsonObject[Decode("\u00A0", "Í;8·¨\u0094")].Value<float>(),
                _x_x_xx___x_x____x_____ = jsonObject[Decode("c", "m\u009D>ð§x>ô")].Value<float>(),
                __x_x_x__xx________ = jsonObject[Decode("", "ÄùLÌß$\u0017kú")].Value<float>(),
                ___x_x_x_xx_xx_x__x___x = jsonObject[Decode("", "")].Value<float>()
            };
        }

        /// <summary>
        /// Writes the JSON representation of the object.
        /// </summary>
        /// <param name="writer">The <see cref="JsonWriter" /> to write to.</param>
        /// <param name="value">The value.</param>
        /// <param name="serializer">The calling serializer.</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var rectangle = (_x_xx_x_xx_xxx___x___xx_)value;
            var firstName = Decode("/", "");
            var secondName = Decode("\"", "\u0007¹Z`±\u000ER°¬\\");
            var thirdName = Decode("^ysjM", "<ã\u0004ägôãû¾\u0013");
            var fourthName = Decode("eQR%!$", "ÅsN¥y\u0082m¸IÄÇ\u00A0Ú[í");

            writer.WriteStartObject();
            writer.WritePropertyName(firstName);
            serializer.Serialize(writer, rectangle._xx______xx___xxxxx_xx_);
            writer.WritePropertyName(secondName);
            serializer.Serialize(writer, rectangle._x_x_xx___x_x____x_____);
            writer.WritePropertyName(thirdName);
            serializer.Serialize(writer, rectangle.__x_x_x__xx________);
            writer.WritePropertyName(fourthName);
            serializer.Serialize(writer, rectangle.___x_x_x_xx_xx_x__x___x);
            writer.WriteEndObject();
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);
            char[] chars = text.ToCharArray();
            for(int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));

            return new string(chars);
        }
    }
}
