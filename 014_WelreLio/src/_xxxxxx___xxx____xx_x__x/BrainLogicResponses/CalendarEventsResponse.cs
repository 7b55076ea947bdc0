namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Event lists share the "data" key with the other list responses, so the response type alone
    /// tells which element type is expected.
    /// </summary>
    public class CalendarEventsResponse:ResponseBase<CalendarEventsResponse >
    {

        [DataMember(Name = "data")]
        public List<WelreLio.Core.Entities.CalendarEvent> CalendarEvents { get; set; }

        /// <summary>
        /// Stores the caller's list by reference, with no copy or null check.
        /// </summary>
        public static CalendarEventsResponse Create(List<WelreLio.Core.Entities.CalendarEvent> calendarEvents)
        {
            var response = new CalendarEventsResponse();
            response.CalendarEvents = calendarEvents;
            return response;
        }
    }
}
