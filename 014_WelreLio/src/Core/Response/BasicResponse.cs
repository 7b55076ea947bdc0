// Gap: the answer of the brain/sync logic (BasicResponse, GenericResponse<T>, Response<T>) that the client (010)
// returns and reads; defined nowhere. Members as the callers use them. Response<T> is the base of each answer, as the
// remote client (010 Client/RemoteClient.cs) constrains its replies (`where T : Response<T>, new()`) and reads their
// status, failure flag and downloaded data; the status values are the ones it tests.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace WelreLio.Core.Response
{
    public enum ResponseStatus
    {
        Success,
        Failure,
        InvalidSession,
        InvalidAuthenticationToken,
        TimeDifferenceTooGreat,
    }

    public abstract class Response<T> where T : Response<T>, new()
    {
        public List<string> Errors { get; set; } = new List<string>();

        public ResponseStatus Status { get; set; }

        // Set where no answer came (no connection, an HTTP error status).
        public bool Failed { get; set; }

        // A download's body, handed over as it came.
        [JsonIgnore]
        public Stream Data { get; private set; }

        public void AddData(Stream stream)
        {
            Data = stream;
        }

        public bool HasErrors()
        {
            return Errors != null && Errors.Count > 0;
        }

        // an error created without a message (CreateError(null)) is a failure all the same
        public bool IsSuccess()
        {
            return !HasErrors() && Status != ResponseStatus.Failure;
        }

        // The same answer read as another response type (e.g. a finalize reply handed on as BasicResponse).
        public T2 ConvertTo<T2>() where T2 : Response<T2>, new()
        {
            if (this is T2 same)
                return same;
            var result = JsonConvert.DeserializeObject<T2>(JsonConvert.SerializeObject(this)) ?? new T2();
            result.Errors = new List<string>(Errors ?? new List<string>());
            return result;
        }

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
            return new T { Errors = errors ?? new List<string>(), Status = ResponseStatus.Failure };
        }
    }

    public class BasicResponse : Response<BasicResponse>
    {
    }

    public class GenericResponse<T> : Response<GenericResponse<T>>
    {
        public T Item { get; set; }

        public static GenericResponse<T> CreateSuccess(T item)
        {
            return new GenericResponse<T> { Item = item };
        }
    }
}
