namespace LorroTo
{
	// The hidden strings of MacMain.cs, defined nowhere: MacPlatformRegistration.cs is the same registration under other
	// names and holds them, encoded, in the same order of use (the version pattern and its groups). That copy stays out
	// once MacMain builds, so the part's built decoder of the same form (MacUpdateLogic.DecodeString) reads them.
	internal static partial class MacMain
	{
		static string STR_LEN_215() => MacUpdateLogic.DecodeString(@" e	¬n
¡", "ëe\u0002¬nÍ\n¡\u0012");
		static string STR_LEN_216() => MacUpdateLogic.DecodeString("|YU)?", "ÂiL¸");
		static string STR_LEN_217() => MacUpdateLogic.DecodeString("\u0008%=5\u0013", "");
		static string STR_LEN_218() => MacUpdateLogic.DecodeString("úÊ¯¡°", "A\u0002L)\u0004¡");
		static string STR_LEN_219() => MacUpdateLogic.DecodeString("\u00048=7\u0006", "");
	}
}
