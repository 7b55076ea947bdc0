// Gap: an attachment together with where its file was resolved to, as BrainContext hands them out
// (GetAttachmentsForDisplay, GetResolvedAttachments) and the notes view asks the icon for
// (Ixlerio.View.IIxlerioNotesEditor.GetLocalUrlToIconFile); declared nowhere. The built callers only name it.
namespace WelreLio.Client
{
    public class ResolvedAttachment
    {
    }
}

// Gaps of ApiRequest.cs (declared nowhere in the tree): how a request carries its parameters (in the query string, or
// in the body once a file or stream is added), the credentials a request is signed with, and the signer that turns the
// request's method, URL, client id, date and content hash into the Authorization value. The signature is an HMAC-SHA256
// of those parts, one per line, keyed with the credentials' secret.
namespace WelreLio.Client
{
    using System;
    using System.Globalization;
    using System.Security.Cryptography;
    using System.Text;

    public enum ParameterMode
    {
        Query,
        Body
    }

    public class ClientCredentials
    {
        public string Secret { get; set; }
    }

    public static class RequestSigner
    {
        public static string CreateSignature(ClientCredentials credentials, string method, Uri uri, Guid clientId, DateTimeOffset date, string contentHash)
        {
            string canonical = string.Join("\n", method, uri.AbsoluteUri, clientId.ToString("D"), date.ToString("r", CultureInfo.InvariantCulture), contentHash);
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(credentials.Secret ?? "")))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(canonical)));
        }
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
