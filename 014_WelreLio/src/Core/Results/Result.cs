// Gap: the typed result of a core or client operation in WelreLio.Core.Results, which the callers import and
// nothing declares: a value on success, the error messages on failure (members as the callers call them).
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.Core.Results
{
    public class Result<T>
    {
        private readonly bool succeeded;

        public T Item { get; }
        public List<string> Errors { get; } = new List<string>();

        protected Result(bool succeeded, T item, IEnumerable<string> errors)
        {
            this.succeeded = succeeded;
            Item = item;
            if (errors != null)
                Errors.AddRange(errors.Where(e => e != null));
        }

        public T Value => Item;

        public bool IsSuccess()
        {
            return succeeded;
        }

        public bool HasErrors()
        {
            return !succeeded;
        }

        public static Result<T> Success(T item)
        {
            return new Result<T>(true, item, null);
        }

        public static Result<T> Ok(T item)
        {
            return Success(item);
        }

        /// <summary>
        /// A failure with no messages (the callers pass null) still fails.
        /// </summary>
        public static Result<T> Failure(IEnumerable<string> errors)
        {
            return new Result<T>(false, default(T), errors);
        }

        public static Result<T> Fail(IEnumerable<string> errors)
        {
            return Failure(errors);
        }
    }
}
