using CoreFx.System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
    public class RectangleFJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(RectangleF).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jObject = JObject.Load(reader);
            return new RectangleF()
            {
                X = jObject[DecodeString("1", "")].Value<float>(),
                Y = jObject[DecodeString("\u0008", "B\u009E\u0090ßH´{qÁ.g")].Value<float>(),
                Width = jObject[DecodeString("PUZ_", "²ÒÜà")].Value<float>(),
                Height = jObject[DecodeString("#\u0017\u0010çïú", "Çüµ\u0086éßÅ")].Value<float>()
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var rectangle = (RectangleF)value;
            writer.WriteStartObject();
            writer.WritePropertyName(DecodeString("U", "÷£¿\u0093Ë"));
            serializer.Serialize(writer, rectangle.X);
            writer.WritePropertyName(DecodeString("¯", "\u009B{>¡iÑ"));
            serializer.Serialize(writer, rectangle.Y);
            writer.WritePropertyName(DecodeString("\u0017.*!4", "0\u0019\u009FWú"));
            serializer.Serialize(writer, rectangle.Width);
            writer.WritePropertyName(DecodeString("»ÄÅÓÖ", "Ë²Í·Æøé"));
            serializer.Serialize(writer, rectangle.Height);
            writer.WriteEndObject();
        }

        private static string DecodeString(string encoded, string key)
        {
            char k = (char)(key[0] + key[1] + key[2] + key[3]);
            var c = encoded.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                c[i] = (char)(c[i] ^ (k + i * 7) % 255);
            }
            return new string(c);
        }
    }
}
