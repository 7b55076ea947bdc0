/*
 * Groups the calendars found for one OAuth2 authorization together with the account's email
 * address. Calendars is not initialized here, so it stays null until it is assigned.
 */
namespace WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_
{
    [System.Runtime.Serialization.DataContract]
    public sealed class TBLookUpUserCalendarGroupsResultDto
    {
        [System.Runtime.Serialization.DataMember(Name = "OAuth2AuthorizationId")]
        public System.Guid OAuth2AuthorizationId { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "EmailAddress")]
        public string EmailAddress { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "Calendars")]
        public System.Collections.Generic.List<TBLookUpCalendarResultDto> Calendars { get; set; }
    }
}
