namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Total is set apart from Ids, so it need not equal Ids.Count, for example a page of 20 ids
    /// with a Total of 150.
    /// </summary>
    public class IdListResponse:ResponseBase<IdListResponse >

    {
        public List<Guid> Ids { get; set; }
        public int Total { get; set; }

        public static IdListResponse Create(List<Guid> ids, int total)
        {
            return new IdListResponse()
            {
                Ids = ids,
                Total = total,
            };
        }
    }

}
