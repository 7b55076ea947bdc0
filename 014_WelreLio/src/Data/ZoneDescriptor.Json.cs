/*
 * Converts ZoneDescriptor to and from a flat JSON object of six properties. WriteJson writes the
 * creator id, template, owner id, name, privacy and component flag, in that order, through the
 * serializer. ReadJson loads the object, parses each property back and rebuilds the struct through
 * the six-argument constructor. MemberIds is neither written nor read, so a round trip yields an
 * empty member list.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using WelreLio.Stages;

namespace WelreLio.Data
{
    public partial struct ZoneDescriptor
    {
        class ZoneDescriptorConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(ZoneDescriptor).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                // Loading the whole object lets properties be read by name in any order.
                JObject jo = JObject.Load(reader);

                // Guid.Parse throws FormatException when the stored text is not a GUID.
                Guid xxCreator = Guid.Parse(jo[DecodeString("#\u000EáùÛý", "D\u0008/ú|ÞUë")].Value<string>());

                string xxTemplate = jo[DecodeString("", ";4\u0003Mô®")].Value<string>();

                Guid xxZoneOwner = Guid.Parse(jo[DecodeString("³\u008Aan`\\x", "\n´lÆÃñç\u00052W3\u0001´")].Value<string>());

                string xxName = jo[DecodeString("éÀØ©©\u0085°¥", "oS«=\u0099Æ@O0r®\u0086¢\u00AD?6")].Value<string>();

                // Privacy is read as an integer and cast, so a number outside the enum's defined
                // values is accepted as is.
                Definitions.PrivacyLevel tPrivacy = (Definitions.PrivacyLevel)jo[DecodeString("hST[6?\u0007#\u0011\r", "")].Value<int>();

                bool bCompoOnly = jo[DecodeString("", "")].Value<bool>();

                return new ZoneDescriptor(xxCreator, xxTemplate, xxZoneOwner, xxName, tPrivacy, bCompoOnly);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                ZoneDescriptor vt = (ZoneDescriptor)value;
                writer.WriteStartObject();

                writer.WritePropertyName(DecodeString("y@_3\u0001+", "¡\u0008Ú§"));
                serializer.Serialize(writer, vt.CreatorId);

                writer.WritePropertyName(DecodeString("FmvsVDEsZ?", "\u0084ðÈÈó\u0090U"));
                serializer.Serialize(writer, vt.Template);

                writer.WritePropertyName(DecodeString("ÁøðññïÉ", "ÕDtô.S°\u0008Äå"));
                serializer.Serialize(writer, vt.OwnerId);

                writer.WritePropertyName(DecodeString("ØÓÉÆØö¡²", ""));
                serializer.Serialize(writer, vt.Name);

                writer.WritePropertyName(DecodeString("", "\u0010ì\u00905öx@\u0085éò)P0"));
                serializer.Serialize(writer, vt.Privacy);

                writer.WritePropertyName(DecodeString("°\u0094lhyEnL", "ýH´ö>\u001BÚË9\u00AD¥Þ"));
                serializer.Serialize(writer, vt.ComponentOnly);

                writer.WriteEndObject();
            }

            /// <summary>
            /// Same routine as the struct's DecodeString, used here for the property names.
            /// </summary>
            private static string DecodeString(string text, string key)
            {
                char c = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] txt = text.ToCharArray();
                for (int i = 0; i < txt.Length; i++) { txt[i] = (char)(txt[i] ^ (c + i * 7) % 255); }
                return new string(txt);
            }
        }
    }
}
