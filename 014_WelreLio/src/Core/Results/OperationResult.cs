// Gap: the result of a brain operation in WelreLio.Core.Results, which 156 files import and nothing declares.
// Shaped on the project's OperationResult (Succeeded, Message, Data); the factories are the ones the callers call.
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.Core.Results
{
    public sealed class OperationResult
    {
        public bool Succeeded { get; }
        public string Message { get; }
        public object Data { get; set; }
        public List<string> Errors { get; } = new List<string>();

        public OperationResult(bool succeeded, string message, object data)
        {
            Succeeded = succeeded;
            Message = message;
            Data = data;
            if (!succeeded && !string.IsNullOrEmpty(message))
                Errors.Add(message);
        }

        public bool IsSuccess()
        {
            return Succeeded;
        }

        public bool HasErrors()
        {
            return !Succeeded;
        }

        public static OperationResult Success(object data)
        {
            return new OperationResult(true, null, data);
        }

        public static OperationResult Ok(object data)
        {
            return Success(data);
        }

        public static OperationResult FromErrors(IEnumerable<string> errors)
        {
            var result = new OperationResult(false, null, null);
            if (errors != null)
                result.Errors.AddRange(errors.Where(e => e != null));
            return result;
        }
    }
}
