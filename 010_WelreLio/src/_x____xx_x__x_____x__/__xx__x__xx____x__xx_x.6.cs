using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.___xxx_x_xx_xxx_x_._x_x_xx__xxxxx_x__x_x;
using WelreLio.__x_x_x_x_x_xx__x_xx_;
using WelreLio.__x__xx___xx_xx_x_x_____;
using WelreLio.__x_xx_x___xx_xx_x__xx_;
using WelreLio.__x_x___x_x_xx__x___x_;
using WelreLio._xx_xx.__x_x__xx__x____xx.___xxx_xx_x_x_xxx__x;
using WelreLio._xx_xx.___xx_xx__xxx_____.__x__xxx__xx_xx___xx;
using WelreLio._xx_xx._x_xxx_x_x_x_xxxx_x_.__xx_x__x_x___x_xx__;
using WelreLio._xx_xx.____x_x__x_xx_x_x_x_.__xx_x_xx_xx__xx_xxx;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x_x;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_x;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_xx;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xxx_x;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x;
using WelreLio.__x_x___x_x_xx__x___x_._xxxx_xxxx_x__xxx_x_xxx_x___xx_x;
using WelreLio.__x_x___x_x_xx__x___x_.____xx_xx_x_x_xxxxxx_x_x;
using WelreLio.__x_xxxxxx_xxxxx_xx_xx.___x_x__x_xxxxxxx_x_;
using WelreLio.__x_xxx___xxxxx_x_x_x_.____x_xxxx_x_xx_xx_x_x;
using WelreLio.__x________x_____x_xxx.__x__xxx___x_xx_x___x;
using ____x_xxxxx_x__x_x__xx____x.__x_x__x_xx__x_x_x__x;
using ____xx_x_xxx_x_xxx__x___x.__x_xxx__x_xx_x__x;
using ____xxx_xxxxxx__x_x_x_x__x._x__x___x_xxxx_xxx_xx;


namespace WelreLio._x____xx_x__x_____x__
{
	/// <summary>
	/// Define operational behavior for a Brain client
	/// </summary>
	public abstract partial class __xx__x__xx____x__xx_x
	{
		/// <summary>
		/// Execute an NLP ontology query
		/// </summary>
		/// <param name="sourceId"></param>
		/// <param name="sourceType"></param>
		/// <param name="queryText"></param>
		/// <param name="queryContext"></param>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx _x_x__xx_xx__xx_xxx__xx_(System.Guid sourceId, _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__ sourceType, string queryText, string queryContext)
		{
			var result = this.__x__x_x____x__x__x_xx_x.__x___x_x__x_x_xx_xx_(_x_x_xxxxx_xx___x_x_____, sourceType, sourceId, queryText, queryContext, _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xx__xxx__xxx_x_x___x.System_1768_x, false);

			if (result.___x__x____x__x_xxx_x___() && result.Data._x___x_xx_x_xxx_xxx_x_x_ != null)
			{
				return _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx._x_xx__________xx______(result.Data._x___x_xx_x_xxx_xxx_x_x_);
			}
			if (result.Data?._____x_____xx__x__x_xxxx == true)
			{
				return _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx>._x_xxx_x__xx____xx_xxx__(new string[] { __x_xxxx____xxxxxx____x_("ỵꯩჵ\uf38fᮦო๼༥Ხ๟່འრడಖḫᪧṽᠯᭅఝಃገẤ⅐ὀẲἻᢣṯḭଳᾀᰡᮄॗἑᢻᮄợ⋚⅍⑥ṷấȞ฿๛Ẇἂ༳ᠴలཹጜ؎くぎヘ２ど3ドはぺゼばぐνεστization3unicode}Windowsftwarppations}", "k\n10\u0080Ã\u009Bi¼\u0010Fó*\u00A0") });
			}
			return _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__x___xx_x_xx___x___x_x_<_xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xx____xx__xxxxx_x___xx>._x_xxx_x__xx____xx_xxx__(new string[] { __x_xxxx____xxxxxx____x_("É÷ôÈÎÖ\u0099´¨î¶®\u0086\u008B\u0085\u009D f.{yT\nPLK'.<6\u0007\u0007\u0004", "") });
		}

