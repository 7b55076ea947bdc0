/*
 * Packages a caught exception for reporting. GetData converts the exception and its inner chain
 * into linked ExceptionInfo nodes. It stores them with the live exception, an origin label and a
 * flag saying whether the failure is terminal.
 */
using System;
using System.Runtime.Serialization;


namespace WelreLio.Logic
{
    public sealed class BackupClientTraceData
    {
        [DataMember(Name = "ExceptionInfo")]
        public ExceptionInfo ExceptionInfo { get; set; }


        /// <summary>
        /// Keeps the live exception next to its serializable copy in ExceptionInfo.
        /// </summary>
        [DataMember(Name = "Exception")]
        public Exception Exception { get; set; }


        [DataMember(Name = "IsTerminal")]
        public bool IsTerminal { get; set; }


        [DataMember(Name = "Origin")]
        public string Origin { get; set; }


        public static readonly string TraceName = Unscramble("", "");


        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }


        public static BackupClientTraceData GetData(Exception exception, string origin, bool isTerminal)
        {
            // This value describes the highest-level exception.
            var currDataLayer = ExceptionInfo.CreateExceptionInfo(exception);


            // Walks the exception stack to convert each exception to a serializable object.
            var e = exception.InnerException;
            // The cursor starts at the top node. Each pass attaches a node for the next inner
            // exception below it and moves down, so the chain keeps the original nesting order.
            var currParentDataLayer = currDataLayer;


            // Example: A wrapping B wrapping C runs the loop twice and yields A, then B, then C.
            // For an AggregateException, only the exception exposed through InnerException is
            // followed.
            while (e != null)
            {
                currParentDataLayer.InnerException = ExceptionInfo.CreateExceptionInfo(e);
                e = e.InnerException;
                currParentDataLayer = currParentDataLayer.InnerException;
            }


            // Only the top node is stored, and the inner nodes are reached through its
            // InnerException links.
            return new BackupClientTraceData
            {
                ExceptionInfo = currDataLayer,
                Exception = exception,
                Origin = origin,
                IsTerminal = isTerminal
            };
        }
    }
}
