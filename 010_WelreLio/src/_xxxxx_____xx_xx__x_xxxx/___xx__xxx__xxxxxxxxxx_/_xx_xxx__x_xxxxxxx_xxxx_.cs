/*
 * Decides whether a brain's data can and should be exchanged with the server and, when it should,
 * runs that exchange through a sync client. Both public methods go through DetermineSyncState,
 * which asks the sync client whether syncing is allowed now and settles the sync mode. In Checking
 * mode it also builds a time window with BuildSyncWindow and looks for local and server changes
 * inside that window. The first public method adds a pending-conflict check, gathers pending item
 * ids from the client store and passes the window and ids to the exchange call; the second only
 * reports the resulting state. Failures reported by the sync client come back as failed results
 * built from its errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._x_xx__xx__xx_xxxxxx_;
using WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx;
using WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_;
using WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx_xx_x_xxxxx_xxx_x;
using WelreLio._xxxxx_____xx_xx__x_xxxx.___xxxxx_xx_xx__x_xxxx_;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx.___xx__xxx__xxxxxxxxxx_;

/// <summary>
/// Keeps no mutable state: every field is readonly and set once in the constructor, so each call
/// works only from its arguments and the injected services.
/// </summary>
public sealed class _xx_xxx__x_xxxxxxx_xxxx_
{
	/// <summary>
	/// Hands out a sync client per call, chosen by a value taken from the request or the brain
	/// info.
	/// </summary>
	private readonly _x_xxx_x__x_____xx__xxx _syncClientFactory;

	private readonly IBrainDataConnectionManager _brainDataConnectionManager;

	/// <summary>
	/// Asked for local changes inside the window while the server-change query runs on another
	/// thread.
	/// </summary>
	private readonly _x____x___xx__x_xx__x_x _localChangeDetector;

	/// <summary>
	/// A connection is opened for each use and disposed at the end of its using block.
	/// </summary>
	private readonly IClientDataConnectionManager _clientDataConnectionManager;

	private readonly IDataExchangeLogger _logger;

	public _xx_xxx__x_xxxxxxx_xxxx_(_x_xxx_x__x_____xx__xxx syncClientFactory, IBrainDataConnectionManager brainDataConnectionManager, _x____x___xx__x_xx__x_x localChangeDetector, IClientDataConnectionManager clientDataConnectionManager, IDataExchangeLoggerProvider loggerProvider)
	{
		_syncClientFactory = syncClientFactory;
		_brainDataConnectionManager = brainDataConnectionManager;
		_localChangeDetector = localChangeDetector;
		_clientDataConnectionManager = clientDataConnectionManager;
		// The logger name is decoded here at construction; DecodeString reads four key characters,
		// so its key must be at least four characters long.
		_logger = loggerProvider._xx______x_xx______xx___(DecodeString(" \u0013çËâö÷Ë\u0082ðÖ¨\u00AD¡¢ó·\u0092\u009C\u009A/[vx~jNUV4./!3\u0011", "\u00A0->h\u0017"));
	}
	public __xxx____x____xx_xxx _x__x__xxxx_x___x__x_xxx(_xxxx_x_xxx__x_x_xxx_xxx request)
	{
		_xxx_xx_xxx__x____xx_x_x syncClient = _syncClientFactory.__x_x_x___xx_x__xx__xxx_(request.__xxx___x_xxxx_xxx_x_x);
		// Passing true makes DetermineSyncState also reject windows that contain conflicting items
		// in the brain store.
		____xx_x_x_xxxx___xxx<___xxxxx_xxxx___x_x___x> stateResult = DetermineSyncState(request.__xx_x___xxx_xxxxxx_xx__, request.____x__xx_x_xxxxxxxx_x_, true);
		// An error from state detection is returned as this method's result type, carrying the
		// same errors.
		if (stateResult._xxx____xxx_xxx_xx___xx_())
		{
			return stateResult.__xx_x_x_xxx__xxxxx__x_<__xxx____x____xx_xxx>();
		}
		___xxxxx_xxxx___x_x___x state = stateResult.Item;
		// This flag is false when syncing is not allowed now or conflicts were found; the state
		// message is then added after a fixed prefix.
		if (!state.__xx_xx__x__xx_xx__x__x_)
		{
			__xxx____x____xx_xxx failure = _____xx_xxxxxxx__x__xx<__xxx____x____xx_xxx>.__xx_xx_xx___x_x_xx_x_(new string[] { DecodeString("ØÃÇÞØÊå¿ª´\u0082ÒÏ", "($°\u009EÍ") + state._xxx__x_x_xx___x_xxx____ });
			// Copies the state's second flag onto the failure, so callers can tell apart reasons
			// such as a sync already in progress, which clears that flag.
			failure.__x__x_xxx____xxx__xx_ = state._x___x_xxx____x_x_x_;
			return failure;
		}
		// Nothing to exchange: for example, in Online mode the server-change flag is set, so this
		// branch is skipped; in a mode that is neither Online nor Offline both flags stay false
		// and the method returns without calling the server.
		if (!state._____xxx_x_xx_____xxxx_x && !state._xxx_x__x_x_xxxx___xxxxx)
		{
			return new __xxx____x____xx_xxx
			{
				_x_xxx__x_____xx_x_xx__ = false
			};
		}
		_x___x__x_xxx_xxx___x_xx window;
		List<Guid> pendingIds;
		// Only Checking mode has a window computed by DetermineSyncState; the other modes build
		// one below.
		if (state._x_xxx_xxx_x__x___xxx_xx == __xxx__xxx_xxx_x____xx_.Checking)
		{
			window = state._xxxxxx__xx___xxxxxx_x_;
			using (_xx_x__xxx_x__xx__xx__x_ connection = _clientDataConnectionManager._x_x_x_xxx_xx___xxxx__xx())
			{
				// Pending items are read for this request's two ids and reduced to their Guid
				// values.
				pendingIds = connection._x_x_xxx_______x_x_xx(request.__xxx___x_xxxx_xxx_x_x, request.___x_x_xxxx_____x_xx_).Select((__x__x__x__x_xx____xx___ pendingItem) => pendingItem.__xxxxxx_x_xxxxxxxxx_x_x).ToList();
			}
			if (pendingIds.Count > 0)
			{
				// The count is formatted with thousands separators, so 1234 is logged as "1,234".
				_logger._xx____xx_xx_xxx_x_x__x_(____x_x_x_____xxxxxxx__x.Information, request, DecodeString("RbxpnWC__\u001F", "±Ñß\u009Cij\u001Aå»&") + string.Format("{0:#,0}", pendingIds.Count) + DecodeString("{pB?~R6tK\u0004RnguDѼ\U00097bbda", "A{å¼²s"), 78);
			}
		}
		else
		{
			DateTime now = DateTime.UtcNow;
			// With no common sync point, the window opens at DateTime.MinValue and closes a fixed
			// span after now, so it covers all earlier history.
			window = new _x___x__x_xxx_xxx___x_xx
			{
				BrainId = request.___x_x_xxxx_____x_xx_,
				NewSyncPointDateTime = now,
				WindowOpenDateTime = DateTime.MinValue,
				WindowCloseDateTime = now + __x__x_xxx___xxxxx_xxx_._x_xx_xx__xx__x___xxx__x
			};
			// Outside Checking mode no pending ids are sent.
			pendingIds = new List<Guid>();
		}
		// The exchange receives the window, the mode and the pending ids; its result item is
		// carried into the returned value.
		____xx_x_x_xxxx___xxx<_xx__x___xxxxxxx_x_xxx_> exchangeResult = syncClient.__xxx__x__xxxx_x_x______(request._xxxxxxx__xxx_x_x__xx_xx, request.___x_x_xxxx_____x_xx_, window, state._x_xxx_xxx_x__x___xxx_xx, pendingIds, request._x_x_xx_x_x_xxx_xx_xx__x);
		if (!exchangeResult.___x_x_x_______x_x_x_x__())
		{
			return exchangeResult.__xx_x_x_xxx__xxxxx__x_<__xxx____x____xx_xxx>();
		}
		// A successful result records the mode, window and pending ids so the caller can act on
		// exactly what was exchanged.
		return new __xxx____x____xx_xxx
		{
			_x_xxx___xxx_xx____x_x__ = state._x_xxx_xxx_x__x___xxx_xx,
			______x__xxxx_xxx___x = window,
			_x_xxx__x_____xx_x_xx__ = true,
			_xxxxxx_xxxxxx_____xxx = exchangeResult.Item,
			_x___xxx__xx____xxxx__x = pendingIds
		};
	}
	/// <summary>
	/// Reports the sync state without the conflict check and without exchanging data.
	/// </summary>
	public ___xxxxx_xxxx___x_x___x _x_xx____x__xxxxxxx_xxxx(___xxx_xx___x__x____xx_x brain)
	{
		____xx_x_x_xxxx___xxx<___xxxxx_xxxx___x_x___x> result = DetermineSyncState(brain._xx_x_x_xx__x_x__x_xx__x, brain.__x____x___xxx_xxxxx_xx_, false);
		// A null item means DetermineSyncState failed; the first error then becomes the state's
		// message, with the first flag set.
		if (result.Item != null)
		{
			return result.Item;
		}
		return new ___xxxxx_xxxx___x_x___x
		{
			_xx____xxx___xxx__x_____ = true,
			_xxx__x_x_xx___x_xxx____ = result.Errors[0]
		};
	}
	/// <summary>
	/// Turns each character into a new one by XOR with a value that changes with its position, and
	/// returns the resulting string.
	/// </summary>
	private static string DecodeString(string text, string key)
	{
		// The seed is the sum of the first four key characters; later key characters are ignored.
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			// The mask for position i is (seed + 7·i) mod 255, so it stays in 0..254 and repeats
			// every 255 characters.
			chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
		}
		return new string(chars);
	}
	private ____xx_x_x_xxxx___xxx<___xxxxx_xxxx___x_x___x> DetermineSyncState(____xxxxx_xxxx_____xxx brainInfo, __xxx__xxx_xxx_x____xx_ requestedMode, bool checkPendingConflicts)
	{
		_x___x__x_xxx_xxx___x_xx window;
		Dictionary<Guid, _xx__x___xxxxxxx_x_xxx_> knownItems;
		___xxxxx_xxxx___x_x___x state = new ___xxxxx_xxxx___x_x___x();
		_xxx_xx_xxx__x____xx_x_x syncClient = _syncClientFactory.__x_x_x___xx_x__xx__xxx_(brainInfo._x_xxxx_x__xxx_xxxx__xx_);
		// The check is made against the current UTC time.
		__x__xxx_xxx_xx__x_____ syncCheck = syncClient.__x__x__x_xxx_xxxx__x_(brainInfo._x_x_x_x____x_____x___x_, DateTime.UtcNow);
		if (syncCheck._xxx____xxx_xxx_xx___xx_())
		{
			return syncCheck.__xx_x_x_xxx__xxxxx__x_<____xx_x_x_xxxx___xxx<___xxxxx_xxxx___x_x___x>>();
		}
		// A refusal is not an error: it returns a successful result whose state says why syncing
		// cannot go ahead.
		if (!syncCheck.CanSync)
		{
			state.__xx_xx__x__xx_xx__x__x_ = false;
			state._x___x_xxx____x_x_x_ = true;
			// Each failure reason picks a message text; two network reasons share one, and any
			// unlisted reason gets a default.
			switch (syncCheck.FailReason)
			{
			case _x__x_x__xxxxxx__xx__xx_.CloseWindowIsNotMinutesAlign:
				state._xxx__x_x_xx___x_xxx____ = _x_x_xx___xxx_x_x_x___.GetText(DecodeString("õÔÚØì\u008C¢¥±\u0097Â§\u0093olT~xCIA_/+*", "¥Ü§|"), 0, false);
				break;
			case _x__x_x__xxxxxx__xx__xx_.NextSyncTimeHasPassed:
				state._xxx__x_x_xx___x_xxx____ = _x_x_xx___xxx_x_x_x___.GetText(DecodeString("", "\u008A;0yd;ön\u008C¤`s"), 0, false);
				break;
			case _x__x_x__xxxxxx__xx__xx_.LaptopOnBattery:
				state._xxx__x_x_xx___x_xxx____ = _x_x_xx___xxx_x_x_x___.GetText(DecodeString("=\u000C\u0012à¤ÔêíÉß\u009Aö«§¹º«\u0088¯\u009F\u0093ggdA{W_ZU/", "{}UKa"), 0, false);
				break;
			case _x__x_x__xxxxxx__xx__xx_.NotConnectedToAC:
				state._xxx__x_x_xx___x_xxx____ = _x_x_xx___xxx_x_x_x___.GetText(DecodeString("A`ND\0pN1%#v\u001D\u0014\u000C\u001D\u0015ËúÑäíÌËÝÓ¯¯\u0081³ª£¾»½", "÷Ù-\u0013ø"), 0, false);
				break;
			case _x__x_x__xxxxxx__xx__xx_.NoInternetConnection:
				state._xxx__x_x_xx___x_xxx____ = _x_x_xx___xxx_x_x_x___.GetText(DecodeString("üÏÓ§å\u0097«\u0092\u0088\u009CÛ¾vj{wiTlT_(#??\n\u0016", "ûÏwlD²»¹¼r-G]"), 0, false);
				break;
			case _x__x_x__xxxxxx__xx__xx_.NetworkDoesNotAllowAccessToInternet:
			case _x__x_x__xxxxxx__xx__xx_.InternetConnectionIsSlow:
				state._xxx__x_x_xx___x_xxx____ = _x_x_xx___xxx_x_x_x___.GetText(DecodeString("\u0098«·\u0083É½\u0090\u008Ern`PSw\\PL\"8868", "Ù\u0017¬.T\u008Fq"), 0, false);
				break;
			case _x__x_x__xxxxxx__xx__xx_.ClientServerMismatch:
				state._xxx__x_x_xx___x_xxx____ = _x_x_xx___xxx_x_x_x___.GetText(DecodeString("$=110\u001a4>aktSM71?-$$$$<:\u0005/c_d(\u001c<\u001c\"-> |\u001c$$*2>g+-$0;{2)&g p2$&*/*9", "yu~xRHlBFOCR]OYM;)"), 0, false);
				break;
			case _x__x_x__xxxxxx__xx__xx_.ServerError:
				state._xxx__x_x_xx___x_xxx____ = _x_x_xx___xxx_x_x_x___.GetText(DecodeString("\u000e\t'Ep3F'$60mtu{'u{qwzescquh/\")%%bnmF", "m~_MǁF"), 0, false);
				break;
			case _x__x_x__xxxxxx__xx__xx_.AccountNotAllowed:
				state._xxx__x_x_xx___x_xxx____ = _x_x_xx___xxx_x_x_x___.GetText(DecodeString("H[GS\u0019{7><(O;\u0016\u0018\u001EÖîáíÒÎÍÁÕ¬¤", "6+Gr\u0094\u0085M×ke:à"), 0, false);
				break;
			case _x__x_x__xxxxxx__xx__xx_.SyncInProgress:
				state._xxx__x_x_xx___x_xxx____ = _x_x_xx___xxx_x_x_x___.GetText(DecodeString("", ""), 0, false);
				// A sync already in progress clears the second flag, unlike every other refusal.
				state._x___x_xxx____x_x_x_ = false;
				break;
			default:
				state._xxx__x_x_xx___x_xxx____ = _x_x_xx___xxx_x_x_x___.GetText(DecodeString("´\u0097\u009B\u009F*N`kOU\0`R($>/1$\u001F\u0015\u0012ìÚäöêÀ", "ok&æ\u009CêNþ"), 0, false);
				break;
			}
			return ____xx_x_x_xxxx___xxx<___xxxxx_xxxx___x_x___x>.__x_xx_x____xx_xx____xxx(state);
		}
		__xxx__xxx_xxx_x____xx_ mode;
		// When this static check on the brain id and client key passes, Checking is forced
		// whatever mode was requested.
		if (__xx__x__x_x_xxx_x__xx_x.__x__xxxxxx_xxx_x_x_xx(brainInfo._x_x_x_x____x_____x___x_, brainInfo._x_xxxx_x__xxx_xxxx__xx_))
		{
			mode = __xxx__xxx_xxx_x____xx_.Checking;
		}
		else
		{
			mode = requestedMode;
			// Offline and Checking requests are settled by asking whether there are changes: yes
			// gives Checking, no gives Offline; Online stays as requested.
			if (requestedMode == __xxx__xxx_xxx_x____xx_.Offline || requestedMode == __xxx__xxx_xxx_x____xx_.Checking)
			{
				____xx_x_x_xxxx___xxx<bool> hasChanges = syncClient._xxx_xxx_xxxx___x_xxx__x(brainInfo._x_x_x_x____x_____x___x_);
				if (hasChanges._xxx____xxx_xxx_xx___xx_())
				{
					return hasChanges.__xx_x_x_xxx__xxxxx__x_<____xx_x_x_xxxx___xxx<___xxxxx_xxxx___x_x___x>>();
				}
				mode = (hasChanges.Item ? __xxx__xxx_xxx_x____xx_.Checking : __xxx__xxx_xxx_x____xx_.Offline);
			}
		}
		state._x_xxx_xxx_x__x___xxx_xx = mode;
		if (mode == __xxx__xxx_xxx_x____xx_.Checking)
		{
			____xx_x_x_xxxx___xxx<_x___x__x_xxx_xxx___x_xx> windowResult = BuildSyncWindow(brainInfo, syncClient);
			if (windowResult._xxx____xxx_xxx_xx___xx_())
			{
				return windowResult.__xx_x_x_xxx__xxxxx__x_<____xx_x_x_xxxx___xxx<___xxxxx_xxxx___x_x___x>>();
			}
			window = windowResult.Item;
			bool hasLocalChanges;
			____xx_x_x_xxxx___xxx<_x_xxx_xxxxx__xx_xxx_xxx> serverChanges;
			// A conflict returns a new state object, so it carries only these three values and not
			// the mode set above.
			if (checkPendingConflicts)
			{
				using (_xxxx__xx___xxxx_x___xx_ brainConnection = _brainDataConnectionManager._x_x_x_xx___xx_xx_xx__x_(brainInfo))
				{
					if (brainConnection._xxxxx__x_x____xxxx_x__x<_x____x____x_xx_x___x_xx>(window).Any(item => item._x__xxxx___xxxxx_xxx____()))
					{
						return ____xx_x_x_xxxx___xxx<___xxxxx_xxxx___x_x___x>.__x_xx_x____xx_xx____xxx(new ___xxxxx_xxxx___x_x___x
						{
							__xx_xx__x__xx_xx__x__x_ = false,
							_xxx__x_x_xx___x_xxx____ = _x_x_xx___xxx_x_x_x___.GetText(DecodeString("[5%$561/27\u001aq{X%s%_wQ*~", "ȯdCU"), 0, false),
							_x___x_xxx____x_x_x_ = true
						});
					}
				}
			}
			// Maps known item ids from the client store; Dictionary.Add throws if the store yields
			// the same id twice.
			knownItems = new Dictionary<Guid, _xx__x___xxxxxxx_x_xxx_>();
			using (_xx_x__xxx_x__xx__xx__x_ clientConnection = _clientDataConnectionManager._x_x_x_xxx_xx___xxxx__xx())
			{
				foreach (___xx_xx_xxx_xx__x____ entry in clientConnection._xxx__x___xx____xxxx_x(brainInfo._x_x_x_x____x_____x___x_))
				{
					knownItems.Add(entry.____xxx__xxx_x_x_____x__, entry.__xxxx_x___x__xxxx_xx_x_);
				}
			}
			// The server query runs on the thread pool so local change detection can run at the
			// same time on this thread.
			Task<____xx_x_x_xxxx___xxx<_x_xxx_xxxxx__xx_xxx_xxx>> serverChangesTask = Task.Run(() => syncClient._xx___xxx_x_x__x___xxx_(brainInfo._x_x_x_x____x_____x___x_, window, knownItems));
			WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.EnableExceptionLogging(serverChangesTask);
			hasLocalChanges = _localChangeDetector.__xx___xx___x_x_xxxx__x(brainInfo, window);
			// Blocks until the server query ends; an exception inside the task is rethrown here
			// wrapped in AggregateException.
			serverChanges = serverChangesTask.Result;
			if (serverChanges._xxx____xxx_xxx_xx___xx_())
			{
				return serverChanges.__xx_x_x_xxx__xxxxx__x_<____xx_x_x_xxxx___xxx<___xxxxx_xxxx___x_x___x>>();
			}
			state.__xx_xx__x__xx_xx__x__x_ = true;
			state._____xxx_x_xx_____xxxx_x = hasLocalChanges;
			state._xxx_x__x_x_xxxx___xxxxx = serverChanges.Item._x_x__xxx____x__x_x__x;
			state._xxxxxx__xx___xxxxxx_x_ = window;
		}
		else
		{
			// Outside Checking mode no lookups are made: Online means server changes and Offline
			// means local changes.
			state._xxx_x__x_x_xxxx___xxxxx = ((mode == __xxx__xxx_xxx_x____xx_.Online) ? true : false);
			state.__xx_xx__x__xx_xx__x__x_ = true;
			state._____xxx_x_xx_____xxxx_x = mode == __xxx__xxx_xxx_x____xx_.Offline;
		}
		return ____xx_x_x_xxxx___xxx<___xxxxx_xxxx___x_x___x>.__x_xx_x____xx_xx____xxx(state);
	}
	/// <summary>
	/// Builds a window that ends a fixed span after now and opens that same span before the first
	/// common sync point found.
	/// </summary>
	private ____xx_x_x_xxxx___xxx<_x___x__x_xxx_xxx___x_xx> BuildSyncWindow(____xxxxx_xxxx_____xxx brainInfo, _xxx_xx_xxx__x____xx_x_x syncClient)
	{
		_x___x__x_xxx_xxx___x_xx window = new _x___x__x_xxx_xxx___x_xx();
		window.BrainId = brainInfo._x_x_x_x____x_____x___x_;
		window.NewSyncPointDateTime = DateTime.UtcNow;
		window.WindowCloseDateTime = window.NewSyncPointDateTime + __x__x_xxx___xxxxx_xxx_._x_xx_xx__xx__x___xxx__x;
		DateTime? openTime = null;
		int offset = 0;
		bool stop = false;
		// Pages through sync point ids from the sync client, starting at offset 0 and advancing by
		// each page's size, until an empty page arrives.
		while (true)
		{
			____xx_x_x_xxxx___xxx<List<Guid>> idsResult = syncClient.__xxx_xx_xxxx_xxx___xx(brainInfo._x_x_x_x____x_____x___x_, offset);
			if (!idsResult.___x_x_x_______x_x_x_x__())
			{
				// A failed page aborts with a message that includes the first error from that
				// page, or null if it has none.
				return _____xx_xxxxxxx__x__xx<____xx_x_x_xxxx___xxx<_x___x__x_xxx_xxx___x_xx>>.__xx_xx_xx___x_x_xx_x_(new string[] { _x_x_xx___xxx_x_x_x___.GetText(DecodeString("²\u0091\u0081\u0095Ó@~auS\u0006iWT(.6\r\u000F5\u000B\u0001\u000EêïçýÌßÃ×ë\u00AD\u00A0¾£\u00AD", "vvwe"), new string[] { idsResult.Errors.FirstOrDefault() }) });
			}
			List<Guid> ids = idsResult.Item;
			if (ids.Count == 0)
			{
				break;
			}
			using (_xxxx__xx___xxxx_x___xx_ connection = _brainDataConnectionManager._x_x_x_xx___xx_xx_xx__x_(brainInfo))
			{
				foreach (Guid id in ids)
				{
					_x___x_xx__xxx___x_x__x_ syncPoint = connection.___xxx_xx_x_x_xx__x_x_x_<_x___x_xx__xxx___x_x__x_>(id);
					// Ids with no matching sync point in the brain store are skipped.
					if (!(syncPoint == null))
					{
						if (!openTime.HasValue)
						{
							// With span S and a first point at time T, the window opens at T − S;
							// a later point at T − S/2 is added, and one at T − 2S ends the
							// search.
							openTime = syncPoint.__x_____xx_x__x__x_x_xx - __x__x_xxx___xxxxx_xxx_._x_xx_xx__xx__x___xxx__x;
							window.CommonSyncPointId = syncPoint.Id;
						}
						else if (syncPoint.__x_____xx_x__x__x_x_xx >= openTime.Value)
						{
							window.AdditionalCommonSyncPointIds.Add(syncPoint.Id);
						}
						else
						{
							// The first point older than the open time stops both loops, so the
							// points after it are never examined.
							stop = true;
							break;
						}
					}
				}
			}
			if (stop)
			{
				break;
			}
			offset += ids.Count;
		}
		// If no id resolved to a sync point, no window can be built and an error is returned.
		if (!openTime.HasValue)
		{
			return _____xx_xxxxxxx__x__xx<____xx_x_x_xxxx___xxx<_x___x__x_xxx_xxx___x_xx>>.__xx_xx_xx___x_x_xx_x_(new string[] { _x_x_xx___xxx_x_x_x___.GetText(DecodeString("\u0004\u0019'\u0002k\u007f!c\u0017^u`r`/X!_%eWRnY53v<|_sNL,ןƛ񞛿\u0017,\"(h<b+jblka", "q\rCwd"), 0, false) });
		}
		window.WindowOpenDateTime = openTime.Value;
		return ____xx_x_x_xxxx___xxx<_x___x__x_xxx_xxx___x_xx>.__x_xx_x____xx_xx____xxx(window);
	}
}
