/*
 * Immutable value describing a zone: its creator and owner, template and name, privacy level, a
 * component-only flag, and a read-only list of member ids. The boolean properties classify the
 * privacy level. DisplayName builds a label whose form depends on the combined text length.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WelreLio.Stages;

namespace WelreLio.Data
{
    [JsonConverter(typeof(ZoneDescriptorConverter))]
    public partial struct ZoneDescriptor
    {
        public Guid CreatorId { get; }

        public string Template { get; }

        public Guid OwnerId { get; }

        public string Name { get; }

        public Definitions.PrivacyLevel Privacy { get; }
        public bool ComponentOnly { get; }

        public string DisplayName
        {
            get
            {
                // Example: a 3-character template and a 4-character name sum to 7, under 10, so
                // only the two are joined; longer pairs also append the privacy level and the
                // component flag.
                return IsShortLabel
                    ? Template + DecodeString("y", "H©¬³û1\u0002^þ") + Name
                    : Template + DecodeString("®", "7\u0003Ä\u0086Ã")
                    + Name + DecodeString("Þ", "Û¾]ýxY¾\u0018]\u001E") + Privacy + DecodeString("y", "Z¨\u009ALé")
                    + ComponentOnly;
            }
        }

        public IReadOnlyList<Guid> MemberIds { get; }

        public ZoneDescriptor(Guid creatorId, string template, Guid ownerId, string name, Definitions.PrivacyLevel privacy, bool componentOnly, List<Guid> memberIds)
        {
            CreatorId = creatorId;
            Template = template;
            OwnerId = ownerId;
            Name = name;
            Privacy = privacy;
            ComponentOnly = componentOnly;

            // AsReadOnly wraps the caller's list without copying it, so later changes to that list
            // show through MemberIds; a null list throws here.
            MemberIds = memberIds.AsReadOnly();
        }

        public ZoneDescriptor(Guid creatorId, string template, Guid ownerId, string name, Definitions.PrivacyLevel privacy, bool componentOnly)
            : this(creatorId, template, ownerId, name, privacy, componentOnly, new List<Guid>()) { }

        /// <summary>
        /// Every level counted by IsRestricted or IsAdminOnly is also counted as shared.
        /// </summary>
        public bool IsShared => Privacy is Definitions.PrivacyLevel.Admin or Definitions.PrivacyLevel.UserExternal or Definitions.PrivacyLevel.Session or Definitions.PrivacyLevel.Feature;
        public bool IsRestricted => Privacy is Definitions.PrivacyLevel.Admin or Definitions.PrivacyLevel.UserExternal;
        public bool IsOwnedByCreator => ZoneRules.IsOwner(OwnerId, CreatorId);
        public bool IsAdminOnly => Privacy is Definitions.PrivacyLevel.Admin;

        /// <summary>
        /// Reads both lengths, so a null Template or Name throws when DisplayName is read.
        /// </summary>
        private bool IsShortLabel => Template.Length + Name.Length < 10;
        private static string DecodeString(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] txt = text.ToCharArray();
            for (int i = 0; i < txt.Length; i++) { txt[i] = (char)(txt[i] ^ (c + i * 7) % 255); }
            return new string(txt);
        }
    }
}
