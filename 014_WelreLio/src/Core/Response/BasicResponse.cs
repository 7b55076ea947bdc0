// Gap: the answer of the brain/sync logic (BasicResponse, GenericResponse<T>, Response<T>) that the client (010)
// returns and reads; defined nowhere. Members as the callers use them.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreLio.Core.Response
{
    public class BasicResponse
    {
        public List<string> Errors { get; set; } = new List<string>();

        public bool HasErrors()
        {
            return Errors != null && Errors.Count > 0;
        }

        public bool IsSuccess()
        {
            return !HasErrors();
        }

        // The same answer read as another response type (e.g. a finalize reply handed on as BasicResponse).
        public T ConvertTo<T>() where T : BasicResponse, new()
        {
            if (this is T same)
                return same;
            var result = JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(this)) ?? new T();
            result.Errors = new List<string>(Errors ?? new List<string>());
            return result;
        }

        public static BasicResponse CreateSuccess()
        {
            return new BasicResponse();
        }

        public static BasicResponse CreateError(string error)
        {
            return Response<BasicResponse>.CreateError(error);
        }
    }

    public class GenericResponse<T> : BasicResponse
    {
        public T Item { get; set; }

        public static GenericResponse<T> CreateSuccess(T item)
        {
            return new GenericResponse<T> { Item = item };
        }

        public static new GenericResponse<T> CreateError(string error)
        {
            return Response<GenericResponse<T>>.CreateError(error);
        }
    }

    public static class Response<T> where T : BasicResponse, new()
    {
        public static T CreateSuccess()
        {
            return new T();
        }

        public static T CreateError(string error)
        {
            return CreateError(error == null ? null : new List<string> { error });
        }

        public static T CreateError(List<string> errors)
        {
            return new T { Errors = errors ?? new List<string>() };
        }
    }
}
