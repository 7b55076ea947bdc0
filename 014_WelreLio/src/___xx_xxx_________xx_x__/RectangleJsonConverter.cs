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
            return typeof(__xxxx__xxx____x_xx_xx__).IsAssignableFrom(objectType);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            __xxxx__xxx____x_xx_xx__ rect = (__xxxx__xxx____x_xx_xx__)value;
            writer.WriteStartObject();
            writer.WritePropertyName(RectangleJsonConverter.Unscramble("^", "CÞF\u009D8/s\u0091I"));
            serializer.Serialize(writer, rect._x__x___xxx_xxx___x_____);
            writer.WritePropertyName(RectangleJsonConverter.Unscramble(",", "µp^ðò\u009BÄ^ñ"));
            serializer.Serialize(writer, rect._x_xxxx_x_xxx__xx_x___x);
            writer.WritePropertyName(RectangleJsonConverter.Unscramble(")ìèçò", ""));
            serializer.Serialize(writer, rect.____xxxx_x_x_x_x__xx_x_);
            writer.WritePropertyName(RectangleJsonConverter.Unscramble("ÍéúýÉÜ", "j(n\u0084;T\"/"));
            serializer.Serialize(writer, rect._x_x_x__xxx_x_xxxxx_xxxx);
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jobject = JObject.Load(reader);
            return new __xxxx__xxx____x_xx_xx__
            {
                _x__x___xxx_xxx___x_____ = jobject[RectangleJsonConverter.Unscramble("Ô", "")].Value<float>(),
                _x_xxxx_x_xxx__xx_x___x = jobject[RectangleJsonConverter.Unscramble("\u001B", "è\u0018æZ÷÷\t;yÃí")].Value<float>(),
                ____xxxx_x_x_x_x__xx_x_ = jobject[RectangleJsonConverter.Unscramble("HOI@S", "")].Value<float>(),
                _x_x_x__xxx_x_xxxxx_xxxx = jobject[RectangleJsonConverter.Unscramble("ëÏØß×²", "")].Value<float>()
            };
        }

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
