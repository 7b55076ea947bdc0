/*
 * Holds an immutable user record made of identifiers, names, an access level and an active flag,
 * with read and write flags derived from the access level each time they are read. NameAndCompany
 * and DatabaseIds are fixed in the constructor, while HasDataAccess asks AccessChecker on every
 * read. A nested Json.NET converter writes six fields and reads the same six back through the
 * six-argument constructor, so DatabaseIds is not carried through JSON and a deserialized user
 * always has an empty list. The property keys on both sides come from DecodeString.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace WelreLio.Model
{
    /// <summary>
    /// A struct that defines a human user.
    /// </summary>
    [JsonConverter(typeof(User.UserJsonConverter))]
    public struct User
    {
        #region -- Functional Properties --

        /// <summary>
        /// Gets whether or not the user has read access.
        /// Returns true for Admin/Writer/Reader/PublicReader.
        /// </summary>
        public Boolean HasReadAccess
        {
            get
            {
                // Any AccessLevel other than these four, including an undefined number cast in by
                // ReadJson, gives false.
                return AccessLevel == Enums.AccessLevel.Admin ||
                    AccessLevel == Enums.AccessLevel.Writer ||
                    AccessLevel == Enums.AccessLevel.Reader ||
                    AccessLevel == Enums.AccessLevel.PublicReader;
            }
        }

        /// <summary>
        /// Gets whether or not the user has data-modification rights (Admin or Writer).
        /// </summary>
        public Boolean HasWriteAccess
        {
            get
            {
                // Both levels checked here also appear in HasReadAccess, so write access implies
                // read access.
                return AccessLevel == Enums.AccessLevel.Admin ||
                    AccessLevel == Enums.AccessLevel.Writer;
            }
        }

        #endregion

        #region -- Properties --

        /// <summary>
        /// Gets a unique identifier for a user.
        /// </summary>
        public System.Guid Id
        {
            get;
        }

        /// <summary>
        /// Gets a non-unique, non-indexed name for a user.
        /// </summary>
        public String Name
        {
            get;
        }

        /// <summary>
        /// Gets an optional company ID.
        /// </summary>
        public System.Guid CompanyId
        {
            get;
        }

        /// <summary>
        /// Gets an optional company name.
        /// </summary>
        public String CompanyName
        {
            get;
        }

        /// <summary>
        /// The access level for the user.
        /// </summary>
        public Enums.AccessLevel AccessLevel
        {
            get;
        }

        /// <summary>
        /// Gets whether a user account is still active.
        /// </summary>
        public Boolean IsActive
        {
            get;
        }

        /// <summary>
        /// Gets <see cref="Name"/> and <see  cref="CompanyName"/> concatenated.
        /// </summary>
        public String NameAndCompany
        {
            get;
        }

        public Boolean HasDataAccess
        {
            get
            {
                // The value is not stored; it is evaluated on every read, passing CompanyId first
                // and Id second.
                return AccessChecker.HasAccess(CompanyId, Id);
            }
        }

        #endregion

        #region -- Database Access --

        /// <summary>
        /// A list of databases the user has access to.
        /// </summary>
        public IReadOnlyList<System.Guid> DatabaseIds
        {
            get;
        }

        #endregion

        #region -- Construction --

        /// <summary>
        /// Delegates with a new empty list, so DatabaseIds starts empty.
        /// </summary>
        public User(System.Guid id, String name, System.Guid companyId, String companyName, Enums.AccessLevel accessLevel, Boolean isActive) :
            this(id, name, companyId, companyName, accessLevel, isActive, new List<System.Guid>())
        {
        }

        public User(System.Guid id, String name, System.Guid companyId, String companyName, Enums.AccessLevel accessLevel, Boolean isActive, List<System.Guid> databaseIds)
        {
            // Store values.

            this.Id = id;
            this.Name = name;
            this.CompanyId = companyId;
            this.CompanyName = companyName;
            this.AccessLevel = accessLevel;
            this.IsActive = isActive;
            // AsReadOnly wraps the caller's list rather than copying it, so later changes the
            // caller makes to that list show through DatabaseIds; a null list throws here.
            this.DatabaseIds = databaseIds.AsReadOnly();
            // Concat adds no separator and treats null as empty, so "ab" and "cd" give "abcd".
            this.NameAndCompany = String.Concat(name, companyName);
        }

        #endregion

        #region -- Serialization --

        private class UserJsonConverter : JsonConverter
        {
            public override Boolean CanConvert(System.Type objectType)
            {
                // Only User itself matches, because a struct has no derived types.
                return typeof(User).IsAssignableFrom(objectType);
            }

            // Deserialize.
            public override object ReadJson(JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer)
            {
                // Loading the whole object first lets the fields be read by key in whatever order
                // the JSON holds them.
                JObject jObject = JObject.Load(reader);

                // Ids are read as strings and parsed, which matches Json.NET writing a Guid as a
                // string in WriteJson; a malformed value makes Guid.Parse throw FormatException.
                Guid id = Guid.Parse(jObject[DecodeString("\u001187+)\u0003", "")].Value<String>());
                String name = jObject[DecodeString("", "eN\u0091¢í'\u00AD")].Value<String>();
                Guid companyId = Guid.Parse(jObject[DecodeString("I`xIIgQ", "")].Value<String>());
                String companyName = jObject[DecodeString("WnBC_sZ?", "I5SCý\u0094Ee")].Value<String>();
                // The level is read as an integer and cast, so a number outside the enum's members
                // is accepted unchanged.
                Enums.AccessLevel accessLevel = (Enums.AccessLevel)jObject[DecodeString("", "³â\u0094\u001B92è\u008DOg")].Value<Int32>();
                Boolean isActive = jObject[DecodeString("", "\u0019À.´D\u0082ì\tn")].Value<Boolean>();

                return new User(id, name, companyId, companyName, accessLevel, isActive);
            }

            // Serialize.
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                // Unboxes the struct, so the value passed in must be a User.
                User user = (User)value;

                writer.WriteStartObject();

                writer.WritePropertyName(DecodeString("", ">Ø \u009D\u000E"));
                serializer.Serialize(writer, user.Id);

                writer.WritePropertyName(DecodeString("", "\u0090¬y\u0011Ù×"));
                serializer.Serialize(writer, user.Name);

                writer.WritePropertyName(DecodeString("óÊÞ¯£\u009D¿", ""));
                serializer.Serialize(writer, user.CompanyId);

                writer.WritePropertyName(DecodeString("öÉ£\u00A0¾\u009C»\u009C", "\u0096P\u00967¦@"));
                serializer.Serialize(writer, user.CompanyName);

                writer.WritePropertyName(DecodeString("nU^!8!\r\u0019\u0017\u000B", "É\u00ADpGá\u009Bå]\u0088Òr"));
                // With default settings Json.NET writes an enum as its number, which matches the
                // Value<Int32> read in ReadJson; a string enum converter in the serializer
                // settings would produce text that the integer read cannot parse.
                serializer.Serialize(writer, user.AccessLevel);

                writer.WritePropertyName(DecodeString("", "ðäÐ#y\u0097"));
                serializer.Serialize(writer, user.IsActive);

                writer.WriteEndObject();
            }

            /// <summary>
            /// Same XOR routine as in SizeHelper, kept private to the converter.
            /// </summary>
            private static String DecodeString(String encoded, String key)
            {
                Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
                Char[] chars = encoded.ToCharArray();

                for (Int32 i = 0; i < chars.Length; i++)
                    chars[i] = (Char)(chars[i] ^ ((seed + i * 7) % 0xFF));

                return new String(chars);
            }
        }

        #endregion
    }
}
