/*
 * A Newtonsoft.Json converter that writes a RectangleF as a JSON object with four numeric
 * properties, X, Y, width and height, and reads it back from the same shape. The property names
 * are produced by Decode on every call. Reading loads the whole object into a JObject and looks up
 * each property by name. The names written in WriteJson must match those read in ReadJson for a
 * value to round-trip.
 */
using System;
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio._x__x__xx_______xxxxx__x {
    public class RectangleFConverter : JsonConverter {
		public override bool CanConvert(System.Type objectType)
        {
            return typeof(RectangleF).IsAssignableFrom(objectType);
        }

        /// <summary>
        /// existingValue is ignored, and a new rectangle is always returned. JObject.Load consumes
        /// the entire JSON object, so property order in the input does not matter.
        /// </summary>
        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject load = JObject.Load(reader);
            return new RectangleF {
                X = load[Decode("M", "k \u009Eê")].Value<float>(),
                Y = load[Decode("(", "")].Value<float>(),
                Width = load[Decode("ÎÉÃÚÝ", "")].Value<float>(),
                Height = load[Decode("ô¦£¶°«", "")].Value<float>(),
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The object is unboxed directly, so a value that is not a RectangleF throws here.
            // Each float goes through the serializer, so the serializer's settings control how the
            // numbers are written.
            var rectangle = (RectangleF)value;
            writer.WriteStartObject();
            writer.WritePropertyName(Decode("\u0099", ""));
            serializer.Serialize(writer, (object)rectangle.X);
            writer.WritePropertyName(Decode("m", ""));
            serializer.Serialize(writer, (object)rectangle.Y);
            writer.WritePropertyName(Decode("{Z^5 ", ""));
            serializer.Serialize(writer, (object)rectangle.Width);
            writer.WritePropertyName(Decode("WCDSS6", "Åæ.D\t§é"));
            serializer.Serialize(writer, (object)rectangle.Height);
            writer.WriteEndObject();
        }

        private static string Decode(string value, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
