/*
 * Supplies the JSON converter named on ShareAccessInfo, which reads and writes the struct as a
 * flat object of six properties. The property names are stored encoded and decoded at each use.
 * ReadJson loads the whole object, pulls each field and builds the struct through the six-argument
 * constructor, and WriteJson emits the same six fields in a fixed order. FormerAccountIds is never
 * written and is empty after reading, and the constructor rebuilds Identity.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using WelreLio.Cloud.Models;




namespace WelreLio.Cloud
{
    public partial struct ShareAccessInfo
    {
        private class ShareAccessInfoConverter : Newtonsoft.Json.JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                // A struct has no derived types, so this matches only ShareAccessInfo itself.
                return typeof(ShareAccessInfo).IsAssignableFrom(objectType);
            }

            public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
            {
                // Loading the whole object first lets properties be looked up by name, whatever
                // their order in the input.
                JObject jsonObject = JObject.Load(reader);

                // Ids are read as strings and parsed with Guid.Parse, which throws on malformed
                // text; a missing property also makes the read fail with an exception.
                Guid shareId = Guid.Parse(jsonObject[DecodeString("î±¬¢\u009Eº", "Zq\u0019Ö>¾½]Y\u0011N\u009E'")].Value<string>());
                string ownerEmail = jsonObject[DecodeString("_xxx_xx___x_xx__x_x__x__x", "Õß\u0095ô9üVäÀ\u0095ª")].Value<string>();
                Guid ownerId = Guid.Parse(jsonObject[DecodeString("_xxxx_xx_x__xxxx__xx_xxx_", "r\u0091µ/C")].Value<string>());
                string authorizedEmail = jsonObject[DecodeString("pK!. \u001E9\u001A", "\u001D©ðzyl")].Value<string>();
                // The integer is cast with no range check, so an unknown number gives an enum
                // value that HasAccess and CanEdit both treat as no access.
                ShareAccessLevel accessLevel = (ShareAccessLevel)jsonObject[
                        DecodeString("__xxx_xx_x__x__xx___x_x", "ñøäê\u0013_·Ë¹ÁL[kú\r")].Value
                    <int>();
                bool masterPasswordRequired = jsonObject[DecodeString("aKBZK\u00138>", "^ÈÍ+Ó\u0006:¢æ¸")].Value<bool>()
                    ;

                // The six-argument constructor supplies an empty former-account list, so a
                // write-then-read round trip drops FormerAccountIds.
                return new ShareAccessInfo(shareId,
                                                      ownerEmail, ownerId,
                                                      authorizedEmail,
                                                      accessLevel, masterPasswordRequired
                    );
            }

            public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
            {
                var shareAccessInfo = (ShareAccessInfo)value;
                writer.WriteStartObject();
                writer.WritePropertyName(DecodeString("o2-=\u001F9", "P\u0099¨h¨¼\u0019k"));
                // Values go through the serializer and its settings. The reader parses the access
                // level as an integer, so a serializer that writes enums as names would not
                // round-trip.
                serializer.Serialize(writer,
                                                      shareAccessInfo.ShareId);
                writer.WritePropertyName(DecodeString("\u000B2;0\u0013\u0003\00çð", "\u0096}éaï.cÞ"));
                serializer.Serialize(writer,
                                                      shareAccessInfo.OwnerEmail);
                writer.WritePropertyName(DecodeString("×îÂÃßñÛ", "üC¶4r¾G§"));
                serializer.Serialize(writer,
                                                      shareAccessInfo.OwnerId);
                writer.WritePropertyName(DecodeString("ñÈ\u00A0¡¡\u009D¸\u009D", "eÍØ§r³"));
                serializer.Serialize(writer,
                                                      shareAccessInfo.AuthorizedEmail);
                writer.WritePropertyName(DecodeString("ÏöÿÆÙÂìÆ¶¨", "\u0092¸mÕäÊ\u000Còó<"));
                serializer.Serialize(writer,
                                                      shareAccessInfo.
                                                          AccessLevel);
                writer.WritePropertyName(DecodeString("\u00AD\u009F\u0096m~@eq", "Â«\u008Aóô\u0087/QF"));
                serializer.Serialize(writer,
                                                      shareAccessInfo.MasterPasswordRequired);
                writer.WriteEndObject();
            }
            /// <summary>
            /// Same XOR routine as in RequestAuthentication: the key needs four characters, and
            /// applying it again with the same key reverses it.
            /// </summary>
            private static string DecodeString(string encoded, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] val = encoded.ToCharArray();

                for (int i = 0; i < val.Length; i++)
                {
                    val[i] = (char)(val[i] ^ (seed + (i * 7)) % 255);
                }

                return new string(val);
            }
        }
    }
}
