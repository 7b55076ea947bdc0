namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System.Runtime.Serialization;

    public class LinksResponse:ResponseBase<LinksResponse >
    {
        [DataMember(Name = "data")]
        public System.Collections.Generic.List<WelreLio.Core.Model.Link> Links { get; set; }

        /// <summary>
        /// Leaves Links null, so consumers must handle a null list as well as an empty one.
        /// </summary>
        public LinksResponse()
        {
        }

        /// <summary>
        /// Wraps one link in a new one-element list. A null link still yields a list of count 1
        /// holding null.
        /// </summary>
        public LinksResponse(WelreLio.Core.Model.Link link)
        {
            Links = new System.Collections.Generic.List<WelreLio.Core.Model.Link>();
            Links.Add(link);
        }

        /// <summary>
        /// Stores the given list by reference and does not copy it.
        /// </summary>
        public static LinksResponse Create(System.Collections.Generic.List<WelreLio.Core.Model.Link> links)
        {
            var response = new LinksResponse();
            response.Links = links;
            return response;
        }

        /// <summary>
        /// Same as the single-link constructor, so it always produces a fresh list.
        /// </summary>
        public static LinksResponse Create(WelreLio.Core.Model.Link link)
        {
            return new LinksResponse(link);
        }
    }
}
