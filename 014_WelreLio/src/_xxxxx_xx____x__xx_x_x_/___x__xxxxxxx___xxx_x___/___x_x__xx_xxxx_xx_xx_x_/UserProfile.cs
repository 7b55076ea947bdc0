using System;
using System.Collections.Generic;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using System.Runtime.Serialization;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_
{
    public sealed class UserProfile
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

        [DataMember(Name = "Expiration")]
        public DateTime ServicesExpiration { get; set; }

        [DataMember(Name = "x")]
        public int LVer { get; set; }

        [DataMember(Name = "d")]
        public DateTime LVUntil { get; set; }

        [DataMember(Name = "c")]
        public string LHCheck { get; set; }

        [DataMember(Name = "AccountType")]
        public _xxx_x_xxx_xx_xx_____x__ AccountType { get; set; }

        [DataMember(Name = "GroupIds")]
        public List<Guid> GroupIds { get; set; } = new List<Guid>();
        
        public static UserProfile
            _xxx_xxxxxxxxxxx__x_x__x(WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx
                ._xxxxx__xx____xx__xxx__x user)
        {
            return new UserProfile
            {
                UserId = user.UserId.Value,
                Username = user.Username,
                EmailAddress = user.Email,
                FirstName = user.FirstName,
                LastName = user.LastName,
                AccountType = user._xx_x___xx_x_____xxx__x_,
                LVer = user.LVer,
                LHCheck = user.LHCheck,
                LVUntil = user.LVUntil,
                Message = user.Message,
                ServicesExpiration = user.ServicesExpiration,                
                GroupIds = user.GroupIds
            };
        }
    }
}
