using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;

namespace WelreLio._xx_xx_x__xx______x____x
{
	/// <summary>
	/// This is where we store stuff that must be easily accessible by the app whether it is online or not, since it should
	/// always be available from the local database.
	/// </summary>
	public partial class __x_xx____x_xxx__xx_x_xx
	{
		/// <summary>
		/// Loads the client history.
		/// </summary>
		/// <param name="state">An object from which to load the data.</param>
		public void LoadHistory(____x___x___xxxxxx_x_x_.__x_xx____x_x______x__xx state)
		{
			// If there are thoughts remembered from the past, load those first.
			List<Guid> pastThoughtIds;
			if (state != null)
			{
				pastThoughtIds = state.PastThoughtIds;
			}
			else
			{
				pastThoughtIds = ___xxx_x__xx_xxx_xx_xx__._x___x_x_xx_x___x_x_x(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, _x_x___xx__x__x__xxx__x._x_x_x__x_xx____xx__xxx_);
			}

			Guid id;
			id = _x_x___xx__x__x__xxx__x.__x___xx__x_xx___x____x;
			if (pastThoughtIds != null && pastThoughtIds.Count > 0)
			{
				var userUxUx_Current = _xx_xx__x_xxxx__x____xx(pastThoughtIds, true);

				for (int n = pastThoughtIds.Count - 1;  n >= 0;  n--)
				{
					var ux_Thought = userUxUx_Current.Thoughts.FirstOrDefault(ux_th => ((__xxx__xx_xxxxxxxxx_____)ux_th).Id == pastThoughtIds[n]);
					if (ux_Thought != null)
					{
						// Keep track of the last ID into which we loaded, for loading active/focused settings later on
						id = ((__xxx__xx_xxxxxxxxx_____)ux_Thought).Id;

						_x_xx_x___xxxx_x_xx_x__._x_xxx__xxx_x__x_x__x_x(((__xxx__xx_xxxxxxxxx_____)ux_Thought).Id);
					}
				}
			}

			// If there is a remembered item, mark it as the selected item
			Guid? newId = null;
			IAttachmentSource newRememberedItem = null;
			if (state != null)
			{
				__x_x__x_x_xxx_x_x_xx_x_._x___xx_xx_xxxx_xxxx_x__(state);

				if (state.ActiveThoughtId.HasValue && state.ActiveThoughtId.Value != Guid.Empty)
				{
					// Double-check that the ID in the state actually exists, in case it was deleted while offline!
					newId = GetLatestPastThought(state.ActiveThoughtId.Value) == null ? null : state.ActiveThoughtId;
					if (newId.HasValue && GetLatestPastThought(newId.Value).Thought == null)
						newId = null;
				}

				if (state.FocusedItemType == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Thought)
				{
					newRememberedItem = GetLatestPastThought(state.FocusedItemId.Value).Thought;
				}
				else if (state.FocusedItemType == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Link)
				{
					newRememberedItem = _x_xxxxxxx_xx_xx__xx__(state.FocusedItemId.Value).Link;
				}
			}

			if (newId.HasValue)
				id = newId.Value;

			var activeThought = GetLatestPastThought(id).Thought;
			if (activeThought == null)
			{
				// Uh-oh, we don't even have one... let's take any one then!
				var thoughtIds = new List<Guid>();
				thoughtIds.Add(_x_x___xx__x__x__xxx__x.__x___xx__x_xx___x____x);
				if (pastThoughtIds != null && pastThoughtIds.Count > 0)
					thoughtIds.AddRange(pastThoughtIds);

				foreach (var thoughtId in thoughtIds)
				{
					activeThought = GetLatestPastThought(thoughtId).Thought;
					if (activeThought != null)
						break;
				}
			}
			if (activeThought == null)
				throw new Exception("" + _x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__);

			if (activeThought.ForgottenDateTime.HasValue)
				__xx_xx____x_xx__xxxx___(true);

			_x______xxx__xxxx______x(id, true, null);
			if (newRememberedItem == null)
				__x_x__x_x_xxx_x_x_xx_x_._xx_x__xx__x_xxx___xxx_x(new ____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____(id, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Thought, ____x___x___xxxxxx_x_x_.__xx_xx_x__x__xxxx___x_x._x_xx_x_x_x___x__));
			else if (newRememberedItem.______x___xxxxxx____x_x_ == _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Thought)
				__x_x__x_x_xxx_x_x_xx_x_._xx_x__xx__x_xxx___xxx_x(new ____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____(newRememberedItem.Id, newRememberedItem.______x___xxxxxx____x_x_, ____x___x___xxxxxx_x_x_.__xx_xx_x__x__xxxx___x_x._x_xx_x_x_x___x__));
			else
				__x_x__x_x_xxx_x_x_xx_x_.__x___xxxxxxxxx__x___xx(new ____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____(newRememberedItem.Id, newRememberedItem.______x___xxxxxx____x_x_, ____x___x___xxxxxx_x_x_.__xx_xx_x__x__xxxx___x_x._x_xx_x_x_x___x__));

			__x_x__x_x_xxx_x_x_xx_x_._x_x_x___x__x__x__xx_xx();
		}

