using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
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
	public class BrainExchangeManifest
	{
	    public void CreateMissingLegacyFiles( string folderPath )
	    {
	        // Create empty format version 0 files, if they do not exist
	        if (ExchangeFormatVersion < 1)
	        {
	            CreateIfNotExistsEmpty(Path.Combine(folderPath, BrainExchangeConstants.Version0FileName1));
	            CreateIfNotExistsEmpty(Path.Combine(folderPath, BrainExchangeConstants.Version0FileName2));
	            CreateIfNotExistsEmpty(Path.Combine(folderPath, BrainExchangeConstants.Version0FileName3));
	        }  
	        
	        // Create empty format version 4 files, if they do not exist
	        if (ExchangeFormatVersion < 5)
	        {
	            CreateIfNotExistsEmpty(Path.Combine(folderPath, BrainExchangeConstants.Version4FileName1));
	            CreateIfNotExistsEmpty(Path.Combine(folderPath, BrainExchangeConstants.Version4FileName2));
	        }
	    }	
	    
		private void CreateIfNotExistsEmpty(String filePath)
		{
			if (!File.Exists(filePath))
			{
				File.Create(filePath).Close();
			}
		}
		[DataMember(Name = "AttachmentFileStates")]
		public Dictionary<Guid, AttachmentFileState> AttachmentFileStates { get; set; } = new Dictionary<Guid, AttachmentFileState>();

		[DataMember(Name = "BrainId", IsRequired =true)]
		public Guid BrainId { get; set; }
		
		[DataMember(Name = "ExchangeFormatVersion")]
		public Int32 ExchangeFormatVersion { get; set; }
		
	}
}
