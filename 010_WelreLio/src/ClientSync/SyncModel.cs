/*
 * Holds the options for one sync run: whether tables carry site, platform or terminal scope,
 * whether to force or auto-sync, the update switch mode and the JSON format.
 */
using WelreLio.Core;
using WelreLio.ClientSync.Orchestration;
using static WelreLio.Core.SyncEnums;
using static WelreLio.Core.UpdateOptions;

namespace WelreLio.ClientSync
{
	/// <summary>
	/// 同步参数
	/// </summary>
	public class SyncModel
	{
        public bool TableWithSite { get; set; }

        public string OrderMedicine { get; set; }

        public bool TableWithPlatform { get; set; }

        public bool TableWithTerminal { get; set; }

        public bool ForceSync { get; set; }

        public SwitchUpdateMode SwitchUpdateMode { get; set; }
        public JsonFormatType SetJsonFormat { get; set; }

        public bool AutoSync { get; set; }
    }
}
