/*
 * Describes one user's access to a brain as an immutable value: the brain and owner ids and names,
 * the user's role, a sync flag and a read-only list of user ids it is shared with. CanRead and
 * CanWrite derive permissions from the role alone, while IsOwned asks AccessRules each time it is
 * read. A nested Json.NET converter writes and reads six fields under property names built at
 * runtime by Unscramble; SharedWith and Key are not written, so a read value comes back with an
 * empty SharedWith and a Key rebuilt from the two names.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// ReSharper disable once CheckNamespace
namespace WelreLio.Environments {
	[JsonConverter(typeof(BrainAccess.BrainAccessConverter))]
	public struct BrainAccess {
		public BrainAccess(Guid brainId, String brainName, Guid ownerId, String ownerName,
			Enums.UserRole role, Boolean isSynced) : this(brainId, brainName, ownerId, ownerName, role, isSynced,
			new List<Guid>()) {
		}

		public BrainAccess(Guid brainId, String brainName, Guid ownerId, String ownerName,
			Enums.UserRole role, Boolean isSynced, List<Guid> sharedWith) {
			BrainId = brainId;
			BrainName = brainName;
			OwnerId = ownerId;
			OwnerName = ownerName;
			Role = role;
			IsSynced = isSynced;
			// AsReadOnly wraps the caller's list rather than copying it, so later changes to that
			// list show through SharedWith; a null list throws here.
			SharedWith = sharedWith.AsReadOnly();
			// Key joins the two names with no separator; a null name adds nothing, as with any C#
			// string concatenation.
			Key = brainName + ownerName;
		}

		public Boolean CanRead =>
		    Role == Enums.UserRole.Admin ||
		    Role == Enums.UserRole.Writer ||
		    Role == Enums.UserRole.Reader ||
		    Role == Enums.UserRole.PublicReader;

		public Boolean CanWrite => Role == Enums.UserRole.Admin ||
		                                           Role == Enums.UserRole.Writer;

		public Guid BrainId { get; }
		public String BrainName { get; }
		public Guid OwnerId { get; }
		public String OwnerName { get; }
		public Enums.UserRole Role { get; }
		public Boolean IsSynced { get; }
		public String Key { get; }
		public Boolean IsOwned => AccessRules.IsOwner(OwnerId, BrainId);
		public IReadOnlyList<Guid> SharedWith { get; }

		private class BrainAccessConverter : JsonConverter {
			public override Boolean CanConvert(Type objectType) => typeof(BrainAccess).IsAssignableFrom(objectType);

			public override Object ReadJson(JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer) {
				JObject json = JObject.Load(reader);
				// Guid.Parse throws FormatException when the stored text is not a valid GUID.
				Guid brainId = Guid.Parse(json[Unscramble("ÐÿöèèÌ", ">Eò\u000FÜ\u0014¿=")].Value<String>());
				String brainName = json[Unscramble("", "zt}L@þ\u008D·×")].Value<String>();
				Guid ownerId = Guid.Parse(json[Unscramble("", "Å5)»\u0008t.")].Value<String>());
				String ownerName = json[Unscramble(";òæçû×ÆÓ", "/ð¾\u009AB°r")].Value<String>();
				// Role is read as a plain integer and cast with no check that it names a defined
				// UserRole; an undefined value fails both CanRead and CanWrite.
				Enums.UserRole role = (Enums.UserRole) json[Unscramble("RyBM\\Ei=;7", "LÁ\u00A0df")].Value<Int32>();
				Boolean isSynced = json[Unscramble("Eg~vWw\\Z", "}ÁØëÂù")].Value<Boolean>();

				return new BrainAccess(brainId, brainName, ownerId, ownerName, role, isSynced);
			}

			public override void WriteJson(JsonWriter writer, Object value, JsonSerializer serializer) {
				BrainAccess access = (BrainAccess) value;
				writer.WriteStartObject();

				writer.WritePropertyName(Unscramble("MlC_}_", "ª°2\u008AÜ\u000C\u0006Ç"));
				serializer.Serialize(writer, access.BrainId);

				writer.WritePropertyName(Unscramble("", "N³\u001E»\u0085"));
				serializer.Serialize(writer, access.BrainName);

				writer.WritePropertyName(Unscramble("", "^Îc;ºRU"));
				serializer.Serialize(writer, access.OwnerId);

				writer.WritePropertyName(Unscramble("Ü×ÍÚÔ\u008A\u00AD¶", ",þG,_"));
				serializer.Serialize(writer, access.OwnerName);

				writer.WritePropertyName(Unscramble("\u0003*32-\u00168\n\nä", ""));
				serializer.Serialize(writer, access.Role);

				writer.WritePropertyName(Unscramble("Eg~vWw\\Z", ""));
				serializer.Serialize(writer, access.IsSynced);

				writer.WriteEndObject();
			}

			private static String Unscramble(String text, String key) {
				// The seed is the sum of the key's first four characters, which must exist; each
				// character is then XORed with (seed + 7i) % 255, since % binds tighter than ^.
				// With seed 100 the masks run 100, 107, 114, so only the low byte changes, and
				// applying it twice with the same key gives back the text.
				char seed = (Char) (key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for (int i = 0; i < chars.Length; i++) {
                    chars[i] = (Char) (chars[i] ^ (seed + (i * 7)) % 255);
                }

                return new String(chars);
            }
		}
	}
}
