namespace WelreLio.Core;
#region Class declaration.
public sealed class MountPointFileRequest
{
	/// <summary>
    /// Type of the mount point.
    /// </summary>
    public string MountPointType { get; set; }

    /// <summary>
    /// Virtual file path relative to the mount point root.
    /// </summary>
    public string VirtualPath { get; set; }

    /// <summary>
    /// Located local file paths.
    /// </summary>
    public List<string> LocalPaths { get; set; }

    /// <summary>
    /// Full path in the mount point where the file is found.
    /// </summary>
    public string FoundPath { get; set; }

    private readonly		 TaskCompletionSource<string>
                                 _completion = new ();

    public	Task<string>	Completion => _completion.Task;

    public MountPointFileRequest
    (
            string                              mountPointType,
            string                              virtualPath,
            params string []                    localPaths
    )
    {
       MountPointType       =   mountPointType;
       VirtualPath          =   virtualPath;
       LocalPaths           =   localPaths.ToList ();
    }
}
#endregion
