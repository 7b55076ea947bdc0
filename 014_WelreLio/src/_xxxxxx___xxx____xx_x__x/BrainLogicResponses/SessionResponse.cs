namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Holds only the session id. As a non-nullable Guid it defaults to Guid.Empty when absent.
    /// </summary>
    public sealed class SessionResponse:ResponseBase<SessionResponse>
    {
        /// <summary>
        /// The session id for the current session.
        /// </summary>
        [DataMember(Name="SessionId")]
        public System.Guid SessionId { get; set; }
    }
}
