/*
 * Defines the Entity Framework entity for a stored user account in the Accounts table.
 * ConfigureModel registers the entity, applies the shared base configuration and, when string
 * conversions are requested, stores its Guid columns as text. Group membership is held in memory
 * as a list and reaches the database as a JSON string through the _GroupIds column property. The
 * nullable two-factor column is exposed as a plain bool. Several display strings and the local
 * client user Guid are produced at runtime by the private Decode routine.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Text.Json;
using WelreLio.Common.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using ISqliteDataModel = WelreLio.Client.Database.EntityBase;
using WelreLioClientOnlyProperty = WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework.IndexedColumnAttribute;

namespace WelreLio.Client.Models;

[Table("Accounts")]
public class Account : ISqliteDataModel, IComparable
{
    public const int ModelVersion = 0;

    /// <summary>
    /// Run this on the model builder before the context is used. The base configuration comes
    /// first, so this method only adds the per-column text conversions for the four Guid
    /// properties.
    /// </summary>
    public static void ConfigureModel(bool useStringConversions, ModelBuilder modelBuilder)
    {
        var entity = modelBuilder.Entity<Account>();

        ISqliteDataModel.ConfigureModel(useStringConversions, entity);

        if (useStringConversions)
        {
            entity.Property(model => model.UserId).HasConversion<string>();
            entity.Property(model => model.EndpointId).HasConversion<string>();
            entity.Property(model => model.AuthenticationTokenId).HasConversion<string>();
            entity.Property(model => model.SessionId).HasConversion<string>();
        }
    }

    /// <summary>
    /// The client-only indexed-column attribute gives UserId a unique index, so no two rows can
    /// share a user.
    /// </summary>
    [WelreLioClientOnlyProperty(IsUnique = true)]
    [Column("UserId")] public Guid UserId { get; set; }

    [Column("Username")] public string? Username { get; set; }
    [Column("FirstName")] public string? FirstName { get; set; }
    [Column("LastName")] public string? LastName { get; set; }
    [Column("EmailAddress")] public string? EmailAddress { get; set; }
    [Column("OfflineAccessToken")] public string? OfflineAccessToken { get; set; }
    [Column("EndpointId")] public Guid EndpointId { get; set; }

    /// <summary>
    /// Builds one char from the sum of the first four characters of key, then XORs each character i
    /// of source with (that sum + 7*i) mod 255, so the mask shifts with position. For example, with
    /// a sum of 100, index 0 uses mask 100 and index 2 uses mask 114. The key must hold at least
    /// four characters.
    /// </summary>
    static string Decode(string source, string key)
    {
        var shortKey = (char)(key[0] + key[1] + key[2] + key[3]); // Sum of the first 4 characters of key

        var chars = source.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (shortKey + (i * 7)) % 255);
        }
        return new string(chars);
    }

    [WelreLioClientOnlyProperty(IsUnique = true)]
    [Column("AccountKey")] public int AccountKey { get; set; }

    /// <summary>
    /// The key is padded to at least two digits, so AccountKey 7 appears as 07 and 123 stays 123,
    /// after the decoded prefix.
    /// </summary>
    [NotMapped] public string GenerateKeyAndNamePreview => Decode("¼", "\u0089Lh«ä¬råÅ") + AccountKey.ToString().PadLeft(2, '0');


    /// <summary>
    /// This is false when EmailAddress is null. Otherwise it tests whether the address ends with
    /// the decoded suffix, ignoring case.
    /// </summary>
    [NotMapped] public bool IsDefaultLocalClientAccount => EmailAddress?.EndsWith(Decode("Ñì÷ÃÏÆÚ«§þ´±\u0088", ""), StringComparison.InvariantCultureIgnoreCase) ?? false;

    [Column("IsAuthenticated")] public bool IsAuthenticated { get; set; }
    [Column("AuthenticationTokenId")] public Guid AuthenticationTokenId { get; set; }
    /// <summary>
    /// A null value in this nullable column reads as false through IsTwoFactorAuthEnabled, and
    /// setting the wrapper writes a non-null value.
    /// </summary>
    [Column("IsTwoFactorAuthEnabled")] public bool? _IsTwoFactorAuthEnabled { get; set; }
    [NotMapped]
    public bool IsTwoFactorAuthEnabled {
        get => _IsTwoFactorAuthEnabled ?? false;

        set => _IsTwoFactorAuthEnabled = value;

    }
    [Column("SessionId")] public Guid? SessionId { get; set; }

    [NotMapped] public List<Guid> GroupIds { get; set; } = new List<Guid>();

    /// <summary>
    /// Each read serializes the current GroupIds, so changes made to the list are picked up
    /// whenever EF reads this column.
    /// </summary>
    [Column("GroupIds")]
    public string? _GroupIds
    {
        get
        {
            return JsonConvert.SerializeObject(GroupIds);
        }
        set
        {
            // A null or empty column value gives an empty list rather than null, so GroupIds stays
            // usable for rows with no groups.
            if (!string.IsNullOrEmpty(value))
            {
                GroupIds = JsonConvert.DeserializeObject<List<Guid>>(value);
            }
            else
            {
                GroupIds = new();
            }
        }
    }

    [NotMapped] public bool IsReadOnlyAccount { get; set; }

    /// <summary>
    /// Computed once when the class is first used. Guid.Parse throws if the decoded text is not a
    /// valid Guid.
    /// </summary>
    public static Guid LocalClientUserGuid = Guid.Parse(Decode("¯\u0096\u009D\u0084\u008BòùàúîÕÜÃ×29 '3\u0015\u001C\u0003\nlx\u007FfmT[BI°·¾¤", "å\"QF¦¦."));
    public static readonly string DefaultLocalAccountName = Decode("$HO", "%P£Xã¿ÇÜ²Â");

    public Account()
    {
        // Each new account gets a random Id. When EF loads a row, it assigns the stored Id after
        // construction.
        Id = Guid.NewGuid();
    }

    /// <summary>
    /// Orders accounts by last name, then first name, joined by a decoded separator, using
    /// culture-sensitive string comparison. A null other returns -1.
    /// </summary>
    public int CompareTo(object? other)
    {
        var account = other as Account;

        if (other == null)
            return -1;

        return (LastName + Decode("Ë", "±Q&Âï\u0094Ã<") + FirstName).CompareTo(account.LastName + Decode("\u0003", "ë\u008FXO¡-5\u008B|\t-") + account.FirstName);
    }
}
