/*
 * Serializable contracts for an OAuth calendar account, holding its authorization Guid, email
 * address and calendars, each with an Id and Summary; fixed DataMember names keep the serialized
 * keys stable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x
{
    [DataContract]
    public sealed class _xx___x_xxxx_xx__xx___
    {
        [DataMember(Name = "Id")]
        public string Id { get; set; }

        [DataMember(Name = "Summary")]
        public string Summary { get; set; }
    }

    [DataContract]
    public sealed class OAuthCalendarAccount
    {
        [DataMember(Name = "OAuth2AuthorizationId")]
        public Guid OAuth2AuthorizationId { get; set; }

        [DataMember(Name = "EmailAddress")]
        public String EmailAddress { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until assigned or filled by deserialization.
        /// </summary>
        [DataMember(Name = "Calendars")]
        public List<_xx___x_xxxx_xx__xx___> Calendars { get; set; }
    }
}
