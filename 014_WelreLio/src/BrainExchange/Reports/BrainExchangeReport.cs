/*
 * Describes one exchange report as a record of serializable members: id, user comment, operating
 * system details, active user id, timestamp, schema version and client version. The ClientInfo
 * constructor fills only the id, schema version, timestamp and client version. The comment,
 * operating system fields and user id keep their defaults until the caller sets them.
 */
using System;
using System.Runtime.Serialization;
using WelreLio.BrainExchange.Model;
using WelreLio.Core;

namespace WelreLio.BrainExchange.Reports
{
	public sealed class BrainExchangeReport
	{
		public const int CurrentReportSchemaVersion = 1;
		/// <summary>
		/// Uses the same XOR unmasking as the other DecodeString copies: each mask is (sum of
		/// key2's first four characters + 7 × index) mod 255.
		/// </summary>
		private static String DecodeString(String encrypted, String key2)
		{
		    char key = (char)(key2[0] + key2[1] + key2[2] + key2[3]);
		    
		    char[] source = encrypted.ToCharArray();
		    for (int i = 0; i < source.Length; i++)
		        source[i] = (char)(source[i] ^ (key + i * 7) % 255);
		
		    return new string(source);
		}		
		
		public static readonly String ReportFileName = DecodeString("rfile", "nfile");
		
		[DataMember(Name = "Id")]
		public Guid Id { get; set; } 

		[DataMember(Name = "UserComment")]
		public String UserComment { get; set; }

		[DataMember(Name = "OperatingSystemDescription")]
		public String OperatingSystemDescription { get; set; }

		[DataMember(Name = "OperatingSystemType")]
		public OperatingSystemKind OperatingSystemType { get; set; }

		[DataMember(Name = "ActiveUserId")]
		public Guid ActiveUserId { get; set; }

		[DataMember(Name = "ReportDateTime")]
		public DateTime ReportDateTime { get; set; }

		[DataMember(Name = "ReportSchemaVersion")]
		public int ReportSchemaVersion { get; set; }

		[DataMember(Name = "ClientVersion")]
		public String ClientVersion { get; set; }
		
		public BrainExchangeReport() {}
		public BrainExchangeReport(ClientInfo clientInfo)
		{
			Id = Guid.NewGuid();
			// Stamping CurrentReportSchemaVersion (1) records which layout wrote the report.
			ReportSchemaVersion = CurrentReportSchemaVersion;
			// Using UtcNow keeps report times comparable across machines in different time zones.
			ReportDateTime = DateTime.UtcNow;
			ClientVersion = clientInfo.Version.ToString();
		}
	}
}
