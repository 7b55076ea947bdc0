/*
 * Holds shared model types: pending per-entity changes, a resolver forwarding to a TinyIoC
 * container, a message EventArgs, factories for a brain's fixed system entities, and a
 * password-wrapped random key. SystemEntities starts every system id from
 * GetSystemBrainId(sourceId), then derives each record, thought, field definition and field value
 * id from that brain id plus its own salt or name. Because a field value derives its
 * FieldDefinitionId from the same inputs as the definition's Id, the two link without a lookup.
 * PasswordProtectedKey uses BepCrypto to seal a random key under a password and recover it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Pluralize.NET;
using System.Security.Cryptography;



namespace WelreLio.Core
{
  /// <summary>
  /// Seven Guid-keyed string maps, one per entity kind, plus the brain they belong to.
  /// </summary>
  public class PendingChanges
  {
    public Dictionary<Guid, string> Thoughts { get; set; }
    public Dictionary<Guid, string> Links { get; set; }
    public Dictionary<Guid, string> Attachments { get; set; }
    public Dictionary<Guid, string> Notes { get; set; }
    public Dictionary<Guid, string> Fields { get; set; }
    public Dictionary<Guid, string> Types { get; set; }
    public Dictionary<Guid, string> Tags { get; set; }
    public Guid BrainId { get; set; }

    public
    PendingChanges()
    {
      Thoughts = new Dictionary<Guid, string>();
      Links = new Dictionary<Guid, string>();
      Attachments = new Dictionary<Guid, string>();
      Notes = new Dictionary<Guid, string>();
      Fields = new Dictionary<Guid, string>();
      Types = new Dictionary<Guid, string>();
      Tags = new Dictionary<Guid, string>();
      BrainId = Guid.Empty;
    }

    /// <summary>
    /// True when any of the seven maps has an entry; BrainId is not consulted, so a set brain with
    /// empty maps still reports no changes.
    /// </summary>
    public bool HasChanges
    {
      get
      {
        return
        Thoughts.Count > 0 ||
        Notes.Count > 0 ||
        Links.Count > 0 ||
        Attachments.Count > 0 ||
        Fields.Count > 0 ||
        Types.Count > 0 ||
        Tags.Count > 0;
      }
    }
  }


  /// <summary>
  /// Forwards both Resolve overloads to the wrapped container unchanged.
  /// </summary>
  public sealed class TinyIoCDependencyResolver : IDependencyResolver
  {
    private readonly TinyIoC.TinyIoCContainer _container;

    public
    TinyIoCDependencyResolver
    (
      TinyIoC.TinyIoCContainer container
    )
    {
      _container = container;
    }

    public
    T Resolve<T>() where T : class =>
    _container.Resolve<T>();

    public
    object Resolve
    (
      Type type
    ) =>
    _container.Resolve(type);
  }



  public class
  MessageEventArgs : EventArgs
  {
    public string Message { get; }

    public
    MessageEventArgs
    (
      string message
    )
    {
      Message = message;
    }
  }



  public static class
  SystemEntities
  {
    /// <summary>
    /// Matches only while Derive returns the same Guid for the same inputs, since the expected id
    /// is recomputed on every call.
    /// </summary>
    public static bool IsSystemBrain
    (
      Guid brainId,
      Guid sourceId

    ) =>
    brainId == GetSystemBrainId(sourceId);

    /// <summary>
    /// The record id comes from the system brain id rather than from sourceId directly.
    /// </summary>
    public static Entities.SystemRecord
    CreateSystemRecord(Guid sourceId)
    {
      Guid brainId = GetSystemBrainId(sourceId);

      return Entities.SystemRecord.Create(
        WelreLio.Common.GuidDerivation.Derive(brainId, Decode("", "q+?dÁþ\u00150Y¼ùøW")),
        brainId,
        WelreLio.Common.Timestamps.SystemCreated);
    }

    /// <summary>
    /// Overwrites the id, both timestamps, brain, kind and display settings after Thought.Create,
    /// so two calls for the same source give thoughts with matching fields.
    /// </summary>
    public static Entities.Thought CreateSystemThought
    (Guid sourceId)
    {
      Entities.Thought thought = Entities.Thought.Create(SystemThoughtName);

      thought.Id = GetSystemThoughtId(sourceId);
      thought.CreationDateTime = WelreLio.Common.Timestamps.SystemCreated;
      thought.ModificationDateTime = WelreLio.Common.Timestamps.SystemCreated;
      thought.BrainId = GetSystemBrainId(sourceId);
      thought.Kind = Entities.ThoughtKind.System;
      thought.DisplaySettings = new Entities
                    .ThoughtDisplay.Settings(
                        Entities.DisplayMode.Default,
                        "",
                        0,
                        false,
                        false,
                        0,
                        null);

      return thought;
    }



    /// <summary>
    /// Same scheme as BepCrypto's helper: seed from the first four key characters, mask (seed + 7i)
    /// mod 255.
    /// </summary>
    private static string Decode
    (string value, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();

      for (int i = 0; i < chars.Length; i++)
      {
        chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
      }

      return new string(chars);
    }

    /// <summary>
    /// Fixed timestamp so regenerated primary field records carry identical dates.
    /// </summary>
    private static readonly DateTime PrimaryFieldDate = new DateTime(2020, 4, 1, 0, 0, 0, DateTimeKind.Utc);

    public static Guid GetSystemBrainId(Guid sourceId) =>
    WelreLio.Common.GuidDerivation.Derive(
        sourceId,
        SystemBrainSalt);

    public static Guid GetSystemThoughtId(Guid sourceId) =>
    WelreLio.Common.GuidDerivation.Derive(
        GetSystemBrainId(sourceId),
        SystemThoughtName);

    /// <summary>
    /// The id is derived from the brain id and PrimaryFieldDefinitionSalt, the same inputs
    /// CreatePrimaryFieldValue uses for FieldDefinitionId, which ties the value to this definition.
    /// </summary>
    public static Entities.FieldDefinition CreatePrimaryFieldDefinition(Guid sourceId)
    {
      Guid brainId = GetSystemBrainId(sourceId);
      Guid definitionId = WelreLio.Common.GuidDerivation.Derive(brainId, PrimaryFieldDefinitionSalt);

      return new Entities.FieldDefinition
      {
        Id = definitionId,
        BrainId = brainId,
        CreationDateTime = PrimaryFieldDate,
        ModificationDateTime = PrimaryFieldDate,
        DataType = Entities.FieldDataType.Text,
        Name = Decode(
            "\u0007\u000CàêöèÄÆÌÓÎê£»½\u0084\u0082\u0080Ø\u009Evj{wS",
            "\u00AD±¯h\r\u000C"),
      };
    }

    /// <summary>
    /// Static readonly fields initialize in declaration order, but Decode reads no static state, so
    /// none of these initializers depends on where it sits in the class.
    /// </summary>
    private static readonly string PrimaryFieldDefinitionSalt =
    Decode(
            "gajzy\tOW_))'!5\u000C\u0004\u0002V\u000FôèòþÐÌÞÔÛ¶â»³\u0085\u008C\u008A\u0098Ðg~rsO[",
            "");

    private static readonly string PrimaryFieldValueSalt =
    Decode(
            "",
            "");

    /// <summary>
    /// The value's source is the brain itself and its text starts empty; its id comes from
    /// GetPrimaryFieldValueId, so callers can compute it without building the value.
    /// </summary>
    public static
    Entities.FieldValue
    CreatePrimaryFieldValue(Guid sourceId)
    {
      Guid brainId = GetSystemBrainId(sourceId);

      return new Entities.FieldValue
      {
        Id = GetPrimaryFieldValueId(sourceId),
        BrainId = brainId,
        CreationDateTime = PrimaryFieldDate,
        ModificationDateTime = PrimaryFieldDate,
        FieldDefinitionId = WelreLio.Common.GuidDerivation.Derive(
            brainId,
            PrimaryFieldDefinitionSalt),

        SourceId = brainId,
        SourceType = Entities.FieldValue.SourceKind.Brain,
        TextValue = "",
      };
    }

    public static
    Guid GetPrimaryFieldValueId(Guid sourceId) =>
    WelreLio.Common.GuidDerivation.Derive(
      GetSystemBrainId(sourceId),
      PrimaryFieldValueSalt);



    /// <summary>
    /// Mirrors the primary definition with its own salt, name and date.
    /// </summary>
    public static
    Entities.FieldDefinition CreateSecondaryFieldDefinition(Guid sourceId)
    {
      Guid brainId = GetSystemBrainId(sourceId);

      return new Entities.FieldDefinition
      {
        Id = WelreLio.Common.GuidDerivation.Derive(brainId, SecondaryFieldDefinitionSalt),
        BrainId = brainId,
        CreationDateTime = SecondaryFieldDate,
        ModificationDateTime = SecondaryFieldDate,
        DataType = Entities.FieldDataType.Text,
        Name = Decode(
            "w|pzFXTV\\#>z8\u0017\u001A\u0004\u0018\u0013¨üúôÒ",
            "HFDaPqKx4rNmT9dyvRi8Hw=="),
      };
    }



    /// <summary>
    /// FieldDefinitionId uses SecondaryFieldDefinitionSalt, matching the Id set in
    /// CreateSecondaryFieldDefinition.
    /// </summary>
    public static
    Entities.FieldValue
    CreateSecondaryFieldValue(Guid sourceId)
    {
      Guid brainId = GetSystemBrainId(sourceId);

      return new Entities.FieldValue
      {
        Id = GetSecondaryFieldValueId(sourceId),
        BrainId = brainId,
        CreationDateTime = SecondaryFieldDate,
        ModificationDateTime = SecondaryFieldDate,
        FieldDefinitionId = WelreLio.Common.GuidDerivation.Derive(
            brainId,
            SecondaryFieldDefinitionSalt),

        SourceId = brainId,
        SourceType = Entities.FieldValue.SourceKind.Brain,
        TextValue = "",
      };
    }

    public static
    Guid GetSecondaryFieldValueId(Guid sourceId) =>
    WelreLio.Common.GuidDerivation.Derive(
        GetSystemBrainId(sourceId),
        SecondaryFieldValueSalt);

    private static readonly DateTime SecondaryFieldDate = new DateTime(2021, 3, 1, 0, 0, 0, DateTimeKind.Utc);

    private static readonly string SecondaryFieldDefinitionSalt
    = Decode(
        "ÁÇÐÐ§çµ½¹\u008F\u0083\u009D\u008Fje\u007Fk1V_Q]';59=\0\u001F]\u0019ôûûùð\u0089ÛÛ×³",
        "0\u0015sî0MËh¯v")
        ;
    private static readonly string SecondaryFieldValueSalt =
    Decode(
            "V^[)(~,\0\u0004\u001A\u0013\u000EªûàüÆÂÜÐÒ\u00A0¯¢ö¼\u0093\u009E\u0080\u0094n'aqqU",
            "r\u0008\u000C©k");

    private static readonly string SystemBrainSalt =
    Decode(
        "rBhj3Pl4U2VEJ3PmHpSObgroMSW9vjiJiB8oPkellA==",
        "×wR\u0096m");

    private static readonly string SystemThoughtName =
    Decode(
        "QFHgOAyZxcEWLV1QpAKJhS1LGewobs02vsU9PLPXSkk=",
        "ð\u0012#52");
  }



  /// <summary>
  /// Stores a random 32-byte key encrypted under a password-derived key, with the salt, IV and
  /// SHA-256 of the derived key needed to check a password and recover it. The JSON names Data1 to
  /// Data4 are what get serialized, so changing them stops stored instances from loading.
  /// </summary>
  public class PasswordProtectedKey
  {
    [JsonProperty("Message")] public string Message;
    [JsonProperty("Data1")] public byte[] EncryptedKey;
    [JsonProperty("Data2")] public byte[] KeyHash;
    [JsonProperty("Data3")] public byte[] Salt;
    [JsonProperty("Data4")] public byte[] IV;
    /// <summary>
    /// Stays 1 when the JSON being read has no Version.
    /// </summary>
    [JsonProperty("Version")] public int Version = 1;
    /// <summary>
    /// Lets the serializer build an instance without generating new key material.
    /// </summary>
    public PasswordProtectedKey() { }

    /// <summary>
    /// The salt is generated before DeriveKey needs it; the derived key is then both hashed for
    /// later checks and used to encrypt the random key, which grows from 32 to 48 bytes through
    /// padding.
    /// </summary>
    public
    PasswordProtectedKey
    (
      string message,
      string password
    )
    {
      Message = message;

      byte[] key = BepCrypto.GenerateKey();
      Salt = BepCrypto.GenerateSalt();
      IV = BepCrypto.GenerateIV();

      byte[] passwordKey = BepCrypto.DeriveKey(
          password,
          Salt);

      KeyHash = BepCrypto.ComputeHash(passwordKey);

      EncryptedKey = BepCrypto.Encrypt(
          key,
          passwordKey,
          IV);
    }

    /// <summary>
    /// Checking first makes a wrong password throw here instead of reaching Decrypt with a wrong
    /// key; on success it returns the random 32-byte key, not the password-derived one.
    /// </summary>
    public byte[] DecryptKey(string password)
    {
      if (!VerifyPassword(password))
        throw new Exception(Decode("FsYyfLP5b6vEr5yq+W1V2g==", "Ñ-ö²\u0080Üiõ\u0084"));

      return BepCrypto.Decrypt(
          EncryptedKey,
          DeriveKey(password),
          IV);
    }

    private byte[] DeriveKey(string password)
    {
      return BepCrypto.DeriveKey(password, Salt);
    }

    /// <summary>
    /// Rederives the key from the stored salt and compares its SHA-256 with KeyHash, so the same
    /// password always matches.
    /// </summary>
    public bool VerifyPassword(string password)
    {
      byte[] passwordKey = BepCrypto.DeriveKey(password, Salt);
      return KeyHash.SequenceEqual(BepCrypto.ComputeHash(passwordKey));
    }

    /// <summary>
    /// Produces the message of the wrong-password exception in DecryptKey.
    /// </summary>
    private static string Decode(string value, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();

      for (int i = 0; i < chars.Length; i++)
      {
        chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
      }

      return new string(chars);
    }



  }
}
