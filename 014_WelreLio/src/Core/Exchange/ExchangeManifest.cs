/*
 * Records which brain an exchange folder belongs to, the exchange format version it was written
 * with, and a state for each attachment keyed by Guid. EnsureLegacyFiles brings folders from older
 * formats up to the current file set by creating empty files for the data files those formats
 * lacked.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using WelreLio.Core.Model;

namespace WelreLio.Core.Exchange;

[DataContract]
public class ExchangeManifest
{
	[DataMember(Name = "BrainId", IsRequired = true)]
	public Guid BrainId { get; set; }

	[DataMember(Name = "ExchangeFormatVersion")]
	public int ExchangeFormatVersion { get; set; }

	public void EnsureLegacyFiles(string folder)
	{
		// The checks are cumulative: a version 0 folder gets all five files, while versions 1 to 4
		// only get the attribute and extra data files.
		if (ExchangeFormatVersion < 1)
		{
			EnsureFileExists(Path.Combine(folder, ExchangeConstants.BaseDataFileName));
			EnsureFileExists(Path.Combine(folder, ExchangeConstants.LinkDataFileName));
			EnsureFileExists(Path.Combine(folder, ExchangeConstants.EntryDataFileName));
		}
		if (ExchangeFormatVersion < 5)
		{
			EnsureFileExists(Path.Combine(folder, ExchangeConstants.AttributeDataFileName));
			EnsureFileExists(Path.Combine(folder, ExchangeConstants.ExtraDataFileName));
		}
	}

	private void EnsureFileExists(string path)
	{
		// Existing files are left untouched; Close releases the handle that File.Create opens.
		if (!File.Exists(path))
		{
			File.Create(path).Close();
		}
	}

	[DataMember(Name = "AttachmentFileStates")]
	public Dictionary<Guid, AttachmentFileState> AttachmentFileStates { get; set; } = new Dictionary<Guid, AttachmentFileState>();
}
