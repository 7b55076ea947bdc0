/*
 * Holds one user's identity inside a service and tenant as an immutable value: role flags come
 * from UserType, Key joins the service and display names into a single string, and MemberIds wraps
 * the list given to the constructor. The nested converter handles JSON for the struct. It writes
 * six properties and reads the same six back, with each property name produced at run time by
 * Decode. Because the JSON holds no member ids, a deserialized value always comes back with an
 * empty MemberIds list.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using WelreLio.Common.Enums;

namespace WelreLio.Common
{
    /// <summary>
    /// Makes Json.NET route every read and write of this struct through the nested converter
    /// instead of its default property mapping.
    /// </summary>
    [JsonConverter(typeof(UserIdentity.UserIdentityConverter))]
    public struct UserIdentity
    {
        public Guid ServiceId { get; }
        public string ServiceName { get; }
        public Guid UniqueTenantId { get; }
        public string DisplayName { get; }
        public UserType UserType { get; }
        public bool IsMuted { get; }

        /// <summary>
        /// True for exactly four user types, Admin, Member, Restricted and AdminRestricted; any
        /// other UserType value, including one outside the enum, gives false.
        /// </summary>
        public bool IsRegistered
        {
            get
            {
                switch (UserType)
                {
                    case UserType.Admin:
                    case UserType.Member:
                    case UserType.Restricted:
                    case UserType.AdminRestricted:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Narrower than IsRegistered: only Member and Restricted count, so Admin and
        /// AdminRestricted users give false here.
        /// </summary>
        public bool IsStandardUser
        {
            get
            {
                switch (UserType)
                {
                    case UserType.Member:
                    case UserType.Restricted:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool IsAdmin => UserType == UserType.Admin;

        /// <summary>
        /// Picks one of two formats from IsShortKey. Service "abc" with display "xyz" totals 6
        /// characters, under 10, so the short form is used: the two names and one decoded
        /// separator. Names of 5 and 5 characters total 10, so the long form is used, which also
        /// appends the UserType name and IsMuted, each after its own decoded separator.
        /// </summary>
        public string Key
        {
            get
            {
                return IsShortKey ? ServiceName + Decode("F", "*IK®\u0003\u009Aù'D") + DisplayName
                        : ServiceName + Decode("\u000C", "ë3ï\u0018|\u001EX}<") + DisplayName + Decode("ç", "") + $"{UserType}" + Decode("_", "^\u0010´Q\u0006\r²á") + $"{IsMuted}";
            }
        }

        public bool IsOwnTenant => TenantUtils.Matches(UniqueTenantId, ServiceId);

        /// <summary>
        /// Adds the first four characters of key into one char value, then XORs each character of
        /// value with (that sum plus 7 times its index) modulo 255. The modulo binds tighter than
        /// the XOR. The key needs at least four characters.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char sub = (char) (key[0] + key[1] + key[2] + 
                               key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char) (chars[i] ^ (sub + (i * 7)) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Wraps the constructor's list without copying it, so later changes to that list show
        /// through this read-only view.
        /// </summary>
        public IReadOnlyList<Guid> MemberIds { get; }

        /// <summary>
        /// Supplies a fresh empty list, so MemberIds is never null on this path.
        /// </summary>
        public UserIdentity(Guid serviceId, string serviceName, Guid uniqueTenantId, string displayName, UserType userType, bool isMuted)
            : this(serviceId, serviceName, uniqueTenantId, displayName, userType, isMuted, new List<Guid>())
        {
        }

        public UserIdentity(Guid serviceId, string serviceName, Guid uniqueTenantId, string displayName, UserType userType, bool isMuted, List<Guid> memberIds)
        {
            ServiceId = serviceId;
            ServiceName = serviceName;
            UniqueTenantId = uniqueTenantId;
            DisplayName = displayName;
            UserType = userType;
            IsMuted = isMuted;
            // memberIds must not be null, because AsReadOnly is called on it directly.
            MemberIds = memberIds.AsReadOnly();
        }

        /// <summary>
        /// Both names must be non-null here, since their lengths are read; their combined length
        /// decides the Key format.
        /// </summary>
        private bool IsShortKey => ServiceName.Length + DisplayName.Length < 10;

        private class UserIdentityConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(UserIdentity).IsAssignableFrom(objectType);
            }

            /// <summary>
            /// Loads the whole object first, then looks up each field by decoded name. The GUIDs
            /// arrive as strings and go through Guid.Parse, which throws FormatException on
            /// malformed text.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JObject xjObject = JObject.Load(reader);
                Guid xserviceId = Guid.Parse(xjObject[Decode("", "\u009BÄP\u0011³\u000C|Ió")].Value<string>());
                string xserviceName = xjObject[Decode("", "¡ÀínâEøÃÊ")].Value<string>();
                Guid xuniqueTenantId = Guid.Parse(xjObject[Decode("ü·\u00ADº´¨\u008C", "")].Value<string>());
                string xdisplayName = xjObject[Decode("J}wtJ`W@", "\u007Fnl\u00AD\u00A0mH\u009BDâ?7#W")].Value<string>();
                // Reads the type as an integer and casts it with no range check, so any integer
                // becomes a UserType value.
                UserType xuserType = (UserType)xjObject[Decode("", "2Úän\u0091Zß\u0080!÷")].Value<int>();
                bool xisMuted = xjObject[Decode("·\u0091icdJSG", ".\u0096lÅ")].Value<bool>();
                // Uses the six-argument constructor, so the result gets a new empty MemberIds
                // list.
                return new UserIdentity(xserviceId, xserviceName, xuniqueTenantId, xdisplayName, xuserType, xisMuted);
            }

            /// <summary>
            /// Writes the six properties in the same order ReadJson reads them. Values go through
            /// the serializer, so its settings decide how each one is written; MemberIds is not
            /// written.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                UserIdentity xidentity = (UserIdentity)value;
                writer.WriteStartObject();
                writer.WritePropertyName(Decode("", ""));
                serializer.Serialize(writer, xidentity.ServiceId);
                writer.WritePropertyName(Decode("¼fo|oO\\dSD", ""));
                serializer.Serialize(writer, xidentity.ServiceName);
                writer.WritePropertyName(Decode("ZmGDZr&", "ÍüXô\u0081\\"));
                serializer.Serialize(writer, xidentity.UniqueTenantId);
                writer.WritePropertyName(Decode("", "=½\u0007C¤!õâõw|Ç"));
                serializer.Serialize(writer, xidentity.DisplayName);
                writer.WritePropertyName(Decode("Ehq|STzLL&", ""));
                serializer.Serialize(writer, xidentity.UserType);
                writer.WritePropertyName(Decode("", "\u000C\u000BT|ßG»SI"));
                serializer.Serialize(writer, xidentity.IsMuted);
                writer.WriteEndObject();
            }

            /// <summary>
            /// Same algorithm as the outer Decode, applied to the converter's property names.
            /// </summary>
            private static string Decode(string value, string key)
            {
                char sub = (char) (key[0] + key[1] + key[2] + 
                                   key[3]);
                char[] chars = value.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                    chars[i] = (char) (chars[i] ^ (sub + (i * 7)) % 255);
                return new string(chars);
            }
        }
    }
}