		/// <summary>
		/// Get the index of the thoughts in ascending order
		/// </summary>
		/// <returns></returns>
		public List<_xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x> ____x_x_x_xxx____x_xxx_x()
		{
			var thoughtIds = this.____x__xxxxxxxx__xxxx_xx._x_x_x_x__xx_x_x___xx();

			var result = this.__xxx_xxxx__x_x_x__x__xx(thoughtIds, this.______x__xx__xx___xx__x_);

			if (result.___x__x____x__x_xxx_x___())
			{
				var ordered = result.Thoughts.OrderBy(thought => thoughtIds.IndexOf(thought.Id)).ToList();
				this._xx_xx_x_x__x_____xx___x(ordered);
				return ordered;
			}
			return new List<_xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x>();
		}

		/// <summary>
		/// Get the index of the thoughts in ascending order
		/// </summary>
		/// <returns></returns>
		public List<_xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x> __x____xxxx_xxx_xx_xx_xx()
		{
			var result = this.__xxx_xxxx__x_x_x__x__xx(__xx_x__xxx_x__xx_xxx_x._x_____xx_x_xxxxxxxx__x, this.______x__xx__xx___xx__x_);

			if (result.___x__x____x__x_xxx_x___())
			{
				var ordered = result.Thoughts.OrderBy(thought => __xx_x__xxx_x__xx_xxx_x._x_____xx_x_xxxxxxxx__x.IndexOf(thought.Id)).ToList();
				this._xx_xx_x_x__x_____xx___x(ordered);
				return ordered;
			}
			return new List<_xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x>();
		}

		/// <summary>
		/// Get thoughts in ascending order
		/// </summary>
		/// <param name="thoughtIds"></param>
		/// <param name="flag"></param>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.___xxx__x_xxxx_xxx_xxxx __xxx_xxxx__x_x_x__x__xx(
			IEnumerable<System.Guid> thoughtIds,
			bool flag
			)
		{
			var missingIds = new HashSet<System.Guid>(thoughtIds);
			var thoughts = new List<_xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x>();
			thoughts.AddRange(this.__xx_x__xxx_x__xx_xxx_x.__xx_xx_x_xx_x_xx_xxxx_(missingIds, flag));

			foreach (var cached in thoughts)
			{
				missingIds.Remove(cached.Id);
			}
			if (missingIds.Count == 0)
			{
				return _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.___xxx__x_xxxx_xxx_xxxx.__x___xx_x_xxxx__x_x___(thoughts);
			}

			var fetched = this.__x__x_x____x__x__x_xx_x.__x__x__xxx_x__xxx_____x(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, missingIds, flag);
			if (!fetched.___x__x____x__x_xxx_x___())
			{
				return fetched;
			}
			_xx____xx_x_x_____x_x___();
			_xxx__xx_x_x_xx_x_x_x_xx();
			this.__xx_x__xxx_x__xx_xxx_x.__xx_________x___xxxx_xx(fetched.Thoughts);

			thoughts.AddRange(fetched.Thoughts);
			var ordered = new List<_xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x>();
			foreach (var thtId in thoughtIds)
			{
				var tht = thoughts.SingleOrDefault(thought => thought.Id == thtId);
				if (tht != null)
				{
					ordered.Add(tht);
				}
			}
			return _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.___xxx__x_xxxx_xxx_xxxx.__x___xx_x_xxxx__x_x___(ordered);
		}

		/// <summary>
		/// Get the set of Nlp Source types
		/// </summary>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____[] __xxxx_xx__xx__xxx_x_()
		{
			return this.__xxx_xx_x__x___xxx__(_x_x_xxxxx_xx___x_x_____, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.__xxxx__x__x_xx__x_xxx_x___xxx___x__x__xx__xx___x_, false).Item.Where(source => source.Type == _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.__x_xx___xxx_x_xx____x).ToArray();
		}

		/// <summary>
		/// Get the set of Nlp Source types
		/// </summary>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____[] _x_x_xxxxx__x_x___x_xx_x()
		{
			return this.__xxx_xx_x__x___xxx__(_x_x_xxxxx_xx___x_x_____, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.__xxxx__x__x_xx__x_xxx_x___xxx___x__x__xx__xx___x_, false).Item.Where(source => source.Type == _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.__x_x_xxxx_xx_xxxx_xx_x_xxx).ToArray();
		}

		/// <summary>
		/// Get a requested node
		/// </summary>
		/// <param name="nodeId"></param>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_xx___x___xxx_x_xx_x_ _x___xx________xx__x__x(System.Guid nodeId)
		{
			return this.__x__x_x____x__x__x_xx_x.___xxx___x__xxxx__xxxx(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, nodeId);
		}

