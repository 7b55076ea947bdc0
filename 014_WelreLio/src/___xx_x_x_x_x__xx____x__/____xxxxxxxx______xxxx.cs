using System;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using WelreLio.___xx_x_x_x_x__xx____x__._xx_xxx_____xx_;
using WelreLio.___xx_x_x_x_x__xx____x__._____xx_x__x_x__;

namespace WelreLio.___xx_x_x_x_x__xx____x__
{
    /// <summary>
    /// Identificació de l'aplicació
    /// </summary>
    public sealed class ____xxxxxxxx______xxxx
    {
        /// <summary>
        /// HMAC per a revisar l'idenfitifcador de seguretat (ApplicationCode)
        /// </summary>
        private static readonly string ApplicationCodeKey;

        /// <summary>
        /// Clau de l'algoritme
        /// </summary>
        private static readonly byte[] HmacKey;

        /// <summary>
        /// Identificador de la petició (cada petició al servidor es una sessió basada en GUIDs). 
        /// El ReplyId serà el mateix i el servidor l'emprarà per a validar.
        /// </summary>
        [JsonProperty(PropertyName = "RequestId", Required = Required.Always)]
        public Guid _x_x_xxx__x___x_x_xx_x { get; set; }

        /// <summary>
        /// VSID (identificador únic de la visita)
        /// </summary>
        [JsonProperty(PropertyName = "SessionId", Required = Required.Always)]
        public Guid ___xxx____x_xx_x_x_x { get; set; }

        /// <summary>
        /// Rota un text amb una clau simple
        /// </summary>
        /// <param name="text">Text a protegir</param>
        /// <param name="password">Password</param>
        /// <returns>Text encriptat</returns>
        private static string Unmask(string text, string password)
        {
            // Calcule el nombre secret (obligo que superi els 256 caràcters)
            char secret = (char)(
                password[0] +
                password[1] +
                password[2] +
                password[3]
                );

            // Obté la matriu de caràcters de l'string
            char[] characters = text.ToCharArray();

            // Desenmascara amb la clau secreta
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ ((secret + index * 7) % 255));
            }

