using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio._x_xxx_xx____x__x__x__x_xx;

namespace WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__
{
    /// <summary>
    /// Represents user account information.
    /// </summary>
    public sealed class AccountInfo
    {
        /// <summary>
        /// Gets or sets the account's identifier.
        /// </summary>
        /// <value>The user id.</value>
        [System.Runtime.Serialization.DataMember(Name = "UserId")]
        public Guid UserId { get; set; }

        /// <summary>
        /// Gets or sets the account's login email.
        /// </summary>
        /// <value>The login email.</value>
        [System.Runtime.Serialization.DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the account's username.
        /// </summary>
        /// <value>The username.</value>
        [System.Runtime.Serialization.DataMember(Name = "Username")]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the account holder's first name.
        /// </summary>
        /// <value>The first name.</value>
        [System.Runtime.Serialization.DataMember(Name = "FirstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the account holder's last name.
        /// </summary>
        /// <value>The last name.</value>
        [System.Runtime.Serialization.DataMember(Name = "LastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the user's message.
        /// </summary>
        /// <value>The message.</value>
        [System.Runtime.Serialization.DataMember(Name = "Message")]
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the services expiration.
        /// </summary>
        /// <value>The services expiration.</value>
        [System.Runtime.Serialization.DataMember(Name = "Expiration")]
        public DateTime ServicesExpiration { get; set; }

        /// <summary>
        /// Gets or sets the L ver.
        /// </summary>
        /// <value>The L ver.</value>
        [System.Runtime.Serialization.DataMember(Name = "x")]
        public int LVer { get; set; }

        /// <summary>
        /// Gets or sets the L V until.
        /// </summary>
        /// <value>The L V until.</value>
        [System.Runtime.Serialization.DataMember(Name = "d")]
        public DateTime LVUntil { get; set; }

        /// <summary>
        /// Gets or sets the L H check.
        /// </summary>
        /// <value>The L H check.</value>
        [System.Runtime.Serialization.DataMember(Name = "c")]
        public string LHCheck { get; set; }

        /// <summary>
        /// Gets or sets the type of the account.
        /// </summary>
        /// <value>The type of the account.</value>
        [System.Runtime.Serialization.DataMember(Name = "AccountType")]
        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_x_xx____x_____xx AccountType { get; set; }

        /// <summary>
        /// Creates the specified account info.
        /// </summary>
        /// <param name="accountInfo">The account info.</param>
        /// <returns></returns>
        public static AccountInfo Create(WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.UserInfo accountInfo)
        {
            return new AccountInfo()
            {
                UserId = accountInfo.UserId.Value,
                Username = accountInfo.Username,
                EmailAddress = accountInfo.Email,
                FirstName = accountInfo.FirstName,
                LastName = accountInfo.LastName,
                AccountType = accountInfo.AccountType,
                LVer = accountInfo.LVer,
                LHCheck = accountInfo.LHCheck,
                LVUntil = accountInfo.LVUntil,
                Message = accountInfo.Message,
                ServicesExpiration = accountInfo.ServicesExpiration,
                GroupIds = accountInfo.GroupIds
            };
        }

        /// <summary>
        /// Gets or sets the group ids. These really shouldn't be here
        /// as they are hard to get from IAccountManager and they are
        /// always related to a brain unless this account data object is being passed
        /// to a GetBrain/DownloadBrain function.
        /// </summary>
        /// <value>The group ids.</value>
        [DataMember(Name = "GroupIds")]
        public List<Guid> GroupIds { get; set; } = new List<Guid>();
    }
}
