/*
 * Opens the main window's current thought in the web client in a browser, only while the cloud is
 * available and online and the brain is a cloud brain. On the default server the URL starts from
 * the built-in web client address. Otherwise the cloud service is asked for the address and the
 * call waits for its answer. A failed query opens nothing and only writes a log entry.
 */
using System;
using System.Linq;
using WelreLio.Client;
using WelreLio.Client.Cloud;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Actions;
[Action("Thought.OpenThoughtInWebClient")]
public class OpenThoughtInWebClientAction : CloudAction
{
    public override bool IsAvailable(ActionParameters parameters)
    {
        // FindBrain returns null both for the local brain id and for ids missing from the cloud
        // brain list, so either case makes the action unavailable.
        if (BrainAction.IsCloudAvailable && CloudSession.Mode == CloudMode.Online)
        {
            return FindBrain(BrainAction.MainWindow.BrainId.Value) != null;
        }

        return false;
    }

    protected override void DoIt(ActionParameters parameters)
    {
        Guid? brainId = BrainAction.MainWindow.BrainId;
        var brain = FindBrain(brainId.Value);

        // Single throws unless exactly one server matches the brain's ServerId. Matching the
        // default server skips the service round trip.
        if (App.CloudService.GetServers().Single(server => server.ServerId == brain.ServerId).ServerId == CloudServer.DefaultServerId)
        {
            // The URL is the base address, a decoded segment, the session's brain id, a second
            // decoded segment, then the current thought id.
            Browser.Open(string.Concat(CloudServer.DefaultWebClientUrl,
                                       Decode("\u00ADëâö÷Ëß\u009C", "í\u009AÄ5ß0"),
                                       CloudSession.BrainId.ToString(),
                                       Decode("Õva\u007FbyMX@\u0015", ""),
                                       BrainAction.Brain.CurrentThought.Id.ToString()),
                         true);
            return;
        }

        // GetResult blocks the calling thread until the cloud service replies.
        var query = App.CloudService.GetWebClientUrl(brain.Id).GetResult();

        if (query.IsSuccess())
        {
            Browser.Open(string.Concat(query.Item,
                                       Decode("%sj~OCG\u0014", "@aÜ\u008B0î¾8EWT\u000F\u001A"),
                                       CloudSession.BrainId.ToString(),
                                       Decode("h:=3\u0016\r\u0019\u000C\u000C©", "¥Í\u0019ºõ\u0010·_\u001Fñ¤5¾"),
                                       BrainAction.Brain.CurrentThought.Id.ToString()),
                         true);
            return;
        }

        // The entry joins the query status with its first error, which is null when the error list
        // is empty.
        Logger.Log(LogEntry.Create(string.Concat(
                                                 Decode("", "\u0088æ\u008D¥£"),
                                                 $"{query.Status}",
                                                 Decode("", "\u001F4\u0015¸²"),
                                                 query.Errors.FirstOrDefault()),
                                   Array.Empty<object>()),
                   35);
    }

    private BrainInfo FindBrain(Guid brainId)
    {
        if (brainId == BrainInfo.LocalBrainId)
            return null;

        return App.CloudService.Brains.SingleOrDefault(brain => brain.Id == brainId);
    }

    /// <summary>
    /// Seed is the sum of the first four key characters. Each character is XORed with (seed +
    /// index*7) % 255, so applying it twice restores the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        return new string(chars);
    }

    static readonly ILogger Logger = LoggerFactory.GetLogger(Decode("d_[\u0007>23\u000FF+\u0013\u000Eïÿýé\u008EäÁØÑ¢¤µ«ñ©\u009D\u0091\u0095Wb~mxNY}U\u0015,2\u00142\u000C\t\u001D\u000EÂçâûüÊÏ", "VeþuXP"));
}
