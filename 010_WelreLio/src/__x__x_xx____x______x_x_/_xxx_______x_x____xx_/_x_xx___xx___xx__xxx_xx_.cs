/*
 * Runs a background loop that, every five seconds, looks at each access context and either
 * requests a sync for its stored item or, when a per-context counter has reached five, logs a
 * warning and posts a warning event to the state machine. Warnings for the same context are
 * repeated at most every two minutes, and `_warningTimes` holds the time of the last one. An
 * optional second pass syncs pending entries that pass a filter, using a one-minute interval.
 * Stopping only sets a flag, which the loop reads between passes and between items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.__x__x_xx____x______x_x_.__x_xx_xxxx_x__xx_x_xx;
using WelreLio.__x__x_xx____x______x_x_.__x_xxx_x___xx____xxx;
using WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x;
using WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__xx_xx_xxx___xx_xx_x_x_;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxxx____x____x_;

namespace WelreLio.__x__x_xx____x______x_x_._xxx_______x_x____xx_;

/// <summary>
/// Implementation of the make-sync-happen service.
/// </summary>
public sealed class _x_xx___xx___xx__xxx_xx_
{
	private readonly IClientLogic _logic;

	private readonly _xx_____xx_xxxxx___x _repository;

	private readonly ___xx___xxxx_x_xxxxx_x_x _activity;

	private readonly IClientSyncOrchestrator _syncOrchestrator;

	private readonly _x_x___x_x_xx_xx_x_xx__x _connection;

	private readonly ____xxx_x_x_xxx_x_______ _configuration;

	private readonly ___xxxx_x__x___xx__x__x _stateMachine;

	/// <summary>
	/// Maps a context key to the time of its last warning. It is only touched by the background
	/// loop.
	/// </summary>
	private readonly Dictionary<string, DateTime> _warningTimes = new Dictionary<string, DateTime>();

	/// <summary>
	/// Once set, this flag is never cleared. A second start call therefore does nothing, even after
	/// a stop.
	/// </summary>
	private bool _started;

	private bool _stopRequested;

	private static readonly ILogger Logger = _x__xx_xx_x_xx___x_x_x_.GetLogger(Unscramble("\u0099¼¾\u00A0\u009B\u0091\u009E\u0090(NxrGGD\u0019m<\"0t \u001D\u001B\u0019.ýåñÔÁÉÏÒÙ±", "®ÞëT^¬¼r¶\u00159« "));

	/// <summary>
	/// Contexts with activity in the last minute are skipped on that pass.
	/// </summary>
	private static readonly TimeSpan ActivityThreshold = TimeSpan.FromMinutes(1.0);

	/// <summary>
	/// A context whose last sync was less than five minutes ago is skipped. For example, one synced
	/// 3 minutes ago is skipped and one synced 6 minutes ago is checked.
	/// </summary>
	private static readonly TimeSpan AccessSyncInterval = TimeSpan.FromMinutes(5.0);

	private static readonly TimeSpan PendingSyncInterval = TimeSpan.FromMinutes(1.0);

	/// <summary>
	/// This is the pause between passes, so a context becomes eligible within about five seconds
	/// after its interval runs out.
	/// </summary>
	private static readonly TimeSpan LoopDelay = TimeSpan.FromSeconds(5.0);

	private static readonly TimeSpan WarningRepeatInterval = TimeSpan.FromMinutes(2.0);

	public _x_xx___xx___xx__xxx_xx_(IClientLogic logic, _xx_____xx_xxxxx___x repository, ___xx___xxxx_x_xxxxx_x_x activity, IClientSyncOrchestrator syncOrchestrator, _x_x___x_x_xx_xx_x_xx__x connection, ____xxx_x_x_xxx_x_______ configuration, ___xxxx_x__x___xx__x__x stateMachine)
	{
		_logic = logic;
		_repository = repository;
		_activity = activity;
		_syncOrchestrator = syncOrchestrator;
		_connection = connection;
		_configuration = configuration;
		_stateMachine = stateMachine;
	}

	/// <summary>
	/// Stops the service.
	/// </summary>
	public void ___x_xx_x_xxx_x_x_()
	{
		_stopRequested = true;
	}

	/// <summary>
	/// Starts the service.
	/// </summary>
	public void _xxxxx_x_xxx__x_x_xxx__(bool includePending)
	{
		if (_started)
		{
			return;
		}
		_started = true;
		// The loop runs on a thread-pool task, and Thread.Sleep blocks that thread during each
		// pause.
		Task.Run(delegate
		{
			while (!_stopRequested)
			{
				try
				{
					CheckAccessContexts();
					if (includePending)
					{
						CheckPendingItems();
					}
				}
				catch (Exception ex)
				{
					// An exception ends the current pass, including for any contexts not yet
					// checked. It is logged, and the loop carries on after the delay.
					Logger.__xxx_x_xx__xxxxxx_(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(Unscramble("\u001C\u0018\u0004\u000B\u0005\u0008êåÿ¸üÇØÓÓ¶é§¿·\u0089\u0089Ó\u008ApfsrmVE]]a):\"2I\u0018\u000B\u0017ã§ìçýÊÄÂ\u0082\u009F", "jÏh¶<.µ7ñt") + $"{ex}", Array.Empty<object>()), 72);
				}
				Thread.Sleep(LoopDelay);
			}
		});
	}

	private void CheckAccessContexts()
	{
		foreach (_xxx__xxxx_xx_x_xxx____x accessContext in _logic.__xxxx_x_x_xx___xx_x_xxx)
		{
			if (_stopRequested)
			{
				return;
			}
			// Only the first stored record is used. The context is skipped when there is no record
			// or its status does not match.
			______x____xx_xx_xx__xxx item = _repository.____xxx__x_x__x_xxx__(accessContext).FirstOrDefault()?._xxx_x____x__xxxxx_x___;
			if (item != null && item._x_x_xx_____x_xx___xxx_ == _x_____x_xx___x___xx___x.__x_xxx___x_x___xxx_xx)
			{
				DateTime? lastSync = _repository.__x_xx__xxx_x_xxxxxxxx_x(accessContext);
				if (lastSync.HasValue && DateTime.UtcNow - lastSync.Value < AccessSyncInterval)
				{
					continue;
				}
				if (!(DateTime.UtcNow - _activity._xxx_xx_x__x_x_x___x_x(accessContext) < ActivityThreshold) && item.__xx____x__x_____xxx___x.___x___x____xx___x_x___x())
				{
					// Single throws if the number of matching statuses is not exactly one, and
					// that exception ends the pass. A count of 5 or more takes the warning path
					// instead of a sync.
					if (_logic.___xx___xxx_____xx______.Single(status => status.__xxxx_x_x__x__x__ == accessContext._xx_xxx___xx_xx_x__xx__ && status.________xxx__xxx_x__xxxx == accessContext.__xxx__xxx_x_x_xxxxx_x_)._xxxx_xx_x_xxxxxx____xxx >= 5)
					{
						if (_warningTimes.ContainsKey(accessContext._xxxxxx_x_xxx_xxxxxx_xx_))
						{
							// Repeats need more than two minutes since the last warning. With
							// warnings at 0 s and a check at 90 s, nothing is logged. At 125 s the
							// warning is sent again and the time is reset.
							if (DateTime.UtcNow - _warningTimes[accessContext._xxxxxx_x_xxx_xxxxxx_xx_] > WarningRepeatInterval)
							{
								Logger.__xx_xx_x___xxxxxx____x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(string.Concat(Unscramble("༷༭༶࿁༭༴༤༽྄྄࿆༽༳࿄࿂࿄࿉̈́́Ʌ࿈࿉࿉ळ࿆ளͥ̉ࡹऱ࿍ࡀ࡝", "ád©\u0006Úº7F^jþó@"), $"{accessContext._xx_xxx___xx_xx_x__xx__}", Unscramble("R\u0016æ§ÛæùÑ\u008A", "௱ൄܗษॿቬቆዂዠᔍᕾᖞᘅᘽ"), $"{accessContext.__xxx__xxx_x_x_xxxxx_x_}"), Array.Empty<object>()), 120);
								_stateMachine._xx__xx_xxxx_xx_x___x_x(___xx_x_xx_xxx__x_xx_xxx._xxxxxxx_xxx____xxxxxxxx(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("N]EQ\u0017\u0013,'%,\n\u0004\u00169\nòâÇâÌÊ", "×½7P\tÌÍõù"), 0, false), accessContext._xx_xxx___xx_xx_x__xx__, accessContext.__xxx__xxx_x_x_xxxxx_x_, ___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Warning, ____x_x_x_x____x_x___xx.None));
								_warningTimes[accessContext._xxxxxx_x_xxx_xxxxxx_xx_] = DateTime.UtcNow;
							}
						}
						else
						{
							Logger.__xx_xx_x___xxxxxx____x(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(string.Concat(Unscramble("Ãü÷ÕÜÚÔ¦è®£©\u008BÆ\u0081\u0080ok/prV\u000BpK!. u", ""), $"{accessContext._xx_xxx___xx_xx_x__xx__}", Unscramble("࠹ࡊଳ༲ስቌቕᏘ᎘ڕञةû", "°Ù=ûáæ'ú\u0018"), $"{accessContext.__xxx__xxx_x_x_xxxxx_x_}"), Array.Empty<object>()), 129);
							_stateMachine._xx__xx_xxxx_xx_x___x_x(___xx_x_xx_xxx__x_xx_xxx._xxxxxxx_xxx____xxxxxxxx(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("డౕಉቻቴ\u129fᄋተᑬᑏ亿乴倂", "㖩㖦㖦㗮㗖㗹"), 0, false), accessContext._xx_xxx___xx_xx_x__xx__, accessContext.__xxx__xxx_x_x_xxxxx_x_, ___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Warning, ____x_x_x_x____x_x___xx.None));
							_warningTimes.Add(accessContext._xxxxxx_x_xxx_xxxxxx_xx_, DateTime.UtcNow);
						}
					}
					else
					{
						if (_warningTimes.ContainsKey(accessContext._xxxxxx_x_xxx_xxxxxx_xx_))
						{
							// Removing the record means that the next time the count reaches five,
							// a warning is sent at once.
							_warningTimes.Remove(accessContext._xxxxxx_x_xxx_xxxxxx_xx_);
						}
						// The connection value is passed as the third argument here. The pending
						// pass passes false in that position instead.
						_syncOrchestrator.___x_xxx____x_xx__x__xx_(item, true, _connection._x_xx____xxxx__x_x____);
					}
				}
			}
		}
	}

	private void CheckPendingItems()
	{
		// Only entries in one specific state with their flag set are synced.
		foreach (__x___xx_x_x___x_x____ entry in _logic.___x__x_xxxxxx_x_x_xx_xx.Where(candidate => candidate._xxx_x___x_xx_x__xxxx_x == ____x_x__x__xxxxx__xxx_x._xxx__x__x__x_xx___xx && candidate.__x_xxx_x_xx__xx_xxx_x_x))
		{
			if (_stopRequested)
			{
				return;
			}
			______x____xx_xx_xx__xxx item = _configuration._x_xx___x__x_x____xxx___(entry.__x__xx__xx__xx_xxxx__xx);
			DateTime? lastSync = _repository.__x_xx__xxx_x_xxxxxxxx_x(item._x_x_x___x___x_xxx_x__x_);
			// Pending entries use a one-minute interval, shorter than the five minutes used for
			// access contexts.
			if (lastSync.HasValue && DateTime.UtcNow - lastSync.Value < PendingSyncInterval)
			{
				continue;
			}
			if (item.__xx____x__x_____xxx___x.___x___x____xx___x_x___x())
			{
				_syncOrchestrator.___x_xxx____x_xx__x__xx_(item, true, false);
			}
		}
	}

	/// <summary>
	/// Each char is XORed with ((seed + i × 7) mod 255), where seed is the sum of the first four
	/// key chars, wrapped to a char. The key must have at least four chars. Because XOR is its own
	/// inverse, applying the method twice with the same key returns the input.
	/// </summary>
	private static string Unscramble(string text, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
}
