/*
 * Newtonsoft.Json converter that writes a RectangleF as a JSON object with one named float
 * property each for X, Y, Width and Height, and reads such an object back into a rectangle. The
 * property names come from Decode, so reading and writing must use matching names for a rectangle
 * to round-trip.
 */
using System;
using CoreFx.System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio.Search;

public class RectangleFConverter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        return typeof(RectangleF).IsAssignableFrom(objectType);
    }

    public override object ReadJson(JsonReader reader, Type objectType,
        object existingValue, JsonSerializer serializer)
    {
        // JObject.Load reads the whole object and leaves the reader at its end, so the serializer
        // continues after the rectangle.
        var jObject = JObject.Load(reader);
        return new RectangleF
        {
            X = jObject[Decode("\u0015", "\u0003s\tÍëÚ\n")].Value<float>(),
            Y = jObject[Decode("\u0018", "à\u0091Q}N\u0005p")].Value<float>(),
            Width = jObject[
                Decode("ïÖ¢¹¼", "4ÐÝÕDÒ\u000FOI\u008F")].Value<float>(),
            Height = jObject[Decode("§\u0093\u0094bdg", "")].Value<float>()
        };
    }

    public override void WriteJson(JsonWriter writer, object value,
        JsonSerializer serializer)
    {
        // The cast unboxes value, so only a RectangleF is accepted. Each field is written through
        // serializer.Serialize, which means the serializer's own settings decide how the floats
        // are formatted.
        var rectangleF = (RectangleF)value;
        writer.WriteStartObject();
        writer.WritePropertyName(Decode("G", ""));
        serializer.Serialize(writer, rectangleF.X);
        writer.WritePropertyName(Decode("x", ""));
        serializer.Serialize(writer, rectangleF.Y);
        writer.WritePropertyName(Decode("\u0090§±¨\u008B", "B+µ¤\u0015;|`."));
        serializer.Serialize(writer, rectangleF.Width);
        writer.WritePropertyName(Decode("jLYPV1", "\u0099æÜÄ~å"));
        serializer.Serialize(writer, rectangleF.Height);
        writer.WriteEndObject();
    }

    /// <summary>
    /// Each character is XORed with (s + 7i) mod 255, where s is the character sum of the key's
    /// first four characters and i is the character's position.
    /// </summary>
    private static string Decode(string encoded, string key)
    {
        var c = (char)(key[0] + key[1] + key[2] +
                       key[3]);
        var array = encoded.ToCharArray();
        for (var i = 0; i < array.Length; i++) array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        return new string(array);
    }
}
