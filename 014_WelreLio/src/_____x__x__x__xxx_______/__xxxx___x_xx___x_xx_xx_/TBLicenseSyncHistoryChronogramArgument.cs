/*
 * Bundles a license version, its expiry time, a hash check string and an account type for
 * serialization under short member names. AccountType itself is ignored by the serializer. It
 * travels as an integer through AccountTypeInt, whose getter casts the enum and whose setter casts
 * any int back to the enum.
 */
namespace WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_
{
    [System.Runtime.Serialization.DataContract]
    public class TBLicenseSyncHistoryChronogramArgument
    {
        [System.Runtime.Serialization.DataMember(Name = "LVer")]
        public int LVer { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "LVUntil")]
        public System.DateTime LVUntil { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "LHCheck")]
        public string LHCheck { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "AccountTypeInt")]
        public int AccountTypeInt { get { return (int)AccountType; } set { AccountType = (__xxxx___x_x_x_xxxx__x)value; } }

        [System.Runtime.Serialization.IgnoreDataMember]
        public __xxxx___x_x_x_xxxx__x AccountType { get; set; }

        /// <summary>
        /// This is the only constructor, so code that creates the object must supply all four
        /// values. accountType reaches the serialized form through the AccountTypeInt getter.
        /// </summary>
        public TBLicenseSyncHistoryChronogramArgument(int licenseVersion, System.DateTime validUntil, string hashCheck, __xxxx___x_x_x_xxxx__x accountType)
        {
            LVer = licenseVersion;
            LVUntil = validUntil;
            LHCheck = hashCheck;
            AccountType = accountType;
        }
    }
}
