/*
 * Handlers that each run one step on an entity type. Two of them pass a value to the blob store
 * when the entity's Id is Guid.Empty. A third calls the entry service when SourceId is empty and
 * logs any errors. The fourth sets an entity's Name from the last segment of its Location; if that
 * name differs from what a helper returns for it, it adds a pending item to the context holding
 * two OpenBrainAction choices. The context supplies the values passed on and the pending list, and
 * each class's private Decode produces its log, logger-name and message text.
 */
namespace WelreLio._xxxxx_____xx_xx__x_xxxx._xx_xxx___xxx_x_x_x____x._x___x__x___x_xx_x_x___x
{
	using System;
	using System.IO;

	using WelreLio.___xx_xxx_________xx_x__;
	using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
	using WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx;
	using WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x;

	using WelreLio._xxx__xxx__xx__x__x_xxxx;
	using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
	
	/// <summary>
	/// Runs the base step first. Then, only for an entity whose Id is Guid.Empty, it passes a
	/// context value and that Id to the blob store, so the Id in that call is always Guid.Empty.
	/// </summary>
	sealed class _x_xxxxxxxx____x_xxx__x : __xxx_xx___x__xx_x__xx<_xxx_x__x_x_x_____xx__x> {

		readonly ICoreBlobStore _blobStore;

		public _x_xxxxxxxx____x_xxx__x(
			ICoreBlobStore blobStore) {
			_blobStore = blobStore;
		}

		public override void __x____x_xxxxxx__xxx_x_(
			_xxx_xx_xx_xx___xx_x_x__ context, _xxx_x__x_x_x_____xx__x entity) {

			base.__x____x_xxxxxx__xxx_x_(context, entity);

			if (entity.Id == Guid.Empty) {
				_blobStore.__xx__xxxx_x__xx____xxx_(
					context.__x__xxx_x_xx_xx_x___, entity.Id);
			}
		}
	}

	/// <summary>
	/// Same steps as the handler above, applied to a different entity type.
	/// </summary>
	sealed class _xxx__xx_x__xxx_xx_xxx__ : __xxx_xx___x__xx_x__xx<___xxxx___x_x_xxx_x__x__> {

		readonly ICoreBlobStore _blobStore;

		public _xxx__xx_x__xxx_xx_xxx__(
			ICoreBlobStore blobStore) {
			_blobStore = blobStore;
		}

		public override void __x____x_xxxxxx__xxx_x_(
			_xxx_xx_xx_xx___xx_x_x__ context, ___xxxx___x_x_xxx_x__x__ entity) {

			base.__x____x_xxxxxx__xxx_x_(context, entity);

			if (entity.Id == Guid.Empty) {
				_blobStore.__xx__xxxx_x__xx____xxx_(
					context.__x__xxx_x_xx_xx_x___, entity.Id);
			}
		}
	}
	
	/// <summary>
	/// Runs the base step first. Then it calls the entry service only for entities whose SourceId
	/// is Guid.Empty.
	/// </summary>
	sealed class _x__xxx__x_xx__x___x__ : __xxx_xx___x__xx_x__xx<_x____x____x_xx_x___x_xx> {

		readonly _____x_xx_____x_x_xx___ _entryService;

		public _x__xxx__x_xx__x___x__(
			_____x_xx_____x_x_xx___ entryService) {
			_entryService = entryService;
		}

		public override void __x____x_xxxxxx__xxx_x_(
			_xxx_xx_xx_xx___xx_x_x__ context, _x____x____x_xx_x___x_xx entity) {

			base.__x____x_xxxxxx__xxx_x_(context, entity);

			if (entity.SourceId == Guid.Empty) {
				var result = _entryService.___xx_xxxxx__x_xxxx_x__(
					context._xxx_x___x____x__xxx_,
					entity.Id,
					true);

				// A failed result is logged with code 0x5e, giving the entity Id and all errors
				// joined by a decoded separator. No exception is raised, so the step still returns
				// normally.
				if (!result.___x_x_x_______x_x_x_x__()) {

					Log._xxxxx_xx__x_xx_xx__xxx_(
						_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
							Decode("çîmp°°i»dU94\u0001\u0002\u0014\u0016Ò¨", "\nm_\u0015\u0015") +
								string.Format("{0}", entity.Id) +
							Decode("òÃ¯\u0083\u008Aou45", ":OQ/'j7&g\u001B") +
							string.Join(
								Decode(" {.", "BW\u009B\u0080"),
								result.Errors)),
						0x5e);
				}
			}
		}
		
