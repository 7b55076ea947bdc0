/*
 * Keeps up to 15 entry views, keyed by entry id plus brain id, so reopening an entry reuses its
 * loaded view. Views dropped by the cache are closed through its ItemRemoved handler.
 */
using System;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Sys;

namespace WelreLio.Desktop
{
	public class EntryViewCache
	{
		private const int MaxCachedViews = 15;

		private readonly IDependencyResolver _resolver;

		private SizedMemoryCache<Tuple<Guid, Guid>, IEntryView> _cache = new SizedMemoryCache<Tuple<Guid, Guid>, IEntryView>(15, false);

		public EntryViewCache(IDependencyResolver resolver)
		{
			_resolver = resolver;
			// Ties every removal reported by the cache to closing that view.
			_cache.ItemRemoved += OnViewRemoved;
		}

		public void Clear()
		{
			_cache.Clear();
		}

		private void OnViewRemoved(object sender, IEntryView view)
		{
			((EntryView)view).Close(false);
		}

		private bool TryCreateView(BrainEntry entry, out IEntryView view)
		{
			if (entry != null)
			{
				view = (IEntryView)_resolver.Resolve<EntryView>();
				((EntryView)view).Load(entry, null, false);
				return true;
			}
			view = null;
			return false;
		}

		/// <summary>
		/// Returns the cached view, or builds, loads and caches a new one; returns null only when
		/// no view could be created.
		/// </summary>
		public IEntryView GetView(BrainEntry entry)
		{
			Guid brainId = entry.Brain.Id;
			Tuple<Guid, Guid> key = new Tuple<Guid, Guid>(entry.Id, brainId);
			IEntryView view = _cache.Get(key);
			if (view == null)
			{
				if (TryCreateView(entry, out view))
				{
					_cache.Add(key, view);
				}
				else
				{
					return null;
				}
			}
			return view;
		}

		public void Release(IEntryView view)
		{
			if (view != null)
			{
				_cache.Remove(view);
			}
		}
	}
}
