/*
 * Records a manifest for an exchange folder: a brain id, a state per attachment Guid and the
 * exchange format version. EnsureRequiredFiles reads that version to decide which empty files to
 * create in the given folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using DataExchangeConstants = WelreLio.Synchronization.DataExchange.DataExchangeConstants;

namespace WelreLio.DataExchange.Sync
{
	[DataContract]
	public class ExchangeManifest
	{
		[DataMember(Name="BrainId", IsRequired=true)]
		public Guid BrainId
		{
			get;
			set;
		}

		[DataMember(Name="AttachmentFileStates")]
		public Dictionary<Guid, WelreLio.Core.Model.AttachmentFileState> AttachmentFileStates
		{
			get;
			set;
		} = new Dictionary<Guid, WelreLio.Core.Model.AttachmentFileState>();

		[DataMember(Name="ExchangeFormatVersion")]
		public int ExchangeFormatVersion
		{
			get;
			set;
		}

		public void EnsureRequiredFiles(string folderPath)
		{
			// Version 0 passes both checks and gets all five files. Versions 1 to 4 get only the
			// last two, and version 5 or higher gets none.
			if (this.ExchangeFormatVersion < 1)
			{
				this.CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.ObjectsFileName));
				this.CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.LinksFileName));
				this.CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.AttachmentsFileName));
			}
			if (this.ExchangeFormatVersion < 5)
			{
				this.CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.SyncPointsFileName));
				this.CreateFileIfMissing(Path.Combine(folderPath, DataExchangeConstants.AttachmentStatesFileName));
			}
		}

		private void CreateFileIfMissing(string filePath)
		{
			if (!File.Exists(filePath))
			{
				// File.Create returns an open stream, and closing it at once releases the handle.
				// The Exists check keeps existing files from being truncated.
				File.Create(filePath).Close();
			}
		}
	}
}
