/*
 * Stores items, id lists and pairs through connections from a shared factory, with each method
 * opening and disposing its own connection. Adding or removing a pair also updates an in-memory
 * list, and the membership check reads only that list, never the database. Registering a
 * data-exchange job writes a numbered entry, creates or updates a related record and a host row,
 * finishes the connection, then passes the job's nested object to two other services in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____;

namespace WelreLio._xxxx__xxx_x___x__xx_xx
{
	public partial class __x_xxxxx_______x_____x : IClientLogic
	{
		public void _xxxxx_xxx___x_x_x_x___(_x_x_________x_x_x_xxxxx.___xxxx_x__x_x_xxx___ item)
		{
			using (_x____x_____xx__x_xxxx connection = this.___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
			{
				connection.__xxxxxx___x__xx_xx__x_<_x_x_________x_x_x_xxxxx.___xxxx_x__x_x_xxx___>(item);
				connection.__xxxx_xx_____xx__x__x();
			}
		}

		public void _x____x_x_xx_xxxx__x__x_(Guid id)
		{
			using (_x____x_____xx__x_xxxx connection = this.___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
			{
				connection._x___x__xx______x__xx<_x_x_________x_x_x_xxxxx.___xxxx_x__x_x_xxx___>(id);
				connection.__xxxx_xx_____xx__x__x();
			}
		}

		public List<Guid> ___xx_x_xxxx_x_x_xxx__xx(Guid firstId, Guid secondId)
		{
			List<Guid> result;
			using (_x____x_____xx__x_xxxx connection = this.___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
			{
				_x_x_________x_x_x_xxxxx.__x__x_xxx___xxx_xxx__x_ found = connection._xxx_____xxxxxxx_xxx_x__(firstId, secondId);
				// Returns null when no object matches the two ids; otherwise returns the found
				// object's id list.
				result = ((found == null) ? null : found.________xx_xx__x__xx__xx);
			}
			return result;
		}

		public void ____xxx__x_xx___x__x___(Guid firstId, Guid secondId, List<Guid> ids)
		{
			using (_x____x_____xx__x_xxxx connection = this.___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
			{
				connection._x__xx_xxx_x__xx__x(firstId, secondId, ids);
				connection.__xxxx_xx_____xx__x__x();
			}
		}

		public void __xxxx___x___xx_x_x__x(_x_xxx__xx_xxx___.__x_x___x_xx__xxx__x_ pair)
		{
			using (_x____x_____xx__x_xxxx connection = this.___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
			{
				connection.__x_xxx___xx__xxxxxx___(pair._x__x__xxxxxxxxxx_x, pair._x_x_x____xxx___xx__x__x);
				connection.__xxxx_xx_____xx__x__x();
			}
			// The in-memory list changes only after both connection calls return, so if either
			// throws, the list keeps its old contents.
			this.___x___x_x_x_x_xx___xx__.Add(pair);
		}

		public void _x__xx___x_xx_x__x____x_(_x_xxx__xx_xxx___.__x_x___x_xx__xxx__x_ pair)
		{
			using (_x____x_____xx__x_xxxx connection = this.___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
			{
				connection._x_xx______x__xxxx___x_x(pair._x__x__xxxxxxxxxx_x, pair._x_x_x____xxx___xx__x__x);
				connection.__xxxx_xx_____xx__x__x();
			}
			// Removes every list entry whose two fields both match, so duplicates are all dropped,
			// not just the first.
			this.___x___x_x_x_x_xx___xx__.RemoveAll((_x_xxx__xx_xxx___.__x_x___x_xx__xxx__x_ existing) => existing._x__x__xxxxxxxxxx_x == pair._x__x__xxxxxxxxxx_x && existing._x_x_x____xxx___xx__x__x == pair._x_x_x____xxx___xx__x__x);
		}

		public void __xxxxx_xxx_xxx_x_xx_x(_x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x.IDataExchangeJob job)
		{
			using (_x____x_____xx__x_xxxx connection = this.___x_x_x_xxx_xx__xx._xxx_x_xx_x_xx_x__x___x_())
			{
				List<_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x> entries = connection.__x_____xx__xx_x_x__<_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x>();
				// Refuses a second entry with the same two job values before anything is written.
				if (entries.Any((_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x existing) => existing._x_xxx___xxxxx_xx__x_xx == job._xxx_xx_x__xx__x_x_x && existing.__x__xxxxxxx__x__x___x__ == job.__xxx__x_xx_xxx__xxxx__))
				{
					throw new Exception(this.__x___x__xx__x____xx_xxx("", "\u000ER\"èÂ"));
				}
				_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x entry = _x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x._______x___xx___x_x_(job._xxx_xx_x__xx__x_x_x, job.__xxx__x_xx_xxx__xxxx__);
				entry._____xx_xxxx___xxxx = 1;
				// The number starts at the highest existing value plus one, or 1 when there are no
				// entries. The loop then adds one before each insert attempt. For example, with an
				// existing maximum of 5, the first attempt uses 7 and a retry uses 8.
				if (entries.Count > 0)
				{
					entry._____xx_xxxx___xxxx = entries.Max((_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x existing) => existing._____xx_xxxx___xxxx) + 1;
				}
				for (;;)
				{
					entry._____xx_xxxx___xxxx = entry._____xx_xxxx___xxxx + 1;
					Exception ex = connection.___xx__________x__xx__<_x_x_________x_x_x_xxxxx.__xx_x_xx_xx__x__x__x__x>(entry);
					if (ex == null)
					{
						break;
					}
					Microsoft.Data.Sqlite.SqliteException sqliteException = ex.InnerException as Microsoft.Data.Sqlite.SqliteException;
					// SQLite error code 19 is SQLITE_CONSTRAINT. Only a constraint failure whose
					// message contains the given text moves on to the next number. Any other
					// failure, or an exception without a SqliteException inside it, is rethrown
					// and ends the method.
					if (sqliteException == null || sqliteException.SqliteErrorCode != 19 || !sqliteException.Message.Contains(this.__x___x__xx__x____xx_xxx("", "1{t«¿Cí")))
					{
						throw ex;
					}
				}
				_x_x_________x_x_x_xxxxx._x_x__xxxx__x_____xxxxx record = this.___x_xxxxx____xx_x___xx_._xxxx_xx__x_____xxx_x(job._xxx_xx_x__xx__x_x_x, job._____xx__x__x_x___xx_x__._x_x_x____xxx___xx__x__x);
				// The record is inserted when the lookup finds none, and saved again only when its
				// stored value differs from the job's. When the values already match, nothing is
				// written.
				if (record == null)
				{
					record = new _x_x_________x_x_x_xxxxx._x_x__xxxx__x_____xxxxx(job._xxx_xx_x__xx__x_x_x, job._____xx__x__x_x___xx_x__._x_x_x____xxx___xx__x__x, job._____xx__x__x_x___xx_x__._xxx__xx___x__xxxx_x);
					connection.__x_x_x_xxx_x__xxx____xx<_x_x_________x_x_x_xxxxx._x_x__xxxx__x_____xxxxx>(record);
				}
				else if (record._x_x___xx_x___xx_x___xx != job._____xx__x__x_x___xx_x__._xxx__xx___x__xxxx_x)
				{
					record._x_x___xx_x___xx_x___xx = job._____xx__x__x_x___xx_x__._xxx__xx___x__xxxx_x;
					connection.__xxxxxx___x__xx_xx__x_<_x_x_________x_x_x_xxxxx._x_x__xxxx__x_____xxxxx>(record);
				}
				_x_x_________x_x_x_xxxxx._xx_x_xx_____xx__x__x_x host = this._x_xx_x_xx_xx__xx_x_x_x_(connection, job._xxx_xx_x__xx__x_x_x, default(Guid?), false);
				// A host row with the ACCEPTEDHOST state is inserted only when the helper finds no
				// existing host for the job id.
				if (host == null)
				{
					host = new _x_x_________x_x_x_xxxxx._xx_x_xx_____xx__x__x_x
					{
						_x_xxx_xxx_xxx__x_x_xxx = job._xxx_xx_x__xx__x_x_x,
						_xx_x___xx_x_x_x_x__x_xx = _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x_xxxx__xxx___x_xxx_x_.ACCEPTEDHOST
					};
					connection.__x_x_x_xxx_x__xxx____xx<_x_x_________x_x_x_xxxxx._xx_x_xx_____xx__x__x_x>(host);
				}
				connection.__xxxx_xx_____xx__x__x();
			}
			// This call runs after the connection is disposed, so if it fails, the exception comes
			// after the entry, record and host writes have already been made.
			if (!this._xx___x_x_x_xxx__xxxxxx._xx___x_x____x___xx_x_(job._____xx__x__x_x___xx_x__).Succeeded())
			{
				throw new Exception(this.__x___x__xx__x____xx_xxx("", "Y-ÚG"));
			}
			// Reached only when the previous call reports success.
			this.__xx_xxxx______xxxxx____.___xxx__x____xx_xxxxxxx(job._____xx__x__x_x___xx_x__);
		}

		public bool ___xx_x_x_xx_x_____xx__x(_x_xxx__xx_xxx___.__x_x___x_xx__xxx__x_ pair)
		{
			// Reads only the in-memory list, matching on both fields, so it reflects pairs added
			// or removed by the two methods above.
			return this.___x___x_x_x_x_xx___xx__.Any((_x_xxx__xx_xxx___.__x_x___x_xx__xxx__x_ existing) => existing._x__x__xxxxxxxxxx_x == pair._x__x__xxxxxxxxxx_x && existing._x_x_x____xxx___xx__x__x == pair._x_x_x____xxx___xx__x__x);
		}
	}
}
