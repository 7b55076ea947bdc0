using WelreLio._____x__x__x_xx___x_x_;

namespace WelreLio._xx_x_____x___x
{
	public enum OrganizerSortMode
	{
		Manual = 0,
		CreationDate = 2,
		ModificationDate = 3,
		Name = 1
	}

	public enum OperationOutcome
	{
		Unknown = -1,
		None = 0,
		Success = 1,
		Failure = 2,
		Cancelled = 3
	}

	public enum SyncStage
	{
		[UmbraPreserve]
		Undefined = 0,
		[UmbraPreserve]
		Pending = 1,
		[UmbraPreserve]
		Negotiating = 2,
		[UmbraPreserve]
		CreatingLocalDelta = 3,
		[UmbraPreserve]
		UploadingLocalDelta = 4,
		[UmbraPreserve]
		WaitingForRemoteDelta = 5,
		[UmbraPreserve]
		DownloadingRemoteDelta = 6,
		[UmbraPreserve]
		MergingLocally = 7,
		[UmbraPreserve]
		WaitingForRemoteMerge = 8,
		[UmbraPreserve]
		CommittingSyncPoints = 9,
		[UmbraPreserve]
		Finalizing = 10,
		[UmbraPreserve]
		Finished = 11
	}

	public enum TransferDirection
	{
		None = 0,
		Upload = 1,
		Download = 2,
		Both = 3
	}

	public enum ConflictResolution
	{
		Ask = 0,
		KeepLocal = 1,
		KeepRemote = 2
	}

	public enum AttachmentIssue
	{
		PathTooLong = 0,
		FileNotFound = 1,
		AccessDenied = 2
	}

	public enum ClientPlatform
	{
		Desktop = 0,
		Mobile = 1,
		Web = 2
	}

	public enum NotesLoadState
	{
		NotLoaded = 0,
		Loading = 1,
		Loaded = 2
	}

	public enum LinkTarget
	{
		File = 0,
		Folder = 1
	}

	public enum UpdateCheckResult
	{
		UpToDate = 0,
		UpdateAvailable = 1,
		Failed = 2
	}
}
