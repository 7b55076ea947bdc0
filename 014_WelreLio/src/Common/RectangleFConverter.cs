/*
 * Lets Newtonsoft.Json read and write RectangleF as a JSON object with four float properties for
 * position and size. ReadJson loads the whole object into a JObject and looks each property up by
 * name, so property order in the input does not matter. WriteJson emits the same four properties
 * and passes each number to the serializer, so the serializer's settings apply.
 */
using System;
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio.Common;

public class RectangleFConverter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        return typeof(RectangleF).IsAssignableFrom(objectType);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        // JObject.Load consumes the entire object, leaving the reader past its closing brace as
        // the serializer expects.
        JObject jObject = JObject.Load(reader);
        return new RectangleF
        {
            X = jObject[Unscramble("c", "9¾\u0086¼Lú%¿Í%W ")].Value<float>(),
            Y = jObject[Unscramble("Ú", "ةÊïµø\u009E±ã«ÿ\u0099ÏÄÊ")].Value<float>(),
            Width = jObject[Unscramble("CrF]X", "¡l(Ýu{u}\u00AD")].Value<float>(),
            Height = jObject[Unscramble("<\u001Eëîøã", "Í¸)ôÈãÛññ;")].Value<float>()
        };
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        // The cast relies on CanConvert having limited value to RectangleF.
        RectangleF obj = (RectangleF)value;
        writer.WriteStartObject();
        writer.WritePropertyName(Unscramble("³", "ÇD\u0088W\\_"));
        serializer.Serialize(writer, obj.X);
        writer.WritePropertyName(Unscramble("Ý", "ÚÑ÷öø"));
        serializer.Serialize(writer, obj.Y);
        writer.WritePropertyName(Unscramble("eP$3&", "Å\u0082è\u0001"));
        serializer.Serialize(writer, obj.Width);
        writer.WritePropertyName(Unscramble("¦\u0090\u0095ccf", "AµÐ'\u007FH"));
        serializer.Serialize(writer, obj.Height);
        writer.WriteEndObject();
    }

    /// <summary>
    /// Per character: XOR with (sum of key[0..3] + 7i) mod 255.
    /// </summary>
    private static string Unscramble(string value, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }

        return new string(array);
    }
}
