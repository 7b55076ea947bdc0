namespace WelreLio._xxxxxx___xxx____xx_x__x.__xx___x____x__xx_xxx__
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Holds only the session id. As a non-nullable Guid it defaults to Guid.Empty when absent.
    /// </summary>
    public sealed class SessionResponse:__x__x___x___xxx___xxxx<SessionResponse>
    {
        /// <summary>
        /// The session id for the current session.
        /// </summary>
        [DataMember(Name="SessionId")]
        public System.Guid SessionId { get; set; }
    }
}
