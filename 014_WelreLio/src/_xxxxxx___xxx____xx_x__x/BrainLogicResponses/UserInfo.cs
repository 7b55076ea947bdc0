namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Factory covers user details, licence fields, account type and groups. FailureReason and
    /// SessionId are not set by Create and keep their defaults, 0 and null.
    /// </summary>
    public class UserInfo : ResponseBase<UserInfo>
    {

        [DataMember(Name = "UserId")]
        public Guid? UserId { get; set; }

        [DataMember(Name="Email")]
        public string Email { get; set; }

        [DataMember(Name="Username")]
        public string Username { get; set; }

        [DataMember(Name="FirstName")]
        public string FirstName { get; set; }

        [DataMember(Name="LastName")]
        public string LastName { get; set; }

        [DataMember(Name = "Message")]
        public string Message { get; set; }

        [DataMember(Name="Expiration")]
        public DateTime ServicesExpiration { get; set; }

        [DataMember(Name = "sid")]
        public Guid? SessionId { get; set; }

        /// <summary>
        /// The licence fields use the short wire names "x", "d" and "c", so these keys must stay as
        /// they are for payloads to match.
        /// </summary>
        [DataMember(Name = "x")]
        public int LVer { get; set; }
        [DataMember(Name = "d")]
        public DateTime LVUntil { get; set; }
        [DataMember(Name = "c")]
        public string LHCheck { get; set; }

        /// <summary>
        /// Only the int is named as a data member. The enum property below is a view over it, so
        /// the wire value is always the number.
        /// </summary>
        [DataMember(Name = "AccountType")]
        public int AccountTypeInt { get; set; }

        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_x_xx____x_____xx AccountType
        {
            // The cast does not check the value, so an int outside the enum's defined members
            // passes through unchanged.
            get { return (WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_x_xx____x_____xx)AccountTypeInt; }
            set { AccountTypeInt = (int)value; }
        }

        [DataMember(Name = "FailureReason")]
        public int FailureReasonInt { get; set; }

        public _____xxxxx_x_x_x_xx_x_x FailureReason
        {
            // Unchecked cast, as with AccountType. For example, FailureReasonInt 0 maps to
            // whatever enum member has value 0.
            get { return (_____xxxxx_x_x_x_xx_x_x)FailureReasonInt; }
            set { FailureReasonInt = (int)value; }
        }

        public bool LicenseProblem { get; set; }

        public bool UseOfflineLock { get; set; }

        /// <summary>
        /// Starts as an empty list, but Create replaces it with its argument, so a null argument
        /// makes GroupIds null.
        /// </summary>
        [DataMember(Name = "GroupIds")]
        public List<Guid> GroupIds { get; set; } = new List<Guid>();

        /// <summary>
        /// UserId is nullable on the type, yet this factory always sets a value.
        /// </summary>
        public static UserInfo Create(Guid userId, string email, string username, string firstName, string lastName, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x_x_x_xx____x_____xx accountType, bool licenseProblem, bool useOfflineLock, int licenseVersion, System.DateTime licenseValidUntil, string licenseHardwareCheck, System.DateTime servicesExpiration, string message, System.Collections.Generic.List<System.Guid> groupIds)
        {
            var userInfo = new UserInfo();
            userInfo.UserId = userId;
            userInfo.Email = email;
            userInfo.Username = username;
            userInfo.FirstName = firstName;
            userInfo.LastName = lastName;
            userInfo.LVer = licenseVersion;
            userInfo.LVUntil = licenseValidUntil;
            userInfo.LHCheck = licenseHardwareCheck;
            userInfo.ServicesExpiration = servicesExpiration;
            userInfo.AccountType = accountType;
            userInfo.LicenseProblem = licenseProblem;
            userInfo.UseOfflineLock = useOfflineLock;
            userInfo.Message = message;
            userInfo.GroupIds = groupIds;
            return userInfo;
        }
    }
}
