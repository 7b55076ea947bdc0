using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Newtonsoft.Json;
using WelreLio.Sys.Serialisation;

using DbRecord = WelreLio.Client.Database.EntityBase;
using Serialisable = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio.Client.DB;

[Table("Accounts")]
public class Account : DbRecord, IComparable
{
  public const int DefaultAccountKey = 0;

  /// <summary>
  ///   Gets or sets the user id that is associated with the database row.
  /// </summary>
  [Serialisable(IsUnique = true)]
  [Column("UserId")]
  public Guid UserId { get; set; }

  /// <summary>
  ///   Gets or sets the user name of the user account.
  /// </summary>
  [Column("Username")]
  public string Username
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets the first name of the user account.
  /// </summary>
  [Column("FirstName")]
  public string FirstName
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets the last name of the user account.
  /// </summary>
  [Column("LastName")]
  public string LastName
  {
    get;
    set;
  }

  private static string Decode(string value, string key)
  {
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = value.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
      chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
    return new string(chars);
  }

  /// <summary>
  ///   Gets or sets the email address of the user account. This may be identical
  ///   to the <see cref="Username" /> property - but not necessarily for every user.
  /// </summary>
  [Column("EmailAddress")]
  public string EmailAddress
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets the offline access token. This is used for refreshing the
  ///   online access token.
  /// </summary>
  [Column("OfflineAccessToken")]
  public string OfflineAccessToken
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets the endpoint id that is associated with this user &amp; server.
  /// </summary>
  [Column("EndpointId")]
  public Guid EndpointId
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets the client key that is associated with the database row.
  /// </summary>
  [Serialisable(IsUnique = true)]
  [Column("AccountKey")]
  public int AccountKey
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets the account key formatted with leading zeros.
  /// </summary>
  [NotMapped]
  public string FormattedAccountKey =>
    Decode("ä", "") + AccountKey.ToString()
      .PadLeft(2, '0');

  /// <summary>
  ///   Gets a value that determines whether the email address of the account
  ///   ends with a specific domain.
  /// </summary>
  [NotMapped]
  public bool HasKnownEmailDomain =>
    EmailAddress?.EndsWith(
        Decode(
          "×êÍÉÑÈ\u00A0¡¡ø¾\u008B\u0086", ""),
        StringComparison.InvariantCultureIgnoreCase) ?? false;

  /// <summary>
  ///   Gets or sets a value that indicates whether the user associated with
  ///   this account is authenticated.
  /// </summary>
  [Column("IsAuthenticated")]
  public bool IsAuthenticated
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets the user-scoped authentication token that is passed to Brain
  ///   API calls.
  /// </summary>
  [Column("AuthenticationTokenId")]
  public Guid AuthenticationTokenId
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets a value that indicates whether the user account has enabled
  ///   two-factor authentication (2FA) on the server.
  /// </summary>
  [Column("IsTwoFactorAuthEnabled")]
  public bool? IsTwoFactorAuthEnabled
  {
    get;
    set;
  }

  /// <summary>
  ///   Gets or sets a value that indicates the user account has enabled two-factor
  ///   auth (2FA).
  /// </summary>
  [NotMapped]
  public bool TwoFactorAuthEnabled
  {
    get =>
      IsTwoFactorAuthEnabled.HasValue && IsTwoFactorAuthEnabled.Value;
    set => IsTwoFactorAuthEnabled = value;
  }

  /// <summary>
  ///   Gets the session id.
  /// </summary>
  [Column("SessionId")]
  public Guid? SessionId
  {
    get;
    set;
  }

  [Column("GroupIds")]
  public string GroupIdsJson
  {
    get => JsonConvert.SerializeObject(GroupIds);
    set
    {
      if (string.IsNullOrEmpty(value))
        GroupIds = new List<Guid>();
      else
        GroupIds = JsonConvert.DeserializeObject<List<Guid>>(value);
    }
  }

  [NotMapped]
  public bool IsCurrent
  {
    get;
    set;
  }

  [NotMapped]
  public List<Guid> GroupIds { get; set; } = new List<Guid>();

  public static Guid ReservedUserId = Guid.Parse(
    Decode(
      "", ""));

  public static readonly string ApiRoot =
    Decode(
      "J\u0016\u001D",
      "\u0088\u00928Ë\u00ADÌÏ±");

  /// <summary>
  ///   Initialises an instance of the <see cref="Account" /> class.
  /// </summary>
  public Account() =>
    Id = Guid.NewGuid();

  /// <summary>
  ///   Gets the list of context-specific database migrations/schema tweaks.
  /// </summary>
  /// <param name="isSqlite">
  ///   true if the target database is SQLite.
  /// </param>
  /// <param name="modelBuilder">
  ///   The ModelBuilder instance.
  /// </param>
  public new static void ConfigureModel(
    bool isSqlite,
    ModelBuilder modelBuilder)
  {
    EntityTypeBuilder<Account> entityTypeBuilder =
      modelBuilder.Entity<Account>();
    DbRecord
      .ConfigureModel<Account>(
        isSqlite, entityTypeBuilder);
    if (!isSqlite)
      return;
    entityTypeBuilder.Property(
      record => record.UserId)
      .HasConversion<string>();
    entityTypeBuilder.Property(
      record => record.EndpointId)
      .HasConversion<string>();
    entityTypeBuilder.Property(
      record => record.AuthenticationTokenId)
      .HasConversion<string>();
    entityTypeBuilder.Property(
      record => record.SessionId)
      .HasConversion<string>();
  }

  /// <summary>
  ///   Relative compare of account objects. If both objects have the email, last name and first
  ///   name fields available, these will be used for a partial comparison. Equality is not an
  ///   indication of whether the object is identical, merely whether the primary composite key
  ///   matches.
  /// </summary>
  public int CompareTo(object obj)
  {
    Account other =
      obj as Account;
    if (other == null)
      return -1;
    return (LastName + Decode("\u000B",
        "dq\u0096¾\u0093©ÀÈÑÖ_Á") +
      FirstName).CompareTo(
      other.LastName +
      Decode("O",
        "\np#Ñ") +
      other.FirstName);
  }
}
