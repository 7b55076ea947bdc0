namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A single event also travels under "data", the same key the list form uses.
    /// </summary>
    public class CalendarEventResponse:ResponseBase<CalendarEventResponse >
    {
        [DataMember(Name = "data")]
        public WelreLio.Core.Entities.CalendarEvent CalendarEvent { get; set; }

        public static CalendarEventResponse Create(WelreLio.Core.Entities.CalendarEvent calendarEvent)
        {
            var response = new CalendarEventResponse();
            response.CalendarEvent = calendarEvent;
            return response;
        }
    }
}
