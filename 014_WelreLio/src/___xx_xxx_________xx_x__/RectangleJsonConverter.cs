/*
 * Lets Json.NET write a RectangleF as a JSON object with four named number properties and read it
 * back from the same shape. WriteJson emits X, Y, Width and Height in that order through the
 * serializer. ReadJson loads the whole object into a JObject and fetches each property by name, so
 * the order of properties in the input does not matter. The property names are produced by
 * Unscramble on every call.
 */
using System;
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio.___xx_xxx_________xx_x__
{
    public class RectangleJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // RectangleF is a struct, so this matches only RectangleF itself and not RectangleF?.
            return typeof(RectangleF).IsAssignableFrom(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Unboxing cast: value must be a boxed RectangleF, or the cast throws.
            RectangleF rect = (RectangleF)value;
            writer.WriteStartObject();
            writer.WritePropertyName(RectangleJsonConverter.Unscramble("^", "CÞF\u009D8/s\u0091I"));
            serializer.Serialize(writer, rect.X);
            writer.WritePropertyName(RectangleJsonConverter.Unscramble(",", "µp^ðò\u009BÄ^ñ"));
            serializer.Serialize(writer, rect.Y);
            writer.WritePropertyName(RectangleJsonConverter.Unscramble(")ìèçò", ""));
            serializer.Serialize(writer, rect.Width);
            writer.WritePropertyName(RectangleJsonConverter.Unscramble("ÍéúýÉÜ", "j(n\u0084;T\"/"));
            serializer.Serialize(writer, rect.Height);
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Loads the full object first, so the reader ends up past its closing brace. Each
            // named property must then convert to float.
            JObject jobject = JObject.Load(reader);
            return new RectangleF
            {
                X = jobject[RectangleJsonConverter.Unscramble("Ô", "")].Value<float>(),
                Y = jobject[RectangleJsonConverter.Unscramble("\u001B", "è\u0018æZ÷÷\t;yÃí")].Value<float>(),
                Width = jobject[RectangleJsonConverter.Unscramble("HOI@S", "")].Value<float>(),
                Height = jobject[RectangleJsonConverter.Unscramble("ëÏØß×²", "")].Value<float>()
            };
        }

        /// <summary>
        /// XORs each character with (seed + 7·i) % 255, where seed is the 16-bit sum of the first
        /// four key characters.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
