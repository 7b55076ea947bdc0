// Gap: what the remote client (Client/RemoteClient.cs) and the server connector (Connectors/RemoteServerLogicConnector.cs)
// read and no built file declares: the client logic's signed-in accounts (none in this build: nobody signs in; the
// unbuilt version ClientLogic.7.cs reads them from the meta database after a sign-in), the server's host name of an
// address (Utils.GetDomain, also called by FileDownloader.cs) and the machine signature sent with a sign-in, joined to
// the platform info's machine id (the id RequestHeader signs into each request), and the short form of an id that
// the log lines print (ToShortGuid: the 22-character URL-safe base64 of its bytes, as BrainContext.cs shows one,
// "xbv7A_1LNkmj0GC1hjB2KA").
using System;
using System.Collections.Generic;

namespace WelreLio.Client
{
    public partial class ClientLogic
    {
        public IReadOnlyCollection<WelreLio.Client.Model.Account> Accounts { get; } = Array.Empty<WelreLio.Client.Model.Account>();
    }
}

namespace WelreLio.Core
{
    public static partial class Utils
    {
        /// <summary>The host name of an address; the text itself where it is no absolute address.</summary>
        public static string GetDomain(string url)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri.Host : url;
        }
    }
}

namespace WelreLio.___xx_xxx_________xx_x__
{
    public partial class _xxx_x__xxx________xxx_x
    {
        public string MachineSignature => ___x_x___x_x__xxxx_x_x__.ToString();
    }
}

namespace WelreLio.Sys
{
    public static class ShortGuidExtensions
    {
        public static string ToShortGuid(this Guid id)
        {
            return Convert.ToBase64String(id.ToByteArray()).Replace('/', '_').Replace('+', '-').TrimEnd('=');
        }
    }
}
