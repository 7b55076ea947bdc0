/*
 * Writes a Color as a JSON object with one property holding the packed ARGB long, and reads it
 * back by loading the object and taking that property as a long. The property name comes from the
 * XOR routine below, and the same call produces it for both reading and writing.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio.ColorValues
{
	public partial struct Color
	{
		public class ColorJsonConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType)
			{
				return typeof(Color).IsAssignableFrom(objectType);
			}

			public override object ReadJson(
				JsonReader reader, 
				Type objectType, 
				object existingValue, 
				JsonSerializer serializer)
			{
				JObject json = JObject.Load(reader);
				return new Color
				{
					Argb = 
						json[Decrypt("ÂúÎÜÕ", "àªBÆ\u001B¼ª\u008E")].Value<long>()
				};
			}

			/// <summary>
			/// The seed is the sum of the key's first four chars. Each char is XORed with (seed + i
			/// * 7) % 255, so running it twice with the same key gives back the input. For example,
			/// with seed 100 the char at i = 2 is XORed with 114.
			/// </summary>
			private static string Decrypt(
				string text, 
				string key)
			{
				char seed = 
					(char)(key[0] + 
					key[1] + 
					key[2] + 
					key[3]);
				char[] chars = text.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
				}
				return new string(chars);
			}

			public override void WriteJson(
				JsonWriter writer, 
				object value,
				JsonSerializer serializer)
			{
				Color color = (Color)value;
				writer.WriteStartObject();
				writer.WritePropertyName(Decrypt("JBFD]", "\u0018fØÄ®@Ð¡\u0092"));
				// The long goes through the serializer, so it is written as a JSON number.
				serializer.Serialize(writer, color.Argb);
				writer.WriteEndObject();
			}
		}
	}
}
