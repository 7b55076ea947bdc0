namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Wraps a list of brains under the "data" key. The list passed to Create is stored as given,
    /// so a null argument leaves Data null.
    /// </summary>
    public class BrainsResponse:ResponseBase<BrainsResponse >
    {

        [DataMember(Name = "data")]
        public List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.BrainEntity> Data { get; set; }

        /// <summary>
        /// Stores the caller's list itself rather than a copy, so later changes to that list show
        /// through Data.
        /// </summary>
        public static BrainsResponse Create(List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.BrainEntity> data)
        {
            var response = new BrainsResponse();
            response.Data = data;
            return response;
        }
    }
}
