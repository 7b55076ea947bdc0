/*
 * Holds a data-contract record of an int LVer, a DateTime LVUntil, a string LHCheck and an
 * AccountType, all set by the single constructor. The account type goes into the contract as its
 * integer value through AccountTypeInt, and the enum property itself is left out of it.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using WelreLio.Core.Model;

namespace WelreLio.Data.Model
{
    [DataContract]
    public class LicenseDatum
    {

        public LicenseDatum(int lVer, DateTime lVUntil, string lHCheck, AccountType accountType)
        {
            LVer = lVer;
            LVUntil = lVUntil;
            LHCheck = lHCheck;
            this.AccountType = accountType;
        }

        [DataMember(Name = "LVer")]
        public int LVer { get; set; }

        [DataMember(Name = "LVUntil")]
        public DateTime LVUntil { get; set; }

        [DataMember(Name = "LHCheck")]
        public string LHCheck { get; set; }

        /// <summary>
        /// Casts in both directions with no range check, so an integer that matches no AccountType
        /// member is still accepted and read back unchanged.
        /// </summary>
        [DataMember(Name = "AccountTypeInt")]
        public int AccountTypeInt
        {
            get
            {
                return (int)AccountType;
            }
            set
            {
                AccountType = (AccountType)value;        
            }
        }

        [IgnoreDataMember]
        public AccountType AccountType { get; set; }
    }
}
