using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    public class RectangleFJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(CoreFx.System.Drawing.___x__x__xx__xxx_x_____x).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
			JObject jObject = JObject.Load(reader);
			return new CoreFx.System.Drawing.___x__x__xx__xxx_x_____x
			{
				__x__xx__xxxx_xxxx__x = jObject[Decode("A", "Ã~\u0007ÏÂ\u00A0#8")].Value<float>(),
				_xxxxxx_x_x_xxx__xxx__x = jObject[Decode("\r", "")].Value<float>(),
				_xx__x_xx___xxx_xx_xxxxx = jObject[Decode("", "¨µ\u000Cä")].Value<float>(),
				_xx___x__x__x____xx___x = jObject[Decode("TFCVPK", "«ê\u0087ýM")].Value<float>()
			};
		}

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            CoreFx.System.Drawing.___x__x__xx__xxx_x_____x rectangle = (CoreFx.System.Drawing.___x__x__xx__xxx_x_____x)value;
            writer.WriteStartObject();
			writer.WritePropertyName(Decode(">", "rõö\u0007OI"));
			serializer.Serialize(writer, rectangle.__x__xx__xxxx_xxxx__x);
			writer.WritePropertyName(Decode("-", ""));
			serializer.Serialize(writer, rectangle._xxxxxx_x_x_xxx__xxx__x);
			writer.WritePropertyName(Decode("", "´¦-ÇgÌ\u00856ÑJ\u0080þÓ"));
			serializer.Serialize(writer, rectangle._xx__x_xx___xxx_xx_xxxxx);
			writer.WritePropertyName(Decode("", "ÑdWQWÂ"));
			serializer.Serialize(writer, rectangle._xx___x__x__x____xx___x);
			writer.WriteEndObject();
        }

        private static string Decode(string text, string key)
        {
            char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
