namespace LorroTo
{
	// The hidden strings of MacUpdates.cs, defined nowhere: MacUpdateLogic.cs is the same class under other names and
	// holds them, encoded, in the same order of use; its decoder reads them.
	public partial class MacUpdates
	{
		static string STR_LEN_361() => MacUpdateLogic.DecodeString("sxs\u000BX[_#:.?3J?\u001A\u001CÂõïüò", "+dù\u0086ô]\u0005w");
		static string STR_LEN_362() => MacUpdateLogic.DecodeString("", "æBrµ2\u0092");
		static string STR_LEN_363() => MacUpdateLogic.DecodeString("\u0092í", "\u0095¨\rq÷Û4Ú");
		static string STR_LEN_364() => MacUpdateLogic.DecodeString("5\u000C", "\tLMx{Õna\u008BÑNºuu");
		static string STR_LEN_365() => MacUpdateLogic.DecodeString("\u008F\u0086", "ÖDËº\u0082±ç");
		static string STR_LEN_366() => MacUpdateLogic.DecodeString("l ?</\u0013\u000B\n\u0005", "ã±2v");
		static string STR_LEN_367() => MacUpdateLogic.DecodeString("", "");
		static string STR_LEN_368() => MacUpdateLogic.DecodeString("tqH\u0002GR$*=74\nE&\u0011åÅüôõÍ","È\u00A0©\u0004R`*à\u0080ÆD\u001Ay´");
		static string STR_LEN_369() => MacUpdateLogic.DecodeString("¦\u0091dJ}wtJ~B]!3+\u001D9\u000F\u001A\u0014\nQçýä", "/q\u0089ÈÇC");
		static string STR_LEN_370() => MacUpdateLogic.DecodeString("ðÜ\u00AD§·½À\u0093\u0081Õ\u009Fk{k9FUAX\u001C", "");
		static string STR_LEN_371() => MacUpdateLogic.DecodeString("©äø¾", "yíf»\u009A");
		static string STR_LEN_372() => MacUpdateLogic.DecodeString("rM", "");
		static string STR_LEN_373() => MacUpdateLogic.DecodeString("\u0011h", "\nN\u009FG¾!5Ö\u0084ZI");
		static string STR_LEN_374() => MacUpdateLogic.DecodeString("kb", "\\h` ^¾Ûü_ò)\u007F");
		static string STR_LEN_375() => MacUpdateLogic.DecodeString("ùð", "");
		static string STR_LEN_376() => MacUpdateLogic.DecodeString("×\u00874v09\r\nOG[0j\u0010;+\u000F\u0002\u001AFËçããÿÉÀ\u0093ê³§¬³®\u0097¢\u0096Äz9r6NK^@Z%zl.n\u001EHQ<\u001AõùýõÃÝÙØÐøî¨é\u009CÊ", "\u0017?ÏÏâ\u0080");
		static string STR_LEN_377() => MacUpdateLogic.DecodeString("cC_78:4\u0006H\u001A\u0006\u0019åÿ÷¹ÈÂÂÅÙ±ðñ", "¿g¿I\u0082+*");
		static string STR_LEN_378() => MacUpdateLogic.DecodeString("", "");
		static string STR_LEN_379() => MacUpdateLogic.DecodeString("", "Ìðù&\u001C\u0087Tq");
	}
}
