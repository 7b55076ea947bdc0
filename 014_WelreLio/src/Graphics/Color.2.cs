/*
 * Lets Newtonsoft.Json store a Color as a JSON object with one property that holds _v, and Decode
 * builds that property's name each time it is read or written.
 */
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace WelreLio.Graphics
{
	public partial struct Color {

		public class JsonConvert : JsonConverter {
			public override bool CanConvert(Type d) => typeof(Color).IsAssignableFrom(d);
			public override object ReadJson(JsonReader r, Type d, object e, JsonSerializer s) {
				var json = JObject.Load(r);
				// Only that one property is read, as a long, and any other properties in the
				// object are ignored.
				return new Color { _v = json[Decode("ûÕ×·¬", "L\u009CèÛ³\u0007©fÔj")].Value<long>() };
			}
			public override void WriteJson(JsonWriter w, object v, JsonSerializer s) {
				var color = (Color)v;
				w.WriteStartObject();
				w.WritePropertyName(Decode("gYS3(", "\tCòñ\u0097öåî"));
				s.Serialize(w, color._v);
				w.WriteEndObject();
			}

			static string Decode(string text, string key) {
				// Each character is XORed with (seed + 7i) mod 255, so a seed of 10 at i = 2 gives
				// a mask of 24.
				var seed = (char)(key[0] + key[1] + key[2] + key[3]);
				var chars = text.ToCharArray();
				for (int i = 0; i < chars.Length; ++i)
					chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
				return new string(chars);
			}
		}
	}
}
