/*
 * Describes one user's access to one brain as an immutable value, with the role deciding CanRead
 * and CanWrite. The nested converter writes IDs, names, role and default flag, then reads those
 * six back through the six-argument constructor. GroupIds therefore does not survive JSON and
 * returns empty, while CombinedName is rebuilt from the names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace WelreLio.Model {
    [JsonConverter(typeof(BrainAccess.BrainAccessConverter))]
    public struct BrainAccess {
        // Gap: the brain commands compare a brain's access with BrainAccess.Owner; the owner holds the admin role.
        public const Enums.AccessRole Owner = Enums.AccessRole.Admin;

        /// <summary>
        /// True for Admin, Writer, Reader and PublicReader. Any other role value, including an
        /// integer outside the enum read from JSON, gives false.
        /// </summary>
        public bool CanRead {
            get {
                if (!(Role == Enums.AccessRole.Admin) && !(Role == Enums.AccessRole.Writer) && !(Role == Enums.AccessRole.Reader)) {
                    return Role == Enums.AccessRole.PublicReader;
                }
                return true;
            }
        }

        /// <summary>
        /// Only Admin and Writer can write.
        /// </summary>
        public bool CanWrite {
            get {
                if (!(Role == Enums.AccessRole.Admin)) {
                    return Role == Enums.AccessRole.Writer;
                }
                return true;
            }
        }

        public Guid BrainId {
            get;
        }

        public string BrainName {
            get;
        }

        public Guid UserId {
            get;
        }

        public string UserName {
            get;
        }

        public Enums.AccessRole Role {
            get;
        }

        public bool IsDefault {
            get;
        }

        public string CombinedName {
            get;
        }

        /// <summary>
        /// Computed on every read from UserId and BrainId rather than stored.
        /// </summary>
        public bool IsOwnBrain {
            get {
                return AccessHelper.IsOwnBrain(UserId, BrainId);
            }
        }

        public IReadOnlyList<Guid> GroupIds {
            get;
        }

        public BrainAccess(Guid brainId, string brainName, Guid userId, string userName, Enums.AccessRole role, bool isDefault)
            : this(brainId, brainName, userId, userName, role, isDefault, new List<Guid>()) {
        }

        /// <summary>
        /// groupIds must not be null, because AsReadOnly is called on it. The result is a wrapper,
        /// so later changes to the caller's list show in GroupIds. CombinedName joins the names
        /// with no separator, so "Work" and "Ann" give "WorkAnn". A default(BrainAccess) skips this
        /// constructor and has GroupIds null.
        /// </summary>
        public BrainAccess(Guid brainId, string brainName, Guid userId, string userName, Enums.AccessRole role, bool isDefault, List<Guid> groupIds) {
            BrainId = brainId;
            BrainName = brainName;
            UserId = userId;
            UserName = userName;
            Role = role;
            IsDefault = isDefault;
            GroupIds = groupIds.AsReadOnly();
            CombinedName = brainName + userName;
        }

        private class BrainAccessConverter : JsonConverter {
            public override bool CanConvert(Type objectType) {
                return typeof(BrainAccess).IsAssignableFrom(objectType);
            }

            /// <summary>
            /// Loads the whole object, then parses both IDs with Guid.Parse, which throws on
            /// malformed text. The role is cast from its integer without a range check.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
                JObject json = JObject.Load(reader);
                Guid brainId = Guid.Parse(json[Decode("ÝüóïíÏ", "")].Value<string>());
                string brainName = json[Decode("", "\u0093¸U3Ûð°\u0010vÞ\u009E|Ê")].Value<string>();
                Guid userId = Guid.Parse(json[Decode("mD\\-%\u001B=", "Ü{×þ,CY\u001E")].Value<string>());
                string userName = json[Decode("_VJ[W\u000B\"7", "\u0082\u0010ßªHõ")].Value<string>();
                Enums.AccessRole role = (Enums.AccessRole)json[Decode("ÄïðÿÒÛûÏÍ¡", "")].Value<int>();
                bool isDefault = json[Decode("", ")\u0018ô1pÃîSC%ÀT")].Value<bool>();
                return new BrainAccess(brainId, brainName, userId, userName, role, isDefault);
            }

            /// <summary>
            /// Property names come from Decode and must match the names ReadJson looks up. Under
            /// default Json.NET settings the role enum is written as its number, which ReadJson
            /// reads back with Value&lt;int&gt;.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
                BrainAccess access = (BrainAccess)value;
                writer.WriteStartObject();
                writer.WritePropertyName(Decode("@oFXx\\", "¡Ý\u0017~"));
                serializer.Serialize(writer, access.BrainId);
                writer.WritePropertyName(Decode("", "7\u000E´å"));
                serializer.Serialize(writer, access.BrainName);
                writer.WritePropertyName(Decode("=ôìýõëÍ", "ðqþ\u001Ed)ün"));
                serializer.Serialize(writer, access.UserId);
                writer.WritePropertyName(Decode(")\0\u0018ééÅðå", ""));
                serializer.Serialize(writer, access.UserName);
                writer.WritePropertyName(Decode("", "\u0096.\n\u0096P"));
                serializer.Serialize(writer, access.Role);
                writer.WritePropertyName(Decode("fBYS4\u001A#7", "áÑÏ£Ð{dÌ\u0094¥\u0098»Á"));
                serializer.Serialize(writer, access.IsDefault);
                writer.WriteEndObject();
            }

            /// <summary>
            /// Uses the same scheme as SizeHelper.Decode: each character is XORed with (seed + 7i)
            /// % 255.
            /// </summary>
            private static string Decode(string text, string key) {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++) {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }
        }
    }
}
