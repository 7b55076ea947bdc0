/*
 * Holds a message together with byte arrays derived from a password, serialized with
 * Newtonsoft.Json under the names Message, Data1 to Data4 and Version. The password-taking
 * constructor fills every field except Version through static helpers of _xx___xxx_x_xxxxxxx_x_x_.
 * The validity check and the decryption method later re-derive a value from a supplied password
 * and the stored Data3 array. Because of that, Data3 must survive serialization unchanged.
 * Decryption runs the validity check first and throws on a mismatch, before the decrypting helper
 * ever sees Data1.
 */
using Newtonsoft.Json;
using System;
using System.Linq;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    /// <summary>
    /// Encrypted message box
    /// </summary>
    public class _xxx_x__x_x_x____x_x_x_x
    {
        /// <summary>
        /// Encrypted message.
        /// </summary>
        [JsonProperty("Message")]
        public string _xx______x___xx_x__x__xx;

        /// <summary>
        /// Encrypted checksum.
        /// </summary>
        [JsonProperty("Data1")]
        public byte[] _xx___x__xxx____xxxx;

        /// <summary>
        /// Checksum.
        /// </summary>
        [JsonProperty("Data2")]
        public byte[] _xxxx_xxxxx__xxx_x____x;

        /// <summary>
        /// IV.
        /// </summary>
        [JsonProperty("Data3")]
        public byte[] ___x__x__x__xxxx_x;

        /// <summary>
        /// Salt.
        /// </summary>
        [JsonProperty("Data4")]
        public byte[] _xxx_x__x____x__x__xx__;

        /// <summary>
        /// Version number.
        /// </summary>
        [JsonProperty("Version")]
        public int _x_x_xx____x__x_____x__ = 1;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public _xxx_x__x_x_x____x_x_x_x()
        { }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="___xxx__x__xxxx_xxxxx_">message.</param>
        /// <param name="_xx_xx__xxxxx_x_xxx____x">password.</param>
        public _xxx_x__x_x_x____x_x_x_x(string ___xxx__x__xxxx_xxxxx_, string _xx_xx__xxxxx_x_xxx____x)
        {
            // The message parameter is stored as given; none of the helper calls below take it as
            // input.
            _xx______x___xx_x__x__xx = ___xxx__x__xxxx_xxxxx_;
            // This helper result is never stored in a field; it reaches the object only through
            // the Data1 computation at the end of the constructor.
            var _x__xxx__xxxx_x_xx__ = _xx___xxx_x_xxxxxxx_x_x_._x__x_____x____x_x_xx__x();
            ___x__x__x__xxxx_x = _xx___xxx_x_xxxxxxx_x_x_._x_x_x__x_xxx_x__x__xxx_();
            _xxx_x__x____x__x__xx__ = _xx___xxx_x_xxxxxxx_x_x_._x__xxx_x__xx___xxxx___();
            // Derives a value from the password and the Data3 array filled just above. The private
            // method and the validity check repeat this exact call, which is how they recognize
            // the same password later.
            var _garvabexxxx = _xx___xxx_x_xxxxxxx_x_x_._x_x__x_xxx_xx__x_xx_(_xx_xx__xxxxx_x_xxx____x, ___x__x__x__xxxx_x);
            // Data2 keeps a value computed from the password derivation and serves as the
            // reference for the validity check.
            _xxxx_xxxxx__xxx_x____x = _xx___xxx_x_xxxxxxx_x_x_.___x__xxx_xxx___x__xxxx(_garvabexxxx);
            // Data1 is computed from the unstored local, the password derivation and Data4, the
            // same three kinds of input that decryption passes back to the helper class.
            _xx___x__xxx____xxxx = _xx___xxx_x_xxxxxxx_x_x_.__x_xx_x_x__xxx__x_xx_x(_x__xxx__xxxx_x_xx__, _garvabexxxx, _xxx_x__x____x__x__xx__);
        }

        /// <summary>
        /// Decrypts this instance.
        /// </summary>
        /// <param name="__xx__xxxx_______xxxx">password.</param>
        /// <returns>Decrypted message.</returns>
        /// <exception cref="Exception">
        /// Password is incorrect.
        /// </exception>
        public byte[] __x_xxxxxx__x_xx_x_xx__x(string __xx__xxxx_______xxxx)
        {
            // The password is checked before anything else, so a wrong password ends in an
            // exception and never reaches the decrypting helper.
            if (!__xx___xx______x____x(__xx__xxxx_______xxxx))
            {
                throw new Exception(___xxx___xx__xx_xxx_xx__("", "\u0095î3ñ\u00A0"));
            }
            // The password derivation is recomputed here instead of being stored, so only the Data
            // arrays have to persist between encryption and decryption.
            return _xx___xxx_x_xxxxxxx_x_x_._x_x___xx__xxxxxxxx__xxx(_xx___x__xxx____xxxx, ______x___xx__x_xx_xxx_x(__xx__xxxx_______xxxx), _xxx_x__x____x__x__xx__);
        }

        /// <summary>
        /// Repeats the constructor's derivation with the stored Data3. Changing Data3 after
        /// construction would make every later check and decryption fail.
        /// </summary>
        private byte[] ______x___xx__x_xx_xxx_x(string ____x_xxxx_xxxxx_xxx___)
        {
            return _xx___xxx_x_xxxxxxx_x_x_._x_x__x_xxx_xx__x_xx_(____x_xxxx_xxxxx_xxx___, ___x__x__x__xxxx_x);
        }

        /// <summary>
        /// Determines whether the given password is valid.
        /// </summary>
        /// <param name="__x__xxx_xx_x_x__x_xxx">password.</param>
        /// <returns>True, if password was valid.</returns>
        public bool __xx___xx______x____x(string __x__xxx_xx_x_x__x_xxx)
        {
            var __xx_x_xx__x____x_x___ = _xx___xxx_x_xxxxxxx_x_x_._x_x__x_xxx_xx__x_xx_(__x__xxx_xx_x_x__x_xxx, ___x__x__x__xxxx_x);
            // SequenceEqual throws ArgumentNullException when Data2 is null, as after
            // deserializing JSON that lacks Data2. When both arrays are present, it returns true
            // only if they have the same length and the same bytes in order.
            return _xxxx_xxxxx__xxx_x____x.SequenceEqual(_xx___xxx_x_xxxxxxx_x_x_.___x__xxx_xxx___x__xxxx(__xx_x_xx__x____x_x___));
        }

        private static string ___xxx___xx__xx_xxx_xx__(string _x_xxxxxxxx__xxx_x_x_x__, string ____xx____x_x__x_xxxxx_)
        {
            // The key character is the sum of the first four characters of the second argument, so
            // that argument needs at least four characters. A shorter one raises
            // IndexOutOfRangeException.
            char _x__xxx__xxx___x__x_x = (char)(____xx____x_x__x_xxxxx_[0] + ____xx____x_x__x_xxxxx_[1] + ____xx____x_x__x_xxxxx_[2] + ____xx____x_x__x_xxxxx_[3]);
            char[] ____xx_______xxx = _x_xxxxxxxx__xxx_x_x_x__.ToCharArray();
            for (int _x__x_x____x__x__x = 0; _x__x_x____x__x__x < ____xx_______xxx.Length; _x__x_x____x__x__x++)
            {
                // Because % binds tighter than ^, each character is XORed with (key + 7·index) %
                // 255, a value from 0 to 254. For a key of 300, index 0 uses 45 and index 1 uses
                // 52.
                ____xx_______xxx[_x__x_x____x__x__x] = (char)(____xx_______xxx[_x__x_x____x__x__x] ^ (_x__xxx__xxx___x__x_x + _x__x_x____x__x__x * 7) % 255);
            }
            return new string(____xx_______xxx);
        }
    }
}
