/*
 * Part of an abstract partial class that reacts to a change set fetched for a given step and
 * forwards several requests to _x__xx______x____xx__x__, passing it either
 * ____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_ or the field _xx__x___x__x__xx____x_.
 * ___x__x___x__xx____x___x sorts the changes by kind and collects the affected Guids into one
 * _x_x____x__xxxx_xxxx__xx. It sends a single ___xx_x_x_xxx___x_x_x_xx through
 * _x_xxx_xx__xx_x__x____x only when something was gathered, and then handles moves a second time.
 * Both settings methods fetch the type list from _xx__xx___x_xx__x_____xx(), call the backend, and
 * then call __x_xxxxx___xxxx_xxx_x_x with __xx___xx____x__xxx_x_. The remaining methods look up or
 * edit a single item by Guid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx;
using WelreLio._x_xx__xx_____xxx___x__x._x_____x__x____xx__x__x_;
using WelreLio._x_xx__xx_____xxx___x__x._x_x_x_xx____xx_xx_x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
namespace WelreLio.__xxx_x__xxx_x____x_x___
{
	public abstract partial class _xx_x___xx_xx____xx_xxx_
	{
		/// <summary>
		/// The sign of step picks which flag filters the entries: step 0 or above keeps entries
		/// with _____x___x_x__x_xxxxxx_ set, and any negative step keeps those with
		/// __x___xxxx_xxxxxxxxx_xx set. For example, step 3 and step 0 use the first flag, and step
		/// -1 uses the second.
		/// </summary>
		public void ___x__x___x__xx____x___x(int step)
		{
			__x_xxx___x_x_xxxxx__xx<__xx_xxxxx___xxx__xxxx__> result;
			// The fetch runs inside this disposable scope, but the result is read only after the
			// scope has been disposed.
			using (_xxxxxx_x___xxx_xxx_x_._x__x_xx_x__x_x__x_xxx__(null))
			{
				result = _x__xx______x____xx__x__._xx_x__________x___x_xx_(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, step);
			}
			// If the result check fails, the method returns at once, so nothing is gathered and no
			// request is sent.
			if (!result.___xxx_xxxxx___x_xxx_xxx())
			{
				return;
			}
			__xx_xxxxx___xxx__xxxx__ changes = result.Item;
			_x_x____x__xxxx_xxxx__xx inputGatherer = _x_x____x__xxxx_xxxx__xx._x_________x_xxxxxxx__x_(_xx__x___x__x__xx____x_);
			bool refreshNeeded = false;
			// Both filters are lazy queries, so every Any, Where and foreach below walks the
			// underlying lists again.
			var entries = 0 <= step ? Enumerable.Where(changes._xx__x_x__x_x__x_x___xxx, (____x_xx_xxx____xxxxxxx_ entry) => entry._____x___x_x__x_xxxxxx_) : Enumerable.Where(changes._xx__x_x__x_x__x_x___xxx, (____x_xx_xxx____xxxxxxx_ entry) => entry.__x___xxxx_xxxxxxxxx_xx);
			var attributeEntries = 0 <= step ? Enumerable.Where(changes._x_xx_x___x_xx_xx, (_xx___x_x_x__x_xxx___x entry) => entry._____x___x_x__x_xxxxxx_) : Enumerable.Where(changes._x_xx_x___x_xx_xx, (_xx___x_x_x__x_xxx___x entry) => entry.__x___xxxx_xxxxxxxxx_xx);
			// Each added entry has its path resolved from its Guid and passed to
			// _xx_xxxxx__x_x_______xx_ before any gatherer call. The same added entries are also
			// gathered further down, together with renames.
			foreach (____x_xx_xxx____xxxxxxx_ added in Enumerable.Where(entries, (____x_xx_xxx____xxxxxxx_ entry) => entry._xx__x_x__x__xxxx_x__xx_ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx____xxxx____x_x__xx.Add))
			{
				string path = __x__x__x_xx_x_x_x_xxx_x(added._x___xxx_xx___xxx__x_x_x);
				_xx_xxxxx__x_x_______xx_(path);
			}
			// Each kind of change goes to its own gatherer method as an array of Guids. Each block
			// sets refreshNeeded, and that flag alone decides whether the request is sent.
			if (Enumerable.Any(entries, (____x_xx_xxx____xxxxxxx_ entry) => entry._xx__x_x__x__xxxx_x__xx_ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx____xxxx____x_x__xx.Delete))
			{
				inputGatherer._xx__x_xxxx__x_xxx__x___(entries.Where((____x_xx_xxx____xxxxxxx_ entry) => entry._xx__x_x__x__xxxx_x__xx_ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx____xxxx____x_x__xx.Delete).Select((____x_xx_xxx____xxxxxxx_ entry) => entry._x___xxx_xx___xxx__x_x_x).ToArray());
				refreshNeeded = true;
			}
			if (Enumerable.Any(entries, (____x_xx_xxx____xxxxxxx_ entry) => entry._xx__x_x__x__xxxx_x__xx_ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx____xxxx____x_x__xx.Rename || entry._xx__x_x__x__xxxx_x__xx_ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx____xxxx____x_x__xx.Add))
			{
				inputGatherer._x_x_x_xx____x__x_x___x(entries.Where((____x_xx_xxx____xxxxxxx_ entry) => entry._xx__x_x__x__xxxx_x__xx_ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx____xxxx____x_x__xx.Rename || entry._xx__x_x__x__xxxx_x__xx_ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx____xxxx____x_x__xx.Add).Select((____x_xx_xxx____xxxxxxx_ entry) => entry._x___xxx_xx___xxx__x_x_x).ToArray());
				refreshNeeded = true;
			}
			// These two lists are taken whole from the change set and are not filtered by the step
			// flags, unlike entries and attributeEntries.
			if (Enumerable.Any(changes.___xxx_x__x_x__xxx_x_x))
			{
				inputGatherer.__xx_xxxx_xxx_x_xxx_xxx_(changes.___xxx_x__x_x__xxx_x_x.Select((__xxx__xx______xxxxx_x_x entry) => entry._x___xxx_xx___xxx__x_x_x).ToArray());
				refreshNeeded = true;
			}
			if (Enumerable.Any(changes.__xx__x_xxxx__xx__xx___x))
			{
				inputGatherer._xxx___xxxxxx_x__xx___x_(changes.__xx__x_xxxx__xx__xx___x.Select((__xxx__xx______xxxxx_x_x entry) => entry._x___xxx_xx___xxx__x_x_x).ToArray());
				refreshNeeded = true;
			}
			// Attribute entries are split by their kind: Colour entries go to one gatherer method
			// and Culture entries to another.
			if (Enumerable.Any(attributeEntries, (_xx___x_x_x__x_xxx___x entry) => entry._xx__xx_x___x_x_x_x_xx__ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x_x_xxxx_x_xxxxxx_x_.Colour))
			{
				inputGatherer.___xx__x_xx__x_x__x___x_(attributeEntries.Where((_xx___x_x_x__x_xxx___x entry) => entry._xx__xx_x___x_x_x_x_xx__ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x_x_xxxx_x_xxxxxx_x_.Colour).Select((_xx___x_x_x__x_xxx___x entry) => entry._x___xxx_xx___xxx__x_x_x).ToArray());
				refreshNeeded = true;
			}
			if (Enumerable.Any(attributeEntries, (_xx___x_x_x__x_xxx___x entry) => entry._xx__xx_x___x_x_x_x_xx__ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x_x_xxxx_x_xxxxxx_x_.Culture))
			{
				inputGatherer.______x_x__xx____xxx_xxx(attributeEntries.Where((_xx___x_x_x__x_xxx___x entry) => entry._xx__xx_x___x_x_x_x_xx__ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x_x_xxxx_x_xxxxxx_x_.Culture).Select((_xx___x_x_x__x_xxx___x entry) => entry._x___xxx_xx___xxx__x_x_x).ToArray());
				refreshNeeded = true;
			}
			// Each of these boolean flags on the change set triggers a gatherer call that takes no
			// arguments.
			if (changes._x___x________x_x_x_xx)
			{
				inputGatherer._x_x_xxxxxxx_x__xxx__xx();
				refreshNeeded = true;
			}
			if (changes._x__xx__xxxxxx_xx_xx__x_)
			{
				inputGatherer.____xxxx_xx_x___xxx_xx_();
				refreshNeeded = true;
			}
			if (changes._x_x_x____x_xx_xxxxxx_xx)
			{
				inputGatherer.____xxx_xxxxx___xxxxxx_x();
				refreshNeeded = true;
			}
			if (changes.__x__xxxx__x_xxxx_____)
			{
				inputGatherer._x__x_x_xxxxx__x_x______();
				refreshNeeded = true;
			}
			if (changes.____xxxx_xx___x_xxxxx_xx)
			{
				inputGatherer.___x_x___x_xx__xxx___xxx();
				refreshNeeded = true;
			}
			if (changes._xxxxxx_x_xxxxx_x__x_x__)
			{
				inputGatherer.__x_xxx_x___xx_xxxx_xxxx();
				refreshNeeded = true;
			}

			// A moved Guid is gathered before the request only if __xx_xxx_xxx_x___x_xxx_x returns
			// true for it. It is added as a one-element array, so the gatherer method is called
			// once for each such move.
			foreach (____x_xx_xxx____xxxxxxx_ moved in Enumerable.Where(entries, (____x_xx_xxx____xxxxxxx_ entry) => entry._xx__x_x__x__xxxx_x__xx_ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx____xxxx____x_x__xx.Move))
			{
				if (__xxx______x_x_x__x_xxx.__xx_xxx_xxx_x___x_xxx_x(moved._x___xxx_xx___xxx__x_x_x, false))
				{
					inputGatherer._x_x_x_xx____x__x_x___x(new Guid[]
					{
						moved._x___xxx_xx___xxx__x_x_x
					});
					refreshNeeded = true;
				}
			}
			if (refreshNeeded)
			{
				// Every gathered id is sent together in one request. When no branch fired, no
				// request is created.
				_x_xx__xx_____xxx___x__x._x_xxx_xx__xx_x__x____x._x_xx_____x_xx__xx_x_xxx(new _x_xx__xx_____xxx___x__x.___xx_x_x_xxx___x_x_x_xx(inputGatherer));
			}
			// This runs after the request and evaluates the same check again, so its answer can
			// differ from the first loop. Moves that now fail the check go to
			// _x_xxx___x____x_x_x__ with both flags false.
			foreach (____x_xx_xxx____xxxxxxx_ moved in Enumerable.Where(entries, (____x_xx_xxx____xxxxxxx_ entry) => entry._xx__x_x__x__xxxx_x__xx_ == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx____xxxx____x_x__xx.Move))
			{
				if (!__xxx______x_x_x__x_xxx.__xx_xxx_xxx_x___x_xxx_x(moved._x___xxx_xx___xxx__x_x_x, false))
				{
					this._x_xxx___x____x_x_x__(moved._x___xxx_xx___xxx__x_x_x, false, false);
				}
			}
		}

		/// <summary>
		/// The lookup is called with kind Add and true. The method returns null when the result
		/// check fails, and otherwise returns the first attachment whose Type is Create, or null if
		/// there is none.
		/// </summary>
		public __x___x_xxxx_xx_xx____x_ __xxx__x___x_xx___x_x_(Guid id)
		{
			__x_xxx___x_x_xxxxx__xx<List<__x___x_xxxx_xx_xx____x_>> result = ___xx_x___x_____x_x_x___(id, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.Add, true);
			if (!result.___xxx_xxxxx___x_xxx_xxx())
			{
				return null;
			}
			return Enumerable.FirstOrDefault(result.Item, (__x___x_xxxx_xx_xx____x_ attachment) => attachment.Type == _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Create);
		}

		public ___x_xxx___x___xx_x_x___ _xxx__xxxx_____x_xx__x__(_xx_xxxx_x_xxxxx_xxxxx_x pathCallback, FileStream settingsStream)
		{
			// The type list is fetched again on every call, so the backend always receives the
			// current list.
			List<_xx__xxxx___x_xxx_xxx_x_> brainSettingTypes = _xx__xx___x_xx__x_____xx()._x____xx_xx_x_xx_x_____;
			___x_xxx___x___xx_x_x___ result = _x__xx______x____xx__x__.___xx_x_x____x_x_xxx_(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, brainSettingTypes, pathCallback, settingsStream);
			// These two follow-up calls run without checking the backend result, and that result
			// is then returned unchanged.
			_xx_xxxxx__x_x_______xx_(_xx_x_x__xxx_x__x_x__x());
			__xxx______x_x_x__x_xxx._x_____xxx____x_xx_xx.__x_xxxxx___xxxx_xxx_x_x(__xx___xx____x__xxx_x_);
			return result;
		}

		/// <summary>
		/// Sets one key to a string value, using the same pattern as the stream loader but without
		/// the path call.
		/// </summary>
		public ___x_xxx___x___xx_x_x___ _x___xx___x_x__x__xx(BrainSettingKey key, string value)
		{
			List<_xx__xxxx___x_xxx_xxx_x_> brainSettingTypes = _xx__xx___x_xx__x_____xx()._x____xx_xx_x_xx_x_____;
			___x_xxx___x___xx_x_x___ result = _x__xx______x____xx__x__.__x___x_xx_x__xxx_xx__(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, brainSettingTypes, key, value);
			__xxx______x_x_x__x_xxx._x_____xxx____x_xx_xx.__x_xxxxx___xxxx_xxx_x_x(__xx___xx____x__xxx_x_);
			return result;
		}

		public __x_xxx___x_x_xxxxx__xx<_xx_xxx__x_xx___xxxx___> __x_x__xx________xx_xx__(Guid id, _x__x_x____xx____xx_xx_._x___x_xxxx_x_x___xxx_x kind, bool force = false, bool silent = false)
		{
			// The call is forwarded with _xx__x___x__x__xx____x_ and the caller's flags, and force
			// and silent both default to false. The return happens inside the scope, so the scope
			// is disposed after the value is produced.
			using (_xxxxxx_x___xxx_xxx_x_._x__x_xx_x__x_x__x_xxx__(null))
			{
				return _x__xx______x____xx__x__.____xxxxxx_x_xx_xxx__x__(_xx__x___x__x__xx____x_, id, kind, force, silent);
			}
		}

		public __x_xxx___x_x_xxxxx__xx<_x__x_x____xx____xx_xx_._x___x_xxxx_x_x___xxx_x> __xxx__xx__x_x_x__xxx(Guid id, ___x_____xxxxxx_xxx_x_x edits, bool force = false)
		{
			using (_xxxxxx_x___xxx_xxx_x_._x__x_xx_x__x_x__x_xxx__(null))
			{
				// The edits are applied under the fixed kind
				// _xx__x__xxxxxxxx___xx._______x__xx_x_____xxxx_.Id. The backend's result is
				// returned as it is.
				return _x__xx______x____xx__x__.__xx__x____x__xx_x___x_x(_xx__x___x__x__xx____x_, _xx__x__xxxxxxxx___xx._______x__xx_x_____xxxx_.Id, id, edits, force);
			}
		}
	}
}
