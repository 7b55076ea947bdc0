namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Id is a non-nullable Guid, so a missing "id" reads as Guid.Empty rather than null.
    /// </summary>
    public class IdResponse:ResponseBase<IdResponse >
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }
        [DataMember(Name = "new")]
        public bool IsNew { get; set; }

        public static IdResponse Create(Guid id, bool isNew)
        {
            var response = new IdResponse();
            response.Id = id;
            response.IsNew = isNew;
            return response;
        }
    }
}