            // Crea el text desmascarat
            return new string(characters);
        }

        /// <summary>
        /// Obté o estableix el valor Mac
        /// </summary>
        [JsonProperty(PropertyName = "Mac", Required = Required.Always)]
        public string _x_xxxx________xxx_x__x_ { get; set; }

        /// <summary>
        /// Identificador de la màquina
        /// </summary>
        [JsonProperty(PropertyName = "MachineId", Required = Required.Always)]
        public Guid __x__x______x_xxxxxxx___ { get; set; }

        /// <summary>
        /// Versió de l'aplicació
        /// </summary>
        [JsonProperty(PropertyName = "ApplicationVersion", Required = Required.Always)]
        public string __x__xx_x_xx_________xxx
        {
            get
            {
                return ____xx__x__xx_x_xxx_x_.ToString();
            }
            set
            {
                ____xx__x__xx_x_xxx_x_ = Version.Parse(value);
            }
        }

        /// <summary>
        /// Versió de l'aplicació
        /// </summary>
        [JsonIgnore]
        public Version ____xx__x__xx_x_xxx_x_ { get; private set; }

        /// <summary>
        /// Tipus del so operatiu
        /// </summary>
        [JsonProperty(PropertyName = "OsType", Required = Required.Always)]
        public WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.___x_x_xxx____xxx__x_xx _xx____xx_xx_xx_x______x { get; set; }

        /// <summary>
        /// Versió del sistema operatiu
        /// </summary>
        [JsonProperty(PropertyName = "OsVersion", Required = Required.Always)]
        public string _x_xxx_xxxxx__xx___x_xxx
        {
            get
            {
                return ____x___x_xxxx__x__xxx.ToString();
            }
            set
            {
                ____x___x_xxxx__x__xxx = Version.Parse(value);
            }
        }

        /// <summary>
        /// Versió del so
        /// </summary>
        [JsonIgnore]
        public Version ____x___x_xxxx__x__xxx { get; private set; }

        /// <summary>
        /// Descripció del sistema operatiu
        /// </summary>
        [JsonProperty(PropertyName = "OsDescription", Required = Required.Always)]
        public string _xx__x__xxxxxxx___x_xx__ { get; set; }

        /// <summary>
        /// Constructor estàtic
        /// </summary>
        static ____xxxxxxxx______xxxx()
        {
            // Calcula la clau d'autenticació
            ApplicationCodeKey = ____xxxxxxxx______xxxx.Unmask("", "çi{j\\)÷Dw91");

            // Construeix el codi anti abús
            StringBuilder builder = new StringBuilder(ApplicationCodeKey);
            int position = 0;
            string separators = ____xxxxxxxx______xxxx.Unmask("", "¥\u007F\u0012Uä½");
            for (int number = 5425; number > 4000; number -= 329)
            {
                builder.Append(number.ToString());
                builder.Append(separators[position]);
                ++position;
            }

            // Construeix la clau secreta
            HmacKey = Encoding.UTF8.GetBytes(builder.ToString());
        }

        /// <summary>
        /// Obté el signature codificat
        /// </summary>
        /// <param name="requestId">Identificador de petició</param>
        /// <param name="sessionId">Identificador de sessió</param>
        /// <param name="requestUri">Url de la petició</param>
        /// <param name="date">Data</param>
        /// <param name="content">Dades complementaries a aquesta (serien el post)</param>
        /// <returns>MAC per a validar la sessió</returns>
        public static string _x_xx_xx__xxx____x_xxxx(Guid requestId, string sessionId, Uri requestUri, DateTimeOffset date, string content)
        {
            using (HMACSHA256 hmac = new HMACSHA256(____xxxxxxxx______xxxx.HmacKey))
            {
                string message = requestId.ToString() + sessionId + requestUri.AbsolutePath + date.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + content;

                // Normalitza a minúscules (totes)
                message = message.ToLower(System.Globalization.CultureInfo.InvariantCulture);

                // Calcula el signatura codificat
                byte[] messageBytes = Encoding.UTF8.GetBytes(message);
                return BitConverter.ToString(hmac.ComputeHash(messageBytes)).Replace(____xxxxxxxx______xxxx.Unmask("1", ""), "").ToLower(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Obté el codi de seguretat
        /// </summary>
        /// <param name="mac">Identificador de la màquina (Mac)</param>
        /// <returns>AppCode</returns>
        public static string ___xxxx_xx___x_xxx(string mac)
        {
            return _x_x_xxxxxxxx___x_xxxxx._x__xx_x__x_xx_x_____x_x(mac, ____xxxxxxxx______xxxx.ApplicationCodeKey);
        }

        /// <summary>
        /// Crea una petició nova a partir de les dades
        /// </summary>
        /// <param name="context">Contexte de dades</param>
        /// <param name="machineId">Identificador de la màquina</param>
        /// <param name="requestUri">Uri per a signar</param>
        /// <param name="threadId">Identificador de thread de l'aplicació</param>
        /// <param name="date">Data en la que crea la identificació</param>
        /// <param name="content">Dades adicionals (normalment el Content/Post)</param>
        public static string _xxx_xx__x_xx__xxxxxxxx(_xxx__xx_x_xxx_x__xxx_x_ context, string machineId, Uri requestUri, Guid threadId, DateTimeOffset date, string content)
        {
            // Crea el seqüenciador
            Guid requestId = Guid.NewGuid();

            // Codifica el signatura
            string signature = ____xxxxxxxx______xxxx._x_xx_xx__xxx____x_xxxx(requestId, machineId, requestUri, date, content);

            // Construeix la informació
            string serialized = JsonConvert.SerializeObject(new ____xxxxxxxx______xxxx
            {
                _x_x_xxx__x___x_x_xx_x = requestId,
                ___xxx____x_xx_x_x_x = threadId,
                _x_xxxx________xxx_x__x_ = signature,

                __x__x______x_xxxxxxx___ = context._xxx_xx_x_xxx__xx_x_xx_x,
                ____xx__x__xx_x_xxx_x_ = context._xx_xx__x_xx__x_x_x__x_x,
                _xx____xx_xx_xx_x______x = context._x_xx__xx____x_xx_xx____,
                ____x___x_xxxx__x__xxx = context.___x_xx____x__x_xxx_x_xx,
                _xx__x__xxxxxxx___x_xx__ = context._xx_x_xx__x_xx_xxx_x___x

            });

            return _x_x_xxxxxxxx___x_xxxxx._xx__xx_x___x__xx__xxx_x(serialized, ____xxxxxxxx______xxxx.ApplicationCodeKey);
        }
    }
}
