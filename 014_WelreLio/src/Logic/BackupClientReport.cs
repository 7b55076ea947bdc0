/*
 * Data object for one client report, holding its Id, a user comment, operating system details, the
 * active user, a time stamp, the schema version and the client version. The parameterless
 * constructor leaves every member at its default for deserializers. The environment constructor
 * stamps a fresh Id, the current schema version, the UTC time and the client version string. It
 * leaves the comment, operating system and user fields for the caller to fill in.
 */
using System;
using System.Runtime.Serialization;


namespace WelreLio.Logic
{
    public sealed class BackupClientReport
    {
        /// <summary>
        /// The environment constructor writes this into ReportSchemaVersion so readers can tell
        /// which layout a report follows.
        /// </summary>
        public const int CurrentReportSchemaVersion = 1;


        [DataMember(Name = "Id")]
        public Guid Id { get; set; }


        [DataMember(Name = "UserComment")]
        public string UserComment { get; set; }


        [DataMember(Name = "OperatingSystemDescription")]
        public string OperatingSystemDescription { get; set; }


        [DataMember(Name = "OperatingSystemType")]
        public OperatingSystemType OperatingSystemType { get; set; }


        [DataMember(Name = "ActiveUserId")]
        public Guid ActiveUserId { get; set; }


        [DataMember(Name = "ReportDateTime")]
        public DateTime ReportDateTime { get; set; }


        [DataMember(Name = "ReportSchemaVersion")]
        public int ReportSchemaVersion { get; set; }


        [DataMember(Name = "ClientVersion")]
        public string ClientVersion { get; set; }


        public BackupClientReport()
        {
        }


        public BackupClientReport(ClientEnvironment clientEnvironment)
        {
            Id = Guid.NewGuid();
            ReportSchemaVersion = CurrentReportSchemaVersion;
            // UtcNow keeps report times independent of the machine's time zone.
            ReportDateTime = DateTime.UtcNow;
            ClientVersion = clientEnvironment.ClientVersion.ToString();
        }


        /// <summary>
        /// Same transform as in WelreLioParameters, with no key length check, so the key must have
        /// at least four characters.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }


        /// <summary>
        /// Computed once, when the type is initialized.
        /// </summary>
        public static readonly string ReportName = Unscramble("ÅáîñóËØÆÐ£\u0095«¥³\u0091\u009Eß\u0092sh`", "ÉhrÜ");
    }
}
