namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Singular form of LinksResponse. It also uses the "data" key, but for one link rather than a
    /// list.
    /// </summary>
    public class LinkResponse:ResponseBase<LinkResponse >
    {

        [DataMember(Name = "data")]
        public WelreLio.Core.Model.Link Link { get; set; }

        public static LinkResponse Create(WelreLio.Core.Model.Link link)
        {
            var response = new LinkResponse();
            response.Link = link;
            return response;
        }
    }
}
