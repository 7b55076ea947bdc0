/*
 * Loads and reconciles stored records for the client. One method trims duplicate entities in a
 * data context down to one survivor per key. Another fetches an entity by id and can insert it on
 * demand. The third walks a folder tree of numbered user folders, each holding numbered brain
 * subfolders, and parses a data file in each. Missing or unreadable files are logged and replaced
 * by newly constructed objects so the scan goes on. Brain numbers must be unique across all users:
 * repeats are collected during the scan and reported at the end in one exception that also
 * proposes free numbers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_xxx__xx_xxx___;

namespace WelreLio._xxxx__xxx_x___x__xx_xx;

public partial class __x_xxxxx_______x_____x : IClientLogic
{
	/// <summary>
	/// Keeps one entity per key made of two fields joined by a separator. In a duplicate group the
	/// entity with the smallest ordering field survives and the others are removed, with one save
	/// call made only when something was removed.
	/// </summary>
	private List<_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x> _x__xx_x_x_xxxxx__x__(______xx_xx___xx__x_____._x____x_____xx__x_xxxx ___x__xxx__xx_xx__x__xx_)
	{
		List<_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x> list = new List<_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x>();
		// A set, so each entity is queued for removal at most once.
		HashSet<_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x> hashSet = new HashSet<_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x>();
		foreach (IGrouping<string, _x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x> item in ___x__xxx__xx_xx__x__xx_.__x_____xx__xx_x_x__<_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x>().GroupBy((_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x _____x_xxxx_x_________x) => _____x_xxxx_x_________x._x_xxx___xxxxx_xx__x_xx.ToString() + __x___x__xx__x____xx_xxx("½", "é") + _____x_xxxx_x_________x.__x__xxxxxxx__x__x___x__))
		{
			if (item.Count() == 1)
			{
				list.Add(item.Single());
				continue;
			}
			// OrderBy is stable, so ties on the ordering field keep the earliest in enumeration
			// order. For example, entries with order values 5, 2 and 9 keep the one with 2.
			_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x _xxxx_xx___x_x__x_x_xxxx = item.OrderBy((_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x _____x_xxxx_x_________x) => _____x_xxxx_x_________x._____xx_xxxx___xxxx).First();
			list.Add(_xxxx_xx___x_x__x_x_xxxx);
			// Entries whose id equals the survivor's id are not queued, so only entries with a
			// different id are removed.
			foreach (_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x item2 in item.Where((_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x _____x_xxxx_x_________x) => _____x_xxxx_x_________x._x_xxx_xxx_xxx__x_x_xxx != _xxxx_xx___x_x__x_x_xxxx._x_xxx_xxx_xxx__x_x_xxx))
			{
				hashSet.Add(item2);
			}
		}
		if (hashSet.Count > 0)
		{
			foreach (_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x item3 in hashSet)
			{
				___x__xxx__xx_xx__x__xx_._x___x__xx______x__xx(item3);
			}
			___x__xxx__xx_xx__x__xx_.__xxxx_xx_____xx__x__x();
		}
		return list;
	}

	/// <summary>
	/// Without the create flag this returns null when the entity is absent. With the flag, the
	/// second id is required, and a missing entity is inserted and read again; if it is still not
	/// found, an exception is thrown.
	/// </summary>
	private _x_x_________x_x_x_xxxxx._xx_x_xx_____xx__x__x_x _x_xx_x_xx_xx__xx_x_x_x_(______xx_xx___xx__x_____._x____x_____xx__x_xxxx ___x_x_x_xx__xxx__xx, Guid ____x__xx____xx____xxx_, Guid? ___xx__xxx_xxx__xx__x_x_ = null, bool ____xx_xxx_x___x_x__xx_x = false)
	{
		_x_x_________x_x_x_xxxxx._xx_x_xx_____xx__x__x_x _xx_x_xx_____xx__x__x_x = ___x_x_x_xx__xxx__xx._xxx___xxxxxx___x_x___<_x_x_________x_x_x_xxxxx._xx_x_xx_____xx__x__x_x>(____x__xx____xx____xxx_);
		if (____xx_xxx_x___x_x__xx_x)
		{
			if (!___xx__xxx_xxx__xx__x_x_.HasValue)
			{
				throw new ArgumentNullException("___xx__xxx_xxx__xx__x_x_");
			}
			// Insertion happens only when the static check on both ids returns true; otherwise
			// null is returned even with the flag set.
			if (_xx_x_xx_____xx__x__x_x == null && _x_xxx__xx_xxx___.___x_x__x___xx__xxxxx___.__xxx____xxx___x__xx_xxx(____x__xx____xx____xxx_, ___xx__xxx_xxx__xx__x_x_.Value))
			{
				_x_x__xxx______xxx__xx__(____x__xx____xx____xxx_, ___xx__xxx_xxx__xx__x_x_.Value, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x_xxxx__xxx___x_xxx_x_.INSERT);
				_xx_x_xx_____xx__x__x_x = ___x_x_x_xx__xxx__xx._xxx___xxxxxx___x_x___<_x_x_________x_x_x_xxxxx._xx_x_xx_____xx__x__x_x>(____x__xx____xx____xxx_);
				if (_xx_x_xx_____xx__x__x_x == null)
				{
					throw new Exception(__x___x__xx__x____xx_xxx("+\u0015\u0012îìô·êÊ\u008CÐÈ¤©»³ý¦\u0099\u0093\u0090o(iyo\u0004FWM!%<45\r", "\u0004Ôð£á¿,"));
				}
			}
		}
		return _xx_x_xx_____xx__x__x_x;
	}

	public bool ___x_x___xx_xx_x_xx_(string _x__x_xx_xxx_xxx____xxx, out List<_____xxxxxx_____xx____> __x_xxxxx_________xxxxx_, out List<_x__x_x_x__x_x_x_x_x> _____xxx_xxx___xxx_x_xxx)
	{
		__x_xxxxx_________xxxxx_ = new List<_____xxxxxx_____xx____>();
		_____xxx_xxx___xxx_x_xxx = new List<_x__x_x_x__x_x_x_x_x>();
		// Returns false only when the root folder is missing; both output lists are already
		// assigned, so the caller gets empty lists.
		if (!Directory.Exists(_x__x_xx_xxx_xxx____xxx))
		{
			return false;
		}
		// Brain numbers seen so far, shared across every user folder, so a number reused under two
		// different users also counts as a duplicate.
		HashSet<int> hashSet = new HashSet<int>();
		// One (user number, brain number) pair for each repeated brain number.
		List<Tuple<int, int>> list = new List<Tuple<int, int>>();
		DirectoryInfo[] directories = new DirectoryInfo(_x__x_xx_xxx_xxx____xxx).GetDirectories();
		foreach (DirectoryInfo directoryInfo in directories)
		{
			string path = Path.Combine(directoryInfo.FullName, _____xxxxxx_____xx____._x__xxxx_x_xxx_x___x);
			Match match = __x__x_xx_x__x___x_____x.Match(directoryInfo.Name);
			if (!match.Success)
			{
				continue;
			}
			int num = int.Parse(match.Groups[__x___x__xx__x____xx_xxx("uQX/9'", "FZ¨çâÛ")].Value);
			Guid guid;
			// A nonzero user folder without its file gets a default user object, and its brain
			// subfolders are skipped.
			if (!File.Exists(path) && num != 0)
			{
				____x__x______x_xxx_xxxx.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__x___x__xx__x____xx_xxx("YOAQ\u001B&&5$~\u000B\u0003\u0007Zäðæåé\u0084ÊÆ\u0099", "H¬8ñ\u0017ðbÇàÛ\"") + path), 456);
				_____xxxxxx_____xx____ _____xxxxxx_____xx____ = new _____xxxxxx_____xx____();
				guid = _____xxxxxx_____xx____.UserId;
				_____xxxxxx_____xx____.____x_xx_____x_x_____xx_(num);
				__x_xxxxx_________xxxxx_.Add(_____xxxxxx_____xx____);
				continue;
			}
			// Folder number 0 adds no user object, never reads its file, and gives its brains a
			// fixed id.
			if (num == 0)
			{
				guid = _x_x_________x_x_x_xxxxx.__xx_xxxxx_x______x__._x__xxx_xxxx___x_x__xxxx;
			}
			else
			{
				bool flag = false;
				if (!WelreLio._x_xxx__xx_xxx___._x_______xx____x__x__xx_._____x_x___x____xx__x___<_____xxxxxx_____xx____>(File.ReadAllText(path), out _____xxxxxx_____xx____ _____xxxxxx_____xx____))
				{
					____x__x______x_xxx_xxxx.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__x___x__xx__x____xx_xxx("gIFZX k&6@\u0012\0\u0005\u001Dàá±", "É\t[òmæä{ÑB\u000C") + path), 473);
					_____xxxxxx_____xx____ = new _____xxxxxx_____xx____();
					flag = true;
				}
				guid = _____xxxxxx_____xx____.UserId;
				_____xxxxxx_____xx____.____x_xx_____x_x_____xx_(num);
				__x_xxxxx_________xxxxx_.Add(_____xxxxxx_____xx____);
				// A user whose file failed to parse keeps the default object, but its brains are
				// not loaded.
				if (flag)
				{
					continue;
				}
			}
			DirectoryInfo[] directories2 = directoryInfo.GetDirectories();
			foreach (DirectoryInfo directoryInfo2 in directories2)
			{
				Match match2 = _x_xx__xx__xxxx__xx__xx.Match(directoryInfo2.Name);
				if (!match2.Success)
				{
					continue;
				}
				string path2 = Path.Combine(directoryInfo2.FullName, _x__x_x_x__x_x_x_x_x._xxx_____xxxx_xxxx___);
				_x__x_x_x__x_x_x_x_x brainInfo;
				// A missing or unparsable brain file yields a default object that still gets its
				// number and owner id.
				if (!File.Exists(path2))
				{
					____x__x______x_xxx_xxxx.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__x___x__xx__x____xx_xxx("\u0081§¹¹Ã\u008E\u009E\u009Ds'`zh\u0003OIQL2m5/B", "\u0081\u008AøÂÀ+\u00A0Ë") + path2), 499);
					brainInfo = new _x__x_x_x__x_x_x_x_x();
				}
				else if (!WelreLio._x_xxx__xx_xxx___._x_______xx____x__x__xx_._____x_x___x____xx__x___<_x__x_x_x__x_x_x_x_x>(File.ReadAllText(path2), out brainInfo))
				{
					____x__x______x_xxx_xxxx.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__x___x__xx__x____xx_xxx("WyvJHP\u001B6&p\"0\u0015\r\u0010\u0011¡", "mañP9ÁDg") + path2), 502);
					brainInfo = new _x__x_x_x__x_x_x_x_x();
				}
				int num2 = int.Parse(match2.Groups[__x___x__xx__x____xx_xxx("", "")].Value);
				brainInfo.___x__xx_xx__xx__x_xxx_x(num2);
				if (hashSet.Contains(num2))
				{
					list.Add(new Tuple<int, int>(num, num2));
				}
				else
				{
					hashSet.Add(num2);
				}
				brainInfo._x_xx__x_xxx_x___xxx_x_x(guid);
				// Brains with an empty id are logged and left out of the result, though their
				// number stays in the seen set.
				if (brainInfo.BrainId == Guid.Empty)
				{
					____x__x______x_xxx_xxxx.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(__x___x__xx__x____xx_xxx("°\u0081\u0098\u0088pn`r<FGALFf/&:\u000B\u0007P\u001E\u001A¥íçº", "²\u0095JQ~1") + path2), 519);
				}
				else
				{
					_____xxx_xxx___xxx_x_xxx.Add(brainInfo);
				}
			}
		}
		// Each duplicate gets the lowest positive number not yet used, and that number is added to
		// the set so later duplicates get distinct ones. For example, with {1, 2, 4} seen and two
		// duplicates, 3 and then 5 are proposed.
		if (list.Count != 0)
		{
			List<int> list2 = new List<int>();
			for (int j = 0; j < list.Count; j++)
			{
				int num3 = 1;
				while (true)
				{
					if (!hashSet.Contains(num3))
					{
						list2.Add(num3);
						hashSet.Add(num3);
						break;
					}
					num3++;
				}
			}
			// Reports every duplicate pair together with its proposed replacement, both lists in
			// the same order.
			throw new _x_xx__xxx_x_x_x_x___xxx(list, list2);
		}
		return true;
	}
}
