using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;

namespace WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_
{
    public sealed class UserProfile
    {
        #region Fields

        /// <summary>
        /// Gets the user's unique id.
        /// </summary>
        /// <value>The user identifier.</value>
        [DataMember(Name = "UserId")]
        public Guid UserId { get; set; }

        /// <summary>
        /// Gets the email address.
        /// </summary>
        /// <value>The email address.</value>
        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets the username.
        /// </summary>
        /// <value>The username.</value>
        [DataMember(Name = "Username")]
        public string Username { get; set; }

        /// <summary>
        /// Gets the first name.
        /// </summary>
        /// <value>The first name.</value>
        [DataMember(Name = "FirstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets the last name.
        /// </summary>
        /// <value>The last name.</value>
        [DataMember(Name = "LastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>The message.</value>
        [DataMember(Name = "Message")]
        public string Message { get; set; }

        /// <summary>
        /// Gets the services expiration date.
        /// </summary>
        /// <value>The services expiration date.</value>
        [DataMember(Name = "Expiration")]
        public DateTime ServicesExpiration { get; set; }

        /// <summary>
        /// Gets the l version.
        /// </summary>
        /// <value>The l version.</value>
        [DataMember(Name = "x")]
        public int LVer { get; set; }

        /// <summary>
        /// Gets the l until.
        /// </summary>
        /// <value>The l until.</value>
        [DataMember(Name = "d")]
        public DateTime LVUntil { get; set; }

        /// <summary>
        /// Gets the l h check.
        /// </summary>
        /// <value>The l h check.</value>
        [DataMember(Name = "c")]
        public string LHCheck { get; set; }

        /// <summary>
        /// Gets the type of the account.
        /// </summary>
        /// <value>The type of the account.</value>
        [DataMember(Name = "AccountType")]
        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_x_xx____x_____xx AccountType { get; set; }

        /// <summary>
        /// Gets the group ids.
        /// </summary>
        /// <value>The group ids.</value>
        [DataMember(Name = "GroupIds")]
        public List<Guid> GroupIds { get; set; } = new List<Guid>();
        #endregion Fields

        #region Methods

        /// <summary>
        /// Froms the model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>The user profile.</returns>
        public static UserProfile FromModel(WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.UserInfo model)
        {
            return new UserProfile()
            {
                UserId = model.UserId.Value,
                Username = model.Username,
                EmailAddress = model.Email,
                FirstName = model.FirstName,
                LastName = model.LastName,
                AccountType = model.AccountType,
                LVer = model.LVer,
                LHCheck = model.LHCheck,
                LVUntil = model.LVUntil,
                Message = model.Message,
                ServicesExpiration = model.ServicesExpiration,
                GroupIds = model.GroupIds,
            };
        }

        #endregion Methods
    }
}
