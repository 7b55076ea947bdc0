namespace WelreLio.Core.Model
{
    // Gap: the access level an AccessContext opens a brain with.
    // The values follow WelreLio.Client.BrainAccessLevel (None 0, Read 1, Write 2, Owner 3); the
    // client files name the top level Admin (ClientLogic.7, BrainTransactionProvider) or Owner (FileDownloader).
    public enum AccessType
    {
        None = 0,
        Read = 1,
        Write = 2,
        Admin = 3,
        Owner = Admin,
        // The snapshot access BrainTransactionProvider opens a brain shared by visibility with (PublicReader 4 of BrainAccessLevel).
        Snapshot = 4,
    }
}
