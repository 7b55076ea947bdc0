/*
 * Data contracts for exchanging and syncing brains. BrainExchangeInfo records a format version and
 * attachment states. Its EnsureFormatFiles creates empty placeholder files for every format step
 * newer than the recorded version. SyncWindowInfo holds a time window plus an optional main common
 * sync point id and a list of extra ids, which AllCommonSyncPointIds yields together.
 * SyncPointEntry is an immutable record whose end time may be absent.
 */
namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Runtime.Serialization;

	using global::WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

	[DataContract]
	public class BrainExchangeInfo {
		[DataMember(Name = "BrainId", IsRequired = true)]
		public Guid BrainId { get; set; }

		[DataMember(Name = "ExchangeFormatVersion")]
		public Int32 ExchangeFormatVersion { get; set; }

		[DataMember(Name = "AttachmentFileStates")]
		public Dictionary<Guid, WelreLio.Core.Model.AttachmentFileState> AttachmentFileStates { get; set; } = new Dictionary<Guid, WelreLio.Core.Model.AttachmentFileState>();

		/// <summary>
		/// The version checks add up. Version 0 or below creates all five files, versions 1 to 4
		/// create only the two version-5 files, and 5 or above creates none. Files that already
		/// exist are never touched. The directory must already exist, because File.Create throws
		/// DirectoryNotFoundException otherwise.
		/// </summary>
		public void EnsureFormatFiles(String directory) {
			// ExchangeFormatVersion 1
			if (ExchangeFormatVersion < 1) {
				EnsureFileExists(Path.Combine(directory, BrainConstants.LegacyFileA));
				EnsureFileExists(Path.Combine(directory, BrainConstants.LegacyFileB));
				EnsureFileExists(Path.Combine(directory, BrainConstants.LegacyFileC));
			}

			// ExchangeFormatVersion 5
			if (ExchangeFormatVersion < 5) {
				EnsureFileExists(Path.Combine(directory, BrainConstants.Version5FileA));
				EnsureFileExists(Path.Combine(directory, BrainConstants.Version5FileB));
			}
		}

		private void EnsureFileExists(String path) {
			// Closing the stream straight away releases the handle, which leaves a zero-length
			// file.
			if (!File.Exists(path)) { File.Create(path).Close(); }
		}
	}

	[DataContract]
	public class SyncWindowInfo {
		[DataMember(Name = "BrainId")]
		public Guid BrainId { get; set; }

		[DataMember(Name = "WindowCloseDateTime")]
		public DateTime WindowCloseDateTime { get; set; }

		[DataMember(Name = "WindowOpenDateTime")]
		public DateTime WindowOpenDateTime { get; set; }

		[DataMember(Name = "NewSyncPointDateTime")]
		public DateTime NewSyncPointDateTime { get; set; }

		[DataMember(Name = "CommonSyncPointId")]
		public Guid? CommonSyncPointId { get; set; }

		/// <summary>
		/// The main id comes first when it has a value, followed by the extra ids in list order.
		/// Duplicates are not removed. The sequence is lazy, so it reflects the list as it stands
		/// when it is enumerated.
		/// </summary>
		public IEnumerable<Guid> AllCommonSyncPointIds {
			get {
				if (CommonSyncPointId.HasValue) { yield return CommonSyncPointId.Value; }

				foreach (Guid syncPointId in AdditionalCommonSyncPointIds) {
					yield return syncPointId;
				}
			}
		}

		[DataMember(Name = "AdditionalCommonSyncPointIds")]
		public List<Guid> AdditionalCommonSyncPointIds { get; set; } = new List<Guid>();
	}

	internal sealed class SyncPointEntry {

		public Guid SyncPointId { get; }
		public DateTime StartDateTime { get; }
		/// <summary>
		/// A null EndDateTime means no end time was given for this sync point.
		/// </summary>
		public DateTime? EndDateTime { get; }

		public SyncPointEntry(Guid syncPointId, DateTime startDateTime, DateTime? endDateTime) {
			SyncPointId = syncPointId;
			StartDateTime = startDateTime;
			EndDateTime = endDateTime;
		}
	}
}
