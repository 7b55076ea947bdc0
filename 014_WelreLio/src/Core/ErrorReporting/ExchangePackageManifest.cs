/*
 * Holds the header of one error-report package: an id, user comment, operating-system details, the
 * active user, the report time, the schema version and the client version. The parameterless
 * constructor leaves every property unset so it can be filled by deserialization. The
 * ApplicationInfo constructor sets a new id, schema version 1, the current UTC time and the
 * application's version string. EntryName is produced by Decode when the type is loaded.
 */
using System.Runtime.Serialization;
using WelreLio.Core.Model;
using WelreLio.Core.Brains;
using WelreLio.Core.Platform;

namespace WelreLio.Core.ErrorReporting;

public sealed class ExchangePackageManifest
{
	public const int CurrentSchemaVersion = 1;

	[DataMember(Name = "Id")]
	public Guid Id { get; set; }

	[DataMember(Name = "UserComment")]
	public string UserComment { get; set; }

	[DataMember(Name = "OperatingSystemDescription")]
	public string OperatingSystemDescription { get; set; }

	/// <summary>
	/// Adds the first four key characters into c and XORs character i with (c + 7i) mod 255; a key
	/// shorter than four characters throws.
	/// </summary>
	private static string Decode(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)((array[i] ^ ((c + i * 7) % 255)));
		}
		return new string(array);
	}

	[DataMember(Name = "OperatingSystemType")]
	public OperatingSystemKind OperatingSystemType { get; set; }

	[DataMember(Name = "ActiveUserId")]
	public Guid ActiveUserId { get; set; }

	[DataMember(Name = "ReportDateTime")]
	public DateTime ReportDateTime { get; set; }

	[DataMember(Name = "ReportSchemaVersion")]
	public int ReportSchemaVersion { get; set; }

	[DataMember(Name = "ClientVersion")]
	public string ClientVersion { get; set; }

	public static readonly string EntryName = Decode("¬\u0086\u0097\u009Akc`nHK}SM+9&w\n\u0014\u0001\u001B", "mz×)\u0002sæ");

	public ExchangePackageManifest()
	{
	}

	public ExchangePackageManifest(ApplicationInfo applicationInfo)
	{
		Id = Guid.NewGuid();
		// The literal 1 equals CurrentSchemaVersion; keep the two in step when the schema changes.
		ReportSchemaVersion = 1;
		// UTC lets report times from machines in different time zones be compared directly.
		ReportDateTime = DateTime.UtcNow;
		ClientVersion = applicationInfo.Version.ToString();
	}
}
