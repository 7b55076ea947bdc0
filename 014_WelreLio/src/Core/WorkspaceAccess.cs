/*
 * Describes one user's access to a workspace as an immutable value and converts it to and from
 * JSON. Read and write rights are derived from AccessLevel rather than stored. A nested Json.NET
 * converter writes six properties and reads six back through the six-argument constructor, so
 * GroupIds is not carried through JSON and comes back empty. Both converter methods take their
 * property names from a private Decode helper that uses the same algorithm as
 * ClientRequestHeader's.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelreLio.Core
{
    [JsonConverter(typeof(WorkspaceAccessJsonConverter))]
    public struct WorkspaceAccess
    {
        /// <summary>
        /// Every level that grants writing also grants reading. A level outside these four, such as
        /// an integer from JSON with no matching member, grants neither right.
        /// </summary>
        public bool CanRead {
            get {
                return AccessLevel == Enumerations.AccessLevel.Admin ||
                    AccessLevel == Enumerations.AccessLevel.Writer ||
                    AccessLevel == Enumerations.AccessLevel.Reader ||
                    AccessLevel == Enumerations.AccessLevel.PublicReader;
            }
        }
        
        public bool CanWrite {
            get {
                return AccessLevel == Enumerations.AccessLevel.Admin ||
                    AccessLevel == Enumerations.AccessLevel.Writer;
            }
        }
        
        public Guid Id { get; }
        public string Name { get; }
        public Guid OwnerId { get; }
        public string OwnerName { get; }
        public Enumerations.AccessLevel AccessLevel { get; }
        public bool IsShared { get; }
        public string DisplayKey { get; }

        /// <summary>
        /// WorkspaceIds decides this from the owner and workspace ids; the result is never stored.
        /// </summary>
        public bool IsPersonal {
            get {
                return WorkspaceIds.IsPersonal(
                    OwnerId, Id);
            }
        }

        public IReadOnlyList<Guid> GroupIds { get; }

        /// <summary>
        /// A new empty list is passed, so GroupIds is never null for values built this way.
        /// </summary>
        public WorkspaceAccess(
                Guid id, string name, Guid ownerId,
                string ownerName, Enumerations.AccessLevel accessLevel,
                bool isShared)
            : this(
                id, name, ownerId,
                ownerName, accessLevel, isShared,
                new List<Guid>())
        {
        }

        public WorkspaceAccess(
                Guid id, string name, Guid ownerId,
                string ownerName, Enumerations.AccessLevel accessLevel,
                bool isShared, List<Guid> groupIds)
        {
            Id = id;
            Name = name;
            OwnerId = ownerId;
            OwnerName = ownerName;
            AccessLevel = accessLevel;
            IsShared = isShared;
            // AsReadOnly wraps the caller's list without copying it, so later changes to that list
            // show through GroupIds. A null list throws.
            GroupIds = groupIds.AsReadOnly();
            // This is plain concatenation with no separator: "Plans" and "Team" give "PlansTeam",
            // and a null part adds nothing.
            DisplayKey = name + ownerName;
        }

        private class WorkspaceAccessJsonConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                // A struct type cannot be derived from, so this matches WorkspaceAccess itself.
                return typeof(WorkspaceAccess).IsAssignableFrom(objectType);
            }

            public override object ReadJson(
                JsonReader reader, Type objectType, 
                object existingValue, JsonSerializer serializer)
            {
                // The whole object is loaded first so that properties can be looked up by name in
                // any order.
                var json = JObject.Load(reader);

                // Guid.Parse throws FormatException when the id text is malformed.
                var id = Guid.Parse(json[Decode("\u001C#2,,\u0008", "¸puªO\u0085")].Value<string>());
                var name = json[Decode("-\u0010\u0019îýáâÖÁÒ", "Ix#\u0087¹Ð\u008E&")].Value<string>();
                var ownerId = Guid.Parse(json[Decode("fYSP.\u000E*", "3\u009A]ø¬\u0005Ei/")].Value<string>());
                var ownerName = json[Decode("¾vj{wkBW", "Õø,\u0002b\u0018m")].Value<string>();
                // The value is read as an integer and cast with no range check, so any integer
                // becomes an AccessLevel.
                var accessLevel =
                    (Enumerations.AccessLevel)json[Decode("", "Ñ\u001D\u000Cå¹õ")].Value<int>();

                var isShared = json[Decode("¶\u0092jbcKPF", "\u0082<GñµS\u0080`3\u0012ëEf")].Value<bool>();

                // The six-argument constructor leaves GroupIds as an empty list.
                return new WorkspaceAccess(
                    id, name, ownerId, ownerName, accessLevel, isShared);
            }

            public override void WriteJson(JsonWriter writer, object value, 
                JsonSerializer serializer)
            {
                var access = (WorkspaceAccess)value;

                // Writes Id, Name, OwnerId, OwnerName, AccessLevel and IsShared in that order;
                // GroupIds and DisplayKey are left out.
                writer.WriteStartObject();

                writer.WritePropertyName(Decode("", "\u009C\u000E`ZÒÂ²>"));
                serializer.Serialize(writer, access.Id);

                writer.WritePropertyName(Decode("", ":HÞåÝ\u0088&)\u0016Ú¸J"));
                serializer.Serialize(writer, access.Name);

                writer.WritePropertyName(Decode("5\u000CäåýÓÅ", ""));
                serializer.Serialize(writer, access.OwnerId);

                writer.WritePropertyName(Decode("®\u0081\u009Bkg[rg", "\u001F¸FÎ3à¿"));
                serializer.Serialize(writer, access.OwnerName);

                writer.WritePropertyName(Decode("ÓúÃÂÝÆèºº´", ""));
                serializer.Serialize(writer, access.AccessLevel);

                writer.WritePropertyName(Decode("", "\u008EiN\u0013Q"));
                serializer.Serialize(writer, access.IsShared);

                writer.WriteEndObject();
            }

            /// <summary>
            /// Uses the same XOR scheme as the helper in ClientRequestHeader and stays private to
            /// the converter.
            /// </summary>
            private static string Decode(string encoded, string salt)
            {
                var key = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
                var chars = encoded.ToCharArray();
                for (var i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
                }
                return new string(chars);
            }
        }
    }
}
