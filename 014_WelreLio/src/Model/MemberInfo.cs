/*
 * Holds one member's identity, role and group memberships as an immutable struct, with role checks
 * and a display string built from the stored values. A private Json.NET converter, attached
 * through the attribute, writes and reads the six scalar properties. GroupIds is not part of the
 * JSON, so a member read back through the converter always has an empty group list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio.Model
{
    [JsonConverter(typeof(MemberInfo.MemberInfoConverter))]
    public struct MemberInfo
    {
        public System.Guid Id { get; }
        public string Name { get; }
        public System.Guid AccountId { get; }
        public string Email { get; }
        public Enums.MemberRole Role { get; }
        public bool IsPending { get; }
        public System.Collections.Generic.IReadOnlyList<System.Guid> GroupIds { get; }

        /// <summary>
        /// When Name and Email together are shorter than 10 characters (for example 3 plus 6), the
        /// short form is used, which leaves out Role and IsPending. Both Name and Email must be
        /// non-null.
        /// </summary>
        public string DisplayText =>
            IsShort ? Name + Decode("1", "") + Email
                : Name + Decode("g", "n(^W\u000F%Ì") + Email +  Decode("þ", "") + $"{Role}" + Decode("´", "Å³UÐ{ª¯") + $"{IsPending}";
        private bool IsShort => Name.Length + Email.Length < 10;
        public bool IsOwnAccount => IdentityHelper.IsSameAccount(AccountId, Id);
        /// <summary>
        /// Admin is tested only by IsAdmin and is not one of the roles that CanView or CanEdit
        /// accept.
        /// </summary>
        public bool CanView => Role == Enums.MemberRole.Editor || Role == Enums.MemberRole.Viewer || Role == Enums.MemberRole.Commenter || Role == Enums.MemberRole.Owner;
        public bool CanEdit => Role == Enums.MemberRole.Editor || Role == Enums.MemberRole.Owner;
        public bool IsAdmin => Role == Enums.MemberRole.Admin;

        private static string Decode(string value, string key)
        {
            char num = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)num + i * 7) % 255);
            }
            return new string(array);
        }

        /// <summary>
        /// This constructor supplies a fresh empty list, so GroupIds is non-null for members built
        /// by either constructor.
        /// </summary>
        public MemberInfo(System.Guid id, string name, System.Guid accountId, string email, Enums.MemberRole role, bool isPending) : this(id, name, accountId, email, role, isPending, new List<System.Guid>())
        {
        }
        public MemberInfo(System.Guid id, string name, System.Guid accountId, string email, Enums.MemberRole role, bool isPending, List<System.Guid> groupIds)
        {
            Id = id;
            Name = name;
            AccountId = accountId;
            Email = email;
            Role = role;
            IsPending = isPending;
            // AsReadOnly wraps the caller's list rather than copying it, so later changes to that
            // list show through GroupIds.
            GroupIds = groupIds.AsReadOnly();
        }

        private class MemberInfoConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                // A struct has no subtypes, so this is true only for MemberInfo itself.
                return typeof(MemberInfo).IsAssignableFrom(objectType);
            }


            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                // The whole object is loaded first, so the order of properties in the input does
                // not matter.
                JObject json = JObject.Load(reader);

                // Guid.Parse throws FormatException on a malformed id string.
                Guid id = Guid.Parse(json[Decode("ÕôëçÕÇ", "D¹V,ÐÓ\u000E")].Value<string>());
                string name = json[Decode("LwxM\\^Cu 5", "Ëbc{\u0013¾îh")].Value<string>();
                Guid accountId = Guid.Parse(json[Decode("ëÂÖ×«\u0085·", "!\tÌ²1T$Çþn")].Value<string>());
                string email = json[Decode("ÚíÇÄÚð§°", "p\u0006f»æ\u0011")].Value<string>();
                // Role is read as an integer and cast without checking that it names a defined
                // MemberRole value.
                Enums.MemberRole role = (Enums.MemberRole)json[Decode("ÜÇÈ×Ê³\u0093·¥¹", "^Ô¼Î+Äº³")].Value<int>();
                bool isPending = json[Decode("¿ja{lr[_", "â?:¢ª2¶?")].Value<bool>();

                return new MemberInfo(id, name, accountId, email, role, isPending);
            }
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                // Properties are written in the same order that ReadJson reads them, and each
                // value goes through the serializer so its settings apply.
                var member = (MemberInfo)value;
                writer.WriteStartObject();
                writer.WritePropertyName(Decode("", ""));
                serializer.Serialize(writer, member.Id);
                writer.WritePropertyName(Decode(".\u0015\u001EëþüíëÂ×", "\u0096¢BóFþ+dP¬&\u0082"));
                serializer.Serialize(writer, member.Name);
                writer.WritePropertyName(Decode(".\u0015\u001EëþüíëÂ×", "\u0096¢BóFþ+dP¬&\u0082"));
                serializer.Serialize(writer, member.AccountId);
                writer.WritePropertyName(Decode("ÕìÄÅÝñ¤±", "O\u0088¢\u001D"));
                serializer.Serialize(writer, member.Email);
                writer.WritePropertyName(Decode("ÜÇÈ×Ê³\u0093·¥¹", "e¤\u00A0òÅC"));
                serializer.Serialize(writer, member.Role);
                writer.WritePropertyName(Decode("ÆâùóÔúÃ×", "\u00982ëÐÓ×1m"));
                serializer.Serialize(writer, member.IsPending);
                writer.WriteEndObject();
            }

            /// <summary>
            /// Uses the same mask rule as the struct's Decode.
            /// </summary>
            private static string Decode(string value, string key)
            {
                char num = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
                char[] array = value.ToCharArray();
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = (char)((int)array[i] ^ ((int)num + i * 7) % 255);
                }
                return new string(array);
            }
        }
    }
}
