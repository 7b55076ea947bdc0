namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Carries a single brain under the "brain" key. Create does no checks, so a null brain gives a
    /// response whose Brain is null.
    /// </summary>
    public class BrainResponse:ResponseBase<BrainResponse>
    {
        [DataMember(Name = "brain")]
        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.BrainEntity Brain { get; set; }

        public static BrainResponse Create(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.BrainEntity brain)
        {
            var response = new BrainResponse();
            response.Brain = brain;
            return response;
        }
    }
}
