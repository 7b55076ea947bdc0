/*
 * Maps a user account onto the Accounts table and adds values computed from the stored fields.
 * ConfigureModel registers the entity and, when asked, stores its Guid columns as text. Group
 * membership lives in GroupIdList in memory and is stored as JSON text through GroupIds.
 * AccountCode, IsInternalUser, the CompareTo separator, WellKnownAccountId and ReservedName all
 * get their fixed text from DecodeString.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

using WelreLio.Infrastructure;
using WelreLio.Infrastructure.Data;

using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace WelreLio.Client.Models
{
    [Table("Accounts")]
    public class Account : EntityBase, System.IComparable
    {
        public const System.Int32 DefaultAccountKey = 0;

        /// <summary>
        /// Runs the shared EntityBase setup first. Then, only when convertGuids is true, it stores
        /// UserId, EndpointId, AuthenticationTokenId and the nullable SessionId as strings. When it
        /// is false these columns keep the default Guid mapping.
        /// </summary>
        public static void ConfigureModel(System.Boolean convertGuids, Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            EntityTypeBuilder<Account> builder = (modelBuilder.Entity<Account>());
            EntityBase.ConfigureModel<Account>(convertGuids, builder);
            
            if(convertGuids)
            {
                builder.Property(entity => entity.UserId).HasConversion<System.String>();
                builder.Property(entity => entity.EndpointId).HasConversion<System.String>();
                builder.Property(entity => entity.AuthenticationTokenId).HasConversion<System.String>();
                builder.Property(entity => entity.SessionId).HasConversion<System.String>();
            }
        } 

        [Indexed(IsUnique = true)]
        [Column("UserId")]
        public System.Guid UserId { get; set; }
        
        [Column("Username")]
        public System.String Username { get; set; }

        [Column("FirstName")]
        public System.String FirstName { get; set; }

        [Column("LastName")]
        public System.String LastName { get; set; }

        [Column("EmailAddress")]
        public System.String EmailAddress { get; set; }
        
        [Column("OfflineAccessToken")]
        public System.String OfflineAccessToken { get; set; }
        
        [Column("EndpointId")]
        public System.Guid EndpointId { get; set; }
        
        [Indexed(IsUnique = true)]
        [Column("AccountKey")]
        public System.Int32 AccountKey { get; set; }

        [NotMapped]
        public System.String AccountCode
        {
            // Computed on every read and never stored. It is a decoded prefix followed by
            // AccountKey left-padded with '0' to at least two characters, so key 7 gives "07" and
            // key 123 keeps all three digits.
            get
            {
                return DecodeString("Ë", "5Ü¨ãÆ\u001B\u0013\u0005b\u0013;Ò\u0097É²Rö") + 
                       AccountKey.ToString().PadLeft(2, '0');
            }
        }

        /// <summary>
        /// Reverses a per-character XOR. The seed is the sum of the key's first four characters, so
        /// the key needs at least four and any extra are ignored. Each character is XORed with
        /// (seed + index * 7) % 255; for example, seed 10 gives masks 10, 17 and 24 at indexes 0, 1
        /// and 2. Because the mask depends only on the key and the position, running the result
        /// through again with the same key returns the original text.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for(System.Int32 index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index]^((seed + (index * 7)) % 255));
            return new System.String(chars);
        }

        [NotMapped]
        public System.Boolean IsInternalUser
        {
            get
            {
                // A null EmailAddress makes ?. yield null, which ?? turns into false. Otherwise
                // the suffix match ignores case and uses the invariant culture.
                return EmailAddress?.EndsWith(
                    DecodeString(StringParts.EmailDomainText1 + 
                                 StringParts.EmailDomainText2 + 
                                 StringParts.EmailDomainText3, 
                                 "\u0096\u008ETé"), 
                    System.StringComparison.InvariantCultureIgnoreCase) ?? false;
            }
        }

        [Column("IsAuthenticated")]
        public System.Boolean IsAuthenticated { get; set; }
        
        [Column("AuthenticationTokenId")]
        public System.Guid AuthenticationTokenId { get; set; }

        [Column("SessionId")]
        public System.Nullable<System.Guid> SessionId { get; set; }

        [Column("GroupIds")]
        public System.String GroupIds
        {
            // Reads serialize the current GroupIdList to JSON, so the column always reflects the
            // list as it is right now.
            get {return Newtonsoft.Json.JsonConvert.SerializeObject(GroupIdList);}
            set
            {
                // A null or empty column value becomes an empty list rather than null, so code
                // reading GroupIdList after a load needn't check for null.
                if(!System.String.IsNullOrEmpty(value))
                    GroupIdList = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<System.Guid>>(value);
                else
                    GroupIdList = new System.Collections.Generic.List<System.Guid>();
            }
        }

        [NotMapped]
        public System.Boolean IsCurrent { get; set; }

        /// <summary>
        /// Starts as an empty list so a new, unloaded account still has a list to read.
        /// </summary>
        [NotMapped]
        public System.Collections.Generic.List<System.Guid> GroupIdList { get; set; } = 
            new System.Collections.Generic.List<System.Guid>();

        public Account(): base()
        {
            // Every new instance gets a random Id as soon as it is constructed.
            Id = System.Guid.NewGuid();
        }

        public System.Int32 CompareTo(object obj)
        {
            Account other = obj as Account;

            // A null argument returns -1, so this account sorts before null.
            if(obj == null)
                return -1;

            // Sorts by last name, then a separator, then first name, using string.CompareTo, which
            // is culture-sensitive.
            return (LastName + DecodeString("?", "ádvbá¡Ñì,") + 
                              FirstName).CompareTo(other.LastName + 
                                                   DecodeString(
                                                       "¶", 
                                                       StringParts.NameSeparatorKey1 + 
                                                       StringParts.NameSeparatorKey2 + 
                                                       StringParts.NameSeparatorKey3 + 
                                                       StringParts.NameSeparatorKey4) + 
                                                   other.FirstName);
        }

        /// <summary>
        /// Computed once when the type initializes. Guid.Parse throws if the decoded text is not a
        /// valid Guid, and that would fail initialization of Account.
        /// </summary>
        public static System.Guid WellKnownAccountId = 
            System.Guid.Parse(DecodeString(
                StringParts.WellKnownIdText1 + 
                StringParts.WellKnownIdText2 + 
                StringParts.WellKnownIdText3 + 
                StringParts.WellKnownIdText4 + 
                StringParts.WellKnownIdText5, 
                "\u0006Ö\n\u0089\u0002wYëÓpØ(\ts4ö\u0011Ä)"));

        /// <summary>
        /// Decoded once when the type initializes, with the three StringParts pieces joined
        /// together as the key.
        /// </summary>
        public static readonly System.String ReservedName = 
            DecodeString("t\u0018\u001F",
                         StringParts.ReservedNameKey1 + 
                         StringParts.ReservedNameKey2 + 
                         StringParts.ReservedNameKey3);
    }
}
