/*
 * Stores a keyed request with its text, arguments and a response field. It also exposes a Task
 * that finishes only when its private TaskCompletionSource is completed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace WelreLio.Core
{
    public sealed class PendingRequest
    {
        public string Key          { get; set; }
        public string Text         { get; set; }
        public List<string> Arguments { get; set; }
        public string Response     { get; set; }

        /// <summary>
        /// Returns the same Task on every read, because it comes from the single completion source.
        /// </summary>
        public Task<string> Completion { get => completionSource.Task; }

        private readonly TaskCompletionSource<string> completionSource = new();

        public PendingRequest(
              string key
            , string text
            , params string[] arguments
        )
        {
             Key
                = key;

             Text
                = text;

             // Copies the params array into a new list, so calling with no arguments gives an
             // empty list.
             Arguments
                = arguments.ToList();
        }
    }
}
