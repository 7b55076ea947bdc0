namespace WelreLio._xxxxxx___xxx____xx_x__x.__xx___x____x__xx_xxx__
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The settings object is exposed as BrainSettings but is named "settings" on the wire, so
    /// renaming the property does not change the payload.
    /// </summary>
    public class BrainSettingsResponse:__x__x___x___xxx___xxxx<BrainSettingsResponse >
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
