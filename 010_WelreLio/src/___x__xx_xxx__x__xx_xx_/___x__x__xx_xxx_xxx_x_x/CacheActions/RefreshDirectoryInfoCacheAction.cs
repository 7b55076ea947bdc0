using System;

namespace WelreLio.___x__xx_xxx__x__xx_xx_.___x__x__xx_xxx_xxx_x_x.CacheActions;

internal sealed class RefreshDirectoryInfoCacheAction : RefreshCacheAction<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x> {
	public RefreshDirectoryInfoCacheAction(WelreLio._x_x___xxx_xx___xxx__x_._x_x__xx_xx_xxxx_xxx_xxx fileService) {
		_fileService = fileService;
	}

	public override void Execute(_x_x____x_x____xxxx_x_xx context, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x entity) {
		base.Execute(context, entity);
		if (entity.SourceId == Guid.Empty)
		{
			WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx result = _fileService._x___x___x___x_x_xx_x__(context.__x_xxx_x______xx_x_xx_, ((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x) entity).Id, true);
			if (!((WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx>) result)._xxx__x_xxxx__xxxxxx_xx())
			{
				Logger.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("", "êæR°§>\u009D\u0094k") + ((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x) entity).Id + Decode("CT>ðûÿå¤\u0085", "#á\u009FÈ=¢ºE") + string.Join(Decode("%p3", "ËóhÜ\u009A]EL¥k"), ((WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__x_x_x_xx_x__x___xx>) result).Errors), Array.Empty<object>()), 94);
			}
		}
	}

	private static string Decode(string text, string key) {
		char seed = (char) (key [0] + key [1] + key [2] + key [3]);
		char [] chars = text.ToCharArray ();
		for (int i = 0; i < chars.Length; i++) {
			chars [i] = (char) (chars [i] ^ ((seed + i * 7) % 255));
		}
		return new string (chars);
	}

	private readonly WelreLio._x_x___xxx_xx___xxx__x_._x_x__xx_xx_xxxx_xxx_xxx _fileService;
	private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Logger = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Decode("æÑ¥\u0085¼´µ\u008DÄ²\u0097rb Q}WKxVK#*&2\u0016\u0010^#\u001Föçà´äÅßÂÄ\u0085¿¦¸\u0083\u008F\u0083\u0090\u0092pBv]ASO|R7/6*6\u0012\u0014 \u001Añâ", "X\u0083úÛ%\\÷)ñx\u0001\nå\u0088"));
}
