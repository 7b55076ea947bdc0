/*
 * Declares the client's enumerations with explicit values. Each one starts at 0 except
 * ClientUpdateCheckResult, so 0 is the default for all others; the imported namespace supplies the
 * attribute placed on the SyncPhase members.
 */
using WelreLio.Sys;

namespace WelreLio.Client;

public enum AttachmentOpenMode
{
	Default = 0,
	Internal = 1,
	External = 2,
}

public enum BrainOpenState
{
	Closed = 0,
	Opening = 1,
	Open = 2,
	Closing = 3,
}

public enum SyncDirection
{
	None = 0,
	Upload = 1,
	Download = 2,
}

public enum ConnectionStatus
{
	Offline = 0,
	Connecting = 1,
	Online = 2,
}

public enum ClientUpdateCheckResult
{
	/// <summary>
	/// Error sits at -1, so the default value 0 is None rather than an error.
	/// </summary>
	Error = -1,
	None = 0,
	UpToDate = 1,
	UpdateAvailable = 2,
	UpdateRequired = 3,
}

public enum ProxyMode
{
	Direct = 0,
	System = 1,
	Custom = 2,
}

/// <summary>
/// Numbered from Error at 0 up to Verbose at 3, so a larger value means more detail.
/// </summary>
public enum ClientLogLevel
{
	Error = 0,
	Warning = 1,
	Info = 2,
	Verbose = 3,
}

public enum ClipboardMode
{
	Copy = 0,
	Cut = 1,
}

public enum NotesFormat
{
	PlainText = 0,
	Html = 1,
	Markdown = 2,
}

// AttachmentConflictResolution (Ask, KeepLocal, KeepRemote) is declared once, as the fuller enum of
// Client/AttachmentCreationOperationGroup.cs, whose members its callers read.

public enum BrainAccessLevel
{
	None = 0,
	Read = 1,
	Write = 2,
	Owner = 3,
}

public enum ParentingGesture
{
	None = 0,
	DragUp = 1,
	ShiftDrag = 2,
	ControlDrag = 3,
}

public enum ThoughtSortOrder
{
	Name = 0,
	Created = 1,
	Modified = 2,
	Visited = 3,
}

/// <summary>
/// Phases carry consecutive values from 0 to 11, so Undefined is the default and Finished is the
/// highest.
/// </summary>
public enum SyncPhase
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
	Finished = 11,
}

public enum WindowPlacement
{
	Normal = 0,
	Minimized = 1,
	Maximized = 2,
}

public enum UpdateChannel
{
	Stable = 0,
	Beta = 1,
	Alpha = 2,
}
