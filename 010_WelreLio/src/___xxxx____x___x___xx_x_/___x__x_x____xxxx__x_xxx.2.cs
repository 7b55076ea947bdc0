/*
 * Persists and restores the UI session of one brain and offers lookups of thoughts, links and
 * their names. LoadSession reads a JSON file whose path comes from Brain.Id and hands the result,
 * or null, to RestoreSession. SaveSession writes the view's focused item, active thought and
 * thought history into a session object and serializes it to the same path. RestoreSession chooses
 * a start thought from the history, the saved active thought and the home thought, falling back
 * through them in turn, and then tells the view what to focus. The remaining methods are thin
 * wrappers over BrainOperations keyed by Brain.Id, plus helpers that build a link's text from the
 * names of the two thoughts it joins.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio.___xxxx____x___x___xx_x_;

/// <summary>
/// Defines a base class for the UI logic of an open brain.
/// </summary>
public abstract partial class ___x__x_x____xxxx__x_xxx
{
	/// <summary>
	/// Loads the saved session, if any, and restores it.
	/// </summary>
	public void LoadSession()
	{
		// The path depends only on Brain.Id, so SaveSession writes the same file that this method
		// reads for a given brain.
		string sessionPath = ___xx_xxxx___xx_x____xxx._xxx___x_x___xxx___x_xxx(Brain.Id);
		// Both stay null when the file is missing or cannot be read or parsed. A null session
		// makes RestoreSession rebuild the state from the stored history.
		WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.__xxx__x__x__xxxxx session = null;
		string json = null;
		if (File.Exists(sessionPath))
		{
			// Read and parse failures are logged and swallowed, so a damaged file leads to a
			// restore from history instead of an exception.
			try
			{
				json = File.ReadAllText(sessionPath);
				session = Newtonsoft.Json.JsonConvert.DeserializeObject<WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.__xxx__x__x__xxxxx>(json);
			}
			catch (Exception readException)
			{
				Log._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(__xxxx___x_x_x_x_x__x_x_("¥\u009F\u008D\u0090\u008Cpb}w\0DO@[+>q/7\u000F\u0001\u0011[æìãòìÌÍßÓ»¡¡±ý´\u0087\u0097\u0081Qm}etW_WW4\u0012=0.0\u001E\u0010\u000C\u001A¦", "7&÷\u008B\u0008\u00AD"), sessionPath, __xxxx___x_x_x_x_x__x_x_("6", ""), $"{readException}")));
			}
		}
		// The restore runs even when no file exists, because RestoreSession handles a null
		// session.
		try
		{
			RestoreSession(session);
		}
		catch (Exception restoreException)
		{
			Log.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(__xxxx___x_x_x_x_x__x_x_("$\u0010\u000C\u0013\rðâý÷\u0080ÄÏÀÛ«¾ñ±±Æ¬\u0084\u008BosAtz^~@Z6,jw", "&E]\u0098\u0005æó"), $"{restoreException}", __xxxx___x_x_x_x_x__x_x_("Ú¤»\u0097\u0085\u0092\u0096ksusNIIKi5);3gD", "xÑY-M\u0018$²ÒV"), json)));
			// When a restore with a saved session fails, it is retried once with null, which drops
			// the saved state. If the null restore itself failed, there is nothing left to fall
			// back on.
			if (session != null)
			{
				Log._x__xxx___xx_xxx_x__xx_x(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__xxxx___x_x_x_x_x__x_x_("", "µÏ\tÐj#v\u0092>")));
				RestoreSession(null);
			}
			else
			{
				Log._x__xxx___xx_xxx_x__xx_x(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__xxxx___x_x_x_x_x__x_x_("", "\u001FôÔ[?ØXë*åcË")));
				// The bare throw keeps the original stack trace of the failed restore.
				throw;
			}
		}
	}

	/// <summary>
	/// Saves the current session.
	/// </summary>
	public void SaveSession()
	{
		// Without a view or a focused item nothing is saved, because the focused item's id and
		// type are read just below.
		if ((View == null) || (View.__xxx__xx__x_____x_____ == null))
		{
			return;
		}
		string sessionPath = ___xx_xxxx___xx_x____xxx._xxx___x_x___xxx___x_xxx(Brain.Id);
		// The session comes from the view. Its focus, active thought and history fields are
		// overwritten with current values before it is serialized.
		WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.__xxx__x__x__xxxxx session = View.___xxxxx__xx____x_x_xxxx;
		session.FocusedItemId = View.__xxx__xx__x_____x_____.Id;
		session.FocusedItemType = View.__xxx__xx__x_____x_____._x__xxx_____x___xx_xx___;
		session.ActiveThoughtId = View.___x__xxxx__xxxx___xxxx;
		session.PastThoughtIds = ThoughtSelection._xxx_xxx____x__xx_xx_xx();
		// Serialize and write failures are only logged, so a failed save does not reach the caller
		// as an exception.
		try
		{
			string json = Newtonsoft.Json.JsonConvert.SerializeObject(session);
			File.WriteAllText(sessionPath, json);
		}
		catch (Exception writeException)
		{
			Log._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(string.Concat(__xxxx___x_x_x_x_x__x_x_("\u0017!\u0003\u0002\u001E\u0001\u0015ìä±ûþÓÊÜÏâ¾¸¾²\u0080Ì\u0080\u009Fp`q{w_E]]a\u0018#3%4\u000E\0\néôúðò×ÿÂÝÍ\u0095¹µ¯\u0087É", ""), sessionPath, __xxxx___x_x_x_x_x__x_x_("s", "AqåºFw$<2"), $"{writeException}")));
		}
	}

	/// <summary>
	/// Restores the history, the active thought and the focused item of a session.
	/// </summary>
	/// <param name="session">The session to restore, or null to start from the stored history.</param>
	public void RestoreSession(WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.__xxx__x__x__xxxxx session)
	{
		List<Guid> pastThoughtIds;
		int index;
		// The home thought is the default start. A found history entry or a valid saved active
		// thought replaces it.
		Guid startThoughtId = Brain.HomeThoughtId;
		if (session != null)
		{
			pastThoughtIds = session.PastThoughtIds;
		}
		else
		{
			// Without a session, the history comes from PathParser for this brain and user.
			pastThoughtIds = PathParser.____x___x_xxx_x__x__x_xx(Brain.Id, Brain.UserId);
		}
		Guid? activeThoughtId;
		WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IAttachmentSource focusedItem;
		WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x startThought;
		WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx._xx__x__x_xxx_xxxxx_ pastThoughts;
		WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x match;
		if ((pastThoughtIds != null) && (pastThoughtIds.Count > 0))
		{
			pastThoughts = SelectThoughts(pastThoughtIds, true);
			// The history is walked from last to first, and each id that is found is made active
			// and becomes the start. The earliest found id therefore wins. For example, with ids
			// [A, B, C] and B not found, C is set active first, then A, and startThoughtId ends as
			// A.
			for (index = pastThoughtIds.Count - 1; index >= 0; index--)
			{
				match = pastThoughts.Thoughts.FirstOrDefault((WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x thought) => thought.Id == pastThoughtIds[index]);
				if (match != null)
				{
					startThoughtId = match.Id;
					ThoughtSelection.SetActive(match.Id);
				}
			}
		}
		// Both start as null, so when there is no session the choice rests on the history and the
		// home thought alone.
		activeThoughtId = null;
		focusedItem = null;
		if (session != null)
		{
			// The view receives the session before the active thought and focus are resolved.
			View._xxx___x_x___xxxx___x_xx(session);
			// Guid.Empty counts as no active thought. A saved id is kept only when GetThought
			// returns a record and that record holds a thought.
			if (session.ActiveThoughtId.HasValue && (session.ActiveThoughtId.Value != Guid.Empty))
			{
				activeThoughtId = ((GetThought(session.ActiveThoughtId.Value) == null) ? null : session.ActiveThoughtId);
				if (activeThoughtId.HasValue && (GetThought(activeThoughtId.Value).Thought == null))
				{
					activeThoughtId = null;
				}
			}
			// The focused item is resolved by its saved type. Any other type leaves it null, and
			// the start thought is then focused.
			if (session.FocusedItemType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Thought)
			{
				focusedItem = GetThought(session.FocusedItemId.Value).Thought;
			}
			else if (session.FocusedItemType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Link)
			{
				focusedItem = LoadLink(session.FocusedItemId.Value, true).Link;
			}
		}
		// A valid saved active thought overrides the thought chosen from the history or the home
		// thought.
		startThoughtId = activeThoughtId ?? startThoughtId;
		startThought = GetThought(startThoughtId).Thought;
		// If the chosen id has no thought, the home thought is tried first and then the history
		// ids in list order. The first one that yields a thought is used.
		if (startThought == null)
		{
			List<Guid> candidateIds = new List<Guid>
			{
				Brain.HomeThoughtId
			};
			if ((pastThoughtIds != null) && (pastThoughtIds.Count > 0))
			{
				candidateIds.AddRange(pastThoughtIds);
			}
			foreach (Guid candidateId in candidateIds)
			{
				startThought = GetThought(candidateId).Thought;
				if (startThought != null)
				{
					break;
				}
			}
		}
		// When no candidate resolves, the exception message ends with the brain id.
		if (startThought == null)
		{
			throw new Exception(__xxxx___x_x_x_x_x__x_x_("`K_VP2m22\u000C\rP\u0016\u0010¥åýóÕÁÎÚ\u009D°£½¬\u0087\u008F\u009AÕ\u009Aky2[RFG[\u001C", "Â\u008E%¬·\u000F%|") + Brain.Id.ToString());
		}
		// A start thought with a ForgottenDateTime causes this call with true before the start
		// thought is passed on below.
		if (startThought.ForgottenDateTime.HasValue)
		{
			_x_x_x_x_xxxxxxxx__x_xx(true);
		}
		_xx_xx_______xx_____x_x_(startThoughtId, true, null);
		// Thought focus and link focus use different view methods. Both receive an ImportTarget
		// with the same final argument.
		if (focusedItem == null)
		{
			View.____x____xx_x______xx_xx(new WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.ImportTarget(startThoughtId, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Thought, WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_._x___xx_x__xxx_x__xxx___._____x__xxx__xxx__x_));
		}
		else if (focusedItem._x__xxx_____x___xx_xx___ == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Thought)
		{
			View.____x____xx_x______xx_xx(new WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.ImportTarget(focusedItem.Id, focusedItem._x__xxx_____x___xx_xx___, WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_._x___xx_x__xxx_x__xxx___._____x__xxx__xxx__x_));
		}
		else
		{
			View.__xxxx_xxx_x____x___(new WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.ImportTarget(focusedItem.Id, focusedItem._x__xxx_____x___xx_xx___, WelreLio.___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_._x___xx_x__xxx_x__xxx___._____x__xxx__xxx__x_));
		}
		// This last view call runs after the focus has been set, on every path that reaches the
		// end.
		View._xxxxxx__xxx_x_____x_x();
	}

	/// <summary>
	/// Gets the items of an item.
	/// </summary>
	/// <param name="itemId">The item id.</param>
	/// <param name="itemTypes">The item types to use.</param>
	/// <param name="bypassCache">The bypassCache.</param>
	public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<List<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__>> GetItems(Guid itemId, int itemTypes, bool bypassCache)
	{
		// Brain.Id is added and the item type mask is passed through unchanged. The date-range
		// overload below works the same way.
		return BrainOperations._x__x__xxx__xx_x_x__x_(Brain.Id, itemId, itemTypes, bypassCache);
	}

	/// <summary>
	/// Gets the items of a time range.
	/// </summary>
	/// <param name="dateTimeFrom">The start of the range.</param>
	/// <param name="dateTimeTo">The end of the range.</param>
	/// <param name="itemTypes">The item types to use.</param>
	public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<List<WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__>> GetItems(DateTime dateTimeFrom, DateTime dateTimeTo, int itemTypes)
	{
		return BrainOperations._x__x__xxx__xx_x_x__x_(Brain.Id, dateTimeFrom, dateTimeTo, itemTypes);
	}

	/// <summary>
	/// Loads the data of a thought, returning a failed result instead of throwing unless a debugger is attached.
	/// </summary>
	/// <param name="thoughtId">The thought id.</param>
	public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.PlexResult LoadSafely(Guid thoughtId)
	{
		// GetPlex is called with both flags false.
		try
		{
			return GetPlex(thoughtId, false, false);
		}
		catch (Exception loadException)
		{
			Log.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__xxxx___x_x_x_x_x__x_x_("\u0011A\u0005", "\u001CÂBI±Ç¾«æq"), loadException));
			// With a debugger attached, the exception is rethrown so it breaks there. Otherwise a
			// failed PlexResult with a null message list is returned.
			if (System.Diagnostics.Debugger.IsAttached)
			{
				throw;
			}
			return WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.PlexResult>.__x_xxx_x_______x_x_x_xx((List<string>)null);
		}
	}

	/// <summary>
	/// Gets the details of a thought.
	/// </summary>
	/// <param name="thoughtId">The thought id.</param>
	/// <param name="includeForgottenThoughts">The includeForgottenThoughts.</param>
	/// <param name="isInternalUse">The isInternalUse.</param>
	public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx._x___x__xx_____x__x__xx_ GetThoughtDetails(Guid thoughtId, bool includeForgottenThoughts = true, bool isInternalUse = false)
	{
		// A missing session and a null result from the session call both yield a new details
		// object built with true, so this method does not return null.
		OpenBrainSession source = Session;
		if (source == null)
		{
			return new WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx._x___x__xx_____x__x__xx_(true);
		}
		// The last flag is true only when the call is not for internal use and the instance flag
		// is set.
		return source.___x__xxx_xx_xxx____x_x(thoughtId, false, _x___xxxxxxxxxx_x_xx_xxx, includeForgottenThoughts, false, !isInternalUse && _x__xx__x_xxx_xx_xxx___x) ?? new WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx._x___x__xx_____x__x__xx_(true);
	}

	/// <summary>
	/// Gets the relation text of a thought at a date.
	/// </summary>
	/// <param name="thoughtIdA">The thought id.</param>
	/// <param name="relationDate">The relation date.</param>
	public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<string> GetRelationText(Guid thoughtIdA, DateTime relationDate)
	{
		// Brain.Id is added to the thought id and date, and the call goes straight through.
		return BrainOperations._x_x_xxxxxxx__x_x____x_(Brain.Id, thoughtIdA, relationDate);
	}

	/// <summary>
	/// Gets the date of an item.
	/// </summary>
	/// <param name="itemId">The item id.</param>
	public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<DateTime?> GetItemDate(Guid itemId)
	{
		// Brain.Id is added to the item id.
		return BrainOperations._xxxxxxxx___x____x_____(Brain.Id, itemId);
	}

	/// <summary>
	/// Gets a thought.
	/// </summary>
	/// <param name="thoughtId">The thought id.</param>
	public WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ThoughtRecord GetThought(Guid thoughtId)
	{
		// The returned record can hold a null Thought, which callers in this class check.
		return BrainOperations._xx____x_x_x___xx___x_x(Brain.Id, thoughtId);
	}

	/// <summary>
	/// Gets the thought or link an item reference points to.
	/// </summary>
	/// <param name="itemReference">The item reference.</param>
	public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IAttachmentSource GetAttachmentSource(___x_x_xxxx_x__xx__xxxx_.ImportTarget itemReference)
	{
		// The reference's ThoughtId also serves as the link id when SourceType is Link.
		if (itemReference.SourceType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Thought)
		{
			return BrainOperations._xx____x_x_x___xx___x_x(Brain.Id, itemReference.ThoughtId).Thought;
		}
		if (itemReference.SourceType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Link)
		{
			return BrainOperations._____x_xx_x_xx______x__(Brain.Id, itemReference.ThoughtId).Link;
		}
		// Source types other than Thought and Link throw, with the type appended to the message.
		throw new Exception(string.Concat(__xxxx___x_x_x_x_x__x_x_("\u008C¨§»\u0086\u0098\u0096\u009E\"}xxkBDG\u001A.:o:4\n\0R\u001Bõó®òó×\u008A", "r\u0013¤\u009F0+eÉ"), $"{itemReference.SourceType}"));
	}

	/// <summary>
	/// Gets the thought or, failing that, the link with an id.
	/// </summary>
	/// <param name="itemGuid">The item id.</param>
	public WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IAttachmentSource GetAttachmentSource(Guid itemGuid)
	{
		// The thought lookup is tried first. If it yields no thought, the link lookup's result is
		// returned as it is.
		WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IAttachmentSource source = BrainOperations._xx____x_x_x___xx___x_x(Brain.Id, itemGuid).Thought;
		if (source != null)
		{
			return source;
		}
		source = BrainOperations._____x_xx_x_xx______x__(Brain.Id, itemGuid).Link;
		return source;
	}

	/// <summary>
	/// Gets the name of a thought or link.
	/// </summary>
	/// <param name="itemId">The item id.</param>
	/// <param name="itemType">The item type.</param>
	/// <returns>The <see cref="string"/>.</returns>
	public string GetItemName(Guid itemId, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x itemType)
	{
		// Types other than Thought and Link return the empty string. The thought branch returns
		// the name as stored, while the link branch replaces null with the empty string.
		string name = "";
		if (itemType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Thought)
		{
			name = GetThought(itemId).Thought.___xx_x__xxxxxx_xxxxxxx;
		}
		else if (itemType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Link)
		{
			WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink link = LoadLink(itemId, true).Link;
			if (string.IsNullOrEmpty(link.___xx_x__xxxxxx_xxxxxxx))
			{
				// An endpoint whose thought record is null is shown by its id string. The two
				// names fill a text template through GetText only when the link has no name of its
				// own.
				string nameA = ((GetThought(link.ThoughtIdA) == null) ? link.ThoughtIdA.ToString() : GetThought(link.ThoughtIdA).Thought.___xx_x__xxxxxx_xxxxxxx);
				string nameB = ((GetThought(link.ThoughtIdB) == null) ? link.ThoughtIdB.ToString() : GetThought(link.ThoughtIdB).Thought.___xx_x__xxxxxx_xxxxxxx);
				name = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(__xxxx___x_x_x_x_x__x_x_("H}wTB@Aj*/&v\u0013\u000F\u0003\u001F5íýõÓûÃÍÆÖµ\u009C¦¢±\u0081", ":y\u001B<qÊT\u0012ñ"), nameA, nameB);
			}
			else
			{
				name = link.___xx_x__xxxxxx_xxxxxxx;
			}
			name = name ?? "";
		}
		return name;
	}

	/// <summary>
	/// Gets the label of a thought or the name of a link.
	/// </summary>
	/// <param name="itemId">The item id.</param>
	/// <param name="itemType">The item type.</param>
	/// <returns>The <see cref="string"/>.</returns>
	public string GetItemLabel(Guid itemId, WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x itemType)
	{
		string label = "";
		if (itemType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Thought)
		{
			// The link branch matches GetItemName except for the text key passed to GetText.
			label = GetThought(itemId).Thought.Label;
		}
		else if (itemType == WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Link)
		{
			WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink link = LoadLink(itemId, true).Link;
			if (string.IsNullOrEmpty(link.___xx_x__xxxxxx_xxxxxxx))
			{
				string nameA = ((GetThought(link.ThoughtIdA) == null) ? link.ThoughtIdA.ToString() : GetThought(link.ThoughtIdA).Thought.___xx_x__xxxxxx_xxxxxxx);
				string nameB = ((GetThought(link.ThoughtIdB) == null) ? link.ThoughtIdB.ToString() : GetThought(link.ThoughtIdB).Thought.___xx_x__xxxxxx_xxxxxxx);
				label = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(__xxxx___x_x_x_x_x__x_x_("", "\\ÂcÌô\u0015\u001D"), nameA, nameB);
			}
			else
			{
				label = link.___xx_x__xxxxxx_xxxxxxx;
			}
			label = label ?? "";
		}
		return label;
	}

	/// <summary>
	/// Gets a description of a link from the names of the thoughts it joins.
	/// </summary>
	/// <param name="linkId">The link id.</param>
	/// <returns>The <see cref="string"/>.</returns>
	public string GetLinkDescription(Guid linkId)
	{
		// The text is always built from the two endpoint names, even when the link has its own
		// name.
		WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink link = LoadLink(linkId, true).Link;
		string nameA = ((GetThought(link.ThoughtIdA) == null) ? link.ThoughtIdA.ToString() : GetThought(link.ThoughtIdA).Thought.___xx_x__xxxxxx_xxxxxxx);
		string nameB = ((GetThought(link.ThoughtIdB) == null) ? link.ThoughtIdB.ToString() : GetThought(link.ThoughtIdB).Thought.___xx_x__xxxxxx_xxxxxxx);
		return WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(__xxxx___x_x_x_x_x__x_x_("", "ÉIx¼NãßÏ{òM\u0091="), nameA, nameB);
	}

	/// <summary>
	/// Replaces the matches of the name pattern in a text.
	/// </summary>
	/// <returns>The <see cref="string"/>.</returns>
	private static string SanitizeName(string text)
	{
		// The static pattern field, the text and two strings from __xxxx___x_x_x_x_x__x_x_ are
		// passed to NoteHtmlUtility, and its result is returned.
		return WelreLio._x_xxxx___xx_xx_xx_x_.NoteHtmlUtility._xxxxx_x_x_x____x_x___(___xxxx_xxx__x___x__xx_, text, __xxxx___x_x_x_x_x__x_x_("Ê\u009D\u0098qy+", "#>\u001Emýþü¡£"), __xxxx___x_x_x_x_x__x_x_("'", "¦¼¢\u0001]&\u0091&="));
	}

	/// <summary>
	/// Builds a path from one of two roots and a relative path.
	/// </summary>
	/// <returns>The <see cref="string"/>.</returns>
	private static string BuildPath(string relativePath, bool useAlternateRoot)
	{
		// The flag picks InternalFileProtocol or FileProtocol as the prefix. In both cases one
		// character of the relative path is replaced before the path is appended.
		if (useAlternateRoot)
		{
			return InternalFileProtocol + relativePath.Replace(__xxxx___x_x_x_x_x__x_x_("ö", ""), __xxxx___x_x_x_x_x__x_x_("Ò", "rF\u009D§rKÜF«¥4#"));
		}
		return FileProtocol + relativePath.Replace(__xxxx___x_x_x_x_x__x_x_("ð", "~ýKä\n·±\u00173æÄ"), __xxxx___x_x_x_x_x__x_x_("»", "\u000CLñJ£z\u0081ó6·«"));
	}
}
