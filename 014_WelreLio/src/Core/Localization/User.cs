/*
 * Holds a user's account data, with each property annotated with a data-contract member name, and
 * builds that data from a sync user record by copying its fields across in FromSyncUser.
 */
using System;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http.Headers;
using System.Net.Cache;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Collections.Generic;
using WelreLio.Utilities;
using System.Collections.Concurrent;

namespace WelreLio.Core.Localization
{
    public sealed class User
    {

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
        /// ServicesExpiration is serialized under the name "Expiration", not under its property
        /// name.
        /// </summary>
        [DataMember(Name = "Expiration")]
        public DateTime ServicesExpiration { get; set; }

        /// <summary>
        /// LVer, LVUntil and LHCheck are serialized under the single-letter names "x", "d" and "c"
        /// rather than their property names.
        /// </summary>
        [DataMember(Name = "x")]
        public int LVer { get; set; }

        [DataMember(Name = "d")]
        public DateTime LVUntil { get; set; }

        [DataMember(Name = "c")]
        public string LHCheck { get; set; }


        [DataMember(Name = "AccountType")]
        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_x_xx____x_____xx AccountType { get; set; }

        public static User FromSyncUser(WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.UserInfo user)
        {
            User result = new User();
            // UserId.Value throws InvalidOperationException when the sync user's UserId is null,
            // so a user without an id cannot be converted.
            result.UserId = user.UserId.Value;
            result.Username = user.Username;
            result.EmailAddress = user.Email;
            result.FirstName = user.FirstName;
            result.LastName = user.LastName;
            result.AccountType = user.AccountType;
            result.LVer = user.LVer;
            result.LHCheck = user.LHCheck;
            result.LVUntil = user.LVUntil;
            result.Message = user.Message;
            result.ServicesExpiration = user.ServicesExpiration;
            // This replaces the default empty list with the source's list, so a null GroupIds on
            // the source leaves GroupIds null here.
            result.GroupIds = user.GroupIds;

            return result;
        }

        /// <summary>
        /// A newly constructed User starts with an empty GroupIds list rather than null.
        /// </summary>
        [DataMember(Name = "GroupIds")]
        public List<Guid> GroupIds { get; set; } = new List<Guid>();
    }
}
