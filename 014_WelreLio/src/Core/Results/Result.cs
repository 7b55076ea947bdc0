// Gap: the typed result of a core or client operation in WelreLio.Core.Results, which the callers import and
// nothing declares: a value on success, the error messages on failure (members as the callers call them).
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.Core.Results
{
    public class Result<T>
    {
        public T Item { get; }
        public List<string> Errors { get; } = new List<string>();

        protected Result(T item, IEnumerable<string> errors)
        {
            Item = item;
            if (errors != null)
                Errors.AddRange(errors.Where(e => e != null));
        }

        public T Value => Item;

        public bool IsSuccess()
        {
            return Errors.Count == 0;
        }

        public bool HasErrors()
        {
            return Errors.Count > 0;
        }

        public static Result<T> Success(T item)
        {
            return new Result<T>(item, null);
        }

        /// <summary>
        /// A failure with no message (null) still fails: it carries one empty error.
        /// </summary>
        public static Result<T> Failure(IEnumerable<string> errors)
        {
            return new Result<T>(default(T), errors == null ? new[] { string.Empty } : errors.DefaultIfEmpty(string.Empty));
        }

        public static Result<T> Fail(IEnumerable<string> errors)
        {
            return Failure(errors);
        }
    }
}
