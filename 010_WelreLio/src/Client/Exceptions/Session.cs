using System;

namespace WelreLio.Client.Exceptions
{
    /// <summary>
    /// Connection session
    /// </summary>
    public struct Session
    {
        /// <summary>
        /// Empty session
        /// </summary>
        public static Session Empty => new ();
        /// <summary>
        /// Copy marked as valid
        /// </summary>
        public Session AsValid() => new ()
        {
            LocalhostPort = LocalhostPort,
            BmpPort = BmpPort,
            RemotePort = RemotePort,
            Token = Token,
            IsValid = true
        };

        /// <summary>
        /// Localhost port
        /// </summary>
        public int LocalhostPort { get; private set; }
        /// <summary>
        /// Bmp port
        /// </summary>
        public int BmpPort { get; private set; }
        /// <summary>
        /// Remote port
        /// </summary>
        public int RemotePort { get; private set; }
        /// <summary>
        /// Session Token
        /// </summary>
        public Guid Token { get; private set; }

        /// <summary>
        /// Is valid
        /// </summary>
        public bool IsValid { get; private set; }

        /// <summary>
        /// New session
        /// </summary>
        /// <param name="localhostPort"></param>
        /// <param name="bmpPort"></param>
        /// <param name="remotePort"></param>
        public Session(int localhostPort, int bmpPort, int remotePort)
        {
            LocalhostPort = localhostPort;
            BmpPort = bmpPort;
            RemotePort = remotePort;
            IsValid = true;
        }


        /// <summary>
        /// Token
        /// </summary>
        /// <param name="token"></param>
        public Session(Guid token)
        {
            Token = token;
            LocalhostPort = 1;
            BmpPort = 1;
            RemotePort = 1;
            IsValid = true;
        }
        /// <summary>
        /// ==
        /// </summary>
        /// <param name="other"></param>
        public bool SameAs(Session other) => IsValid == other.IsValid && BmpPort == other.BmpPort && RemotePort == other.RemotePort && LocalhostPort == other.LocalhostPort && Token == other.Token;
        /// <summary>
        /// Previous remote port
        /// </summary>
        public Session PreviousRemotePort => new (LocalhostPort, BmpPort, RemotePort - 1);
        /// <summary>
        /// Next remote port
        /// </summary>
        public Session NextRemotePort => new (LocalhostPort, BmpPort, RemotePort + 1);
        /// <summary>
        /// Previous bmp port
        /// </summary>
        public Session PreviousBmpPort => new (LocalhostPort, BmpPort - 1, RemotePort);
        /// <summary>
        /// Next bmp port
        /// </summary>
        public Session NextBmpPort => new (LocalhostPort, BmpPort + 1, RemotePort);
        /// <summary>
        /// ToString
        /// </summary>
        public override string ToString() => IsValid.ToString() + Unmask("{ODP", "\u009A8î\u0099nP") + LocalhostPort.ToString() + Unmask("¥°", "ZëÂ\u0080\u001BnB") + BmpPort.ToString() + Unmask("·\u0082", "E\"\u0082±v\u0087'ÏgM") + RemotePort.ToString() + Unmask("nz|", "«˜¡£øØ") + Token.ToString();

        private static string Unmask(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }
}
