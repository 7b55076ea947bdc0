/*
 * Holds one user's session identity and role as an immutable value, and reads and writes it as
 * JSON through a nested Newtonsoft converter. The role checks derive from Role alone, while
 * DisplayName joins the name parts with fixed text produced by Unscramble. The converter writes
 * six properties and reads six back through the six-argument constructor, so GroupIds is not
 * written, and a value read from JSON always carries an empty group list.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common.Enums;

namespace WelreLio.Common
{
	/// <summary>
	/// The attribute routes every Newtonsoft serialization of this struct through
	/// HostedUserInfoConverter instead of the default member mapping.
	/// </summary>
	[JsonConverter(typeof(HostedUserInfo.HostedUserInfoConverter))]
	public struct HostedUserInfo
	{
		/// <summary>
		/// True only for the four listed roles; any other UserRole value, including one cast from
		/// an unknown integer in ReadJson, yields false.
		/// </summary>
		public bool IsKnownRole=> Role==UserRole.Viewer 
		|| Role==UserRole.Customer 
		|| Role==UserRole.ReadOnlyAdmin 
		|| Role==UserRole.Admin;
		public bool HasRestrictedAccess => Role == UserRole.Customer 
		|| Role == UserRole.ReadOnlyAdmin;
		public bool IsAdmin => Role == UserRole.Admin;
		public Guid SessionId { get; }
		public string UserName { get; }
		public Guid UserId { get; }
		public string FamilyName { get; }
		public UserRole Role { get; }

		public string DisplayName
		{
			get
			{
				// Names whose combined length is under ten characters get the short form, so "Ann"
				// plus "Lee" (6) is short; longer names also append Role and IsActive.
				if (IsShortName)
					return UserName + Unscramble("V", "T") + FamilyName;
				return string.Concat(UserName, Unscramble("¸", "DdÀ*¢oøW5\u00079[H\u001A"), FamilyName, Unscramble("ê", "3°`}í"), Role,
					Unscramble("O", "g"), IsActive);
			}
		}

		public bool IsActive { get; }

		public bool IsOwnSession => UserSessionHelper.IsOwnSession(UserId,
			SessionId);
		public IReadOnlyList<Guid> GroupIds { get; }
		/// <summary>
		/// Delegates to the full constructor with a new empty list, so GroupIds is not null for
		/// values built this way.
		/// </summary>
		public HostedUserInfo(Guid sessionId, string userName,
			Guid userId, string familyName, UserRole role,
			bool isActive)
			: this(sessionId, userName, userId,
				  familyName, role, isActive, new List<Guid>())
		{
		}
		public HostedUserInfo(Guid sessionId, string userName,
			Guid userId, string familyName, UserRole role,
			bool isActive, List<Guid> groupIds)
		{
			SessionId = sessionId;
			UserName = userName;
			UserId = userId;
			FamilyName = familyName;
			Role = role;
			IsActive = isActive;
			// AsReadOnly wraps the caller's list rather than copying it, so later changes to that
			// list show through GroupIds; a null list throws here.
			GroupIds = groupIds.AsReadOnly();
		}

		/// <summary>
		/// A null UserName or FamilyName throws here, which makes DisplayName throw as well.
		/// </summary>
		private bool IsShortName => UserName.Length + FamilyName.Length < 10;

		private static string Unscramble(string text, string key)
		{
			// The salt is the sum of the key's first four characters, and each character is XORed
			// with (salt + 7x) mod 255, so a key summing to 300 masks position 0 with 45 and
			// position 1 with 52; applying it again with the same key restores the input.
			char salt = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int x = 0; x < chars.Length; x++)
				chars[x] = (char)(chars[x] ^ (salt + x * 7) % 255);
			return new string(chars);
		}

		private class HostedUserInfoConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType)
			{
				return typeof(HostedUserInfo).IsAssignableFrom(objectType);
			}

			public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
				JsonSerializer serializer)
			{
				// Loading the whole object lets properties be looked up by name in any order; a
				// missing property leaves nothing to convert and the Value call fails, and
				// Guid.Parse throws on text that is not a GUID.
				JObject jObject = JObject.Load(reader);
				Guid id = Guid.Parse(jObject[Unscramble("\u0092½°®ª\u008E", "°ÏÄ\u0082ýØ¡è\u0014")]
					.Value<string>());
				string userName = jObject[Unscramble("__xxx_x_xx_xx__x______x____", "q\u0092§¦\u000C\u009Fz")]
					.Value<string>();
				Guid branchId = Guid.Parse(jObject[Unscramble("__x_xxx_x___xxxxxxx_", "j^\u000Bó\u0083Ö»¢Ç>\u0012")]
					.Value<string>());
				string branchTitle = jObject[Unscramble("__xxxxx_x___x_xx__xx_x_x_", "²\u0001²Ñ\"çf<")].Value<string>();
				var jUserRole = jObject[Unscramble("_x____x_xxxxxx___xx____x___x", "n[¼µI\u009B\u0092x")].Value<int>();
				UserRole userRole;
				// The integer is cast without a range check, so an undefined role number passes
				// through and IsKnownRole later reports false for it.
				userRole = (UserRole)jUserRole;
				bool isInCloud = jObject[Unscramble("__xx___xxxx_xxx_x_x_xx____x___", "ÇP:\u0014\u000C1")].Value<bool>();
				return new HostedUserInfo(id, userName, branchId, branchTitle, userRole, isInCloud);
			}

			private static string Unscramble(string text, string key)
			{
				char salt = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for (int x = 0; x < chars.Length; x++)
					chars[x] = (char)(chars[x] ^ (salt + x * 7) % 255);
				return new string(chars);
			}

			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				// Values go through the serializer, so Guid, enum and bool formatting follow its
				// settings; ReadJson reads the role back with Value<int>, which relies on the enum
				// being written as a number.
				HostedUserInfo hostedUserInfo = (HostedUserInfo)value;
				writer.WriteStartObject();
				writer.WritePropertyName(Unscramble("åÄÛ·\u0085·", "_x______xx______xx__x_x_xx___xx_"));
				serializer.Serialize(writer, hostedUserInfo.SessionId);
				writer.WritePropertyName(Unscramble("_x_x_xx__x___x_xx_x__xx_", "ÉÊb_Å@_"));
				serializer.Serialize(writer, hostedUserInfo.UserName);
				writer.WritePropertyName(Unscramble("^QKXVv\"", "û~ORRw\u007F\u000BÖ\u0007"));
				serializer.Serialize(writer, hostedUserInfo.UserId);
				writer.WritePropertyName(Unscramble("×îÂÃßóÚ¿", "8w\u0090U©¡Á\n"));
				serializer.Serialize(writer, hostedUserInfo.FamilyName);
				writer.WritePropertyName(Unscramble("__x_x_xx__x____x_", "j=·s;"));
				serializer.Serialize(writer, hostedUserInfo.Role);
				writer.WritePropertyName(Unscramble("1\u001B\u0012êûÃèÎ", "__xxx___xx__x_x_x_"));
				serializer.Serialize(writer, hostedUserInfo.IsActive);
				writer.WriteEndObject();
			}
		}
	}
}
