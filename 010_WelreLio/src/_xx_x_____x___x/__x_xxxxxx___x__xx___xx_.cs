/*
 * Serializes a brain id and a map of Guid to Int32 access values under the contract names BrainId
 * and BrainAccess. An Int32 and a Guid are kept out of the contract and can be written only
 * through their setter methods.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using WelreLio._____x__x__x__xxx_______;

namespace WelreLio._xx_x_____x___x
{
    [DataContract]
    public sealed class __x_xxxxxx___x__xx___xx_
    {
        [DataMember(Name = "BrainId")]
        public Guid BrainId { get; set; }

        /// <summary>
        /// Uses the same four-char-seed XOR as its sibling methods, with (seed + 7i) % 255 as the
        /// mask for char i.
        /// </summary>
        static String Decode(String text, String key)
        {
            var seed = (Char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = (Char)(array[i] ^ (seed + i * 7) % 255);
            }
            return new String(array);
        }

        /// <summary>
        /// Ignored by the serializer, so this value does not survive a round trip and must be set
        /// again after deserialization.
        /// </summary>
        [IgnoreDataMember]
        public Int32 _x__x_x_xx___xx_x_x_xxx
        {
            get;
            private set;
        }
        public void __xxx_x__x__xxxx_x_xx_xx(Int32 value)
        {
            _x__x_x_xx___xx_x_x_xxx = value;
        }

        [IgnoreDataMember]
        public Guid ___x_xxx___x__xx__xx_xxx
        {
            get;
            private set;
        }
        public void ____xxx_x___x_xx_xxxx___(Guid value
            )
        {
            ___x_xxx___x__xx__xx_xxx = value;
        }

        /// <summary>
        /// The initializer makes it empty on normal construction. DataContractSerializer does not
        /// run initializers, so a deserialized object can hold null here when the data lacks
        /// BrainAccess.
        /// </summary>
        [DataMember(Name = "BrainAccess")]
        public Dictionary<Guid, Int32> BrainAccess { get; set; } = new Dictionary<Guid, Int32>();


        public static readonly String ____x___xx_x__x_xxx_x_ =
            Decode("", "øo|]\u0017±\u000Fg<¦");
    }
}
