namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Notes has only a getter, so after Create the text can change only through SetNotes.
    /// </summary>
    public class NoteResponse:ResponseBase<NoteResponse >
    {
        private string notes;
        private WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____ noteType;

        public static NoteResponse Create(string notes, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____ noteType)
        {
            var response = new NoteResponse();
            response.notes = notes;
            response.noteType = noteType;
            return response;
        }

        [DataMember(Name = "notes")]
        public string Notes
        {
            get
            {
                // When this check holds for the stored text, callers get an empty string instead
                // of the stored value. A null stored value therefore never surfaces here whenever
                // the check treats null as matching.
                if (WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx.IsNullOrWhiteSpace(notes))
                {
                    return "";
                }
                return notes;
            }
        }

        [DataMember(Name = "noteType")]
        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____ NoteType => noteType;

        /// <summary>
        /// Replaces the stored text directly. The Notes getter still applies its check on every
        /// read.
        /// </summary>
        public void SetNotes(string value)
        {
            notes = value;
        }
    }
}
