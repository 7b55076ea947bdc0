/*
 * Describes one error report: its identity, schema version, UTC timestamp, client version,
 * operating system details, active user and user comment. The client constructor fills in
 * identity, schema version, timestamp and client version. Every other property stays at its
 * default until the caller sets it.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio.DataExchange.Diagnostics
{
	public sealed class ErrorReport
	{
		public const int CurrentSchemaVersion = 1;

		[DataMember(Name="Id")]
		public Guid Id
		{
			get;
			set;
		}

		[DataMember(Name="UserComment")]
		public string UserComment
		{
			get;
			set;
		}

		[DataMember(Name="OperatingSystemDescription")]
		public string OperatingSystemDescription
		{
			get;
			set;
		}

		[DataMember(Name="OperatingSystemType")]
		public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.OsType OperatingSystemType
		{
			get;
			set;
		}

		[DataMember(Name="ActiveUserId")]
		public Guid ActiveUserId
		{
			get;
			set;
		}

		[DataMember(Name="ReportDateTime")]
		public DateTime ReportDateTime
		{
			get;
			set;
		}

		[DataMember(Name="ReportSchemaVersion")]
		public int ReportSchemaVersion
		{
			get;
			set;
		}

		[DataMember(Name="ClientVersion")]
		public string ClientVersion
		{
			get;
			set;
		}

		public static readonly string ReportKey = ErrorReport.Decode("", "l0\u001E´ð°Ot©Â");

		private static string Decode(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		/// <summary>
		/// Leaves all properties at their type defaults, with nothing generated.
		/// </summary>
		public ErrorReport()
		{
		}

		public ErrorReport(_xxx_x__xxx________xxx_x client)
		{
			// Each report gets a new random Guid. ReportSchemaVersion is given the same value as
			// CurrentSchemaVersion, and the timestamp is taken in UTC.
			this.Id = Guid.NewGuid();
			this.ReportSchemaVersion = 1;
			this.ReportDateTime = DateTime.UtcNow;
			this.ClientVersion = client._x___xxx_xx_x_xx_x_x____.ToString();
		}
	}
}
