using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
#if NETFRAMEWORK
using WelreLio.Database;
#endif


namespace WelreLio.BrainExchange.BrainIO
{
	internal sealed class SyncPointInfo
	{
		public Guid SyncPointId { get; }
		public DateTime CreatedDateTime { get; }
		public DateTime? ClosedDateTime { get; }
		public SyncPointInfo(
			Guid syncPointId,
			DateTime createdDateTime,
			DateTime? closedDateTime
		) {
			SyncPointId = syncPointId;
			CreatedDateTime = createdDateTime;
			ClosedDateTime = closedDateTime;
		}
	}
}
