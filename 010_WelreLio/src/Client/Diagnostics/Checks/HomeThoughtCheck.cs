/*
 * Reports a brain whose home-thought setting is absent or names a thought that no longer exists.
 * Run skips read-only brains and looks up the one setting whose id is built from the brain id and
 * the HomeThoughtId key. It returns quietly when that setting names an existing thought. Each
 * failure case logs its own warning and then falls through to the same issue. That issue's repair
 * action is the nested class, built from the two injected services and the current brain.
 */
using System.Linq;
using WelreLio.Client.Logic;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Diagnostics.Checks;

internal sealed class HomeThoughtCheck : BrainCheck
{
    /// <summary>
    /// Both services are kept only so each reported issue can pass them to its repair action.
    /// </summary>
    private readonly WelreLio.Core.BrainService _brainService;
    private readonly WelreLio.Core.Data.IBrainDataConnectionManager _connectionManager;

    private static readonly ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(
        Decode("ŔkϺϠϙΟϓΑϏϨϟÓºÙÖÙÍÛÜÓÜÏÖÔ¦\u00A0\u009E³³®¸¯®¬°º¯¨µÆgºÆÐÏÐÝÔÛÌÑÓmabXe\u0019\t\u001Fùù¹", "?ÛgGöe\n")
    );

    public HomeThoughtCheck(
        WelreLio.Core.BrainService brainService,
        WelreLio.Core.Data.IBrainDataConnectionManager connectionManager
    )
    {
        _brainService = brainService;
        _connectionManager = connectionManager;
    }

    private static string Decode(string text, string key)
    {
        var a = (char)(key[0] + key[1] + key[2] + key[3]);

        char[] c = text.ToCharArray();

        for (int i = 0; i < c.Length; ++i)
        {
            c[i] = (char)(c[i] ^ ((a + (i * 7)) % 255));
        }

        return new string(c);
    }

    public override void Run(RunSettings context)
    {
        if (context.Scope.Brain.IsReadOnly)
        {
            return;
        }
        
        // AsEnumerable switches to LINQ to Objects, so the GetId comparison runs in memory over
        // every setting. SingleOrDefault gives null when none matches and throws if two settings
        // share the id.
        WelreLio.Core.Entities.BrainSetting homeSetting = context.Data
            .Query<WelreLio.Core.Entities.BrainSetting>()
            .AsEnumerable()
            .SingleOrDefault(setting => setting.Id == WelreLio.Core.Entities.BrainSetting.GetId(
                context.Brain.Id,
                WelreLio.Core.Entities.BrainSettingKey.HomeThoughtId))
        ;

        if (homeSetting != null)
        {
            // A value that is not a Guid string makes Guid.Parse throw, so the check ends with an
            // exception rather than an issue.
            var homeThoughtId = System.Guid.Parse(homeSetting.Value);

            if (context.Data.Find<WelreLio.Core.Entities.Thought>(homeThoughtId) != null)
            {
                return;
            }

            Logger.Warning(
                LogMessage.Create(
                    Decode("Ò÷êÊÉ\u0094Õ\u00AD½ð±·\u008B\u0088Ó\u0092mdu7JMCF])<o02\u0016K0\u000Báîàµ", "") +
                    $"{context.Brain.Id}",
                    System.Array.Empty<object>()
                ),
                50
            );
        }
        else
        {
            Logger.Warning(
                LogMessage.Create(
                    Decode("\u00105\u0014\u0004\u000BV\u0013ëÿ²ÿÉÉÊ\u0095Ô¬§´ø\u008B\u008E\u0082\u0081\u009Ck~1kzRY]U%i68,E.\u0001\u001Bèæ¯", "q\u001D?\u0085õ") +
                    $"{context.Brain.Id}",
                    System.Array.Empty<object>()
                ),
                55
            );
        }

        // Both branches reach this point, so a missing setting and a stale id produce the same
        // localized issue. Its repair action captures context.Brain along with the services.
        context.Issues.Add(
            new BrainIssue()
            {
                Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false),
                Description = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decode("Q}WKxVK#*&2\u0016\u0010^:\u0017öÿúôÆàÀÛØ\u0090£½¬\u0087\u008F\u009A¹\u0093jlV|SD\\\\L7#>6", "\u001C»´\u0088\t"),
                    0,
                    false
                ),
                Fix = new ResetHomeThoughtFix(_brainService, _connectionManager, context.Brain)
            }
        );
    }

    /// <summary>
    /// Repair action offered with the issue. It passes the brain service to the RepairAction base
    /// and keeps the connection manager and the BrainInfo of the brain that raised the issue; Name
    /// supplies its localized label.
    /// </summary>
    private sealed class ResetHomeThoughtFix : RepairAction
    {
        private readonly WelreLio.Core.BrainService _brainService;
        private readonly WelreLio.Core.Data.IBrainDataConnectionManager _connectionManager;
        private readonly WelreLio.Core.BrainInfo _brain;

        public override string Name
        {
            get
            {
                return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "ï²îµú\u0002"), 0, false);
            }
        }

        private static string Decode(string text, string key)
        {
            var a = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] c = text.ToCharArray();

            for (int i = 0; i < c.Length; ++i)
            {
                c[i] = (char)(c[i] ^ ((a + (i * 7)) % 255));
            }

            return new string(c);
        }

        public ResetHomeThoughtFix(
            WelreLio.Core.BrainService brainService,
            WelreLio.Core.Data.IBrainDataConnectionManager connectionManager,
            WelreLio.Core.BrainInfo brain
        ) : base(brainService)
        {
            _brainService = brainService;
            _connectionManager = connectionManager;
            _brain = brain;
        }
    }
}
