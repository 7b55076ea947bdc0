/*
 * Lets Json.NET read and write CoreFx RectangleF values as a JSON object with four float members.
 * ReadJson loads the whole object and picks each member by a name built by Decode. WriteJson
 * writes the members in X, Y, Width, Height order, serializing each float through the supplied
 * serializer so that its settings apply.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CoreFx.System.Drawing;

namespace WelreLio.Core
{
    public class RectangleFConverter : JsonConverter
    {
        /// <summary>
        /// Accepts RectangleF and any type assignable to it.
        /// </summary>
        public override bool CanConvert(Type objectType) => typeof(CoreFx.System.Drawing.RectangleF).IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            var value = JObject.Load(reader);

            return new CoreFx.System.Drawing.RectangleF
            {
                X = value[Decode("ä", "")].Value<float>(),
                Y = value[Decode("þ", "")].Value<float>(),
                Width = value[Decode("óÂÖÍ¨", "\u0089+3¼ÒåÄ-Ï")].Value<float>(),
                Height = value[Decode("", "¥q*¦\u0014'\u0092øÂ(â")].Value<float>()
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var item = (CoreFx.System.Drawing.RectangleF)value;

            writer.WriteStartObject();

            writer.WritePropertyName(Decode("Â", "´ÂÉY+·ÍR"));
            serializer.Serialize(writer, item.X);

            writer.WritePropertyName(Decode("H", "iz&\u0007Ü¿µp[ãDW"));
            serializer.Serialize(writer, item.Y);

            writer.WritePropertyName(Decode("", ""));
            serializer.Serialize(writer, item.Width);

            writer.WritePropertyName(Decode("8\u0012\u0017âäç", "qÕÅcXNs3zÄïÛ"));
            serializer.Serialize(writer, item.Height);

            writer.WriteEndObject();
        }

        /// <summary>
        /// Sums the first four key chars into a seed and XORs char i with (seed + 7*i) % 255; the
        /// same key applied twice gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (((seed + (i * 7)) % 255)));
            }

            return new string(chars);
        }
    }
}
