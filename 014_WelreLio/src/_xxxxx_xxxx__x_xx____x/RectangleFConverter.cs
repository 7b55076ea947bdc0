/*
 * Json.NET converter that writes a RectangleF as a four-property object and reads it back.
 * WriteJson emits X, Y, Width and Height in that order, under names decoded at run time. ReadJson
 * looks up each value by its own separately decoded name, so both methods must agree on the names
 * for a round trip to work.
 */
using System;
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public class RectangleFConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // RectangleF is a struct, so only that exact type passes this test.
            return typeof(RectangleF).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType,
            object existingValue, JsonSerializer serializer)
        {
            // The whole object is loaded first, so the order of properties in the input does not
            // matter.
            var json = JObject.Load(reader);

            return new RectangleF
            {
                X = json[DecodeString("Ó", "")].Value<float>(),
                Y = json[DecodeString("ä", "±LàÞ")].Value<float>(),
                Width = json[DecodeString("÷ÎÊÁÔ", "")].Value<float>(),
                Height = json[DecodeString("ô¦£¶°«", "")].Value<float>()
            };
        }

        public override void WriteJson(JsonWriter writer, object value,
            JsonSerializer serializer)
        {
            // Unboxes the value, so anything other than a RectangleF throws InvalidCastException.
            var rectangle = (RectangleF)value;
            writer.WriteStartObject();
            writer.WritePropertyName(DecodeString("!", "\u0098\u0081úd("));
            serializer.Serialize(writer, rectangle.X);
            writer.WritePropertyName(DecodeString("\u001E", "±\u000CAHÍ\u001AÀv7ÎÒ"));
            serializer.Serialize(writer, rectangle.Y);
            writer.WritePropertyName(DecodeString("\"\u0015çþù", "Æß_oZÐ"));
            serializer.Serialize(writer, rectangle.Width);
            writer.WritePropertyName(DecodeString("", "#çiä\u0099Æ¦Ü!3\u008CÉ"));
            serializer.Serialize(writer, rectangle.Height);

            writer.WriteEndObject();
        }

        /// <summary>
        /// XOR helper that produces the property names: the seed sums the first four key
        /// characters, and the mask is (seed + 7*i) % 255.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
