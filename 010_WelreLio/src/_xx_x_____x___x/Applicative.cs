using WelreLio._____x__x__x_xx___x_x_;

namespace WelreLio._xx_x_____x___x
{
	// OrganizerSortMode (Manual = 0, Name = 1, CreationDate = 2, ModificationDate = 3) is not declared here: it is the same enum
	// member for member: 014's SortMethod (_x_xxx__xx_xxx___/.../SortMethod.cs), which is built and which the brain
	// settings read; no file reads this one.

	public enum OperationOutcome
	{
		Unknown = -1,
		None = 0,
		Success = 1,
		Failure = 2,
		Cancelled = 3
	}

	// SyncStage (Undefined = 0 ... Finished = 11) is not declared here: it is SyncPhase of Client/ClientEnums.cs: the same
	// enum member for member; no file reads either.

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

	// UpdateCheckResult (UpToDate = 0, UpdateAvailable = 1, Failed = 2) is declared once, as 014's UpdateCheckResult
	// (Core/Model/Enums.cs): the same enum member for member; no file reads either.
}
