/*
 * Holds part of an abstract partial class: a recursive walk over neuron children, builders that
 * turn files or streams into attachment records, a path-to-value map over a directory tree, cached
 * attachment lookups, and many thin calls into the member _xxx_xx_x_____x_xx____. The recursive
 * walk shares one collected set across its calls, so each child is considered at most once per
 * walk. The attachment builders read the Id from the file name and hand the record on with a Local
 * storage kind. The lookups check __xx_xx_x__xxx_x___x first and fill it from
 * _xxx_xx_x_____x_xx____ on a miss.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.vellefen.__x__x_x_x___xxx_xxx__;
using __xx___x_x_xx_xxx_______ = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using ___xx_xxxxxxxxx____xx__x = WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x;

namespace WelreLio.vellefen
{

	public abstract partial class _x____x_xx_____xx_xx_x_
	{
	    /// <summary>
	    /// Decodes a text with a key through EncodedStringTable; the exception messages and path
	    /// prefixes below come from it.
	    /// </summary>
	    private static string __xx_x_xxx__x_x__xx__x_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// Returns every neuron reachable from id through children whose comma-separated type list
		/// contains one of the requested types, including matches found in deeper calls. The shared
		/// collected set is passed down, so a child already seen is never queued again. For
		/// example, with types "a, b", a child whose list is "b,c" matches on "b".
		/// </summary>
		HashSet<__xx___x_x_xx_xxx_______.____x_xxx_x_vellefen_x_x_> _____x_____x_x_xx_xxx_x(Guid id, string types, HashSet<__xx___x_x_xx_xxx_______.____x_xxx_x_vellefen_x_x_> collected = null, int level = 1)
		{
			var coll = collected ?? new HashSet<__xx___x_x_xx_xxx_______.____x_xxx_x_vellefen_x_x_>();

			var thought = _x_x_xx_________x___xxx(id, false, false);
			var nextThoughts = new HashSet<__xx___x_x_xx_xxx_______.____x_xxx_x_vellefen_x_x_>();

			// Entries are trimmed, and empty ones such as those from "a,,b" or a trailing comma
			// are dropped by the length check below.
			foreach (var type in types.Split(',').Select(t => t.Trim()).ToList())
			{
				if (type.Length > 0)
				{
					foreach (var childNeu in thought.Data._xxxx_xx_x_xx___xx___x_)
					{
						// The type comparison is exact and case-sensitive after trimming. The
						// starting item itself is excluded even if it appears among its own
						// children.
						if
							(
							!coll.Contains(childNeu)
							&&
							!nextThoughts.Contains(childNeu)
							&&
							((__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)childNeu).Id != id
							&&
							childNeu.Kind == __xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x.Neuron
							&&
							childNeu.__x_xx__x____xx_xxx__x_.Split(',').Select(t => t.Trim()).ToList().Contains(type)
							)
						{
							nextThoughts.Add(childNeu);
						}
					}
				}
			}

			// All children, matched or not, are marked as collected before recursing, so deeper
			// calls skip them and cycles end.
			foreach (var on in thought.Data._xxxx_xx_x_xx___xx___x_)
			{
				coll.Add(on);
			}

			// Deeper results go into a separate set because adding to nextThoughts while iterating
			// it would throw InvalidOperationException.
			var someItems =  new HashSet<__xx___x_x_xx_xxx_______.____x_xxx_x_vellefen_x_x_>();
			foreach(var on in nextThoughts)
			{
				someItems.UnionWith(_____x_____x_x_xx_xxx_x(
				 ((__xx___x_x_xx_xxx_______.____xx__x_x_x_x__xxxxx_)on).Id,
				 types,
				 coll,
				 level + 1));
			}

			nextThoughts.UnionWith(someItems);

			return nextThoughts;
		}

		/// <summary>
		/// This and the following wrappers pass _x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x
		/// as the first argument and forward the rest unchanged.
		/// </summary>
		public ___xx_xxxxxxxxx____xx__x._____x_x_xxx_x__xxxx_xxx ___xxxx___x_xxx____xxxxx(
string
name,
Guid
id)
		{
			return _xxx_xx_x_____x_xx____.___x_x____x____x___xxx__(
_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
id,
name
);
		}

		public ___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x ___x__x___x_xx_x_x___x_(
string
name,
Guid
id)
		{
			return _xxx_xx_x_____x_xx____._xxx___x____xxxxx___xx__(
_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
id,
name
);
		}

		public ___xx_xxxxxxxxx____xx__x._____x_x_xxx_x__xxxx_xxx ____x_xx__xx____x(
DateTime
date,
Guid
id)
		{
			return _xxx_xx_x_____x_xx____._xxxx__x_x_x_xx_xx_xx__x(
_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
id,
date
);
		}

		public ___xx_xxxxxxxxx____xx__x._____x_x_xxx_x__xxxx_xxx __xx_______xxxxxxx_____x(
string
fileName,
Guid
id)
		{
			return _xxx_xx_x_____x_xx____.__xxx_x__x_x_xxxx____x(
_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
id,
fileName
);
		}

		public ___xx_xxxxxxxxx____xx__x._____x_x_xxx_x__xxxx_xxx _____x_x____x__xx_xx___x(
			Guid
			id,
			_xx__xx__xxxx_xxxxx_xxx_._x_x_xxxxx___x_xx_xx____?
			cacheType, bool
			cached
)
		{
			return _xxx_xx_x_____x_xx____.____xxxxx_xxx_xx_x__x_xx(
_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
id,
cacheType,
cached
);
		}

		public ___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx ___x_xxx_____xxx____xx_x(
List<Guid>?
			keyCharScope)
		{
			return _xxx_xx_x_____x_xx____.__xxx__x_____vellefen_x_x(
_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
keyCharScope
);
		}

		public ___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx ___x_x_x____x___x__x____(
Guid
id,
List<Guid>?
keyCharNames,
_xx__xx__xxxx_xxxxx_xxx_._x_x_xxxxx___x_xx_xx____?
scopesCacheType,
_xx__xx__xxxx_xxxxx_xxx_._x_x_xxxxx___x_xx_xx____?
graphsCacheType)
		{
			return _xxx_xx_x_____x_xx____._xxxxxxxx__x___xx____xx_(
id,
keyCharNames,
scopesCacheType,
graphsCacheType);
		}
		/// <summary>
		/// At a nonzero graphLevel, ids equal to _x__x_x__x___x_______x_x.__xx_x_x_xx_x__xx_x_ and
		/// ids already held by either cache are dropped before the request. At level 0 the list is
		/// sent as given.
		/// </summary>
		public ___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx ____x_x_x__x____x__x____(
List<Guid>?
			keyNameIds,
			int
			graphLevel)
		{
			if (graphLevel != 0)
			{
				var thoughtCache = ___x_x_x__xxxxx_x___x__();

				var graphCache = ___x_x_________x__x_xx__();

				keyNameIds = keyNameIds.Where(keyId => keyId != _x__x_x__x___x_______x_x.__xx_x_x_xx_x__xx_x_ && !thoughtCache.__xxxx__xxxx_x_x___xxx_x(keyId) && !graphCache.__xxxx__xxxx_x_x___xxx_x(keyId)).ToList();
			}
			var graphs = _xxx_xx_x_____x_xx____.__x____x__x_xxxx_____xx(
_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
keyNameIds,
graphLevel
);
			// Runs after the request returns, whatever the level.
			_xxx___xxx_xxx__xx__xx_x();
			return graphs;
		}
		public ___xx_xxxxxxxxx____xx__x._____x_x_xxx_x__xxxx_xxx ___xx_xx__xxx_xxx__x___(
__xx___x_x_xx_xxx_______._x__x__x_x__x__xxx__x
rootKind,
Guid
ownerId)
		{
			return _xxx_xx_x_____x_xx____.____x___x____x___vellefen(
_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
ownerId,
rootKind
);
		}

		/// <summary>
		/// Same as the next overload, except that it passes the other graph type.
		/// </summary>
		___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x _xx_xxx_xx__x___xx_xx_x(string path,
Guid
ownerId,
__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ structureType)
		{
			return
				__x_x__xx_xx_______xxx(
				path,
ownerId,
structureType,
__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_._xx_x_x__xx);
		}
		public ___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x _x_x__xxx__xxxx_xxxxxxx(string path,
			Guid ownerId ,
			__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ structureType)
		{
			return
				__x_x__xx_xx_______xxx(
				path,
				ownerId,
				structureType,
				__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_._xxxx_xxx___xx__xx_);
		}
		/// <summary>
		/// Builds the attachment from a stream. Guid.Parse throws FormatException unless the file
		/// name without its extension is a GUID, and stream.Length needs a seekable stream. The
		/// file name fills both name arguments.
		/// </summary>
		protected ___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x __x_x__xx_xx_______xxx(
Stream
stream,
DateTime
date,
string
fileName,
Guid
ownerId,
__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ structureType,
__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_ graphType)
		{
			// Only the two graph types below are handled; control reaches the throw for any other
			// value.
			switch (graphType)
			{
				case __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_._xx_x_x__xx:
				case __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_._xxxx_xxx___xx__xx_:

					{
						var id = Guid.Parse(Path.GetFileNameWithoutExtension(fileName));
						var attachment =
							new __xx___x_x_xx_xxx_______.__xx___x___x___xx_(
								__x__xxx__xx_x_xx____,
ownerId,
structureType,
fileName,
fileName,
stream.Length,
date,
graphType,
0)
							{
								Id =
id
							};
						return _xxx_xx_x_____x_xx____._x_xx_x_xxxxx_xx__x_x__(
_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
attachment,
false,
__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx.Local,
stream,
"");
					}

			}
			// The message ends with the graph type's name so the unhandled value shows up.
			throw new Exception(string.Concat(
__xx_x_xxx__x_x__xx__x_("", "8»\u0081ÎåfU}-øn·7\u0096A"),
$"{graphType}"));

		}

		/// <summary>
		/// Path variant: size and last write time in UTC come from the file on disk, so
		/// FileInfo.Length throws FileNotFoundException for a missing file. Null is passed where
		/// the stream overload passes its stream.
		/// </summary>
		___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x
__x_x__xx_xx_______xxx(
		string
path,
Guid
ownerId,
__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ structureType,
__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_ graphType)
		{
			switch (graphType)
			{
				case __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_._xx_x_x__xx:
				case __xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_._xxxx_xxx___xx__xx_:

					{
						var name = Path.GetFileName(path);
						var id = Guid.Parse(Path.GetFileNameWithoutExtension(path));
						var fileInfo = new FileInfo(path);
						var attachment =
							new __xx___x_x_xx_xxx_______.__xx___x___x___xx_(
								__x__xxx__xx_x_xx____,
ownerId,
structureType,
name,
name,
fileInfo.Length,
fileInfo.LastWriteTimeUtc,
graphType,
0)
							{
								Id =
id
							};
						return _xxx_xx_x_____x_xx____._x_xx_x_xxxxx_xx__x_x__(
_x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x,
attachment,
false,
__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx.Local,
null,
"");
					}

			}
			throw new Exception(string.Concat(
__xx_x_xxx__x_x__xx__x_("", "y\u0096\u0093wM=lü¼"),
$"{graphType}"));

		}

		/// <summary>
		/// Maps every given path, and every file and subdirectory found under directories among
		/// them, to the same value using a worklist. For paths ["d"], where d holds f1 and sub, the
		/// keys come out as d, f1, sub, then sub's entries.
		/// </summary>
		public static Dictionary<string,WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx> ___x___xxxx___x_x_x_x___(
WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx value,
params
string[] paths)
		{
            Dictionary<string, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx> m = new Dictionary<string, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_xxx_xxx____xx_x__xxx>();
            List<string> iterate = new List<string>();
            iterate.AddRange(paths);
			while (iterate.Count > 0)
			{
				var i = iterate[0];
				iterate.RemoveAt(0);
				// After a case-insensitive prefix match, the first seven characters are removed.
				// When the flag below is set, one more leading character can be removed and a
				// replacement is applied.
				if(i.StartsWith(__xx_x_xxx__x_x__xx__x_("M[U%}az", ""), StringComparison.InvariantCultureIgnoreCase))
				{

					i = i.Substring(7);
					if(WelreLio._xx__x_x__xx_x___x_xx_._x__xxxxxxxx_vellefen___x_._x_x_x_x_x__xx_xx__)
					{

						if(i.StartsWith(__xx_x_xxx__x_x__xx__x_("£", "Ü\näÀNÊU\"=\u008D"), StringComparison.InvariantCultureIgnoreCase))
						{
							i = i.Substring(1);
						}
						i =
						i.Replace(__xx_x_xxx__x_x__xx__x_("¨", ")~.±\u0018µ]¼[#>}"),
							__xx_x_xxx__x_x__xx__x_("¯", "Ù2¤Cà7ÀõK"));
					}

				}

				// The key is the path after prefix handling. Dictionary.Add throws
				// ArgumentException on a duplicate key, and the Contains checks below only look at
				// entries still waiting in the worklist, not at those already taken out.
				m.Add(i, value);
				if (Directory.Exists(i))
				{
					var adds = Directory.GetFiles(i);
					var dirs = Directory.GetDirectories(i);
					foreach (var add in adds)
					{
						if (!iterate.Contains(add))
						{
							iterate.Add(add);
						}
					}
					foreach (var dir in dirs)
					{
						if (!iterate.Contains(dir))
						{
							iterate.Add(dir);
						}
					}
				}


			}
			return m;
		}
		/// <summary>
		/// Returns the cached attachment for id if present. Otherwise it fetches the node, caches
		/// its first attachment if it has any, and reads the cache again, which gives null when
		/// nothing was stored.
		/// </summary>
		public __xx___x_x_xx_xxx_______.__xx___x___x___xx_ ______xx__x_xxxx___xxx_(
Guid
id)
		{
			__xx___x_x_xx_xxx_______.__xx___x___x___xx_ oa = null;
			oa = __xx_xx_x__xxx_x___x.__xx_x_xx_xx_x_xxxx__xx(id);
			if (oa is not null)
				return oa;

			var fileNode =
				_xxx_xx_x_____x_xx____.__x_x__x__x_xxx_xx____(__x__xxx__xx_x_xx____,
				id);
			if (fileNode._x___x_x__x___xxxxx_x() && fileNode.Data.Attachments != null && fileNode.Data.Attachments.Count > 0)
			{
				__xx_xx_x__xxx_x___x.__xx___x_xxx__xxx_xxx__(fileNode.Data.Attachments.FirstOrDefault());
			}
			return __xx_xx_x__xxx_x___x.__xx_x_xx_xx_x_xxxx__xx(id);

		}

		/// <summary>
		/// The cache is keyed by ownerId only, so a cached list is returned whatever structureType
		/// is passed.
		/// </summary>
		public ___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<List<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>>
_____xx_____xx_x__xx___x(
			Guid
			ownerId,
			__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ structureType,
			bool
			normalized)
		{
			List<__xx___x_x_xx_xxx_______.__xx___x___x___xx_> che = null;
			__xx_xx_x__xxx_x___x._xx___x_________x___xxx_(ownerId, out che);

			if (che == null)
			{
				var result = _xxx_xx_x_____x_xx____.____xxxx__x__x__x_x__xxx(__x__xxx__xx_x_xx____, ownerId, structureType);
				// A failed fetch returns its errors and leaves the cache unfilled, so a later call
				// tries again.
				if (result.____xxxx__vellefen_x_xxxx())
				{
					return ___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<List<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>>>._xx__x__x_xx___x_x____xx(result.Errors);
				}
				che = result.Data.Attachments;
				__xx_xx_x__xxx_x___x._xx_x_xxxx_x_xxx_x__xx(ownerId, che);
			}

			// The extra pass runs on the cached list itself when normalized is false.
			if (!normalized)
			{
				_____x_x__xx_x__xxx__xx(che);
			}
			// Attachments are ordered by Position, then by Name for ties.
			return ___xx_xxxxxxxxx____xx__x._xxxx_xx_x_xxxx_xx_xx<List<__xx___x_x_xx_xxx_______.__xx___x___x___xx_>>.___x______xx___x_x_____x(
				che.OrderBy(on => on.Position).ThenBy(on => on.Name).ToList());
		}
		/// <summary>
		/// Forwards id and structureType together with __x__xxx__xx_x_xx____, the same member the
		/// attachment builders pass first.
		/// </summary>
		public ___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x _xx_xxx__x__xxx_xx_xx_xx(
Guid
id,
__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ structureType)
		{
			return
				_xxx_xx_x_____x_xx____.___xxxx__xxxx__x__x_xx_x(__x__xxx__xx_x_xx____,
				id,
				structureType);
		}

		/// <summary>
		/// Forwards id with __x__xxx__xx_x_xx____ and returns the result unchanged.
		/// </summary>
		public ___xx_xxxxxxxxx____xx__x._x_x_x___vellefen__xx__x_x ____xx__xx__x_xx___x_xx(
Guid id  )
		{
			return
				_xxx_xx_x_____x_xx____._xx____xxx__xxxx____x__x(__x__xxx__xx_x_xx____,
				id);
		}
	}
}
