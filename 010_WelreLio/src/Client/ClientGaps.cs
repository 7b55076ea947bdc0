// Gap: an attachment together with where its file was resolved to, as BrainContext hands them out
// (GetAttachmentsForDisplay, GetResolvedAttachments) and the notes view asks the icon for
// (Ixlerio.View.IIxlerioNotesEditor.GetLocalUrlToIconFile); declared nowhere. The built callers only name it.
namespace WelreLio.Client
{
    public class ResolvedAttachment
    {
    }
}

// Gap of ServiceStateEventArgs.cs (declared nowhere in the tree): the client service whose state the event arguments
// carry (ClientService.ServiceState); no caller names a state. (The ClientService class of __xx__x___x_xxxx____x_x
// stands in another namespace and has no states.)
namespace WelreLio.Client
{
    public partial class ClientService
    {
        public enum ServiceState
        {
        }
    }
}

// Gap of RemoteRequest.cs (declared nowhere in the tree): the kind of a request to the server. Post sends the
// parameters (and any file or stream) in the body; Download sends an empty body and the parameters in the query string
// (RemoteRequest.Url / GetHttpContent). Callers name these two.
namespace WelreLio.Client
{
    public enum RemoteRequestType
    {
        Post,
        Download
    }
}

// Gap of ClientContainer.cs, Migration/Migrator.cs, BrainTransactionProvider.cs and DataIntegrity/DataIntegrityRunContext.cs
// (declared nowhere in the tree): the kind of program the client runs in, as the platform info carries it
// (PlatformInfo.EnvironmentType). ClientContainer starts the spell checker on WinDesktop only; the migrator and the
// brain transactions read the same value. WinDesktop is the first kind: the scrambled twins of ClientContainer and of
// the brain path provider compare the platform info's kind with 0 where ClientContainer names WinDesktop.
namespace WelreLio.Client
{
    public enum EnvironmentType
    {
        WinDesktop,
        Desktop
    }
}

// Join: the program's platform info (PlatformInfo in the client's files, WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x
// where it is declared, partial) gets the environment kind its client callers read; the front end that creates the
// platform info sets it.
namespace WelreLio.___xx_xxx_________xx_x__
{
    public partial class _xxx_x__xxx________xxx_x
    {
        public WelreLio.Client.EnvironmentType EnvironmentType { get; set; }
    }
}
