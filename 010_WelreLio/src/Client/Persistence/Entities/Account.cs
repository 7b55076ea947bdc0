/*
 * Maps an account row in the Accounts table for EF Core, covering user identity, profile,
 * authentication and session columns. ConfigureModel registers the entity, applies the shared base
 * mapping, then, when string conversions are requested, stores the four Guid-typed columns as
 * text. Group membership lives in memory as a list of Guids and is persisted through a JSON string
 * column. Several unmapped properties derive values from stored ones, and a private XOR routine
 * produces the string constants used by display, email and ordering logic.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio.Client.Persistence;
using WelreLio.Common.Annotations;
using EntityBase = WelreLio.Client.Model.EntityBase;
using TrackedProperty = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio.Client.Persistence.Entities;

[Table("Accounts")]
public class Account : EntityBase, IComparable
{
    public const int DefaultAccountKey = 0;

    public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
    {
        var entityBuilder = modelBuilder.Entity<Account>();
        EntityBase.BuildModel(useStringConversions, entityBuilder);

        // The conversion covers UserId, EndpointId, AuthenticationTokenId and the nullable
        // SessionId; without the flag these columns keep the provider's native Guid mapping.
        if (useStringConversions)
        {
            entityBuilder.Property(entity => entity.UserId).HasConversion<string>();
            entityBuilder.Property(entity => entity.EndpointId).HasConversion<string>();
            entityBuilder.Property(entity => entity.AuthenticationTokenId).HasConversion<string>();
            entityBuilder.Property(entity => entity.SessionId).HasConversion<string>();
        }
    }

    /// <summary>
    /// The aliased attribute declares UserId as a unique indexed column.
    /// </summary>
    [TrackedProperty(IsUnique = true)]
    [Column("UserId")]
    public Guid UserId { get; set; }

    /// <summary>
    /// The seed is the sum of the first four key characters, so the key needs at least four
    /// characters and any after the fourth are ignored. Each character is XORed with (seed + index
    /// * 7) % 255; with seed 300 and index 2 the mask is 314 % 255 = 59. Because XOR undoes itself,
    /// the same call maps a string back and forth.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = encoded.ToCharArray();
        for (var index = 0; index < chars.Length; index++)
        {
            chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
        }

        return new string(chars);
    }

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

    [TrackedProperty(IsUnique = true)]
    [Column("AccountKey")]
    public int AccountKey { get; set; }

    [NotMapped]
    public string DisplayKey
    {
        // The account key is left-padded to at least two digits after the prefix: 7 gives "07",
        // while 123 stays "123".
        get { return DecodeString("e", "") + AccountKey.ToString().PadLeft(2, '0'); }
    }

    [NotMapped]
    public bool HasInternalEmail
    {
        // A null EmailAddress yields false through the ?? fallback. The suffix match ignores case
        // under the invariant culture.
        get { return EmailAddress?.EndsWith(DecodeString("nAT&(#96\u0008C\u0017\u0014ï", "ôO\u0094UY1n¡"), StringComparison.InvariantCultureIgnoreCase) ?? false; }
    }

    [Column("IsAuthenticated")]
    public bool IsAuthenticated { get; set; }

    [Column("AuthenticationTokenId")]
    public Guid AuthenticationTokenId { get; set; }

    [Column("IsTwoFactorAuthEnabled")]
    public bool? TwoFactorAuthEnabled { get; set; }

    /// <summary>
    /// Reading treats a null stored value as false. Setting always writes a non-null value, so the
    /// column holds null only if it was never set through either property.
    /// </summary>
    [NotMapped]
    public bool IsTwoFactorAuthEnabled
    {
        get { return TwoFactorAuthEnabled ?? false; }

        set { TwoFactorAuthEnabled = value; }
    }

    [Column("SessionId")]
    public Guid? SessionId { get; set; }

    /// <summary>
    /// The getter serializes the current GroupIds list. The setter turns a null or empty string
    /// into an empty list and deserializes anything else, so unset rows load as no groups.
    /// </summary>
    [Column("GroupIds")]
    public string GroupIdsJson
    {
        get { return JsonConvert.SerializeObject(GroupIds); }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                GroupIds = JsonConvert.DeserializeObject<List<Guid>>(value);
            }
            else
            {
                GroupIds = new List<Guid>();
            }
        }
    }

    [NotMapped]
    public bool IsCurrent { get; set; }

    [NotMapped]
    public List<Guid> GroupIds { get; set; } = new();

    public Account()
    {
        // Each new instance gets a fresh random Id.
        Id = Guid.NewGuid();
    }

    /// <summary>
    /// A null argument returns -1. Otherwise the text "LastName + separator + FirstName" is
    /// compared with string.CompareTo, which is culture-sensitive, so accounts order by last name
    /// and then first name.
    /// </summary>
    public int CompareTo(object? obj)
    {
        var other = obj as Account;

        if (obj == null)
        {
            return -1;
        }

        return (LastName + DecodeString("d", "") + FirstName).CompareTo(other!.LastName + DecodeString("\\", "¬Àt\u009A4`àâ") + other!.FirstName);
    }

    public static Guid DefaultUserId = Guid.Parse(DecodeString("", "[ÇÉô"));

    public static readonly string DefaultUsername = DecodeString("}\u001F\u0006", "±PÛJ\u009DÞó");
}
