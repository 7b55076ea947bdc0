/*
 * Builds the fixed records each user gets: a root item, a system entry, and four text field
 * definitions, each with a matching value that starts with no text. Ids come from one helper that
 * takes a Guid and a string key. The user id with BrainKey gives the account id, and the account
 * id with a per-record key gives each record's id, so a record's Create and Get methods agree.
 * Keys and display names are stored masked and restored by Unscramble as the static fields
 * initialize. PasswordProtectedData stores a message and a generated value encrypted under a key
 * derived from a password and salt, plus a check value for that key.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using WelreLio.__x__x_xx_xx_xx___x__x_;

namespace WelreLio._xx__xx__x_x_x___x__xxx_ {
    /// <summary>
    /// Static readonly fields initialize in textual order before first use, so each Unscramble call
    /// here runs once per process and the keys it yields stay fixed afterwards.
    /// </summary>
    public static class SystemFields
    {
        /// <summary>
        /// Fixed UTC time used as both creation and modification time of the first definition and
        /// its value, so building them again gives identical dates.
        /// </summary>
        static readonly DateTime FirstFieldDate = new DateTime(2022, 12, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Key combined with the account id for the first definition's id; CreateFirstFieldValue
        /// reuses it so the value's FieldDefinitionId points at that definition.
        /// </summary>
        static readonly string FirstFieldKey = Unscramble("", "");
        /// <summary>
        /// Key for the first value's own id, used only through GetFirstFieldValueId.
        /// </summary>
        static readonly string FirstValueKey = Unscramble("", "ó\u0095oø÷ð|");
        static readonly DateTime SecondFieldDate = new DateTime(2020, 4, 1, 0, 0, 0, DateTimeKind.Utc);
        static readonly string SecondFieldKey = Unscramble("", "");
        static readonly string SecondValueKey = Unscramble("53\u0004\u0004\u000B[\u000BåççüÓ\u0089ÞÇÙ¥¯£½±\u0085\u0088\u0087Õkcu|zH\0VI# >$", "\u0082£m¿M1|2\u0002?µÝ");
        static readonly DateTime ThirdFieldDate = new DateTime(2021, 3, 1, 0, 0, 0, DateTimeKind.Utc);
        static readonly string ThirdFieldKey = Unscramble("\u00A0¤±·\u0086Ä\u0094\u0092\u0098oc}oKF^D\u00105>6<\u0004\u001A\n\u0018\u001Eáø¼úÕÔÚÚÑîº¸¶¬", "\u001DÑ#´\u000Fñõ");
        static readonly string ThirdValueKey = Unscramble("", "3S\toQÂ");
        static readonly DateTime FourthFieldDate = new DateTime(2023, 9, 1, 0, 0, 0, DateTimeKind.Utc);
        static readonly string FourthFieldKey = Unscramble("ectt{\u000B[UW7,#y.\u0017\t\u0015\u001Fóíáõø×\u0085ÑÌ³³¡¸ñ\u0081\u0098\u0090\u0091n*}phWC__L", "SÔ\u0084VDÎ¸");
        /// <summary>
        /// Key combined with the user id to get the account id that owns every record below;
        /// GetBrainId and IsBrainIdOf both use it.
        /// </summary>
        static readonly string BrainKey = Unscramble("", "");
        /// <summary>
        /// Used twice: passed to the entry factory in CreateSystemEntry and combined with the
        /// account id in GetSystemEntryId.
        /// </summary>
        static readonly string SystemEntryKey = Unscramble("", "å¦\u009Bºh");

        /// <summary>
        /// Recomputes the account id from userId the same way GetBrainId does and compares it, so
        /// ownership can be checked without storing a user-to-account map.
        /// </summary>
        public static bool IsBrainIdOf(Guid brainId, Guid userId)
        {
            return brainId == ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(userId, BrainKey);
        }
        
        public static __xxxx_x______x_x__xx_xx.________xxx___xxx_x____x CreateSystemItem(Guid userId)
        {
            // The root item's id comes from the account id and its own masked key, not from the
            // user id.
            Guid accountId = GetBrainId(userId);
            return __xxxx_x______x_x__xx_xx.________xxx___xxx_x____x.__x_xx____x_x_x___xxx_x(____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(accountId, Unscramble("", "çd¤\u009BímVd\u0099 ")), accountId, _x__xxxxxx__xxxxxx__x_x.____xx___xxxxx_x___x_x);
        }

        /// <summary>
        /// Builds the first text definition with its id from the account id and FirstFieldKey, and
        /// both dates pinned to FirstFieldDate.
        /// </summary>
        public static __xxxx_x______x_x__xx_xx._x_x____xx__xxx_xxxxxx_x CreateFirstFieldDefinition(Guid userId)
        {
            Guid accountId = GetBrainId(userId);
            Guid fakeFolderId = ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(accountId, FirstFieldKey);
            return new __xxxx_x______x_x__xx_xx._x_x____xx__xxx_xxxxxx_x
            {
                Id = fakeFolderId,
                BrainId = accountId,
                CreationDateTime = FirstFieldDate,
                ModificationDateTime = FirstFieldDate,
                DataType = __xxxx_x______x_x__xx_xx._xxxxx_xxxxxx__x_x____x.Text,
                Name = Unscramble("\u0003\u0008äîêäøÊÈ×Êî²½°®Î\u0099\u0094\u008Ctn`ro", "*Ïp\t\u0085«Xîä©T@")
            };
        }

        /// <summary>
        /// Undoes the masking on stored strings. The first four key characters are summed into num,
        /// and character i is XORed with (num + 7i) mod 255. For key codes 1, 2, 3 and 4, num is
        /// 10, so index 0 is XORed with 10, index 1 with 17 and index 2 with 24. The mask stays
        /// below 255, so only the low eight bits change, and running it twice with the same key
        /// returns the input. The key needs at least four characters, or indexing throws.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The four chars add up as an int; the cast to char keeps the low 16 bits.
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // The mod keeps the mask in 0 to 254 and makes it wrap: with num 10, i 40 gives
                // 290 % 255 = 35.
                array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
            }

            return new string(array);
        }

        /// <summary>
        /// The id comes from GetFirstFieldValueId. FieldDefinitionId repeats the derivation in
        /// CreateFirstFieldDefinition, and SourceId is the account id itself.
        /// </summary>
        public static __xxxx_x______x_x__xx_xx.___xx_xx___x__x_xxx_xx_ CreateFirstFieldValue(Guid userId)
        {
            Guid accountId = GetBrainId(userId);
            return new __xxxx_x______x_x__xx_xx.___xx_xx___x__x_xxx_xx_
            {
                Id = GetFirstFieldValueId(userId),
                BrainId = accountId,
                CreationDateTime = FirstFieldDate,
                ModificationDateTime = FirstFieldDate,
                FieldDefinitionId = ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(accountId, FirstFieldKey),
                SourceId = accountId,
                SourceType = __xxxx_x______x_x__xx_xx.___xx_xx___x__x_xxx_xx_.___xx_xxxx_x____x__x___.__x_x_x_____x__x_x__xxx,
                TextValue = ""
            };
        }

        /// <summary>
        /// Public so a caller can look up the first value by id without building the record;
        /// CreateFirstFieldValue calls it, so both always agree.
        /// </summary>
        public static Guid GetFirstFieldValueId(Guid userId)
        {
            return ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(GetBrainId(userId), FirstValueKey);
        }

        /// <summary>
        /// Starts from the factory seeded with SystemEntryKey, then overwrites id, dates, owner and
        /// kind. The id comes from GetSystemEntryId, so a lookup by user id finds this entry.
        /// </summary>
        public static __xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ CreateSystemEntry(Guid userId)
        {
            var segment = __xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_.__x__xxx_x_x_x_xx__xxxx(SystemEntryKey);
            segment.Id = GetSystemEntryId(userId);
            segment.CreationDateTime = _x__xxxxxx__xxxxxx__x_x.____xx___xxxxx_x___x_x;
            segment.ModificationDateTime = _x__xxxxxx__xxxxxx__x_x.____xx___xxxxx_x___x_x;
            segment.BrainId = GetBrainId(userId);
            segment.Kind = __xxxx_x______x_x__xx_xx._xx__x__x__x_xxx___xxxx_.System;
            // The attached value is built from the same constructor arguments for every user.
            segment._x__xx__x__x_xxx____x___ = new __xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._xx__xx___x______x_xx(
                __xxxx_x______x_x__xx_xx._x_x__xxx_x_______x_xxx._x____xx_x__xx_x____xxxx, "", 0, false, false, 0, null);
            return segment;
        }

        /// <summary>
        /// The single source of the account id for every factory here; changing BrainKey or this
        /// call changes every id derived from it.
        /// </summary>
        public static Guid GetBrainId(Guid userId)
        {
            return ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(userId, BrainKey);
        }

        /// <summary>
        /// Derived from the account id rather than the user id, in step with the other records.
        /// </summary>
        public static Guid GetSystemEntryId(Guid userId)
        {
            return ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(GetBrainId(userId), SystemEntryKey);
        }

        /// <summary>
        /// Built like the first definition, but with SecondFieldKey and SecondFieldDate.
        /// </summary>
        public static __xxxx_x______x_x__xx_xx._x_x____xx__xxx_xxxxxx_x CreateSecondFieldDefinition(Guid userId)
        {
            Guid accountId = GetBrainId(userId);
            Guid thingFolderChildId = ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(accountId, SecondFieldKey);
            return new __xxxx_x______x_x__xx_xx._x_x____xx__xxx_xxxxxx_x
            {
                Id = thingFolderChildId,
                BrainId = accountId,
                CreationDateTime = SecondFieldDate,
                ModificationDateTime = SecondFieldDate,
                DataType = __xxxx_x______x_x__xx_xx._xxxxx_xxxxxx__x_x____x.Text,
                Name = Unscramble("àåûÃÉÁß¯«ª¥ó\u008C\u0082\u0096\u009Ddf\"toEB\\J", "")
            };
        }

        /// <summary>
        /// FieldDefinitionId uses SecondFieldKey, so it points at the record from
        /// CreateSecondFieldDefinition; the id comes from SecondValueKey.
        /// </summary>
        public static __xxxx_x______x_x__xx_xx.___xx_xx___x__x_xxx_xx_ CreateSecondFieldValue(Guid userId)
        {
            Guid accountId = GetBrainId(userId);
            return new __xxxx_x______x_x__xx_xx.___xx_xx___x__x_xxx_xx_
            {
                Id = GetSecondFieldValueId(userId),
                BrainId = accountId,
                CreationDateTime = SecondFieldDate,
                ModificationDateTime = SecondFieldDate,
                FieldDefinitionId = ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(accountId, SecondFieldKey),
                SourceId = accountId,
                SourceType = __xxxx_x______x_x__xx_xx.___xx_xx___x__x_xxx_xx_.___xx_xxxx_x____x__x___.__x_x_x_____x__x_x__xxx,
                TextValue = ""
            };
        }

        public static Guid GetSecondFieldValueId(Guid userId)
        {
            return ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(GetBrainId(userId), SecondValueKey);
        }

        /// <summary>
        /// Follows the same pattern with ThirdFieldKey and ThirdFieldDate.
        /// </summary>
        public static __xxxx_x______x_x__xx_xx._x_x____xx__xxx_xxxxxx_x CreateThirdFieldDefinition(Guid userId)
        {
            Guid accountId = GetBrainId(userId);
            return new __xxxx_x______x_x__xx_xx._x_x____xx__xxx_xxxxxx_x
            {
                Id = ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(accountId, ThirdFieldKey),
                BrainId = accountId,
                CreationDateTime = ThirdFieldDate,
                ModificationDateTime = ThirdFieldDate,
                DataType = __xxxx_x______x_x__xx_xx._xxxxx_xxxxxx__x_x____x.Text,
                Name = Unscramble("º£½¹\u0083\u009F\u0091\u0095`ob6|S^@T/d >0\u0016", "{j/µèüÁ")
            };
        }

        /// <summary>
        /// Linked to the third definition through ThirdFieldKey and identified through
        /// ThirdValueKey.
        /// </summary>
        public static __xxxx_x______x_x__xx_xx.___xx_xx___x__x_xxx_xx_ CreateThirdFieldValue(Guid userId)
        {
            Guid accountId = GetBrainId(userId);
            return new __xxxx_x______x_x__xx_xx.___xx_xx___x__x_xxx_xx_
            {
                Id = GetThirdFieldValueId(userId),
                BrainId = accountId,
                CreationDateTime = ThirdFieldDate,
                ModificationDateTime = ThirdFieldDate,
                FieldDefinitionId = ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(accountId, ThirdFieldKey),
                SourceId = accountId,
                SourceType = __xxxx_x______x_x__xx_xx.___xx_xx___x__x_xxx_xx_.___xx_xxxx_x____x__x___.__x_x_x_____x__x_x__xxx,
                TextValue = ""
            };
        }

        public static Guid GetThirdFieldValueId(Guid userId)
        {
            return ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(GetBrainId(userId), ThirdValueKey);
        }

        /// <summary>
        /// Follows the same pattern with FourthFieldKey and FourthFieldDate.
        /// </summary>
        public static __xxxx_x______x_x__xx_xx._x_x____xx__xxx_xxxxxx_x CreateFourthFieldDefinition(Guid userId)
        {
            Guid accountId = GetBrainId(userId);
            return new __xxxx_x______x_x__xx_xx._x_x____xx__xxx_xxxxxx_x
            {
                Id = ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(accountId, FourthFieldKey),
                BrainId = accountId,
                CreationDateTime = FourthFieldDate,
                ModificationDateTime = FourthFieldDate,
                DataType = __xxxx_x______x_x__xx_xx._xxxxx_xxxxxx__x_x____x.Text,
                Name = Unscramble("\u0002\u000BåáëçùÍÉÔË\u0091¥¸§¯\u008D\u0084Ý\u0095\u008Cgdz6QLDCW++ ", "\u0019Ç\u0088\tPþÊ\\õæg")
            };
        }

        /// <summary>
        /// Linked to the fourth definition through FourthFieldKey, with dates pinned to
        /// FourthFieldDate.
        /// </summary>
        public static __xxxx_x______x_x__xx_xx.___xx_xx___x__x_xxx_xx_ CreateFourthFieldValue(Guid userId)
        {
            Guid accountId = GetBrainId(userId);
            return new __xxxx_x______x_x__xx_xx.___xx_xx___x__x_xxx_xx_
            {
                Id = GetFourthFieldValueId(userId),
                BrainId = accountId,
                CreationDateTime = FourthFieldDate,
                ModificationDateTime = FourthFieldDate,
                FieldDefinitionId = ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(accountId, FourthFieldKey),
                SourceId = accountId,
                SourceType = __xxxx_x______x_x__xx_xx.___xx_xx___x__x_xxx_xx_.___xx_xxxx_x____x__x___.__x_x_x_____x__x_x__xxx,
                TextValue = ""
            };
        }

        public static Guid GetFourthFieldValueId(Guid userId)
        {
            return ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(GetBrainId(userId), FourthFieldKey);
        }

    }

    /// <summary>
    /// Json.NET fills a stored instance through the parameterless constructor. Decrypt then needs
    /// the same password that the two-argument constructor was given.
    /// </summary>
    public class PasswordProtectedData
    {
        /// <summary>
        /// The JSON names differ from the field names: renaming a C# field keeps stored data
        /// readable, but changing a JsonProperty name does not.
        /// </summary>
        [JsonProperty("Message")]
        public string Message;

        [JsonProperty("Data1")]
        public byte[] EncryptedKey;

        [JsonProperty("Data2")]
        public byte[] PasswordKeyHash;

        [JsonProperty("Data3")]
        public byte[] Salt;

        [JsonProperty("Data4")]
        public byte[] Iv;

        /// <summary>
        /// Starts at 1; on deserialization a stored Version replaces it.
        /// </summary>
        [JsonProperty("Version")]
        public int Version = 1;

        /// <summary>
        /// Used by Json.NET, which sets the fields after construction.
        /// </summary>
        public PasswordProtectedData()
        {

        }

        /// <summary>
        /// Order matters: Salt must exist before the key is derived from password and Salt. The
        /// derived key is reduced to PasswordKeyHash for CheckPassword and, with Iv, encrypts the
        /// generated data1 into EncryptedKey. The derived key itself is never stored.
        /// </summary>
        public PasswordProtectedData(string message, string password)
        {
            Message = message;

            var data1 = _x_____x__x__xx__x__xxxx.__x_x____x______x_x_xx_();
            Salt = _x_____x__x__xx__x__xxxx._xx_xxx____xx__xx_x_____();
            Iv = _x_____x__x__xx__x__xxxx.___x___xxxxx___xxx__x();
            var data2 = _x_____x__x__xx__x__xxxx._xxx__xxxx__x____x__xx_(password,
                Salt);
            PasswordKeyHash = _x_____x__x__xx__x__xxxx.__xxx___x__xxxxx_xxxxx(data2);

            EncryptedKey = _x_____x__x__xx__x__xxxx.__xxxx_x___x_xx_x___xxxx(data1, data2,
                                                                                        Iv);
        }

        /// <summary>
        /// The same masking routine as SystemFields.Unscramble, private to this class.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] +
                             key[3]);
            var array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
            }

            return new string(array);
        }

        /// <summary>
        /// A wrong password throws with a fixed message instead of returning bytes. A correct one
        /// re-derives the key from password and Salt and decrypts EncryptedKey with Iv.
        /// </summary>
        public byte[] Decrypt(string password)
        {
            if (!CheckPassword(password))
            {
                throw new Exception(Unscramble("/\réãó»ÒÈÃÄÉª¾·", "\\KA\u008Fë,?"));
            }

            return _x_____x__x__xx__x__xxxx.__xx__x_x___x__xxxxx_x_x(EncryptedKey,
                                                                     DeriveKey(password),
                                                                     Iv);
        }

        /// <summary>
        /// Uses the same derivation as the constructor, so the right password and the stored Salt
        /// give back the same key.
        /// </summary>
        byte[] DeriveKey(string password)
        {
            return _x_____x__x__xx__x__xxxx._xxx__xxxx__x____x__xx_(password, Salt);
        }

        /// <summary>
        /// Re-derives the key and compares its check value with PasswordKeyHash; SequenceEqual
        /// returns false if the lengths or any byte differ.
        /// </summary>
        public bool CheckPassword(string password)
        {
            return PasswordKeyHash.SequenceEqual(
                _x_____x__x__xx__x__xxxx.__xxx___x__xxxxx_xxxxx(
                    _x_____x__x__xx__x__xxxx._xxx__xxxx__x____x__xx_(password, Salt)));
        }
    }
}
