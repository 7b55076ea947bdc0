/*
 * Maps the local user account to the Accounts table for Entity Framework Core. Configure registers
 * the entity, applies the shared base setup, and can store its four Guid columns as text. Group
 * membership is held in GroupIdList and saved through the GroupIds JSON column. The default user
 * id, the default name, the account code prefix, the email suffix and the sort separators are all
 * produced by the private Decode routine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using WelreLio.Core.Data;

#pragma warning disable 8618
#pragma warning disable 8632

using DbEntity = WelreLio.Storage.Entities.EntityBase;
using ColumnIndex = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio.ClientServerPrototype.Data;

///     <remarks>
///         This is information about the current user account that is active on the local machine.
///     </remarks>
[Table("Accounts")]
public class Account : DbEntity, IComparable
{
    public const           int             DefaultAccountKey           = 0;
    /// <summary>
    /// Parsed once during type initialization; Guid.Parse throws if the decoded text is not in a
    /// GUID format.
    /// </summary>
    public static          Guid            DefaultUserId               = Guid.Parse(Decode("X_FM\u00b4\u00bb\u00a2\u00a9\u008d\u0097\u009e\u0085\u008c\u00ee\u00fa\u00e1\u00e8\u00ef\u00cb\u00dd\u00c4\u00cb3'!(/\u0016\u001d\u0004\u000bry`go", ""));
    public static readonly string          DefaultName                 = Decode("\u00dd\u00bf\u00a6", "");

    /// <summary>
    /// The base setup runs first; only when applyConversions is true are UserId, EndpointId,
    /// AuthenticationTokenId and SessionId stored as text instead of with the provider's own Guid
    /// mapping.
    /// </summary>
    public static void Configure(bool         applyConversions,
                                 ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<Account>();
        DbEntity.Configure<Account>(applyConversions,
                                    entity);
        if (applyConversions)
        {
            entity
               .Property(x => x.UserId)
               .HasConversion<string>();

            entity
               .Property(x => x.EndpointId)
               .HasConversion<string>();

            entity
               .Property(x => x.AuthenticationTokenId)
               .HasConversion<string>();

            entity
               .Property(x => x.SessionId)
               .HasConversion<string>();
        }
    }

    [ColumnIndex(IsUnique = true)]
    [Column("UserId")]
    public Guid UserId { get; set; }

    [Column("Username")]
    public string Username { get; set; }

    [Column("FirstName")]
    public string FirstName { get; set; }

    [Column("LastName")]
    public string LastName { get; set; }

    [Column("EmailAddress")]
    public string EmailAddress { get; set; }

    [Column("OfflineAccessToken")]
    public string OfflineAccessToken { get; set; }

    [Column("EndpointId")]
    public Guid EndpointId { get; set; }

    /// <summary>
    /// Unique index; because AccountCode is built from this number, distinct keys give distinct
    /// codes.
    /// </summary>
    [ColumnIndex(IsUnique = true)]
    [Column("AccountKey")]
    public int AccountKey { get; set; }

    /// <summary>
    /// Symmetric XOR transform: the seed is the sum of the key's first four characters, wrapped to
    /// 16 bits as a char, and character i is XORed with (seed + 7i) % 255, so a seed of 300 masks
    /// index 0 with 45 and index 1 with 52; applying it twice restores the input.
    /// </summary>
    private static string Decode(string value,
                                 string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);

        var chars = value.ToCharArray();

        for (var i = 0 ;
             i < chars.Length ;
             i++)
            chars[i] = (char)(chars[i] ^
                              (seed + i * 7) % 255);

        return new string(chars);
    }

    /// <summary>
    /// Computed, not stored: a decoded prefix followed by AccountKey padded to two digits, so key 7
    /// gives "07" and key 123 stays "123".
    /// </summary>
    [NotMapped]

    public string AccountCode => Decode("\u00ff", "*\u000b\u00b9\u00bb\u00adL\u00939") +
                                 AccountKey.ToString()
                                           .PadLeft(2,
                                                    '0');

    /// <summary>
    /// Case-insensitive suffix test against a decoded domain string; a null EmailAddress yields
    /// false rather than throwing.
    /// </summary>
    [NotMapped]

    public bool IsCompanyEmail =>
        EmailAddress
           ?.EndsWith(Decode("a\\GS_6*;7N\u0004\u0001\u0018", "x\u00d4$\u00af\u0018\u00efy\u00b9\u00f4"),
                      StringComparison.InvariantCultureIgnoreCase)                           ??
        false;

    [Column("IsAuthenticated")]
    public bool IsAuthenticated { get; set; }

    [Column("AuthenticationTokenId")]
    public Guid AuthenticationTokenId { get; set; }

    [Column("IsTwoFactorAuthEnabled")]
    public bool? IsTwoFactorAuthEnabled { get; set; }

    /// <summary>
    /// Unmapped wrapper that reads a null column as false; setting it always writes a non-null
    /// value back to IsTwoFactorAuthEnabled.
    /// </summary>
    [NotMapped]
    public bool TwoFactorAuthEnabled
    {
        get => IsTwoFactorAuthEnabled ?? false;
        set => IsTwoFactorAuthEnabled = value;
    }

    [Column("SessionId")]
    public Guid? SessionId { get; set; }

    /// <summary>
    /// Each read serializes the current GroupIdList to JSON; a null or empty stored value resets
    /// the list to empty instead of deserializing.
    /// </summary>
    [Column("GroupIds")]

    public string GroupIds
    {
        get => JsonConvert.SerializeObject(GroupIdList);
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                GroupIdList = JsonConvert.DeserializeObject<List<Guid>>(value);
                return;
            }

            GroupIdList = new List<Guid>();
        }
    }

    [NotMapped]
    public bool IsActive { get; set; }

    [NotMapped]
    public List<Guid> GroupIdList { get; set; } = new();

    public Account()  => Id = Guid.NewGuid();

    /// <summary>
    /// Compares LastName, a decoded separator and FirstName joined into one string, using
    /// culture-sensitive comparison; a null argument returns -1, which puts this account first.
    /// </summary>
    public int CompareTo(object? obj)
    {
        var other = obj as Account;
        if (obj == null)
            return -1;

        return (LastName +
                Decode("\u00fa",
                       "") +
                FirstName)
           .CompareTo(other.LastName +
                      Decode("`",
                             "\u00f9\u00b0x\u001d\u00a9\u009b|\u00d7") +
                      other.FirstName);
    }
}
