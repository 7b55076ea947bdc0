/*
 * Holds ten search settings as an immutable record. The constructor that takes a SearchOptions
 * copies its values in, and ToSettings copies them back out into a new SearchOptions, so both
 * directions share one field mapping.
 */
namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x {
    public record CaptureExtensionUISettingsRecord{
        /// <summary>
        /// With no source object, the first four flags start as true, Option5 as false, and Mode as
        /// the enum's zero value.
        /// </summary>
        public bool Option1{get;init;}=true;
        public bool Option2{get;init;}=true;
        public bool Option3{get;init;}=true;
        public bool Option4{get;init;}=true;
        public bool Option5{get;init;}
        public WelreLio.CaptureExtension.Models.ApplicationCaptureType Mode{get;init;}
        public string Text{get;init;}="";
        public WelreLio.CaptureExtension.Models.AITopicModality Kind{get;init;}=WelreLio.CaptureExtension.Models.AITopicModality.None;
        public System.Guid FirstId{get;init;}=System.Guid.Empty;
        public System.Guid SecondId{get;init;}=System.Guid.Empty;
        /// <summary>
        /// Keeps every property default, so Text is empty, Kind is None and both Ids are
        /// Guid.Empty.
        /// </summary>
        public CaptureExtensionUISettingsRecord(){}
        /// <summary>
        /// Overwrites every default. A member added to SearchOptions must be mapped here and in
        /// ToSettings, or it is dropped on a round trip.
        /// </summary>
        public CaptureExtensionUISettingsRecord(SearchOptions settings){
            Option1=settings.__x___xx_x___x__x__;
            Option2=settings._xxxxxx__x_x__x_xxx_xx;
            Option3=settings.__xx__xxx_xx___x__x_xx_;
            Option4=settings.____x_xxxxx_x__x_x_xx__;
            Option5=settings.____x_x__xxxxx_xxxxx_;
            Mode=settings.__xxxxx_x_xxxxx___x__x_;
            Text=settings._xx_x__xx_xx_x_xx__x__;
            Kind=settings._x___x_x_xx___xx_x___xx_;
            FirstId=settings._x_____x___x__x______x_;
            SecondId=settings._xx_xx__xxxxx_xx_xxx;
        }
        /// <summary>
        /// Each property goes back to the member it was read from, so new
        /// CaptureExtensionUISettingsRecord(s).ToSettings() reproduces those ten values of s.
        /// </summary>
        public SearchOptions ToSettings()=>new SearchOptions{
            __x___xx_x___x__x__=Option1,
            _xxxxxx__x_x__x_xxx_xx=Option2,
            __xx__xxx_xx___x__x_xx_=Option3,
            ____x_xxxxx_x__x_x_xx__=Option4,
            ____x_x__xxxxx_xxxxx_=Option5,
            __xxxxx_x_xxxxx___x__x_=Mode,
            _xx_x__xx_xx_x_xx__x__=Text,
            _x___x_x_xx___xx_x___xx_=Kind,
            _x_____x___x__x______x_=FirstId,
            _xx_xx__xxxxx_xx_xxx=SecondId
        };
    }
}
