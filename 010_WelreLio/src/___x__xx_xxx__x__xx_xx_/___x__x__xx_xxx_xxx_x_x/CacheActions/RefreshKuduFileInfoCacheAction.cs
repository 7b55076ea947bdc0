using System;
using System.Collections.Generic;

namespace WelreLio.___x__xx_xxx__x__xx_xx_.___x__x__xx_xxx_xxx_x_x.CacheActions;

internal sealed class RefreshKuduFileInfoCacheAction : CacheAction<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x> {
	public RefreshKuduFileInfoCacheAction(WelreLio.Core.IDependencyResolver resolver, WelreLio._x_x___xxx_xx___xxx__x_._xx_____x_x_xxxx_x__xx__ operationHost, WelreLio._x_x___xxx_xx___xxx__x_._x_x__xx_xx_xxxx_xxx_xxx fileService, WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.IBrainFilePathResolverFactory pathResolverFactory) {
		_resolver = resolver;
		_operationHost = operationHost;
		_fileService = fileService;
		_pathResolverFactory = pathResolverFactory;
	}

	public override void Execute(_x_x____x_x____xxxx_x_xx context, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x fileInfo) {
		if (fileInfo._x_x_x____xx_xx_xxxx____())
		{
			Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("cE__a. $}%\u001F\u0006\u0018ãïãðò×\u008A", "") + ((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x) fileInfo).Id + Decode("", "\u008F÷ô\u000BH\u0092L") + fileInfo.Location, Array.Empty<object>()), 33);
			RenameToStoredName(context, fileInfo);
			if (fileInfo.Name != WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._x____x_____x___xx__xx(fileInfo.Name, false, true))
			{
				string newPath = WelreLio.___x_xx_x___xx__x__x.__xx____x__xxxx_x_x_x_._xx___xx_xx_xx____x__xx(System.IO.Path.GetDirectoryName(_pathResolverFactory.__x_xxxxxxx__x__xxxxx_xx(context.__xx__x___xx_x___xxxxxx_).__xx_x__xx_____xxxx____(fileInfo)), WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._x____x_____x___xx__xx(fileInfo.Name, false, true));
				List<____x__xxx__xx_x__x_x> steps = context._xxxxxxx_xxxxx_xx_x_x___;
				____x__xxx__xx_x__x_x step = new ____x__xxx__xx_x__x_x();
				step._xxx_xx_xxx_xxxx_x__xx_ = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", "\u0086Ú4O¹^"), new string[] { fileInfo.Name });
				step._____xx___xxx_xx_x__xxx_ = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("Æèäö×ËØÖÝ³¡»¯ó\u00AD\u0087\u009E\u009CficUuEYSZ4\"<&\u0015\r+\u0005\u000C\u001EååùþÌÝüØÐ¢", ""), new string[] { fileInfo.Name, newPath });
				step.____x_xx__x_x__xx__x = fileInfo;
				step.______x__xx_x_x_xxx__x_x = new RenameFileOperation(_operationHost, _resolver, context._____xx_xxxx_xxx__xxxx__, ((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x) fileInfo).Id, string.Empty);
				step._xxxx__x__x_xxxxxx___xx = new RenameFileOperation(_operationHost, _resolver, context._____xx_xxxx_xxx__xxxx__, ((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x) fileInfo).Id, newPath);
				steps.Add(step);
			}
		}
	}

	private void RenameToStoredName(_x_x____x_x____xxxx_x_xx context, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x fileInfo) {
		int separatorIndex = fileInfo.Location.LastIndexOf('/');
		string storedName = fileInfo.Location.Substring(separatorIndex + 1);
		if (fileInfo.Name == storedName)
		{
			return;
		}
		Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("", "ß\u0014¸-G\u009CÖMìT") + ((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x) fileInfo).Id + Decode("", "ShKÓ1") + fileInfo.Name + Decode("·¼×Å\u0091\u009A", "ÖìÝóø") + storedName + Decode("6", ""), Array.Empty<object>()), 67);
		_fileService._xxx_x___xx___x_xxx___(context.__x_xxx_x______xx_x_xx_, ((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x) fileInfo).Id, storedName, false);
		fileInfo.Name = storedName;
	}

	private static string Decode(string text, string key) {
		char seed = (char) (key [0] + key [1] + key [2] + key [3]);
		char [] chars = text.ToCharArray ();
		for (int i = 0; i < chars.Length; i++) {
			chars [i] = (char) (chars [i] ^ ((seed + i * 7) % 255));
		}
		return new string (chars);
	}

	private readonly WelreLio.Core.IDependencyResolver _resolver;

	private readonly WelreLio._x_x___xxx_xx___xxx__x_._xx_____x_x_xxxx_x__xx__ _operationHost;

	private readonly WelreLio._x_x___xxx_xx___xxx__x_._x_x__xx_xx_xxxx_xxx_xxx _fileService;

	private readonly WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.IBrainFilePathResolverFactory _pathResolverFactory;

	private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Logger = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Decode("[~xfYSP.i\r:.\u0006D5\u0019\u000BçÄúïÇÎÂÞÊ¼â\u0087»\u0092\u0083\u009CØ´i`v}@DnBI%(:4\u0005\t\u001A;\u001DîïÕùëÇäÚÏ§®¢¾ª\u009C¸\u0092\u0089i", "\rÀéWÕXD"));

	private sealed class RenameFileOperation : __xxx__x__x___x___x_ {
		private readonly WelreLio._x_x___xxx_xx___xxx__x_._xx_____x_x_xxxx_x__xx__ _operationHost;

		private readonly WelreLio.Core.IDependencyResolver _resolver;

		private readonly __xxx___x_xxxx____xxx___ _store;

		private readonly Guid _fileId;

		public override string __xx_xxxx_x_xx_xx_x_xxx {
			get {
				if (string.IsNullOrEmpty(_newName))
				{
					return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("ÎðìþïÃÀÞ¥»¹£§Ë¨\u0096\u0096g}u", "¥#\u001E£\u0090"), 0, false);
				}
				return WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", ""), 0, false);
			}
		}

		private readonly string _newName = string.Empty;

		public RenameFileOperation(WelreLio._x_x___xxx_xx___xxx__x_._xx_____x_x_xxxx_x__xx__ operationHost, WelreLio.Core.IDependencyResolver resolver, __xxx___x_xxxx____xxx___ store, Guid fileId, string newName) : base(operationHost) {
			_operationHost = operationHost;
			_resolver = resolver;
			_store = store;
			_fileId = fileId;
			_newName = newName;
		}

		protected override void _xxx___xxx_x_x_xx_xx__xx() {
			__x_x__x___xxx_x__ session = _resolver.__x_xx_x___xxxxxx_x<__x_x__x___xxx_x__>();
			session.___________x_xxxx_____(_store, null, false);
			if (string.IsNullOrEmpty(_newName))
			{
				session._xx___x_xxx_____x_x__x_x(_fileId, true);
				session.__x_xxxxxx_x____xx____x(true);
				_operationHost._x______xx_xxx_x__x(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("ÔöêÄåÝÎ¤¯½¿©\u009DÅ³\u008Duil~pAEF}%++!9\u0007", "\u0004/ =#Ë\u0091"), 0, false), WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", "\u0011ß2Ü ÇèÃÖ/\u008BQ"), 0, false));
			}
			else
			{
				session._x_x__xxx_x_xx_x_xxx____(_newName, _fileId);
				session.__x_xxxxxx_x____xx____x(true);
				_operationHost._x______xx_xxx_x__x(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("¨\u0092\u008Ec@~c{B^ZN8f\u000E\")\u0005\u0008\u001A\u0014åéúÇùÍËÜÝÛ", "ò³\u000E8<P¥"), 1, false), WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("W{UIfXI!, 0\u0014\u001E@4\u0008÷ëòðòÃÃÀé§§±º»\u0081¨\u0096\u0089a{ygjLC]", "äã(\"È;W\u001D"), 0, false));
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
	}
}
