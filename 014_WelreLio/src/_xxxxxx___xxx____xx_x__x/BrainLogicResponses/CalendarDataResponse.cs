namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System.Collections.Generic;

    /// <summary>
    /// Items carries no DataMember name, unlike the sibling responses, so its serialized name
    /// follows the serializer's default for the property.
    /// </summary>
    public class CalendarDataResponse:ResponseBase<CalendarDataResponse >
    {
        public List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x__xxxxx_xx__x__x_x___> Items  { get; set; }

        /// <summary>
        /// Keeps the passed list by reference, and a null argument leaves Items null.
        /// </summary>
        public static CalendarDataResponse Create(List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x__xxxxx_xx__x__x_x___> items)
        {
            var response = new CalendarDataResponse();
            response.Items  = items;
            return response;
        }
    }
}
