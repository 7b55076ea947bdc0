/*
 * Provides app-side plumbing. An event hub passes message, question, notification and busy-state
 * requests to subscribers. A passphrase-based Rijndael cipher turns strings into Base64 and back.
 * An immutable record describes the client and its operating system, a Newtonsoft.Json converter
 * handles a four-float rectangle type, and a wrapper shows either one attachment or a list of
 * items through one set of properties. Each of the five classes has its own private Decode, and
 * most string literals pass through it before use. AppEvents keeps the only mutable shared state,
 * its busy-id set, and calls handlers synchronously, which AskQuestion depends on.
 */
using Newtonsoft.Json.Linq;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;

namespace WelreLio {
  namespace _xxxx__x__xxx_xx_xx_x_x_ {
    /// <summary>
    /// Turns method calls into events so callers need no reference to the UI that shows messages,
    /// asks questions or displays a busy state.
    /// </summary>
    public class AppEvents
    {
        /// <summary>
        /// Ids of the operations currently busy; BusyChanged reflects whether this set is empty,
        /// not how many calls were made.
        /// </summary>
        private readonly System.Collections.Generic.HashSet<System.Guid> _busyIds = new System.Collections.Generic.HashSet<System.Guid>();
        public event System.EventHandler<_x__x_xx___xx_xxx_xx__xx> NotificationRaised;
        public event System.EventHandler<_x___xx__x__xx_xx______> MessageRequested;
        public event System.EventHandler<_x___xx__x__xx_xx______> QuestionRequested;
        /// <summary>
        /// Raised with true only when the set goes from empty to non-empty, and with false only
        /// when it goes back to empty.
        /// </summary>
        public event System.EventHandler<bool> BusyChanged;
        public void ShowMessage(string title, string message)
        {
            // The single-button overload builds its one button label from a decoded text key
            // looked up through GetText.
            MessageRequested?.Invoke(this, new _x___xx__x__xx_xx______(title, message, new string[] { _x___xx__x_____x__xxxxxx.GetText(Decode("c][BR*e\u001D\u0012", "ëó£\u009D7ëN3ËèÑÞÏH~\r\u0018"), 0, false) }));
        }
        public void ShowMessage(string title, string message, params string[] buttons)
        {
            MessageRequested?.Invoke(this, new _x___xx__x__xx_xx______(title, message, buttons));
        }
        /// <summary>
        /// The answer comes from the request object after the event returns. This works only
        /// because the handlers run synchronously and write their choice into the request before
        /// control comes back.
        /// </summary>
        public string AskQuestion(string title, string message, params string[] options)
        {
            _x___xx__x__xx_xx______ request   = new _x___xx__x__xx_xx______(title, message, options);
            QuestionRequested?.Invoke(this, request);
            // With no subscriber, nothing writes this field, so the value is whatever the
            // request's constructor left.
            return request    .___xxxxx_x__x_xxxxxx_xx;
        }
        /// <summary>
        /// Counts busy work per id rather than per call. For example, SetBusy(A,true) moves the
        /// count from 0 to 1 and raises true, and SetBusy(B,true) moves it from 1 to 2 with no
        /// event. SetBusy(A,false) moves it from 2 to 1 with no event, and SetBusy(B,false) moves
        /// it from 1 to 0 and raises false.
        /// </summary>
        public void SetBusy(System.Guid id, bool busy)
        {
            if (busy)
            {
                int countBefore = _busyIds.Count;
                // HashSet ignores a duplicate id, so calling busy twice for the same id leaves the
                // count unchanged and raises nothing; one release then clears it.
                _busyIds.Add(id);
                int countAfter = _busyIds.Count;
                if (countBefore == 0 && countAfter > 0) BusyChanged?.Invoke(this, true);
            }
            else if (!busy)
            {
                int countBefore = _busyIds.Count;
                // Releasing an id that was never added changes no count, so no event fires.
                if (_busyIds.Contains(id)) { _busyIds.Remove(id); }
                int countAfter = _busyIds. Count;
                // The countAfter != countBefore test stops a release on an already empty set from
                // raising false again.
                if (countAfter != countBefore && countAfter == 0) BusyChanged?.Invoke(this, false);
            }
        }
        public void RaiseNotification(_x__x_xx___xx_xxx_xx__xx notification)
        {
            NotificationRaised?.Invoke(this, notification);
        }
        /// <summary>
        /// Only the Connected state assigns a message. For every other state, message stays null
        /// and that null is what reaches GetText.
        /// </summary>
        public void OnConnectionStateChanged(__xx_xxxxx___xxxx_x__x_._xxxxx___xxxx_xxx_xx_x state)
        {
            string message = null;
            if (state == __xx_xxxxx___xxxx_x__x_._xxxxx___xxxx_xxx_xx_x.Connected) message = Decode("" , "9Y´\u0093üÌÈWe\u009B_\u0001Y");
            ShowMessage(_x___xx__x_____x__xxxxxx.GetText(Decode("" , ""), 0, false), _x___xx__x_____x__xxxxxx.GetText(message, 0, false));
        }
        /// <summary>
        /// Reverses the character mask applied to stored literals. The key is the sum of the first
        /// four characters of keyText cast to char, and character i is XORed with (key + 7*i) %
        /// 255. Because the modulo keeps every mask between 0 and 254, only the low eight bits of
        /// each character change. XOR is its own inverse, so the same routine both masks and
        /// unmasks.
        /// </summary>
        private static string Decode(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] encrypted = text.ToCharArray();
            for (int i = 0; i < encrypted.Length; i++)
            {
                // The mask grows by 7 for each position before the modulo, so equal characters at
                // different positions give different outputs.
                encrypted[i] = (char)(encrypted[i] ^ ((key + i * 7) % 255));
            }
            return new string(encrypted);
        }
    }
  }
}
namespace WelreLio {
  namespace _xxxx__x__xxx_xx_xx_x_x_ {
    /// <summary>
    /// Encrypts text with Rijndael in CBC mode. The 256-bit key comes from the passphrase through
    /// PasswordDeriveBytes with no salt, and the IV is fixed. Encrypt and Decrypt must use the same
    /// passphrase, IV and mode to round-trip.
    /// </summary>
    public static class StringCipher
    {
        /// <summary>
        /// The IV is the ASCII bytes of a decoded literal and is shared by every call, so the same
        /// plaintext and passphrase always give the same ciphertext.
        /// </summary>
        private static readonly byte[] InitVector = System.Text.Encoding.ASCII.GetBytes(Decode("", "uuG\u00AD"));
        private const int Keysize = 256;
    