		#region Read methods

		/// <summary>
		/// Whether we should show the wizard to add the first thought in a newly created brain.
		/// </summary>
		public bool ShouldShowFirstThoughtWizard()
		{
			return _xxxx_xx___x_xxxx___x___.__xxx_x__xx_______xx_xx(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__);
		}

		/// <summary>
		/// Fetches all the distinct past versions of the given item, along with the number of days between the current date
		/// and the moment of the requested version. This can be used to show a menu or a form to the user to select a
		/// specific version to restore.
		/// </summary>
		public void FetchPastVersions(Action<int, int, string> callback)
		{
			_xxxx_xx___x_xxxx___x___._xx_x__xxx__x_xxx_x_x_x_(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, callback);
		}

		/// <summary>
		/// Fetches a list with attachments for the given item.
		/// </summary>
		/// <param name="itemId">The ID for the thought or link.</param>
		/// <param name="itemType">The type of the item.</param>
		/// <returns>A list of attachments.</returns>
		public List<_xxxxxx_xx_xxx_xx___x_xx> GetAttachments(Guid itemId, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ itemType)
		{
			return GetAttachmentList(itemId, itemType, true, false).Item.Where(a => ____xxx________xx_x_x_x.Contains(a._xxxx_x____xxxx__x___xx) && !a._x_x__x_x_x__x__x_x___xx).OrderBy(a => a._xx__xxxx_x__x_x_x_x__x.Position).ToList();
		}

		#region BLL remote invocations

		/// <summary>
		/// Fetches a list with attachments for the given item and subtype.
		/// </summary>
		/// <param name="itemId">The ID for the thought or link.</param>
		/// <param name="itemType">The type of the item.</param>
		/// <returns>A list of attachments or a specific subtype.</returns>
		public LogicGenericResponse<List<_xxxxxx_xx_xxx_xx___x_xx>> FetchAttachments(Guid itemId, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ itemType)
		{
			var response =  _xxxx_xx___x_xxxx___x___.__xxxxx_xxxxx_x_x_xx__xx(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, itemId, itemType);
			return LoadAttachmentViews(response);
		}

		#endregion
		/// <summary>
		/// Loads the attachments into a list of view objects from the given returned list.
		/// </summary>
		private LogicGenericResponse<List<_xxxxxx_xx_xxx_xx___x_xx>> LoadAttachmentViews(__xx_xxxxx_x___x_xx__x__ response)
		{
			var attachments = new List<_xxxxxx_xx_xxx_xx___x_xx>();
			if (response.HasAnyErrors())
			{
				return response.__x__x__x__xx_x_x_xxxxxx<LogicGenericResponse<List<_xxxxxx_xx_xxx_xx___x_xx>>>();
			}

			foreach (var attachment in response.Data.Attachments)
			{
				string date;
				if (_x_x___xx__x__x__xxx__x.___x_x___xxx_x_xx_____x_)
					date = "";
				else
				{
					date = _xx_x____xx__x__x___x___.____x_x_xx_xxxx_x_x_.__xx_xxxxx__xxxx________(attachment);
				}

				var view = new _xxxxxx_xx_xxx_xx___x_xx(attachment, date);
				attachments.Add(view);
			}

			return LogicGenericResponse<List<_xxxxxx_xx_xxx_xx___x_xx>>.CreateSuccessWithItem(attachments);
		}

		/// <summary>
		/// Fetches a list with attachments for the given item and subtype.
		/// </summary>
		/// <param name="itemId">The ID for the thought or link.</param>
		/// <param name="itemType">The type of the item.</param>
		/// <param name="checkPresenceOnly">Whether we are just checking for the presence of items, which may be true even for unloaded items (if they have attachments).</param>
		/// <param name="includeCalendarEvents">If true, also puts the calendar events of the item at the top of the list.</param>
		/// <returns>A result holding the attachment list.</returns>
		public LogicGenericResponse<List<_xxxxxx_xx_xxx_xx___x_xx>> GetAttachmentList(Guid itemId, _x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___ itemType, bool checkPresenceOnly, bool includeCalendarEvents = false)
		{
			List<_xxxxxx_xx_xxx_xx___x_xx> attachments = null;
			_xx_x____xx__x__x___x___.___xx_xxx_xx_x_xx_x_x___(itemId, out attachments);
			if (attachments == null)
			{
				var response = FetchAttachments(itemId, itemType);
				if (response.HasAnyErrors())
				{
					return response;
				}

				attachments = response.Item;
				_xx_x____xx__x__x___x___._xxx___xxxx_x_x__xxx(itemId, attachments);
			}
			if (!checkPresenceOnly)
				RemoveUnloadedSideAttachments(attachments);

			var sortedAttachments = attachments.OrderBy(a => a.___xxxxxxx___xxx__x_xx__).ThenBy(a => a._xx_x_x____xx__x_x__x).ToList();

			if (includeCalendarEvents)
			{
				var details = _x__x_xxxx_x_xx_xx___(itemId);
				if (details.CalendarEvents != null && details.CalendarEvents.Count > 0)
				{
					var calendarAttachment = new _xxxxxx_xx_xxx_xx___x_xx(details.CalendarEvents);
					sortedAttachments.Insert(0, calendarAttachment);
				}
			}

			return LogicGenericResponse<List<_xxxxxx_xx_xxx_xx___x_xx>>.CreateSuccessWithItem(sortedAttachments);
		}

