using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace WelreLio
{
    /// <summary>
    /// A Google calendar.
    /// </summary>
    [DataContract]
    public sealed class GoogleCalendar
    {
        /// <summary>
        /// Optional Id.
        /// </summary>
        [DataMember(Name = "Id")]
        public string Id { get; set; }

        /// <summary>
        /// Optional Summary.
        /// </summary>
        [DataMember(Name = "Summary")]
        public string Summary { get; set; }
    }

    /// <summary>
    /// A Google API.
    /// </summary>
    [DataContract]
    public sealed class GoogleApi
    {
        /// <summary>
        /// OAuth2 Authorization Id.
        /// </summary>
        [DataMember(Name = "OAuth2AuthorizationId")]
        public Guid OAuth2AuthorizationId { get; set; }

        /// <summary>
        /// EMailAddress.
        /// </summary>
        [DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Calendars.
        /// </summary>
        [DataMember(Name = "Calendars")]
        public List<GoogleCalendar> Calendars { get; set; }
    }
}
