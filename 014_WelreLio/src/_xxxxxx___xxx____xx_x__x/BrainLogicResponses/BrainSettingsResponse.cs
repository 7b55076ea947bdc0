namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The settings object is exposed as BrainSettings but is named "settings" on the wire, so
    /// renaming the property does not change the payload.
    /// </summary>
    public class BrainSettingsResponse:ResponseBase<BrainSettingsResponse >
    {
        [DataMember(Name = "settings")]
        public __xx___xxxx_____xxxx__x_ BrainSettings { get; set; }

        public static BrainSettingsResponse Create(__xx___xxxx_____xxxx__x_ settings)
        {
            var response = new BrainSettingsResponse();
            response.BrainSettings = settings;
            return response;
        }
    }
}