        public static string Encrypt(string plainText, string passPhrase)
        {
            byte[] plainBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
    
            using (System.Security.Cryptography.PasswordDeriveBytes keyDerivation =
                new System.Security.Cryptography.PasswordDeriveBytes(passPhrase, null))
            {
                // Keysize / 8 gives 256 / 8 = 32 bytes, which selects a 256-bit Rijndael key.
                byte[] keyBytes = keyDerivation.GetBytes(Keysize / 8);
    
                using (System.Security.Cryptography.RijndaelManaged symmetricKey = new System.Security.Cryptography.RijndaelManaged())
                {
                    symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;
    
                    using (System.Security.Cryptography.ICryptoTransform encryptor =
                        symmetricKey.CreateEncryptor(keyBytes, InitVector))
                    {
                        using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
                        {
                            using (System.Security.Cryptography.CryptoStream cryptoStream =
                                new System.Security.Cryptography.CryptoStream(memoryStream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                            {
                                cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                                // FlushFinalBlock writes the last padded block. Without it, the
                                // memory stream would miss the final block and ToArray would
                                // return truncated ciphertext.
                                cryptoStream.FlushFinalBlock();
                                return System.Convert.ToBase64String(memoryStream.ToArray());
                            }
                        }
                    }
                }
            }
        }
    
        /// <summary>
        /// Any failure, such as invalid Base64, a wrong passphrase that breaks padding or a null
        /// argument, is caught and reported as null rather than thrown. Callers must therefore
        /// check for null.
        /// </summary>
        public static string Decrypt(string cipherText, string passPhrase)
        {
            try
            {
                byte[] cipherBytes = System.Convert.FromBase64String(cipherText);
    
                using (System.Security.Cryptography.PasswordDeriveBytes keyDerivation =
                    new System.Security.Cryptography.PasswordDeriveBytes(passPhrase, null))
                {
                    byte[] keyBytes = keyDerivation.GetBytes(Keysize / 8);
    
                    using (System.Security.Cryptography.RijndaelManaged symmetricKey = new System.Security.Cryptography.RijndaelManaged())
                    {
                        symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;
    
                        using (System.Security.Cryptography.ICryptoTransform decryptor =
                            symmetricKey.CreateDecryptor(keyBytes, InitVector))
                        {
                            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(cipherBytes))
                            {
                                using (System.Security.Cryptography.CryptoStream cryptoStream =
                                    new System.Security.Cryptography.CryptoStream(memoryStream, decryptor, System.Security.Cryptography.CryptoStreamMode.Read))
                                {
                                    using (System.IO.StreamReader reader =
                                        new System.IO.StreamReader(cryptoStream, System.Text.Encoding.UTF8))
                                    {
                                        // ReadToEnd pulls every decrypted block through the
                                        // CryptoStream and decodes it as UTF-8, matching the
                                        // encoding Encrypt used.
                                        return reader.ReadToEnd();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    
        private static string Decode(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] encrypted = text.ToCharArray();
            for (int i = 0; i < encrypted.Length; i++)
            {
                encrypted[i] = (char)(encrypted[i] ^ ((key + i * 7) % 255));
            }
            return new string(encrypted);
        }
    }
  }
}
namespace WelreLio {
  namespace _xxxx__x__xxx_xx_xx_x_x_ {
    /// <summary>
    /// Immutable description of a running client. Instances come only from Create, which derives Id
    /// from a fixed namespace GUID and the client name. The static OS flags describe the machine
    /// this process runs on, while OsVersion and Platform hold whatever the caller passed in.
    /// </summary>
    public sealed class ClientInfo
    {
        private static readonly System.Guid IdNamespace;
        public static bool IsMacOS { get; }
        public static bool IsWindows { get; }
        public static bool IsWindows7OrOlder { get; }
        /// <summary>
        /// Returns true for Windows 7 or older, for Windows with OsVersion 8.0 (Major 8, Minor
        /// below 1) and for macOS below 10.13. For example, macOS 10.12 gives true, while 10.13 and
        /// 11.0 give false. A macOS OsVersion with Major 0 gives false.
        /// </summary>
        public bool IsLegacyOperatingSystem
        {
            get
            {
                if (!IsWindows7OrOlder && (!IsWindows || OsVersion.Major != 8 || OsVersion.Minor >= 1))
                {
                    // The Major != 0 check keeps an unset version from counting as an old macOS
                    // release.
                    return IsMacOS && OsVersion.Major != 0 && (OsVersion.Major < 10 || (OsVersion.Major == 10 && OsVersion.Minor < 13));
                }
                return true;
            }
        }
        static ClientInfo()
        {
            // Runs once per process before first use. If the decoded text is not a valid GUID,
            // Guid.Parse throws and the type cannot be initialised.
            IdNamespace = System.Guid.Parse(Decode("Z\u0015\u001EJà½¢¬\u008F\u009CÔ\u0087Úèøå¸×ÅÖÃÍ0!*y\u0016\u001BM\u0004_!|b:\u0005", "ÒÁõßUª\u0092"));
            IsMacOS = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX);
            IsWindows = System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows);
            // Reads the runtime version, not OsVersion. Version 6.1 and 6.0 give true, while 6.2
            // gives false because its Minor exceeds 1.
            IsWindows7OrOlder = IsWindows && System.Environment.OSVersion.Version.Major <= 6 && System.Environment.OSVersion.Version.Minor <= 1;
        }
        public string Name { get; }
        private static string Decode(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] encrypted = text.ToCharArray();
            for (int i = 0; i < encrypted.Length; i++)
            {
                encrypted[i] = (char)(encrypted[i] ^ ((key + i * 7) % 255));
            }
            return new string(encrypted);
        }
        public System.Guid Id { get; }
        public System.Version AppVersion { get; }
        public __xx_xxxxx___xxxx_x__x_._xxxxx_________xx_xxxxx ClientKind { get; }
        public __xx_xxxxx___xxxx_x__x_.__x_x__xx_xxxxx__x__xx_x Platform { get; }
        public System.Version OsVersion { get; }
        public string OsDescription { get; }
        public bool IsMobile
        {
            get
            {
                return Platform == __xx_xxxxx___xxxx_x__x_.__x_x__xx_xxxxx__x__xx_x.Android || Platform == __xx_xxxxx___xxxx_x__x_.__x_x__xx_xxxxx__x__xx_x.Ios;
            }
        }
        /// <summary>
        /// Private so that every instance goes through Create and gets a derived Id instead of one
        /// supplied by the caller.
        /// </summary>
        private ClientInfo(string name, System.Guid id, System.Version appVersion, __xx_xxxxx___xxxx_x__x_._xxxxx_________xx_xxxxx clientKind, __xx_xxxxx___xxxx_x__x_.__x_x__xx_xxxxx__x__xx_x platform, System.Version osVersion, string osDescription)
        {
            Name           = name;
            Id             = id;
            AppVersion     = appVersion;
            ClientKind     = clientKind;
            Platform       = platform;
            OsVersion      = osVersion;
            OsDescription  = osDescription;
        }
        public static ClientInfo Create(string name, System.Version appVersion, __xx_xxxxx___xxxx_x__x_._xxxxx_________xx_xxxxx clientKind, __xx_xxxxx___xxxx_x__x_.__x_x__xx_xxxxx__x__xx_x platform, System.Version osVersion, string osDescription)
        {
            // Id is computed from IdNamespace and name, so callers never supply it directly.
            System.Guid id = WelreLio.___x_xxx_x__x_x_____xxx._xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(IdNamespace, name);
            return new ClientInfo(name, id, appVersion, clientKind, platform, osVersion, osDescription);
        }
    }
  }
}
namespace WelreLio {
  namespace _xxxx__x__xxx_xx_xx_x_x_ {
    /// <summary>
    /// Serialises the four float fields of the drawing rectangle type as a JSON object with one
    /// named property for each field. CanConvert accepts the type and anything assignable to it.
    /// </summary>
    public class RectangleFJsonConverter : Newtonsoft.Json.JsonConverter
    {
        public override bool CanConvert(System.Type objectType) => typeof(CoreFx.System.Drawing.___xx__x_x_x_x_x__x_____).IsAssignableFrom(objectType);
    
        public override object ReadJson(Newtonsoft.Json.JsonReader reader, System.Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            // Loading a JObject consumes the whole object from the reader, so properties can be
            // read by name in any order.
            var jsonObject = Newtonsoft.Json.Linq.JObject.Load(reader);
            return new CoreFx.System.Drawing.___xx__x_x_x_x_x__x_____
            {
                _x___x_xx_x_x___x_x____         = jsonObject[Decode("P", "$²Bî\u0080")].Value<float>(),
                _xx_x_xx_x_x_xx____xx_          = jsonObject[Decode("Á", "ü¾çôa\u0001ë¦LYb")].Value<float>(),
                _x_________xx__x_x_xx___        = jsonObject[Decode("\u0093¢¶\u00AD\u0088", "·\u001Bi\u0088´/\u0093-]6þÃi")].Value<float>(),
                _x_xxxxxx_xxx_xx__xx_xx         = jsonObject[Decode("8\u0012\u0017âäç", "")].Value<float>()
            };
        }
    
        public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
        {
            var rectangle = (CoreFx.System.Drawing.___xx__x_x_x_x_x__x_____)value;
            // Each property name is written before its value through the serializer, so the
            // serializer's own float formatting settings apply.
            writer.WriteStartObject();
            writer.WritePropertyName(Decode("o", ""));
            serializer.Serialize(writer, rectangle._x___x_xx_x_x___x_x____);
            writer.WritePropertyName(Decode("³", "QáÒä=#"));
            serializer.Serialize(writer, rectangle._xx_x_xx_x_x_xx____xx_);
            writer.WritePropertyName(Decode("óÂÖÍ¨", "×«s\u00AD\u009B"));
            serializer.Serialize(writer, rectangle._x_________xx__x_x_xx___);
            writer.WritePropertyName(Decode("\u001F;\u000C\u000B\u001B\u000E", "\u0006[\u000EçÚæÉ×"));
            serializer.Serialize(writer, rectangle._x_xxxxxx_xxx_xx__xx_xx);
            writer.WriteEndObject();
        }
        
        private static string Decode(string text, string keyText) {
          char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
          char[] encrypted = text.ToCharArray();
          for (int i = 0; i < encrypted.Length; i++) {
            encrypted[i] = (char)(encrypted[i] ^ ((key + i * 7) % 255));
          }
          return new string(encrypted);
        }
    }
  }
}
namespace WelreLio {
  namespace _xxxx__x__xxx_xx_xx_x_x_ {
    /// <summary>
    /// Wraps either one attachment, with optional display text, or a list of items. Most properties
    /// read from Attachment when it is set and otherwise fall back to the list or to a default.
    /// Each constructor sets up one of the two modes.
    /// </summary>
    public class AttachmentItem
    {
        private readonly System.Collections.Generic.List<__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx> _items = null;
        private static readonly System.Guid EmptyId;
        private string _text;
        private string _overrideText;
    
        public __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ Attachment { get; set; }
    
        /// <summary>
        /// Null unless the list constructor was used; the getter returns the same list, not a copy.
        /// </summary>
        public System.Collections.Generic.List<__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx> Items { get { return _items; } }
    
        public __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_ AttachmentType
        {
            get
            {
                // A missing Attachment maps to one fixed enum member, so callers can test the type
                // without a null check.
                if (Attachment == null) return __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_._x_x_x_x__xx_xx_x_x_xxx;
                return Attachment.Type;
            }
        }
    
        public bool IsNotesAttachment { get { return AttachmentType == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.___x__x___x_x_xx_x__xxx || (AttachmentType == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x && Attachment.Name == _x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.____xx_______x__xx_xx__(__xx_xxxxx___xxxx_x__x_._x_x_x___x__x___x__x_xx.MarkdownText)); } }
        /// <summary>
        /// EmptyId is never assigned, so an item with no Attachment reports default(Guid).
        /// </summary>
        public System.Guid Id { get { if (Attachment != null) return Attachment.Id; return EmptyId; } }
        /// <summary>
        /// With no Attachment, this requires a non-empty item list whose first entry has a
        /// SourceId. Otherwise the indexer or Nullable.Value throws.
        /// </summary>
        public System.Guid SourceId { get { if (Attachment != null) return Attachment.SourceId; return _items[0].SourceId.Value; } }
        public string Name {
            get {
                if (Attachment != null) return Attachment.Name;
                // A single item gets a fixed prefix plus a localised label. Larger lists show the
                // count, formatted with a decoded format string, followed by a separator and
                // another label. If _items is null, Count throws.
                if (_items.Count == 1)
                    return Decode("¨\u0080", "Kb!Ê\u0003SâÊÞûþ\u001B") + _x___xx__x_____x__xxxxxx.GetText(Decode("EqrCA]U'g\u0015!;\u000B\u0018", "K\u001C-|#ÞÔ")
    , 0, false);
                return _items.Count.ToString(Decode("â\u0083", "")) + Decode("¡", "ÞÌ:\u009BÑò\u0096Ñ©\nò") + _x___xx__x_____x__xxxxxx.GetText(Decode("/ëäõû÷ËÉ\u009Dÿ·\u00AD¡¢®", "º?Ì´\u0096\u008CªVV")
    , 0, false);
            }
        }
        public string Location { get { if (Attachment != null) return Attachment.Location; return null; } }
    
        /// <summary>
        /// For one attachment type the stored Location is shown; every other type, including no
        /// attachment, falls back to Text.
        /// </summary>
        public string EffectiveLocation { get { if (AttachmentType == __xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__x_x__xx___x_x___xx) return Location; return Text; } }
    
        /// <summary>
        /// With no Attachment, Position defaults to 0.5.
        /// </summary>
        public double Position { get { if (Attachment != null) return Attachment.Position; return 0.5; } }
    
        public __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ SourceType { get { if (Attachment != null) return Attachment.SourceType; return (__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___)_items[0].SourceType; } }
    
        /// <summary>
        /// A non-null override always wins over the assigned text. The setter writes only _text, so
        /// the override stays until SetOverrideText(null) is called.
        /// </summary>
        public string Text { get { if (_overrideText != null) return _overrideText; return _text; } set { _text = value; } }

        /// <summary>
        /// Ignores any override, which lets the assigned text be restored or compared after an
        /// override is set.
        /// </summary>
        public string OriginalText { get { return _text; } }

        public void SetOverrideText(string overrideText)
        {
            _overrideText = overrideText;
        }
    
        public override string ToString() {
          // The decoded format string takes eight arguments in the order listed below, so the
          // placeholders and this argument list must change together.
          return string.Format(Decode("¬¬c~{wTLTvJ1-02\u000C\r\u0001\u0002G¤ÊæíÁÄÆØÙ\u00AD¾ì£ï\u009BÁÔ¯zzt%d\u0017P\u0018\u001B\u000B-m,l\u0018@S)îýýõøíÏ\u008FÂóºâõ\u0092\u0082\u0087\u0094Å{3s9<oERYK/\":f\u0019\\\r[^ÖãæèÂÍûÏÍ¡ö©ï\u009DËÎ¹\u0093gj~_IKKe]7\"l#h\u001B0", "\u00935âL»nù\u0016Ú÷"),
              Attachment
            , AttachmentType
            , Id
            , SourceId
            , Name
            , Location
            , SourceType
            , Text
          );
        }

        private static string Decode(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] encrypted = text.ToCharArray();
            for (int i = 0; i < encrypted.Length; i++)
            {
                encrypted[i] = (char)(encrypted[i] ^ ((key + i * 7) % 255));
            }
            return new string(encrypted);
        }

        /// <summary>
        /// Leaves both Attachment and _items null, so Id, Position and Location return their
        /// defaults, but SourceId and Name throw.
        /// </summary>
        public AttachmentItem()
        {
            Attachment = null;
            _text = null;
            _items = null;
        }
    
        public AttachmentItem(__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ attachment, string text)
        {
          Attachment = attachment;
          Text = text;
          _items = null;
        }
    
        /// <summary>
        /// List mode: with Attachment null, Name, SourceId and SourceType come from the items.
        /// </summary>
        public AttachmentItem(System.Collections.Generic.List<__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx> items)
        {
          Attachment = null;
          Text = null;
          _items = items;
        }
    }
  }
}