		/// <summary>
		/// XORs each character with (seed + index * 7) % 255. For seed 250, index 0 uses mask 250
		/// and index 1 uses 257 % 255 = 2. Applying the same key twice gives back the input,
		/// because XOR with the same mask undoes itself.
		/// </summary>
		static string Decode(
			string text,
			string key) {
			
			// The sum of the first four key characters is cast to char, which keeps only its low
			// 16 bits.
			var seed = (char)(key [0] +
				key [1] + key [2] + key [3]);

			var chars =
				text.ToCharArray();

			for (var index = 0;
				index < chars.Length;
				++index)
					chars[index] = (char)(chars[
						index] ^ ((seed +
							index * 7) % 0xff));

			return new string(chars);
		}
		
		/// <summary>
		/// Created once per class, with a decoded logger name.
		/// </summary>
		static readonly ILogger Log = _x____xxxx_xxxx__x___.GetLogger(
			Decode("÷l§\u0080·\u0084\u009FÂ»m", ":ÁL\u0091Ù[&[G\u0096å"));
	}
	
	/// <summary>
	/// Does not call the base step. It acts only on entities that pass the check on their first
	/// line, and it may queue a pending item on the context instead of acting directly.
	/// </summary>
	sealed class _x__x_x__xxx__x_x___x_ : _xx__x_x_xx_x_x_xx____x<_x____x____x_xx_x___x_xx> {

		readonly IDependencyResolver _dependencyResolver;
		readonly _xx_x_xx_x_x_xx____xxxx _host;
		readonly _____x_xx_____x_x_xx___ _entryService;
		/// <summary>
		/// Resolves, for a context value, the file path whose directory gives the location for the
		/// new name.
		/// </summary>
		readonly WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.IBrainFilePathResolverFactory _filePathResolverFactory;

		public _x__x_x__xxx__x_x___x_(
			IDependencyResolver dependencyResolver,
			_xx_x_xx_x_x_xx____xxxx host,
			_____x_xx_____x_x_xx___ entryService,
			WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.IBrainFilePathResolverFactory filePathResolverFactory) {

			_dependencyResolver = dependencyResolver;
			_host = host;
			_entryService = entryService;
			_filePathResolverFactory = filePathResolverFactory;
		}

		public override void __x____x_xxxxxx__xxx_x_(
			_xxx_xx_xx_xx___xx_x_x__ context, _x____x____x_xx_x___x_xx entity) {

			// Entities failing this check are left untouched: no log, no name change and no
			// pending item.
			if (entity._x__xxxx___xxxxx_xxx____()) {
				Log.__xx_xxxxxxxx___xxxxx_xx(
					_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
						Decode(
							"¢½ì·®¯ë¾ÍºøÖÑÖÀ÷ÒÉ×Í", "\u001B6·\u0096qí") +
							string.Format("{0}", entity.Id) +
						Decode(
							"Ülja9IKBP[\"&q;7\u0007\u001F\u0015\u0018öìâä¾ÌÂ\u0093Óµ»ï¸¼\u0089\u008EÈÙ",
							":OQ/'j7&g\t") +
							entity.Location),
					33);

				// Must run before the comparison below, because it may replace entity.Name with
				// the file name taken from Location.
				ApplyNameFromLocation(
					context, entity);

				// The helper is called with (Name, false, true). When its result equals Name,
				// nothing is queued.
				if (entity.Name !=
					_xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_._______x_x__x___xx_x_(
						entity.Name, false, true)) {

					// The directory comes from the entity's resolved file path. For example,
					// Path.GetDirectoryName of "C:\\d\\f.x" gives "C:\\d". This directory and the
					// helper's result for the name are passed to a further helper, and that return
					// value becomes renamedPath.
					var renamedPath = _xxx__xxx__xx__x__x_xxxx._xxx___x____xx___x_x__x
						._xxxx_____x___xxxx___x(
								Path.GetDirectoryName(
									_filePathResolverFactory
										.____xx___xx___xxx_xxxx__(
											context.__x__xxx_x_xx_xx_x___)
										._xxxx__x_x__x_x_x____x_x(
											entity)),
								_xxx__xxx__xx__x__x_xxxx
									.__xxxx_xx____xx_xx_xxx_
									._______x_x__x___xx_x_(
										entity.Name,
										false,
										true));

					// The item is only recorded on the context here; neither action runs in this
					// method.
					var pendingItems =
						context.______xx___xx_x_xx_x___;

					// Both actions use the same host, resolver, context source and entity Id. The
					// first gets an empty path and the second gets renamedPath, which decides the
					// branch each one takes when it runs.
					pendingItems.Add(new _xxxxx_x__x__xxxx__xx_ {
						____xx_x__xx_x____xxxx =
							_x_x_xx___xxx_x_x_x___.GetText(Decode("", ""), new[] { entity.Name }),

						_x__x_x_x_x_____xx_xxx_x =
							_x_x_xx___xxx_x_x_x___.GetText(
								Decode(";vÖLó", ";vÔIð"), new[] { entity.Name, renamedPath }),

						__x_xxxxxxxx_xxx___x_x__ = entity,

						__x__x__xx_x_x__xxxx_x =
							new OpenBrainAction(
								_host, _dependencyResolver,
								context._xxxx_xx_x__xxxxxxx_xxxx,
								entity.Id, ""),

						_xx_x_xxxxx_x_xxx_xx_xx_ = new OpenBrainAction(
							_host,
							_dependencyResolver,
							context._xxxx_xx_x__xxxxxxx_xxxx,
							entity.Id,
							renamedPath)
					});
				}
			}
		}

		/// <summary>
		/// Takes the text after the last '/' in Location: "a/b/c.x" gives "c.x". When Name already
		/// equals it, the method returns without logging or calling the service.
		/// </summary>
		void ApplyNameFromLocation(
			_xxx_xx_xx_xx___xx_x_x__ context,
			_x____x____x_xx_x___x_xx entity) {

			// LastIndexOf returns -1 when there is no '/', so Substring(0) uses the whole
			// Location. A trailing '/' yields an empty file name.
			var separatorIndex = entity.Location.LastIndexOf('/');
			var fileName = entity.Location.Substring(separatorIndex + 1);

			if (entity.Name == fileName)
				return;

			Log.__xx_xxxxxxxx___xxxxx_xx(
				_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(
					Decode("¤\u009B¶½½¦£íara¯Ô²ò????¾Ó¢¤µ®¹¦ë", "") +
						string.Format("{0}", entity.Id) +
					Decode("ìö½ªªº¯ïcdd³þĭůíʦĪ©´", "") +
						entity.Name +
					Decode("Ù#~~8=", "K¤\u0017ôÒ;À×\u0095uH²\u008C") + fileName +
					Decode("\u0089", "")),
				67);
			
			// The service is updated before the entity. If this call throws, entity.Name keeps its
			// old value.
			_entryService._xxx_xx_xx__________xx(
				context._xxx_x___x____x__xxx_, entity.Id, fileName);

			entity.Name = fileName;
		}

		/// <summary>
		/// Same transform as Decode in the handler above.
		/// </summary>
		static string Decode(
			string text,
			string key) {

			var seed = (char)(key [0] +
				key [1] + key [2] + key [3]);

			var chars = text.ToCharArray();

			for (var index = 0;
				index < chars.Length;
				++index)

					chars[index] = (char)(chars[
						index] ^ ((seed +
							index * 7) % 0xff));

			return new string(chars);
		}

		static readonly _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Log =
			_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(
				Decode(
						"\"\u0015áÉàøÉÉ\u0080öÓ±¯ÿ\u009C¾\u0092\u008C½\u0095wovjvRT\u001Ao#:;$p,\0\u001F\u001Fæéã×éÐÊÑÑ\u00AD¢\u00A0¡\u0092\u0082\u0087\u0094¼aso\\rWOVJV24\0:\u0011\u0002",
					"Î»C¨Ì¥K-"));

		/// <summary>
		/// An action holding everything needed to run later. An empty path selects the entry-Id
		/// branch, and a non-empty path selects the path branch.
		/// </summary>
		sealed class OpenBrainAction : __xx_____x_xxx_xx__xx_ {

			readonly _xx_x_xx_x_x_xx____xxxx _host;
			readonly IDependencyResolver _dependencyResolver;
			readonly ___xxx_xx___x__x____xx_x _source;
			readonly Guid _entryId;

			/// <summary>
			/// The title depends only on whether _path is null or empty, matching the branch the
			/// action takes when run.
			/// </summary>
			public override string ___xxx__xxxxxx__xx_x_ {
				get {
					if (string.IsNullOrEmpty(_path))
						return _x_x_xx___xxx_x_x_x___.GetText(
							Decode("hRN \u0001!\"8\u0003\u0019\u001B\rù©ÊððÆÞÔ", "ZYq\u0007\"'"), 0, false);
					
					else return _x_x_xx___xxx_x_x_x___.GetText(
						Decode("eI[Wt*?7>\u0012\u000E\u001A\u000CRÑïÿùòÃ", "ïv×â\u0091Ö"), 0, false);
				}
			}
			
			static string Decode(
				string text, string key) {

				var seed = (char)(key [0] +
					key [1] + key [2] + key [3]);

				var chars = text.ToCharArray();

				for (var index = 0;
					index < chars.Length;
					++index)

						chars[index] = (char)(chars[
							index] ^ ((seed +
								index * 7) % 0xff));

				return new string(chars);
			}

			/// <summary>
			/// The constructor always overwrites this default with its path argument, which may be
			/// empty or null.
			/// </summary>
			readonly string _path = "";
			
			public OpenBrainAction(
				_xx_x_xx_x_x_xx____xxxx host,
				IDependencyResolver dependencyResolver,
				___xxx_xx___x__x____xx_x source,
				Guid entryId,
				string path)

				: base(
					host) {

				_host = host;
				_dependencyResolver = dependencyResolver;
				_source = source;
				_entryId = entryId;
				_path = path;
			}

			/// <summary>
			/// Resolves the handler type from the resolver on every run and gives it the source. It
			/// then makes the path call or the entry-Id call, followed by the same true-flag call
			/// and a host message.
			/// </summary>
			protected override void ___xx_xx__x_x_xxxxxx_x_x() {

				var opener =
					_dependencyResolver.__xx_xx_xxxx___xx_x___x<__x_xxx____xx_x_x__x_xxx>();

				opener.____x__x_x___xxx__xx_x(
					_source);

				// Null counts as empty here. The entry-Id branch passes true along with the Id,
				// while the other branch passes the path and the Id.
				if (string.IsNullOrEmpty(_path))
				{
					opener._xxxx__xx_____xxxxx_x_xx(_entryId, true);
					opener._xx_x___x__xx_xx____x___(true);
					_host._xx_x____xxxx_x_x____xx(
						_x_x_xx___xxx_x_x_x___.GetText(Decode("", ""), 0, false),
						_x_x_xx___xxx_x_x_x___.GetText(Decode("", ""), 0, false));
				}
				else
				{
					opener._x_x_x______x_xx_xx_x_x(_path, _entryId);
					opener._xx_x___x__xx_xx____x___(true);
					_host._xx_x____xxxx_x_x____xx(
						_x_x_xx___xxx_x_x_x___.GetText(
							Decode("fHDVw+86=\u0013\u0001\u001B\u000FSÅÿæøÃÏÃÐÒ·\u0098´¶¾\u008B\u0088\u0090", "\u0096¯Ø\u0003]Ù4Ð"), 1, false),
						_x_x_xx___xxx_x_x_x___.GetText(
							Decode("", "\u0088e¼ª\u008BNT#V'Î"), 0, false));
				}
			}
		}
	}
}
