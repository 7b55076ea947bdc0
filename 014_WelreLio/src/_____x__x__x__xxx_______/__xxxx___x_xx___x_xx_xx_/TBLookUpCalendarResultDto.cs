/*
 * Carries one calendar's Id and Summary as a serializable result. Both are strings, and neither is
 * marked required.
 */
namespace WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_
{
    [System.Runtime.Serialization.DataContract]
    public sealed class TBLookUpCalendarResultDto
    {
        [System.Runtime.Serialization.DataMember(Name = "Id")]
        public string Id { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "Summary")]
        public string Summary { get; set; }
    }
}
