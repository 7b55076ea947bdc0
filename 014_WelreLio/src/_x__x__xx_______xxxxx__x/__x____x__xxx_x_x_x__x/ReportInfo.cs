/*
 * Holds the header fields of a report: identity, time, schema version, client version, operating
 * system, active user and user comment. The client constructor fills only the identity, schema
 * version, UTC timestamp and client version. The other properties keep their defaults until a
 * caller sets them. Tag is a fixed string produced by Decode at type initialization.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio._x__x__xx_______xxxxx__x.__x____x__xxx_x_x_x__x
{
  public sealed class ReportInfo
  {
    /// <summary>
    /// The client constructor writes this into ReportSchemaVersion, while the parameterless
    /// constructor leaves that property at 0.
    /// </summary>
    public const int CurrentSchemaVersion = 1;

    [DataMember(Name = "Id")]
    public Guid Id { get; set; }

    [DataMember(Name = "UserComment")]
    public string UserComment { get; set; }

    [DataMember(Name = "OperatingSystemDescription")]
    public string OperatingSystemDescription { get; set; }

    [DataMember(Name = "OperatingSystemType")]
    public WelreLio.Logic.OperatingSystemType OperatingSystemType { get; set; }

    [DataMember(Name = "ActiveUserId")]
    public Guid ActiveUserId { get; set; }

    [DataMember(Name = "ReportDateTime")]
    public DateTime ReportDateTime { get; set; }

    [DataMember(Name = "ReportSchemaVersion")]
    public int ReportSchemaVersion { get; set; }

    [DataMember(Name = "ClientVersion")]
    public string ClientVersion { get; set; }

    /// <summary>
    /// Leaves every property at its default: Guid.Empty, null strings, DateTime.MinValue and a
    /// schema version of 0.
    /// </summary>
    public ReportInfo() { }

    public ReportInfo(
      WelreLio.Logic.ClientEnvironment client)
    {
      this.Id = Guid.NewGuid();
      this.ReportSchemaVersion = CurrentSchemaVersion;
      // UTC keeps the timestamp independent of the machine's time zone.
      this.ReportDateTime = DateTime.UtcNow;
      // client and its ClientVersion must be non-null, because ToString is called on it directly.
      this.ClientVersion = client.ClientVersion.ToString();
    }

    /// <summary>
    /// Same transform as the other Decode copies.
    /// </summary>
    private static string Decode(
      string text,
      string key)
    {
      char ch = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) (charArray[index] ^ (ch + index * 7) % byte.MaxValue);
      return new string(charArray);
    }

    public static readonly string Tag = Decode("\u001C6\u0007\n\u001A\u0014ñýùôÌÀÜÜÈµæ¥¥²\u008A", "");
  }
}
