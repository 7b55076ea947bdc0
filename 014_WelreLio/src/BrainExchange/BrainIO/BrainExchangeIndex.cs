using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
#if NETFRAMEWORK
using WelreLio.Database;
#endif
using WelreLio.BrainExchange.Model;



namespace WelreLio.BrainExchange.BrainIO
{
	[DataContract]
	public class BrainExchangeIndex
	{
		[DataMember(Name = "AdditionalCommonSyncPointIds")]
		public List<Guid> AdditionalCommonSyncPointIds { get; set; } = new List<Guid>();

		[DataMember(Name = "BrainId")]
		public Guid BrainId { get; set; }
		
		[DataMember(Name = "CommonSyncPointId")]
		public Guid? CommonSyncPointId { get; set; }

		[DataMember(Name = "WindowCloseDateTime")]
		public DateTime WindowCloseDateTime { get; set; }
		
		[DataMember(Name = "WindowOpenDateTime")]
		public DateTime WindowOpenDateTime { get; set; }		
		
		[DataMember(Name = "NewSyncPointDateTime")]
		public DateTime NewSyncPointDateTime { get; set; }


		
		public IEnumerable<Guid> CommonSyncPointIds
		{
			get
			{
				// Add common state, if any
				if (CommonSyncPointId.HasValue) 
					yield return CommonSyncPointId.Value;
				
				// Add all additional common states
				foreach (var syncPointId in AdditionalCommonSyncPointIds)
				{
					yield return syncPointId;
				}
			}
		}
		
	}
}
