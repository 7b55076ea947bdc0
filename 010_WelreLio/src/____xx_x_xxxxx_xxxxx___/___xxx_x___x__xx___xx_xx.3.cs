/*
 * Gives the client-logic class its data-access operations, each of which opens its own context
 * from the same factory call and disposes it when the method ends. Methods that change data call
 * the context's save method before returning. Methods that only read do not call it. Link and
 * unlink of an entry also keep the shared in-memory list _xx__x__x__x_____xx___ in step with the
 * database, and a later membership check reads only that list. The job method writes a numbered
 * log entry, a matching record and a sync record in one context, and then hands the job on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x;
using WelreLio.____xx_x_xxxxx_xxxxx___._xxx____x_x_xx_xx__x_x__;

namespace WelreLio.____xx_x_xxxxx_xxxxx___
{
    public partial class ___xxx_x___x__xx___xx_xx : IClientLogic
    {
        public void __xx__x_xx_x____xxx_x_x_(Guid firstId, Guid secondId)
        {
            using _x__x_xx___xxxx_x_x__x_ context = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_();
            context._xx_x_xx__xxxxxxxx__x__x(firstId, secondId);
            context._xx__x_xxxx_x__xxxx__x__();
        }

        /// <summary>
        /// Read only, so the context is disposed without a save.
        /// </summary>
        public List<_x__x_x___x___x_____xx_x._xx___x_xxx_xx_x___xx__x> _____x___xxx____x_x_x_(Guid id)
        {
            using _x__x_xx___xxxx_x_x__x_ context = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_();
            return context.___x_xxxxxx_x_x_x__x__x_(id);
        }

        public _x__x_x___x___x_____xx_x._x___xx__xx___x_xx_x_xxx _x__x__xx_xx____x____x__(string name, string value)
        {
            // The static factory builds the item from the name and value before any context
            // exists, so the caller gets back the same instance that was added and saved.
            _x__x_x___x___x_____xx_x._x___xx__xx___x_xx_x_xxx item = _x__x_x___x___x_____xx_x._x___xx__xx___x_xx_x_xxx.__xx_xx____xx____xx__xxx(name, value);
            using _x__x_xx___xxxx_x_x__x_ context = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_();
            context._x__x__xx_x_xxxxxxxxx_xx(item);
            context._xx__x_xxxx_x__xxxx__x__();
            return item;
        }

        public void _xxxx_xxxx_xx_xxxxx_(_x__x_x___x___x_____xx_x._x___xx__xx___x_xx_x_xxx item)
        {
            using _x__x_xx___xxxx_x_x__x_ context = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_();
            context.___x_x_xx_xxxx___xx_(item);
            context._xx__x_xxxx_x__xxxx__x__();
        }

        public void _xx_x____xxxxxxxx_x_xx(Guid id)
        {
            using _x__x_xx___xxxx_x_x__x_ context = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_();
            context.__xxx_x__x___xxx_x_x___<_x__x_x___x___x_____xx_x._x___xx__xx___x_xx_x_xxx>(id);
            context._xx__x_xxxx_x__xxxx__x__();
        }

        public List<Guid> ___x__x__x_xx____xxx__x(Guid firstId, Guid secondId)
        {
            using _x__x_xx___xxxx_x_x__x_ context = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_();
            // The null-conditional means a missing lookup result gives null rather than an empty
            // list, so callers must handle null.
            return context.__x___x_xx___x_xxxx_x__x(firstId, secondId)?._____x__xx_x____xx_xx_x_;
        }

        public void ___xxxx___xxx__x_xxxx__x(Guid firstId, Guid secondId, List<Guid> ids)
        {
            using _x__x_xx___xxxx_x_x__x_ context = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_();
            context._x__x_xxx_xxx_x___x__x__(firstId, secondId, ids);
            context._xx__x_xxxx_x__xxxx__x__();
        }

        public void ____x_x__xx_x_x___x_x___(___x_xx_xx__x__x_x_xxx_ entry)
        {
            using (_x__x_xx___xxxx_x_x__x_ context = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_())
            {
                context._x__x_xx__x_x__x_xxxxxx(entry.___x__x__xxxx_xx__x____x, entry.__x_xx_xxxxxx__x__xxxxx_);
                context._xx__x_xxxx_x__xxxx__x__();
            }
            // The list is changed only after the using block ends, so it is updated only when the
            // database call and the save return without throwing.
            _xx__x__x__x_____xx___.Add(entry);
        }

        public void _x__xx_x___x__x__x_x_x__(___x_xx_xx__x__x_x_xxx_ entry)
        {
            using (_x__x_xx___xxxx_x_x__x_ context = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_())
            {
                context._xxx_x_x_x__x_x___x_xx(entry.___x__x__xxxx_xx__x____x, entry.__x_xx_xxxxxx__x__xxxxx_);
                context._xx__x_xxxx_x__xxxx__x__();
            }
            // RemoveAll drops every cached entry whose two key fields match, so duplicates added
            // by repeated links are all cleared.
            _xx__x__x__x_____xx___.RemoveAll(existing => existing.___x__x__xxxx_xx__x____x == entry.___x__x__xxxx_xx__x____x && existing.__x_xx_xxxxxx__x__xxxxx_ == entry.__x_xx_xxxxxx__x__xxxxx_);
        }

        /// <summary>
        /// The job must also implement IDataExchangeLoggable, because it is cast to that interface
        /// several times and the cast throws otherwise.
        /// </summary>
        public void __xxxx__x_x_x_x_x___x_(IDataExchangeJob job)
        {
            using (_x__x_xx___xxxx_x_x__x_ context = ___x_xxxxxxxx_xx__x_xx.___xxxxxxx_xx_xx__x_xx_())
            {
                List<_x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__> logEntries = context._____________x____xx__x<_x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__>();
                // A log entry that already has this job's two keys stops the job before anything
                // is written.
                if (logEntries.Any(existing => existing.__x_____xxxxx___xxxxx_xx == ((IDataExchangeLoggable)job).__x_xxx_xxx_xxxxxx_xxx_ && existing._xxx___x__x___xx__xxx__x == job.__xx__xxxx_x__x__x__xx_))
                {
                    throw new Exception(_x___xx__xx_x___xxxxx__x("Óû÷ÀÂÇø³©¦¸ý\u0085\u0087\u0080\u009C`lv6x\\BAM3", "[x\u000F\u00AD\u0095"));
                }
                _x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__ logEntry = _x__x_x___x___x_____xx_x.__x_x____x___xxxx_x_x__._x___xx_x__x___x_x_xxx_(((IDataExchangeLoggable)job).__x_xxx_xxx_xxxxxx_xxx_, job.__xx__xxxx_x__x__x__xx_);
                // The counter starts from the highest stored value plus one, or from 1 when no
                // entries exist.
                logEntry._x___xxxx____x___xx_x_x_ = 1;
                if (logEntries.Count > 0)
                {
                    logEntry._x___xxxx____x___xx_x_x_ = logEntries.Max(existing => existing._x___xxxx____x___xx_x_x_) + 1;
                }
                // The counter is raised before each insert attempt. With no entries the first
                // value tried is 2. With a stored maximum of 5 the first value tried is 7. The
                // insert method returns its error instead of throwing it.
                while (true)
                {
                    logEntry._x___xxxx____x___xx_x_x_++;
                    Exception error = context._x_x_x_xxxxx_xx_xxx_x__(logEntry);
                    if (error == null)
                    {
                        break;
                    }
                    SqliteException sqliteError = error.InnerException as SqliteException;
                    // Only an inner SqliteException with code 19, a constraint failure, whose
                    // message contains the given text leads to another try with the next number.
                    // Any other error is thrown again.
                    if (sqliteError == null || sqliteError.SqliteErrorCode != 19 || !sqliteError.Message.Contains(_x___xx__xx_x___xxxxx__x("\u000C:4\u0001\u0005\u0006;òæçûï\u008DèÃÙÖ¨\u0086±¢", "éo\u0093bû¾I5\u0012")))
                    {
                        throw error;
                    }
                }
                _x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__ brainRecord = __xx__xxxx_______xxxx__.________xxxxxx_____x__xx(((IDataExchangeLoggable)job).__x_xxx_xxx_xxxxxx_xxx_, job._xxx_____xxxxx__xxx_x_.__x_xx_xxxxxx__x__xxxxx_);
                // The record is added when it is missing. It is updated only when its stored field
                // differs from the job's value, so an unchanged record is left alone.
                if (brainRecord == null)
                {
                    brainRecord = new _x__x_x___x___x_____xx_x._xx_x_xx_x___xxxx_x_xx__(((IDataExchangeLoggable)job).__x_xxx_xxx_xxxxxx_xxx_, job._xxx_____xxxxx__xxx_x_.__x_xx_xxxxxx__x__xxxxx_, job._xxx_____xxxxx__xxx_x_.__xx__x_xx___x____xx_xxx);
                    context._x__x__xx_x_xxxxxxxxx_xx(brainRecord);
                }
                else if (brainRecord.__xxxxx_xx___x_x___x_xxx != job._xxx_____xxxxx__xxx_x_.__xx__x_xx___x____xx_xxx)
                {
                    brainRecord.__xxxxx_xx___x_x___x_xxx = job._xxx_____xxxxx__xxx_x_.__xx__x_xx___x____xx_xxx;
                    context.___x_x_xx_xxxx___xx_(brainRecord);
                }
                // The helper is called with null and false. A missing sync record is created with
                // a fixed initial value.
                _x__x_x___x___x_____xx_x._x_xx__xxx______x____xx_ syncRecord = _x__x__xx_x___x__x_x__xx(context, ((IDataExchangeLoggable)job).__x_xxx_xxx_xxxxxx_xxx_, null, false);
                if (syncRecord == null)
                {
                    syncRecord = new _x__x_x___x___x_____xx_x._x_xx__xxx______x____xx_
                    {
                        __x__xxxx_x_xx__x_x__x = ((IDataExchangeLoggable)job).__x_xxx_xxx_xxxxxx_xxx_,
                        ___x_x_______x__x_x__ = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___xxx__x___xx_x__x.____xx__x___xxxxx____x
                    };
                    context._x__x__xx_x_xxxxxxxxx_xx(syncRecord);
                }
                // One save commits the record and sync changes made in this context.
                context._xx__x_xxxx_x__xxxx__x__();
            }
            // The response is checked only after the context is saved and disposed. A failed
            // response throws but leaves the saved changes in place, and the final call below is
            // then skipped.
            if (!((WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_>)_x___xxxxxx___xxxx_x_xxx._xxx_x____xxx___xx_x_xxx(job._xxx_____xxxxx__xxx_x_)).Succeeded())
            {
                throw new Exception(_x___xx__xx_x___xxxxx__x("ÕåìÊÞ\u0093Þ¤¤ª¢´\u008A\u008CÒ\u0096ml/ToEB\\\u0019&.\"0/", "\rã\u008D\u0012ýr"));
            }
            __xxxx____x_xx_xx_xx_.__x_xxxxx__x__xxxx_____x(job._xxx_____xxxxx__xxx_x_);
        }

        public bool _x_x_x_x_xx_xxx__x_xxx_(___x_xx_xx__x__x_x_xxx_ entry)
        {
            // Only the in-memory list is checked, so the answer reflects links made or removed
            // through this instance.
            return _xx__x__x__x_____xx___.Any(existing => existing.___x__x__xxxx_xx__x____x == entry.___x__x__xxxx_xx__x____x && existing.__x_xx_xxxxxx__x__xxxxx_ == entry.__x_xx_xxxxxx__x__xxxxx_);
        }
    }
}
