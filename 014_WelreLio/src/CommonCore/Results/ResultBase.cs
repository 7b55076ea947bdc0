/*
 * Gives every result type a shared failure state. A derived result passes itself as TResult, so
 * the static Failure factories and ConvertTo can create that derived type through new(). An
 * instance starts with status Ok and no errors, and HasFailed counts any error or any non-Ok
 * status as failure. Preset messages are decoded once into static fields by Decode.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Pluralize.NET;
using WelreLio.Core.Model;
namespace WelreLio.CommonCore.Results {
    [DataContract]
    public abstract class ResultBase<TResult>
    where TResult : ResultBase<TResult>, new() {
        static readonly string PresetErrorOne = Decode("bP,!#6\u0004\u0005\n\u0018\t\u00E1\u00EF", 
"\u00B7\u009B\u00AB84\u001C5")
;        static readonly string PresetErrorTwo = Decode("#\u0013\u00E5\u00FE\u00E6\u00F1\u00CF\u00D5\u00C7\u00CF\u00D9\u00A7",
 "\u009C\u00C3\u00F0%\u0007\u00F4")
    ;
        static readonly string PresetErrorThree = Decode("\u00F5\u00CB\u00C4\u00C9\u00AA\u00B8\u00B4\u00AB\u00FF\u00B6\u009F\u009B",
 "m`54\"f22:\"o8dod<p@j9g73jf0ml")
    ;
        static readonly string PresetErrorFour = ResultBase<TResult>.Decode("(6H\u00B0\u00AE", 
"(6H\u00B0\u00AE")
;        public ResultBase() {
            Status = ResultStatus.Ok;
            Errors = new List<string>();
        }
        public static TResult FailWithErrorOne(){
            return Failure(PresetErrorOne);
        }
        public static TResult FailWithErrorTwo()
	    {
		    return Failure(PresetErrorTwo);
	    }
        public static TResult FailWithErrorThree()
	    {
		    return Failure(PresetErrorThree);
	    }
        /// <summary>
        /// Failure(error) already adds one error, so the result reports HasFailed even when the
        /// given status is Ok.
        /// </summary>
        public static TResult Failure(ResultStatus status, string error) {
            var result = Failure(error);
            result.Status = status;
            return result;
        }
        /// <summary>
        /// A null list becomes an empty array, and the params overload then replaces that array
        /// with its default message.
        /// </summary>
        public static TResult Failure(
            List<string> errors = null) {
            if (errors == null)
                return Failure(new string[0]);
            return Failure(errors.ToArray());
        }
        /// <summary>
        /// XORs character i with (seed + 7i) mod 255, where seed is the sum of the first four key
        /// characters. For example, a seed of 100 gives masks 100, 107 and 114 for i = 0, 1 and 2.
        /// The key needs at least four characters, or the indexing throws.
        /// </summary>
        static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] ^= (char)((seed + i * 7) % 255);
            return new string(chars);
        }
        /// <summary>
        /// An empty array is replaced with one default message, so every result built here holds at
        /// least one error and reports HasFailed.
        /// </summary>
        public static TResult Failure(params string[] errors) {
            var result = new TResult();
	        if (errors.Length == 0) 
                errors = new[] {Decode("\u00A5\u0085\u00D2\u008CocayjJ\u000BWK2(<u4\u0002\u0019Q\u0017\u001C\u00E5\u00F8\u00E6\u00E9\u00C7\u00CD", "\u0081 \u00F4NR")}; 
            for (int i = 0; i < errors.Length; i++)
                result.Errors.Add(errors[i]);
            return result;
        }

        /// <summary>
        /// The Errors list is shared by reference, not copied, so changes through either result
        /// show in both. Stamp is not carried over and stays at 0.
        /// </summary>
        public TOther ConvertTo< TOther >() where TOther : ResultBase<TOther>,new() {
            var other = new TOther();
            other.Status = Status;
            other.Errors = Errors;
            other.IsMarked = IsMarked;
            return other ;
        }
        public virtual void ApplyData( object data)
        {
        }
        [DataMember(Name = "errors")]
        public List<string> Errors
        { get; set; }
        [DataMember(Name = "stamp")]
        public long Stamp
        { get; set; }
        [DataMember(Name = "status")]
        public WelreLio.Core.Model.ResultStatus Status
        { get; set; }
        /// <summary>
        /// Has no DataMember attribute, so it is not part of the data contract, but ConvertTo still
        /// copies it.
        /// </summary>
        public bool IsMarked { get; set; }
        public bool IsSuccess() { return !HasFailed(); }
        public bool HasFailed() { return Errors.Count > 0 || Status != ResultStatus.Ok; }
        /// <summary>
        /// Replaces any earlier errors rather than appending, which leaves exactly one.
        /// </summary>
        public void SetError(string error) { Errors.Clear(); Errors.Add(error); Status = WelreLio.Core.Model.ResultStatus.Error; }
        public void SetErrorFour() { SetError(PresetErrorFour); }

        public bool HasErrorTwo() {
            return Errors.Count > 0 && Errors.Contains(PresetErrorTwo);
        }

        public bool HasErrorThree() {
            return Errors.Count > 0 && Errors.Contains(PresetErrorThree);
        }
    }
}