		/// <summary>
		/// Removes the side attachments from the list.
		/// </summary>
		public static void RemoveUnloadedSideAttachments(List<_xxxxxx_xx_xxx_xx___x_xx> attachments)
		{
			attachments.RemoveAll(
				a => a._x_x__x_x_x__x__x_x___xx || a._xxxx_x____xxxx__x___xx == _x_xx__x___x_x_x_x____x_.Sketch || a._xxxx_x____xxxx__x___xx == _x_xx__x___x_x_x_x____x_.SideTimelines || a._xxxx_x____xxxx__x___xx == _x_xx__x___x_x_x_x____x_.RecentThoughts || a._xxxx_x____xxxx__x___xx == _x_xx__x___x_x_x_x____x_.SuggestedThoughts);
		}
		#region BLL remote invocations

		/// <summary>
		/// Fetches the events for the given item.
		/// </summary>
		/// <returns>A list of events.</returns>
		public LogicGenericResponse<List<__x_x_xxx_____x_x__x___x>> FetchEvents(Guid itemId, int count, bool includeAll)
		{
			return _xxxx_xx___x_xxxx___x___._xxxx_xxxx_x______xxxx(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, itemId, count, includeAll);
		}

		/// <summary>
		/// Fetches the events between the given dates.
		/// </summary>
		/// <returns>A list of events.</returns>
		public LogicGenericResponse<List<__x_x_xxx_____x_x__x___x>> FetchEvents(DateTime startDate, DateTime endDate, int count)
		{
			return _xxxx_xx___x_xxxx___x___._xxxx_xxxx_x______xxxx(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, startDate, endDate, count);
		}

		/// <summary>
		/// Gets the given thought, logging the error and returning an error result if that fails.
		/// </summary>
		public _x__xx_x___xx___xxxx___ GetThoughtSafely(Guid thoughtId)
		{
			try
			{
				return _____xxxxx_x_xx_xxx____(thoughtId, false, false);
			}
			catch (Exception ex)
			{
				____xxxxx_x_xx_xxxxxxx_._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x__xx_x_x_x_x___x___x("\u0012@\n", "\u000F\u008A\u00AD\"Úx÷9IÄ\\oÖ"), new object[] { ex }), 536);
				if (Debugger.IsAttached)
					throw;
				return LogicResponse<_x__xx_x___xx___xxxx___>.CreateErrorResponse((List<string>)null);
			}
		}

		/// <summary>
		/// Gets the given thought from the local cache, or an empty result if it is not there.
		/// </summary>
		public ___xxxxx_xx___x__xx___xx._x_x____xxx_xxx__x__x_x GetThoughtFromCache(Guid thoughtId, bool loadIfMissing = true, bool excludeExtras = false)
		{
			__x_x__xx__x___x_x_x__x_ cache = _xx_x____xx__x__x___x___;
			if (cache == null)
				return new ___xxxxx_xx___x__xx___xx._x_x____xxx_xxx__x__x_x(true);

			var result = cache._xx___x___xx_x____x_x__x(thoughtId, false, _x_x___xx__x_xxx____x_x_, loadIfMissing, false, !excludeExtras && __x__xx__x__x_____xx_xx_);
			if (result == null)
				return new ___xxxxx_xx___x__xx___xx._x_x____xxx_xxx__x__x_x(true);

			return result;
		}

		/// <summary>
		/// Fetches the text for the given item and date.
		/// </summary>
		public LogicGenericResponse<string> FetchText(Guid itemId, DateTime date)
		{
			return _xxxx_xx___x_xxxx___x___._x___x_x___xxxxx_x___xx_(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, itemId, date);
		}
		#endregion
		#endregion

		/// <summary>
		/// Gets a date for the given item from the client history state.
		/// </summary>
		public LogicGenericResponse<DateTime?> FetchDate(Guid itemId)
		{
			return _xxxx_xx___x_xxxx___x___._x_xxx__x_x___x___xxxx(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, itemId);
		}

		/// <summary>
		/// Gets the latest past thought specific to the given version date snapshot.
		/// </summary>
		public _xxx_____x_x__xx___xx_x_ GetLatestPastThought(Guid thoughtId)
		{
			return _xxxx_xx___x_xxxx___x___.____x_xx_x__xx__xx_x___(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, thoughtId);
		}
	}
}
