/*
 * Static settings for the desktop services class: an item limit of 50 on the test server and 100
 * otherwise, a minimum version, an expiration date and transfer types for attachment and item
 * payloads. A logger and three key strings come from DecodeString when the type initializes.
 */
using System;
using WelreLio.Model;
using WelreLio.Model.Notes;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop;

public partial class DesktopServices : WelreLio.Core.IAllowProProvider
{
    private static readonly int ItemLimit = DesktopInterop.ConnectedToTestServer ? 50 : 100;
    private static Version MinimumVersion = new Version(10, 0, 56, 0);
    /// <summary>
    /// DateTime.MaxValue is never earlier than any real date, so this date cannot pass.
    /// </summary>
    private static readonly DateTime ExpirationDate = DateTime.MaxValue;

    public static readonly TransferDataType AttachmentPayloadDataType = TransferDataType.FromType(typeof(TransferFormats.AttachmentPayload));
    public static readonly TransferDataType ItemPayloadDataType = TransferDataType.FromType(typeof(TransferFormats.ItemPayload));

    /// <summary>
    /// Type name string for the item payload type, for matching payloads by name.
    /// </summary>
    public static readonly string ItemPayloadTypeName = typeof(TransferFormats.ItemPayload).AssemblyQualifiedName;
    private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("", ")Ç4 ªAÄÅ\u001ARÑ\u0090"));
    private static readonly string FirstKey = DecodeString("W+:26\u0008\u000C", "");
    private static readonly string SecondKey = DecodeString("", "GÌÚìüÁ");
    private static readonly string ThirdKey = DecodeString("Ý\u009Fz}}|", "h¶\u0099;Ã©");
    private static bool initialized;

    public enum State
    {
        None,
        Pending,
        Active,
        Expired
    }
}
