/*
 * Builds and caches the client-side objects for each server brain and assembles per-entry results
 * from stored records. The ensure step fills three dictionaries keyed by serverBrainId under a
 * lock: host, server wrapper and connector. The lookup methods run that step before reading them,
 * so the first request for an id creates its objects. The list builder filters stored entries by
 * serverBrainId and by their persisted state, resolves settings, and wraps each entry with the
 * cached host and connector. A separate scan collects entries whose state is still Pending,
 * Uploading or Downloading, and a follow-up method passes each one's connection on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.___x___________xx_x_xx
{
	public partial class _x___xxxx_x_x____xxx_x : IClientLogic
	{
		/// <summary>
		/// Returns one result per stored entry of serverBrainId. An entry is skipped when it has no
		/// stored state, when its state is not Ready, or when a local settings read fails. For
		/// example, three entries of which one is Pending and one fails its settings read yield one
		/// result.
		/// </summary>
		private List<_xxxx_x__xxx__xxx____xx_> ____xx_x______x__xxx__x(Guid serverBrainId,
		                                                               WelreLio.___x___________xx_x_xx.__x__x_x_x___xxx_xxx__.
		                                                               __x_xxxxxxx___xxx__xx__x serverConnector)
		{
			var result = new List<_xxxx_x__xxx__xxx____xx_>();
			// Fetching the host first runs the ensure step for serverBrainId, and the same host
			// instance is then shared by every result.
			var brainHost = _xxx_x___x_____xxxx____(serverBrainId);
			var entries = _xx_x_x_x_xx_x___x_____
				.Where(item => item.__x_x_x__xx_xxxx_xx__x == serverBrainId)
				.ToArray();
			for (var i = 0; i < entries.Count(); i++)
			{
				var entry = entries[i];
				WelreLio._xx__x_x__xx_x___x_xx_._x_x_x_____xxxxxxxxx__xx connection;
				WelreLio._xx__x_x__xx_x___x_xx_.__xxxx__x_xx__xxx_xx__xx._xxx__x_xx_____x___xxxx_ pathResolver;
				string brainName;
				WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__xx_xxxxx__x______xxxxx
					brainSettings;
				bool hasSettings;
				____x_x_x_x__x_____xxx_ mode;
				WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx___x__x_____x connectionInfo;
				// The database scope covers only the state check, so a continue here disposes the
				// context before the next entry.
				using (var db = __xxxxxx____x_xx__xx___x.___xxx__xx_____________x())
				{
					var brainState =
						db.__x___x_x__xxxxx_x___x__<WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.
							_xxxx_xx_xxx__x_x__xx_x>(entry.__xxx______xxxxx___x__x);
					if (brainState == null ||
					    brainState._xx_xx___x__x___x___x_x != WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.
						    __xx____xxxxxxx___xxxxx.Ready) continue;
				}

				connection = _xxxxxxxxxxxx_x__x_xxx__(serverBrainId, entry.__xxx______xxxxx___x__x, false);
				pathResolver = _xxxxx_x_xx_x__xx_x__xx_._xxx_x__x___xxx_x_x_xxx_(connection);
				brainName = __x___x_x_x_x_x_xxxx_x__.___x________xxxx__xxx___(entry.__xxx______xxxxx___x__x, false);
				// Settings are read through the host only when the connection is classified as
				// Local. Any other connection gets a settings object holding just the entry id,
				// and hasSettings is false.
				if (__x_xxxx___xxxx_x_x_xxx_.__x_x_x______x_x__xx_x(connection) ==
				    WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.
					    __x__x__x__x_xxxx_x_x_xx.Local)
				{
					var settingsResult = brainHost.__x___xxx___xxxx_____xx_(entry.__xxx______xxxxx___x__x);
					// The result is cast to the generic type to read its success flag. On failure,
					// the first error is logged together with serverBrainId and the entry id, and
					// the entry is dropped.
					if (!((WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.
						__xxx_xxxx_____xxx_xxxx_<WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.
							_x_xxxxxx_xxx__xxxx_x_>) settingsResult)._x___x_x__x___xxxxx_x())
					{
						__x_xxx__xx__x__xxxxxx_._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_.
							_xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
							     __xxx__x____x__xx_x_x_x_("", "") + serverBrainId +
							     __xxx__x____x__xx_x_x_x_("Ö\"kbvwK\u0016\u0013", "à³\u0080å)\\\u0090´nêü3") +
							     entry.__xxx______xxxxx___x__x +
							     __xxx__x____x__xx_x_x_x_("#4^P[_E\u0004e", "") +
							     ((WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.
							       __xxx_xxxx_____xxx_xxxx_<
							     WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._x_xxxxxx_xxx__xxxx_x_
							   >)settingsResult).Errors[0]));
						continue;
					}

					brainSettings = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.
						__xx_xxxxx__x______xxxxx._x___xx_xxx_x__xx____x_(entry.__xxx______xxxxx___x__x,
						                                                 settingsResult.BrainSettings);
					hasSettings = true;
				}
				else
				{
					brainSettings = new
						WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.
						__xx_xxxxx__x______xxxxx
						{
							_x_x___x____xxx___xxxxx_ = entry.__xxx______xxxxx___x__x
						};
					hasSettings = false;
				}

				// A stored mode of zero falls back to Default; any other number is cast directly,
				// so a stored 2 becomes enum value 2.
				mode = (int) entry._xx_xxx___x__xx_x__xx_xx != 0
					? (____x_x_x_x__x_____xxx_) entry._xx_xxx___x__xx_x__xx_xx
					: ____x_x_x_x__x_____xxx_.Default;
				// For the non-local branch the settings id equals the entry id, so connection info
				// is built from that id.
				connectionInfo = __x_x__x_x_x_xxxxx_x____(serverBrainId, brainSettings._x_x___x____xxx___xxxxx_);
				result.Add(new _xxxx_x__xxx__xxx____xx_(brainSettings, serverBrainId, brainHost, serverConnector,
				                                    connection, pathResolver, mode, hasSettings, brainName, connectionInfo, true));
			}

			return result;
		}

		/// <summary>
		/// SingleOrDefault returns null when no server brain has this id and throws when more than
		/// one does. Otherwise the info combines brainId, five fields of the server brain and a
		/// null Guid?.
		/// </summary>
		public WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx___x__x_____x
			__x_x__x_x_x_xxxxx_x____(Guid serverBrainId, Guid brainId)
		{
			var serverBrain = _x__x_xxxx_xx_x_x_xx.SingleOrDefault(b => b._x_xx_xxxx_____xxxx_x_x_ == serverBrainId);
			if (serverBrain != null)
				return
					WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx___x__x_____x.
						_xx_xx_x__xx_xx______xxx(brainId, serverBrain._x_xx_xxxx_____xxxx_x_x_,
						                         serverBrain._x_x_xxx_xxx_x_x_x_x_xx, serverBrain._x_x_x_x____x__xx_x____,
						                         serverBrain._xx__x_x_xxxx___xxx____, serverBrain._xxx__xxx_xxxxx_xx_x_x__, default(Guid?));
			return null;
		}

		/// <summary>
		/// Enumerates every stored entry with its own database context and keeps those whose state
		/// is Pending, Uploading or Downloading. Entries with no stored state are left out. An
		/// exception while reading one entry is logged with its message and stack trace, and the
		/// scan continues with the next entry.
		/// </summary>
		public List<WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x._x_____x_x_x_____xx_>
			_x_x___x_x_xx_xx___xx_x()
		{
			var result = new List<WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x._x_____x_x_x_____xx_>();
			using (var db = __xxxxxx____x_xx__xx___x.___xxx__xx_____________x())
			{
				foreach (var entry in db.__xx_xx_x__xx___x__x__<WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x._x_____x_x_x_____xx_>()
				                                      )
					try
					{
						var state = db.__x___x_x__xxxxx_x___x__
							<WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x._xxxx_xx_xxx__x_x__xx_x>(
							 entry.__xxx______xxxxx___x__x);
						// The owner field must be empty or equal the entry's server brain id
						// formatted by Guid.ToString, which gives lowercase hyphenated text. For
						// example, an Uploading state with an empty owner field is kept, while one
						// owned by another id's string is skipped.
						if (state != null &&
						    (state._xx_xx___x__x___x___x_x == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.
								__xx____xxxxxxx___xxxxx.Pending ||
						     state._xx_xx___x__x___x___x_x == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.
								__xx____xxxxxxx___xxxxx.Uploading ||
						     state._xx_xx___x__x___x___x_x == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.
						     	__xx____xxxxxxx___xxxxx.Downloading) &&
						    (string.IsNullOrEmpty(state._xx_xx__xx____xxx__xxxx_) ||
						     state._xx_xx__xx____xxx__xxxx_ == entry.__x_x_x__xx_xxxx_xx__x.ToString()))
						{
							// Each kept entry is logged with its identifier and current state
							// before being added.
							__x_xxx__xx__x__xxxxxx_.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_.
							                                                 _xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
							                                                      __xxx__x____x__xx_x_x_x_("\u000C>-1\u0002M\u0017\u0014ðûåçêÀÈ\u0093Ø³©¦¸ý", "\u0015\u0011'üÑÉäõ¼") +
							                                                      state.___x____xx_____x__xx_xxx +
							                                                      __xxx__x____x__xx_x_x_x_("\u0010^Pe?';\u0015\rO", "Ë\u0007\u000CQ\\Q¶V") +
							                                                      state._xx_xx___x__x___x___x_x +
							                                                      __xxx__x____x__xx_x_x_x_("u", "")));
							result.Add(entry);
						}
					}
					catch (Exception ex)
					{
						__x_xxx__xx__x__xxxxxx_._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_.
						                                                 _xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
						                                                      __xxx__x____x__xx_x_x_x_("sE'.\"-\t\u0008\0U\u000Bëãýý¿ÇÙÀÞ¯¹¤¾°\u0082Ì\u0087\u0095\"nuc>FCAH48;39D\t\0\u0018ééý¯¼", "") +
						                                                      ex.Message +
						                                                      __xxx__x____x__xx_x_x_x_("\u0089", "õ\u0088Î6lOwÜl\u0096ñè") +
						                                                      ex.StackTrace));
					}
			}

			return result;
		}

		/// <summary>
		/// Processes the entries one at a time in list order. Each entry's connection is built from
		/// its server brain id and entry id, then passed with an empty string, the given options
		/// and false.
		/// </summary>
		public void _x_x_xxx_x____xx__xxx_(
			List<WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x._x_____x_x_x_____xx_> entries,
			_x__xx___xxx_xxx_x____xx options)
		{
			foreach (var entry in entries)
			{
				_xx_x_xx__x__xx_x___x___(
					_xxxxxxxxxxxx_x__x_xxx__(entry.__x_x_x__xx_xxxx_xx__x, entry.__xxx______xxxxx___x__x, false), "",
					options, false);
			}
		}

		/// <summary>
		/// First queries with the last flag false and repeats with it true only when brainId is not
		/// found. SingleOrDefault returns null if both queries miss and throws if the id appears
		/// twice.
		/// </summary>
		public _xxxx_x__xxx__xxx____xx_ _xx_xxxxxx_xxxxx____xx_(Guid brainId,
		                                                        Guid serverBrainId)
		{
			var brains = _x_x__x___xxxx__x_x__xx(serverBrainId, true, true, false);
			if (brains.SingleOrDefault(b => b.__xx_x_xxxx_x_xxx_x_x__x == brainId) ==
			 null)
				brains = _x_x__x___xxxx__x_x__xx(serverBrainId, true, true, true);
			return
				brains.SingleOrDefault(b => b.__xx_x_xxxx_x_xxx_x_x__x == brainId);
		}

		/// <summary>
		/// Runs the ensure step first, so the index below finds the host that step stores for every
		/// id.
		/// </summary>
		public WelreLio.___x___________xx_x_xx.__x__x_x_x___xxx_xxx__._xx_xxx_x_xx_x_xxx__x _xxx_x___x_____xxxx____(
			Guid serverBrainId)
		{
			_x__xxx_x_xx____x_xxxx_x(serverBrainId);
			return __xxx_xxx_x__xxxxxxxxx_x[serverBrainId];
		}

		/// <summary>
		/// The ensure step stores a wrapper only for ids other than the special constant checked
		/// there. For that constant this index has no entry to read.
		/// </summary>
		public WelreLio.___x___________xx_x_xx.__x__x_x_x___xxx_xxx__._x__x_x_xx_xx_xxx__xxxx_ ___xxx____x_xxxx___x_x_(
			Guid serverBrainId)
		{
			_x__xxx_x_xx____x_xxxx_x(serverBrainId);
			return _xx_x_xxxxxx_x______xxxx[serverBrainId];
		}

		/// <summary>get the server corrisponding to welrelio</summary>
		public WelreLio.___x___________xx_x_xx.__x__x_x_x___xxx_xxx__.__x_xxxxxxx___xxx__xx__x
			_x_x____x_x_x_xx______xx(Guid serverBrainId)
		{
			// Unlike the wrapper lookup, this checks ContainsKey and returns null for ids without
			// a connector, such as the special constant.
			_x__xxx_x_xx____x_xxxx_x(serverBrainId);
			if (!_x_xx_xx____xxx___xx__x_.ContainsKey(serverBrainId))
				return null;
			return _x_xx_xx____xxx___xx__x_[serverBrainId];
		}

		/// <summary>
		/// Creates each id's objects at most once. The lock prevents two callers from building them
		/// concurrently, and the host dictionary is written last, after the wrapper and connector.
		/// Its key is what later calls test to decide whether creation is needed. For the special
		/// constant id, no server, wrapper or connector is built, and the host starts with an empty
		/// member list. Single throws if the server brain or its server does not match exactly
		/// once.
		/// </summary>
		private void _x__xxx_x_xx____x_xxxx_x(Guid serverBrainId)
		{
			lock (__xx_xx_x_x_xxx_x_xxx_xx)
			{
				if (!__xxx_xxx_x__xxxxxxxxx_x.ContainsKey(serverBrainId))
				{
					var brainHost =
						__x_____x_xxxx_x_xx_xxxx._xx__x__x_xxx_x___xxxx_x<WelreLio.___x___________xx_x_xx.__x__x_x_x___xxx_xxx__._xx_xxx_x_xx_x_xxx__x>();
					List<Guid> memberIds;
					if (serverBrainId !=
					    WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.___x_x____x_x_xxxx_xx_x._xxxxx___x_x__x___xxxx__)
					{
						var serverBrain = _x__x_xxxx_xx_x_x_xx.Single(b =>
							b._x_xx_xxxx_____xxxx_x_x_ == serverBrainId);
						memberIds = serverBrain._xx__x__x_x__x_x__x_x_;
						var server = _xxx__x_x____x_xx__x_x().Single(s =>
							s.___x____xx_____x__xx_xxx ==
							serverBrain._xx_x___x__x_x_____x__x_);
						var serverLogic = __x_____x_xxxx_x_xx_xxxx._xx__x__x_xxx_x___xxxx_x<_______x__xxxx_xx_xxx_>()
							._x___x_x_x__xxx_xxxxx___(server, serverBrain);
						var serverWrapper =
							new WelreLio.___x___________xx_x_xx.__x__x_x_x___xxx_xxx__._x__x_x_xx_xx_xxx__xxxx_(serverLogic);
						_xx_x_xxxxxx_x______xxxx[serverBrainId] = serverWrapper;
						var connector = __x_____x_xxxx_x_xx_xxxx
							._xx__x__x_xxx_x___xxxx_x<WelreLio.___x___________xx_x_xx.__x__x_x_x___xxx_xxx__.IServerLogicConnectorFactory>()
							._x_x_x___xxxx___xx_x_x_x(serverLogic, serverBrainId);
						_x_xx_xx____xxx___xx__x_[serverBrainId] = connector;
					}
					else
					{
						memberIds = new List<Guid>();
					}

					// The host receives the member ids, serverBrainId and the Client role. It also
					// gets a callback bound to serverBrainId and the adapter method below as a
					// delegate.
					brainHost.____xx____x_xx_x___x_x_x(memberIds, serverBrainId, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.
						____x_x__x_xxxx__x__xx_.Client, ___xx_xx_x__x__xx_x_x__(serverBrainId),
					             id => __x__xx____xxx_xx___x_xx(serverBrainId, id), __x_xx___xx__xx_x_xxx__x);
					__xxx_xxx_x__xxxxxxxxx_x[serverBrainId] = brainHost;
				}
			}
		}

		/// <summary>
		/// Forwards both ids and the list, then casts the returned object to the expected type; an
		/// incompatible type throws InvalidCastException.
		/// </summary>
		private WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x_xxx_xx_x___xx___xx_x_ __x_xx___xx__xx_x_xxx__x(
			Guid firstId, Guid secondId, List<Guid> ids)
		{
			return
				(WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x_xxx_xx_x___xx___xx_x_
				) __xx__xx_____xxxxx_x___x.___xx_x_xx_x__x_xx__x_(firstId, secondId,
				                                                  ids);
		}

		/// <summary>
		/// Resolves the server that the server brain references. Single throws when the brain or
		/// the server is missing or duplicated.
		/// </summary>
		public WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.__xx_xxx_xxxx_xxx__xx___
			__xx_x___xx___xxx_x____x(Guid serverBrainId)
		{
			var serverBrain =
				_x__x_xxxx_xx_x_x_xx.Single(b =>
					b._x_xx_xxxx_____xxxx_x_x_ == serverBrainId);
			return
				_xxx__x_x____x_xx__x_x().Single(s =>
												s.___x____xx_____x__xx_xxx ==
												serverBrain._xx_x___x__x_x_____x__x_);
		}

		/// <summary>
		/// True when at least one cached server brain references this server's id, for example when
		/// two brains share it.
		/// </summary>
		public bool _____x___xx_xxx__x__xx_x(
			WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.__xx_xxx_xxxx_xxx__xx___ server)
		{
			return _x__x_xxxx_xx_x_x_xx.Count(b =>
				b._xx_x___x__x_x_____x__x_ == server.___x____xx_____x__xx_xxx) >
			0;
		}

		/// <summary>
		/// This overload passes false as the leading flag and discards the connection through out
		/// _.
		/// </summary>
		public bool ___xx_xx__x_x____xxx___(string input, out string firstPart, out string secondPart,
		                                    out Guid id, out string thirdPart)
		{
			return ___xx_xx__x_x____xxx___(false, input, out firstPart, out secondPart, out id, out thirdPart,
			                               out _);
		}

		/// <summary>
		/// This overload passes true as the leading flag and hands the connection back to the
		/// caller.
		/// </summary>
		public bool ___xx_xx__x_x____xxx___(string input, out string firstPart, out string secondPart,
		                                    out Guid id, out string thirdPart,
		                                    out WelreLio._xx__x_x__xx_x___x_xx_._x_x_x_____xxxxxxxxx__xx connection)
		{
			return ___xx_xx__x_x____xxx___(true, input, out firstPart, out secondPart, out id, out thirdPart,
			                               out connection);
		}
	}
}
