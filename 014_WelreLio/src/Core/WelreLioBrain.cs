/*
 * Holds the core's small shared types and the crypto used to protect a key with a password.
 * ChangeSet groups Guid-keyed string entries per entity kind under one brain id. SystemEntities
 * builds the system brain, thought and field records, and every id it produces comes from
 * GuidHelper.Combine applied to a caller's brain id and fixed keys. EncryptedKeyPackage creates a
 * random 256-bit key and encrypts it with AES under a PBKDF2 key derived from the password and a
 * random salt. It also keeps a SHA-256 of that derived key for checking passwords, and it relies
 * on CryptoHelper for every primitive. To recover the key, keep the constructed package or
 * deserialize it, then call DecryptKey with the same password.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using TinyIoC;

namespace WelreLio.Core
{
    /// <summary>
    /// Seven parallel dictionaries, one per entity kind, each mapping an entity Guid to a string.
    /// They start as empty instances, so none is null unless a caller or deserializer assigns null.
    /// </summary>
    public class ChangeSet
    {
        public Dictionary<Guid, string> Thoughts { get; set; } = new();
        public Dictionary<Guid, string> Links { get; set; } = new();
        public Dictionary<Guid, string> Attachments { get; set; } = new();
        public Dictionary<Guid, string> Notes { get; set; } = new();
        public Dictionary<Guid, string> Types { get; set; } = new();
        public Dictionary<Guid, string> Tags { get; set; } = new();
        public Dictionary<Guid, string> Fields { get; set; } = new();
        /// <summary>
        /// Guid.Empty until set, so a change set built with the parameterless constructor is not
        /// tied to any brain.
        /// </summary>
        public Guid BrainId { get; set; } = Guid.Empty;
        public ChangeSet()
        {
        }
        /// <summary>
        /// True as soon as any one of the seven dictionaries has an entry; for example, one Tags
        /// entry and nothing else still gives true.
        /// </summary>
        public bool HasEntries => Thoughts.Count > 0 || Notes.Count > 0 || Links.Count > 0 || Attachments.Count > 0 || Types.Count > 0 || Tags.Count > 0 || Fields.Count > 0;
    }

    /// <summary>
    /// Adapts a TinyIoC container to IDependencyResolver by forwarding both Resolve overloads
    /// unchanged, so resolution failures surface as whatever the container throws.
    /// </summary>
    public sealed class TinyIoCDependencyResolver : IDependencyResolver
    {
        private readonly TinyIoCContainer _container;
        public TinyIoCDependencyResolver(TinyIoCContainer container)
        {
            _container = container;
        }

        public T Resolve<T>() where T : class => _container.Resolve<T>();

        public object Resolve(Type type) => _container.Resolve(type);
    }

    public class MessageEventArgs : EventArgs
    {
        public string Message { get; }

        public MessageEventArgs(string message)
        {
            Message = message;
        }
    }

    /// <summary>
    /// Ids here are derived by GuidHelper.Combine in two layers. The system brain id is
    /// Combine(brainId, SystemBrainKey), and the thought, field definition and field value ids are
    /// Combine(systemBrainId, key). The brain record's own id is Combine(systemBrainId, a decoded
    /// constant).
    /// </summary>
    public static class SystemEntities
    {
        /// <summary>
        /// Recomputes the same expression as GetSystemBrainId and compares, so it matches the id
        /// that GetSystemBrainId and CreateSystemBrain use.
        /// </summary>
        public static bool IsSystemBrainId(System.Guid id, System.Guid brainId)
        {
            return id == WelreLio.Common.GuidHelper.Combine(brainId, SystemBrainKey);
        }

        /// <summary>
        /// The returned brain's own id is one more Combine over the system brain id, and it is
        /// stamped with DateTimeHelper.Epoch rather than the current time.
        /// </summary>
        public static WelreLio.Core.Model.Brain CreateSystemBrain(System.Guid brainId)
        {
            System.Guid systemBrainId = GetSystemBrainId(brainId);
            return WelreLio.Core.Model.Brain.Create(WelreLio.Common.GuidHelper.Combine(systemBrainId, Decode("\u001F3\r\u001F\u001B\u0018ìÔ÷ûÿóÅØÖË", "h°zÂ¡´\\f¢ZÓ")), systemBrainId, WelreLio.Common.DateTimeHelper.Epoch);
        }

        /// <summary>
        /// Places the thought in the system brain rather than in brainId itself, with Kind System
        /// and both timestamps set to DateTimeHelper.Epoch.
        /// </summary>
        public static WelreLio.Core.Model.Thought CreateSystemThought(System.Guid brainId)
        {
            WelreLio.Core.Model.Thought thought = WelreLio.Core.Model.Thought.Create(SystemThoughtKey);
            thought.Id = GetSystemThoughtId(brainId);
            thought.CreationDateTime = WelreLio.Common.DateTimeHelper.Epoch;
            thought.ModificationDateTime = WelreLio.Common.DateTimeHelper.Epoch;
            thought.BrainId = GetSystemBrainId(brainId);
            thought.Kind = WelreLio.Core.Model.ThoughtKind.System;
            thought.Style = new WelreLio.Core.Model.Appearance.Style(WelreLio.Core.Model.StyleKind.Default, "", 0, false, false, 0, null);
            return thought;
        }

        public static System.Guid GetSystemBrainId(System.Guid brainId)
        {
            return WelreLio.Common.GuidHelper.Combine(brainId, SystemBrainKey);
        }

        public static System.Guid GetSystemThoughtId(System.Guid brainId)
        {
            return WelreLio.Common.GuidHelper.Combine(GetSystemBrainId(brainId), SystemThoughtKey);
        }

        /// <summary>
        /// Text field definition owned by the system brain, with creation and modification both set
        /// to the fixed FieldsV1Date.
        /// </summary>
        public static WelreLio.Core.Model.FieldDefinition CreateFieldDefinitionV1(System.Guid brainId)
        {
            System.Guid systemBrainId = GetSystemBrainId(brainId);
            System.Guid fieldDefinitionId = WelreLio.Common.GuidHelper.Combine(systemBrainId, FieldDefinitionV1Key);
            return new WelreLio.Core.Model.FieldDefinition
            {
                Id = fieldDefinitionId,
                BrainId = systemBrainId,
                CreationDateTime = FieldsV1Date,
                ModificationDateTime = FieldsV1Date,
                DataType = WelreLio.Core.Model.FieldDataType.Text,
                Name = Decode("5>6<\u0004\u001A\n\u0018\u001Eáø¼ñÉÃÊÐÒî¨£¹¶\u0088\u009E", "")
            };
        }

        /// <summary>
        /// Attaches an empty text value to the system brain itself, using the system brain id as
        /// SourceId with SourceKind.Brain. Its FieldDefinitionId is computed exactly as
        /// CreateFieldDefinitionV1's Id, which links the pair, so changing either key or formula
        /// breaks that link.
        /// </summary>
        public static WelreLio.Core.Model.FieldValue CreateFieldValueV1(System.Guid brainId)
        {
            System.Guid systemBrainId = GetSystemBrainId(brainId);
            return new WelreLio.Core.Model.FieldValue
            {
                Id = GetFieldValueV1Id(brainId),
                BrainId = systemBrainId,
                CreationDateTime = FieldsV1Date,
                ModificationDateTime = FieldsV1Date,
                FieldDefinitionId = WelreLio.Common.GuidHelper.Combine(systemBrainId, FieldDefinitionV1Key),
                SourceId = systemBrainId,
                SourceType = WelreLio.Core.Model.FieldValue.SourceKind.Brain,
                TextValue = ""
            };
        }

        public static System.Guid GetFieldValueV1Id(System.Guid brainId)
        {
            return WelreLio.Common.GuidHelper.Combine(GetSystemBrainId(brainId), FieldValueV1Key);
        }

        public static WelreLio.Core.Model.FieldDefinition CreateFieldDefinitionV2(System.Guid brainId)
        {
            System.Guid systemBrainId = GetSystemBrainId(brainId);
            return new WelreLio.Core.Model.FieldDefinition
            {
                Id = WelreLio.Common.GuidHelper.Combine(systemBrainId, FieldDefinitionV2Key),
                BrainId = systemBrainId,
                CreationDateTime = FieldsV2Date,
                ModificationDateTime = FieldsV2Date,
                DataType = WelreLio.Core.Model.FieldDataType.Text,
                Name = Decode("\u008Cvnt|RB@VY0d2-,\u0012\u0002\u0019Vòàþä", "9\u0090YÙ")
            };
        }

        /// <summary>
        /// Same shape as CreateFieldValueV1 but keyed and dated for V2, so its FieldDefinitionId
        /// matches CreateFieldDefinitionV2's Id.
        /// </summary>
        public static WelreLio.Core.Model.FieldValue CreateFieldValueV2(System.Guid brainId)
        {
            System.Guid systemBrainId = GetSystemBrainId(brainId);
            return new WelreLio.Core.Model.FieldValue
            {
                Id = GetFieldValueV2Id(brainId),
                BrainId = systemBrainId,
                CreationDateTime = FieldsV2Date,
                ModificationDateTime = FieldsV2Date,
                FieldDefinitionId = WelreLio.Common.GuidHelper.Combine(systemBrainId, FieldDefinitionV2Key),
                SourceId = systemBrainId,
                SourceType = WelreLio.Core.Model.FieldValue.SourceKind.Brain,
                TextValue = ""
            };
        }

        public static System.Guid GetFieldValueV2Id(System.Guid brainId)
        {
            return WelreLio.Common.GuidHelper.Combine(GetSystemBrainId(brainId), FieldValueV2Key);
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
        /// key characters held in a char; the modulo is applied before the XOR. For example, with
        /// seed 100 the character at index 2 is XORed with 114. The mask stays below 255, so only
        /// the low eight bits change, and applying the routine twice with the same key returns the
        /// input. The key needs at least four characters, or indexing throws.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Fixed UTC timestamps used for the creation and modification times of the V1 and V2 field
        /// records, so regenerated records carry identical times.
        /// </summary>
        private static readonly DateTime FieldsV1Date = new DateTime(2020, 4, 1, 0, 0, 0, DateTimeKind.Utc);
        private static readonly string FieldDefinitionV1Key = Decode("", "|´¼ÓÅ\u0088^g\u0083");
        private static readonly string FieldValueV1Key = Decode("Úª¯½¼ò\u0090\u008C\u0098\u008Efy?hmCKQI''32-K\u0004\u001A\u001Eåíá»ÿÖÊÛ×³", "");
        private static readonly DateTime FieldsV2Date = new DateTime(2021, 3, 1, 0, 0, 0, DateTimeKind.Utc);
        private static readonly string FieldDefinitionV2Key = Decode("\u001E\u0016ãáð¶ÆÌÖÞÐ¬¸ºµ\u008F\u009BÁ\u0086\u008F`jvhDFLSNj('*\u0014\u0008\u0003X\u000Cêäâ", "");
        private static readonly string FieldValueV2Key = Decode("", "\u00ADãXHå\u0002\u0014");
        private static readonly string SystemBrainKey = Decode("", "\u0099\u008D×Míh1O0");
        private static readonly string SystemThoughtKey = Decode("²mh~`KNBA\\*=", "ûø¦`ï=");
    }

    /// <summary>
    /// Serialized with Newtonsoft.Json under the property names given below, with byte arrays
    /// written as Base64 strings. Message is kept unencrypted alongside the encrypted data.
    /// </summary>
    public class EncryptedKeyPackage
    {
        [JsonProperty("Message")]
        public string Message;

        [JsonProperty("Data1")]
        public byte[] EncryptedKey;

        [JsonProperty("Data2")]
        public byte[] PasswordHash;

        [JsonProperty("Data3")]
        public byte[] Salt;

        [JsonProperty("Data4")]
        public byte[] Iv;

        /// <summary>
        /// Defaults to 1 for packages built here, while a deserialized package takes whatever value
        /// was stored.
        /// </summary>
        [JsonProperty("Version")]
        public int Version = 1;

        /// <summary>
        /// Used by deserialization; until its arrays are filled in, VerifyPassword and DecryptKey
        /// on such a package throw.
        /// </summary>
        public EncryptedKeyPackage()
        {
        }

        /// <summary>
        /// The salt must exist before DeriveKey runs, and the one derived key both feeds the stored
        /// hash and encrypts the fresh key. The plaintext key is not stored; only its 48-byte
        /// ciphertext is kept, because PKCS7 adds a full block to the 32-byte key.
        /// </summary>
        public EncryptedKeyPackage(string message, string password)
        {
            Message = message;
            byte[] key = CryptoHelper.GenerateKey();
            Salt = CryptoHelper.GenerateSalt();
            Iv = CryptoHelper.GenerateIv();
            byte[] derivedKey = CryptoHelper.DeriveKey(password, Salt);
            PasswordHash = CryptoHelper.ComputeHash(derivedKey);
            EncryptedKey = CryptoHelper.Encrypt(key, derivedKey, Iv);
        }

        /// <summary>
        /// Checks the password against the stored hash and throws on mismatch, so decryption here
        /// runs only with a derived key that reproduced PasswordHash. On success it returns the
        /// 32-byte key created by the constructor.
        /// </summary>
        public byte[] DecryptKey(string password)
        {
            if (!VerifyPassword(password))
            {
                throw new Exception(Decode("", "Ú²ª\u0086=ó\u0013"));
            }

            return CryptoHelper.Decrypt(EncryptedKey, DeriveKey(password), Iv);
        }

        private byte[] DeriveKey(string password)
        {
            return CryptoHelper.DeriveKey(password, Salt);
        }

        /// <summary>
        /// Rederives the key from the password and the stored Salt, then compares its SHA-256 byte
        /// by byte with PasswordHash; a different password gives false.
        /// </summary>
        public bool VerifyPassword(string password)
        {
            byte[] derivedKey = CryptoHelper.DeriveKey(password, Salt);
            return PasswordHash.SequenceEqual(CryptoHelper.ComputeHash(derivedKey));
        }

        /// <summary>
        /// Identical to SystemEntities.Decode, with the same four-character key requirement.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Stateless AES, PBKDF2 and SHA-256 helpers. Encrypt and Decrypt expect a 32-byte key and a
    /// 16-byte IV, which is what GenerateKey or DeriveKey and GenerateIv produce.
    /// </summary>
    public class CryptoHelper
    {
        /// <summary>
        /// PBKDF2 iteration count; changing it changes every derived key, so existing packages
        /// would stop verifying and decrypting.
        /// </summary>
        private const int Iterations = 1000;
        public static byte[] Encrypt(byte[] data, byte[] key, byte[] iv)
        {
            // Rejects empty data, keys other than 32 bytes (AES-256) and IVs other than 16 bytes
            // (one AES block) before any cipher work.
            if (data.Length == 0 || key.Length != 32 || iv.Length != 16)
            {
                throw new Exception(Decode("\\rUK]Q[f=5)\u0003\u0004\u0015\u0003\u001B÷", ""));
            }

            byte[] result = null;

            using (Aes aes = Aes.Create())
            {
                using (MemoryStream output = new())
                {
                    using (CryptoStream cryptoStream = new(
                        output,
                        aes.CreateEncryptor(key, iv),
                        CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(data, 0, data.Length);
                        // Writes the final padded block, and reading output after this captures
                        // the complete ciphertext; for example, 20 input bytes become 32.
                        cryptoStream.FlushFinalBlock();

                        result = output.ToArray();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Identical to SystemEntities.Decode.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Reverse of Encrypt with the same length checks. The crypto stream strips the padding, so
        /// the result has the original plaintext length.
        /// </summary>
        public static byte[] Decrypt(byte[] data, byte[] key, byte[] iv)
        {
            if (data.Length == 0 || key.Length != 32 || iv.Length != 16)
            {
                throw new Exception(Decode("", "\u0097ë\u0002È"));
            }

            byte[] result = null;

            using (Aes aes = Aes.Create())
            {
                using (MemoryStream input = new(data))
                {
                    using (CryptoStream cryptoStream = new(input,
                        aes.CreateDecryptor(key, iv),
                        CryptoStreamMode.Read))
                    {
                        using (MemoryStream output = new())
                        {
                            byte[] buffer = new byte[1024];
                            int read = 0;
                            // Copies decrypted bytes in 1024-byte chunks until Read returns 0, so
                            // the plaintext size need not be known in advance.
                            while ((read = cryptoStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                output.Write(buffer, 0, read);
                            }
                            result = output.ToArray();
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 256 bits gives 32 bytes, the key length Encrypt and Decrypt demand.
        /// </summary>
        public static byte[] GenerateKey() => GenerateRandomBytes(256);

        /// <summary>
        /// 16 bytes; the salt is stored in the package so DeriveKey can be repeated later.
        /// </summary>
        public static byte[] GenerateSalt() => GenerateRandomBytes(128);

        public static byte[] GenerateIv() => GenerateRandomBytes(128);

        /// <summary>
        /// Integer division by 8 drops any remainder, so 12 would give one byte. The bytes come
        /// from the platform cryptographic random generator.
        /// </summary>
        private static byte[] GenerateRandomBytes(int bitCount)
        {
            byte[] bytes = new byte[bitCount / 8];
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
            {
                generator.GetBytes(bytes);
            }

            return bytes;
        }

        /// <summary>
        /// PBKDF2 over the UTF-8 bytes of the password with the given salt and Iterations, taking
        /// 32 bytes. The same password and salt always yield the same key, and VerifyPassword and
        /// DecryptKey rely on this.
        /// </summary>
        public static byte[] DeriveKey(string password, byte[] salt) => new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password), salt, Iterations).GetBytes(32);

        /// <summary>
        /// Returns a 32-byte SHA-256 digest; EncryptedKeyPackage stores the digest of the derived
        /// key, not of the password.
        /// </summary>
        public static byte[] ComputeHash(byte[] data) => SHA256.Create().ComputeHash(data);
    }
}
