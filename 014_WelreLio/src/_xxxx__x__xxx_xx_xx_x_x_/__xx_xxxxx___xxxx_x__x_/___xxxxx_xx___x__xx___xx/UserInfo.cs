/*
 * Holds a user's account details for serialization under data-contract member names. FromAccount
 * copies each field of a BrainLogicResponses.UserInfo account into a new instance. Email is mapped
 * to EmailAddress, and every other value keeps its name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx
{
    public sealed class UserInfo
    {
        public static UserInfo FromAccount(WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.UserInfo account)
        {
            return new UserInfo()
            {
                UserId = account.UserId.Value,
                Username = account.Username,
                EmailAddress = account.Email,
                FirstName = account.FirstName,
                LastName = account.LastName,
                AccountType = account.AccountType,
                LVer = account.LVer,
                LHCheck = account.LHCheck,
                LVUntil = account.LVUntil,
                Message = account.Message,
                ServicesExpiration = account.ServicesExpiration,
                GroupIds = account.GroupIds
            };
        }

        [DataMember(Name = "UserId")]
        public Guid UserId { get; set; }
        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }
        [DataMember(Name = "Username")]
        public string Username { get; set; }
        [DataMember(Name = "FirstName")]
        public string FirstName { get; set; }
        [DataMember(Name = "LastName")]
        public string LastName { get; set; }
        [DataMember(Name = "Message")]
        public string Message { get; set; }
        /// <summary>
        /// Serialized under the name "Expiration" rather than the property's own name.
        /// </summary>
        [DataMember(Name = "Expiration")]
        public DateTime ServicesExpiration { get; set; }


        /// <summary>
        /// LVer, LVUntil and LHCheck serialize under the single-letter names x, d and c. Serialized
        /// data therefore uses those keys and not the property names.
        /// </summary>
        [DataMember(Name = "x")]
        public int LVer { get; set; }
        [DataMember(Name = "d")]
        public DateTime LVUntil { get; set; }
        [DataMember(Name = "c")]
        public string LHCheck { get; set; }

        [DataMember(Name = "AccountType")]
        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_x_xx____x_____xx AccountType { get; set; }

        /// <summary>
        /// Starts as an empty list for any instance created with new. FromAccount then replaces it
        /// with the account's GroupIds, which leaves it null if the account's list is null.
        /// </summary>
        [DataMember(Name = "GroupIds")]
        public List<Guid> GroupIds { get; set; } = new List<Guid>();
    }
}