		/// <summary>
		/// Get the configuration node
		/// </summary>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx_xx_x__x_x______xx_? ____x____xxxx_xxx_xx_xx_()
		{
			return this.__x__x_x____x__x__x_xx_x._xx_x_x___x_x_x_xx_x_xx_(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_);
		}

		/// <summary>
		/// Get the set of status thoughts
		/// </summary>
		/// <param name="statusId"></param>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx_xx_x__x_x______xx_? _x____x__x_xxx_x_xx__x_x(System.Guid statusId)
		{
			return this.__x__x_x____x__x__x_xx_x.____x__x_xx__xxxx_x___(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, statusId);
		}

		/// <summary>
		/// Resolve the specified thought, or attempt so
		/// </summary>
		/// <param name="thoughtId"></param>
		/// <param name="contextId"></param>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_xx___x___xxx_x_xx_x_ ___x_xxx____xx___x____x_(System.Guid thoughtId, System.Guid contextId)
		{
			return this.__x__x_x____x__x__x_xx_x._xxxxxxxxx_xx_xx_x___x_(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, new List<System.Guid>() { thoughtId }, contextId);
		}
		/// <summary>
		/// Resolve all of the specified tohughts
		/// </summary>
		/// <param name="thoughtIds"></param>
		/// <param name="contextId"></param>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_xx___x___xxx_x_xx_x_ ___x___x_xxxxxxx__xxx__(List<System.Guid> thoughtIds, System.Guid contextId)
		{
			return this.__x__x_x____x__x__x_xx_x._xxxxxxxxx_xx_xx_x___x_(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtIds, contextId);
		}

		/// <summary>
		/// Resolve the specified thought, or attempt so and getting any possible thoughts
		/// </summary>
		/// <param name="thoughtId"></param>
		/// <param name="name"></param>
		/// <param name="flag"></param>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_xx___x___xxx_x_xx_x_ ___x_xxx____xx___x____x_(System.Guid thoughtId, string name, bool flag)
		{
			var thoughtIds = new List<System.Guid>();
			if (thoughtId != System.Guid.Empty)
			{
				thoughtIds.Add(thoughtId);
			}
			return this.__x__x_x____x__x__x_xx_x._xxxxxxxxx_xx_xx_x___x_(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtIds, name, flag);
		}

		/// <summary>
		/// Resolve all of the specified tohughts
		/// </summary>
		/// <param name="thoughtIds"></param>
		/// <param name="name"></param>
		/// <param name="flag"></param>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_xx___x___xxx_x_xx_x_ ___x___x_xxxxxxx__xxx__(List<System.Guid> thoughtIds, string name, bool flag)
		{
			return this.__x__x_x____x__x__x_xx_x._xxxxxxxxx_xx_xx_x___x_(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, thoughtIds, name, flag);
		}

		/// <summary>
		/// Resolve the specified source being a collection of nodes
		/// </summary>
		/// <param name="sourceId"></param>
		/// <param name="contextId"></param>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx_xx_x__x_x______xx_ _x____xxxxx_____xx_xxxxx(System.Guid sourceId, System.Guid contextId)
		{
			return this.__x__x_x____x__x__x_xx_x.____xx_____xxx_x_x___xxx(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, new List<System.Guid>() { sourceId }, contextId);
		}

		/// <summary>
		/// Resolve the specified source being a collection of nodes
		/// </summary>
		/// <param name="sourceIds"></param>
		/// <param name="contextId"></param>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx_xx_x__x_x______xx_ _xxx____x___x_xx____x___(List<System.Guid> sourceIds, System.Guid contextId)
		{
			return this.__x__x_x____x__x__x_xx_x.____xx_____xxx_x_x___xxx(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, sourceIds, contextId);
		}

		/// <summary>
		/// Resolve the specified impressions
		/// </summary>
		/// <param name="impressionIds"></param>
		/// <param name="contextId"></param>
		/// <returns>Returns a dataset containing thought instances</returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_xx___x___xxx_x_xx_x_ _x_xx_x___xx__xx_xx_xx_(List<System.Guid> impressionIds, System.Guid contextId)
		{
			return this.__x__x_x____x__x__x_xx_x.__x___x__x__x_x_xxxx_xx_(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, impressionIds, contextId);
		}

		/// <summary>
		/// Resolve the specified impression
		/// </summary>
		/// <param name="impressionId"></param>
		/// <param name="contextId"></param>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_xx___x___xxx_x_xx_x_ _x_xxx_x_xx_____xx_____(System.Guid impressionId, System.Guid contextId)
		{
			return this.__x__x_x____x__x__x_xx_x.__x___x__x__x_x_xxxx_xx_(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, new List<System.Guid>() { impressionId }, contextId);

		}

