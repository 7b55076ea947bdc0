namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    public abstract class AttachmentCommand : _xxxx_xxx_x_xx_x_xxxx_
    {
        /// <inheritdoc />
        public override bool CanExecute(CommandContext parameter)
        {
            return ________x__x_x_x_xx__x_.IsThoughtSelected;
        }

        /// <summary>
        /// This is true when the lookup for the selected thought's Id, with both flags false,
        /// returns an Item collection with at least one element. Each read repeats the lookup.
        /// </summary>
        protected bool HasAttachments
            => ________x__x_x_x_xx__x_.ActiveBrain._xxx_x__x_x_xxxx_xx__xx_(________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____.Id, ________x__x_x_x_xx__x_._x__x__x_xx__x_x__x____._____xxxxxx__x_____xx_x, false, false).Item.Count > 0;

        /// <summary>
        /// This is the same XOR routine as in the derived commands, kept private here for the
        /// prefixes and the logger name.
        /// </summary>
        private static string Decode(string value, string key) {
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] =
                    (char)(chars[i] ^
                           (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        ///   Normalizes the specified URL.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns>A normalized URL.</returns>
        public static string NormalizeUrl(string url)
        {
            // Two steps run in order. A prefix is added if the first check matches, and then a
            // second prefix is added if the result fails the second check, so a URL can gain both
            // prefixes, one of them or neither.
            if (WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x._x____xx_x____xxx_x__x_(url))
            {
                url = Decode("â÷ôÈßÝ\u0083", "") + url;
            }

            if (!WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x._xxxx_x___x_xxx_x__x___(url, false))
            {
                url = Decode("DGN1r`y", "N;|&£") + url;
            }

            return url;
        }

        /// <summary>
        /// A single logger is created when the class is initialized and shared by every derived
        /// command through AttachmentCommand.Logger.
        /// </summary>
        protected static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Logger = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(
            Decode("ùÜÞ\u0080»±¾°Ë¨\u0096\u0089i}\u007Fg0fC^W &+%s(\u0002\u001C\u0012ÔèËíèÆØßÙÓ\u0087¹\u00A0º\u0081\u0081\u009D\u0092\u0090rN{vOH^S", "\u0016{ä7¡"));
    }
}
