namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System.Runtime.Serialization;

    /// <summary>
    /// All members are plain settable properties with no factory. Unset strings stay null and
    /// IsAssociated stays false.
    /// </summary>
    public sealed class CalendarAssociationResponse:ResponseBase<CalendarAssociationResponse >
    {

        [DataMember(Name="IsAssociated")]
        public bool IsAssociated { get; set; }

        [DataMember(Name="EmailAddress")]
        public string EmailAddress { get; set; }

        [DataMember(Name = "CalendarName")]
        public string CalendarName { get; set; }

        [DataMember(Name = "CalendarId")]
        public string CalendarId { get; set; }
    }
}