		/// <summary>
		/// Resolve the specified impression
		/// </summary>
		/// <param name="impressionId"></param>
		/// <param name="name"></param>
		/// <param name="flag"></param>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_xx___x___xxx_x_xx_x_ _x_xxx_x_xx_____xx_____(System.Guid impressionId, string name, bool flag)
		{
			var configuration = this.__x__x_x____x__x__x_xx_x;
			var brainId = this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_;
			var impressionIds = impressionId != System.Guid.Empty ? new List<System.Guid>() { impressionId } : new List<System.Guid>();


			return configuration.__x___x__x__x_x_xxxx_xx_(brainId, impressionIds, name, flag);
		}


		/// <summary>
		/// Resolve the specified impressions
		/// </summary>
		/// <param name="impressionIds"></param>
		/// <param name="name"></param>
		/// <param name="flag"></param>
		/// <returns>Returns a dataset containing thought instances</returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx_xx___x___xxx_x_xx_x_ _x_xx_x___xx__xx_xx_xx_(List<System.Guid> impressionIds, string name, bool flag)
		{
			return this.__x__x_x____x__x__x_xx_x.__x___x__x__x_x_xxxx_xx_(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, impressionIds, name, flag);
		}

		/// <summary>
		/// Resolve the specified impression being a collection of nodes
		/// </summary>
		/// <param name="impressionId"></param>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx_xx_x__x_x______xx_ _x__xx___x__xx___x__x__(System.Guid impressionId)
		{
			return this.__x__x_x____x__x__x_xx_x._xxxx__xx_xx_xx_x_xx___x(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, new List<System.Guid>() { impressionId });
		}

		/// <summary>
		/// SResolve the specified impression being a collection of nodes
		/// </summary>
		/// <param name="impressionIds"></param>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.__xxx_xx_x__x_x______xx_ _x__xxx____x_xxxxx_xx(List<System.Guid> impressionIds)
		{
			return this.__x__x_x____x__x__x_xx_x._xxxx__xx_xx_xx_x_xx___x(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, impressionIds);
		}

		/// <summary>
		/// Verify the configuration object
		/// </summary>
		/// <returns>Returns the configuration object as provided by the server</returns>
		public _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___.___xx____x_xxxxx___xx_ _x_x_xx____xxx_xxx__xxx()
		{
			this._xx____xx_x_x_____x_x___();
			return this.__xx_x__xxx_x__xx_xxx_x._xxx_xxx_xxxxxxxx_x_x__;
		}

		/// <summary>
		/// Retrieve the latest configuration if the current copy is outdated
		/// </summary>
		private void _xx____xx_x_x_____x_x___()
		{
			lock (this._xxx_____xx_xx__x____x_x)
			{
				if (!this.__xx_x__xxx_x__xx_xxx_x._xxx_xxx_xxxxxxxx_x_x__.____xxxxxxx_xxxxx____xxx)
				{
					var stopwatch = Stopwatch.StartNew();
					var result = this.__x__x_x____x__x__x_xx_x.____x_______xx_x___xx_x_(this._x_x_xxxxx_xx___x_x_____);
					___xx_xxxxx_x____xx___xx._x____xxx__xxxxxxxx_x(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("oEP\\Z\"m 3\r\u001C\u0017\u001F\n¥øêêÄ\u0088ÛÄØ¡ë´¶\u0092Ç", "¬\u0096G\u0098Ñç") + $"{__xx_x__xxx_x__xx_xxx_x._xxx__x_x_x___xxx_xx_xxx.__x__xx_____xx_x___x__x_}" + __x_xxxx____xxxxxx____x_("3sO\u0008", "rT\tCq9O\u0090¢ùá") + $"{stopwatch.ElapsedMilliseconds}"), 1768);

					if (result.___x__x____x__x_xxx_x___())
					{
						this.__xx_x__xxx_x__xx_xxx_x._xx_xx_xxx_______x____(result.Item);
					}
				}
			}
		}
		/// <summary>
		/// Get the client API version
		/// </summary>
		/// <returns></returns>
		public _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___.______xx_x_x_x__xx___xx ___x_xx_x___x_xx___x___x()
		{
			this.__x_x_x_xx__x_x____xx();
			return __xx_x__xxx_x__xx_xxx_x._x__x_x_xxxx_xx_xx_xxx_x;
		}
	}
}
