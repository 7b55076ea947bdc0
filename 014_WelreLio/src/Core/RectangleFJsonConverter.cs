/*
 * Serializes RectangleF as a JSON object with four numeric properties and reads it back from such
 * an object. ReadJson loads the whole object into a JObject and reads each property as a float.
 * WriteJson writes X, Y, Width and Height in that order, passing each value through the serializer
 * so its settings apply.
 */
using System;

using CoreFx.System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio.Core
{
    public class RectangleFJsonConverter : JsonConverter
    {
        /// <summary>
        /// RectangleF is a struct, so this matches only that exact type.
        /// </summary>
        public override bool CanConvert(Type objectType) => typeof(RectangleF).IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Reading needs the four property names that ReadJson looks up; each name comes from a
            // Decode call at its point of use.
            var jsonObject = JObject.Load(reader);

            return new RectangleF
            {
                X = jsonObject[Decode("e", "\u008DgÍz\u009Bi÷")].Value<float>(),
                Y = jsonObject[Decode(">", "\u008CÎ\u001Fì6")].Value<float>(),
                Width = jsonObject[Decode("ÂõÇÞÙ", "Mw\rÃZ")].Value<float>(),
                Height = jsonObject[Decode("áîÚßò", "Ikh¾\nF&\u009F\u00892")].Value<float>()
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var rectangle = (RectangleF) value;
            writer.WriteStartObject();
            writer.WritePropertyName(Decode("D", "Äj¼0òg\u000Fñ'àå£\u001Bk]\u0096"));
            serializer.Serialize(writer, rectangle.X);
            writer.WritePropertyName(Decode("¿", "Rð\u0089\u001AÐ"));
            serializer.Serialize(writer, rectangle.Y);
            writer.WritePropertyName(Decode("\u0091¤°¯\u008A", "Éw}\u0008H"));
            serializer.Serialize(writer, rectangle.Width);
            writer.WritePropertyName(Decode("\u008A¬¹°¶\u0091", "ðÈà(æä·O\nb¢å"));
            serializer.Serialize(writer, rectangle.Height);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Same XOR routine as in AttachmentItem: only the first four key characters feed the seed.
        /// </summary>
        private static string Decode(string cipherText, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = cipherText.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
